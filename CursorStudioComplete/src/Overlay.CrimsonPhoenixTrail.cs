/*
 * Draws the Crimson Phoenix trail style for the overlay's live cursor preview, working from a list
 * of timestamped cursor points. Each frame walks the point history from the oldest segment to the
 * newest. It fades each segment by its age against a lifetime taken from the settings, and may lay
 * a soft glow stroke under it. For the phoenix style, points whose trArc value passes a size-based
 * threshold spray animated feathers, sparks and flames across the path. On the newest segment it
 * also draws the bird's halo, barbs, tail fin, head, beak, eyes and crest plumes, all timed by the
 * milliseconds since born.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    // =================================================================
    //  Overlay  -  the live preview. Renders the trail behind the cursor.
    // =================================================================
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Expects history ordered newest first, since history[0] is where the head is drawn, and
        /// expects trArc to be indexed the same way as history.
        /// </summary>
        private void DrawTrailList_4(Graphics g, List<PointAge> history)
        {
            double back = TrailBack(Settings.Shape);
            string tr = Settings.Trail;
            // Two points make the first segment, so shorter histories draw nothing.
            if (tr == "none" || IsParticleTrail(tr) || history.Count < 2) return;
            // nowClock is in Stopwatch ticks and measures point ages, while clock is milliseconds
            // since born and sets every animation phase below.
            long nowClock = Stopwatch.GetTimestamp();
            double clock = (DateTime.UtcNow - born).TotalMilliseconds;
            // Example: Length 10 gives 120 + 140 = 260 ms, which is then scaled by the style's
            // TrailMul factor.
            double lifeMs = (120 + Settings.Length * 14) * TrailMul(tr);
            double alphaScale = Settings.TrailOpacity / 100.0;
            double glow = Settings.Glow / 100.0;

            double speedMul = Settings.ColorSpeed / 100.0;

            // Both colours are evaluated once per frame at the same clock, so every segment in a
            // frame shares them.
            Color col1 = CycCol(Settings.TrailColor, clock);
            Color c2 = CycCol(Settings.TrailColor2, clock);

            // Counting down draws the oldest segments first so newer ones paint over them; each
            // segment runs from p (older, index i) to n (newer, index i - 1).
            for (int i = history.Count - 1; i > 0; i--)
            {
                PointAge p = history[i];
                PointAge n = history[i - 1];
                // Age is taken from the newer end; with age 65 ms and lifeMs 260, lf is 0.75, and
                // segments at or past their lifetime are skipped.
                double age = (nowClock - n.Time) * 1000.0 / Stopwatch.Frequency;
                double lf = 1 - (age / lifeMs);
                if (lf <= 0) continue;
                // Pattern styles drop segments by the point counter N; for dash, N 3 to 5, 9 to 11
                // and so on are hidden.
                if (tr == "dash" && (n.N / 3) % 2 == 1) continue;
                if (tr == "echo" && (n.N % 4) != 0) continue;
                if (tr == "beads" && (n.N % 2) != 0) continue;
                if (tr == "footprints" && (n.N % 3) != 0) continue;
                if (tr == "stitch" && (n.N % 3) != 0) continue;
                if (tr == "morse" && (n.N % 6) != 3 && (n.N % 6) != 5) continue;

                // Width shrinks with remaining life but never drops below 0.6.
                double width = Math.Max(0.6, Settings.Width * lf);
                // Alpha stays at full scale until lf falls below 1/1.2, about 0.83, then drops
                // linearly; lf 0.5 gives 0.6 times alphaScale.
                double alpha = alphaScale * Math.Min(1.0, lf * 1.2);
                double mx = p.P.X, my = p.P.Y, ox = n.P.X, oy = n.P.Y;

                Color drawCol = col1;
                // The hue moves with the clock and steps 5 units per point counter, so
                // neighbouring segments show different colours.
                if (tr == "rainbow") drawCol = Hsl(clock * speedMul / 6 + n.N * 5, 0.9, 0.62);
                else if (tr == "gradient") drawCol = Mix(col1, c2, 1.0 - lf);
                // The glow under-stroke is 2.8 widths plus 2 wide and is skipped for comet and in
                // low detail mode.
                if (glow > 0 && tr != "comet" && !lowDetail) Seg(g, drawCol, alpha * glow * 0.4, width * 2.8 + 2, mx, my, ox, oy);

                // Crimson Phoenix: once the trail has travelled far enough, each point sprays a fan
                // of feathers sideways; the newest point carries the bird itself (head, beak, eyes,
                // crest plumes, barbs and a tail fin).
                switch (tr)
                {
                    case "cphoenix":
                        {
                            // The trArc value of the newer end decides whether this point has
                            // earned feathers yet.
                            double arc = trArc[i - 1];
                            // Example: Width 10 gives sz = 9.5 * 1.55, about 14.7, so feathers
                            // begin past an arc of about 35.3 and reach full strength near 57.4.
                            double sz = (Settings.Width * 0.45 + 5) * 1.55;
                            // The heading is measured from the point four places older (clamped to
                            // the oldest) to n, which steadies it against single-sample jitter.
                            double dx = ox - history[Math.Min(history.Count - 1, i + 4)].P.X;
                            double dy = oy - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                            double dq = Math.Sqrt(dx * dx + dy * dy);
                            // If that span is under 1.5, the single segment is used instead;
                            // adding 0.001 keeps the division finite when both are zero length.
                            if (dq < 1.5) { dx = ox - mx; dy = oy - my; dq = Math.Sqrt(dx * dx + dy * dy); }
                            dq += 0.001;
                            // du is the unit heading and dp is it turned a quarter turn, the
                            // across-path direction.
                            double dux = dx / dq, duy = dy / dq, dpx = -duy, dpy = dux;
                            // fade is 0 on a fresh segment and grows as it ages, driving the
                            // feather spread and the ornaments' rules.
                            double fade = 1 - alpha;
                            if (arc > sz * 2.4)
                            {
                                // ramp climbs from 0 at the threshold to 1 once arc is 1.5 sz past
                                // it, so feathers fade in rather than pop.
                                double ramp = Math.Min(1.0, (arc - sz * 2.4) / (sz * 1.5));
                                double pa = alpha * ramp;
                                CxSeg(g, col1, pa * 0.12, sz * (0.3 + 0.6 * alpha), mx, my, ox, oy);
                                // five wing feathers fanned across the path, spreading wider as they age
                                for (int k = 0; k < 5; k++)
                                {
                                    // At fade 0 feathers sit 0.12 sz apart; at fade 1 they are
                                    // 1.62 sz apart, putting the outer two at about plus and minus
                                    // 3.24 sz.
                                    double gap = sz * (0.12 + 1.5 * Math.Pow(fade, 0.85));
                                    double wob = sz * 0.35 * fade;
                                    // Each end's offset uses its own point's counter, so a shared
                                    // point gets the same wobble phase in both segments that touch
                                    // it.
                                    double off = (k - 2) * gap + Math.Sin(n.N * 0.3 - clock * 0.008 + k * 1.3) * wob;
                                    double offP = (k - 2) * gap + Math.Sin(p.N * 0.3 - clock * 0.008 + k * 1.3) * wob;
                                    double ex = ox + dpx * off, ey = oy + dpy * off;
                                    // Colour shifts toward c2 with age, and odd feathers are
                                    // pushed a further 0.2 toward it.
                                    Color fc = Mix(col1, c2, Math.Min(1.0, fade * 1.3 + k % 2 * 0.2));
                                    // A wide faint stroke and a thin bright stroke share the same
                                    // path, giving each feather a soft edge.
                                    CxSeg(g, fc, pa * 0.16, sz * 0.32 * (0.35 + alpha), mx + dpx * offP, my + dpy * offP, ex, ey);
                                    CxSeg(g, fc, pa * 0.95, 0.75, mx + dpx * offP, my + dpy * offP, ex, ey);
                                    // Where (N + k) is a multiple of 3, a small V of barbs points
                                    // back along the path, splayed 0.6 across, growing longer with
                                    // fade.
                                    if ((n.N + k) % 3 == 0)
                                    {
                                        double bl = sz * (0.25 + 0.35 * fade);
                                        CxSeg(g, fc, pa * 0.6, 0.5, ex, ey, ex - dux * bl + dpx * bl * 0.6, ey - duy * bl + dpy * bl * 0.6);
                                        CxSeg(g, fc, pa * 0.6, 0.5, ex, ey, ex - dux * bl - dpx * bl * 0.6, ey - duy * bl - dpy * bl * 0.6);
                                    }
                                    // A rarer eye ornament appears only on older points (fade over
                                    // 0.4) and is turned to lie along the heading.
                                    if ((n.N + k * 4) % 13 == 0 && fade > 0.4)
                                    {
                                        double ang = Math.Atan2(duy, dux);
                                        CxEllF(g, c2, pa * 0.35, ex, ey, ang, sz * 0.5, sz * 0.3);
                                        CxEllS(g, col1, pa, 0.7, ex, ey, ang, sz * 0.5, sz * 0.3);
                                        CxEllS(g, c2, pa * 0.8, 0.55, ex, ey, ang, sz * 0.32, sz * 0.19);
                                        CxDisc(g, col1, pa, ex, ey, sz * 0.13);
                                        CxDisc(g, Color.White, pa, ex, ey, sz * 0.05 + 0.2);
                                    }
                                }
                                if (n.N % 3 == 0)
                                {
                                    // Sparks drift sideways and upward as fade rises, up to 2.4 sz
                                    // above the point, since screen y decreases upward.
                                    double sx = ox + dpx * Math.Sin(n.N * 2.1) * sz * 1.8 * fade + Math.Sin(clock * 0.004 + n.N) * sz * 0.3;
                                    double sy = oy + dpy * Math.Sin(n.N * 2.1) * sz * 1.8 * fade - fade * sz * 2.4;
                                    CxDisc(g, c2, pa * 0.25, sx, sy, sz * 0.18);
                                    CxDisc(g, c2, pa * (0.6 + 0.4 * Math.Sin(clock * 0.02 + n.N)), sx, sy, 0.75);
                                }
                                // The flame shows only while alpha exceeds 0.5; its base is 0.3 sz
                                // wide and its tip flickers up to 1.4 sz times alpha above the
                                // point.
                                if (n.N % 4 == 1 && alpha > 0.5)
                                {
                                    double lg = sz * (0.5 + 0.5 * Math.Sin(clock * 0.02 + n.N)) * alpha;
                                    CxTri(g, c2, pa * 0.6, ox - sz * 0.15, oy, ox + sz * 0.15, oy, ox + Math.Sin(clock * 0.02 + n.N) * sz * 0.2, oy - lg * 1.4);
                                }
                            }
                            // The head is drawn once per frame, on the last iteration, whose
                            // segment ends at history[0].
                            if (i == 1 && !noHead)
                            {
                                // The head heading spans up to seven points and falls back to the
                                // last segment when that span is under 2.
                                double dmx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X;
                                double dmy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                                double dmq = Math.Sqrt(dmx * dmx + dmy * dmy); if (dmq < 2) { dmx = ox - mx; dmy = oy - my; dmq = Math.Sqrt(dmx * dmx + dmy * dmy); }
                                dmq += 0.001;
                                double hux = dmx / dmq, huy = dmy / dmq, hvx = -huy, hvy = hux;
                                // cs uses the same formula as sz, so the bird's scale matches its
                                // feathers.
                                double cs = (Settings.Width * 0.45 + 5) * 1.55;
                                // wr breathes between 0 and 1 with a period of 2π / 0.0075, about
                                // 838 ms.
                                double wr = 0.5 + 0.5 * Math.Sin(clock * 0.0075);
                                double ccx = history[0].P.X, ccy = history[0].P.Y, talpha = Math.Min(1.0, alpha * 1.5);
                                // Barb direction: blend of the longer tail heading and the reversed head heading.
                                double vx = history[Math.Min(history.Count - 1, 17)].P.X - history[0].P.X;
                                double vy = history[Math.Min(history.Count - 1, 17)].P.Y - history[0].P.Y;
                                double vq = Math.Sqrt(vx * vx + vy * vy);
                                // If the tail span is shorter than 2 cs, the reversed heading is
                                // used; the 60/40 blend is then renormalized, with 0.001 guarding
                                // a zero result.
                                if (vq < cs * 2d) { vx = -hux; vy = -huy; vq = 1; }
                                vx /= vq; vy /= vq;
                                vx = vx * 0.6 - hux * 0.4; vy = vy * 0.6 - huy * 0.4;
                                vq = Math.Sqrt(vx * vx + vy * vy) + 0.001;
                                vx /= vq; vy /= vq;
                                // The halo is centred one cs behind the head.
                                double qqx = ccx + hux * cs * (-1d);
                                double qqy = ccy + huy * cs * (-1d);
                                // ---- spoked halo around the body ----
                                for (int qv = 0; qv < 16; qv++) { double A = clock * 0.0008 + qv * 0.3927; double ra = qv % 2 == 0 ? 3.0 : 2.5;
                                    CxSeg(g, c2, talpha * 0.30, 0.55, qqx + Math.Cos(A) * cs * 2.1, qqy + Math.Sin(A) * cs * 2.1, qqx + Math.Cos(A) * cs * ra, qqy + Math.Sin(A) * cs * ra); }
                                CxRing(g, c2, talpha * 0.30, 0.7, qqx, qqy, cs * 2.0);
                                CxDisc(g, c2, talpha * 0.08, qqx, qqy, cs * 2.0);
                                // ---- barbs: three rows per side, flapping on one shared sine ----
                                for (int ks = -1; ks <= 1; ks += 2)             // left then right
                                {
                                    // Barb roots sit 1.3 cs behind the head and 0.35 cs to the
                                    // side chosen by ks.
                                    double isx = ccx + hux * cs * (-1.3) + hvx * cs * (0.35 * ks);
                                    double isy = ccy + huy * cs * (-1.3) + hvy * cs * (0.35 * ks);
                                    for (int ms = 0; ms < 3; ms++)
                                    {
                                        // Row 0 is the longest (8 barbs, reach 5.6), row 1 the
                                        // middle (7, 3.7) and row 2 the shortest (6, 2.1); lean
                                        // sets barb width and fan scales the angular spread.
                                        int count = ms == 1 ? 7 : (ms == 0 ? 8 : 6); double reach = ms == 1 ? 3.7 : (ms == 0 ? 5.6 : 2.1), lean = ms == 1 ? 0.27 : (ms == 0 ? 0.22 : 0.32), fan = ms == 1 ? 0.92 : (ms == 0 ? 1.0 : 0.82);
                                        for (int on = 0; on < count; on++)
                                        {
                                            // rt runs from 0 to 1 along a row, and count - 1 is at
                                            // least 5, so the division is never by zero.
                                            double rt = on / (count - 1.0);
                                            // xx swings the barb from 0.18 rad off the tail
                                            // direction up to 0.18 + (1.1 + 0.55 wr) * fan, about
                                            // 1.83 rad for row 0 at wr = 1; length peaks mid-row,
                                            // where 0.35 + rt * 2.6 reaches π/2 at rt ≈ 0.47.
                                            double xx = 0.18 + rt * (1.1 + 0.55 * wr) * fan, bv = cs * reach * (0.55 + 0.45 * Math.Sin(0.35 + rt * 2.6)) * (0.85 + 0.15 * wr);
                                            double vsx = vx * Math.Cos(xx) + hvx * ks * Math.Sin(xx), vsy = vy * Math.Cos(xx) + hvy * ks * Math.Sin(xx);
                                            // rAmp curls each tip sideways, mirrored by ks, and
                                            // sweeps along the row with the clock.
                                            double rAmp = (0.08 + 0.12 * Math.Sin(clock * 0.006 - rt * 2.4)) * ks;
                                            // a is the tip, b the halfway point with a quarter of
                                            // the curl, and qv, scaled by cAmp, widens the barb
                                            // around b.
                                            double ax = isx + vsx * bv - vsy * bv * rAmp, ay = isy + vsy * bv + vsx * bv * rAmp;
                                            double bx = isx + vsx * bv * 0.5 - vsy * bv * rAmp * 0.25, by = isy + vsy * bv * 0.5 + vsx * bv * rAmp * 0.25;
                                            double qvx = -vsy * ks, qvy = vsx * ks, cAmp = cs * lean;
                                            Color hc = Mix(col1, c2, ms == 1 ? 0.3 : (ms == 0 ? rt * 0.6 + 0.4 : 0.05));
                                            // A bright filled barbule, a fainter backing wedge and
                                            // a dark overlay are stacked to give each barb depth.
                                            CxTri(g, hc, talpha * 0.22, isx, isy, bx + qvx * cAmp, by + qvy * cAmp, ax, ay);   // filled barbule
                                            CxTri(g, hc, talpha * 0.12, isx, isy, bx - qvx * cAmp * 0.7, by - qvy * cAmp * 0.7, ax, ay);  // backing wedge
                                            CxTri(g, Color.FromArgb(12, 10, 24), talpha * 0.25, isx, isy, bx - qvx * cAmp * 0.3, by - qvy * cAmp * 0.3, ax, ay);
                                            if (ms == 0) CxNeon(g, hc, talpha * 0.9, 0.7, bx + qvx * cAmp, by + qvy * cAmp, ax, ay);
                                            else CxSeg(g, hc, talpha * 0.9, 0.7, bx + qvx * cAmp, by + qvy * cAmp, ax, ay);
                                            CxSeg(g, hc, talpha * 0.9, 0.7, isx, isy, bx + qvx * cAmp, by + qvy * cAmp);
                                            CxSeg(g, Color.White, talpha * 0.45, 0.42, isx, isy, ax, ay);                        // thin white spine inside every barb
                                            // Only the long row gets flame tips, shimmering per
                                            // barb and side, plus a soft glow disc.
                                            if (ms == 0)
                                            {
                                                double shim = 0.65 + 0.35 * Math.Sin(clock * 0.03 + on * 2.1 + ks);
                                                CxTri(g, c2, talpha * 0.85, ax + qvx * cAmp * 0.45, ay + qvy * cAmp * 0.45, ax - qvx * cAmp * 0.45, ay - qvy * cAmp * 0.45, ax + vsx * cs * 0.8 * shim, ay + vsy * cs * 0.8 * shim);
                                                CxTri(g, Color.White, talpha * 0.7, ax + qvx * cAmp * 0.18, ay + qvy * cAmp * 0.18, ax - qvx * cAmp * 0.18, ay - qvy * cAmp * 0.18, ax + vsx * cs * 0.4 * shim, ay + vsy * cs * 0.4 * shim);
                                                CxDisc(g, c2, talpha * 0.20, ax, ay, cs * 0.35);
                                            }
                                            if (ms == 2) CxDisc(g, c2, talpha * 0.8, bx, by, 0.65);
                                        }
                                    }
                                }
                                // Points in the head's frame: along the heading and across it, in units of cs.
                                Func<double, double, double> hpx = (along, side) => ccx + hux * cs * along + hvx * cs * side;
                                Func<double, double, double> hpy = (along, side) => ccy + huy * cs * along + hvy * cs * side;
                                // ---- tail fin: dark fan with a bright outline and paired barbs ----
                                double[] fin = { -0.4, 0, -0.6, 0.45, -1.4, 0.62, -2.4, 0.5, -3.2, 0.25, -3.5, 0, -3.2, -0.25, -2.4, -0.5, -1.4, -0.62, -0.6, -0.45 };
                                for (int f = 0; f < fin.Length; f += 2)
                                {
                                    // Wrapping with the modulo joins the last outline point back
                                    // to the first, closing the shape.
                                    int nf = (f + 2) % fin.Length;
                                    // The fin is filled as a fan of triangles from a hub 1.6 cs
                                    // behind the head.
                                    CxTri(g, Color.FromArgb(12, 10, 24), talpha * 0.8, hpx(-1.6, 0), hpy(-1.6, 0), hpx(fin[f], fin[f + 1]), hpy(fin[f], fin[f + 1]), hpx(fin[nf], fin[nf + 1]), hpy(fin[nf], fin[nf + 1]));
                                }
                                for (int f = 0; f < fin.Length; f += 2)
                                {
                                    int nf = (f + 2) % fin.Length;
                                    CxNeon(g, col1, talpha * 1.0, 1.1, hpx(fin[f], fin[f + 1]), hpy(fin[f], fin[f + 1]), hpx(fin[nf], fin[nf + 1]), hpy(fin[nf], fin[nf + 1]));
                                }
                                // Five chevrons run down the fin's midline, from 1.1 to 2.9 cs
                                // behind the head.
                                for (int bi = 0; bi < 5; bi++)
                                {
                                    double ba = -1.1 - bi * 0.45;
                                    CxSeg(g, c2, talpha * 0.7, 0.55, hpx(ba, 0), hpy(ba, 0), hpx(ba - 0.25, 0.35), hpy(ba - 0.25, 0.35));
                                    CxSeg(g, c2, talpha * 0.7, 0.55, hpx(ba, 0), hpy(ba, 0), hpx(ba - 0.25, -0.35), hpy(ba - 0.25, -0.35));
                                }
                                // ---- head: dark fan with a bright outline ----
                                double[] head = { 0.75, 0, 0.4, 0.42, -0.2, 0.5, -0.6, 0.35, -0.7, 0, -0.6, -0.35, -0.2, -0.5, 0.4, -0.42 };
                                for (int f = 0; f < head.Length; f += 2)
                                {
                                    int nf = (f + 2) % head.Length;
                                    CxTri(g, Color.FromArgb(12, 10, 24), talpha * 0.85, hpx(0, 0), hpy(0, 0), hpx(head[f], head[f + 1]), hpy(head[f], head[f + 1]), hpx(head[nf], head[nf + 1]), hpy(head[nf], head[nf + 1]));
                                }
                                for (int f = 0; f < head.Length; f += 2)
                                {
                                    int nf = (f + 2) % head.Length;
                                    CxNeon(g, col1, talpha * 1.0, 1.1, hpx(head[f], head[f + 1]), hpy(head[f], head[f + 1]), hpx(head[nf], head[nf + 1]), hpy(head[nf], head[nf + 1]));
                                }
                                // ---- beak ----
                                CxTri(g, c2, talpha, hpx(0.55, 0.22), hpy(0.55, 0.22), hpx(1.7, 0), hpy(1.7, 0), hpx(0.55, -0.22), hpy(0.55, -0.22));
                                CxTri(g, c2, talpha, hpx(0.55, 0.22), hpy(0.55, 0.22), hpx(1.7, 0), hpy(1.7, 0), hpx(0.55, 0), hpy(0.55, 0));
                                CxNeon(g, c2, talpha, 0.7, hpx(0.55, 0.22), hpy(0.55, 0.22), hpx(1.7, 0), hpy(1.7, 0));
                                CxSeg(g, Color.FromArgb(12, 10, 24), talpha, 0.55, hpx(0.6, 0), hpy(0.6, 0), hpx(1.4, 0), hpy(1.4, 0));
                                // ---- eyes and crest plumes, right side then left ----
                                double[] plumeLen = { 2.0, 2.6, 3.2 }, plumeWide = { 0.35, 0.75, 1.15 };
                                for (int wing = 1; wing >= -1; wing -= 2)
                                {
                                    // Each eye is a glow disc, an ellipse along the heading, a
                                    // white highlight set slightly forward, and a brow line
                                    // running back.
                                    CxDisc(g, c2, talpha * 0.3, hpx(0.15, 0.3 * wing), hpy(0.15, 0.3 * wing), cs * 0.22);
                                    CxEllF(g, c2, talpha, hpx(0.15, 0.3 * wing), hpy(0.15, 0.3 * wing), Math.Atan2(huy, hux), cs * 0.16, cs * 0.08);
                                    CxDisc(g, Color.White, talpha, hpx(0.18, 0.3 * wing), hpy(0.18, 0.3 * wing), cs * 0.04 + 0.2);
                                    CxNeon(g, c2, talpha * 0.7, 0.5, hpx(0.32, 0.3 * wing), hpy(0.32, 0.3 * wing), hpx(-0.3, 0.52 * wing), hpy(-0.3, 0.52 * wing));
                                    for (int pl = 0; pl < 3; pl++)
                                    {
                                        // Fresh locals per iteration give each plume's lambdas
                                        // their own length, width, phase and side.
                                        double len = plumeLen[pl], wide = plumeWide[pl], ph = pl, sd = wing;
                                        // At u = 0 a plume starts 0.3 cs behind and 0.12 cs to the
                                        // side; by u = 1 it reaches len further back and widens by
                                        // wide, with a wave whose amplitude grows with u.
                                        Func<double, double> fx = u => hpx(-0.3 - u * len, sd * (0.12 + u * wide) + Math.Sin(u * 5 - clock * 0.01 + ph) * 0.18 * u);
                                        Func<double, double> fy = u => hpy(-0.3 - u * len, sd * (0.12 + u * wide) + Math.Sin(u * 5 - clock * 0.01 + ph) * 0.18 * u);
                                        CxCurve(g, c2, talpha * 0.25, 1.8, 12, false, fx, fy);
                                        CxCurve(g, Mix(col1, c2, pl * 0.5), talpha * 0.95, 0.7, 12, false, fx, fy);
                                        // tipSide equals the lambdas' side value at u = 1, so the
                                        // pulsing disc sits on the plume's end.
                                        double tipSide = sd * (0.12 + wide) + Math.Sin(5 - clock * 0.01 + ph) * 0.18;
                                        CxDisc(g, c2, talpha * (0.6 + 0.4 * Math.Sin(clock * 0.02 + 2 * pl + (wing > 0 ? 1 : 0))), hpx(-0.3 - len, tipSide), hpy(-0.3 - len, tipSide), 0.85);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
}
