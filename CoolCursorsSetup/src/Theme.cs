using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CoolCursorsSetup
{
    // The setup's look: the app's dark palette, the design-unit scale, fonts, rounded paths and text.
    internal static class Theme
    {
        // The app's page background and the panel, text, muted and border colours of its crash window.
        public static readonly Color Bg = Color.FromArgb(11, 10, 26);
        public static readonly Color Card = Color.FromArgb(30, 30, 46);
        public static readonly Color Fg = Color.FromArgb(235, 235, 245);
        public static readonly Color Dim = Color.FromArgb(160, 160, 185);
        public static readonly Color Line = Color.FromArgb(70, 70, 95);
        // The accent ramp: the window border's #7C5CFF, the crash window's purple, the trail pink.
        public static readonly Color A1 = Color.FromArgb(124, 92, 255);
        public static readonly Color A2 = Color.FromArgb(168, 85, 247);
        public static readonly Color A3 = Color.FromArgb(255, 79, 216);

        /// <summary>
        /// Pixels per design unit: the screen's DPI over 96, so 1 at 100% and 1.5 at 150%.
        /// </summary>
        public static readonly float S = ScreenScale();

        private static readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

        private static float ScreenScale()
        {
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    if (g.DpiX > 0) return g.DpiX / 96f;
            }
            catch { }
            return 1f;
        }

        /// <summary>
        /// A design length in pixels, e.g. 44 gives 66 at 150%.
        /// </summary>
        public static int P(int v)
        {
            return (int)Math.Round(v * S);
        }

        /// <summary>
        /// A shared font in points for controls; it follows the DPI by itself. Callers never
        /// dispose it, so each family and size is made once.
        /// </summary>
        public static Font F(string family, float size)
        {
            string key = family + "|" + size;
            lock (fonts)
            {
                Font f;
                if (!fonts.TryGetValue(key, out f))
                {
                    f = new Font(family, size);
                    fonts[key] = f;
                }
                return f;
            }
        }

        /// <summary>
        /// A new font for drawing on a Graphics already scaled by S: the size is given in points at
        /// 96 DPI and made in design pixels, so the transform brings it to the screen's size. The
        /// caller disposes it.
        /// </summary>
        public static Font F1(string family, float size)
        {
            return new Font(family, size * 96f / 72f, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// A rectangle with round corners. The radius is limited to half the shorter side, so a
        /// 14 × 14 box with radius 7 becomes a circle.
        /// </summary>
        public static GraphicsPath Round(RectangleF r, float radius)
        {
            GraphicsPath p = new GraphicsPath();
            float rad = Math.Min(radius, Math.Min(r.Width, r.Height) / 2f);
            if (rad <= 0f)
            {
                p.AddRectangle(r);
                return p;
            }
            float d = rad * 2f;
            p.AddArc(r.X, r.Y, d, d, 180f, 90f);
            p.AddArc(r.Right - d, r.Y, d, d, 270f, 90f);
            p.AddArc(r.Right - d, r.Bottom - d, d, d, 0f, 90f);
            p.AddArc(r.X, r.Bottom - d, d, d, 90f, 90f);
            p.CloseFigure();
            return p;
        }

        /// <summary>
        /// Text in design units on a Graphics already scaled by S. TextRenderer would ignore the
        /// scale, so this draws with GDI+ and maps the flags it honours: Right, HorizontalCenter,
        /// VerticalCenter, Bottom, WordBreak and EndEllipsis; without WordBreak the text stays on
        /// one line.
        /// </summary>
        public static void Text(Graphics g, string text, string family, float size, RectangleF r, Color c, TextFormatFlags flags)
        {
            using (Font f = F1(family, size))
            using (SolidBrush b = new SolidBrush(c))
            using (StringFormat sf = new StringFormat())
            {
                if ((flags & TextFormatFlags.Right) != 0) sf.Alignment = StringAlignment.Far;
                else if ((flags & TextFormatFlags.HorizontalCenter) != 0) sf.Alignment = StringAlignment.Center;
                if ((flags & TextFormatFlags.Bottom) != 0) sf.LineAlignment = StringAlignment.Far;
                else if ((flags & TextFormatFlags.VerticalCenter) != 0) sf.LineAlignment = StringAlignment.Center;
                if ((flags & TextFormatFlags.WordBreak) == 0) sf.FormatFlags |= StringFormatFlags.NoWrap;
                sf.Trimming = (flags & TextFormatFlags.EndEllipsis) != 0 ? StringTrimming.EllipsisCharacter : StringTrimming.None;
                System.Drawing.Text.TextRenderingHint old = g.TextRenderingHint;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                g.DrawString(text, f, b, r, sf);
                g.TextRenderingHint = old;
            }
        }
    }
}
