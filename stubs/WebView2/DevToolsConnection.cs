// A stand-in for the WebView2 control (Microsoft.Web.WebView2) that hands the page to Debian's chromium.
// One DevTools protocol connection to chromium's browser endpoint: commands go out in order on one
// sender thread, replies and events come back on one receive thread. Page commands carry the page's
// session id (Target.attachToTarget with flatten).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace Microsoft.Web.WebView2.Core {
internal sealed class DevToolsConnection {
  readonly ClientWebSocket socket = new ClientWebSocket();
  readonly BlockingCollection<string> outbox = new BlockingCollection<string>();
  readonly Dictionary<int, TaskCompletionSource<Dictionary<string, object>>> pending = new Dictionary<int, TaskCompletionSource<Dictionary<string, object>>>();
  int nextId;
  bool closed;
  internal bool Connected;
  internal string PageSession;
  // method and params of each event of the page session, on the receive thread
  internal Action<string, Dictionary<string, object>> PageEvent;

  internal static JavaScriptSerializer Json() { return new JavaScriptSerializer { MaxJsonLength = int.MaxValue, RecursionLimit = 1000 }; }

  internal void Connect(Uri endpoint) {
    socket.ConnectAsync(endpoint, CancellationToken.None).GetAwaiter().GetResult();
    Thread sender = new Thread(SendLoop) { IsBackground = true, Name = "DevTools send" };
    sender.Start();
    Thread receiver = new Thread(ReceiveLoop) { IsBackground = true, Name = "DevTools receive" };
    receiver.Start();
    Connected = true;
  }

  // A command to the browser itself.
  internal Task<Dictionary<string, object>> Browser(string method, object parameters = null) { return Send(null, method, parameters); }
  // A command to the page.
  internal Task<Dictionary<string, object>> Page(string method, object parameters = null) { return Send(PageSession, method, parameters); }

  Task<Dictionary<string, object>> Send(string session, string method, object parameters) {
    TaskCompletionSource<Dictionary<string, object>> done = new TaskCompletionSource<Dictionary<string, object>>(TaskCreationOptions.RunContinuationsAsynchronously);
    Dictionary<string, object> message = new Dictionary<string, object>();
    lock (pending) {
      if (closed) { done.SetException(new InvalidOperationException("The browser process is gone.")); return done.Task; }
      int id = ++nextId;
      message["id"] = id;
      message["method"] = method;
      message["params"] = parameters ?? new Dictionary<string, object>();
      if (session != null) message["sessionId"] = session;
      pending[id] = done;
      outbox.Add(Json().Serialize(message));
    }
    return done.Task;
  }

  void SendLoop() {
    try {
      foreach (string text in outbox.GetConsumingEnumerable()) {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
      }
    } catch (Exception) { Close(); }
  }

  void ReceiveLoop() {
    byte[] buffer = new byte[65536];
    System.IO.MemoryStream message = new System.IO.MemoryStream();
    try {
      while (socket.State == WebSocketState.Open) {
        WebSocketReceiveResult r = socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).GetAwaiter().GetResult();
        if (r.MessageType == WebSocketMessageType.Close) break;
        message.Write(buffer, 0, r.Count);
        if (!r.EndOfMessage) continue;
        string text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
        message.SetLength(0);
        Dispatch(Json().Deserialize<Dictionary<string, object>>(text));
      }
    } catch (Exception) {}
    Close();
  }

  void Dispatch(Dictionary<string, object> message) {
    object id;
    if (message.TryGetValue("id", out id)) {
      TaskCompletionSource<Dictionary<string, object>> done;
      lock (pending) {
        if (!pending.TryGetValue(Convert.ToInt32(id), out done)) return;
        pending.Remove(Convert.ToInt32(id));
      }
      object error, result;
      if (message.TryGetValue("error", out error)) {
        Dictionary<string, object> e = error as Dictionary<string, object>;
        object text = null;
        if (e != null) e.TryGetValue("message", out text);
        done.SetException(new InvalidOperationException("DevTools: " + (text ?? "error")));
      } else {
        message.TryGetValue("result", out result);
        done.SetResult(result as Dictionary<string, object> ?? new Dictionary<string, object>());
      }
      return;
    }
    object method, session, parameters;
    message.TryGetValue("method", out method);
    message.TryGetValue("sessionId", out session);
    message.TryGetValue("params", out parameters);
    Action<string, Dictionary<string, object>> handler = PageEvent;
    if (method != null && session != null && (string)session == PageSession && handler != null) {
      try { handler((string)method, parameters as Dictionary<string, object> ?? new Dictionary<string, object>()); } catch (Exception) {}
    }
  }

  internal void Close() {
    List<TaskCompletionSource<Dictionary<string, object>>> waiting;
    lock (pending) {
      if (closed) return;
      closed = true;
      outbox.CompleteAdding();
      waiting = new List<TaskCompletionSource<Dictionary<string, object>>>(pending.Values);
      pending.Clear();
    }
    foreach (TaskCompletionSource<Dictionary<string, object>> done in waiting) done.TrySetException(new InvalidOperationException("The browser process is gone."));
    try { socket.Abort(); } catch (Exception) {}
  }
}
}
