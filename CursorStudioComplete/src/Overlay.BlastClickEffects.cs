/*
 * Draws one frame of a click effect picked by name. ClickFx_1 first works out a primary and a
 * secondary colour from the settings and the time since born. A switch on fx then issues a run of
 * Cx helper calls for that effect, at offsets around the origin. Each case scales its shapes by t,
 * the effect's progress, and multiplies every opacity by fade, while seed varies angles and
 * offsets from click to click. Many cases split t into phases such as flash, travel and impact at
 * fixed thresholds. An fx that matches no case draws nothing, since the switch has no default.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Picks one effect by the fx string and draws it at offsets around the origin, reading t
        /// as progress: eased terms such as 1 - (1 - t)^3 and fades such as 1 - t reach their end
        /// values at t = 1. The fade parameter scales every opacity passed to the helpers.
        /// </summary>
        void ClickFx_1(Graphics g, string fx, double t, double seed, double age, double fade) {
            // Milliseconds since born. This drives the colour cycling in both branches below, so
            // all shapes drawn in one frame share the same two colours.
            double elapsed = (DateTime.UtcNow - born).TotalMilliseconds;
            // Cycling needs both ClickCustom and ClickCycle; otherwise the fixed colours go
            // through CycCol instead.
            bool cycle = Settings.ClickCustom && Settings.ClickCycle;
            // With cycling on, Hsv gets elapsed * ColorSpeed / 900; for example 900 ms at
            // ColorSpeed 1 gives 1.0. Otherwise ClickCustom chooses ClickColor over TrailColor
            // before CycCol is applied.
            Color cPrim2 = cycle ? Hsv(elapsed * Settings.ColorSpeed / 900.0, 0.85, 1.0) : CycCol((Settings.ClickCustom ? Settings.ClickColor : Settings.TrailColor), elapsed);
            // The secondary colour uses the same time term plus 150, so in cycle mode it stays a
            // fixed offset from the primary. Without cycling it takes ClickColor2 or TrailColor2
            // instead.
            Color cSec2 = cycle ? Hsv(elapsed * Settings.ColorSpeed / 900.0 + 150, 0.85, 1.0) : CycCol((Settings.ClickCustom ? Settings.ClickColor2 : Settings.TrailColor2), elapsed);
            switch (fx) {
                case "shotblast": {
                    // (-0.7071, -0.7071) is a unit vector toward negative x and negative y
                    // (up-left when y grows downward), and fn is perpendicular to it. The effect
                    // fires along fd.
                    double fdx = -0.7071, fdy = -0.7071, fnx = 0.7071, fny = -0.7071, m;
                    // Six smoke puffs strung out along fd. Each spreads as m grows, sways sideways
                    // by sin(seed + i*1.3)*12*m and rises by t*26.
                    for (int i = 0; i < 6; i++) {
                        // m reaches 1 at t = 1/1.3 ≈ 0.77, after which the puffs stop spreading
                        // and only keep rising.
                        m = Math.Min(1, t * 1.3);
                        CxDisc(g, Color.FromArgb(180, 180, 190), fade * 0.2 * (1 - m * 0.4),
                            fdx * (8 + i * 8 * m) + fnx * Math.Sin(seed + i * 1.3) * 12 * m,
                            fdy * (8 + i * 8 * m) + fny * Math.Sin(seed + i * 1.3) * 12 * m - t * 26, 4 + m * 13 + i * 1.8);
                    }
                    // The muzzle flash lasts only for t < 0.12. fl falls linearly from fade to 0;
                    // at t = 0.06 it is fade*0.5.
                    if (t < 0.12) {
                        double fl = fade * (1 - t / 0.12);
                        // Five flame tongues, s = -2..2, share a base of ±4 along fn. Each tip
                        // lies 30 - |s|*7 along fd and s*12 sideways, so the centre tip reaches 30
                        // and the outer ones 16.
                        for (int s = -2; s <= 2; s++) CxTri(g, Color.FromArgb(255, 190, 70), fl,
                            fnx * 4, fny * 4, -fnx * 4, -fny * 4, fdx * (30 - Math.Abs(s) * 7) + fnx * s * 12, fdy * (30 - Math.Abs(s) * 7) + fny * s * 12);
                        CxStar4(g, Color.FromArgb(255, 235, 150), fl, fdx * 8, fdy * 8, 22, -0.785);
                        CxDisc(g, Color.White, fl, fdx * 4, fdy * 4, 7);
                    }
                    // Fourteen pellets fan around angle -2.356, which is the fd direction, each
                    // jittered by an Hh term. e = 1 - (1 - min(1, 1.5t))^2 eases out and reaches 1
                    // at t = 2/3; at t = 0.2 it is 1 - 0.7^2 = 0.51.
                    for (int i = 0; i < 14; i++) {
                        double ba = -2.356 + (Hh(i, 7) - 0.5) * 0.7, spd = 170 + Hh(i, 8) * 130,
                            e = 1 - Math.Pow(1 - Math.Min(1, t * 1.5), 2), rr = 8 + e * spd;
                        double x = Math.Cos(ba) * rr, y = Math.Sin(ba) * rr, a = fade * (1 - e * 0.4);
                        // A streak trails each pellet back toward the origin. Its length 6 + e*18
                        // grows as the pellet slows.
                        CxSeg(g, Color.FromArgb(255, 210, 120), a * 0.5, 2.2, x - Math.Cos(ba) * (6 + e * 18), y - Math.Sin(ba) * (6 + e * 18), x, y);
                        CxDisc(g, Color.FromArgb(255, 200, 110), a * 0.35, x, y, 4.2); CxDisc(g, Color.FromArgb(225, 225, 235), a, x, y, 2.4);
                    }
                    // Ten sparks fly out at speed spd and drop by t²*90. Their size shrinks from
                    // 1.8 to 0.4 and their opacity from fade to 0 as t goes to 1.
                    for (int i = 0; i < 10; i++) {
                        double ba = -2.356 + (Hh(i, 11) - 0.5) * 1.3, spd = 90 + Hh(i, 12) * 110, rr = t * spd;
                        CxDisc(g, i % 2 == 0 ? Color.FromArgb(255, 170, 60) : Color.FromArgb(255, 230, 120), fade * (1 - t),
                            Math.Cos(ba) * rr, Math.Sin(ba) * rr + t * t * 90, 1.4 * (1 - t) + 0.4);
                    }
                    // The ejected casing starts 20 units behind the origin, opposite fd. It moves
                    // 55 along fn and 10 further back, falls by pp²*140 and spins by pp*10
                    // radians, all finishing when pp reaches 1 at t ≈ 0.77.
                    double pp = Math.Min(1, t * 1.3);
                    double sx = -fdx * 20 + fnx * pp * 55 - fdx * pp * 10, sy = -fdy * 20 + fny * pp * 55 - fdy * pp * 10 + pp * pp * 140;
                    double ang = seed + pp * 10; double c2 = Math.Cos(ang), s2 = Math.Sin(ang);
                    // The three rounded rects share angle ang so they turn as one piece. The
                    // second is nudged perpendicular to the axis by (s2, -c2), and the third sits
                    // 4 units back along the axis (-c2, -s2).
                    CxRRect(g, Color.FromArgb(200, 40, 45), fade, sx + c2 * 1.5, sy + s2 * 1.5, 9, 4, ang);
                    CxRRect(g, Color.FromArgb(240, 110, 110), fade * 0.7, sx + c2 * 1.5 + s2, sy + s2 * 1.5 - c2, 8, 0.8, ang);
                    CxRRect(g, Color.FromArgb(214, 165, 60), fade, sx - c2 * 4, sy - s2 * 4, 3, 4.4, ang);
                    break;
                }
                case "rocketfire": {
                    // Same direction pair as shotblast. The rocket flies along rd and the
                    // backblast goes the opposite way, along -rd.
                    double rdx = -0.7071, rdy = -0.7071, rnx = 0.7071, rny = -0.7071;
                    // Backblast smoke lasts only for t < 0.4. m runs 0 to 1 over that window, so
                    // the puffs drift to 38+ units behind while fading out.
                    if (t < 0.4) for (int i = 0; i < 5; i++) {
                        double m = t / 0.4;
                        CxDisc(g, Color.FromArgb(205, 205, 210), fade * 0.3 * (1 - m),
                            -rdx * (12 + i * 7 * m + m * 26) + rnx * Math.Sin(seed + i * 2.1) * 7 * m,
                            -rdy * (12 + i * 7 * m + m * 26) + rny * Math.Sin(seed + i * 2.1) * 7 * m, 4 + m * 10 + i);
                    }
                    // The launch flash lasts only for t < 0.09. One disc sits behind the launcher
                    // (-rd*9) and a smaller one in front (rd*4), both shrinking with fl.
                    if (t < 0.09) {
                        double fl = 1 - t / 0.09;
                        CxDisc(g, Color.FromArgb(255, 190, 80), fade * fl, -rdx * 9, -rdy * 9, 9 * fl + 3);
                        CxDisc(g, Color.FromArgb(255, 240, 190), fade * fl, rdx * 4, rdy * 4, 5 * fl + 1);
                    }
                    // The flight distance is quadratic in time, so the rocket accelerates: 14 at t
                    // = 0 and 204 from t = 0.56 onward. At t = 0.28, dist is 0.5 and ddist is 14 +
                    // 190*0.25 = 61.5.
                    double dist = Math.Min(1, t / 0.56), ddist = 14 + 190 * dist * dist;
                    double bx = rdx * ddist, by = rdy * ddist;
                    // The rocket and its trail are drawn until t = 0.58, a little past arrival, so
                    // they overlap the impact that starts at 0.54.
                    if (t < 0.58) {
                        // Nine trail puffs, i = 1..9. d2 interpolates from near the rocket (small
                        // tt) back toward 10 units from the origin (tt near 1), and the older
                        // puffs are larger and higher.
                        for (int i = 1; i < 10; i++) {
                            double tt = i / 10.0, d2 = 10 + (ddist - 10) * (1 - tt);
                            CxDisc(g, Color.FromArgb(175, 175, 182), fade * 0.25 * (1 - tt * 0.6),
                                rdx * d2 + rnx * Math.Sin(seed + i * 1.7) * 4 * tt,
                                rdy * d2 + rny * Math.Sin(seed + i * 1.7) * 4 * tt - tt * 6, 2.5 + tt * 7);
                        }
                        // The flame length flickers between 12 and 18 through sin(t*90).
                        double flen = 15 + Math.Sin(t * 90) * 3;
                        // The exhaust triangle has its base 7 behind the rocket centre and its tip
                        // flen behind. It is followed by the body (angled -2.356 to match rd), the
                        // nose cone out to 12 ahead, and two fins mirrored across rn.
                        CxTri(g, Color.FromArgb(255, 140, 40), fade, bx - rdx * 7 + rnx * 3, by - rdy * 7 + rny * 3, bx - rdx * 7 - rnx * 3, by - rdy * 7 - rny * 3, bx - rdx * flen, by - rdy * flen);
                        CxDisc(g, Color.FromArgb(255, 235, 150), fade, bx - rdx * 8, by - rdy * 8, 2.4);
                        CxRRect(g, Color.FromArgb(92, 108, 70), fade, bx - rdx * 1.5, by - rdy * 1.5, 14, 4.2, -2.356);
                        CxTri(g, Color.FromArgb(130, 145, 100), fade, bx + rdx * 5.5 + rnx * 2.3, by + rdy * 5.5 + rny * 2.3, bx + rdx * 5.5 - rnx * 2.3, by + rdy * 5.5 - rny * 2.3, bx + rdx * 12, by + rdy * 12);
                        CxTri(g, Color.FromArgb(58, 68, 46), fade, bx - rdx * 5 + rnx * 2, by - rdy * 5 + rny * 2, bx - rdx * 8.5 + rnx * 5.5, by - rdy * 8.5 + rny * 5.5, bx - rdx * 8.5 + rnx * 2, by - rdy * 8.5 + rny * 2);
                        CxTri(g, Color.FromArgb(58, 68, 46), fade, bx - rdx * 5 - rnx * 2, by - rdy * 5 - rny * 2, bx - rdx * 8.5 - rnx * 5.5, by - rdy * 8.5 - rny * 5.5, bx - rdx * 8.5 - rnx * 2, by - rdy * 8.5 - rny * 2);
                    }
                    // The impact phase starts at t = 0.54. imp runs from 0 there to 1 at t = 1.
                    if (t >= 0.54) {
                        // The hit point rd*204 equals the final ddist of 14 + 190, so the blast
                        // sits where the rocket stops.
                        double imp = (t - 0.54) / 0.46, hx = rdx * 204, hy = rdy * 204;
                        // The smoke opacity ramps up over the first third of imp, then falls with
                        // 1 - imp, while the smoke rises by imp*24.
                        CxDisc(g, Color.FromArgb(70, 70, 76), fade * 0.4 * Math.Min(1, imp * 3) * (1 - imp), hx, hy - imp * 24, 16 + imp * 26);
                        CxDisc(g, Color.FromArgb(255, 110, 30), fade * (1 - imp) * 0.9, hx, hy, 9 + imp * 34);
                        // The core radius 5 + 36*imp*(1 - imp) peaks at imp = 0.5, where it is 5 +
                        // 9 = 14, and returns to 5.
                        CxDisc(g, Color.FromArgb(255, 215, 110), fade * (1 - imp), hx, hy, 5 + 18 * imp * (1 - imp) * 2);
                        CxRing(g, Color.FromArgb(255, 240, 200), fade * (1 - imp), 3 * (1 - imp) + 0.5, hx, hy, 12 + imp * 58);
                        // Twelve debris sparks spaced 0.5236 rad apart cover the full circle. Each
                        // flies out a distance scaled by an Hh term and falls by imp²*34.
                        for (int i = 0; i < 12; i++) {
                            double ba = seed + i * 0.5236, rr = 8 + imp * 52 * (0.6 + Hh(i, 5) * 0.7);
                            CxDisc(g, i % 2 == 0 ? Color.FromArgb(255, 170, 60) : Color.FromArgb(255, 230, 140), fade * (1 - imp),
                                hx + Math.Cos(ba) * rr, hy + Math.Sin(ba) * rr + imp * imp * 34, 2.2 * (1 - imp) + 0.6);
                        }
                    }
                    break;
                }
                case "sniperfire": {
                    double sdx = -0.7071, sdy = -0.7071, sux = 0.7071, suy = -0.7071;
                    // The bounds come from SnL, SnT, SnR and SnB. If the width is under 10, an
                    // 840×600 box centred on the origin is used instead.
                    double left = SnL, top = SnT, right = SnR, bottom = SnB; if (right - left < 10) { left = -420; top = -300; right = 420; bottom = 300; }
                    // The shot angle is -2.356 plus up to ±0.22 rad of variation taken from
                    // sin(seed*12.9898).
                    double ang = -2.356 + Math.Sin(seed * 12.9898) * 0.22;
                    // The path budget is at least 1400, or 2.7 times the larger side of the box;
                    // the fallback box gives 2.7*840 = 2268.
                    double maxLen = Math.Max(1400.0, 2.7 * Math.Max(right - left, bottom - top));
                    // SniperPath returns the polyline as a list of [x, y] pairs. The loop below
                    // walks it by cumulative length.
                    var path = SniperPath(left, top, right, bottom, ang, maxLen);
                    // The shot direction and its perpendicular are recomputed from ang. The muzzle
                    // effects after the path loop use these.
                    sdx = Math.Cos(ang); sdy = Math.Sin(ang); sux = -sdy; suy = sdx;
                    // dist is the arc length the bullet head has covered. It reaches maxLen at t =
                    // 0.62.
                    double dist = maxLen * Math.Min(1, t / 0.62);
                    // acc accumulates the arc length of the segments walked so far. trail is the
                    // length of the bright streak behind the head, and tf is the opacity of the
                    // faint full-length tracer.
                    double trail = 300, acc = 0; double tf = fade * 0.2;
                    for (int k = 1; k < path.Count; k++) {
                        double[] P = path[k - 1], Q = path[k];
                        // A segment length under 1 is clamped to 1 so the ft, u0, u1 divisions
                        // never divide by zero or blow up.
                        double sl = Math.Sqrt((Q[0] - P[0]) * (Q[0] - P[0]) + (Q[1] - P[1]) * (Q[1] - P[1])); if (sl < 1) sl = 1;
                        double s0 = acc, s1 = acc + sl; acc = s1;
                        // The faint tracer covers every part of the path the head has passed. ft
                        // is the fraction of this segment reached, capped at 1.
                        if (s0 < dist) {
                            double ft = Math.Min(1, (dist - s0) / sl);
                            CxSeg(g, Color.FromArgb(255, 230, 160), tf, 1, P[0], P[1], P[0] + (Q[0] - P[0]) * ft, P[1] + (Q[1] - P[1]) * ft);
                        }
                        // This is the overlap of the window [dist - 300, dist] with this segment.
                        // With s0 = 500, s1 = 900 and dist = 700, b0 = 500 and b1 = 700, so u0 = 0
                        // and u1 = 0.5.
                        double b0 = Math.Max(s0, dist - trail), b1 = Math.Min(s1, dist);
                        // The bright streak is drawn only while t < 0.7, shortly after the head
                        // stops at t = 0.62.
                        if (b1 > b0 && t < 0.7) {
                            double u0 = (b0 - s0) / sl, u1 = (b1 - s0) / sl;
                            double q0x = P[0] + (Q[0] - P[0]) * u0, q0y = P[1] + (Q[1] - P[1]) * u0, q1x = P[0] + (Q[0] - P[0]) * u1, q1y = P[1] + (Q[1] - P[1]) * u1;
                            CxSeg(g, Color.FromArgb(255, 200, 90), fade * 0.3, 6, q0x, q0y, q1x, q1y);
                            CxSeg(g, Color.FromArgb(255, 250, 230), fade, 1.6, q0x, q0y, q1x, q1y);
                            // b1 equals dist only on the segment that contains the head, because
                            // Math.Min returns dist itself there. The white tip ellipse is drawn
                            // once, aligned with that segment.
                            if (b1 == dist) CxEllF(g, Color.White, fade, q1x, q1y, Math.Atan2(Q[1] - P[1], Q[0] - P[0]), 7, 2);
                        }
                        // Corner effects are drawn only at interior vertices the head has already
                        // passed. The path's end point gets none.
                        if (k < path.Count - 1 && s1 < dist) {
                            // s1/maxLen*0.62 is the t at which the head reached this vertex. rel
                            // counts the time since then in units of 0.16, so each corner flash
                            // lasts 0.16 of t.
                            double rel = (t - s1 / maxLen * 0.62) / 0.16;
                            if (rel < 1) {
                                double h = fade * (1 - rel); int nn = 6;
                                CxStar4(g, Color.FromArgb(255, 240, 190), h, Q[0], Q[1], 22 * (1 - rel) + 4, seed + k);
                                CxRing(g, Color.FromArgb(255, 220, 140), h * 0.7, 1.6, Q[0], Q[1], 6 + rel * 34);
                                CxDisc(g, Color.White, h, Q[0], Q[1], 4 * (1 - rel) + 1);
                                for (int q2 = 0; q2 < nn; q2++) {
                                    // Six short spark lines around the corner, stepped 1.05 rad
                                    // apart. Their reach varies with q2 % 3.
                                    double ba = seed * 3 + k * 1.7 + q2 * 1.05, rr = 6 + rel * (26 + q2 % 3 * 10);
                                    CxSeg(g, Color.FromArgb(255, 210, 120), h, 1.2, Q[0] + Math.Cos(ba) * rr * 0.6, Q[1] + Math.Sin(ba) * rr * 0.6, Q[0] + Math.Cos(ba) * rr, Q[1] + Math.Sin(ba) * rr);
                                }
                            }
                        }
                    }
                    // From here t is rescaled so the muzzle effects run 2.2 times faster and reach
                    // 1 at t ≈ 0.455. Everything below this line uses the rescaled value.
                    t = Math.Min(1, t * 2.2);
                    // In rescaled time the flash lasts 0.12, which is about 0.055 of the original
                    // t. Its three tongues reach 34 in the centre and 18 at the sides.
                    if (t < 0.12) {
                        double flm = fade * (1 - t / 0.12);
                        for (int s = -1; s <= 1; s++) CxTri(g, Color.FromArgb(255, 215, 110), flm, sux * 2.4, suy * 2.4, -sux * 2.4, -suy * 2.4,
                            sdx * (34 - Math.Abs(s) * 16) + sux * s * 9, sdy * (34 - Math.Abs(s) * 16) + suy * s * 9);
                        CxStar4(g, Color.FromArgb(255, 245, 200), flm, sdx * 8, sdy * 8, 20, -0.785);
                        CxDisc(g, Color.White, flm, sdx * 3, sdy * 3, 5);
                    }
                    // Two shock rings 12 units out along sd. The second lags by 0.18 in q2 and
                    // grows wider, and each is drawn only while 0 < q2 < 1.
                    for (int w2 = 0; w2 < 2; w2++) {
                        double q2 = t * 1.8 - w2 * 0.18;
                        if (q2 > 0 && q2 < 1) CxRing(g, Color.FromArgb(230, 230, 240), fade * 0.5 * (1 - q2), 1.4, sdx * 12, sdy * 12, 4 + q2 * (26 + w2 * 12));
                    }
                    // Three puffs of smoke drift up by m*(16 + i*6) and sway sideways by a
                    // seed-based sine.
                    for (int i = 0; i < 3; i++) {
                        double m = Math.Min(1, t * 1.2);
                        CxDisc(g, Color.FromArgb(200, 200, 208), fade * 0.18 * (1 - m * 0.5),
                            sdx * (10 + i * 4) + Math.Sin(seed + i * 2.3) * 4 * m, sdy * (10 + i * 4) - m * (16 + i * 6), 2 + m * 6 + i);
                    }
                    // The casing arc works like shotblast's, but it is thrown along su with a
                    // larger fall of pp²*150. It settles at pp = 1, which is a rescaled t of 0.8.
                    double pp = Math.Min(1, t * 1.25);
                    double ssx = -sdx * 18 + sux * pp * 62 - sdx * pp * 10, ssy = -sdy * 18 + suy * pp * 62 - sdy * pp * 10 + pp * pp * 150;
                    double a2 = seed + pp * 11; double c2 = Math.Cos(a2), s2 = Math.Sin(a2);
                    CxRRect(g, Color.FromArgb(205, 160, 60), fade, ssx, ssy, 11, 3.2, a2);
                    CxRRect(g, Color.FromArgb(250, 215, 125), fade * 0.85, ssx + s2 * 0.7, ssy - c2 * 0.7, 9.5, 0.7, a2);
                    CxRRect(g, Color.FromArgb(145, 100, 30), fade, ssx - c2 * 5.5, ssy - s2 * 5.5, 1, 3.6, a2);
                    break;
                }
                case "laserpew": {
                    double ldx = -0.7071, ldy = -0.7071, lnx = 0.7071, lny = -0.7071;
                    // Two bolts; the second starts 0.22 later in t. tt covers each bolt's life at
                    // 2.4× speed, about 0.417 of t, and bolts outside 0..1 are skipped.
                    for (int k = 0; k < 2; k++) {
                        double tt = (t - k * 0.22) * 2.4;
                        if (tt < 0 || tt > 1) continue;
                        // The bolt head travels from 12 to 392 along ld. The two bolts are offset
                        // -2.5 and +2.5 along ln so they fly side by side.
                        double wlen = 12 + tt * 380, bxo = ldx * wlen + lnx * (k == 0 ? -2.5 : 2.5), byo = ldy * wlen + lny * (k == 0 ? -2.5 : 2.5);
                        double la = fade * (1 - tt * 0.35);
                        // Three layered segments, glow, body and core, with widths 8, 3.4 and 1.3
                        // and shrinking lengths. The white core stops 1.5 short of the head.
                        CxSeg(g, cPrim2, la * 0.3, 8, bxo - ldx * 26, byo - ldy * 26, bxo, byo);
                        CxSeg(g, cPrim2, la * 0.9, 3.4, bxo - ldx * 22, byo - ldy * 22, bxo, byo);
                        CxSeg(g, Color.White, la, 1.3, bxo - ldx * 17, byo - ldy * 17, bxo - ldx * 1.5, byo - ldy * 1.5);
                        // Each bolt gets its own muzzle flash for the first 0.18 of its tt.
                        if (tt < 0.18) {
                            double m = 1 - tt / 0.18;
                            CxDisc(g, cPrim2, fade * m * 0.55, ldx * 9, ldy * 9, 8 * m + 2);
                            CxRing(g, Color.White, fade * m, 1.2, ldx * 9, ldy * 9, 4 + (1 - m) * 12);
                            CxStar4(g, Color.White, fade * m, ldx * 9, ldy * 9, 9 * m + 2, 0);
                        }
                    }
                    break;
                }
                case "synthsun": {
                    // Cubic ease-out: r grows from 8 to 36 and is fastest at the start.
                    double st = 1 - Math.Pow(1 - t, 3), r = 8 + st * 28;
                    CxDisc(g, Color.FromArgb(255, 60, 170), fade * 0.25, 0, 0, r * 1.5);
                    CxDisc(g, Color.FromArgb(255, 80, 160), fade, 0, 0, r);
                    // Two smaller warm discs are shifted toward negative y by 0.3r and 0.5r,
                    // within the main disc.
                    CxDisc(g, Color.FromArgb(255, 170, 70), fade * 0.9, 0, -r * 0.3, r * 0.68);
                    CxDisc(g, Color.FromArgb(255, 230, 120), fade * 0.8, 0, -r * 0.5, r * 0.36);
                    // Five dark bands across the lower half. Each starts 0.19r below the last and
                    // is thicker by 0.022r, and each is 2 units wider than the disc so it covers
                    // the edge.
                    for (int i = 0; i < 5; i++) CxRect(g, Color.FromArgb(12, 10, 24), fade, -r - 1, r * 0.08 + i * r * 0.19, r * 2 + 2, r * 0.05 + i * r * 0.022);
                    // The horizon line sits at y = 0.02r and spans ±1.9r. The grid lines below
                    // start from it.
                    CxSeg(g, cSec2, fade, 2, -r * 1.9, r * 0.02, r * 1.9, r * 0.02);
                    // Nine perspective lines, i = -4..4, spread from i*0.22r at the horizon to
                    // i*0.75r at depth 1.05r.
                    for (int i = -4; i <= 4; i++) CxSeg(g, cSec2, fade * 0.55, 1, i * r * 0.22, r * 0.02, i * r * 0.75, r * 1.05);
                    // Three cross lines spaced by j²: 0.11r, 0.44r and 0.99r below the horizon,
                    // giving a receding spacing.
                    for (int j = 1; j <= 3; j++) CxSeg(g, cSec2, fade * 0.45, 1, -r * 1.9, r * 0.02 + j * j * r * 0.11, r * 1.9, r * 0.02 + j * j * r * 0.11);
                    break;
                }
                case "neonheart": {
                    // Cubic ease-out: sz grows from 6 to 32.
                    double te = 1 - Math.Pow(1 - t, 3), sz = 6 + te * 26;
                    for (int pass = 0; pass < 2; pass++) {
                        // Two passes: the full-size outline in the primary colour, then a copy
                        // scaled by 0.62 in the secondary colour.
                        double s = pass == 0 ? 1 : 0.62;
                        Color c = pass == 0 ? cPrim2 : cSec2;
                        // Parametric heart curve over u in 0..1. The 0.0625 factor divides the
                        // 16-unit curve so X reaches ±sz*s.
                        Func<double, double> X = u => s * sz * 0.0625 * 16 * Math.Pow(Math.Sin(u * 6.2832), 3);
                        // Y is negated so the lobes point toward negative y, at the top of a
                        // y-down surface.
                        Func<double, double> Y = u => -s * sz * 0.0625 * (13 * Math.Cos(u * 6.2832) - 5 * Math.Cos(2 * u * 6.2832) - 2 * Math.Cos(3 * u * 6.2832) - Math.Cos(4 * u * 6.2832));
                        // Each outline is stroked three times, wide and faint (7), medium (3.2),
                        // then a thin white core (1.4).
                        CxCurve(g, c, fade * 0.15, 7, 48, true, X, Y);
                        CxCurve(g, c, fade * 0.45, 3.2, 48, true, X, Y);
                        CxCurve(g, Color.White, fade, 1.4, 48, true, X, Y);
                    }
                    // Ten sparks spaced 0.628 rad apart, about one full turn. They ring the heart
                    // at sz*0.9 + te*22 and fade with 1 - t.
                    for (int i = 0; i < 10; i++) {
                        double ba = seed + i * 0.628, r = sz * 0.9 + te * 22;
                        CxDisc(g, i % 2 == 0 ? cPrim2 : cSec2, fade * (1 - t), Math.Cos(ba) * r, Math.Sin(ba) * r, 1.6 * (1 - t) + 0.4);
                    }
                    break;
                }
                case "shatter": {
                    double e = 1 - Math.Pow(1 - t, 3);
                    for (int i = 0; i < 9; i++) {
                        // Nine cracks about 0.698 rad apart, around a full circle, each bent by a
                        // small sine term. Their length reaches full size by t = 0.25 and stays
                        // there.
                        double bang = seed + i * 0.698 + Math.Sin(i * 2.3) * 0.25, ln = (18 + Hh(i, 2) * 26) * Math.Min(1, t * 4);
                        // The bend point sits at half length and is pushed sideways (bang + 1.57)
                        // by 3*sin(i*1.9). Each crack is drawn as two white pieces over one
                        // straight glow line.
                        double px = Math.Cos(bang) * ln * 0.5 + Math.Cos(bang + 1.57) * 3 * Math.Sin(i * 1.9);
                        double py = Math.Sin(bang) * ln * 0.5 + Math.Sin(bang + 1.57) * 3 * Math.Sin(i * 1.9);
                        CxSeg(g, Color.White, fade * 0.9, 1.1, 0, 0, px, py);
                        CxSeg(g, Color.White, fade * 0.9, 0.9, px, py, Math.Cos(bang) * ln, Math.Sin(bang) * ln);
                        CxSeg(g, cPrim2, fade * 0.3, 3, 0, 0, Math.Cos(bang) * ln, Math.Sin(bang) * ln);
                    }
                    // Three outlines with radii 8, 17 and 26, fully grown at t = 0.25.
                    for (int k = 0; k < 3; k++) { double rad = (8 + k * 9) * Math.Min(1, t * 4); CxPoly(g, Color.White, fade * 0.5, 0.8, 0, 0, 9, rad, seed); }
                    // Ten shards fly out along an ease-out curve and drop by e²*20, alternating
                    // primary and secondary colours. Each is a small triangle of size sz.
                    for (int i = 0; i < 10; i++) {
                        double ba = seed * 2 + i * 0.628, d = 8 + e * (30 + Hh(i, 4) * 30), sz = 2.5 + Hh(i, 5) * 3;
                        CxTri(g, i % 2 == 0 ? cPrim2 : cSec2, fade * (1 - e * 0.7), Math.Cos(ba) * d, Math.Sin(ba) * d + e * e * 20,
                            Math.Cos(ba) * d + sz, Math.Sin(ba) * d + e * e * 20 + sz * 0.4, Math.Cos(ba) * d + sz * 0.3, Math.Sin(ba) * d + e * e * 20 - sz);
                    }
                    if (t < 0.15) CxDisc(g, Color.White, fade * (1 - t / 0.15), 0, 0, 6);
                    break;
                }
                case "gridwarp": {
                    // rad is the ripple radius, eased from 10 to 50. c = 9 is the grid spacing, so
                    // the grid spans ±36.
                    double se = 1 - Math.Pow(1 - t, 2), rad = 10 + se * 40, c = 9;
                    // For y = -4..3 each cell edge runs from y*c to (y + 1)*c. That covers -36..36
                    // without a segment past the last row.
                    for (int x = -4; x <= 4; x++) for (int y = -4; y < 4; y++) {
                        double x0 = x * c, y0 = y * c, x1 = x * c, y1 = (y + 1) * c;
                        double r0 = Math.Sqrt(x0 * x0 + y0 * y0), r1 = Math.Sqrt(x1 * x1 + y1 * y1);
                        // Brightness falls linearly to 0 at radius 52, so the grid fades out
                        // around the edge.
                        double b = fade * Math.Max(0, 1 - r0 / 52), bb2 = fade * Math.Max(0, 1 - r1 / 52);
                        // Points within 12 of the ripple radius are pushed outward by up to 6*(1 -
                        // t). At r0 = 18 and rad = 20 the push is (1 - 2/12)*6*(1 - t) = 5*(1 -
                        // t).
                        double bumpH = Math.Max(0, 1 - Math.Abs(r0 - rad) / 12) * 6 * (1 - t);
                        double bumpV = Math.Max(0, 1 - Math.Abs(r1 - rad) / 12) * 6 * (1 - t);
                        // Vertical grid lines, displaced radially. The + 0.1 stops the division at
                        // the centre point (0, 0) from being by zero.
                        CxSeg(g, cPrim2, (b + bb2) * 0.45, 1, x0 + x0 / (r0 + 0.1) * bumpH, y0 + y0 / (r0 + 0.1) * bumpH, x1 + x1 / (r1 + 0.1) * bumpV, y1 + y1 / (r1 + 0.1) * bumpV);
                        // The same endpoints with x and y swapped give the horizontal lines, in
                        // the secondary colour.
                        CxSeg(g, cSec2, (b + bb2) * 0.45, 1, y0 + y0 / (r0 + 0.1) * bumpH, x0 + x0 / (r0 + 0.1) * bumpH, y1 + y1 / (r1 + 0.1) * bumpV, x1 + x1 / (r1 + 0.1) * bumpV);
                    }
                    CxRing(g, Color.White, fade * (1 - t), 1.5, 0, 0, rad);
                    break;
                }
                case "photonburst": {
                    double fdx = -0.7071, fdy = -0.7071, fnx = 0.7071, fny = -0.7071;
                    // p runs 2.2 times faster than t. The photon travels while p < 1 (t < 0.455),
                    // then the burst runs while p ≥ 1.
                    double p = t * 2.2;
                    if (p < 1) {
                        // The photon moves 10 to 160 along fd. Five trail discs follow at 7-unit
                        // steps with falling opacity (6 - k)/5.
                        double d = 10 + p * 150;
                        for (int k = 1; k <= 5; k++) {
                            double dd = d - k * 7;
                            CxDisc(g, cPrim2, fade * 0.18 * (6 - k) / 5.0, fdx * dd + fnx * Math.Sin(t * 40 + k) * 2, fdy * dd + fny * Math.Sin(t * 40 + k) * 2, 4 - k * 0.5);
                        }
                        CxDisc(g, cPrim2, fade * 0.25, fdx * d, fdy * d, 12); CxDisc(g, cPrim2, fade * 0.55, fdx * d, fdy * d, 6.5);
                        CxDisc(g, cPrim2, fade, fdx * d, fdy * d, 4.2); CxDisc(g, Color.White, fade, fdx * d, fdy * d, 2.2);
                        CxRing(g, cSec2, fade * 0.8, 1.1, fdx * d, fdy * d, 6 + Math.Sin(t * 60) * 1.5);
                        CxEllS(g, Color.White, fade * 0.6, 0.8, fdx * d, fdy * d, t * 20, 8, 3);
                    }
                    if (t < 0.12) {
                        double fl = 1 - t / 0.12;
                        CxStar4(g, Color.White, fade * fl, fdx * 6, fdy * 6, 14 * fl + 3, 0.785);
                        CxRing(g, cPrim2, fade * fl, 1.5, fdx * 6, fdy * 6, 4 + (1 - fl) * 12);
                    }
                    if (p >= 1) {
                        // k = (p - 1)/1.2 reaches 1 exactly at t = 1. bxx and byy equal fd*160,
                        // where the photon stopped.
                        double k = (p - 1) / 1.2, bxx = fdx * 160, byy = fdy * 160;
                        CxDisc(g, cPrim2, fade * (1 - k) * 0.35, bxx, byy, 10 + k * 28);
                        CxDisc(g, Color.White, fade * (1 - k) * 0.8, bxx, byy, 6 * (1 - k) + 1);
                        CxRing(g, Color.White, fade * (1 - k), 2 * (1 - k) + 0.5, bxx, byy, 8 + k * 44);
                        CxRing(g, cSec2, fade * (1 - k) * 0.8, 1.2, bxx, byy, 4 + k * 30);
                        CxEllS(g, cPrim2, fade * (1 - k) * 0.7, 1.2, bxx, byy, seed, 10 + k * 50, 3 + k * 12);
                        for (int i = 0; i < 12; i++) {
                            double ba = seed + i * 0.5236, rr = 6 + k * (34 + Hh(i, 3) * 20);
                            CxSeg(g, i % 2 == 0 ? cPrim2 : Color.White, fade * (1 - k), 1, bxx + Math.Cos(ba) * rr * 0.6, byy + Math.Sin(ba) * rr * 0.6, bxx + Math.Cos(ba) * rr, byy + Math.Sin(ba) * rr);
                        }
                    }
                    break;
                }
                case "tractorbeam": {
                    // The beam widens over the first third of t, with gW going from 6 to 28. baseY
                    // = -72 is the top, where the saucer sits.
                    var tp = Math.Min(1, t * 3); double baseY = -72, gW = 6 + tp * 22;
                    // tw flickers between 0.7 and 1.0 and scales the two outer beam triangles.
                    double tw = Math.Sin(t * 30) * 0.15 + 0.85;
                    CxTri(g, cPrim2, fade * 0.12 * tw, -6, baseY, 6, baseY, gW * 1.15, 6);
                    CxTri(g, cPrim2, fade * 0.12 * tw, -6, baseY, -gW * 1.15, 6, gW * 1.15, 6);
                    CxTri(g, cPrim2, fade * 0.15, -4, baseY, -gW * 0.8, 6, gW * 0.8, 6);
                    CxTri(g, Color.White, fade * 0.12, -2, baseY, 2, baseY, 0, 6);
                    CxEllF(g, cPrim2, fade * 0.35, 0, 6, 0, gW * 1.1, 5);
                    CxEllS(g, cSec2, fade * 0.9, 1.2, 0, 6, 0, gW, 4.5);
                    CxEllF(g, Color.FromArgb(148, 163, 184), fade, 0, baseY - 3, 0, 15, 4.5);
                    CxEllF(g, Color.FromArgb(203, 213, 225), fade, 0, baseY - 6, 0, 7, 4);
                    CxDisc(g, Color.FromArgb(125, 211, 252), fade * 0.9, 0, baseY - 7, 3);
                    for (int i = 0; i < 5; i++) CxDisc(g, i % 2 == 0 ? cSec2 : Color.White, fade * (0.5 + 0.5 * Math.Sin(t * 30 + i)), -12 + i * 6, baseY - 2, 1.2);
                    for (int k = 0; k < 4; k++) {
                        // Four rings rising up the beam, a quarter cycle apart. %1 wraps u so they
                        // loop, moving from y = 6 to baseY and shrinking from gW to 5.
                        double u = (t * 1.6 + k * 0.25) % 1;
                        double py = 6 + (baseY - 6) * u, rr = gW * (1 - u) + 5 * u;
                        CxEllS(g, cSec2, fade * (1 - u) * 0.8, 1.2, 0, py, 0, rr, rr * 0.22);
                    }
                    for (int i = 0; i < 10; i++) {
                        // Ten particles rise in loops, with phase and sideways position from Hh
                        // terms. They converge toward x = 0 as u approaches 1.
                        double u = (t * 1.3 + Hh(i, 2)) % 1, px = (Hh(i, 3) - 0.5) * gW * 1.6 * (1 - u), py = 4 + (baseY - 4) * u;
                        CxDisc(g, i % 2 == 0 ? cPrim2 : Color.White, fade * (1 - u * 0.5), px, py, 1.4);
                    }
                    break;
                }
                case "hyperjump": {
                    // Quartic ease-out, so the streaks and rings jump out early.
                    double te = 1 - Math.Pow(1 - t, 4);
                    if (t < 0.2) {
                        double fl = 1 - t / 0.2;
                        CxDisc(g, cPrim2, fade * fl * 0.4, 0, 0, 22 * fl + 4);
                        CxDisc(g, Color.White, fade * fl, 0, 0, 10 * fl + 3);
                        CxStar4(g, cPrim2, fade * fl, 0, 0, 30 * fl + 4, 0);
                        CxStar4(g, Color.White, fade * fl, 0, 0, 20 * fl + 3, 0.785);
                    }
                    // Twenty-four streaks spaced 0.2618 rad apart, a full circle. Colours cycle
                    // secondary, primary, white by i % 3, and each is a wide faint stroke under a
                    // thin one.
                    for (int i = 0; i < 24; i++) {
                        double ba = seed + i * 0.2618, r0 = 6 + te * (14 + Hh(i, 1) * 10), r1 = r0 + 8 + te * (30 + Hh(i, 2) * 46);
                        Color c = i % 3 == 0 ? cSec2 : (i % 3 == 1 ? cPrim2 : Color.White);
                        CxSeg(g, c, fade * (1 - t * 0.7) * 0.3, 3, Math.Cos(ba) * r0, Math.Sin(ba) * r0, Math.Cos(ba) * r1, Math.Sin(ba) * r1);
                        CxSeg(g, c, fade * (1 - t * 0.7), 1, Math.Cos(ba) * r0, Math.Sin(ba) * r0, Math.Cos(ba) * r1, Math.Sin(ba) * r1);
                    }
                    CxRing(g, cPrim2, fade * (1 - t), 2.4 * (1 - t) + 0.6, 0, 0, 6 + te * 48);
                    CxRing(g, cSec2, fade * (1 - t) * 0.7, 1, 0, 0, 4 + te * 36);
                    CxRing(g, Color.White, fade * (1 - t) * 0.5, 0.8, 0, 0, 8 + te * 58);
                    break;
                }
                case "saberclash": {
                    for (int i = 0; i < 2; i++) {
                        // The blades sit at 45° and 135°, crossing at the origin, tilted by (seed
                        // - 3)*0.05. A wobble of sin(30t) dies out as t goes to 1.
                        double a = (i == 0 ? 0.785 : 2.356) + (seed - 3) * 0.05 + Math.Sin(t * 30) * 0.03 * (1 - t);
                        // The blades extend to 44 by t = 0.22. f stays at fade until t = 0.45,
                        // then falls linearly to 0 at t = 1.
                        double len = 44 * (t < 0.22 ? t / 0.22 : 1), f = fade * (t < 0.45 ? 1 : Math.Max(0, 1 - (t - 0.45) / 0.55));
                        Color c = i == 0 ? cPrim2 : cSec2;
                        double dx = Math.Cos(a) * len, dy = Math.Sin(a) * len;
                        // Four strokes of width 16, 9, 4.5 and 2 layer the glow under a white
                        // core.
                        CxSeg(g, c, f * 0.15, 16, -dx, -dy, dx, dy);
                        CxSeg(g, c, f * 0.35, 9, -dx, -dy, dx, dy);
                        CxSeg(g, c, f * 0.75, 4.5, -dx, -dy, dx, dy);
                        CxSeg(g, Color.White, f, 2, -dx, -dy, dx, dy);
                        // The hilt sits just past the -dx end, at 1.08 and 1.12 of the blade
                        // vector.
                        CxRRect(g, Color.FromArgb(160, 160, 170), f, -dx * 1.08, -dy * 1.08, 9, 3.2, a);
                        CxRRect(g, Color.FromArgb(60, 60, 70), f, -dx * 1.12, -dy * 1.12, 2, 3.6, a);
                    }
                    if (t < 0.25) {
                        double fl = 1 - t / 0.25;
                        CxStar4(g, Color.White, fade * fl, 0, 0, 28 * fl + 4, 0);
                        CxStar4(g, cSec2, fade * fl * 0.8, 0, 0, 18 * fl + 3, 0.785);
                        CxDisc(g, cPrim2, fade * fl * 0.5, 0, 0, 16 * fl + 3);
                    }
                    for (int i = 0; i < 20; i++) {
                        // Twenty sparks spaced 0.3142 rad apart, pulled down by t²*40. Their tails
                        // shrink from 5 to 0 as t goes to 1.
                        double ba = seed + i * 0.3142, d = 6 + t * (40 + Hh(i, 2) * 60);
                        CxSeg(g, i % 2 == 0 ? cPrim2 : Color.White, fade * (1 - t), 1.2, Math.Cos(ba) * d, Math.Sin(ba) * d + t * t * 40, Math.Cos(ba) * d - Math.Cos(ba) * 5 * (1 - t), Math.Sin(ba) * d + t * t * 40 - Math.Sin(ba) * 5 * (1 - t));
                    }
                    break;
                }
                case "bigbang": {
                    double e = 1 - Math.Pow(1 - t, 3);
                    if (t < 0.12) {
                        double fl = 1 - t / 0.12;
                        CxDisc(g, Color.White, fade * fl, 0, 0, 3 + (1 - fl) * 14);
                        CxStar4(g, Color.White, fade * fl, 0, 0, 32 * fl + 4, 0);
                        CxStar4(g, cPrim2, fade * fl, 0, 0, 24 * fl + 4, 0.785);
                    }
                    for (int k = 0; k < 3; k++) {
                        // The three rings are staggered by 0.12 in e, so the later ones end at kt
                        // = 0.88 and 0.76 and never fully grow.
                        double kt = Math.Max(0, e - k * 0.12), rad = 6 + kt * (30 + k * 14);
                        Color c = k == 0 ? Color.White : (k == 1 ? cPrim2 : cSec2);
                        CxRing(g, c, fade * (1 - kt) * 0.9, 2.2 - k * 0.5, 0, 0, rad);
                        CxDisc(g, c, fade * (1 - kt) * 0.07, 0, 0, rad);
                    }
                    for (int i = 0; i < 28; i++) {
                        // Twenty-eight particles spaced 0.224 rad apart; even and odd ones swirl
                        // in opposite directions by e*2.4 rad.
                        double ba = seed + i * 0.224 + e * 2.4 * (i % 2 == 0 ? 1 : -1), d = 4 + e * (20 + Hh(i, 2) * 50);
                        CxDisc(g, i % 3 == 0 ? cSec2 : (i % 3 == 1 ? Color.White : cPrim2), fade * (1 - t * 0.35), Math.Cos(ba) * d, Math.Sin(ba) * d, 1.6 * (1 - t * 0.6) + 0.5);
                        // Every seventh particle (i = 0, 7, 14, 21) also gets a small star.
                        if (i % 7 == 0) CxStar4(g, Color.White, fade * (1 - t * 0.5), Math.Cos(ba) * d, Math.Sin(ba) * d, 4 * (1 - t * 0.5) + 1, ba);
                    }
                    // After t = 0.4, four small spirals fade in at 90° steps with radius 34, 40,
                    // 46 or 52. z runs from 0 to 1 over the remaining time.
                    if (t > 0.4) {
                        double z = (t - 0.4) / 0.6;
                        for (int k = 0; k < 4; k++) {
                            double ba = seed * 1.7 + k * 1.5708, rr = 34 + k * 6, cx = Math.Cos(ba) * rr, cy = Math.Sin(ba) * rr;
                            CxDisc(g, cPrim2, fade * z * 0.25, cx, cy, 9);
                            CxEllS(g, cPrim2, fade * Math.Min(1, z * 2), 1.5, cx, cy, ba + z * 3, 8, 2.8);
                            CxEllS(g, cSec2, fade * Math.Min(1, z * 2) * 0.8, 1, cx, cy, ba + z * 3 + 1.5708, 5.5, 2);
                            CxDisc(g, Color.White, fade * Math.Min(1, z * 2), cx, cy, 1.8);
                        }
                    }
                    break;
                }
                case "starbirth": {
                    double e = 1 - Math.Pow(1 - t, 2);
                    CxRing(g, cPrim2, fade * (1 - t) * 0.25, 7, 0, 0, 10 + e * 30);
                    for (int i = 0; i < 36; i++) {
                        // Thirty-six rays spaced 0.1745 rad apart. The outer end is turned 0.05
                        // rad from the inner end, and the inner radius wobbles by a sine term.
                        double ba = seed + i * 0.1745, r0 = 10 + e * 30 + Math.Sin(i * 3.1 + seed) * 4 * e, r1 = r0 + 4 + Hh(i, 3) * 9 * e;
                        CxSeg(g, i % 2 == 0 ? cPrim2 : cSec2, fade * (1 - t) * 0.75, 1, Math.Cos(ba) * r0, Math.Sin(ba) * r0, Math.Cos(ba + 0.05) * r1, Math.Sin(ba + 0.05) * r1);
                    }
                    // Two opposite jets (k*π) spin at 12 rad per unit of t while growing from 20
                    // to 70.
                    double rot = seed + t * 12;
                    for (int k = 0; k < 2; k++) {
                        double a = rot + k * 3.1416; double ro = 20 + e * 50;
                        CxSeg(g, cSec2, fade * (1 - t) * 0.3, 7, 0, 0, Math.Cos(a) * ro, Math.Sin(a) * ro);
                        CxSeg(g, Color.White, fade * (1 - t), 1.6, 0, 0, Math.Cos(a) * ro, Math.Sin(a) * ro);
                    }
                    CxDisc(g, cSec2, fade * 0.45, 0, 0, 6 + Math.Sin(t * 60) * 1.5);
                    CxDisc(g, Color.White, fade, 0, 0, 2.6);
                    break;
                }
                case "thunderclap": {
                    double e = 1 - Math.Pow(1 - t, 2);
                    // The lightning fades linearly and is gone by t = 0.35.
                    if (t < 0.35) {
                        double lf = fade * (1 - t / 0.35);
                        // The bolt drops from y = -90 to y = 0 in six 15-unit steps. Each
                        // segment's x1 uses the same formula as the next segment's x0, so the
                        // zigzag stays joined, with its ends pinned at x = 0.
                        for (int i = 0; i < 6; i++) {
                            double ya = -90 + i * 15, yb = -90 + (i + 1) * 15;
                            double x0 = i == 0 ? 0 : Math.Sin(seed * 3 + i * 2.3) * 9, x1 = i == 5 ? 0 : Math.Sin(seed * 3 + (i + 1) * 2.3) * 9;
                            CxSeg(g, cPrim2, lf * 0.3, 8, x0, ya, x1, yb);
                            CxSeg(g, Color.White, lf, 2, x0, ya, x1, yb);
                        }
                    }
                    CxRing(g, cPrim2, fade * (1 - t), 2.5 * (1 - t) + 0.5, 0, 0, 6 + e * 36);
                    CxEllS(g, cSec2, fade * (1 - t) * 0.8, 1.2, 0, 2, 0, 8 + e * 46, 3 + e * 10);
                    for (int i = 0; i < 14; i++) {
                        double ba = seed + i * 0.4488, r = 6 + e * (26 + Hh(i, 2) * 30);
                        // The sparks sit on an ellipse flattened to 0.6 in y. Each is a 5-unit
                        // dash turned 1 rad from its radial direction.
                        double x = Math.Cos(ba) * r, y = Math.Sin(ba) * r * 0.6;
                        CxSeg(g, i % 2 == 0 ? cPrim2 : Color.White, fade * (1 - t), 1.1, x, y, x + Math.Cos(ba + 1) * 5, y + Math.Sin(ba + 1) * 5);
                    }
                    if (t < 0.12) CxDisc(g, Color.White, fade * (1 - t / 0.12), 0, 0, 12);
                    break;
                }
                case "flamethrower": {
                    double fdx = -0.7071, fdy = -0.7071, fnx = 0.7071, fny = -0.7071;
                    // A broad glow 70 units along fd fades in over the first sixth of t and out as
                    // t goes to 1.
                    CxDisc(g, Color.FromArgb(255, 120, 40), fade * 0.12 * Math.Min(1, t * 6) * (1 - t), fdx * 70, fdy * 70, 60);
                    for (int i = 0; i < 44; i++) {
                        // Emission is spread over the first 0.6 of t and each puff lives 0.4 of t.
                        // For i = 22, off = 0.3, so at t = 0.5 lt = 0.5.
                        double off = i / 44.0 * 0.6, lt = (t - off) / 0.4;
                        if (lt <= 0 || lt >= 1) continue;
                        // The sideways spread widens from ±4 to ±38 times an Hh term as a puff
                        // ages, and puffs rise by lt²*18.
                        double d = 8 + lt * (130 + Hh(i, 2) * 40), spr = (Hh(i, 1) - 0.5) * 2 * (4 + lt * 34);
                        double px = fdx * d + fnx * spr, py = fdy * d + fny * spr - lt * lt * 18;
                        double sz = 2.5 + lt * (10 + Hh(i, 3) * 6);
                        // Colour stages by age: pale core below 0.18, orange below 0.45, red below
                        // 0.75, then grey smoke drawn at lower opacity.
                        Color c = lt < 0.18 ? Color.FromArgb(255, 250, 210) : (lt < 0.45 ? Color.FromArgb(255, 190, 60) : (lt < 0.75 ? Color.FromArgb(255, 100, 30) : Color.FromArgb(110, 100, 100)));
                        CxDisc(g, c, fade * (1 - lt) * (lt < 0.75 ? 0.75 : 0.35), px, py, sz);
                        if (lt < 0.6) CxDisc(g, Color.FromArgb(255, 240, 180), fade * (1 - lt / 0.6) * 0.8, px, py, sz * 0.4);
                    }
                    // The pilot flame shows while t < 0.62 and flickers between 0.7 and 1.0.
                    if (t < 0.62) {
                        double fl = Math.Sin(t * 80) * 0.15 + 0.85;
                        CxDisc(g, Color.FromArgb(96, 165, 250), fade * 0.9, fdx * 6, fdy * 6, 3 * fl);
                        CxDisc(g, Color.White, fade, fdx * 5, fdy * 5, 1.4);
                        CxTri(g, Color.FromArgb(147, 197, 253), fade * 0.8, fnx * 2.5, fny * 2.5, -fnx * 2.5, -fny * 2.5, fdx * 16 * fl, fdy * 16 * fl);
                    }
                    for (int i = 0; i < 12; i++) {
                        // Twelve embers launch 0.045 of t apart and each lives 0.5 of t. Their
                        // spread grows with age and they rise by lt*30.
                        double lt = (t - i * 0.045) / 0.5;
                        if (lt <= 0 || lt >= 1) continue;
                        double d = 20 + lt * (170 + Hh(i, 7) * 50), spr = (Hh(i, 8) - 0.5) * 70 * lt;
                        CxDisc(g, Color.FromArgb(255, 210, 90), fade * (1 - lt), fdx * d + fnx * spr, fdy * d + fny * spr - lt * 30, 1.1);
                    }
                    break;
                }
            }
        }

    }
}
