/*
 * Renders the "dsolar" cursor trail on a Graphics surface. The trail has neon twin rails that
 * follow the recorded pointer path, a rayed tail on the first segment drawn, and a winged head
 * with a timed flame at history[0]. A single method walks the point list from its last entry
 * toward index 0. It fades each segment by age and draws the body per segment, the tail on the
 * first segment visited and the head on the last. Small helper objects receive the anchor, the
 * shared clock and derived frame vectors, and their members go to the Cx calls as Func<double,
 * double> curves. Later calls paint over earlier ones, so call order sets layering.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Media;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System.Drawing.Imaging;
using Microsoft.Win32;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Draws one frame of the trail from history, where index 0 is the point the head is drawn
        /// at. Each PointAge supplies a position P, a Stopwatch-tick Time and an integer N that the
        /// code uses to pick pattern gaps and animation phases.
        /// </summary>
        private void DrawTrailList_25(Graphics g, List<Overlay.PointAge> history)
        {
            // cream and ink are fixed highlight and dark-fill colours used across the tail and
            // head, independent of the user's trail colours.
            Color cream = Color.FromArgb(255, 251, 235);
            Color ink = Color.FromArgb(12, 10, 24);
            // timing holds this frame's clock. Every helper object below is given it through its
            // Clock field, so all animated curves in one frame use the same time value.
            Overlay.SharedClockState timing = new Overlay.SharedClockState();
            TrailBack(Settings.Shape);
            string trail = Settings.Trail;
            // Nothing is drawn for "none", for particle trails, or when fewer than two points
            // exist, because every segment needs a point and its predecessor.
            if (trail == "none" || IsParticleTrail(trail) || history.Count < 2)
            {
                return;
            }
            // One timestamp for the whole frame, so every segment's age is measured against the
            // same instant.
            long timestamp2 = Stopwatch.GetTimestamp();
            // Milliseconds since born; every sine phase below is driven by this elapsed time
            // rather than by frame count.
            timing.clock = (DateTime.UtcNow - born).TotalMilliseconds;
            // Time in ms before a segment fully fades. For example, Length 10 and a multiplier of
            // 1 give 120 + 140 = 260 ms.
            double life = (120.0 + Settings.Length * 14.0) * TrailMul(trail);
            double opacity = Settings.TrailOpacity / 100.0;
            double glow = Settings.Glow / 100.0;
            double hueSpeed = Settings.ColorSpeed / 100.0;
            Settings.EffSpeed();
            Color color = CycCol(Settings.TrailColor, timing.clock);
            Color color2 = CycCol(Settings.TrailColor2, timing.clock);
            // Runs from the last entry toward index 0. i = Count - 1 is visited first and can get
            // the tail; i = 1 is visited last and can get the head, so the head is painted over
            // everything else.
            for (int i = history.Count - 1; i > 0; i--)
            {
                Overlay.SharedOrigin anchor = new Overlay.SharedOrigin();
                Overlay.PointAge cur = history[i];
                Overlay.PointAge prev = history[i - 1];
                // Age of prev, the lower-indexed end, converted from Stopwatch ticks to ms. With
                // life 260, an age of 130 ms gives fade 0.5.
                double ageMs = (timestamp2 - prev.Time) * 1000.0 / Stopwatch.Frequency;
                double fade = 1.0 - ageMs / life;
                // A segment is skipped once fully faded, or when prev.N falls in a gap of a
                // patterned trail. Dash draws N 0–2 and skips 3–5, echo keeps every 4th point,
                // beads every 2nd, footprints and stitch every 3rd, and morse skips remainders 3
                // and 5 of 6.
                if (!(fade <= 0.0) && (!(trail == "dash") || prev.N / 3 % 2 != 1) && (!(trail == "echo") || prev.N % 4 == 0) && (!(trail == "beads") || prev.N % 2 == 0) && (!(trail == "footprints") || prev.N % 3 == 0) && (!(trail == "stitch") || prev.N % 3 == 0) && (!(trail == "morse") || (prev.N % 6 != 3 && prev.N % 6 != 5)))
                {
                    // Width shrinks with fade but never goes below 0.6 px.
                    double width = Math.Max(0.6, Settings.Width * fade);
                    // Alpha stays at full opacity while fade is at least 1/1.2 ≈ 0.83, then falls
                    // linearly to zero.
                    double alpha = opacity * Math.Min(1.0, fade * 1.2);
                    anchor.x0 = cur.P.X;
                    anchor.y0 = cur.P.Y;
                    double prevX = prev.P.X;
                    double prevY = prev.P.Y;
                    Color segColor = color;
                    if (trail == "rainbow")
                    {
                        // Hue comes from the clock scaled by ColorSpeed plus 5 per unit of N, so
                        // neighbouring segments are offset in hue and the whole band shifts over
                        // time.
                        segColor = Hsl(timing.clock * hueSpeed / 6.0 + prev.N * 5, 0.9, 0.62);
                    }
                    else if (trail == "gradient")
                    {
                        // Blends between color and color2 by 1 - fade, which grows from 0 as the
                        // segment ages.
                        segColor = Mix(color, color2, 1.0 - fade);
                    }
                    // Wide faint under-stroke (2.8 × width + 2, at 40% of glow). It is skipped for
                    // comet and in low-detail mode.
                    if (glow > 0.0 && trail != "comet" && !lowDetail)
                    {
                        Seg(g, segColor, alpha * glow * 0.4, width * 2.8 + 2.0, anchor.x0, anchor.y0, prevX, prevY);
                    }
                    // Only "dsolar" has a case; for any other trail that reaches this point, the
                    // glow stroke above is all the loop draws.
                    switch (trail)
                    {
                        case "dsolar":
                            {
                                // Distance from prev to the head point; adding 0.001 keeps it
                                // above zero.
                                double toHeadX = history[0].P.X - prevX;
                                double toHeadY = history[0].P.Y - prevY;
                                double toHead = Math.Sqrt(toHeadX * toHeadX + toHeadY * toHeadY) + 0.001;
                                // reach is 1.75 head sizes (hzs below is (Width*0.45+5)*1.55), so
                                // the rails stop short of the head drawing. With Width 10, hzs ≈
                                // 14.73 and reach ≈ 25.77 px.
                                double reach = (Settings.Width * 0.45 + 5.0) * 1.55 * 1.75;
                                if (toHead > reach)
                                {
                                    Overlay.SharedLeftWing body = new Overlay.SharedLeftWing();
                                    body.Start = anchor;
                                    body.Clock = timing;
                                    // grow ramps rail width and alpha from 0 at reach to 1 at 12
                                    // px beyond it. For example, toHead 31.77 with reach 25.77
                                    // gives 0.5.
                                    double grow = Math.Min(1.0, (toHead - reach) / 12.0);
                                    // Direction is taken over about four points, with the index
                                    // clamped at the list end, to smooth jitter. If that span is
                                    // under 1.5 px, it falls back to the anchor-to-prev step.
                                    Point back = history[Math.Min(history.Count - 1, i + 4)].P;
                                    double dirX = prevX - back.X;
                                    double dirY = prevY - back.Y;
                                    double dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                                    if (dirLen < 1.5)
                                    {
                                        dirX = prevX - anchor.x0;
                                        dirY = prevY - anchor.y0;
                                        dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                                    }
                                    dirLen += 0.001;
                                    // The unit tangent dzu and its normal dzn = (-uy, ux) form the
                                    // local frame in which the rails and fins are offset.
                                    body.dzux = dirX / dirLen;
                                    body.dzuy = dirY / dirLen;
                                    body.dznx = 0.0 - body.dzuy;
                                    body.dzny = body.dzux;
                                    // Rail spacing is a base size scaled by alpha (0.3 to 1.45)
                                    // and by grow (0.35 to 1), so the rails draw together as they
                                    // fade or near the head.
                                    body.dzbw = (Settings.Width * 0.6 + 4.2) * (0.3 + 1.15 * alpha) * (0.35 + 0.65 * grow) * 1.0;
                                    // waveAmp is zero, so both wave offsets evaluate to zero and
                                    // the rails run exactly from the anchor to prev.
                                    double waveAmp = 0.0;
                                    double wavePrev = Math.Sin((0.0 - ArcD(history, i - 1)) * 0.33 / 6.0 - timing.clock * 0.008) * waveAmp;
                                    double waveCur = Math.Sin((0.0 - ArcD(history, i)) * 0.33 / 6.0 - timing.clock * 0.008) * waveAmp;
                                    double startX = anchor.x0 + body.dznx * waveCur;
                                    double startY = anchor.y0 + body.dzny * waveCur;
                                    body.dzx1 = prevX + body.dznx * wavePrev;
                                    body.dzy1 = prevY + body.dzny * wavePrev;
                                    double bodyAlpha = alpha * grow;
                                    // Body colour blends color2 and color by alpha, so fading
                                    // segments shift in hue as well as in opacity.
                                    Color bodyColor = Mix(color2, color, alpha);
                                    // Two parallel neon rails, offset by ±0.8 dzbw along the
                                    // normal, from the anchor to prev.
                                    CxNeon(g, bodyColor, bodyAlpha, 1.1, startX + body.dznx * body.dzbw * 0.8, startY + body.dzny * body.dzbw * 0.8, body.dzx1 + body.dznx * body.dzbw * 0.8, body.dzy1 + body.dzny * body.dzbw * 0.8);
                                    CxNeon(g, bodyColor, bodyAlpha, 1.1, startX - body.dznx * body.dzbw * 0.8, startY - body.dzny * body.dzbw * 0.8, body.dzx1 - body.dznx * body.dzbw * 0.8, body.dzy1 - body.dzny * body.dzbw * 0.8);
                                    // dzph2 is a phase that advances with N and with the clock. It
                                    // is set before the fin's curve members are handed to CxCurve.
                                    body.dzph2 = prev.N * 0.45 + timing.clock * 0.009;
                                    // Only points with N % 6 == 1 grow a fin, so fins appear once
                                    // per six counter steps.
                                    if (prev.N % 6 == 1)
                                    {
                                        Overlay.SharedRightWing wing = new Overlay.SharedRightWing();
                                        wing.Left = body;
                                        wing.Start = anchor;
                                        wing.Clock = timing;
                                        // Fin length factor peaks at mid alpha. Alpha 0.5 gives
                                        // 0.6·(0.35+1.1)·1.1 ≈ 0.96, while alpha near 0 or 1 gives
                                        // about 0.23.
                                        wing.dzfl = 0.6 * (0.35 + 1.1 * Math.Sin(alpha * 3.1416)) * 1.1;
                                        CxCurve(g, bodyColor, bodyAlpha * 0.2, 3.0999999999999996, 10, false, wing.EdgeX1, wing.EdgeY1);
                                        CxCurve(g, Mix(bodyColor, cream, 0.45), bodyAlpha * 0.95, 0.75, 10, false, wing.EdgeX2, wing.EdgeY2);
                                        // The fin tip starts at the upper rail's end at prev. It
                                        // is pushed outward by dzfl rail widths and back against
                                        // dzu by 1.15 times that, so the fin leans backward along
                                        // the trail.
                                        double tipX = body.dzx1 + body.dznx * body.dzbw * (0.8 + wing.dzfl) - body.dzux * body.dzbw * wing.dzfl * 1.15;
                                        double tipY = body.dzy1 + body.dzny * body.dzbw * (0.8 + wing.dzfl) - body.dzuy * body.dzbw * wing.dzfl * 1.15;
                                        CxSeg(g, Mix(bodyColor, cream, 0.3), bodyAlpha * 0.5, 0.5, body.dzx1 + body.dznx * body.dzbw * 0.8, body.dzy1 + body.dzny * body.dzbw * 0.8, tipX, tipY);
                                    }
                                }
                                // The tail is drawn only on the first segment visited, only if
                                // that segment passed the fade and pattern test, and not while
                                // headPass is set.
                                if (i == history.Count - 1 && !headPass)
                                {
                                    Overlay.SharedTailAxis tip = new Overlay.SharedTailAxis();
                                    double tipDx = prevX - anchor.x0;
                                    double tipDy = prevY - anchor.y0;
                                    // The tail axis points from the anchor toward prev; the rays
                                    // below are aimed the opposite way.
                                    double tipLen = Math.Sqrt(tipDx * tipDx + tipDy * tipDy) + 0.001;
                                    tip.tzux = tipDx / tipLen;
                                    tip.tzuy = tipDy / tipLen;
                                    // Tail size; Width 10 gives (5 + 4)·1.3 = 11.7 px.
                                    tip.tzs = (Settings.Width * 0.5 + 4.0) * 1.3;
                                    // Tail alpha is tripled (capped at 1) so the tail stays
                                    // visible while its old segment is nearly faded.
                                    double tipAlpha = Math.Min(1.0, alpha * 3.0);
                                    Overlay.SolarTailStrand swirl = new Overlay.SolarTailStrand();
                                    swirl.Axis = tip;
                                    swirl.Start = anchor;
                                    swirl.Clock = timing;
                                    // Three strands with tzk = -1, 0, 1: the middle one is cream
                                    // and the sides are color2. Each is drawn as a wide faint pass
                                    // under a thin bright pass.
                                    for (swirl.tzk = -1; swirl.tzk <= 1; swirl.tzk++)
                                    {
                                        CxCurve(g, (swirl.tzk == 0) ? cream : color2, tipAlpha * 0.25, 2.3, 12, false, swirl.TailX1, swirl.TailY1);
                                        CxCurve(g, (swirl.tzk == 0) ? cream : color2, tipAlpha * 0.85, 0.7, 12, false, swirl.TailX2, swirl.TailY2);
                                    }
                                    // Angle pointing away from prev, behind the tail point.
                                    double backAngle = Math.Atan2(0.0 - tip.tzuy, 0.0 - tip.tzux);
                                    for (int ray = 0; ray < 5; ray++)
                                    {
                                        // Five rays fan from -0.68 to +0.68 rad around backAngle
                                        // in 0.34 rad steps. The middle ray (ray 2) is 2.0 tzs
                                        // long; the others are 1.5 tzs.
                                        double rayAngle = backAngle + (ray - 2) * 0.34;
                                        double rayCos = Math.Cos(rayAngle);
                                        double raySin = Math.Sin(rayAngle);
                                        double rayLen = tip.tzs * (1.5 + ((ray == 2) ? 0.5 : 0.0));
                                        double rayWidth = tip.tzs * 0.26;
                                        // Each ray is a kite: two triangles from the anchor
                                        // through side points offset ±rayWidth at half length to
                                        // the ray tip. Neon strokes then trace both outer edges.
                                        CxTri(g, color2, tipAlpha * 0.18, anchor.x0, anchor.y0, anchor.x0 + rayCos * rayLen * 0.5 - raySin * rayWidth, anchor.y0 + raySin * rayLen * 0.5 + rayCos * rayWidth, anchor.x0 + rayCos * rayLen, anchor.y0 + raySin * rayLen);
                                        CxTri(g, color2, tipAlpha * 0.18, anchor.x0, anchor.y0, anchor.x0 + rayCos * rayLen * 0.5 + raySin * rayWidth, anchor.y0 + raySin * rayLen * 0.5 - rayCos * rayWidth, anchor.x0 + rayCos * rayLen, anchor.y0 + raySin * rayLen);
                                        CxNeon(g, color2, tipAlpha, 0.65, anchor.x0 + rayCos * rayLen * 0.5 - raySin * rayWidth, anchor.y0 + raySin * rayLen * 0.5 + rayCos * rayWidth, anchor.x0 + rayCos * rayLen, anchor.y0 + raySin * rayLen);
                                        CxNeon(g, color2, tipAlpha, 0.65, anchor.x0 + rayCos * rayLen * 0.5 + raySin * rayWidth, anchor.y0 + raySin * rayLen * 0.5 - rayCos * rayWidth, anchor.x0 + rayCos * rayLen, anchor.y0 + raySin * rayLen);
                                    }
                                    // Soft cream glow under a small bright core at the tail point.
                                    CxDisc(g, cream, tipAlpha * 0.3, anchor.x0, anchor.y0, tip.tzs * 0.6);
                                    CxDisc(g, cream, tipAlpha, anchor.x0, anchor.y0, 1.1);
                                }
                                // This break leaves the switch, not the loop, so only the segment
                                // with i == 1 goes on to the head, and not when noHead is set. If
                                // that segment was skipped as faded or patterned, no head appears
                                // this frame.
                                if (i != 1 || noHead)
                                {
                                    break;
                                }
                                // spider carries the head frame: centre hzc, heading hzu, normal
                                // hzn and size hzs. All head geometry below is expressed in these
                                // units.
                                Overlay.SharedHeadShape spider = new Overlay.SharedHeadShape();
                                spider.Start = anchor;
                                spider.Clock = timing;
                                // HX/HY map head-space coordinates to screen: ahead runs along the
                                // heading and aside along the normal, both in hzs units. They read
                                // spider's fields at call time, so they must not be called before
                                // hzc, hzu, hzn and hzs are set below.
                                double HX(double ahead, double aside)
                                {
                                    return spider.hzcx + spider.hzux * spider.hzs * ahead + spider.hznx * spider.hzs * aside;
                                }
                                double HY(double ahead, double aside)
                                {
                                    return spider.hzcy + spider.hzuy * spider.hzs * ahead + spider.hzny * spider.hzs * aside;
                                }
                                // Heading is estimated from the head point back to the points at
                                // indices 7 and 17, clamped for short lists.
                                Point newest = history[0].P;
                                Point near = history[Math.Min(history.Count - 1, 7)].P;
                                Point far = history[Math.Min(history.Count - 1, 17)].P;
                                double headDx = newest.X - near.X;
                                double headDy = newest.Y - near.Y;
                                double nearLen = Math.Sqrt(headDx * headDx + headDy * headDy) + 0.001;
                                double farDx = newest.X - far.X;
                                double farDy = newest.Y - far.Y;
                                double farLen = Math.Sqrt(farDx * farDx + farDy * farDy) + 0.001;
                                // When both spans exceed 2 px, their unit directions are blended
                                // 55/45 and scaled to 20 px; otherwise the raw near vector is
                                // kept. For example, near (1,0) and far (0,1) give (11, 9).
                                if (nearLen > 2.0 && farLen > 2.0)
                                {
                                    headDx = (headDx / nearLen * 0.55 + farDx / farLen * 0.45) * 20.0;
                                    headDy = (headDy / nearLen * 0.55 + farDy / farLen * 0.45) * 20.0;
                                }
                                double headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                                // If the heading is still under 2 px because the cursor is nearly
                                // still, it falls back to the current segment's direction.
                                if (headLen < 2.0)
                                {
                                    headDx = prevX - anchor.x0;
                                    headDy = prevY - anchor.y0;
                                    headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                                }
                                headLen += 0.001;
                                spider.hzux = headDx / headLen;
                                spider.hzuy = headDy / headLen;
                                spider.hznx = 0.0 - spider.hzuy;
                                spider.hzny = spider.hzux;
                                // Head size; the same expression sets reach above, so the rails
                                // end 1.75 head sizes from the head.
                                spider.hzs = (Settings.Width * 0.45 + 5.0) * 1.55;
                                // flap cycles between 0 and 1 with a period of 2π/0.0075 ≈ 838 ms.
                                // hzf2 is the same wave lagging by 0.9 rad.
                                double flap = 0.5 + 0.5 * Math.Sin(timing.clock * 0.0075);
                                spider.hzf2 = 0.5 + 0.5 * Math.Sin(timing.clock * 0.0075 - 0.9);
                                spider.hzcx = newest.X;
                                spider.hzcy = newest.Y;
                                // Head alpha is the newest drawn segment's alpha boosted 1.5× and
                                // capped at 1.
                                double sa = Math.Min(1.0, alpha * 1.5);
                                // The halo is centred 0.7 head sizes behind the head centre.
                                double ringX = HX(-0.7, 0.0);
                                double ringY = HY(-0.7, 0.0);
                                CxRing(g, cream, sa * 0.3, 0.7, ringX, ringY, spider.hzs * 1.75);
                                CxRing(g, color, sa * 0.16, 0.55, ringX, ringY, spider.hzs * 2.1);
                                // Two triangles, the second rotated by π, form a six-pointed star
                                // that turns slowly against the clock.
                                CxNeonPoly(g, color, sa * 0.2, 0.55, ringX, ringY, 3, spider.hzs * 1.7, 0.0 - timing.clock * 0.0012);
                                CxNeonPoly(g, cream, sa * 0.14, 0.5, ringX, ringY, 3, spider.hzs * 1.7, 0.0 - timing.clock * 0.0012 + 3.1416);
                                // Twelve ticks spaced 0.5236 rad (30°) apart rotate with the
                                // clock. Every third tick is longer (reaching 2.25 hzs instead of
                                // 1.95) and gets a dot at 2.35 hzs.
                                for (int tick = 0; tick < 12; tick++)
                                {
                                    double tickAngle = timing.clock * 0.001 + tick * 0.5236;
                                    double tickLen = ((tick % 3 == 0) ? 2.25 : 1.95);
                                    CxSeg(g, cream, sa * 0.4, 0.55, ringX + Math.Cos(tickAngle) * spider.hzs * 1.75, ringY + Math.Sin(tickAngle) * spider.hzs * 1.75, ringX + Math.Cos(tickAngle) * spider.hzs * tickLen, ringY + Math.Sin(tickAngle) * spider.hzs * tickLen);
                                    if (tick % 3 == 0)
                                    {
                                        CxDisc(g, cream, sa * 0.6, ringX + Math.Cos(tickAngle) * spider.hzs * 2.35, ringY + Math.Sin(tickAngle) * spider.hzs * 2.35, 0.7);
                                    }
                                }
                                // Wing sweep runs from the head toward the point at index 17,
                                // normalised. If that span is shorter than two head sizes, it
                                // becomes the reversed heading, and sweepLen is set to 1 so the
                                // division leaves it unchanged.
                                spider.hwbx = far.X - newest.X;
                                spider.hwby = far.Y - newest.Y;
                                double sweepLen = Math.Sqrt(spider.hwbx * spider.hwbx + spider.hwby * spider.hwby);
                                if (sweepLen < spider.hzs * 2.0)
                                {
                                    spider.hwbx = 0.0 - spider.hzux;
                                    spider.hwby = 0.0 - spider.hzuy;
                                    sweepLen = 1.0;
                                }
                                spider.hwbx /= sweepLen;
                                spider.hwby /= sweepLen;
                                // The sweep blends 30% path direction with 70% reversed heading,
                                // then renormalises, so the wings trail backward but bend with the
                                // path. With the fallback, both terms are -hzu and the result
                                // stays -hzu.
                                spider.hwbx = spider.hwbx * 0.3 - spider.hzux * 0.7;
                                spider.hwby = spider.hwby * 0.3 - spider.hzuy * 0.7;
                                sweepLen = Math.Sqrt(spider.hwbx * spider.hwbx + spider.hwby * spider.hwby) + 0.001;
                                spider.hwbx /= sweepLen;
                                spider.hwby /= sweepLen;
                                Overlay.SharedWingSide wingSide = new Overlay.SharedWingSide();
                                // blade is assigned inside the wing loop before WingX/WingY are
                                // called, because they read its shoulder point.
                                Overlay.SolarWingPath blade;
                                // WingX/WingY return a point on a wing at angle parameter q and
                                // fraction f of the ray from the shoulder. The ray turns from the
                                // sweep toward the wing's side by turn and has length reachLen. A
                                // sideways bow scaled by sway·f² curves its outer part, and hws
                                // (-1 or 1) mirrors the wing.
                                double WingX(double q, double f)
                                {
                                    double turn = 0.12 + q * (0.52 + 0.32 * flap);
                                    // Example with q = 1 and flap 0: turn = 0.64 rad and reachLen
                                    // = hzs·(3.5 + 2·sin 2.4 + 0.9)·0.85 ≈ 4.89 hzs. A larger flap
                                    // widens the spread and lengthens the ray.
                                    double reachLen = spider.hzs * (3.5 + 2.0 * Math.Sin(q * 2.4) + 0.9 * q) * (0.85 + 0.15 * flap);
                                    double sway = 0.1 + 0.16 * Math.Sin(timing.clock * 0.006 - q * 2.4);
                                    // The subtracted term is the ray direction turned a quarter
                                    // turn, so the bow stays perpendicular to each ray and grows
                                    // quadratically toward its end.
                                    return blade.hwsx + (spider.hwbx * Math.Cos(turn) + spider.hznx * wingSide.hws * Math.Sin(turn)) * reachLen * f - (spider.hwby * Math.Cos(turn) + spider.hzny * wingSide.hws * Math.Sin(turn)) * wingSide.hws * reachLen * sway * f * f;
                                }
                                double WingY(double q, double f)
                                {
                                    double turn = 0.12 + q * (0.52 + 0.32 * flap);
                                    double reachLen = spider.hzs * (3.5 + 2.0 * Math.Sin(q * 2.4) + 0.9 * q) * (0.85 + 0.15 * flap);
                                    double sway = 0.1 + 0.16 * Math.Sin(timing.clock * 0.006 - q * 2.4);
                                    return blade.hwsy + (spider.hwby * Math.Cos(turn) + spider.hzny * wingSide.hws * Math.Sin(turn)) * reachLen * f + (spider.hwbx * Math.Cos(turn) + spider.hznx * wingSide.hws * Math.Sin(turn)) * wingSide.hws * reachLen * sway * f * f;
                                }
                                // Two wings, hws = -1 then 1; where they overlap, the second is
                                // painted over the first.
                                for (wingSide.hws = -1; wingSide.hws <= 1; wingSide.hws += 2)
                                {
                                    blade = new Overlay.SolarWingPath();
                                    blade.Side = wingSide;
                                    blade.Head = spider;
                                    blade.Start = anchor;
                                    blade.Clock = timing;
                                    // The shoulder sits 1.9 head sizes behind the centre and 0.3
                                    // to the side. The wrist (hww) and elbow come from short
                                    // fractions of long rays: 0.42 at q 1.12 and 0.2 at q 1.25.
                                    blade.hwsx = HX(-1.9, 0.3 * wingSide.hws);
                                    blade.hwsy = HY(-1.9, 0.3 * wingSide.hws);
                                    blade.hwwx = WingX(1.12, 0.42);
                                    blade.hwwy = WingY(1.12, 0.42);
                                    double elbowX = WingX(1.25, 0.2);
                                    double elbowY = WingY(1.25, 0.2);
                                    // hwa lies 3.3 head sizes along the sweep from the shoulder,
                                    // slightly off-axis. It closes the last membrane panel and the
                                    // faint arm triangle.
                                    blade.hwax = blade.hwsx + spider.hwbx * spider.hzs * 3.3 + spider.hznx * wingSide.hws * spider.hzs * 0.2;
                                    blade.hway = blade.hwsy + spider.hwby * spider.hzs * 3.3 + spider.hzny * wingSide.hws * spider.hzs * 0.2;
                                    CxCurve(g, color2, sa * 0.16, 2.1, 16, false, blade.SpanX, blade.SpanY);
                                    // Four ribs fan from the wrist to tips at q = 1.0, 0.73, 0.46
                                    // and 0.19. Each membrane panel spans one tip and the next.
                                    for (int leg = 0; leg < 4; leg++)
                                    {
                                        Overlay.SolarWingRib segment = new Overlay.SolarWingRib();
                                        segment.Wing = blade;
                                        segment.Side = wingSide;
                                        segment.Head = spider;
                                        segment.Start = anchor;
                                        segment.Clock = timing;
                                        double legPos = 1.0 - leg * 0.27;
                                        double legPos2 = legPos - 0.27;
                                        // Rib colour steps from color at leg 0 to color2 at leg 3.
                                        Color legColor = Mix(color, color2, leg / 3.0);
                                        segment.htx = WingX(legPos, 1.0);
                                        segment.hty = WingY(legPos, 1.0);
                                        // For leg 3 the panel's far corner is hwa rather than a
                                        // fifth tip, closing the fan back toward the shoulder
                                        // line.
                                        segment.hnx2 = ((leg < 3) ? WingX(legPos2, 1.0) : blade.hwax);
                                        segment.hny2 = ((leg < 3) ? WingY(legPos2, 1.0) : blade.hway);
                                        segment.hmx = (segment.htx + segment.hnx2) * 0.5;
                                        segment.hmy = (segment.hty + segment.hny2) * 0.5;
                                        // midX/midY is the panel edge's midpoint pulled 30% toward
                                        // the wrist. It splits the panel into two tinted
                                        // triangles, with a darker ink triangle over the whole
                                        // panel on top.
                                        double midX = segment.hmx + (blade.hwwx - segment.hmx) * 0.3;
                                        double midY = segment.hmy + (blade.hwwy - segment.hmy) * 0.3;
                                        CxTri(g, legColor, sa * 0.13, blade.hwwx, blade.hwwy, segment.htx, segment.hty, midX, midY);
                                        CxTri(g, legColor, sa * 0.13, blade.hwwx, blade.hwwy, midX, midY, segment.hnx2, segment.hny2);
                                        CxTri(g, ink, sa * 0.25, blade.hwwx, blade.hwwy, segment.htx, segment.hty, segment.hnx2, segment.hny2);
                                        CxCurve(g, legColor, sa * 0.25, 1.7999999999999998, 12, false, segment.RibX1, segment.RibY1);
                                        CxCurve(g, Mix(legColor, Color.White, 0.2), sa * 0.9, 0.7, 12, false, segment.RibX2, segment.RibY2);
                                        Overlay.SolarVeinSide knot = new Overlay.SolarVeinSide();
                                        // Two vein dots sit at 1/3 and 2/3 along the panel edge.
                                        // Each is bowed toward the wrist by 0.3·sin(part·π) ≈ 0.26
                                        // of the wrist-to-midpoint offset.
                                        for (knot.hvv = 1; knot.hvv < 3; knot.hvv++)
                                        {
                                            Overlay.SolarVeinPath dot = new Overlay.SolarVeinPath();
                                            dot.Sign = knot;
                                            dot.Rib = segment;
                                            dot.Wing = blade;
                                            dot.Side = wingSide;
                                            dot.Head = spider;
                                            dot.Start = anchor;
                                            dot.Clock = timing;
                                            double part = knot.hvv / 3.0;
                                            dot.hvx = segment.htx + (segment.hnx2 - segment.htx) * part + (blade.hwwx - segment.hmx) * 0.3 * Math.Sin(part * 3.1416);
                                            dot.hvy = segment.hty + (segment.hny2 - segment.hty) * part + (blade.hwwy - segment.hmy) * 0.3 * Math.Sin(part * 3.1416);
                                            CxCurve(g, legColor, sa * 0.35, 0.42, 6, false, dot.VeinX, dot.VeinY);
                                        }
                                        // Rib spoke: a neon stroke from wrist to tip with a thin
                                        // white core and a cream joint at 55% of its length.
                                        CxNeon(g, legColor, sa, 1.05, blade.hwwx, blade.hwwy, segment.htx, segment.hty);
                                        CxSeg(g, Color.White, sa * 0.6, 0.42, blade.hwwx, blade.hwwy, segment.htx, segment.hty);
                                        double jointX = blade.hwwx + (segment.htx - blade.hwwx) * 0.55;
                                        double jointY = blade.hwwy + (segment.hty - blade.hwwy) * 0.55;
                                        CxDisc(g, cream, sa * 0.9, jointX, jointY, 0.75);
                                        double legDx = segment.htx - blade.hwwx;
                                        double legDy = segment.hty - blade.hwwy;
                                        double legLen = Math.Sqrt(legDx * legDx + legDy * legDy) + 0.001;
                                        // Claw at the rib tip: a triangle with its base ±0.1 head
                                        // sizes across the spoke and its apex 0.35 head sizes
                                        // beyond the tip.
                                        CxNeonTri(g, cream, sa, 0.55, segment.htx - legDy / legLen * spider.hzs * 0.1, segment.hty + legDx / legLen * spider.hzs * 0.1, segment.htx + legDy / legLen * spider.hzs * 0.1, segment.hty - legDx / legLen * spider.hzs * 0.1, segment.htx + legDx / legLen * spider.hzs * 0.35, segment.hty + legDy / legLen * spider.hzs * 0.35);
                                        double pulse = 0.6 + 0.4 * Math.Sin(timing.clock * 0.01 + leg * 1.3);
                                        CxDisc(g, cream, sa * 0.22 * pulse, segment.htx, segment.hty, 2.4);
                                        // The star flashes only while this sine exceeds 0.82,
                                        // about 19% of each cycle, with offsets per rib and per
                                        // side.
                                        if (Math.Sin(timing.clock * 0.004 + leg * 1.7 + wingSide.hws) > 0.82)
                                        {
                                            CxStar4(g, Color.White, sa * 0.9, segment.htx, segment.hty, 2.6, timing.clock * 0.01);
                                        }
                                        // drift cycles from 0 to 1 every 1/0.0006 ≈ 1667 ms,
                                        // moving a fading mote outward from the tip to 2.2 head
                                        // sizes along the spoke.
                                        double drift = (timing.clock * 0.0006 + leg * 0.37) % 1.0;
                                        CxDisc(g, cream, sa * (1.0 - drift) * 0.8, segment.htx + legDx / legLen * spider.hzs * drift * 2.2, segment.hty + legDy / legLen * spider.hzs * drift * 2.2, 0.65);
                                    }
                                    // Arm from shoulder through elbow to wrist: a wide colour
                                    // glow, then a narrower ink core, then neon edges stacked on
                                    // top.
                                    CxSeg(g, color, sa * 0.2, spider.hzs * 0.45, blade.hwsx, blade.hwsy, elbowX, elbowY);
                                    CxSeg(g, color, sa * 0.2, spider.hzs * 0.35, elbowX, elbowY, blade.hwwx, blade.hwwy);
                                    CxSeg(g, ink, sa * 0.7, spider.hzs * 0.22, blade.hwsx, blade.hwsy, elbowX, elbowY);
                                    CxSeg(g, ink, sa * 0.7, spider.hzs * 0.17, elbowX, elbowY, blade.hwwx, blade.hwwy);
                                    CxNeon(g, color, sa, 1.15, blade.hwsx, blade.hwsy, elbowX, elbowY);
                                    CxNeon(g, color, sa, 1.1, elbowX, elbowY, blade.hwwx, blade.hwwy);
                                    CxDisc(g, cream, sa, elbowX, elbowY, 1.0);
                                    CxDisc(g, Color.White, sa, blade.hwwx, blade.hwwy, 1.15);
                                    CxRing(g, cream, sa * 0.8, 0.55, blade.hwwx, blade.hwwy, spider.hzs * 0.22);
                                    double clawDx = blade.hwwx - elbowX;
                                    double clawDy = blade.hwwy - elbowY;
                                    double clawLen = Math.Sqrt(clawDx * clawDx + clawDy * clawDy) + 0.001;
                                    // The wrist claw points mostly forward along the heading,
                                    // tilted along the elbow-to-wrist direction.
                                    CxNeonTri(g, cream, sa, 0.65, blade.hwwx, blade.hwwy, blade.hwwx + clawDx / clawLen * spider.hzs * 0.25 + spider.hzux * spider.hzs * 0.35, blade.hwwy + clawDy / clawLen * spider.hzs * 0.25 + spider.hzuy * spider.hzs * 0.35, blade.hwwx + spider.hzux * spider.hzs * 0.15, blade.hwwy + spider.hzuy * spider.hzs * 0.15);
                                    CxCurve(g, color2, sa * 0.7, 0.65, 10, false, blade.ArmX, blade.ArmY);
                                    CxTri(g, color2, sa * 0.1, blade.hwsx, blade.hwsy, blade.hwwx, blade.hwwy, blade.hwax, blade.hway);
                                }
                                // Neck from 0.8 to 1.9 head sizes behind the centre, drawn as glow
                                // plus ink core, with neon sides at ±0.38 to ±0.42.
                                CxSeg(g, color, sa * 0.15, spider.hzs * 1.3, HX(-0.8, 0.0), HY(-0.8, 0.0), HX(-1.9, 0.0), HY(-1.9, 0.0));
                                CxSeg(g, ink, sa * 0.6, spider.hzs * 0.75, HX(-0.8, 0.0), HY(-0.8, 0.0), HX(-1.9, 0.0), HY(-1.9, 0.0));
                                CxNeon(g, color, sa, 0.85, HX(-0.8, 0.38), HY(-0.8, 0.38), HX(-2.0, 0.42), HY(-2.0, 0.42));
                                CxNeon(g, color, sa, 0.85, HX(-0.8, -0.38), HY(-0.8, -0.38), HX(-2.0, -0.42), HY(-2.0, -0.42));
                                // Six curve pairs in Plus and Minus groups, with cream mixed in at
                                // 0, 0.5 and 1 for First, Second and Third. Each pair is a wide
                                // faint pass followed by a thin bright one.
                                CxCurve(g, Mix(color, cream, 0.0), sa * 0.22, 1.9, 12, false, spider.PlusFirstX1, spider.PlusFirstY1);
                                CxCurve(g, Mix(color, cream, 0.0), sa * 0.85, 0.65, 12, false, spider.PlusFirstX2, spider.PlusFirstY2);
                                CxCurve(g, Mix(color, cream, 0.5), sa * 0.22, 1.9, 12, false, spider.PlusSecondX1, spider.PlusSecondY1);
                                CxCurve(g, Mix(color, cream, 0.5), sa * 0.85, 0.65, 12, false, spider.PlusSecondX2, spider.PlusSecondY2);
                                CxCurve(g, Mix(color, cream, 1.0), sa * 0.22, 1.9, 12, false, spider.PlusThirdX1, spider.PlusThirdY1);
                                CxCurve(g, Mix(color, cream, 1.0), sa * 0.85, 0.65, 12, false, spider.PlusThirdX2, spider.PlusThirdY2);
                                CxCurve(g, Mix(color, cream, 0.0), sa * 0.22, 1.9, 12, false, spider.MinusFirstX1, spider.MinusFirstY1);
                                CxCurve(g, Mix(color, cream, 0.0), sa * 0.85, 0.65, 12, false, spider.MinusFirstX2, spider.MinusFirstY2);
                                CxCurve(g, Mix(color, cream, 0.5), sa * 0.22, 1.9, 12, false, spider.MinusSecondX1, spider.MinusSecondY1);
                                CxCurve(g, Mix(color, cream, 0.5), sa * 0.85, 0.65, 12, false, spider.MinusSecondX2, spider.MinusSecondY2);
                                CxCurve(g, Mix(color, cream, 1.0), sa * 0.22, 1.9, 12, false, spider.MinusThirdX1, spider.MinusThirdY1);
                                CxCurve(g, Mix(color, cream, 1.0), sa * 0.85, 0.65, 12, false, spider.MinusThirdX2, spider.MinusThirdY2);
                                CxDisc(g, color, sa * 0.18, HX(0.1, 0.0), HY(0.1, 0.0), spider.hzs * 1.15);
                                // Head outline as eight (along, side) vertices in head units.
                                // Vertex 0 at 1.625 is the front point and vertex 4 at -1.3125 is
                                // the back; side values mirror around the axis.
                                double[] outlineAlong = { 1.625, 0.6875, -0.25, -1.1875, -1.3125, -1.1875, -0.25, 0.6875 };
                                double[] outlineSide = { 0.0, 0.525, 0.775, 0.44999999999999996, 0.0, -0.44999999999999996, -0.775, -0.525 };
                                // A triangle fan from the centre fills the octagon with ink; next
                                // wraps 7 back to 0 to close the shape.
                                for (int edge = 0; edge < 8; edge++)
                                {
                                    int next = (edge + 1) % 8;
                                    CxTri(g, ink, sa * 0.85, HX(0.0, 0.0), HY(0.0, 0.0), HX(outlineAlong[edge], outlineSide[edge]), HY(outlineAlong[edge], outlineSide[edge]), HX(outlineAlong[next], outlineSide[next]), HY(outlineAlong[next], outlineSide[next]));
                                }
                                // A colour fan from 0.2 ahead over the ink. It is brighter on
                                // edges 7 and 0, which meet at the front vertex.
                                for (int edge = 0; edge < 8; edge++)
                                {
                                    int next = (edge + 1) % 8;
                                    CxTri(g, color, sa * ((edge == 0 || edge == 7) ? 0.22 : 0.1), HX(0.2, 0.0), HY(0.2, 0.0), HX(outlineAlong[edge], outlineSide[edge]), HY(outlineAlong[edge], outlineSide[edge]), HX(outlineAlong[next], outlineSide[next]), HY(outlineAlong[next], outlineSide[next]));
                                }
                                // Neon outline along the same eight edges.
                                for (int edge = 0; edge < 8; edge++)
                                {
                                    int next = (edge + 1) % 8;
                                    CxNeon(g, color, sa, 1.1, HX(outlineAlong[edge], outlineSide[edge]), HY(outlineAlong[edge], outlineSide[edge]), HX(outlineAlong[next], outlineSide[next]), HY(outlineAlong[next], outlineSide[next]));
                                }
                                // White facet lines: the axis from front to back, plus lines from
                                // outline vertices to inner points at -0.25 and -0.6875 on the
                                // axis.
                                CxSeg(g, Color.White, sa * 0.32, 0.42, HX(1.625, 0.0), HY(1.625, 0.0), HX(-1.3125, 0.0), HY(-1.3125, 0.0));
                                CxSeg(g, Color.White, sa * 0.32, 0.42, HX(0.6875, 0.525), HY(0.6875, 0.525), HX(-0.25, 0.0), HY(-0.25, 0.0));
                                CxSeg(g, Color.White, sa * 0.32, 0.42, HX(0.6875, -0.525), HY(0.6875, -0.525), HX(-0.25, 0.0), HY(-0.25, 0.0));
                                CxSeg(g, Color.White, sa * 0.32, 0.42, HX(-0.25, 0.775), HY(-0.25, 0.775), HX(-0.25, 0.0), HY(-0.25, 0.0));
                                CxSeg(g, Color.White, sa * 0.32, 0.42, HX(-0.25, -0.775), HY(-0.25, -0.775), HX(-0.25, 0.0), HY(-0.25, 0.0));
                                CxSeg(g, Color.White, sa * 0.32, 0.42, HX(-1.1875, 0.44999999999999996), HY(-1.1875, 0.44999999999999996), HX(-0.6875, 0.0), HY(-0.6875, 0.0));
                                CxSeg(g, Color.White, sa * 0.32, 0.42, HX(-1.1875, -0.44999999999999996), HY(-1.1875, -0.44999999999999996), HX(-0.6875, 0.0), HY(-0.6875, 0.0));
                                // side = 1 then -1 mirrors each feature across the axis through
                                // the aside argument.
                                for (int side = 1; side >= -1; side -= 2)
                                {
                                    CxNeon(g, cream, sa, 0.85, HX(-0.75, 0.52 * side), HY(-0.75, 0.52 * side), HX(-2.0, 1.15 * side), HY(-2.0, 1.15 * side));
                                    CxNeon(g, cream, sa, 0.7, HX(-1.2, 0.75 * side), HY(-1.2, 0.75 * side), HX(-1.45, 1.35 * side), HY(-1.45, 1.35 * side));
                                    CxNeon(g, cream, sa, 0.65, HX(-1.65, 0.98 * side), HY(-1.65, 0.98 * side), HX(-2.05, 0.7 * side), HY(-2.05, 0.7 * side));
                                    CxDisc(g, Color.White, sa, HX(-2.0, 1.15 * side), HY(-2.0, 1.15 * side), 0.65);
                                    CxDisc(g, Color.White, sa * 0.8, HX(-1.45, 1.35 * side), HY(-1.45, 1.35 * side), 0.5);
                                    CxCurve(g, cream, sa * 0.8, 0.55, 14, false, (side > 0) ? new Func<double, double>(spider.PlusHornX) : spider.MinusHornX, (side > 0) ? new Func<double, double>(spider.PlusHornY) : spider.MinusHornY);
                                    CxDisc(g, cream, sa * 0.3, HX(0.3, 0.34 * side), HY(0.3, 0.34 * side), spider.hzs * 0.3);
                                    // The eye is an ellipse at 0.3 ahead and 0.34 aside, rotated
                                    // to the heading plus 0.25·side rad so the eyes angle outward.
                                    // The ink pupil comes in the next loop so it lands on top.
                                    CxEllF(g, cream, sa, HX(0.3, 0.34 * side), HY(0.3, 0.34 * side), Math.Atan2(spider.hzuy, spider.hzux) + 0.25 * side, spider.hzs * 0.24 + 0.3, spider.hzs * 0.09 + 0.2);
                                    CxDisc(g, Color.White, sa, HX(0.36, 0.34 * side), HY(0.36, 0.34 * side), spider.hzs * 0.04 + 0.2);
                                    CxDisc(g, Color.White, sa * 0.7, HX(1.3, 0.14 * side), HY(1.3, 0.14 * side), spider.hzs * 0.035 + 0.15);
                                }
                                // A second mirrored pass, drawn after both eyes and horns so its
                                // pieces overlay them.
                                for (int side = 1; side >= -1; side -= 2)
                                {
                                    // Five teeth step back from 1.45 to 0.49 ahead in 0.24
                                    // increments, each a small white triangle near the axis.
                                    CxTri(g, Color.White, sa * 0.85, HX(1.45, 0.12 * side), HY(1.45, 0.12 * side), HX(1.33, 0.16 * side), HY(1.33, 0.16 * side), HX(1.39, 0.02 * side), HY(1.39, 0.02 * side));
                                    CxTri(g, Color.White, sa * 0.85, HX(1.21, 0.12 * side), HY(1.21, 0.12 * side), HX(1.0899999999999999, 0.16 * side), HY(1.0899999999999999, 0.16 * side), HX(1.15, 0.02 * side), HY(1.15, 0.02 * side));
                                    CxTri(g, Color.White, sa * 0.85, HX(0.97, 0.12 * side), HY(0.97, 0.12 * side), HX(0.85, 0.16 * side), HY(0.85, 0.16 * side), HX(0.9099999999999999, 0.02 * side), HY(0.9099999999999999, 0.02 * side));
                                    CxTri(g, Color.White, sa * 0.85, HX(0.73, 0.12 * side), HY(0.73, 0.12 * side), HX(0.61, 0.16 * side), HY(0.61, 0.16 * side), HX(0.6699999999999999, 0.02 * side), HY(0.6699999999999999, 0.02 * side));
                                    CxTri(g, Color.White, sa * 0.85, HX(0.49, 0.12 * side), HY(0.49, 0.12 * side), HX(0.37, 0.16 * side), HY(0.37, 0.16 * side), HX(0.43, 0.02 * side), HY(0.43, 0.02 * side));
                                    CxNeon(g, color, sa * 0.7, 0.55, HX(1.55, 0.1 * side), HY(1.55, 0.1 * side), HX(0.2, 0.42 * side), HY(0.2, 0.42 * side));
                                    // Three cream spikes run along the side from -0.23 to -0.87
                                    // ahead. They are followed by three fronds fanning from (-1.0,
                                    // 0.5·side), with a faint fill between the outer two.
                                    CxNeonTri(g, cream, sa, 0.55, HX(-0.22999999999999998, 0.74 * side), HY(-0.22999999999999998, 0.74 * side), HX(-0.47, 0.7178 * side), HY(-0.47, 0.7178 * side), HX(-0.63, 1.04 * side), HY(-0.63, 1.04 * side));
                                    CxNeonTri(g, cream, sa, 0.55, HX(-0.5499999999999999, 0.62 * side), HY(-0.5499999999999999, 0.62 * side), HX(-0.7899999999999999, 0.6013999999999999 * side), HY(-0.7899999999999999, 0.6013999999999999 * side), HX(-0.95, 0.9199999999999999 * side), HY(-0.95, 0.9199999999999999 * side));
                                    CxNeonTri(g, cream, sa, 0.55, HX(-0.87, 0.5 * side), HY(-0.87, 0.5 * side), HX(-1.1099999999999999, 0.485 * side), HY(-1.1099999999999999, 0.485 * side), HX(-1.27, 0.8 * side), HY(-1.27, 0.8 * side));
                                    CxNeon(g, Mix(color, cream, 0.5), sa * 0.9, 0.55, HX(-1.0, 0.5 * side), HY(-1.0, 0.5 * side), HX(-1.5, 0.75 * side), HY(-1.5, 0.75 * side));
                                    CxNeon(g, Mix(color, cream, 0.5), sa * 0.9, 0.55, HX(-1.0, 0.5 * side), HY(-1.0, 0.5 * side), HX(-1.65, 1.03 * side), HY(-1.65, 1.03 * side));
                                    CxNeon(g, Mix(color, cream, 0.5), sa * 0.9, 0.55, HX(-1.0, 0.5 * side), HY(-1.0, 0.5 * side), HX(-1.8, 1.31 * side), HY(-1.8, 1.31 * side));
                                    CxTri(g, color, sa * 0.2, HX(-1.0, 0.5 * side), HY(-1.0, 0.5 * side), HX(-1.5, 0.75 * side), HY(-1.5, 0.75 * side), HX(-1.8, 1.31 * side), HY(-1.8, 1.31 * side));
                                    CxEllF(g, ink, sa, HX(0.3, 0.34 * side), HY(0.3, 0.34 * side), Math.Atan2(spider.hzuy, spider.hzux) + 0.25 * side, spider.hzs * 0.035 + 0.12, spider.hzs * 0.075 + 0.15);
                                }
                                // glint pulses between 0.2 and 1.0 and scales the glow and white
                                // core of the gem 0.4 behind the centre.
                                double glint = 0.6 + 0.4 * Math.Sin(timing.clock * 0.006);
                                CxDisc(g, cream, sa * 0.3 * glint, HX(-0.4, 0.0), HY(-0.4, 0.0), spider.hzs * 0.32);
                                CxNeonPoly(g, cream, sa, 0.65, HX(-0.4, 0.0), HY(-0.4, 0.0), 4, spider.hzs * 0.17, Math.Atan2(spider.hzuy, spider.hzux));
                                CxDisc(g, Color.White, sa * glint, HX(-0.4, 0.0), HY(-0.4, 0.0), spider.hzs * 0.06 + 0.25);
                                // Milliseconds from BreathClock to this frame's clock value.
                                double sinceBreath = timing.clock - BreathClock;
                                // Breath envelope: it rises over the first 70 ms, holds at 1 until
                                // 720 ms and falls to 0 at 1100 ms; negative values give 0. For
                                // example, 35 ms gives 0.5 and 900 ms gives 200/380 ≈ 0.53.
                                double breath = Math.Min(1.0, Math.Max(0.0, sinceBreath) / 70.0) * Math.Max(0.0, Math.Min(1.0, (1100.0 - sinceBreath) / 380.0));
                                if (breath > 0.01)
                                {
                                    Overlay.SolarSegmentFrame flame = new Overlay.SolarSegmentFrame();
                                    // spread opens the flame from 35% to its full length over the
                                    // first 200 ms.
                                    double spread = 0.35 + 0.65 * Math.Min(1.0, Math.Max(0.0, sinceBreath) / 200.0);
                                    // The flame frame starts at 1.7 head units ahead, just past
                                    // the outline's front vertex, and copies the head's heading
                                    // and normal.
                                    flame.bzmx = HX(1.7, 0.0);
                                    flame.bzmy = HY(1.7, 0.0);
                                    flame.bzux = spider.hzux;
                                    flame.bzuy = spider.hzuy;
                                    flame.bznx = spider.hznx;
                                    flame.bzny = spider.hzny;
                                    double flameAlpha = sa * breath;
                                    double phase = 0.0;
                                    // flameSize is 6.5 head sizes. flicker mixes two sines and
                                    // stays between 0.52 and 1.08, so bzL is the animated flame
                                    // length.
                                    double flameSize = spider.hzs * 6.5;
                                    double flicker = 0.8 + 0.2 * Math.Sin(timing.clock * 0.011 + phase) + 0.08 * Math.Sin(timing.clock * 0.037 + phase);
                                    flame.bzL = flameSize * flicker * spread;
                                    CxDisc(g, Color.FromArgb(255, 140, 0), flameAlpha * 0.22, flame.bzmx, flame.bzmy, flameSize * 0.14);
                                    CxDisc(g, Color.FromArgb(253, 224, 71), flameAlpha * 0.5, flame.bzmx, flame.bzmy, flameSize * 0.06);
                                    // Three layers (orange, yellow, near white) shrink by 0.3 per
                                    // layer. Each has three tongues except the last, which keeps
                                    // only the centre one, giving seven tongues.
                                    for (int layer = 0; layer < 3; layer++)
                                    {
                                        Color layerColor = (layer == 0) ? Color.FromArgb(255, 140, 0) : ((layer == 1) ? Color.FromArgb(253, 224, 71) : Color.FromArgb(255, 255, 230));
                                        for (int tongue = -1; tongue <= 1; tongue++)
                                        {
                                            Overlay.SolarLoopPath lick = new Overlay.SolarLoopPath();
                                            lick.Frame = flame;
                                            lick.Head = spider;
                                            lick.Start = anchor;
                                            lick.Clock = timing;
                                            // Layer 2 draws only the centre tongue.
                                            if (layer != 2 || tongue == 0)
                                            {
                                                // Side tongues bend about ±0.3 rad off the heading
                                                // with a small wobble. bzv is the bent direction and
                                                // (bzwx, bzwy) is its normal.
                                                double bend = tongue * (0.3 + 0.06 * Math.Sin(timing.clock * 0.013 + tongue + phase));
                                                lick.bzvx = flame.bzux * Math.Cos(bend) + flame.bznx * Math.Sin(bend);
                                                lick.bzvy = flame.bzuy * Math.Cos(bend) + flame.bzny * Math.Sin(bend);
                                                lick.bzwx = 0.0 - lick.bzvy;
                                                lick.bzwy = lick.bzvx;
                                                // Side tongues are 0.62 to 0.82 of the centre
                                                // tongue's length, times the layer scale of 1, 0.7
                                                // or 0.4.
                                                double scale = (1.0 - layer * 0.3) * ((tongue == 0) ? 1.0 : (0.72 + 0.1 * Math.Sin(timing.clock * 0.021 + tongue * 2)));
                                                lick.bzw = 0.36;
                                                lick.bzln = flame.bzL * scale;
                                                // bzfl gives each layer and tongue its own phase so
                                                // the loops do not move in step.
                                                lick.bzfl = timing.clock * 0.03 + layer * 1.3 + tongue * 2.2 + phase;
                                                CxFCurve(g, layerColor, flameAlpha * (0.1 + layer * 0.13), 30, lick.LoopX1, lick.LoopY1);
                                                CxCurve(g, layerColor, flameAlpha * 0.25, 4.0, 30, true, lick.LoopX2, lick.LoopY2);
                                                CxCurve(g, Mix(layerColor, Color.White, 0.2 + layer * 0.2), flameAlpha, 1.2, 30, true, lick.LoopX3, lick.LoopY3);
                                            }
                                        }
                                    }
                                    Overlay.SolarStrandIndex rayIndex = new Overlay.SolarStrandIndex();
                                    for (rayIndex.bzt = 0; rayIndex.bzt < 5; rayIndex.bzt++)
                                    {
                                        Overlay.SolarStrandPath streak = new Overlay.SolarStrandPath();
                                        streak.Index = rayIndex;
                                        streak.Frame = flame;
                                        streak.Head = spider;
                                        streak.Start = anchor;
                                        streak.Clock = timing;
                                        // Five strands with bzo from -0.3 to 0.3 in 0.15 steps and
                                        // length factor bzr between 0.83 and 1.07.
                                        streak.bzo = (rayIndex.bzt - 2) * 0.15;
                                        streak.bzr = 0.95 + 0.12 * Math.Sin(rayIndex.bzt * 2.1 + timing.clock * 0.01);
                                        CxCurve(g, Color.FromArgb(253, 224, 71), flameAlpha * 0.75, 0.65, 14, false, streak.StrandX, streak.StrandY);
                                    }
                                    // Eight sparks, each with its own age offset, cycling every
                                    // 1/0.0016 = 625 ms.
                                    for (int spark = 0; spark < 8; spark++)
                                    {
                                        double sparkAge = (timing.clock * 0.0016 + spark * 0.131 + phase) % 1.0;
                                        // A spark travels from 0.2 to 1.35 flame lengths ahead. It
                                        // drifts sideways more as it ages and fades and shrinks
                                        // with sparkAge.
                                        double sparkX = flame.bzmx + flame.bzux * flame.bzL * (0.2 + sparkAge * 1.15) + flame.bznx * flame.bzL * (Math.Sin(spark * 2.39) * 0.32 * sparkAge + Math.Sin(timing.clock * 0.01 + spark) * 0.05);
                                        double sparkY = flame.bzmy + flame.bzuy * flame.bzL * (0.2 + sparkAge * 1.15) + flame.bzny * flame.bzL * (Math.Sin(spark * 2.39) * 0.32 * sparkAge + Math.Sin(timing.clock * 0.01 + spark) * 0.05);
                                        CxDisc(g, Color.FromArgb(253, 224, 71), flameAlpha * (1.0 - sparkAge) * 0.3, sparkX, sparkY, 2.8 * (1.0 - sparkAge * 0.5));
                                        CxDisc(g, Color.FromArgb(255, 255, 230), flameAlpha * (1.0 - sparkAge), sparkX, sparkY, 0.8999999999999999 * (1.0 - sparkAge * 0.5));
                                        // Sparks 0, 3 and 6 also get a small rotating orange
                                        // four-sided outline.
                                        if (spark % 3 == 0)
                                        {
                                            CxNeonPoly(g, Color.FromArgb(255, 140, 0), flameAlpha * (1.0 - sparkAge), 0.55, sparkX, sparkY, 4, 2.0, timing.clock * 0.01 + spark);
                                        }
                                    }
                                }
                                // Leaves the switch; since i = 1 is the last iteration, the head
                                // and flame are the final things painted this frame.
                                break;
                            }
                    }
                }
            }
        }
    }
}
