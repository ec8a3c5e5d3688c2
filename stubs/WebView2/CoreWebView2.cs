// A stand-in for the WebView2 control (Microsoft.Web.WebView2) that hands the page to Debian's chromium.
// CoreWebView2: the page's side of the control. It starts chromium in an app window with the user-data
// folder and --remote-debugging-port=0, reads the port from <user-data-dir>/DevToolsActivePort, attaches
// to the page over the DevTools protocol and injects window.chrome.webview before any page script runs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.Web.WebView2.Core {
public class CoreWebView2 {
  const string Chromium = "/usr/bin/chromium";
  const string Binding = "__coreWebView2PostMessage";
  // window.chrome.webview as WebView2 gives it to a page: an EventTarget with postMessage; messages
  // from the host arrive as MessageEvents whose data is the parsed value.
  const string WebViewScript =
    "(function () {\n" +
    "  if (!window.chrome) window.chrome = {};\n" +
    "  if (window.chrome.webview) return;\n" +
    "  var webview = new EventTarget();\n" +
    "  webview.postMessage = function (message) { window." + Binding + "(JSON.stringify(message)); };\n" +
    "  window.chrome.webview = webview;\n" +
    "})();";

  public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;
  public event EventHandler<CoreWebView2ProcessFailedEventArgs> ProcessFailed;

  readonly Control owner;
  readonly DevToolsConnection devTools = new DevToolsConnection();
  Process browser;
  int windowId = -1;
  volatile bool closing;
  double zoom = 1;
  CoreWebView2MemoryUsageTargetLevel memoryTarget = CoreWebView2MemoryUsageTargetLevel.Normal;
  readonly Queue<string> browserOutput = new Queue<string>();

  CoreWebView2(Control owner) { this.owner = owner; }

  public bool IsSuspended { get; private set; }

  public CoreWebView2MemoryUsageTargetLevel MemoryUsageTargetLevel {
    get { return memoryTarget; }
    set {
      if (value == memoryTarget) return;
      memoryTarget = value;
      if (value == CoreWebView2MemoryUsageTargetLevel.Low) Forget(devTools.Browser("Memory.simulatePressureNotification", new { level = "moderate" }));
    }
  }

  public void PostWebMessageAsJson(string webMessageAsJson) {
    Forget(devTools.Page("Runtime.evaluate", new {
      expression = "(function (data) { var w = window.chrome && window.chrome.webview; if (w) w.dispatchEvent(new MessageEvent('message', { data: data })); })(" + webMessageAsJson + ");"
    }));
  }

  // The result as JSON; "null" when the script gives undefined or throws, as WebView2 does.
  public async Task<string> ExecuteScriptAsync(string javaScript) {
    Dictionary<string, object> r = await devTools.Page("Runtime.evaluate", new { expression = javaScript, returnByValue = true, awaitPromise = false });
    object result, value;
    if (r.ContainsKey("exceptionDetails") || !r.TryGetValue("result", out result)) return "null";
    Dictionary<string, object> remote = result as Dictionary<string, object>;
    if (remote == null || !remote.TryGetValue("value", out value)) return "null";
    return DevToolsConnection.Json().Serialize(value);
  }

  // Freezing hides the page too; Resume shows it again through focus emulation, which keeps it
  // visible (and its animation frames running) until the next suspend.
  public async Task<bool> TrySuspendAsync() {
    await devTools.Page("Emulation.setFocusEmulationEnabled", new { enabled = false });
    await devTools.Page("Page.setWebLifecycleState", new { state = "frozen" });
    IsSuspended = true;
    return true;
  }

  public void Resume() {
    IsSuspended = false;
    Forget(devTools.Page("Page.setWebLifecycleState", new { state = "active" }));
    Forget(devTools.Page("Emulation.setFocusEmulationEnabled", new { enabled = true }));
  }

  public void Reload() { Forget(devTools.Page("Page.reload")); }

  internal void Navigate(string url) { Forget(devTools.Page("Page.navigate", new { url = url })); }

  internal void SetZoom(double factor) {
    zoom = factor;
    ApplyZoom();
  }

  void ApplyZoom() {
    Forget(devTools.Page("Runtime.evaluate", new {
      expression = "document.documentElement && (document.documentElement.style.zoom = '" + zoom.ToString("0.####", CultureInfo.InvariantCulture) + "');"
    }));
  }

