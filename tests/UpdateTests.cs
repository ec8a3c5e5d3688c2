using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Web.Script.Serialization;
using CoolCursorsSetup;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The app's update check, download and install against the local update site (stubs/UpdateSite),
/// with the app installed by Installer into a temporary folder and run as its own process, as a user
/// runs it: only the installed copy updates itself. Its page is driven over chromium's DevTools port.
/// The newer build is a small assembly named "Cool Cursors" with a higher version, compiled here; when
/// started it writes restarted.txt beside itself.
/// </summary>
[Collection("ui")]
public class UpdateTests : IDisposable
{
    const string Status = "document.getElementById('updateStatus').textContent";
    const string Failed = "The update check failed. Try again later.";
    readonly string root = Path.Combine(Path.GetTempPath(), "cc-update-" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly string folder, site;
    readonly List<Process> started = new List<Process>();
    readonly List<int> browser = new List<int>();
    string Exe { get { return Path.Combine(folder, "Cool Cursors.exe"); } }
    static string Data { get { return Installer.DataRoot(); } }

    public UpdateTests()
    {
        folder = Path.Combine(root, "Cool Cursors");
        site = Path.Combine(root, "site");
        Directory.CreateDirectory(site);
    }

    public void Dispose()
    {
        // The app and its chromium when a test ended before the app quit (no signal reaches it across processes here).
        foreach (Process p in started) try { if (!p.HasExited) p.Kill(); } catch (Exception) { }
        foreach (int pid in browser) try { Process.GetProcessById(pid).Kill(); } catch (Exception) { }
        Registry.CurrentUser.DeleteSubKeyTree(CoolCursorsSetup.Program.UninstallKey, false);
        foreach (string f in new[] { Path.Combine(Installer.DesktopFolder(), "Cool Cursors.lnk"), Path.Combine(Installer.StartMenuFolder(), "Cool Cursors.lnk") })
            if (File.Exists(f)) File.Delete(f);
        try { Directory.Delete(Path.Combine(Data, "Update"), true); } catch (DirectoryNotFoundException) { }
        try { Directory.Delete(root, true); } catch (Exception) { }
    }

    static string Sha(byte[] b) { using (var s = SHA256.Create()) return BitConverter.ToString(s.ComputeHash(b)).Replace("-", ""); }
    static string Sha(string file) { return Sha(File.ReadAllBytes(file)); }

    static void Until(Func<bool> done, string what, int ms = 15000)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
        while (!done())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("Timed out waiting: " + what);
            Thread.Sleep(50);
        }
    }

    static string Repo()
    {
        // The test assembly may run from a shadow copy; CodeBase is where it was built.
        string d = Path.GetDirectoryName(new Uri(typeof(UpdateTests).Assembly.CodeBase).LocalPath);
        while (!File.Exists(Path.Combine(d, "stubs", "UpdateSite", "site.py"))) d = Path.GetDirectoryName(d);
        return d;
    }

    /// <summary>A small exe with this assembly name and version that writes restarted.txt beside itself when run.</summary>
    string Build(string name, string version)
    {
        string dir = Path.Combine(root, "build-" + name + "-" + version);
        Directory.CreateDirectory(dir);
        var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(dir, name + ".exe") };
        CompilerResults r = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options,
            "[assembly: System.Reflection.AssemblyVersion(\"" + version + ".0\")]\n" +
            "static class P { static void Main() { System.IO.File.WriteAllText(System.IO.Path.Combine(" +
            "System.AppDomain.CurrentDomain.BaseDirectory, \"restarted.txt\"), System.Environment.CommandLine); } }");
        Assert.False(r.Errors.HasErrors, string.Join("\n", r.Errors.Cast<CompilerError>()));
        return options.OutputAssembly;
    }

    /// <summary>What the site offers: the payload gzipped, and version.json naming its version and hash.</summary>
    void Publish(byte[] exe, string version, string hash = null)
    {
        using (FileStream f = File.Create(Path.Combine(site, "Cool-Cursors-Update.exe.gz")))
        using (GZipStream gz = new GZipStream(f, CompressionMode.Compress)) gz.Write(exe, 0, exe.Length);
        File.WriteAllText(Path.Combine(site, "version.json"), new JavaScriptSerializer().Serialize(new Dictionary<string, object> {
            { "version", version }, { "appDownload", "/Cool-Cursors-Update.exe.gz" }, { "appSha256", hash ?? Sha(exe).ToLowerInvariant() } }));
    }

    /// <summary>Installs the app as a quick install does, starts the site and the installed app on it, and opens its page.</summary>
    RemotePage InstallAndStart()
    {
        Options opt = Installer.Defaults();
        opt.Folder = folder;
        Installer.Run(opt, (pct, msg) => { });

        Process server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Repo(), "stubs", "UpdateSite", "site.py") + "\" serve \"" + site + "\"") {
            UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        started.Add(server);
        server.BeginErrorReadLine();
        string origin = server.StandardOutput.ReadLine();
        Assert.StartsWith("http://127.0.0.1:", origin);

        string userData = Path.Combine(Data, "WebViewData");
        File.Delete(Path.Combine(userData, "DevToolsActivePort"));
        var app = new ProcessStartInfo(Exe) { UseShellExecute = false, WorkingDirectory = folder };
        app.EnvironmentVariables["COOL_CURSORS_UPDATE_ORIGIN"] = origin;
        Process p = Process.Start(app);
        started.Add(p);
        var page = new RemotePage(userData);
        Until(() => { Assert.False(p.HasExited, "the app ended"); return page.Eval("typeof studio") == "\"object\""; }, "the app's page", 60000);
        browser.AddRange(ChildProcesses.Descendants(p.Id));
        return page;
    }

    /// <summary>Clicks "Check for updates" and returns the status line once the check has answered.</summary>
    static string Check(RemotePage page)
    {
        page.Eval(Status + " = ''; document.getElementById('checkUpdate').click()");
        string s = null;
        Until(() => { string v = page.Eval(Status); s = v == null ? "" : new JavaScriptSerializer().Deserialize<string>(v); return s != "" && !s.StartsWith("Checking"); }, "the update check");
        return s;
    }

    [Fact]
    public void CopyThatIsNotTheInstalledOneReportsPortable()
    {
        using (var h = new StudioHarness())
        {
            h.Eval("document.getElementById('checkUpdate').click()");
            h.Until(() => h.Eval(Status) == "\"This copy is not the installed one, so it does not update itself.\"", 10000, "portable");
        }
    }

    [Fact]
    public void InstalledCopyDownloadsTheNewerBuildAndInstallsItFromThePage()
    {
        RemotePage page = InstallAndStart();
        string installed = AssemblyNameOf(Exe).Version.ToString(3);
        Publish(File.ReadAllBytes(Exe), installed);
        Assert.Equal("Cool Cursors is up to date.", Check(page));

        byte[] newer = File.ReadAllBytes(Build("Cool Cursors", "9.9.9"));
        Publish(newer, "9.9.9");
        Assert.Equal("Version 9.9.9 is ready to install.", Check(page));
        Assert.Equal(Sha(newer), Sha(Path.Combine(Data, "Update", "Cool-Cursors-Update.exe")));

        page.Eval("document.getElementById('installUpdate').click()");
        Until(() => started.Last().HasExited, "the app to quit");
        Until(() => File.Exists(Path.Combine(folder, "restarted.txt")), "the new version to start", 20000);
        Assert.Equal(Sha(newer), Sha(Exe));
        using (RegistryKey k = Registry.CurrentUser.OpenSubKey(CoolCursorsSetup.Program.UninstallKey))
            Assert.Equal("9.9.9", k.GetValue("DisplayVersion"));
    }

    [Fact]
    public void PayloadsThatFailVerificationAreRefusedAndTheInstallIsLeftAlone()
    {
        RemotePage page = InstallAndStart();
        string before = Sha(Exe);
        string version = AssemblyNameOf(Exe).Version.ToString(3);
        byte[] newer = File.ReadAllBytes(Build("Cool Cursors", "9.9.9"));
        byte[] big = new byte[Math.Max(newer.Length, CursorStudioComplete.Program.UpdateSizeLimit + 1)];
        Array.Copy(newer, big, newer.Length);
        var cases = new Dictionary<string, Action> {
            { "wrong hash", () => Publish(newer, "9.9.9", Sha(File.ReadAllBytes(Exe))) },
            { "not newer than it says", () => Publish(File.ReadAllBytes(Exe), "9.9.9") },
            { "another assembly", () => Publish(File.ReadAllBytes(Build("Other", "9.9.9")), "9.9.9") },
            { "over the size limit", () => Publish(big, "9.9.9") },
        };
        foreach (var c in cases)
        {
            c.Value();
            Assert.True(Failed == Check(page), c.Key);
            Assert.Equal("true", page.Eval("document.getElementById('installUpdate').disabled"));
            Assert.False(File.Exists(Path.Combine(Data, "Update", "Cool-Cursors-Update.exe")), c.Key);
        }
        Assert.Equal(before, Sha(Exe));
        using (RegistryKey k = Registry.CurrentUser.OpenSubKey(CoolCursorsSetup.Program.UninstallKey))
            Assert.Equal(version, k.GetValue("DisplayVersion"));

        // The helper itself refuses a staged payload that is not newer than the installed exe.
        string stage = Path.Combine(Data, "Update");
        File.Copy(Exe, Path.Combine(stage, "CoolCursors-UpdateHelper.exe"), true);
        File.Copy(Exe, Path.Combine(stage, "Cool-Cursors-Update.exe"), true);
        Process helper = Process.Start(new ProcessStartInfo(Path.Combine(stage, "CoolCursors-UpdateHelper.exe"),
            "--apply-app-update " + int.MaxValue + " " + version + ".0 " + before) { UseShellExecute = false });
        Assert.True(helper.WaitForExit(15000));
        Assert.Equal(1, helper.ExitCode);
        Assert.Equal(before, Sha(Exe));
    }

    static System.Reflection.AssemblyName AssemblyNameOf(string exe) { return System.Reflection.AssemblyName.GetAssemblyName(exe); }

    /// <summary>The app's page in chromium, reached over the DevTools port chromium writes into the app's user-data folder.</summary>
    sealed class RemotePage
    {
        readonly string userData;
        internal RemotePage(string userData) { this.userData = userData; }
        /// <summary>Runs a script in the page; its result as JSON, null until it can.</summary>
        internal string Eval(string script) { return ChildProcesses.Eval(userData, script); }
    }
}
