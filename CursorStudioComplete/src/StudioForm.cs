/*
 * Hosts the app's HTML page in a WebView2 control and bridges it to the desktop overlay, the tray
 * icon, the registry, a global hotkey and a self-update check. The page sends JSON messages that
 * OnWebMessage dispatches to the overlay, to Config and to app settings, and the form posts back
 * state such as distance and click totals, update progress and files to open. Timers bank the
 * overlay's travel and clicks to disk, watch the Windows pointer size, and release a hidden page
 * after a minute. A hidden page is suspended and later dropped, and WakePage brings it back,
 * recreating the WebView2 if needed. Quitting banks totals first, may hand a verified update to a
 * helper copy of the executable, and restores the system cursors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Web.Script.Serialization;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using Timer = System.Windows.Forms.Timer;

namespace CursorStudioComplete {
/// <summary>
/// A running copy can be woken or closed by later launches through named events. Those launches can
/// also pass a file to open through a request file.
/// </summary>
internal sealed class StudioForm : Form {
  /// <summary>
  /// Id passed to RegisterHotKey and matched against the hotkey message's WParam in WndProc.
  /// </summary>
  private const int HotkeyId = 0xC0C0;
  private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
  private const string RunName = "Cool Cursors";
  // COOL_CURSORS_UPDATE_ORIGIN points the update check at another site (the local stand-in in stubs/UpdateSite).
  private static readonly string UpdateOrigin = Environment.GetEnvironmentVariable("COOL_CURSORS_UPDATE_ORIGIN") ?? "https://updates.example";
  private const string UpdatePackagePath = "/Cool-Cursors-Update.exe.gz";
  WebView2 web;
  readonly Overlay overlay;
  readonly Config config;
  readonly NotifyIcon trayIcon;
  readonly ContextMenuStrip trayMenu;
  /// <summary>
  /// closeToTray, popupsOn and hotkeyOn start from built-in defaults until the page sends an
  /// appSettings message. exitRequested, once set, makes FormClosing skip the tray and makes
  /// RestPage and WakePage do nothing.
  /// </summary>
  bool active, pointerOverStage, exitRequested, closeToTray = true, popupsOn = true, hotkeyOn;
  /// <summary>
  /// RegisterWindowMessage gives the same id to every process that registers this name, so the
  /// taskbar's broadcast can be recognised in WndProc.
  /// </summary>
  static readonly int WmTaskbarCreated = Native.RegisterWindowMessage("TaskbarCreated");
  ToolStripMenuItem effectItem;
  string dataRoot, feetFile, clicksFile;
  /// <summary>
  /// lastSentFeet and lastSentClicks start at -1 so the first BankFeet never returns early.
  /// </summary>
  double feetEarned, pxPerFoot = 1152.0, lastSentFeet = -1;
  long clicksEarned, lastSentClicks = -1;
  DateTime lastSave = DateTime.MinValue;
  Timer feetTimer, winSizeTimer;
  AchievementToast toast;
  string pendingOpen;
  /// <summary>
  /// pageAsked is reset by CreateWeb, so each new page gets the full app state once.
  /// openedFirstPage is never reset, so the easter flag goes only to the first page of the run.
  /// </summary>
  bool pageAsked, openedFirstPage, pageReadyForRest;
  /// <summary>
  /// The look last sent in a config message, echoed back in the appState reply.
  /// </summary>
  Dictionary<string, object> selectedLook;
  bool wasMin;
  /// <summary>
  /// Started when the page is hidden; on its tick DropWeb disposes the WebView2 if the window is
  /// still hidden.
  /// </summary>
  readonly Timer pageReleaseTimer = new Timer { Interval = 60000 };
  string webRoot, webHtml;
  /// <summary>
  /// The view whose suspend is in progress. It keeps SleepPage from starting a second suspend of
  /// the same view.
  /// </summary>
  WebView2 suspendingView;
  /// <summary>
  /// The applied zoom is autoZoom times userZoom, clamped. appliedZoom is -1 until UpdateZoom first
  /// sets it.
  /// </summary>
  double autoZoom = 1, userZoom = 1, appliedZoom = -1;
  string zoomFile;
  /// <summary>
  /// Set from the page's shuffle setting. While on, the page is neither suspended nor dropped; its
  /// memory target is only lowered.
  /// </summary>
  bool pageShuffle;
  Timer updateTimer;
  bool checkingUpdate;
  /// <summary>
  /// Filled only when a check finds a newer, verified package. StartDownloadedUpdate clears them
  /// after one attempt.
  /// </summary>
  string updateVersion, updateHash;
  /// <summary>
  /// Counts page-process failures in OnWebProcessFailed. The first five reload the page; after that
  /// the crash dialog is shown.
  /// </summary>
  int webFailures;
  /// <summary>
  /// False after each CreateWeb. The first message from the new page sets it and sends the figures.
  /// </summary>
  bool winSizeSent;
  [DllImport("user32.dll")] static extern bool RegisterHotKey(IntPtr hWnd, int id, uint mods, uint vk);
  [DllImport("user32.dll")] static extern bool UnregisterHotKey(IntPtr hWnd, int id);
  [DllImport("dwmapi.dll")] static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int value, int size);

  /// <summary>
  /// root is the data folder. It holds the page copy, the zoom, distance and click files, the
  /// WebView2 profile and the update folder.
  /// </summary>
  internal StudioForm(string root) {
    config = new Config();
    Text = "Cool Cursors: Trails and Mouse Effects";
    StartPosition = FormStartPosition.CenterScreen;
    Rectangle wa = Screen.PrimaryScreen.WorkingArea;
    ClientSize = new Size(Math.Max(900, (int)(wa.Width * 0.80)), Math.Max(640, (int)(wa.Height * 0.86)));
    MinimumSize = new Size(640, 480);
    FormBorderStyle = FormBorderStyle.Sizable;
    MaximizeBox = true;
    SizeGripStyle = SizeGripStyle.Show;
    BackColor = Color.FromArgb(11, 10, 26);
    zoomFile = Path.Combine(root, "zoom.txt");
    // Keeps the reader's zoom between 0.4 and 3.0. A missing or unparsable file leaves it at 1.
    try { userZoom = Math.Max(0.4, Math.Min(3.0, double.Parse(File.ReadAllText(zoomFile), CultureInfo.InvariantCulture))); } catch {}
    string html = Path.Combine(root, "Cool Cursors.html");
    byte[] bytes;
    using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("CursorStudio.html"))
    using (MemoryStream ms = new MemoryStream()) { s.CopyTo(ms); bytes = ms.ToArray(); }
    // Remove the old copies that carried numbers in their names.
    try { foreach (string old in Directory.GetFiles(root, "Cool Cursors *.html")) { try { File.Delete(old); } catch {} } } catch {}
    // The embedded page is rewritten only when the copy on disk differs in length or in any byte.
    // An identical file is left untouched.
    try {
      bool same = false;
      try {
        FileInfo info = new FileInfo(html);
        if (info.Exists && info.Length == bytes.Length) {
          byte[] current = File.ReadAllBytes(html);
          same = true;
          // The loop is safe against index overrun because lengths were checked equal before it.
          for (int i = 0; i < current.Length; i++) if (current[i] != bytes[i]) { same = false; break; }
        }
      } catch {}
      // Only this write can reach the outer catches; every failure while reading the existing copy
      // is swallowed inside and leads to a rewrite.
      if (!same) File.WriteAllBytes(html, bytes);
    }
    // An already-running copy can lock the file; this copy then writes its
    // page beside it under a name of its own.
    catch (IOException) { html = Path.Combine(root, "Cool Cursors " + Process.GetCurrentProcess().Id + ".html"); File.WriteAllBytes(html, bytes); }
    catch (UnauthorizedAccessException) { html = Path.Combine(root, "Cool Cursors " + Process.GetCurrentProcess().Id + ".html"); File.WriteAllBytes(html, bytes); }
    webRoot = root;
    webHtml = html;
    // The page is created before the overlay and tray exist. WebReady and OnWebMessage run later,
    // once WebView2 has initialised.
    CreateWeb();
    pageReleaseTimer.Tick += delegate {
      pageReleaseTimer.Stop();
      DropWeb();
    };
    overlay = new Overlay(config);
    // The overlay calls this back when the foreground window changes.
    overlay.ForegroundChanged = ReapplySystemCursor;
    trayMenu = new ContextMenuStrip();
    // These tell the overlay whether the tray menu is open.
    trayMenu.Opened += (s, e) => { overlay.TrayMenuOpen = true; };
    trayMenu.Closed += (s, e) => { overlay.TrayMenuOpen = false; };
    ToolStripMenuItem openItem = new ToolStripMenuItem("Open Cool Cursors");
    ToolStripMenuItem quitItem = new ToolStripMenuItem("Quit Cool Cursors");
    effectItem = new ToolStripMenuItem("Turn Mouse effect on");
    effectItem.Click += delegate { ToggleEffect(); };
    openItem.Click += delegate { RestoreFromTray(); };
    quitItem.Click += delegate { QuitApplication(true); };
    trayMenu.Items.Add(openItem);
    trayMenu.Items.Add(effectItem);
    trayMenu.Items.Add(new ToolStripSeparator());
    trayMenu.Items.Add(quitItem);
    Icon = AppIcon.Load(new Size(32, 32));
    trayIcon = new NotifyIcon {
      Icon = AppIcon.Load(SystemInformation.SmallIconSize),
      Text = "Cool Cursors: Trails and Mouse Effects", Visible = true
    };
    trayIcon.ContextMenuStrip = trayMenu;
    toast = new AchievementToast();
    trayIcon.MouseUp += HandleTrayMouseUp;
    trayIcon.MouseDoubleClick += HandleTrayMouseDoubleClick;
    FormClosing += HandleFormClosing;
    Resize += HandleResize;
    Shown += delegate {
      // BeginInvoke defers hiding until Shown has finished, so a --startup launch goes to the tray
      // instead of staying open.
      if (Program.StartHidden) BeginInvoke((MethodInvoker)HideToTray);
      StartUpdateTimer();
    };
    // This handler is removed again in HandleFormClosing.
    SystemEvents.DisplaySettingsChanged += HandleDisplayChange;
    dataRoot = root;
    // Upgrades from older builds can leave a layout file behind; remove it.
    try {
      string legacyLayout = Path.Combine(root, "layout.json");
      if (File.Exists(legacyLayout)) File.Delete(legacyLayout);
    } catch {}
    feetFile = Path.Combine(root, "feet.txt");
    // Negative or unreadable totals fall back to zero. Totals are stored as invariant-culture
    // text, one number per file.
    try { feetEarned = Math.Max(0, double.Parse(File.ReadAllText(feetFile).Trim(), CultureInfo.InvariantCulture)); } catch {}
    clicksFile = Path.Combine(root, "clicks.txt");
    try { clicksEarned = Math.Max(0, long.Parse(File.ReadAllText(clicksFile).Trim(), CultureInfo.InvariantCulture)); } catch {}
    // Twelve inches at the screen's DPI (1152 pixels at 96 DPI).
    try { using (Graphics g = Graphics.FromHwnd(IntPtr.Zero)) pxPerFoot = 12.0 * Math.Max(72.0, g.DpiX); } catch {}
    feetTimer = new Timer { Interval = 400 };
    // Every 400 ms the overlay's counters are folded into the totals. Saving to disk is throttled
    // inside BankFeet.
    feetTimer.Tick += delegate { BankFeet(false); };
    feetTimer.Start();
    // Windows can change its pointer size while the app is running. Keep the
    // page's figure fresh and reapply the cursor if the size changed.
    winSizeTimer = new Timer { Interval = 3000 };
    winSizeTimer.Tick += delegate {
      try {
        double before = ClassicCursorArt.WinMatch();
        ClassicCursorArt.MeasureWindowsArrow(false);
        // Only a change of more than 0.4 in the measured match counts. For example, 1.0 to 1.5
        // resends the figures, while 1.0 to 1.3 is ignored.
        if (Math.Abs(ClassicCursorArt.WinMatch() - before) > 0.4) {
          // Resetting lastSentFeet makes the next BankFeet send even when the totals have not
          // moved.
          lastSentFeet = -1; SendFeet();
          if (active && overlay != null) overlay.ApplySystemCursor();
        }
      } catch {}
    };
    winSizeTimer.Start();
    // A later launch can ask this running copy to show its window or to exit.
    try {
      StudioForm owner = this;
      // An auto-reset event wakes this loop once per signal, so each later launch triggers one
      // restore and one request check.
      EventWaitHandle showSignal = new EventWaitHandle(false, EventResetMode.AutoReset, Program.ShowSignalName);
      Thread showThread = new Thread(() => {
        while (true) {
          showSignal.WaitOne();
          // BeginInvoke throws once the form's handle is gone, and that ends the loop.
          try { owner.BeginInvoke((MethodInvoker)delegate { owner.RestoreFromTray(); owner.TakeOpenRequest(); }); } catch { break; }
        }
      });
      showThread.IsBackground = true;
      showThread.Start();
      EventWaitHandle exitSignal = new EventWaitHandle(false, EventResetMode.AutoReset, "CoolCursors.Exit");
      // One-shot: the first exit signal quits without starting a downloaded update.
      Thread exitThread = new Thread(() => { exitSignal.WaitOne(); try { owner.BeginInvoke((MethodInvoker)delegate { owner.QuitApplication(false); }); } catch {} });
      exitThread.IsBackground = true;
      exitThread.Start();
    } catch {}
    // Picks up a file left by the launch that started this copy.
    TakeOpenRequest();
  }

  /// <summary>
  /// With force false, calls closer than three seconds apart skip the file write but still post the
  /// figures. With force true, both always happen.
  /// </summary>
  void BankFeet(bool force) {
    // Bank the distance (in inches) and the clicks the overlay has counted.
    double oldFeet = feetEarned; long oldClicks = clicksEarned;
    // TravelPx is cleared together with TravelIn so the two counters stay in step.
    if (overlay != null && overlay.TravelIn > 0) { feetEarned += overlay.TravelIn / 12.0; overlay.TravelIn = 0; overlay.TravelPx = 0; }
    if (overlay != null && overlay.ClickCount > 0) { clicksEarned += overlay.ClickCount; overlay.ClickCount = 0; }
    // A toast fires for each step crossed between the old and new totals. For a step of 100 feet,
    // going from 99.8 to 100.2 fires it once, and later ticks above 100 never fire it again.
    for (int ai = 0; ai < Achievements.Steps.Length; ai++) {
      long step = Achievements.Steps[ai];
      if (oldFeet < step && feetEarned >= step) ShowAchievement(false, ai, false);
      if (oldClicks < step && clicksEarned >= step) ShowAchievement(true, ai, false);
    }
    // Nothing is saved or sent when distance moved less than 0.05 feet since the last send and the
    // click count is unchanged.
    if (!force && Math.Abs(feetEarned - lastSentFeet) < 0.05 && clicksEarned == lastSentClicks) return;
    if (force || (DateTime.UtcNow - lastSave).TotalSeconds > 3) {
      lastSave = DateTime.UtcNow;
      // Written with up to three decimals in invariant culture, matching what the constructor
      // parses back.
      try { File.WriteAllText(feetFile, feetEarned.ToString("0.###", CultureInfo.InvariantCulture)); } catch {}
      try { File.WriteAllText(clicksFile, clicksEarned.ToString(CultureInfo.InvariantCulture)); } catch {}
    }
    SendFeet();
  }

  /// <summary>
  /// preview is true when the page asks to show a step not yet earned. Such previews still show
  /// while pop-ups are turned off.
  /// </summary>
  void ShowAchievement(bool click, int index, bool preview) {
    if (toast == null) return;
    // The pop-up switch is the thing the app-settings page turns off.
    if (!popupsOn && !preview) return;
    try { if (toast != null && !toast.IsDisposed) toast.Enqueue(click, index, preview); }
    catch (Exception ex) { Log("Achievement pop-up failed: " + ex.Message); }
  }

  // A second launch (opening an animation file, for example) leaves the file's path
  // in a small request file and wakes this copy, which opens it in the studio.
  void TakeOpenRequest() {
    // The request file is deleted as it is read, so each request is handled once. A path to a file
    // that no longer exists is dropped.
    string path = null;
    try { if (File.Exists(Program.OpenRequestPath)) { path = File.ReadAllText(Program.OpenRequestPath).Trim(); File.Delete(Program.OpenRequestPath); } }
    catch {}
    // pendingOpen waits here if the page has not asked for its state yet. SendOpen runs again from
    // the getAppState handler.
    if (!string.IsNullOrEmpty(path) && File.Exists(path)) { pendingOpen = path; SendOpen(); }
  }
  /// <summary>
  /// The file goes to the page base64-encoded inside an openFile message, with its name serialised
  /// as a JSON string.
  /// </summary>
  void SendOpen() {
    if (pendingOpen == null || !pageAsked || web == null || web.CoreWebView2 == null) return;
    // pendingOpen is cleared before reading, so a file that is too large or unreadable is dropped
    // rather than retried.
    string path = pendingOpen; pendingOpen = null;
    try {
      FileInfo fi = new FileInfo(path);
      if (fi.Length > 20 * 1024 * 1024) return;   // files over 20 MB are skipped
      string b64 = Convert.ToBase64String(File.ReadAllBytes(path));
      PostJson("{\"type\":\"openFile\",\"name\":" + new JavaScriptSerializer().Serialize(Path.GetFileName(path)) + ",\"data\":\"" + b64 + "\"}");
    } catch {}
  }
  /// <summary>
  /// Posting is skipped silently while there is no initialised WebView2, for example after DropWeb.
  /// </summary>
  void PostJson(string json) { try { if (web != null && web.CoreWebView2 != null) web.CoreWebView2.PostWebMessageAsJson(json); } catch {} }
  void UpdateEffectItem() {
    if (effectItem != null) effectItem.Text = active ? "Turn Mouse effect off" : "Turn Mouse effect on";
  }
  void ToggleEffect() {
    if (active) Stop(); else Start();
    UpdateEffectItem();
    // The page is told the new state so its own switch matches the tray item and the hotkey.
    PostJson("{\"type\":\"effect\",\"on\":" + (active ? "true" : "false") + "}");
  }
  /// <summary>
  /// Needs the window handle, since the hotkey is bound to it. Returns without doing anything
  /// before the handle exists.
  /// </summary>
  void SetHotkey(bool on) {
    if (!IsHandleCreated) return;
    // Any existing registration is removed first, so calling this again with true re-registers
    // instead of failing on a duplicate.
    if (hotkeyOn) { UnregisterHotKey(Handle, HotkeyId); hotkeyOn = false; }
    if (on) hotkeyOn = RegisterHotKey(Handle, HotkeyId, 0x4003 /* Ctrl+Alt, no-repeat */, (uint)Keys.C);
    if (on && !hotkeyOn) Log("Ctrl+Alt+C is already used by another app.");
  }
  /// <summary>
  /// Startup is taken as enabled when the per-user Run key has a value under RunName. Any registry
  /// error reads as disabled.
  /// </summary>
  static bool StartupEnabled() {
    try { using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RunKey, false)) return k != null && k.GetValue(RunName) != null; }
    catch { return false; }
  }
  void SetStartup(bool on) {
    try {
      // CreateSubKey opens the key if it exists. DeleteValue with false does not throw when the
      // value is already absent.
      using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RunKey)) {
        // --startup tells the app not to pop itself open every time Windows starts
        if (on) k.SetValue(RunName, "\"" + Application.ExecutablePath + "\" --startup");
        else k.DeleteValue(RunName, false);
      }
    } catch (Exception ex) { Log("Start with Windows failed: " + ex.Message); }
  }
  /// <summary>
  /// The feet message carries totals and the pointer-size match, for example
  /// {"type":"feet","earned":12.5,"clicks":40,"winSize":1.5}.
  /// </summary>
  void SendFeet() {
    if (web == null || web.CoreWebView2 == null) return;
    // A suspended page gets nothing. WakePage sends the figures again after resuming.
    try { if (web.CoreWebView2.IsSuspended) return; } catch {}
    try {
      web.CoreWebView2.PostWebMessageAsJson("{\"type\":\"feet\",\"earned\":" + feetEarned.ToString("0.###", CultureInfo.InvariantCulture) +
        ",\"clicks\":" + clicksEarned.ToString(CultureInfo.InvariantCulture) + ",\"winSize\":" + ClassicCursorArt.WinMatch().ToString("0.#", CultureInfo.InvariantCulture) + "}");
      // Recorded only after a successful post, so a failed send lets the next BankFeet try again.
      lastSentFeet = feetEarned;
      lastSentClicks = clicksEarned;
    } catch {}
  }
  /// <summary>
  /// Only a change into or out of the minimised state rests or wakes the page; plain resizes only
  /// recompute the zoom.
  /// </summary>
  void HandleResize(object sender, EventArgs e) {
    bool min = WindowState == FormWindowState.Minimized;
    if (min != wasMin) {
      wasMin = min;
      if (min) RestPage();
      else WakePage();
    }
    UpdateZoom();
  }
  bool PageIsHidden() { return !Visible || WindowState == FormWindowState.Minimized; }
  /// <summary>
  /// Focus is moved into the page only when this form is the active one and focus is not already
  /// inside the WebView2.
  /// </summary>
  void FocusPage() {
    if (web != null && web.CoreWebView2 != null && !PageIsHidden() && Form.ActiveForm == this && !web.ContainsFocus) web.Focus();
  }
  /// <summary>
  /// Cancels the pending release, recreates the WebView2 if DropWeb disposed it, resumes a
  /// suspended core, and resends the figures.
  /// </summary>
  void WakePage() {
    if (exitRequested || PageIsHidden()) return;
    pageReleaseTimer.Stop();
    try {
      if (web == null) CreateWeb();
      CoreWebView2 core = web.CoreWebView2;
      if (core != null) {
        if (core.IsSuspended) core.Resume();
        // Undoes the low memory target that SleepPage sets while shuffle is on.
        if (pageShuffle) core.MemoryUsageTargetLevel = CoreWebView2MemoryUsageTargetLevel.Normal;
      }
      web.Show();
      FocusPage();
      SendFeet();
    } catch (Exception ex) { Log("Could not wake the page: " + ex.Message); }
  }
  /// <summary>
  /// Resets the per-page flags so the new page gets the full appState reply and the first-message
  /// figures again.
  /// </summary>
  void CreateWeb() {
    pageAsked = false; pageReadyForRest = false;
    // Painted before the first WebView2 frame appears, so the window never
    // flashes the system's default gray.
    BackColor = Color.FromArgb(11, 12, 16);
    web = new WebView2 { Dock = DockStyle.Fill, DefaultBackgroundColor = Color.FromArgb(11, 12, 16),
      CreationProperties = new CoreWebView2CreationProperties { UserDataFolder = Path.Combine(webRoot, "WebViewData") } };
    web.CoreWebView2InitializationCompleted += WebReady;
    Controls.Add(web);
    // Setting Source starts WebView2 initialisation; WebReady runs when it completes.
    web.Source = new Uri(webHtml);
    winSizeSent = false;
  }
  /// <summary>
  /// Does nothing while the page is visible or shuffle is on. Otherwise it unhooks every handler
  /// the old view had and disposes it, and WakePage builds a new one later.
  /// </summary>
  void DropWeb() {
    if (web == null || !PageIsHidden() || pageShuffle) return;
    try {
      WebView2 old = web;
      // web is cleared before disposal, so WebReady and OnWebMessage from the old view see it no
      // longer matches and return.
      web = null;
      try {
        if (old.CoreWebView2 != null) {
          old.CoreWebView2.WebMessageReceived -= OnWebMessage;
          old.CoreWebView2.ProcessFailed -= OnWebProcessFailed;
        }
        old.CoreWebView2InitializationCompleted -= WebReady;
        old.ZoomFactorChanged -= HandleZoomChanged;
      } catch {}
      Controls.Remove(old);
      old.Dispose();
      // With no view left there is no applied zoom. The next UpdateZoom after CreateWeb sets it
      // afresh.
      appliedZoom = -1;
    } catch (Exception ex) { Log("Could not close the page: " + ex.Message); }
  }
  protected override void OnHandleCreated(EventArgs e) {
    base.OnHandleCreated(e);
    try {
      // A dark frame, title bar and text that match the page.
      int dark = 1, caption = 1706507 /* #0B0C10, stored BGR */;
      // If the first attribute id is refused (a non-zero result), the same dark flag is tried
      // under the other id.
      if (DwmSetWindowAttribute(Handle, 20, ref dark, 4) != 0) DwmSetWindowAttribute(Handle, 19, ref dark, 4);
      DwmSetWindowAttribute(Handle, 35, ref caption, 4);   // caption
      int white = 0x00FFFFFF; DwmSetWindowAttribute(Handle, 36, ref white, 4);   // text
      int border = 16735356 /* #7C5CFF, stored BGR */; DwmSetWindowAttribute(Handle, 34, ref border, 4);
    } catch {}
  }
  // Scale the page with the window so it never has to be scrolled: the inside
  // shrinks with the frame, and the reader's own zoom is kept on top.
  void UpdateZoom() {
    // Works in DPI-independent pixels. For example, a 1040×688 client at 96 DPI gives lw 1040 and
    // lh 688, and min(1040/1300, 688/860) = 0.8.
    if (web == null || web.CoreWebView2 == null || WindowState == FormWindowState.Minimized || ClientSize.Width < 10) return;
    float dpi = 1f;
    try { using (Graphics g = CreateGraphics()) dpi = g.DpiX / 96f; } catch {}
    double lw = ClientSize.Width / dpi, lh = ClientSize.Height / dpi;
    // the page is a little over 1300x860 CSS px at 100%
    autoZoom = Math.Max(0.55, Math.Min(2.2, Math.Min(lw / 1300.0, lh / 860.0)));
    // narrow but tall windows (4:3/5:4 monitors) keep a larger minimum
    if (lw < 1000 && lh >= 720) autoZoom = Math.Max(autoZoom, 0.85);
    // The reader's zoom multiplies the size-based zoom. With autoZoom 0.8 and userZoom 1.25 the
    // page is set to 1.0, never outside 0.4–4.0.
    appliedZoom = Math.Max(0.4, Math.Min(4.0, autoZoom * userZoom));
    try { web.ZoomFactor = appliedZoom; } catch {}
  }
  // A zoom set by the WebView2 engine itself (a mouse wheel, say) becomes the
  // reader's own once it differs from what the window size asked for; it is
  // saved for the next launch.
  void HandleZoomChanged(object sender, EventArgs e) {
    double now = web.ZoomFactor;
    // A change within 0.005 of the zoom UpdateZoom just set is its own echo and is ignored.
    if (Math.Abs(now - appliedZoom) < 0.005 || autoZoom <= 0) return;
    // For example, with autoZoom 0.8 and the wheel taking the page to 1.2, userZoom becomes 1.5
    // and is written to zoom.txt.
    userZoom = Math.Max(0.4, Math.Min(3.0, now / autoZoom));
    appliedZoom = now;
    try { File.WriteAllText(zoomFile, userZoom.ToString(CultureInfo.InvariantCulture)); } catch {}
  }
  void HandleTrayMouseUp(object sender, MouseEventArgs e) {
  }
  void HandleTrayMouseDoubleClick(object sender, MouseEventArgs e) {
    if (e.Button == MouseButtons.Left) RestoreFromTray();
  }
  /// <summary>
  /// The tray icon stays visible so the hidden app can still be reached.
  /// </summary>
  void HideToTray() { trayIcon.Visible = true; Hide(); RestPage(); }
  void RestPage() {
    // A hidden page is released after a while; keeping a hidden WebView2 awake
    // costs background CPU.
    if (exitRequested) return;
    // Clears the stage and preview flags, so a page hidden while the pointer was over its stage
    // does not leave the effect paused.
    pointerOverStage = false;
    if (overlay != null) { overlay.Paused = false; overlay.OverPreview = false; }
    pageReleaseTimer.Stop();
    if (web == null) return;
    // The view is hidden before SleepPage runs, because WebView2 only suspends a view that is not
    // visible.
    web.Hide();
    if (!pageShuffle) pageReleaseTimer.Start();
    // Suspending waits for the page's pageReady message. The pageReady handler calls RestPage
    // again if the window is still hidden by then.
    if (pageReadyForRest) SleepPage();
  }
  /// <summary>
  /// async void: failures are caught inside and logged only if the same view is still current and
  /// hidden.
  /// </summary>
  async void SleepPage() {
    WebView2 host = web;
    if (host == null || host.CoreWebView2 == null || !PageIsHidden() || object.ReferenceEquals(suspendingView, host)) return;
    CoreWebView2 core = host.CoreWebView2;
    try {
      if (pageShuffle) { core.MemoryUsageTargetLevel = CoreWebView2MemoryUsageTargetLevel.Low; return; }
      if (core.IsSuspended) return;
      suspendingView = host;
      await core.TrySuspendAsync();
      // If the window was shown again while the suspend was in progress, the page is resumed at
      // once.
      if (!exitRequested && object.ReferenceEquals(web, host) && !PageIsHidden()) WakePage();
    } catch (Exception ex) { if (!exitRequested && object.ReferenceEquals(web, host) && PageIsHidden()) Log("Could not rest the hidden page: " + ex.Message); }
    finally { if (object.ReferenceEquals(suspendingView, host)) suspendingView = null; }
  }
  /// <summary>
  /// WindowState is set after Show so a minimised window also comes back.
  /// </summary>
  void RestoreFromTray() { Show(); WindowState = FormWindowState.Normal; Activate(); WakePage(); }
  /// <summary>
  /// exitRequested is set first, so the Close below passes FormClosing without going to the tray or
  /// banking twice.
  /// </summary>
  void QuitApplication(bool applyUpdate = true) {
    exitRequested = true;
    try { BankFeet(true); } catch {}
    // applyUpdate is false from the exit signal and after installAppUpdate, which has already
    // started the helper itself.
    if (applyUpdate) StartDownloadedUpdate(false);
    Stop();
    Native.RestoreSystemCursors();
    Close();
    Application.Exit();
  }
  void HandleFormClosing(object sender, FormClosingEventArgs e) {
    // A user closing the window with close-to-tray on only hides it; the app keeps running.
    if (!exitRequested && e.CloseReason == CloseReason.UserClosing && closeToTray) {
      e.Cancel = true;
      HideToTray();
      return;
    }
    // Other closes (Windows shutting down, or tray mode off) bank the totals here. Only a user
    // close starts a downloaded update.
    if (!exitRequested) {
      exitRequested = true;
      try { BankFeet(true); } catch {}
      if (e.CloseReason == CloseReason.UserClosing) StartDownloadedUpdate(false);
    }
    if (updateTimer != null) updateTimer.Dispose();
    pageReleaseTimer.Dispose();
    // Unregisters the hotkey before the handle goes away.
    SetHotkey(false);
    Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= HandleDisplayChange;
    Stop();
    Native.RestoreSystemCursors();
    if (overlay != null && !overlay.IsDisposed) overlay.Close();
    trayIcon.Visible = false;
    trayIcon.Dispose();
    trayMenu.Dispose();
  }
  string UpdateDirectory { get { return Path.Combine(dataRoot, "Update"); } }
  string UpdateFile { get { return Path.Combine(UpdateDirectory, Program.UpdatePayloadName); } }
  /// <summary>
  /// Only a copy running from Program.InstalledExecutable checks for and applies updates. Errors
  /// count as not installed.
  /// </summary>
  bool IsInstalledCopy() {
    try { return string.Equals(Program.InstalledExecutable(), Application.ExecutablePath, StringComparison.OrdinalIgnoreCase); }
    catch { return false; }
  }
  void StartUpdateTimer() {
    if (!IsInstalledCopy()) return; // only the installed copy updates itself
    updateTimer = new Timer { Interval = 15000 };
    // The first check runs 15 seconds after the window is shown, and later checks every 21,600,000
    // ms (six hours).
    updateTimer.Tick += delegate { updateTimer.Interval = 21600000; CheckAppUpdate(false); };
    updateTimer.Start();
  }
  void SendUpdateState(string state, string version = null) {
    PostJson(new JavaScriptSerializer().Serialize(new { type = "updateState", state = state, version = version }));
  }
  /// <summary>
  /// requested is true when the page asked, and only then is the state reported right away. The
  /// states are portable, ready, checking, current and failed.
  /// </summary>
  void CheckAppUpdate(bool requested) {
    if (!IsInstalledCopy()) { if (requested) SendUpdateState("portable", null); return; }
    if (updateVersion != null) { if (requested) SendUpdateState("ready", updateVersion); return; }
    if (requested) SendUpdateState("checking", null);
    // checkingUpdate keeps more than one background check from running at once. It is cleared on
    // the UI thread when the result is posted.
    if (checkingUpdate) return;
    checkingUpdate = true;
    ThreadPool.QueueUserWorkItem(delegate {
      string state = "current", version = null, hash = null;
      try {
        ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        Dictionary<string, object> manifest;
        using (MemoryStream data = new MemoryStream()) {
          FetchUpdateFile("/version.json", data, 65536);
          // The manifest is read with a 64 KB limit, and a leading byte-order mark is stripped
          // before parsing.
          manifest = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(System.Text.Encoding.UTF8.GetString(data.ToArray()).TrimStart('\uFEFF'));
        }
        version = UpdateField(manifest, "version");
        System.Version full;
        // The version must be exactly three dot-separated groups of one to five digits. A missing
        // field reads as "" and fails here.
        if (!System.Text.RegularExpressions.Regex.IsMatch(version, @"\A[0-9]{1,5}\.[0-9]{1,5}\.[0-9]{1,5}\z") || !System.Version.TryParse(version, out full)) throw new InvalidDataException("Invalid update version.");
        System.Version target = new System.Version(full.Major, full.Minor, full.Build, 0);
        if (target > Assembly.GetExecutingAssembly().GetName().Version) {
          hash = UpdateField(manifest, "appSha256");
          // The package path must equal the fixed path and the hash must be 64 hex digits, or the
          // check fails.
          if (UpdateField(manifest, "appDownload") != UpdatePackagePath || !System.Text.RegularExpressions.Regex.IsMatch(hash, @"\A[0-9a-fA-F]{64}\z"))
            throw new InvalidDataException("Invalid app update metadata.");
          // A package already on disk that matches the hash is reused without downloading again.
          if (!Program.MatchesUpdate(UpdateFile, hash, target)) DownloadAppUpdate(version, hash, target);
          state = "ready";
        } else if (Directory.Exists(UpdateDirectory)) {
          File.Delete(UpdateFile);
          File.Delete(Path.Combine(UpdateDirectory, Program.UpdateHelperName));
          File.Delete(Path.Combine(UpdateDirectory, "Cool-Cursors-Setup.exe"));
        }
      } catch (Exception ex) {
        state = "failed";
        Log("Update check: " + ex.Message);
      }
      try {
        // BeginInvoke throws InvalidOperationException when the form's handle is gone during
        // shutdown, and the result is then dropped.
        BeginInvoke((MethodInvoker)delegate {
          checkingUpdate = false;
          if (state == "ready") { updateVersion = version; updateHash = hash; }
          SendUpdateState(state, version);
        });
      } catch (InvalidOperationException) {}
    });
  }
  /// <summary>
  /// Returns "" for a missing field or for a value that is not a string, so callers only have to
  /// validate strings.
  /// </summary>
  static string UpdateField(Dictionary<string, object> manifest, string name) {
    object value = null;
    return manifest != null && manifest.TryGetValue(name, out value) ? (value as string ?? "") : "";
  }
  /// <summary>
  /// Downloads to a uniquely named .gz file and decompresses it to a second one, both created with
  /// CreateNew. The result replaces UpdateFile only after its hash matches.
  /// </summary>
  void DownloadAppUpdate(string version, string hash, System.Version target) {
    Directory.CreateDirectory(UpdateDirectory);
    string temporary = UpdateFile + "." + Guid.NewGuid().ToString("N") + ".tmp";
    string compressed = temporary + ".gz";
    try {
      using (FileStream output = new FileStream(compressed, FileMode.CreateNew))
        FetchUpdateFile(UpdatePackagePath + "?version=" + version, output, 25 * 1024 * 1024);
      using (FileStream compressedInput = File.OpenRead(compressed))
      using (System.IO.Compression.GZipStream input = new System.IO.Compression.GZipStream(compressedInput, System.IO.Compression.CompressionMode.Decompress))
      using (FileStream output = new FileStream(temporary, FileMode.CreateNew))
        CopyUpdateBytes(input, output, Program.UpdateSizeLimit);
      if (!Program.MatchesUpdate(temporary, hash, target)) throw new InvalidDataException("The app update did not match the update manifest.");
      if (File.Exists(UpdateFile)) File.Replace(temporary, UpdateFile, null);
      else File.Move(temporary, UpdateFile);
    } finally {
      // Both temporaries are removed on every path. After a successful move the first is already
      // gone, and File.Delete ignores it.
      File.Delete(temporary);
      File.Delete(compressed);
    }
  }
  static void FetchUpdateFile(string path, Stream file, int limit) {
    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(UpdateOrigin + path);
    // With redirects off, a redirect reply comes back as a non-200 status and is rejected below.
    // Timeouts are 15 seconds, and no cache is used.
    request.AllowAutoRedirect = false; request.Timeout = 15000; request.ReadWriteTimeout = 15000;
    request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
    using (Stream input = response.GetResponseStream()) {
      // ContentLength is -1 when the server does not state it. Such a reply passes this check, and
      // CopyUpdateBytes enforces the limit while reading.
      if (response.StatusCode != HttpStatusCode.OK || response.ContentLength > limit) throw new InvalidDataException("Unexpected update response.");
      CopyUpdateBytes(input, file, limit);
    }
  }
  /// <summary>
  /// Throws before writing the chunk that passes the limit. With a 65,536 limit, two full 32 KB
  /// reads are accepted and any further byte fails.
  /// </summary>
  static void CopyUpdateBytes(Stream input, Stream file, int limit) {
    byte[] buffer = new byte[32768]; int total = 0, count;
    while ((count = input.Read(buffer, 0, buffer.Length)) > 0) {
      total += count;
      if (total > limit) throw new InvalidDataException("App update is too large.");
      file.Write(buffer, 0, count);
    }
  }
  /// <summary>
  /// restart is true when the page asks to install now. In that case the helper is told to restart
  /// the app and a failure is reported to the page.
  /// </summary>
  bool StartDownloadedUpdate(bool restart) {
    if (updateVersion == null) return false;
    try {
      string target = updateVersion + ".0";
      // The package is verified again right before starting the helper, in case it changed on disk
      // since the check.
      if (!IsInstalledCopy() || !Program.MatchesUpdate(UpdateFile, updateHash, new Version(target))) throw new InvalidDataException("App update verification failed.");
      string helper = Path.Combine(UpdateDirectory, Program.UpdateHelperName);
      // The helper is a copy of this executable in the update folder. It is given this process's
      // id, the version and the hash.
      File.Copy(Application.ExecutablePath, helper, true);
      string arguments = "--apply-app-update " + Process.GetCurrentProcess().Id + " " + target + " " + updateHash + (restart ? " --restart" : "");
      using (Process p = Process.Start(new ProcessStartInfo(helper, arguments) { UseShellExecute = false }))
        if (p == null) throw new InvalidOperationException("Could not start the app updater.");
      // Cleared on success and on failure alike, so each found update gets one start attempt.
      updateVersion = null;
      return true;
    } catch (Exception ex) {
      updateVersion = null;
      Log("Could not start update: " + ex.Message);
      if (restart) SendUpdateState("failed", null);
      return false;
    }
  }
  void WebReady(object sender, CoreWebView2InitializationCompletedEventArgs e) {
    // Completion from a view that DropWeb has already replaced is ignored.
    if (exitRequested || !object.ReferenceEquals(sender, web)) return;
    if (!e.IsSuccess) {
      MessageBox.Show(this, "Cool Cursors needs the Microsoft Edge WebView2 Runtime. Install or repair it, then reopen the app.", RunName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      return;
    }
    // The listener is attached once WebView2 itself has initialized.
    web.CoreWebView2.WebMessageReceived += OnWebMessage;
    web.ZoomFactorChanged += HandleZoomChanged;
    UpdateZoom();
    // Only the browser process going down means the app itself is gone. A
    // crashed page is reloaded; if that keeps failing, show the crash dialog
    // with the log instead of a silently dead window.
    web.CoreWebView2.ProcessFailed += OnWebProcessFailed;
    FocusPage();
  }
  /// <summary>
  /// The event's kind is read on the raised thread; the recovery runs on the form's thread through
  /// BeginInvoke.
  /// </summary>
  void OnWebProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e) {
    CoreWebView2ProcessFailedKind kind = e.ProcessFailedKind;
    Log("WebView2 process failed: " + kind);
    BeginInvoke((MethodInvoker)delegate {
      try {
        if (kind == CoreWebView2ProcessFailedKind.BrowserProcessExited) {
          Program.ShowCrash(new Exception("The app's display engine (WebView2) stopped: " + kind), false);
        } else if (kind == CoreWebView2ProcessFailedKind.RenderProcessExited ||
                   kind == CoreWebView2ProcessFailedKind.RenderProcessUnresponsive ||
                   kind == CoreWebView2ProcessFailedKind.FrameRenderProcessExited) {
          // Page-process failures reload the page up to five times in this run. The sixth and
          // later show the crash dialog.
          if (++webFailures <= 5 && web.CoreWebView2 != null) web.CoreWebView2.Reload();
          else Program.ShowCrash(new Exception("The app page keeps stopping (" + kind + ")"), false);
        }
      } catch (Exception recoverEx) { Log("Recovering from WebView2 failure failed: " + recoverEx); }
    });
  }
  /// <summary>
  /// Every message is a JSON object with a type. Errors inside any branch are logged and do not
  /// reach WebView2.
  /// </summary>
  void OnWebMessage(object sender, CoreWebView2WebMessageReceivedEventArgs e) {
    if (web == null) return;
    try {
      Dictionary<string, object> msg = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(e.WebMessageAsJson);
      object t; if (!msg.TryGetValue("type", out t)) return;
      // Send the figures once the page is up (a message sent earlier than
      // this would land on a page that is still loading).
      if (!winSizeSent) { winSizeSent = true; SendFeet(); }
      if (t.ToString() == "config") {
        object look;
        if (msg.TryGetValue("look", out look)) selectedLook = look as Dictionary<string, object>;
        // Throws, and so only logs, when the message has no settings object.
        config.Update((Dictionary<string, object>)msg["settings"]);
        // While the overlay has swapped in its screensaver settings, the new config is stored but
        // not handed to it.
        if (!overlay.SaverSwapped) overlay.Settings = config;
        if (active) { overlay.ApplySystemCursor(); overlay.RefreshFrame(); }
      } else if (t.ToString() == "zoom") {
        // the reader's size for this page; kept between launches
        double v = 1;
        try { v = Convert.ToDouble(msg["value"], CultureInfo.InvariantCulture); } catch {}
        // Setting ZoomFactor raises ZoomFactorChanged, and HandleZoomChanged then keeps this as
        // the reader's zoom relative to autoZoom.
        web.ZoomFactor = Math.Max(0.5, Math.Min(2.0, v));
      } else if (t.ToString() == "cursorAsset") {
        overlay.SetFaceMove(msg.ContainsKey("faceMove") && msg["faceMove"] is bool && (bool)msg["faceMove"]);
        overlay.SetCursorUnder(msg.ContainsKey("under") ? Convert.ToString(msg["under"]) : null);
        overlay.SetCursorHi(msg.ContainsKey("hi") ? Convert.ToString(msg["hi"]) : null, msg.ContainsKey("hiK") ? Convert.ToInt32(msg["hiK"]) : 1);
        overlay.SetCursorDpr(msg.ContainsKey("dpr") ? Convert.ToString(msg["dpr"]) : null, msg.ContainsKey("dprK") ? Convert.ToDouble(msg["dprK"], CultureInfo.InvariantCulture) : 1);
        overlay.SetCursorArtwork(Convert.ToString(msg["image"]), Convert.ToInt32(msg["hotspotX"]), Convert.ToInt32(msg["hotspotY"]),
          msg.ContainsKey("frames") ? msg["frames"] as IList : null,
          msg.ContainsKey("delays") ? msg["delays"] as IList : null);
        if (active) { overlay.ApplySystemCursor(); overlay.RefreshFrame(); }
      } else if (t.ToString() == "stage") {
        pointerOverStage = Convert.ToBoolean(msg["inside"]);
        // When the page gives no pause value, the effect pauses while the pointer is inside the
        // stage.
        overlay.Paused = msg.ContainsKey("pause") ? Convert.ToBoolean(msg["pause"]) : pointerOverStage;
      } else if (t.ToString() == "getFeet") {
        BankFeet(true);
      } else if (t.ToString() == "openDataFolder") {
        // a desktop app can open its own folder; a page in a browser cannot
        try { Process.Start(new ProcessStartInfo("explorer.exe", "\"" + dataRoot + "\"") { UseShellExecute = true }); } catch {}
      } else if (t.ToString() == "overPreview") {
        // The overlay is repainted so the change shows at once.
        if (overlay != null) { overlay.OverPreview = msg.ContainsKey("on") && Convert.ToBoolean(msg["on"]); overlay.RefreshFrame(); }
      } else if (t.ToString() == "classicFinger") {
        // the hand easter egg also applies over the mouse effect
        ClassicCursorArt.Finger = msg.ContainsKey("on") && Convert.ToBoolean(msg["on"]);
        Log("Hand easter egg " + (ClassicCursorArt.Finger ? "on" : "off") + " (from the pointer preview)");
        if (active && overlay != null) overlay.ApplySystemCursor();
      } else if (t.ToString() == "saverNow") {
        Log("Screensaver preview requested (effect " + (active ? "on" : "off") + ")");
        if (overlay != null) { pointerOverStage = false; overlay.Paused = false; overlay.SaverNow(); }
        if (msg.ContainsKey("minimize") && Convert.ToBoolean(msg["minimize"])) {
          // The minimise is queued so it runs after this message handler returns.
          this.BeginInvoke((MethodInvoker)delegate {
            try { Log("Minimizing for screensaver preview"); WindowState = FormWindowState.Minimized; }
            catch (Exception ex) { Log("Minimize failed: " + ex); }
          });
        }
      } else if (t.ToString() == "earn") {
        // The page has measured how far the shape really moved on screen and
        // counted the clicks it watched; bank both exactly as they happened.
        double px = 0; long clicks = 0;
        try { px = Convert.ToDouble(msg["px"], CultureInfo.InvariantCulture); clicks = Convert.ToInt64(msg["clicks"]); } catch {}
        // Only 0 < px < 100000 and 0 < clicks < 1000 are accepted. Pixels become inches using the
        // density Native.PpiAt reports at the window's centre.
        if (px > 0 && px < 100000 && overlay != null) {
          overlay.TravelPx += px;
          overlay.TravelIn += px / Native.PpiAt(new Point(Left + Width / 2, Top + Height / 2));
        }
        if (clicks > 0 && clicks < 1000 && overlay != null) overlay.ClickCount += clicks;
        BankFeet(false);
      } else if (t.ToString() == "appSettings") {
        // Flags missing from the message fall back to defaults. tray, popups, autoPause, hotkey,
        // saverClicks and monScale default to on; light, mainOnly and saver default to off.
        pageShuffle = msg.ContainsKey("shuffle") && Convert.ToDouble(msg["shuffle"]) > 0;
        if (overlay != null) {
          bool newLight = msg.ContainsKey("light") && Convert.ToBoolean(msg["light"]);
          bool newMain = msg.ContainsKey("mainOnly") && Convert.ToBoolean(msg["mainOnly"]);
          bool newPerMonitorScale = !msg.ContainsKey("monScale") || Convert.ToBoolean(msg["monScale"]);
          // Only a change of MainOnly counts as a geometry change.
          bool geometry = newMain != overlay.MainOnly;
          overlay.Light = newLight;
          overlay.MainOnly = newMain;
          overlay.PerMonitorScale = newPerMonitorScale;
          bool newSharp = false;
          if (newSharp != overlay.SharpCursor) {
            overlay.SharpCursor = newSharp;
            if (active) { overlay.ApplySystemCursor(); overlay.RefreshFrame(); }
          }
          overlay.ApplyPerf();
          // Switching between the main screen and every screen needs the
          // overlay repositioned, not only repainted.
          if (geometry && active) { overlay.Bounds = overlay.OverlayArea(); overlay.RefreshFrame(); }
        }
        closeToTray = !msg.ContainsKey("tray") || Convert.ToBoolean(msg["tray"]);
        popupsOn = !msg.ContainsKey("popups") || Convert.ToBoolean(msg["popups"]);
        overlay.AutoPauseFullscreen = !msg.ContainsKey("autoPause") || Convert.ToBoolean(msg["autoPause"]);
        SetHotkey(!msg.ContainsKey("hotkey") || Convert.ToBoolean(msg["hotkey"]));
        overlay.SaverOn = msg.ContainsKey("saver") && Convert.ToBoolean(msg["saver"]);
        overlay.SaverClicks = !msg.ContainsKey("saverClicks") || Convert.ToBoolean(msg["saverClicks"]);
        overlay.SaverLook = msg.ContainsKey("saverLook") ? msg["saverLook"] as Dictionary<string, object> : null;
        overlay.SaverStyle = msg.ContainsKey("saverStyle") && msg["saverStyle"] != null ? msg["saverStyle"].ToString() : "dvd";
        try { overlay.SaverSpeed = msg.ContainsKey("saverSpeed") ? Math.Max(0.2, Math.Min(3.0, Convert.ToDouble(msg["saverSpeed"], CultureInfo.InvariantCulture))) : 1.0; } catch { overlay.SaverSpeed = 1.0; }
        // Minutes become seconds, with a floor of ten. For example, 0.5 gives 30 and 0.1 gives 6,
        // which is raised to 10.
        try { if (msg.ContainsKey("saverMin")) overlay.SaverIdleSec = Math.Max(10, (int)Math.Round(Convert.ToDouble(msg["saverMin"], CultureInfo.InvariantCulture) * 60)); } catch {}
      } else if (t.ToString() == "getAppState") {
        // Only the first request from each page gets the full state, the pending file and the
        // installer choices.
        if (pageAsked) {
          // A page asking again only needs its current state back.
          PostJson("{\"type\":\"appState\",\"startup\":" + (StartupEnabled() ? "true" : "false") + "}");
        } else {
          pageAsked = true;
          PostJson(new JavaScriptSerializer().Serialize(new {
            type = "appState", startup = StartupEnabled(), effect = active,
            // the easter egg only on the first page of this run
            easter = !openedFirstPage, look = selectedLook
          }));
          openedFirstPage = true;
          SendOpen();
          // a launch from the installer carries choices to apply once
          try {
            string pref = Path.Combine(dataRoot, "install-options.json");
            if (File.Exists(pref)) {
              string json = File.ReadAllText(pref).Trim(); File.Delete(pref);
              // The saved object's body is spliced in after a type field, so {"a":1} is sent as
              // {"type":"installPrefs","a":1}. The file is deleted on read, so it applies once.
              if (json.StartsWith("{") && json.EndsWith("}")) PostJson("{\"type\":\"installPrefs\"," + json.Substring(1));
            }
          } catch {}
        }
      } else if (t.ToString() == "pageReady") {
        // From now on, hiding the window also suspends the page.
        pageReadyForRest = true;
        if (updateVersion != null) SendUpdateState("ready", updateVersion);
        if (PageIsHidden()) RestPage();
      } else if (t.ToString() == "checkAppUpdate") {
        CheckAppUpdate(true);
      } else if (t.ToString() == "installAppUpdate") {
        // The app quits only once the helper has started, and it passes false so the update is not
        // started a second time.
        if (StartDownloadedUpdate(true)) QuitApplication(false);
      } else if (t.ToString() == "openUrl") {
        // about-panel links: always the real browser, never another WebView2
        string url = Convert.ToString(msg["url"]);
        Uri target;
        // Only absolute https links are opened, through the shell's default handler.
        if (Uri.TryCreate(url, UriKind.Absolute, out target) && target.Scheme == Uri.UriSchemeHttps)
          try { Process.Start(new ProcessStartInfo(target.AbsoluteUri) { UseShellExecute = true }); } catch {}
      } else if (t.ToString() == "setStartup") {
        SetStartup(Convert.ToBoolean(msg["on"]));
        // Replies with the registry's actual state, so the page shows the result even when the
        // write failed.
        PostJson("{\"type\":\"appState\",\"startup\":" + (StartupEnabled() ? "true" : "false") + "}");
      } else if (t.ToString() == "achIcons") {
        try { Achievements.Load(msg.ContainsKey("trail") ? msg["trail"] as IList : null, msg.ContainsKey("click") ? msg["click"] as IList : null,
                                msg.ContainsKey("trailReward") ? msg["trailReward"] as IList : null, msg.ContainsKey("clickReward") ? msg["clickReward"] as IList : null); }
        catch (Exception ex) { Log("Achievement icons failed: " + ex.Message); }
      } else if (t.ToString() == "showAchievement") {
        int ai = 0; try { ai = Convert.ToInt32(msg["index"]); } catch {}
        bool earned = msg.ContainsKey("earned") && Convert.ToBoolean(msg["earned"]);
        // A step that is not marked earned is shown as a preview.
        ShowAchievement(Convert.ToString(msg["kind"]) == "click", ai, !earned);
      } else if (t.ToString() == "start") {
        Start();
        UpdateEffectItem();
      } else if (t.ToString() == "stop") {
        Stop();
        UpdateEffectItem();
      } else if (t.ToString() == "default") {
        // Turns the effect off and also clears the overlay's trail.
        Stop();
        overlay.ClearTrail();
      }
    } catch (Exception ex) { Log("Message error: " + ex); }
  }
  /// <summary>
  /// The display-change event may arrive off the form's thread, so the work is queued onto it. It
  /// only re-fits the overlay while the effect is on.
  /// </summary>
  void HandleDisplayChange(object sender, EventArgs e) {
    try {
      BeginInvoke((MethodInvoker)delegate {
        if (active && overlay != null && !overlay.IsDisposed) {
          overlay.Bounds = overlay.OverlayArea();
          overlay.ForceTopMost();
          overlay.ApplySystemCursor();
          overlay.RefreshFrame();
        }
      });
    } catch {}
  }
  /// <summary>
  /// Each call re-reads the config and refits the overlay to the screens. The overlay is shown and
  /// raised only on the change from off to on.
  /// </summary>
  void Start() {
    overlay.Settings = config;
    overlay.Bounds = overlay.OverlayArea();
    if (!active) {
      active = true;
      overlay.Show();
      overlay.ForceTopMost();
    }
    overlay.BeginEffect();
    overlay.ApplySystemCursor();
    KickCursor();
  }
  /// <summary>
  /// The overlay null check lets this run safely from FormClosing and QuitApplication.
  /// </summary>
  void Stop() {
    if (overlay == null) return;
    active = false;
    overlay.EndEffect();
    Native.RestoreSystemCursors();
    KickCursor();
  }
  // Refresh the pointer now and twice more shortly after, so that turning the
  // effect on or off shows at once.
  void KickCursor() {
    try { BeginInvoke(Native.RefreshCursor); } catch {}
    foreach (int ms in new int[] { 140, 420 }) {
      Timer t = new Timer { Interval = ms };
      t.Tick += delegate {
        t.Stop(); t.Dispose();
        // The effect's cursor is reapplied only if the effect is still on when the timer fires.
        if (active) overlay.ApplySystemCursor();
        Native.RefreshCursor();
      };
      t.Start();
    }
  }
  // another app may have applied its own cursor (a game, say); when the
  // foreground changes, put the effect's cursor back
  void ReapplySystemCursor() {
    if (active) overlay.ApplySystemCursor();
  }
  protected override void OnActivated(EventArgs e) { base.OnActivated(e); try { FocusPage(); } catch {} }
  protected override void WndProc(ref Message m) {
    // The taskbar was replaced after this app's tray icon was registered (for
    // example when Windows' Explorer restarts), which would otherwise orphan it.
    if (m.Msg == WmTaskbarCreated && WmTaskbarCreated != 0) {
      // Hiding and showing the icon adds it again to the new taskbar.
      try { trayIcon.Visible = false; trayIcon.Visible = true; } catch {}
    }
    // Globally registered Ctrl+Alt+C toggles the cursor effect
    if (m.Msg == 0x0312 /* WM_HOTKEY */ && m.WParam.ToInt32() == HotkeyId) { ToggleEffect(); return; }
    // For message 0x20 while the pointer is over the stage, a zero handle goes to Native.SetCursor
    // and the message is marked handled instead of reaching the default handler.
    if (m.Msg == 0x20 && pointerOverStage) { Native.SetCursor(IntPtr.Zero); m.Result = (IntPtr)1; return; }
    base.WndProc(ref m);
  }
  /// <summary>
  /// Appends one time-stamped line to desktop.log under the local application data folder. Any
  /// failure to write is ignored.
  /// </summary>
  static void Log(string s) {
    try { File.AppendAllText(Path.Combine(
      Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CursorStudio", "desktop.log"),
      DateTime.Now.ToString("HH:mm:ss.fff") + " " + s + Environment.NewLine); } catch {}
  }
}
}
