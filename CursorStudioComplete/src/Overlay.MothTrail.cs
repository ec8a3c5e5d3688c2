/*
 * Paints one frame of a cursor trail from a list of timed points, treating index 0 as the head and
 * higher indexes as points further back. The method walks the trail segment by segment from the
 * far end toward the head. It fades each segment by its age against a lifetime derived from the
 * settings, drops segments that a pattern mode leaves out, picks a colour and lays a glow
 * underneath. In the cmoth mode it also draws fluttering wing strokes beside segments that lie far
 * enough along the trail, using the trArc field for that distance. On the newest segment it paints
 * a detailed winged figure at the head. Point age comes from Stopwatch ticks, while colour cycling
 * and animation use wall time since the born field.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Media;
using System.Windows.Forms;
using Microsoft.Win32;
namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Expects history ordered so that index 0 is the head; each segment joins history[i] to
        /// history[i - 1]. Nothing is returned. The only visible effect is a series of draw calls
        /// made through the helper methods. With fewer than two points there is no segment, so the
        /// guard below leaves the frame untouched.
        /// </summary>
        private void DrawTrailList_8(Graphics g, List<PointAge> history)
        {
            double trailBack = TrailBack(Settings.Shape);
            string trail = Settings.Trail;
            // Returns without drawing in three cases: the "none" mode, any mode that
            // IsParticleTrail accepts, and a list with fewer than two points, because every later
            // step needs a pair of points. Mode names are compared as exact, case-sensitive
            // strings, so a value such as "Dash" matches none of the branches below and gets only
            // the shared fading, colour and glow.
            if (trail != "none" && !IsParticleTrail(trail) && history.Count >= 2)
            {
                // One tick reading is taken before the loop, so every segment in this frame is
                // aged against the same instant. Reading the clock per segment would make the fade
                // depend on how long drawing takes.
                long timestamp = Stopwatch.GetTimestamp();
                // Milliseconds since the born field. Unlike the tick-based age, this wall-clock
                // value drives only colour cycling, wobble phases, twinkle and wing flap, never
                // the fade.
                double elapsed = (DateTime.UtcNow - born).TotalMilliseconds;
                // A point's lifetime in milliseconds grows linearly with Settings.Length and is
                // scaled per mode by TrailMul. For example, Length 10 with a multiplier of 1 gives
                // (120 + 140) × 1 = 260 ms. Length 0 still leaves 120 ms times the multiplier.
                double lifeMs = (120.0 + Settings.Length * 14.0) * TrailMul(trail);
                // The three settings are stored as percentages and become fractions here, so 100
                // means full opacity, full glow and normal colour speed. This method does not
                // clamp them, so values above 100 pass straight into the alpha and hue arithmetic.
                double opacity = Settings.TrailOpacity / 100.0;
                double glow = Settings.Glow / 100.0;
                double speed = Settings.ColorSpeed / 100.0;
                Settings.EffSpeed();
                // Both cycled colours are computed once per frame from elapsed, so every segment
                // shares the same base and alternate colour. Only the rainbow and gradient modes
                // vary the colour from one segment to the next.
                Color baseColor = CycCol(Settings.TrailColor, elapsed);
                Color altColor = CycCol(Settings.TrailColor2, elapsed);
                // Walks from the last index down to 1, so the segment furthest back is painted
                // first and each one nearer the head is painted over it. The head figure, drawn
                // when i reaches 1, therefore ends up on top of the whole trail.
                for (int i = history.Count - 1; i > 0; i--)
                {
                    // cur is the end further from the head and prev the end nearer to it, because
                    // the list runs from the head at 0 outward.
                    PointAge cur = history[i];
                    PointAge prev = history[i - 1];
                    // The segment's age is measured at its head-side end, prev, converting the
                    // Stopwatch tick difference to milliseconds through Stopwatch.Frequency. This
                    // only works if PointAge.Time holds Stopwatch.GetTimestamp ticks. With a
                    // 10,000,000 Hz frequency, a difference of 1,300,000 ticks is 130 ms.
                    double age = (timestamp - prev.Time) * 1000.0 / Stopwatch.Frequency;
                    // life runs from 1 for a just-recorded point down to 0 at lifeMs, and goes
                    // below 0 after that. With lifeMs 260 and age 130, life is 0.5.
                    double life = 1.0 - age / lifeMs;
                    // Expired segments are only skipped, not removed. This method never trims
                    // history, so old points may still be in the list.
                    if (life <= 0.0)
                    {
                        continue;
                    }
                    // Dash mode groups points by N in runs of three: N 0 to 2 draw, 3 to 5 are
                    // skipped, 6 to 8 draw, and so on. Integer division happens before the modulo.
                    // A negative N gives a remainder of 0 or -1, never 1, so such segments always
                    // pass this test.
                    if (trail == "dash" && prev.N / 3 % 2 == 1)
                    {
                        continue;
                    }
                    // Echo keeps only segments whose head-side point has N divisible by 4, so
                    // about one segment in four survives.
                    if (trail == "echo" && prev.N % 4 != 0)
                    {
                        continue;
                    }
                    // Beads keeps even N, dropping every other segment.
                    if (trail == "beads" && prev.N % 2 != 0)
                    {
                        continue;
                    }
                    // Footprints keeps N divisible by 3. The stitch test below applies exactly the
                    // same rule, so within this method the two modes select the same segments.
                    if (trail == "footprints" && prev.N % 3 != 0)
                    {
                        continue;
                    }
                    if (trail == "stitch" && prev.N % 3 != 0)
                    {
                        continue;
                    }
                    // Morse keeps N whose remainder by 6 is 3 or 5, so N 3, 5, 9, 11, 15 and 17
                    // draw. That gives two drawn segments in every six, with uneven gaps between
                    // them.
                    if (trail == "morse" && prev.N % 6 != 3 && prev.N % 6 != 5)
                    {
                        continue;
                    }
                    // Segments thin as they age but never below 0.6 units. With Settings.Width 8
                    // and life 0.5 the width is 4; at life 0.05 it would be 0.4 and is raised to
                    // 0.6.
                    double width = Math.Max(0.6, Settings.Width * life);
                    // Alpha stays at full opacity while life is above about 0.83 (1 / 1.2), then
                    // falls linearly to 0. With opacity 1 and life 0.5 it is 0.6.
                    double alpha = opacity * Math.Min(1.0, life * 1.2);
                    // The segment is handed to the drawing helpers with the far end (curX, curY)
                    // first and the head-side end (x, y) second.
                    double curX = cur.P.X;
                    double curY = cur.P.Y;
                    double x = prev.P.X;
                    double y = prev.P.Y;
                    // Every mode except rainbow and gradient uses the cycled base colour
                    // unchanged.
                    Color clr = baseColor;
                    if (trail == "rainbow")
                    {
                        // Rainbow hue advances with time and with N, so the colours scroll over
                        // time and also step by 5 between consecutive points. With speed 1 and
                        // elapsed 600 ms the time term is 100, so a point with N 4 gets 120.
                        // Saturation 0.9 and lightness 0.62 are fixed.
                        clr = Hsl(elapsed * speed / 6.0 + prev.N * 5.0, 0.9, 0.62);
                    }
                    else if (trail == "gradient")
                    {
                        // Gradient passes 1 - life as the blend amount to Mix. The amount is 0 for
                        // a fresh segment, approaches 1 as the segment expires, and is 0.5 at life
                        // 0.5.
                        clr = Mix(baseColor, altColor, 1.0 - life);
                    }
                    // The glow is a wide, faint stroke laid under everything else for this
                    // segment, with width × 2.8 + 2 and alpha × glow × 0.4. With width 4, alpha
                    // 0.6 and glow 0.5 that is 13.2 wide at 0.12 alpha. It is left out for comet
                    // mode, when the lowDetail flag is set, and when glow is zero or negative.
                    if (glow > 0.0 && trail != "comet" && !lowDetail)
                    {
                        Seg(g, clr, alpha * glow * 0.4, width * 2.8 + 2.0, curX, curY, x, y);
                    }
                    // Everything inside this branch applies only to cmoth: wing strokes beside the
                    // trail and, on the newest segment, the head figure.
                    if (trail == "cmoth")
                    {
                        // trArc is read at i - 1 for each segment, so it must hold at least
                        // history.Count - 1 entries in the same order as history. It is compared
                        // against multiples of size, so it serves as a distance measured along the
                        // trail.
                        double arc = trArc[i - 1];
                        // Wing scale follows the trail width: Settings.Width 8 gives (3.36 + 4.6)
                        // × 1.38 ≈ 10.98. The head figure starts from the same formula and
                        // enlarges it further.
                        double size = (Settings.Width * 0.42 + 4.6) * 1.38;
                        // Direction is taken from a point four places further back to the
                        // segment's head-side end, which smooths out jitter from single samples.
                        // Near the far end the index is clamped to the last element, so the span
                        // shrinks, down to a single step on the last segment.
                        double dx = x - history[Math.Min(history.Count - 1, i + 4)].P.X;
                        double dy = y - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                        double len = Math.Sqrt(dx * dx + dy * dy);
                        // When that span is under 1.5 units, as when the pointer barely moved, the
                        // direction falls back to this segment alone, from cur to prev.
                        if (len < 1.5)
                        {
                            dx = x - curX;
                            dy = y - curY;
                            len = Math.Sqrt(dx * dx + dy * dy);
                        }
                        // Adding 0.001 keeps the division finite when both points coincide. The
                        // unit vector then becomes (0, 0) and the wing strokes collapse onto the
                        // trail line instead of producing NaN coordinates.
                        len += 0.001;
                        // ux, uy point from the reference point toward prev, which is the
                        // direction of travel toward the head.
                        double ux = dx / len;
                        double uy = dy / len;
                        // Rotating the unit direction by 90 degrees gives the sideways normal
                        // along which the wing offsets are laid.
                        double nx = 0.0 - uy;
                        double ny = ux;
                        // spread is the complement of alpha, so wings sit close and steady on
                        // fresh segments and open out and wobble more as the segment fades. With
                        // opacity 1 and life 0.5, alpha 0.6 gives spread 0.4. A lower opacity
                        // setting raises spread even on fresh segments.
                        double spread = 1.0 - alpha;
                        // Wings appear only once the distance along the trail exceeds 2.3 sizes,
                        // which keeps the stretch just behind the head clear. With size 10.98 the
                        // threshold is about 25.3.
                        if (arc > size * 2.3)
                        {
                            // The ramp fades wings in over one further size instead of switching
                            // them on at once. With size 10.98, an arc of about 30.7 sits halfway
                            // and gives ramp 0.5; from about 36.2 onward ramp is 1.
                            double ramp = Math.Min(1.0, (arc - size * 2.3) / size);
                            double wingAlpha = alpha * ramp;
                            // j takes only the values -1 and +1, drawing one wing stroke on each
                            // side of the trail; the side is set by the sign of the offset.
                            for (int j = -1; j <= 1; j += 2)
                            {
                                // Each end's sideways offset has a fixed part of 0.55 to 0.8 sizes
                                // that widens with spread, plus a sine wobble of up to 0.35 ×
                                // spread sizes. The wobble phase uses that end's own N and shifts
                                // with time by 0.01 per millisecond. Adding j inside the sine puts
                                // the two sides out of step. Because the far end uses cur.N, the
                                // point shared by neighbouring segments gets the same phase term
                                // from both.
                                double off0 = j * size * (0.55 + 0.25 * spread) + Math.Sin(prev.N * 0.5 - elapsed * 0.01 + j) * size * 0.35 * spread;
                                double off1 = j * size * (0.55 + 0.25 * spread) + Math.Sin(cur.N * 0.5 - elapsed * 0.01 + j) * size * 0.35 * spread;
                                // Both ends are moved along this segment's normal, so the wing
                                // stroke runs parallel to the segment it shadows.
                                double wx1 = curX + nx * off1;
                                double wy1 = curY + ny * off1;
                                double wx0 = x + nx * off0;
                                double wy0 = y + ny * off0;
                                // Stroke thickness stays at 0.08 sizes until spread passes 0.55,
                                // then grows. For example, spread 0.8 gives 0.08 + 0.22 × 0.25 ×
                                // 2.2 ≈ 0.201 sizes, about 2.2 units at size 10.98.
                                double thick = size * (0.08 + 0.22 * Math.Max(0.0, spread - 0.55) * 2.2);
                                // Three passes over the same line build the stroke from back to
                                // front. First comes a halo three times as thick at one fifth of
                                // the alpha, then the main stroke in the base colour, then a thin
                                // white core about 0.3 wide at 40 percent alpha. Reordering them
                                // would let the halo cover the core.
                                CxSeg(g, baseColor, wingAlpha * 0.2, thick * 3.0 + 1.0, wx1, wy1, wx0, wy0);
                                CxSeg(g, baseColor, wingAlpha, 0.6 + thick, wx1, wy1, wx0, wy0);
                                CxSeg(g, Color.White, wingAlpha * 0.4, 0.30000000000000004, wx1, wy1, wx0, wy0);
                                // On well-faded segments (spread above 0.6) and only where N is a
                                // multiple of 3, an ellipse is placed at the head-side wing point.
                                // It is turned to the travel angle from Math.Atan2 and sized 0.35
                                // and 0.18 of size. It is filled in the alternate colour at half
                                // alpha, then outlined in the base colour.
                                if (spread > 0.6 && prev.N % 3 == 0)
                                {
                                    CxEllF(g, altColor, wingAlpha * 0.5, wx0, wy0, Math.Atan2(uy, ux), size * 0.35, size * 0.18);
                                    CxEllS(g, baseColor, wingAlpha, 0.5, wx0, wy0, Math.Atan2(uy, ux), size * 0.35, size * 0.18);
                                }
                            }
                            // Every fourth N adds one small disc near the segment, drawn once per
                            // segment rather than once per side.
                            if (prev.N % 4 == 0)
                            {
                                // The disc is pushed sideways by sin(N × 1.9) × 1.8 sizes, which
                                // scatters successive discs to either side. Its y gains spread ×
                                // 1.5 sizes, and since screen y grows downward in GDI+, discs sink
                                // lower as the segment fades.
                                double sx = x + nx * Math.Sin(prev.N * 1.9) * size * 1.8;
                                double sy = y + ny * Math.Sin(prev.N * 1.9) * size * 1.8 + spread * size * 1.5;
                                // The disc's alpha pulses between 0 and the wing alpha via 0.5 +
                                // 0.5 × sin(elapsed × 0.02 + N); the N term keeps neighbouring
                                // discs out of phase. Its size argument is a fixed 0.5.
                                CxDisc(g, altColor, wingAlpha * (0.5 + 0.5 * Math.Sin(elapsed * 0.02 + prev.N)), sx, sy, 0.5);
                            }
                        }
                        // The head is painted during the pass for i == 1, the newest segment, and
                        // only when the noHead flag is clear. The life check above can skip that
                        // pass, so the head disappears together with an expired newest segment.
                        if (i == 1 && !noHead)
                        {
                            // The head's heading uses a longer baseline than the wings: from up to
                            // seven points back, clamped to the last index, to history[0].
                            double hdx = history[0].P.X - (double)history[Math.Min(history.Count - 1, 7)].P.X;
                            double hdy = history[0].P.Y - (double)history[Math.Min(history.Count - 1, 7)].P.Y;
                            double hlen = Math.Sqrt(hdx * hdx + hdy * hdy);
                            // Below 2 units of travel over that baseline, the heading falls back
                            // to the newest segment, from history[1] to history[0]. In this pass
                            // x, y is history[0] and curX, curY is history[1].
                            if (hlen < 2.0)
                            {
                                hdx = x - curX;
                                hdy = y - curY;
                                hlen = Math.Sqrt(hdx * hdx + hdy * hdy);
                            }
                            // This is the same zero-length guard as for the wings. Coinciding
                            // points give a zero heading, and every vertex below then lands on the
                            // figure's centre instead of becoming NaN.
                            hlen += 0.001;
                            double hzux = hdx / hlen;
                            double hzuy = hdy / hlen;
                            // The normal is the heading rotated by 90 degrees. The +n side and the
                            // -n side of the figure are drawn below with the same numbers and
                            // opposite signs.
                            double hznx = 0.0 - hzuy;
                            double hzny = hzux;
                            // This is the same base size as the wings: Settings.Width 8 gives
                            // 7.96, and times 1.38 that is about 10.98.
                            double bodySize = Settings.Width * 0.42 + 4.6;
                            double hzs = bodySize * 1.38;
                            // The head is brighter than the trail: fade is 1.5 times the segment
                            // alpha, capped at 1. Any alpha of about 0.67 or more draws it at full
                            // strength, and alpha 0.6 gives 0.9.
                            double fade = Math.Min(1.0, alpha * 1.5);
                            // Every vertex below is (hzcx, hzcy) + u × hzs × a + n × hzs × b. Here
                            // a runs along the heading, positive ahead of history[0] and negative
                            // behind, and b runs across it. In the notes that follow, points are
                            // written as (a, b) in units of hzs, before any flap factor.
                            double hzcx = history[0].P.X;
                            double hzcy = history[0].P.Y;
                            // The extra 1.3 factor makes the head larger than the wing size, about
                            // 14.28 at Settings.Width 8.
                            hzs *= 1.3;
                            // flap swings between 0.1 and 1.0 with a period of about 698 ms (2π /
                            // 0.009). Only the across value of wing vertices is multiplied by it,
                            // so at its low point the wings fold in toward the body line.
                            double flap = 0.55 + 0.45 * Math.Sin(elapsed * 0.009);
                            // The rear wing on the +n side is a fan of triangles from a hub at
                            // (-1.5, 0.95) around the outline (-0.6, 0.25), (-0.75, 1.0), (-1.3,
                            // 1.75), (-2.1, 1.6), (-2.5, 0.9), (-2.4, 0.45), (-1.4, 0.2) and back
                            // to the start. Each triangle is painted twice: first in clr at 0.16
                            // of fade, then in a near-black tone at 0.55 of fade.
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.25 * flap), hzcx + hzux * hzs * -0.75 + hznx * hzs * (1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (1.0 * flap));
                            // The dark pass comes after the tinted pass on each triangle. Because
                            // both fills are translucent, swapping them would change the blended
                            // colour.
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.25 * flap), hzcx + hzux * hzs * -0.75 + hznx * hzs * (1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (1.0 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -0.75 + hznx * hzs * (1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (1.0 * flap), hzcx + hzux * hzs * -1.3 + hznx * hzs * (1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (1.75 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -0.75 + hznx * hzs * (1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (1.0 * flap), hzcx + hzux * hzs * -1.3 + hznx * hzs * (1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (1.75 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -1.3 + hznx * hzs * (1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (1.75 * flap), hzcx + hzux * hzs * -2.1 + hznx * hzs * (1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (1.6 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -1.3 + hznx * hzs * (1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (1.75 * flap), hzcx + hzux * hzs * -2.1 + hznx * hzs * (1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (1.6 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -2.1 + hznx * hzs * (1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (1.6 * flap), hzcx + hzux * hzs * -2.5 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (0.9 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -2.1 + hznx * hzs * (1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (1.6 * flap), hzcx + hzux * hzs * -2.5 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (0.9 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -2.5 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (0.9 * flap), hzcx + hzux * hzs * -2.4 + hznx * hzs * (0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (0.45 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -2.5 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (0.9 * flap), hzcx + hzux * hzs * -2.4 + hznx * hzs * (0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (0.45 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -2.4 + hznx * hzs * (0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (0.45 * flap), hzcx + hzux * hzs * -1.4 + hznx * hzs * (0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (0.2 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -2.4 + hznx * hzs * (0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (0.45 * flap), hzcx + hzux * hzs * -1.4 + hznx * hzs * (0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (0.2 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -1.4 + hznx * hzs * (0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (0.2 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.25 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (0.95 * flap), hzcx + hzux * hzs * -1.4 + hznx * hzs * (0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (0.2 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.25 * flap));
                            // A neon edge runs along the same rear-wing outline, vertex to vertex,
                            // at full fade and width 0.65. It is drawn after all the fills so none
                            // of them cover it.
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.25 * flap), hzcx + hzux * hzs * -0.75 + hznx * hzs * (1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (1.0 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -0.75 + hznx * hzs * (1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (1.0 * flap), hzcx + hzux * hzs * -1.3 + hznx * hzs * (1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (1.75 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -1.3 + hznx * hzs * (1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (1.75 * flap), hzcx + hzux * hzs * -2.1 + hznx * hzs * (1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (1.6 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -2.1 + hznx * hzs * (1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (1.6 * flap), hzcx + hzux * hzs * -2.5 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (0.9 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -2.5 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (0.9 * flap), hzcx + hzux * hzs * -2.4 + hznx * hzs * (0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (0.45 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -2.4 + hznx * hzs * (0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (0.45 * flap), hzcx + hzux * hzs * -1.4 + hznx * hzs * (0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (0.2 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -1.4 + hznx * hzs * (0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (0.2 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.25 * flap));
                            // The front wing on the +n side has its hub at (-0.1, 1.4). Its
                            // outline runs from the head centre (0, 0) through (0.75, 0.55), (0.9,
                            // 1.5), (0.3, 2.6), (-0.6, 2.75), (-1.2, 2.1), (-1.05, 0.9) and (-0.6,
                            // 0.3) back to the centre, filled with the same two-pass pattern. It
                            // is drawn after the rear wing, so it lies over it where they meet.
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap), hzcx + hzux * hzs * 0.75 + hznx * hzs * (0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (0.55 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap), hzcx + hzux * hzs * 0.75 + hznx * hzs * (0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (0.55 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * 0.75 + hznx * hzs * (0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (0.55 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (1.5 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * 0.75 + hznx * hzs * (0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (0.55 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (1.5 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (1.5 * flap), hzcx + hzux * hzs * 0.3 + hznx * hzs * (2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (2.6 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (1.5 * flap), hzcx + hzux * hzs * 0.3 + hznx * hzs * (2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (2.6 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * 0.3 + hznx * hzs * (2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (2.6 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (2.75 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * 0.3 + hznx * hzs * (2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (2.6 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (2.75 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (2.75 * flap), hzcx + hzux * hzs * -1.2 + hznx * hzs * (2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (2.1 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (2.75 * flap), hzcx + hzux * hzs * -1.2 + hznx * hzs * (2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (2.1 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * -1.2 + hznx * hzs * (2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (2.1 * flap), hzcx + hzux * hzs * -1.05 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (0.9 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * -1.2 + hznx * hzs * (2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (2.1 * flap), hzcx + hzux * hzs * -1.05 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (0.9 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * -1.05 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (0.9 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.3 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * -1.05 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (0.9 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.3 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.3 * flap), hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (1.4 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.3 * flap), hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap));
                            // This is the outline of the front wing, traced in the same vertex
                            // order as its fan.
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap), hzcx + hzux * hzs * 0.75 + hznx * hzs * (0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (0.55 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * 0.75 + hznx * hzs * (0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (0.55 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (1.5 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * 0.9 + hznx * hzs * (1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (1.5 * flap), hzcx + hzux * hzs * 0.3 + hznx * hzs * (2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (2.6 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * 0.3 + hznx * hzs * (2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (2.6 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (2.75 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -0.6 + hznx * hzs * (2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (2.75 * flap), hzcx + hzux * hzs * -1.2 + hznx * hzs * (2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (2.1 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -1.2 + hznx * hzs * (2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (2.1 * flap), hzcx + hzux * hzs * -1.05 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (0.9 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -1.05 + hznx * hzs * (0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (0.9 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.3 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -0.6 + hznx * hzs * (0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (0.3 * flap), hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap));
                            // The first two outline edges, from the centre to (0.9, 1.5), are
                            // traced again in altColor at 0.9 of fade and slightly wider at 0.7.
                            // This picks out the forward edge of the wing.
                            CxNeon(g, altColor, fade * 0.9, 0.7, hzcx + hzux * hzs * 0.0 + hznx * hzs * 0.0, hzcy + hzuy * hzs * 0.0 + hzny * hzs * 0.0, hzcx + hzux * hzs * 0.75 + hznx * hzs * (0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (0.55 * flap));
                            CxNeon(g, altColor, fade * 0.9, 0.7, hzcx + hzux * hzs * 0.75 + hznx * hzs * (0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (0.55 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (1.5 * flap));
                            // Five thin lines fan out from a fixed root at (-0.3, 0.2) to points
                            // across both wings. The root's across value is not multiplied by
                            // flap, so the lines stay anchored while their far ends move with the
                            // wings.
                            CxSeg(g, clr, fade * 0.4, 0.42, hzcx + hzux * hzs * -0.3 + hznx * hzs * 0.2, hzcy + hzuy * hzs * -0.3 + hzny * hzs * 0.2, hzcx + hzux * hzs * 0.6 + hznx * hzs * (2.0 * flap), hzcy + hzuy * hzs * 0.6 + hzny * hzs * (2.0 * flap));
                            CxSeg(g, clr, fade * 0.4, 0.42, hzcx + hzux * hzs * -0.3 + hznx * hzs * 0.2, hzcy + hzuy * hzs * -0.3 + hzny * hzs * 0.2, hzcx + hzux * hzs * -0.4 + hznx * hzs * (2.4 * flap), hzcy + hzuy * hzs * -0.4 + hzny * hzs * (2.4 * flap));
                            CxSeg(g, clr, fade * 0.4, 0.42, hzcx + hzux * hzs * -0.3 + hznx * hzs * 0.2, hzcy + hzuy * hzs * -0.3 + hzny * hzs * 0.2, hzcx + hzux * hzs * -0.95 + hznx * hzs * (1.6 * flap), hzcy + hzuy * hzs * -0.95 + hzny * hzs * (1.6 * flap));
                            CxSeg(g, clr, fade * 0.4, 0.42, hzcx + hzux * hzs * -0.3 + hznx * hzs * 0.2, hzcy + hzuy * hzs * -0.3 + hzny * hzs * 0.2, hzcx + hzux * hzs * -1.9 + hznx * hzs * (1.4 * flap), hzcy + hzuy * hzs * -1.9 + hzny * hzs * (1.4 * flap));
                            CxSeg(g, clr, fade * 0.4, 0.42, hzcx + hzux * hzs * -0.3 + hznx * hzs * 0.2, hzcy + hzuy * hzs * -0.3 + hzny * hzs * 0.2, hzcx + hzux * hzs * -2.2 + hznx * hzs * (0.8 * flap), hzcy + hzuy * hzs * -2.2 + hzny * hzs * (0.8 * flap));
                            // A layered spot sits on the front wing at (-0.2, 1.55). It is built
                            // from a faint altColor disc of 0.512 hzs, an altColor ring of 0.32, a
                            // clr disc of 0.16 and a small white disc. The layers go from large to
                            // small so each inner one stays visible.
                            CxDisc(g, altColor, fade * 0.25, hzcx + hzux * hzs * -0.2 + hznx * hzs * (1.55 * flap), hzcy + hzuy * hzs * -0.2 + hzny * hzs * (1.55 * flap), hzs * 0.512);
                            CxRing(g, altColor, fade, 0.55, hzcx + hzux * hzs * -0.2 + hznx * hzs * (1.55 * flap), hzcy + hzuy * hzs * -0.2 + hzny * hzs * (1.55 * flap), hzs * 0.32);
                            CxDisc(g, clr, fade, hzcx + hzux * hzs * -0.2 + hznx * hzs * (1.55 * flap), hzcy + hzuy * hzs * -0.2 + hzny * hzs * (1.55 * flap), hzs * 0.16);
                            // The white dot sits 0.05 hzs ahead of the spot centre. Its size is
                            // 0.05 hzs plus a fixed 0.15, so it keeps some size even when hzs is
                            // small.
                            CxDisc(g, Color.White, fade, hzcx + hzux * hzs * -0.15000000000000002 + hznx * hzs * (1.55 * flap), hzcy + hzuy * hzs * -0.15000000000000002 + hzny * hzs * (1.55 * flap), hzs * 0.05 + 0.15);
                            // A smaller spot on the rear wing at (-1.55, 1.05) uses the same
                            // layering with sizes 0.416, 0.26 and 0.13 hzs, about 0.81 times the
                            // front spot's. Its white dot sits 0.05 hzs ahead at -1.5.
                            CxDisc(g, altColor, fade * 0.25, hzcx + hzux * hzs * -1.55 + hznx * hzs * (1.05 * flap), hzcy + hzuy * hzs * -1.55 + hzny * hzs * (1.05 * flap), hzs * 0.416);
                            CxRing(g, altColor, fade, 0.55, hzcx + hzux * hzs * -1.55 + hznx * hzs * (1.05 * flap), hzcy + hzuy * hzs * -1.55 + hzny * hzs * (1.05 * flap), hzs * 0.26);
                            CxDisc(g, clr, fade, hzcx + hzux * hzs * -1.55 + hznx * hzs * (1.05 * flap), hzcy + hzuy * hzs * -1.55 + hzny * hzs * (1.05 * flap), hzs * 0.13);
                            CxDisc(g, Color.White, fade, hzcx + hzux * hzs * -1.5 + hznx * hzs * (1.05 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (1.05 * flap), hzs * 0.05 + 0.15);
                            // wingX and wingY map a parameter s from 0 to 1 onto a curve that
                            // starts at (0.2, 0.12) and reaches about (1.8, 0.97) at s = 1, with
                            // sin(2.4 s) adding a bow. Neither function uses flap, so this curve
                            // stays still while the wings beat.
                            Func<double, double> wingX = delegate(double s)
                            {
                                double along = 0.2 + s * 1.6;
                                double across = hznx * hzs * (0.12 + s * 0.75 + Math.Sin(s * 2.4) * 0.15);
                                return hzcx + hzux * hzs * along + across;
                            };
                            // This must stay the same formula as wingX with hzcy, hzuy and hzny in
                            // place of their x counterparts; otherwise the curve would skew.
                            Func<double, double> wingY = delegate(double s)
                            {
                                double along = 0.2 + s * 1.6;
                                double across = hzny * hzs * (0.12 + s * 0.75 + Math.Sin(s * 2.4) * 0.15);
                                return hzcy + hzuy * hzs * along + across;
                            };
                            // CxCurve receives both functions together with 10 and false. The
                            // curve is stroked in altColor at 0.9 of fade and width 0.55.
                            CxCurve(g, altColor, fade * 0.9, 0.55, 10, false, wingX, wingY);
                            // Eight barbs hang along the same curve at t = 1/9 through 8/9,
                            // leaving both ends bare. The point formula repeats the delegates'
                            // formula inline with a side factor of 1.0, so changing the curve
                            // shape means changing both places.
                            for (int k = 1; k < 9; k++)
                            {
                                // With k from 1 to 8, t is 1/9 ≈ 0.111 at the first barb and 8/9 ≈
                                // 0.889 at the last.
                                double t = k / 9.0;
                                double vx = hzcx + hzux * hzs * (0.2 + t * 1.6) + hznx * hzs * (1.0 * (0.12 + t * 0.75 + Math.Sin(t * 2.4) * 0.15));
                                double vy = hzcy + hzuy * hzs * (0.2 + t * 1.6) + hzny * hzs * (1.0 * (0.12 + t * 0.75 + Math.Sin(t * 2.4) * 0.15));
                                // Each barb pair points backward from the curve: one goes back
                                // 0.22 hzs and outward 0.18, the other back 0.2 and inward 0.12.
                                // The backward length shrinks toward the tip through (1 - t ×
                                // 0.5). For the first barb that is 0.22 × 0.944 ≈ 0.21 hzs at t =
                                // 1/9, and 0.22 × 0.556 ≈ 0.12 at t = 8/9.
                                CxSeg(g, altColor, fade * 0.6, 0.35, vx, vy, vx - hzux * hzs * 0.22 * (1.0 - t * 0.5) + hznx * 1.0 * hzs * 0.18, vy - hzuy * hzs * 0.22 * (1.0 - t * 0.5) + hzny * 1.0 * hzs * 0.18);
                                CxSeg(g, altColor, fade * 0.6, 0.35, vx, vy, vx - hzux * hzs * 0.2 * (1.0 - t * 0.5) - hznx * 1.0 * hzs * 0.12, vy - hzuy * hzs * 0.2 * (1.0 - t * 0.5) - hzny * 1.0 * hzs * 0.12);
                            }
                            // The -n side repeats the rear wing, outlines, front wing, highlight,
                            // lines, spots, curve and barbs with every across value negated. flap
                            // multiplies the negated values too, so both sides open and close
                            // together. Any change to one side's numbers needs the matching change
                            // on the other.
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.25 * flap), hzcx + hzux * hzs * -0.75 + hznx * hzs * (-1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (-1.0 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.25 * flap), hzcx + hzux * hzs * -0.75 + hznx * hzs * (-1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (-1.0 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -0.75 + hznx * hzs * (-1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (-1.0 * flap), hzcx + hzux * hzs * -1.3 + hznx * hzs * (-1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (-1.75 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -0.75 + hznx * hzs * (-1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (-1.0 * flap), hzcx + hzux * hzs * -1.3 + hznx * hzs * (-1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (-1.75 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -1.3 + hznx * hzs * (-1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (-1.75 * flap), hzcx + hzux * hzs * -2.1 + hznx * hzs * (-1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (-1.6 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -1.3 + hznx * hzs * (-1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (-1.75 * flap), hzcx + hzux * hzs * -2.1 + hznx * hzs * (-1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (-1.6 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -2.1 + hznx * hzs * (-1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (-1.6 * flap), hzcx + hzux * hzs * -2.5 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (-0.9 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -2.1 + hznx * hzs * (-1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (-1.6 * flap), hzcx + hzux * hzs * -2.5 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (-0.9 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -2.5 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (-0.9 * flap), hzcx + hzux * hzs * -2.4 + hznx * hzs * (-0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (-0.45 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -2.5 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (-0.9 * flap), hzcx + hzux * hzs * -2.4 + hznx * hzs * (-0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (-0.45 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -2.4 + hznx * hzs * (-0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (-0.45 * flap), hzcx + hzux * hzs * -1.4 + hznx * hzs * (-0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (-0.2 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -2.4 + hznx * hzs * (-0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (-0.45 * flap), hzcx + hzux * hzs * -1.4 + hznx * hzs * (-0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (-0.2 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -1.4 + hznx * hzs * (-0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (-0.2 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.25 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-0.95 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-0.95 * flap), hzcx + hzux * hzs * -1.4 + hznx * hzs * (-0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (-0.2 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.25 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.25 * flap), hzcx + hzux * hzs * -0.75 + hznx * hzs * (-1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (-1.0 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -0.75 + hznx * hzs * (-1.0 * flap), hzcy + hzuy * hzs * -0.75 + hzny * hzs * (-1.0 * flap), hzcx + hzux * hzs * -1.3 + hznx * hzs * (-1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (-1.75 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -1.3 + hznx * hzs * (-1.75 * flap), hzcy + hzuy * hzs * -1.3 + hzny * hzs * (-1.75 * flap), hzcx + hzux * hzs * -2.1 + hznx * hzs * (-1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (-1.6 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -2.1 + hznx * hzs * (-1.6 * flap), hzcy + hzuy * hzs * -2.1 + hzny * hzs * (-1.6 * flap), hzcx + hzux * hzs * -2.5 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (-0.9 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -2.5 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -2.5 + hzny * hzs * (-0.9 * flap), hzcx + hzux * hzs * -2.4 + hznx * hzs * (-0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (-0.45 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -2.4 + hznx * hzs * (-0.45 * flap), hzcy + hzuy * hzs * -2.4 + hzny * hzs * (-0.45 * flap), hzcx + hzux * hzs * -1.4 + hznx * hzs * (-0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (-0.2 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -1.4 + hznx * hzs * (-0.2 * flap), hzcy + hzuy * hzs * -1.4 + hzny * hzs * (-0.2 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.25 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.25 * flap));
                            // The front wing on the -n side uses the same vertices as the +n front
                            // wing with b negated.
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap), hzcx + hzux * hzs * 0.75 + hznx * hzs * (-0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (-0.55 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap), hzcx + hzux * hzs * 0.75 + hznx * hzs * (-0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (-0.55 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * 0.75 + hznx * hzs * (-0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (-0.55 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (-1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (-1.5 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * 0.75 + hznx * hzs * (-0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (-0.55 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (-1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (-1.5 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (-1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (-1.5 * flap), hzcx + hzux * hzs * 0.3 + hznx * hzs * (-2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (-2.6 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (-1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (-1.5 * flap), hzcx + hzux * hzs * 0.3 + hznx * hzs * (-2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (-2.6 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * 0.3 + hznx * hzs * (-2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (-2.6 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-2.75 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * 0.3 + hznx * hzs * (-2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (-2.6 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-2.75 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-2.75 * flap), hzcx + hzux * hzs * -1.2 + hznx * hzs * (-2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (-2.1 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-2.75 * flap), hzcx + hzux * hzs * -1.2 + hznx * hzs * (-2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (-2.1 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * -1.2 + hznx * hzs * (-2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (-2.1 * flap), hzcx + hzux * hzs * -1.05 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (-0.9 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * -1.2 + hznx * hzs * (-2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (-2.1 * flap), hzcx + hzux * hzs * -1.05 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (-0.9 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * -1.05 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (-0.9 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.3 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * -1.05 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (-0.9 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.3 * flap));
                            CxTri(g, clr, fade * 0.16, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.3 * flap), hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap));
                            CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.55, hzcx + hzux * hzs * -0.1 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -0.1 + hzny * hzs * (-1.4 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.3 * flap), hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap));
                            // This is the outline of the -n front wing, in the same vertex order
                            // as its fan.
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap), hzcx + hzux * hzs * 0.75 + hznx * hzs * (-0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (-0.55 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * 0.75 + hznx * hzs * (-0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (-0.55 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (-1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (-1.5 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * 0.9 + hznx * hzs * (-1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (-1.5 * flap), hzcx + hzux * hzs * 0.3 + hznx * hzs * (-2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (-2.6 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * 0.3 + hznx * hzs * (-2.6 * flap), hzcy + hzuy * hzs * 0.3 + hzny * hzs * (-2.6 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-2.75 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -0.6 + hznx * hzs * (-2.75 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-2.75 * flap), hzcx + hzux * hzs * -1.2 + hznx * hzs * (-2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (-2.1 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -1.2 + hznx * hzs * (-2.1 * flap), hzcy + hzuy * hzs * -1.2 + hzny * hzs * (-2.1 * flap), hzcx + hzux * hzs * -1.05 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (-0.9 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -1.05 + hznx * hzs * (-0.9 * flap), hzcy + hzuy * hzs * -1.05 + hzny * hzs * (-0.9 * flap), hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.3 * flap));
                            CxNeon(g, clr, fade, 0.65, hzcx + hzux * hzs * -0.6 + hznx * hzs * (-0.3 * flap), hzcy + hzuy * hzs * -0.6 + hzny * hzs * (-0.3 * flap), hzcx + hzux * hzs * 0.0 + hznx * hzs * (0.0 * flap), hzcy + hzuy * hzs * 0.0 + hzny * hzs * (0.0 * flap));
                            // The forward-edge highlight for the -n side, in altColor and width
                            // 0.7 as on the +n side.
                            CxNeon(g, altColor, fade * 0.9, 0.7, hzcx + hzux * hzs * 0.0 + hznx * hzs * 0.0, hzcy + hzuy * hzs * 0.0 + hzny * hzs * 0.0, hzcx + hzux * hzs * 0.75 + hznx * hzs * (-0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (-0.55 * flap));
                            CxNeon(g, altColor, fade * 0.9, 0.7, hzcx + hzux * hzs * 0.75 + hznx * hzs * (-0.55 * flap), hzcy + hzuy * hzs * 0.75 + hzny * hzs * (-0.55 * flap), hzcx + hzux * hzs * 0.9 + hznx * hzs * (-1.5 * flap), hzcy + hzuy * hzs * 0.9 + hzny * hzs * (-1.5 * flap));
                            // On this side the fixed root of the lines moves to (-0.3, -0.2),
                            // mirroring the +n root.
                            CxSeg(g, clr, fade * 0.4, 0.42, hzcx + hzux * hzs * -0.3 + hznx * hzs * -0.2, hzcy + hzuy * hzs * -0.3 + hzny * hzs * -0.2, hzcx + hzux * hzs * 0.6 + hznx * hzs * (-2.0 * flap), hzcy + hzuy * hzs * 0.6 + hzny * hzs * (-2.0 * flap));
                            CxSeg(g, clr, fade * 0.4, 0.42, hzcx + hzux * hzs * -0.3 + hznx * hzs * -0.2, hzcy + hzuy * hzs * -0.3 + hzny * hzs * -0.2, hzcx + hzux * hzs * -0.4 + hznx * hzs * (-2.4 * flap), hzcy + hzuy * hzs * -0.4 + hzny * hzs * (-2.4 * flap));
                            CxSeg(g, clr, fade * 0.4, 0.42, hzcx + hzux * hzs * -0.3 + hznx * hzs * -0.2, hzcy + hzuy * hzs * -0.3 + hzny * hzs * -0.2, hzcx + hzux * hzs * -0.95 + hznx * hzs * (-1.6 * flap), hzcy + hzuy * hzs * -0.95 + hzny * hzs * (-1.6 * flap));
                            CxSeg(g, clr, fade * 0.4, 0.42, hzcx + hzux * hzs * -0.3 + hznx * hzs * -0.2, hzcy + hzuy * hzs * -0.3 + hzny * hzs * -0.2, hzcx + hzux * hzs * -1.9 + hznx * hzs * (-1.4 * flap), hzcy + hzuy * hzs * -1.9 + hzny * hzs * (-1.4 * flap));
                            CxSeg(g, clr, fade * 0.4, 0.42, hzcx + hzux * hzs * -0.3 + hznx * hzs * -0.2, hzcy + hzuy * hzs * -0.3 + hzny * hzs * -0.2, hzcx + hzux * hzs * -2.2 + hznx * hzs * (-0.8 * flap), hzcy + hzuy * hzs * -2.2 + hzny * hzs * (-0.8 * flap));
                            // These are the mirrored spots, with the same sizes and layering as on
                            // the +n side.
                            CxDisc(g, altColor, fade * 0.25, hzcx + hzux * hzs * -0.2 + hznx * hzs * (-1.55 * flap), hzcy + hzuy * hzs * -0.2 + hzny * hzs * (-1.55 * flap), hzs * 0.512);
                            CxRing(g, altColor, fade, 0.55, hzcx + hzux * hzs * -0.2 + hznx * hzs * (-1.55 * flap), hzcy + hzuy * hzs * -0.2 + hzny * hzs * (-1.55 * flap), hzs * 0.32);
                            CxDisc(g, clr, fade, hzcx + hzux * hzs * -0.2 + hznx * hzs * (-1.55 * flap), hzcy + hzuy * hzs * -0.2 + hzny * hzs * (-1.55 * flap), hzs * 0.16);
                            CxDisc(g, Color.White, fade, hzcx + hzux * hzs * -0.15000000000000002 + hznx * hzs * (-1.55 * flap), hzcy + hzuy * hzs * -0.15000000000000002 + hzny * hzs * (-1.55 * flap), hzs * 0.05 + 0.15);
                            CxDisc(g, altColor, fade * 0.25, hzcx + hzux * hzs * -1.55 + hznx * hzs * (-1.05 * flap), hzcy + hzuy * hzs * -1.55 + hzny * hzs * (-1.05 * flap), hzs * 0.416);
                            CxRing(g, altColor, fade, 0.55, hzcx + hzux * hzs * -1.55 + hznx * hzs * (-1.05 * flap), hzcy + hzuy * hzs * -1.55 + hzny * hzs * (-1.05 * flap), hzs * 0.26);
                            CxDisc(g, clr, fade, hzcx + hzux * hzs * -1.55 + hznx * hzs * (-1.05 * flap), hzcy + hzuy * hzs * -1.55 + hzny * hzs * (-1.05 * flap), hzs * 0.13);
                            CxDisc(g, Color.White, fade, hzcx + hzux * hzs * -1.5 + hznx * hzs * (-1.05 * flap), hzcy + hzuy * hzs * -1.5 + hzny * hzs * (-1.05 * flap), hzs * 0.05 + 0.15);
                            // This delegate pair differs from the +n pair only in the -1.0 factor
                            // on the across term, which mirrors the curve across the heading line.
                            Func<double, double> wingX2 = delegate(double s)
                            {
                                double along = 0.2 + s * 1.6;
                                double across = hznx * hzs * (-1.0 * (0.12 + s * 0.75 + Math.Sin(s * 2.4) * 0.15));
                                return hzcx + hzux * hzs * along + across;
                            };
                            Func<double, double> wingY2 = delegate(double s)
                            {
                                double along = 0.2 + s * 1.6;
                                double across = hzny * hzs * (-1.0 * (0.12 + s * 0.75 + Math.Sin(s * 2.4) * 0.15));
                                return hzcy + hzuy * hzs * along + across;
                            };
                            // The -n curve is stroked with the same colour, alpha and width as the
                            // +n curve.
                            CxCurve(g, altColor, fade * 0.9, 0.55, 10, false, wingX2, wingY2);
                            // Barbs for the -n curve. With the side factor -1.0, the outward and
                            // inward offsets flip sides just as the curve does.
                            for (int k = 1; k < 9; k++)
                            {
                                double t = k / 9.0;
                                double vx = hzcx + hzux * hzs * (0.2 + t * 1.6) + hznx * hzs * (-1.0 * (0.12 + t * 0.75 + Math.Sin(t * 2.4) * 0.15));
                                double vy = hzcy + hzuy * hzs * (0.2 + t * 1.6) + hzny * hzs * (-1.0 * (0.12 + t * 0.75 + Math.Sin(t * 2.4) * 0.15));
                                CxSeg(g, altColor, fade * 0.6, 0.35, vx, vy, vx - hzux * hzs * 0.22 * (1.0 - t * 0.5) + hznx * -1.0 * hzs * 0.18, vy - hzuy * hzs * 0.22 * (1.0 - t * 0.5) + hzny * -1.0 * hzs * 0.18);
                                CxSeg(g, altColor, fade * 0.6, 0.35, vx, vy, vx - hzux * hzs * 0.2 * (1.0 - t * 0.5) - hznx * -1.0 * hzs * 0.12, vy - hzuy * hzs * 0.2 * (1.0 - t * 0.5) - hzny * -1.0 * hzs * 0.12);
                            }
                            // The body is drawn after both sides, so it covers the wing roots. It
                            // is a fan from (-0.9, 0) around an outline from the nose at (0.45, 0)
                            // back to the tail tip at (-2.5, 0), symmetric in b and never scaled
                            // by flap. Its fill is clr mixed with white by 0.15, at half fade, in
                            // a single pass.
                            CxTri(g, Mix(clr, Color.White, 0.15), fade * 0.5, hzcx + hzux * hzs * -0.9 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -0.9 + hzny * hzs * 0.0, hzcx + hzux * hzs * 0.45 + hznx * hzs * 0.0, hzcy + hzuy * hzs * 0.45 + hzny * hzs * 0.0, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0.22, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0.22);
                            CxTri(g, Mix(clr, Color.White, 0.15), fade * 0.5, hzcx + hzux * hzs * -0.9 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -0.9 + hzny * hzs * 0.0, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0.22, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0.22, hzcx + hzux * hzs * -0.6 + hznx * hzs * 0.3, hzcy + hzuy * hzs * -0.6 + hzny * hzs * 0.3);
                            CxTri(g, Mix(clr, Color.White, 0.15), fade * 0.5, hzcx + hzux * hzs * -0.9 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -0.9 + hzny * hzs * 0.0, hzcx + hzux * hzs * -0.6 + hznx * hzs * 0.3, hzcy + hzuy * hzs * -0.6 + hzny * hzs * 0.3, hzcx + hzux * hzs * -1.6 + hznx * hzs * 0.25, hzcy + hzuy * hzs * -1.6 + hzny * hzs * 0.25);
                            CxTri(g, Mix(clr, Color.White, 0.15), fade * 0.5, hzcx + hzux * hzs * -0.9 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -0.9 + hzny * hzs * 0.0, hzcx + hzux * hzs * -1.6 + hznx * hzs * 0.25, hzcy + hzuy * hzs * -1.6 + hzny * hzs * 0.25, hzcx + hzux * hzs * -2.3 + hznx * hzs * 0.12, hzcy + hzuy * hzs * -2.3 + hzny * hzs * 0.12);
                            CxTri(g, Mix(clr, Color.White, 0.15), fade * 0.5, hzcx + hzux * hzs * -0.9 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -0.9 + hzny * hzs * 0.0, hzcx + hzux * hzs * -2.3 + hznx * hzs * 0.12, hzcy + hzuy * hzs * -2.3 + hzny * hzs * 0.12, hzcx + hzux * hzs * -2.5 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -2.5 + hzny * hzs * 0.0);
                            CxTri(g, Mix(clr, Color.White, 0.15), fade * 0.5, hzcx + hzux * hzs * -0.9 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -0.9 + hzny * hzs * 0.0, hzcx + hzux * hzs * -2.5 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -2.5 + hzny * hzs * 0.0, hzcx + hzux * hzs * -2.3 + hznx * hzs * -0.12, hzcy + hzuy * hzs * -2.3 + hzny * hzs * -0.12);
                            CxTri(g, Mix(clr, Color.White, 0.15), fade * 0.5, hzcx + hzux * hzs * -0.9 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -0.9 + hzny * hzs * 0.0, hzcx + hzux * hzs * -2.3 + hznx * hzs * -0.12, hzcy + hzuy * hzs * -2.3 + hzny * hzs * -0.12, hzcx + hzux * hzs * -1.6 + hznx * hzs * -0.25, hzcy + hzuy * hzs * -1.6 + hzny * hzs * -0.25);
                            CxTri(g, Mix(clr, Color.White, 0.15), fade * 0.5, hzcx + hzux * hzs * -0.9 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -0.9 + hzny * hzs * 0.0, hzcx + hzux * hzs * -1.6 + hznx * hzs * -0.25, hzcy + hzuy * hzs * -1.6 + hzny * hzs * -0.25, hzcx + hzux * hzs * -0.6 + hznx * hzs * -0.3, hzcy + hzuy * hzs * -0.6 + hzny * hzs * -0.3);
                            CxTri(g, Mix(clr, Color.White, 0.15), fade * 0.5, hzcx + hzux * hzs * -0.9 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -0.9 + hzny * hzs * 0.0, hzcx + hzux * hzs * -0.6 + hznx * hzs * -0.3, hzcy + hzuy * hzs * -0.6 + hzny * hzs * -0.3, hzcx + hzux * hzs * 0.2 + hznx * hzs * -0.22, hzcy + hzuy * hzs * 0.2 + hzny * hzs * -0.22);
                            CxTri(g, Mix(clr, Color.White, 0.15), fade * 0.5, hzcx + hzux * hzs * -0.9 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -0.9 + hzny * hzs * 0.0, hzcx + hzux * hzs * 0.2 + hznx * hzs * -0.22, hzcy + hzuy * hzs * 0.2 + hzny * hzs * -0.22, hzcx + hzux * hzs * 0.45 + hznx * hzs * 0.0, hzcy + hzuy * hzs * 0.45 + hzny * hzs * 0.0);
                            // A white outline traces the body's ten outline edges in the same
                            // order as the fan, at 0.7 of fade.
                            CxSeg(g, Color.White, fade * 0.7, 0.55, hzcx + hzux * hzs * 0.45 + hznx * hzs * 0.0, hzcy + hzuy * hzs * 0.45 + hzny * hzs * 0.0, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0.22, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0.22);
                            CxSeg(g, Color.White, fade * 0.7, 0.55, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0.22, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0.22, hzcx + hzux * hzs * -0.6 + hznx * hzs * 0.3, hzcy + hzuy * hzs * -0.6 + hzny * hzs * 0.3);
                            CxSeg(g, Color.White, fade * 0.7, 0.55, hzcx + hzux * hzs * -0.6 + hznx * hzs * 0.3, hzcy + hzuy * hzs * -0.6 + hzny * hzs * 0.3, hzcx + hzux * hzs * -1.6 + hznx * hzs * 0.25, hzcy + hzuy * hzs * -1.6 + hzny * hzs * 0.25);
                            CxSeg(g, Color.White, fade * 0.7, 0.55, hzcx + hzux * hzs * -1.6 + hznx * hzs * 0.25, hzcy + hzuy * hzs * -1.6 + hzny * hzs * 0.25, hzcx + hzux * hzs * -2.3 + hznx * hzs * 0.12, hzcy + hzuy * hzs * -2.3 + hzny * hzs * 0.12);
                            CxSeg(g, Color.White, fade * 0.7, 0.55, hzcx + hzux * hzs * -2.3 + hznx * hzs * 0.12, hzcy + hzuy * hzs * -2.3 + hzny * hzs * 0.12, hzcx + hzux * hzs * -2.5 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -2.5 + hzny * hzs * 0.0);
                            CxSeg(g, Color.White, fade * 0.7, 0.55, hzcx + hzux * hzs * -2.5 + hznx * hzs * 0.0, hzcy + hzuy * hzs * -2.5 + hzny * hzs * 0.0, hzcx + hzux * hzs * -2.3 + hznx * hzs * -0.12, hzcy + hzuy * hzs * -2.3 + hzny * hzs * -0.12);
                            CxSeg(g, Color.White, fade * 0.7, 0.55, hzcx + hzux * hzs * -2.3 + hznx * hzs * -0.12, hzcy + hzuy * hzs * -2.3 + hzny * hzs * -0.12, hzcx + hzux * hzs * -1.6 + hznx * hzs * -0.25, hzcy + hzuy * hzs * -1.6 + hzny * hzs * -0.25);
                            CxSeg(g, Color.White, fade * 0.7, 0.55, hzcx + hzux * hzs * -1.6 + hznx * hzs * -0.25, hzcy + hzuy * hzs * -1.6 + hzny * hzs * -0.25, hzcx + hzux * hzs * -0.6 + hznx * hzs * -0.3, hzcy + hzuy * hzs * -0.6 + hzny * hzs * -0.3);
                            CxSeg(g, Color.White, fade * 0.7, 0.55, hzcx + hzux * hzs * -0.6 + hznx * hzs * -0.3, hzcy + hzuy * hzs * -0.6 + hzny * hzs * -0.3, hzcx + hzux * hzs * 0.2 + hznx * hzs * -0.22, hzcy + hzuy * hzs * 0.2 + hzny * hzs * -0.22);
                            CxSeg(g, Color.White, fade * 0.7, 0.55, hzcx + hzux * hzs * 0.2 + hznx * hzs * -0.22, hzcy + hzuy * hzs * 0.2 + hzny * hzs * -0.22, hzcx + hzux * hzs * 0.45 + hznx * hzs * 0.0, hzcy + hzuy * hzs * 0.45 + hzny * hzs * 0.0);
                            // Five dark bands cross the body at a = -0.5, -0.88, -1.26, -1.64 and
                            // -2.02, evenly 0.38 apart. Each has a fixed half-width of 0.27 hzs,
                            // so toward the tail, where the outline narrows to 0.12 at -2.3, they
                            // extend past the body edge.
                            CxSeg(g, Color.FromArgb(12, 10, 24), fade * 0.4, 0.42, hzcx + hzux * hzs * -0.5 + hznx * hzs * 0.27, hzcy + hzuy * hzs * -0.5 + hzny * hzs * 0.27, hzcx + hzux * hzs * -0.5 + hznx * hzs * -0.27, hzcy + hzuy * hzs * -0.5 + hzny * hzs * -0.27);
                            CxSeg(g, Color.FromArgb(12, 10, 24), fade * 0.4, 0.42, hzcx + hzux * hzs * -0.88 + hznx * hzs * 0.27, hzcy + hzuy * hzs * -0.88 + hzny * hzs * 0.27, hzcx + hzux * hzs * -0.88 + hznx * hzs * -0.27, hzcy + hzuy * hzs * -0.88 + hzny * hzs * -0.27);
                            CxSeg(g, Color.FromArgb(12, 10, 24), fade * 0.4, 0.42, hzcx + hzux * hzs * -1.26 + hznx * hzs * 0.27, hzcy + hzuy * hzs * -1.26 + hzny * hzs * 0.27, hzcx + hzux * hzs * -1.26 + hznx * hzs * -0.27, hzcy + hzuy * hzs * -1.26 + hzny * hzs * -0.27);
                            CxSeg(g, Color.FromArgb(12, 10, 24), fade * 0.4, 0.42, hzcx + hzux * hzs * -1.6400000000000001 + hznx * hzs * 0.27, hzcy + hzuy * hzs * -1.6400000000000001 + hzny * hzs * 0.27, hzcx + hzux * hzs * -1.6400000000000001 + hznx * hzs * -0.27, hzcy + hzuy * hzs * -1.6400000000000001 + hzny * hzs * -0.27);
                            CxSeg(g, Color.FromArgb(12, 10, 24), fade * 0.4, 0.42, hzcx + hzux * hzs * -2.02 + hznx * hzs * 0.27, hzcy + hzuy * hzs * -2.02 + hzny * hzs * 0.27, hzcx + hzux * hzs * -2.02 + hznx * hzs * -0.27, hzcy + hzuy * hzs * -2.02 + hzny * hzs * -0.27);
                            // Two small dark discs of 0.08 hzs sit near the front of the body at
                            // (0.32, ±0.12), at full fade. They are drawn last, so nothing covers
                            // them.
                            CxDisc(g, Color.FromArgb(12, 10, 24), fade, hzcx + hzux * hzs * 0.32 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 0.32 + hzny * hzs * 0.12, hzs * 0.08);
                            CxDisc(g, Color.FromArgb(12, 10, 24), fade, hzcx + hzux * hzs * 0.32 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 0.32 + hzny * hzs * -0.12, hzs * 0.08);
                        }
                    }
                }
            }
        }
    }
}
