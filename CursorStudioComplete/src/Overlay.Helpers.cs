using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        // ---------- Cx drawing helpers used by the trail and click-effect chunks ----------
        // Like Seg/Disc/Poly they take alpha a in 0..1 and doubles that are cast to float.
        void CxTri(Graphics g, Color c, double a, double x0, double y0, double x1, double y1, double x2, double y2) { Poly(g, c, a, new[] { new PointF((float)x0, (float)y0), new PointF((float)x1, (float)y1), new PointF((float)x2, (float)y2) }); }
        void CxEllF(Graphics g, Color c, double a, double x, double y, double rot, double rx, double ry) { RotEllipse(g, c, a, x, y, rot, rx, ry); }
        void CxEllS(Graphics g, Color c, double a, double w, double x, double y, double rot, double rx, double ry) { StrokeRotEllipse(g, c, a, w, x, y, rot, rx, ry); }
        void CxStar4(Graphics g, Color c, double a, double x, double y, double r, double rot) { Star(g, c, a, x, y, r, rot); }
        void CxPoly(Graphics g, Color c, double a, double w, double x, double y, int n, double r, double rot) { PolyStroke(g, c, a, w, x, y, n, r, rot); }
        // Rotated rect of size w by h centred on (x,y); w runs along the angle rot.
        void CxRRect(Graphics g, Color c, double a, double x, double y, double w, double h, double rot) { RotRect(g, c, a, x, y, rot, -w / 2, -h / 2, w, h); }

        // Neon is the two-pass stroke used throughout the trails: once wide at a quarter of the
        // alpha, then thin at full alpha, the wide pass about 1.6 times the width.
        void CxNeon(Graphics g, Color c, double a, double w, double x0, double y0, double x1, double y1) {
            Seg(g, c, a * 0.25, w * 1.6, x0, y0, x1, y1);
            Seg(g, c, a, w, x0, y0, x1, y1);
        }
        void CxNeonTri(Graphics g, Color c, double a, double w, double x0, double y0, double x1, double y1, double x2, double y2) {
            if (a < 0.008) return;
            PointF[] p = { new PointF((float)x0, (float)y0), new PointF((float)x1, (float)y1), new PointF((float)x2, (float)y2) };
            if (a * 0.25 >= 0.008) g.DrawPolygon(SP(c, a * 0.25, w * 1.6), p);
            g.DrawPolygon(SP(c, a, w), p);
        }
        void CxNeonPoly(Graphics g, Color c, double a, double w, double x, double y, int n, double r, double rot) {
            PolyStroke(g, c, a * 0.25, w * 1.6, x, y, n, r, rot);
            PolyStroke(g, c, a, w, x, y, n, r, rot);
        }

        // Axis-aligned filled rect with its top-left corner at (x,y).
        void CxRect(Graphics g, Color c, double a, double x, double y, double w, double h) {
            if (a < 0.008) return;
            g.FillRectangle(SB(Al(c, a)), (float)x, (float)y, (float)w, (float)h);
        }

        // The points (fx(u), fy(u)) for u = 0, 1/n, ..., 1.
        private static PointF[] CurvePts(int n, Func<double, double> fx, Func<double, double> fy) {
            PointF[] p = new PointF[n + 1];
            for (int i = 0; i <= n; i++) {
                double u = (double)i / n;
                p[i] = new PointF((float)fx(u), (float)fy(u));
            }
            return p;
        }
        // Polyline through the curve in n steps; closed joins the last point back to the first.
        void CxCurve(Graphics g, Color c, double a, double w, int n, bool closed, Func<double, double> fx, Func<double, double> fy) {
            if (a < 0.008) return;
            PointF[] p = CurvePts(n, fx, fy);
            if (closed) g.DrawPolygon(SP(c, a, w), p); else g.DrawLines(SP(c, a, w), p);
        }
        // The area inside the closed curve, filled.
        void CxFCurve(Graphics g, Color c, double a, int n, Func<double, double> fx, Func<double, double> fy) {
            if (a < 0.008) return;
            Poly(g, c, a, CurvePts(n, fx, fy));
        }

        // Outline of Star5: the same ten points, alternating r and 0.45·r, the first facing up.
        void CxStar5S(Graphics g, Color c, double a, double w, double x, double y, double r, double rot) {
            if (a < 0.008) return;
            PointF[] p = new PointF[10];
            for (int i = 0; i < 10; i++) {
                double rr = (i % 2 == 0) ? r : r * 0.45;
                double ang = rot - Math.PI / 2 + i * Math.PI / 5;
                p[i] = new PointF((float)(x + Math.Cos(ang) * rr), (float)(y + Math.Sin(ang) * rr));
            }
            g.DrawPolygon(SP(c, a, w), p);
        }

        // Pop-up word centred on (x,y), turned by rot; size is the letter height in pixels.
        // popFont is made once at 20 px and scaled to size.
        void CxText(Graphics g, Color c, double a, double size, double x, double y, double rot, string s) {
            if (a < 0.008) return;
            if (popFont == null) {
                popFont = new Font("Segoe UI", 20f, FontStyle.Bold, GraphicsUnit.Pixel);
                centerFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            }
            GraphicsState gs = g.Save();
            g.TranslateTransform((float)x, (float)y);
            g.RotateTransform((float)(rot * 180.0 / Math.PI));
            float k = (float)(size / 20.0);
            g.ScaleTransform(k, k);
            g.DrawString(s, popFont, SB(Al(c, a)), 0f, 0f, centerFormat);
            g.Restore(gs);
        }

        private static void Polygon(Graphics g, Brush b, params PointF[] pts) { g.FillPolygon(b, pts); }

        // Triangle wave: 0 at v = 0, 1 at v = 1, back to 0 at v = 2, and so on.
        private static double STri(double v) {
            double f = v - Math.Floor(v / 2) * 2;
            return f < 1 ? f : 2 - f;
        }

        // Six palette slots, the hues 60° apart; any index wraps onto them.
        private static Color ClickPalette(int i) { return Hsv(i * 60, 0.85, 1.0); }

        // ---------- parametric curves of the s-style trails (Overlay.GeometryAndSacredTrails.cs) ----------
        // u runs 0..1 and (x1,y1) is the anchor point. The formulas are those of the closure
        // classes in Overlay.DfireAndSacredCurves.cs named beside each.

        // storus head loop (TiltedRing): a circle of 0.45·qR centred qR out along angle phase,
        // seen at a tilt that sways between 0.85 and 1.35 rad with the clock.
        private static double TorusLoopX(double u, double x1, double y1, double clock, double qR, double phase) {
            return x1 + (1.0 + 0.45 * Math.Cos(u * 6.2832)) * Math.Cos(phase) * qR;
        }
        private static double TorusLoopY(double u, double x1, double y1, double clock, double qR, double phase) {
            return y1 + ((1.0 + 0.45 * Math.Cos(u * 6.2832)) * Math.Sin(phase) * Math.Cos(1.1 + Math.Sin(clock * 0.0007) * 0.25) - 0.45 * Math.Sin(u * 6.2832) * Math.Sin(1.1 + Math.Sin(clock * 0.0007) * 0.25)) * qR;
        }

        // snautilus spiral (ShortSpiral): r = 0.04·qS·e^(0.30635·θ) for θ up to 9.42, turned by qrt.
        private static double NautilusSpiralX(double u, double x1, double y1, double clock, double qS, double qrt) {
            return x1 + Math.Exp(0.30635 * u * 9.42) * 0.04 * qS * Math.Cos(u * 9.42 + qrt);
        }
        private static double NautilusSpiralY(double u, double x1, double y1, double clock, double qS, double qrt) {
            return y1 + Math.Exp(0.30635 * u * 9.42) * 0.04 * qS * Math.Sin(u * 9.42 + qrt);
        }

        // sgolden head (TwinSpiral): the same growth over two turns (4π), turning with the clock;
        // the counter arm is the first one half a turn on.
        private static double GoldenSpiralX(double u, double x1, double y1, double clock, double qS) {
            return x1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Cos(u * 12.566 + clock * 0.0012);
        }
        private static double GoldenSpiralY(double u, double x1, double y1, double clock, double qS) {
            return y1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Sin(u * 12.566 + clock * 0.0012);
        }
        private static double GoldenCounterSpiralX(double u, double x1, double y1, double clock, double qS) {
            return x1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Cos(u * 12.566 + (clock * 0.0012 + 3.1416));
        }
        private static double GoldenCounterSpiralY(double u, double x1, double y1, double clock, double qS) {
            return y1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Sin(u * 12.566 + (clock * 0.0012 + 3.1416));
        }

        // sgolden mid figure (Spiral, whose phase also adds the sample's N, which is not passed
        // here): two turns of the golden spiral turning at clock·0.001.
        private static double GoldenWaveX(double u, double x1, double y1, double clock, double qS) {
            return x1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Cos(u * 12.566 + clock * 0.001);
        }
        private static double GoldenWaveY(double u, double x1, double y1, double clock, double qS) {
            return y1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Sin(u * 12.566 + clock * 0.001);
        }
    }
}
