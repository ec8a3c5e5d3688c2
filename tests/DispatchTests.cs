using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using CursorStudioComplete;
using Xunit;

/// <summary>
/// Each trail and click effect reaches the code that draws it: the DrawTrailList_N and ClickFx_N
/// chunks, and the trails drawn outside DrawTrailList (particles, tentacles, blade fire, coaster
/// cars, the gunship's propeller, head cursors). All through the overlay's own frame loop.
/// </summary>
[Collection("ui")]
public class DispatchTests
{
    static Config Look(string trail, string click = "none", string shape = "windows")
    {
        var c = new Config();
        c.Update(new Dictionary<string, object> { { "trail", trail }, { "clickEffect", click }, { "shape", shape }, { "trailColor", "#ff3030" }, { "length", 100 } });
        return c;
    }

    /// <summary>
    /// Runs one overlay with the pointer at (100, 240), then drive, and returns the frame's alpha.
    /// </summary>
    static byte[] Draw(Config c, Action<OverlayHarness> drive)
    {
        using (var h = new OverlayHarness(c))
        {
            h.Pos = new Point(100, 240); h.Tick();
            // Drops the first point, so the trail starts at (100, 240).
            h.Overlay.ClearTrail();
            drive(h);
            return h.Alpha();
        }
    }

    static void Stroke(OverlayHarness h) { h.MoveTo(300, 240, 8); h.Tick(); }
    static void Rest(OverlayHarness h) { h.Pos = new Point(320, 240); h.Tick(4); }
    static void ClickOnce(OverlayHarness h) { h.Pos = new Point(320, 240); h.Tick(); h.Click(); h.Tick(3); }

    /// <summary>Pixels painted in a and not in b.</summary>
    static int Own(byte[] a, byte[] b) { int n = 0; for (int i = 0; i < a.Length; i++) if (a[i] != 0 && b[i] == 0) n++; return n; }
    static int Count(byte[] a) { return Own(a, new byte[a.Length]); }
    static int Count(byte[] a, Rectangle r) { int n = 0; for (int y = r.Top; y < r.Bottom; y++) for (int x = r.Left; x < r.Right; x++) if (a[y * 640 + x] != 0) n++; return n; }

    static readonly Lazy<byte[]> plainLine = new Lazy<byte[]>(() => Draw(Look("line"), Stroke));
    static readonly Lazy<byte[]> undrawnClick = new Lazy<byte[]>(() => Draw(Look("none", "nosuchfx"), ClickOnce));

    // One name of each chunk 1-29; echo and dots are chunk 29's. Chunk 15 (bowl, blion) is left
    // out: it has no art of its own and draws chunk 0's line. A name sent to chunk 0 draws about
    // the plain line (under 40 pixels of its own), one sent to another chunk draws nothing.
    [Theory]
    [InlineData("starsaber")] [InlineData("azteagle")] [InlineData("aztmoth")] [InlineData("cphoenix")]
    [InlineData("ckitsune")] [InlineData("cmanta")] [InlineData("cdfly")] [InlineData("cmoth")]
    [InlineData("cseadragon")] [InlineData("cmilli")] [InlineData("ascorp")] [InlineData("aseraph")]
    [InlineData("bviper")] [InlineData("bangler")] [InlineData("zbolt")] [InlineData("dfire")]
    [InlineData("dfrost")] [InlineData("dstorm")] [InlineData("dshadow")] [InlineData("dfairy")]
    [InlineData("dvenom")] [InlineData("dvoid")] [InlineData("dcrystal")] [InlineData("dsolar")]
    [InlineData("dcosmic")] [InlineData("jadeserpent")] [InlineData("dholo")] [InlineData("echo")]
    [InlineData("dots")]
    public void TrailOfEachChunkDrawsWherePlainLineWouldNot(string trail)
    {
        int own = Own(Draw(Look(trail), Stroke), plainLine.Value);
        Assert.True(own > 100, trail + ": " + own + " pixels of its own");
    }

