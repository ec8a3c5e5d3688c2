/*
 * Runs the installer directly and through SetupForm, then checks the files, registry entries,
 * shortcuts and options file it leaves. Each test instance gets its own temporary install folder,
 * which Dispose clears along with the registry entries, shortcuts and options file. Form tests
 * find controls on the current page by text, click them through reflection, and poll with Until,
 * which pumps the message loop so the form can work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CoolCursorsSetup;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The setup: Installer into a temporary folder, and the setup window's own custom and uninstall
/// pages, in the throw-away HOME tests/run.sh gives the test process (registry, desktop, Start menu
/// and the app's data folder all live there).
/// </summary>
[Collection("ui")]
public class SetupTests : IDisposable
{
    const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// A random eight-hex-digit parent under the temp folder keeps runs apart; Dispose deletes that
    /// parent, so the named child goes with it.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "cc-setup-" + Guid.NewGuid().ToString("N").Substring(0, 8), "Cool Cursors");
    string Exe { get { return Path.Combine(folder, "Cool Cursors.exe"); } }
    /// <summary>
    /// Shortcut paths come from the installer's own folder lookups, so the test checks exactly
    /// where it writes.
    /// </summary>
    static string Desktop { get { return Path.Combine(Installer.DesktopFolder(), "Cool Cursors.lnk"); } }
    static string StartMenu { get { return Path.Combine(Installer.StartMenuFolder(), "Cool Cursors.lnk"); } }
    static string Data { get { return Installer.DataRoot(); } }

    static string RunValue()
    {
        using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RunKey)) return k == null ? null : k.GetValue("Cool Cursors") as string;
    }

    static string Entry(string name)
    {
        using (RegistryKey k = Registry.CurrentUser.OpenSubKey(CoolCursorsSetup.Program.UninstallKey)) return k == null ? null : k.GetValue(name) as string;
    }

    static string Sha(string file) { using (var s = SHA256.Create()) return BitConverter.ToString(s.ComputeHash(File.ReadAllBytes(file))); }

    /// <summary>
    /// A shortcut points at exe when the path's UTF-16 little-endian bytes appear anywhere in the
    /// file; a 20-character path is compared as 40-byte windows at every offset.
    /// </summary>
    static bool LinksTo(string lnk, string exe)
    {
        byte[] b = File.ReadAllBytes(lnk), path = Encoding.Unicode.GetBytes(exe);
        for (int i = 0; i + path.Length <= b.Length; i++) if (b.Skip(i).Take(path.Length).SequenceEqual(path)) return true;
        return false;
    }

    static void Pump(int ms)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
        do { Application.DoEvents(); Thread.Sleep(5); } while (DateTime.UtcNow < end);
    }

    static void Until(Func<bool> done, string what, int ms = 15000)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
        // The condition is checked before each pump, so one that already holds returns at once;
        // otherwise the TimeoutException names what was awaited.
        while (!done())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("Timed out waiting: " + what);
            Pump(20);
        }
    }

    static T Field<T>(object on, string name) { return (T)on.GetType().GetField(name, Any).GetValue(on); }

    /// <summary>The setup window as Program.Main opens it, shown; closed with its animation stopped.</summary>
    sealed class Window : IDisposable
    {
        internal readonly SetupForm Form;
        /// <summary>
        /// The short pump lets the first page be laid out before the test looks for its controls.
        /// </summary>
        internal Window(bool uninstall, string dir) { Form = new SetupForm(uninstall, dir); Form.Show(); Pump(50); }
        internal IEnumerable<string> Labels { get { return Field<Panel>(Form, "page").Controls.OfType<Label>().Select(l => l.Text); } }
        /// <summary>
        /// The animation timer is stopped before closing so it doesn't tick while the form is torn
        /// down.
        /// </summary>
        public void Dispose() { Field<System.Windows.Forms.Timer>(Form, "anim").Stop(); Form.Close(); Form.Dispose(); Pump(50); }
    }

    /// <summary>The control on the form's current page with this text (a Pill, Toggle or Label).</summary>
    static T Find<T>(SetupForm f, string text) where T : Control
    {
        // Single throws when no control or more than one has the text, which fails the test on a
        // missing or ambiguous control.
        return Field<Panel>(f, "page").Controls.OfType<T>().Single(c => c.Text == text);
    }

    /// <summary>A click as the control gets it from the mouse (Toggle flips, Pill raises Click).</summary>
    static void Click(Control c) { typeof(Control).GetMethod("OnClick", Any).Invoke(c, new object[] { EventArgs.Empty }); }

    /// <summary>
    /// Runs the action on the UI thread and closes the first modal message box it opens, returning
    /// the box's text (Mono's message box is a Form that keeps its text in a field).
    /// </summary>
    static string MessageFrom(Action action)
    {
        string text = null;
        // The timer ticks on the UI thread while the action waits in the box's modal loop; closing
        // the box returns control to the action.
        var t = new System.Windows.Forms.Timer { Interval = 50 };
        t.Tick += delegate
        {
            // Any modal form other than the setup window is taken as the box; until one opens the
            // tick does nothing.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !(f is SetupForm));
            if (box == null) return;
            // Walks the box's type and its base types, taking the first string field longer than
            // 20 characters as the message; the break only leaves the inner loop.
            for (Type ty = box.GetType(); ty != null && text == null; ty = ty.BaseType)
                foreach (FieldInfo fi in ty.GetFields(Any))
                    if (fi.FieldType == typeof(string) && fi.GetValue(box) is string s && s.Length > 20) { text = s; break; }
            box.Close();
        };
        t.Start();
        try { action(); } finally { t.Stop(); t.Dispose(); }
        return text;
    }

    static void Remove(string file) { if (File.Exists(file)) File.Delete(file); }

    public void Dispose()
    {
        // With false as the last argument neither this call nor DeleteValue throws when the key or
        // value is absent, so Dispose also works after a test that installed nothing.
        Registry.CurrentUser.DeleteSubKeyTree(CoolCursorsSetup.Program.UninstallKey, false);
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RunKey)) k.DeleteValue("Cool Cursors", false);
        Remove(Desktop); Remove(StartMenu); Remove(Path.Combine(Data, "install-options.json"));
        // Deletes the random parent recursively; a test that never created it gets
        // DirectoryNotFoundException, which is ignored.
        try { Directory.Delete(Path.GetDirectoryName(folder), true); } catch (DirectoryNotFoundException) { }
    }

    [Fact]
    public void QuickInstallPutsTheAppInPlaceAndTheInstalledAppSeesItself()
    {
        // An earlier install had start with Windows on: a quick install keeps it.
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RunKey)) k.SetValue("Cool Cursors", "\"C:\\Old\\Cool Cursors.exe\" --startup");
        Options opt = Installer.Defaults();
        // The default folder sits under the local app-data Programs folder; it is then pointed at
        // the temporary one.
        Assert.Equal(Path.Combine(Installer.LocalAppData(), "Programs", "Cool Cursors"), opt.Folder);
        opt.Folder = folder;
        var steps = new List<int>();
        Installer.Run(opt, (pct, msg) => steps.Add(pct));

        // Equal hashes show the installed executable is a byte-for-byte copy of the app's
        // assembly.
        Assert.Equal(Sha(typeof(CursorStudioComplete.Program).Assembly.Location), Sha(Exe));
        Assert.True(File.Exists(Exe + ".config"));
        Assert.Equal(folder, Entry("InstallLocation"));
        Assert.Equal(typeof(CursorStudioComplete.Program).Assembly.GetName().Version.ToString(3), Entry("DisplayVersion"));
        Assert.Equal("Cool Cursors", Entry("DisplayName"));
        Assert.Equal("\"" + Path.Combine(folder, "Cool-Cursors-Setup.exe") + "\" --uninstall", Entry("UninstallString"));
        Assert.True(File.Exists(Path.Combine(folder, "Cool-Cursors-Setup.exe")));
        Assert.True(LinksTo(Desktop, Exe), "desktop shortcut");
        Assert.True(LinksTo(StartMenu, Exe), "Start menu shortcut");
        // The Run value now points at the new executable rather than the old path written above.
        Assert.Equal("\"" + Exe + "\" --startup", RunValue());
        // Exact text: the defaults with startup on, carried over from the earlier Run value.
        Assert.Equal("{\"effect\":false,\"saver\":false,\"popups\":true,\"tray\":true,\"startup\":true}",
            File.ReadAllText(Path.Combine(Data, "install-options.json")));
        Assert.Equal(100, steps.Last());
        // Sorting leaves the list unchanged only when the percentages never go down.
        Assert.Equal(steps.OrderBy(p => p), steps);

        // The app finds itself where the setup put it, and the setup's next run offers "Update / reinstall".
        Assert.Equal(Exe, CursorStudioComplete.Program.InstalledExecutable());
        Assert.Equal(folder, CoolCursorsSetup.Program.InstalledFolder());
    }

    [Fact]
    public void CustomInstallFromTheFormHonoursEachToggle()
    {
        // Shortcuts an earlier install made; turned off, they go.
        foreach (string lnk in new[] { Desktop, StartMenu }) { Directory.CreateDirectory(Path.GetDirectoryName(lnk)); File.WriteAllText(lnk, ""); }
        // With no Run value the startup switch starts off, so flipping every switch turns it on,
        // as checked at the end.
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RunKey)) k.DeleteValue("Cool Cursors", false);
        using (var w = new Window(false, null))
        {
            SetupForm f = w.Form;
            Click(Find<Pill>(f, "Custom install"));
            // The box is found by its default text; the spaces around the new path must be
            // trimmed, since InstallLocation is checked without them.
            Find<TextBox>(f, Field<Options>(f, "opt").Folder).Text = " " + folder + " ";
            // Every switch turned the other way from its default.
            foreach (Toggle t in Field<Panel>(f, "page").Controls.OfType<Toggle>()) Click(t);
            Click(Find<Pill>(f, "Install"));
            // The failure page also ends the wait, so a failed install fails fast and shows its
            // labels below.
            Until(() => w.Labels.Contains("You're all set!") || w.Labels.Contains("Setup couldn't finish"), "the done page", 20000);
            Assert.True(w.Labels.Contains("You're all set!"), string.Join(" / ", w.Labels));
            // Launch off: the button only closes. The pin can't be done here, so the tip says how.
            Find<Pill>(f, "Finish");
            Assert.Contains(w.Labels, l => l.Contains("To pin it:") && l.Contains("It starts with Windows"));
        }
        Assert.True(File.Exists(Exe));
        Assert.Equal(folder, Entry("InstallLocation"));
        Assert.False(File.Exists(Desktop), "desktop shortcut off");
        Assert.False(File.Exists(StartMenu), "Start menu shortcut off");
        Assert.Equal("\"" + Exe + "\" --startup", RunValue());
        // Every default flipped: effect and saver on, pop-ups and tray off, startup on.
        Assert.Equal("{\"effect\":true,\"saver\":true,\"popups\":false,\"tray\":false,\"startup\":true}",
            File.ReadAllText(Path.Combine(Data, "install-options.json")));
    }

    [Theory]
    [InlineData("Apps/Cool Cursors")]
    [InlineData("/a")]
    public void CustomPageRefusesAFolderThatIsNotAFullPath(string path)
    {
        using (var w = new Window(false, null))
        {
            SetupForm f = w.Form;
            Click(Find<Pill>(f, "Custom install"));
            string before = Field<Options>(f, "opt").Folder;
            Find<TextBox>(f, before).Text = path;
            // The validation message is a modal box; MessageFrom closes it and returns its text.
            string message = MessageFrom(() => Click(Find<Pill>(f, "Install")));
            Assert.Equal("Please choose a full folder path, like C:\\Apps\\Cool Cursors.", message);
            // The form stays on step 1 and keeps its folder, so the bad path is neither used nor
            // stored.
            Assert.Equal(1, Field<int>(f, "step"));
            Assert.Equal(before, Field<Options>(f, "opt").Folder);
        }
        Assert.False(Directory.Exists(path));
        Assert.Null(Entry("InstallLocation"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void UninstallFromTheFormRemovesTheAppAndKeepsOrDeletesTheData(bool deleteData)
    {
        Options opt = Installer.Defaults();
        opt.Folder = folder;
        opt.Startup = true;
        Installer.Run(opt, (pct, msg) => { });
        // What the app leaves in its data folder: totals and page storage (the user's), and what it rebuilds.
        Directory.CreateDirectory(Path.Combine(Data, "WebViewData"));
        File.WriteAllText(Path.Combine(Data, "feet.txt"), "12.5");
        File.WriteAllText(Path.Combine(Data, "WebViewData", "looks"), "x");
        Directory.CreateDirectory(Path.Combine(Data, "Update"));
        // The Update folder goes in both cases, unlike feet.txt and WebViewData, which stay unless
        // deletion is asked for.
        File.WriteAllText(Path.Combine(Data, "Update", "Cool-Cursors-Update.exe"), "x");

        using (var w = new Window(true, folder))
        {
            SetupForm f = w.Form;
            if (deleteData) Click(Find<Toggle>(f, "Also delete my saved looks, coins and settings"));
            Click(Find<Pill>(f, "Uninstall"));
            Until(() => w.Labels.Contains("Cool Cursors has been removed"), "the removed page");
            Assert.Contains(deleteData ? "Your saved data was deleted too." : "Your saved looks and coins were kept in case you reinstall.", w.Labels);
            Assert.Empty(Field<List<string>>(f, "leftovers"));
        }
        Assert.False(Directory.Exists(folder), "install folder");
        Assert.Null(Entry("InstallLocation"));
        Assert.Null(CursorStudioComplete.Program.InstalledExecutable());
        Assert.Null(RunValue());
        Assert.False(File.Exists(Desktop) || File.Exists(StartMenu), "shortcuts");
        Assert.False(Directory.Exists(Path.Combine(Data, "Update")));
        Assert.False(File.Exists(Path.Combine(Data, "install-options.json")));
        Assert.Equal(!deleteData, File.Exists(Path.Combine(Data, "feet.txt")));
        Assert.Equal(!deleteData, File.Exists(Path.Combine(Data, "WebViewData", "looks")));
    }
}
