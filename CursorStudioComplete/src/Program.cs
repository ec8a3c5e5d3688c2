using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using WinForms = System.Windows.Forms;

namespace CursorStudioComplete {
    static class Program {
        [STAThread]
        static void Main(string[] args) {
            // Called by the running instance to finish an update after it quits.
            if (args != null && args.Length > 0 && args[0] == "--apply-app-update") {
                ApplyAppUpdate(args);
                return;
            }
            // --startup: launched silently by the Windows "run at login" entry.
            StartHidden = (args != null && Array.IndexOf(args, "--startup") >= 0);
            // The cursor-scheme watchdog is released when the studio exits or crashes.
            if (args != null && args.Length == 2 && args[0] == "--cursor-restore-watchdog") {
                int appPid;
                if (int.TryParse(args[1], out appPid)) {
                    try { WaitForExit(Process.GetProcessById(appPid), int.MaxValue); }
                    catch { }
                }
                Native.ReloadCursorScheme();
                return;
            }
            // --after-crash <pid>: started by the crash report's Restart button —
            // wait for the crashed process to fully exit (it may be mid-exit and
            // still hold the single-instance mutex) so the relaunch doesn't race it.
            int priorPid;
            if (args != null && args.Length == 2 && args[0] == "--after-crash" &&
                int.TryParse(args[1], out priorPid)) {
                // The wait is capped at 10 seconds, after which the relaunch continues anyway.
                try { WaitForExit(Process.GetProcessById(priorPid), 10000); } catch { }
            }
            Native.UsePerMonitorDpi();
            ClassicCursorArt.MeasureWindowsArrow();
            // A stray exception must never flash an unhandled-exception dialog or
            // die silently: the fault is logged and reported in the crash window.
            WinForms.Application.SetUnhandledExceptionMode(WinForms.UnhandledExceptionMode.CatchException);
            // This handles exceptions on the UI thread; the next line covers every other thread.
            WinForms.Application.ThreadException += delegate(object s, ThreadExceptionEventArgs e) { ShowCrash(e.Exception, false); };
            AppDomain.CurrentDomain.UnhandledException += delegate(object s, UnhandledExceptionEventArgs e) { ShowCrash(e.ExceptionObject as Exception, false); };
            // Opened with a file (double-click or drop)
            if (args != null) {
                foreach (string a in args) {
                    if (!a.StartsWith("--") && File.Exists(a)) { OpenArg = a; break; }
                }
            }
            // Second launch (e.g. on the file): hand the open request to the running
            // instance instead of silently exiting with nothing happening.
            if (OpenArg != null) {
                try {
                    Directory.CreateDirectory(Path.GetDirectoryName(OpenRequestPath));
                    // This is written before the instance check so the running copy can read it
                    // when signalled. Only the latest request survives, because each write
                    // overwrites the file.
                    File.WriteAllText(OpenRequestPath, OpenArg);
                } catch { }
            }
            if (!EnsureSingleInstance()) return;
            OpenWith.Register();
            // Restore system cursors first: a previous crash can leave them
            // overridden, and every failure path below must leave the mouse working.
            try {
                Native.ReloadCursorScheme();
                // Registered before StudioForm exists, so assemblies embedded as resources resolve
                // on first use.
                AppDomain.CurrentDomain.AssemblyResolve += Resolve;
                AppDomain.CurrentDomain.ProcessExit += delegate(object sender, EventArgs e) {
                Native.RestoreSystemCursors();
            };
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CursorStudio");
            string runtime=Path.Combine(data,"Runtime");
            Directory.CreateDirectory(runtime);
            // .NET profile-guided startup: record which methods startup compiles
            // so the next launch can JIT them ahead in the background.
            try { System.Runtime.ProfileOptimization.SetProfileRoot(runtime); System.Runtime.ProfileOptimization.StartProfile("startup.jit"); }
            catch { }
            string loader=Extract("WebView2Loader.dll",Path.Combine(runtime,"WebView2Loader.dll"));
            // The native loader is found in whichever folder Extract returned, including the
            // per-process fallback.
            Native.SetDllDirectory(Path.GetDirectoryName(loader));
            WinForms.Application.EnableVisualStyles();
            WinForms.Application.SetCompatibleTextRenderingDefault(false);
            RunStudio(data);
            } catch (Exception ex) {
                ShowCrash(ex, true);
            }
        }

