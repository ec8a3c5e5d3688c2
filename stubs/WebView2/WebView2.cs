// A stand-in for the WebView2 control (Microsoft.Web.WebView2) that hands the page to Debian's chromium.
// The WinForms control: once it has a handle, setting Source starts chromium in an app window laid over
// the control and shows the page there; disposing the control ends chromium.
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms {
public class WebView2 : Control {
  Uri source;
  CoreWebView2 core;
  bool starting;
  double zoom = 1;
  Color background = Color.White;
  Form host;

  public WebView2() { BackColor = background; }

  public event EventHandler<EventArgs> ZoomFactorChanged;
  public event EventHandler<CoreWebView2InitializationCompletedEventArgs> CoreWebView2InitializationCompleted;

  public CoreWebView2CreationProperties CreationProperties { get; set; }

  public CoreWebView2 CoreWebView2 { get { return core; } }

  public Color DefaultBackgroundColor {
    get { return background; }
    set { background = value; BackColor = value; }
  }

  public Uri Source {
    get { return source; }
    set {
      if (value == null) throw new ArgumentNullException("value");
      source = value;
      if (core != null) core.Navigate(value.AbsoluteUri);
      else if (IsHandleCreated) StartCore();
    }
  }

  public double ZoomFactor {
    get { return zoom; }
    set {
      if (value == zoom) return;
      zoom = value;
      if (core != null) core.SetZoom(value);
      EventHandler<EventArgs> handler = ZoomFactorChanged;
      if (handler != null) handler(this, EventArgs.Empty);
    }
  }

  protected override void OnHandleCreated(EventArgs e) {
    base.OnHandleCreated(e);
    if (source != null) StartCore();
  }

  void StartCore() {
    if (starting || core != null || IsDisposed) return;
    starting = true;
    // Without a folder WebView2 uses "<exe name>.WebView2" beside the executable.
    string folder = CreationProperties != null ? CreationProperties.UserDataFolder : null;
    if (string.IsNullOrEmpty(folder)) folder = Application.ExecutablePath + ".WebView2";
    Rectangle screen = ScreenArea();
    Color back = background;
    Task.Run(() => CoreWebView2.Start(this, folder, screen, back)).ContinueWith(t => {
      try { BeginInvoke((MethodInvoker)delegate { Started(t); }); }
      catch (Exception) { if (t.Status == TaskStatus.RanToCompletion) t.Result.Close(); }
    });
  }

  void Started(Task<CoreWebView2> start) {
    starting = false;
    if (IsDisposed) { if (start.Status == TaskStatus.RanToCompletion) start.Result.Close(); return; }
    EventHandler<CoreWebView2InitializationCompletedEventArgs> handler = CoreWebView2InitializationCompleted;
    if (start.Status != TaskStatus.RanToCompletion) {
      if (handler != null) handler(this, new CoreWebView2InitializationCompletedEventArgs(start.Exception.GetBaseException()));
      return;
    }
    core = start.Result;
    if (zoom != 1) core.SetZoom(zoom);
    if (handler != null) handler(this, new CoreWebView2InitializationCompletedEventArgs(null));
    PlaceWindow();
    if (core != null && source != null) core.Navigate(source.AbsoluteUri);
  }

  Rectangle ScreenArea() {
    try { return IsHandleCreated ? RectangleToScreen(ClientRectangle) : Rectangle.Empty; } catch (Exception) { return Rectangle.Empty; }
  }

  // chromium's window follows the control: its place on screen and whether it is seen.
  void PlaceWindow() {
    if (core == null || IsDisposed) return;
    Form form = FindForm();
    if (form != host) {
      if (host != null) host.Move -= HostMoved;
      host = form;
      if (host != null) host.Move += HostMoved;
    }
    Rectangle screen = ScreenArea();
    // This window is placed again only when the form moves or the control's own visibility, size
    // or location changes. The real control's child window moves with every parent by itself.
    core.PlaceWindow(screen, Visible && screen.Width > 0 && screen.Height > 0);
  }

  void HostMoved(object sender, EventArgs e) { PlaceWindow(); }

  protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); PlaceWindow(); }
  protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); PlaceWindow(); }
  protected override void OnLocationChanged(EventArgs e) { base.OnLocationChanged(e); PlaceWindow(); }

  protected override void Dispose(bool disposing) {
    if (disposing) {
      if (host != null) { host.Move -= HostMoved; host = null; }
      if (core != null) core.Close();
    }
    base.Dispose(disposing);
  }
}
}
