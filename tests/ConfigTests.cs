/*
 * Checks Config.Update, which reads a dictionary of loosely typed settings: numbers given as ints
 * or strings are clamped, width keeps its fraction, colours are read from hex text, and text that
 * does not parse leaves the current value. Some settings come back at fixed values whatever was
 * set or sent.
 */
using System.Collections.Generic;
using System.Drawing;
using CursorStudioComplete;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void UpdateClampsNumbersAndKeepsFractionalWidth()
    {
        var c = new Config();
        c.Update(new Dictionary<string, object> {
            { "clickSize", 5 }, { "amount", 9999 }, { "size", "200" }, { "width", "7.5" },
            { "trailColor", "#ff0000" }, { "clickSpeed", "oops" }, { "trail", "dfire" } });
        // The test expects out-of-range numbers to be pulled to a bound. For example, 5 rises to
        // 40, 9999 falls to 300, and the string "200" is parsed and then falls to 128.
        Assert.Equal(40, c.ClickSize);
        Assert.Equal(300, c.Amount);
        Assert.Equal(128, c.Size);
        Assert.Equal(7.5, c.WidthF);
        // Width is the fractional 7.5 rounded, which gives 8, while WidthF keeps 7.5.
        Assert.Equal(8, c.Width);
        Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), c.TrailColor.ToArgb());
        Assert.Equal(100, c.ClickSpeed); // unparsable keeps the current value
        Assert.Equal("dfire", c.Trail);
    }

    [Fact]
    public void AbsentKeysFallBackAndForcedValuesWin()
    {
        var c = new Config { Spacing = 50, NativeCursor = true, WinArrow = true, ClassicSize = 200, Glow = 40, Amount = 12 };
        c.Update(new Dictionary<string, object> { { "motion", "spin" }, { "spin", "fast" }, { "pulse", true } });
        // Spacing, NativeCursor, WinArrow, ClassicSize and Glow were set on the object, are not in
        // the dictionary, and are still overwritten, unlike Amount.
        Assert.Equal(0, c.Spacing);
        Assert.False(c.NativeCursor);
        Assert.False(c.WinArrow);
        Assert.Equal(100, c.ClassicSize);
        Assert.Equal(12, c.Amount); // absent: the current value stays
        Assert.Equal(0, c.Glow);
        // Motion, spin and pulse are sent, yet they come back off, so the test expects them to be
        // forced as well.
        Assert.Equal("off", c.Motion);
        Assert.Equal("off", c.Spin);
        Assert.False(c.Pulse);
    }
}
