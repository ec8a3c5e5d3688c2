/*
 * Holds drawing helpers for the overlay form. They cover cached colour parsing, filled and stroked
 * primitives drawn through a temporary Save/Translate/Rotate/Restore transform, layered fire
 * segments with flame tongues, a catalogue of particle trail kinds with per-kind counts and
 * lifetimes, and a roller-coaster train that rides the recent cursor history. Most fills share one
 * static brush from SB, which is recoloured on every call. The coaster keeps its state across
 * frames in the cs* and f* fields, so each frame continues from where the last one left off.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Parses an HTML colour string once and caches it in tntCols, so later calls with the same
        /// string skip ColorTranslator. A string that FromHtml rejects throws and is never cached.
        /// </summary>
        private static Color Tc(string h) {
            Color c; if (!tntCols.TryGetValue(h, out c)) { c = ColorTranslator.FromHtml(h); tntCols[h] = c; } return c; }
        /// <summary>
        /// Fills a flame tongue from a base point at (bx, by) to a tip at (tx, ty). Each side is a
        /// quadratic curve written as a cubic by moving the control points 2/3 of the way from each
        /// end toward the quadratic control. That control sits halfway from base to tip and is
        /// pushed 0.6*bw sideways along (px, py). The shape starts and ends at base ± p*bw, so bw
        /// sets the half-width of the root.
        /// </summary>
        private void InfTongue(Graphics g, Color c, double a, double bx, double by, double px, double py, double bw, double tx, double ty) {
            if (a < 0.01) return;
            double cx = (tx - bx) * 0.5, cy = (ty - by) * 0.5;
            using (GraphicsPath path = new GraphicsPath()) {
                path.AddBezier((float)(bx + px * bw), (float)(by + py * bw),
                    (float)(bx + px * bw + (bx + px * bw * 0.6 + cx - bx - px * bw) * 2.0/3.0), (float)(by + py * bw + (by + py * bw * 0.6 + cy - by - py * bw) * 2.0/3.0),
                    (float)(tx + (bx + px * bw * 0.6 + cx - tx) * 2.0/3.0), (float)(ty + (by + py * bw * 0.6 + cy - ty) * 2.0/3.0),
                    (float)tx, (float)ty);
                path.AddBezier((float)tx, (float)ty,
                    (float)(tx + (bx - px * bw * 0.6 + cx - tx) * 2.0/3.0), (float)(ty + (by - py * bw * 0.6 + cy - ty) * 2.0/3.0),
                    (float)(bx - px * bw + (bx - px * bw * 0.6 + cx - bx + px * bw) * 2.0/3.0), (float)(by - py * bw + (by - py * bw * 0.6 + cy - by + py * bw) * 2.0/3.0),
                    (float)(bx - px * bw), (float)(by - py * bw));
                path.CloseFigure(); g.FillPath(SB(Al(c, a)), path);
            }
        }
        /// <summary>
        /// Draws one trail segment from (x0, y0) to (x1, y1) as stacked strokes in style st. Unless
        /// the style is slash, it may add a tongue or feather at the head end (x1, y1). The index n
        /// decides whether this segment gets a tongue, and n together with now drives flicker and
        /// sway.
        /// </summary>
        private void InfFire(Graphics g, string st, double x0, double y0, double x1, double y1, double a,
                             double w, double k, int n, double now, Color c1, Color c2) {
            double dx = x1 - x0, dy = y1 - y0, len = Math.Sqrt(dx * dx + dy * dy);
            // A zero-length segment would divide by zero. Setting len to 1 instead makes ux and uy
            // both 0.
            if (len < 0.001) len = 1;
            double ux = dx / len, uy = dy / len;
            // flick changes only when floor(now/70) changes, so flames jitter in steps rather than
            // on every call. It scales the outer widths and the tongue length.
            double flick = 0.75 + 0.5 * Hh(n, Math.Floor(now * 1.0 / 70));
            Color hot = Mix(c1, Color.White, 0.72);
            if (st == "slash") {
                // Slash draws three flat-ended layers and returns without a tongue. The pen caps
                // are restored to round before returning, so later drawing still gets round caps.
                SP(c1, 1.0, 1.0); linePen.StartCap = LineCap.Flat; linePen.EndCap = LineCap.Flat;
                Seg(g, c2, a * 0.12, w * 2.6, x0, y0, x1, y1);
                Seg(g, c1, a * 0.42, w * 1.4, x0, y0, x1, y1);
                Seg(g, Mix(hot, c1, 0.5), a * 0.30, Math.Max(0.6, w * 0.5), x0, y0, x1, y1);
                linePen.StartCap = linePen.EndCap = LineCap.Round; return; }
            if (st == "ghost") {
                Seg(g, c1, a * 0.25, w * 1.8, x0, y0, x1, y1);
                Seg(g, hot, a * 0.8, Math.Max(0.6, w * 0.4), x0, y0, x1, y1);
            } else {
                Seg(g, c2, a * 0.30, w * 2.0 * flick, x0, y0, x1, y1);
                Seg(g, c1, a * 0.7, w * 1.15 * flick, x0, y0, x1, y1);
                Seg(g, hot, a, Math.Max(0.6, w * 0.45), x0, y0, x1, y1);
            }
            // tongue and blaze decorate every segment, feather every third and all other styles
            // every second. For example, with the default style, n = 5 gives 5 % 2 = 1, so the
            // method returns here.
            int step = (st == "tongue" || st == "blaze") ? 1 : (st == "feather" ? 3 : 2);
            if (n % step != 0) return;
            // Tongue length depends on the style and grows with the square root of k. For example,
            // w = 2, blaze, flick 1 and k = 4 gives 2 * 7.5 * 1 * 2 = 30.
            double baseLen = w * (st == "ghost" ? 8.0 : (st == "blaze" ? 7.5 : (st == "tongue" ? 7.0 : 5.5)))
                             * flick * Math.Sqrt(k);
            double width = w * (st == "tongue" ? 0.6 : (st == "blaze" ? 1.4 : 1.0)) * Math.Sqrt(k);
            // Up-and-trailing direction: opposite travel, tilted toward "up" (screen -y).
            // This also shows motion direction on horizontal/vertical moves.
            double bxU = -ux * (st == "ghost" ? 0.1 : 0.45), byU = -1.0;
            // bn is at least 1 because byU is -1, so this division is never by zero. For a move to
            // the right (ux = 1), (-0.45, -1) normalises to about (-0.41, -0.91).
            double bn = Math.Sqrt(bxU * bxU + byU * byU); bxU /= bn; byU /= bn;
            // (nx, ny) is perpendicular to the tongue direction. It is used both as the root's
            // width axis and as the sideways sway axis.
            double nx = -byU, ny = bxU;
            // The tip sways sideways by up to 0.8 of the tongue width, with the phase offset per
            // segment by n.
            double side = Math.Sin(now / 90.0 + n * 1.7) * width * 0.8;
            if (st == "feather") {
                // Only multiples of 3 reach this point, so consecutive feathers land on
                // alternating sides. n = 0 gives -1 and n = 3 gives 1.
                int s = (n / 3) % 2 != 0 ? 1 : -1;
                double cxf = x1 + bxU * baseLen * 0.5 + nx * (s * w * 0.8);
                double cyf = y1 + byU * baseLen * 0.5 + ny * (s * w * 0.8);
                double spin = Math.Atan2(byU, bxU) + s * 0.6 + Math.Sin(now * 0.00625 + n) * 0.25;
                // The transform is saved and restored so the rotation used for the feather does
                // not leak into later drawing.
                GraphicsState gs = g.Save();
                g.TranslateTransform((float)cxf, (float)cyf);
                g.RotateTransform((float)(spin * 180.0 / Math.PI));
                using (SolidBrush sb = new SolidBrush(Al(c1, a * 0.85)))
                    g.FillEllipse(sb, (float)(-baseLen * 0.5), (float)(-width * 0.9), (float)baseLen, (float)(width * 1.8));
                using (Pen vp = new Pen(Al(hot, a), (float)Math.Max(0.5, w * 0.15)))
                    g.DrawLine(vp, (float)(-baseLen * 0.5), 0f, (float)(baseLen * 0.5), 0f);
                g.Restore(gs); return;
            }
            // The tip is baseLen along the up-and-trailing direction from the head, plus the
            // sideways sway.
            double cx = x1 + bxU * baseLen + nx * side, cy = y1 + byU * baseLen + ny * side;
            InfTongue(g, c1, a * (st == "ghost" ? 0.55 : 0.75), x1, y1, nx, ny, width, cx, cy);
            // A hotter, narrower inner tongue reaches 55% of the way to the outer tip.
            InfTongue(g, hot, a * 0.9, x1, y1, nx, ny, width * 0.45, x1 + (cx - x1) * 0.55, y1 + (cy - y1) * 0.55);
            // Blaze also drops a faint dark puff every fourth segment, 1.4 tongue lengths out,
            // with its radius growing linearly with k.
            if (st == "blaze" && n % 4 == 0) {
                double sm = w * 1.2 * k;
                using (SolidBrush sb = new SolidBrush(Al(Color.FromArgb(43, 34, 48), a * 0.14)))
                    g.FillEllipse(sb, (float)(x1 + bxU * baseLen * 1.4 - sm), (float)(y1 + byU * baseLen * 1.4 - sm), (float)(sm * 2), (float)(sm * 2));
            }
        }
        private void Stroke(Graphics g, Color c, double a, double w, double x, double y, double r) {
            // Alpha below 0.008 is skipped, and the radius is clamped to at least 0.1 so the
            // ellipse never has zero or negative size.
            if (a < 0.008) return; r = Math.Max(0.1, r);
            g.DrawEllipse(SP(c, a, w), (float)(x - r), (float)(y - r), (float)(r * 2), (float)(r * 2));
        }
        /// <summary>
        /// Returns one shared brush recoloured on each call. It is only valid until the next SB
        /// call, so callers fill with it immediately and must not dispose it.
        /// </summary>
        private static SolidBrush SB(Color c) {
            if (fillBrush == null) fillBrush = new SolidBrush(c); else fillBrush.Color = c; return fillBrush;
        }
        private static void Disc(Graphics g, Color c, double a, double x, double y, double r) {
            if (a < 0.008) return; r = Math.Max(0.1, r);
            g.FillEllipse(SB(Al(c, a)), (float)(x - r), (float)(y - r), (float)(r * 2), (float)(r * 2));
        }
        private static void Star(Graphics g, Color c, double a, double x, double y, double r, double rot) {
            if (a < 0.008) return;
            DrawSparkleStar(g, (float)x, (float)y, (float)r, (float)rot, Al(c, a));
        }
        /// <summary>
        /// Builds the heart path once and reuses it. Its control points lie within x ±11 and y
        /// -9..5 around the origin. Callers scale it through the transform and must not change or
        /// dispose the shared path.
        /// </summary>
        private static GraphicsPath HeartShape() {
            if (heartShape == null) {
                GraphicsPath p = new GraphicsPath();
                p.AddBezier(0, 5, -11, -1, -6, -9, 0, -4);
                p.AddBezier(0, -4, 6, -9, 11, -1, 0, 5);
                p.CloseFigure();
                heartShape = p;
            }
            return heartShape;
        }
        private static void Heart(Graphics g, Color c, double a, double x, double y, double r, double rot) {
            if (a < 0.008) return;
            GraphicsState gs = g.Save();
            g.TranslateTransform((float)x, (float)y);
            g.RotateTransform((float)(rot * 180.0 / Math.PI));
            // 1/10 zoom of the classic heart (local coords ±11)
            float s = (float)(r / 10.0);
            g.ScaleTransform(s, s);
            g.FillPath(SB(Al(c, a)), HeartShape());
            g.Restore(gs);
        }
        /// <summary>
        /// The rectangle (rx, ry, rw, rh) is in rotated local coordinates whose origin is (x, y).
        /// To rotate about the centre, pass rx = -rw/2 and ry = -rh/2.
        /// </summary>
        private static void RotRect(Graphics g, Color c, double a, double x, double y, double rot, double rx, double ry, double rw, double rh) {
            if (a < 0.008) return;
            GraphicsState gs = g.Save();
            g.TranslateTransform((float)x, (float)y);
            g.RotateTransform((float)(rot * 180.0 / Math.PI));
            g.FillRectangle(SB(Al(c, a)), (float)rx, (float)ry, (float)rw, (float)rh);
            g.Restore(gs);
        }
        private static void RotEllipse(Graphics g, Color c, double a, double x, double y, double rot, double rx, double ry) {
            if (a < 0.008) return;
            GraphicsState gs = g.Save();
            g.TranslateTransform((float)x, (float)y);
            g.RotateTransform((float)(rot * 180.0 / Math.PI));
            g.FillEllipse(SB(Al(c, a)), (float)(-rx), (float)(-ry), (float)(rx * 2), (float)(ry * 2));
            g.Restore(gs);
        }
        /// <summary>
        /// Samples the parametric heart curve x = 16 sin³t, y = 13 cos t − 5 cos 2t − 2 cos 3t −
        /// cos 4t at 18 even steps of TAU. Both coordinates are divided by 17 to reach about unit
        /// size, and y is negated because screen y points down. The 36 values are interleaved x, y
        /// pairs in the form RP expects. At i = 0 the point is (0, -5/17).
        /// </summary>
        private static double[] MakeHeart() {
            double[] d = new double[36];
            for (int i = 0; i < 18; i++) {
                double t = i / 18.0 * TAU;
                d[i * 2]     = 16 * Math.Pow(Math.Sin(t), 3) / 17;
                d[i * 2 + 1] = -(13 * Math.Cos(t) - 5 * Math.Cos(2 * t) - 2 * Math.Cos(3 * t) - Math.Cos(4 * t)) / 17;
            }
            return d;
        }
        /// <summary>
        /// Rotates each interleaved offset pair by rot and adds (x, y). Any odd trailing value is
        /// dropped by the integer division.
        /// </summary>
        private static PointF[] RP(double x, double y, double rot, params double[] d) {
            int n = d.Length / 2; PointF[] pts = new PointF[n];
            double cs = Math.Cos(rot), sn = Math.Sin(rot);
            for (int i = 0; i < n; i++)
                pts[i] = new PointF((float)(x + d[i * 2] * cs - d[i * 2 + 1] * sn), (float)(y + d[i * 2] * sn + d[i * 2 + 1] * cs));
            return pts;
        }
        private static void Poly(Graphics g, Color c, double a, PointF[] pts) {
            if (a < 0.008) return;
            g.FillPolygon(SB(Al(c, a)), pts);
        }
        private void StrokeRotEllipse(Graphics g, Color c, double a, double w, double x, double y, double rot, double rx, double ry) {
            if (a < 0.008) return;
            GraphicsState gs = g.Save();
            g.TranslateTransform((float)x, (float)y);
            g.RotateTransform((float)(rot * 180.0 / Math.PI));
            g.DrawEllipse(SP(c, a, w), (float)(-rx), (float)(-ry), (float)(rx * 2), (float)(ry * 2));
            g.Restore(gs);
        }
        /// <summary>
        /// Outlines a regular n-gon of circumradius rad, with the first vertex at angle rot. For
        /// example, n = 6, rad = 10 and rot = 0 puts the first vertex at (x + 10, y).
        /// </summary>
        private void PolyStroke(Graphics g, Color c, double a, double w, double x, double y, int n, double rad, double rot) {
            if (a < 0.008) return;
            PointF[] p = new PointF[n];
            for (int i = 0; i < n; i++) {
                double t = rot + i * (TAU / n);
                p[i] = new PointF((float)(x + Math.Cos(t) * rad), (float)(y + Math.Sin(t) * rad));
            }
            g.DrawPolygon(SP(c, a, w), p);
        }
        private static bool IsParticleTrail(string k) {
            switch (k) {
                case "sparkle": case "hearts": case "bubbles": case "embers": case "snow":
                case "pixels": case "confetti": case "fireflies": case "stars": case "rain":
                case "notes": case "leaves": case "smoke": case "coins": case "galaxy": case "sparks":
                case "butterflies": case "ripples": case "geo": case "balloons": case "snowflakes":
                case "bolts": case "bursts": case "pinwheels": case "cubes": case "shards":
                case "hexes": case "squiggles": case "pluses": case "minicursors": case "googly":
                case "flowers": case "meteors": case "moons": case "smileys": case "gems":
                case "atoms": case "tritris": case "pixelraid": case "pops": case "kaleido":
                case "chevrons": case "ornaments": case "bats": case "ghosts": case "candycorns":
                case "xoxo": case "shamrocks": case "eggs": case "lanterns": case "streamers":
                case "pumpkins": case "rockets": case "fish": case "crowns": case "eqbars":
                case "dice": case "donuts": case "pizzas": case "suns": case "clouds": case "droplets":
                case "paws": case "planets": case "ufos": case "spirals": case "outhearts":
                case "twinkles": case "bokeh": case "cats": case "feathers": case "candies":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Returns 2 for the six dense kinds listed and 1 for every other name, including names
        /// that are not particle trails.
        /// </summary>
        private static int ParticleCount(string k) {
            switch (k) { case "sparkle": case "embers": case "confetti": case "rain": case "galaxy": case "sparks": return 2; default: return 1; }
        }
        /// <summary>
        /// Names not listed here, including unknown ones, get 1.0.
        /// </summary>
        private static double ParticleLife(string k) {
            switch (k) {
                case "sparkle": return 1.10; case "hearts": return 1.40; case "bubbles": return 1.5;
                case "embers": return 0.90; case "snow": return 1.80; case "pixels": return 0.80; case "confetti": return 1.50;
                case "fireflies": return 1.6; case "stars": return 1.30; case "rain": return 0.70;
                case "notes": return 1.40; case "leaves": return 1.60; case "smoke": return 1.60;
                case "coins": return 1.0; case "galaxy": return 1.30; case "sparks": return 0.60;
                case "butterflies": return 1.60; case "ripples": return 1.2; case "geo": return 1.40;
                case "balloons": return 1.60; case "snowflakes": return 1.8; case "bolts": return 1.0;
                case "meteors": return 0.80; case "googly": return 1.2;
                case "pops": return 1.4; case "ghosts": return 1.5; case "lanterns": return 1.8;
                case "clouds": case "bokeh": return 1.6; case "feathers": return 1.8; case "rockets": return 0.9;
                case "fish": case "crowns": case "eqbars": case "dice": case "donuts": case "pizzas": case "suns":
                case "droplets": case "paws": case "planets": case "ufos": case "spirals": case "outhearts":
                case "twinkles": case "cats": case "candies": case "ornaments": case "bats": case "candycorns":
                case "xoxo": case "shamrocks": case "eggs": case "streamers": case "pumpkins": case "bursts":
                case "pinwheels": case "cubes": case "shards": case "hexes": case "squiggles": case "pluses":
                case "minicursors": case "flowers": case "moons": case "smileys": case "gems": case "atoms":
                case "tritris": case "pixelraid": case "kaleido": case "chevrons": return 1.3;
                default: return 1.0;
            }
        }
        private string real0Shape() { return Settings.Shape; }
        /// <summary>
        /// The order sets the layering: history trail first, the coaster train over it, and the
        /// propeller last. The propeller is drawn only for the gunship shape and only while the
        /// saver is not active.
        /// </summary>
        private void DrawTrail(Graphics g)
        {
            DrawTrailList(g, history);
            DrawCoasterTrain(g);
            if (Settings.Shape == "gunship" && !saverActive) DrawPropeller(g);
        }
        private void DrawPropeller(Graphics g)
        {
            // The propeller is placed 2.4*s ahead of the cursor along the plane angle, offset by
            // 135 degrees. s is Size/24, so a Size of 24 gives s = 1.
            double ang = (planeAng - 135.0) * Math.PI / 180.0;
            double dx = Math.Cos(ang), dy = Math.Sin(ang), s = Settings.Size / 24.0;
            double gx = lastSeenPos.X + dx * 2.4 * s, gy = lastSeenPos.Y + dy * 2.4 * s;
            double hub = 7.0 * s;
            // The spin angle grows by 0.05 radians per millisecond since born.
            double spin = (DateTime.UtcNow - born).TotalMilliseconds * 0.05;
            // The transform only shapes the translucent hub ellipse. It is restored before the
            // blades, which are computed in screen coordinates.
            GraphicsState gs = g.Save(); g.TranslateTransform((float)gx, (float)gy);
            g.RotateTransform((float)((ang * 180.0 / Math.PI) + 90.0));
            using (SolidBrush hb = new SolidBrush(Color.FromArgb(82, 229, 231, 235)))
                g.FillEllipse(hb, (float)(-hub), (float)(-1.3 * s), (float)(2 * hub), (float)(2.6 * s));
            g.Restore(gs);
            using (Pen bp = new Pen(Color.FromArgb(230, 63, 63, 70), (float)Math.Max(1.6, 1.5 * s)) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                for (int b = 0; b < 2; b++) {
                    // Two blades 90° apart, perpendicular to the heading, each have half-length
                    // hub*cos(spin + offset). This foreshortening fakes rotation about the heading
                    // axis.
                    double bt = hub * Math.Cos(spin + b * Math.PI / 2);
                    g.DrawLine(bp, (float)(gx + dy * bt), (float)(gy - dx * bt), (float)(gx - dy * bt), (float)(gy + dx * bt));
                }
            float cap = (float)Math.Max(1.2, 1.2 * s);
            using (SolidBrush yb = new SolidBrush(Color.FromArgb(251, 191, 36)))
                g.FillEllipse(yb, (float)gx - cap, (float)gy - cap, cap * 2, cap * 2);
        }

        /// <summary>
        /// Draws four cars either riding the recent history path or flying after a derail. csN is
        /// the N of the path point the rear car is anchored to, csOff is the distance past that
        /// point, csV is the speed and csT is the previous frame's timestamp. While csFly is set,
        /// the f* arrays carry each car's position, velocity and spin.
        /// </summary>
        private void DrawCoasterTrain(Graphics g)
        {
            bool coaster = Settings.Trail == "coaster" || Settings.Trail == "woodcoaster";
            // Leaving coaster mode or running short of points cancels any flight in progress.
            if (!coaster || history.Count < 3) { csFly = false; return; }
            long now = Stopwatch.GetTimestamp();
            // Window length in milliseconds. For example, Length 10 with a TrailMul of 1 gives 260
            // ms, and points older than 247 ms are dropped below.
            double backLen = (120 + Settings.Length * 14) * TrailMul(Settings.Trail);
            // For example, scale 1 and Width 10 give carLen 22 and a pitch of 26.4 between car
            // positions.
            double scale = DrawScale, carLen = (13.0 + Settings.Width * 0.9 / scale) * scale, pitch = carLen * 1.2;
            int carCount = 4;
            if (csFly) {
                // The frame step is clamped to 0..0.05 seconds so a stalled frame cannot throw the
                // cars far.
                double dt = Math.Min(0.05, Math.Max(0, (double)(now - csT) / Stopwatch.Frequency));
                double flown = (double)(now - fT0) / Stopwatch.Frequency;
                csT = now;
                // Flight lasts 1.8 seconds. Setting csN to -1 afterwards makes the next frame
                // restart from the oldest point.
                if (flown > 1.8) { csFly = false; csN = -1; return; }
                // Alpha stays full until 1.2 seconds, then fades linearly. For example, flown 1.5
                // gives alpha 0.5.
                double alpha = flown < 1.2 ? 1 : Math.Max(0, 1 - (flown - 1.2) / 0.6);
                for (int i = 0; i < carCount; i++) {
                    // Gravity is 1500*scale per second squared, and horizontal drag removes about
                    // 30% of horizontal velocity per second.
                    fVY[i] += 1500 * scale * dt;
                    fVX[i] *= 1 - 0.3 * dt;
                    fX[i] += fVX[i] * dt; fY[i] += fVY[i] * dt;
                    // Heading follows the velocity, plus a wobble and a per-car spin that both
                    // grow with flight time.
                    double rot = Math.Atan2(fVY[i], fVX[i]) + Math.Sin(flown * 6 + i) * 0.15 * flown + fSP[i] * flown * 0.4;
                    DrawCoasterCar(g, fX[i], fY[i], Math.Cos(rot), Math.Sin(rot), i == carCount - 1, false, true, carLen, pitch, i, alpha);
                    // Sparks show for the first 0.5 seconds. Alpha is 204 at launch and about 122
                    // at flown 0.2.
                    if (flown < 0.5) using (SolidBrush sp = new SolidBrush(Color.FromArgb((int)(255 * Math.Min(1, (0.5 - flown) * 1.6)), 253, 224, 71))) {
                        // Three shrinking dots (1.6, 1.2 and 0.8 times scale) trail behind the car
                        // against its velocity.
                        for (int n = 0; n < 3; n++) { double r = (1.6 - n * 0.4) * scale; g.FillEllipse(sp, (float)(fX[i] - fVX[i] * 0.02 * (n + 1) - r), (float)(fY[i] - fVY[i] * 0.02 * (n + 1) - r), (float)(r * 2), (float)(r * 2)); }
                    }
                }
                return;
            }
            // The loop stops at the first point too old for the window, so it relies on history
            // being newest first. Reverse then orders path from the oldest kept point to the
            // newest, the direction the train travels.
            List<PointAge> path = new List<PointAge>();
            for (int i = 0; i < history.Count; i++) {
                double ms = (now - history[i].Time) * 1000.0 / Stopwatch.Frequency;
                if (1 - ms / backLen <= 0.05) break;
                path.Add(history[i]);
            }
            if (path.Count < 3) { csN = -1; return; }
            path.Reverse();
            int start = -1;
            // The anchor is found by N rather than by index, so it survives points being added or
            // aging out between frames. If the anchor has aged out, the train restarts at the
            // oldest point with its offset cleared but keeps its speed.
            if (csN >= 0) for (int i = 0; i < path.Count; i++) if (path[i].N == csN) { start = i; break; }
            if (csN >= 0 && start < 0) { start = 0; csOff = 0; }
            // With no anchor, or with the anchor at the final point, the train restarts from the
            // oldest point at 170*scale speed.
            if (csN < 0 || start > path.Count - 2) {
                start = 0; csN = path[0].N; csOff = 0; csV = 170 * scale; csT = now;
            }
            double dts = Math.Min(0.05, Math.Max(0, (double)(now - csT) / Stopwatch.Frequency));
            csT = now;
            double[] x = new double[carCount], y = new double[carCount], ux = new double[carCount], uy = new double[carCount];
            bool[] found = new bool[carCount];
            double slope = 0; int slopeN = 0;
            // Car i sits csOff + i*pitch along the polyline from start. Car 0 is nearest the old
            // end and car 3 leads toward the newest point. Once one car runs past the end, every
            // later car does too.
            for (int i = 0; i < carCount; i++) {
                double remain = csOff + i * pitch;
                for (int j = start; j < path.Count - 1; j++) {
                    double vx = path[j + 1].P.X - path[j].P.X, vy = path[j + 1].P.Y - path[j].P.Y;
                    double len = Math.Sqrt(vx * vx + vy * vy);
                    if (remain <= len) {
                        // A zero-length segment places the car at its start with heading (1, 0).
                        double t = len > 0 ? remain / len : 0;
                        x[i] = path[j].P.X + vx * t; y[i] = path[j].P.Y + vy * t;
                        ux[i] = len > 0 ? vx / len : 1; uy[i] = len > 0 ? vy / len : 0;
                        found[i] = true;
                        break;
                    }
                    remain -= len;
                }
                if (found[i]) { slope += uy[i]; slopeN++; }
            }
            // slope is the mean vertical heading of the placed cars. Screen y grows downward, so a
            // positive slope means the cars are descending.
            slope = slopeN > 0 ? slope / slopeN : 0;
            bool steep = slope > 0.3;
            // A crash needs both front cars placed, speed above 820*scale, and front headings more
            // than 60° apart (dot product below cos 60° = 0.5).
            bool crashed = found[carCount - 1] && found[carCount - 2] && csV > 820 * scale &&
                ux[carCount - 1] * ux[carCount - 2] + uy[carCount - 1] * uy[carCount - 2] < 0.5;
            // The train derails when the lead car overran the newest point while car 0 was still
            // placed, or when it crashed. Each missing car is extrapolated one pitch ahead of the
            // previous car along that car's heading.
            if ((!found[carCount - 1] && found[0]) || crashed) {
                fX = new double[carCount]; fY = new double[carCount]; fVX = new double[carCount]; fVY = new double[carCount]; fSP = new double[carCount];
                for (int i = 0; i < carCount; i++) {
                    if (!found[i]) { x[i] = x[i - 1] + ux[i - 1] * pitch; y[i] = y[i - 1] + uy[i - 1] * pitch; ux[i] = ux[i - 1]; uy[i] = uy[i - 1]; }
                    fX[i] = x[i]; fY[i] = y[i];
                    // Cars launch at 90% of the track speed along their heading. They fan out
                    // sideways by (i-1.5)*22*scale and get an upward kick of 110 + 25i times
                    // scale. fSP spreads spin from -3.3 to 3.3.
                    fVX[i] = ux[i] * csV * 0.9 + (i - 1.5) * 22 * scale;
                    fVY[i] = uy[i] * csV * 0.9 - (110 + i * 25) * scale;
                    fSP[i] = (i - 1.5) * 2.2;
                }
                csFly = true; fT0 = now; csT = now;
                return;
            }
            for (int i = 0; i < carCount; i++) if (found[i]) DrawCoasterCar(g, x[i], y[i], ux[i], uy[i], i == carCount - 1, i > 0 && found[i - 1], steep, carLen, pitch, i, 1);
            // Slope speeds the train up and 12% per second friction slows it, with speed clamped
            // to 90..1500 times scale. For example, csV 400, slope 0.5 and dts 0.016 give about
            // 412.
            csV += 1600 * scale * slope * dts; csV -= csV * 0.12 * dts; csV = Math.Max(90 * scale, Math.Min(1500 * scale, csV));
            csOff += csV * dts;
            // Whole segments are consumed from csOff to move the anchor forward. The loop stops at
            // path.Count-2, so the anchor never becomes the final point.
            int p = start;
            while (p < path.Count - 2) {
                double vx = path[p + 1].P.X - path[p].P.X, vy = path[p + 1].P.Y - path[p].P.Y;
                double seg = Math.Sqrt(vx * vx + vy * vy);
                if (csOff <= seg) break;
                csOff -= seg; p++;
            }
            csN = path[p].N;
            // If even car 0 could not be placed, the anchor is cleared so the next frame restarts
            // from the oldest point.
            if (!found[0]) csN = -1;
        }
        /// <summary>
        /// Scales the colour's existing alpha by al, truncates it and clamps it to 0..255. For
        /// example, A 200 with al 0.5 gives 100, and al 2 gives 255.
        /// </summary>
        private static Color Fa(double al, Color c) {
            return Color.FromArgb(Math.Max(0, Math.Min(255, (int)(c.A * al))), c);
        }
    }
}
