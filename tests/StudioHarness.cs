using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CursorStudioComplete;
using Microsoft.Web.WebView2.WinForms;

/// <summary>
/// The app's main window as Program.Main builds it (StudioForm over the data folder under
/// LocalApplicationData), shown, with its page loaded through the WebView2 stand-in. The test
/// drives the page with scripts and pumps the UI thread while it waits.
/// </summary>
sealed class StudioHarness : IDisposable
{
    internal readonly StudioForm Form;
    internal readonly string Root;
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    internal StudioHarness(bool waitForPage = true)
    {
        Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CursorStudio");
        Directory.CreateDirectory(Root);
        Form = new StudioForm(Root);
        Form.Show();
        if (waitForPage) Until(() => Get<bool>("openedFirstPage") && Eval("typeof studio") == "\"object\"", 60000, "the page did not load");
    }

    internal T Get<T>(string name, object on = null)
    {
        on = on ?? Form;
        Type t = on.GetType();
        FieldInfo f = t.GetField(name, Any);
        if (f != null) return (T)f.GetValue(on);
        return (T)t.GetProperty(name, Any).GetValue(on);
    }

    internal void Set(string name, object value) { Form.GetType().GetField(name, Any).SetValue(Form, value); }

    internal object Call(string name, params object[] args) { return Form.GetType().GetMethod(name, Any).Invoke(Form, args); }

    internal Overlay Overlay { get { return Get<Overlay>("overlay"); } }

    /// <summary>Pumps the UI thread until the condition holds; fails the test after the timeout.</summary>
    internal void Until(Func<bool> done, int ms = 15000, string what = "condition")
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
        while (!done())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("Timed out waiting: " + what);
            Pump(20);
        }
    }

    internal void Pump(int ms)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
        do { Application.DoEvents(); Thread.Sleep(5); } while (DateTime.UtcNow < end);
    }

    /// <summary>Runs a script in the page and returns its result as JSON.</summary>
    internal string Eval(string script)
    {
        WebView2 web = Get<WebView2>("web");
        if (web == null || web.CoreWebView2 == null) return null;
        Task<string> task = web.CoreWebView2.ExecuteScriptAsync(script);
        DateTime end = DateTime.UtcNow.AddSeconds(20);
        while (!task.IsCompleted && DateTime.UtcNow < end) Pump(10);
        return task.IsCompleted && !task.IsFaulted ? task.Result : null;
    }

    public void Dispose()
    {
        try { Set("exitRequested", true); Call("Stop"); } catch { }
        try { Form.Close(); } catch { }
        try { Form.Dispose(); } catch { }
        Pump(100);
    }
}