        internal static bool StartHidden = false;
        static int crashShown = 0;

        private const string UninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\CoolCursors";

        // Where the app is installed, as recorded in its uninstall entry.
        internal static string InstalledExecutable() {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(UninstallKey)) {
                string dir = k == null ? null : k.GetValue("InstallLocation") as string;
                // The path is normalized so the comparison under the mutex compares canonical
                // paths.
                return string.IsNullOrEmpty(dir) ? null : Path.GetFullPath(Path.Combine(dir, "Cool Cursors.exe"));
            }
        }
        internal const string UpdatePayloadName = "Cool-Cursors-Update.exe";
        internal const string UpdateHelperName = "CoolCursors-UpdateHelper.exe";
        internal const int UpdateSizeLimit = 26214400;

        // Exact size limit, SHA-256 hash, assembly version and name of an update payload.
        internal static bool MatchesUpdate(string path, string expectedHash, Version expectedVersion) {
            if (!File.Exists(path)) return false;
            using (var sha = System.Security.Cryptography.SHA256.Create())
            using (var stream = File.OpenRead(path)) {
                // 26214400 is 25 × 1024 × 1024 (25 MiB). BitConverter's "AB-CD" output has its
                // dashes removed, and the hash is compared without regard to case.
                if (stream.Length > UpdateSizeLimit ||
                    !string.Equals(BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", ""),
                                   expectedHash, StringComparison.OrdinalIgnoreCase)) return false;
            }
            // The assembly name is read only after the hash matches. A file that is not a .NET
            // assembly makes GetAssemblyName throw.
            var name = AssemblyName.GetAssemblyName(path);
            return name.Version == expectedVersion && name.Name == Assembly.GetExecutingAssembly().GetName().Name;
        }

