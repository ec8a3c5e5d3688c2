/*
 * Draws one frame of a click effect chosen by name onto a Graphics, with all shapes placed around
 * the origin (0,0) in screen axes, where positive y points down. The caller passes t as the
 * effect's progress: most branches animate while t runs from 0 to 1. fade scales the alpha-like
 * factor of every shape, and seed rotates or offsets each branch's layout. Two theme colours, C
 * and C2, come from Settings and the time since born. Each branch then builds its shapes from the
 * Cx drawing helpers. Sub-phases such as flight, impact and burst start and stop at set points of
 * t, and each phase has its own local 0-to-1 progress.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        void ClickFx_2(Graphics g, string fx, double t, double seed, double age, double fade)
        {
            // Wall-clock milliseconds since born drive colour cycling, so colours keep shifting at
            // their own rate whatever point t is at.
            double elapsed = (DateTime.UtcNow - born).TotalMilliseconds;
            // Hue cycling is used only when custom click colours and the cycle option are both on.
            bool cc = Settings.ClickCustom && Settings.ClickCycle;
            // With cycling on, the hue argument grows as elapsed × ColorSpeed / 900; for example
            // 1800 ms at ColorSpeed 2 gives 4.0. Otherwise CycCol gets ClickColor when ClickCustom
            // is set, else TrailColor.
            Color C = cc ? Hsv(elapsed * Settings.ColorSpeed / 900.0, 0.85, 1.0) : CycCol(Settings.ClickCustom ? Settings.ClickColor : Settings.TrailColor, elapsed);
            // The second colour's hue is the same value plus 150, so while cycling the two colours
            // keep a fixed hue gap as both advance.
            Color C2 = cc ? Hsv(elapsed * Settings.ColorSpeed / 900.0 + 150, 0.85, 1.0) : CycCol(Settings.ClickCustom ? Settings.ClickColor2 : Settings.TrailColor2, elapsed);
            // A name that matches no case falls through, and nothing is drawn.
            switch (fx)
            {
                // Ten shots, one every 0.05 of t, each with a muzzle flash, a tracer, an ejected
                // casing and a smoke puff.
                case "uzi":
                {
                    // The unit vector (-0.7071, -0.7071) points up-left, because y grows downward.
                    double ux = -.7071, uy = -.7071;
                    for (int i = 0; i < 10; i++)
                    {
                        // ti is this shot's local time, so shot i starts at t = 0.05·i; shot 3
                        // first appears at t = 0.15. Shots that have not started are skipped.
                        double ti = t - i * 0.05;
                        if (ti < 0) continue;
                        // The shot direction is turned by off = 0.18 × (Hh(i, seed) − 0.5)
                        // radians, so each of the ten shots leaves at a slightly different angle.
                        double off = (Hh(i, seed) - 0.5) * 0.18, co = Math.Cos(off), sn = Math.Sin(off);
                        // This is a standard 2D rotation of (ux, uy) by off; the result (cx, cy)
                        // keeps unit length.
                        double cx = ux * co - uy * sn, cy = ux * sn + uy * co;
                        // The muzzle flash lasts 0.035 of local time, and f shrinks it linearly
                        // from full size to nothing.
                        if (ti < 0.035)
                        {
                            double f = 1 - ti / 0.035;
                            CxStar4(g, Color.FromArgb(255, 220, 120), fade * f, cx * 7, cy * 7, 11 * f + 4, i * 0.7);
                            CxDisc(g, Color.White, fade * f, cx * 5, cy * 5, 3 * f + 1);
                            // The flash cone has a 6-pixel base across the shot direction at the
                            // origin, through the perpendicular (-cy, cx), and its tip sits 20·f
                            // pixels along the shot.
                            CxTri(g, Color.FromArgb(255, 180, 70), fade * f, -cy * 3, cx * 3, cy * 3, -cx * 3, cx * 20 * f, cy * 20 * f);
                        }
                        // The tracer's head travels from 10 to 330 pixels while el goes from 0 to
                        // 1, which ends at ti ≈ 0.111. A wide dim segment 24 long and a thin
                        // bright one 15 long trail behind the head.
                        double el = ti * 9;
                        if (el < 1) { double f = 10 + el * 320; CxSeg(g, Color.FromArgb(255, 200, 90), fade * 0.35, 3, cx * (f - 24), cy * (f - 24), cx * f, cy * f); CxSeg(g, Color.FromArgb(255, 250, 220), fade, 1.1, cx * (f - 15), cy * (f - 15), cx * f, cy * f); }
                        // The casing's progress q reaches 1 at ti ≈ 0.455. It flies out to the
                        // right, opposite the shot, by d, and the q²·90 term makes it fall. Its
                        // spin angle q·16 + i gives each casing a different starting rotation.
                        double q = Math.Min(1, ti * 2.2);
                        if (q < 1) { double d = 4 + q * (36 + Hh(i, 3) * 16); CxRRect(g, Color.FromArgb(212, 175, 55), fade * (1 - q * 0.4), 0.7071 * d + 6, -0.7071 * d * 0.8 + q * q * 90 + 4, 3.6, 1.7, q * 16 + i); }
                        // The smoke is drawn for the whole effect, but its strength (1 − dd)
                        // reaches 0 at ti = 0.5. Meanwhile it rises 22 pixels and its radius grows
                        // from 3 to 15.
                        double dd = Math.Min(1d, ti * 2d);
                        CxDisc(g, Color.FromArgb(190, 190, 196), fade * 0.13 * (1 - dd), cx * 12 + Math.Sin(i * 2.1) * 6 * dd, cy * 12 - dd * 22, 3 + dd * 12);
                    }
                    break;
                }
                // A bolt flies until t = 0.2, sticks, and quivers while impact debris bursts from
                // its tip.
                case "crossbow":
                {
                    // d is the flight direction, up-left; p is perpendicular to it and is used for
                    // sideways offsets.
                    double dx = -.7071, dy = -.7071, px = 0.7071, py = -.7071;
                    // The bolt's length from the origin goes from 14 to 214 as pr reaches 1 at t =
                    // 0.2. After that it stays fixed.
                    double pr = Math.Min(1.0, t / 0.2);
                    double len = 14 + pr * 200;
                    double k = t - 0.2;
                    // After landing (k > 0), the quiver is a sine with amplitude 4.5 that falls
                    // linearly to 0 at k ≈ 0.385, which is t ≈ 0.585. Math.Max stops the amplitude
                    // from going negative afterwards.
                    double cv = k > 0 ? Math.Sin(k * 70) * 4.5 * Math.Max(0, 1 - k * 2.6) : 0;
                    double hx = dx * len, hy = dy * len;
                    // The tail sits 28 pixels behind the head and is pushed sideways by cv, so the
                    // tail waggles while the embedded tip stays put.
                    double baseX = hx - dx * 28 + px * cv, baseY = hy - dy * 28 + py * cv;
                    // Speed lines appear only during flight. They alternate 3.5 pixels to each
                    // side, and the farther back a line is, the fainter it gets.
                    if (t < 0.2)
                        for (int i = 1; i < 6; i++)
                        {
                            double s = (i % 2 == 0 ? 3.5 : -3.5);
                            CxSeg(g, Color.White, fade * 0.3 * (6 - i) / 5.0, 0.8,
                                baseX - dx * i * 10 + px * s, baseY - dy * i * 10 + py * s, baseX - dx * (i * 10 + 8) + px * s, baseY - dy * (i * 10 + 8) + py * s);
                        }
                    // The string vibrates until t = 0.22. The amplitude a decays to 0 and bends a
                    // 40-pixel curve along d sideways, in a half-sine shape.
                    if (t < 0.22)
                    {
                        double a = Math.Sin(t * 160) * 5 * (1 - t / 0.22);
                        CxCurve(g, Color.FromArgb(230, 230, 235), fade, 0.9, 12, false,
                            (double u) => dx * u * 40 - dy * a * Math.Sin(u * Math.PI), (double u) => dy * u * 40 + dx * a * Math.Sin(u * Math.PI));
                    }
                    // The dark shaft and a thin lighter highlight both stop 4 pixels short of the
                    // head, leaving room for the tip triangle.
                    CxSeg(g, Color.FromArgb(60, 44, 32), fade, 2, baseX, baseY, hx - dx * 4, hy - dy * 4);
                    CxSeg(g, Color.FromArgb(140, 110, 80), fade * 0.7, 0.6, baseX, baseY, hx - dx * 4, hy - dy * 4);
                    // The arrowhead's point is at (hx, hy), and its base lies 7 pixels back, 5.2
                    // pixels wide.
                    CxTri(g, Color.FromArgb(205, 214, 224), fade, hx, hy, hx - dx * 7 + px * 2.6, hy - dy * 7 + py * 2.6, hx - dx * 7 - px * 2.6, hy - dy * 7 - py * 2.6);
                    // The two fletching halves, in two shades of red, lie on opposite sides of p
                    // and share the point 9 pixels ahead of the tail.
                    CxTri(g, Color.FromArgb(239, 68, 68), fade, baseX, baseY, baseX + dx * 8 + px * 3.4, baseY + dy * 8 + py * 3.4, baseX + dx * 9, baseY + dy * 9);
                    CxTri(g, Color.FromArgb(185, 28, 28), fade, baseX, baseY, baseX + dx * 8 - px * 3.4, baseY + dy * 8 - py * 3.4, baseX + dx * 9, baseY + dy * 9);
                    // z is impact progress over 0.8 of t. The ring and splinters show only while z
                    // < 0.5, that is k < 0.4.
                    if (k > 0)
                    {
                        double z = k / 0.8;
                        if (z < 0.5)
                        {
                            CxRing(g, Color.White, fade * (1 - z * 2), 1.4, hx, hy, 3 + z * 40);
                            for (int i = 0; i < 8; i++)
                            {
                                // Eight splinters sit π/4 apart, starting at seed. The z² terms
                                // make them sag as they spread.
                                double ang = seed + i * 0.785;
                                double rR = 4 + z * 36 * (0.6 + Hh(i, 2) * 0.6);
                                CxSeg(g, Color.FromArgb(200, 170, 120), fade * (1 - z * 2), 1.2,
                                    hx + Math.Cos(ang) * rR * 0.7, hy + Math.Sin(ang) * rR * 0.7 + z * z * 20,
                                    hx + Math.Cos(ang) * rR, hy + Math.Sin(ang) * rR + z * z * 24);
                            }
                        }
                        // Five short crack lines, 2π/5 apart, stay at the tip from landing to the
                        // end. They do not fade apart from the overall fade.
                        for (int i = 0; i < 5; i++)
                        {
                            double ang = seed * 3 + i * 1.2566;
                            CxSeg(g, Color.FromArgb(160, 160, 170), fade * 0.6, 0.7, hx, hy,
                                hx + Math.Cos(ang) * (6 + Hh(i, 9) * 7), hy + Math.Sin(ang) * (6 + Hh(i, 9) * 7));
                        }
                    }
                    break;
                }
                // An arrow flies on an arc until t = 0.32, then sticks and quivers; a bow is shown
                // briefly at the start.
                case "bowshot":
                {
                    double dx = -.7071, dy = -.7071;
                    double pr = Math.Min(1.0, t / 0.32);
                    double dist = 16 + pr * 230;
                    // The vertical offset first rises, then drops: it is lowest, about −4.97, at
                    // pr ≈ 0.38 and reaches +8 at pr = 1.
                    double y = pr * pr * 34 - pr * 26;
                    double ax = dx * dist, ay = dy * dist + y;
                    // (nx, ny) is the derivative of (ax, ay) with respect to pr: 230·d plus (0,
                    // 68·pr − 26). So the arrow always points along its current path. The x part,
                    // −162.6, is never zero, so md cannot be zero.
                    double nx = dx * 230, ny = dy * 230 + 68 * pr - 26;
                    double md = Math.Sqrt(nx * nx + ny * ny); double px = nx / md, py = ny / md;
                    // (bpx, bpy) is the tangent turned by 90°, used for sideways offsets such as
                    // the quiver and the fletching spread.
                    double bpx = -py, bpy = px;
                    double k = t - 0.32;
                    double cv = k > 0 ? Math.Sin(k * 64) * 5 * Math.Max(0, 1 - k * 2.4) : 0;
                    // The nock sits 36 pixels back along the tangent. After impact it is shifted
                    // by the decaying quiver cv, which reaches 0 at k ≈ 0.417.
                    double bx = ax - px * 36 + bpx * cv, by = ay - py * 36 + bpy * cv;
                    // The bow limb and its vibrating string show until t = 0.25 and fade out
                    // linearly. The string's wobble cv2 also decays with f.
                    if (t < 0.25)
                    {
                        double f = 1 - t / 0.25;
                        CxCurve(g, Color.FromArgb(146, 104, 60), fade * f, 2.2, 14, false, (double u) => .7071 * (u - 0.5) * 40 - .7071 * 9 * Math.Sin(u * Math.PI), (double u) => -.7071 * (u - 0.5) * 40 - .7071 * 9 * Math.Sin(u * Math.PI));
                        double cv2 = Math.Sin(t * 150) * 4 * f;
                        CxCurve(g, Color.FromArgb(235, 235, 240), fade * f, 0.7, 10, false, (double u) => dx * (u - 0.5) * 40 - py * 6 * Math.Sin(u * Math.PI) + bpx * cv2, (double u) => dy * (u - 0.5) * 40 + px * 6 * Math.Sin(u * Math.PI) + bpy * cv2);
                    }
                    // Four speed lines at sideways offsets −6, −2, 2 and 6 trail the nock only
                    // until the arrow lands.
                    if (k < 0) for (int i = 0; i < 4; i++)
                    {
                        double rk = (i - 1.5) * 4; CxSeg(g, Color.White, fade * 0.25, 0.7, bx - px * (6 + i * 5) + bpx * rk, by - py * (6 + i * 5) + bpy * rk, bx - px * (20 + i * 7) + bpx * rk, by - py * (20 + i * 7) + bpy * rk);
                    }
                    CxSeg(g, Color.FromArgb(120, 82, 46), fade, 1.7, bx, by, ax - px * 4, ay - py * 4);
                    CxSeg(g, Color.FromArgb(200, 160, 110), fade * 0.6, 0.5, bx, by, ax - px * 4, ay - py * 4);
                    CxTri(g, Color.FromArgb(148, 163, 184), fade, ax, ay, ax - px * 8 + bpx * 3, ay - py * 8 + bpy * 3, ax - px * 8 - bpx * 3, ay - py * 8 - bpy * 3);
                    CxSeg(g, Color.White, fade * 0.7, 0.5, ax - px * 1.5, ay - py * 1.5, ax - px * 6, ay - py * 6);
                    // The two fletching triangles sit on either side of the shaft, coloured C for
                    // sn = +1 and C2 for sn = −1.
                    for (int sn = -1; sn <= 1; sn += 2) CxTri(g, sn > 0 ? C : C2, fade, bx + px * 2, by + py * 2, bx + px * 11 + bpx * sn * 1.0, by + py * 11 + bpy * sn * 1.0, bx + px * 1 + bpx * sn * 4, by + py * 1 + bpy * sn * 4);
                    CxSeg(g, Color.White, fade * 0.8, 0.8, bx - px * 1.5, by - py * 1.5, bx + px * 0.5, by + py * 0.5);
                    if (k > 0)
                    {
                        // Impact progress runs over 0.68 of t. The ring and sparkles show only
                        // while z < 0.45, that is k < 0.306.
                        double z = k / 0.68;
                        if (z < 0.45)
                        {
                            double f = 1 - z / 0.45;
                            CxRing(g, Color.White, fade * f, 1.3, ax, ay, 3 + z * 50);
                            for (int i = 0; i < 6; i++)
                            {
                                // Six sparkles sit π/3 apart and fly out to 40·z pixels.
                                double sp = seed + i * 1.047;
                                CxStar4(g, Color.FromArgb(255, 240, 200), fade * f, ax + Math.Cos(sp) * z * 40, ay + Math.Sin(sp) * z * 40, 3 * f + 1, sp);
                            }
                        }
                    }
                    break;
                }
                // A blade sweeps along a tilted, flattened elliptical arc, followed by a split cut
                // line and flying fragments.
                case "katanaslash":
                {
                    // The tilt th lies between −0.9 and −0.3 radians depending on seed. cr and ct
                    // rotate every arc point by that tilt.
                    double th = -.6 + Math.Sin(seed) * .3, cr = Math.Cos(th), ct = Math.Sin(th);
                    // The sweep angle starts at −2.7 radians and goes 3.3 radians further, ending
                    // at 0.6.
                    double sx = -2.7, sy = 3.3;
                    // The head's linear progress tp reaches 1 at t ≈ 0.18. The ease-out 1 − (1 −
                    // tp)² moves the head fast at first; tp = 0.5 already gives 0.75 of the sweep.
                    double tp = Math.Min(1, t * 5.5), tr = 1 - (1 - tp) * (1 - tp);
                    double kh = sx + sy * tr;
                    // The tail follows 0.08 later and eases in quadratically, catching the head at
                    // t = 0.36. This shrinks the swept band to nothing.
                    double tW = Math.Min(1, Math.Max(0d, (t - 0.08) / 0.28));
                    double k0 = sx + sy * tW * tW;
                    // Arc points are (R·cos k, 0.55·R·sin k) rotated by th, so the ellipse has
                    // half-axes 52 and 28.6.
                    double R = 52;
                    if (t < 0.5)
                    {
                        // The arc holds full strength until t = 0.2, then falls linearly to 0 at t
                        // = 0.5.
                        double bf = fade * (1 - Math.Max(0d, t - 0.2) / 0.3);
                        CxCurve(g, C, bf * 0.18, 9, 24, false,
                            (double u) => { double kk = k0 + (kh - k0) * u; return Math.Cos(kk) * R * cr - Math.Sin(kk) * R * 0.55 * ct; },
                            (double u) => { double kk = k0 + (kh - k0) * u; return Math.Cos(kk) * R * ct + Math.Sin(kk) * R * 0.55 * cr; });
                        // Five short streaks, each spanning 1.6 radians, centre on the head angle
                        // at offsets −1, −0.5, 0, 0.5 and 1 radian. The middle one is white and
                        // thicker.
                        for (int i = 0; i < 5; i++)
                        {
                            double kof = (i - 2) / 2.0;
                            CxCurve(g, i == 2 ? Color.White : (i % 2 == 0 ? C : C2), bf * (i == 2 ? 1 : 0.6), i == 2 ? 1.8 : 1.1, 24, false,
                                (double u) => { double kk = kh + kof + (u - 0.5) * 1.6; return Math.Cos(kk) * R * cr - Math.Sin(kk) * R * 0.55 * ct; },
                                (double u) => { double kk = kh + kof + (u - 0.5) * 1.6; return Math.Cos(kk) * R * ct + Math.Sin(kk) * R * 0.55 * cr; });
                        }
                        double bx = Math.Cos(kh) * R * cr - Math.Sin(kh) * R * 0.55 * ct, by = Math.Cos(kh) * R * ct + Math.Sin(kh) * R * 0.55 * cr;
                        // The spark at the blade tip shows only while the sweep is still moving
                        // (tp < 1).
                        if (tp < 1) { CxStar4(g, Color.White, bf, bx, by, 9, t * 20); CxDisc(g, C, bf * 0.4, bx, by, 7); }
                    }
                    if (t > 0.18)
                    {
                        // The cut opens over the rest of the effect: disp reaches its full
                        // half-length of 70 by dp = 1/6, and up moves the halves up to 10 pixels
                        // apart, across the tilted line.
                        double dp = (t - 0.18) / 0.82, dk = fade * (1 - dp), disp = 70 * Math.Min(1, dp * 6), up = dp * 10;
                        CxSeg(g, C, dk * 0.3, 5, -disp * cr - ct * up, -disp * ct + cr * up, disp * cr - ct * up, disp * ct + cr * up);
                        CxSeg(g, Color.White, dk, 1.2, -disp * cr - ct * up, -disp * ct + cr * up, disp * cr - ct * up, disp * ct + cr * up);
                        CxSeg(g, C2, dk * 0.8, 1, -disp * cr + ct * up, -disp * ct - cr * up, disp * cr + ct * up, disp * ct - cr * up);
                        for (int i = 0; i < 6; i++)
                        {
                            // Six thin rectangles are spread along the cut by w and drift as up
                            // grows.
                            double w = (Hh(i, 3) - 0.5) * 1.6; CxRect(g, i % 2 == 0 ? C : C2, dk * 0.7, w * disp * cr - 6 + Math.Sin(i * 9.1) * up * 2, w * disp * ct + Math.Cos(i * 7.3) * up * 2, 8 + Hh(i, 5) * 10, 1.5);
                        }
                        for (int i = 0; i < 10; i++)
                        {
                            // Ten particles sit π/5 apart from seed, fly out to between 30 and 70
                            // pixels, sag by dp²·20, and shrink.
                            double a = seed + i * 0.628, d = dp * (30 + Hh(i, 7) * 40);
                            CxDisc(g, i % 2 == 0 ? Color.White : C, dk, Math.Cos(a) * d, Math.Sin(a) * d + dp * dp * 20, 1.3 * (1 - dp) + 0.4);
                        }
                    }
                    break;
                }
                // Two diagonal slashes form an X; the second starts 0.12 later. Each is drawn out
                // over 0.14 of t, then a central burst follows.
                case "crossslash":
                {
                    double L = 52;
                    for (int s = 0; s < 2; s++)
                    {
                        // sg mirrors the second slash horizontally. While lp ≤ 0 the slash has not
                        // started and is skipped.
                        double sg = s == 0 ? 1 : -1, lp = (t - s * 0.12) / 0.14;
                        if (lp <= 0) continue;
                        // Both slashes hold full strength until t = 0.55, then fade to 0 at t =
                        // 0.85.
                        double pr = Math.Min(1, lp), ak = fade * (t < 0.55 ? 1.0 : Math.Max(0, 1 - (t - 0.55) / 0.3));
                        // Each slash starts at (−36.77·sg, −36.77) and moves 52 pixels on each
                        // axis as pr reaches 1, ending at (15.23·sg, 15.23).
                        double ex = -L * .7071 * sg, ey = -L * .7071, tx = ex + L * 1.4142 * .7071 * sg * pr, ty = ey + L * 1.4142 * .7071 * pr;
                        // From t = 0.32 the coloured copies move apart by 26 pixels per unit of t.
                        double extra = t > 0.32 ? (t - 0.32) * 26 : 0;
                        // (dx, dy) is perpendicular to this slash's direction (0.7071·sg, 0.7071);
                        // their dot product is 0.5·sg − 0.5·sg = 0.
                        double dx = .7071, dy = -.7071 * sg;
                        CxSeg(g, C, ak * 0.25, 8, ex, ey, tx, ty);
                        CxSeg(g, C, ak * 0.6, 3, ex + dx * extra, ey + dy * extra, tx + dx * extra, ty + dy * extra);
                        CxSeg(g, C2, ak * 0.6, 3, ex - dx * extra, ey - dy * extra, tx - dx * extra, ty - dy * extra);
                        CxSeg(g, Color.White, ak, 1.4, ex + dx * extra, ey + dy * extra, tx + dx * extra, ty + dy * extra);
                        if (pr < 1) CxStar4(g, Color.White, ak, tx, ty, 10, t * 30);
                    }
                    if (t > 0.27)
                    {
                        // The burst runs over the last 0.73 of t, and its bright flash takes the
                        // first quarter of that.
                        double p = (t - 0.27) / 0.73, ak = fade * (1 - p);
                        if (p < 0.25) { double f = 1 - p / 0.25; CxStar4(g, Color.White, fade * f, 0, 0, 40 * f + 6, 0); CxStar4(g, C, fade * f * 0.7, 0, 0, 26 * f + 4, .785); CxDisc(g, Color.White, fade * f, 0, 0, 9 * f); }
                        CxRing(g, C, ak, 2 * (1 - p) + .4, 0, 0, 8 + p * 64);
                        CxRing(g, C2, ak * 0.6, 1, 0, 0, 4 + p * 46);
                        for (int i = 0; i < 4; i++)
                        {
                            // Four triangles sit on the diagonals (π/4 + i·π/2). They move out to
                            // 80 pixels, spin by p·8 and fall by p²·30.
                            double a = .785 + i * 1.5708, r = 10 + p * 70, cx = Math.Cos(a) * r, cy = Math.Sin(a) * r + p * p * 30;
                            double sa = a + p * 8; CxTri(g, i % 2 == 0 ? C : C2, ak, cx + Math.Cos(sa) * 7, cy + Math.Sin(sa) * 7, cx + Math.Cos(sa + 2.4) * 4, cy + Math.Sin(sa + 2.4) * 4, cx + Math.Cos(sa - 2.4) * 4, cy + Math.Sin(sa - 2.4) * 4);
                        }
                        // Twelve dots sit π/6 apart, and every third one is white.
                        for (int i = 0; i < 12; i++) { double a = seed + i * .5236, d = 6 + p * (40 + Hh(i, 4) * 30); CxDisc(g, i % 3 == 0 ? Color.White : C, ak, Math.Cos(a) * d, Math.Sin(a) * d + p * p * 24, 1.2); }
                    }
                    break;
                }
                // A spinning blade flies until t = 0.3, then sticks at a fixed angle and wobbles,
                // with an impact burst at the hit point.
                case "katanathrow":
                {
                    double dx = -.7071, dy = -.7071;
                    // The flight distance goes from 10 to 210 pixels as pr reaches 1 at t = 0.3.
                    double pr = Math.Min(1.0, t / 0.3);
                    double dist = 10 + pr * 200;
                    double k = t - 0.3;
                    bool landed = k > 0;
                    // The landed wobble is ±0.12 radians and decays to 0 at k = 0.4.
                    double wob = k > 0 ? Math.Sin(k * 60) * 0.12 * Math.Max(0, 1 - k * 2.5) : 0;
                    // In flight the angle spins as seed + 50·t. Once landed it is fixed at −2.356
                    // (−3π/4, pointing up-left) plus the wobble.
                    double rot = landed ? -2.356 + wob : seed + t * 50;
                    // After landing the grip is pulled back 22 pixels. The 26-pixel blade then has
                    // its tip at 204 + 4 along d, 4 pixels past the hit point, so it looks
                    // embedded.
                    double kx = landed ? dx * (dist - 22) : dx * dist, ky = landed ? dy * (dist - 22) : dy * dist;
                    double ca = Math.Cos(rot), sa = Math.Sin(rot), nx = -sa, ny = ca;
                    // Three ghost blades lag 0.35 radians each behind the current angle, and each
                    // one is fainter.
                    if (!landed)
                        for (int kg = 1; kg < 4; kg++)
                            CxCurve(g, C, fade * 0.3 / kg, 2.4, 10, false, (double u) => kx + Math.Cos(rot - kg * 0.35) * 26 * u, (double u) => ky + Math.Sin(rot - kg * 0.35) * 26 * u);
                    // Shapes are built in blade axes: (ca, sa) along the blade and (nx, ny) across
                    // it. The triangle from the grip to 26 pixels out is the blade.
                    CxTri(g, Color.FromArgb(203, 213, 225), fade, kx + nx * 1.6, ky + ny * 1.6, kx - nx * 1.4, ky - ny * 1.4, kx + ca * 26 + nx * 0.6, ky + sa * 26 + ny * 0.6);
                    CxNeon(g, C, fade, 0.9, kx + nx * 1.7, ky + ny * 1.7, kx + ca * 26 + nx * 0.7, ky + sa * 26 + ny * 0.7);
                    CxSeg(g, Color.White, fade * 0.8, 0.5, kx - nx * 0.2, ky - ny * 0.2, kx + ca * 22, ky + sa * 22);
                    // The guard sits 0.6 pixels behind the grip and the handle is centred 7 pixels
                    // behind it, both turned by rot.
                    CxRRect(g, Color.FromArgb(250, 204, 21), fade, kx - ca * 0.6, ky - sa * 0.6, 1.8, 7, rot);
                    CxRRect(g, Color.FromArgb(24, 24, 32), fade, kx - ca * 7, ky - sa * 7, 11, 2.8, rot);
                    // Four short crossing lines alternate across the handle, 2.4 pixels apart.
                    for (int i = 0; i < 4; i++)
                        CxSeg(g, C2, fade * 0.9, 0.6, kx - ca * (3 + i * 2.4) - nx * 1.3, ky - sa * (3 + i * 2.4) - ny * 1.3, kx - ca * (4.2 + i * 2.4) + nx * 1.3, ky - sa * (4.2 + i * 2.4) + ny * 1.3);
                    if (k > 0)
                    {
                        double z = k / 0.7;
                        // The impact centre is the full flight distance, not the pulled-back grip,
                        // so debris comes from where the blade tip strikes.
                        double hx = dx * dist, hy = dy * dist;
                        if (z < 0.5)
                        {
                            // The flash, ring and streaks last while z < 0.5, that is k < 0.35.
                            double f = 1 - z * 2;
                            CxStar4(g, Color.White, fade * f, hx, hy, 18 * f + 3, 0.3);
                            CxRing(g, C, fade * f, 1.4, hx, hy, 4 + z * 44);
                            for (int i = 0; i < 10; i++)
                            {
                                double ang = seed + i * 0.628, r = 4 + z * (30 + Hh(i, 8) * 30);
                                CxSeg(g, i % 2 == 0 ? Color.White : C, fade * f, 1, hx + Math.Cos(ang) * r * 0.7, hy + Math.Sin(ang) * r * 0.7, hx + Math.Cos(ang) * r, hy + Math.Sin(ang) * r);
                            }
                        }
                        // Five static crack lines, 2π/5 apart, stay at the hit point after
                        // landing.
                        for (int i = 0; i < 5; i++)
                        {
                            double ang = seed * 2 + i * 1.2566;
                            CxSeg(g, Color.FromArgb(170, 170, 180), fade * 0.6, 0.7, hx, hy, hx + Math.Cos(ang) * (7 + Hh(i, 3) * 8), hy + Math.Sin(ang) * (7 + Hh(i, 3) * 8));
                        }
                    }
                    break;
                }
                // Three stars are thrown in a fan, 0.04 apart in t. Each flies for 0.28 of t,
                // sticks and sparks.
                case "shurikenthrow":
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // The directions spread 0.38 radians either side of −2.356, which points
                        // up-left.
                        double th = -2.356 + (i - 1) * .38, cx = Math.Cos(th), cy = Math.Sin(th);
                        // Star i starts at t = 0.04·i. Math.Max holds pr at 0 before launch, and
                        // each star flies 15 pixels farther than the last (180, 195, 210 in
                        // total).
                        double pr = Math.Min(1, Math.Max(0d, t - i * .04) / .28), dist = 10 + pr * (170 + i * 15);
                        double ax = cx * dist, ay = cy * dist, ak = t - i * .04 - .28;
                        // Spinning stops when the star lands. 16.8 is 60 × 0.28, the in-flight
                        // angle at t = 0.28 without the i·0.04 delay.
                        double rot = ak > 0 ? seed + i + 16.8 : seed + i + t * 60;
                        // The trail and ghost stars show only while this star is in flight.
                        if (pr > 0 && ak <= 0)
                        {
                            CxSeg(g, C, fade * 0.25, 4, ax - cx * 30, ay - cy * 30, ax, ay);
                            CxSeg(g, Color.White, fade * 0.4, 0.8, ax - cx * 22, ay - cy * 22, ax, ay);
                            for (int k = 1; k < 3; k++) CxStar4(g, C, fade * .18 / k, ax - cx * k * 9, ay - cy * k * 9, 8, rot - k * .6);
                        }
                        if (pr > 0)
                        {
                            CxStar4(g, C, fade * 0.3, ax, ay, 11, rot); CxStar4(g, Color.FromArgb(203, 213, 225), fade, ax, ay, 8, rot); CxStar4(g, Color.White, fade * .6, ax, ay, 4.5, rot);
                            CxDisc(g, Color.FromArgb(12, 10, 24), fade, ax, ay, 1.6); CxRing(g, C, fade, 0.7, ax, ay, 2.4);
                        }
                        if (ak > 0)
                        {
                            // Each star's impact runs over 0.6 of t, and the ring and dots show
                            // while q < 0.5.
                            double q = ak / .6;
                            if (q < .5)
                            {
                                double f = 1 - q * 2; CxRing(g, Color.White, fade * f, 1, ax, ay, 3 + q * 30);
                                for (int k = 0; k < 6; k++)
                                {
                                    double ang = seed + i + k * 1.047, d = q * 30;
                                    CxDisc(g, k % 2 == 0 ? Color.White : C, fade * f, ax + Math.Cos(ang) * d, ay + Math.Sin(ang) * d + q * q * 16, 1.1);
                                }
                            }
                        }
                    }
                    break;
                }
                case "frostnova":
                {
                    // Spike growth pr reaches 1 at t ≈ 0.42. thick holds until t = 0.4, then falls
                    // to 0 at t = 1.
                    double pr = Math.Min(1, t * 2.4), thick = fade * (1 - Math.Max(0d, t - 0.4) / 0.6);
                    CxDisc(g, Color.FromArgb(224, 242, 254), fade * 0.14 * (1 - t), 0, 0, 30 + t * 34);
                    CxRing(g, C, fade * (1 - t), 2.2 * (1 - t) + 0.4, 0, 0, 10 + t * 74);
                    CxRing(g, Color.White, fade * (1 - t) * 0.6, 1, 0, 0, 6 + t * 54);
                    // Ten ice spikes sit π/5 apart. Each has a 6-pixel base at distance len and a
                    // tip between 10 and 16 pixels farther out; each is filled faintly, then
                    // outlined.
                    for (int i = 0; i < 10; i++)
                    {
                        double ang = seed + i * 0.6283, len = 8 + pr * 50, hw = 10 + Hh(i, 2) * 6, cs = Math.Cos(ang), sn = Math.Sin(ang);
                        CxTri(g, Color.FromArgb(186, 230, 253), thick * 0.35, cs * len - sn * 3, sn * len + cs * 3, cs * len + sn * 3, sn * len - cs * 3, cs * (len + hw), sn * (len + hw));
                        CxNeonTri(g, i % 2 == 0 ? C : Color.White, thick, 0.8, cs * len - sn * 3, sn * len + cs * 3, cs * len + sn * 3, sn * len - cs * 3, cs * (len + hw), sn * (len + hw));
                    }
                    // The snowflake arms grow to 18 pixels by t = 0.2 and turn slowly, 0.8 radians
                    // per unit of t.
                    double blen = 18 * Math.Min(1, t * 5), brot = t * 0.8 + seed;
                    // Six arms sit π/3 apart.
                    for (int a = 0; a < 6; a++)
                    {
                        double ang = brot + a * 1.0472, cs = Math.Cos(ang), sn = Math.Sin(ang);
                        CxSeg(g, Color.White, thick, 1.3, 0, 0, cs * blen, sn * blen);
                        // Side branches at 0.33 and 0.66 of each arm point ±0.8 radians off the
                        // arm. The second pair is half as long as the first.
                        for (int k = 1; k <= 2; k++)
                        {
                            double d = blen * k * 0.33, bl = blen * 0.28 / k;
                            CxSeg(g, Color.White, thick, 1, cs * d, sn * d, cs * d + Math.Cos(ang + .8) * bl, sn * d + Math.Sin(ang + .8) * bl);
                            CxSeg(g, Color.White, thick, 1, cs * d, sn * d, cs * d + Math.Cos(ang - .8) * bl, sn * d + Math.Sin(ang - .8) * bl);
                        }
                    }
                    CxDisc(g, C, thick * 0.5, 0, 0, 4);
                    CxNeonPoly(g, Color.White, thick, 0.8, 0, 0, 6, 4, brot);
                    for (int i = 0; i < 8; i++)
                    {
                        // tw swings between 0 and 1 at a different phase for each of the eight
                        // twinkles.
                        double tw = 0.5 + 0.5 * Math.Sin(t * 25 + i * 3);
                        CxStar4(g, Color.White, fade * (1 - t) * tw, Math.Cos(seed * 2 + i) * (20 + Hh(i, 5) * 50) * pr, Math.Sin(seed * 2 + i) * (20 + Hh(i, 5) * 50) * pr, (3 + tw * 2), .785);
                    }
                    break;
                }
                case "shadowrift":
                {
                    // st holds 1 until t = 0.7, then falls to 0 at t = 1. It closes the rift and
                    // shortens the tendrils.
                    double st = t < .7 ? 1.0 : Math.Max(0d, 1 - (t - .7) / .3);
                    // The rift opens over t ≈ 0.29. swv eases out to 9 through sin(f·π/2), then
                    // shrinks with st.
                    double f = Math.Min(1, t * 3.5);
                    double swv = Math.Sin(f * 1.5708) * 9 * st, ak = fade;
                    CxDisc(g, Color.FromArgb(88, 28, 135), ak * 0.2 * st, 0, 0, 34 + t * 10);
                    for (int i = 0; i < 6; i++)
                    {
                        double sta = seed + i * 1.047, stl = f * (30 + Hh(i, 2) * 26) * st;
                        // Six tendrils lie along the diagonal through the origin, each bowed and
                        // shifted sideways according to its angle sta.
                        CxCurve(g, i % 2 == 0 ? C : C2, ak * 0.8, 1.6, 14, false, (double u) => (u - 0.5) * stl * 2, (double u) => (u - 0.5) * stl * 2 + Math.Sin(u * Math.PI) * swv * 0.3 + Math.Sin(sta) * swv * 0.55);
                    }
                    // The dark fill and the three outlines share the origin. The +0.1 to +1.5
                    // added to the sizes keeps them above zero at t = 0, when f and swv are 0.
                    CxEllF(g, Color.FromArgb(6, 2, 12), ak, 0, 0, 0, swv + 0.1, 40 * f + 0.1);
                    CxEllS(g, C, ak * 0.3, 5, 0, 0, 0, swv + 1.5, 41 * f + 1);
                    CxEllS(g, C, ak, 1.4, 0, 0, 0, swv + 1.0, 40.5 * f + 0.5);
                    CxEllS(g, Color.White, ak * 0.6, 0.5, 0, 0, 0, swv * 0.7 + 0.2, 38 * f + 0.2);
                    // The eyes appear once the opening passes 5. They hide whenever sin(t·18) <
                    // −0.7, about a quarter of each cycle, which gives a blink.
                    if (swv > 5 && Math.Sin(t * 18) > -0.7)
                    {
                        CxEllF(g, Color.FromArgb(244, 63, 94), ak, -2.6, -4, 0.3, 1.8, 0.7); CxEllF(g, Color.FromArgb(244, 63, 94), ak, 2.6, -4, -0.3, 1.8, 0.7);
                        CxDisc(g, Color.FromArgb(244, 63, 94), ak * 0.3, 0, -4, 6);
                    }
                    for (int i = 0; i < 14; i++)
                    {
                        // Fourteen motes sit 2π/14 apart. Each radius shrinks from 76 to 6 and
                        // wraps around every 1/1.6 of t, at a phase from Hh, so they keep drifting
                        // inward.
                        double a = seed * 1.7 + i * 0.4488, r2 = (1 - (t * 1.6 + Hh(i, 4)) % 1d) * 70 + 6;
                        CxDisc(g, i % 2 == 0 ? Color.FromArgb(192, 132, 252) : Color.FromArgb(30, 12, 50), ak * 0.8, Math.Cos(a) * r2, Math.Sin(a) * r2, 1.4);
                    }
                    break;
                }
                case "fairyburst":
                {
                    // Twenty-six sparkles spiral outward and upward. Index i sets the distance
                    // scale from 0.35 up to almost 1.35 and the hue, in steps of 14.
                    for (int i = 0; i < 26; i++)
                    {
                        double a = seed + i * 0.52 + t * 3, rad = t * 64 * (0.35 + i / 26.0), tw = 0.5 + 0.5 * Math.Sin(t * 30 + i * 2.3);
                        CxStar4(g, Hsv(i * 14 + t * 200, 0.35, 1), fade * (1 - t * 0.6) * tw, Math.Cos(a) * rad, Math.Sin(a) * rad - t * 12, 2.4 + Hh(i, 1) * 2.6, t * 4 + i);
                    }
                    // f rises to 1 by t = 0.25, holds until t = 0.5, then falls to 0 at t = 1; for
                    // example, t = 0.75 gives 0.5.
                    double f = Math.Min(1, t * 4) * (1 - Math.Max(0d, t - .5) * 2);
                    // Five petals sit 2π/5 apart, turning with t and growing and shrinking with f.
                    for (int i = 0; i < 5; i++)
                    {
                        double a = seed + i * 1.2566 + t;
                        CxEllF(g, i % 2 == 0 ? Color.FromArgb(251, 207, 232) : Color.FromArgb(233, 213, 255), fade * f * .85, Math.Cos(a) * 8 * f, Math.Sin(a) * 8 * f, a, 8 * f + 0.1, 3.6 * f + 0.1);
                    }
                    CxDisc(g, Color.FromArgb(253, 230, 138), fade * f, 0, 0, 3.5 * f); CxDisc(g, Color.White, fade * f, 0, 0, 1.6 * f);
                    for (int w = 0; w < 4; w++)
                    {
                        // Four butterflies fly out at angles near −2.4 with seed-based jitter,
                        // going farther over time, drifting up by 20·t and swaying sideways.
                        double ang = -2.4 + w * .55 + Math.Sin(seed + w) * 0.2, dist = t * (60 + w * 12);
                        double wx = Math.Cos(ang) * dist + Math.Sin(t * 12 + w) * 6, wy = Math.Sin(ang) * dist - t * 20;
                        // spread flaps the wings between 0.3 and 1.0 of their width, and each
                        // butterfly flaps at a different phase.
                        double spread = 0.3 + 0.7 * Math.Abs(Math.Sin(t * 40 + w));
                        double fh = fade * (1 - t);
                        CxEllF(g, w % 2 == 0 ? C : C2, fh, wx - 2.6 * spread, wy, -0.5, 3 * spread + 0.3, 2.2);
                        CxEllF(g, w % 2 == 0 ? C2 : C, fh, wx + 2.6 * spread, wy, 0.5, 3 * spread + 0.3, 2.2);
                        CxSeg(g, Color.White, fh, 0.8, wx, wy - 2, wx, wy + 2);
                    }
                    for (int i = 0; i < 16; i++)
                    {
                        double a = seed + i * .3927;
                        // A ring of sixteen dots, π/8 apart, expands from radius 10 to 58.
                        CxDisc(g, i % 2 == 0 ? Color.White : C, fade * (1 - t), Math.Cos(a) * (10 + t * 48), Math.Sin(a) * (10 + t * 48), 1.1);
                    }
                    break;
                }
                case "venomburst":
                {
                    double sp = t;
                    // The bright core's strength reaches 0 by t = 1/3, and the highlight's by t =
                    // 0.25.
                    CxDisc(g, Color.FromArgb(132, 204, 22), fade * Math.Max(0, 1 - sp * 3), 0, 0, 10 * (1 - sp * 2) + 3);
                    CxDisc(g, Color.FromArgb(217, 249, 157), fade * Math.Max(0, 1 - sp * 4), -2, -2, 4);
                    // The puddle outline and fill sit 18 pixels below the centre and widen as t
                    // grows.
                    CxEllS(g, Color.FromArgb(101, 163, 13), fade * (1 - sp) * 0.8, 2, 0, 18, 0, 8 + sp * 40, 2 + sp * 7);
                    CxEllF(g, Color.FromArgb(63, 98, 18), fade * (1 - sp) * 0.4, 0, 18, 0, 6 + sp * 36, 1.6 + sp * 6);
                    for (int i = 0; i < 16; i++)
                    {
                        // The droplets follow a ballistic path: the −30·sp + 80·sp² term lifts
                        // them until sp = 0.1875, then pulls them down.
                        double a = seed + i * .3927, d = 40d + Hh(i, 3) * 50, mx = Math.Cos(a) * d * sp, my = Math.Sin(a) * d * sp - 30 * sp + 80 * sp * sp;
                        double bl = (2.6 + Hh(i, 4) * 2.2) * (1 - sp * 0.5);
                        // The tail points back along the velocity. (cos a·d, sin a·d − 30 +
                        // 160·sp) is the derivative of (mx, my), scaled by 0.08.
                        CxSeg(g, Color.FromArgb(132, 204, 22), fade * (1 - sp) * 0.6, bl * 0.9, mx, my, mx - Math.Cos(a) * d * 0.08, my - (Math.Sin(a) * d - 30 + 160 * sp) * 0.08);
                        CxDisc(g, Color.FromArgb(163, 230, 53), fade * (1 - sp), mx, my, bl);
                        CxDisc(g, Color.FromArgb(236, 252, 203), fade * (1 - sp) * 0.8, mx - bl * 0.3, my - bl * 0.3, bl * 0.35);
                    }
                    for (int w = 0; w < 7; w++)
                    {
                        // Seven bubbles rise from y = 14 to −36. Each wraps around every 1/1.4 of
                        // t at a phase from Hh, and grows and fades as it rises.
                        double rk = (t * 1.4 + Hh(w, 2)) % 1d, sx = (Hh(w, 5) - 0.5) * 50 + Math.Sin(t * 10 + w) * 3, sy = 14 - rk * 50;
                        CxRing(g, Color.FromArgb(190, 242, 100), fade * (1 - rk) * (1 - sp * 0.5), 0.9, sx, sy, 1.5 + rk * 4);
                    }
                    CxDisc(g, Color.FromArgb(74, 222, 128), fade * 0.12 * (1 - sp), 0, -sp * 30, 16 + sp * 30);
                    break;
                }
                case "runesigil":
                {
                    // The sigil holds until t = 0.75, then fades to 0 at t = 1. Its radius r grows
                    // to 36 by t ≈ 0.29.
                    double st = t < .75 ? 1.0 : Math.Max(0d, 1 - (t - .75) / .25);
                    double f = Math.Min(1, t * 3.5);
                    double ak = fade * st;
                    double r = 36 * f;
                    CxDisc(g, Color.FromArgb(127, 29, 29), ak * 0.18, 0, 0, r + 6);
                    CxRing(g, Color.FromArgb(239, 68, 68), ak * 0.3, 5, 0, 0, r);
                    CxRing(g, Color.FromArgb(239, 68, 68), ak, 1.4, 0, 0, r);
                    CxRing(g, Color.FromArgb(251, 191, 36), ak * 0.8, 0.8, 0, 0, r * .8);
                    for (int i = 0; i < 12; i++)
                    {
                        // Twelve glyphs, π/6 apart, orbit at 0.9·r, turning 1.5 radians per unit
                        // of t.
                        double a = t * 1.5 + i * .5236, rr = r * .9, px = Math.Cos(a) * rr, py = Math.Sin(a) * rr;
                        double w = Hh(i, 3), cs = Math.Cos(a), sn = Math.Sin(a);
                        CxSeg(g, Color.FromArgb(252, 165, 165), ak, 0.9, px - cs * 2.4, py - sn * 2.4, px + cs * 2.4, py + sn * 2.4);
                        // Each glyph has a radial tick 4.8 pixels long and a hook, drawn on one
                        // side or the other depending on whether Hh(i, 3) > 0.5.
                        CxSeg(g, Color.FromArgb(252, 165, 165), ak, 0.9, px + (w > .5 ? -sn : sn) * 2, py + (w > .5 ? cs : -cs) * 2, px + cs * 2.4, py + sn * 2.4);
                    }
                    CxNeonPoly(g, Color.FromArgb(239, 68, 68), ak, 1.2, 0, 0, 3, r * .78, -t * 2 - 1.5708);
                    CxNeonPoly(g, Color.FromArgb(251, 146, 60), ak * .9, 1, 0, 0, 4, r * .55, t * 2.6);
                    // flicker varies flame height between 0.76 and 1.0. The three nested triangles
                    // reach 30, 19 and 10 pixels tall, and their tips sway with sin(t·20).
                    double flicker = Math.Sin(t * 50) * .12 + .88;
                    CxTri(g, Color.FromArgb(220, 38, 38), ak * .8, -7 * f, 4, 7 * f, 4, Math.Sin(t * 20) * 3, -30 * f * flicker);
                    CxTri(g, Color.FromArgb(251, 146, 60), ak * .9, -4 * f, 4, 4 * f, 4, Math.Sin(t * 20) * 2, -19 * f * flicker);
                    CxTri(g, Color.FromArgb(254, 240, 138), ak, -2 * f, 4, 2 * f, 4, Math.Sin(t * 20), -10 * f * flicker);
                    for (int i = 0; i < 10; i++)
                    {
                        // Ten embers rise 60 pixels per cycle and wrap every 1/1.3 of t, fading as
                        // they climb.
                        double p = (t * 1.3 + Hh(i, 6)) % 1d;
                        CxDisc(g, i % 2 == 0 ? Color.FromArgb(255, 120, 40) : Color.FromArgb(254, 215, 170), ak * (1 - p), (Hh(i, 7) - .5) * r * 1.4 + Math.Sin(t * 8 + i) * 4, -p * 60 + 6, 1.2);
                    }
                    if (t > .72)
                    {
                        // A final pulse over the last 0.28 of t pushes a ring out by up to 40
                        // pixels past the sigil.
                        double q = (t - .72) / .28;
                        CxRing(g, Color.FromArgb(254, 202, 202), fade * (1 - q), 2.4 * (1 - q) + .3, 0, 0, r + q * 40);
                        CxDisc(g, Color.FromArgb(239, 68, 68), fade * (1 - q) * 0.4, 0, 0, 20 * (1 - q));
                    }
                    break;
                }
                case "grenade":
                {
                    // For the first quarter, a pin flies off to the right on an arc that is
                    // highest at f ≈ 0.19.
                    if (t < 0.25)
                    {
                        double f = t / 0.25;
                        CxRing(g, Color.FromArgb(205, 205, 212), fade * (1 - f), 0.9, 10 * f + 2, -10 * f + 26 * f * f - 4, 2.4);
                        CxSeg(g, Color.FromArgb(205, 205, 212), fade * (1 - f), 0.8, 10 * f + 4, -10 * f + 26 * f * f - 4, 10 * f + 8, -10 * f + 26 * f * f - 2);
                    }
                    if (t < 0.5)
                    {
                        // The grenade flies straight toward (−84.85, −84.85), and sin(k·π)·55
                        // lifts it up to 55 pixels at k = 0.5. At k = 1 it is exactly at the
                        // explosion centre used later.
                        double k = t / 0.5, bx = -.7071 * 120 * k, by = -.7071 * 120 * k - Math.Sin(k * Math.PI) * 55;
                        // The body spins by 9 radians over the flight, starting at seed.
                        double sp = k * 9 + seed, ca = Math.Cos(sp), sn = Math.Sin(sp);
                        for (int tr = 1; tr < 7; tr++)
                        {
                            // The six trail samples lag 0.035 in k each. Clamping at 0 stacks the
                            // early ones at the origin.
                            double kk = Math.Max(0d, k - tr * 0.035);
                            CxDisc(g, Color.FromArgb(200, 200, 205), fade * 0.13 * (7 - tr) / 6.0, -.7071 * 120 * kk, -.7071 * 120 * kk - Math.Sin(kk * Math.PI) * 55, 2 + tr * 0.7);
                        }
                        CxEllF(g, Color.FromArgb(74, 93, 52), fade, bx, by, sp, 5, 6.2);
                        for (int i = -1; i <= 1; i++)
                        {
                            // Three ribs at xx = −2.4, 0 and 2.4 have half-lengths from 4.6·√(1 −
                            // xx²/38): 4.6 for the middle one and about 4.24 for the outer ones,
                            // so they fit the body's curve.
                            double xx = i * 2.4, yy = 4.6 * Math.Sqrt(Math.Max(0, 1 - xx * xx / 38));
                            CxSeg(g, Color.FromArgb(42, 54, 30), fade, 0.7, bx - ca * yy - sn * xx, by - sn * yy + ca * xx, bx + ca * yy - sn * xx, by + sn * yy + ca * xx);
                        }
                        CxSeg(g, Color.FromArgb(42, 54, 30), fade, 0.7, bx + sn * 5.6, by - ca * 5.6, bx - sn * 5.6, by + ca * 5.6);
                        CxDisc(g, Color.FromArgb(150, 170, 115), fade * 0.7, bx - ca * 1.8 + sn * 2.2, by - sn * 1.8 - ca * 2.2, 1.3);
                        // The lever sits 6.6 pixels from the centre along (sn, −ca), which turns
                        // with the body.
                        double wx = bx + sn * 6.6, wy = by - ca * 6.6;
                        CxRRect(g, Color.FromArgb(150, 150, 158), fade, wx, wy, 4.2, 2.4, sp);
                        CxSeg(g, Color.FromArgb(170, 170, 178), fade, 1.1, wx + ca * 1.6, wy + sn * 1.6, bx + ca * 4.8 + sn * 1.0, by + sn * 4.8 - ca * 1.0);
                        CxStar4(g, Color.FromArgb(255, 220, 120), fade * (0.6 + 0.4 * Math.Sin(t * 90)), wx - ca * 1.2 + sn * 1.2, wy - sn * 1.2 - ca * 1.2, 3.2, t * 30);
                        // In the last quarter of the flight, a red light blinks whenever
                        // sin(t·120) > 0.
                        if (k > 0.75 && Math.Sin(t * 120) > 0) CxDisc(g, Color.FromArgb(255, 60, 60), fade, wx, wy, 1.4);
                    }
                    if (t >= 0.5)
                    {
                        // The explosion runs over the second half of t at the landing point, with
                        // a white flash while b < 0.12.
                        double b = (t - 0.5) / 0.5, cx = -.7071 * 120, cy = -.7071 * 120;
                        if (b < 0.12)
                        {
                            double bx = 1 - b / 0.12;
                            CxDisc(g, Color.White, fade * bx, cx, cy, 30 * bx + 8);
                            CxStar4(g, Color.FromArgb(255, 245, 210), fade * bx, cx, cy, 64 * bx, seed);
                        }
                        // Two smoke puffs ramp up until b = 0.25, then fade with (1 − b) while
                        // rising and growing.
                        CxDisc(g, Color.FromArgb(60, 58, 62), fade * 0.45 * Math.Min(1, b * 4) * (1 - b), cx + Math.Sin(seed) * 6, cy - b * 32, 18 + b * 30);
                        CxDisc(g, Color.FromArgb(84, 80, 84), fade * 0.35 * Math.Min(1, b * 4) * (1 - b), cx - 12 * b, cy - b * 18 + 4, 12 + b * 24);
                        for (int i = 0; i < 7; i++)
                        {
                            // Seven fireballs sit 2π/7 apart and fade out by b = 0.625.
                            double ang = seed + i * 0.8976, dist = 6 + b * (22 + Hh(i, 4) * 16), fa = Math.Max(0d, 1 - b * 1.6);
                            CxDisc(g, i % 2 == 0 ? Color.FromArgb(255, 120, 30) : Color.FromArgb(255, 190, 70), fade * fa, cx + Math.Cos(ang) * dist, cy + Math.Sin(ang) * dist - b * 10, (9 + Hh(i, 5) * 6) * (1 - b * 0.6));
                        }
                        CxDisc(g, Color.FromArgb(255, 235, 160), fade * Math.Max(0d, 1 - b * 2.2), cx, cy, 10 * (1 - b) + 3);
                        CxRing(g, Color.FromArgb(255, 240, 210), fade * (1 - b) * 0.9, 2.5 * (1 - b) + 0.4, cx, cy, 14 + b * 80);
                        CxEllS(g, Color.FromArgb(200, 190, 170), fade * (1 - b) * 0.5, 1.2, cx, cy + 10, 0, 20 + b * 70, 5 + b * 14);
                        for (int i = 0; i < 16; i++)
                        {
                            // Sixteen debris streaks sit π/8 apart, and every third one is bright
                            // and thinner. The b² terms make them fall as they fly out.
                            double ang = seed * 2 + i * 0.3927, len = 10 + b * (60 + Hh(i, 6) * 60);
                            CxSeg(g, i % 3 == 0 ? Color.FromArgb(255, 230, 150) : Color.FromArgb(110, 100, 90), fade * (1 - b), i % 3 == 0 ? 1.2 : 1.6,
                                cx + Math.Cos(ang) * len * 0.8, cy + Math.Sin(ang) * len * 0.8 + b * b * 30, cx + Math.Cos(ang) * len, cy + Math.Sin(ang) * len + b * b * 40);
                        }
                    }
                    break;
                }
            }
        }
    }
}
