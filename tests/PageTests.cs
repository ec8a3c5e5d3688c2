/*
 * Drives the studio page with scripts through StudioHarness and checks what reaches StudioForm,
 * its overlay, the registry and the data folder. Each test runs inside OnPage. It sets controls
 * with studio.set, clicks or posts messages, then polls with Until, which pumps the UI thread
 * while the form handles the page's messages. OnPage clears the page's localStorage afterwards, so
 * saved controls don't carry into the next test.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using CursorStudioComplete;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The page's controls through StudioForm's message handling, with the page really loaded
/// through the WebView2 stand-in.
/// </summary>
[Collection("ui")]
public class PageTests
{
    /// <summary>
    /// Per-user Run key; the start-with-Windows switch is checked by reading the value the app
    /// writes here.
    /// </summary>
    const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

    /// <summary>
    /// The argument is script text, an object literal, not a quoted string; the page posts it as
    /// its own code would.
    /// </summary>
    static void Post(StudioHarness h, string json) { h.Eval("chrome.webview.postMessage(" + json + ")"); }

    /// <summary>The page keeps its controls in its storage for the next start; each test leaves it empty.</summary>
    static void OnPage(Action<StudioHarness> test)
    {
        // The finally runs inside the using, so the storage is cleared while the page is still
        // loaded, even when the test throws.
        using (var h = new StudioHarness())
            try { test(h); }
            finally { h.Eval("localStorage.clear()"); }
    }

    [Fact]
    public void EffectSwitchOnThePageStartsTheOverlay()
    {
        OnPage(h =>
        {
            h.Eval("document.getElementById('effect').click()");
            h.Until(() => h.Get<bool>("active"), 10000, "effect on");
            Assert.True(h.Overlay.Visible);
            h.Eval("document.getElementById('effect').click()");
            h.Until(() => !h.Get<bool>("active"), 10000, "effect off");
        });
    }

    [Fact]
    public void TrailAndColourFromThePageReachTheOverlay()
    {
        OnPage(h =>
        {
            h.Eval("studio.set('trail', 'comet'); studio.set('trailColor', '#ff0000')");
            // Colours are compared by ARGB because Color equality also compares names, so
            // Color.Red needn't equal the same value parsed from hex.
            h.Until(() => h.Overlay.Settings.Trail == "comet" && h.Overlay.Settings.TrailColor.ToArgb() == Color.Red.ToArgb(), 10000, "look in Overlay.Settings");
        });
    }

    [Fact]
    public void DrawnArrowFromThePageBecomesTheOverlayArtwork()
    {
        OnPage(h =>
        {
            h.Eval("studio.set('pointerKind', 'arrow'); studio.set('size', 64); studio.set('cursorColor', '#00ff00')");
            // The width check waits for the 64 px drawing, so artwork built for the earlier size
            // doesn't end the wait.
            h.Until(() => { var a = h.Get<Bitmap>("CursorArtwork", h.Overlay); return a != null && a.Width > 40; }, 10000, "64 px artwork");
            Bitmap art = h.Get<Bitmap>("CursorArtwork", h.Overlay);
            Point hot = h.Get<Point>("CursorArtworkHotspot", h.Overlay);
            // Eval returns JSON, so the page's hotspot comes back quoted: a hotspot of (3, 2) must
            // read as 3,2 inside double quotes.
            Assert.Equal(h.Eval("art.hx + ',' + art.hy"), "\"" + hot.X + "," + hot.Y + "\"");
            // inside the arrow, a little below and right of its tip
            Color c = art.GetPixel(hot.X + 8, hot.Y + 24);
            Assert.True(c.G > 200 && c.R < 60 && c.B < 60, "arrow fill " + c);
        });
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PointerTravelOnTheStageIsBankedOnce(bool effectOn)
    {
        OnPage(h =>
        {
            // with the effect on, the overlay counts the pointer's travel itself
            if (effectOn) { h.Eval("$('effect').click()"); h.Until(() => h.Get<bool>("active"), 10000, "effect on"); }
            // Waiting for the first totals exchange makes the baseline read next already include
            // it.
            h.Until(() => h.Get<double>("lastSentFeet") >= 0, 10000, "first totals");
            double before = h.Get<double>("feetEarned");
            long clicks = h.Get<long>("clicksEarned");
            // 6 strokes of 192 px and two clicks over the preview stage, then the pointer leaves
            h.Eval("(() => { const st = $('stage'), r = st.getBoundingClientRect();" +
                   " const ev = (t, x) => st.dispatchEvent(new MouseEvent(t, { clientX: r.left + x, clientY: r.top + 20 }));" +
                   " ev('mouseenter', 10); ev('mousemove', 10);" +
                   " for (let i = 0; i < 6; i++) ev('mousemove', i % 2 ? 10 : 202);" +
                   " ev('mousedown', 10); ev('mousedown', 10); ev('mouseleave', 10); })()");
            h.Until(() => h.Get<long>("clicksEarned") == clicks + 2, 10000, "clicks banked");
            double ppi = Native.PpiAt(new Point(h.Form.Left + h.Form.Width / 2, h.Form.Top + h.Form.Height / 2));
            // Six strokes of 192 CSS px are 1152; times devicePixelRatio gives device pixels, over
            // pixels per inch gives inches, over 12 gives feet: at ratio 1 and 96 ppi, 12 inches,
            // 1 foot. With the effect on the stage adds nothing.
            double expected = before + (effectOn ? 0 : 1152 * double.Parse(h.Eval("devicePixelRatio"), CultureInfo.InvariantCulture) / ppi / 12);
            Assert.Equal(expected, h.Get<double>("feetEarned"), 3);
            // feet is a number in the page, so its JSON has no quotes and matches the total
            // formatted to three decimals at most.
            h.Until(() => h.Eval("feet") == h.Get<double>("feetEarned").ToString("0.###", CultureInfo.InvariantCulture), 10000, "page shows the total");
            Post(h, "{ type: 'getFeet' }");
            string file = Path.Combine(h.Root, "feet.txt");
            // getFeet makes the form bank and save the total; the file is parsed invariantly and
            // compared within 0.001.
            h.Until(() => File.Exists(file) && Math.Abs(double.Parse(File.ReadAllText(file), CultureInfo.InvariantCulture) - expected) < 0.001, 10000, "feet.txt");
        });
    }

    [Fact]
    public void AppSettingsFromThePageReachTheOverlay()
    {
        OnPage(h =>
        {
            h.Eval("studio.set('saverStyle', 'orbit'); studio.set('saverMin', 5); studio.set('mainOnly', true)");
            h.Until(() => h.Overlay.SaverStyle == "orbit" && h.Overlay.SaverIdleSec == 300 && h.Overlay.MainOnly, 10000, "saver style, minutes, main screen");
            h.Eval("studio.set('mainOnly', false)");
            h.Until(() => !h.Overlay.MainOnly, 10000, "every screen again");
        });
    }

    [Fact]
    public void StartWithWindowsWritesAndRemovesTheRunValue()
    {
        OnPage(h =>
        {
            // Opens the key afresh on each call so every poll sees the current value; a missing
            // key gives null.
            Func<object> value = () => { using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RunKey)) return k == null ? null : k.GetValue("Cool Cursors"); };
            h.Eval("studio.set('startup', true)");
            h.Until(() => value() != null, 10000, "Run value written");
            Assert.EndsWith("\" --startup", (string)value());
            h.Eval("studio.set('startup', false)");
            h.Until(() => value() == null, 10000, "Run value removed");
            Assert.Equal("false", h.Eval("$('startup').checked"));
        });
    }

    [Fact]
    public void ConfigWithoutSettingsIsLoggedAndSkipped()
    {
        OnPage(h =>
        {
            string log = Path.Combine(h.Root, "desktop.log");
            // The log's length before the message marks where this test's text begins, so older
            // entries can't pass the check.
            long start = File.Exists(log) ? new FileInfo(log).Length : 0;
            string trail = h.Overlay.Settings.Trail;
            // A config message without settings fails inside the form's handler; the failure is
            // logged and the look stays unchanged.
            Post(h, "{ type: 'config' }");
            h.Until(() => File.Exists(log) && new FileInfo(log).Length > start, 10000, "logged");
            Assert.Contains("KeyNotFoundException", File.ReadAllText(log).Substring((int)start));
            Assert.Equal(trail, h.Overlay.Settings.Trail);
            // the window still takes the next message
            h.Eval("studio.set('trail', 'neon')");
            h.Until(() => h.Overlay.Settings.Trail == "neon", 10000, "next look");
        });
    }
}
