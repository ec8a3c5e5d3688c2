using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CoolCursorsSetup
{
    internal static class Program
    {
        /// <summary>
        /// The uninstall entry the app reads its install folder from.
        /// </summary>
        internal const string UninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\CoolCursors";
        internal const string AppExe = "Cool Cursors.exe";
        internal const string SetupExe = "Cool-Cursors-Setup.exe";
        private static string version;

        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        // No arguments: the setup. "--uninstall --from-temp <dir>": the uninstall page for <dir>, run from a copy
        // outside that folder. "--uninstall" alone: started by the uninstall entry from the copy inside the
        // install folder, which starts a copy of itself in TEMP with the form above and exits.
        [STAThread]
        private static void Main(string[] args)
        {
            // The form scales itself by Theme.S, so Windows must not stretch it as well.
            try { SetProcessDPIAware(); } catch { }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length >= 3 && args[0] == "--uninstall" && args[1] == "--from-temp")
            {
                Application.Run(new SetupForm(true, args[2]));
                return;
            }
            if (args.Length >= 1 && args[0] == "--uninstall")
            {
                string dir = Path.GetDirectoryName(Application.ExecutablePath);
                try
                {
                    string temp = Path.Combine(Path.GetTempPath(), "Cool-Cursors-Uninstall-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".exe");
                    File.Copy(Application.ExecutablePath, temp);
                    Process.Start(new ProcessStartInfo(temp, "--uninstall --from-temp \"" + dir + "\"") { UseShellExecute = false });
                    return;
                }
                catch (Exception ex) { Log("Could not start uninstall from TEMP: " + ex.Message); }
                // Without the copy, this one runs the uninstall and leaves itself to the clean-up after it closes.
                Application.Run(new SetupForm(true, dir));
                return;
            }
            Application.Run(new SetupForm(false, null));
        }

        /// <summary>
        /// The folder in the uninstall entry, or null when the app is not installed there.
        /// </summary>
        internal static string InstalledFolder()
        {
            try
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(UninstallKey))
                {
                    string dir = k == null ? null : k.GetValue("InstallLocation") as string;
                    if (string.IsNullOrEmpty(dir) || !File.Exists(Path.Combine(dir, AppExe))) return null;
                    return dir;
                }
            }
            catch { return null; }
        }

        /// <summary>
        /// The version of the app this setup carries, e.g. "0.0.6".
        /// </summary>
        internal static string Version
        {
            get
            {
                if (version == null)
                {
                    try { version = Installer.PayloadVersion().ToString(3); }
                    catch { version = typeof(Program).Assembly.GetName().Version.ToString(3); }
                }
                return version;
            }
        }

        /// <summary>
        /// The setup's log lives in TEMP, so it survives an uninstall that deletes the app's data.
        /// </summary>
        internal static string LogPath
        {
            get { return Path.Combine(Path.GetTempPath(), "Cool-Cursors-Setup.log"); }
        }

        internal static void Log(string line)
        {
            try { File.AppendAllText(LogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + line + Environment.NewLine); }
            catch { }
        }
    }
}
