/*
 * Draws one frame of the cursor trail onto a Graphics surface from a list of timed cursor samples,
 * and holds the four creature styles "bangler", "bhydra", "bbat" and "bworm". The loop walks
 * sample pairs from the oldest to the newest. It turns each sample's age into a life value that
 * sets width and opacity, and it drops samples by their sequence number N for several patterned
 * styles. Each creature case draws a body piece for the current pair, gated by the trArc value at
 * that pair. On the last pair (index 1) it also draws a head at history[0], turned along the
 * recent direction of travel. State read here includes Settings, the born time, the trArc array
 * and the lowDetail and noHead flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using System.Web.Script.Serialization;
namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Expects history[0] to be the newest sample, since every head is placed there. It also
        /// expects trArc to be indexable at each history index: the "bangler" case reads
        /// trArc[index], which reaches history.Count - 1 on the first pass. The method returns
        /// without drawing for "none", for particle trails, and when there are fewer than two
        /// samples to pair.
        /// </summary>
        private void DrawTrailList_14(Graphics g, List<PointAge> history)
        {
            TrailBack(Settings.Shape);
            string trail = Settings.Trail;
            // Two samples are the minimum, because each pass draws the piece between
            // history[index] and history[index - 1]. With Count 1 the loop would never run, so the
            // guard simply skips all the setup.
            if (!(trail == "none") && !IsParticleTrail(trail) && history.Count >= 2)
            {
                // The current Stopwatch timestamp is taken once per frame, so every sample's age
                // below is measured from the same instant. Those ages decide which samples have
                // expired.
                long timestamp = Stopwatch.GetTimestamp();
                // clock counts milliseconds since born and drives every animation in this method:
                // colour cycling, pulses, flapping, swaying and rotating teeth. Each multiplier
                // such as clock * 0.002 is therefore a rate in radians per millisecond; 0.002
                // turns 2 radians per second.
                double clock = (DateTime.UtcNow - born).TotalMilliseconds;
                // Lifetime of a sample in milliseconds, scaled by a per-style factor. For example,
                // Length 10 gives 120 + 140 = 260 ms before TrailMul is applied; a factor of 2
                // would keep samples for 520 ms.
                double lifeMs = (120.0 + Settings.Length * 14.0) * TrailMul(trail);
                // The three percentage settings become 0–1 factors. TrailOpacity 80 gives 0.8 and
                // Glow 0 gives 0, and a Glow of 0 switches the glow pass off further down.
                double opacity = Settings.TrailOpacity / 100.0;
                double glow = Settings.Glow / 100.0;
                double colorSpeed = Settings.ColorSpeed / 100.0;
                Settings.EffSpeed();
                // Both trail colours are worked out once per frame from the same clock, so every
                // segment and head part in this frame shares one primary and one secondary colour.
                // The rainbow and gradient styles still override the per-segment pen below.
                Color primary = CycCol(Settings.TrailColor, clock);
                Color secondary = CycCol(Settings.TrailColor2, clock);
                // Walks from the oldest pair toward the newest, so newer pieces are painted over
                // older ones. The head, drawn when index reaches 1, is the last thing painted and
                // sits on top of the whole body.
                for (int index = history.Count - 1; index > 0; index--)
                {
                    PointAge start = history[index];
                    PointAge end = history[index - 1];
                    // Converts the tick difference to milliseconds, so PointAge.Time must hold a
                    // Stopwatch timestamp. With a Frequency of 10,000,000 ticks per second, a
                    // 1,300,000-tick difference gives 130 ms.
                    double ageMs = (timestamp - end.Time) * 1000.0 / Stopwatch.Frequency;
                    // life falls linearly from 1 for a brand-new sample to 0 at lifeMs. With
                    // lifeMs 260, a 130 ms old sample has life 0.5. Expired pairs are skipped
                    // before anything is drawn, so if the newest sample has expired, the head is
                    // not drawn either.
                    double life = 1.0 - ageMs / lifeMs;
                    if (life <= 0.0)
                    {
                        continue;
                    }
                    // Dash keeps runs of three samples and drops the next three, going by N / 3
                    // (integer division). N 3–5 and 9–11 give an odd quotient and are kept, while
                    // N 0–2 and 6–8 are dropped.
                    if (trail == "dash" && end.N / 3 % 2 != 1)
                    {
                        continue;
                    }
                    // Echo keeps one sample in four (N 0, 4, 8…). Beads keeps every even N, and
                    // footprints and stitch both keep every third N.
                    if (trail == "echo" && end.N % 4 != 0)
                    {
                        continue;
                    }
                    if (trail == "beads" && end.N % 2 != 0)
                    {
                        continue;
                    }
                    if (trail == "footprints" && end.N % 3 != 0)
                    {
                        continue;
                    }
                    if (trail == "stitch" && end.N % 3 != 0)
                    {
                        continue;
                    }
                    // Morse keeps only the N values that leave 3 or 5 after division by 6, so N 3
                    // and 5 are kept, then 9 and 11, and so on. This leaves two kept samples in
                    // every six.
                    if (trail == "morse" && end.N % 6 != 3 && end.N % 6 != 5)
                    {
                        continue;
                    }
                    // Width shrinks with age but never goes below 0.6. Width 10 at life 0.5 gives
                    // 5, and at life 0.03 it gives 0.3, which is clamped up to 0.6.
                    double width = Math.Max(0.6, Settings.Width * life);
                    // Opacity stays at full strength for the newest sixth of the lifetime, then
                    // fades. At life 0.9 the factor is min(1, 1.08) = 1. At life 0.5 it is 0.6,
                    // which gives 0.48 with 80% opacity. Every creature part below scales from
                    // this alpha.
                    double alpha = opacity * Math.Min(1.0, life * 1.2);
                    double startX = start.P.X;
                    double startY = start.P.Y;
                    double endX = end.P.X;
                    double endY = end.P.Y;
                    Color pen = primary;
                    if (trail == "rainbow")
                    {
                        // The rainbow hue advances with the clock and steps by 5 per sample
                        // number, so neighbouring samples get nearby hues and the band of colours
                        // travels along the trail as time passes.
                        pen = Hsl(clock * colorSpeed / 6.0 + end.N * 5, 0.9, 0.62);
                    }
                    else if (trail == "gradient")
                    {
                        // The gradient weight is 1 - life: 0 for a fresh segment and rising toward
                        // 1 as it ages. So the colour runs from the primary end toward the
                        // secondary end along the trail.
                        pen = Mix(primary, secondary, 1.0 - life);
                    }
                    // The glow pass is skipped for "comet", when Glow is 0, and in low-detail
                    // mode. Otherwise a wider, fainter stroke goes under the segment: width 10
                    // gives a 30-wide pass at 0.4 × glow × alpha.
                    if (glow > 0.0 && !(trail == "comet") && !lowDetail)
                    {
                        Seg(g, pen, alpha * glow * 0.4, width * 2.8 + 2.0, startX, startY, endX, endY);
                    }
                    // Only the four creature names have cases here. Each case's break statements
                    // leave the switch, not the for loop, so returning early from a case only ends
                    // that pair's drawing and the loop goes on to the next, newer pair.
                    switch (trail)
                    {
                        case "bangler":
                            {
                                // size grows with the Width setting: Width 10 gives (4.5 + 5) ×
                                // 1.45 = 13.775. The trArc value at end's index is compared
                                // against multiples of size to decide which body part, if any,
                                // this pair gets.
                                double arc = trArc[index - 1];
                                double size = (Settings.Width * 0.45 + 5.0) * 1.45;
                                // Heading is taken from the sample up to four places older than
                                // end (index + 4) to end, which smooths small jitters. Math.Min
                                // clamps the lookup to the last history entry near the tail, so
                                // the index never runs past the list.
                                double dirX = endX - history[Math.Min(history.Count - 1, index + 4)].P.X;
                                double dirY = endY - history[Math.Min(history.Count - 1, index + 4)].P.Y;
                                double dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                                // If the smoothed span is under 1.5 px, for example while the
                                // cursor barely moves, the heading falls back to this pair's own
                                // segment. If that is also zero-length, the epsilon below still
                                // prevents a division by zero.
                                if (dirLen < 1.5)
                                {
                                    dirX = endX - startX;
                                    dirY = endY - startY;
                                    dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                                }
                                // Adding 0.001 keeps the division finite. When both points
                                // coincide, (ux, uy) comes out as (0, 0) instead of NaN, and
                                // everything offset along it collapses onto the segment.
                                dirLen += 0.0010;
                                double ux = dirX / dirLen;
                                double uy = dirY / dirLen;
                                // (nx, ny) is the unit heading turned a quarter turn. For a
                                // heading to the right, (1, 0), it is (0, 1), which points down
                                // the screen. Body edges, fins and sparks are offset along it.
                                double nx = -uy;
                                double ny = ux;
                                // fade is the complement of alpha, so it grows as the piece ages.
                                // It pushes sparks and glow discs further out the older they get.
                                double fade = 1.0 - alpha;
                                // With size 13.775, fullArc is 49.59 and the body band starts
                                // above size × 0.9 = 12.3975. Below that value nothing is drawn
                                // for the body, between the two the tapering body is drawn, and
                                // from fullArc upward only sparks remain.
                                double fullArc = size * 3.6;
                                double bodyAlpha = Math.Min(1.0, alpha * 1.3);
                                // taper goes from 0 at the band start to 1 at fullArc, and radius
                                // goes from 0.95 size down to 0.25 size. With size 13.775 and arc
                                // 31, taper is about 18.6 / 37.19 ≈ 0.5 and radius ≈ 13.775 × 0.6
                                // ≈ 8.27.
                                if (arc > size * 0.9 && arc < fullArc)
                                {
                                    double taper = (arc - size * 0.9) / (fullArc - size * 0.9);
                                    double radius = size * (0.95 - 0.7 * taper);
                                    // Layer order matters. A faint wide primary pass comes first,
                                    // then a dark fill of the fixed colour (12, 10, 24), then two
                                    // thin primary edges offset ±0.95 radius along the normal.
                                    // Swapping the first two would hide the glow under the fill.
                                    CxSeg(g, primary, bodyAlpha * 0.12, radius * 2.4, startX, startY, endX, endY);
                                    CxSeg(g, Color.FromArgb(12, 10, 24), bodyAlpha * 0.92, radius * 1.9, startX, startY, endX, endY);
                                    CxNeon(g, primary, bodyAlpha, 0.7, startX + nx * radius * 0.95, startY + ny * radius * 0.95, endX + nx * radius * 0.95, endY + ny * radius * 0.95);
                                    CxNeon(g, primary, bodyAlpha, 0.7, startX - nx * radius * 0.95, startY - ny * radius * 0.95, endX - nx * radius * 0.95, endY - ny * radius * 0.95);
                                    // Every third sample gets a secondary-colour dot whose opacity
                                    // pulses with the clock. Its sideways offset depends on end.N
                                    // through Hh, so the dot stays put on that sample from frame
                                    // to frame.
                                    if (end.N % 3 == 0)
                                    {
                                        CxDisc(g, secondary, bodyAlpha * (0.5 + 0.5 * Math.Sin(clock * 0.01 + end.N)), endX + nx * radius * (Hh(end.N, 2.0) - 0.5) * 1.4, endY + ny * radius * (Hh(end.N, 2.0) - 0.5) * 1.4, 0.55);
                                    }
                                    // Even samples get a thin bar straight across the body, from
                                    // -0.9 to +0.9 radius along the normal at end.
                                    if (end.N % 2 == 0)
                                    {
                                        CxSeg(g, primary, bodyAlpha * 0.4, 0.42, endX - nx * radius * 0.9, endY - ny * radius * 0.9, endX + nx * radius * 0.9, endY + ny * radius * 0.9);
                                    }
                                    // Fins are drawn only on the one pair where the trArc value is
                                    // at or above fullArc at start and below it at end, so the
                                    // threshold falls between the two points. This gives a single
                                    // pair of fins where the body meets the spark tail.
                                    if (trArc[index] >= fullArc && arc < fullArc)
                                    {
                                        // side -1 and +1 mirror each fin across the body line. The
                                        // fin point is 1.3 size back along the heading and 0.9
                                        // size out, breathing ±15% with sin(clock × 0.01).
                                        for (int side = -1; side <= 1; side += 2)
                                        {
                                            double finX = endX - ux * size * 1.3 + nx * side * size * 0.9 * (1.0 + 0.15 * Math.Sin(clock * 0.01));
                                            double finY = endY - uy * size * 1.3 + ny * side * size * 0.9 * (1.0 + 0.15 * Math.Sin(clock * 0.01));
                                            // Each fin is a faint fill of three points — end, the
                                            // fin point, and a point 0.8 size back along the
                                            // heading — with two bright edges added afterwards.
                                            CxTri(g, primary, bodyAlpha * 0.2, endX, endY, finX, finY, endX - ux * size * 0.8, endY - uy * size * 0.8);
                                            CxNeon(g, primary, bodyAlpha, 0.63, endX, endY, finX, finY);
                                            CxNeon(g, primary, bodyAlpha, 0.63, finX, finY, endX - ux * size * 0.8, endY - uy * size * 0.8);
                                            // Three rays go from end toward 55%, 70% and 85% of
                                            // the way to the fin point (0.4 + ray × 0.15), each
                                            // pulled further back by 0.1 size per ray, so they fan
                                            // inside the fin.
                                            for (int ray = 1; ray < 4; ray++)
                                            {
                                                CxSeg(g, primary, bodyAlpha * 0.5, 0.35, endX, endY, endX + (finX - endX) * (0.4 + ray * 0.15) - ux * size * 0.1 * ray, endY + (finY - endY) * (0.4 + ray * 0.15) - uy * size * 0.1 * ray);
                                            }
                                        }
                                    }
                                }
                                // Past fullArc the body is gone and the tail is only scattered
                                // sparks. Its opacity follows plain alpha rather than bodyAlpha.
                                if (arc >= fullArc)
                                {
                                    if (end.N % 2 == 0)
                                    {
                                        // Even samples get a spark thrown sideways by sin(N × 3.1)
                                        // × 2.2 size, which is fixed per sample, plus a slow clock
                                        // wobble of 0.3 size in x.
                                        double sparkX = endX + nx * Math.Sin(end.N * 3.1) * size * 2.2 + Math.Sin(clock * 0.002 + end.N) * size * 0.3;
                                        // The y offset also adds fade × 1.5 size in screen y, so
                                        // sparks drift down the screen as they fade, whatever the
                                        // heading. At fade 0.5 with size 13.775, that is about
                                        // 10.3 px.
                                        double sparkY = endY + ny * Math.Sin(end.N * 3.1) * size * 2.2 + fade * size * 1.5;
                                        // Every sixth sample, which is always also even, gets the
                                        // secondary colour; the rest are white. Spark opacity
                                        // flickers between 0 and 0.8 of alpha.
                                        CxDisc(g, (end.N % 6 == 0) ? secondary : Color.White, alpha * (0.4 + 0.4 * Math.Sin(clock * 0.02 + end.N)), sparkX, sparkY, (0.3 + 0.25 * Hh(end.N, 4.0)) * 1.0 + 0.15);
                                    }
                                    // Every seventh sample leaves a very faint secondary disc at
                                    // 0.03 alpha, whose size grows from 0.8 size toward 2.3 size
                                    // as fade rises.
                                    if (end.N % 7 == 0)
                                    {
                                        CxDisc(g, secondary, alpha * 0.03, endX, endY, size * (0.8 + fade * 1.5));
                                    }
                                }
                                // The head is drawn only on the last pass (index 1), where end is
                                // history[0], and only when noHead is off. This break leaves the
                                // switch, so older pairs draw only body pieces.
                                if (index != 1 || noHead)
                                {
                                    break;
                                }
                                // The head faces from the sample up to seven places back toward
                                // history[0], which is a longer baseline than the body uses. For
                                // histories shorter than eight, the lookup clamps to the oldest
                                // sample.
                                double headDx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X;
                                double headDy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                                double headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                                // Under 2 px of travel, the head falls back to the direction of
                                // the last pair, with the same epsilon guard below, so a still
                                // cursor keeps a finite (possibly zero) frame.
                                if (headLen < 2.0)
                                {
                                    headDx = endX - startX;
                                    headDy = endY - startY;
                                    headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                                }
                                headLen += 0.0010;
                                double fwdX = headDx / headLen;
                                double fwdY = headDy / headLen;
                                double sideX = -fwdY;
                                double sideY = fwdX;
                                // The head uses the same size formula as the body. Each head point
                                // is headX + fwd × headSize × a + side × headSize × b. With
                                // heading (1, 0) and headSize 13.775, the snout vertex a = 1.25, b
                                // = 0 lands 17.2 px right of the cursor.
                                double headSize = (Settings.Width * 0.45 + 5.0) * 1.45;
                                double headX = history[0].P.X;
                                double headY = history[0].P.Y;
                                // The head is drawn a little stronger than the body: alpha 0.6
                                // becomes 0.9, and anything above 0.667 reaches full strength.
                                double headAlpha = Math.Min(1.0, alpha * 1.5);
                                // pulse swings between 0.2 and 1.0. Because sin runs from -1 to 1,
                                // it sits near 0.6 on average, and it scales all the lure's glow
                                // layers.
                                double pulse = 0.6 + 0.4 * Math.Sin(clock * 0.009);
                                // The lure hangs about 2.1 headSize ahead of the head and 0.9
                                // headSize to the -side. Each axis oscillates at its own rate
                                // (0.004 and 0.005 per ms), so its path never quite repeats in
                                // step.
                                double lureX = headX + fwdX * headSize * (2.1 + Math.Sin(clock * 0.004) * 0.15) + sideX * headSize * (-0.9 + Math.Cos(clock * 0.005) * 0.12);
                                double lureY = headY + fwdY * headSize * (2.1 + Math.Sin(clock * 0.004) * 0.15) + sideY * headSize * (-0.9 + Math.Cos(clock * 0.005) * 0.12);
                                CxDisc(g, secondary, headAlpha * 0.08 * pulse, lureX, lureY, headSize * 3.0);
                                CxDisc(g, secondary, headAlpha * 0.2 * pulse, lureX, lureY, headSize * 1.0);
                                // The lure's stalk is a 12-step open curve from a root at (0.1,
                                // -0.7) on the head to the lure. For u from 0 to 1 it interpolates
                                // linearly and bows by sin(u × π) × 0.6 headSize toward -side,
                                // which peaks at u = 0.5 and is zero at both ends.
                                CxCurve(g, primary, headAlpha, 0.7, 12, closed: false, (double u) => headX + fwdX * headSize * 0.1 + sideX * headSize * -0.7 + (lureX - (headX + fwdX * headSize * 0.1 + sideX * headSize * -0.7)) * u + sideX * Math.Sin(u * 3.1416) * headSize * -0.6, (double u) => headY + fwdY * headSize * 0.1 + sideY * headSize * -0.7 + (lureY - (headY + fwdY * headSize * 0.1 + sideY * headSize * -0.7)) * u + sideY * Math.Sin(u * 3.1416) * headSize * -0.6);
                                CxDisc(g, secondary, headAlpha * pulse, lureX, lureY, headSize * 0.22);
                                CxDisc(g, Color.White, headAlpha * pulse, lureX, lureY, headSize * 0.09 + 0.15);
                                CxRing(g, secondary, headAlpha * pulse * 0.6, 0.5, lureX, lureY, headSize * (0.35 + 0.15 * pulse));
                                // The ten dark triangles all share the head point as a corner and
                                // run round the outline (1.25, 0), (1.0, 0.85), (0.3, 1.0), (-0.5,
                                // 0.95), (-0.9, 0.7), (-1.0, 0) and the mirrored points, in
                                // (forward, side) units of headSize. Together they fill the whole
                                // head shape.
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.92, headX + fwdX * headSize * 0.0 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.0 + sideY * headSize * 0.0, headX + fwdX * headSize * 1.25 + sideX * headSize * 0.0, headY + fwdY * headSize * 1.25 + sideY * headSize * 0.0, headX + fwdX * headSize * 1.0 + sideX * headSize * 0.85, headY + fwdY * headSize * 1.0 + sideY * headSize * 0.85);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.92, headX + fwdX * headSize * 0.0 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.0 + sideY * headSize * 0.0, headX + fwdX * headSize * 1.0 + sideX * headSize * 0.85, headY + fwdY * headSize * 1.0 + sideY * headSize * 0.85, headX + fwdX * headSize * 0.3 + sideX * headSize * 1.0, headY + fwdY * headSize * 0.3 + sideY * headSize * 1.0);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.92, headX + fwdX * headSize * 0.0 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.0 + sideY * headSize * 0.0, headX + fwdX * headSize * 0.3 + sideX * headSize * 1.0, headY + fwdY * headSize * 0.3 + sideY * headSize * 1.0, headX + fwdX * headSize * -0.5 + sideX * headSize * 0.95, headY + fwdY * headSize * -0.5 + sideY * headSize * 0.95);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.92, headX + fwdX * headSize * 0.0 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.0 + sideY * headSize * 0.0, headX + fwdX * headSize * -0.5 + sideX * headSize * 0.95, headY + fwdY * headSize * -0.5 + sideY * headSize * 0.95, headX + fwdX * headSize * -0.9 + sideX * headSize * 0.7, headY + fwdY * headSize * -0.9 + sideY * headSize * 0.7);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.92, headX + fwdX * headSize * 0.0 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.0 + sideY * headSize * 0.0, headX + fwdX * headSize * -0.9 + sideX * headSize * 0.7, headY + fwdY * headSize * -0.9 + sideY * headSize * 0.7, headX + fwdX * headSize * -1.0 + sideX * headSize * 0.0, headY + fwdY * headSize * -1.0 + sideY * headSize * 0.0);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.92, headX + fwdX * headSize * 0.0 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.0 + sideY * headSize * 0.0, headX + fwdX * headSize * -1.0 + sideX * headSize * 0.0, headY + fwdY * headSize * -1.0 + sideY * headSize * 0.0, headX + fwdX * headSize * -0.9 + sideX * headSize * -0.7, headY + fwdY * headSize * -0.9 + sideY * headSize * -0.7);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.92, headX + fwdX * headSize * 0.0 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.0 + sideY * headSize * 0.0, headX + fwdX * headSize * -0.9 + sideX * headSize * -0.7, headY + fwdY * headSize * -0.9 + sideY * headSize * -0.7, headX + fwdX * headSize * -0.5 + sideX * headSize * -0.95, headY + fwdY * headSize * -0.5 + sideY * headSize * -0.95);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.92, headX + fwdX * headSize * 0.0 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.0 + sideY * headSize * 0.0, headX + fwdX * headSize * -0.5 + sideX * headSize * -0.95, headY + fwdY * headSize * -0.5 + sideY * headSize * -0.95, headX + fwdX * headSize * 0.3 + sideX * headSize * -1.0, headY + fwdY * headSize * 0.3 + sideY * headSize * -1.0);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.92, headX + fwdX * headSize * 0.0 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.0 + sideY * headSize * 0.0, headX + fwdX * headSize * 0.3 + sideX * headSize * -1.0, headY + fwdY * headSize * 0.3 + sideY * headSize * -1.0, headX + fwdX * headSize * 1.0 + sideX * headSize * -0.85, headY + fwdY * headSize * 1.0 + sideY * headSize * -0.85);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.92, headX + fwdX * headSize * 0.0 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.0 + sideY * headSize * 0.0, headX + fwdX * headSize * 1.0 + sideX * headSize * -0.85, headY + fwdY * headSize * 1.0 + sideY * headSize * -0.85, headX + fwdX * headSize * 1.25 + sideX * headSize * 0.0, headY + fwdY * headSize * 1.25 + sideY * headSize * 0.0);
                                // Ten neon edges trace the same outline in the same order, closing
                                // from (1.0, -0.85) back to the snout at (1.25, 0). These edges
                                // are drawn after the fill so they stay visible.
                                CxNeon(g, primary, headAlpha * 1.0, 0.85, headX + fwdX * headSize * 1.25 + sideX * headSize * 0.0, headY + fwdY * headSize * 1.25 + sideY * headSize * 0.0, headX + fwdX * headSize * 1.0 + sideX * headSize * 0.85, headY + fwdY * headSize * 1.0 + sideY * headSize * 0.85);
                                CxNeon(g, primary, headAlpha * 1.0, 0.85, headX + fwdX * headSize * 1.0 + sideX * headSize * 0.85, headY + fwdY * headSize * 1.0 + sideY * headSize * 0.85, headX + fwdX * headSize * 0.3 + sideX * headSize * 1.0, headY + fwdY * headSize * 0.3 + sideY * headSize * 1.0);
                                CxNeon(g, primary, headAlpha * 1.0, 0.85, headX + fwdX * headSize * 0.3 + sideX * headSize * 1.0, headY + fwdY * headSize * 0.3 + sideY * headSize * 1.0, headX + fwdX * headSize * -0.5 + sideX * headSize * 0.95, headY + fwdY * headSize * -0.5 + sideY * headSize * 0.95);
                                CxNeon(g, primary, headAlpha * 1.0, 0.85, headX + fwdX * headSize * -0.5 + sideX * headSize * 0.95, headY + fwdY * headSize * -0.5 + sideY * headSize * 0.95, headX + fwdX * headSize * -0.9 + sideX * headSize * 0.7, headY + fwdY * headSize * -0.9 + sideY * headSize * 0.7);
                                CxNeon(g, primary, headAlpha * 1.0, 0.85, headX + fwdX * headSize * -0.9 + sideX * headSize * 0.7, headY + fwdY * headSize * -0.9 + sideY * headSize * 0.7, headX + fwdX * headSize * -1.0 + sideX * headSize * 0.0, headY + fwdY * headSize * -1.0 + sideY * headSize * 0.0);
                                CxNeon(g, primary, headAlpha * 1.0, 0.85, headX + fwdX * headSize * -1.0 + sideX * headSize * 0.0, headY + fwdY * headSize * -1.0 + sideY * headSize * 0.0, headX + fwdX * headSize * -0.9 + sideX * headSize * -0.7, headY + fwdY * headSize * -0.9 + sideY * headSize * -0.7);
                                CxNeon(g, primary, headAlpha * 1.0, 0.85, headX + fwdX * headSize * -0.9 + sideX * headSize * -0.7, headY + fwdY * headSize * -0.9 + sideY * headSize * -0.7, headX + fwdX * headSize * -0.5 + sideX * headSize * -0.95, headY + fwdY * headSize * -0.5 + sideY * headSize * -0.95);
                                CxNeon(g, primary, headAlpha * 1.0, 0.85, headX + fwdX * headSize * -0.5 + sideX * headSize * -0.95, headY + fwdY * headSize * -0.5 + sideY * headSize * -0.95, headX + fwdX * headSize * 0.3 + sideX * headSize * -1.0, headY + fwdY * headSize * 0.3 + sideY * headSize * -1.0);
                                CxNeon(g, primary, headAlpha * 1.0, 0.85, headX + fwdX * headSize * 0.3 + sideX * headSize * -1.0, headY + fwdY * headSize * 0.3 + sideY * headSize * -1.0, headX + fwdX * headSize * 1.0 + sideX * headSize * -0.85, headY + fwdY * headSize * 1.0 + sideY * headSize * -0.85);
                                CxNeon(g, primary, headAlpha * 1.0, 0.85, headX + fwdX * headSize * 1.0 + sideX * headSize * -0.85, headY + fwdY * headSize * 1.0 + sideY * headSize * -0.85, headX + fwdX * headSize * 1.25 + sideX * headSize * 0.0, headY + fwdY * headSize * 1.25 + sideY * headSize * 0.0);
                                // Ten white teeth, five on each side mirrored across the forward
                                // axis. Each next tooth steps 0.2 back and 0.13 further out. The
                                // long literal values are the sums of these steps, for example 1.2
                                // - 0.3 = 0.8999999999999999.
                                CxNeonTri(g, Color.White, headAlpha, 0.42, headX + fwdX * headSize * 1.2 + sideX * headSize * 0.15, headY + fwdY * headSize * 1.2 + sideY * headSize * 0.15, headX + fwdX * headSize * 1.1 + sideX * headSize * 0.28, headY + fwdY * headSize * 1.1 + sideY * headSize * 0.28, headX + fwdX * headSize * 0.8999999999999999 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.8999999999999999 + sideY * headSize * 0.0);
                                CxNeonTri(g, Color.White, headAlpha, 0.42, headX + fwdX * headSize * 1.0 + sideX * headSize * 0.28, headY + fwdY * headSize * 1.0 + sideY * headSize * 0.28, headX + fwdX * headSize * 0.9000000000000001 + sideX * headSize * 0.41000000000000003, headY + fwdY * headSize * 0.9000000000000001 + sideY * headSize * 0.41000000000000003, headX + fwdX * headSize * 0.7 + sideX * headSize * 0.08, headY + fwdY * headSize * 0.7 + sideY * headSize * 0.08);
                                CxNeonTri(g, Color.White, headAlpha, 0.42, headX + fwdX * headSize * 0.7999999999999999 + sideX * headSize * 0.41000000000000003, headY + fwdY * headSize * 0.7999999999999999 + sideY * headSize * 0.41000000000000003, headX + fwdX * headSize * 0.7000000000000001 + sideX * headSize * 0.54, headY + fwdY * headSize * 0.7000000000000001 + sideY * headSize * 0.54, headX + fwdX * headSize * 0.49999999999999994 + sideX * headSize * 0.16, headY + fwdY * headSize * 0.49999999999999994 + sideY * headSize * 0.16);
                                CxNeonTri(g, Color.White, headAlpha, 0.42, headX + fwdX * headSize * 0.5999999999999999 + sideX * headSize * 0.54, headY + fwdY * headSize * 0.5999999999999999 + sideY * headSize * 0.54, headX + fwdX * headSize * 0.5 + sideX * headSize * 0.67, headY + fwdY * headSize * 0.5 + sideY * headSize * 0.67, headX + fwdX * headSize * 0.2999999999999999 + sideX * headSize * 0.24, headY + fwdY * headSize * 0.2999999999999999 + sideY * headSize * 0.24);
                                CxNeonTri(g, Color.White, headAlpha, 0.42, headX + fwdX * headSize * 0.3999999999999999 + sideX * headSize * 0.67, headY + fwdY * headSize * 0.3999999999999999 + sideY * headSize * 0.67, headX + fwdX * headSize * 0.30000000000000004 + sideX * headSize * 0.8, headY + fwdY * headSize * 0.30000000000000004 + sideY * headSize * 0.8, headX + fwdX * headSize * 0.09999999999999991 + sideX * headSize * 0.32, headY + fwdY * headSize * 0.09999999999999991 + sideY * headSize * 0.32);
                                CxNeonTri(g, Color.White, headAlpha, 0.42, headX + fwdX * headSize * 1.2 + sideX * headSize * -0.15, headY + fwdY * headSize * 1.2 + sideY * headSize * -0.15, headX + fwdX * headSize * 1.1 + sideX * headSize * -0.28, headY + fwdY * headSize * 1.1 + sideY * headSize * -0.28, headX + fwdX * headSize * 0.8999999999999999 + sideX * headSize * -0.0, headY + fwdY * headSize * 0.8999999999999999 + sideY * headSize * -0.0);
                                CxNeonTri(g, Color.White, headAlpha, 0.42, headX + fwdX * headSize * 1.0 + sideX * headSize * -0.28, headY + fwdY * headSize * 1.0 + sideY * headSize * -0.28, headX + fwdX * headSize * 0.9000000000000001 + sideX * headSize * -0.41000000000000003, headY + fwdY * headSize * 0.9000000000000001 + sideY * headSize * -0.41000000000000003, headX + fwdX * headSize * 0.7 + sideX * headSize * -0.08, headY + fwdY * headSize * 0.7 + sideY * headSize * -0.08);
                                CxNeonTri(g, Color.White, headAlpha, 0.42, headX + fwdX * headSize * 0.7999999999999999 + sideX * headSize * -0.41000000000000003, headY + fwdY * headSize * 0.7999999999999999 + sideY * headSize * -0.41000000000000003, headX + fwdX * headSize * 0.7000000000000001 + sideX * headSize * -0.54, headY + fwdY * headSize * 0.7000000000000001 + sideY * headSize * -0.54, headX + fwdX * headSize * 0.49999999999999994 + sideX * headSize * -0.16, headY + fwdY * headSize * 0.49999999999999994 + sideY * headSize * -0.16);
                                CxNeonTri(g, Color.White, headAlpha, 0.42, headX + fwdX * headSize * 0.5999999999999999 + sideX * headSize * -0.54, headY + fwdY * headSize * 0.5999999999999999 + sideY * headSize * -0.54, headX + fwdX * headSize * 0.5 + sideX * headSize * -0.67, headY + fwdY * headSize * 0.5 + sideY * headSize * -0.67, headX + fwdX * headSize * 0.2999999999999999 + sideX * headSize * -0.24, headY + fwdY * headSize * 0.2999999999999999 + sideY * headSize * -0.24);
                                CxNeonTri(g, Color.White, headAlpha, 0.42, headX + fwdX * headSize * 0.3999999999999999 + sideX * headSize * -0.67, headY + fwdY * headSize * 0.3999999999999999 + sideY * headSize * -0.67, headX + fwdX * headSize * 0.30000000000000004 + sideX * headSize * -0.8, headY + fwdY * headSize * 0.30000000000000004 + sideY * headSize * -0.8, headX + fwdX * headSize * 0.09999999999999991 + sideX * headSize * -0.32, headY + fwdY * headSize * 0.09999999999999991 + sideY * headSize * -0.32);
                                // The jaw line runs across the snout from side -0.8 to +0.8 and is
                                // pulled back from 1.25 to 0.85 forward at its middle by sin(u ×
                                // π) × 0.4.
                                CxCurve(g, primary, headAlpha, 0.7, 14, closed: false, (double u) => headX + fwdX * headSize * (1.25 - Math.Sin(u * 3.1416) * 0.4) + sideX * headSize * ((u - 0.5) * 1.6), (double u) => headY + fwdY * headSize * (1.25 - Math.Sin(u * 3.1416) * 0.4) + sideY * headSize * ((u - 0.5) * 1.6));
                                // Each eye at (0.1, ±0.55) is built from the back layer outward: a
                                // faint secondary halo, a dark pupil area, a ring, a bright core,
                                // and a small white highlight offset by (0.03, 0.03). Reordering
                                // these would cover the core.
                                CxDisc(g, secondary, headAlpha * 0.3, headX + fwdX * headSize * 0.1 + sideX * headSize * 0.55, headY + fwdY * headSize * 0.1 + sideY * headSize * 0.55, headSize * 0.192);
                                CxDisc(g, Color.FromArgb(12, 10, 24), headAlpha, headX + fwdX * headSize * 0.1 + sideX * headSize * 0.55, headY + fwdY * headSize * 0.1 + sideY * headSize * 0.55, headSize * 0.12);
                                CxRing(g, secondary, headAlpha, 0.55, headX + fwdX * headSize * 0.1 + sideX * headSize * 0.55, headY + fwdY * headSize * 0.1 + sideY * headSize * 0.55, headSize * 0.12);
                                CxDisc(g, secondary, headAlpha * 0.8, headX + fwdX * headSize * 0.1 + sideX * headSize * 0.55, headY + fwdY * headSize * 0.1 + sideY * headSize * 0.55, headSize * 0.06);
                                CxDisc(g, Color.White, headAlpha, headX + fwdX * headSize * 0.13 + sideX * headSize * 0.5800000000000001, headY + fwdY * headSize * 0.13 + sideY * headSize * 0.5800000000000001, headSize * 0.03 + 0.12);
                                CxDisc(g, secondary, headAlpha * 0.3, headX + fwdX * headSize * 0.1 + sideX * headSize * -0.55, headY + fwdY * headSize * 0.1 + sideY * headSize * -0.55, headSize * 0.192);
                                CxDisc(g, Color.FromArgb(12, 10, 24), headAlpha, headX + fwdX * headSize * 0.1 + sideX * headSize * -0.55, headY + fwdY * headSize * 0.1 + sideY * headSize * -0.55, headSize * 0.12);
                                CxRing(g, secondary, headAlpha, 0.55, headX + fwdX * headSize * 0.1 + sideX * headSize * -0.55, headY + fwdY * headSize * 0.1 + sideY * headSize * -0.55, headSize * 0.12);
                                CxDisc(g, secondary, headAlpha * 0.8, headX + fwdX * headSize * 0.1 + sideX * headSize * -0.55, headY + fwdY * headSize * 0.1 + sideY * headSize * -0.55, headSize * 0.06);
                                CxDisc(g, Color.White, headAlpha, headX + fwdX * headSize * 0.13 + sideX * headSize * -0.5800000000000001, headY + fwdY * headSize * 0.13 + sideY * headSize * -0.5800000000000001, headSize * 0.03 + 0.12);
                                // Four short strokes run outward from side 0.9 at forward -0.3 to
                                // -0.9, on the +side only, each ending between 1.2 and 1.35
                                // headSize out.
                                CxNeon(g, primary, headAlpha * 0.8, 0.5, headX + fwdX * headSize * -0.3 + sideX * headSize * 0.9, headY + fwdY * headSize * -0.3 + sideY * headSize * 0.9, headX + fwdX * headSize * -0.5 + sideX * headSize * 1.35, headY + fwdY * headSize * -0.5 + sideY * headSize * 1.35);
                                CxNeon(g, primary, headAlpha * 0.8, 0.5, headX + fwdX * headSize * -0.5 + sideX * headSize * 0.9, headY + fwdY * headSize * -0.5 + sideY * headSize * 0.9, headX + fwdX * headSize * -0.75 + sideX * headSize * 1.3, headY + fwdY * headSize * -0.75 + sideY * headSize * 1.3);
                                CxNeon(g, primary, headAlpha * 0.8, 0.5, headX + fwdX * headSize * -0.7 + sideX * headSize * 0.9, headY + fwdY * headSize * -0.7 + sideY * headSize * 0.9, headX + fwdX * headSize * -1.0 + sideX * headSize * 1.25, headY + fwdY * headSize * -1.0 + sideY * headSize * 1.25);
                                CxNeon(g, primary, headAlpha * 0.8, 0.5, headX + fwdX * headSize * -0.9000000000000001 + sideX * headSize * 0.9, headY + fwdY * headSize * -0.9000000000000001 + sideY * headSize * 0.9, headX + fwdX * headSize * -1.25 + sideX * headSize * 1.2000000000000002, headY + fwdY * headSize * -1.25 + sideY * headSize * 1.2000000000000002);
                                break;
                            }
                        case "bhydra":
                            {
                                // The hydra body reuses the bangler's heading, normal and epsilon
                                // setup, but starts only once the trArc value passes size × 1.6
                                // and has no upper cutoff.
                                double arc = trArc[index - 1];
                                double size = (Settings.Width * 0.45 + 5.0) * 1.45;
                                double dirX = endX - history[Math.Min(history.Count - 1, index + 4)].P.X;
                                double dirY = endY - history[Math.Min(history.Count - 1, index + 4)].P.Y;
                                double dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                                if (dirLen < 1.5)
                                {
                                    dirX = endX - startX;
                                    dirY = endY - startY;
                                    dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                                }
                                dirLen += 0.0010;
                                double ux = dirX / dirLen;
                                double uy = dirY / dirLen;
                                double nx = -uy;
                                double ny = ux;
                                if (arc > size * 1.6)
                                {
                                    // grow fades the body in over one more size past the
                                    // threshold. With size 13.775, drawing starts at 22.04 and
                                    // reaches full strength at 35.8; an arc of 28.9 gives grow
                                    // 0.5.
                                    double grow = Math.Min(1.0, (arc - size * 1.6) / size);
                                    double bodyAlpha = Math.Min(1.0, alpha * 1.3) * grow;
                                    // The body thins with age, from 0.62 size when fresh down to
                                    // 0.186 size as alpha nears 0.
                                    double radius = size * 0.62 * (0.3 + 0.7 * alpha);
                                    // Each endpoint is pushed along the normal by a wave in its
                                    // own sample number. Because start's N is used for the
                                    // from-point, a pair's start is shifted by the same amount as
                                    // the previous pass's end, which is the same sample.
                                    // Subtracting the clock makes the wave travel, and younger
                                    // pieces sway less (1 - 0.4 alpha).
                                    double sway = Math.Sin(end.N * 0.28 - clock * 0.007) * size * 0.5 * (1.0 - alpha * 0.4);
                                    double swayStart = Math.Sin(start.N * 0.28 - clock * 0.007) * size * 0.5 * (1.0 - alpha * 0.4);
                                    double fromX = startX + nx * swayStart;
                                    double fromY = startY + ny * swayStart;
                                    double toX = endX + nx * sway;
                                    double toY = endY + ny * sway;
                                    // The same three-layer build as the bangler body: a faint wide
                                    // primary pass, a dark fill at 1.9 radius, and two edges at
                                    // ±0.95 radius, all between the swayed points.
                                    CxSeg(g, primary, bodyAlpha * 0.13, radius * 2.7, fromX, fromY, toX, toY);
                                    CxSeg(g, Color.FromArgb(12, 10, 24), bodyAlpha * 0.9, radius * 1.9, fromX, fromY, toX, toY);
                                    CxNeon(g, primary, bodyAlpha, 0.75, fromX + nx * radius * 0.95, fromY + ny * radius * 0.95, toX + nx * radius * 0.95, toY + ny * radius * 0.95);
                                    CxNeon(g, primary, bodyAlpha, 0.75, fromX - nx * radius * 0.95, fromY - ny * radius * 0.95, toX - nx * radius * 0.95, toY - ny * radius * 0.95);
                                    // Even samples get a scale mark: a 6-step half circle of
                                    // radius 0.6 radius around the swayed end, starting a quarter
                                    // turn (1.5708) off the heading and sweeping π, in primary
                                    // mixed 30% toward white.
                                    if (end.N % 2 == 0)
                                    {
                                        double angle = Math.Atan2(uy, ux);
                                        CxCurve(g, Mix(primary, Color.White, 0.3), bodyAlpha * 0.8, 0.42, 6, closed: false, (double u) => toX + Math.Cos(angle + 1.5708 + u * 3.1416) * radius * 0.6, (double u) => toY + Math.Sin(angle + 1.5708 + u * 3.1416) * radius * 0.6);
                                    }
                                    // Samples with N % 3 == 1 get a pair of spikes pointing out
                                    // and back, from a base at 0.9 radius to a tip at 1.9 radius.
                                    // Samples with N % 8 == 4 get a small dot.
                                    if (end.N % 3 == 1)
                                    {
                                        CxNeonTri(g, secondary, bodyAlpha, 0.55, toX + nx * radius * 0.9 - ux * radius * 0.4, toY + ny * radius * 0.9 - uy * radius * 0.4, toX + nx * radius * 0.9 + ux * radius * 0.4, toY + ny * radius * 0.9 + uy * radius * 0.4, toX + nx * radius * 1.9 - ux * radius * 0.6, toY + ny * radius * 1.9 - uy * radius * 0.6);
                                        CxNeonTri(g, secondary, bodyAlpha, 0.55, toX - nx * radius * 0.9 - ux * radius * 0.4, toY - ny * radius * 0.9 - uy * radius * 0.4, toX - nx * radius * 0.9 + ux * radius * 0.4, toY - ny * radius * 0.9 + uy * radius * 0.4, toX - nx * radius * 1.9 - ux * radius * 0.6, toY - ny * radius * 1.9 - uy * radius * 0.6);
                                    }
                                    if (end.N % 8 == 4)
                                    {
                                        CxDisc(g, secondary, bodyAlpha, toX, toY, radius * 0.15 + 0.3);
                                    }
                                }
                                if (index != 1 || noHead)
                                {
                                    break;
                                }
                                double headDx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X;
                                double headDy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                                double headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                                if (headLen < 2.0)
                                {
                                    headDx = endX - startX;
                                    headDy = endY - startY;
                                    headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                                }
                                headLen += 0.0010;
                                double fwdX = headDx / headLen;
                                double fwdY = headDy / headLen;
                                double sideX = -fwdY;
                                double sideY = fwdX;
                                double headSize = (Settings.Width * 0.45 + 5.0) * 1.45;
                                double headX = history[0].P.X;
                                double headY = history[0].P.Y;
                                double headAlpha = Math.Min(1.0, alpha * 1.5);
                                // The three necks all start from a shared base 1.6 headSize behind
                                // the cursor point, on the body axis.
                                double baseX = headX + fwdX * headSize * -1.6 + sideX * headSize * 0.0;
                                double baseY = headY + fwdY * headSize * -1.6 + sideY * headSize * 0.0;
                                // neck 0, 1 and 2 leave at -0.7, 0 and +0.7 radians from the
                                // heading, which is about 40° apart. Each sways ±0.18 radians with
                                // its own phase, set by + neck.
                                for (int neck = 0; neck < 3; neck++)
                                {
                                    double neckAngle = Math.Atan2(fwdY, fwdX) + (neck - 1) * 0.7 + Math.Sin(clock * 0.004 + neck) * 0.18;
                                    // The middle neck reaches 3.4 headSize and the outer two reach
                                    // 3.0, so the centre head leads.
                                    double reach = headSize * ((neck == 1) ? 3.4 : 3.0);
                                    double tipX = baseX + Math.Cos(neckAngle) * reach;
                                    double tipY = baseY + Math.Sin(neckAngle) * reach;
                                    // bend moves the control point sideways from the neck's
                                    // midpoint by up to ±0.35 headSize. neckX and neckY then trace
                                    // a quadratic Bézier from base (u = 0) through that control
                                    // point to the tip (u = 1).
                                    double bend = Math.Sin(clock * 0.006 + (neck * 2)) * headSize * 0.35;
                                    double midX = (baseX + tipX) * 0.5 - Math.Sin(neckAngle) * bend;
                                    double midY = (baseY + tipY) * 0.5 + Math.Cos(neckAngle) * bend;
                                    Func<double, double> neckX = (double u) => baseX * (1.0 - u) * (1.0 - u) + midX * 2.0 * u * (1.0 - u) + tipX * u * u;
                                    Func<double, double> neckY = (double u) => baseY * (1.0 - u) * (1.0 - u) + midY * 2.0 * u * (1.0 - u) + tipY * u * u;
                                    // Each neck is layered: a wide faint glow of 0.9 headSize, a
                                    // dark core of 0.55 headSize, and two outline curves offset
                                    // ±0.24 headSize across the neck's straight-line direction.
                                    CxCurve(g, primary, headAlpha * 0.15, headSize * 0.9, 12, closed: false, neckX, neckY);
                                    CxCurve(g, Color.FromArgb(12, 10, 24), headAlpha * 0.9, headSize * 0.55, 12, closed: false, neckX, neckY);
                                    CxCurve(g, primary, headAlpha, 0.7, 12, closed: false, (double u) => neckX(u) - Math.Sin(neckAngle) * headSize * 0.24, (double u) => neckY(u) + Math.Cos(neckAngle) * headSize * 0.24);
                                    CxCurve(g, primary, headAlpha, 0.7, 12, closed: false, (double u) => neckX(u) + Math.Sin(neckAngle) * headSize * 0.24, (double u) => neckY(u) - Math.Cos(neckAngle) * headSize * 0.24);
                                    // Each head gets its own frame along its neck's angle, so the
                                    // heads point outward along their necks and not along the
                                    // cursor's heading.
                                    double alongX = Math.Cos(neckAngle);
                                    double alongY = Math.Sin(neckAngle);
                                    double acrossX = -Math.Sin(neckAngle);
                                    double acrossY = Math.Cos(neckAngle);
                                    double scale = headSize * 0.85;
                                    // Each head is a kite with nose at 1.1 × scale ahead, cheeks
                                    // at ±0.5 across and back at 0.4 behind. It is filled as two
                                    // dark triangles and outlined by four neon edges.
                                    CxTri(g, Color.FromArgb(12, 10, 24), headAlpha, tipX + alongX * scale * 1.1, tipY + alongY * scale * 1.1, tipX + acrossX * scale * 0.5, tipY + acrossY * scale * 0.5, tipX - alongX * scale * 0.4, tipY - alongY * scale * 0.4);
                                    CxTri(g, Color.FromArgb(12, 10, 24), headAlpha, tipX + alongX * scale * 1.1, tipY + alongY * scale * 1.1, tipX - acrossX * scale * 0.5, tipY - acrossY * scale * 0.5, tipX - alongX * scale * 0.4, tipY - alongY * scale * 0.4);
                                    CxNeon(g, primary, headAlpha, 0.75, tipX + alongX * scale * 1.1, tipY + alongY * scale * 1.1, tipX + acrossX * scale * 0.5, tipY + acrossY * scale * 0.5);
                                    CxNeon(g, primary, headAlpha, 0.75, tipX + acrossX * scale * 0.5, tipY + acrossY * scale * 0.5, tipX - alongX * scale * 0.4, tipY - alongY * scale * 0.4);
                                    CxNeon(g, primary, headAlpha, 0.75, tipX + alongX * scale * 1.1, tipY + alongY * scale * 1.1, tipX - acrossX * scale * 0.5, tipY - acrossY * scale * 0.5);
                                    CxNeon(g, primary, headAlpha, 0.75, tipX - acrossX * scale * 0.5, tipY - acrossY * scale * 0.5, tipX - alongX * scale * 0.4, tipY - alongY * scale * 0.4);
                                    // For both sides of each head: a swept horn from the cheek
                                    // back to 1.0 behind, an eye glow and tilted eye at (0.3,
                                    // ±0.25) angled 0.3 radians outward, and a small white fang
                                    // near the nose.
                                    for (int side = -1; side <= 1; side += 2)
                                    {
                                        CxNeonTri(g, secondary, headAlpha, 0.55, tipX + acrossX * side * scale * 0.35, tipY + acrossY * side * scale * 0.35, tipX - alongX * scale * 1.0 + acrossX * side * scale * 0.75, tipY - alongY * scale * 1.0 + acrossY * side * scale * 0.75, tipX - alongX * scale * 0.2 + acrossX * side * scale * 0.15, tipY - alongY * scale * 0.2 + acrossY * side * scale * 0.15);
                                        CxDisc(g, secondary, headAlpha * 0.35, tipX + alongX * scale * 0.3 + acrossX * side * scale * 0.25, tipY + alongY * scale * 0.3 + acrossY * side * scale * 0.25, scale * 0.16);
                                        CxEllF(g, secondary, headAlpha, tipX + alongX * scale * 0.3 + acrossX * side * scale * 0.25, tipY + alongY * scale * 0.3 + acrossY * side * scale * 0.25, neckAngle + side * 0.3, scale * 0.13, scale * 0.05);
                                        CxNeonTri(g, Color.White, headAlpha, 0.35, tipX + alongX * scale * 0.85 + acrossX * side * scale * 0.12, tipY + alongY * scale * 0.85 + acrossY * side * scale * 0.12, tipX + alongX * scale * 0.7 + acrossX * side * scale * 0.2, tipY + alongY * scale * 0.7 + acrossY * side * scale * 0.2, tipX + alongX * scale * 0.72 + acrossX * side * scale * 0.04, tipY + alongY * scale * 0.72 + acrossY * side * scale * 0.04);
                                    }
                                }
                                // The base body is painted after all three necks, so its dark disc
                                // covers where the neck roots overlap. A three-sided outline
                                // turning at 0.002 rad/ms goes on top.
                                CxDisc(g, primary, headAlpha * 0.15, baseX, baseY, headSize * 1.0);
                                CxDisc(g, Color.FromArgb(12, 10, 24), headAlpha, baseX, baseY, headSize * 0.6);
                                CxRing(g, primary, headAlpha, 0.75, baseX, baseY, headSize * 0.6);
                                CxNeonPoly(g, secondary, headAlpha, 0.55, baseX, baseY, 3, headSize * 0.35, clock * 0.002);
                                break;
                            }
                        case "bbat":
                            {
                                double arc = trArc[index - 1];
                                double size = (Settings.Width * 0.45 + 5.0) * 1.45;
                                double dirX = endX - history[Math.Min(history.Count - 1, index + 4)].P.X;
                                double dirY = endY - history[Math.Min(history.Count - 1, index + 4)].P.Y;
                                double dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                                if (dirLen < 1.5)
                                {
                                    dirX = endX - startX;
                                    dirY = endY - startY;
                                    dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                                }
                                dirLen += 0.0010;
                                double ux = dirX / dirLen;
                                double uy = dirY / dirLen;
                                double nx = -uy;
                                double ny = ux;
                                double fade = 1.0 - alpha;
                                // The bat body starts at the same size × 1.6 threshold as the
                                // hydra. Its opacity is alpha × grow, without the 1.3 boost the
                                // other bodies get.
                                if (arc > size * 1.6)
                                {
                                    double grow = Math.Min(1.0, (arc - size * 1.6) / size);
                                    double bodyAlpha = alpha * grow;
                                    // Every fifth sample sends an echo arc behind end, centred on
                                    // the backward direction (heading + π) and spanning 1.6
                                    // radians. Its radius grows from 0.4 size to 2.6 size as fade
                                    // rises, so older echoes are wider.
                                    if (end.N % 5 == 0)
                                    {
                                        double echoRadius = size * (0.4 + fade * 2.2);
                                        double echoAngle = Math.Atan2(uy, ux);
                                        CxCurve(g, secondary, bodyAlpha, 0.75, 10, closed: false, (double u) => endX + Math.Cos(echoAngle + 3.1416 + (u - 0.5) * 1.6) * echoRadius, (double u) => endY + Math.Sin(echoAngle + 3.1416 + (u - 0.5) * 1.6) * echoRadius);
                                    }
                                    // Two broad, very faint passes, primary then secondary, whose
                                    // widths scale with 0.3 + alpha, topped by a thin 0.55-wide
                                    // line.
                                    CxSeg(g, primary, bodyAlpha * 0.12, size * 0.9 * (0.3 + alpha), startX, startY, endX, endY);
                                    CxSeg(g, secondary, bodyAlpha * 0.08, size * 1.6 * (0.3 + alpha), startX, startY, endX, endY);
                                    CxSeg(g, primary, bodyAlpha * 0.6, 0.55, startX, startY, endX, endY);
                                    // One sample in thirteen (N % 13 == 6) carries a small bat,
                                    // placed sideways by sin(N) × 2.2 size. The fade term is
                                    // subtracted from y, so the bat rises up the screen as it
                                    // fades.
                                    if (end.N % 13 == 6)
                                    {
                                        double batX = endX + nx * Math.Sin(end.N) * size * 2.2;
                                        double batY = endY + ny * Math.Sin(end.N) * size * 2.2 - fade * size * 1.5;
                                        // flapT is |sin| remapped to 0.4–1.0, so both wing tips
                                        // lift between 0.4 and 1.0 of batSize above the body. Each
                                        // wing is one triangle mirrored across x.
                                        double flapT = 0.4 + 0.6 * Math.Abs(Math.Sin(clock * 0.03 + end.N));
                                        double batSize = size * 0.35;
                                        CxTri(g, primary, bodyAlpha, batX, batY, batX - batSize * 1.6, batY - batSize * flapT, batX - batSize * 0.7, batY + batSize * 0.2);
                                        CxTri(g, primary, bodyAlpha, batX, batY, batX + batSize * 1.6, batY - batSize * flapT, batX + batSize * 0.7, batY + batSize * 0.2);
                                        CxDisc(g, primary, bodyAlpha, batX, batY, batSize * 0.3);
                                    }
                                    // Samples with N % 4 == 2 get a twinkling dot thrown sideways
                                    // by sin(N × 2.3) × 1.6 size.
                                    if (end.N % 4 == 2)
                                    {
                                        CxDisc(g, secondary, bodyAlpha * (0.5 + 0.5 * Math.Sin(clock * 0.02 + end.N)), endX + nx * Math.Sin(end.N * 2.3) * size * 1.6, endY + ny * Math.Sin(end.N * 2.3) * size * 1.6, 0.55);
                                    }
                                }
                                if (index != 1 || noHead)
                                {
                                    break;
                                }
                                double headDx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X;
                                double headDy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                                double headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                                if (headLen < 2.0)
                                {
                                    headDx = endX - startX;
                                    headDy = endY - startY;
                                    headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                                }
                                headLen += 0.0010;
                                double fwdX = headDx / headLen;
                                double fwdY = headDy / headLen;
                                double sideX = -fwdY;
                                double sideY = fwdX;
                                double headSize = (Settings.Width * 0.45 + 5.0) * 1.45;
                                double headX = history[0].P.X;
                                double headY = history[0].P.Y;
                                double headAlpha = Math.Min(1.0, alpha * 1.5);
                                // flap runs 0–1 at 0.02 rad/ms, about one beat every 314 ms, and
                                // drives both wings together.
                                double flap = 0.5 + 0.5 * Math.Sin(clock * 0.02);
                                // Left wing, +side. The shoulder sits at (-0.4, 0.3) in (forward,
                                // side) headSize units, and the wing root at (-1.6, 0.15) closes
                                // the membrane back onto the body.
                                double leftShoulderX = headX + fwdX * headSize * -0.4 + sideX * headSize * 0.3;
                                double leftShoulderY = headY + fwdY * headSize * -0.4 + sideY * headSize * 0.3;
                                // The lift angle runs from 1.0 to 1.5 radians. The elbow sits at
                                // shoulder + (fwd × cos × 0.3 + side × sin) × 1.4 headSize. At
                                // flap 0 that offset is (0.227, 1.178) headSize; at flap 1 it is
                                // about (0.030, 1.397), so the arm swings out sideways.
                                double leftLift = 1.0 * (1.0 + 0.5 * flap);
                                double leftElbowX = leftShoulderX + (fwdX * Math.Cos(leftLift) * 0.3 + sideX * Math.Sin(leftLift)) * headSize * 1.4;
                                double leftElbowY = leftShoulderY + (fwdY * Math.Cos(leftLift) * 0.3 + sideY * Math.Sin(leftLift)) * headSize * 1.4;
                                // The four finger tips fan from the elbow at forward 0.6, -0.4,
                                // -1.4 and -2.0 headSize. Their sideways reach of 1.4, 1.9, 1.5
                                // and 0.7 is scaled by 0.5 + 0.5 flap, so the wing spreads fully
                                // at flap 1 and half at flap 0.
                                double leftTip0X = leftElbowX + (fwdX * 0.6 + sideX * 1.0 * 1.4 * (0.5 + 0.5 * flap)) * headSize;
                                double leftTip0Y = leftElbowY + (fwdY * 0.6 + sideY * 1.0 * 1.4 * (0.5 + 0.5 * flap)) * headSize;
                                double leftTip1X = leftElbowX + (-fwdX * 0.4 + sideX * 1.0 * 1.9 * (0.5 + 0.5 * flap)) * headSize;
                                double leftTip1Y = leftElbowY + (-fwdY * 0.4 + sideY * 1.0 * 1.9 * (0.5 + 0.5 * flap)) * headSize;
                                double leftTip2X = leftElbowX + (-fwdX * 1.4 + sideX * 1.0 * 1.5 * (0.5 + 0.5 * flap)) * headSize;
                                double leftTip2Y = leftElbowY + (-fwdY * 1.4 + sideY * 1.0 * 1.5 * (0.5 + 0.5 * flap)) * headSize;
                                double leftTip3X = leftElbowX + (-fwdX * 2.0 + sideX * 1.0 * 0.7 * (0.5 + 0.5 * flap)) * headSize;
                                double leftTip3Y = leftElbowY + (-fwdY * 2.0 + sideY * 1.0 * 0.7 * (0.5 + 0.5 * flap)) * headSize;
                                double leftRootX = headX + fwdX * headSize * -1.6 + sideX * headSize * 0.15;
                                double leftRootY = headY + fwdY * headSize * -1.6 + sideY * headSize * 0.15;
                                // Six dark triangles fill the membrane between shoulder, elbow,
                                // the four tips and the root. Two faint primary triangles tint it
                                // before the bones are drawn over.
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, leftShoulderX, leftShoulderY, leftElbowX, leftElbowY, leftTip0X, leftTip0Y);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, leftElbowX, leftElbowY, leftTip0X, leftTip0Y, leftTip1X, leftTip1Y);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, leftElbowX, leftElbowY, leftTip1X, leftTip1Y, leftTip2X, leftTip2Y);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, leftElbowX, leftElbowY, leftTip2X, leftTip2Y, leftTip3X, leftTip3Y);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, leftShoulderX, leftShoulderY, leftElbowX, leftElbowY, leftTip3X, leftTip3Y);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, leftShoulderX, leftShoulderY, leftTip3X, leftTip3Y, leftRootX, leftRootY);
                                CxTri(g, primary, headAlpha * 0.12, leftElbowX, leftElbowY, leftTip0X, leftTip0Y, leftTip3X, leftTip3Y);
                                CxTri(g, primary, headAlpha * 0.12, leftShoulderX, leftShoulderY, leftTip3X, leftTip3Y, leftRootX, leftRootY);
                                // Bones run from shoulder to elbow (0.9 wide) and from the elbow
                                // to each tip. The tip bones get thinner, 0.75 then 0.63.
                                CxNeon(g, primary, headAlpha, 0.9, leftShoulderX, leftShoulderY, leftElbowX, leftElbowY);
                                CxNeon(g, primary, headAlpha, 0.75, leftElbowX, leftElbowY, leftTip0X, leftTip0Y);
                                CxNeon(g, primary, headAlpha, 0.63, leftElbowX, leftElbowY, leftTip1X, leftTip1Y);
                                CxNeon(g, primary, headAlpha, 0.63, leftElbowX, leftElbowY, leftTip2X, leftTip2Y);
                                CxNeon(g, primary, headAlpha, 0.63, leftElbowX, leftElbowY, leftTip3X, leftTip3Y);
                                CxDisc(g, secondary, headAlpha, leftElbowX, leftElbowY, 0.7);
                                CxNeonTri(g, secondary, headAlpha, 0.42, leftElbowX, leftElbowY, leftElbowX + fwdX * headSize * 0.35, leftElbowY + fwdY * headSize * 0.35, leftElbowX + sideX * 1.0 * headSize * 0.12, leftElbowY + sideY * 1.0 * headSize * 0.12);
                                // Each trailing edge between neighbouring tips is a curve bowed
                                // 35% of the way toward the elbow at its middle. The last edge,
                                // tip 3 to root, bows 30% toward the shoulder. This gives the
                                // scalloped wing edge.
                                CxCurve(g, Mix(primary, secondary, 0.3), headAlpha * 0.9, 0.55, 6, closed: false, (double u) => leftTip0X + (leftTip1X - leftTip0X) * u + (leftElbowX - (leftTip0X + leftTip1X) * 0.5) * 0.35 * Math.Sin(u * 3.1416), (double u) => leftTip0Y + (leftTip1Y - leftTip0Y) * u + (leftElbowY - (leftTip0Y + leftTip1Y) * 0.5) * 0.35 * Math.Sin(u * 3.1416));
                                CxCurve(g, Mix(primary, secondary, 0.3), headAlpha * 0.9, 0.55, 6, closed: false, (double u) => leftTip1X + (leftTip2X - leftTip1X) * u + (leftElbowX - (leftTip1X + leftTip2X) * 0.5) * 0.35 * Math.Sin(u * 3.1416), (double u) => leftTip1Y + (leftTip2Y - leftTip1Y) * u + (leftElbowY - (leftTip1Y + leftTip2Y) * 0.5) * 0.35 * Math.Sin(u * 3.1416));
                                CxCurve(g, Mix(primary, secondary, 0.3), headAlpha * 0.9, 0.55, 6, closed: false, (double u) => leftTip2X + (leftTip3X - leftTip2X) * u + (leftElbowX - (leftTip2X + leftTip3X) * 0.5) * 0.35 * Math.Sin(u * 3.1416), (double u) => leftTip2Y + (leftTip3Y - leftTip2Y) * u + (leftElbowY - (leftTip2Y + leftTip3Y) * 0.5) * 0.35 * Math.Sin(u * 3.1416));
                                CxCurve(g, Mix(primary, secondary, 0.3), headAlpha * 0.9, 0.55, 6, closed: false, (double u) => leftTip3X + (leftRootX - leftTip3X) * u + (leftShoulderX - (leftTip3X + leftRootX) * 0.5) * 0.3 * Math.Sin(u * 3.1416), (double u) => leftTip3Y + (leftRootY - leftTip3Y) * u + (leftShoulderY - (leftTip3Y + leftRootY) * 0.5) * 0.3 * Math.Sin(u * 3.1416));
                                // The right wing repeats the left with side negated. Since
                                // sin(-lift) = -sin(lift) and cos is unchanged, its elbow and tips
                                // are exact mirror images across the heading.
                                double rightShoulderX = headX + fwdX * headSize * -0.4 + sideX * headSize * -0.3;
                                double rightShoulderY = headY + fwdY * headSize * -0.4 + sideY * headSize * -0.3;
                                double rightLift = -1.0 * (1.0 + 0.5 * flap);
                                double rightElbowX = rightShoulderX + (fwdX * Math.Cos(rightLift) * 0.3 + sideX * Math.Sin(rightLift)) * headSize * 1.4;
                                double rightElbowY = rightShoulderY + (fwdY * Math.Cos(rightLift) * 0.3 + sideY * Math.Sin(rightLift)) * headSize * 1.4;
                                double rightTip0X = rightElbowX + (fwdX * 0.6 + sideX * -1.0 * 1.4 * (0.5 + 0.5 * flap)) * headSize;
                                double rightTip0Y = rightElbowY + (fwdY * 0.6 + sideY * -1.0 * 1.4 * (0.5 + 0.5 * flap)) * headSize;
                                double rightTip1X = rightElbowX + (-fwdX * 0.4 + sideX * -1.0 * 1.9 * (0.5 + 0.5 * flap)) * headSize;
                                double rightTip1Y = rightElbowY + (-fwdY * 0.4 + sideY * -1.0 * 1.9 * (0.5 + 0.5 * flap)) * headSize;
                                double rightTip2X = rightElbowX + (-fwdX * 1.4 + sideX * -1.0 * 1.5 * (0.5 + 0.5 * flap)) * headSize;
                                double rightTip2Y = rightElbowY + (-fwdY * 1.4 + sideY * -1.0 * 1.5 * (0.5 + 0.5 * flap)) * headSize;
                                double rightTip3X = rightElbowX + (-fwdX * 2.0 + sideX * -1.0 * 0.7 * (0.5 + 0.5 * flap)) * headSize;
                                double rightTip3Y = rightElbowY + (-fwdY * 2.0 + sideY * -1.0 * 0.7 * (0.5 + 0.5 * flap)) * headSize;
                                double rightRootX = headX + fwdX * headSize * -1.6 + sideX * headSize * -0.15;
                                double rightRootY = headY + fwdY * headSize * -1.6 + sideY * headSize * -0.15;
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, rightShoulderX, rightShoulderY, rightElbowX, rightElbowY, rightTip0X, rightTip0Y);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, rightElbowX, rightElbowY, rightTip0X, rightTip0Y, rightTip1X, rightTip1Y);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, rightElbowX, rightElbowY, rightTip1X, rightTip1Y, rightTip2X, rightTip2Y);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, rightElbowX, rightElbowY, rightTip2X, rightTip2Y, rightTip3X, rightTip3Y);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, rightShoulderX, rightShoulderY, rightElbowX, rightElbowY, rightTip3X, rightTip3Y);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, rightShoulderX, rightShoulderY, rightTip3X, rightTip3Y, rightRootX, rightRootY);
                                CxTri(g, primary, headAlpha * 0.12, rightElbowX, rightElbowY, rightTip0X, rightTip0Y, rightTip3X, rightTip3Y);
                                CxTri(g, primary, headAlpha * 0.12, rightShoulderX, rightShoulderY, rightTip3X, rightTip3Y, rightRootX, rightRootY);
                                CxNeon(g, primary, headAlpha, 0.9, rightShoulderX, rightShoulderY, rightElbowX, rightElbowY);
                                CxNeon(g, primary, headAlpha, 0.75, rightElbowX, rightElbowY, rightTip0X, rightTip0Y);
                                CxNeon(g, primary, headAlpha, 0.63, rightElbowX, rightElbowY, rightTip1X, rightTip1Y);
                                CxNeon(g, primary, headAlpha, 0.63, rightElbowX, rightElbowY, rightTip2X, rightTip2Y);
                                CxNeon(g, primary, headAlpha, 0.63, rightElbowX, rightElbowY, rightTip3X, rightTip3Y);
                                CxDisc(g, secondary, headAlpha, rightElbowX, rightElbowY, 0.7);
                                CxNeonTri(g, secondary, headAlpha, 0.42, rightElbowX, rightElbowY, rightElbowX + fwdX * headSize * 0.35, rightElbowY + fwdY * headSize * 0.35, rightElbowX + sideX * -1.0 * headSize * 0.12, rightElbowY + sideY * -1.0 * headSize * 0.12);
                                CxCurve(g, Mix(primary, secondary, 0.3), headAlpha * 0.9, 0.55, 6, closed: false, (double u) => rightTip0X + (rightTip1X - rightTip0X) * u + (rightElbowX - (rightTip0X + rightTip1X) * 0.5) * 0.35 * Math.Sin(u * 3.1416), (double u) => rightTip0Y + (rightTip1Y - rightTip0Y) * u + (rightElbowY - (rightTip0Y + rightTip1Y) * 0.5) * 0.35 * Math.Sin(u * 3.1416));
                                CxCurve(g, Mix(primary, secondary, 0.3), headAlpha * 0.9, 0.55, 6, closed: false, (double u) => rightTip1X + (rightTip2X - rightTip1X) * u + (rightElbowX - (rightTip1X + rightTip2X) * 0.5) * 0.35 * Math.Sin(u * 3.1416), (double u) => rightTip1Y + (rightTip2Y - rightTip1Y) * u + (rightElbowY - (rightTip1Y + rightTip2Y) * 0.5) * 0.35 * Math.Sin(u * 3.1416));
                                CxCurve(g, Mix(primary, secondary, 0.3), headAlpha * 0.9, 0.55, 6, closed: false, (double u) => rightTip2X + (rightTip3X - rightTip2X) * u + (rightElbowX - (rightTip2X + rightTip3X) * 0.5) * 0.35 * Math.Sin(u * 3.1416), (double u) => rightTip2Y + (rightTip3Y - rightTip2Y) * u + (rightElbowY - (rightTip2Y + rightTip3Y) * 0.5) * 0.35 * Math.Sin(u * 3.1416));
                                CxCurve(g, Mix(primary, secondary, 0.3), headAlpha * 0.9, 0.55, 6, closed: false, (double u) => rightTip3X + (rightRootX - rightTip3X) * u + (rightShoulderX - (rightTip3X + rightRootX) * 0.5) * 0.3 * Math.Sin(u * 3.1416), (double u) => rightTip3Y + (rightRootY - rightTip3Y) * u + (rightShoulderY - (rightTip3Y + rightRootY) * 0.5) * 0.3 * Math.Sin(u * 3.1416));
                                // The body is a dark ellipse with a primary outline, centred 0.8
                                // headSize behind the cursor and turned to the heading. Its two
                                // radii are 0.9 and 0.38 headSize.
                                CxEllF(g, Color.FromArgb(12, 10, 24), headAlpha, headX + fwdX * headSize * -0.8 + sideX * headSize * 0.0, headY + fwdY * headSize * -0.8 + sideY * headSize * 0.0, Math.Atan2(fwdY, fwdX), headSize * 0.9, headSize * 0.38);
                                CxEllS(g, primary, headAlpha, 0.7, headX + fwdX * headSize * -0.8 + sideX * headSize * 0.0, headY + fwdY * headSize * -0.8 + sideY * headSize * 0.0, Math.Atan2(fwdY, fwdX), headSize * 0.9, headSize * 0.38);
                                // Five short slanted stripes across the body, 0.25 headSize apart,
                                // from forward -0.4 to -1.55.
                                CxSeg(g, primary, headAlpha * 0.5, 0.35, headX + fwdX * headSize * -0.4 + sideX * headSize * 0.15, headY + fwdY * headSize * -0.4 + sideY * headSize * 0.15, headX + fwdX * headSize * -0.55 + sideX * headSize * -0.15, headY + fwdY * headSize * -0.55 + sideY * headSize * -0.15);
                                CxSeg(g, primary, headAlpha * 0.5, 0.35, headX + fwdX * headSize * -0.65 + sideX * headSize * 0.15, headY + fwdY * headSize * -0.65 + sideY * headSize * 0.15, headX + fwdX * headSize * -0.8 + sideX * headSize * -0.15, headY + fwdY * headSize * -0.8 + sideY * headSize * -0.15);
                                CxSeg(g, primary, headAlpha * 0.5, 0.35, headX + fwdX * headSize * -0.9 + sideX * headSize * 0.15, headY + fwdY * headSize * -0.9 + sideY * headSize * 0.15, headX + fwdX * headSize * -1.05 + sideX * headSize * -0.15, headY + fwdY * headSize * -1.05 + sideY * headSize * -0.15);
                                CxSeg(g, primary, headAlpha * 0.5, 0.35, headX + fwdX * headSize * -1.15 + sideX * headSize * 0.15, headY + fwdY * headSize * -1.15 + sideY * headSize * 0.15, headX + fwdX * headSize * -1.3 + sideX * headSize * -0.15, headY + fwdY * headSize * -1.3 + sideY * headSize * -0.15);
                                CxSeg(g, primary, headAlpha * 0.5, 0.35, headX + fwdX * headSize * -1.4 + sideX * headSize * 0.15, headY + fwdY * headSize * -1.4 + sideY * headSize * 0.15, headX + fwdX * headSize * -1.55 + sideX * headSize * -0.15, headY + fwdY * headSize * -1.55 + sideY * headSize * -0.15);
                                // Ears on both sides: a dark triangle, then its neon outline, then
                                // a faint secondary inner triangle.
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha, headX + fwdX * headSize * 0.15 + sideX * headSize * 0.12, headY + fwdY * headSize * 0.15 + sideY * headSize * 0.12, headX + fwdX * headSize * -0.2 + sideX * headSize * 0.75, headY + fwdY * headSize * -0.2 + sideY * headSize * 0.75, headX + fwdX * headSize * -0.15 + sideX * headSize * 0.25, headY + fwdY * headSize * -0.15 + sideY * headSize * 0.25);
                                CxNeonTri(g, primary, headAlpha, 0.63, headX + fwdX * headSize * 0.15 + sideX * headSize * 0.12, headY + fwdY * headSize * 0.15 + sideY * headSize * 0.12, headX + fwdX * headSize * -0.2 + sideX * headSize * 0.75, headY + fwdY * headSize * -0.2 + sideY * headSize * 0.75, headX + fwdX * headSize * -0.15 + sideX * headSize * 0.25, headY + fwdY * headSize * -0.15 + sideY * headSize * 0.25);
                                CxTri(g, secondary, headAlpha * 0.3, headX + fwdX * headSize * 0.05 + sideX * headSize * 0.18, headY + fwdY * headSize * 0.05 + sideY * headSize * 0.18, headX + fwdX * headSize * -0.15 + sideX * headSize * 0.55, headY + fwdY * headSize * -0.15 + sideY * headSize * 0.55, headX + fwdX * headSize * -0.1 + sideX * headSize * 0.25, headY + fwdY * headSize * -0.1 + sideY * headSize * 0.25);
                                CxTri(g, Color.FromArgb(12, 10, 24), headAlpha, headX + fwdX * headSize * 0.15 + sideX * headSize * -0.12, headY + fwdY * headSize * 0.15 + sideY * headSize * -0.12, headX + fwdX * headSize * -0.2 + sideX * headSize * -0.75, headY + fwdY * headSize * -0.2 + sideY * headSize * -0.75, headX + fwdX * headSize * -0.15 + sideX * headSize * -0.25, headY + fwdY * headSize * -0.15 + sideY * headSize * -0.25);
                                CxNeonTri(g, primary, headAlpha, 0.63, headX + fwdX * headSize * 0.15 + sideX * headSize * -0.12, headY + fwdY * headSize * 0.15 + sideY * headSize * -0.12, headX + fwdX * headSize * -0.2 + sideX * headSize * -0.75, headY + fwdY * headSize * -0.2 + sideY * headSize * -0.75, headX + fwdX * headSize * -0.15 + sideX * headSize * -0.25, headY + fwdY * headSize * -0.15 + sideY * headSize * -0.25);
                                CxTri(g, secondary, headAlpha * 0.3, headX + fwdX * headSize * 0.05 + sideX * headSize * -0.18, headY + fwdY * headSize * 0.05 + sideY * headSize * -0.18, headX + fwdX * headSize * -0.15 + sideX * headSize * -0.55, headY + fwdY * headSize * -0.15 + sideY * headSize * -0.55, headX + fwdX * headSize * -0.1 + sideX * headSize * -0.25, headY + fwdY * headSize * -0.1 + sideY * headSize * -0.25);
                                // The head ellipse at forward 0.1 is drawn after the body and ears
                                // so it covers their bases. The fixed red eyes and two white fangs
                                // at forward 0.42–0.55 go on top.
                                CxEllF(g, Color.FromArgb(12, 10, 24), headAlpha, headX + fwdX * headSize * 0.1 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.1 + sideY * headSize * 0.0, Math.Atan2(fwdY, fwdX), headSize * 0.4, headSize * 0.33);
                                CxEllS(g, primary, headAlpha, 0.7, headX + fwdX * headSize * 0.1 + sideX * headSize * 0.0, headY + fwdY * headSize * 0.1 + sideY * headSize * 0.0, Math.Atan2(fwdY, fwdX), headSize * 0.4, headSize * 0.33);
                                CxDisc(g, Color.FromArgb(239, 68, 68), headAlpha, headX + fwdX * headSize * 0.2 + sideX * headSize * 0.13, headY + fwdY * headSize * 0.2 + sideY * headSize * 0.13, headSize * 0.06 + 0.15);
                                CxDisc(g, Color.FromArgb(239, 68, 68), headAlpha, headX + fwdX * headSize * 0.2 + sideX * headSize * -0.13, headY + fwdY * headSize * 0.2 + sideY * headSize * -0.13, headSize * 0.06 + 0.15);
                                CxNeonTri(g, Color.White, headAlpha, 0.35, headX + fwdX * headSize * 0.42 + sideX * headSize * 0.08, headY + fwdY * headSize * 0.42 + sideY * headSize * 0.08, headX + fwdX * headSize * 0.42 + sideX * headSize * 0.02, headY + fwdY * headSize * 0.42 + sideY * headSize * 0.02, headX + fwdX * headSize * 0.55 + sideX * headSize * 0.05, headY + fwdY * headSize * 0.55 + sideY * headSize * 0.05);
                                CxNeonTri(g, Color.White, headAlpha, 0.35, headX + fwdX * headSize * 0.42 + sideX * headSize * -0.08, headY + fwdY * headSize * 0.42 + sideY * headSize * -0.08, headX + fwdX * headSize * 0.42 + sideX * headSize * -0.02, headY + fwdY * headSize * 0.42 + sideY * headSize * -0.02, headX + fwdX * headSize * 0.55 + sideX * headSize * -0.05, headY + fwdY * headSize * 0.55 + sideY * headSize * -0.05);
                                break;
                            }
                        case "bworm":
                            {
                                double arc = trArc[index - 1];
                                double size = (Settings.Width * 0.45 + 5.0) * 1.45;
                                double dirX = endX - history[Math.Min(history.Count - 1, index + 4)].P.X;
                                double dirY = endY - history[Math.Min(history.Count - 1, index + 4)].P.Y;
                                double dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                                if (dirLen < 1.5)
                                {
                                    dirX = endX - startX;
                                    dirY = endY - startY;
                                    dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                                }
                                dirLen += 0.0010;
                                double ux = dirX / dirLen;
                                double uy = dirY / dirLen;
                                double nx = -uy;
                                double ny = ux;
                                double fade = 1.0 - alpha;
                                // The worm body starts earliest, at size × 0.9, and fades in over
                                // one more size like the others. Its radius shrinks from 0.95 size
                                // to 0.19 size as alpha falls.
                                if (arc > size * 0.9)
                                {
                                    double grow = Math.Min(1.0, (arc - size * 0.9) / size);
                                    double bodyAlpha = Math.Min(1.0, alpha * 1.3) * grow;
                                    double radius = size * 0.95 * (0.2 + 0.8 * alpha);
                                    // Same three-layer build as the bangler: faint wide glow, dark
                                    // fill, and two edges at ±0.95 radius along the normal.
                                    CxSeg(g, primary, bodyAlpha * 0.1, radius * 2.5, startX, startY, endX, endY);
                                    CxSeg(g, Color.FromArgb(12, 10, 24), bodyAlpha * 0.92, radius * 1.9, startX, startY, endX, endY);
                                    CxNeon(g, primary, bodyAlpha, 0.7, startX + nx * radius * 0.95, startY + ny * radius * 0.95, endX + nx * radius * 0.95, endY + ny * radius * 0.95);
                                    CxNeon(g, primary, bodyAlpha, 0.7, startX - nx * radius * 0.95, startY - ny * radius * 0.95, endX - nx * radius * 0.95, endY - ny * radius * 0.95);
                                    // Even samples get a ring segment: an outline ellipse at end
                                    // with radii 0.3 and 0.95 of radius turned to the heading,
                                    // plus a second ellipse just behind it whose opacity pulses.
                                    if (end.N % 2 == 0)
                                    {
                                        double angle = Math.Atan2(uy, ux);
                                        CxEllS(g, primary, bodyAlpha * 0.8, 0.63, endX, endY, angle, radius * 0.3, radius * 0.95);
                                        // Raising the clipped sine to the fourth power makes the
                                        // pulse spike briefly. A sine of 1 gives 1.0, a sine of
                                        // 0.7 gives about 0.47, and any negative sine rests at the
                                        // 0.3 floor.
                                        CxEllS(g, secondary, bodyAlpha * (0.3 + 0.7 * Math.Pow(Math.Max(0.0, Math.Sin(end.N * 0.3 + clock * 0.01)), 4.0)), 0.5, endX - ux * radius * 0.2, endY - uy * radius * 0.2, angle, radius * 0.2, radius * 0.85);
                                        // Short bristles stick out from both edges, from 0.95 to
                                        // 1.25 radius and angled 0.2 radius back along the
                                        // heading.
                                        for (int side = -1; side <= 1; side += 2)
                                        {
                                            CxSeg(g, primary, bodyAlpha * 0.7, 0.42, endX + nx * side * radius * 0.95, endY + ny * side * radius * 0.95, endX + nx * side * radius * 1.25 - ux * radius * 0.2, endY + ny * side * radius * 1.25 - uy * radius * 0.2);
                                        }
                                    }
                                    // Every ninth sample drops a five-sided gem flung sideways by
                                    // sin(N × 1.9) × 2.4 size. It sinks down the screen by fade ×
                                    // 1.2 size and turns at 0.003 rad/ms from a start angle set by
                                    // N.
                                    if (end.N % 9 == 0)
                                    {
                                        double gemX = endX + nx * Math.Sin(end.N * 1.9) * size * 2.4;
                                        double gemY = endY + ny * Math.Sin(end.N * 1.9) * size * 2.4 + fade * size * 1.2;
                                        double gemSize = size * (0.18 + 0.15 * Hh(end.N, 3.0));
                                        CxNeonPoly(g, secondary, bodyAlpha, 0.55, gemX, gemY, 5, gemSize, clock * 0.003 + end.N);
                                        CxDisc(g, Color.FromArgb(12, 10, 24), bodyAlpha * 0.8, gemX, gemY, gemSize * 0.7);
                                    }
                                }
                                if (index != 1 || noHead)
                                {
                                    break;
                                }
                                double headDx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X;
                                double headDy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                                double headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                                if (headLen < 2.0)
                                {
                                    headDx = endX - startX;
                                    headDy = endY - startY;
                                    headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                                }
                                headLen += 0.0010;
                                double fwdX = headDx / headLen;
                                double fwdY = headDy / headLen;
                                double sideX = -fwdY;
                                double sideY = fwdX;
                                double headSize = (Settings.Width * 0.45 + 5.0) * 1.45;
                                double headX = history[0].P.X;
                                double headY = history[0].P.Y;
                                double headAlpha = Math.Min(1.0, alpha * 1.5);
                                // The maw centre is 0.2 headSize behind the cursor. A faint 1.7
                                // headSize glow and a dark 1.0 headSize disc with a ring frame the
                                // teeth.
                                double mawX = headX + fwdX * headSize * -0.2 + sideX * headSize * 0.0;
                                double mawY = headY + fwdY * headSize * -0.2 + sideY * headSize * 0.0;
                                CxDisc(g, primary, headAlpha * 0.12, mawX, mawY, headSize * 1.7);
                                CxDisc(g, Color.FromArgb(12, 10, 24), headAlpha, mawX, mawY, headSize * 1.0);
                                CxRing(g, primary, headAlpha, 0.9, mawX, mawY, headSize * 1.0);
                                // The outer ring holds 16 white teeth, 0.3927 ≈ 2π / 16 radians
                                // apart, turning forward at 0.002 rad/ms. Each tooth's base spans
                                // ±0.09 headSize tangentially at radius 0.95 and its tip points
                                // inward to 0.73.
                                for (int tooth = 0; tooth < 16; tooth++)
                                {
                                    double toothAngle = clock * 0.002 + tooth * 0.3927;
                                    double cosA = Math.Cos(toothAngle);
                                    double sinA = Math.Sin(toothAngle);
                                    CxNeonTri(g, Color.White, headAlpha, 0.42, mawX + (cosA * 0.95 - sinA * 0.09) * headSize, mawY + (sinA * 0.95 + cosA * 0.09) * headSize, mawX + (cosA * 0.95 + sinA * 0.09) * headSize, mawY + (sinA * 0.95 - cosA * 0.09) * headSize, mawX + cosA * headSize * 0.73, mawY + sinA * headSize * 0.73);
                                }
                                // The middle ring holds 12 secondary teeth, 2π / 12 apart, from
                                // radius 0.7 to 0.48. It turns the opposite way at 0.003 rad/ms,
                                // so the neighbouring rings grind against each other.
                                for (int tooth = 0; tooth < 12; tooth++)
                                {
                                    double toothAngle = clock * -0.003 + tooth * 0.5236;
                                    double cosA = Math.Cos(toothAngle);
                                    double sinA = Math.Sin(toothAngle);
                                    CxNeonTri(g, secondary, headAlpha, 0.42, mawX + (cosA * 0.7 - sinA * 0.09) * headSize, mawY + (sinA * 0.7 + cosA * 0.09) * headSize, mawX + (cosA * 0.7 + sinA * 0.09) * headSize, mawY + (sinA * 0.7 - cosA * 0.09) * headSize, mawX + cosA * headSize * 0.48, mawY + sinA * headSize * 0.48);
                                }
                                // The inner ring holds 9 white teeth, 2π / 9 apart, from 0.46 to
                                // 0.24, turning forward fastest at 0.004 rad/ms.
                                for (int tooth = 0; tooth < 9; tooth++)
                                {
                                    double toothAngle = clock * 0.004 + tooth * 0.698133;
                                    double cosA = Math.Cos(toothAngle);
                                    double sinA = Math.Sin(toothAngle);
                                    CxNeonTri(g, Color.White, headAlpha, 0.42, mawX + (cosA * 0.46 - sinA * 0.09) * headSize, mawY + (sinA * 0.46 + cosA * 0.09) * headSize, mawX + (cosA * 0.46 + sinA * 0.09) * headSize, mawY + (sinA * 0.46 - cosA * 0.09) * headSize, mawX + cosA * headSize * 0.24, mawY + sinA * headSize * 0.24);
                                }
                                // A 30-step spiral at the throat turns through 12.6 radians, about
                                // two full turns, while its radius shrinks from 0.25 headSize to 0
                                // as u goes from 0 to 1. It rotates with the clock.
                                CxCurve(g, secondary, headAlpha, 0.63, 30, closed: false, (double u) => mawX + Math.Cos(clock * 0.006 + u * 12.6) * headSize * 0.25 * (1.0 - u), (double u) => mawY + Math.Sin(clock * 0.006 + u * 12.6) * headSize * 0.25 * (1.0 - u));
                                CxDisc(g, secondary, headAlpha * 0.5, mawX, mawY, headSize * 0.08);
                                break;
                            }
                    }
                }
            }
        }
    }
}