    // One effect of each ClickFx_1..ClickFx_6, and ripple of ClickFx_0. An unknown name makes a
    // ripple that nothing draws.
    [Theory]
    [InlineData("shotblast")] [InlineData("uzi")] [InlineData("prismburst")] [InlineData("pyramidpulse")]
    [InlineData("kepi2")] [InlineData("lavasplash")] [InlineData("ripple")]
    public void ClickEffectOfEachChunkDraws(string fx)
    {
        int own = Own(Draw(Look("none", fx), ClickOnce), undrawnClick.Value);
        Assert.True(own > 100, fx + ": " + own + " pixels");
    }

    // A frame drawn between samples (the page's preview hover, a new look) can find the oldest
    // points expired and the newest still fresh: the fresh part and the head are still drawn.
    [Fact]
    public void TrailDrawsItsFreshPartPastExpiredPoints()
    {
        var c = Look("cphoenix");
        c.Update(new Dictionary<string, object> { { "length", 30 } });
        using (var h = new OverlayHarness(c))
        {
            // Length 30 gives a life of 540 ms; the stroke lasts longer than that.
            h.Pos = new Point(100, 240); h.Tick();
            h.MoveTo(400, 240, 40);
            System.Threading.Thread.Sleep(270);
            h.Overlay.RefreshFrame();
            byte[] halfSpent = h.Alpha();
            System.Threading.Thread.Sleep(600);
            h.Overlay.RefreshFrame();
            int own = Own(halfSpent, h.Alpha());
            Assert.True(own > 100, own + " pixels of the fresh part");
        }
    }

    [Fact]
    public void ParticleTrailDrawsParticles()
    {
        // Chunk 0 draws nothing for a particle trail, so every pixel is a particle.
        int n = Count(Draw(Look("sparkle"), Stroke));
        Assert.True(n > 100, n + " pixels");
    }

    [Fact]
    public void TentacleTrailDrawsArmsAtRest()
    {
        int n = Count(Draw(Look("tent_octo"), Rest));
        Assert.True(n > 300, n + " pixels");
    }

    // With the pointer at rest there is one trail point, so the inf_ trail itself draws nothing:
    // what is drawn is the fire rising from the blade.
    [Theory]
    [InlineData("infsamurai")] [InlineData("infdagger")] [InlineData("infrapier")]
    public void BladeShapeRaisesFire(string shape)
    {
        int n = Count(Draw(Look("inf_slash", "none", shape), Rest));
        Assert.True(n > 30, shape + ": " + n + " pixels");
    }

    // The track is the plain line along y = 240; the cars ride above it, where no line reaches.
    [Theory]
    [InlineData("coaster")] [InlineData("woodcoaster")]
    public void CoasterTrailCarriesCars(string trail)
    {
        var above = new Rectangle(100, 224, 200, 11);
        Assert.Equal(0, Count(plainLine.Value, above));
        int n = Count(Draw(Look(trail), Stroke), above);
        Assert.True(n > 50, trail + ": " + n + " pixels above the track");
    }

    [Fact]
    public void GunshipDrawsItsPropeller()
    {
        int n = Count(Draw(Look("none", "none", "gunship"), Rest), new Rectangle(300, 220, 40, 40));
        Assert.True(n > 20, n + " pixels");
    }

    // At rest the trail pass has one point and draws nothing, so what is drawn is the head.
    [Theory]
    [InlineData("neonserpent", "serpent")] [InlineData("chomper", "mazerunner")] [InlineData("windows", "globeorbit")]
    public void HeadCursorDrawsItsHeadAtRest(string shape, string trail)
    {
        int n = Count(Draw(Look(trail, "none", shape), Rest));
        Assert.True(n > 200, shape + "/" + trail + ": " + n + " pixels");
    }

    [Fact]
    public void MissilesLiveOutTheirStretchedLifetime()
    {
        // DrawClickEffects stretches missiles x2.6; a clean-up without it removes them after
        // 45 frames (720 ms). At 1.2 s they are still flying and striking.
        using (var h = new OverlayHarness(Look("none", "missiles")))
        {
            h.Pos = new Point(320, 240); h.Tick();
            h.Click();
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < 1200) h.Tick();
            int n = h.Painted(new Rectangle(0, 0, 640, 480));
            Assert.True(n > 500, n + " pixels");
        }
    }
}
