/*
 * Produces a bitmap and hotspot for each standard Windows cursor id. It prefers the cursor files
 * Windows currently uses, recoloured to the configured colours, and otherwise draws vector shapes
 * on a 32-unit grid or, for the finger-style hand, a 16x16 pixel sprite. Build is the entry point:
 * for each id it tries FromWindows, which finds the file through the per-user Control
 * Panel\Cursors registry values or the Windows Cursors folder, loads it and turns the handle into
 * ARGB pixels through FromHandle. Sizes come from WinPointerPx, which combines the registry base
 * size, display scale and configured size with NativeRatio and ArrowHeightPx; MeasureWindowsArrow
 * fills in those two, and until it runs they act as 1 and 23 px. The static Finger and SpinDeg
 * fields change what Shape and Build draw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace CursorStudioComplete
{
    internal static class ClassicCursorArt
    {
        /// <summary>
        /// The values are the standard Windows system cursor ids, used as dictionary keys and as
        /// resource ids for LoadCursor and LoadImage.
        /// </summary>
        internal const uint ARROW = 32512, IBEAM = 32513, WAIT = 32514, CROSS = 32515, UP = 32516;
        internal const uint NWSE = 32642, NESW = 32643, WE = 32644, NS = 32645;
        internal const uint ALL = 32646, NO = 32648, HAND = 32649, APPSTART = 32650;

        /// <summary>
        /// When set, the hand skips the Windows file and is drawn from FingerPix in Build, Shape
        /// uses its raised-finger layout, and Key prefixes its string with "F|" so the two variants
        /// differ.
        /// </summary>
        internal static bool Finger;
        /// <summary>
        /// Degrees added to the start angle of the WAIT and APPSTART spinner arcs; changing it and
        /// rebuilding rotates the gap.
        /// </summary>
        internal static float SpinDeg;
        /// <summary>
        /// Height in pixels of the opaque rows of the Windows arrow as last measured; stays 0 until
        /// MeasureWindowsArrow succeeds, and WinMatch ignores values of 4 or less.
        /// </summary>
        internal static double ArrowHeightPx;

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadImage(IntPtr hinst, string name, uint type, int cx, int cy, uint load);
        /// <summary>
        /// Second binding of the wide-char LoadImage export so a numeric resource id can be passed
        /// as a pointer instead of a string.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "LoadImageW")]
        private static extern IntPtr LoadImageId(IntPtr hinst, IntPtr id, uint type, int cx, int cy, uint load);
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetModuleHandle(string name);
        [DllImport("user32.dll")]
        private static extern bool DestroyCursor(IntPtr h);
        /// <summary>
        /// Only width and height are read from this, after GetObject fills it from a mask bitmap.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct BITMAP
        {
            public int bmType, bmWidth, bmHeight, bmWidthBytes;
            public ushort bmPlanes, bmBitsPixel;
            public IntPtr bmBits;
        }
        /// <summary>
        /// The two trailing uints after the 40-byte header give GetDIBits room to write the two
        /// palette entries it returns for a 1-bit request; biSize stays 40 so they are not counted
        /// as header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct BITMAPINFO
        {
            public uint biSize;
            public int biWidth, biHeight;
            public ushort biPlanes, biBitCount;
            public uint biCompression, biSizeImage;
            public int biXPelsPerMeter, biYPelsPerMeter;
            public uint biClrUsed, biClrImportant, c0, c1;
        }
        /// <summary>
        /// GetIconInfo creates both bitmaps named here, so every caller deletes them once done.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ICONINFO
        {
            public bool fIcon;
            public int xHotspot, yHotspot;
            public IntPtr hbmMask, hbmColor;
        }
        [DllImport("user32.dll")]
        private static extern bool GetIconInfo(IntPtr h, out ICONINFO info);
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr h);
        [DllImport("gdi32.dll")]
        private static extern int GetObject(IntPtr h, int size, ref BITMAP bm);
        [DllImport("gdi32.dll")]
        private static extern int GetDIBits(IntPtr hdc, IntPtr bmp, uint start, uint lines, byte[] bits, ref BITMAPINFO bmi, uint usage);
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr h);
        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr h, IntPtr dc);
        [DllImport("user32.dll")]
        private static extern IntPtr LoadCursor(IntPtr h, IntPtr id);

        /// <summary>
        /// Returns null when classic cursors are off; otherwise joins colours as ARGB integers,
        /// fill, outline, sizes, the computed LoadImage size and the cycle flag with "|", so a
        /// change in any of them, or in the registry base size or display scale feeding
        /// WinPointerPx, yields a different string.
        /// </summary>
        internal static string Key(Config s)
        {
            if (!s.ClassicCursors) return null;
            return (Finger ? "F|" : "") + string.Join("|", new[] {
                s.CursorColor.ToArgb().ToString(), s.CursorColor2.ToArgb().ToString(),
                s.CursorFill, s.Outline, s.OutlineColor.ToArgb().ToString(),
                s.Size.ToString(), WinPointerPx(s).ToString(), s.ClassicSize.ToString(),
                s.CursorCycle ? "cyc" : "" });
        }

        // ---- shape path builders on a 32-unit grid ----
        private static GraphicsPath RR(float x, float y, float w, float h, float r)
        {
            var p = new GraphicsPath();
            // Clamping the corner diameter to the shorter side keeps the arcs inside the box; e.g.
            // RR(14.8, 5, 2.4, 22, 1.2) gives d = 2.4, so both short ends become full semicircles.
            float d = Math.Min(r * 2, Math.Min(w, h));
            p.AddArc(x, y, d, d, 180, 90); p.AddArc(x + w - d, y, d, d, 270, 90);
            p.AddArc(x + w - d, y + h - d, d, d, 0, 90); p.AddArc(x, y + h - d, d, d, 90, 90);
            p.CloseFigure(); return p;
        }
        private static GraphicsPath Poly(params float[] v)
        {
            // Arguments are read as x,y pairs; an odd trailing value is dropped by the integer
            // halving.
            var pts = new PointF[v.Length / 2];
            for (int i = 0; i < pts.Length; i++) pts[i] = new PointF(v[2 * i], v[2 * i + 1]);
            var p = new GraphicsPath(); p.AddPolygon(pts); return p;
        }
        private static GraphicsPath Arc(float cx, float cy, float ro, float ri, float start, float sweep)
        {
            // Builds a band between radii ro and ri covering sweep degrees from start, so filling
            // it gives a solid curved segment rather than a pie slice.
            var p = new GraphicsPath();
            p.AddArc(cx - ro, cy - ro, ro * 2, ro * 2, start, sweep);
            p.AddArc(cx - ri, cy - ri, ri * 2, ri * 2, start + sweep, -sweep); // back along the inner ring
            p.CloseFigure(); return p;
        }
        private static GraphicsPath Turn(GraphicsPath p, float deg, float cx, float cy)
        {
            // The path is rotated in place about (cx, cy) and the same instance returned, so calls
            // can nest inside p.Add.
            using (var m = new Matrix()) { m.RotateAt(deg, new PointF(cx, cy)); p.Transform(m); }
            return p;
        }
        private static GraphicsPath DoubleArrow(float deg)
        {
            // The polygon is a horizontal two-headed arrow centred on (16, 16), so 0 gives the
            // west-east cursor and 90 the north-south one; with y pointing down, positive angles
            // turn clockwise, so 45 aims the heads at top-left and bottom-right.
            return Turn(Poly(3, 16, 9.5f, 9.5f, 9.5f, 14, 22.5f, 14, 22.5f, 9.5f, 29, 16,
                22.5f, 22.5f, 22.5f, 18, 9.5f, 18, 9.5f, 22.5f), deg, 16, 16);
        }
        // a pointer-arrow polygon (tip at 0 0) scaled by k and offset by ox, oy
        private static GraphicsPath Arrow(float k, float ox, float oy)
        {
            // Seven x,y vertices with the tip first at the origin; e.g. with k = 1.15 and offset
            // 1.5 the tip lands at (1.5, 1.5), which is APPSTART's hotspot.
            float[] b = { 0, 0, 0, 16.5f, 4.2f, 12.8f, 7, 19.4f, 9.8f, 18.2f, 7, 11.8f, 12.2f, 11.8f };
            var o = new float[b.Length];
            for (int i = 0; i < b.Length; i += 2) { o[i] = ox + b[i] * k; o[i + 1] = oy + b[i + 1] * k; }
            return Poly(o);
        }
        private static GraphicsPath Ring(float cx, float cy, float ro, float ri)
        {
            // Alternate fill makes the inner ellipse a hole, so filling leaves only the ring.
            var p = new GraphicsPath(FillMode.Alternate);
            p.AddEllipse(cx - ro, cy - ro, ro * 2, ro * 2);
            p.AddEllipse(cx - ri, cy - ri, ri * 2, ri * 2);
            return p;
        }

        // pointing-hand sprite: 16x16, 'B' outline, 'W' fill, ' ' clear
        private static readonly string[] FingerPix = {
            "      BB        ",
            "     BWWB       ",
            "     BWWB       ",
            "     BWWB       ",
            "     BWWB       ",
            "   BBBWWBBB     ",
            "  BWWBWWBWWBB   ",
            "  BWWBWWBWWBWB  ",
            " BBWWWWWWWWWWB  ",
            "BWWBWWWWWWWWWB  ",
            "BWWWBWWWWWWWWB  ",
            " BWWWWWWWWWWWB  ",
            "  BWWWWWWWWWB   ",
            "   BWWWWWWWWB   ",
            "    BWWWWWWB    ",
            "    BBBBBBBB    " };

        /// <summary>
        /// Returns parts in 32-unit grid coordinates with the hotspot in the same units, defaulting
        /// to the centre (16, 16); ids without a case, ARROW among them, give an empty list. The
        /// caller owns and disposes the paths.
        /// </summary>
        internal static List<GraphicsPath> Shape(uint id, out PointF hot)
        {
            var p = new List<GraphicsPath>(); hot = new PointF(16, 16);
            switch (id)
            {
                case HAND:
                    // Both layouts share palm and wrist; Finger moves the raised finger to the
                    // right and the fingertip hotspot from x 12 to 16.7.
                    if (Finger)
                    {
                        // pointing hand with the index finger raised; hotspot at the fingertip
                        hot = new PointF(16.7f, 2);
                        p.Add(Turn(RR(3.4f, 15.6f, 9.0f, 4.6f, 2.3f), 28, 10.5f, 17));   // thumb
                        p.Add(RR(14.2f, 1.6f, 5.0f, 15.4f, 2.5f));   // raised index finger
                        p.Add(RR(9.8f, 10.4f, 4.4f, 6.4f, 2.2f));    // middle finger (folded)
                        p.Add(RR(19.4f, 10.6f, 4.4f, 5.8f, 2.2f));   // ring finger (folded)
                        p.Add(RR(23.2f, 12.4f, 3.6f, 4.8f, 1.8f));   // little finger (folded)
                        p.Add(RR(9.6f, 13f, 16.8f, 13.5f, 4.5f));    // palm
                        p.Add(RR(11.5f, 25.2f, 13, 4.6f, 1.2f));     // wrist
                    }
                    else
                    {
                        // plain pointing hand; hotspot at the fingertip
                        hot = new PointF(12f, 2);
                        p.Add(Turn(RR(2.6f, 14.6f, 9.6f, 4.8f, 2.4f), 38, 10.5f, 17));   // thumb
                        p.Add(RR(9.6f, 1.6f, 5.0f, 15.4f, 2.5f));
                        p.Add(RR(14.4f, 9.2f, 4.4f, 9.0f, 2.2f));
                        p.Add(RR(18.6f, 10.4f, 4.2f, 8.0f, 2.1f));
                        p.Add(RR(22.6f, 12.0f, 3.8f, 7.0f, 1.9f));
                        p.Add(RR(9.6f, 13f, 16.8f, 13.5f, 4.5f));    // palm
                        p.Add(RR(11.5f, 25.2f, 13, 4.6f, 1.2f));     // wrist
                    }
                    break;
                case IBEAM:
                    p.Add(RR(14.8f, 5, 2.4f, 22, 1.2f)); p.Add(RR(11, 3.4f, 10, 2.6f, 1.3f)); p.Add(RR(11, 26, 10, 2.6f, 1.3f)); break;
                case WAIT: // ring with a gap, rotated by SpinDeg around its center
                    // The 300-degree sweep leaves a 60-degree gap; at SpinDeg 0 the arc starts
                    // straight up (-90).
                    p.Add(Arc(16, 16, 12, 6.8f, -90 + SpinDeg, 300)); break;
                case APPSTART: // arrow + small spinner ring
                    hot = new PointF(1.5f, 1.5f);
                    p.Add(Arrow(1.15f, 1.5f, 1.5f));
                    p.Add(Arc(23.5f, 23.5f, 7, 3.8f, -90 + SpinDeg, 300)); break;
                case CROSS:
                    p.Add(RR(2, 15, 11, 2, 1)); p.Add(RR(19, 15, 11, 2, 1));
                    p.Add(RR(15, 2, 2, 11, 1)); p.Add(RR(15, 19, 2, 11, 1));
                    // The dot is a disc of diameter 2.8 centred on (16, 16), where the four bars
                    // meet.
                    var dot = new GraphicsPath(); dot.AddEllipse(14.6f, 14.6f, 2.8f, 2.8f); p.Add(dot); break;
                case UP:
                    hot = new PointF(16, 2);
                    p.Add(Poly(16, 2, 23.5f, 10, 18.6f, 10, 18.6f, 29, 13.4f, 29, 13.4f, 10, 8.5f, 10)); break;
                case NWSE:
                    p.Add(DoubleArrow(45)); break;
                case NESW:
                    p.Add(DoubleArrow(-45)); break;
                case WE:
                    p.Add(DoubleArrow(0)); break;
                case NS:
                    p.Add(DoubleArrow(90)); break;
                case ALL:
                    // One closed 24-vertex outline whose four arrow tips sit at (16, 2), (30, 16),
                    // (16, 30) and (2, 16).
                    p.Add(Poly(16, 2, 21.5f, 7.5f, 17.8f, 7.5f, 17.8f, 14.2f, 24.5f, 14.2f, 24.5f, 10.5f,
                        30, 16, 24.5f, 21.5f, 24.5f, 17.8f, 17.8f, 17.8f, 17.8f, 24.5f, 21.5f, 24.5f,
                        16, 30, 10.5f, 24.5f, 14.2f, 24.5f, 14.2f, 17.8f, 7.5f, 17.8f, 7.5f, 21.5f,
                        2, 16, 7.5f, 10.5f, 7.5f, 14.2f, 14.2f, 14.2f, 14.2f, 7.5f, 10.5f, 7.5f)); break;
                case NO:
                    // Ring of outer radius 12 and inner 8.2, crossed by a 19.2-unit bar turned 45
                    // degrees about the centre so it spans the hole.
                    p.Add(Ring(16, 16, 12, 8.2f));
                    p.Add(Turn(RR(6.4f, 14.2f, 19.2f, 3.6f, 1), 45, 16, 16)); break;
                default: break;
            }
            return p;
        }

        /// <summary>
        /// The brush rectangle is the whole 32-unit grid, so gradients run corner to corner across
        /// any cursor drawn in grid units. "gradient" blends CursorColor into CursorColor2,
        /// "rainbow" replaces the red-blue endpoints with a five-stop blend at even positions, and
        /// any other value gives solid CursorColor. The caller disposes the brush.
        /// </summary>
        internal static Brush FillBrush(Config s)
        {
            var r = new RectangleF(0, 0, 32, 32);
            if (s.CursorFill == "gradient") return new LinearGradientBrush(r, s.CursorColor, s.CursorColor2, LinearGradientMode.ForwardDiagonal);
            if (s.CursorFill == "rainbow")
            {
                var b = new LinearGradientBrush(r, Color.Red, Color.Blue, LinearGradientMode.ForwardDiagonal);
                var cb = new ColorBlend();
                cb.Colors = new[] { Color.FromArgb(255, 77, 109), Color.FromArgb(255, 209, 102), Color.FromArgb(6, 214, 160), Color.FromArgb(76, 201, 240), Color.FromArgb(199, 125, 255) };
                cb.Positions = new[] { 0f, .25f, .5f, .75f, 1f }; b.InterpolationColors = cb; return b;
            }
            return new SolidBrush(s.CursorColor);
        }

        private static byte[] Bits(IntPtr hbm, int w, int h, ushort bpp)
        {
            // A negative height asks for a top-down DIB, so row 0 of the returned bytes is the top
            // row.
            var bmi = new BITMAPINFO { biSize = 40, biWidth = w, biHeight = -h, biPlanes = 1, biBitCount = bpp };
            // Rows are padded to a 4-byte boundary: w = 32 gives 4 bytes at 1 bpp and 128 at 32
            // bpp; w = 20 at 1 bpp still gives 4.
            int stride = (w * bpp + 31) / 32 * 4;
            var bits = new byte[stride * h];
            IntPtr dc = GetDC(IntPtr.Zero);
            // GetDIBits returning 0 lines means the copy failed, and the caller receives null; the
            // screen DC is released either way.
            try { if (GetDIBits(dc, hbm, 0, (uint)h, bits, ref bmi, 0) == 0) return null; }
            finally { ReleaseDC(IntPtr.Zero, dc); }
            return bits;
        }

        // Arrow height (px) of the measured Windows arrow at 100% display scale; 23 until measured.
        internal static double WinMatch()
        {
            // Display scale for the origin point, clamped to 1..3 and left at 1 if the call
            // throws.
            double ss = 1; try { ss = Math.Max(1.0, Math.Min(3.0, Native.ScaleAt(Point.Empty))); } catch { }
            // Divides out display scale and a 0.91 factor, clamped to 8..96; e.g. a measured 31 px
            // at scale 1.5 gives 31 / 1.365 ≈ 22.7.
            return ArrowHeightPx > 4 ? Math.Max(8, Math.Min(96, ArrowHeightPx / (0.91 * ss))) : 23;
        }
        /// <summary>
        /// MeasureWindowsArrow with allowSystem sets this to the system arrow's image width over
        /// the requested size, clamped to 0.4..2.5.
        /// </summary>
        internal static double NativeRatio = 1;                 // trimmedPx / requestedPx for system arrow (measured)
        internal static int WinPointerPx(Config s)              // LoadImage size that produces the matching pointer size
        {
            // Starts from CursorBaseSize in the per-user registry; a missing key, non-integer
            // value or value below 16 keeps 32.
            int p = 32;
            try { using (var k = Registry.CurrentUser.OpenSubKey(@"Control Panel\Cursors")) { var v = k == null ? null : k.GetValue("CursorBaseSize"); if (v is int i && i >= 16) p = i; } } catch { }
            double ss = 1; try { ss = Math.Max(1.0, Math.Min(3.0, Native.ScaleAt(Point.Empty))); } catch { }
            // Base size times display scale times NativeRatio times Size relative to the native
            // arrow height (WinMatch for the "windows" shape, WinMatch*30/23 otherwise), that
            // ratio clamped 0.6..3 and the result 16..256; e.g. base 32, scale 1, ratio 1, Size
            // 46, WinMatch 23 gives 64.
            return Math.Max(16, Math.Min(256, (int)Math.Round(p * ss * NativeRatio * Math.Max(0.6, Math.Min(3.0, s.Size / (s.Shape == "windows" ? WinMatch() : WinMatch() * 30.0 / 23.0))))));
        }

        internal static Color EdgeOf(Config s)
        {
            // "color" uses OutlineColor at alpha 235, "light" near-opaque white, and any other
            // value near-opaque black.
            if (s.Outline == "color") return Color.FromArgb(235, s.OutlineColor.R, s.OutlineColor.G, s.OutlineColor.B);
            return s.Outline == "light" ? Color.FromArgb(240, 255, 255, 255) : Color.FromArgb(225, 0, 0, 0);
        }
        // for a .cur file, request the smallest frame at least twice the wanted size
        // (else the largest frame) instead of scaling a small frame up
        private static int CurFrame(string path, int px)
        {
            try
            {
                // Non-.cur paths such as .ani files, short or non-cursor files and read errors all
                // return px unchanged.
                if (path == null || !path.EndsWith(".cur", StringComparison.OrdinalIgnoreCase)) return px;
                byte[] b = System.IO.File.ReadAllBytes(path);
                if (b.Length < 6 || b[2] != 2) return px;
                // Cursor-file header: type at byte 2 must be 2, frame count at bytes 4-5, then
                // 16-byte entries from byte 6 whose first byte is the width.
                int n = b[4] | (b[5] << 8), best = 0, fallback = 0;
                for (int i = 0; i < n && 6 + i * 16 < b.Length; i++)
                {
                    // A stored width of 0 means 256.
                    int wdt = b[6 + i * 16]; if (wdt == 0) wdt = 256;
                    if (wdt > fallback) fallback = wdt;
                    if (wdt >= px * 2) { if (best == 0 || wdt < best) best = wdt; }       // nearest >= 2x
                }
                // e.g. px 32 with frames 32, 48, 64 and 128 gives 64; with only 32 and 48 none
                // reaches 64, so the largest, 48, is used.
                return best > 0 ? best : (fallback > 0 ? fallback : px);
            }
            catch { return px; }
        }

        // registry value name and default Windows file of each cursor
        private static readonly Dictionary<uint, string[]> WinFiles = new Dictionary<uint, string[]>()
        {
            { ARROW,    new[] { "Arrow", "aero_arrow.cur" } }, { HAND,     new[] { "Hand", "aero_link.cur" } },
            { IBEAM,    new[] { "IBeam", "" } }, { WAIT,     new[] { "Wait", "aero_busy.ani" } },
            { APPSTART, new[] { "AppStarting", "aero_working.ani" } }, { CROSS,    new[] { "Crosshair", "" } },
            { UP,       new[] { "UpArrow", "aero_up.cur" } }, { NWSE,     new[] { "SizeNWSE", "aero_nwse.cur" } },
            { NESW,     new[] { "SizeNESW", "aero_nesw.cur" } }, { WE,       new[] { "SizeWE", "aero_ew.cur" } },
            { NS,       new[] { "SizeNS", "aero_ns.cur" } }, { ALL,      new[] { "SizeAll", "aero_move.cur" } },
            { NO,       new[] { "No", "aero_unavail.cur" } }
        };
        // Load the current Windows arrow cursor and measure its drawn height; with allowSystem
        // the ratio between the system arrow's real image size and the requested size is calibrated too.
        internal static void MeasureWindowsArrow() { MeasureWindowsArrow(true); }
        /// <summary>
        /// Without allowSystem, neither NativeRatio is recalibrated nor the system arrow used as a
        /// fallback, so only a loadable arrow file updates ArrowHeightPx. Any exception ends the
        /// measurement silently.
        /// </summary>
        internal static void MeasureWindowsArrow(bool allowSystem)
        {
            try
            {
                IntPtr h = IntPtr.Zero;
                int reg = 32;
                try { using (var k = Registry.CurrentUser.OpenSubKey(@"Control Panel\Cursors")) { var v = k == null ? null : k.GetValue("CursorBaseSize"); if (v is int i && i >= 16) reg = i; } } catch { }
                double ss = 1; try { ss = Math.Max(1.0, Math.Min(3.0, Native.ScaleAt(Point.Empty))); } catch { }
                // The pointer size Windows asks for: base size times display scale, e.g. 32 * 1.5
                // = 48.
                int req = (int)Math.Round(reg * ss);
                // calibrate NativeRatio (trimmedPx / requestedPx) from the system arrow's
                // true image size (via GetIconInfo mask)
                if (allowSystem) try { IntPtr shc = LoadCursor(IntPtr.Zero, new IntPtr((int)ARROW));
                    // The mask width GetIconInfo reports is the system arrow's real image size;
                    // widths outside 16..128 leave NativeRatio unchanged, and both created bitmaps
                    // are deleted right away.
                    ICONINFO wi; if (shc != IntPtr.Zero && GetIconInfo(shc, out wi)) { BITMAP bm0 = new BITMAP();
                        GetObject(wi.hbmMask, Marshal.SizeOf(typeof(BITMAP)), ref bm0); int iw = bm0.bmWidth;
                        if (wi.hbmMask != IntPtr.Zero) DeleteObject(wi.hbmMask); if (wi.hbmColor != IntPtr.Zero) DeleteObject(wi.hbmColor);
                        if (iw >= 16 && iw <= 128 && req > 0) NativeRatio = Math.Max(0.4, Math.Min(2.5, (double)iw / req)); } } catch { }
                // The file is then loaded at the size the system arrow really has; e.g. req 48
                // with ratio 0.667 gives 32.
                reg = Math.Max(16, (int)Math.Round(req * NativeRatio));
                string nomArrow = null;
                // The registered Arrow path wins, with environment variables expanded; the default
                // aero_arrow.cur in the Windows Cursors folder is the fallback.
                try { using (var k = Registry.CurrentUser.OpenSubKey(@"Control Panel\Cursors")) { var av = k == null ? null : k.GetValue("Arrow");
                    if (av is string && ((string)av).Trim() != "") nomArrow = Environment.ExpandEnvironmentVariables((string)av); } } catch { }
                if (nomArrow == null) { string wa = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Cursors", "aero_arrow.cur"); if (System.IO.File.Exists(wa)) nomArrow = wa; }
                bool loadFile = false;
                // Type 2 with flag 0x10 loads the file as a cursor at reg x reg pixels.
                if (nomArrow != null && System.IO.File.Exists(nomArrow)) { h = LoadImage(IntPtr.Zero, nomArrow, 2, reg, reg, 0x10); loadFile = h != IntPtr.Zero; }
                if (h == IntPtr.Zero) { if (!allowSystem) return; h = LoadCursor(IntPtr.Zero, new IntPtr((int)ARROW)); }
                if (h == IntPtr.Zero) return;
                Point p;
                // No config is passed, so the colours are placeholders; only the alpha values are
                // read below.
                using (var bmp = FromHandle(null, h, Color.Black, false, out p))
                {
                    if (bmp == null) return;
                    int t = -1, b2 = -1;
                    // The inner break only leaves the current row, so t ends as the first row with
                    // a pixel above alpha 40 and b2 as the last; e.g. rows 2 to 24 give 23.
                    for (int y = 0; y < bmp.Height; y++) for (int x = 0; x < bmp.Width; x++)
                            if (bmp.GetPixel(x, y).A > 40) { if (t < 0) t = y; b2 = y; break; }
                    // When the system arrow was used and its image is narrower than reg, the
                    // height is scaled by reg / width; e.g. width 32 with reg 48 turns 23 into
                    // 34.5.
                    if (t >= 0) { ArrowHeightPx = b2 - t + 1; if (!loadFile && bmp.Width > 0 && bmp.Width < reg) ArrowHeightPx *= (double)reg / bmp.Width; }   // artificially bigger per CursorBaseSize
                }
                // Only the handle loaded from file is destroyed; LoadCursor returns the shared
                // system cursor.
                if (loadFile) DestroyCursor(h);
            }
            catch { }
        }

        /// <summary>
        /// Returns null for ids missing from WinFiles or when nothing can be loaded, which lets
        /// Build draw its own art; hot is in pixels of the returned bitmap.
        /// </summary>
        internal static Bitmap FromWindows(Config s, uint id, Color edge, out Point hot)
        {
            hot = Point.Empty;
            string[] arr;
            if (!WinFiles.TryGetValue(id, out arr)) return null;
            // e.g. a pointer size of 64 at ClassicSize 75 gives 48, kept within 12..256.
            int px = Math.Max(12, Math.Min(256, (int)Math.Round(WinPointerPx(s) * s.ClassicSize / 100.0)));
            IntPtr h = IntPtr.Zero; string path = null;
            try
            {
                // per-user registered path wins (user-installed themes may live anywhere);
                // windir is only the fallback for Windows defaults
                using (var k = Registry.CurrentUser.OpenSubKey(@"Control Panel\Cursors"))
                {
                    object v = k == null ? null : k.GetValue(arr[0]);
                    if (v is string && ((string)v).Trim() != "") path = Environment.ExpandEnvironmentVariables((string)v);
                }
            }
            catch { }
            // IBEAM and CROSS have no default file name, so without a registry path they go
            // straight to the built-in resource.
            if (path == null && arr[1] != "")
            { string wp = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Cursors", arr[1]); if (System.IO.File.Exists(wp)) path = wp; }
            int frame = CurFrame(path, px);
            bool loadFile = false;
            if (path != null && System.IO.File.Exists(path))
            {
                // The frame size from CurFrame is requested instead of px, so a larger frame is
                // scaled down below rather than a small one scaled up.
                h = LoadImage(IntPtr.Zero, path, 2, frame, frame, 0x0010);
                loadFile = h != IntPtr.Zero;
            }
            // Fallback loads the built-in cursor resource with this id from user32's module at px.
            if (h == IntPtr.Zero) h = LoadImageId(GetModuleHandle("user32.dll"), new IntPtr((int)id), 2, px, px, 0);
            if (h == IntPtr.Zero) return null;
            Bitmap argb;
            // FromHandle copies the pixels into a new bitmap, so the handle can be destroyed in
            // finally whether conversion succeeds or throws.
            try { argb = FromHandle(s, h, edge, true, out hot); }
            finally { DestroyCursor(h); }
            // a frame loaded from file can differ from the wanted size: rescale it uniformly
            // to the wanted width, top-left anchored, and scale the hotspot with it
            if (argb != null && loadFile && argb.Width != px)
            {
                // e.g. a 64x64 frame for px 32 gives sc 0.5: the image becomes 32x32 and a hotspot
                // (10, 6) becomes (5, 3).
                double sc = (double)px / argb.Width;                   // uniform scale
                int nh = Math.Max(1, (int)Math.Round(argb.Height * sc));
                var sq = new Bitmap(px, nh, PixelFormat.Format32bppArgb);   // same aspect as the source crop
                using (Graphics g = Graphics.FromImage(sq))
                using (var ia = new ImageAttributes())
                {
                    g.Clear(Color.Transparent); g.CompositingMode = CompositingMode.SourceOver;
                    g.CompositingQuality = CompositingQuality.HighQuality; g.InterpolationMode = InterpolationMode.HighQualityBicubic; g.PixelOffsetMode = PixelOffsetMode.HighQuality; g.SmoothingMode = SmoothingMode.AntiAlias;
                    ia.SetWrapMode(WrapMode.TileFlipXY);   // no alpha read past the image edge (dark fringe)
                    g.DrawImage(argb, new Rectangle(0, 0, px, nh), 0, 0, argb.Width, argb.Height, GraphicsUnit.Pixel, ia);
                }
                argb.Dispose();
                hot = new Point((int)Math.Round(hot.X * sc), (int)Math.Round(hot.Y * sc));
                return sq;
            }
            return argb;
        }

        /// <summary>
        /// Recolours by brightness: each visible pixel's luminance picks a point between the edge
        /// colour (dark) and the cursor colour (light). A null config means white ink and black
        /// edge. hot is the handle's own hotspot.
        /// </summary>
        private static Bitmap FromHandle(Config s, IntPtr hc, Color edge, bool tint, out Point hot)
        {
            hot = Point.Empty; ICONINFO ii;
            if (!GetIconInfo(hc, out ii)) return null;
            try
            {
                BITMAP bm = new BITMAP(); GetObject(ii.hbmMask, Marshal.SizeOf(typeof(BITMAP)), ref bm);
                // A cursor without a colour bitmap is monochrome: its mask holds the AND mask on
                // top of the XOR mask, so the image is half the mask's height.
                int w = bm.bmWidth, hgt = ii.hbmColor == IntPtr.Zero ? bm.bmHeight / 2 : bm.bmHeight;
                if (w <= 0 || hgt <= 0) return null;
                byte[] mask = Bits(ii.hbmMask, w, ii.hbmColor == IntPtr.Zero ? hgt * 2 : hgt, 1);
                if (mask == null) return null;
                int mstride = (w + 31) / 32 * 4;
                // A 1-bit mask row is padded to 4 bytes, e.g. 4 bytes for w = 32; 32-bit colour
                // rows need no padding.
                byte[] color = ii.hbmColor != IntPtr.Zero ? Bits(ii.hbmColor, w, hgt, 32) : null;   // top-down BGRA
                bool hasAlpha = false;
                // If every alpha byte is zero the colour bitmap carries no alpha, and transparency
                // then comes from the AND mask.
                if (color != null) for (int i = 3; i < color.Length; i += 4) { if (color[i] != 0) { hasAlpha = true; break; } }
                Color ink = s == null ? Color.White : s.CursorColor;
                Color edg = s == null || s.Outline == "off" ? Color.Black : edge;
                var b = new Bitmap(w, hgt, PixelFormat.Format32bppArgb);
                for (int y = 0; y < hgt; y++) for (int x = 0; x < w; x++)
                    {
                        // Bit x of row y in the 1-bit mask, most significant bit first.
                        bool masked = (mask[y * mstride + (x >> 3)] & (0x80 >> (x & 7))) != 0;
                        int a; byte L;
                        if (color != null)
                        {
                            int o = (y * w + x) * 4; byte B = color[o], G = color[o + 1], R = color[o + 2];
                            a = hasAlpha ? color[o + 3] : (masked ? 0 : 255);
                            // Without alpha, a masked pixel with non-zero colour would invert the
                            // screen, so it becomes an opaque edge-coloured pixel; otherwise L is
                            // luminance with 0.299/0.587/0.114 weights, e.g. (128, 128, 128) gives
                            // 128.
                            if (!hasAlpha && masked && (R | G | B) != 0) { a = 255; L = 0; } else L = (byte)((R * 299 + G * 587 + B * 114) / 1000);
                        }
                        else
                        {
                            bool xorBit = (mask[(y + hgt) * mstride + (x >> 3)] & (0x80 >> (x & 7))) != 0;
                            // AND 1 with XOR 0 is transparent, AND 1 with XOR 1 (screen inversion)
                            // becomes opaque dark, and AND 0 takes white or black from the XOR
                            // bit.
                            if (masked && !xorBit) { a = 0; L = 0; } else if (masked && xorBit) { a = 255; L = 0; } else { a = 255; L = xorBit ? (byte)255 : (byte)0; }
                        }
                        if (a == 0) { continue; }
                        // shade between the edge color (dark pixels) and the cursor color (light pixels)
                        double f = L / 255.0;
                        // e.g. L 128 gives f ≈ 0.502, so with a black edge and pure red ink the
                        // pixel becomes (128, 0, 0) at alpha a.
                        b.SetPixel(x, y, Color.FromArgb(a, (int)(edg.R + (ink.R - edg.R) * f), (int)(edg.G + (ink.G - edg.G) * f), (int)(edg.B + (ink.B - edg.B) * f)));
                    }
                hot = new Point(ii.xHotspot, ii.yHotspot); return b;
            }
            finally { if (ii.hbmMask != IntPtr.Zero) DeleteObject(ii.hbmMask); if (ii.hbmColor != IntPtr.Zero) DeleteObject(ii.hbmColor); }
        }

        internal static Bitmap BuildOne(Config s, uint id, out Point hotPx)
        {
            // Runs the full Build for a single id; the result holds that id whichever path
            // produced it.
            Dictionary<uint, Point> hs; var m = Build(s, out hs, new[] { id });
            hotPx = hs[id]; return m[id];
        }

        internal static Dictionary<uint, Bitmap> Build(Config s, out Dictionary<uint, Point> hots)
        {
            // The twelve ids with art in Shape; ARROW is not built here.
            return Build(s, out hots, new[] { HAND, IBEAM, WAIT, APPSTART, CROSS, UP, NWSE, NESW, WE, NS, ALL, NO });
        }
        internal static Dictionary<uint, Bitmap> Build(Config s, out Dictionary<uint, Point> hots, uint[] ids)
        {
            // Returns one bitmap and one pixel hotspot per requested id; the caller owns the
            // bitmaps.
            var map = new Dictionary<uint, Bitmap>(); hots = new Dictionary<uint, Point>();
            double ss = 1; try { ss = Math.Max(1.0, Math.Min(3.0, Native.ScaleAt(Point.Empty))); } catch { }
            // c is pixels per grid unit: Size over 37 clamped 0.6..2.2, times display scale and
            // ClassicSize percent; e.g. Size 74, scale 1.5 and 100 give 3.0, so n = 96.
            float c = (float)(Math.Max(0.6, Math.Min(2.2, s.Size / 37.0)) * ss * s.ClassicSize / 100.0);
            int n = (int)Math.Ceiling(32 * c);
            var edge = s.Outline == "color" ? Color.FromArgb(235, s.OutlineColor.R, s.OutlineColor.G, s.OutlineColor.B) : (s.Outline == "light" ? Color.FromArgb(240, 255, 255, 255) : Color.FromArgb(225, 0, 0, 0));
            foreach (uint id in ids)
            {
                // Every id except the finger-style hand tries the Windows cursor first; an
                // exception counts as no result and the drawn art is used instead.
                if ((id != HAND || !Finger))
                {
                    Point wh; Bitmap wb = null;
                    try { wb = FromWindows(s, id, edge, out wh); } catch { wb = null; wh = Point.Empty; }   // fall through to drawn art
                    if (wb != null) { map[id] = wb; hots[id] = wh; continue; }
                }
                if (id == HAND && Finger)
                {
                    // Pixels per sprite cell: round(2c), at least 1; c = 1 gives 2, so the 16x16
                    // sprite fills 32x32.
                    int ppix = Math.Max(1, (int)Math.Round(32.0 * c / 16.0));
                    var fb = new Bitmap(16 * ppix, 16 * ppix, PixelFormat.Format32bppArgb);
                    using (Graphics g = Graphics.FromImage(fb))
                    using (var fill = FillBrush(s))
                    using (var ed = new SolidBrush(Color.FromArgb(255, edge.R, edge.G, edge.B)))
                    {
                        // No smoothing and half-pixel offset keep each sprite cell a hard-edged
                        // square; the edge brush drops the outline's alpha so sprite borders are
                        // fully opaque.
                        g.Clear(Color.Transparent); g.SmoothingMode = SmoothingMode.None; g.PixelOffsetMode = PixelOffsetMode.Half;
                        g.ScaleTransform(ppix / 2f, ppix / 2f);   // authoring grid is 32-scale; sprite is 16x16 (2 units per pixel)
                        for (int r = 0; r < 16; r++) for (int q = 0; q < 16; q++)
                            {
                                char ch = FingerPix[r][q];
                                if (ch == 'B') g.FillRectangle(ed, q * 2, r * 2, 2, 2);
                                else if (ch == 'W') g.FillRectangle(fill, q * 2, r * 2, 2, 2);
                            }
                    }
                    // The hotspot is column 7 of the sprite's top row, where the fingertip outline
                    // is, scaled by ppix.
                    map[id] = fb; hots[id] = new Point(7 * ppix, 0);
                    continue;
                }
                PointF h; var cell = Shape(id, out h);
                var bmp = new Bitmap(n, n, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(bmp))
                using (var fill = FillBrush(s))
                using (var pen = new Pen(edge, 2.4f) { LineJoin = LineJoin.Round })
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias; g.Clear(Color.Transparent); g.ScaleTransform(c, c);
                    // Stroking every part before filling any lets the fills cover the inner half
                    // of each 2.4-unit stroke and the seams where parts overlap, leaving a
                    // 1.2-unit outline around the combined shape.
                    foreach (var path in cell) g.DrawPath(pen, path);
                    foreach (var path in cell) g.FillPath(fill, path);
                }
                foreach (var path in cell) path.Dispose();
                // Hotspot grid units scaled by c and rounded; e.g. UP's (16, 2) at c 1.5 gives
                // (24, 3).
                map[id] = bmp; hots[id] = new Point((int)Math.Round(h.X * c), (int)Math.Round(h.Y * c));
            }
            return map;
        }
    }
}