  // Puts the app window over the control, or out of sight while the control is hidden.
  internal void PlaceWindow(Rectangle screen, bool visible) {
    if (windowId < 0) return;
    if (!visible) {
      // Off the screen as well, for desktops without a window manager to minimize it.
      Forget(devTools.Browser("Browser.setWindowBounds", new { windowId = windowId, bounds = new { windowState = "normal" } }));
      Forget(devTools.Browser("Browser.setWindowBounds", new { windowId = windowId, bounds = new { left = -32000, top = -32000 } }));
      Forget(devTools.Browser("Browser.setWindowBounds", new { windowId = windowId, bounds = new { windowState = "minimized" } }));
      return;
    }
    Forget(devTools.Browser("Browser.setWindowBounds", new { windowId = windowId, bounds = new { windowState = "normal" } }));
    Forget(devTools.Browser("Browser.setWindowBounds", new { windowId = windowId, bounds = new { left = screen.Left, top = screen.Top, width = screen.Width, height = screen.Height } }));
  }

  static void Forget(Task task) { task.ContinueWith(t => { Exception ignored = t.Exception; }, TaskContinuationOptions.OnlyOnFaulted); }

  // Runs off the UI thread; throws when chromium can't be started or reached.
  internal static CoreWebView2 Start(Control owner, string userDataFolder, Rectangle screen, Color background) {
    CoreWebView2 core = new CoreWebView2(owner);
    try {
      core.Launch(userDataFolder, screen, background);
    } catch (Exception) {
      core.Close();
      throw;
    }
    return core;
  }

  void Launch(string userDataFolder, Rectangle screen, Color background) {
    Directory.CreateDirectory(userDataFolder);
    string portFile = Path.Combine(userDataFolder, "DevToolsActivePort");
    File.Delete(portFile);
    // An empty app window first, so the script below is in place before the page's own script runs.
    // --test-type keeps chromium from laying a warning bar about --no-sandbox over the page.
    string arguments = "\"--user-data-dir=" + userDataFolder + "\" --remote-debugging-port=0 --app=data:text/html," +
      " --no-sandbox --disable-gpu --no-first-run --disable-background-networking --disable-component-update --disable-sync --test-type";
    if (screen.Width > 0 && screen.Height > 0)
      arguments += " --window-position=" + screen.Left + "," + screen.Top + " --window-size=" + screen.Width + "," + screen.Height;
    ProcessStartInfo info = new ProcessStartInfo(File.Exists(Chromium) ? Chromium : "chromium", arguments) {
      UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
    };
    browser = new Process { StartInfo = info, EnableRaisingEvents = true };
    browser.OutputDataReceived += KeepOutput;
    browser.ErrorDataReceived += KeepOutput;
    browser.Exited += BrowserExited;
    browser.Start();
    // chromium ends with this process however it ends, as WebView2's browser process does with its
    // host: on a clean exit here, on any other (kill -9, a crash of the runtime) through a watcher.
    AppDomain.CurrentDomain.ProcessExit += HostExiting;
    Watch(browser.Id);
    browser.BeginOutputReadLine();
    browser.BeginErrorReadLine();

    // DevToolsActivePort holds the port and the browser endpoint's path, one a line.
    string[] port = null;
    Stopwatch waited = Stopwatch.StartNew();
    while (true) {
      try { if (File.Exists(portFile)) port = File.ReadAllLines(portFile); } catch (IOException) {}
      if (port != null && port.Length >= 2 && port[1].StartsWith("/")) break;
      if (browser.HasExited) throw new InvalidOperationException("chromium ended (exit code " + browser.ExitCode + ") before it opened DevTools:" + Environment.NewLine + LastOutput());
      if (waited.Elapsed.TotalSeconds > 30) throw new TimeoutException("chromium did not open DevTools within 30 seconds:" + Environment.NewLine + LastOutput());
      Thread.Sleep(50);
    }
    devTools.Connect(new Uri("ws://127.0.0.1:" + port[0].Trim() + port[1].Trim()));

    string targetId = null;
    while (targetId == null) {
      Dictionary<string, object> targets = Wait(devTools.Browser("Target.getTargets"));
      foreach (object t in (System.Collections.IList)targets["targetInfos"]) {
        Dictionary<string, object> target = (Dictionary<string, object>)t;
        if ((string)target["type"] == "page") { targetId = (string)target["targetId"]; break; }
      }
      if (targetId == null) {
        if (waited.Elapsed.TotalSeconds > 30) throw new TimeoutException("chromium opened no page within 30 seconds.");
        Thread.Sleep(50);
      }
    }
    devTools.PageSession = (string)Wait(devTools.Browser("Target.attachToTarget", new { targetId = targetId, flatten = true }))["sessionId"];
    devTools.PageEvent = PageEvent;
    Wait(devTools.Page("Page.enable"));
    Wait(devTools.Page("Runtime.enable"));
    Wait(devTools.Page("Inspector.enable"));
    Wait(devTools.Page("Runtime.addBinding", new { name = Binding }));
    Wait(devTools.Page("Page.addScriptToEvaluateOnNewDocument", new { source = WebViewScript }));
    Wait(devTools.Page("Emulation.setDefaultBackgroundColorOverride", new {
      color = new { r = (int)background.R, g = (int)background.G, b = (int)background.B, a = background.A / 255.0 }
    }));
    try { windowId = Convert.ToInt32(Wait(devTools.Browser("Browser.getWindowForTarget", new { targetId = targetId }))["windowId"]); } catch (InvalidOperationException) {}
  }

