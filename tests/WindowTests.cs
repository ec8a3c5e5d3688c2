using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using CursorStudioComplete;
using Microsoft.Web.WebView2.WinForms;
using Xunit;

/// <summary>
/// The main window's own jobs: tray, hotkey, the --startup launch (start with Windows; the page's
/// switch for the Run value is PageTests'), opening a file, the crash window and quitting. The jobs that start in Program.Main run the real exe as a child process (mono, with
/// a HOME of the test's own) and look at it from outside: its files, its windows on the X display
/// and its page over chromium's DevTools port.
/// </summary>
[Collection("ui")]
public class WindowTests
{
    static string Data { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CursorStudio"); } }

    static ToolStripItem MenuItem(StudioHarness h, string text)
    {
        foreach (ToolStripItem it in h.Get<ContextMenuStrip>("trayMenu").Items) if (it.Text.StartsWith(text)) return it;
        return null;
    }

    static bool PageEffect(StudioHarness h) { return h.Eval("studio.effect()") == "true"; }

    static bool Suspended(StudioHarness h)
    {
        WebView2 web = h.Get<WebView2>("web");
        return web != null && web.CoreWebView2 != null && web.CoreWebView2.IsSuspended;
    }

    [Fact]
    public void TrayMenuTogglesTheEffectAndCloseToTrayRestsThePage()
    {
        using (var h = new StudioHarness())
        {
            var effect = h.Get<ToolStripMenuItem>("effectItem");
            Assert.Equal("Turn Mouse effect on", effect.Text);
            effect.PerformClick();
            Assert.True(h.Get<bool>("active"));
            Assert.Equal("Turn Mouse effect off", effect.Text);
            h.Until(() => PageEffect(h), 10000, "the page shows the effect on");
            effect.PerformClick();
            Assert.False(h.Get<bool>("active"));
            Assert.Equal("Turn Mouse effect on", effect.Text);
            h.Until(() => !PageEffect(h), 10000, "the page shows the effect off");

            // Closing with close-to-tray on hides the window and rests the page; the menu's Open
            // shows it and wakes the page.
            h.Form.Close();
            Assert.False(h.Form.IsDisposed);
            Assert.False(h.Form.Visible);
            h.Until(() => Suspended(h), 10000, "the hidden page resting");
            MenuItem(h, "Open").PerformClick();
            Assert.True(h.Form.Visible);
            Assert.False(Suspended(h));

            // So does a double click on the icon.
            h.Form.Close();
            h.Until(() => Suspended(h), 10000, "the hidden page resting");
            NotifyIcon icon = h.Get<NotifyIcon>("trayIcon");
            icon.GetType().GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(icon, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
            Assert.True(h.Form.Visible);
            Assert.False(Suspended(h));
        }
    }

    [Fact]
    public void HotkeyTogglesTheEffectAndThePageFollows()
    {
        using (var h = new StudioHarness())
        {
            try
            {
                // The page's app settings (hotkey on) register Ctrl+Alt+C; the keys typed on the X
                // display reach the window as WM_HOTKEY.
                h.Until(() => h.Get<bool>("hotkeyOn"), 10000, "the hotkey registered");
                Win32Tests.Xdo("key ctrl+alt+c");
                h.Until(() => h.Get<bool>("active"), 10000, "the effect on");
                h.Until(() => PageEffect(h), 10000, "the page shows the effect on");
                Win32Tests.Xdo("key ctrl+alt+c");
                h.Until(() => !h.Get<bool>("active"), 10000, "the effect off");
                h.Until(() => !PageEffect(h), 10000, "the page shows the effect off");

                // With the page's hotkey setting off, the keys do nothing.
                h.Eval("studio.set('hotkey', false)");
                h.Until(() => !h.Get<bool>("hotkeyOn"), 10000, "the hotkey released");
                Win32Tests.Xdo("key ctrl+alt+c");
                h.Pump(1000);
                Assert.False(h.Get<bool>("active"));
            }
            finally { h.Eval("localStorage.clear()"); }
        }
    }

    [Fact]
    public void QuitFromTheTrayBanksTheTotalsAndRestoresThePointer()
    {
        Directory.CreateDirectory(Data);
        File.Delete(Path.Combine(Data, "feet.txt"));
        File.Delete(Path.Combine(Data, "clicks.txt"));
        using (var h = new StudioHarness())
        {
            h.Until(() => File.Exists(Path.Combine(Data, "feet.txt")), 10000, "the first totals");
            // Travel and clicks the overlay has counted but not yet banked, and a pointer the effect
            // has hidden.
            h.Overlay.TravelIn = 30;
            h.Overlay.ClickCount = 3;
            using (var blank = new Bitmap(32, 32)) Native.SetSystemCursorImage(blank, Point.Empty, false);
            Assert.True(Native.PointerHidden);
            MenuItem(h, "Quit").PerformClick();
            Assert.Equal("2.5", File.ReadAllText(Path.Combine(Data, "feet.txt")));
            Assert.Equal("3", File.ReadAllText(Path.Combine(Data, "clicks.txt")));
            Assert.False(Native.PointerHidden);
            Assert.True(h.Form.IsDisposed);
            Assert.True(h.Overlay.IsDisposed);
        }
    }

    // ---- Program.Main, in a child process --------------------------------------------------------

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void StartedWithACursorFileThePageOpensIt(bool exists)
    {
        using (var app = new ChildApp())
        {
            string file = Path.Combine(app.Home, "arrow.cur");
            if (exists) File.WriteAllBytes(file, Cur());
            app.Start("\"" + file + "\"");
            app.Until(() => app.Eval("document.getElementById('stageText').textContent.indexOf('Hello') === 0") == "true", 30000, "the page");
            if (exists)
                app.Until(() => app.Eval("document.getElementById('pointerKind').value + '|' + document.getElementById('status').textContent") == "\"file|Opened arrow.cur\"", 10000, "the file opened");
            else
            {
                Thread.Sleep(1500);
                Assert.Equal("\"native|\"", app.Eval("document.getElementById('pointerKind').value + '|' + document.getElementById('status').textContent"));
            }
            Assert.True(X.Mapped("Cool Cursors: Trails and Mouse Effects"));

            // The app registered itself as an "Open with" choice (Mono keeps the registry in files).
            string command = Path.Combine(app.Home, ".mono", "registry", "CurrentUser", "software", "classes", "applications", "cool cursors.exe", "shell", "open", "command", "values.xml");
            Assert.Equal("\"" + ChildApp.Exe + "\" \"%1\"", XDocument.Load(command).Root.Elements("value").First(v => (string)v.Attribute("name") == "").Value);
        }
    }

    [Fact]
    public void StartedWithStartupItStaysHiddenInTheTray()
    {
        using (var app = new ChildApp())
        {
            app.Start("--startup");
            // Once chromium is up, the window has long been shown and sent to the tray.
            app.Until(() => File.Exists(Path.Combine(app.Data, "WebViewData", "DevToolsActivePort")) && X.Exists("Cool Cursors: Trails and Mouse Effects"), 30000, "the app");
            app.Until(() => !X.Mapped("Cool Cursors: Trails and Mouse Effects"), 10000, "the window hidden");
            Thread.Sleep(1000);
            Assert.False(X.Mapped("Cool Cursors: Trails and Mouse Effects"));
            Assert.False(app.Process.HasExited);
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CrashWindowLogsAndRestartsOrCloses(bool restart)
    {
        using (var app = new ChildApp())
        {
            // A file where the app's Runtime folder goes makes the start fail.
            Directory.CreateDirectory(app.Data);
            File.WriteAllText(Path.Combine(app.Data, "Runtime"), "");
            string log = Path.Combine(app.Data, "desktop.log");
            app.Start("");
            app.Until(() => Crashes(log) == 1 && X.CrashWindow() != IntPtr.Zero, 20000, "the crash window");
            Assert.Contains("Runtime", File.ReadAllText(log));
            X.Key(X.CrashWindow(), restart ? 0xff0d /* Return: Restart */ : 0xff1b /* Escape: Close */);
            Assert.True(app.Process.WaitForExit(10000), "the crashed app exits");
            Assert.Equal(1, app.Process.ExitCode);
            int again = ChildApp.FindByArguments("--after-crash " + app.Process.Id);
            if (!restart) { Assert.Equal(0, again); return; }
            Assert.NotEqual(0, again);
            app.Adopt(again);
            // The new copy fails the same way and shows its own crash window; Close ends it.
            app.Until(() => Crashes(log) == 2 && X.CrashWindow() != IntPtr.Zero, 20000, "the second crash window");
            X.Key(X.CrashWindow(), 0xff1b);
            app.Until(() => ChildApp.FindByArguments("--after-crash " + app.Process.Id) == 0, 10000, "the second copy closed");
        }
    }

    static int Crashes(string log)
    {
        try { return File.ReadAllText(log).Split('\n').Count(l => l.Contains(" CRASH at startup: ")); }
        catch (IOException) { return 0; }
    }

    /// <summary>A 32x32 .cur file: one 32 bpp image, a red triangle, hotspot 0,0.</summary>
    static byte[] Cur()
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        int size = 40 + 32 * 32 * 4 + 32 * 4;
        w.Write((short)0); w.Write((short)2); w.Write((short)1);
        w.Write((byte)32); w.Write((byte)32); w.Write((byte)0); w.Write((byte)0); w.Write((short)0); w.Write((short)0); w.Write(size); w.Write(22);
        w.Write(40); w.Write(32); w.Write(64); w.Write((short)1); w.Write((short)32); w.Write(0); w.Write(32 * 32 * 4); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
        for (int y = 31; y >= 0; y--)
            for (int x = 0; x < 32; x++)
                w.Write(x <= y && x < 16 && y < 24 ? unchecked((int)0xFFFF0000) : 0);
        w.Write(new byte[32 * 4]);
        return ms.ToArray();
    }

    /// <summary>The real exe started with mono in a HOME of the test's own; ended with its children.</summary>
    sealed class ChildApp : IDisposable
    {
        internal static readonly string Exe = typeof(StudioForm).Assembly.Location;
        internal readonly string Home = Path.Combine(Path.GetTempPath(), "cc-child-" + Guid.NewGuid().ToString("N"));
        internal Process Process;
        readonly List<int> adopted = new List<int>();

        internal ChildApp() { Directory.CreateDirectory(Home); }

        internal string Data { get { return Path.Combine(Home, ".local", "share", "CursorStudio"); } }

        internal void Start(string args)
        {
            var si = new ProcessStartInfo("mono", "\"" + Exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            si.EnvironmentVariables["HOME"] = Home;
            si.EnvironmentVariables.Remove("XDG_DATA_HOME");
            si.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            Process = Process.Start(si);
            Process.OutputDataReceived += delegate { };
            Process.ErrorDataReceived += delegate { };
            Process.BeginOutputReadLine();
            Process.BeginErrorReadLine();
        }

        internal void Adopt(int pid) { adopted.Add(pid); }

        internal void Until(Func<bool> done, int ms, string what)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
            while (!done())
            {
                if (DateTime.UtcNow > end) throw new TimeoutException("Timed out waiting: " + what);
                Thread.Sleep(100);
            }
        }

        /// <summary>Runs a script in the app's page; its result as JSON, null until it can.</summary>
        internal string Eval(string script) { return ChildProcesses.Eval(Path.Combine(Data, "WebViewData"), script); }

        /// <summary>The process whose command line holds these arguments (0 when none).</summary>
        internal static int FindByArguments(string args)
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (!int.TryParse(Path.GetFileName(dir), out pid)) continue;
                try { if (File.ReadAllText(Path.Combine(dir, "cmdline")).Replace('\0', ' ').Contains(args)) return pid; }
                catch (Exception) { }
            }
            return 0;
        }

        public void Dispose()
        {
            var pids = new List<int>();
            if (Process != null) pids.AddRange(ChildProcesses.Descendants(Process.Id));
            foreach (int a in adopted) pids.AddRange(ChildProcesses.Descendants(a));
            foreach (int pid in pids)
                try { using (var p = System.Diagnostics.Process.GetProcessById(pid)) p.Kill(); } catch (Exception) { }
            try { Directory.Delete(Home, true); } catch (Exception) { }
        }
    }

    /// <summary>
    /// Another process's windows, through the X server (under Mono each window is an X window
    /// named after its text).
    /// </summary>
    static class X
    {
        const string Lib = "libX11.so.6";
        [DllImport(Lib)] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport(Lib)] static extern int XCloseDisplay(IntPtr d);
        [DllImport(Lib)] static extern IntPtr XDefaultRootWindow(IntPtr d);
        [DllImport(Lib)] static extern int XQueryTree(IntPtr d, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out uint count);
        [DllImport(Lib)] static extern int XFetchName(IntPtr d, IntPtr w, out IntPtr name);
        [DllImport(Lib)] static extern int XFree(IntPtr p);
        [DllImport(Lib)] static extern int XGetWindowAttributes(IntPtr d, IntPtr w, IntPtr attributes);
        [DllImport(Lib)] static extern byte XKeysymToKeycode(IntPtr d, IntPtr keysym);
        [DllImport(Lib)] static extern int XSendEvent(IntPtr d, IntPtr w, bool propagate, IntPtr mask, IntPtr e);
        [DllImport(Lib)] static extern int XFlush(IntPtr d);

        static T With<T>(Func<IntPtr, T> work)
        {
            IntPtr d = XOpenDisplay(IntPtr.Zero);
            Assert.NotEqual(IntPtr.Zero, d);
            try { return work(d); } finally { XCloseDisplay(d); }
        }

        static List<IntPtr> Children(IntPtr d, IntPtr w)
        {
            IntPtr root, parent, list; uint n;
            var all = new List<IntPtr>();
            if (XQueryTree(d, w, out root, out parent, out list, out n) == 0) return all;
            for (int i = 0; i < n; i++) all.Add(Marshal.ReadIntPtr(list, i * IntPtr.Size));
            if (list != IntPtr.Zero) XFree(list);
            return all;
        }

        static string Name(IntPtr d, IntPtr w)
        {
            IntPtr p;
            if (XFetchName(d, w, out p) == 0 || p == IntPtr.Zero) return null;
            try { return Marshal.PtrToStringAnsi(p); } finally { XFree(p); }
        }

        static bool Contains(IntPtr d, IntPtr w, string name)
        {
            foreach (IntPtr c in Children(d, w)) if (Name(d, c) == name || Contains(d, c, name)) return true;
            return false;
        }

        static bool Viewable(IntPtr d, IntPtr w)
        {
            IntPtr a = Marshal.AllocHGlobal(256);
            try { return XGetWindowAttributes(d, w, a) != 0 && Marshal.ReadInt32(a, 92) == 2; /* map_state: IsViewable */ }
            finally { Marshal.FreeHGlobal(a); }
        }

        static List<IntPtr> Tops(IntPtr d, string name) { return Children(d, XDefaultRootWindow(d)).Where(w => Name(d, w) == name).ToList(); }

        internal static bool Exists(string name) { return With(d => Tops(d, name).Count > 0); }

        internal static bool Mapped(string name) { return With(d => Tops(d, name).Any(w => Viewable(d, w))); }

        /// <summary>The shown crash window ("Cool Cursors", with "Something went wrong" in it).</summary>
        internal static IntPtr CrashWindow()
        {
            return With(d => Tops(d, "Cool Cursors").FirstOrDefault(w => Viewable(d, w) && Contains(d, w, "Something went wrong")));
        }

        /// <summary>A key press and release sent to the window, as xdotool key --window does.</summary>
        internal static void Key(IntPtr window, int keysym)
        {
            With(d =>
            {
                IntPtr e = Marshal.AllocHGlobal(192);
                try
                {
                    foreach (int type in new[] { 2 /* KeyPress */, 3 /* KeyRelease */ })
                    {
                        for (int i = 0; i < 192; i += 8) Marshal.WriteInt64(e, i, 0);
                        Marshal.WriteInt32(e, 0, type);
                        Marshal.WriteInt32(e, 16, 1);                        // send_event
                        Marshal.WriteIntPtr(e, 24, d);                       // display
                        Marshal.WriteIntPtr(e, 32, window);                  // window
                        Marshal.WriteIntPtr(e, 40, XDefaultRootWindow(d));   // root
                        Marshal.WriteInt32(e, 84, XKeysymToKeycode(d, (IntPtr)keysym));
                        Marshal.WriteInt32(e, 88, 1);                        // same_screen
                        XSendEvent(d, window, true, (IntPtr)(type == 2 ? 1 : 2), e);
                    }
                    XFlush(d);
                }
                finally { Marshal.FreeHGlobal(e); }
                return 0;
            });
        }
    }
}
