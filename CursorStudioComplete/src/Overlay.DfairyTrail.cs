/*
 * Draws one frame of the "dfairy" cursor trail onto a Graphics surface from a list of timestamped
 * points. It walks the point history from its far end toward index 0. Each step fades the segment
 * by age, skips points by a per-style index pattern and draws an optional glow line. For "dfairy",
 * each step also draws rail lines and ornaments along the body. On the first step it draws a tail
 * fan, and on the last step a full head with wings, halo, face and a timed beam. Small Fairy*
 * objects share one clock holder and the current segment, and are handed to the curve-drawing
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;

namespace CursorStudioComplete
{
    sealed partial class Overlay
    {
        /// <summary>
        /// Draws the trail for the current Settings.Trail style. Returns at once for "none", for
        /// particle styles, and when fewer than two points exist. history[0] is where the head is
        /// anchored. The loop runs i from Count-1 down to 1, so the tail ornament comes first and
        /// the head comes last, painted over everything else.
        /// </summary>
        void DrawTrailList_21(Graphics g, List<PointAge> history)
        {
            // A new clock holder is made on every call. The same instance is assigned to the Clock
            // field of every Fairy* object built below, so all of them see this frame's clock
            // value.
            var clockBox = new FairyClockState();
            string tk = Settings.Trail;
            if (tk == "none" || IsParticleTrail(tk) || history.Count < 2) return;
            long now = Stopwatch.GetTimestamp();
            // Milliseconds since born. This is the animation time that drives every sine, sawtooth
            // and rotation in the method.
            clockBox.clock = (DateTime.UtcNow - born).TotalMilliseconds;
            double clk = clockBox.clock;
            // Lifetime of a segment in milliseconds. For example, with Length 10 and a TrailMul of
            // 1 it is (120 + 140) * 1 = 260 ms.
            double lifeMs = (120 + Settings.Length * 14) * TrailMul(tk);
            // Percent settings become fractions, so 100 means full opacity or full glow.
            double opa = Settings.TrailOpacity / 100.0, glow = Settings.Glow / 100.0;
            double rbSpd = Settings.ColorSpeed / 100.0;
            // Both theme colours are taken through CycCol with the clock, so they can change from
            // frame to frame. The two fixed colours serve as accent (gold) and dark fill (ink).
            Color neon = CycCol(Settings.TrailColor, clk), neon2 = CycCol(Settings.TrailColor2, clk);
            Color gold = Color.FromArgb(253, 230, 138), ink = Color.FromArgb(12, 10, 24);
            // Walks pairs (co = history[i], pv = history[i - 1]) from the last index down to 1.
            // Each pair is one segment from co toward pv.
            for (int i = history.Count - 1; i > 0; i--)
            {
                // Holds the co end of this segment in x0/y0. It is passed as Start to every helper
                // object created during this iteration.
                var seg = new FairyOrigin();
                PointAge co = history[i], pv = history[i - 1];
                // Converts the Stopwatch tick difference of pv to milliseconds. f is the remaining
                // life fraction: with lifeMs 260, a point 130 ms old gives f = 0.5.
                double ageMs = (now - pv.Time) * 1000.0 / Stopwatch.Frequency, f = 1 - ageMs / lifeMs;
                // Expired segments are skipped with continue, not break, so later pairs in the
                // list are still checked individually.
                if (f <= 0) continue;
                // Per-style gaps based on the point counter N. "dash" drops N = 3, 4, 5 out of
                // every six, so runs of three are drawn. "echo" keeps every fourth point. "beads"
                // keeps every second, and "footprints" and "stitch" keep every third. "morse"
                // drops N%6 equal to 3 and 5.
                if (tk == "dash" && (pv.N / 3) % 2 == 1) continue;
                if (tk == "echo" && pv.N % 4 != 0) continue;
                if (tk == "beads" && pv.N % 2 != 0) continue;
                if (tk == "footprints" && pv.N % 3 != 0) continue;
                if (tk == "stitch" && pv.N % 3 != 0) continue;
                if (tk == "morse" && (pv.N % 6 == 3 || pv.N % 6 == 5)) continue;
                // Width shrinks with f but never drops below 0.6. Alpha stays at full opacity
                // until f falls under about 0.833 (1/1.2), then fades linearly.
                double w = Math.Max(0.6, Settings.Width * f), a = opa * Math.Min(1, f * 1.2);
                seg.x0 = co.P.X;
                seg.y0 = co.P.Y;
                double cx1 = pv.P.X, cy1 = pv.P.Y;
                Color col = neon;
                // Rainbow hue advances with time scaled by ColorSpeed and is offset 5 per point
                // index. "gradient" passes 1 - f as the Mix weight, so the weight grows as the
                // segment ages.
                if (tk == "rainbow") col = Hsl(clk * rbSpd / 6 + pv.N * 5, 0.9, 0.62);
                else if (tk == "gradient") col = Mix(neon, neon2, 1 - f);
                // Soft glow pass under the segment: 2.8 times wider plus 2, at 40% of the
                // glow-scaled alpha. It is skipped for "comet" and in low-detail mode.
                if (glow > 0 && tk != "comet" && !lowDetail) CxSeg(g, col, a * glow * 0.4, w * 2.8 + 2, seg.x0, seg.y0, cx1, cy1);
                // Only "dfairy" has its own drawing here. Other styles that get this far draw only
                // the glow pass above in this method.
                switch (tk)
                {
                case "dfairy":
                {
                    // Distance from this segment's pv point to the head anchor history[0]. The
                    // 0.001 keeps the length nonzero.
                    double vx = history[0].P.X - cx1, vy = history[0].P.Y - cy1, vl = Math.Sqrt(vx * vx + vy * vy) + 0.001;
                    // The threshold equals 1.75 times the head size hzs computed later from the
                    // same width formula. Body ornaments within that radius of the head are not
                    // drawn. For Width 4: (1.8 + 5) * 1.55 * 1.75 ≈ 18.4 px.
                    double cHalf = (Settings.Width * 0.45 + 5) * 1.55 * 1.75;
                    if (vl > cHalf)
                    {
                        var body = new FairyLeftWing();
                        body.Start = seg;
                        body.Clock = clockBox;
                        // Ramps from 0 at the threshold to 1 twelve pixels beyond it. For example,
                        // vl = cHalf + 6 gives a fade of 0.5.
                        double fade = Math.Min(1, (vl - cHalf) / 12);
                        // Direction is taken from a point up to four indices further along history
                        // (clamped to the last index) to pv. This gives a smoother heading than
                        // the single segment.
                        double nmx = cx1 - history[Math.Min(history.Count - 1, i + 4)].P.X, nmy = cy1 - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                        double nml = Math.Sqrt(nmx * nmx + nmy * nmy);
                        // If that longer span is shorter than 1.5 px, the single segment co to pv
                        // is used instead. The 0.001 then guards the division.
                        if (nml < 1.5) { nmx = cx1 - seg.x0; nmy = cy1 - seg.y0; nml = Math.Sqrt(nmx * nmx + nmy * nmy); }
                        nml += 0.001;
                        // dzu is the unit heading. dzn is that heading rotated a quarter turn,
                        // which is used as the side normal for the rails.
                        body.dzux = nmx / nml;
                        body.dzuy = nmy / nml;
                        body.dznx = -body.dzuy;
                        body.dzny = body.dzux;
                        double nnx = body.dznx, nny = body.dzny;
                        // Body half-width. It grows with Settings.Width, scales with alpha and is
                        // reduced near the head by fade, so the minimum factor is 0.35 when fade
                        // is 0.
                        body.dzbw = (Settings.Width * 0.6 + 4.2) * (0.3 + 1.15 * a) * (0.35 + 0.65 * fade) * 0.85;
                        double sai = Math.Sin(-ArcD(history, i - 1) * 0.36 / 6 - clk * 0.008) * 0, sbi = Math.Sin(-ArcD(history, i) * 0.36 / 6 - clk * 0.008) * 0;
                        double bsx = seg.x0 + nnx * sbi, bsy = seg.y0 + nny * sbi;
                        body.dzx1 = cx1 + nnx * sai;
                        body.dzy1 = cy1 + nny * sai;
                        double bw = body.dzbw, wk = a * fade;
                        Color cc = Mix(neon2, neon, a);
                        // Two parallel rails, offset by plus and minus 0.8 of the body width along
                        // the normal, run between the co end and the pv end.
                        CxNeon(g, cc, wk, 1.1, bsx + nnx * bw * 0.8, bsy + nny * bw * 0.8, body.dzx1 + nnx * bw * 0.8, body.dzy1 + nny * bw * 0.8);
                        CxNeon(g, cc, wk, 1.1, bsx - nnx * bw * 0.8, bsy - nny * bw * 0.8, body.dzx1 - nnx * bw * 0.8, body.dzy1 - nny * bw * 0.8);
                        // Phase per point index plus clock, stored on the body object for use by
                        // the spark helper's curve delegates.
                        body.dzph2 = pv.N * 0.45 + clk * 0.009;
                        // A spark is drawn on points with N % 6 == 1, so one in six segments
                        // carries one.
                        if (pv.N % 6 == 1)
                        {
                            var spark = new FairyRightWing();
                            spark.Left = body;
                            spark.Start = seg;
                            spark.Clock = clockBox;
                            // Spark size follows sin(a·π). It peaks when alpha is about 0.5 and
                            // shrinks toward both fully opaque and fully faded.
                            spark.dzfl = 0.6 * (0.35 + 1.1 * Math.Sin(a * 3.1416)) * 0.7;
                            CxCurve(g, cc, wk * 0.2, 3.0999999999999996, 10, false, spark.EdgeX1, spark.EdgeY1);
                            CxCurve(g, Mix(cc, gold, 0.45), wk * 0.95, 0.75, 10, false, spark.EdgeX2, spark.EdgeY2);
                            // The spark tip sits outside the upper rail by dzfl body widths and is
                            // pulled back along the heading by 1.15 of that amount. A thin line
                            // joins it to the rail.
                            double spx = body.dzx1 + nnx * bw * (0.8 + spark.dzfl) - body.dzux * bw * spark.dzfl * 1.15;
                            double spy = body.dzy1 + nny * bw * (0.8 + spark.dzfl) - body.dzuy * bw * spark.dzfl * 1.15;
                            CxSeg(g, Mix(cc, gold, 0.3), wk * 0.5, 0.5, body.dzx1 + nnx * bw * 0.8, body.dzy1 + nny * bw * 0.8, spx, spy);
                        }
                        // On points with N % 9 == 4, a small two-ellipse figure is drawn 2.6 body
                        // widths out along the normal. It shifts toward negative y by (1 - a) * 8,
                        // so it moves up to 8 px as alpha approaches zero.
                        if (pv.N % 9 == 4)
                        {
                            double bfx = body.dzx1 + nnx * bw * 2.6, bfy = body.dzy1 + nny * bw * 2.6 - (1 - a) * 8;
                            // The ellipse width factor swings between 0.45 and 1.0. Abs of a sine
                            // makes it pulse twice per cycle, and each point gets its own phase
                            // offset of N.
                            double flap = 0.45 + 0.55 * Math.Abs(Math.Sin(clk * 0.015 + pv.N));
                            CxEllF(g, Color.FromArgb(251, 207, 232), wk * 0.85, bfx - 1.7 * flap, bfy, -0.5, 1.9 * flap + 0.3, 1.4);
                            CxEllF(g, Color.FromArgb(167, 243, 208), wk * 0.85, bfx + 1.7 * flap, bfy, 0.5, 1.9 * flap + 0.3, 1.4);
                            CxSeg(g, Color.White, wk, 0.55, bfx, bfy - 1.2, bfx, bfy + 1.2);
                        }
                    }
                    // The tail ornament is drawn only on the first loop pass (the far end of
                    // history) and only when headPass is false.
                    if (i == history.Count - 1 && !headPass)
                    {
                        var tail = new FairyTailAxis();
                        // The tail axis points from co toward pv. The 0.001 avoids dividing by
                        // zero when the two points coincide.
                        double qx = cx1 - seg.x0, qy = cy1 - seg.y0, ql = Math.Sqrt(qx * qx + qy * qy) + 0.001;
                        tail.tzux = qx / ql;
                        tail.tzuy = qy / ql;
                        tail.tzs = (Settings.Width * 0.5 + 4) * 1;
                        // Tail strength saturates early: alpha of one third or more already gives
                        // full strength.
                        double wk = Math.Min(1, a * 3);
                        var side = new FairyTailStrand();
                        side.Axis = tail;
                        side.Start = seg;
                        side.Clock = clockBox;
                        // Three strands, with tzk taking -1, 0 and 1. The middle strand is gold
                        // and the outer two use the second theme colour. Each strand is drawn as a
                        // wide faint curve and then a thin strong one.
                        for (side.tzk = -1; side.tzk <= 1; side.tzk++)
                        {
                            CxCurve(g, side.tzk == 0 ? gold : neon2, wk * 0.25, 2.3, 12, false, side.TailX1, side.TailY1);
                            CxCurve(g, side.tzk == 0 ? gold : neon2, wk * 0.85, 0.7, 12, false, side.TailX2, side.TailY2);
                        }
                        // Angle pointing away from pv, so the blade fan opens outward past the end
                        // of the trail.
                        double bh = Math.Atan2(-tail.tzuy, -tail.tzux);
                        // Five blades are spread 0.34 rad apart around bh, covering ±0.68 rad. The
                        // centre blade (bi == 2) is half a tail-size longer than the others.
                        for (int bi = 0; bi < 5; bi++)
                        {
                            // rb and rs are the blade's unit direction. br2 is its half-width at
                            // the midpoint, so the two triangles form a diamond from the origin to
                            // the tip.
                            double br = bh + (bi - 2) * 0.34, rb = Math.Cos(br), rs = Math.Sin(br);
                            double bl = tail.tzs * (1.5 + (bi == 2 ? 0.5 : 0)), br2 = tail.tzs * 0.26;
                            CxTri(g, neon2, wk * 0.18, seg.x0, seg.y0, seg.x0 + rb * bl * 0.5 - rs * br2, seg.y0 + rs * bl * 0.5 + rb * br2, seg.x0 + rb * bl, seg.y0 + rs * bl);
                            CxTri(g, neon2, wk * 0.18, seg.x0, seg.y0, seg.x0 + rb * bl * 0.5 + rs * br2, seg.y0 + rs * bl * 0.5 - rb * br2, seg.x0 + rb * bl, seg.y0 + rs * bl);
                            CxNeon(g, neon2, wk, 0.65, seg.x0 + rb * bl * 0.5 - rs * br2, seg.y0 + rs * bl * 0.5 + rb * br2, seg.x0 + rb * bl, seg.y0 + rs * bl);
                            CxNeon(g, neon2, wk, 0.65, seg.x0 + rb * bl * 0.5 + rs * br2, seg.y0 + rs * bl * 0.5 - rb * br2, seg.x0 + rb * bl, seg.y0 + rs * bl);
                        }
                        CxDisc(g, gold, wk * 0.3, seg.x0, seg.y0, tail.tzs * 0.6);
                        CxDisc(g, gold, wk, seg.x0, seg.y0, 1.1);
                    }
                    // The head is drawn only on the final loop pass (i == 1), so it paints over
                    // all body parts, and only when noHead is false.
                    if (i == 1 && !noHead)
                    {
                        var head = new FairyHeadShape();
                        head.Start = seg;
                        head.Clock = clockBox;
                        // Heading is the vector from the point seven indices back to history[0],
                        // clamped to the last index. With only five points, both this and the
                        // 17-index vector use index 4.
                        double qx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X, qy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                        double ql = Math.Sqrt(qx * qx + qy * qy) + 0.001;
                        double rx2 = history[0].P.X - history[Math.Min(history.Count - 1, 17)].P.X, ry2 = history[0].P.Y - history[Math.Min(history.Count - 1, 17)].P.Y;
                        double rl2 = Math.Sqrt(rx2 * rx2 + ry2 * ry2) + 0.001;
                        // When both spans exceed 2 px, their unit vectors are blended 55/45 and
                        // scaled to length 20. Otherwise the raw seven-index vector stays as it
                        // is.
                        if (ql > 2 && rl2 > 2) { qx = (qx / ql * 0.55 + rx2 / rl2 * 0.45) * 20; qy = (qy / ql * 0.55 + ry2 / rl2 * 0.45) * 20; }
                        double pl2 = Math.Sqrt(qx * qx + qy * qy);
                        // If the heading is still shorter than 2 px, it falls back to the current
                        // segment direction.
                        if (pl2 < 2) { qx = cx1 - seg.x0; qy = cy1 - seg.y0; pl2 = Math.Sqrt(qx * qx + qy * qy); }
                        pl2 += 0.001;
                        // hzu is the unit heading and hzn its left-hand normal. Together they form
                        // the head's local frame.
                        head.hzux = qx / pl2;
                        head.hzuy = qy / pl2;
                        head.hznx = -head.hzuy;
                        head.hzny = head.hzux;
                        // Head size unit. Every head coordinate below is expressed in multiples of
                        // hzs.
                        head.hzs = (Settings.Width * 0.45 + 5) * 1.55;
                        // aB breathes between 0 and 1 and drives the wing spread. hzf2 is the same
                        // wave delayed by 0.9 rad and is stored for the head's curve delegates.
                        double aB = 0.5 + 0.5 * Math.Sin(clk * 0.0075);
                        head.hzf2 = 0.5 + 0.5 * Math.Sin(clk * 0.0075 - 0.9);
                        head.hzcx = history[0].P.X;
                        head.hzcy = history[0].P.Y;
                        double wk = Math.Min(1, a * 1.5);
                        // hpx/hpy map head-local coordinates to screen. al runs along the heading
                        // (positive is forward) and ac along the normal, both in hzs units. They
                        // are anchored at history[0].
                        Func<double, double, double> hpx = (al, ac) => head.hzcx + head.hzux * head.hzs * al + head.hznx * head.hzs * ac;
                        Func<double, double, double> hpy = (al, ac) => head.hzcy + head.hzuy * head.hzs * al + head.hzny * head.hzs * ac;
                        // The halo centre sits 0.7 hzs behind the head anchor. Its rings,
                        // counter-rotating triangles and spokes are all centred there.
                        double scx = hpx(-0.7, 0), scy = hpy(-0.7, 0);
                        CxRing(g, gold, wk * 0.3, 0.7, scx, scy, head.hzs * 1.75);
                        CxRing(g, neon, wk * 0.16, 0.55, scx, scy, head.hzs * 2.1);
                        CxNeonPoly(g, neon, wk * 0.2, 0.55, scx, scy, 3, head.hzs * 1.7, -clk * 0.0012);
                        CxNeonPoly(g, gold, wk * 0.14, 0.5, scx, scy, 3, head.hzs * 1.7, -clk * 0.0012 + 3.1416);
                        // Twelve spokes spaced π/6 apart make a full slowly rotating circle. Every
                        // third spoke is longer and ends in a dot.
                        for (int sp = 0; sp < 12; sp++)
                        {
                            double st = clk * 0.001 + sp * 0.5236;
                            double len2 = sp % 3 == 0 ? 2.25 : 1.95;
                            CxSeg(g, gold, wk * 0.4, 0.55, scx + Math.Cos(st) * head.hzs * 1.75, scy + Math.Sin(st) * head.hzs * 1.75, scx + Math.Cos(st) * head.hzs * len2, scy + Math.Sin(st) * head.hzs * len2);
                            if (sp % 3 == 0) CxDisc(g, gold, wk * 0.6, scx + Math.Cos(st) * head.hzs * 2.35, scy + Math.Sin(st) * head.hzs * 2.35, 0.7);
                        }
                        // Wing back direction starts as the vector from the head to the point up
                        // to 17 indices back.
                        head.hwbx = history[Math.Min(history.Count - 1, 17)].P.X - history[0].P.X;
                        head.hwby = history[Math.Min(history.Count - 1, 17)].P.Y - history[0].P.Y;
                        double hl = Math.Sqrt(head.hwbx * head.hwbx + head.hwby * head.hwby);
                        // If that vector is shorter than two head sizes, straight backward (-hzu)
                        // is used. Setting hl = 1 keeps the divisions below harmless.
                        if (hl < head.hzs * 2) { head.hwbx = -head.hzux; head.hwby = -head.hzuy; hl = 1; }
                        head.hwbx /= hl;
                        head.hwby /= hl;
                        // After normalising, the direction is blended 30% trail direction and 70%
                        // straight back, then normalised again. Wings sweep mostly backward but
                        // lean toward where the trail bends.
                        head.hwbx = head.hwbx * 0.3 - head.hzux * 0.7;
                        head.hwby = head.hwby * 0.3 - head.hzuy * 0.7;
                        hl = Math.Sqrt(head.hwbx * head.hwbx + head.hwby * head.hwby) + 0.001;
                        head.hwbx /= hl;
                        head.hwby /= hl;
                        var wingSide = new FairyWingSide();
                        // hws takes -1 and then +1, giving one wing per side. The single wingSide
                        // object is mutated by the loop and read through the lambdas during each
                        // pass.
                        for (wingSide.hws = -1; wingSide.hws <= 1; wingSide.hws += 2)
                        {
                            var wing = new FairyWingPath();
                            wing.Side = wingSide;
                            wing.Head = head;
                            wing.Start = seg;
                            wing.Clock = clockBox;
                            // Wing root is 1.9 hzs behind the anchor and 0.3 hzs off centre toward
                            // the current side.
                            wing.hwsx = hpx(-1.9, 0.3 * wingSide.hws);
                            wing.hwsy = hpy(-1.9, 0.3 * wingSide.hws);
                            // Parametric wing shape. u sweeps along the span, and kx turns the
                            // direction from the back vector toward the side normal. j sets the
                            // reach and breathes with aB. ph adds a bend perpendicular to that
                            // direction, scaled by sc squared. wingY must mirror this formula
                            // exactly.
                            Func<double, double, double> wingX = (u, sc) =>
                            {
                                double kx = 0.12 + u * (0.52 + 0.32 * aB), j = head.hzs * (3.5 + 2 * Math.Sin(u * 2.4) + 0.9 * u) * (0.85 + 0.15 * aB), ph = 0.1 + 0.16 * Math.Sin(clk * 0.006 - u * 2.4);
                                return wing.hwsx + (head.hwbx * Math.Cos(kx) + head.hznx * wingSide.hws * Math.Sin(kx)) * j * sc - (head.hwby * Math.Cos(kx) + head.hzny * wingSide.hws * Math.Sin(kx)) * wingSide.hws * j * ph * sc * sc;
                            };
                            Func<double, double, double> wingY = (u, sc) =>
                            {
                                double kx = 0.12 + u * (0.52 + 0.32 * aB), j = head.hzs * (3.5 + 2 * Math.Sin(u * 2.4) + 0.9 * u) * (0.85 + 0.15 * aB), ph = 0.1 + 0.16 * Math.Sin(clk * 0.006 - u * 2.4);
                                return wing.hwsy + (head.hwby * Math.Cos(kx) + head.hzny * wingSide.hws * Math.Sin(kx)) * j * sc + (head.hwbx * Math.Cos(kx) + head.hznx * wingSide.hws * Math.Sin(kx)) * wingSide.hws * j * ph * sc * sc;
                            };
                            // Wrist point at u = 1.12 with scale 0.42. tpx/tpy is an elbow at u =
                            // 1.25 with scale 0.2.
                            wing.hwwx = wingX(1.12, 0.42);
                            wing.hwwy = wingY(1.12, 0.42);
                            double tpx = wingX(1.25, 0.2), tpy = wingY(1.25, 0.2);
                            // Anchor 3.3 hzs along the back direction and slightly to the side.
                            // The last feather closes onto this point.
                            wing.hwax = wing.hwsx + head.hwbx * head.hzs * 3.3 + head.hznx * wingSide.hws * head.hzs * 0.2;
                            wing.hway = wing.hwsy + head.hwby * head.hzs * 3.3 + head.hzny * wingSide.hws * head.hzs * 0.2;
                            CxCurve(g, neon2, wk * 0.16, 2.1, 16, false, wing.SpanX, wing.SpanY);
                            // Four feathers, with tip parameters fu of 1, 0.73, 0.46 and 0.19.
                            // Each spans from fu to fu - 0.27, except the fourth, which ends at
                            // the anchor instead.
                            for (int fl = 0; fl < 4; fl++)
                            {
                                var feather = new FairyWingRib();
                                feather.Wing = wing;
                                feather.Side = wingSide;
                                feather.Head = head;
                                feather.Start = seg;
                                feather.Clock = clockBox;
                                double fu = 1 - fl * 0.27, fu1 = fu - 0.27;
                                // Feather colour steps from the first theme colour at fl = 0 to
                                // the second at fl = 3.
                                Color c0 = Mix(neon, neon2, fl / 3.0);
                                feather.htx = wingX(fu, 1);
                                feather.hty = wingY(fu, 1);
                                feather.hnx2 = fl < 3 ? wingX(fu1, 1) : wing.hwax;
                                feather.hny2 = fl < 3 ? wingY(fu1, 1) : wing.hway;
                                feather.hmx = (feather.htx + feather.hnx2) * 0.5;
                                feather.hmy = (feather.hty + feather.hny2) * 0.5;
                                // Point 30% of the way from the edge midpoint toward the wrist.
                                // The two triangles through it form a kite, which an ink triangle
                                // then covers faintly.
                                double ux7 = feather.hmx + (wing.hwwx - feather.hmx) * 0.3, uy7 = feather.hmy + (wing.hwwy - feather.hmy) * 0.3;
                                CxTri(g, c0, wk * 0.13, wing.hwwx, wing.hwwy, feather.htx, feather.hty, ux7, uy7);
                                CxTri(g, c0, wk * 0.13, wing.hwwx, wing.hwwy, ux7, uy7, feather.hnx2, feather.hny2);
                                CxTri(g, ink, wk * 0.25, wing.hwwx, wing.hwwy, feather.htx, feather.hty, feather.hnx2, feather.hny2);
                                CxCurve(g, c0, wk * 0.25, 1.7999999999999998, 12, false, feather.RibX1, feather.RibY1);
                                CxCurve(g, Mix(c0, Color.White, 0.2), wk * 0.9, 0.7, 12, false, feather.RibX2, feather.RibY2);
                                var vein = new FairyVeinSide();
                                // Two veins per feather at t = 1/3 and 2/3 along the outer edge.
                                // Each bows toward the wrist by sin(t·π)·0.3.
                                for (vein.hvv = 1; vein.hvv < 3; vein.hvv++)
                                {
                                    var veinPt = new FairyVeinPath();
                                    veinPt.Sign = vein;
                                    veinPt.Rib = feather;
                                    veinPt.Wing = wing;
                                    veinPt.Side = wingSide;
                                    veinPt.Head = head;
                                    veinPt.Start = seg;
                                    veinPt.Clock = clockBox;
                                    double vt = vein.hvv / 3.0;
                                    veinPt.hvx = feather.htx + (feather.hnx2 - feather.htx) * vt + (wing.hwwx - feather.hmx) * 0.3 * Math.Sin(vt * 3.1416);
                                    veinPt.hvy = feather.hty + (feather.hny2 - feather.hty) * vt + (wing.hwwy - feather.hmy) * 0.3 * Math.Sin(vt * 3.1416);
                                    CxCurve(g, c0, wk * 0.35, 0.42, 6, false, veinPt.VeinX, veinPt.VeinY);
                                }
                                CxNeon(g, c0, wk, 1.05, wing.hwwx, wing.hwwy, feather.htx, feather.hty);
                                CxSeg(g, Color.White, wk * 0.6, 0.42, wing.hwwx, wing.hwwy, feather.htx, feather.hty);
                                double mxpx = wing.hwwx + (feather.htx - wing.hwwx) * 0.55, mypy = wing.hwwy + (feather.hty - wing.hwwy) * 0.55;
                                CxDisc(g, gold, wk * 0.9, mxpx, mypy, 0.75);
                                // Unit direction from the wrist to the feather tip. It places a
                                // gold barb 0.2 hzs wide that points 0.35 hzs beyond the tip.
                                double nx_ = feather.htx - wing.hwwx, ny_ = feather.hty - wing.hwwy, nl = Math.Sqrt(nx_ * nx_ + ny_ * ny_) + 0.001;
                                CxNeonTri(g, gold, wk, 0.55, feather.htx - ny_ / nl * head.hzs * 0.1, feather.hty + nx_ / nl * head.hzs * 0.1, feather.htx + ny_ / nl * head.hzs * 0.1, feather.hty - nx_ / nl * head.hzs * 0.1, feather.htx + nx_ / nl * head.hzs * 0.35, feather.hty + ny_ / nl * head.hzs * 0.35);
                                double tw = 0.6 + 0.4 * Math.Sin(clk * 0.01 + fl * 1.3);
                                CxDisc(g, gold, wk * 0.22 * tw, feather.htx, feather.hty, 2.4);
                                // The white star shows only while this sine exceeds 0.82, so each
                                // feather twinkles briefly at its own phase.
                                if (Math.Sin(clk * 0.004 + fl * 1.7 + wingSide.hws) > 0.82)
                                    CxStar4(g, Color.White, wk * 0.9, feather.htx, feather.hty, 2.6, clk * 0.01);
                                // Sawtooth from 0 to 1. A gold dot drifts up to 2.2 hzs outward
                                // from the tip and fades as it goes.
                                double sf = (clk * 0.0006 + fl * 0.37) % 1;
                                CxDisc(g, gold, wk * (1 - sf) * 0.8, feather.htx + nx_ / nl * head.hzs * sf * 2.2, feather.hty + ny_ / nl * head.hzs * sf * 2.2, 0.65);
                            }
                            // The arm bone is drawn in layers: a wide faint neon pass, a narrower
                            // ink core, and then strong neon outlines for the shoulder-to-elbow
                            // and elbow-to-wrist parts.
                            CxSeg(g, neon, wk * 0.2, head.hzs * 0.45, wing.hwsx, wing.hwsy, tpx, tpy);
                            CxSeg(g, neon, wk * 0.2, head.hzs * 0.35, tpx, tpy, wing.hwwx, wing.hwwy);
                            CxSeg(g, ink, wk * 0.7, head.hzs * 0.22, wing.hwsx, wing.hwsy, tpx, tpy);
                            CxSeg(g, ink, wk * 0.7, head.hzs * 0.17, tpx, tpy, wing.hwwx, wing.hwwy);
                            CxNeon(g, neon, wk, 1.15, wing.hwsx, wing.hwsy, tpx, tpy);
                            CxNeon(g, neon, wk, 1.1, tpx, tpy, wing.hwwx, wing.hwwy);
                            CxDisc(g, gold, wk, tpx, tpy, 1);
                            CxDisc(g, Color.White, wk, wing.hwwx, wing.hwwy, 1.15);
                            CxRing(g, gold, wk * 0.8, 0.55, wing.hwwx, wing.hwwy, head.hzs * 0.22);
                            double dx8 = wing.hwwx - tpx, dy9 = wing.hwwy - tpy, dl7 = Math.Sqrt(dx8 * dx8 + dy9 * dy9) + 0.001;
                            // A small gold claw at the wrist, pointing along the forearm and
                            // forward along the heading.
                            CxNeonTri(g, gold, wk, 0.65, wing.hwwx, wing.hwwy, wing.hwwx + dx8 / dl7 * head.hzs * 0.25 + head.hzux * head.hzs * 0.35, wing.hwwy + dy9 / dl7 * head.hzs * 0.25 + head.hzuy * head.hzs * 0.35, wing.hwwx + head.hzux * head.hzs * 0.15, wing.hwwy + head.hzuy * head.hzs * 0.15);
                            CxCurve(g, neon2, wk * 0.7, 0.65, 10, false, wing.ArmX, wing.ArmY);
                            CxTri(g, neon2, wk * 0.1, wing.hwsx, wing.hwsy, wing.hwwx, wing.hwwy, wing.hwax, wing.hway);
                        }
                        // Neck from 0.8 to 1.9 hzs behind the anchor, drawn as a neon halo with an
                        // ink core and then two side outlines.
                        CxSeg(g, neon, wk * 0.15, head.hzs * 1.3, hpx(-0.8, 0), hpy(-0.8, 0), hpx(-1.9, 0), hpy(-1.9, 0));
                        CxSeg(g, ink, wk * 0.6, head.hzs * 0.75, hpx(-0.8, 0), hpy(-0.8, 0), hpx(-1.9, 0), hpy(-1.9, 0));
                        CxNeon(g, neon, wk, 0.85, hpx(-0.8, 0.38), hpy(-0.8, 0.38), hpx(-2, 0.42), hpy(-2, 0.42));
                        CxNeon(g, neon, wk, 0.85, hpx(-0.8, -0.38), hpy(-0.8, -0.38), hpx(-2, -0.42), hpy(-2, -0.42));
                        // Six curves, each drawn twice (wide faint, then thin strong). Their
                        // colours run from the first theme colour through halfway to gold on each
                        // side.
                        CxCurve(g, Mix(neon, gold, 0), wk * 0.22, 1.9, 12, false, head.PlusFirstX1, head.PlusFirstY1);
                        CxCurve(g, Mix(neon, gold, 0), wk * 0.85, 0.65, 12, false, head.PlusFirstX2, head.PlusFirstY2);
                        CxCurve(g, Mix(neon, gold, 0.5), wk * 0.22, 1.9, 12, false, head.PlusSecondX1, head.PlusSecondY1);
                        CxCurve(g, Mix(neon, gold, 0.5), wk * 0.85, 0.65, 12, false, head.PlusSecondX2, head.PlusSecondY2);
                        CxCurve(g, Mix(neon, gold, 1), wk * 0.22, 1.9, 12, false, head.PlusThirdX1, head.PlusThirdY1);
                        CxCurve(g, Mix(neon, gold, 1), wk * 0.85, 0.65, 12, false, head.PlusThirdX2, head.PlusThirdY2);
                        CxCurve(g, Mix(neon, gold, 0), wk * 0.22, 1.9, 12, false, head.MinusFirstX1, head.MinusFirstY1);
                        CxCurve(g, Mix(neon, gold, 0), wk * 0.85, 0.65, 12, false, head.MinusFirstX2, head.MinusFirstY2);
                        CxCurve(g, Mix(neon, gold, 0.5), wk * 0.22, 1.9, 12, false, head.MinusSecondX1, head.MinusSecondY1);
                        CxCurve(g, Mix(neon, gold, 0.5), wk * 0.85, 0.65, 12, false, head.MinusSecondX2, head.MinusSecondY2);
                        CxCurve(g, Mix(neon, gold, 1), wk * 0.22, 1.9, 12, false, head.MinusThirdX1, head.MinusThirdY1);
                        CxCurve(g, Mix(neon, gold, 1), wk * 0.85, 0.65, 12, false, head.MinusThirdX2, head.MinusThirdY2);
                        CxDisc(g, neon, wk * 0.18, hpx(0.1, 0), hpy(0.1, 0), head.hzs * 1.15);
                        // Eight-vertex head outline in head units: ra is along the heading and rc
                        // is across it. The snout is at ra = 1.625 and the outline is symmetric in
                        // rc.
                        double[] ra = { 1.625, 0.6875, -0.25, -1.1875, -1.3125, -1.1875, -0.25, 0.6875 };
                        double[] rc = { 0, 0.525, 0.775, 0.44999999999999996, 0, -0.44999999999999996, -0.775, -0.525 };
                        for (int k = 0; k < 8; k++)
                        {
                            // k2 wraps 7 back to 0, so the fan and the outline close.
                            int k2 = (k + 1) % 8;
                            CxTri(g, ink, wk * 0.85, hpx(0, 0), hpy(0, 0), hpx(ra[k], rc[k]), hpy(ra[k], rc[k]), hpx(ra[k2], rc[k2]), hpy(ra[k2], rc[k2]));
                        }
                        for (int k = 0; k < 8; k++)
                        {
                            int k2 = (k + 1) % 8;
                            // The neon fill is fanned from a point 0.2 hzs forward. The two
                            // triangles touching the snout vertex (k = 0 and k = 7) are drawn more
                            // strongly.
                            CxTri(g, neon, wk * (k == 0 || k == 7 ? 0.22 : 0.1), hpx(0.2, 0), hpy(0.2, 0), hpx(ra[k], rc[k]), hpy(ra[k], rc[k]), hpx(ra[k2], rc[k2]), hpy(ra[k2], rc[k2]));
                        }
                        for (int k = 0; k < 8; k++)
                        {
                            int k2 = (k + 1) % 8;
                            CxNeon(g, neon, wk, 1.1, hpx(ra[k], rc[k]), hpy(ra[k], rc[k]), hpx(ra[k2], rc[k2]), hpy(ra[k2], rc[k2]));
                        }
                        // White facial lines link outline vertices to points on the centre line.
                        // Their coordinates reuse the ra/rc values above.
                        CxSeg(g, Color.White, wk * 0.32, 0.42, hpx(1.625, 0), hpy(1.625, 0), hpx(-1.3125, 0), hpy(-1.3125, 0));
                        CxSeg(g, Color.White, wk * 0.32, 0.42, hpx(0.6875, 0.525), hpy(0.6875, 0.525), hpx(-0.25, 0), hpy(-0.25, 0));
                        CxSeg(g, Color.White, wk * 0.32, 0.42, hpx(0.6875, -0.525), hpy(0.6875, -0.525), hpx(-0.25, 0), hpy(-0.25, 0));
                        CxSeg(g, Color.White, wk * 0.32, 0.42, hpx(-0.25, 0.775), hpy(-0.25, 0.775), hpx(-0.25, 0), hpy(-0.25, 0));
                        CxSeg(g, Color.White, wk * 0.32, 0.42, hpx(-0.25, -0.775), hpy(-0.25, -0.775), hpx(-0.25, 0), hpy(-0.25, 0));
                        CxSeg(g, Color.White, wk * 0.32, 0.42, hpx(-1.1875, 0.44999999999999996), hpy(-1.1875, 0.44999999999999996), hpx(-0.6875, 0), hpy(-0.6875, 0));
                        CxSeg(g, Color.White, wk * 0.32, 0.42, hpx(-1.1875, -0.44999999999999996), hpy(-1.1875, -0.44999999999999996), hpx(-0.6875, 0), hpy(-0.6875, 0));
                        double headAng = Math.Atan2(head.hzuy, head.hzux);
                        // sd is 1 and then -1, so each feature in this loop is drawn once on each
                        // side, mirrored across the heading.
                        for (int sd = 1; sd >= -1; sd -= 2)
                        {
                            CxNeon(g, gold, wk, 0.85, hpx(-0.75, 0.52 * sd), hpy(-0.75, 0.52 * sd), hpx(-1.4, 0.9199999999999999 * sd), hpy(-1.4, 0.9199999999999999 * sd));
                            CxNeon(g, gold, wk, 0.7, hpx(-0.84, 0.6000000000000001 * sd), hpy(-0.84, 0.6000000000000001 * sd), hpx(-1.015, 1.08 * sd), hpy(-1.015, 1.08 * sd));
                            CxNeon(g, gold, wk, 0.65, hpx(-1.1549999999999998, 0.784 * sd), hpy(-1.1549999999999998, 0.784 * sd), hpx(-1.4349999999999998, 0.5599999999999999 * sd), hpy(-1.4349999999999998, 0.5599999999999999 * sd));
                            CxDisc(g, Color.White, wk, hpx(-1.4, 0.9199999999999999 * sd), hpy(-1.4, 0.9199999999999999 * sd), 0.65);
                            CxDisc(g, Color.White, wk * 0.8, hpx(-1.015, 1.08 * sd), hpy(-1.015, 1.08 * sd), 0.5);
                            if (sd > 0) CxCurve(g, gold, wk * 0.8, 0.55, 14, false, head.PlusHornX, head.PlusHornY);
                            else CxCurve(g, gold, wk * 0.8, 0.55, 14, false, head.MinusHornX, head.MinusHornY);
                            CxDisc(g, gold, wk * 0.3, hpx(0.3, 0.34 * sd), hpy(0.3, 0.34 * sd), head.hzs * 0.3);
                            // The eye is a gold ellipse at (0.3, ±0.34), rotated 0.25 rad outward
                            // from the heading, with a white highlight just ahead of it. The ink
                            // pupil is added in the later loop.
                            CxEllF(g, gold, wk, hpx(0.3, 0.34 * sd), hpy(0.3, 0.34 * sd), headAng + 0.25 * sd, head.hzs * 0.24 + 0.3, head.hzs * 0.09 + 0.2);
                            CxDisc(g, Color.White, wk, hpx(0.36, 0.34 * sd), hpy(0.36, 0.34 * sd), head.hzs * 0.04 + 0.2);
                            CxDisc(g, Color.White, wk * 0.7, hpx(1.3, 0.14 * sd), hpy(1.3, 0.14 * sd), head.hzs * 0.035 + 0.15);
                        }
                        // Five teeth per side, stepping back 0.24 hzs each from 1.45. A, B and C
                        // are the three triangle vertices along the heading.
                        double[] toothA = { 1.45, 1.21, 0.97, 0.73, 0.49 };
                        double[] toothB = { 1.33, 1.0899999999999999, 0.85, 0.61, 0.37 };
                        double[] toothC = { 1.39, 1.15, 0.9099999999999999, 0.6699999999999999, 0.43 };
                        for (int sd = 1; sd >= -1; sd -= 2)
                        {
                            for (int tt = 0; tt < 5; tt++)
                                CxTri(g, Color.White, wk * 0.85, hpx(toothA[tt], 0.12 * sd), hpy(toothA[tt], 0.12 * sd), hpx(toothB[tt], 0.16 * sd), hpy(toothB[tt], 0.16 * sd), hpx(toothC[tt], 0.02 * sd), hpy(toothC[tt], 0.02 * sd));
                            CxNeon(g, neon, wk * 0.7, 0.55, hpx(1.55, 0.1 * sd), hpy(1.55, 0.1 * sd), hpx(0.2, 0.42 * sd), hpy(0.2, 0.42 * sd));
                            CxNeonTri(g, gold, wk, 0.55, hpx(-0.22999999999999998, 0.74 * sd), hpy(-0.22999999999999998, 0.74 * sd), hpx(-0.47, 0.7178 * sd), hpy(-0.47, 0.7178 * sd), hpx(-0.63, 1.04 * sd), hpy(-0.63, 1.04 * sd));
                            CxNeonTri(g, gold, wk, 0.55, hpx(-0.5499999999999999, 0.62 * sd), hpy(-0.5499999999999999, 0.62 * sd), hpx(-0.7899999999999999, 0.6013999999999999 * sd), hpy(-0.7899999999999999, 0.6013999999999999 * sd), hpx(-0.95, 0.9199999999999999 * sd), hpy(-0.95, 0.9199999999999999 * sd));
                            CxNeonTri(g, gold, wk, 0.55, hpx(-0.87, 0.5 * sd), hpy(-0.87, 0.5 * sd), hpx(-1.1099999999999999, 0.485 * sd), hpy(-1.1099999999999999, 0.485 * sd), hpx(-1.27, 0.8 * sd), hpy(-1.27, 0.8 * sd));
                            Color horn = Mix(neon, gold, 0.5);
                            CxNeon(g, horn, wk * 0.9, 0.55, hpx(-1, 0.5 * sd), hpy(-1, 0.5 * sd), hpx(-1.5, 0.75 * sd), hpy(-1.5, 0.75 * sd));
                            CxNeon(g, horn, wk * 0.9, 0.55, hpx(-1, 0.5 * sd), hpy(-1, 0.5 * sd), hpx(-1.65, 1.03 * sd), hpy(-1.65, 1.03 * sd));
                            CxNeon(g, horn, wk * 0.9, 0.55, hpx(-1, 0.5 * sd), hpy(-1, 0.5 * sd), hpx(-1.8, 1.31 * sd), hpy(-1.8, 1.31 * sd));
                            CxTri(g, neon, wk * 0.2, hpx(-1, 0.5 * sd), hpy(-1, 0.5 * sd), hpx(-1.5, 0.75 * sd), hpy(-1.5, 0.75 * sd), hpx(-1.8, 1.31 * sd), hpy(-1.8, 1.31 * sd));
                            CxEllF(g, ink, wk, hpx(0.3, 0.34 * sd), hpy(0.3, 0.34 * sd), headAng + 0.25 * sd, head.hzs * 0.035 + 0.12, head.hzs * 0.075 + 0.15);
                        }
                        // Pulse swings between 0.2 and 1.0 and dims the gem on the forehead.
                        double pulse = 0.6 + 0.4 * Math.Sin(clk * 0.006);
                        CxDisc(g, gold, wk * 0.3 * pulse, hpx(-0.4, 0), hpy(-0.4, 0), head.hzs * 0.32);
                        CxNeonPoly(g, gold, wk, 0.65, hpx(-0.4, 0), hpy(-0.4, 0), 4, head.hzs * 0.17, headAng);
                        CxDisc(g, Color.White, wk * pulse, hpx(-0.4, 0), hpy(-0.4, 0), head.hzs * 0.06 + 0.25);
                        // ang is the time since BreathClock. The beam fades in over the first 70
                        // ms, holds full until 720 ms, and fades out to zero at 1100 ms. For
                        // example, ang = 900 gives (1100 - 900) / 380 ≈ 0.53. Negative ang gives
                        // 0.
                        double ang = clk - BreathClock;
                        double arm = Math.Min(1, Math.Max(0, ang) / 70) * Math.Max(0, Math.Min(1, (1100 - ang) / 380));
                        if (arm > 0.01)
                        {
                            var beam = new FairyRayFrame();
                            // The beam grows from 35% to full length over the first 200 ms.
                            double grow = 0.35 + 0.65 * Math.Min(1, Math.Max(0, ang) / 200);
                            // The beam starts 1.7 hzs ahead of the head anchor and reaches 8.5 hzs
                            // times grow along the heading.
                            beam.bzmx = hpx(1.7, 0);
                            beam.bzmy = hpy(1.7, 0);
                            beam.bzux = head.hzux;
                            beam.bzuy = head.hzuy;
                            beam.bznx = head.hznx;
                            beam.bzny = head.hzny;
                            double ba = wk * arm;
                            double flick = 0.75 + 0.25 * Math.Sin(clk * 0.013);
                            beam.bzL = head.hzs * 8.5 * grow;
                            double bex = beam.bzmx + beam.bzux * beam.bzL, bey = beam.bzmy + beam.bzuy * beam.bzL;
                            double bang = Math.Atan2(beam.bzuy, beam.bzux);
                            Color pink = Color.FromArgb(236, 72, 153), rose = Color.FromArgb(249, 168, 212);
                            // Four stacked lines go from widest and faintest to a thin white core.
                            // All widths except the core flicker with the same sine.
                            CxSeg(g, pink, ba * 0.08, head.hzs * 1.25 * flick, beam.bzmx, beam.bzmy, bex, bey);
                            CxSeg(g, pink, ba * 0.22, head.hzs * 0.55 * flick, beam.bzmx, beam.bzmy, bex, bey);
                            CxSeg(g, rose, ba * 0.9, head.hzs * 0.24 * flick, beam.bzmx, beam.bzmy, bex, bey);
                            CxSeg(g, Color.White, ba, head.hzs * 0.08 + 0.3, beam.bzmx, beam.bzmy, bex, bey);
                            var wave = new FairyRayPath();
                            wave.Frame = beam;
                            wave.Head = head;
                            wave.Start = seg;
                            wave.Clock = clockBox;
                            // bzh is 0 and then 1, giving two beam curves in rose and pink. Each
                            // curve is sampled at 34 points.
                            for (wave.bzh = 0; wave.bzh < 2; wave.bzh++)
                                CxCurve(g, wave.bzh == 0 ? rose : pink, ba * 0.85, 0.65, 34, false, wave.RayX, wave.RayY);
                            for (int rp = 0; rp < 4; rp++)
                            {
                                // Four ellipses are spaced a quarter period apart on a sawtooth.
                                // They travel from the beam start to its end and dim toward 40% of
                                // the beam alpha.
                                double rt = (clk * 0.0022 + rp * 0.25) % 1;
                                CxEllS(g, rose, ba * (1 - rt * 0.6), 0.7, beam.bzmx + beam.bzux * beam.bzL * rt, beam.bzmy + beam.bzuy * beam.bzL * rt, bang, head.hzs * 0.12, head.hzs * (0.35 + 0.35 * rt));
                            }
                            CxNeonPoly(g, rose, ba, 0.7, beam.bzmx, beam.bzmy, 6, head.hzs * 0.45, clk * 0.004);
                            CxNeonPoly(g, pink, ba * 0.8, 0.55, beam.bzmx, beam.bzmy, 3, head.hzs * 0.62, -clk * 0.003);
                            CxDisc(g, pink, ba * 0.3, beam.bzmx, beam.bzmy, head.hzs * 0.5);
                            CxDisc(g, Color.White, ba, beam.bzmx, beam.bzmy, head.hzs * 0.15 + 0.4);
                            // An expanding ring at the beam end grows from 0.3 to 1.7 hzs and
                            // fades out each period.
                            double rg = clk * 0.003 % 1;
                            CxRing(g, rose, ba * (1 - rg), 0.7, bex, bey, head.hzs * (0.3 + rg * 1.4));
                            CxDisc(g, pink, ba * 0.3, bex, bey, head.hzs * 0.8);
                            CxNeonPoly(g, rose, ba * 0.9, 0.65, bex, bey, 4, head.hzs * 0.55, -clk * 0.005);
                            CxStar4(g, Color.White, ba, bex, bey, head.hzs * 0.6 * flick, clk * 0.006);
                            // Six rays are spaced π/3 apart and slowly rotate. Their length
                            // arguments to Hh stay fixed for 50 ms stretches of clock, so length
                            // changes only at that rate.
                            for (int rs = 0; rs < 6; rs++)
                            {
                                double rayA = rs * 1.0472 + clk * 0.002;
                                double rayL = head.hzs * (0.4 + 0.7 * Hh(rs, Math.Floor(clk * 0.02)));
                                CxSeg(g, rose, ba * 0.85, 0.55, bex + Math.Cos(rayA) * head.hzs * 0.35, bey + Math.Sin(rayA) * head.hzs * 0.35, bex + Math.Cos(rayA) * (head.hzs * 0.35 + rayL), bey + Math.Sin(rayA) * (head.hzs * 0.35 + rayL));
                            }
                        }
                    }
                    // Ends the "dfairy" case. The loop then continues with the next, nearer
                    // segment.
                    break;
                }
                }
            }
        }
    }
}
