/*
 * RenderCore draws one overlay frame into a 32bpp premultiplied-ARGB bitmap and pushes it to the
 * layered window, either through PushDirty or through a full UpdateLayeredWindow call. It clears
 * only the union of last frame's and this frame's content rectangles unless a full clear is
 * forced. While effects draw, Settings is temporarily swapped for a scaled copy. The static
 * helpers below clamp, blend and convert colors, and the pen helpers draw lines, stars and Bezier
 * rope pieces with reused pens. The tentacle code seeds per-kind arm chains in TentInitArms, which
 * then pre-runs TentDoStep; each step advances every joint from its previous position toward a
 * swaying target and re-clamps it to a fixed segment length.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Bitmap, canvas, dirty rectangles, last window position and the error counter persist
        /// across calls, so each frame depends on the state the previous frame left behind.
        /// </summary>
        private void RenderCore()
        {
            bool hasContent = HasContent();
            // When there is no content and the last frame was already blank, the window already
            // shows nothing, so the whole redraw and push are skipped.
            if (!hasContent && lastFrameBlank && frame != null) return;
            int w = Math.Max(1, Width), h = Math.Max(1, Height);
            // du holds the count before the increment, so failures 1, 121, 241 and so on are
            // logged, and frames in between fail silently.
            try { if (!TestMode) EnsureLayeredSurface(w, h); } catch (Exception ex) { int du; renderErrors = (du = renderErrors) + 1; if (du % 120 == 0) Log("Overlay surface failed: " + ex); return; }
            // The bitmap is rebuilt when the surface pointer changes, so a recreated DIB section
            // never leaves frame pointing at stale memory.
            if (frame == null || frameBits != dibBits || frame.Width != w || frame.Height != h)
            {
                if (canvas != null) canvas.Dispose();
                if (frame != null) frame.Dispose();
                // With a DIB pointer, the bitmap wraps that memory directly at stride w*4, so
                // drawing lands in the surface itself. Otherwise a separate managed bitmap is used
                // and copied over after drawing.
                frame = dibBits != IntPtr.Zero ? new Bitmap(w, h, w * 4, PixelFormat.Format32bppPArgb, dibBits) : new Bitmap(w, h, PixelFormat.Format32bppPArgb);
                frameBits = dibBits;
                canvas = Graphics.FromImage(frame);
                forceFull = true;
            }
            // Effects are drawn in screen coordinates, so after the window moves, old pixels sit
            // at wrong canvas positions and a full clear is needed.
            if (Left != lastLeft || Top != lastTop) { lastLeft = Left; lastTop = Top; forceFull = true; }
            Rectangle nowDirty = ContentRect(w, h);
            // prevDirty.Width < 0 means there is no previous rectangle; otherwise the union covers
            // both where old content must be erased and where new content will go.
            Rectangle clear = forceFull || prevDirty.Width < 0 ? new Rectangle(0, 0, w, h) : Union(prevDirty, nowDirty);
            forceFull = false;
            Graphics g = canvas;
            g.CompositingMode = CompositingMode.SourceOver;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.ResetClip();
            // If the clear rectangle is empty, the clip stays reset and Clear wipes the whole
            // canvas.
            if (clear.Width > 0 && clear.Height > 0) g.SetClip(clear);
            g.Clear(Color.Transparent);
            lastFrameBlank = !hasContent;
            prevDirty = nowDirty;
            g.ResetTransform();
            // Translating by -Left,-Top lets the draw methods use screen coordinates directly.
            g.TranslateTransform(-Left, -Top);
            Config orig = Settings;
            // The finally block restores the original Settings even if drawing throws, so the
            // scaled copy never outlives this frame.
            Settings = orig.ScaledCopy(DrawScale, Light);
            try
            {
                bool overUs = OverPreview && PointerOverUs();
                if (!overUs)
                {
                    // noHead is true only while trail, tentacles and blade fire draw, and is reset
                    // before DrawHead.
                    noHead = Settings.HeadCursor || Settings.Trail == "globeorbit";
                    DrawTrail(g);
                    DrawTentacles(g);
                    DrawBladeFire(g);
                    noHead = false;
                    // The head is drawn only when head mode or globeorbit is active and neither
                    // pause flag is set.
                    if ((Settings.HeadCursor || Settings.Trail == "globeorbit") && !Paused && !fsPaused) DrawHead(g);
                    DrawParticles(g);
                    DrawClickEffects(g);
                }
            }
            finally { Settings = orig; g.ResetTransform(); }
            // Exceptions while drawing saver artwork are swallowed, and the transform is reset
            // whatever happens.
            if (saverActive && !Settings.HeadCursor)
                try {
                    // An out-of-range animation frame index falls back to CursorArtwork. underArt
                    // is drawn first so it sits beneath the cursor, both offset by the hotspot so
                    // saverPos marks the hotspot.
                    g.TranslateTransform(-Left, -Top); int fi = CurrentArtFrame(); Bitmap cur = fi >= 0 && fi < artFrames.Count ? artFrames[fi] : CursorArtwork; Bitmap under = underArt;
                    if (under != null && cur != null) g.DrawImage(under, saverPos.X - CursorArtworkHotspot.X, saverPos.Y - CursorArtworkHotspot.Y, under.Width, under.Height);
                    if (cur != null) g.DrawImage(cur, saverPos.X - CursorArtworkHotspot.X, saverPos.Y - CursorArtworkHotspot.Y, cur.Width, cur.Height);
                } catch {} finally { g.ResetTransform(); }
            // DrawSharpCursor runs with an identity transform, so it works in canvas coordinates.
            DrawSharpCursor(g);
            POINT dst = new POINT(Left, Top), src = new POINT(0, 0);
            SIZE size = new SIZE(w, h);
            // Format 1 with Alpha 255 is AC_SRC_ALPHA, meaning per-pixel premultiplied alpha at
            // full constant opacity; the flag 2 passed below is ULW_ALPHA.
            BLENDFUNCTION blend = new BLENDFUNCTION { Op = 0, Flags = 0, Alpha = 255, Format = 1 };
            try
            {
                // A synchronous flush makes GDI+ finish writing pixels before they are read or
                // presented.
                g.Flush(FlushIntention.Sync);
                if (!TestMode && frameBits == IntPtr.Zero)
                {
                    // Rows are copied one at a time because the managed bitmap's Stride may differ
                    // from the DIB's packed w*4 row width.
                    BitmapData d = frame.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppPArgb);
                    try { int rowBytes = w * 4; byte[] row = new byte[rowBytes]; for (int r = 0; r < h; r++) { System.Runtime.InteropServices.Marshal.Copy(IntPtr.Add(d.Scan0, r * d.Stride), row, 0, rowBytes); System.Runtime.InteropServices.Marshal.Copy(row, 0, IntPtr.Add(dibBits, r * rowBytes), rowBytes); } } finally { frame.UnlockBits(d); }
                }
                // A full-window UpdateLayeredWindow is attempted only when PushDirty returns
                // false, and the Win32 error is logged only if that fallback also fails.
                if (!TestMode && !PushDirty(dst, size, src, blend, clear, w, h) && !UpdateLayeredWindow(Handle, screenDc, ref dst, ref size, memDc, ref src, 0, ref blend, 2)) Log("UpdateLayeredWindow failed: " + System.Runtime.InteropServices.Marshal.GetLastWin32Error());
            }
            catch (Exception ex)
            {
                // forceFull makes the next frame redraw and push the whole surface rather than
                // trusting partial state.
                forceFull = true; int du; renderErrors = (du = renderErrors) + 1; if (du % 120 == 0) Log("Overlay render failed; retrying: " + ex);
            }
        }

        // ---------- small color / draw helpers ----------
        private static int Cl(double v) { return (int)Math.Max(0, Math.Min(255, Math.Round(v))); }
        /// <summary>
        /// Alpha is a fraction: 0.5 gives Cl(127.5) = 128.
        /// </summary>
        private static Color Al(Color c, double a) { return Color.FromArgb(Cl(a * 255), c.R, c.G, c.B); }
        /// <summary>
        /// The result is always opaque and input alpha is ignored; black to white at t = 0.25 gives
        /// 63.75, which rounds to 64 per channel.
        /// </summary>
        private static Color Mix(Color a, Color b, double t)
        {
            t = Math.Max(0, Math.Min(1, t));
            return Color.FromArgb(255, Cl(a.R + (b.R - a.R) * t), Cl(a.G + (b.G - a.G) * t), Cl(a.B + (b.B - a.B) * t));
        }
        private static Color Hsl(double h, double sat, double lum)
        {
            // This wraps negative hues too: -30 becomes 330, which lands in sector 5 (the default
            // case).
            h = ((h % 360) + 360) % 360;
            // c is chroma; x is the second-largest component, and m lifts all channels to the
            // requested lightness.
            double c = (1 - Math.Abs(2 * lum - 1)) * sat;
            double x = c * (1 - Math.Abs((h / 60.0) % 2 - 1));
            double m = lum - c / 2;
            double r1 = 0, g1 = 0, b1 = 0;
            // Each 60-degree sector assigns c and x to a different pair of channels.
            switch ((int)(h / 60))
            {
                case 0: r1 = c; g1 = x; break;
                case 1: r1 = x; g1 = c; break;
                case 2: g1 = c; b1 = x; break;
                case 3: g1 = x; b1 = c; break;
                case 4: r1 = x; b1 = c; break;
                default: r1 = c; b1 = x; break;
            }
            return Color.FromArgb(255, Cl((r1 + m) * 255), Cl((g1 + m) * 255), Cl((b1 + m) * 255));
        }
        /// <summary>
        /// This returns the fractional part of a scaled sine, a value in [0,1) that is fixed for
        /// each (a, b) pair.
        /// </summary>
        private static double Hh(double a, double b) { double s = Math.Sin(a * 12.9898 + b * 78.233) * 43758.5453; return s - Math.Floor(s); }

        // hsv(h,sat,v) with sat 0..1, v 0..1. Returns an opaque color.
        private static Color Hsv(double h, double sat, double v)
        {
            h = ((h % 360) + 360) % 360;
            // With sat 0.72 and v 1 at hue 0: c = 0.72 and m = 0.28, giving red 255 and green and
            // blue Cl(71.4) = 71.
            double c = v * sat;
            double x = c * (1 - Math.Abs((h / 60.0) % 2 - 1));
            double m = v - c;
            double r1 = 0, g1 = 0, b1 = 0;
            switch ((int)(h / 60))
            {
                case 0: r1 = c; g1 = x; break;
                case 1: r1 = x; g1 = c; break;
                case 2: g1 = c; b1 = x; break;
                case 3: g1 = x; b1 = c; break;
                case 4: r1 = x; b1 = c; break;
                default: r1 = c; b1 = x; break;
            }
            return Color.FromArgb(255, Cl((r1 + m) * 255), Cl((g1 + m) * 255), Cl((b1 + m) * 255));
        }

        // cycling hue derived from branch color, offset by clock
        private Color CycCol(Color c, double clock)
        {
            if (!Settings.Cycle) return c;
            // The hue advances by clock*ColorSpeed/900 degrees; at ColorSpeed 90 and clock 1000
            // that is 100 degrees. The input's own saturation and brightness are replaced.
            return Hsv(c.GetHue() + clock * Settings.ColorSpeed / 900.0, 0.72, 1.0);
        }

        // five-point rotated star
        private static void Star5(Graphics g, Color c, double a, double x, double y, double r, double rot)
        {
            // Very faint shapes are skipped.
            if (a < 0.008) return;
            PointF[] p = new PointF[10];
            for (int i = 0; i < 10; i++)
            {
                // Even points lie on the outer radius and odd points at 45% of it, 36 degrees
                // apart; subtracting PI/2 puts the first tip straight up before rotation.
                double rr = (i % 2 == 0) ? r : r * 0.45;
                double ang = rot - Math.PI / 2 + i * Math.PI / 5;
                p[i] = new PointF((float)(x + Math.Cos(ang) * rr), (float)(y + Math.Sin(ang) * rr));
            }
            g.FillPolygon(SB(Al(c, a)), p);
        }

        // shared round-capped pen for line pieces
        private Pen SP(Color c, double a, double w)
        {
            // A single pen is reused, so each SP call overwrites the color and width a previous
            // caller received.
            if (linePen == null) { linePen = new Pen(Color.White); linePen.StartCap = LineCap.Round; linePen.EndCap = LineCap.Round; linePen.LineJoin = LineJoin.Round; }
            linePen.Color = Al(c, a); linePen.Width = (float)Math.Max(0.1, w); return linePen;
        }
        private void Seg(Graphics g, Color c, double a, double w, double x0, double y0, double x1, double y1)
        {
            if (a < 0.008) return;
            g.DrawLine(SP(c, a, w), (float)x0, (float)y0, (float)x1, (float)y1);
        }
        private void QSeg(Graphics g, Color c, double a, double w, double x0, double y0, double cx, double cy, double x1, double y1)
        {
            if (a < 0.008) return;
            // The quadratic control point (cx, cy) is turned into two cubic control points at two
            // thirds of the way from each endpoint, the exact equivalent curve.
            g.DrawBezier(SP(c, a, w), (float)x0, (float)y0, (float)(x0 + (cx - x0) * 2 / 3), (float)(y0 + (cy - y0) * 2 / 3), (float)(x1 + (cx - x1) * 2 / 3), (float)(y1 + (cy - y1) * 2 / 3), (float)x1, (float)y1);
        }
        private void SegPiece(Graphics g, Color c, double a, double w, double sx, double sy, double mx, double my, double ex, double ey, bool tip)
        {
            if (a < 0.008) return;
            // line-cap pieces, extruded-rope style: interior pieces keep a flat cap so they end in a CLEAN
            // perpendicular cut (no round domes stacking at the joints), and the very tip piece gets a round
            // cap so the rope still terminates smoothly.
            if (piecePen == null) { piecePen = new Pen(Color.White); piecePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round; }
            // Caps are reset on every call because the pen is shared between tip and interior
            // pieces.
            piecePen.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
            piecePen.EndCap = tip ? System.Drawing.Drawing2D.LineCap.Round : System.Drawing.Drawing2D.LineCap.Flat;
            piecePen.Color = Al(c, a); piecePen.Width = (float)Math.Max(0.1, w);
            // The same quadratic-to-cubic conversion is applied, with (mx, my) as the quadratic
            // control point.
            float c1x = (float)(sx + (mx - sx) * 2 / 3), c1y = (float)(sy + (my - sy) * 2 / 3);
            float c2x = (float)(ex + (mx - ex) * 2 / 3), c2y = (float)(ey + (my - ey) * 2 / 3);
            g.DrawBezier(piecePen, (float)sx, (float)sy, c1x, c1y, c2x, c2y, (float)ex, (float)ey);
        }

        // ---------------- TENTACLES ----------------
        // Arms fan out around the cursor. Every arm lags the cursor's motion, trails opposite its
        // direction of travel and sways via moving sine waves.
        private void TentInitArms(string kind, double hx, double hy)
        {
            // Resetting the timestamp and clocks makes the new kind start its own timeline.
            tntKind = kind; tntLast = Stopwatch.GetTimestamp(); tntClk = 0; tntHang = 0;
            // These defaults are all overwritten by the switch; any unlisted kind takes the
            // default branch and becomes a hanging fan.
            int N = 8; int L = 16; double ln = 7; double wd = 5;
            switch (kind)
            {
                case "sentinel": N = 12; L = 16; ln = 7; wd = 5.2; break;
                case "neon": N = 8; L = 18; ln = 6.4; wd = 3.4; break;
                case "octo": N = 8; L = 18; ln = 6.6; wd = 7.0; break;
                case "brass": N = 8; L = 13; ln = 8.0; wd = 6.4; break;
                case "chrome": N = 7; L = 18; ln = 6.8; wd = 7.4; break;
                case "void": N = 9; L = 18; ln = 6.4; wd = 6.0; break;
                case "code": N = 9; L = 17; ln = 6.4; wd = 5.0; break;
                case "lava": N = 8; L = 15; ln = 7.4; wd = 7.6; break;
                case "crystal": N = 8; L = 14; ln = 7.6; wd = 6.0; break;
                case "circuit": N = 9; L = 16; ln = 7.0; wd = 3.0; break;
                default: N = 10; L = 20; ln = 5.8; wd = 2.4; tntHang = 1; break; // aurora
            }
            tntN = N; tntLn = ln; tntWd = wd;
            // tntZ scales with line width: WidthF 8 gives 0.8, and any WidthF below 2.5 is held at
            // 0.25.
            tntZ = Math.Max(0.25, Settings.WidthF / 8.0 * 0.8); tntSeg = ln * tntZ; tntW = wd * tntZ;
            tntHx = tntHpx = hx; tntHy = tntHpy = hy; tntVx = tntVy = 0;
            // The seed comes from the kind name, so reinitializing the same kind reproduces the
            // same phases and frequencies.
            var r = new Random(kind.GetHashCode() ^ 0x5F3759);
            tntT = r.NextDouble() * 100;
            tntArms = new TentArmState[N];
            for (int i = 0; i < N; i++)
            {
                var a = new TentArmState { ph = r.NextDouble() * TAU, ph2 = r.NextDouble() * TAU, ph3 = r.NextDouble() * TAU, fq = 0.55 + r.NextDouble() * 0.75, fq2 = 0.35 + r.NextDouble() * 0.5, amp = 0.45 + r.NextDouble() * 0.55, tw = 0.78 + r.NextDouble() * 0.44, lag = 0.5 + r.NextDouble() * 0.4, x = new double[L], y = new double[L], prevX = new double[L], prevY = new double[L] };
                // Hanging arms store root as a 0..1 position across the fan; the others store an
                // angle spread evenly around the circle with a little jitter.
                a.root = (tntHang > 0) ? (i + 0.5) / N : (double)i / N * TAU + r.NextDouble() * 0.2;
                for (int k = 0; k < L; k++) { a.x[k] = a.prevX[k] = hx; a.y[k] = a.prevY[k] = hy; }
                tntArms[i] = a;
            }
            // pre-settle so arms are already curled/spread on the first drawn frame (no uncurled-bow or down-the-middle tail flash)
            for (int pre = 0; pre < 120; pre++) { TentDoStep(hx, hy); tntClk += 16.667; }
            tntLast = Stopwatch.GetTimestamp();
        }
        private void TentDoStep(double tx, double ty)
        {
            double z = tntZ, t = tntT; bool hang = tntHang > 0;
            // The previous head position is kept so the per-step displacement can be measured.
            tntHpx = tntHx; tntHpy = tntHy; tntHx = tx; tntHy = ty;
            // Velocity is smoothed, moving 20% of the way toward each new displacement.
            tntVx += ((tntHx - tntHpx) - tntVx) * 0.2; tntVy += ((tntHy - tntHpy) - tntVy) * 0.2;
            double spd = Math.Sqrt(tntVx * tntVx + tntVy * tntVy) / z;
            // The atan2 of sin/cos gives the shortest signed turn. The turn rate is 0.05 +
            // spd*0.03, capped at 0.35, so spd 5 turns 20% of the gap.
            if (spd > 0.05) { double want = Math.Atan2(tntVy, tntVx), d = Math.Atan2(Math.Sin(want - tntDir), Math.Cos(want - tntDir)); tntDir += d * Math.Min(0.35, 0.05 + spd * 0.03); }
            // fac reaches 1 at a speed of about 8.3 and blends arms toward trailing behind the
            // motion.
            double trail = tntDir + Math.PI; double fac = Math.Min(1, spd * 0.12); tntBk = fac;
            double trailSin = Math.Sin(trail), trailCos = Math.Cos(trail);
            for (int ai = 0; ai < tntN; ai++)
            {
                var a = tntArms[ai]; int L = a.x.Length; double seg = tntLn * a.tw * z;
                // Hanging arms point down with a fan spread and are rooted up to 15*z to either
                // side; the others point radially from an ellipse around the head.
                double bd, rx, ry; if (hang) { double fan = a.root * 2 - 1; bd = Math.PI / 2 + fan * 0.55 + Math.Sin(t * 0.2 + a.ph) * 0.04; rx = fan * 15 * z; ry = z; } else { bd = a.root + Math.Sin(t * 0.18 + a.ph) * 0.06; rx = Math.Cos(bd) * 10 * z; ry = Math.Sin(bd) * 9 * z; }
                // prevX/prevY hold each joint's previous position. The root joint is pinned to the
                // head plus its offset.
                a.prevX[0] = a.x[0]; a.prevY[0] = a.y[0]; a.x[0] = tntHx + rx; a.y[0] = tntHy + ry;
                double m = Math.Sin(bd), c = Math.Cos(bd);
                // The y term gets a fixed positive bias, 0.3 when hanging and 0.55 otherwise,
                // which tilts every arm downward on screen.
                double want2 = Math.Atan2(m * (1 - fac) + trailSin * fac * 1.2 + (hang ? 0.3 : 0.55), c * (1 - fac) + trailCos * fac * 1.2);
                for (int i = 1; i < L; i++)
                {
                    double f = (double)i / L;
                    // Sway grows toward the tip through f and with speed through fac, and stays at
                    // 12% of full strength while still.
                    double wv = (Math.Sin(t * a.fq * 0.55 - i * 0.3 + a.ph) * a.amp * f * 1.1 + Math.Sin(t * a.fq2 * 0.3 + i * 0.15 + a.ph2) * 0.25 * f + Math.Sin(t * 0.1 + a.ph3) * 0.12) * (0.12 + 0.55 * fac);
                    if (hang) wv *= 0.75; // stiffer sway so the tendrils don't read as floppy slinky spaghetti when held flat
                    double ang = want2 + wv;
                    double tx2 = a.x[i - 1] + Math.Cos(ang) * seg, ty2 = a.y[i - 1] + Math.Sin(ang) * seg;
                    // carry part of last frame's motion plus a lagging pull toward the target; the
                    // hard length clamp below keeps the arm connected.
                    double FX = (a.x[i] - a.prevX[i]) * 0.35, FY = (a.y[i] - a.prevY[i]) * 0.35;
                    a.prevX[i] = a.x[i]; a.prevY[i] = a.y[i];
                    // Each joint keeps 35% of its last motion and closes 8% of the gap to its
                    // target, scaled by the arm's lag.
                    a.x[i] += FX + (tx2 - a.x[i]) * (0.08 * a.lag);
                    // slight downward sag that grows toward the tip
                    a.y[i] += FY + (ty2 - a.y[i]) * (0.08 * a.lag) + 0.02 * f * z;
                    // A zero-length guard avoids dividing by zero before the joint is projected
                    // back to exactly seg from its parent.
                    double ex = a.x[i] - a.x[i - 1], ey = a.y[i] - a.y[i - 1], len = Math.Sqrt(ex * ex + ey * ey); if (len < 1e-6) len = 1;
                    a.x[i] = a.x[i - 1] + ex / len * seg; a.y[i] = a.y[i - 1] + ey / len * seg;
                }
            }
            // Time advances by a fixed 1/60 per step, regardless of real elapsed time.
            tntT += 1.0 / 60.0;
        }
    }
}
