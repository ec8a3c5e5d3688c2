using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CursorStudioComplete;
using Xunit;

/// <summary>
/// The cursor screensaver: started by idle time or the preview, the look flying on its path, and
/// the user's look given back when it stops.
/// </summary>
[Collection("ui")]
public class SaverTests
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    static T Field<T>(Overlay o, string name) { return (T)typeof(Overlay).GetField(name, Any).GetValue(o); }
    static void SetField(Overlay o, string name, object v) { typeof(Overlay).GetField(name, Any).SetValue(o, v); }
    static bool Running(Overlay o) { return Field<bool>(o, "saverActive"); }

    static Config Look(string trail, string click = "none")
    {
        var c = new Config();
        c.Update(new Dictionary<string, object> { { "trail", trail }, { "nativeCursor", false }, { "clickEffect", click }, { "trailColor", "#ff3030" } });
        return c;
    }

    static void Pump(Func<bool> done, int ms, string what)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
        while (!done())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("Timed out waiting: " + what);
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    [Fact]
    public void SaverStartsAfterTheIdleTimeAndStopsOnInput()
    {
        // Outside test mode (Sample starts the saver by idle time only there): the real X pointer
        // and the stand-in's X idle time. The page's shortest wait is 30 s; the overlay's field
        // is set shorter here.
        Overlay.TestMode = false;
        double scale = Overlay.DrawScale;
        var o = new Overlay(Look("none")) { SaverOn = true, SaverIdleSec = 1 };
        var pointer = new PointerAt(640, 400);
        try
        {
            o.SetCursorArtwork(CursorTests.Png(16, 16, Color.Red), 0, 0, null, null);
            o.Bounds = o.OverlayArea();
            o.Show();
            o.BeginEffect();
            o.ApplySystemCursor();
            Pump(() => Running(o), 15000, "the saver after the idle time");
            // The art flies while the pointer is hidden.
            Point a = Field<Point>(o, "saverPos");
            Pump(() => Field<Point>(o, "saverPos") != a, 3000, "the art moving");
            Assert.True(Native.PointerHidden);
            Pump(() =>
            {
                Point p = Field<Point>(o, "saverPos");
                Bitmap f = Field<Bitmap>(o, "frame");
                int x = p.X + 4 - o.Left, y = p.Y + 4 - o.Top;
                return x >= 0 && y >= 0 && x < f.Width && y < f.Height && f.GetPixel(x, y).A == 255;
            }, 3000, "the art painted where the saver flies it");
            // A key press (the pointer stays put) reaches the saver through the X idle time.
            using (var key = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", "key shift") { UseShellExecute = false }))
                key.WaitForExit(5000);
            Pump(() => !Running(o), 3000, "the saver to stop on input");
            Assert.False(Native.PointerHidden);
        }
        finally
        {
            o.EndEffect();
            o.Close();
            o.Dispose();
            Native.RestoreSystemCursors();
            Overlay.DrawScale = scale;
            pointer.Dispose();
        }
    }

    [Fact]
    public void PreviewStartsTheSaverAtOnce()
    {
        using (new PointerAt(1200, 760))
        using (var h = new StudioHarness())
        {
            h.Eval("document.getElementById('effect').click()");
            h.Until(() => h.Get<bool>("active"), 10000, "effect on");
            // Without minimizing: under Xvfb there is no window manager to minimize the window.
            DateTime asked = DateTime.UtcNow;
            h.Eval("document.getElementById('saverNowMin').checked = false; document.getElementById('saverNow').click()");
            h.Until(() => Running(h.Overlay), 3000, "the preview");
            Assert.True((DateTime.UtcNow - asked).TotalSeconds < 2.5);
            Assert.True(Native.PointerHidden);
            h.Eval("document.getElementById('reset').click()");
        }
    }

    [Fact]
    public void SaverLookRunsTheSaverAndTheUsersLookComesBack()
    {
        using (var pointer = new PointerAt(1200, 760))
        using (var h = new StudioHarness())
        {
            h.Eval("studio.set('trail', 'rainbow'); document.getElementById('saverLookTake').click(); studio.set('trail', 'line')");
            h.Eval("document.getElementById('effect').click()");
            h.Until(() => h.Get<bool>("active") && h.Overlay.SaverLook != null && h.Overlay.Settings.Trail == "line", 10000, "effect on with a saver look");
            Config user = h.Get<Config>("config");
            h.Eval("document.getElementById('saverNowMin').checked = false; document.getElementById('saverNow').click()");
            h.Until(() => Running(h.Overlay), 3000, "the preview");
            Assert.Equal("rainbow", h.Overlay.Settings.Trail);
            // A change of the look while the saver runs is kept for later, not shown.
            h.Eval("studio.set('size', 40)");
            h.Until(() => user.Size == 40, 5000, "the look change");
            Assert.Equal("rainbow", h.Overlay.Settings.Trail);
            Assert.True(h.Overlay.SaverSwapped);
            pointer.Move(1180, 750);
            h.Until(() => !Running(h.Overlay), 3000, "the saver to stop");
            Assert.Same(user, h.Overlay.Settings);
            Assert.False(h.Overlay.SaverSwapped);
            h.Eval("document.getElementById('saverLookClear').click(); document.getElementById('reset').click()");
        }
    }

    [Theory]
    [InlineData(6.0, false)]   // x turns at t = 6.25 with y mid-screen: an edge
    [InlineData(24.8, true)]   // both turn at t = 25 (x: 4 x 6.25, y: 3 x 8.33): the bottom-left corner
    public void DvdBounceChangesColourAtEdgesAndPartiesInCorners(double t, bool corner)
    {
        Config user = Look("line", "ripple");
        using (var h = new OverlayHarness(user))
        {
            h.Overlay.SaverStyle = "dvd";
            h.Overlay.SaverSpeed = 3;
            h.Overlay.SaverClicks = false;
            h.Overlay.SaverNow();
            for (int i = 0; i < 200 && !Running(h.Overlay); i++) h.Tick();
            // A jump along the path is no bounce: the directions start afresh after it.
            SetField(h.Overlay, "saverT", t);
            h.Tick(2);
            SetField(h.Overlay, "dvdBx", 0);
            SetField(h.Overlay, "dvdBy", 0);
            Color before = h.Overlay.Settings.TrailColor;
            var ripples = Field<System.Collections.IList>(h.Overlay, "ripples");
            int most = 0;
            for (int i = 0; i < 90; i++) { h.Tick(); most = Math.Max(most, ripples.Count); }
            Assert.NotEqual(before.ToArgb(), h.Overlay.Settings.TrailColor.ToArgb());
            Assert.Equal(Color.FromArgb(255, 48, 48).ToArgb(), user.TrailColor.ToArgb());
            // The party: a burst of clicks although saver clicks are off.
            Assert.Equal(corner, most >= 3);
            h.Pos = new Point(h.Pos.X + 30, h.Pos.Y);
            h.Tick(2);
            Assert.Same(user, h.Overlay.Settings);
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SaverClicksFollowTheirSwitch(bool on)
    {
        using (var h = new OverlayHarness(Look("line", "ripple")))
        {
            h.Overlay.SaverStyle = "orbit";
            h.Overlay.SaverClicks = on;
            h.Overlay.SaverNow();
            for (int i = 0; i < 200 && !Running(h.Overlay); i++) h.Tick();
            double before = h.Overlay.LastClickClock;
            // The first scripted click comes 80 frames (of 16 ms) into the saver.
            for (int i = 0; i < 120 && h.Overlay.LastClickClock == before; i++) h.Tick();
            Assert.Equal(on, h.Overlay.LastClickClock != before);
        }
    }
}
