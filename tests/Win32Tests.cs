using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CursorStudioComplete;
using Xunit;

/// <summary>
/// The overlay outside test mode, started as StudioForm.Start starts it, on the Windows stand-in
/// (stubs/win32) in Xvfb: the real X pointer and button (moved and pressed with xdotool) reach
/// Sample (the button through GetAsyncKeyState), and the frame goes out through
/// UpdateLayeredWindow(Indirect) onto the overlay's X window, read back with an X screenshot.
/// </summary>
[Collection("ui")]
public class Win32Tests
{
    static Config Look(string trail, string click)
    {
        var c = new Config();
        c.Update(new Dictionary<string, object> { { "trail", trail }, { "clickEffect", click }, { "trailColor", "#ff3030" }, { "length", 100 } });
        return c;
    }

    /// <summary>The overlay as StudioForm.Start sets it up and shows it; frames come from its own vsync thread.</summary>
    sealed class LiveOverlay : IDisposable
    {
        internal readonly Overlay Overlay;
        readonly double scale = Overlay.DrawScale;

        internal LiveOverlay(Config c)
        {
            Overlay.TestMode = false;
            Overlay = new Overlay(c);
            Overlay.Settings = c;
            Overlay.Bounds = Overlay.OverlayArea();
            Overlay.Show();
            Overlay.ForceTopMost();
            Overlay.BeginEffect();
            Overlay.ApplySystemCursor();
        }

        public void Dispose()
        {
            Overlay.EndEffect();
            Native.RestoreSystemCursors();
            Overlay.Close();
            Overlay.Dispose();
            Overlay.DrawScale = scale;
            Pump(100);
        }
    }

    static void Pump(int ms)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
        do { Application.DoEvents(); Thread.Sleep(5); } while (DateTime.UtcNow < end);
    }

    static void Until(Func<bool> done, int ms, string what)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
        while (!done())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("Timed out waiting: " + what);
            Pump(10);
        }
    }

    /// <summary>Runs xdotool with the X display of the test, pumping the UI thread meanwhile.</summary>
    internal static void Xdo(string args)
    {
        using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
        {
            while (!p.HasExited) Pump(10);
            Assert.Equal(0, p.ExitCode);
        }
    }

    /// <summary>A screenshot of the X root window: what the X server shows, all windows included.</summary>
    static Bitmap Screenshot()
    {
        var psi = new ProcessStartInfo("import", "-window root png:-") { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process p = Process.Start(psi))
        {
            var png = new MemoryStream();
            p.StandardOutput.BaseStream.CopyTo(png);
            p.WaitForExit();
            png.Position = 0;
            return new Bitmap(png);
        }
    }

    /// <summary>Pixels in r close to the trail colour #ff3030.</summary>
    static int TrailColoured(Bitmap b, Rectangle r)
    {
        int n = 0;
        for (int y = r.Top; y < r.Bottom; y++)
            for (int x = r.Left; x < r.Right; x++)
            {
                Color c = b.GetPixel(x, y);
                if (c.R > 200 && c.G < 110 && c.B < 110) n++;
            }
        return n;
    }

    /// <summary>Pixels with any alpha inside r (screen coordinates) of the overlay's frame, the bitmap over its DIB section.</summary>
    static int Painted(Overlay o, Rectangle r)
    {
        var f = (Bitmap)typeof(Overlay).GetField("frame", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        r.Offset(-o.Left, -o.Top);
        int n = 0;
        for (int y = r.Top; y < r.Bottom; y++)
            for (int x = r.Left; x < r.Right; x++)
                if (f.GetPixel(x, y).A > 0) n++;
        return n;
    }

    [Fact]
    public void RealButtonPressMakesAClickEffect()
    {
        using (var live = new LiveOverlay(Look("none", "ripple")))
        {
            Overlay o = live.Overlay;
            Xdo("mousemove 640 400");
            Pump(500);
            var around = new Rectangle(580, 340, 120, 120);
            Assert.Equal(0, o.ClickCount);
            Assert.Equal(0, Painted(o, around));
            Xdo("click 1");
            Until(() => o.ClickCount == 1, 3000, "the press to reach Sample");
            Pump(100);
            Assert.True(Painted(o, around) > 30);
        }
    }

    [Fact]
    public void TrailReachesTheScreenOverAnotherWindow()
    {
        // A plain white window beneath the overlay, where the trail will be drawn
        using (Process beneath = Process.Start(new ProcessStartInfo("xmessage", "-geometry 600x300+100+200 -title beneath beneath") { UseShellExecute = false }))
        {
            try
            {
                Xdo("search --sync --onlyvisible --name ^beneath$");
                Pump(300);
                Xdo("mousemove 150 350");
                using (Bitmap before = Screenshot())
                using (new LiveOverlay(Look("line", "none")))
                {
                    Pump(400);
                    string steps = "";
                    for (int x = 170; x <= 650; x += 20) steps += " mousemove " + x + " 350 sleep 0.02";
                    Xdo(steps.Trim());
                    using (Bitmap after = Screenshot())
                    {
                        var band = new Rectangle(250, 340, 300, 20);
                        Assert.Equal(0, TrailColoured(before, band));
                        Assert.True(TrailColoured(after, band) > 300, "trail pixels on screen: " + TrailColoured(after, band));
                        // away from the trail the window beneath shows through as it was before the overlay
                        for (int y = 220; y < 300; y += 7)
                            for (int x = 120; x < 680; x += 13)
                                Assert.Equal(before.GetPixel(x, y), after.GetPixel(x, y));
                    }
                }
            }
            finally
            {
                if (!beneath.HasExited) beneath.Kill();
            }
        }
    }
}
