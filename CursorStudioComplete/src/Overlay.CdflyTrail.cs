/*
 * Draws line-style cursor trails on the overlay from a list of timestamped points, fading each
 * segment by age and thinning some styles with index-based gap patterns. Every segment gets a
 * shared glow pass, and the "cdfly" style then adds a layered figure on top. Along the trail that
 * figure has a tapered dark body, then two wavering side lines with blinking dots further back,
 * and, on the segment ending at history[0], a head with eight flapping lobes, a dark polygon and
 * two disc clusters. The method reads shared overlay state (born, lowDetail, noHead, trArc) and
 * the Settings values, and draws only through the Seg/Cx* helpers. Draw order matters: later
 * strokes paint over earlier ones, so the head is painted last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Diagnostics;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Draws one frame of the trail into g; history[0] is treated as the head point and each
        /// pair (history[i], history[i-1]) as one segment. For the cdfly style trArc must hold at
        /// least history.Count entries, because both trArc[i-1] and trArc[i] are read for every i
        /// from Count-1 down to 1.
        /// </summary>
        private void DrawTrailList_7(Graphics g, List<PointAge> history)
        {
            // Trail is a style key compared by exact string match below; a key matching none of
            // the checks gets only the glow pass.
            string trail = Settings.Trail;
            // Particle styles are handled elsewhere, and with fewer than two points there is no
            // segment to draw, so nothing is painted.
            if (trail == "none" || IsParticleTrail(trail) || history.Count < 2) { return; }
            // Two clocks are used for different jobs: now (Stopwatch ticks) is compared with each
            // point's Time to get its age, while ms (wall time since born) only drives colour
            // cycling and the animation phases.
            long now = Stopwatch.GetTimestamp(); double ms = (DateTime.UtcNow - born).TotalMilliseconds;
            // Lifetime grows linearly with Length and is scaled per style; for example Length 20
            // with a multiplier of 1 gives 120 + 280 = 400 ms. Opacity and Glow are percentages
            // turned into 0..1 factors.
            double lifeMs = (120 + Settings.Length * 14) * TrailMul(trail); double opacity = Settings.TrailOpacity / 100.0; double glow = Settings.Glow / 100.0;
            // Percentage scale for how fast the rainbow hue advances with time.
            double colorSpeed = Settings.ColorSpeed / 100.0;
            // Both colours are computed once per frame from ms, so every segment in this frame
            // shares them unless a style overrides segCol.
            System.Drawing.Color col = CycCol(Settings.TrailColor, ms);
            System.Drawing.Color col2 = CycCol(Settings.TrailColor2, ms);
            // Walks from the far end of the list toward index 1, so segments nearer history[0]
            // paint over older ones and the cdfly head, drawn at i == 1, ends up on top of
            // everything.
            for (int i = history.Count - 1; i > 0; i--)
            {
                // prev is the point nearer history[0]; it supplies the age, the pattern counter N
                // and the (x1, y1) end of the segment.
                var cur = history[i]; var prev = history[i - 1];
                // Tick difference converted to milliseconds, then to a remaining-life fraction.
                // With 10,000,000 ticks per second, a gap of 2,000,000 ticks is 200 ms; with
                // lifeMs 400 that leaves life 0.5.
                double age = (now - prev.Time) * 1000.0 / Stopwatch.Frequency; double life = 1 - age / lifeMs;
                // Expired segments are skipped rather than ending the loop, so every index is
                // still checked each frame.
                if (life <= 0) { continue; }
                // Dash draws runs of three and skips runs of three: N 0–2 drawn, 3–5 skipped, 6–8
                // drawn.
                if (trail == "dash" && (prev.N / 3) % 2 == 1) { continue; }
                // Echo keeps one segment in four (N = 0, 4, 8, …).
                if (trail == "echo" && prev.N % 4 != 0) { continue; }
                // Beads keeps every even N.
                if (trail == "beads" && prev.N % 2 != 0) { continue; }
                // Footprints keeps every third N.
                if (trail == "footprints" && prev.N % 3 != 0) { continue; }
                // Stitch uses the same every-third rule as footprints.
                if (trail == "stitch" && prev.N % 3 != 0) { continue; }
                // Morse skips N mod 6 equal to 3 or 5, drawing 0, 1, 2 and 4 of each group of six,
                // which gives a long run, a gap, a short run and a gap.
                if (trail == "morse" && (prev.N % 6 == 3 || prev.N % 6 == 5)) { continue; }
                // Width shrinks with life but never below 0.6 px. Alpha stays at full opacity
                // until life drops below 1/1.2 ≈ 0.83, then falls linearly; at life 0.5 it is 0.6
                // × opacity.
                double width = Math.Max(0.6, Settings.Width * life); double alpha = opacity * Math.Min(1.0, life * 1.2);
                // (x0, y0) is the older end (cur) and (x1, y1) the end nearer history[0] (prev).
                System.Drawing.Color segCol = col; double x0 = cur.P.X, y0 = cur.P.Y, x1 = prev.P.X, y1 = prev.P.Y;
                // Rainbow hue moves with time and is offset 5 per N step, so neighbouring segments
                // differ slightly in hue. Gradient blends col toward col2 by 1 - life, so a fresh
                // segment sits at the col end and a nearly expired one near col2.
                if (trail == "rainbow") { segCol = Hsl(ms * colorSpeed / 6.0 + prev.N * 5, 0.9, 0.62); }
                else if (trail == "gradient") { segCol = Mix(col, col2, 1 - life); }
                // The glow is a wider, fainter copy of the segment (for Width 4 at full life, 4 ×
                // 2.8 + 2 = 13.2 px at 0.4 × glow of alpha). It is left out for comet and in
                // low-detail mode, and it is drawn before the style strokes so they sit on top.
                if (glow > 0 && trail != "comet" && !lowDetail) { Seg(g, segCol, alpha * glow * 0.4, width * 2.8 + 2, x0, y0, x1, y1); }
                // Only cdfly has a case here; any other style that reaches this point has already
                // received all of its drawing from the glow pass above.
                switch (trail)
                {
                    // Every cdfly region test below uses the arc value of the segment to decide
                    // whether the segment is body, tail, or neither.
                    case "cdfly":
                        {
                            // Value of trArc for the prev point, compared with multiples of size
                            // below; the test that pairs it with trArc[i] expects the values to
                            // rise with the index.
                            double arc = trArc[i - 1];
                            // Figure scale in pixels; for Width 4 it is (1.68 + 4.6) × 1.38 ≈
                            // 8.67.
                            double size = (Settings.Width * 0.42 + 4.6) * 1.38;
                            // Looks four points further back (clamped to the last index) for a
                            // steadier heading than a single short segment gives.
                            var older = history[Math.Min(history.Count - 1, i + 4)].P;
                            double dirX = x1 - older.X;
                            double dirY = y1 - older.Y;
                            // Length of that heading vector, checked before it is used to
                            // normalise.
                            double dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                            // When the point four steps back is almost on top of prev (under 1.5
                            // px), the heading would be noise, so the segment's own direction is
                            // used instead.
                            if (dirLen < 1.5)
                            {
                                dirX = x1 - x0; dirY = y1 - y0;
                                dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                            }
                            // The small bias keeps the division finite when both points coincide;
                            // in that case u becomes (0, 0) and every perpendicular offset
                            // collapses onto the segment.
                            dirLen += 0.001;
                            // u is the unit heading along the trail toward the head end.
                            double ux = dirX / dirLen;
                            double uy = dirY / dirLen;
                            // perp is u rotated by 90°, used for every sideways offset in this
                            // case.
                            double perpX = -uy;
                            double perpY = ux;
                            // Spread grows as the segment fades (alpha 0.9 gives 0.1, alpha 0.3
                            // gives 0.7), so the tail lines fan wider and wobble more as they age.
                            double spread = 1 - alpha;
                            // The body occupies arc values from 0.9 × size to 5.2 × size (about
                            // 7.8 to 45.1 px at size 8.67); the tail begins at bodyEnd.
                            double bodyEnd = size * 5.2;
                            // Segments closer to the head than 0.9 × size are left to the head
                            // drawing alone.
                            if (arc > (size * 0.9) && arc < bodyEnd)
                            {
                                // bodyT runs from 0 at the start of the body to 1 at bodyEnd.
                                double bodyT = (arc - size * 0.9) / (bodyEnd - size * 0.9);
                                // Half-width tapers from 0.2 × size to 0.1 × size; at size 8.67
                                // that is about 1.73 px down to 0.87 px.
                                double half = size * (0.2 - 0.1 * bodyT);
                                // The body is boosted to 1.4 × alpha, capped at 1.
                                double bodyA = Math.Min(1, alpha * 1.4);
                                // The body is built back to front: a faint wide underlay in col,
                                // then a dark core, then two neon edges at ±half, each layer
                                // painted over the previous one.
                                CxSeg(g, col, bodyA * 0.2, half * 3.0, x0, y0, x1, y1);
                                // The dark fill colour used here is the same one used for the head
                                // polygon and the eye cores further down.
                                CxSeg(g, System.Drawing.Color.FromArgb(12, 10, 24), bodyA * 0.85, half * 1.8, x0, y0, x1, y1);
                                // These are the left and right edges, shifted by ±half along perp.
                                CxNeon(g, col, bodyA, 0.55, x0 + perpX * half, y0 + perpY * half, x1 + perpX * half, y1 + perpY * half);
                                CxNeon(g, col, bodyA, 0.55, x0 - perpX * half, y0 - perpY * half, x1 - perpX * half, y1 - perpY * half);
                                // Every even N adds a crossbar and a dot at x1, which gives the
                                // body evenly spaced bands.
                                if (prev.N % 2 == 0)
                                {
                                    // The crossbar spans slightly wider than the edges (1.05 ×
                                    // half on each side) so it meets the neon lines.
                                    CxSeg(g, col2, bodyA * 0.9, 0.55, x1 - perpX * half * 1.05, y1 - perpY * half * 1.05, x1 + perpX * half * 1.05, y1 + perpY * half * 1.05);
                                    CxDisc(g, col2, bodyA * 0.8, x1, y1, half * 0.35 + 0.2);
                                }
                                // nextArc belongs to the older end of this segment.
                                double nextArc = trArc[i];
                                // This is true only for the segment whose two ends straddle
                                // bodyEnd, so the two end strokes are drawn once per frame at the
                                // tip of the body.
                                if (nextArc >= bodyEnd && arc < bodyEnd)
                                {
                                    // side takes only the values -1 and +1, which mirrors the
                                    // stroke across the heading.
                                    for (int side = -1; side <= 1; side += 2)
                                    {
                                        // Each stroke runs from x1 back 0.6 × size against the
                                        // heading and 0.2 × size out to one side, forming a fork
                                        // at the tip.
                                        CxNeon(g, col2, bodyA, 0.5, x1, y1, x1 - ux * size * 0.6 + perpX * side * size * 0.2, y1 - uy * size * 0.6 + perpY * side * size * 0.2);
                                    }
                                }
                            }
                            // Tail region: every segment past the body gets two side lines, one in
                            // col and one in col2.
                            if (arc >= bodyEnd)
                            {
                                for (int side = -1; side <= 1; side += 2)
                                {
                                    // The offset is a base distance of 0.9 × size, widened by
                                    // spread, plus a sine wobble whose amplitude is also scaled by
                                    // spread. The phase depends on N and time, and side shifts the
                                    // phase so the two lines do not move in step.
                                    double offPrev = side * size * (0.9 + spread * 1.4) + Math.Sin(prev.N * 0.4 - ms * 0.01 + side) * size * 0.3 * spread;
                                    // The older end uses cur.N, so a point shared by two segments
                                    // gets the same wobble phase from both; only spread, which is
                                    // taken per segment, can differ.
                                    double offCur = side * size * (0.9 + spread * 1.4) + Math.Sin(cur.N * 0.4 - ms * 0.01 + side) * size * 0.3 * spread;
                                    // Line width is fixed at 0.5 px. Offsets are applied along
                                    // this segment's perp at both ends.
                                    CxSeg(g, side > 0 ? col : col2, alpha * 0.5, 0.5, x0 + perpX * offCur, y0 + perpY * offCur, x1 + perpX * offPrev, y1 + perpY * offPrev);
                                }
                            }
                            // Every third N in the tail gets a small dot.
                            if (arc >= bodyEnd && prev.N % 3 == 0)
                            {
                                // The dot is pushed sideways by sin(N × 2.3), a fixed per-N amount
                                // scaled by spread, so dots stay on the centre line while fresh
                                // and scatter as they fade.
                                double sx = x1 + perpX * Math.Sin(prev.N * 2.3) * size * 1.2 * spread;
                                double sy = y1 + perpY * Math.Sin(prev.N * 2.3) * size * 1.2 * spread;
                                // The dot's alpha pulses between 0 and alpha over time,
                                // phase-shifted by N so neighbouring dots blink at different
                                // moments. Its radius is a constant 0.6.
                                CxDisc(g, prev.N % 2 == 0 ? col : col2, alpha * (0.5 + 0.5 * Math.Sin(ms * 0.02 + prev.N)), sx, sy, 0.2 * 3);
                            }
                            // The head is drawn only while processing the segment that ends at
                            // history[0]. If that segment has expired (life <= 0) the loop has
                            // already skipped this i, so no head appears; when noHead is set the
                            // head is never drawn.
                            if (i == 1 && !noHead)
                            {
                                // Head heading runs from history[7] (clamped) to the head point,
                                // spanning several steps for stability.
                                var headPt = history[0].P;
                                var back7 = history[Math.Min(history.Count - 1, 7)].P;
                                double hdx = headPt.X - back7.X;
                                double hdy = headPt.Y - back7.Y;
                                double hdLen = Math.Sqrt(hdx * hdx + hdy * hdy);
                                // Under 2 px of travel, the heading falls back to this segment's
                                // own direction, which at i == 1 points from history[1] to
                                // history[0].
                                if (hdLen < 2)
                                {
                                    hdx = x1 - x0; hdy = y1 - y0;
                                    hdLen = Math.Sqrt(hdx * hdx + hdy * hdy);
                                }
                                // Same bias as the body heading, so a fully stationary pointer
                                // gives t = (0, 0) rather than a division by zero.
                                hdLen += 0.001;
                                double tx = hdx / hdLen;
                                double ty = hdy / hdLen;
                                // n is the head's sideways axis, t rotated by 90°.
                                double nx = -ty;
                                double ny = tx;
                                // All head geometry below is laid out in (t, n) coordinates scaled
                                // by size and anchored at (hx, hy).
                                double hx = history[0].P.X; double hy = history[0].P.Y;
                                // The head is boosted to 1.5 × alpha, capped at 1.
                                double headA = Math.Min(1, alpha * 1.5);
                                // A point seventeen steps back (clamped) gives the direction in
                                // which the trail trails away from the head.
                                var back17 = history[Math.Min(history.Count - 1, 17)].P;
                                double backX = back17.X - history[0].P.X;
                                double backY = back17.Y - history[0].P.Y;
                                double backLen = Math.Sqrt(backX * backX + backY * backY);
                                // When that point lies within two sizes of the head, the lobe base
                                // direction is taken as straight backward, -t, with length 1 so
                                // the division below leaves it unchanged.
                                if (backLen < size * 2)
                                {
                                    backX = -tx;
                                    backY = -ty;
                                    backLen = 1;
                                }
                                // Normalise the trailing direction before blending it.
                                backX = backX / backLen;
                                backY = backY / backLen;
                                // The direction is blended 60 % trailing and 40 % backward, then
                                // renormalised. If it was already exactly -t the result is still
                                // -t; on a curving path it leans partway toward the curve.
                                backX = backX * 0.6 - tx * 0.4;
                                backY = backY * 0.6 - ty * 0.4;
                                // The small bias again guards the division if the blend cancels
                                // out.
                                backLen = Math.Sqrt(backX * backX + backY * backY) + 0.001;
                                backX = backX / backLen;
                                backY = backY / backLen;
                                // Two flap oscillations of ±0.22 rad at 0.055 rad per ms, about a
                                // 114 ms period, with flapB running 1.7 rad ahead of flapA.
                                double flapA = Math.Sin(ms * 0.055) * 0.22;
                                double flapB = Math.Sin(ms * 0.055 + 1.7) * 0.22;

                                // The first lobe starts 1.25 rad (about 72°) from the back
                                // direction toward +n and swings with flapB. The lobes are listed
                                // as four on the +n side and four mirrored on the -n side, each
                                // side having a long pair (3.3 × size) at 1.25 rad and a short,
                                // wider pair (3.0 × size) at 1.7 rad.
                                double a1 = 1.25 + flapB;
                                // The direction is the back vector rotated toward +n by a1: back ×
                                // cos(a1) + n × sin(a1).
                                double dx1 = backX * Math.Cos(a1) + nx * 1.0 * Math.Sin(a1);
                                double dy1 = backY * Math.Cos(a1) + ny * 1.0 * Math.Sin(a1);
                                // p is the lobe direction rotated by 90°, used as the lobe's width
                                // axis.
                                double px1 = -dy1 * 1.0; double py1 = dx1 * 1.0;
                                // Length and maximum half-thickness of this lobe in pixels; at
                                // size 8.67 that is about 28.6 px and 3.6 px.
                                double len1 = size * 3.3; double thk1 = size * 0.42;
                                // All +n lobes share one root, 0.55 × size behind the head point
                                // and 0.12 × size toward +n, which lies inside the dark head
                                // polygon drawn later.
                                double ox1 = hx + tx * size * -0.55 + nx * size * 0.12;
                                double oy1 = hy + ty * size * -0.55 + ny * size * 0.12;
                                // Each lobe is built from 8 slices along its length.
                                for (int j = 0; j < 8; j++)
                                {
                                    // f0 and f1 are the start and end of slice j as fractions of
                                    // the length (0, 0.125, …, 1).
                                    double f0 = j / 8.0; double f1 = (j + 1) / 8.0;
                                    // Width profile sin(fπ)^0.6 is 0 at both ends and 1 at the
                                    // middle; at f = 0.125 it is about 0.56. Because 3.1416 is
                                    // slightly above π, sin is a tiny negative number at f = 1,
                                    // and the Max with 0 keeps Math.Pow from returning NaN for a
                                    // negative base with a fractional exponent.
                                    double w0 = Math.Pow(Math.Max(0.0, Math.Sin(f0 * 3.1416)), 0.6);
                                    double w1 = Math.Pow(Math.Max(0.0, Math.Sin(f1 * 3.1416)), 0.6);
                                    // Two triangles fill the slice between the outer edge (+p ×
                                    // thk × w) and the inner edge (-p × thk × w × 0.7), which
                                    // makes each lobe asymmetric across its axis. The fill is very
                                    // faint (0.14 of the lobe alpha), and this lobe and its short
                                    // partner use only 0.25 of headA, so with the flapB phase they
                                    // read as a dim copy of the bright lobes.
                                    CxTri(g, col, headA * 0.25 * 0.14,
                                        ox1 + dx1 * len1 * f0 + px1 * thk1 * w0, oy1 + dy1 * len1 * f0 + py1 * thk1 * w0,
                                        ox1 + dx1 * len1 * f1 + px1 * thk1 * w1, oy1 + dy1 * len1 * f1 + py1 * thk1 * w1,
                                        ox1 + dx1 * len1 * f0 - px1 * thk1 * w0 * 0.7, oy1 + dy1 * len1 * f0 - py1 * thk1 * w0 * 0.7);
                                    // This is the second half of the slice quad: outer far corner,
                                    // inner far corner, inner near corner.
                                    CxTri(g, col, headA * 0.25 * 0.14,
                                        ox1 + dx1 * len1 * f1 + px1 * thk1 * w1, oy1 + dy1 * len1 * f1 + py1 * thk1 * w1,
                                        ox1 + dx1 * len1 * f1 - px1 * thk1 * w1 * 0.7, oy1 + dy1 * len1 * f1 - py1 * thk1 * w1 * 0.7,
                                        ox1 + dx1 * len1 * f0 - px1 * thk1 * w0 * 0.7, oy1 + dy1 * len1 * f0 - py1 * thk1 * w0 * 0.7);
                                    // The outline of the outer edge for this slice.
                                    CxSeg(g, col, headA * 0.25, 0.55, ox1 + dx1 * len1 * f0 + px1 * thk1 * w0, oy1 + dy1 * len1 * f0 + py1 * thk1 * w0,
                                        ox1 + dx1 * len1 * f1 + px1 * thk1 * w1, oy1 + dy1 * len1 * f1 + py1 * thk1 * w1);
                                    // The outline of the inner edge for this slice.
                                    CxSeg(g, col, headA * 0.25, 0.55, ox1 + dx1 * len1 * f0 - px1 * thk1 * w0 * 0.7, oy1 + dy1 * len1 * f0 - py1 * thk1 * w0 * 0.7,
                                        ox1 + dx1 * len1 * f1 - px1 * thk1 * w1 * 0.7, oy1 + dy1 * len1 * f1 - py1 * thk1 * w1 * 0.7);
                                }

                                // The short lobe on the +n side swings opposite to the long one
                                // (1.7 - flapB), so the pair opens and closes against each other.
                                double a2 = 1.7 - flapB;
                                double dx2 = backX * Math.Cos(a2) + nx * 1.0 * Math.Sin(a2);
                                double dy2 = backY * Math.Cos(a2) + ny * 1.0 * Math.Sin(a2);
                                double px2 = -dy2 * 1.0; double py2 = dx2 * 1.0;
                                double len2 = size * 3.0; double thk2 = size * 0.48;
                                double ox2 = hx + tx * size * -0.55 + nx * size * 0.12;
                                double oy2 = hy + ty * size * -0.55 + ny * size * 0.12;
                                for (int j = 0; j < 8; j++)
                                {
                                    double f0 = j / 8.0; double f1 = (j + 1) / 8.0;
                                    double w0 = Math.Pow(Math.Max(0.0, Math.Sin(f0 * 3.1416)), 0.6);
                                    double w1 = Math.Pow(Math.Max(0.0, Math.Sin(f1 * 3.1416)), 0.6);
                                    CxTri(g, col, headA * 0.25 * 0.14,
                                        ox2 + dx2 * len2 * f0 + px2 * thk2 * w0, oy2 + dy2 * len2 * f0 + py2 * thk2 * w0,
                                        ox2 + dx2 * len2 * f1 + px2 * thk2 * w1, oy2 + dy2 * len2 * f1 + py2 * thk2 * w1,
                                        ox2 + dx2 * len2 * f0 - px2 * thk2 * w0 * 0.7, oy2 + dy2 * len2 * f0 - py2 * thk2 * w0 * 0.7);
                                    CxTri(g, col, headA * 0.25 * 0.14,
                                        ox2 + dx2 * len2 * f1 + px2 * thk2 * w1, oy2 + dy2 * len2 * f1 + py2 * thk2 * w1,
                                        ox2 + dx2 * len2 * f1 - px2 * thk2 * w1 * 0.7, oy2 + dy2 * len2 * f1 - py2 * thk2 * w1 * 0.7,
                                        ox2 + dx2 * len2 * f0 - px2 * thk2 * w0 * 0.7, oy2 + dy2 * len2 * f0 - py2 * thk2 * w0 * 0.7);
                                    CxSeg(g, col, headA * 0.25, 0.55, ox2 + dx2 * len2 * f0 + px2 * thk2 * w0, oy2 + dy2 * len2 * f0 + py2 * thk2 * w0,
                                        ox2 + dx2 * len2 * f1 + px2 * thk2 * w1, oy2 + dy2 * len2 * f1 + py2 * thk2 * w1);
                                    CxSeg(g, col, headA * 0.25, 0.55, ox2 + dx2 * len2 * f0 - px2 * thk2 * w0 * 0.7, oy2 + dy2 * len2 * f0 - py2 * thk2 * w0 * 0.7,
                                        ox2 + dx2 * len2 * f1 - px2 * thk2 * w1 * 0.7, oy2 + dy2 * len2 * f1 - py2 * thk2 * w1 * 0.7);
                                }

                                // This is the bright long lobe on the +n side. It uses flapA and
                                // full headA, so it moves out of phase with the dim pair above.
                                double a3 = 1.25 + flapA;
                                double dx3 = backX * Math.Cos(a3) + nx * 1.0 * Math.Sin(a3);
                                double dy3 = backY * Math.Cos(a3) + ny * 1.0 * Math.Sin(a3);
                                double px3 = -dy3 * 1.0; double py3 = dx3 * 1.0;
                                double len3 = size * 3.3; double thk3 = size * 0.42;
                                double ox3 = hx + tx * size * -0.55 + nx * size * 0.12;
                                double oy3 = hy + ty * size * -0.55 + ny * size * 0.12;
                                for (int j = 0; j < 8; j++)
                                {
                                    double f0 = j / 8.0; double f1 = (j + 1) / 8.0;
                                    double w0 = Math.Pow(Math.Max(0.0, Math.Sin(f0 * 3.1416)), 0.6);
                                    double w1 = Math.Pow(Math.Max(0.0, Math.Sin(f1 * 3.1416)), 0.6);
                                    // The fill and outline are the same construction as the dim
                                    // lobes, but at full headA.
                                    CxTri(g, col, headA * 1.0 * 0.14,
                                        ox3 + dx3 * len3 * f0 + px3 * thk3 * w0, oy3 + dy3 * len3 * f0 + py3 * thk3 * w0,
                                        ox3 + dx3 * len3 * f1 + px3 * thk3 * w1, oy3 + dy3 * len3 * f1 + py3 * thk3 * w1,
                                        ox3 + dx3 * len3 * f0 - px3 * thk3 * w0 * 0.7, oy3 + dy3 * len3 * f0 - py3 * thk3 * w0 * 0.7);
                                    CxTri(g, col, headA * 1.0 * 0.14,
                                        ox3 + dx3 * len3 * f1 + px3 * thk3 * w1, oy3 + dy3 * len3 * f1 + py3 * thk3 * w1,
                                        ox3 + dx3 * len3 * f1 - px3 * thk3 * w1 * 0.7, oy3 + dy3 * len3 * f1 - py3 * thk3 * w1 * 0.7,
                                        ox3 + dx3 * len3 * f0 - px3 * thk3 * w0 * 0.7, oy3 + dy3 * len3 * f0 - py3 * thk3 * w0 * 0.7);
                                    CxSeg(g, col, headA * 1.0, 0.55, ox3 + dx3 * len3 * f0 + px3 * thk3 * w0, oy3 + dy3 * len3 * f0 + py3 * thk3 * w0,
                                        ox3 + dx3 * len3 * f1 + px3 * thk3 * w1, oy3 + dy3 * len3 * f1 + py3 * thk3 * w1);
                                    CxSeg(g, col, headA * 1.0, 0.55, ox3 + dx3 * len3 * f0 - px3 * thk3 * w0 * 0.7, oy3 + dy3 * len3 * f0 - py3 * thk3 * w0 * 0.7,
                                        ox3 + dx3 * len3 * f1 - px3 * thk3 * w1 * 0.7, oy3 + dy3 * len3 * f1 - py3 * thk3 * w1 * 0.7);
                                    // The bright lobes add a white cross-rib at the far end of
                                    // every slice, spanning from the outer edge to the inner edge.
                                    CxSeg(g, System.Drawing.Color.White, headA * 0.35, 0.35, ox3 + dx3 * len3 * f1 + px3 * thk3 * w1, oy3 + dy3 * len3 * f1 + py3 * thk3 * w1,
                                        ox3 + dx3 * len3 * f1 - px3 * thk3 * w1 * 0.7, oy3 + dy3 * len3 * f1 - py3 * thk3 * w1 * 0.7);
                                }
                                // A col2 spine runs from the root to the tip along the lobe
                                // direction.
                                CxSeg(g, col2, headA * 0.6, 0.42, ox3, oy3, ox3 + dx3 * len3, oy3 + dy3 * len3);
                                // A white highlight starts 0.35 × thk off the root on the outer
                                // side and runs to 0.95 of the length.
                                CxSeg(g, System.Drawing.Color.White, headA * 0.3, 0.35, ox3 + px3 * thk3 * 0.35, oy3 + py3 * thk3 * 0.35, ox3 + dx3 * len3 * 0.95, oy3 + dy3 * len3 * 0.95);
                                // A col2 ellipse sits near the tip (0.86 of the length, nudged
                                // outward), rotated to the lobe angle from Math.Atan2 and sized
                                // from 0.06 of the length and 0.18 of the thickness.
                                CxEllF(g, col2, headA, ox3 + dx3 * len3 * 0.86 + px3 * thk3 * 0.3, oy3 + dy3 * len3 * 0.86 + py3 * thk3 * 0.3, Math.Atan2(dy3, dx3), len3 * 0.06, thk3 * 0.18);

                                // The bright short lobe on the +n side swings opposite to lobe 3
                                // (1.7 - flapA).
                                double a4 = 1.7 - flapA;
                                double dx4 = backX * Math.Cos(a4) + nx * 1.0 * Math.Sin(a4);
                                double dy4 = backY * Math.Cos(a4) + ny * 1.0 * Math.Sin(a4);
                                double px4 = -dy4 * 1.0; double py4 = dx4 * 1.0;
                                double len4 = size * 3.0; double thk4 = size * 0.48;
                                double ox4 = hx + tx * size * -0.55 + nx * size * 0.12;
                                double oy4 = hy + ty * size * -0.55 + ny * size * 0.12;
                                for (int j = 0; j < 8; j++)
                                {
                                    double f0 = j / 8.0; double f1 = (j + 1) / 8.0;
                                    double w0 = Math.Pow(Math.Max(0.0, Math.Sin(f0 * 3.1416)), 0.6);
                                    double w1 = Math.Pow(Math.Max(0.0, Math.Sin(f1 * 3.1416)), 0.6);
                                    CxTri(g, col, headA * 1.0 * 0.14,
                                        ox4 + dx4 * len4 * f0 + px4 * thk4 * w0, oy4 + dy4 * len4 * f0 + py4 * thk4 * w0,
                                        ox4 + dx4 * len4 * f1 + px4 * thk4 * w1, oy4 + dy4 * len4 * f1 + py4 * thk4 * w1,
                                        ox4 + dx4 * len4 * f0 - px4 * thk4 * w0 * 0.7, oy4 + dy4 * len4 * f0 - py4 * thk4 * w0 * 0.7);
                                    CxTri(g, col, headA * 1.0 * 0.14,
                                        ox4 + dx4 * len4 * f1 + px4 * thk4 * w1, oy4 + dy4 * len4 * f1 + py4 * thk4 * w1,
                                        ox4 + dx4 * len4 * f1 - px4 * thk4 * w1 * 0.7, oy4 + dy4 * len4 * f1 - py4 * thk4 * w1 * 0.7,
                                        ox4 + dx4 * len4 * f0 - px4 * thk4 * w0 * 0.7, oy4 + dy4 * len4 * f0 - py4 * thk4 * w0 * 0.7);
                                    CxSeg(g, col, headA * 1.0, 0.55, ox4 + dx4 * len4 * f0 + px4 * thk4 * w0, oy4 + dy4 * len4 * f0 + py4 * thk4 * w0,
                                        ox4 + dx4 * len4 * f1 + px4 * thk4 * w1, oy4 + dy4 * len4 * f1 + py4 * thk4 * w1);
                                    CxSeg(g, col, headA * 1.0, 0.55, ox4 + dx4 * len4 * f0 - px4 * thk4 * w0 * 0.7, oy4 + dy4 * len4 * f0 - py4 * thk4 * w0 * 0.7,
                                        ox4 + dx4 * len4 * f1 - px4 * thk4 * w1 * 0.7, oy4 + dy4 * len4 * f1 - py4 * thk4 * w1 * 0.7);
                                    CxSeg(g, System.Drawing.Color.White, headA * 0.35, 0.35, ox4 + dx4 * len4 * f1 + px4 * thk4 * w1, oy4 + dy4 * len4 * f1 + py4 * thk4 * w1,
                                        ox4 + dx4 * len4 * f1 - px4 * thk4 * w1 * 0.7, oy4 + dy4 * len4 * f1 - py4 * thk4 * w1 * 0.7);
                                }
                                CxSeg(g, col2, headA * 0.6, 0.42, ox4, oy4, ox4 + dx4 * len4, oy4 + dy4 * len4);
                                CxSeg(g, System.Drawing.Color.White, headA * 0.3, 0.35, ox4 + px4 * thk4 * 0.35, oy4 + py4 * thk4 * 0.35, ox4 + dx4 * len4 * 0.95, oy4 + dy4 * len4 * 0.95);
                                CxEllF(g, col2, headA, ox4 + dx4 * len4 * 0.86 + px4 * thk4 * 0.3, oy4 + dy4 * len4 * 0.86 + py4 * thk4 * 0.3, Math.Atan2(dy4, dx4), len4 * 0.06, thk4 * 0.18);

                                // The mirrored dim long lobe. Rotation is toward -n, its width
                                // axis p is negated, and its root is 0.12 × size toward -n, so
                                // everything below reflects the +n lobes across the heading.
                                double a5 = 1.25 + flapB;
                                double dx5 = backX * Math.Cos(a5) + nx * -1.0 * Math.Sin(a5);
                                double dy5 = backY * Math.Cos(a5) + ny * -1.0 * Math.Sin(a5);
                                // Negating p keeps the wider outer edge on the far side of the
                                // lobe after mirroring.
                                double px5 = -dy5 * -1.0; double py5 = dx5 * -1.0;
                                double len5 = size * 3.3; double thk5 = size * 0.42;
                                // The root shared by the four -n lobes.
                                double ox5 = hx + tx * size * -0.55 + nx * size * -0.12;
                                double oy5 = hy + ty * size * -0.55 + ny * size * -0.12;
                                for (int j = 0; j < 8; j++)
                                {
                                    double f0 = j / 8.0; double f1 = (j + 1) / 8.0;
                                    double w0 = Math.Pow(Math.Max(0.0, Math.Sin(f0 * 3.1416)), 0.6);
                                    double w1 = Math.Pow(Math.Max(0.0, Math.Sin(f1 * 3.1416)), 0.6);
                                    CxTri(g, col, headA * 0.25 * 0.14,
                                        ox5 + dx5 * len5 * f0 + px5 * thk5 * w0, oy5 + dy5 * len5 * f0 + py5 * thk5 * w0,
                                        ox5 + dx5 * len5 * f1 + px5 * thk5 * w1, oy5 + dy5 * len5 * f1 + py5 * thk5 * w1,
                                        ox5 + dx5 * len5 * f0 - px5 * thk5 * w0 * 0.7, oy5 + dy5 * len5 * f0 - py5 * thk5 * w0 * 0.7);
                                    CxTri(g, col, headA * 0.25 * 0.14,
                                        ox5 + dx5 * len5 * f1 + px5 * thk5 * w1, oy5 + dy5 * len5 * f1 + py5 * thk5 * w1,
                                        ox5 + dx5 * len5 * f1 - px5 * thk5 * w1 * 0.7, oy5 + dy5 * len5 * f1 - py5 * thk5 * w1 * 0.7,
                                        ox5 + dx5 * len5 * f0 - px5 * thk5 * w0 * 0.7, oy5 + dy5 * len5 * f0 - py5 * thk5 * w0 * 0.7);
                                    CxSeg(g, col, headA * 0.25, 0.55, ox5 + dx5 * len5 * f0 + px5 * thk5 * w0, oy5 + dy5 * len5 * f0 + py5 * thk5 * w0,
                                        ox5 + dx5 * len5 * f1 + px5 * thk5 * w1, oy5 + dy5 * len5 * f1 + py5 * thk5 * w1);
                                    CxSeg(g, col, headA * 0.25, 0.55, ox5 + dx5 * len5 * f0 - px5 * thk5 * w0 * 0.7, oy5 + dy5 * len5 * f0 - py5 * thk5 * w0 * 0.7,
                                        ox5 + dx5 * len5 * f1 - px5 * thk5 * w1 * 0.7, oy5 + dy5 * len5 * f1 - py5 * thk5 * w1 * 0.7);
                                }

                                // The mirrored dim short lobe, paired with lobe 5 as lobe 2 is
                                // with lobe 1.
                                double a6 = 1.7 - flapB;
                                double dx6 = backX * Math.Cos(a6) + nx * -1.0 * Math.Sin(a6);
                                double dy6 = backY * Math.Cos(a6) + ny * -1.0 * Math.Sin(a6);
                                double px6 = -dy6 * -1.0; double py6 = dx6 * -1.0;
                                double len6 = size * 3.0; double thk6 = size * 0.48;
                                double ox6 = hx + tx * size * -0.55 + nx * size * -0.12;
                                double oy6 = hy + ty * size * -0.55 + ny * size * -0.12;
                                for (int j = 0; j < 8; j++)
                                {
                                    double f0 = j / 8.0; double f1 = (j + 1) / 8.0;
                                    double w0 = Math.Pow(Math.Max(0.0, Math.Sin(f0 * 3.1416)), 0.6);
                                    double w1 = Math.Pow(Math.Max(0.0, Math.Sin(f1 * 3.1416)), 0.6);
                                    CxTri(g, col, headA * 0.25 * 0.14,
                                        ox6 + dx6 * len6 * f0 + px6 * thk6 * w0, oy6 + dy6 * len6 * f0 + py6 * thk6 * w0,
                                        ox6 + dx6 * len6 * f1 + px6 * thk6 * w1, oy6 + dy6 * len6 * f1 + py6 * thk6 * w1,
                                        ox6 + dx6 * len6 * f0 - px6 * thk6 * w0 * 0.7, oy6 + dy6 * len6 * f0 - py6 * thk6 * w0 * 0.7);
                                    CxTri(g, col, headA * 0.25 * 0.14,
                                        ox6 + dx6 * len6 * f1 + px6 * thk6 * w1, oy6 + dy6 * len6 * f1 + py6 * thk6 * w1,
                                        ox6 + dx6 * len6 * f1 - px6 * thk6 * w1 * 0.7, oy6 + dy6 * len6 * f1 - py6 * thk6 * w1 * 0.7,
                                        ox6 + dx6 * len6 * f0 - px6 * thk6 * w0 * 0.7, oy6 + dy6 * len6 * f0 - py6 * thk6 * w0 * 0.7);
                                    CxSeg(g, col, headA * 0.25, 0.55, ox6 + dx6 * len6 * f0 + px6 * thk6 * w0, oy6 + dy6 * len6 * f0 + py6 * thk6 * w0,
                                        ox6 + dx6 * len6 * f1 + px6 * thk6 * w1, oy6 + dy6 * len6 * f1 + py6 * thk6 * w1);
                                    CxSeg(g, col, headA * 0.25, 0.55, ox6 + dx6 * len6 * f0 - px6 * thk6 * w0 * 0.7, oy6 + dy6 * len6 * f0 - py6 * thk6 * w0 * 0.7,
                                        ox6 + dx6 * len6 * f1 - px6 * thk6 * w1 * 0.7, oy6 + dy6 * len6 * f1 - py6 * thk6 * w1 * 0.7);
                                }

                                // The mirrored bright long lobe, matching lobe 3 on the -n side,
                                // with the same ribs, spine, highlight and ellipse.
                                double a7 = 1.25 + flapA;
                                double dx7 = backX * Math.Cos(a7) + nx * -1.0 * Math.Sin(a7);
                                double dy7 = backY * Math.Cos(a7) + ny * -1.0 * Math.Sin(a7);
                                double px7 = -dy7 * -1.0; double py7 = dx7 * -1.0;
                                double len7 = size * 3.3; double thk7 = size * 0.42;
                                double ox7 = hx + tx * size * -0.55 + nx * size * -0.12;
                                double oy7 = hy + ty * size * -0.55 + ny * size * -0.12;
                                for (int j = 0; j < 8; j++)
                                {
                                    double f0 = j / 8.0; double f1 = (j + 1) / 8.0;
                                    double w0 = Math.Pow(Math.Max(0.0, Math.Sin(f0 * 3.1416)), 0.6);
                                    double w1 = Math.Pow(Math.Max(0.0, Math.Sin(f1 * 3.1416)), 0.6);
                                    CxTri(g, col, headA * 1.0 * 0.14,
                                        ox7 + dx7 * len7 * f0 + px7 * thk7 * w0, oy7 + dy7 * len7 * f0 + py7 * thk7 * w0,
                                        ox7 + dx7 * len7 * f1 + px7 * thk7 * w1, oy7 + dy7 * len7 * f1 + py7 * thk7 * w1,
                                        ox7 + dx7 * len7 * f0 - px7 * thk7 * w0 * 0.7, oy7 + dy7 * len7 * f0 - py7 * thk7 * w0 * 0.7);
                                    CxTri(g, col, headA * 1.0 * 0.14,
                                        ox7 + dx7 * len7 * f1 + px7 * thk7 * w1, oy7 + dy7 * len7 * f1 + py7 * thk7 * w1,
                                        ox7 + dx7 * len7 * f1 - px7 * thk7 * w1 * 0.7, oy7 + dy7 * len7 * f1 - py7 * thk7 * w1 * 0.7,
                                        ox7 + dx7 * len7 * f0 - px7 * thk7 * w0 * 0.7, oy7 + dy7 * len7 * f0 - py7 * thk7 * w0 * 0.7);
                                    CxSeg(g, col, headA * 1.0, 0.55, ox7 + dx7 * len7 * f0 + px7 * thk7 * w0, oy7 + dy7 * len7 * f0 + py7 * thk7 * w0,
                                        ox7 + dx7 * len7 * f1 + px7 * thk7 * w1, oy7 + dy7 * len7 * f1 + py7 * thk7 * w1);
                                    CxSeg(g, col, headA * 1.0, 0.55, ox7 + dx7 * len7 * f0 - px7 * thk7 * w0 * 0.7, oy7 + dy7 * len7 * f0 - py7 * thk7 * w0 * 0.7,
                                        ox7 + dx7 * len7 * f1 - px7 * thk7 * w1 * 0.7, oy7 + dy7 * len7 * f1 - py7 * thk7 * w1 * 0.7);
                                    CxSeg(g, System.Drawing.Color.White, headA * 0.35, 0.35, ox7 + dx7 * len7 * f1 + px7 * thk7 * w1, oy7 + dy7 * len7 * f1 + py7 * thk7 * w1,
                                        ox7 + dx7 * len7 * f1 - px7 * thk7 * w1 * 0.7, oy7 + dy7 * len7 * f1 - py7 * thk7 * w1 * 0.7);
                                }
                                CxSeg(g, col2, headA * 0.6, 0.42, ox7, oy7, ox7 + dx7 * len7, oy7 + dy7 * len7);
                                CxSeg(g, System.Drawing.Color.White, headA * 0.3, 0.35, ox7 + px7 * thk7 * 0.35, oy7 + py7 * thk7 * 0.35, ox7 + dx7 * len7 * 0.95, oy7 + dy7 * len7 * 0.95);
                                CxEllF(g, col2, headA, ox7 + dx7 * len7 * 0.86 + px7 * thk7 * 0.3, oy7 + dy7 * len7 * 0.86 + py7 * thk7 * 0.3, Math.Atan2(dy7, dx7), len7 * 0.06, thk7 * 0.18);

                                // The mirrored bright short lobe, matching lobe 4.
                                double a8 = 1.7 - flapA;
                                double dx8 = backX * Math.Cos(a8) + nx * -1.0 * Math.Sin(a8);
                                double dy8 = backY * Math.Cos(a8) + ny * -1.0 * Math.Sin(a8);
                                double px8 = -dy8 * -1.0; double py8 = dx8 * -1.0;
                                double len8 = size * 3.0; double thk8 = size * 0.48;
                                double ox8 = hx + tx * size * -0.55 + nx * size * -0.12;
                                double oy8 = hy + ty * size * -0.55 + ny * size * -0.12;
                                for (int j = 0; j < 8; j++)
                                {
                                    double f0 = j / 8.0; double f1 = (j + 1) / 8.0;
                                    double w0 = Math.Pow(Math.Max(0.0, Math.Sin(f0 * 3.1416)), 0.6);
                                    double w1 = Math.Pow(Math.Max(0.0, Math.Sin(f1 * 3.1416)), 0.6);
                                    CxTri(g, col, headA * 1.0 * 0.14,
                                        ox8 + dx8 * len8 * f0 + px8 * thk8 * w0, oy8 + dy8 * len8 * f0 + py8 * thk8 * w0,
                                        ox8 + dx8 * len8 * f1 + px8 * thk8 * w1, oy8 + dy8 * len8 * f1 + py8 * thk8 * w1,
                                        ox8 + dx8 * len8 * f0 - px8 * thk8 * w0 * 0.7, oy8 + dy8 * len8 * f0 - py8 * thk8 * w0 * 0.7);
                                    CxTri(g, col, headA * 1.0 * 0.14,
                                        ox8 + dx8 * len8 * f1 + px8 * thk8 * w1, oy8 + dy8 * len8 * f1 + py8 * thk8 * w1,
                                        ox8 + dx8 * len8 * f1 - px8 * thk8 * w1 * 0.7, oy8 + dy8 * len8 * f1 - py8 * thk8 * w1 * 0.7,
                                        ox8 + dx8 * len8 * f0 - px8 * thk8 * w0 * 0.7, oy8 + dy8 * len8 * f0 - py8 * thk8 * w0 * 0.7);
                                    CxSeg(g, col, headA * 1.0, 0.55, ox8 + dx8 * len8 * f0 + px8 * thk8 * w0, oy8 + dy8 * len8 * f0 + py8 * thk8 * w0,
                                        ox8 + dx8 * len8 * f1 + px8 * thk8 * w1, oy8 + dy8 * len8 * f1 + py8 * thk8 * w1);
                                    CxSeg(g, col, headA * 1.0, 0.55, ox8 + dx8 * len8 * f0 - px8 * thk8 * w0 * 0.7, oy8 + dy8 * len8 * f0 - py8 * thk8 * w0 * 0.7,
                                        ox8 + dx8 * len8 * f1 - px8 * thk8 * w1 * 0.7, oy8 + dy8 * len8 * f1 - py8 * thk8 * w1 * 0.7);
                                    CxSeg(g, System.Drawing.Color.White, headA * 0.35, 0.35, ox8 + dx8 * len8 * f1 + px8 * thk8 * w1, oy8 + dy8 * len8 * f1 + py8 * thk8 * w1,
                                        ox8 + dx8 * len8 * f1 - px8 * thk8 * w1 * 0.7, oy8 + dy8 * len8 * f1 - py8 * thk8 * w1 * 0.7);
                                }
                                CxSeg(g, col2, headA * 0.6, 0.42, ox8, oy8, ox8 + dx8 * len8, oy8 + dy8 * len8);
                                CxSeg(g, System.Drawing.Color.White, headA * 0.3, 0.35, ox8 + px8 * thk8 * 0.35, oy8 + py8 * thk8 * 0.35, ox8 + dx8 * len8 * 0.95, oy8 + dy8 * len8 * 0.95);
                                CxEllF(g, col2, headA, ox8 + dx8 * len8 * 0.86 + px8 * thk8 * 0.3, oy8 + dy8 * len8 * 0.86 + py8 * thk8 * 0.3, Math.Atan2(dy8, dx8), len8 * 0.06, thk8 * 0.18);

                                // The dark head polygon is a fan of eight triangles from a centre
                                // 0.55 × size behind the head through the points (0,0),
                                // (-0.25,±0.3), (-0.7,±0.36), (-1.0,±0.22), (-1.1,0) in (t, n)
                                // size units. It is symmetric about the heading and is drawn after
                                // all lobes so it covers their roots.
                                CxTri(g, System.Drawing.Color.FromArgb(12, 10, 24), headA * 0.85,
                                    hx + tx * size * -0.55 + nx * size * 0.0, hy + ty * size * -0.55 + ny * size * 0.0,
                                    hx + tx * size * 0.0 + nx * size * 0.0, hy + ty * size * 0.0 + ny * size * 0.0,
                                    hx + tx * size * -0.25 + nx * size * 0.3, hy + ty * size * -0.25 + ny * size * 0.3);
                                // The fan continues around the +n side toward the rear point.
                                CxTri(g, System.Drawing.Color.FromArgb(12, 10, 24), headA * 0.85,
                                    hx + tx * size * -0.55 + nx * size * 0.0, hy + ty * size * -0.55 + ny * size * 0.0,
                                    hx + tx * size * -0.25 + nx * size * 0.3, hy + ty * size * -0.25 + ny * size * 0.3,
                                    hx + tx * size * -0.7 + nx * size * 0.36, hy + ty * size * -0.7 + ny * size * 0.36);
                                CxTri(g, System.Drawing.Color.FromArgb(12, 10, 24), headA * 0.85,
                                    hx + tx * size * -0.55 + nx * size * 0.0, hy + ty * size * -0.55 + ny * size * 0.0,
                                    hx + tx * size * -0.7 + nx * size * 0.36, hy + ty * size * -0.7 + ny * size * 0.36,
                                    hx + tx * size * -1.0 + nx * size * 0.22, hy + ty * size * -1.0 + ny * size * 0.22);
                                CxTri(g, System.Drawing.Color.FromArgb(12, 10, 24), headA * 0.85,
                                    hx + tx * size * -0.55 + nx * size * 0.0, hy + ty * size * -0.55 + ny * size * 0.0,
                                    hx + tx * size * -1.0 + nx * size * 0.22, hy + ty * size * -1.0 + ny * size * 0.22,
                                    hx + tx * size * -1.1 + nx * size * 0.0, hy + ty * size * -1.1 + ny * size * 0.0);
                                // The -n half of the fan begins here, mirroring the previous
                                // triangles.
                                CxTri(g, System.Drawing.Color.FromArgb(12, 10, 24), headA * 0.85,
                                    hx + tx * size * -0.55 + nx * size * 0.0, hy + ty * size * -0.55 + ny * size * 0.0,
                                    hx + tx * size * -1.1 + nx * size * 0.0, hy + ty * size * -1.1 + ny * size * 0.0,
                                    hx + tx * size * -1.0 + nx * size * -0.22, hy + ty * size * -1.0 + ny * size * -0.22);
                                CxTri(g, System.Drawing.Color.FromArgb(12, 10, 24), headA * 0.85,
                                    hx + tx * size * -0.55 + nx * size * 0.0, hy + ty * size * -0.55 + ny * size * 0.0,
                                    hx + tx * size * -1.0 + nx * size * -0.22, hy + ty * size * -1.0 + ny * size * -0.22,
                                    hx + tx * size * -0.7 + nx * size * -0.36, hy + ty * size * -0.7 + ny * size * -0.36);
                                CxTri(g, System.Drawing.Color.FromArgb(12, 10, 24), headA * 0.85,
                                    hx + tx * size * -0.55 + nx * size * 0.0, hy + ty * size * -0.55 + ny * size * 0.0,
                                    hx + tx * size * -0.7 + nx * size * -0.36, hy + ty * size * -0.7 + ny * size * -0.36,
                                    hx + tx * size * -0.25 + nx * size * -0.3, hy + ty * size * -0.25 + ny * size * -0.3);
                                // The last triangle closes the fan back at the head point (0,0).
                                CxTri(g, System.Drawing.Color.FromArgb(12, 10, 24), headA * 0.85,
                                    hx + tx * size * -0.55 + nx * size * 0.0, hy + ty * size * -0.55 + ny * size * 0.0,
                                    hx + tx * size * -0.25 + nx * size * -0.3, hy + ty * size * -0.25 + ny * size * -0.3,
                                    hx + tx * size * 0.0 + nx * size * 0.0, hy + ty * size * 0.0 + ny * size * 0.0);
                                // The col outline traces the same eight polygon edges at 0.7 px,
                                // starting at the head point and going round through +n, the rear
                                // and -n.
                                CxSeg(g, col, headA * 1.0, 0.7,
                                    hx + tx * size * 0.0 + nx * size * 0.0, hy + ty * size * 0.0 + ny * size * 0.0,
                                    hx + tx * size * -0.25 + nx * size * 0.3, hy + ty * size * -0.25 + ny * size * 0.3);
                                CxSeg(g, col, headA * 1.0, 0.7,
                                    hx + tx * size * -0.25 + nx * size * 0.3, hy + ty * size * -0.25 + ny * size * 0.3,
                                    hx + tx * size * -0.7 + nx * size * 0.36, hy + ty * size * -0.7 + ny * size * 0.36);
                                CxSeg(g, col, headA * 1.0, 0.7,
                                    hx + tx * size * -0.7 + nx * size * 0.36, hy + ty * size * -0.7 + ny * size * 0.36,
                                    hx + tx * size * -1.0 + nx * size * 0.22, hy + ty * size * -1.0 + ny * size * 0.22);
                                CxSeg(g, col, headA * 1.0, 0.7,
                                    hx + tx * size * -1.0 + nx * size * 0.22, hy + ty * size * -1.0 + ny * size * 0.22,
                                    hx + tx * size * -1.1 + nx * size * 0.0, hy + ty * size * -1.1 + ny * size * 0.0);
                                CxSeg(g, col, headA * 1.0, 0.7,
                                    hx + tx * size * -1.1 + nx * size * 0.0, hy + ty * size * -1.1 + ny * size * 0.0,
                                    hx + tx * size * -1.0 + nx * size * -0.22, hy + ty * size * -1.0 + ny * size * -0.22);
                                CxSeg(g, col, headA * 1.0, 0.7,
                                    hx + tx * size * -1.0 + nx * size * -0.22, hy + ty * size * -1.0 + ny * size * -0.22,
                                    hx + tx * size * -0.7 + nx * size * -0.36, hy + ty * size * -0.7 + ny * size * -0.36);
                                CxSeg(g, col, headA * 1.0, 0.7,
                                    hx + tx * size * -0.7 + nx * size * -0.36, hy + ty * size * -0.7 + ny * size * -0.36,
                                    hx + tx * size * -0.25 + nx * size * -0.3, hy + ty * size * -0.25 + ny * size * -0.3);
                                CxSeg(g, col, headA * 1.0, 0.7,
                                    hx + tx * size * -0.25 + nx * size * -0.3, hy + ty * size * -0.25 + ny * size * -0.3,
                                    hx + tx * size * 0.0 + nx * size * 0.0, hy + ty * size * 0.0 + ny * size * 0.0);
                                // Two col2 stripes lie inside the polygon, one on each side of the
                                // centre line, from 0.3 to 0.95 × size back.
                                CxSeg(g, col2, headA * 0.8, 0.5,
                                    hx + tx * size * -0.3 + nx * size * 0.15, hy + ty * size * -0.3 + ny * size * 0.15,
                                    hx + tx * size * -0.95 + nx * size * 0.12, hy + ty * size * -0.95 + ny * size * 0.12);
                                CxSeg(g, col2, headA * 0.8, 0.5,
                                    hx + tx * size * -0.3 + nx * size * -0.15, hy + ty * size * -0.3 + ny * size * -0.15,
                                    hx + tx * size * -0.95 + nx * size * -0.12, hy + ty * size * -0.95 + ny * size * -0.12);
                                // The +n disc cluster sits 0.3 × size ahead and 0.25 × size to the
                                // side. It is layered as a faint col halo (radius 0.5 × size), a
                                // dark core (0.33 × size) and a col ring just outside the core
                                // (0.34 × size), so order matters.
                                CxDisc(g, col, headA * 0.25,
                                    hx + tx * size * 0.3 + nx * size * 0.25, hy + ty * size * 0.3 + ny * size * 0.25,
                                    size * 0.5);
                                // The dark core covers the centre of the halo.
                                CxDisc(g, System.Drawing.Color.FromArgb(12, 10, 24), headA,
                                    hx + tx * size * 0.3 + nx * size * 0.25, hy + ty * size * 0.3 + ny * size * 0.25,
                                    size * 0.33);
                                // The ring is drawn last so it frames the dark core.
                                CxRing(g, col, headA, 0.65,
                                    hx + tx * size * 0.3 + nx * size * 0.25, hy + ty * size * 0.3 + ny * size * 0.25,
                                    size * 0.34);
                                // Five small dots, alternating white and col2, are placed inside
                                // the ring, each with radius 0.05 × size + 0.15 (about 0.58 px at
                                // size 8.67).
                                CxDisc(g, System.Drawing.Color.White, headA * 0.85,
                                    hx + tx * size * 0.3 + nx * size * 0.18, hy + ty * size * 0.3 + ny * size * 0.18,
                                    size * 0.05 + 0.15);
                                CxDisc(g, col2, headA * 0.85,
                                    hx + tx * size * 0.42 + nx * size * 0.3, hy + ty * size * 0.42 + ny * size * 0.3,
                                    size * 0.05 + 0.15);
                                CxDisc(g, System.Drawing.Color.White, headA * 0.85,
                                    hx + tx * size * 0.22 + nx * size * 0.34, hy + ty * size * 0.22 + ny * size * 0.34,
                                    size * 0.05 + 0.15);
                                CxDisc(g, col2, headA * 0.85,
                                    hx + tx * size * 0.38 + nx * size * 0.12, hy + ty * size * 0.38 + ny * size * 0.12,
                                    size * 0.05 + 0.15);
                                CxDisc(g, System.Drawing.Color.White, headA * 0.85,
                                    hx + tx * size * 0.18 + nx * size * 0.24, hy + ty * size * 0.18 + ny * size * 0.24,
                                    size * 0.05 + 0.15);
                                // A short neon stroke runs forward and outward from the +n
                                // cluster, from (0.52, 0.08) to (0.85, 0.22) in size units.
                                CxNeon(g, col, headA * 0.8, 0.42,
                                    hx + tx * size * 0.52 + nx * size * 0.08, hy + ty * size * 0.52 + ny * size * 0.08,
                                    hx + tx * size * 0.85 + nx * size * 0.22, hy + ty * size * 0.85 + ny * size * 0.22);
                                // The -n disc cluster is an exact mirror of the +n one, with every
                                // n offset negated.
                                CxDisc(g, col, headA * 0.25,
                                    hx + tx * size * 0.3 + nx * size * -0.25, hy + ty * size * 0.3 + ny * size * -0.25,
                                    size * 0.5);
                                CxDisc(g, System.Drawing.Color.FromArgb(12, 10, 24), headA,
                                    hx + tx * size * 0.3 + nx * size * -0.25, hy + ty * size * 0.3 + ny * size * -0.25,
                                    size * 0.33);
                                CxRing(g, col, headA, 0.65,
                                    hx + tx * size * 0.3 + nx * size * -0.25, hy + ty * size * 0.3 + ny * size * -0.25,
                                    size * 0.34);
                                CxDisc(g, System.Drawing.Color.White, headA * 0.85,
                                    hx + tx * size * 0.3 + nx * size * -0.18, hy + ty * size * 0.3 + ny * size * -0.18,
                                    size * 0.05 + 0.15);
                                CxDisc(g, col2, headA * 0.85,
                                    hx + tx * size * 0.42 + nx * size * -0.3, hy + ty * size * 0.42 + ny * size * -0.3,
                                    size * 0.05 + 0.15);
                                CxDisc(g, System.Drawing.Color.White, headA * 0.85,
                                    hx + tx * size * 0.22 + nx * size * -0.34, hy + ty * size * 0.22 + ny * size * -0.34,
                                    size * 0.05 + 0.15);
                                CxDisc(g, col2, headA * 0.85,
                                    hx + tx * size * 0.38 + nx * size * -0.12, hy + ty * size * 0.38 + ny * size * -0.12,
                                    size * 0.05 + 0.15);
                                CxDisc(g, System.Drawing.Color.White, headA * 0.85,
                                    hx + tx * size * 0.18 + nx * size * -0.24, hy + ty * size * 0.18 + ny * size * -0.24,
                                    size * 0.05 + 0.15);
                                // The mirrored forward stroke on the -n side.
                                CxNeon(g, col, headA * 0.8, 0.42,
                                    hx + tx * size * 0.52 + nx * size * -0.08, hy + ty * size * 0.52 + ny * size * -0.08,
                                    hx + tx * size * 0.85 + nx * size * -0.22, hy + ty * size * 0.85 + ny * size * -0.22);
                            }
                            // Ends the cdfly case; the loop then moves to the next segment toward
                            // history[0].
                            break;
                        }
                }
            }
        }
    }
}
