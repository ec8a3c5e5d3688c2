/*
 * Draws a cursor trail made of line segments onto a GDI+ Graphics from a list of timed points, for
 * the trail kind held in Settings. Each pair of neighbouring points becomes one segment. Its width
 * and opacity shrink as the point ages against a lifetime, and kind-specific filters thin the
 * pattern. The "dcosmic" kind adds rails and flourishes along the trail, an ornament at the far
 * end of the list, and a large animated figure centred on the point at index 0. That figure
 * includes a timed beam tied to BreathClock. Every animation phase comes from one clock value read
 * per call, measured from the form's born time, so all parts of a frame stay in step. Shared form
 * state read here includes Settings, born, lowDetail, headPass, noHead and BreathClock.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Collections.Generic;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        /// <summary>
        /// Each PointAge needs a position P, a Time in Stopwatch ticks (it is subtracted from
        /// Stopwatch.GetTimestamp) and a running counter N, which the pattern filters and ornaments
        /// key on. The point at index 0 is where the head figure is drawn. Nothing is returned; all
        /// output goes to g.
        /// </summary>
        private void DrawTrailList_26(Graphics g, List<PointAge> history)
        {
            double backScale = TrailBack(Settings.Shape);
            string kind = Settings.Trail;
            // Returns early for the "none" kind and for kinds drawn as particles. It also returns
            // when there are fewer than two points, since at least one segment is needed.
            if (kind == "none" || IsParticleTrail(kind) || history.Count < 2) return;
            // Read once so every segment in this frame is aged against the same instant.
            long now = Stopwatch.GetTimestamp();
            // Milliseconds since the form's born time. This one value drives every sine, sawtooth
            // and rotation below, so all ornaments share a phase within the frame.
            double clock = (DateTime.UtcNow - born).TotalMilliseconds;
            // Segment lifetime in milliseconds. For example, Length 10 and a TrailMul of 1 give
            // (120 + 140) * 1 = 260 ms.
            double totalTtl = (120 + Settings.Length * 14) * TrailMul(kind);
            // Opacity setting is a percentage, mapped to 0..1 so it can multiply the other fades.
            double fadeBase = Settings.TrailOpacity / 100.0;
            double glow = Settings.Glow / 100.0;
            double hue = Settings.TrailColor.GetHue();
            double rainbowT = Settings.Cycle ? (clock * Settings.ColorSpeed / 900.0) : 0;
            double colorSpeedM = Settings.ColorSpeed / 100.0;
            double effSpd = Settings.EffSpeed();

            // Both trail colours are resolved once per frame through CycCol with the shared clock,
            // rather than per segment.
            Color col0 = CycCol(Settings.TrailColor, clock);
            Color col1 = CycCol(Settings.TrailColor2, clock);
            // Walks from the last index down to 1, pairing point i (a) with point i-1 (b). Drawing
            // therefore runs from the far end toward index 0, and the head block on i == 1 is
            // painted last, on top of everything else.
            for (int i = history.Count - 1; i > 0; i--)
            {
                PointAge a = history[i];
                PointAge b = history[i - 1];
                // Age of the segment's inner point b, converted from ticks to ms. For example,
                // 2,000,000 ticks at a Frequency of 10,000,000 is 200 ms.
                double ageMs = (now - b.Time) * 1000.0 / Stopwatch.Frequency;
                // Life runs from 1 for a fresh point to 0 at totalTtl. For example, an age of 130
                // ms against a 260 ms lifetime gives 0.5.
                double life = 1.0 - ageMs / totalTtl;
                // Expired segments are skipped with continue, not break, so later segments are
                // still tested. If the segment at i == 1 has expired, the head block below is
                // skipped for this frame as well.
                if (life <= 0) continue;
                // Dash keeps runs of three points and drops the next three: N values 0 to 2 are
                // drawn and 3 to 5 skipped, because integer N/3 is odd for the second run.
                if (kind == "dash" && (b.N / 3) % 2 == 1) continue;
                // Echo keeps every fourth point, beads every second, and footprints and stitch
                // every third, all keyed on b.N.
                if (kind == "echo" && b.N % 4 != 0) continue;
                if (kind == "beads" && b.N % 2 != 0) continue;
                if (kind == "footprints" && b.N % 3 != 0) continue;
                if (kind == "stitch" && b.N % 3 != 0) continue;
                // Morse drops N mod 6 values 3 and 5, so values 0, 1, 2 and 4 are drawn. This
                // gives a long run, a gap, a single segment and a gap.
                if (kind == "morse") { int mp = b.N % 6; if (mp == 3 || mp == 5) continue; }
                // Width tapers with life but never drops below 0.6. Width 8 at life 0.5 gives 4;
                // at life 0.05 it would be 0.4, which is clamped to 0.6.
                double w = Math.Max(0.6, Settings.Width * life);
                // Multiplying life by 1.2 and capping at 1 keeps a segment fully opaque while life
                // is above about 0.83, after which it fades. For example, opacity 0.8 at life 0.5
                // gives 0.8 * 0.6 = 0.48.
                double fade = fadeBase * Math.Min(1.0, life * 1.2);
                double x0 = a.P.X, y0 = a.P.Y, x1 = b.P.X, y1 = b.P.Y;
                Color col = col0;
                // Rainbow hue moves with the clock scaled by ColorSpeed, and each point is offset
                // by N * 5, so neighbouring segments differ in hue. Gradient blends the two
                // colours by 1 - life, so the blend weight shifts steadily as a segment ages.
                if (kind == "rainbow") col = Hsl(clock * colorSpeedM / 6.0 + b.N * 5, 0.9, 0.62);
                else if (kind == "gradient") col = Mix(col0, col1, 1.0 - life);
                // Glow underlay: a stroke 2.8 times as wide plus 2 px, at 40% of the glow-scaled
                // fade. It is drawn before the segment's own strokes so they sit on top. It is
                // skipped for comet and when lowDetail is set.
                if (glow > 0 && kind != "comet" && !lowDetail)
                    Seg(g, col, fade * glow * 0.4, w * 2.8 + 2, x0, y0, x1, y1);
                // The dcosmic kind draws no plain segment stroke here. Its look comes from the
                // rails and ornaments in this block, the far-end ornament and the head figure.
                if (kind == "dcosmic")
                {
                    // Vector from b to the point at index 0. The added 1e-3 keeps the later
                    // division by curl away from zero when b sits on the head point.
                    double curx = history[0].P.X - x1, cury = history[0].P.Y - y1;
                    double curl = Math.Sqrt(curx * curx + cury * cury) + 1e-3;
                    double back = Math.Max(0, -(curx + cury) / curl) * 0.7071;
                    double lockR = (Settings.Width * 0.45 + 5) * 1.55 * 1.75;
                    if (curl > lockR)
                    {
                        // Rails fade in over the 12 px just outside the radius. A point 6 px
                        // beyond lockR gets lockFade 0.5.
                        double lockFade = Math.Min(1, (curl - lockR) / 12.0);
                        // Direction taken from the point four indices past i (clamped to the last
                        // index) toward b. Spanning several points smooths the rail direction
                        // against jitter between single samples.
                        double ux = x1 - history[Math.Min(history.Count - 1, i + 4)].P.X;
                        double uy = y1 - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                        double ul = Math.Sqrt(ux * ux + uy * uy);
                        // When those points are under 1.5 px apart, the code falls back to this
                        // segment's own direction from a to b.
                        if (ul < 1.5) { ux = x1 - x0; uy = y1 - y0; ul = Math.Sqrt(ux * ux + uy * uy); }
                        // The 1e-3 keeps normalisation finite when a and b coincide.
                        ul += 1e-3; ux /= ul; uy /= ul;
                        // Unit normal, the direction turned a quarter turn. All side offsets below
                        // are measured along it.
                        double nx = -uy, ny = ux;
                        // Rail half-spacing. It grows with fade and lockFade, so rails narrow as
                        // they age and as they approach the head. For Width 10, fade 1 and
                        // lockFade 1: (6 + 4.2) * 1.45 * 1 ≈ 14.8 px.
                        double bw = (Settings.Width * 0.6 + 4.2) * (0.3 + 1.15 * fade) * (0.35 + 0.65 * lockFade) * 1;
                        // With helix at 0, dz0 and dz1 are both zero and the shifted endpoints
                        // equal the raw ones. A non-zero helix would sway the rails sideways by a
                        // sine of ArcD along the trail and of time.
                        double helix = 0;
                        double dz0 = Math.Sin(-ArcD(history, i - 1) * 0.33 / 6 - clock * 0.008) * helix;
                        double dz1 = Math.Sin(-ArcD(history, i) * 0.33 / 6 - clock * 0.008) * helix;
                        // Each endpoint uses the sway of its own index: dz1 (from index i) moves
                        // point a, and dz0 (from index i-1) moves point b.
                        double px0 = x0 + nx * dz1, py0 = y0 + ny * dz1;
                        double dx1 = x1 + nx * dz0, dy1 = y1 + ny * dz0;
                        double cfade = fade * lockFade;
                        // Rail colour blends the two trail colours by fade, so the mix shifts as
                        // segments age.
                        Color cc = Mix(col1, col0, fade);
                        // Two parallel neon rails, offset by 0.8 * bw on either side of the trail
                        // along the normal.
                        CxNeon(g, cc, cfade, 1.1, px0 + nx * bw * 0.8, py0 + ny * bw * 0.8, dx1 + nx * bw * 0.8, dy1 + ny * bw * 0.8);
                        CxNeon(g, cc, cfade, 1.1, px0 - nx * bw * 0.8, py0 - ny * bw * 0.8, dx1 - nx * bw * 0.8, dy1 - ny * bw * 0.8);
                        double ph = b.N * 0.45 + clock * 0.009;
                        // Only points whose N mod 6 is 1 carry the hooked flourish, one in every
                        // six.
                        if (b.N % 6 == 1)
                        {
                            // Hook size peaks mid-life: sin(fade * pi) is largest at fade 0.5,
                            // giving 0.6 * (0.35 + 1.1) = 0.87. At fade 0 or 1 it is 0.6 * 0.35 =
                            // 0.21.
                            double fl = 0.6 * (0.35 + 1.1 * Math.Sin(fade * Math.PI)) * 1;
                            CxCurve(g, cc, cfade * 0.2, 3.1, 10, false,
                                s =>
                                {
                                    double ang = Math.Sin(s * Math.PI * 1.5 + clock * 0.015) * fl + (0) * Math.Sin(s * Math.PI * 4 + clock * 0.02) * 0.4;
                                    // Rotates (ux, nx) by ang and scales by bw * s * 0.5. The Y
                                    // lambda below must use the same ang and offsets, or the curve
                                    // splits apart.
                                    return dx1 + nx * bw * (0.8 + fl) - ux * bw * fl * 1.15 + (Math.Cos(ang) * ux - Math.Sin(ang) * nx) * bw * s * 0.5;
                                },
                                s =>
                                {
                                    double ang = Math.Sin(s * Math.PI * 1.5 + clock * 0.015) * fl + (0) * Math.Sin(s * Math.PI * 4 + clock * 0.02) * 0.4;
                                    return dy1 + ny * bw * (0.8 + fl) - uy * bw * fl * 1.15 + (Math.Cos(ang) * uy - Math.Sin(ang) * ny) * bw * s * 0.5;
                                });
                            // Thin whitened stroke running along the outer rail from a to b, bowed
                            // forward by 0.5 * bw at its middle through sin(s * pi).
                            CxCurve(g, Mix(cc, Color.FromArgb(255, 255, 255), 0.45), cfade * 0.95, 0.75, 10, false,
                                s => px0 + nx * bw * 0.8 + (dx1 - px0) * s + ux * bw * 0.5 * Math.Sin(s * Math.PI),
                                s => py0 + ny * bw * 0.8 + (dy1 - py0) * s + uy * bw * 0.5 * Math.Sin(s * Math.PI));
                            // Same anchor expression as the hook curve's starting point. Keep the
                            // two in sync so the stem meets the hook.
                            double hx = dx1 + nx * bw * (0.8 + fl) - ux * bw * fl * 1.15, hy = dy1 + ny * bw * (0.8 + fl) - uy * bw * fl * 1.15;
                            // Short stem from the rail at b out to the hook anchor.
                            CxSeg(g, Mix(cc, Color.FromArgb(255, 255, 255), 0.3), cfade * 0.5, 0.5, dx1 + nx * bw * 0.8, dy1 + ny * bw * 0.8, hx, hy);
                        }
                        // Every fifth point gets a faint large disc, placed around b at 1.5 * bw
                        // in a direction set by sin and cos of N. It uses the second colour when N
                        // is a multiple of 10 and the first otherwise.
                        if (b.N % 5 == 0)
                            CxDisc(g, b.N % 10 == 0 ? col1 : col0, cfade * 0.1, dx1 + Math.Sin(b.N) * bw * 1.5, dy1 + Math.Cos(b.N) * bw * 1.5, bw * 2.8);
                    }
                    // The far-end ornament runs on the first iteration only, at point a = the last
                    // point in the list. It is skipped when headPass is set.
                    if (i == history.Count - 1 && !headPass)
                    {
                        // Unit direction from the last point toward its neighbour. The 1e-3 keeps
                        // it finite if the two coincide.
                        double tux = x1 - x0, tuy = y1 - y0, tl = Math.Sqrt(tux * tux + tuy * tuy) + 1e-3;
                        tux /= tl; tuy /= tl;
                        // Ornament scale; Width 10 gives (5 + 4) * 1.2 = 10.8 px.
                        double ts = (Settings.Width * 0.5 + 4) * 1.2;
                        // Ornament strength reaches full once fade is at least 1/3, so it stays
                        // bright through most of the end segment's fade.
                        double reach = Math.Min(1, fade * 3);
                        // Three strands: k = 0 is straight and white because its sine term is
                        // multiplied by 0. k = -1 and k = 1 wave on opposite sides with amplitude
                        // 0.28 * ts over three half-waves. Each strand is drawn wide and faint,
                        // then thin and bright.
                        for (int k = -1; k <= 1; k++)
                        {
                            CxCurve(g, k == 0 ? Color.FromArgb(255, 255, 255) : col1, reach * 0.25, 2.3, 12, false,
                                s => x0 + tux * ts * s - tuy * (ts * 0.28) * Math.Sin(s * Math.PI * (2.2 + 0.8) + clock * 0.014) * k,
                                s => y0 + tuy * ts * s + tux * (ts * 0.28) * Math.Sin(s * Math.PI * (2.2 + 0.8) + clock * 0.014) * k);
                            CxCurve(g, k == 0 ? Color.FromArgb(255, 255, 255) : col1, reach * 0.85, 0.7, 12, false,
                                s => x0 + tux * ts * s - tuy * (ts * 0.28) * Math.Sin(s * Math.PI * (2.2 + 0.8) + clock * 0.014) * k,
                                s => y0 + tuy * ts * s + tux * (ts * 0.28) * Math.Sin(s * Math.PI * (2.2 + 0.8) + clock * 0.014) * k);
                        }
                        // Angle pointing away from the neighbour, so the spikes below fan outward
                        // beyond the end of the trail.
                        double baseAng = Math.Atan2(-tuy, -tux);
                        // Five spikes spaced 0.34 rad apart, covering base - 0.68 to base + 0.68.
                        // The middle one (k = 2) reaches 2 * ts instead of 1.5 * ts.
                        for (int k = 0; k < 5; k++)
                        {
                            double da = baseAng + (k - 2) * 0.34 + (0) * Math.Sin(clock * 0.006 + k);
                            double ca = Math.Cos(da), sa = Math.Sin(da);
                            double rad = ts * (1.5 + (k == 2 ? 0.5 : 0));
                            // Half-width of each spike at its midpoint, a quarter of ts plus a
                            // little.
                            double wd = ts * 0.26 + (0);
                            // Each spike is a diamond: two faint triangles from the end point
                            // through a side point at half length to the tip. Neon strokes then
                            // outline the two outer edges.
                            CxTri(g, col1, reach * 0.18, x0, y0,
                                x0 + ca * rad * 0.5 - sa * wd, y0 + sa * rad * 0.5 + ca * wd, x0 + ca * rad, y0 + sa * rad);
                            CxTri(g, col1, reach * 0.18, x0, y0,
                                x0 + ca * rad * 0.5 + sa * wd, y0 + sa * rad * 0.5 - ca * wd, x0 + ca * rad, y0 + sa * rad);
                            CxNeon(g, col1, reach, 0.65, x0 + ca * rad * 0.5 - sa * wd, y0 + sa * rad * 0.5 + ca * wd, x0 + ca * rad, y0 + sa * rad);
                            CxNeon(g, col1, reach, 0.65, x0 + ca * rad * 0.5 + sa * wd, y0 + sa * rad * 0.5 - ca * wd, x0 + ca * rad, y0 + sa * rad);
                        }
                        // Soft glow disc at the end point with a small bright core on top.
                        CxDisc(g, Color.FromArgb(255, 255, 255), reach * 0.3, x0, y0, ts * 0.6);
                        CxDisc(g, Color.FromArgb(255, 255, 255), reach * 1, x0, y0, 1.1);
                    }
                    // The head figure runs only on the final iteration (segment from index 1 to
                    // index 0), so it is drawn once per frame and on top. noHead suppresses it.
                    if (i == 1 && !noHead)
                    {
                        // Heading vector from the point at index 7 (clamped) to index 0, a
                        // short-range direction.
                        double brx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X,
                            bry2 = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                        double bl = Math.Sqrt(brx * brx + bry2 * bry2) + 1e-3;
                        // Heading vector from the point at index 17 (clamped), a longer-range
                        // direction used to steady the first.
                        double cvx = history[0].P.X - history[Math.Min(history.Count - 1, 17)].P.X,
                            cvy2 = history[0].P.Y - history[Math.Min(history.Count - 1, 17)].P.Y;
                        double cl = Math.Sqrt(cvx * cvx + cvy2 * cvy2) + 1e-3;
                        // When both vectors exceed 2 px, they are normalised, mixed 55%
                        // short-range to 45% long-range, and scaled to 20. Two aligned directions
                        // give a vector of length 20. Otherwise the raw short vector is kept.
                        if (bl > 2 && cl > 2) { brx = (brx / bl * 0.55 + cvx / cl * 0.45) * 20; bry2 = (bry2 / bl * 0.55 + cvy2 / cl * 0.45) * 20; }
                        double fl = Math.Sqrt(brx * brx + bry2 * bry2);
                        // If the heading is still under 2 px, the code falls back to the last
                        // segment, from index 1 to index 0.
                        if (fl < 2) { brx = x1 - x0; bry2 = y1 - y0; fl = Math.Sqrt(brx * brx + bry2 * bry2); }
                        fl += 1e-3;
                        // Unit heading hzu and its normal hzn. Every head coordinate below is
                        // written as hzc + hzu * hzs * along + hzn * hzs * across.
                        double hzux = brx / fl, hzuy = bry2 / fl;
                        double hznx = -hzuy, hzny = hzux;
                        // Head scale in pixels; Width 10 gives 9.5 * 1.55 ≈ 14.7.
                        double hzs = (Settings.Width * 0.45 + 5) * 1.55;
                        // Two 0..1 oscillators with period about 838 ms (2π / 0.0075). The second
                        // lags the first by 0.9 rad.
                        double pulse = 0.5 + 0.5 * Math.Sin(clock * 0.0075);
                        double hzf2 = 0.5 + 0.5 * Math.Sin(clock * 0.0075 - 0.9);
                        double hzcx = history[0].P.X, hzcy = history[0].P.Y;
                        // Head opacity reaches full once fade is at least 2/3.
                        double hfade = Math.Min(1, fade * 1.5);
                        // The halo centre sits 0.7 * hzs behind the head point along the heading.
                        // Terms multiplied by 0 leave the sideways offset at zero.
                        double dcx = hzcx + hzux * hzs * -0.7 + hznx * hzs * 0, dcy = hzcy + hzuy * hzs * -0.7 + hzny * hzs * 0;
                        // Two halo rings, at 1.75 and 2.1 times hzs.
                        CxRing(g, Color.FromArgb(255, 255, 255), hfade * 0.3, 0.7, dcx, dcy, hzs * 1.75);
                        CxRing(g, col, hfade * 0.16, 0.55, dcx, dcy, hzs * 2.1);
                        // Two triangles at the same radius, with rotations differing by π, overlap
                        // into a six-pointed outline. Both turn together at 0.0012 rad/ms, about
                        // 5.2 s per full turn.
                        CxNeonPoly(g, col, hfade * 0.2, 0.55, dcx, dcy, 3, hzs * 1.7, -clock * 0.0012);
                        CxNeonPoly(g, Color.FromArgb(255, 255, 255), hfade * 0.14, 0.5, dcx, dcy, 3, hzs * 1.7, -clock * 0.0012 + Math.PI);
                        // Twelve radial ticks spaced 0.5236 rad (π/6) apart, rotating at 0.001
                        // rad/ms. Every third tick is longer, reaching 2.25 rather than 1.95 times
                        // hzs, and gets a dot at 2.35.
                        for (int k = 0; k < 12; k++)
                        {
                            double ra = clock * 0.001 + k * 0.5236 + (0);
                            double float_ = k % 3 == 0 ? 2.25 : 1.95;
                            CxSeg(g, Color.FromArgb(255, 255, 255), hfade * 0.4, 0.55, dcx + Math.Cos(ra) * hzs * 1.75, dcy + Math.Sin(ra) * hzs * 1.75,
                                dcx + Math.Cos(ra) * hzs * float_, dcy + Math.Sin(ra) * hzs * float_);
                            if (k % 3 == 0) CxDisc(g, Color.FromArgb(255, 255, 255), hfade * 0.6, dcx + Math.Cos(ra) * hzs * 2.35, dcy + Math.Sin(ra) * hzs * 2.35, 0.7);
                        }
                        // Base wing direction: from the head back toward the point at index 17.
                        double wbx = history[Math.Min(history.Count - 1, 17)].P.X - history[0].P.X,
                            wby = history[Math.Min(history.Count - 1, 17)].P.Y - history[0].P.Y;
                        // If the trail is not longer than two head scales, the wings fall back to
                        // pointing straight back along the heading. Setting wl to 1 makes the next
                        // division leave that unit vector unchanged.
                        double wl = Math.Sqrt(wbx * wbx + wby * wby); if (wl < hzs * 2) { wbx = -hzux; wby = -hzuy; wl = 1; }
                        wbx /= wl; wby /= wl;
                        // Mixes 30% trail direction with 70% straight back, then renormalises. The
                        // 1e-3 guards against the two cancelling.
                        wbx = wbx * 0.3 - hzux * 0.7; wby = wby * 0.3 - hzuy * 0.7;
                        wl = Math.Sqrt(wbx * wbx + wby * wby) + 1e-3; wbx /= wl; wby /= wl;
                        // Two passes, side = -1 then +1, mirror every wing coordinate across the
                        // heading.
                        for (int side = -1; side <= 1; side += 2)
                        {
                            // Wing shoulder, 1.9 * hzs behind the head and 0.3 * hzs out to the
                            // current side.
                            double wsx = hzcx + hzux * hzs * -1.9 + hznx * hzs * (0.3 * side);
                            double wsy = hzcy + hzuy * hzs * -1.9 + hzny * hzs * (0.3 * side);
                            // Maps (p, q) to a wing point. p picks an angle wth, turning from the
                            // base direction toward this side. q runs along the radius wrad. A q²
                            // term bends the line sideways by wcurl. wingY repeats the same
                            // formulas, so any change must be made to both.
                            Func<double, double, double> wingX = (p, q) =>
                            {
                                // The flap comes from pulse: at p = 1 the angle is 0.64 rad with
                                // pulse 0 and 0.96 rad with pulse 1.
                                double wth = 0.12 + p * (0.52 + 0.32 * pulse);
                                // Radius varies along p and breathes with pulse. At p = 1 and
                                // pulse 1 it is hzs * (3.5 + 2 * sin 2.4 + 0.9) ≈ 5.75 * hzs.
                                double wrad = hzs * (3.5 + 2 * Math.Sin(p * 2.4) + 0.9 * p) * (0.85 + 0.15 * pulse);
                                double wcurl = 0.1 + 0.16 * Math.Sin(clock * 0.006 - p * 2.4);
                                double wdx = wbx * Math.Cos(wth) + hznx * side * Math.Sin(wth);
                                double wdy = wby * Math.Cos(wth) + hzny * side * Math.Sin(wth);
                                return wsx + wdx * wrad * q - wdy * side * wrad * wcurl * q * q;
                            };
                            Func<double, double, double> wingY = (p, q) =>
                            {
                                double wth = 0.12 + p * (0.52 + 0.32 * pulse);
                                double wrad = hzs * (3.5 + 2 * Math.Sin(p * 2.4) + 0.9 * p) * (0.85 + 0.15 * pulse);
                                double wcurl = 0.1 + 0.16 * Math.Sin(clock * 0.006 - p * 2.4);
                                double wdx = wbx * Math.Cos(wth) + hznx * side * Math.Sin(wth);
                                double wdy = wby * Math.Cos(wth) + hzny * side * Math.Sin(wth);
                                return wsy + wdy * wrad * q + wdx * side * wrad * wcurl * q * q;
                            };
                            // Wrist point (p 1.12, q 0.42) and elbow point (p 1.25, q 0.2), both
                            // taken from the same wing mapping as the feathers.
                            double wwx = wingX(1.12, 0.42), wwy = wingY(1.12, 0.42);
                            double elx = wingX(1.25, 0.2), ely = wingY(1.25, 0.2);
                            // Arm anchor, 3.3 * hzs along the base direction with a small sideways
                            // nudge.
                            double wax = wsx + wbx * hzs * 3.3 + hznx * side * hzs * 0.2;
                            double way = wsy + wby * hzs * 3.3 + hzny * side * hzs * 0.2;
                            // Arm curve from shoulder to anchor, bowed by 30% of the wrist's
                            // offset from the chord midpoint at its middle.
                            Func<double, double> armX = s => wsx + (wax - wsx) * s + (wwx - (wsx + wax) * 0.5) * 0.3 * Math.Sin(s * Math.PI);
                            Func<double, double> armY = s => wsy + (way - wsy) * s + (wwy - (wsy + way) * 0.5) * 0.3 * Math.Sin(s * Math.PI);
                            CxCurve(g, col1, hfade * 0.16, 2.1, 16, false, armX, armY);
                            // Four feathers. Their tips sit at p = 1, 0.73, 0.46, 0.19, and each
                            // trailing edge at p - 0.27. The last feather (f = 3) uses the arm
                            // anchor as its trailing point instead.
                            for (int f = 0; f < 4; f++)
                            {
                                double tp = 1 - f * 0.27;
                                double tr = tp - 0.27;
                                // Feather colour steps from the first trail colour to the second
                                // across the four feathers (f / 3 = 0, 1/3, 2/3, 1).
                                Color tw = Mix(col0, col1, f / 3.0);
                                double htx = wingX(tp, 1), hty = wingY(tp, 1);
                                double hnx2 = f < 3 ? wingX(tr, 1) : wax, hny2 = f < 3 ? wingY(tr, 1) : way;
                                double hmx = (htx + hnx2) * 0.5, hmy = (hty + hny2) * 0.5;
                                // Inner point 30% of the way from the edge midpoint toward the
                                // wrist. It splits each feather into two coloured triangles.
                                double tx = hmx + (wwx - hmx) * 0.3, ty = hmy + (wwy - hmy) * 0.3;
                                CxTri(g, tw, hfade * 0.13, wwx, wwy, htx, hty, tx, ty);
                                CxTri(g, tw, hfade * 0.13, wwx, wwy, tx, ty, hnx2, hny2);
                                // A dark triangle over the whole feather sits above the coloured
                                // halves, leaving only a faint tint showing through.
                                CxTri(g, Color.FromArgb(12, 10, 24), hfade * 0.25, wwx, wwy, htx, hty, hnx2, hny2);
                                // Feather edge from tip to trailing point, bowed toward the wrist.
                                // The same curve is drawn wide, then thin and whitened.
                                Func<double, double> edgeX = s => htx + (hnx2 - htx) * s + (wwx - hmx) * 0.3 * Math.Sin(s * Math.PI);
                                Func<double, double> edgeY = s => hty + (hny2 - hty) * s + (wwy - hmy) * 0.3 * Math.Sin(s * Math.PI);
                                CxCurve(g, tw, hfade * 0.25, 1.8, 12, false, edgeX, edgeY);
                                CxCurve(g, Mix(tw, Color.White, 0.2), hfade * 0.9, 0.7, 12, false, edgeX, edgeY);
                                // Two veins, at 1/3 and 2/3 along the edge, each running straight
                                // back to the wrist.
                                for (int vi = 1; vi < 3; vi++)
                                {
                                    double vu = vi / 3.0;
                                    double hvx = htx + (hnx2 - htx) * vu + (wwx - hmx) * 0.3 * Math.Sin(vu * Math.PI);
                                    double hvy = hty + (hny2 - hty) * vu + (wwy - hmy) * 0.3 * Math.Sin(vu * Math.PI);
                                    CxCurve(g, tw, hfade * 0.35, 0.42, 6, false,
                                        s => hvx + (wwx - hvx) * s,
                                        s => hvy + (wwy - hvy) * s);
                                }
                                // Feather spine from wrist to tip, with a node dot 55% of the way
                                // out.
                                CxNeon(g, tw, hfade, 1.05, wwx, wwy, htx, hty);
                                CxSeg(g, Color.White, hfade * 0.6, 0.42, wwx, wwy, htx, hty);
                                double va = wwx + (htx - wwx) * 0.55, vk = wwy + (hty - wwy) * 0.55;
                                CxDisc(g, Color.FromArgb(255, 255, 255), hfade * 0.9, va, vk, 0.75);
                                // Wrist-to-tip vector; the 1e-3 keeps the division finite if they
                                // coincide.
                                double vx = htx - wwx, vy = hty - wwy;
                                double wr = Math.Sqrt(vx * vx + vy * vy) + 1e-3;
                                // Arrowhead at each feather tip: base corners 0.1 * hzs either
                                // side across the spine, apex 0.35 * hzs beyond the tip.
                                CxNeonTri(g, Color.FromArgb(255, 255, 255), hfade, 0.55,
                                    htx - vy / wr * hzs * 0.1, hty + vx / wr * hzs * 0.1,
                                    htx + vy / wr * hzs * 0.1, hty - vx / wr * hzs * 0.1,
                                    htx + vx / wr * hzs * 0.35, hty + vy / wr * hzs * 0.35);
                                // Per-feather twinkle between 0.2 and 1.0, offset 1.3 rad per
                                // feather so they do not pulse together.
                                double twinkle = 0.6 + 0.4 * Math.Sin(clock * 0.01 + f * 1.3);
                                CxDisc(g, Color.FromArgb(255, 255, 255), hfade * 0.22 * twinkle, htx, hty, 2.4);
                                // The sine exceeds 0.82 for about 19% of each roughly 1.57 s
                                // cycle, so each tip flashes a star briefly. The phase differs per
                                // feather and per side.
                                if (Math.Sin(clock * 0.004 + f * 1.7 + side) > 0.82)
                                    CxStar4(g, Color.White, hfade * 0.9, htx, hty, 2.6, clock * 0.01);
                                // Sawtooth from 0 to 1 every 1/0.0006 ≈ 1667 ms. A dot travels up
                                // to 2.2 * hzs outward from the tip while fading.
                                double drift = (clock * 0.0006 + f * 0.37) % 1;
                                CxDisc(g, Color.FromArgb(255, 255, 255), hfade * (1 - drift) * 0.8, htx + vx / wr * hzs * drift * 2.2, hty + vy / wr * hzs * drift * 2.2, 0.65);
                            }
                            // Arm bone from shoulder to elbow to wrist: wide colour, dark core,
                            // then neon edges and joint dots, in that order so each layer sits on
                            // the previous one.
                            CxSeg(g, col, hfade * 0.2, hzs * 0.45, wsx, wsy, elx, ely);
                            CxSeg(g, col, hfade * 0.2, hzs * 0.35, elx, ely, wwx, wwy);
                            CxSeg(g, Color.FromArgb(12, 10, 24), hfade * 0.7, hzs * 0.22, wsx, wsy, elx, ely);
                            CxSeg(g, Color.FromArgb(12, 10, 24), hfade * 0.7, hzs * 0.17, elx, ely, wwx, wwy);
                            CxNeon(g, col, hfade, 1.15, wsx, wsy, elx, ely);
                            CxNeon(g, col, hfade, 1.1, elx, ely, wwx, wwy);
                            CxDisc(g, Color.FromArgb(255, 255, 255), hfade, elx, ely, 1);
                            CxDisc(g, Color.White, hfade, wwx, wwy, 1.15);
                            CxRing(g, Color.FromArgb(255, 255, 255), hfade * 0.8, 0.55, wwx, wwy, hzs * 0.22);
                            // Claw at the wrist, pointing along the forearm and forward along the
                            // heading.
                            double cdx = wwx - elx, cdy = wwy - ely;
                            double cdl = Math.Sqrt(cdx * cdx + cdy * cdy) + 1e-3;
                            CxNeonTri(g, Color.FromArgb(255, 255, 255), hfade, 0.65, wwx, wwy,
                                wwx + cdx / cdl * hzs * 0.25 + hzux * hzs * 0.35, wwy + cdy / cdl * hzs * 0.25 + hzuy * hzs * 0.35,
                                wwx + hzux * hzs * 0.15, wwy + hzuy * hzs * 0.15);
                            // The arm curve is drawn again brightly after the feathers so it stays
                            // visible over them, followed by a faint triangle between shoulder,
                            // wrist and anchor.
                            CxCurve(g, col1, hfade * 0.7, 0.65, 10, false, armX, armY);
                            CxTri(g, col1, hfade * 0.1, wsx, wsy, wwx, wwy, wax, way);
                        }
                        // Neck band from 0.8 to 1.9 head scales behind the centre: a wide coloured
                        // stroke, then a narrower dark stroke over it.
                        CxSeg(g, col, hfade * 0.15, hzs * 1.3,
                            hzcx + hzux * hzs * -0.8 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.8 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -1.9 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.9 + hzny * hzs * 0);
                        CxSeg(g, Color.FromArgb(12, 10, 24), hfade * 0.6, hzs * 0.75,
                            hzcx + hzux * hzs * -0.8 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.8 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -1.9 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.9 + hzny * hzs * 0);
                        // Two neon lines flanking the neck, widening slightly toward the rear
                        // (0.38 to 0.42 across).
                        CxNeon(g, col, hfade, 0.85,
                            hzcx + hzux * hzs * -0.8 + hznx * hzs * 0.38, hzcy + hzuy * hzs * -0.8 + hzny * hzs * 0.38,
                            hzcx + hzux * hzs * -2 + hznx * hzs * 0.42, hzcy + hzuy * hzs * -2 + hzny * hzs * 0.42);
                        CxNeon(g, col, hfade, 0.85,
                            hzcx + hzux * hzs * -0.8 + hznx * hzs * -0.38, hzcy + hzuy * hzs * -0.8 + hzny * hzs * -0.38,
                            hzcx + hzux * hzs * -2 + hznx * hzs * -0.42, hzcy + hzuy * hzs * -2 + hzny * hzs * -0.42);
                            // Twelve curve calls draw straight lines from -1.1 to -0.2 head scales
                            // along the heading, at +0.42 and then -0.42 across. The 0 * (2s - 1)
                            // term removes any bend. Each side goes through three Mix weights (0,
                            // 0.5, 1) with white, wide and then thin, on the same path, so the
                            // last pair drawn is the one seen on top.
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 0), hfade * 0.22, 1.9, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) + hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) + hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 0), hfade * 0.85, 0.65, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) + hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) + hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 0.5), hfade * 0.22, 1.9, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) + hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) + hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 0.5), hfade * 0.85, 0.65, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) + hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) + hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 1), hfade * 0.22, 1.9, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) + hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) + hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 1), hfade * 0.85, 0.65, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) + hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) + hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 0), hfade * 0.22, 1.9, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) - hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) - hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 0), hfade * 0.85, 0.65, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) - hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) - hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 0.5), hfade * 0.22, 1.9, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) - hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) - hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 0.5), hfade * 0.85, 0.65, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) - hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) - hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 1), hfade * 0.22, 1.9, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) - hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) - hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                            CxCurve(g, Mix(col, Color.FromArgb(255, 255, 255), 1), hfade * 0.85, 0.65, 12, false,
                                s => hzcx + hzux * hzs * (0.9 * s - 1.1) - hznx * hzs * (0.42 + 0 * (2 * s - 1)),
                                s => hzcy + hzuy * hzs * (0.9 * s - 1.1) - hzny * hzs * (0.42 + 0 * (2 * s - 1)));
                        // Faint body glow disc centred just ahead of the head point.
                        CxDisc(g, col, hfade * 0.18, hzcx + hzux * hzs * 0.1, hzcy + hzuy * hzs * 0.1, hzs * 1.15);
                        // Eight dark triangles fanned from the head point form a closed
                        // silhouette. Its vertices, as (along, across) in head scales, are (1.625,
                        // 0), (0.6875, ±0.525), (-0.25, ±0.775), (-1.1875, ±0.45) and (-1.3125,
                        // 0).
                        CxTri(g, Color.FromArgb(12, 10, 24), hfade * 0.85,
                            hzcx + hzux * hzs * 0, hzcy + hzuy * hzs * 0,
                            hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0,
                            hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525);
                        CxTri(g, Color.FromArgb(12, 10, 24), hfade * 0.85,
                            hzcx + hzux * hzs * 0, hzcy + hzuy * hzs * 0, hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775);
                        CxTri(g, Color.FromArgb(12, 10, 24), hfade * 0.85,
                            hzcx + hzux * hzs * 0, hzcy + hzuy * hzs * 0, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775,
                            hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45);
                        CxTri(g, Color.FromArgb(12, 10, 24), hfade * 0.85,
                            hzcx + hzux * hzs * 0, hzcy + hzuy * hzs * 0, hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45,
                            hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0);
                        CxTri(g, Color.FromArgb(12, 10, 24), hfade * 0.85,
                            hzcx + hzux * hzs * 0, hzcy + hzuy * hzs * 0, hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45);
                        CxTri(g, Color.FromArgb(12, 10, 24), hfade * 0.85,
                            hzcx + hzux * hzs * 0, hzcy + hzuy * hzs * 0, hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775);
                        CxTri(g, Color.FromArgb(12, 10, 24), hfade * 0.85,
                            hzcx + hzux * hzs * 0, hzcy + hzuy * hzs * 0, hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775,
                            hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525);
                        CxTri(g, Color.FromArgb(12, 10, 24), hfade * 0.85,
                            hzcx + hzux * hzs * 0, hzcy + hzuy * hzs * 0, hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525,
                            hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0);
                        // A coloured fan over the same vertices, centred 0.2 scales forward. The
                        // two front triangles get 0.22 opacity, the rest 0.1.
                        CxTri(g, col, hfade * 0.22,
                            hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0,
                            hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0,
                            hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525);
                        CxTri(g, col, hfade * 0.1,
                            hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0,
                            hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775);
                        CxTri(g, col, hfade * 0.1,
                            hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775,
                            hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45);
                        CxTri(g, col, hfade * 0.1,
                            hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45,
                            hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0);
                        CxTri(g, col, hfade * 0.1,
                            hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45);
                        CxTri(g, col, hfade * 0.1,
                            hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775);
                        CxTri(g, col, hfade * 0.1,
                            hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775,
                            hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525);
                        CxTri(g, col, hfade * 0.22,
                            hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0,
                            hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525,
                            hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0);
                        // Neon outline around the eight silhouette vertices, in order, closing
                        // back at the front point.
                        CxNeon(g, col, hfade, 1.1, hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0,
                            hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525);
                        CxNeon(g, col, hfade, 1.1, hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775);
                        CxNeon(g, col, hfade, 1.1, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775,
                            hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45);
                        CxNeon(g, col, hfade, 1.1, hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45,
                            hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0);
                        CxNeon(g, col, hfade, 1.1, hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45);
                        CxNeon(g, col, hfade, 1.1, hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775);
                        CxNeon(g, col, hfade, 1.1, hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775,
                            hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525);
                        CxNeon(g, col, hfade, 1.1, hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525,
                            hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0);
                        // Thin white facet lines across the silhouette: a centre line from front
                        // to back, and short lines from the outer vertices to points on the centre
                        // line.
                        CxSeg(g, Color.FromArgb(255, 255, 255), hfade * 0.32, 0.42, hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0,
                            hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0);
                        CxSeg(g, Color.FromArgb(255, 255, 255), hfade * 0.32, 0.42, hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0);
                        CxSeg(g, Color.FromArgb(255, 255, 255), hfade * 0.32, 0.42, hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0);
                        CxSeg(g, Color.FromArgb(255, 255, 255), hfade * 0.32, 0.42, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0);
                        CxSeg(g, Color.FromArgb(255, 255, 255), hfade * 0.32, 0.42, hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775,
                            hzcx + hzux * hzs * -0.25 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0);
                        CxSeg(g, Color.FromArgb(255, 255, 255), hfade * 0.32, 0.42, hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45,
                            hzcx + hzux * hzs * -0.6875 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.6875 + hzny * hzs * 0);
                        CxSeg(g, Color.FromArgb(255, 255, 255), hfade * 0.32, 0.42, hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45,
                            hzcx + hzux * hzs * -0.6875 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.6875 + hzny * hzs * 0);
                        CxNeon(g, Color.FromArgb(255, 255, 255), hfade, 0.85, hzcx + hzux * hzs * -0.75 + hznx * hzs * 0.52, hzcy + hzuy * hzs * -0.75 + hzny * hzs * 0.52,
                            hzcx + hzux * hzs * -2 + hznx * hzs * 1.15, hzcy + hzuy * hzs * -2 + hzny * hzs * 1.15);
                        CxNeon(g, Color.FromArgb(255, 255, 255), hfade, 0.7, hzcx + hzux * hzs * -1.2 + hznx * hzs * 0.75, hzcy + hzuy * hzs * -1.2 + hzny * hzs * 0.75,
                            hzcx + hzux * hzs * -1.45 + hznx * hzs * 1.35, hzcy + hzuy * hzs * -1.45 + hzny * hzs * 1.35);
                        CxNeon(g, Color.FromArgb(255, 255, 255), hfade, 0.65, hzcx + hzux * hzs * -1.65 + hznx * hzs * 0.98, hzcy + hzuy * hzs * -1.65 + hzny * hzs * 0.98,
                            hzcx + hzux * hzs * -2.05 + hznx * hzs * 0.7, hzcy + hzuy * hzs * -2.05 + hzny * hzs * 0.7);
                        CxDisc(g, Color.White, hfade, hzcx + hzux * hzs * -2 + hznx * hzs * 1.15, hzcy + hzuy * hzs * -2 + hzny * hzs * 1.15, 0.65);
                        CxDisc(g, Color.White, hfade * 0.8, hzcx + hzux * hzs * -1.45 + hznx * hzs * 1.35, hzcy + hzuy * hzs * -1.45 + hzny * hzs * 1.35, 0.5);
                            // Curve from -2 to -0.6 head scales along the heading, bowed sideways
                            // at its middle by 0.3 * hzs plus 2 * sin(N * 0.1). Here N is that of
                            // the point at index 0; the hzf2 term is multiplied by 0, so the bow
                            // is set per point, not per s.
                            CxCurve(g, Color.FromArgb(255, 255, 255), hfade * 0.8, 0.55, 14, false,
                                s => hzcx + hzux * hzs * (1.4 * s - 2) + (0.3 * hzs + 0 + 2 * Math.Sin(hzf2 * Math.PI * 0 * s + b.N * 0.1)) * Math.Sin(s * Math.PI) * hznx,
                                s => hzcy + hzuy * hzs * (1.4 * s - 2) + (0.3 * hzs + 0 + 2 * Math.Sin(hzf2 * Math.PI * 0 * s + b.N * 0.1)) * Math.Sin(s * Math.PI) * hzny);
                        CxDisc(g, Color.FromArgb(255, 255, 255), hfade * 0.3, hzcx + hzux * hzs * 0.3 + hznx * hzs * 0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * 0.34, hzs * 0.3);
                        CxEllF(g, Color.FromArgb(255, 255, 255), hfade, hzcx + hzux * hzs * 0.3 + hznx * hzs * 0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * 0.34,
                            Math.Atan2(hzuy, hzux) + 0.25, hzs * 0.24 + 0.3, hzs * 0.09 + 0.2);
                        CxDisc(g, Color.White, hfade, hzcx + hzux * hzs * 0.36 + hznx * hzs * 0.34, hzcy + hzuy * hzs * 0.36 + hzny * hzs * 0.34, hzs * 0.04 + 0.2);
                        CxDisc(g, Color.White, hfade * 0.7, hzcx + hzux * hzs * 1.3 + hznx * hzs * 0.14, hzcy + hzuy * hzs * 1.3 + hzny * hzs * 0.14, hzs * 0.035 + 0.15);
                        CxNeon(g, Color.FromArgb(255, 255, 255), hfade, 0.85, hzcx + hzux * hzs * -0.75 + hznx * hzs * -0.52, hzcy + hzuy * hzs * -0.75 + hzny * hzs * -0.52,
                            hzcx + hzux * hzs * -2 + hznx * hzs * -1.15, hzcy + hzuy * hzs * -2 + hzny * hzs * -1.15);
                        CxNeon(g, Color.FromArgb(255, 255, 255), hfade, 0.7, hzcx + hzux * hzs * -1.2 + hznx * hzs * -0.75, hzcy + hzuy * hzs * -1.2 + hzny * hzs * -0.75,
                            hzcx + hzux * hzs * -1.45 + hznx * hzs * -1.35, hzcy + hzuy * hzs * -1.45 + hzny * hzs * -1.35);
                        CxNeon(g, Color.FromArgb(255, 255, 255), hfade, 0.65, hzcx + hzux * hzs * -1.65 + hznx * hzs * -0.98, hzcy + hzuy * hzs * -1.65 + hzny * hzs * -0.98,
                            hzcx + hzux * hzs * -2.05 + hznx * hzs * -0.7, hzcy + hzuy * hzs * -2.05 + hzny * hzs * -0.7);
                        CxDisc(g, Color.White, hfade, hzcx + hzux * hzs * -2 + hznx * hzs * -1.15, hzcy + hzuy * hzs * -2 + hzny * hzs * -1.15, 0.65);
                        CxDisc(g, Color.White, hfade * 0.8, hzcx + hzux * hzs * -1.45 + hznx * hzs * -1.35, hzcy + hzuy * hzs * -1.45 + hzny * hzs * -1.35, 0.5);
                            CxCurve(g, Color.FromArgb(255, 255, 255), hfade * 0.8, 0.55, 14, false,
                                s => hzcx + hzux * hzs * (1.4 * s - 2) + (0.3 * hzs + 0 + 2 * Math.Sin(hzf2 * Math.PI * 0 * s + b.N * 0.1)) * Math.Sin(s * Math.PI) * hznx * -1,
                                s => hzcy + hzuy * hzs * (1.4 * s - 2) + (0.3 * hzs + 0 + 2 * Math.Sin(hzf2 * Math.PI * 0 * s + b.N * 0.1)) * Math.Sin(s * Math.PI) * hzny * -1);
                        CxDisc(g, Color.FromArgb(255, 255, 255), hfade * 0.3, hzcx + hzux * hzs * 0.3 + hznx * hzs * -0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * -0.34, hzs * 0.3);
                        CxEllF(g, Color.FromArgb(255, 255, 255), hfade, hzcx + hzux * hzs * 0.3 + hznx * hzs * -0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * -0.34,
                            Math.Atan2(hzuy, hzux) + -0.25, hzs * 0.24 + 0.3, hzs * 0.09 + 0.2);
                        CxDisc(g, Color.White, hfade, hzcx + hzux * hzs * 0.36 + hznx * hzs * -0.34, hzcy + hzuy * hzs * 0.36 + hzny * hzs * -0.34, hzs * 0.04 + 0.2);
                        CxDisc(g, Color.White, hfade * 0.7, hzcx + hzux * hzs * 1.3 + hznx * hzs * -0.14, hzcy + hzuy * hzs * 1.3 + hzny * hzs * -0.14, hzs * 0.035 + 0.15);
                        CxTri(g, Color.White, hfade * 0.85,
                            hzcx + hzux * hzs * 1.45 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 1.45 + hzny * hzs * 0.12,
                            hzcx + hzux * hzs * 1.33 + hznx * hzs * 0.16, hzcy + hzuy * hzs * 1.33 + hzny * hzs * 0.16,
                            hzcx + hzux * hzs * 1.39 + hznx * hzs * 0.02, hzcy + hzuy * hzs * 1.39 + hzny * hzs * 0.02);
                        CxTri(g, Color.White, hfade * 0.85,
                            hzcx + hzux * hzs * 1.21 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 1.21 + hzny * hzs * 0.12,
                            hzcx + hzux * hzs * 1.09 + hznx * hzs * 0.16, hzcy + hzuy * hzs * 1.09 + hzny * hzs * 0.16,
                            hzcx + hzux * hzs * 1.15 + hznx * hzs * 0.02, hzcy + hzuy * hzs * 1.15 + hzny * hzs * 0.02);
                        CxTri(g, Color.White, hfade * 0.85,
                            hzcx + hzux * hzs * 0.97 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 0.97 + hzny * hzs * 0.12,
                            hzcx + hzux * hzs * 0.85 + hznx * hzs * 0.16, hzcy + hzuy * hzs * 0.85 + hzny * hzs * 0.16,
                            hzcx + hzux * hzs * 0.91 + hznx * hzs * 0.02, hzcy + hzuy * hzs * 0.91 + hzny * hzs * 0.02);
                        CxTri(g, Color.White, hfade * 0.85,
                            hzcx + hzux * hzs * 0.73 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 0.73 + hzny * hzs * 0.12,
                            hzcx + hzux * hzs * 0.61 + hznx * hzs * 0.16, hzcy + hzuy * hzs * 0.61 + hzny * hzs * 0.16,
                            hzcx + hzux * hzs * 0.67 + hznx * hzs * 0.02, hzcy + hzuy * hzs * 0.67 + hzny * hzs * 0.02);
                        CxTri(g, Color.White, hfade * 0.85,
                            hzcx + hzux * hzs * 0.49 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 0.49 + hzny * hzs * 0.12,
                            hzcx + hzux * hzs * 0.37 + hznx * hzs * 0.16, hzcy + hzuy * hzs * 0.37 + hzny * hzs * 0.16,
                            hzcx + hzux * hzs * 0.43 + hznx * hzs * 0.02, hzcy + hzuy * hzs * 0.43 + hzny * hzs * 0.02);
                        // Neon line from near the front point back along the +normal edge.
                        CxNeon(g, col, hfade * 0.7, 0.55, hzcx + hzux * hzs * 1.55 + hznx * hzs * 0.1, hzcy + hzuy * hzs * 1.55 + hzny * hzs * 0.1,
                            hzcx + hzux * hzs * 0.2 + hznx * hzs * 0.42, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0.42);
                        // Three neon triangles stepping backward along the +normal flank, each
                        // 0.32 scales behind the last.
                        CxNeonTri(g, Color.FromArgb(255, 255, 255), hfade, 0.55,
                            hzcx + hzux * hzs * -0.23 + hznx * hzs * 0.74, hzcy + hzuy * hzs * -0.23 + hzny * hzs * 0.74,
                            hzcx + hzux * hzs * -0.47 + hznx * hzs * 0.7178, hzcy + hzuy * hzs * -0.47 + hzny * hzs * 0.7178,
                            hzcx + hzux * hzs * -0.63 + hznx * hzs * 1.04, hzcy + hzuy * hzs * -0.63 + hzny * hzs * 1.04);
                        CxNeonTri(g, Color.FromArgb(255, 255, 255), hfade, 0.55,
                            hzcx + hzux * hzs * -0.55 + hznx * hzs * 0.62, hzcy + hzuy * hzs * -0.55 + hzny * hzs * 0.62,
                            hzcx + hzux * hzs * -0.79 + hznx * hzs * 0.6014, hzcy + hzuy * hzs * -0.79 + hzny * hzs * 0.6014,
                            hzcx + hzux * hzs * -0.95 + hznx * hzs * 0.92, hzcy + hzuy * hzs * -0.95 + hzny * hzs * 0.92);
                        CxNeonTri(g, Color.FromArgb(255, 255, 255), hfade, 0.55,
                            hzcx + hzux * hzs * -0.87 + hznx * hzs * 0.5, hzcy + hzuy * hzs * -0.87 + hzny * hzs * 0.5,
                            hzcx + hzux * hzs * -1.11 + hznx * hzs * 0.485, hzcy + hzuy * hzs * -1.11 + hzny * hzs * 0.485,
                            hzcx + hzux * hzs * -1.27 + hznx * hzs * 0.8, hzcy + hzuy * hzs * -1.27 + hzny * hzs * 0.8);
                        CxNeon(g, Mix(col, Color.FromArgb(255, 255, 255), 0.5), hfade * 0.9, 0.55,
                            hzcx + hzux * hzs * -1 + hznx * hzs * 0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * 0.5,
                            hzcx + hzux * hzs * -1.5 + hznx * hzs * 0.75, hzcy + hzuy * hzs * -1.5 + hzny * hzs * 0.75);
                        CxNeon(g, Mix(col, Color.FromArgb(255, 255, 255), 0.5), hfade * 0.9, 0.55,
                            hzcx + hzux * hzs * -1 + hznx * hzs * 0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * 0.5,
                            hzcx + hzux * hzs * -1.65 + hznx * hzs * 1.03, hzcy + hzuy * hzs * -1.65 + hzny * hzs * 1.03);
                        CxNeon(g, Mix(col, Color.FromArgb(255, 255, 255), 0.5), hfade * 0.9, 0.55,
                            hzcx + hzux * hzs * -1 + hznx * hzs * 0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * 0.5,
                            hzcx + hzux * hzs * -1.8 + hznx * hzs * 1.31, hzcy + hzuy * hzs * -1.8 + hzny * hzs * 1.31);
                        CxTri(g, col, hfade * 0.2,
                            hzcx + hzux * hzs * -1 + hznx * hzs * 0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * 0.5,
                            hzcx + hzux * hzs * -1.5 + hznx * hzs * 0.75, hzcy + hzuy * hzs * -1.5 + hzny * hzs * 0.75,
                            hzcx + hzux * hzs * -1.8 + hznx * hzs * 1.31, hzcy + hzuy * hzs * -1.8 + hzny * hzs * 1.31);
                        // Dark ellipse over the eye, turned with the same angle. Drawing it after
                        // the white eye is what leaves it visible.
                        CxEllF(g, Color.FromArgb(12, 10, 24), hfade, hzcx + hzux * hzs * 0.3 + hznx * hzs * 0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * 0.34,
                            Math.Atan2(hzuy, hzux) + 0.25, hzs * 0.035 + 0.12, hzs * 0.075 + 0.15);
                        CxTri(g, Color.White, hfade * 0.85,
                            hzcx + hzux * hzs * 1.45 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 1.45 + hzny * hzs * -0.12,
                            hzcx + hzux * hzs * 1.33 + hznx * hzs * -0.16, hzcy + hzuy * hzs * 1.33 + hzny * hzs * -0.16,
                            hzcx + hzux * hzs * 1.39 + hznx * hzs * -0.02, hzcy + hzuy * hzs * 1.39 + hzny * hzs * -0.02);
                        CxTri(g, Color.White, hfade * 0.85,
                            hzcx + hzux * hzs * 1.21 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 1.21 + hzny * hzs * -0.12,
                            hzcx + hzux * hzs * 1.09 + hznx * hzs * -0.16, hzcy + hzuy * hzs * 1.09 + hzny * hzs * -0.16,
                            hzcx + hzux * hzs * 1.15 + hznx * hzs * -0.02, hzcy + hzuy * hzs * 1.15 + hzny * hzs * -0.02);
                        CxTri(g, Color.White, hfade * 0.85,
                            hzcx + hzux * hzs * 0.97 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 0.97 + hzny * hzs * -0.12,
                            hzcx + hzux * hzs * 0.85 + hznx * hzs * -0.16, hzcy + hzuy * hzs * 0.85 + hzny * hzs * -0.16,
                            hzcx + hzux * hzs * 0.91 + hznx * hzs * -0.02, hzcy + hzuy * hzs * 0.91 + hzny * hzs * -0.02);
                        CxTri(g, Color.White, hfade * 0.85,
                            hzcx + hzux * hzs * 0.73 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 0.73 + hzny * hzs * -0.12,
                            hzcx + hzux * hzs * 0.61 + hznx * hzs * -0.16, hzcy + hzuy * hzs * 0.61 + hzny * hzs * -0.16,
                            hzcx + hzux * hzs * 0.67 + hznx * hzs * -0.02, hzcy + hzuy * hzs * 0.67 + hzny * hzs * -0.02);
                        CxTri(g, Color.White, hfade * 0.85,
                            hzcx + hzux * hzs * 0.49 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 0.49 + hzny * hzs * -0.12,
                            hzcx + hzux * hzs * 0.37 + hznx * hzs * -0.16, hzcy + hzuy * hzs * 0.37 + hzny * hzs * -0.16,
                            hzcx + hzux * hzs * 0.43 + hznx * hzs * -0.02, hzcy + hzuy * hzs * 0.43 + hzny * hzs * -0.02);
                        CxNeon(g, col, hfade * 0.7, 0.55, hzcx + hzux * hzs * 1.55 + hznx * hzs * -0.1, hzcy + hzuy * hzs * 1.55 + hzny * hzs * -0.1,
                            hzcx + hzux * hzs * 0.2 + hznx * hzs * -0.42, hzcy + hzuy * hzs * 0.2 + hzny * hzs * -0.42);
                        CxNeonTri(g, Color.FromArgb(255, 255, 255), hfade, 0.55,
                            hzcx + hzux * hzs * -0.23 + hznx * hzs * -0.74, hzcy + hzuy * hzs * -0.23 + hzny * hzs * -0.74,
                            hzcx + hzux * hzs * -0.47 + hznx * hzs * -0.7178, hzcy + hzuy * hzs * -0.47 + hzny * hzs * -0.7178,
                            hzcx + hzux * hzs * -0.63 + hznx * hzs * -1.04, hzcy + hzuy * hzs * -0.63 + hzny * hzs * -1.04);
                        CxNeonTri(g, Color.FromArgb(255, 255, 255), hfade, 0.55,
                            hzcx + hzux * hzs * -0.55 + hznx * hzs * -0.62, hzcy + hzuy * hzs * -0.55 + hzny * hzs * -0.62,
                            hzcx + hzux * hzs * -0.79 + hznx * hzs * -0.6014, hzcy + hzuy * hzs * -0.79 + hzny * hzs * -0.6014,
                            hzcx + hzux * hzs * -0.95 + hznx * hzs * -0.92, hzcy + hzuy * hzs * -0.95 + hzny * hzs * -0.92);
                        CxNeonTri(g, Color.FromArgb(255, 255, 255), hfade, 0.55,
                            hzcx + hzux * hzs * -0.87 + hznx * hzs * -0.5, hzcy + hzuy * hzs * -0.87 + hzny * hzs * -0.5,
                            hzcx + hzux * hzs * -1.11 + hznx * hzs * -0.485, hzcy + hzuy * hzs * -1.11 + hzny * hzs * -0.485,
                            hzcx + hzux * hzs * -1.27 + hznx * hzs * -0.8, hzcy + hzuy * hzs * -1.27 + hzny * hzs * -0.8);
                        CxNeon(g, Mix(col, Color.FromArgb(255, 255, 255), 0.5), hfade * 0.9, 0.55,
                            hzcx + hzux * hzs * -1 + hznx * hzs * -0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * -0.5,
                            hzcx + hzux * hzs * -1.5 + hznx * hzs * -0.75, hzcy + hzuy * hzs * -1.5 + hzny * hzs * -0.75);
                        CxNeon(g, Mix(col, Color.FromArgb(255, 255, 255), 0.5), hfade * 0.9, 0.55,
                            hzcx + hzux * hzs * -1 + hznx * hzs * -0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * -0.5,
                            hzcx + hzux * hzs * -1.65 + hznx * hzs * -1.03, hzcy + hzuy * hzs * -1.65 + hzny * hzs * -1.03);
                        CxNeon(g, Mix(col, Color.FromArgb(255, 255, 255), 0.5), hfade * 0.9, 0.55,
                            hzcx + hzux * hzs * -1 + hznx * hzs * -0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * -0.5,
                            hzcx + hzux * hzs * -1.8 + hznx * hzs * -1.31, hzcy + hzuy * hzs * -1.8 + hzny * hzs * -1.31);
                        CxTri(g, col, hfade * 0.2,
                            hzcx + hzux * hzs * -1 + hznx * hzs * -0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * -0.5,
                            hzcx + hzux * hzs * -1.5 + hznx * hzs * -0.75, hzcy + hzuy * hzs * -1.5 + hzny * hzs * -0.75,
                            hzcx + hzux * hzs * -1.8 + hznx * hzs * -1.31, hzcy + hzuy * hzs * -1.8 + hzny * hzs * -1.31);
                        CxEllF(g, Color.FromArgb(12, 10, 24), hfade, hzcx + hzux * hzs * 0.3 + hznx * hzs * -0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * -0.34,
                            Math.Atan2(hzuy, hzux) + -0.25, hzs * 0.035 + 0.12, hzs * 0.075 + 0.15);
                        {
                            // Blink between 0.2 and 1.0 with period about 1047 ms (2π / 0.006).
                            // The four-sided outline at -0.4 scales is turned to match the
                            // heading.
                            double star = 0.6 + 0.4 * Math.Sin(clock * 0.006 + 0);
                            CxDisc(g, Color.FromArgb(255, 255, 255), hfade * 0.3 * star, hzcx + hzux * hzs * -0.4 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.4 + hzny * hzs * 0, hzs * 0.32);
                            CxNeonPoly(g, Color.FromArgb(255, 255, 255), hfade, 0.65, hzcx + hzux * hzs * -0.4 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.4 + hzny * hzs * 0, 4, hzs * 0.17, Math.Atan2(hzuy, hzux));
                            CxDisc(g, Color.White, hfade * star, hzcx + hzux * hzs * -0.4 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.4 + hzny * hzs * 0, hzs * 0.06 + 0.25);
                        }
                        {
                            // Beam envelope in ms since BreathClock. It rises over the first 70
                            // ms, holds, then falls over the last 380 ms, ending at 1100 ms. For
                            // example, age 35 gives 0.5, age 500 gives 1, age 910 gives 0.5, and
                            // age 1100 or more gives 0. A BreathClock later than the clock also
                            // gives 0.
                            double age = clock - BreathClock;
                            double amp = Math.Min(1, Math.Max(0, age) / 70.0) * Math.Max(0, Math.Min(1, (1100 - age) / 380.0));
                            // Nothing is drawn while the envelope is negligible.
                            if (amp > 0.01)
                            {
                                // The beam lengthens from 35% to full over the first 200 ms.
                                double warm = 0.35 + 0.65 * Math.Min(1, Math.Max(0, age) / 200.0);
                                // Beam origin, 1.7 head scales ahead of the head point along the
                                // heading.
                                double bmx = hzcx + hzux * hzs * 1.7 + hznx * hzs * 0, bmy = hzcy + hzuy * hzs * 1.7 + hzny * hzs * 0;
                                double bux = hzux, buy = hzuy, bnx = hznx, bny = hzny;
                                double bm = hfade * amp;
                                double bw = hzs;
                                double flick = 0.75 + 0.25 * Math.Sin(clock * 0.013);
                                // Beam length; with hzs ≈ 14.7 and warm 1 it is about 125 px.
                                double bL = bw * 8.5 * warm;
                                double bxt = bmx + bux * bL, byt = bmy + buy * bL;
                                double bang = Math.Atan2(buy, bux);
                                // Four strokes of the same line, from widest and faintest to
                                // narrowest and brightest. flick varies their width between 50%
                                // and 100%.
                                CxSeg(g, Color.FromArgb(139, 92, 246), bm * 0.08, bw * 1.25 * flick, bmx, bmy, bxt, byt);
                                CxSeg(g, Color.FromArgb(139, 92, 246), bm * 0.22, bw * 0.55 * flick, bmx, bmy, bxt, byt);
                                CxSeg(g, Color.FromArgb(196, 181, 253), bm * 0.9, bw * 0.24 * flick, bmx, bmy, bxt, byt);
                                CxSeg(g, Color.White, bm, bw * 0.08 + 0.3, bmx, bmy, bxt, byt);
                                // Two strands on opposite sides (bi * 2 - 1 is -1 or +1) wiggle
                                // along the beam. Their amplitude is 0.16 * bw, shrinking to zero
                                // at the far end through (1 - s).
                                for (int bi = 0; bi < 2; bi++)
                                    CxCurve(g, bi == 0 ? Color.FromArgb(196, 181, 253) : Color.FromArgb(139, 92, 246), bm * 0.85, 0.65, 34, false, s =>
                                    {
                                        double wig = Math.Sin(s * Math.PI * 2.8 + clock * 0.011) * 0.16 * (1 - s);
                                        return bmx + bux * bL * s + bnx * (bi * 2 - 1) * wig * bw;
                                    }, s =>
                                    {
                                        double wig = Math.Sin(s * Math.PI * 2.8 + clock * 0.011) * 0.16 * (1 - s);
                                        return bmy + buy * bL * s + bny * (bi * 2 - 1) * wig * bw;
                                    });
                                // Four ellipses spaced a quarter apart travel the beam. They loop
                                // every 1/0.0022 ≈ 455 ms, growing and fading as they go.
                                for (int m = 0; m < 4; m++)
                                {
                                    double u = (clock * 0.0022 + m * 0.25) % 1;
                                    CxEllS(g, Color.FromArgb(196, 181, 253), bm * (1 - u * 0.6), 0.7,
                                        bmx + bux * bL * u, bmy + buy * bL * u, bang, bw * 0.12, bw * (0.35 + 0.35 * u));
                                }
                                // Emitter at the origin: a rotating hexagon and a counter-rotating
                                // triangle over a glow disc and a bright core.
                                CxNeonPoly(g, Color.FromArgb(196, 181, 253), bm, 0.7, bmx, bmy, 6, bw * 0.45, clock * 0.004);
                                CxNeonPoly(g, Color.FromArgb(139, 92, 246), bm * 0.8, 0.55, bmx, bmy, 3, bw * 0.62, -clock * 0.003);
                                CxDisc(g, Color.FromArgb(139, 92, 246), bm * 0.3, bmx, bmy, bw * 0.5);
                                CxDisc(g, Color.White, bm, bmx, bmy, bw * 0.15 + 0.4);
                                // Ring at the beam tip, expanding and fading on a sawtooth of
                                // about 333 ms.
                                double cyc = (clock * 0.003) % 1;
                                CxRing(g, Color.FromArgb(196, 181, 253), bm * (1 - cyc), 0.7, bxt, byt, bw * (0.3 + cyc * 1.4));
                                CxDisc(g, Color.FromArgb(139, 92, 246), bm * 0.3, bxt, byt, bw * 0.8);
                                CxNeonPoly(g, Color.FromArgb(196, 181, 253), bm * 0.9, 0.65, bxt, byt, 4, bw * 0.55, -clock * 0.005);
                                CxStar4(g, Color.White, bm, bxt, byt, bw * 0.6 * flick, clock * 0.006);
                                // Six spikes 60° apart around the tip, rotating slowly. Each
                                // length is 0.4 + 0.7 times the Hh result. Its second argument
                                // changes once every 50 ms, so lengths can only change at those
                                // steps.
                                for (int gi = 0; gi < 6; gi++)
                                {
                                    double ga = gi * Math.PI / 3 + clock * 0.002, gL = bw * (0.4 + 0.7 * Hh(gi, Math.Floor(clock * 0.02)));
                                    CxSeg(g, Color.FromArgb(196, 181, 253), bm * 0.85, 0.55, bxt + Math.Cos(ga) * bw * 0.35, byt + Math.Sin(ga) * bw * 0.35,
                                        bxt + Math.Cos(ga) * (bw * 0.35 + gL), byt + Math.Sin(ga) * (bw * 0.35 + gL));
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
