/*
 * Draws one frame of the cursor trail by walking the point history from its last entry down to
 * entry 1, turning each pair of neighbouring points into a segment that fades with the age of its
 * lower-index point. Every non-particle mode gets a glow underlay per segment, but only the
 * "dshadow" mode goes further. It adds a shadow body with neon edges, webbing, wake and eyes along
 * the path, fangs at the far end of the list, and a winged, horned head with a timed breath effect
 * anchored on history[0]. Per-segment values are written into small linked helper objects, which
 * share one ClockState per frame, before their members are handed to the curve drawing calls.
 * Settings, the elapsed clock and both trail colours are read once at the top, so every piece of a
 * frame uses the same time and colours.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete {
    internal sealed partial class Overlay : Form {
        // ---------------- Trail ----------------
        private void DrawTrailList_20(Graphics g, List<PointAge> history) {
            // One ClockState is shared by every helper object built below; its clock field is
            // filled a few lines later, before any helper object is created, so all of them see
            // the same frame time.
            var frame = new ClockState();
            double back = TrailBack(Settings.Shape);
            var mode = Settings.Trail;
            // Particle modes and "none" leave through this early return, and at least two points
            // are needed to form a segment. With exactly two, the loop runs once with i = 1, so
            // the fangs and the head are drawn on the same segment.
            if (mode == "none" || IsParticleTrail(mode) || history.Count < 2) return;
            // The tick count is captured once so every segment's age is measured against the same
            // instant.
            long now = Stopwatch.GetTimestamp();
            // Milliseconds since born, used below as the phase for all time-driven animation:
            // colour cycling, blinking, pulsing and the breath timing.
            double clock = (DateTime.UtcNow - born).TotalMilliseconds;
            frame.clock = clock;
            // How long a point stays visible. Example: Length 10 and a multiplier of 1 give (120 +
            // 140) * 1 = 260 ms.
            double timeWindow = (120.0 + Settings.Length * 14.0) * TrailMul(mode);
            // Percentage settings are turned into 0..1 factors here; for example TrailOpacity 80
            // becomes 0.8.
            double baseOp = Settings.TrailOpacity / 100.0;
            double glowA = Settings.Glow / 100.0;
            double sp = Settings.ColorSpeed / 100.0;
            // Both colours are resolved once per frame, so every segment of this frame shares
            // them.
            Color c1 = CycCol(Settings.TrailColor, clock);
            Color c2 = CycCol(Settings.TrailColor2, clock);
            // The walk runs from the end of the list toward index 0. The segment touching
            // history[0] is therefore handled last (i = 1), and the head drawn there paints over
            // everything drawn before it.
            for (int i = history.Count - 1; i > 0; i--) {
                // A fresh Origin per segment records that segment's start point for the helper
                // objects that link to it.
                var seg = new Origin();
                PointAge p0 = history[i], p1 = history[i - 1];
                // Stopwatch ticks are converted to milliseconds: tick difference * 1000 /
                // Frequency.
                double ageMs = (now - p1.Time) * 1000.0 / Stopwatch.Frequency;
                // Linear fade from 1 when new to 0 at the end of the window. Example: a 65 ms old
                // point in a 260 ms window gives a = 0.75, and anything at or past 260 ms is
                // skipped by the next line.
                double a = 1 - ageMs / timeWindow;
                if (a <= 0) continue;
                // These patterned modes drop segments by the point counter N. With an integer N,
                // dash keeps N 0..2, skips 3..5 and repeats. Morse skips 3 and 5 out of every six,
                // keeping 0, 1, 2 and 4. Echo, beads, footprints and stitch keep every fourth,
                // second, third and third point.
                if (mode == "dash" && (p1.N / 3) % 2 == 1) continue;
                if (mode == "echo" && p1.N % 4 != 0) continue;
                if (mode == "beads" && p1.N % 2 != 0) continue;
                if (mode == "footprints" && p1.N % 3 != 0) continue;
                if (mode == "stitch" && p1.N % 3 != 0) continue;
                if (mode == "morse" && (p1.N % 6 == 3 || p1.N % 6 == 5)) continue;

                // Width shrinks with age but never drops below 0.6. Example: Width 8 at a = 0.75
                // gives 6.
                double w = Math.Max(0.6, Settings.Width * a);
                // The factor 1.2 holds opacity at full until the fade passes about 0.83. Example:
                // base 0.8 at a = 0.75 gives 0.8 * 0.9 = 0.72.
                double op = baseOp * Math.Min(1, a * 1.2);
                // p0 is the point at index i and p1 the one at index i - 1, so (px, py) to (nx,
                // ny) runs toward history[0].
                double px = p0.P.X, py = p0.P.Y, nx = p1.P.X, ny = p1.P.Y;
                seg.x0 = px;
                seg.y0 = py;

                Color segCol = c1;
                // Rainbow hue moves with time and with N (5 per point), so neighbouring segments
                // differ in hue. Gradient mixes toward the second colour as the segment ages,
                // since 1 - a grows from 0 to 1.
                if (mode == "rainbow") segCol = Hsl(clock * sp / 6.0 + p1.N * 5, 0.9, 0.62);
                else if (mode == "gradient") segCol = Mix(c1, c2, 1 - a);
                // Glow underlay.
                if (glowA > 0 && mode != "comet" && !lowDetail) {
                    // The underlay is 2.8 times the width plus 2 and 40 % of the scaled glow
                    // opacity, so it sits wider and fainter than anything drawn over it.
                    Seg(g, segCol, op * glowA * 0.4, w * 2.8 + 2, px, py, nx, ny);
                }
                // Every mode other than dshadow stops here for this segment, so all the shadow,
                // fang and head drawing below belongs only to dshadow.
                if (mode != "dshadow") continue;

                Color rose = Color.FromArgb(244, 63, 94);
                Color ink = Color.FromArgb(12, 10, 24);
                // The distance test is taken from the segment's far end to history[0], not to the
                // segment's own start.
                var _p0 = history[0].P;
                double dzhx = _p0.X - nx, dzhy = _p0.Y - ny;
                double dzlen = Math.Sqrt(dzhx * dzhx + dzhy * dzhy) + 0.001;
                // The threshold equals 1.75 head sizes, since (Width * 0.45 + 5) * 1.55 is the
                // head size set below. Example: Width 8 gives 8.6 * 1.55 * 1.75 ≈ 23.3, so shadow
                // segments within that distance of history[0] are left out.
                double dzT = (Settings.Width * 0.45 + 5) * 1.55 * 1.75;
                if (dzlen > dzT) {
                    var shadow = new LeftWing();
                    shadow.Start = seg;
                    shadow.Clock = frame;
                    // Past the threshold the shadow fades in over the next 12 pixels. Example: at
                    // 29.3 pixels, (29.3 - 23.3) / 12 = 0.5.
                    double dzfade = Math.Min(1, (dzlen - dzT) / 12.0);
                    // The body direction is taken from the point four entries further along the
                    // list (clamped to the last entry) to the segment end. This smooths it over
                    // several points instead of one short step.
                    var back4 = history[Math.Min(history.Count - 1, i + 4)].P;
                    double dzfux = nx - back4.X, dzfuy = ny - back4.Y;
                    double dzfl = Math.Sqrt(dzfux * dzfux + dzfuy * dzfuy);
                    // If that span is under 1.5 pixels, the segment's own vector is used instead.
                    // The 0.001 added next keeps the division finite even when both points
                    // coincide.
                    if (dzfl < 1.5) { dzfux = nx - px; dzfuy = ny - py; dzfl = Math.Sqrt(dzfux * dzfux + dzfuy * dzfuy); }
                    dzfl += 0.001;
                    shadow.dzux = dzfux / dzfl;
                    shadow.dzuy = dzfuy / dzfl;
                    // The normal is the unit direction rotated by 90 degrees, (-uy, ux), and it is
                    // used to offset the edges to either side.
                    shadow.dznx = -shadow.dzuy;
                    shadow.dzny = shadow.dzux;
                    double dznx2 = shadow.dznx, dzny2 = shadow.dzny;
                    // Half-width of the shadow body. Example: Width 8, op 0.72 and fade 1 give 9 *
                    // 1.128 * 1 * 1.05 ≈ 10.66, so the two edges sit about ±8.5 pixels off the
                    // path.
                    shadow.dzbw = (Settings.Width * 0.6 + 4.2) * (0.3 + 1.15 * op) * (0.35 + 0.65 * dzfade) * 1.05;
                    double dztail = 0;
                    // With dztail set to 0, both sway offsets are 0, so the edge lines start
                    // exactly at px,py and end at nx,ny shifted only by the width.
                    double dza1 = Math.Sin(-ArcD(history, i - 1) * 0.3 / 6 - clock * 0.008) * dztail;
                    double dza0 = Math.Sin(-ArcD(history, i) * 0.3 / 6 - clock * 0.008) * dztail;
                    double dzx0 = px + shadow.dznx * dza0, dzy0 = py + shadow.dzny * dza0;
                    shadow.dzx1 = nx + shadow.dznx * dza1;
                    shadow.dzy1 = ny + shadow.dzny * dza1;

                    double dzop = op * dzfade;
                    // The shadow colour leans toward c1 as opacity rises and toward c2 as the
                    // segment fades.
                    Color dzart = Mix(c2, c1, op);
                    // twin neon edges
                    CxNeon(g, dzart, dzop, 1.1, dzx0 + shadow.dznx * shadow.dzbw * 0.8, dzy0 + shadow.dzny * shadow.dzbw * 0.8, shadow.dzx1 + shadow.dznx * shadow.dzbw * 0.8, shadow.dzy1 + shadow.dzny * shadow.dzbw * 0.8);
                    CxNeon(g, dzart, dzop, 1.1, dzx0 - shadow.dznx * shadow.dzbw * 0.8, dzy0 - shadow.dzny * shadow.dzbw * 0.8, shadow.dzx1 - shadow.dznx * shadow.dzbw * 0.8, shadow.dzy1 - shadow.dzny * shadow.dzbw * 0.8);
                    // dzph2 is stored on the shadow object, which the webbing object below links
                    // to through web.Left.
                    shadow.dzph2 = p1.N * 0.45 + clock * 0.009;

                    // WEBBING
                    if (p1.N % 6 == 1) {
                        var web = new RightWing();
                        web.Left = shadow;
                        web.Start = seg;
                        web.Clock = frame;
                        // Webbing reach peaks at mid opacity, because sin(op * π) is largest at op
                        // = 0.5. Example: op 0.5 gives 0.6 * 1.45 * 1.3 ≈ 1.13.
                        web.dzfl = 0.6 * (0.35 + 1.1 * Math.Sin(op * 3.1416)) * 1.3;
                        CxCurve(g, dzart, dzop * 0.2, 3.0999999999999996, 10, false, web.EdgeX1, web.EdgeY1);
                        CxCurve(g, Mix(dzart, rose, 0.45), dzop * 0.95, 0.75, 10, false, web.EdgeX2, web.EdgeY2);
                        // End point of the webbing's extra strut: pushed outward along the normal
                        // past the edge line and pulled back along the body direction. It then
                        // links the upper edge point at the segment end to this point.
                        double dzax = shadow.dzx1 + shadow.dznx * shadow.dzbw * (0.8 + web.dzfl) - shadow.dzux * shadow.dzbw * web.dzfl * 1.15;
                        double dzay = shadow.dzy1 + shadow.dzny * shadow.dzbw * (0.8 + web.dzfl) - shadow.dzuy * shadow.dzbw * web.dzfl * 1.15;
                        CxSeg(g, Mix(dzart, rose, 0.3), dzop * 0.5, 0.5, shadow.dzx1 + shadow.dznx * shadow.dzbw * 0.8, shadow.dzy1 + shadow.dzny * shadow.dzbw * 0.8, dzax, dzay);
                    }
                    // crimson wake
                    if (p1.N % 6 == 0) {
                        // The wake grows as the segment fades. Example: Width 8 at op 0.72 gives
                        // 8.8 * (0.6 + 0.504) ≈ 9.7, and it rises by (1 - op) * 12 pixels.
                        double wa = (4 + Settings.Width * 0.6) * (0.6 + (1 - op) * 1.8);
                        double wx = shadow.dzx1 + Math.Sin(p1.N * 1.9) * shadow.dzbw;
                        double wy = shadow.dzy1 - (1 - op) * 12 * 1.0;
                        CxDisc(g, Color.FromArgb(88, 28, 135), dzop * 0.16, wx, wy, wa * 1.45);
                        CxDisc(g, Color.FromArgb(18, 6, 30), dzop * 0.45, wx, wy, wa);
                    }
                    // blinking eyes
                    if (p1.N % 11 == 5) {
                        // Eyes sit 2.4 half-widths to the minus-normal side of the segment end.
                        double wx = shadow.dzx1 - dznx2 * shadow.dzbw * 2.4, wy = shadow.dzy1 - dzny2 * shadow.dzbw * 2.4;
                        // Blink gate: the sine drops to -0.8 or below for about a fifth of each
                        // roughly 1.57 s cycle, and the eyes then dim to 10 %. The + N term gives
                        // each eye pair its own phase.
                        double fl = Math.Sin(clock * 0.004 + p1.N) > -0.8 ? 1.0 : 0.1;
                        CxEllF(g, rose, dzop * fl, wx - 1.7, wy, 0.25, 1.4, 0.6);
                        CxEllF(g, rose, dzop * fl, wx + 1.7, wy, -0.25, 1.4, 0.6);
                        CxDisc(g, rose, dzop * 0.15 * fl, wx, wy, 5);
                    }
                }
                // FANGS
                if (i == history.Count - 1 && !headPass) {
                    var fang = new TailAxis();
                    double fgux = nx - px, fguy = ny - py;
                    double fgfa = Math.Sqrt(fgux * fgux + fguy * fguy) + 0.001;
                    fang.tzux = fgux / fgfa;
                    fang.tzuy = fguy / fgfa;
                    // Fang size. Example: Width 8 gives (4 + 4) * 1.3 = 10.4.
                    fang.tzs = (Settings.Width * 0.5 + 4) * 1.3;
                    // The fangs stay at full strength until op falls below 1/3, then fade
                    // linearly.
                    double fgact = Math.Min(1, op * 3);
                    var tooth = new TailStrand();
                    tooth.Axis = fang;
                    tooth.Start = seg;
                    tooth.Clock = frame;
                    tooth.tzk = -1;
                    // tzk takes the values -1, 0 and 1, giving three strands; the middle one uses
                    // rose and the outer two c2.
                    while (tooth.tzk <= 1) {
                        Color fc = tooth.tzk == 0 ? rose : c2;
                        CxCurve(g, fc, fgact * 0.25, 2.3, 12, false, tooth.TailX1, tooth.TailY1);
                        CxCurve(g, fc, fgact * 0.85, 0.7, 12, false, tooth.TailX2, tooth.TailY2);
                        tooth.tzk++;
                    }
                    // The fan angle points opposite the segment direction, away from the rest of
                    // the trail.
                    double fgang = Math.Atan2(-fang.tzuy, -fang.tzux);
                    for (int k = 0; k < 5; k++) {
                        // Five claws spaced 0.34 rad apart around that angle (from -0.68 to
                        // +0.68). The middle claw (k = 2) is longer: 2.0 instead of 1.5 fang
                        // sizes.
                        double ca = fgang + (k - 2) * 0.34;
                        double cc = Math.Cos(ca), cs = Math.Sin(ca);
                        double cl = fang.tzs * (1.5 + (k == 2 ? 0.5 : 0));
                        double cw = fang.tzs * 0.26;
                        // Each claw is a diamond built from two triangles that share the base
                        // point and the tip, with side points at half length offset by ±cw across
                        // the claw.
                        CxTri(g, c2, fgact * 0.18, px, py, px + cc * cl * 0.5 - cs * cw, py + cs * cl * 0.5 + cc * cw, px + cc * cl, py + cs * cl);
                        CxTri(g, c2, fgact * 0.18, px, py, px + cc * cl * 0.5 + cs * cw, py + cs * cl * 0.5 - cc * cw, px + cc * cl, py + cs * cl);
                        CxNeon(g, c2, fgact, 0.65, px + cc * cl * 0.5 - cs * cw, py + cs * cl * 0.5 + cc * cw, px + cc * cl, py + cs * cl);
                        CxNeon(g, c2, fgact, 0.65, px + cc * cl * 0.5 + cs * cw, py + cs * cl * 0.5 - cc * cw, px + cc * cl, py + cs * cl);
                    }
                    CxDisc(g, rose, fgact * 0.3, px, py, fang.tzs * 0.6);
                    CxDisc(g, rose, fgact, px, py, 1.1);
                }
                // HEAD
                if (i == 1 && !noHead) {
                    var head = new HeadShape();
                    head.Start = seg;
                    head.Clock = frame;
                    var h0 = history[0].P;
                    // Indices 7 and 17 are clamped to the list end, so short histories reuse the
                    // last point.
                    var h7 = history[Math.Min(history.Count - 1, 7)].P;
                    var h17 = history[Math.Min(history.Count - 1, 17)].P;
                    double hdx = h0.X - h7.X, hdy = h0.Y - h7.Y;
                    double hd7 = Math.Sqrt(hdx * hdx + hdy * hdy) + 0.001;
                    double hfx = h0.X - h17.X, hfy = h0.Y - h17.Y;
                    double hd17 = Math.Sqrt(hfx * hfx + hfy * hfy) + 0.001;
                    // When both look-back spans exceed 2 pixels, the heading blends the two unit
                    // directions 55/45 and scales the result to length 20. Otherwise the raw
                    // vector to h7 is kept.
                    if (hd7 > 2 && hd17 > 2) {
                        hdx = (hdx / hd7 * 0.55 + hfx / hd17 * 0.45) * 20;
                        hdy = (hdy / hd7 * 0.55 + hfy / hd17 * 0.45) * 20;
                    }
                    double hlen = Math.Sqrt(hdx * hdx + hdy * hdy);
                    // If the heading is still under 2 pixels long, the last segment's own vector
                    // is used, which also points toward history[0].
                    if (hlen < 2) { hdx = nx - px; hdy = ny - py; hlen = Math.Sqrt(hdx * hdx + hdy * hdy); }
                    hlen += 0.001;
                    head.hzux = hdx / hlen;
                    head.hzuy = hdy / hlen;
                    head.hznx = -head.hzuy;
                    head.hzny = head.hzux;
                    // Head size. Example: Width 8 gives 8.6 * 1.55 ≈ 13.3 pixels. Most head
                    // geometry below is measured in multiples of this.
                    head.hzs = (Settings.Width * 0.45 + 5) * 1.55;
                    // pulse and hzf2 share a period of 2π / 0.0075 ≈ 838 ms; hzf2 lags pulse by
                    // 0.9 rad.
                    double pulse = 0.5 + 0.5 * Math.Sin(clock * 0.0075);
                    head.hzf2 = 0.5 + 0.5 * Math.Sin(clock * 0.0075 - 0.9);
                    head.hzcx = h0.X;
                    head.hzcy = h0.Y;
                    double hop = Math.Min(1, op * 1.5);
                    double hzs = head.hzs;
                    // headX and headY map head-local coordinates to the screen. "along" is
                    // measured in head sizes along the heading and "across" in head sizes along
                    // the normal. For example, (1, 0) is one head size in front of h0 and (-1.9,
                    // 0.3) is behind it and to one side.
                    Func<double, double, double> headX = (along, across) => head.hzcx + head.hzux * head.hzs * along + head.hznx * head.hzs * across;
                    Func<double, double, double> headY = (along, across) => head.hzcy + head.hzuy * head.hzs * along + head.hzny * head.hzs * across;

                    // halo behind the head
                    double hcx = headX(-0.7, 0), hcy = headY(-0.7, 0);
                    // The halo is centred 0.7 head sizes behind the head centre. Two
                    // counter-rotating triangles sit 3.1416 rad apart and turn slowly with the
                    // clock.
                    CxRing(g, rose, hop * 0.3, 0.7, hcx, hcy, hzs * 1.75);
                    CxRing(g, c1, hop * 0.16, 0.55, hcx, hcy, hzs * 2.1);
                    CxNeonPoly(g, c1, hop * 0.2, 0.55, hcx, hcy, 3, hzs * 1.7, -clock * 0.0012);
                    CxNeonPoly(g, rose, hop * 0.14, 0.5, hcx, hcy, 3, hzs * 1.7, -clock * 0.0012 + 3.1416);
                    for (int k = 0; k < 12; k++) {
                        // Twelve ticks spaced 0.5236 rad (30 degrees) apart rotate at 0.001 rad
                        // per ms, about one turn every 6.3 s. Every third tick is longer (2.25
                        // instead of 1.95 head sizes) and carries a dot.
                        double ta = clock * 0.001 + k * 0.5236;
                        double tr = k % 3 == 0 ? 2.25 : 1.95;
                        CxSeg(g, rose, hop * 0.4, 0.55, hcx + Math.Cos(ta) * hzs * 1.75, hcy + Math.Sin(ta) * hzs * 1.75, hcx + Math.Cos(ta) * hzs * tr, hcy + Math.Sin(ta) * hzs * tr);
                        if (k % 3 == 0) {
                            CxDisc(g, rose, hop * 0.6, hcx + Math.Cos(ta) * hzs * 2.35, hcy + Math.Sin(ta) * hzs * 2.35, 0.7);
                        }
                    }

                    // wing direction: bend back along the older path
                    head.hwbx = h17.X - h0.X;
                    head.hwby = h17.Y - h0.Y;
                    double wbl = Math.Sqrt(head.hwbx * head.hwbx + head.hwby * head.hwby);
                    // If the point 17 entries back is within two head sizes, the wing direction
                    // falls back to straight behind the heading, and wbl = 1 keeps the next
                    // division harmless.
                    if (wbl < hzs * 2) {
                        head.hwbx = -head.hzux;
                        head.hwby = -head.hzuy;
                        wbl = 1;
                    }
                    head.hwbx /= wbl;
                    head.hwby /= wbl;
                    // The wing direction is 30 % along the older path and 70 % straight back, then
                    // renormalised. On a straight path both parts agree and the result stays
                    // straight back.
                    head.hwbx = head.hwbx * 0.3 - head.hzux * 0.7;
                    head.hwby = head.hwby * 0.3 - head.hzuy * 0.7;
                    wbl = Math.Sqrt(head.hwbx * head.hwbx + head.hwby * head.hwby) + 0.001;
                    head.hwbx /= wbl;
                    head.hwby /= wbl;

                    // bat wings
                    double spread = 0.52 + 0.32 * pulse;
                    double swell = 0.85 + 0.15 * pulse;
                    var arm = new WingSide();
                    arm.hws = -1;
                    // hws starts at -1 and steps by 2, so the body runs twice, once for each side,
                    // mirroring the wing through the sign of side.
                    while (arm.hws <= 1) {
                        var wing = new WingPath();
                        wing.Side = arm;
                        wing.Head = head;
                        wing.Start = seg;
                        wing.Clock = frame;
                        wing.hwsx = headX(-1.9, 0.3 * arm.hws);
                        wing.hwsy = headY(-1.9, 0.3 * arm.hws);
                        double side = arm.hws;
                        double rootX = wing.hwsx, rootY = wing.hwsy;
                        // boneX and boneY give a point on the wing fan. tt sets the angle, 0.12 +
                        // tt * spread, turned from the wing direction toward this side's normal.
                        // reach scales the distance. The bend term bows sideways in proportion to
                        // reach squared, so points near the root barely bend. Example: tt = 1 at
                        // pulse 0.5 gives angle 0.80 and length ≈ 5.32 head sizes.
                        Func<double, double, double> boneX = (tt, reach) => {
                            double th = 0.12 + tt * spread;
                            double len = hzs * (3.5 + 2 * Math.Sin(tt * 2.4) + 0.9 * tt) * swell;
                            double bend = 0.1 + 0.16 * Math.Sin(clock * 0.006 - tt * 2.4);
                            return rootX + (head.hwbx * Math.Cos(th) + head.hznx * side * Math.Sin(th)) * len * reach
                                - (head.hwby * Math.Cos(th) + head.hzny * side * Math.Sin(th)) * side * len * bend * reach * reach;
                        };
                        Func<double, double, double> boneY = (tt, reach) => {
                            double th = 0.12 + tt * spread;
                            double len = hzs * (3.5 + 2 * Math.Sin(tt * 2.4) + 0.9 * tt) * swell;
                            double bend = 0.1 + 0.16 * Math.Sin(clock * 0.006 - tt * 2.4);
                            return rootY + (head.hwby * Math.Cos(th) + head.hzny * side * Math.Sin(th)) * len * reach
                                + (head.hwbx * Math.Cos(th) + head.hznx * side * Math.Sin(th)) * side * len * bend * reach * reach;
                        };
                        // The wrist and elbow are points at partial reach on the same fan: 0.42
                        // and 0.2 of full length, at angles just past the outermost finger.
                        wing.hwwx = boneX(1.12, 0.42);
                        wing.hwwy = boneY(1.12, 0.42);
                        double elbowX = boneX(1.25, 0.2), elbowY = boneY(1.25, 0.2);
                        // Trailing anchor 3.3 head sizes back along the wing direction, nudged 0.2
                        // head sizes out to this side. The last membrane panel closes onto it.
                        wing.hwax = wing.hwsx + head.hwbx * hzs * 3.3 + head.hznx * arm.hws * hzs * 0.2;
                        wing.hway = wing.hwsy + head.hwby * hzs * 3.3 + head.hzny * arm.hws * hzs * 0.2;
                        CxCurve(g, c2, hop * 0.16, 2.1, 16, false, wing.SpanX, wing.SpanY);
                        for (int k = 0; k < 4; k++) {
                            var rib = new WingRib();
                            rib.Wing = wing;
                            rib.Side = arm;
                            rib.Head = head;
                            rib.Start = seg;
                            rib.Clock = frame;
                            // Four fingers at tt = 1, 0.73, 0.46 and 0.19. Each panel spans one
                            // finger tip to the next. The fourth would fall at -0.08, so k = 3
                            // ends at the trailing anchor instead.
                            double ribA = 1 - k * 0.27;
                            double ribB = ribA - 0.27;
                            Color ribCol = Mix(c1, c2, k / 3.0);
                            rib.htx = boneX(ribA, 1);
                            rib.hty = boneY(ribA, 1);
                            rib.hnx2 = k < 3 ? boneX(ribB, 1) : wing.hwax;
                            rib.hny2 = k < 3 ? boneY(ribB, 1) : wing.hway;
                            rib.hmx = (rib.htx + rib.hnx2) * 0.5;
                            rib.hmy = (rib.hty + rib.hny2) * 0.5;
                            // The panel's chord midpoint is pulled 30 % toward the wrist so the
                            // membrane sags inward. Two tinted triangles through that point are
                            // then drawn, with a darker ink triangle laid over them.
                            double bulgeX = rib.hmx + (wing.hwwx - rib.hmx) * 0.3;
                            double bulgeY = rib.hmy + (wing.hwwy - rib.hmy) * 0.3;
                            CxTri(g, ribCol, hop * 0.13, wing.hwwx, wing.hwwy, rib.htx, rib.hty, bulgeX, bulgeY);
                            CxTri(g, ribCol, hop * 0.13, wing.hwwx, wing.hwwy, bulgeX, bulgeY, rib.hnx2, rib.hny2);
                            CxTri(g, ink, hop * 0.25, wing.hwwx, wing.hwwy, rib.htx, rib.hty, rib.hnx2, rib.hny2);
                            CxCurve(g, ribCol, hop * 0.25, 1.7999999999999998, 12, false, rib.RibX1, rib.RibY1);
                            CxCurve(g, Mix(ribCol, Color.White, 0.2), hop * 0.9, 0.7, 12, false, rib.RibX2, rib.RibY2);
                            var vein = new VeinSide();
                            vein.hvv = 1;
                            // hvv takes the values 1 and 2, giving two veins per panel at 1/3 and
                            // 2/3 along the chord. Each is pushed toward the wrist by 0.3 * sin(vf
                            // * π), which is the same amount (about 0.26) at both positions.
                            while (vein.hvv < 3) {
                                var strand = new VeinPath();
                                strand.Sign = vein;
                                strand.Rib = rib;
                                strand.Wing = wing;
                                strand.Side = arm;
                                strand.Head = head;
                                strand.Start = seg;
                                strand.Clock = frame;
                                double vf = vein.hvv / 3.0;
                                strand.hvx = rib.htx + (rib.hnx2 - rib.htx) * vf + (wing.hwwx - rib.hmx) * 0.3 * Math.Sin(vf * 3.1416);
                                strand.hvy = rib.hty + (rib.hny2 - rib.hty) * vf + (wing.hwwy - rib.hmy) * 0.3 * Math.Sin(vf * 3.1416);
                                CxCurve(g, ribCol, hop * 0.35, 0.42, 6, false, strand.VeinX, strand.VeinY);
                                vein.hvv++;
                            }
                            CxNeon(g, ribCol, hop, 1.05, wing.hwwx, wing.hwwy, rib.htx, rib.hty);
                            CxSeg(g, Color.White, hop * 0.6, 0.42, wing.hwwx, wing.hwwy, rib.htx, rib.hty);
                            double jx = wing.hwwx + (rib.htx - wing.hwwx) * 0.55;
                            double jy = wing.hwwy + (rib.hty - wing.hwwy) * 0.55;
                            CxDisc(g, rose, hop * 0.9, jx, jy, 0.75);
                            double rdx = rib.htx - wing.hwwx, rdy = rib.hty - wing.hwwy;
                            double rl = Math.Sqrt(rdx * rdx + rdy * rdy) + 0.001;
                            // The small barb at each finger tip uses the unit finger direction
                            // (rdx, rdy) / rl. Its base is ±0.1 head sizes across the finger and
                            // its point is 0.35 head sizes beyond the tip.
                            CxNeonTri(g, rose, hop, 0.55, rib.htx - rdy / rl * hzs * 0.1, rib.hty + rdx / rl * hzs * 0.1, rib.htx + rdy / rl * hzs * 0.1, rib.hty - rdx / rl * hzs * 0.1, rib.htx + rdx / rl * hzs * 0.35, rib.hty + rdy / rl * hzs * 0.35);
                            double tipPulse = 0.6 + 0.4 * Math.Sin(clock * 0.01 + k * 1.3);
                            CxDisc(g, rose, hop * 0.22 * tipPulse, rib.htx, rib.hty, 2.4);
                            // A white sparkle appears only while this sine exceeds 0.82, roughly a
                            // fifth of each cycle. The k and side terms stagger it across fingers
                            // and wings.
                            if (Math.Sin(clock * 0.004 + k * 1.7 + arm.hws) > 0.82) {
                                CxStar4(g, Color.White, hop * 0.9, rib.htx, rib.hty, 2.6, clock * 0.01);
                            }
                            // Drip phase is the fractional part of a slow clock, repeating about
                            // every 1.67 s. The drop slides out to 2.2 head sizes past the tip
                            // while fading to nothing.
                            double drip = (clock * 0.0006 + k * 0.37) % 1.0;
                            CxDisc(g, rose, hop * (1 - drip) * 0.8, rib.htx + rdx / rl * hzs * drip * 2.2, rib.hty + rdy / rl * hzs * drip * 2.2, 0.65);
                        }
                        // arm bones
                        CxSeg(g, c1, hop * 0.2, hzs * 0.45, wing.hwsx, wing.hwsy, elbowX, elbowY);
                        CxSeg(g, c1, hop * 0.2, hzs * 0.35, elbowX, elbowY, wing.hwwx, wing.hwwy);
                        CxSeg(g, ink, hop * 0.7, hzs * 0.22, wing.hwsx, wing.hwsy, elbowX, elbowY);
                        CxSeg(g, ink, hop * 0.7, hzs * 0.17, elbowX, elbowY, wing.hwwx, wing.hwwy);
                        CxNeon(g, c1, hop, 1.15, wing.hwsx, wing.hwsy, elbowX, elbowY);
                        CxNeon(g, c1, hop, 1.1, elbowX, elbowY, wing.hwwx, wing.hwwy);
                        CxDisc(g, rose, hop, elbowX, elbowY, 1);
                        CxDisc(g, Color.White, hop, wing.hwwx, wing.hwwy, 1.15);
                        CxRing(g, rose, hop * 0.8, 0.55, wing.hwwx, wing.hwwy, hzs * 0.22);
                        double clx = wing.hwwx - elbowX, cly = wing.hwwy - elbowY;
                        double cll = Math.Sqrt(clx * clx + cly * cly) + 0.001;
                        // The thumb claw at the wrist points along the forearm, turned partly
                        // toward the head's heading.
                        CxNeonTri(g, rose, hop, 0.65, wing.hwwx, wing.hwwy, wing.hwwx + clx / cll * hzs * 0.25 + head.hzux * hzs * 0.35, wing.hwwy + cly / cll * hzs * 0.25 + head.hzuy * hzs * 0.35, wing.hwwx + head.hzux * hzs * 0.15, wing.hwwy + head.hzuy * hzs * 0.15);
                        CxCurve(g, c2, hop * 0.7, 0.65, 10, false, wing.ArmX, wing.ArmY);
                        // hws += 2 moves from -1 to 1 and ends the loop after the second wing.
                        CxTri(g, c2, hop * 0.1, wing.hwsx, wing.hwsy, wing.hwwx, wing.hwwy, wing.hwax, wing.hway);
                        arm.hws += 2;
                    }

                    // neck
                    CxSeg(g, c1, hop * 0.15, hzs * 1.3, headX(-0.8, 0), headY(-0.8, 0), headX(-1.9, 0), headY(-1.9, 0));
                    CxSeg(g, ink, hop * 0.6, hzs * 0.75, headX(-0.8, 0), headY(-0.8, 0), headX(-1.9, 0), headY(-1.9, 0));
                    CxNeon(g, c1, hop, 0.85, headX(-0.8, 0.38), headY(-0.8, 0.38), headX(-2, 0.42), headY(-2, 0.42));
                    CxNeon(g, c1, hop, 0.85, headX(-0.8, -0.38), headY(-0.8, -0.38), headX(-2, -0.42), headY(-2, -0.42));
                    // The array is read in groups of four per strand, as glow X, glow Y, line X
                    // and line Y. Entry q uses indices q*4 .. q*4+3, so the order here must keep
                    // each group together: three plus-side strands, then three minus-side strands.
                    var neck = new Func<double, double>[] {
                        head.PlusFirstX1, head.PlusFirstY1, head.PlusFirstX2, head.PlusFirstY2,
                        head.PlusSecondX1, head.PlusSecondY1, head.PlusSecondX2, head.PlusSecondY2,
                        head.PlusThirdX1, head.PlusThirdY1, head.PlusThirdX2, head.PlusThirdY2,
                        head.MinusFirstX1, head.MinusFirstY1, head.MinusFirstX2, head.MinusFirstY2,
                        head.MinusSecondX1, head.MinusSecondY1, head.MinusSecondX2, head.MinusSecondY2,
                        head.MinusThirdX1, head.MinusThirdY1, head.MinusThirdX2, head.MinusThirdY2
                    };
                    for (int q = 0; q < 6; q++) {
                        // q % 3 cycles 0, 1, 2 on each side, mixing 0 %, 50 % and 100 % toward
                        // rose.
                        Color nc = Mix(c1, rose, (q % 3) * 0.5);
                        CxCurve(g, nc, hop * 0.22, 1.9, 12, false, neck[q * 4], neck[q * 4 + 1]);
                        CxCurve(g, nc, hop * 0.85, 0.65, 12, false, neck[q * 4 + 2], neck[q * 4 + 3]);
                    }

                    // star-shaped hub
                    CxDisc(g, c1, hop * 0.18, headX(0.1, 0), headY(0.1, 0), hzs * 1.15);
                    // Eight vertices of the head outline in head-local coordinates. starA is along
                    // the heading and starB across it. The shape is mirror-symmetric: entries 1..3
                    // are mirrored by 7..5, and 0 and 4 lie on the axis. The front point is at
                    // 1.625.
                    double[] starA = { 1.625, 0.6875, -0.25, -1.1875, -1.3125, -1.1875, -0.25, 0.6875 };
                    double[] starB = { 0, 0.525, 0.775, 0.44999999999999996, 0, -0.44999999999999996, -0.775, -0.525 };
                    // (q + 1) % 8 wraps the last vertex back to the first so the outline closes.
                    // Three passes draw an ink fan from the centre, a tinted fan from (0.2, 0) and
                    // the neon outline.
                    for (int q = 0; q < 8; q++) {
                        int q2 = (q + 1) % 8;
                        CxTri(g, ink, hop * 0.85, headX(0, 0), headY(0, 0), headX(starA[q], starB[q]), headY(starA[q], starB[q]), headX(starA[q2], starB[q2]), headY(starA[q2], starB[q2]));
                    }
                    for (int q = 0; q < 8; q++) {
                        int q2 = (q + 1) % 8;
                        // Triangles 0 and 7 touch the front vertex and are drawn brighter, 0.22
                        // instead of 0.1.
                        CxTri(g, c1, hop * (q == 0 || q == 7 ? 0.22 : 0.1), headX(0.2, 0), headY(0.2, 0), headX(starA[q], starB[q]), headY(starA[q], starB[q]), headX(starA[q2], starB[q2]), headY(starA[q2], starB[q2]));
                    }
                    for (int q = 0; q < 8; q++) {
                        int q2 = (q + 1) % 8;
                        CxNeon(g, c1, hop, 1.1, headX(starA[q], starB[q]), headY(starA[q], starB[q]), headX(starA[q2], starB[q2]), headY(starA[q2], starB[q2]));
                    }
                    // White seams run from the snout and from the outline vertices to points on
                    // the centre line.
                    CxSeg(g, Color.White, hop * 0.32, 0.42, headX(1.625, 0), headY(1.625, 0), headX(-1.3125, 0), headY(-1.3125, 0));
                    CxSeg(g, Color.White, hop * 0.32, 0.42, headX(0.6875, 0.525), headY(0.6875, 0.525), headX(-0.25, 0), headY(-0.25, 0));
                    CxSeg(g, Color.White, hop * 0.32, 0.42, headX(0.6875, -0.525), headY(0.6875, -0.525), headX(-0.25, 0), headY(-0.25, 0));
                    CxSeg(g, Color.White, hop * 0.32, 0.42, headX(-0.25, 0.775), headY(-0.25, 0.775), headX(-0.25, 0), headY(-0.25, 0));
                    CxSeg(g, Color.White, hop * 0.32, 0.42, headX(-0.25, -0.775), headY(-0.25, -0.775), headX(-0.25, 0), headY(-0.25, 0));
                    CxSeg(g, Color.White, hop * 0.32, 0.42, headX(-1.1875, 0.44999999999999996), headY(-1.1875, 0.44999999999999996), headX(-0.6875, 0), headY(-0.6875, 0));
                    CxSeg(g, Color.White, hop * 0.32, 0.42, headX(-1.1875, -0.44999999999999996), headY(-1.1875, -0.44999999999999996), headX(-0.6875, 0), headY(-0.6875, 0));

                    // horns, curls and eyes
                    double headAng = Math.Atan2(head.hzuy, head.hzux);
                    // hs takes the values 1 and -1, mirroring the horns, curls, eyes and nostril
                    // highlights onto both sides.
                    for (int hs = 1; hs >= -1; hs -= 2) {
                        CxNeon(g, rose, hop, 0.85, headX(-0.75, 0.52 * hs), headY(-0.75, 0.52 * hs), headX(-2, 1.15 * hs), headY(-2, 1.15 * hs));
                        CxNeon(g, rose, hop, 0.7, headX(-1.2, 0.75 * hs), headY(-1.2, 0.75 * hs), headX(-1.45, 1.35 * hs), headY(-1.45, 1.35 * hs));
                        CxNeon(g, rose, hop, 0.65, headX(-1.65, 0.98 * hs), headY(-1.65, 0.98 * hs), headX(-2.05, 0.7 * hs), headY(-2.05, 0.7 * hs));
                        CxDisc(g, Color.White, hop, headX(-2, 1.15 * hs), headY(-2, 1.15 * hs), 0.65);
                        CxDisc(g, Color.White, hop * 0.8, headX(-1.45, 1.35 * hs), headY(-1.45, 1.35 * hs), 0.5);
                        Func<double, double> curlX = hs > 0 ? new Func<double, double>(head.PlusHornX) : new Func<double, double>(head.MinusHornX);
                        Func<double, double> curlY = hs > 0 ? new Func<double, double>(head.PlusHornY) : new Func<double, double>(head.MinusHornY);
                        CxCurve(g, rose, hop * 0.8, 0.55, 14, false, curlX, curlY);
                        CxDisc(g, rose, hop * 0.3, headX(0.3, 0.34 * hs), headY(0.3, 0.34 * hs), hzs * 0.3);
                        CxEllF(g, rose, hop, headX(0.3, 0.34 * hs), headY(0.3, 0.34 * hs), headAng + 0.25 * hs, hzs * 0.24 + 0.3, hzs * 0.09 + 0.2);
                        CxDisc(g, Color.White, hop, headX(0.36, 0.34 * hs), headY(0.36, 0.34 * hs), hzs * 0.04 + 0.2);
                        CxDisc(g, Color.White, hop * 0.7, headX(1.3, 0.14 * hs), headY(1.3, 0.14 * hs), hzs * 0.035 + 0.15);
                    }

                    // teeth, spikes and claws
                    double[] toothA = { 1.45, 1.21, 0.97, 0.73, 0.49 };
                    double[] toothB = { 1.33, 1.0899999999999999, 0.85, 0.61, 0.37 };
                    double[] toothC = { 1.39, 1.15, 0.9099999999999999, 0.6699999999999999, 0.43 };
                    // Three spikes per side run back along the neck. Each triangle uses
                    // spikeA/spikeAw, spikeB/spikeBw and spikeC/spikeCw at the same index as
                    // along/across pairs, and the widths narrow toward the back.
                    double[] spikeA = { -0.22999999999999998, -0.5499999999999999, -0.87 };
                    double[] spikeAw = { 0.74, 0.62, 0.5 };
                    double[] spikeB = { -0.47, -0.7899999999999999, -1.1099999999999999 };
                    double[] spikeBw = { 0.7178, 0.6013999999999999, 0.485 };
                    double[] spikeC = { -0.63, -0.95, -1.27 };
                    double[] spikeCw = { 1.04, 0.9199999999999999, 0.8 };
                    Color claw = Mix(c1, rose, 0.5);
                    for (int hs = 1; hs >= -1; hs -= 2) {
                        for (int q = 0; q < 5; q++) {
                            CxTri(g, Color.White, hop * 0.85, headX(toothA[q], 0.12 * hs), headY(toothA[q], 0.12 * hs), headX(toothB[q], 0.16 * hs), headY(toothB[q], 0.16 * hs), headX(toothC[q], 0.02 * hs), headY(toothC[q], 0.02 * hs));
                        }
                        CxNeon(g, c1, hop * 0.7, 0.55, headX(1.55, 0.1 * hs), headY(1.55, 0.1 * hs), headX(0.2, 0.42 * hs), headY(0.2, 0.42 * hs));
                        for (int q = 0; q < 3; q++) {
                            CxNeonTri(g, rose, hop, 0.55, headX(spikeA[q], spikeAw[q] * hs), headY(spikeA[q], spikeAw[q] * hs), headX(spikeB[q], spikeBw[q] * hs), headY(spikeB[q], spikeBw[q] * hs), headX(spikeC[q], spikeCw[q] * hs), headY(spikeC[q], spikeCw[q] * hs));
                        }
                        // Three claw lines fan out from one knuckle point, 1 head size back and
                        // 0.5 across, and a faint triangle fills between the outer two.
                        CxNeon(g, claw, hop * 0.9, 0.55, headX(-1, 0.5 * hs), headY(-1, 0.5 * hs), headX(-1.5, 0.75 * hs), headY(-1.5, 0.75 * hs));
                        CxNeon(g, claw, hop * 0.9, 0.55, headX(-1, 0.5 * hs), headY(-1, 0.5 * hs), headX(-1.65, 1.03 * hs), headY(-1.65, 1.03 * hs));
                        CxNeon(g, claw, hop * 0.9, 0.55, headX(-1, 0.5 * hs), headY(-1, 0.5 * hs), headX(-1.8, 1.31 * hs), headY(-1.8, 1.31 * hs));
                        CxTri(g, c1, hop * 0.2, headX(-1, 0.5 * hs), headY(-1, 0.5 * hs), headX(-1.5, 0.75 * hs), headY(-1.5, 0.75 * hs), headX(-1.8, 1.31 * hs), headY(-1.8, 1.31 * hs));
                        // The dark pupil uses the same centre and angle as the eye ellipse above,
                        // so it lands inside it.
                        CxEllF(g, ink, hop, headX(0.3, 0.34 * hs), headY(0.3, 0.34 * hs), headAng + 0.25 * hs, hzs * 0.035 + 0.12, hzs * 0.075 + 0.15);
                    }

                    // pulsing gem
                    double gemPulse = 0.6 + 0.4 * Math.Sin(clock * 0.006);
                    CxDisc(g, rose, hop * 0.3 * gemPulse, headX(-0.4, 0), headY(-0.4, 0), hzs * 0.32);
                    CxNeonPoly(g, rose, hop, 0.65, headX(-0.4, 0), headY(-0.4, 0), 4, hzs * 0.17, headAng);
                    CxDisc(g, Color.White, hop * gemPulse, headX(-0.4, 0), headY(-0.4, 0), hzs * 0.06 + 0.25);

                    // BREATHING
                    double hzb0 = clock - BreathClock;
                    // Envelope: ramps 0 to 1 over the first 70 ms, holds, then fades from 720 ms
                    // to 0 at 1100 ms. Example: 900 ms gives 1 * (200 / 380) ≈ 0.53. Negative
                    // elapsed time gives 0.
                    double hzho = Math.Min(1, Math.Max(0, hzb0) / 70.0) * Math.Max(0, Math.Min(1, (1100 - hzb0) / 380.0));
                    // Below 1 % strength the whole breath block is skipped.
                    if (hzho > 0.01) {
                        var breath = new SegmentFrame();
                        // Flame length grows from 35 % to full over the first 200 ms.
                        double grow = 0.35 + 0.65 * Math.Min(1, Math.Max(0, hzb0) / 200.0);
                        // The breath frame starts 1.7 head sizes in front of the head centre and
                        // copies the head's direction and normal, so the flames follow the
                        // heading.
                        breath.bzmx = headX(1.7, 0);
                        breath.bzmy = headY(1.7, 0);
                        breath.bzux = head.hzux;
                        breath.bzuy = head.hzuy;
                        breath.bznx = head.hznx;
                        breath.bzny = head.hzny;
                        double bop = hop * hzho;
                        double breathPhase = 0;
                        double beatL = hzs * 6.5;
                        // With breathPhase at 0, the beat ranges about 0.52..1.08 from two sines
                        // at different rates. Flame length is 6.5 head sizes times the beat and
                        // the growth factor.
                        double beat = 0.8 + 0.2 * Math.Sin(clock * 0.011 + breathPhase) + 0.08 * Math.Sin(clock * 0.037 + breathPhase);
                        breath.bzL = beatL * beat * grow;
                        CxDisc(g, Color.FromArgb(147, 51, 234), bop * 0.22, breath.bzmx, breath.bzmy, beatL * 0.14);
                        CxDisc(g, rose, bop * 0.5, breath.bzmx, breath.bzmy, beatL * 0.06);
                        for (int k = 0; k < 3; k++) {
                            Color flameCol = k == 0 ? Color.FromArgb(147, 51, 234) : (k == 1 ? rose : Color.FromArgb(253, 186, 205));
                            for (int s2 = -1; s2 <= 1; s2++) {
                                var flame = new LoopPath();
                                flame.Frame = breath;
                                flame.Head = head;
                                flame.Start = seg;
                                flame.Clock = frame;
                                // Three colour layers with three directions each; the innermost
                                // layer (k = 2) keeps only the centre direction, giving seven
                                // flames in all.
                                if (k != 2 || s2 == 0) {
                                    // Side flames tilt about ±0.3 rad with a small wobble, and the
                                    // centre flame points straight ahead because s2 = 0 gives
                                    // angle 0.
                                    double fang2 = s2 * (0.3 + 0.06 * Math.Sin(clock * 0.013 + s2 + breathPhase));
                                    flame.bzvx = breath.bzux * Math.Cos(fang2) + breath.bznx * Math.Sin(fang2);
                                    flame.bzvy = breath.bzuy * Math.Cos(fang2) + breath.bzny * Math.Sin(fang2);
                                    flame.bzwx = -flame.bzvy;
                                    flame.bzwy = flame.bzvx;
                                    // Each colour layer is 30 % shorter than the one before it.
                                    // Side flames are 0.62..0.82 of the centre length.
                                    double fscale = (1 - k * 0.3) * (s2 == 0 ? 1 : 0.72 + 0.1 * Math.Sin(clock * 0.021 + s2 * 2));
                                    flame.bzw = 0.36;
                                    flame.bzln = breath.bzL * fscale;
                                    // bzfl drifts with the clock and is offset per layer and per
                                    // side, so the flames in one frame do not move in step.
                                    flame.bzfl = clock * 0.03 + k * 1.3 + s2 * 2.2 + breathPhase;
                                    CxFCurve(g, flameCol, bop * (0.1 + k * 0.13), 30, flame.LoopX1, flame.LoopY1);
                                    CxCurve(g, flameCol, bop * 0.25, 4, 30, true, flame.LoopX2, flame.LoopY2);
                                    CxCurve(g, Mix(flameCol, Color.White, 0.2 + k * 0.2), bop, 1.2, 30, true, flame.LoopX3, flame.LoopY3);
                                }
                            }
                        }
                        // ember ribs
                        var ribRow = new StrandIndex();
                        ribRow.bzt = 0;
                        // bzt takes the values 0..4, giving five ember strands whose offsets bzo
                        // are -0.3, -0.15, 0, 0.15 and 0.3, each with its own slowly varying
                        // radius.
                        while (ribRow.bzt < 5) {
                            var ember = new StrandPath();
                            ember.Index = ribRow;
                            ember.Frame = breath;
                            ember.Head = head;
                            ember.Start = seg;
                            ember.Clock = frame;
                            ember.bzo = (ribRow.bzt - 2) * 0.15;
                            ember.bzr = 0.95 + 0.12 * Math.Sin(ribRow.bzt * 2.1 + clock * 0.01);
                            CxCurve(g, rose, bop * 0.75, 0.65, 14, false, ember.StrandX, ember.StrandY);
                            ribRow.bzt++;
                        }
                        // burning sparks
                        for (int k = 0; k < 8; k++) {
                            // Each spark has a phase that repeats every 625 ms, offset by k *
                            // 0.131. Over one cycle it travels from 0.2 to 1.35 flame lengths
                            // ahead, drifts sideways, and shrinks and fades.
                            double hzep = (clock * 0.0016 + k * 0.131 + breathPhase) % 1.0;
                            double hzen = breath.bzmx + breath.bzux * breath.bzL * (0.2 + hzep * 1.15) + breath.bznx * breath.bzL * (Math.Sin(k * 2.39) * 0.32 * hzep + Math.Sin(clock * 0.01 + k) * 0.05);
                            double hzeo = breath.bzmy + breath.bzuy * breath.bzL * (0.2 + hzep * 1.15) + breath.bzny * breath.bzL * (Math.Sin(k * 2.39) * 0.32 * hzep + Math.Sin(clock * 0.01 + k) * 0.05);
                            CxDisc(g, rose, bop * (1 - hzep) * 0.3, hzen, hzeo, 2.8 * (1 - hzep * 0.5));
                            CxDisc(g, Color.FromArgb(253, 186, 205), bop * (1 - hzep), hzen, hzeo, 0.8999999999999999 * (1 - hzep * 0.5));
                            // Only sparks 0, 3 and 6 also get the rotating four-sided outline.
                            if (k % 3 == 0) {
                                CxNeonPoly(g, Color.FromArgb(147, 51, 234), bop * (1 - hzep), 0.55, hzen, hzeo, 4, 2, clock * 0.01 + k);
                            }
                        }
                    }
                }
            }
        }
    }
}
