using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace CoolCursorsSetup
{
    // Installs the app this setup carries (embedded as "Cool Cursors.exe") for the current user and removes it
    // again. Everything it writes is what the app itself reads: the uninstall entry's InstallLocation, the Run
    // value, install-options.json in the data folder.
    internal static class Installer
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string RunName = "Cool Cursors";
        private const string ShortcutName = "Cool Cursors.lnk";
        private const string ExitSignalName = "CoolCursors.Exit";

        [DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(int action, int param, IntPtr vparam, int winIni);

        /// <summary>
        /// A quick install: desktop and Start menu shortcuts, then open the app. An existing
        /// install keeps its folder and its start with Windows.
        /// </summary>
        public static Options Defaults()
        {
            Options o = new Options();
            o.Folder = Program.InstalledFolder() ?? Path.Combine(LocalAppData(), "Programs", "Cool Cursors");
            o.Startup = StartupEnabled();
            return o;
        }

        public static void Run(Options opt, Action<int, string> report)
        {
            report(5, "Closing Cool Cursors...");
            CloseApp();

            report(15, "Creating the folder...");
            string dir = Path.GetFullPath(opt.Folder);
            Directory.CreateDirectory(dir);

            report(30, "Copying Cool Cursors...");
            string exe = Path.Combine(dir, Program.AppExe);
            WritePayload(exe);
            // The exe's config from the app's build output, when the setup carries one (under Mono it
            // binds the app's kernel32 and gdi32 calls).
            using (Stream config = typeof(Installer).Assembly.GetManifestResourceStream(Program.AppExe + ".config"))
                if (config != null)
                    using (FileStream dst = File.Create(exe + ".config")) config.CopyTo(dst);

            report(45, "Adding the uninstaller...");
            string uninstaller = Path.Combine(dir, Program.SetupExe);
            string self = Path.GetFullPath(typeof(Installer).Assembly.Location);
            if (!string.Equals(self, uninstaller, StringComparison.OrdinalIgnoreCase)) File.Copy(self, uninstaller, true);

            report(55, "Registering the app...");
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Program.UninstallKey))
            {
                k.SetValue("DisplayName", "Cool Cursors");
                k.SetValue("DisplayVersion", AssemblyName.GetAssemblyName(exe).Version.ToString(3));
                k.SetValue("DisplayIcon", exe + ",0");
                k.SetValue("InstallLocation", dir);
                k.SetValue("UninstallString", "\"" + uninstaller + "\" --uninstall");
                k.SetValue("Publisher", "Cool Cursors");
                k.SetValue("EstimatedSize", (int)((new FileInfo(exe).Length + new FileInfo(uninstaller).Length + 1023) / 1024), RegistryValueKind.DWord);
                k.SetValue("NoModify", 1, RegistryValueKind.DWord);
                k.SetValue("NoRepair", 1, RegistryValueKind.DWord);
            }

            // Shortcuts and the pin are extras: a failure is logged and the install goes on.
            report(65, "Adding shortcuts...");
            Shortcut(opt.Desktop, DesktopFolder(), exe, dir);
            Shortcut(opt.StartMenu, StartMenuFolder(), exe, dir);

            opt.PinWorked = false;
            if (opt.Pin)
            {
                report(75, "Pinning to the taskbar...");
                ShellVerb(dir, "Pin to taskbar");
                opt.PinWorked = File.Exists(Path.Combine(PinnedFolder(), ShortcutName));
            }

            report(85, "Setting up start with Windows...");
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                // The same value the app writes from its own setting.
                if (opt.Startup) k.SetValue(RunName, "\"" + exe + "\" --startup");
                else k.DeleteValue(RunName, false);
            }

            report(95, "Saving your choices...");
            string data = DataRoot();
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "install-options.json"), OptionsJson(opt));

            report(100, "Done");
        }

        /// <summary>
        /// Removes the app from dir and everything Run added; with deleteData also the app's data
        /// folder. Returns what could not be deleted yet: files as plain paths, folders with a
        /// trailing backslash.
        /// </summary>
        public static List<string> Uninstall(string dir, bool deleteData, Action<int, string> report)
        {
            List<string> left = new List<string>();

            report(10, "Closing Cool Cursors...");
            try { CloseApp(); } catch (Exception ex) { Program.Log("Uninstall: " + ex.Message); }

            report(20, "Putting your cursors back...");
            // SPI_SETCURSORS reloads the user's cursor scheme.
            try { SystemParametersInfo(0x57, 0, IntPtr.Zero, 0); } catch (Exception ex) { Program.Log("Cursor reload: " + ex.Message); }

            report(35, "Removing shortcuts...");
            DeleteFile(Path.Combine(DesktopFolder(), ShortcutName), left);
            DeleteFile(Path.Combine(StartMenuFolder(), ShortcutName), left);
            if (dir != null && File.Exists(Path.Combine(PinnedFolder(), ShortcutName))) ShellVerb(dir, "Unpin from taskbar");
            DeleteFile(Path.Combine(PinnedFolder(), ShortcutName), left);

            report(50, "Removing start with Windows...");
            try
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RunKey, true))
                    if (k != null) k.DeleteValue(RunName, false);
                Registry.CurrentUser.DeleteSubKeyTree(Program.UninstallKey, false);
            }
            catch (Exception ex) { Program.Log("Uninstall registry: " + ex.Message); }

            report(65, "Removing the app...");
            if (dir != null && Directory.Exists(dir))
            {
                DeleteFile(Path.Combine(dir, Program.AppExe), left);
                DeleteFile(Path.Combine(dir, Program.AppExe + ".config"), left);
                DeleteFile(Path.Combine(dir, Program.SetupExe), left);
                // Staged copies an interrupted install or update left behind.
                try { foreach (string f in Directory.GetFiles(dir, Program.AppExe + ".*.new")) DeleteFile(f, left); } catch { }
                // Only an empty folder goes; anything else the user put there stays.
                try { if (Directory.GetFileSystemEntries(dir).Length == 0) Directory.Delete(dir); } catch { }
            }

            report(80, deleteData ? "Deleting your saved data..." : "Cleaning up...");
            string data = DataRoot();
            if (Directory.Exists(data))
            {
                if (deleteData) DeleteFolder(data, left);
                else
                {
                    // Looks, settings, coins, zoom and the log are kept; what the app rebuilds on its
                    // own goes.
                    DeleteFolder(Path.Combine(data, "Update"), left);
                    DeleteFolder(Path.Combine(data, "Runtime"), left);
                    try { foreach (string f in Directory.GetFiles(data, "Cool Cursors*.html")) DeleteFile(f, left); } catch { }
                    DeleteFile(Path.Combine(data, "open-request.txt"), left);
                    DeleteFile(Path.Combine(data, "install-options.json"), left);
                }
            }

            report(100, "Done");
            return left;
        }

        /// <summary>
        /// Asks a running app to quit (the named event it waits on) and waits until every
        /// Cool Cursors process has exited.
        /// </summary>
        internal static void CloseApp()
        {
            try
            {
                using (EventWaitHandle exit = EventWaitHandle.OpenExisting(ExitSignalName)) exit.Set();
            }
            catch (WaitHandleCannotBeOpenedException) { }
            // The app banks its totals and restores the cursors before it exits; its cursor watchdog,
            // the same exe, ends with it.
            DateTime until = DateTime.UtcNow.AddSeconds(15);
            foreach (Process p in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Program.AppExe)))
            {
                using (p)
                {
                    int wait = (int)Math.Max(0, (until - DateTime.UtcNow).TotalMilliseconds);
                    bool gone;
                    try { gone = p.WaitForExit(wait); }
                    catch (InvalidOperationException) { gone = true; }
                    if (!gone) throw new IOException("Cool Cursors is still running.");
                }
            }
        }

        internal static Stream OpenPayload()
        {
            Stream s = typeof(Installer).Assembly.GetManifestResourceStream(Program.AppExe);
            if (s == null) throw new FileNotFoundException("This setup does not carry the app.", Program.AppExe);
            return s;
        }

        /// <summary>
        /// The assembly version of the carried app.
        /// </summary>
        internal static Version PayloadVersion()
        {
            using (Stream s = OpenPayload())
            using (MemoryStream ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return Assembly.ReflectionOnlyLoad(ms.ToArray()).GetName().Version;
            }
        }

        // Written beside the target first and then swapped in, so a failure never leaves half an exe; a
        // running, locked exe fails the swap with the system's "in use" message.
        private static void WritePayload(string exe)
        {
            string temp = exe + "." + Guid.NewGuid().ToString("N") + ".new";
            try
            {
                using (Stream src = OpenPayload())
                using (FileStream dst = new FileStream(temp, FileMode.CreateNew))
                    src.CopyTo(dst);
                if (File.Exists(exe)) File.Replace(temp, exe, null);
                else File.Move(temp, exe);
            }
            finally { if (File.Exists(temp)) File.Delete(temp); }
        }

        // A shortcut is written when its option is on and removed when it is off.
        private static void Shortcut(bool on, string folder, string exe, string dir)
        {
            string lnk = Path.Combine(folder, ShortcutName);
            try
            {
                if (on)
                {
                    Directory.CreateDirectory(folder);
                    ShellLink.Write(lnk, exe, dir, null, "Trails and Mouse Effects");
                }
                else if (File.Exists(lnk)) File.Delete(lnk);
            }
            catch (Exception ex) { Program.Log("Shortcut " + lnk + ": " + ex.Message); }
        }

        // Runs a verb of the app's exe through the shell (the taskbar pin). Where the shell has no such verb or
        // no COM at all, nothing happens.
        private static void ShellVerb(string dir, string verb)
        {
            try
            {
                Type t = Type.GetTypeFromProgID("Shell.Application");
                if (t == null) return;
                object shell = Activator.CreateInstance(t);
                object folder = Call(shell, "NameSpace", dir);
                object item = folder == null ? null : Call(folder, "ParseName", Program.AppExe);
                object verbs = item == null ? null : Call(item, "Verbs");
                if (verbs == null) return;
                int n = (int)verbs.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, verbs, null);
                for (int i = 0; i < n; i++)
                {
                    object v = Call(verbs, "Item", i);
                    string name = v.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, v, null) as string;
                    if (name != null && string.Equals(name.Replace("&", ""), verb, StringComparison.OrdinalIgnoreCase))
                    {
                        Call(v, "DoIt");
                        return;
                    }
                }
            }
            catch (Exception ex) { Program.Log(verb + ": " + ex.Message); }
        }

        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, o, args);
        }

        private static string OptionsJson(Options opt)
        {
            // The keys the page's own settings use: effect on at launch, screensaver, pop-ups, close to
            // tray and start with Windows.
            return "{\"effect\":" + Json(opt.EffectOn) + ",\"saver\":" + Json(opt.Saver) + ",\"popups\":" + Json(opt.Popups) +
                   ",\"tray\":" + Json(opt.Tray) + ",\"startup\":" + Json(opt.Startup) + "}";
        }

        private static string Json(bool b) { return b ? "true" : "false"; }

        private static bool StartupEnabled()
        {
            try { using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RunKey, false)) return k != null && k.GetValue(RunName) != null; }
            catch { return false; }
        }

        private static void DeleteFile(string path, List<string> left)
        {
            try { if (File.Exists(path)) File.Delete(path); }
            catch (Exception ex) { Program.Log("Could not delete " + path + ": " + ex.Message); left.Add(path); }
        }

        private static void DeleteFolder(string path, List<string> left)
        {
            try { if (Directory.Exists(path)) Directory.Delete(path, true); }
            catch (Exception ex) { Program.Log("Could not delete " + path + ": " + ex.Message); left.Add(path.TrimEnd('\\', '/') + "\\"); }
        }

        // ---- folders ----
        // Under Mono the Start menu folders are empty strings and the desktop may be; only then the path is
        // built from the home folder, in the layout Windows uses.

        internal static string LocalAppData()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// The app's data folder, as the app names it.
        /// </summary>
        internal static string DataRoot()
        {
            return Path.Combine(LocalAppData(), "CursorStudio");
        }

        internal static string DesktopFolder()
        {
            string d = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            if (string.IsNullOrEmpty(d)) d = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (string.IsNullOrEmpty(d)) d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Desktop");
            return d;
        }

        internal static string StartMenuFolder()
        {
            string d = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
            if (string.IsNullOrEmpty(d))
                d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Windows", "Start Menu", "Programs");
            return d;
        }

        internal static string PinnedFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Microsoft", "Internet Explorer", "Quick Launch", "User Pinned", "TaskBar");
        }
    }
}
