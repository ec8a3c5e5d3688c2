/*
 * Renders the line-style cursor trail one segment at a time from a time-stamped point history
 * whose index 0 is the newest point. DrawTrailList_28 walks from the oldest segment to the newest,
 * so fresher strokes paint over older ones. Each segment's age gives it a freshness value, and
 * that value drives its width, opacity and color. Most styles get a glow pass first, and then a
 * switch draws the style's own shapes; several styles add extra art only on the oldest segment (i
 * == Count - 1) or the newest one (i == 1). All drawing goes through the Cx helpers on the shared
 * Graphics, with colors cycled from the settings by the elapsed clock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        /// <summary>
        /// Each segment joins history[i] (the older point, x0/y0) to history[i - 1] (the newer
        /// point, x1/y1). The method returns at once for the "none" trail, for particle trails and
        /// for histories with fewer than two points, since there is no segment to draw then.
        /// </summary>
        private void DrawTrailList_28(Graphics g, List<PointAge> history)
        {
            double shapeBack = TrailBack(Settings.Shape);
            string trail = Settings.Trail;
            if (trail == "none" || IsParticleTrail(trail) || history.Count < 2) return;
            // now is in Stopwatch ticks, as is PointAge.Time, so dividing their difference by
            // Stopwatch.Frequency and multiplying by 1000 gives an age in milliseconds.
            long now = System.Diagnostics.Stopwatch.GetTimestamp();
            // clock is the number of milliseconds since born, and it drives every animation phase
            // below.
            double clock = (DateTime.UtcNow - born).TotalMilliseconds;
            // life is how long a point stays visible, in ms. Example: Length 10 with a multiplier
            // of 1 gives (120 + 140) = 260 ms.
            double life = (120 + Settings.Length * 14) * TrailMul(trail);
            double op = Settings.TrailOpacity / 100.0;
            double glow = Settings.Glow / 100.0;
            double colorSpeed = Settings.ColorSpeed / 100.0;
            // Both end colors are cycled once per call, so every segment in this frame shares
            // them.
            Color baseCyc = CycCol(Settings.TrailColor, clock);
            Color endCyc = CycCol(Settings.TrailColor2, clock);
            // Counting down draws the oldest segment first and the head segment (i == 1) last, on
            // top of everything else.
            for (int i = history.Count - 1; i > 0; i--)
            {
                PointAge p1 = history[i], p0 = history[i - 1];
                double ageMs = (now - p0.Time) * 1000.0 / System.Diagnostics.Stopwatch.Frequency;
                // k is freshness: 1 for a point just recorded and 0 when its age reaches life.
                // With life at 260 ms, a point 130 ms old gives k = 0.5; points at or past life
                // are skipped.
                double k = 1 - ageMs / life;
                if (k <= 0) continue;
                // Pattern styles thin the segments by the newer point's running number N. For
                // dash, N / 3 groups points in threes, so N 0–2 are drawn and N 3–5 skipped; morse
                // keeps only points with N % 6 of 3 or 5.
                if (trail == "dash" && (p0.N / 3) % 2 == 1) continue;
                if (trail == "echo" && p0.N % 4 != 0) continue;
                if (trail == "beads" && p0.N % 2 != 0) continue;
                if (trail == "footprints" && p0.N % 3 != 0) continue;
                if (trail == "stitch" && p0.N % 3 != 0) continue;
                if (trail == "morse" && p0.N % 6 != 3 && p0.N % 6 != 5) continue;
                // seg narrows with age but never drops below 0.6 px. alpha stays at full op while
                // k ≥ 1/1.2, so the freshest sixth of the life is fully opaque; at k = 0.5, alpha
                // is 0.6 × op.
                double seg = Math.Max(0.6, Settings.Width * k);
                double alpha = op * Math.Min(1, k * 1.2);
                float x0 = p1.P.X, y0 = p1.P.Y, x1 = p0.P.X, y1 = p0.P.Y;
                Color c = baseCyc;
                // rainbow moves the hue input by 5 per point and with the clock. gradient blends
                // baseCyc toward endCyc by 1 - k.
                if (trail == "rainbow")
                    c = Hsl(clock * colorSpeed / 6.0 + p0.N * 5, 0.9, 0.62);
                else if (trail == "gradient")
                    c = Mix(baseCyc, endCyc, 1 - k);
                // The glow is a wide, faint copy under the segment, seg × 2.8 + 2 wide, so a 4 px
                // segment gets 13.2 px of glow. It is left out for comet and in low-detail mode.
                if (glow > 0 && trail != "comet" && !lowDetail)
                    Seg(g, c, alpha * glow * 0.4, seg * 2.8 + 2, x0, y0, x1, y1);
                switch (trail)
                {
                    // dholo draws a ribbon with chevrons, fins and stars along the trail, wisps
                    // and a flame at the tail end, and a detailed creature head with fire breath
                    // at the newest point.
                    case "dholo":
                    {
                        // A flame burst: glow discs at the root, three layers of flickering tongues, rays and rising sparks.
                        void DrawFlame(double fmx, double fmy, double fux, double fuy, double fsize, double fgrow, double fa, double fphase, double fh0, double fh1, double fh2)
                        {
                            // (fmx, fmy) is the flame's root, (fux, fuy) the unit vector it points
                            // along, and (fnx, fny) that vector turned 90 degrees. fL breathes
                            // between about 0.52 and 1.08 of fsize × fgrow through two sines of
                            // different speeds; fphase keeps separate flames from flickering in
                            // step.
                            double fnx = -fuy, fny = fux;
                            double fL = fsize * (0.8 + 0.2 * Math.Sin(clock * 0.011 + fphase) + 0.08 * Math.Sin(clock * 0.037 + fphase)) * fgrow;
                            // fh0, fh1 and fh2 offset one shared hue that turns with the clock,
                            // giving a hot, a warm and a pale tone; pale is also mixed half with
                            // white.
                            Color hot = Hsv(clock * 0.15 + fh0, 0.9, 1);
                            Color warm = Hsv(clock * 0.15 + fh1, 0.75, 1);
                            Color pale = Mix(Hsv(clock * 0.15 + fh2, 0.5, 1), Color.White, 0.5);
                            CxDisc(g, hot, fa * 0.22, fmx, fmy, fsize * 0.14);
                            CxDisc(g, warm, fa * 0.5, fmx, fmy, fsize * 0.06);
                            // Layers 0 and 1 draw three tongues each (left, centre, right) and
                            // layer 2 draws only the centre one, seven tongues in all. Each layer
                            // is 30% shorter than the one before.
                            for (int layer = 0; layer < 3; layer++)
                            {
                                Color lc = layer == 0 ? hot : layer == 1 ? warm : pale;
                                for (int w = -1; w <= 1; w++)
                                {
                                    if (layer == 2 && w != 0) continue;
                                    // spread tilts the side tongues about 0.3 rad off the axis
                                    // with a slight sway. (svx, svy) is the rotated axis and (swx,
                                    // swy) is its normal.
                                    double spread = w * (0.3 + 0.06 * Math.Sin(clock * 0.013 + w + fphase));
                                    double svx = fux * Math.Cos(spread) + fnx * Math.Sin(spread), svy = fuy * Math.Cos(spread) + fny * Math.Sin(spread);
                                    double swx = -svy, swy = svx;
                                    double sw = 0.36;
                                    // Side tongues are 0.62 to 0.82 times the length of the centre
                                    // tongue.
                                    double sln = fL * (1 - layer * 0.3) * (w == 0 ? 1 : 0.72 + 0.1 * Math.Sin(clock * 0.021 + w * 2));
                                    double sfl = clock * 0.03 + layer * 1.3 + w * 2.2 + fphase;
                                    // The sideways wiggle is scaled by sin(t·π), which is 0 at t =
                                    // 0 and at t = 1. Every tongue therefore starts at the root
                                    // and its tip returns to its own axis, while the middle of the
                                    // tongue waves.
                                    Func<double, double> sx = t => fmx + svx * sln * t + swx * sln * sw * Math.Sin(t * Math.PI) * Math.Sin(sfl + t * 6) * 0.5;
                                    Func<double, double> sy = t => fmy + svy * sln * t + swy * sln * sw * Math.Sin(t * Math.PI) * Math.Sin(sfl + t * 6) * 0.5;
                                    // Each tongue is drawn three times: a translucent fill, a
                                    // broad soft stroke, and a thin stroke that is whitened more
                                    // on each later layer.
                                    CxFCurve(g, lc, fa * (0.1 + layer * 0.13), 30, sx, sy);
                                    CxCurve(g, lc, fa * 0.25, 4, 30, true, sx, sy);
                                    CxCurve(g, Mix(lc, Color.White, 0.2 + layer * 0.2), fa, 1.2, 30, true, sx, sy);
                                }
                            }
                            // Five straight rays fan across ±0.3 rad, each about as long as the
                            // flame.
                            for (int r = 0; r < 5; r++)
                            {
                                double roff = (r - 2) * 0.15, rlen = 0.95 + 0.12 * Math.Sin(r * 2.1 + clock * 0.01);
                                double rvx = fux * Math.Cos(roff) + fnx * Math.Sin(roff), rvy = fuy * Math.Cos(roff) + fny * Math.Sin(roff);
                                CxCurve(g, warm, fa * 0.75, 0.65, 14, false, t => fmx + rvx * fL * rlen * t, t => fmy + rvy * fL * rlen * t);
                            }
                            // Each of the eight sparks runs a phase sa from 0 to 1 that wraps
                            // about every 625 ms (1 / 0.0016), with the sparks staggered by 0.131.
                            // A spark rises from 0.2 to 1.35 flame lengths and drifts sideways,
                            // fading and shrinking as sa nears 1. Sparks 0, 3 and 6 also carry a
                            // small spinning square.
                            for (int j = 0; j < 8; j++)
                            {
                                double sa = (clock * 0.0016 + j * 0.131 + fphase) % 1;
                                double drift = Math.Sin(j * 2.39) * 0.32 * sa + Math.Sin(clock * 0.01 + j) * 0.05;
                                double ex = fmx + fux * fL * (0.2 + sa * 1.15) + fnx * fL * drift;
                                double ey = fmy + fuy * fL * (0.2 + sa * 1.15) + fny * fL * drift;
                                CxDisc(g, warm, fa * (1 - sa) * 0.3, ex, ey, 2.8 * (1 - sa * 0.5));
                                CxDisc(g, pale, fa * (1 - sa), ex, ey, 0.9 * (1 - sa * 0.5));
                                if (j % 3 == 0)
                                    CxNeonPoly(g, hot, fa * (1 - sa), 0.55, ex, ey, 4, 2, clock * 0.01 + j);
                            }
                        }

                        // dl is the distance from the head point history[0] to the newer end of
                        // this segment. collide equals the head size hs used below times 1.75,
                        // which is the halo radius, so ribbon parts under the halo are not drawn.
                        // Example: Width 4 gives hs = 10.54 and collide = 18.4 px.
                        double dx = history[0].P.X - x1, dy = history[0].P.Y - y1, dl = Math.Sqrt(dx * dx + dy * dy) + 0.001;
                        double collide = (Settings.Width * 0.45 + 5) * 1.55 * 1.75;
                        if (dl > collide)
                        {
                            // fade ramps the ribbon in over the first 12 px beyond the halo. A
                            // segment end 24.4 px from the head, with collide at 18.4, gets fade
                            // 0.5.
                            double fade = Math.Min(1, (dl - collide) / 12);
                            // The ribbon direction looks up to four points further back to smooth
                            // out jitter, clamped to the oldest point. If that span is under 1.5
                            // px it falls back to the segment itself, and the added 0.001 keeps
                            // the division finite for a zero-length segment.
                            double swx = x1 - history[Math.Min(history.Count - 1, i + 4)].P.X, swy = y1 - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                            double swL = Math.Sqrt(swx * swx + swy * swy);
                            if (swL < 1.5) { swx = x1 - x0; swy = y1 - y0; swL = Math.Sqrt(swx * swx + swy * swy); }
                            swL += 0.001;
                            double vx = swx / swL, vy = swy / swL;
                            double bnx = -vy, bny = vx; // unit normal
                            // ribBW is the ribbon's width scale; it grows with Width, with alpha
                            // and with fade.
                            double ribBW = (Settings.Width * 0.6 + 4.2) * (0.3 + 1.15 * alpha) * (0.35 + 0.65 * fade) * 1.45;
                            // Because tparInE is 0, dniX and dniY are 0, so the offset ends o0 and
                            // o1 fall on the segment ends.
                            double tparInE = 0;
                            double dniX = Math.Sin(-ArcD(history, i - 1) * 0.33 / 6.0 - clock * 0.008) * tparInE,
                                   dniY = Math.Sin(-ArcD(history, i) * 0.33 / 6.0 - clock * 0.008) * tparInE;
                            double o0x = x0 + bnx * dniY, o0y = y0 + bny * dniY;
                            double o1x = x1 + bnx * dniX, o1y = y1 + bny * dniX;
                            double rA = alpha * fade;
                            // The core hue steps 17 per point and slides with the clock. Above
                            // alpha 0.62 the color is blended toward a pale gray, reaching it
                            // fully at 0.92; alpha 0.77, for example, blends halfway. calm below
                            // uses the same ramp.
                            Color core = alpha <= 0.62 ? Hsv(p0.N * 17 - clock * 0.12, 0.85, 1) : Mix(Hsv(p0.N * 17 - clock * 0.12, 0.85, 1), Color.FromArgb(226, 232, 240), Math.Min(1, (alpha - 0.62) / 0.3));
                            // Two thin rails run at ±0.8 ribBW on either side of the centre line.
                            CxNeon(g, core, rA, 1.1, o0x + bnx * ribBW * 0.8, o0y + bny * ribBW * 0.8, o1x + bnx * ribBW * 0.8, o1y + bny * ribBW * 0.8);
                            CxNeon(g, core, rA, 1.1, o0x - bnx * ribBW * 0.8, o0y - bny * ribBW * 0.8, o1x - bnx * ribBW * 0.8, o1y - bny * ribBW * 0.8);
                            double ph2 = p0.N * 0.45 + clock * 0.009;
                            // On points with N % 6 == 1, a pennant curves outward and backward
                            // from the outer rail. Because of sin(alpha·π), flA peaks when alpha
                            // is near 0.5. The pennant's faint broad curve and bright thin curve
                            // share one path, and a straight edge joins the rail to the pennant's
                            // tip.
                            if (p0.N % 6 == 1)
                            {
                                // A pennant streams out from the outer edge.
                                double flA = 0.6 * (0.35 + 1.1 * Math.Sin(alpha * 3.1416)) * 1.3;
                                CxCurve(g, core, rA * 0.2, 3.1, 10, false, t => o1x + bnx * ribBW * (0.8 + flA * t) - vx * ribBW * flA * 1.15 * t + vx * ribBW * 0.15 * Math.Sin(ph2 + t * 3.1416) * t, t => o1y + bny * ribBW * (0.8 + flA * t) - vy * ribBW * flA * 1.15 * t + vy * ribBW * 0.15 * Math.Sin(ph2 + t * 3.1416) * t);
                                CxCurve(g, Mix(core, Hsv(clock * 0.15 + 180, 0.55, 1), 0.45), rA * 0.95, 0.75, 10, false, t => o1x + bnx * ribBW * (0.8 + flA * t) - vx * ribBW * flA * 1.15 * t + vx * ribBW * 0.15 * Math.Sin(ph2 + t * 3.1416) * t, t => o1y + bny * ribBW * (0.8 + flA * t) - vy * ribBW * flA * 1.15 * t + vy * ribBW * 0.15 * Math.Sin(ph2 + t * 3.1416) * t);
                                double fe1x = o1x + bnx * ribBW * (0.8 + flA) - vx * ribBW * flA * 1.15, fe1y = o1y + bny * ribBW * (0.8 + flA) - vy * ribBW * flA * 1.15;
                                CxSeg(g, Mix(core, Hsv(clock * 0.15 + 180, 0.55, 1), 0.3), rA * 0.5, 0.5, o1x + bnx * ribBW * 0.8, o1y + bny * ribBW * 0.8, fe1x, fe1y);
                            }
                            double ribHue = p0.N * 17 - clock * 0.12;
                            double calm = alpha > 0.62 ? Math.Min(1, (alpha - 0.62) / 0.3) : 0;
                            // The ribbon body is a wide faint band plus a whitened strip offset
                            // toward the +normal side. After the chevrons, a white line along the
                            // +normal side is added, growing brighter as calm rises.
                            CxSeg(g, core, rA * 0.32, ribBW * 1.55, o0x, o0y, o1x, o1y);
                            CxSeg(g, Mix(core, Color.White, 0.5), rA * 0.25, ribBW * 0.5, o0x + bnx * ribBW * 0.35, o0y + bny * ribBW * 0.35, o1x + bnx * ribBW * 0.35, o1y + bny * ribBW * 0.35);
                            // Five chevrons cross the ribbon at 0.36 ribBW spacing. Each is two
                            // short strokes from the newer end, angled backward against the travel
                            // direction, with hues stepping 28 apart and fading to pale as calm
                            // rises.
                            for (int kh = -2; kh <= 2; kh++)
                            {
                                double ks = kh * 0.36 * ribBW;
                                Color lo = Mix(Mix(Hsv(ribHue + kh * 28, 0.8, 1), Color.White, 0.3), Color.FromArgb(241, 245, 249), calm);
                                double mx = o1x + bnx * ks, my = o1y + bny * ks;
                                CxSeg(g, lo, rA * 0.85, 0.5, mx, my, mx - vx * ribBW * 0.42 + bnx * ribBW * 0.18, my - vy * ribBW * 0.42 + bny * ribBW * 0.18);
                                CxSeg(g, lo, rA * 0.85, 0.5, mx, my, mx - vx * ribBW * 0.42 - bnx * ribBW * 0.18, my - vy * ribBW * 0.42 - bny * ribBW * 0.18);
                            }
                            CxSeg(g, Color.White, rA * (0.3 + 0.45 * calm), 0.7, o0x + bnx * ribBW * 0.5, o0y + bny * ribBW * 0.5, o1x + bnx * ribBW * 0.5, o1y + bny * ribBW * 0.5);
                            // Even points carry a fin: a triangle from the outer rail out to finL,
                            // about 1.15 to 1.85 ribBW, swept backward.
                            if (p0.N % 2 == 0)
                            {
                                double finL = ribBW * (1.5 + 0.35 * Math.Sin(p0.N * 0.9 + clock * 0.006));
                                Color finC = Mix(Hsv(ribHue + 40, 0.7, 1), Color.White, 0.3 + calm * 0.5);
                                double fax = o1x + bnx * ribBW * 0.85 + vx * ribBW * 0.3, fay = o1y + bny * ribBW * 0.85 + vy * ribBW * 0.3;
                                double fbx = o1x + bnx * ribBW * 0.85 - vx * ribBW * 0.35, fby = o1y + bny * ribBW * 0.85 - vy * ribBW * 0.35;
                                double fcx = o1x + bnx * finL - vx * ribBW * 0.7, fcy = o1y + bny * finL - vy * ribBW * 0.7;
                                CxTri(g, finC, rA * 0.2, fax, fay, fbx, fby, fcx, fcy);
                                CxNeonTri(g, finC, rA, 0.55, fax, fay, fbx, fby, fcx, fcy);
                            }
                            // On points with N % 6 == 3, two triangles 1.0472 rad (60 degrees)
                            // apart form a slowly spinning six-pointed star.
                            if (p0.N % 6 == 3)
                            {
                                CxNeonPoly(g, Hsv(ribHue + 120, 0.7, 1), rA * 0.9, 0.55, o1x, o1y, 3, ribBW * 0.5, clock * 0.003 + p0.N);
                                CxNeonPoly(g, Hsv(ribHue + 240, 0.7, 1), rA * 0.9, 0.55, o1x, o1y, 3, ribBW * 0.5, clock * 0.003 + p0.N + 1.0472);
                            }
                            // Points divisible by four twinkle: the star shows only while this
                            // sine, whose phase differs per point, is above 0.7.
                            if (p0.N % 4 == 0 && Math.Sin(clock * 0.006 + p0.N * 1.3) > 0.7)
                                CxStar4(g, Color.White, rA, o1x + bnx * ribBW * 0.5, o1y + bny * ribBW * 0.5, ribBW * 0.7 + 1, clock * 0.004);
                        }
                        // This block runs on the oldest segment, and only when headPass is false.
                        // The tail gets three wisps that start at the oldest point and bend toward
                        // the newer end (side -1, 0 and +1, the middle one straight), then five
                        // rays pointing away from the trail.
                        if (i == history.Count - 1 && !headPass)
                        {
                            double ndx = x1 - x0, ndy = y1 - y0, dl2 = Math.Sqrt(ndx * ndx + ndy * ndy) + 0.001;
                            double dux = ndx / dl2, duy = ndy / dl2;
                            double someS = (Settings.Width * 0.5 + 4) * 1.2;
                            // fadeIn is at full strength until alpha falls below 1/3, so the tail
                            // art stays bright late into its life.
                            double fadeIn = Math.Min(1, alpha * 3);
                            for (int side = -1; side <= 1; side++)
                            {
                                Color wc = side == 0 ? Hsv(clock * 0.15 + 180, 0.55, 1) : endCyc;
                                CxCurve(g, wc, fadeIn * 0.25, 2.3, 12, false, t => x0 + dux * someS * 2.4 * t - duy * side * someS * 0.9 * Math.Sin(t * 2), t => y0 + duy * someS * 2.4 * t + dux * side * someS * 0.9 * Math.Sin(t * 2));
                                CxCurve(g, wc, fadeIn * 0.85, 0.7, 12, false, t => x0 + dux * someS * 2.4 * t - duy * side * someS * 0.9 * Math.Sin(t * 2), t => y0 + duy * someS * 2.4 * t + dux * side * someS * 0.9 * Math.Sin(t * 2));
                            }
                            // fwd points from the newer end back past the oldest point. The rays
                            // fan out in 0.34 rad steps, and the centre ray is a third longer (2.0
                            // someS against 1.5).
                            double fwd = Math.Atan2(-duy, -dux);
                            for (int ray = 0; ray < 5; ray++)
                            {
                                double ra = fwd + (ray - 2) * 0.34, rc = Math.Cos(ra), rs = Math.Sin(ra);
                                double rl = someS * (1.5 + (ray == 2 ? 0.5 : 0)), rw = someS * 0.26;
                                // Each ray is a kite split along its axis: two faint triangles
                                // from the tail point, outlined by two neon edges running to the
                                // tip.
                                CxTri(g, endCyc, fadeIn * 0.18, x0, y0, x0 + rc * rl * 0.5 - rs * rw, y0 + rs * rl * 0.5 + rc * rw, x0 + rc * rl, y0 + rs * rl);
                                CxTri(g, endCyc, fadeIn * 0.18, x0, y0, x0 + rc * rl * 0.5 + rs * rw, y0 + rs * rl * 0.5 - rc * rw, x0 + rc * rl, y0 + rs * rl);
                                CxNeon(g, endCyc, fadeIn, 0.65, x0 + rc * rl * 0.5 - rs * rw, y0 + rs * rl * 0.5 + rc * rw, x0 + rc * rl, y0 + rs * rl);
                                CxNeon(g, endCyc, fadeIn, 0.65, x0 + rc * rl * 0.5 + rs * rw, y0 + rs * rl * 0.5 - rc * rw, x0 + rc * rl, y0 + rs * rl);
                            }
                            CxDisc(g, Hsv(clock * 0.15 + 180, 0.55, 1), fadeIn * 0.3, x0, y0, someS * 0.6);
                            CxDisc(g, Hsv(clock * 0.15 + 180, 0.55, 1), fadeIn, x0, y0, 1.1);
                        }
                        // The head is drawn on the last iteration, the newest segment, so it sits
                        // on top of the ribbon; it is skipped when noHead is true. With only two
                        // points in history, this block and both oldest-segment blocks run in the
                        // same iteration.
                        if (i == 1 && !noHead)
                        {
                            // The head faces along the recent path, blending a near and a far look-back.
                            Point hp = history[0].P, near = history[Math.Min(history.Count - 1, 7)].P, far = history[Math.Min(history.Count - 1, 17)].P;
                            // The look-back points are 7 and 17 entries back, clamped to the
                            // oldest point.
                            double hdx = hp.X - near.X, hdy = hp.Y - near.Y, hdl = Math.Sqrt(hdx * hdx + hdy * hdy) + 0.001;
                            double fdx = hp.X - far.X, fdy = hp.Y - far.Y, fdl = Math.Sqrt(fdx * fdx + fdy * fdy) + 0.001;
                            if (hdl > 2 && fdl > 2)
                            {
                                // When both look-backs are more than 2 px away, the heading mixes
                                // 55% of the near unit direction with 45% of the far one, scaled
                                // to 20 px so the length check below passes unless the two nearly
                                // cancel. Otherwise the raw near offset is kept, and if that is
                                // under 2 px the newest segment's direction is used.
                                hdx = (hdx / hdl * 0.55 + fdx / fdl * 0.45) * 20;
                                hdy = (hdy / hdl * 0.55 + fdy / fdl * 0.45) * 20;
                            }
                            double hsl = Math.Sqrt(hdx * hdx + hdy * hdy);
                            if (hsl < 2) { hdx = x1 - x0; hdy = y1 - y0; hsl = Math.Sqrt(hdx * hdx + hdy * hdy); }
                            hsl += 0.001;
                            double hux = hdx / hsl, huy = hdy / hsl, hnx = -huy, hny = hux;
                            // hs is the head's unit size: Width 4 gives (1.8 + 5) × 1.55 = 10.54
                            // px.
                            double hs = (Settings.Width * 0.45 + 5) * 1.55;
                            double hcx = hp.X, hcy = hp.Y;
                            double ha = Math.Min(1, alpha * 1.5);
                            Color accent = Hsv(clock * 0.15 + 180, 0.55, 1);
                            Color dark = Color.FromArgb(12, 10, 24);
                            // HX and HY map head coordinates to the screen. a runs along the
                            // heading and b across it, both in units of hs, with the origin at the
                            // newest point. With hs = 10.54, (1.625, 0) lies 17.1 px ahead of the
                            // point.
                            double HX(double a, double b) => hcx + hux * hs * a + hnx * hs * b;
                            double HY(double a, double b) => hcy + huy * hs * a + hny * hs * b;

                            // Halo ring behind the head.
                            double rx = HX(-0.7, 0), ry = HY(-0.7, 0);
                            // The halo is centred 0.7 hs behind the point. It has two rings, two
                            // triangles half a turn apart that form a six-pointed star turning
                            // slowly against the clock, and twelve ticks every 30 degrees (0.5236
                            // rad).
                            CxRing(g, accent, ha * 0.3, 0.7, rx, ry, hs * 1.75);
                            CxRing(g, baseCyc, ha * 0.16, 0.55, rx, ry, hs * 2.1);
                            CxNeonPoly(g, baseCyc, ha * 0.2, 0.55, rx, ry, 3, hs * 1.7, -clock * 0.0012);
                            CxNeonPoly(g, accent, ha * 0.14, 0.5, rx, ry, 3, hs * 1.7, -clock * 0.0012 + 3.1416);
                            for (int tk = 0; tk < 12; tk++)
                            {
                                // Every third tick is longer, reaching 2.25 hs instead of 1.95,
                                // and carries a dot.
                                double ta = clock * 0.001 + tk * 0.5236, tr = tk % 3 == 0 ? 2.25 : 1.95;
                                CxSeg(g, accent, ha * 0.4, 0.55, rx + Math.Cos(ta) * hs * 1.75, ry + Math.Sin(ta) * hs * 1.75, rx + Math.Cos(ta) * hs * tr, ry + Math.Sin(ta) * hs * tr);
                                if (tk % 3 == 0)
                                    CxDisc(g, accent, ha * 0.6, rx + Math.Cos(ta) * hs * 2.35, ry + Math.Sin(ta) * hs * 2.35, 0.7);
                            }
                            // The neck runs from a = -0.8 to -1.9: a soft tinted band, a dark core
                            // and two neon edges.
                            CxSeg(g, baseCyc, ha * 0.15, hs * 1.3, HX(-0.8, 0), HY(-0.8, 0), HX(-1.9, 0), HY(-1.9, 0));
                            CxSeg(g, dark, ha * 0.6, hs * 0.75, HX(-0.8, 0), HY(-0.8, 0), HX(-1.9, 0), HY(-1.9, 0));
                            CxNeon(g, baseCyc, ha, 0.85, HX(-0.8, 0.38), HY(-0.8, 0.38), HX(-2, 0.42), HY(-2, 0.42));
                            CxNeon(g, baseCyc, ha, 0.85, HX(-0.8, -0.38), HY(-0.8, -0.38), HX(-2, -0.42), HY(-2, -0.42));
                            // Three strands per side trail backward, spreading wider toward their
                            // ends through the (1 + t) term and waving with the clock. Each strand
                            // is a soft stroke under a thin one.
                            for (int side = 1; side >= -1; side -= 2)
                            {
                                for (int strand = 0; strand < 3; strand++)
                                {
                                    Color tc = Mix(baseCyc, accent, strand * 0.5);
                                    Func<double, double> strandX = t => HX(-0.9 - 1.1 * t, side * (0.3 + 0.2 * strand) * (1 + t) + 0.15 * Math.Sin(clock * 0.008 + t * 4 + strand));
                                    Func<double, double> strandY = t => HY(-0.9 - 1.1 * t, side * (0.3 + 0.2 * strand) * (1 + t) + 0.15 * Math.Sin(clock * 0.008 + t * 4 + strand));
                                    CxCurve(g, tc, ha * 0.22, 1.9, 12, false, strandX, strandY);
                                    CxCurve(g, tc, ha * 0.85, 0.65, 12, false, strandX, strandY);
                                }
                            }

                            // Shell: a dark fan, a tinted fan, a neon rim and white seams.
                            CxDisc(g, baseCyc, ha * 0.18, HX(0.1, 0), HY(0.1, 0), hs * 1.15);
                            // rimA and rimB are the eight shell outline points in head
                            // coordinates, ordered around the outline. Point 0 is the nose at a =
                            // 1.625 and point 4 is the rear; points r and 8 - r mirror each other
                            // across the axis.
                            double[] rimA = { 1.625, 0.6875, -0.25, -1.1875, -1.3125, -1.1875, -0.25, 0.6875 };
                            double[] rimB = { 0, 0.525, 0.775, 0.45, 0, -0.45, -0.775, -0.525 };
                            for (int r = 0; r < 8; r++)
                            {
                                // r2 wraps 7 back to 0, so the eighth triangle closes the fan.
                                int r2 = (r + 1) % 8;
                                CxTri(g, dark, ha * 0.85, HX(0, 0), HY(0, 0), HX(rimA[r], rimB[r]), HY(rimA[r], rimB[r]), HX(rimA[r2], rimB[r2]), HY(rimA[r2], rimB[r2]));
                            }
                            for (int r = 0; r < 8; r++)
                            {
                                int r2 = (r + 1) % 8;
                                // The tinted fan starts slightly forward, at a = 0.2. The two
                                // triangles touching the nose (r = 0 and r = 7) are more than
                                // twice as opaque as the rest.
                                CxTri(g, baseCyc, ha * (r == 0 || r == 7 ? 0.22 : 0.1), HX(0.2, 0), HY(0.2, 0), HX(rimA[r], rimB[r]), HY(rimA[r], rimB[r]), HX(rimA[r2], rimB[r2]), HY(rimA[r2], rimB[r2]));
                            }
                            for (int r = 0; r < 8; r++)
                            {
                                int r2 = (r + 1) % 8;
                                CxNeon(g, baseCyc, ha, 1.1, HX(rimA[r], rimB[r]), HY(rimA[r], rimB[r]), HX(rimA[r2], rimB[r2]), HY(rimA[r2], rimB[r2]));
                            }
                            void Seam(double a0, double b0, double a1, double b1)
                            {
                                CxSeg(g, Color.White, ha * 0.32, 0.42, HX(a0, b0), HY(a0, b0), HX(a1, b1), HY(a1, b1));
                            }
                            // The seams run from rim points to the midline: one along the axis
                            // from nose to rear, then mirrored pairs from points 1 and 7, 2 and 6,
                            // and 3 and 5.
                            Seam(1.625, 0, -1.3125, 0);
                            Seam(0.6875, 0.525, -0.25, 0);
                            Seam(0.6875, -0.525, -0.25, 0);
                            Seam(-0.25, 0.775, -0.25, 0);
                            Seam(-0.25, -0.775, -0.25, 0);
                            Seam(-1.1875, 0.45, -0.6875, 0);
                            Seam(-1.1875, -0.45, -0.6875, 0);

                            // Horns and eyes, one set per side.
                            for (int side = 1; side >= -1; side -= 2)
                            {
                                // side is +1 and then -1, which mirrors b. Each side gets a main
                                // horn and two branches with white tips, a brow curve, and an eye
                                // ellipse turned 0.25 rad outward from the heading with two white
                                // glints.
                                CxNeon(g, accent, ha, 0.85, HX(-0.75, 0.52 * side), HY(-0.75, 0.52 * side), HX(-2, 1.15 * side), HY(-2, 1.15 * side));
                                CxNeon(g, accent, ha, 0.7, HX(-1.2, 0.75 * side), HY(-1.2, 0.75 * side), HX(-1.45, 1.35 * side), HY(-1.45, 1.35 * side));
                                CxNeon(g, accent, ha, 0.65, HX(-1.65, 0.98 * side), HY(-1.65, 0.98 * side), HX(-2.05, 0.7 * side), HY(-2.05, 0.7 * side));
                                CxDisc(g, Color.White, ha, HX(-2, 1.15 * side), HY(-2, 1.15 * side), 0.65);
                                CxDisc(g, Color.White, ha * 0.8, HX(-1.45, 1.35 * side), HY(-1.45, 1.35 * side), 0.5);
                                CxCurve(g, accent, ha * 0.8, 0.55, 14, false, t => HX(-0.2 + 0.9 * t, side * (0.55 + 0.1 * Math.Sin(t * Math.PI))), t => HY(-0.2 + 0.9 * t, side * (0.55 + 0.1 * Math.Sin(t * Math.PI))));
                                CxDisc(g, accent, ha * 0.3, HX(0.3, 0.34 * side), HY(0.3, 0.34 * side), hs * 0.3);
                                // The eye is filled here. Its dark pupil is drawn in the next loop
                                // at the same centre, so the pupil lands on top of this fill.
                                CxEllF(g, accent, ha, HX(0.3, 0.34 * side), HY(0.3, 0.34 * side), Math.Atan2(huy, hux) + 0.25 * side, hs * 0.24 + 0.3, hs * 0.09 + 0.2);
                                CxDisc(g, Color.White, ha, HX(0.36, 0.34 * side), HY(0.36, 0.34 * side), hs * 0.04 + 0.2);
                                CxDisc(g, Color.White, ha * 0.7, HX(1.3, 0.14 * side), HY(1.3, 0.14 * side), hs * 0.035 + 0.15);
                            }

                            // Teeth, gill fins, a leg and the pupil on each side.
                            for (int side = 1; side >= -1; side -= 2)
                            {
                                // Five teeth per side step back 0.24 hs at a time from a = 1.45.
                                // Each is a small white triangle reaching toward the midline.
                                for (int tooth = 0; tooth < 5; tooth++)
                                {
                                    double ta = 1.45 - tooth * 0.24;
                                    CxTri(g, Color.White, ha * 0.85, HX(ta, 0.12 * side), HY(ta, 0.12 * side), HX(ta - 0.12, 0.16 * side), HY(ta - 0.12, 0.16 * side), HX(ta - 0.06, 0.02 * side), HY(ta - 0.06, 0.02 * side));
                                }
                                CxNeon(g, baseCyc, ha * 0.7, 0.55, HX(1.55, 0.1 * side), HY(1.55, 0.1 * side), HX(0.2, 0.42 * side), HY(0.2, 0.42 * side));
                                for (int fin = 0; fin < 3; fin++)
                                {
                                    // Three gill fins step backward and inward, each a neon
                                    // triangle that flares 0.3 further outward.
                                    double fa0 = -0.23 - fin * 0.32, fb0 = 0.74 - fin * 0.12;
                                    CxNeonTri(g, accent, ha, 0.55, HX(fa0, fb0 * side), HY(fa0, fb0 * side), HX(fa0 - 0.24, fb0 * 0.97 * side), HY(fa0 - 0.24, fb0 * 0.97 * side), HX(fa0 - 0.4, (fb0 + 0.3) * side), HY(fa0 - 0.4, (fb0 + 0.3) * side));
                                }
                                Color legC = Mix(baseCyc, accent, 0.5);
                                // The leg is three neon strokes fanning from one hip point at (-1,
                                // 0.5), with a faint web filling the span between the outer two.
                                CxNeon(g, legC, ha * 0.9, 0.55, HX(-1, 0.5 * side), HY(-1, 0.5 * side), HX(-1.5, 0.75 * side), HY(-1.5, 0.75 * side));
                                CxNeon(g, legC, ha * 0.9, 0.55, HX(-1, 0.5 * side), HY(-1, 0.5 * side), HX(-1.65, 1.03 * side), HY(-1.65, 1.03 * side));
                                CxNeon(g, legC, ha * 0.9, 0.55, HX(-1, 0.5 * side), HY(-1, 0.5 * side), HX(-1.8, 1.31 * side), HY(-1.8, 1.31 * side));
                                CxTri(g, baseCyc, ha * 0.2, HX(-1, 0.5 * side), HY(-1, 0.5 * side), HX(-1.5, 0.75 * side), HY(-1.5, 0.75 * side), HX(-1.8, 1.31 * side), HY(-1.8, 1.31 * side));
                                CxEllF(g, dark, ha, HX(0.3, 0.34 * side), HY(0.3, 0.34 * side), Math.Atan2(huy, hux) + 0.25 * side, hs * 0.035 + 0.12, hs * 0.075 + 0.15);
                            }

                            // Pulsing core.
                            double tw = 0.6 + 0.4 * Math.Sin(clock * 0.006);
                            // tw swings between 0.2 and 1.0 with the clock, pulsing the core glow
                            // and its white centre; the square between them turns with the
                            // heading.
                            CxDisc(g, accent, ha * 0.3 * tw, HX(-0.4, 0), HY(-0.4, 0), hs * 0.32);
                            CxNeonPoly(g, accent, ha, 0.65, HX(-0.4, 0), HY(-0.4, 0), 4, hs * 0.17, Math.Atan2(huy, hux));
                            CxDisc(g, Color.White, ha * tw, HX(-0.4, 0), HY(-0.4, 0), hs * 0.06 + 0.25);

                            // Fire breath: fades in quickly after a breath starts and out again after about a second.
                            double since = clock - BreathClock;
                            // breath is a ramp up over the first 70 ms multiplied by a ramp down
                            // from 720 to 1100 ms after BreathClock. For example, since = 900
                            // gives 1 × 200/380 ≈ 0.53. breath is 0 when since is negative or past
                            // 1100 ms.
                            double breath = Math.Min(1, Math.Max(0, since) / 70) * Math.Max(0, Math.Min(1, (1100 - since) / 380));
                            // The breath flame is rooted just past the nose at a = 1.7 and points
                            // along the heading. It is 6.5 hs long and grows from 35% to full size
                            // over its first 200 ms.
                            if (breath > 0.01)
                                DrawFlame(HX(1.7, 0), HY(1.7, 0), hux, huy, hs * 6.5, 0.35 + 0.65 * Math.Min(1, Math.Max(0, since) / 200), ha * breath, 0, 0, 70, 140);
                        }
                        // Back on the oldest segment, which is drawn first, a smaller flame starts
                        // at the oldest point and points away from the trail, with its own phase
                        // and cooler hue offsets. Later segments paint over it.
                        if (i == history.Count - 1 && !headPass)
                        {
                            double hl = Math.Sqrt((x0 - x1) * (x0 - x1) + (y0 - y1) * (y0 - y1)) + 0.001;
                            DrawFlame(x0, y0, (x0 - x1) / hl, (y0 - y1) / hl, (Settings.Width * 0.45 + 5) * 3.2, 1, Math.Min(1, alpha * 3), 2.1, 200, 270, 330);
                        }
                        break;
                    }
                    case "globeorbit":
                    {
                        // globeorbit draws each segment as a soft wide stroke with a thin whitened
                        // core. Every third point adds a four-point star pushed across the path by
                        // (Hh(p0.N, 2) - 0.5) × 2.6 Width; its tint, size and spin come from other
                        // Hh values, alpha and the clock.
                        double dx = x1 - x0, dy = y1 - y0, dl = Math.Sqrt(dx * dx + dy * dy) + 0.001;
                        double ux = dx / dl, uy = dy / dl;
                        CxSeg(g, baseCyc, alpha * 0.16, Settings.Width * 1.1 + 2, x0, y0, x1, y1);
                        CxSeg(g, Mix(baseCyc, Color.White, 0.55), alpha * 0.6, Settings.Width * 0.22 + 0.6, x0, y0, x1, y1);
                        if (p0.N % 3 == 0)
                        {
                            double off = (Hh(p0.N, 2) - 0.5) * Settings.Width * 2.6;
                            CxStar4(g, Mix(endCyc, Color.White, Hh(p0.N, 3) * 0.6), alpha,
                                x1 + (-uy) * off, y1 + (ux) * off, (1.4 + Hh(p0.N, 4) * 2.4) * 1.0 * (0.35 + alpha * 0.65), clock * 0.003 + p0.N);
                        }
                        // The orbits are added only once, around the newest point, and only when
                        // noHead is false.
                        if (i != 1 || noHead) break;
                        double rad = Settings.Size * 0.55 + 6;
                        for (int s = 0; s < 3; s++)
                        {
                            // Three tilted elliptical orbits have tilts of 0.45, 1.5 and 2.55 rad,
                            // radii of 1.2, 1.54 and 1.88 × rad, and height ratios of 0.3, 0.38
                            // and 0.46. With Size 20, rad is 17, so the first orbit measures 20.4
                            // by 6.1 px.
                            double tilt = 0.45 + s * 1.05, R = rad * (1.2 + s * 0.34), ry = R * (0.3 + 0.08 * s);
                            double cosT = Math.Cos(tilt), sinT = Math.Sin(tilt);
                            // The middle orbit runs the other way. clip is each body's angle on
                            // its ellipse; it moves more slowly on outer orbits, and the bodies
                            // start 2.1 rad apart.
                            int dr = s == 1 ? -1 : 1;
                            double clip = clock * (0.0021 - s * 0.0004) * dr + s * 2.1;
                            CxEllS(g, Mix(baseCyc, Color.White, 0.35), alpha * 0.3, 1.1, x1, y1, tilt, R, ry);
                            // Seven trailing discs lag behind each body in 0.11 rad steps, each
                            // fainter and smaller than the last; the seventh has alpha × 0.095 and
                            // radius 0.62. Each local ellipse point is rotated by tilt into screen
                            // space.
                            for (int j = 1; j < 8; j++)
                            {
                                double aa = clip - j * 0.11 * dr;
                                double xx = Math.Cos(aa) * R, yy = Math.Sin(aa) * ry;
                                CxDisc(g, s == 0 ? endCyc : (s == 1 ? baseCyc : Color.White),
                                    alpha * (0.55 - j * 0.065),
                                    x1 + xx * cosT - yy * sinT, y1 + xx * sinT + yy * cosT, (2.3 - j * 0.24) * 1.0);
                            }
                            double cc = Math.Cos(clip) * R, ss = Math.Sin(clip) * ry;
                            double xrot = x1 + cc * cosT - ss * sinT, yrot = y1 + cc * sinT + ss * cosT;
                            if (s == 0)
                            {
                                // Moon
                                CxDisc(g, Color.FromArgb(226, 232, 240), alpha * 0.25, xrot, yrot, 6.0);
                                CxDisc(g, Color.FromArgb(226, 232, 240), alpha, xrot, yrot, 3.6);
                                CxDisc(g, Color.FromArgb(148, 163, 184), alpha, xrot + 1.1, yrot - 0.8, 1.1);
                                CxDisc(g, Color.FromArgb(148, 163, 184), alpha, xrot - 1.2, yrot + 1.1, 0.7);
                            }
                            else if (s == 1)
                            {
                                // Satellite with a red blink.
                                CxSeg(g, Color.FromArgb(56, 189, 248), alpha, 2.4f, xrot - 5.5, yrot, xrot - 1.8, yrot);
                                CxSeg(g, Color.FromArgb(56, 189, 248), alpha, 2.4f, xrot + 1.8, yrot, xrot + 5.5, yrot);
                                CxDisc(g, Color.FromArgb(250, 204, 21), alpha, xrot, yrot, 2.2);
                                CxDisc(g, Color.White, alpha, xrot - 0.6, yrot - 0.6, 0.8);
                                // The red light is on for 400 ms and then off for 400 ms, in turn.
                                if (Math.Floor(clock / 400) % 2 == 0)
                                    CxDisc(g, Color.FromArgb(239, 68, 68), alpha, xrot, yrot - 3, 0.8);
                            }
                            else
                            {
                                // Chaser.
                                double dxe = -Math.Sin(clip) * R * dr, dye = Math.Cos(clip) * ry * dr;
                                // The chaser faces its direction of motion. The ellipse
                                // derivative, multiplied by dr for the reversed orbit, is rotated
                                // by the tilt and normalized; the triangle's tip points along it
                                // and a faint streak trails 4 to 14 px behind.
                                double tdx = dxe * cosT - dye * sinT, tdy = dxe * sinT + dye * cosT;
                                double tl = Math.Sqrt(tdx * tdx + tdy * tdy) + 0.001;
                                double ex = tdx / tl, ey = tdy / tl;
                                CxTri(g, Color.White, alpha, xrot + ex * 4.5, yrot + ey * 4.5,
                                    xrot - ex * 2 - ey * 4, yrot - ey * 2 + ex * 4, xrot - ex * 2 + ey * 4, yrot - ey * 2 - ex * 4);
                                CxSeg(g, Color.FromArgb(239, 68, 68), alpha, 1.4f, xrot - ex * 3.5, yrot - ey * 3.5, xrot + ex * 1, yrot + ey * 1);
                                CxSeg(g, Color.White, alpha * 0.35, 1, xrot - ex * 4, yrot - ey * 4, xrot - ex * 14, yrot - ey * 14);
                            }
                        }
                        break;
                    }
                    case "babysteps":
                    {
                        // babysteps puts a footprint on every fourth point, alternating sides.
                        // Points with N % 8 == 0 go to the +normal side in the start color, and
                        // those with N % 8 == 4 go to the -normal side in the end color.
                        if (p0.N % 4 != 0) break;
                        double vx = x1 - x0, vy = y1 - y0, vl = Math.Sqrt(vx * vx + vy * vy) + 0.001;
                        double ux = vx / vl, uy = vy / vl;     // unit along travel
                        double nx = -uy, ny = ux;
                        // Footprints alternate sides from one step to the next.
                        double side = p0.N % 8 == 0 ? 1 : -1;
                        // foot is the footprint's size unit; Width 4 gives 4 px. The sole ellipse
                        // is aligned with travel, and three toes sit ahead of it, the middle one
                        // reaching 1.85 foot forward and the outer ones 1.63.
                        double foot = Settings.Width * 0.35 + 2.6;
                        double fx = x1 + nx * side * foot * 1.1, fy = y1 + ny * side * foot * 1.1;
                        Color fc = side > 0 ? baseCyc : endCyc;
                        CxEllF(g, fc, alpha, fx, fy, Math.Atan2(uy, ux), foot * 1.25, foot * 0.72);
                        for (int toe = 0; toe < 3; toe++)
                        {
                            double reach = 1.85 - Math.Abs(toe - 1) * 0.22;
                            CxDisc(g, fc, alpha, fx + ux * foot * reach + nx * (toe - 1) * foot * 0.52, fy + uy * foot * reach + ny * (toe - 1) * foot * 0.52, foot * (toe == 1 ? 0.34 : 0.29));
                        }
                        break;
                    }
                    case "stroll":
                    {
                        // stroll puts a dot on even points, its color blended between the two
                        // trail colors by freshness k. Every seventh point also grows a flower on
                        // a stem.
                        if (p0.N % 2 == 0)
                            CxDisc(g, Mix(endCyc, baseCyc, k), alpha, x1, y1, Settings.Width * 0.22 + 1.2);
                        if (p0.N % 7 != 0) break;
                        double vx = x1 - x0, vy = y1 - y0, vl = Math.Sqrt(vx * vx + vy * vy) + 0.001;
                        double nx = -vy / vl, ny = vx / vl;
                        // The flower side alternates: points with N % 14 == 0 go on one side and
                        // those with N % 14 == 7 on the other.
                        int side = (p0.N % 14 == 0) ? 1 : -1;
                        // fade makes flowers grow as they age. A new point (k = 1) starts at 0.2,
                        // and the flower reaches full size once k drops to 0.8.
                        double fade = Math.Min(1, (1 - k) * 4 + 0.2);
                        double cx0 = x1 + nx * side * (Settings.Width * 1.2 + 6), cy0 = y1 + ny * side * (Settings.Width * 1.2 + 6);
                        double petalR = (Settings.Width * 0.35 + 2.4) * fade;
                        CxSeg(g, Color.FromArgb(70, 170, 80), alpha, 1.5f, x1, y1, cx0, cy0);
                        // Five petals sit 72 degrees (1.2566 rad) apart, rotated by N. Every 21st
                        // point, which is also a multiple of 7, has yellow petals.
                        for (int j = 0; j < 5; j++)
                            CxDisc(g, p0.N % 21 == 0 ? Color.FromArgb(255, 214, 80) : baseCyc,
                                alpha, cx0 + Math.Cos(j * 1.2566 + p0.N) * petalR, cy0 + Math.Sin(j * 1.2566 + p0.N) * petalR, petalR * 0.62);
                        CxDisc(g, Color.White, alpha, cx0, cy0, petalR * 0.45);
                        break;
                    }
                    case "compass":
                    {
                        // compass draws dashes on N 0–1 of every four points and skips N 2–3.
                        // Every eighth point carries a compass rose: two four-point stars turned
                        // 45 degrees apart around a small disc.
                        if (Math.Floor(p0.N / 2.0) % 2 == 0)
                            CxSeg(g, baseCyc, alpha * 0.8, Settings.Width * 0.22 + 1, x0, y0, x1, y1);
                        if (p0.N % 8 != 0) break;
                        double rad = Settings.Width * 0.9 + 6;
                        double star = clock * 0.002 + p0.N * 0.4;
                        CxStar4(g, endCyc, alpha, x1, y1, rad, star);
                        CxStar4(g, Color.White, alpha, x1, y1, rad * 0.55, star + Math.PI / 4);
                        CxDisc(g, baseCyc, alpha, x1, y1, rad * 0.14);
                        break;
                    }
                    case "blaze":
                    {
                        // Flame: a red-orange glow, an orange body and a pale yellow core,
                        // widest at the fresh front, with drifting embers.
                        double bw = Settings.Width * (0.5 + 1.4 * k) + 1.5;
                        // bw shrinks from 1.9 Width + 1.5 on fresh segments to 0.5 Width + 1.5 on
                        // old ones (9.1 to 3.5 px at Width 4). Three strokes stack from a wide
                        // faint red-orange glow down to a narrow pale core.
                        CxSeg(g, Color.FromArgb(255, 80, 30), alpha * 0.35, bw * 1.8f, x0, y0, x1, y1);
                        CxSeg(g, Color.FromArgb(255, 140, 30), alpha, bw, x0, y0, x1, y1);
                        CxSeg(g, Color.FromArgb(255, 235, 140), alpha, bw * 0.4f, x0, y0, x1, y1);
                        if (p0.N % 3 == 0)
                        {
                            // Ember: drifts sideways and upward as the trail ages.
                            double ea = Hh(p0.N, 3) * TAU;
                            // As the point ages, drift grows to 30 px along an angle of Hh(p0.N,
                            // 3) × TAU, while the ember also rises by up to 12 px (screen y grows
                            // downward). The ember shrinks with k.
                            double drift = (1 - k) * 30;
                            double ex = x1 + Math.Cos(ea) * drift, ey = y1 + Math.Sin(ea) * drift - (1 - k) * 12;
                            CxStar4(g, Color.FromArgb(255, 220, 120), alpha, ex, ey,
                                (Settings.Width * 0.3 + 2) * k + 0.6, clock * 0.01);
                        }
                        break;
                    }
                    case "finishline":
                    {
                        // finishline turns each segment into two cells side by side across the
                        // path. Each cell is as long as the segment plus 0.8 px, so neighbouring
                        // cells overlap.
                        double vx = x1 - x0, vy = y1 - y0, vl = Math.Sqrt(vx * vx + vy * vy) + 0.001;
                        double nx = -vy / vl, ny = vx / vl;             // unit normal
                        double cell = Settings.Width * 0.55 + 2.5;
                        double ang = Math.Atan2(vy, vx);
                        for (int ci = -1; ci <= 1; ci += 2)
                        {
                            double cx = (x0 + x1) / 2 + nx * ci * cell * 0.5, cy = (y0 + y1) / 2 + ny * ci * cell * 0.5;
                            // The cell color flips with both N and side, so adjacent segments swap
                            // black and white and the trail reads as a checkerboard.
                            CxRRect(g, (p0.N + (ci > 0 ? 1 : 0)) % 2 == 0 ? Color.FromArgb(20, 20, 26) : Color.White,
                                alpha, cx, cy, vl + 0.8, cell, ang);
                        }
                        // On the newest segment, a gray pole runs 3 cells out from the newest
                        // point on the -normal side.
                        if (i == 1)
                            CxSeg(g, Color.FromArgb(190, 190, 200), alpha, 1.8f, x1, y1, x1 - nx * cell * 3, y1 - ny * cell * 3);
                        break;
                    }
                    // Other trail names, including rainbow, gradient and the pattern styles, draw
                    // nothing more here. Their only stroke in this method is the glow above in
                    // color c, which needs Glow above zero and low detail off.
                    default:
                        break;
                }
            }
        }
    }
}
