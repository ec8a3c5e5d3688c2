using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CursorStudioComplete
{
    /// <summary>
    /// Registers the app, for the current user only, as an "Open with" choice for cursor files, so
    /// that a file opened with it arrives as the path argument (Program.Main → OpenArg).
    /// </summary>
    internal static class OpenWith
    {
        private static readonly string[] Types = { ".cur", ".ani" };

        internal static void Register()
        {
            try
            {
                string exe = Application.ExecutablePath;
                string name = Path.GetFileName(exe);
                using (RegistryKey app = Registry.CurrentUser.CreateSubKey(@"Software\Classes\Applications\" + name))
                {
                    app.SetValue("FriendlyAppName", "Cool Cursors");
                    using (RegistryKey cmd = app.CreateSubKey(@"shell\open\command"))
                        cmd.SetValue("", "\"" + exe + "\" \"%1\"");
                    using (RegistryKey types = app.CreateSubKey("SupportedTypes"))
                        foreach (string t in Types) types.SetValue(t, "");
                }
                // The app's entry in each type's "Open with" list.
                foreach (string t in Types)
                    using (RegistryKey list = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + t + @"\OpenWithList\" + name)) { }
            }
            catch { }
        }
    }
}
