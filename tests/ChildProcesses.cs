using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

/// <summary>
/// For tests that run the app as its own process: its page, reached over the DevTools port that
/// chromium writes into the app's user-data folder, and the processes it started.
/// </summary>
static class ChildProcesses
{
    /// <summary>Runs a script in the app's page and returns its result as JSON; null until it can.</summary>
    internal static string Eval(string userData, string script)
    {
        try
        {
            string[] port = File.ReadAllLines(Path.Combine(userData, "DevToolsActivePort"));
            string list;
            using (var wc = new WebClient()) list = wc.DownloadString("http://127.0.0.1:" + port[0].Trim() + "/json/list");
            var json = new JavaScriptSerializer();
            var page = json.Deserialize<List<Dictionary<string, object>>>(list)
                .FirstOrDefault(t => (string)t["type"] == "page" && ((string)t["url"]).EndsWith(".html"));
            if (page == null) return null;
            using (var ws = new ClientWebSocket())
            {
                ws.ConnectAsync(new Uri((string)page["webSocketDebuggerUrl"]), CancellationToken.None).Wait(5000);
                byte[] ask = Encoding.UTF8.GetBytes(json.Serialize(new { id = 1, method = "Runtime.evaluate", @params = new { expression = script, returnByValue = true } }));
                ws.SendAsync(new ArraySegment<byte>(ask), WebSocketMessageType.Text, true, CancellationToken.None).Wait(5000);
                var buffer = new byte[1 << 16];
                var text = new MemoryStream();
                while (true)
                {
                    var r = ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (!r.Wait(5000)) return null;
                    text.Write(buffer, 0, r.Result.Count);
                    if (!r.Result.EndOfMessage) continue;
                    var reply = json.Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(text.ToArray()));
                    text.SetLength(0);
                    if (!reply.ContainsKey("id")) continue;
                    var result = (Dictionary<string, object>)((Dictionary<string, object>)reply["result"])["result"];
                    return result.ContainsKey("value") ? json.Serialize(result["value"]) : null;
                }
            }
        }
        catch (Exception) { return null; }   // not up yet: no port file, no page, no answer
    }

    /// <summary>The process and all processes it started, from /proc.</summary>
    internal static List<int> Descendants(int pid)
    {
        var parents = new Dictionary<int, int>();
        foreach (string dir in Directory.GetDirectories("/proc"))
        {
            int id;
            if (!int.TryParse(Path.GetFileName(dir), out id)) continue;
            try
            {
                string stat = File.ReadAllText(Path.Combine(dir, "stat"));
                parents[id] = int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
            }
            catch (Exception) { }
        }
        var all = new List<int> { pid };
        for (int i = 0; i < all.Count; i++)
            foreach (var p in parents) if (p.Value == all[i] && !all.Contains(p.Key)) all.Add(p.Key);
        return all;
    }
}
