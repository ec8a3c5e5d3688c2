/*
 * Holds cursor, trail and click-effect settings and fills them from a string-keyed dictionary
 * through Update. Update reads each key with helpers that clamp numbers to a range and fall back
 * when a key is missing or unreadable. Clone and ScaledCopy produce copies for drawing at other
 * sizes, and SpinMul and EffSpeed combine Speed with the optional SpeedMul multiplier.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace CursorStudioComplete
{
    internal sealed class Config
    {
        public const bool MotionPaused = true;
        public bool WinArrow;
        public int Glow;
        public int Spacing;
        public bool ClickCustom;
        public bool RightClick;
        public bool ClickCycle;
        public bool Pulse;
        public bool Cycle;
        public bool CursorCycle;
        public bool SpeedOn;
        public bool ClassicCursors;
        /// <summary>
        /// True only for the two shape and trail pairs checked here.
        /// </summary>
        public bool HeadCursor
        { get { return (Shape == "neonserpent" && Trail == "serpent") || (Shape == "chomper" && Trail == "mazerunner"); } }
        /// <summary>
        /// With SpeedOn and SpeedMul 200 this returns 2.0; with SpeedOn false it is always 1.0.
        /// </summary>
        public double SpinMul() { return SpeedOn ? SpeedMul / 100.0 : 1.0; }
        public Color CursorColor = Color.FromArgb(34, 211, 238);
        public Color TrailColor = Color.FromArgb(34, 211, 238);
        public Color TrailColor2 = Color.FromArgb(255, 79, 216);
        public bool NativeCursor = true;
        public string Shape = "windows";
        public string Trail = "line";
        public string Spin = "off";
        public double WidthF = 7; // trail thickness, any fraction
        public int Size = 28, Opacity = 100, Length = 45, Width = 7, TrailOpacity = 100, ClickSize = 100;
        public int Amount = 65, Speed = 100, ColorSpeed = 100;
        public string ClickEffect = "none";
        public string Motion = "off";
        public Color ClickColor = Color.FromArgb(255, 79, 216);
        public Color ClickColor2 = Color.FromArgb(34, 211, 238);
        public Color OutlineColor = Color.White;
        public int ClickSpeed = 100; // 25-300
        public bool Press = true;

        // ---- Classic Cursors + full control set -----------------------
        public int ClassicSize = 100;
        public Color CursorColor2 = Color.FromArgb(255, 79, 216);
        public string CursorFill = "solid";
        public string Outline = "off";
        public int SpeedMul = 200;          // cursor spin multiplier % (25-400)

        /// <summary>
        /// Every field is a value type or an immutable string, so the copy shares nothing mutable
        /// with the source.
        /// </summary>
        internal Config Clone() { return (Config)MemberwiseClone(); }

        // Copy scaled by s. s<=1.01 (without light) returns the original untouched.
        internal Config ScaledCopy(double s, bool light = false)
        {
            // Because this returns the same instance, callers must not modify the result. When
            // light is set, the copy is still scaled even at small s.
            if (s <= 1.01 && !light) return this;
            Config c = (Config)MemberwiseClone();
            if (light) c.Glow = 0;
            // For example, at s = 2, Width 7 becomes 14, WidthF becomes 14.0 and ClickSize 100
            // becomes 200. ClickSize is not clamped here, so it can exceed the 200 that Update
            // allows.
            c.Width = Math.Max(1, (int)Math.Round(Width * s));
            c.WidthF = Math.Max(1.0, WidthF * s);
            c.ClickSize = (int)Math.Round(ClickSize * s);
            return c;
        }
        /// <summary>
        /// With Speed 150, SpeedOn set and SpeedMul 200, the result is 1.5 × 2.0 = 3.0.
        /// </summary>
        public double EffSpeed() { return (Speed / 100.0) * SpinMul(); }

        /// <summary>
        /// A missing key normally keeps the current value, but Spacing, NativeCursor, WinArrow and
        /// ClassicSize fall back to fixed literals, so an update without them resets those four
        /// fields.
        /// </summary>
        public void Update(Dictionary<string, object> d)
        {
            CursorColor = ReadColor(d, "cursorColor", CursorColor);
            TrailColor = ReadColor(d, "trailColor", TrailColor);
            TrailColor2 = ReadColor(d, "trailColor2", TrailColor2);
            Glow = 0; // any stored glow value is ignored
            ClickSize = Num(d, "clickSize", ClickSize, 40, 200);
            Amount = Num(d, "amount", Amount, 1, 300);
            Spacing = Num(d, "spacing", 0, 0, 150);
            Speed = Num(d, "speed", Speed, 20, 300);
            ColorSpeed = Num(d, "colorSpeed", ColorSpeed, 10, 400);
            Shape = Str(d, "shape", Shape); Trail = Str(d, "trail", Trail);
            Spin = Str(d, "spin", Spin); ClickEffect = Str(d, "clickEffect", ClickEffect);
            Size = Num(d, "size", Size, 4, 128); Opacity = Num(d, "opacity", Opacity, 20, 100);
            Length = Num(d, "length", Length, 1, 100);
            object wv; double wd;
            // Width is parsed as a double with the invariant culture, so "7.6" works in any
            // locale. It is clamped to 1–40 and Width becomes the rounded value, 8 in that case.
            if (d.TryGetValue("width", out wv) && double.TryParse(Convert.ToString(wv, System.Globalization.CultureInfo.InvariantCulture),
                NumberStyles.Float, CultureInfo.InvariantCulture, out wd))
            { WidthF = Math.Max(1, Math.Min(40, wd)); Width = (int)Math.Round(WidthF); }
            TrailOpacity = Num(d, "trailOpacity", TrailOpacity, 0, 100);
            Motion = Str(d, "motion", Motion);
            ClickCustom = Bool(d, "clickCustom", ClickCustom); RightClick = Bool(d, "rightClick", RightClick);
            ClickColor = ReadColor(d, "clickColor", ClickColor);
            ClickColor2 = ReadColor(d, "clickColor2", ClickColor2);
            OutlineColor = ReadColor(d, "outlineColor", OutlineColor);
            ClickCycle = Bool(d, "clickCycle", ClickCycle);
            ClickSpeed = Num(d, "clickSpeed", ClickSpeed, 25, 300);
            Pulse = Bool(d, "pulse", Pulse);
            // The fallback is false rather than the field's initial true.
            NativeCursor = Bool(d, "nativeCursor", false);
            WinArrow = Bool(d, "winArrow", false);
            // These three values are read above and then overwritten here, so whatever the
            // dictionary holds for them has no effect.
            Motion = "off"; Spin = "off"; Pulse = false; // rotating effects never animate
            Cycle = Bool(d, "cycle", Cycle);
            CursorCycle = Bool(d, "cursorCycle", CursorCycle);
            SpeedOn = Bool(d, "speedOn", SpeedOn);
            ClassicCursors = Bool(d, "classicCursors", ClassicCursors);
            ClassicSize = Num(d, "classicSize", 100, 50, 250);
            CursorColor2 = ReadColor(d, "cursorColor2", CursorColor2);
            CursorFill = Str(d, "cursorFill", CursorFill);
            Outline = Str(d, "outline", Outline);
            SpeedMul = Num(d, "speedMul", SpeedMul, 25, 400);
            Press = Bool(d, "press", Press);
        }

        /// <summary>
        /// A key that is present but holds null is treated like a missing key.
        /// </summary>
        static string Str(Dictionary<string, object> d, string k, string f) { object o; return d.TryGetValue(k, out o) && o != null ? o.ToString() : f; }
        /// <summary>
        /// ColorTranslator.FromHtml accepts "#RRGGBB" text and named colors, and any parse
        /// exception returns the fallback.
        /// </summary>
        static Color ReadColor(Dictionary<string, object> d, string k, Color f)
        { try { object o; return d.TryGetValue(k, out o) && o != null ? ColorTranslator.FromHtml(o.ToString()) : f; } catch { return f; } }
        /// <summary>
        /// Only integer text parses, so "7.5" falls back to f. A parsed value is clamped, for
        /// example amount 500 becomes 300 and amount 0 becomes 1.
        /// </summary>
        static int Num(Dictionary<string, object> d, string k, int f, int lo, int hi)
        { object o; int i; if (d.TryGetValue(k, out o) && int.TryParse(Convert.ToString(o), out i)) return Math.Max(lo, Math.Min(hi, i)); return f; }
        /// <summary>
        /// Convert.ToBoolean accepts booleans, "true"/"false" text and numbers, where nonzero means
        /// true. A null value gives false rather than the fallback, and unconvertible text throws
        /// and returns f.
        /// </summary>
        static bool Bool(Dictionary<string, object> d, string k, bool f)
        { try { object o; return d.TryGetValue(k, out o) ? Convert.ToBoolean(o) : f; } catch { return f; } }
    }
}
