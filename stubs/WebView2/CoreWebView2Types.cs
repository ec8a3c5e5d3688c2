// A stand-in for the WebView2 control (Microsoft.Web.WebView2) that hands the page to Debian's chromium.
// Event arguments and enums the app reads, with the names and values of the real package.
using System;

namespace Microsoft.Web.WebView2.Core {
public class CoreWebView2CreationProperties {
  public string UserDataFolder { get; set; }
}

public class CoreWebView2InitializationCompletedEventArgs : EventArgs {
  internal CoreWebView2InitializationCompletedEventArgs(Exception ex) { InitializationException = ex; }
  public bool IsSuccess { get { return InitializationException == null; } }
  public Exception InitializationException { get; private set; }
}

public class CoreWebView2WebMessageReceivedEventArgs : EventArgs {
  internal CoreWebView2WebMessageReceivedEventArgs(string json) { WebMessageAsJson = json; }
  public string WebMessageAsJson { get; private set; }
}

public enum CoreWebView2ProcessFailedKind {
  BrowserProcessExited = 0,
  RenderProcessExited = 1,
  RenderProcessUnresponsive = 2,
  FrameRenderProcessExited = 3
}

public class CoreWebView2ProcessFailedEventArgs : EventArgs {
  internal CoreWebView2ProcessFailedEventArgs(CoreWebView2ProcessFailedKind kind) { ProcessFailedKind = kind; }
  public CoreWebView2ProcessFailedKind ProcessFailedKind { get; private set; }
}

public enum CoreWebView2MemoryUsageTargetLevel {
  Normal = 0,
  Low = 1
}
}
