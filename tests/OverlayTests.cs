/*
 * Runs the overlay's frame loop through OverlayHarness, with a plain line trail or a ripple click,
 * and counts the painted pixels inside screen rectangles.
 */
using System.Collections.Generic;
using System.Drawing;
using CursorStudioComplete;
using Xunit;

[Collection("ui")]
public class OverlayTests
{
    static Config Look(string trail, string click = "none")
    {
        var c = new Config();
        c.Update(new Dictionary<string, object> { { "trail", trail }, { "clickEffect", click }, { "trailColor", "#ff3030" }, { "length", 100 } });
        return c;
    }

    [Fact]
    public void PlainTrailFollowsThePointer()
    {
        using (var h = new OverlayHarness(Look("line")))
        {
            // Two ticks at (100, 240) settle the trail's start before the stroke along y = 240.
            h.Pos = new Point(100, 240); h.Tick(2);
            h.MoveTo(400, 240);
            // The band around y = 240 lies on the stroke. The box at y 330 to 390 is off it and
            // must stay empty.
            Assert.True(h.Painted(new Rectangle(250, 230, 60, 20)) > 50);
            Assert.Equal(0, h.Painted(new Rectangle(250, 330, 60, 60)));
        }
    }

    [Fact]
    public void ButtonPressMakesAClickRipple()
    {
        using (var h = new OverlayHarness(Look("none", "ripple")))
        {
            h.Pos = new Point(320, 240); h.Tick(3);
            // With the pointer at rest and no button down, nothing is drawn yet. The ripple comes
            // only after the press and release in Click.
            Assert.Equal(0, h.Painted(new Rectangle(270, 190, 100, 100)));
            h.Click(); h.Tick(4);
            Assert.True(h.Painted(new Rectangle(270, 190, 100, 100)) > 30);
        }
    }
}