  static Dictionary<string, object> Wait(Task<Dictionary<string, object>> command) {
    if (!command.Wait(30000)) throw new TimeoutException("chromium did not answer over DevTools within 30 seconds.");
    return command.GetAwaiter().GetResult();
  }

  void KeepOutput(object sender, DataReceivedEventArgs e) {
    if (e.Data == null) return;
    lock (browserOutput) {
      browserOutput.Enqueue(e.Data);
      while (browserOutput.Count > 20) browserOutput.Dequeue();
    }
  }

  string LastOutput() { lock (browserOutput) return string.Join(Environment.NewLine, browserOutput.ToArray()); }

  // Page events arrive on the DevTools receive thread; the control's handlers run on its UI thread.
  void PageEvent(string method, Dictionary<string, object> parameters) {
    if (method == "Runtime.bindingCalled" && (string)parameters["name"] == Binding) {
      CoreWebView2WebMessageReceivedEventArgs args = new CoreWebView2WebMessageReceivedEventArgs((string)parameters["payload"]);
      OnUiThread(delegate {
        EventHandler<CoreWebView2WebMessageReceivedEventArgs> handler = WebMessageReceived;
        if (handler != null) handler(this, args);
      });
    } else if (method == "Page.domContentEventFired") {
      if (zoom != 1) ApplyZoom();
    } else if (method == "Inspector.targetCrashed") {
      RaiseProcessFailed(CoreWebView2ProcessFailedKind.RenderProcessExited);
    }
  }

  void BrowserExited(object sender, EventArgs e) {
    devTools.Close();
    if (!closing) RaiseProcessFailed(CoreWebView2ProcessFailedKind.BrowserProcessExited);
  }

  void RaiseProcessFailed(CoreWebView2ProcessFailedKind kind) {
    CoreWebView2ProcessFailedEventArgs args = new CoreWebView2ProcessFailedEventArgs(kind);
    OnUiThread(delegate {
      EventHandler<CoreWebView2ProcessFailedEventArgs> handler = ProcessFailed;
      if (handler != null) handler(this, args);
    });
  }

  void OnUiThread(MethodInvoker work) {
    try { if (!owner.IsDisposed && owner.IsHandleCreated) owner.BeginInvoke(work); } catch (InvalidOperationException) {}
  }

  // A shell loop that outlives this process: while it is still this process's child and chromium
  // runs, it waits; once this process is gone (the loop's parent changes), it ends chromium.
  static void Watch(int chromium) {
    string c = chromium.ToString(CultureInfo.InvariantCulture);
    string script = "exec </dev/null >/dev/null 2>&1; while read -r _ _ _ p _ </proc/$$/stat && [ $p = " +
      Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture) + " ] && kill -0 " + c + "; do sleep 1; done; " +
      "kill " + c + " && sleep 3 && kill -9 " + c;
    try { using (Process.Start(new ProcessStartInfo("/bin/sh", "-c \"" + script + "\"") { UseShellExecute = false })) {} } catch (Exception) {}
  }

  void HostExiting(object sender, EventArgs e) {
    closing = true;
    try { if (browser != null && !browser.HasExited) browser.Kill(); } catch (Exception) {}
  }

  // Ends chromium: asked to close over DevTools first, killed if it lingers.
  internal void Close() {
    closing = true;
    AppDomain.CurrentDomain.ProcessExit -= HostExiting;
    try { if (devTools.Connected) devTools.Browser("Browser.close").Wait(1500); } catch (Exception) {}
    devTools.Close();
    if (browser == null) return;
    try {
      if (!browser.HasExited && !browser.WaitForExit(3000)) browser.Kill();
      browser.WaitForExit(3000);
    } catch (Exception) {}
    browser.Dispose();
    browser = null;
  }
}
}