        static void ApplyAppUpdate(string[] args) {
            string stage = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CursorStudio", "Update");
            Version target;
            int pid;
            if ((args.Length != 4 && args.Length != 5) ||
                !string.Equals(WinForms.Application.ExecutablePath, Path.Combine(stage, UpdateHelperName), StringComparison.OrdinalIgnoreCase) ||
                !int.TryParse(args[1], out pid) || pid <= 0 ||
                !Version.TryParse(args[2], out target) || target.Revision != 0) return;
            string installed = null;
            bool oldAppExited = false;
            try {
                installed = InstalledExecutable();
                if (installed == null) return;
                Process parent = null;
                try { parent = Process.GetProcessById(pid); } catch (ArgumentException) { }
                // A missing process makes GetProcessById throw ArgumentException, which counts as
                // already exited. A process still running after 15 seconds aborts the update, so
                // the executable is never replaced while it is in use.
                if (parent != null) using (parent) if (!WaitForExit(parent, 15000)) throw new IOException("Cool Cursors did not quit in time.");
                // This is set only after the old process is gone. The restart in the finally block
                // therefore never starts a second copy beside one that failed to quit.
                oldAppExited = true;
                // This uses the same mutex name as EnsureSingleInstance. Holding it keeps a newly
                // launched studio from starting while the executable is being swapped.
                using (var single = new Mutex(false, "CoolCursors.SingleInstance")) {
                    bool owned = false;
                    try { owned = single.WaitOne(5000); }
                    catch (AbandonedMutexException) { owned = true; }
                    if (!owned) throw new IOException("Cool Cursors reopened before the update could be applied.");
                    try {
                        // The install location is read again under the mutex. If the uninstall
                        // entry changed during the wait, nothing is replaced.
                        if (!string.Equals(installed, InstalledExecutable(), StringComparison.OrdinalIgnoreCase)) return;
                        ReplaceInstalledApp(installed, Path.Combine(stage, UpdatePayloadName), target, args[3]);
                        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(UninstallKey, true))
                            if (key != null) key.SetValue("DisplayVersion", target.ToString(3));
                    } finally { single.ReleaseMutex(); }
                }
            } catch (Exception ex) {
                try { File.AppendAllText(CrashLogPath, DateTime.Now + " Could not apply app update: " + ex.Message + Environment.NewLine); }
                catch { }
                // A failed update exits with code 1 after logging to desktop.log.
                Environment.ExitCode = 1;
            } finally {
                // The restart runs even when the update failed, so the user gets the existing
                // version back.
                if (oldAppExited && args.Length == 5 && args[4] == "--restart" && File.Exists(installed))
                    try { Process.Start(new ProcessStartInfo(installed) { WorkingDirectory = Path.GetDirectoryName(installed), UseShellExecute = false }); }
                    catch { }
            }
        }

        static void ReplaceInstalledApp(string exe, string payload, Version target, string expectedHash) {
            // A payload with the same or a lower version is refused, so this path never performs a
            // downgrade.
            if (target <= AssemblyName.GetAssemblyName(exe).Version) throw new InvalidDataException("The app update is not newer than the installed version.");
            // Stage on the same volume as the target, then use ReplaceFile: a crash
            // or kill while overwriting cannot leave the app half-written.
            string candidate = exe + "." + Guid.NewGuid().ToString("N") + ".new";
            try {
                File.Copy(payload, candidate);
                // The copy is verified rather than the source, so the bytes that get installed are
                // exactly the bytes that were hashed.
                if (!MatchesUpdate(candidate, expectedHash, target)) throw new InvalidDataException("The staged app update did not pass verification.");
                // No backup is kept. If Replace throws, the finally block removes the candidate.
                File.Replace(candidate, exe, null);
            } finally { if (File.Exists(candidate)) File.Delete(candidate); }
        }

        static string CrashLogPath {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CursorStudio", "desktop.log"); }
        }

        internal static void ShowCrash(Exception ex, bool atStartup) {
            // First fault wins: a crash during teardown must not stack a second dialog.
            if (Interlocked.Exchange(ref crashShown, 1) == 1) return;
            try {
                Directory.CreateDirectory(Path.GetDirectoryName(CrashLogPath));
                File.AppendAllText(CrashLogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
                    " CRASH" + (atStartup ? " at startup" : "") + ": " + (ex == null ? "unknown error" : ex.ToString()) + Environment.NewLine);
            } catch { }
            // The cursors are restored before any UI is built, in case building the crash window
            // itself fails.
            try { Native.RestoreSystemCursors(); } catch { }
            // Show our own themed crash window; fall back to a plain message box
            // only if that fails.
            bool restart = false;
            try {
                Color bg = Color.FromArgb(17, 17, 27), panel = Color.FromArgb(30, 30, 46);
                Color fg = Color.FromArgb(235, 235, 245), muted = Color.FromArgb(160, 160, 185);
                Color accent = Color.FromArgb(168, 85, 247);
                using (Form f = new Form()) {
                    f.Text = "Cool Cursors"; f.FormBorderStyle = FormBorderStyle.FixedDialog;
                    f.MaximizeBox = false; f.MinimizeBox = false;
                    f.StartPosition = FormStartPosition.CenterScreen; f.TopMost = true; f.ShowInTaskbar = true;
                    f.BackColor = bg; f.ForeColor = fg; f.ClientSize = new Size(460, 300);
                    f.Font = new Font("Segoe UI", 10f);
                    try {
                        Stream icon = Assembly.GetExecutingAssembly().GetManifestResourceStream("CursorStudio.ico");
                        if (icon != null) f.Icon = new Icon(icon);
                    } catch { }
                    Label warn = new Label { Text = "⚠", Font = new Font("Segoe UI Emoji", 26f), ForeColor = Color.FromArgb(251, 191, 36),
                        AutoSize = false, Size = new Size(56, 56), Location = new Point(22, 22), TextAlign = ContentAlignment.MiddleCenter };
                    Label head = new Label { Text = "Something went wrong", Font = new Font("Segoe UI Semibold", 15f), ForeColor = fg,
                        AutoSize = false, Size = new Size(360, 32), Location = new Point(84, 22) };
                    Label body = new Label { Text = (atStartup ? "Cool Cursors couldn't start." : "Cool Cursors hit an unexpected error.") +
                        " Your presets, coins and settings are safe, and your normal mouse cursor is back.",
                        ForeColor = muted, AutoSize = false, Size = new Size(360, 66), Location = new Point(84, 58) };
                    TextBox det = new TextBox { Text = ex == null ? "Unknown error" : (ex.GetType().Name + ": " + ex.Message),
                        Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, BorderStyle = BorderStyle.None,
                        BackColor = panel, ForeColor = muted, Font = new Font("Consolas", 8.5f), Location = new Point(24, 128), Size = new Size(412, 62), TabStop = false };
                    Label note = new Label { Text = "Details were saved to desktop.log", ForeColor = muted, Font = new Font("Segoe UI", 8.5f),
                        AutoSize = false, Size = new Size(412, 20), Location = new Point(24, 196) };
                    Func<string, bool, int, Button> mk = delegate(string t, bool primary, int x) {
                        Button b = new Button { Text = t, FlatStyle = FlatStyle.Flat, BackColor = primary ? accent : panel, ForeColor = Color.White,
                            Font = new Font("Segoe UI Semibold", 10f), Size = new Size(128, 38), Location = new Point(x, 240), Cursor = Cursors.Hand };
                        b.FlatAppearance.BorderSize = primary ? 0 : 1; b.FlatAppearance.BorderColor = Color.FromArgb(70, 70, 95);
                        return b;
                    };
                    Button restartBtn = mk("↻  Restart", true, 24);
                    Button logBtn = mk("Open log", false, 166);
                    Button closeBtn = mk("Close", false, 308);
                    restartBtn.Click += delegate { restart = true; f.Close(); };
                    logBtn.Click += delegate { try { Process.Start("notepad.exe", "\"" + CrashLogPath + "\""); } catch { } };
                    closeBtn.Click += delegate { f.Close(); };
                    f.AcceptButton = restartBtn; f.CancelButton = closeBtn;
                    // This clears the default selection so the details text is not shown
                    // highlighted.
                    f.Shown += delegate { det.SelectionLength = 0; restartBtn.Focus(); };
                    f.Controls.AddRange(new Control[] { warn, head, body, det, note, restartBtn, logBtn, closeBtn });
                    f.ShowDialog();
                }
            } catch { try { restart = MessageBox.Show("Cool Cursors hit an unexpected error.\n\nRestart it now?", "Something went wrong",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes; } catch { } }
            if (restart) try {
                // Passing this pid makes the new copy wait for the Environment.Exit below before
                // it contends for the mutex.
                Process.Start(new ProcessStartInfo(WinForms.Application.ExecutablePath, "--after-crash " + Process.GetCurrentProcess().Id) { UseShellExecute = false });
            } catch { }
            Environment.Exit(1);
        }

        internal static string OpenRequestPath {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CursorStudio", "open-request.txt"); }
        }

        // One app instance only: a second launch signals the running one, and
        // stray copies are offered to be closed before running.
        internal static string OpenArg = null;
        internal const string ShowSignalName = "CoolCursors.ShowWindow";
        static System.Threading.Mutex instanceMutex = null;

        static bool EnsureSingleInstance() {
            bool first = false;
            // If creating the mutex fails, the app runs without one rather than refusing to start.
            try { instanceMutex = new System.Threading.Mutex(true, "CoolCursors.SingleInstance", out first); }
            catch { first = true; }
            if (!first) {
                // Live instance: raise the named event its UI thread is watching
                // so it shows its window.
                try {
                    using (var sig = System.Threading.EventWaitHandle.OpenExisting(ShowSignalName))
                        sig.Set();
                    return false;
                } catch { }
                // No signal listener: take over the mutex only if the other
                // instance releases or abandons it in time.
                try { if (instanceMutex.WaitOne(4000)) return true; }
                catch (System.Threading.AbandonedMutexException) { return true; }
                catch { }
                return false;
            }
            Process me = Process.GetCurrentProcess();
            var others = new System.Collections.Generic.List<Process>();
            try {
                // Copies that do not hold the mutex are still found by process name, so a stray
                // copy can be offered for closing.
                foreach (Process q in Process.GetProcessesByName(me.ProcessName)) {
                    if (q.Id != me.Id) others.Add(q);
                }
            } catch { }
            if (others.Count == 0) return true;
            DialogResult r = MessageBox.Show(
                "Another copy of Cool Cursors is still running (it may be hidden in the system tray, near the clock).\n\n" +
                "Close it and start this one?",
                "Cool Cursors", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (r != DialogResult.Yes) return false;
            foreach (Process q in others) {
                // Each kill is given up to 4 seconds to finish, and failures are ignored so
                // startup still proceeds.
                try { q.Kill(); q.WaitForExit(4000); } catch { }
            }
            return true;
        }

        static string Extract(string n,string p) {
            byte[] b;
            using(Stream s=Assembly.GetExecutingAssembly().GetManifestResourceStream(n))
            using(MemoryStream m=new MemoryStream()) { s.CopyTo(m); b=m.ToArray(); }
            try {
                // Only the length is compared, so a file of the right size is reused without
                // rewriting.
                if (File.Exists(p) && new FileInfo(p).Length==b.Length) return p;
            } catch { }
            // File.Exists alone isn't enough: a truncated copy left by a killed
            // extraction must be rewritten. If the file is locked, extract to a
            // separate folder instead.
            try {
                File.WriteAllBytes(p,b);
                return p;
            } catch(IOException) {
            } catch(UnauthorizedAccessException) { }
            string alt=Path.Combine(
                Path.GetDirectoryName(p),"v"+b.Length+"_"+Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(alt);
            string altp=Path.Combine(alt,Path.GetFileName(p));
            File.WriteAllBytes(altp,b);
            return altp;
        }

        static Assembly Resolve(object sender,ResolveEventArgs e) {
            string f = new AssemblyName(e.Name).Name + ".dll";
            using(Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(f))
            {
                if(s == null) return null;
                using(MemoryStream m = new MemoryStream())
                {
                    s.CopyTo(m);
                    // The assembly is loaded from bytes, so nothing is written to disk.
                    return Assembly.Load(m.ToArray());
                }
            }
        }

        // The window is made in a method of its own: Mono loads the types of StudioForm's fields (the
        // WebView2 control, resolved from the resources) when it compiles the method that creates it,
        // and that must come after Main has registered Resolve.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void RunStudio(string data) {
            WinForms.Application.Run(new StudioForm(data));
        }

        // Under Mono, Process.WaitForExit returns at once for a process that is not a child of this one
        // (the watchdog, the restart after a crash and the update helper all wait for such a process),
        // so the exit is polled, with the same cap.
        static bool WaitForExit(Process p, int ms) {
            Stopwatch waited = Stopwatch.StartNew();
            while (!p.HasExited) {
                if (waited.ElapsedMilliseconds >= ms) return false;
                Thread.Sleep(100);
            }
            return true;
        }
    }
}
