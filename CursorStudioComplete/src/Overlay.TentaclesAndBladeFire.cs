/*
 * Draws two cursor-trail effects in the overlay: tentacle arms with a themed head for trails
 * prefixed "tent_", and fire particles rising from a blade for "inf_" trails on three named
 * shapes. Both effects advance their motion in fixed 60 Hz steps timed by Stopwatch timestamps
 * kept in fields (tntLast, bfLast), then render. TentInitArms sets up the arm state and TentDoStep
 * advances it. This code reads each arm's current and previous point arrays and blends between
 * them. Blade fire keeps its particles in parallel arrays sized by BF and removes expired ones by
 * swapping in the last particle. Colors come from CycCol, and drawing goes through Seg, CxDisc and
 * the brush and pen helpers SB, SP and Al.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay
    {
        void DrawTentacles(System.Drawing.Graphics g)
        {
            // Returning while paused leaves tntLast untouched, so on resume the elapsed time is
            // large and the 400 ms check below drops it instead of replaying it.
            if (Paused || fsPaused) return;
            string tr = Settings.Trail;
            if (tr == null || !tr.StartsWith("tent_")) return;
            // The arm style name is whatever follows "tent_". For example, "tent_octo" gives
            // "octo", and any name without its own case uses the default branches.
            string a = tr.Substring(5);
            double tx = lastSeenPos.X, ty = lastSeenPos.Y;
            // Arms are rebuilt at the cursor when none exist yet or when the style name changed
            // since they were built.
            if (tntArms == null || tntKind != a) TentInitArms(a, tx, ty);
            // Scale factor from trail width: WidthF 8 gives 0.8. Any WidthF below 2.5 is held at
            // the 0.25 floor.
            double tk = Math.Max(0.25, Settings.WidthF / 8.0 * 0.8);
            tntZ = tk;
            tntSeg = tntLn * tk;
            tntW = tntWd * tk;
            long now = Stopwatch.GetTimestamp();
            double dime = (now - tntLast) * 1000.0 / Stopwatch.Frequency;
            // After a gap over 400 ms the backlog is discarded and no step runs, so the arms do
            // not run hundreds of catch-up steps at once.
            if (dime > 400.0) { tntLast = now; dime = 0.0; }
            // Steps of 16.667 ms are consumed one at a time. tntLast moves forward by exactly one
            // step of ticks, so the leftover carries into the next frame. For example, dime 40
            // runs two steps and leaves 6.666, which gives alpha 0.4 below.
            while (dime >= 16.667)
            {
                TentDoStep(tx, ty);
                tntClk += 16.667;
                tntLast += (long)(Stopwatch.Frequency / 60.0);
                dime -= 16.667;
            }
            // Fraction of the way from the previous step to the current one, used to blend arm and
            // head positions so motion looks smooth between steps.
            double alpha = dime / 16.667;
            Color ca = CycCol(Settings.TrailColor, tntClk);
            Color cb2 = CycCol(Settings.TrailColor2, tntClk);
            double op = Settings.TrailOpacity / 100.0;
            double S = tntZ, w = tntW, clk = tntClk * 0.001;
            string kind = a;
            Color W = Color.White;
            // Offset that moves the blended simulation frame so its blended head position lands on
            // the live cursor. The arm root then stays pinned to the cursor even between steps.
            double lpx = tx - (tntHpx + (tntHx - tntHpx) * alpha);
            double lpy = ty - (tntHpy + (tntHy - tntHpy) * alpha);
            double cs = Math.Cos(tntDir), sn = Math.Sin(tntDir);
            // X and Y are scratch arrays reused for every arm, so each must hold at least min(64,
            // arm length) points.
            double[] X = tntTx, Y = tntTy;
            for (int k = 0; k < tntN; k++)
            {
                TentArmState A = tntArms[k];
                int n = Math.Min(64, A.x.Length);
                // Alternate arms take the second trail color. The default style uses this.
                Color arm = k % 2 == 1 ? cb2 : ca;
                // Position from 0 to 1 of the travelling highlight used by chrome. It loops every
                // 1/0.3, about 3.3 seconds, and each arm is offset by 0.13.
                double back = (clk * 0.3 + k * 0.13) % 1.0;
                for (int i = 0; i < n; i++)
                {
                    X[i] = A.prevX[i] + (A.x[i] - A.prevX[i]) * alpha + lpx;
                    Y[i] = A.prevY[i] + (A.y[i] - A.prevY[i]) * alpha + lpy;
                }
                // Each pass draws one layer (outline, body, detail) over the whole arm before the
                // next layer begins. A later layer therefore always covers the earlier one along
                // the entire arm.
                for (int pass = 0; pass < 3; pass++)
                {
                for (int j = 1; j < n; j++)
                {
                    // u runs from 0 at the root toward 1 at the tip. tp narrows from w toward
                    // 1.1*S. For example, w=4, S=1 and u=0.5 give 4 + (1.1 - 4) * 0.5 = 2.55.
                    double u = (double)j / n, tp = w + (S * 1.1 - w) * u;
                    double px = X[j - 1], py = Y[j - 1], x2 = X[j], y2 = Y[j];
                    switch (kind)
                    {
                    case "sentinel":
                        // Sentinel arms use fixed dark tones and ignore both trail colors.
                        if (pass == 0) Seg(g, Color.Black, op, tp * 2 + 1.6 * S, px, py, x2, y2);
                        else if (pass == 1) { Color ice = Tc("#1b2026"); Seg(g, ice, op, tp * 2, px, py, x2, y2); }
                        else { Color rim = Tc("#5d6670"); Seg(g, rim, op * 0.8, tp * 0.5, px, py, x2, y2); }
                        break;
                    case "octo":
                        if (pass == 0) Seg(g, Mix(ca, Color.Black, 0.6), op, tp * 2 + S, px, py, x2, y2);
                        else if (pass == 1) Seg(g, Mix(Mix(ca, Color.Black, 0.15), cb2, u), op, tp * 2, px, py, x2, y2);
                        else if (j >= 2 && j < n - 1 && j % 2 == 0) CxDisc(g, Mix(cb2, W, 0.5), op, x2, y2, Math.Max(0.7 * S, tp * 0.4));
                        break;
                    case "brass":
                        if (pass == 0) Seg(g, Mix(cb2, Color.Black, 0.8), op, tp * 2 + 1.6 * S, px, py, x2, y2);
                        else if (pass == 1) Seg(g, cb2, op, tp * 2, px, py, x2, y2);
                        else { Seg(g, ca, op * 0.7, tp * 0.6, px, py, x2, y2); CxDisc(g, Mix(cb2, Color.Black, 0.3), op, px, py, tp * 0.75); }
                        break;
                    case "chrome":
                        if (pass == 0) Seg(g, Mix(cb2, Color.Black, 0.7), op, tp * 2 + S, px, py, x2, y2);
                        else if (pass == 1) Seg(g, cb2, op, tp * 2, px, py, x2, y2);
                        else { Seg(g, W, op * 0.55, tp * 0.5, px, py, x2, y2); double dd = Math.Abs(u - back); if (dd < 0.08) Seg(g, W, op * 0.55 * (1 - dd / 0.08), tp * 1.3, px, py, x2, y2); }
                        break;
                    case "void":
                        if (pass == 0) Seg(g, ca, op * 0.45, tp * 2 + 2.4 * S, px, py, x2, y2);
                        else if (pass == 1) Seg(g, Mix(cb2, Color.Black, 0.85), op, tp * 2, px, py, x2, y2);
                        break;
                    case "code":
                        // Code arms draw no ribbon, only a small square glyph at each point. Glyph
                        // size shrinks from 4.2*S at the root toward 2.1*S, with a floor of 1.5*S.
                        if (pass == 2)
                        {
                            Color glyph = Mix(ca, W, 0.35 * (1 - u));
                            double gs = Math.Max(1.5 * S, (6 - 3 * u) * S * 0.7);
                            double ga = op * (1 - u * 0.4);
                            // which, from 0 to 3, sets how many square sides beyond the top are
                            // drawn (0 to 3). It changes every quarter step of clk, and j and k
                            // mix the pattern between points and arms.
                            int which = (j * 7 + k * 13 + (int)(clk * 4)) % 4;
                            Seg(g, glyph, ga, gs * 0.5, x2 - gs * 0.5, y2 - gs * 0.5, x2 + gs * 0.5, y2 - gs * 0.5);
                            if (which > 0) Seg(g, glyph, ga, gs * 0.5, x2 - gs * 0.5, y2 - gs * 0.5, x2 - gs * 0.5, y2 + gs * 0.5);
                            if (which > 1) Seg(g, glyph, ga, gs * 0.5, x2 - gs * 0.5, y2 + gs * 0.5, x2 + gs * 0.5, y2 + gs * 0.5);
                            if (which > 2) Seg(g, glyph, ga, gs * 0.5, x2 + gs * 0.5, y2 - gs * 0.5, x2 + gs * 0.5, y2 + gs * 0.5);
                        }
                        break;
                    case "lava":
                        if (pass == 0) Seg(g, Mix(cb2, Color.Black, 0.78), op, tp * 2 + S, px, py, x2, y2);
                        else if (pass == 1)
                        {
                            Seg(g, Mix(cb2, Color.Black, 0.9), op, tp * 2, px, py, x2, y2);
                            Seg(g, cb2, op * 0.3, tp * 1.2, px, py, x2, y2);
                        }
                        else { double gl = 0.5 + 0.5 * Math.Sin(clk * 2.5 + j + k); Seg(g, Mix(cb2, Mix(ca, W, 0.3), gl), op, 1.1 * S, px + (j % 2 == 1 ? 2 : -2) * S, py, x2 + (j % 2 == 1 ? -2 : 2) * S, y2); }
                        break;
                    case "crystal":
                        // Crystal arms have no outline pass. Pass 1 shifts between the two colors
                        // along the arm and over time.
                        if (pass == 1) { double fk = 0.5 + 0.5 * Math.Sin(clk * 1.5 + j * 0.7 + k); Seg(g, Mix(cb2, ca, fk), op * 0.8, tp * 2, px, py, x2, y2); }
                        else if (pass == 2) { Seg(g, W, op * 0.85, 0.6 * S, px, py, x2, y2); Seg(g, Mix(cb2, Color.Black, 0.2), op * 0.6, 0.6 * S, px, py, x2, y2); }
                        break;
                    default:
                        // Default style, also used by neon, circuit and any unmatched name: a wide
                        // faint glow, a solid core, then a thin white center line.
                        if (pass == 0) Seg(g, arm, op * 0.22, tp * 3, px, py, x2, y2);
                        else if (pass == 1) Seg(g, arm, op, tp * 0.9, px, py, x2, y2);
                        else
                        {
                            Seg(g, W, op, 0.8 * S, px, py, x2, y2);
                            // Circuit nodes sit on every fourth segment (j = 3, 7, 11, ...).
                            if (kind == "circuit" && j % 4 == 3) { CxDisc(g, arm, op, x2, y2, 2.8 * S); CxDisc(g, W, op, x2, y2, 2.0 * S); }
                        }
                        break;
                    }
                }
                }
                double ex = X[n - 1], ey = Y[n - 1];
                if (kind == "sentinel")
                {
                    double fv = 0.5 + 0.5 * Math.Sin(clk * 1.6 + A.ph);
                    CxDisc(g, ca, op * fv * 0.35, ex, ey, 4 * S);
                    CxDisc(g, ca, op * fv * 0.9, ex, ey, 1.8 * S);
                }
                else if (kind == "neon" || kind == "circuit")
                {
                    // The pulse position comes from (clk*0.7 + ph) mod 1.4, taken as a fraction of
                    // the arm. For example, with n=20 a value of 0.7 gives segment 10.
                    int seg = (int)((clk * 0.7 + A.ph) % 1.4 / 1.4 * n);
                    if (seg < n)
                    {
                        CxDisc(g, arm, op * 0.4, X[seg], Y[seg], 8 * S);
                        CxDisc(g, W, op * 0.9, X[seg], Y[seg], 3 * S);
                    }
                }
                else if (kind == "lava")
                {
                    // The drip cycle lasts 1.6 clk units. For the first 1.0 the drop falls
                    // 30*S*dr² below the tip while fading out, then it is hidden for the rest of
                    // the cycle.
                    double dr = (clk * 0.6 + A.ph) % 1.6;
                    if (dr < 1.0) CxDisc(g, ca, op * (1 - dr), ex, ey + dr * dr * 30 * S, 1.6 * S);
                }
            }
            TimeSpan ts = DateTime.UtcNow - born;
            // Time since the last click, with both values measured in milliseconds from born. The
            // burst shows only during the first 800 ms.
            double td = ts.TotalMilliseconds - LastClickClock;
            if (td >= 0 && td < 800)
            {
                double fo = 1 - td / 800.0;
                for (int h = 0; h < 9; h++)
                {
                    // Nine blobs spread out along the arm direction. Their spacing is based on
                    // tntSeg and grows as td rises, and lat adds a sideways wobble.
                    double along = tntSeg * (3 + h * 2.2) * (0.4 + td / 800.0 * 1.4);
                    double lat = Math.Sin(td * 0.02 + h) * S * 2.0;
                    // Rotates the local offset (along, lat) by tntDir into screen space.
                    double cx = tx + cs * along - sn * lat, cy = ty + sn * along + cs * lat;
                    double cr = S * (3.2 - h * 0.25) * (0.6 + fo * 0.6);
                    Color cp = Mix(ca, cb2, h / 8.0);
                    CxDisc(g, cp, op * fo * 0.35, cx, cy, cr * 2.2);
                    CxDisc(g, Mix(cp, W, 0.5), op * fo * 0.8, cx, cy, cr);
                }
            }
            // Head shapes are authored in local units scaled by S. Xp uses only its first argument
            // and Yp only its second.
            Func<double, double, double> Xp = (x, y) => tx + x * S;
            Func<double, double, double> Yp = (x, y) => ty + y * S;
            switch (kind)
            {
            case "sentinel":
            {
                CxDisc(g, Color.Black, op, tx, ty, 16 * S);
                CxDisc(g, Tc("#22272d"), op, tx, ty, 14.5 * S);
                CxDisc(g, Tc("#6b747e"), op * 0.6, Xp(-4, 0), Yp(0, -5), 5 * S);
                // Each row gives x, y and radius in local units for one sensor light. At draw time
                // every light is shifted by (6cs, 5sn) so the lights lean toward the arm
                // direction.
                double[][] aps = new double[][]{
                    new double[]{ 0, 0, 3.2 },
                    new double[]{ -5, -3, 2.0 }, new double[]{ 5, -3, 2.0 },
                    new double[]{ -4, 4, 1.7 }, new double[]{ 4, 4, 1.7 },
                    new double[]{ 0, -6, 1.5 } };
                foreach (double[] ap in aps)
                {
                    double bx = Xp(ap[0] + cs * 6, ap[1] + sn * 5), by = Yp(ap[0] + cs * 6, ap[1] + sn * 5);
                    CxDisc(g, ca, op * 0.35, bx, by, ap[2] * 2.6 * S);
                    CxDisc(g, ca, op, bx, by, ap[2] * 1.2 * S);
                    CxDisc(g, W, op * 0.9, bx, by, ap[2] * 0.5 * S);
                }
                break;
            }
            case "octo":
            {
                // The octo head sits 8*S above the cursor so the arms appear to hang below it.
                CxDisc(g, Mix(ca, Color.Black, 0.6), op, tx, ty - 8 * S, 17.5 * S);
                CxDisc(g, Mix(ca, Color.Black, 0.3), op, tx, ty - 8 * S, 16.5 * S);
                CxDisc(g, Mix(cb2, W, 0.15), op * 0.75, tx - 5 * S, ty - 12 * S, 8 * S);
                int[] eys = new int[] { -6, 6 };
                foreach (int ey0 in eys)
                {
                    CxDisc(g, W, op, tx + ey0 * S, ty - 2 * S, 4.4 * S);
                    // Pupils are offset 1.4 units toward tntDir.
                    CxDisc(g, Tc("#1a0610"), op, tx + (ey0 + cs * 1.4) * S, ty + (-2 + sn * 1.4) * S, 1.9 * S);
                }
                break;
            }
            case "brass":
            {
                CxDisc(g, Mix(cb2, Color.Black, 0.8), op, tx, ty, 17.2 * S);
                CxDisc(g, cb2, op, tx, ty, 16 * S);
                CxDisc(g, Mix(ca, W, 0.2), op * 0.6, tx - 5 * S, ty - 6 * S, 6 * S);
                for (int i = 0; i < 10; i++)
                {
                    // Ten rivets are spaced evenly on a ring of radius 13*S.
                    double ak = (i / 10.0) * TAU;
                    CxDisc(g, Mix(ca, W, 0.6), op, tx + Math.Cos(ak) * 13 * S, ty + Math.Sin(ak) * 13 * S, 1 * S);
                }
                // The furnace glow pulses between 0.4 and 1.0 of op.
                double fp = 0.7 + 0.3 * Math.Sin(clk * 4.0);
                CxDisc(g, Mix(cb2, Color.Black, 0.8), op, tx, ty, 7.8 * S);
                CxDisc(g, Color.FromArgb(255, 140, 30), op * fp, tx, ty, 7 * S);
                CxDisc(g, Tc("#fff6c0"), op, tx, ty, 3 * S);
                break;
            }
            case "chrome":
            {
                CxDisc(g, Mix(cb2, Color.Black, 0.7), op, tx, ty, 16 * S);
                CxDisc(g, Mix(ca, cb2, 0.5), op, tx - 1 * S, ty - 1 * S, 13 * S);
                CxDisc(g, ca, op * 0.8, tx - 3 * S, ty - 4 * S, 8 * S);
                CxDisc(g, W, op * 0.9, tx - 6 * S, ty - 7 * S, 3.5 * S);
                break;
            }
            case "void":
            {
                CxDisc(g, ca, op * 0.25, tx, ty, 22 * S);
                CxDisc(g, Mix(cb2, Color.Black, 0.85), op, tx, ty, 17 * S);
                CxDisc(g, Color.Black, op, tx, ty, 12 * S);
                int[] eys = new int[] { -5, 5 };
                foreach (int ey0 in eys)
                {
                    double ax = tx + (ey0 + cs * 2) * S, ay = ty + (-1 + sn * 2) * S;
                    CxDisc(g, Mix(ca, W, 0.3), op * 0.5, ax, ay, 7 * S);
                    CxDisc(g, W, op, ax, ay, 2.8 * S);
                }
                break;
            }
            case "code":
            {
                // E maps local head units to screen points at 1.35*S around the cursor.
                float cS = (float)(S * 1.35), ox = (float)tx, oy = (float)ty;
                Func<float, float, PointF> E = (lx, ly) => new PointF(ox + lx * cS, oy + ly * cS);
                using (GraphicsPath path = new GraphicsPath())
                {
                    // Three Bezier curves trace a dome from (-14,2) up to (0,-26) and back, closed
                    // along a slightly sagging base.
                    path.AddBezier(E(-14, 2), E(-17, -10), E(-12, -26), E(0, -26));
                    path.AddBezier(E(0, -26), E(12, -26), E(17, -10), E(14, 2));
                    path.AddBezier(E(14, 2), E(9, 6), E(-9, 6), E(-14, 2));
                    path.CloseFigure();
                    g.FillPath(SB(Al(Mix(cb2, Color.Black, 0.9), 0.95 * op)), path);

                    // The clip is set only inside a saved state, so Restore removes it before the
                    // outline is drawn outside the dome edge.
                    GraphicsState st2 = g.Save();
                    g.SetClip(path, CombineMode.Intersect);
                    for (int i = -3; i <= 3; i++)
                    {
                        // Column speeds come from (i+3)*5 mod 7, giving speeds from 9 to 21 that
                        // differ between neighbouring columns.
                        double spd = 9 + (((i + 3) * 5) % 7) * 2; // deterministic per column
                        // The head of each falling column wraps within -28 to 12. Six glyphs trail
                        // 5.5 units above it, and any outside -28 to 6 (the dome's vertical
                        // extent) are skipped.
                        double xc = (clk * spd + (double)i * 9) % 40 - 28;
                        for (int gr = 0; gr < 6; gr++)
                        {
                            double gy = xc - gr * 5.5;
                            if (gy < -28 || gy > 6) continue;
                            Color gc = gr == 0 ? Mix(ca, W, 0.6) : ca;
                            // The lead glyph is whitened at full alpha, and trailing glyphs fade
                            // from 0.72 (gr=1) to 0.2 (gr=5).
                            double ga = gr == 0 ? 1.0 : (0.85 - gr * 0.13);
                            PointF tp = E((float)(i * 4.4 - 1), (float)(gy - 1.2));
                            g.FillRectangle(SB(Al(gc, ga * op)), tp.X, tp.Y, 2 * cS, 2.4f * cS);
                        }
                    }
                    g.Restore(st2);
                    g.DrawPath(SP(ca, op * 0.3, 5f * cS), path);
                    g.DrawPath(SP(ca, op, 1.6 * cS), path);
                }
                int[] eys = new int[] { -6, 6 };
                foreach (int ey0 in eys)
                {
                    PointF pe = E(ey0, -3f);
                    CxDisc(g, ca, op * 0.25, pe.X, pe.Y, 9f * cS * 0.8);
                    g.FillEllipse(SB(Al(W, op)), pe.X - 4.2f * cS, pe.Y - 4.8f * cS, 8.4f * cS, 9.6f * cS);
                    PointF pp = E((float)(ey0 + cs * 1.5), (float)(-3 + sn * 1.5));
                    g.FillEllipse(SB(Al(Mix(cb2, Color.Black, 0.85), op)), pp.X - 2f * cS, pp.Y - 2f * cS, 4f * cS, 4f * cS);
                }
                break;
            }
            case "lava":
            {
                CxDisc(g, Mix(cb2, Color.Black, 0.78), op, tx, ty, 17 * S);
                CxDisc(g, Mix(cb2, Color.Black, 0.9), op, tx, ty, 16 * S);
                // glmt holds six x,y points. Joining consecutive points gives five links, and
                // skipping i=4 drops the third one, which leaves two separate cracks.
                double[] glmt = new double[] { -12, -4, -4, 0, -8, 8, -4, 0, 6, -6, 12, 2 };
                for (int i = 0; i + 3 < glmt.Length; i += 2)
                    if (i != 4)
                    {
                        Seg(g, cb2, op * 0.35, 4 * S, Xp(glmt[i], 0), Yp(0, glmt[i + 1]), Xp(glmt[i + 2], 0), Yp(0, glmt[i + 3]));
                        Seg(g, ca, op, 1.2 * S, Xp(glmt[i], 0), Yp(0, glmt[i + 1]), Xp(glmt[i + 2], 0), Yp(0, glmt[i + 3]));
                    }
                int[] eys = new int[] { -5, 5 };
                foreach (int ey0 in eys) CxDisc(g, Mix(ca, W, 0.4), op, tx + (ey0 + cs * 3) * S, ty + (-3 + sn * 3) * S, 2 * S);
                break;
            }
            case "crystal":
            {
                for (int i = 0; i < 6; i++)
                {
                    // Six shards rotate slowly at 0.2 rad per clk unit, starting at the top, with
                    // alternating tints.
                    double pa = clk * 0.2 + (i + 1) * TAU / 6 - Math.PI / 2;
                    double cpx = Math.Cos(pa), cpy = Math.Sin(pa);
                    Color sh = i % 2 == 1 ? Mix(ca, W, 0.3) : Mix(ca, cb2, 0.5);
                    Seg(g, sh, op * 0.85, 9 * S, tx + cpx * 3 * S, ty + cpy * 3 * S, tx + cpx * 12 * S, ty + cpy * 12 * S);
                    Seg(g, W, op * 0.8, 0.8 * S, tx, ty, tx + cpx * 17 * S, ty + cpy * 17 * S);
                }
                CxDisc(g, W, op * 0.9, tx, ty, 3 * S);
                break;
            }
            default:
            {
                // The default head is an ellipse with radii 11 and 15, offset -4 units, rotated by
                // tntDir + pi/2 and drawn as a 28-segment outline with a glow under a core line.
                double rx = tntDir + Math.PI / 2, ry = Math.Cos(rx), sl = Math.Sin(rx);
                for (int si = 0; si < 28; si++)
                {
                    double a1 = (si / 28.0) * TAU, a2 = ((si + 1) / 28.0) * TAU;
                    double x1 = (Math.Cos(a1) * 11 * ry - (Math.Sin(a1) * 15 - 4) * sl) * S + tx, y1 = (Math.Cos(a1) * 11 * sl + (Math.Sin(a1) * 15 - 4) * ry) * S + ty;
                    double x2 = (Math.Cos(a2) * 11 * ry - (Math.Sin(a2) * 15 - 4) * sl) * S + tx, y2 = (Math.Cos(a2) * 11 * sl + (Math.Sin(a2) * 15 - 4) * ry) * S + ty;
                    Seg(g, ca, op * 0.3, 6 * S, x1, y1, x2, y2);
                    Seg(g, ca, op, 2 * S, x1, y1, x2, y2);
                }
                if (kind == "circuit")
                {
                    // Three trace lines form the circuit head's markings.
                    Seg(g, cb2, op * 0.9, 1.2 * S, Xp(-6, 0), Yp(0, -10), Xp(-6, 0), Yp(0, -4));
                    Seg(g, cb2, op * 0.9, 1.2 * S, Xp(-6, 0), Yp(0, -4), Xp(0, 0), Yp(0, -4));
                    Seg(g, cb2, op * 0.9, 1.2 * S, Xp(6, 0), Yp(0, -12), Xp(6, 0), Yp(0, 2));
                }
                CxDisc(g, W, op, tx - 4 * S, ty - 2 * S, 2 * S);
                CxDisc(g, W, op, tx + 4 * S, ty - 2 * S, 2 * S);
                break;
            }
            }
        }

        // ---- Blade Fire ---------------------------------------------------
        // Fire rises from the blade (inf_* trails only): particles spawn along
        // the blade then drift/curl/shrink/fade through a 4-stop palette built
        // from the cycling color pair.
        static double BladeFrac(string shape)
        {
            // Any shape other than the three named returns 0, which BladeOn treats as having no
            // blade.
            if (shape != null)
            {
                switch (shape)
                {
                case "infsamurai": return 0.91;
                case "infdagger": return 0.76;
                case "infrapier": return 0.92;
                }
            }
            return 0.0;
        }

        bool BladeOn()
        {
            return Settings.Trail != null && Settings.Trail.StartsWith("inf_") &&
                   BladeFrac(Settings.Shape) > 0.0;
        }

        void DrawBladeFire(System.Drawing.Graphics g)
        {
            // Clearing bfN when the effect is off means it always restarts with no particles.
            if (Paused || fsPaused || !BladeOn()) { bfN = 0; return; }
            double size = Settings.Size * DrawScale;
            double bl = BladeFrac(Settings.Shape) * size;
            // fs scales the fire to a 30-pixel cursor, with a floor of 0.6. s = sqrt(0.5) places
            // spawn points along a 45 degree diagonal down and right from the cursor. wm scales
            // the upward acceleration from Width/9, with a floor of 0.3.
            double fs = Math.Max(0.6, size / 30.0);
            double s = Math.Sqrt(0.5), wm = Math.Max(0.3, Settings.Width / 9.0);
            double x = lastSeenPos.X, y = lastSeenPos.Y;
            long now = Stopwatch.GetTimestamp();
            double dt = (now - bfLast) * 1000.0 / Stopwatch.Frequency;
            // After a gap over 400 ms, bfLast is set back exactly one step so that exactly one
            // step runs, instead of replaying the gap.
            if (dt > 400) { bfLast = now - (long)(Stopwatch.Frequency / 60.0); dt = 16.667; }
            while (dt >= 16.667)
            {
                for (int i = 0; i < bfN; i++)
                {
                    bfLife[i] += 1;
                    // An expired particle is overwritten by the last one and i is decremented so
                    // the moved particle is still updated. Particle order is not preserved.
                    if (bfLife[i] >= bfL[i]) { int L = --bfN; bfX[i] = bfX[L]; bfY[i] = bfY[L]; bfVx[i] = bfVx[L]; bfVy[i] = bfVy[L]; bfR[i] = bfR[L]; bfL[i] = bfL[L]; bfLife[i] = bfLife[L]; bfPh[i] = bfPh[L]; i--; continue; }
                    // Sideways sway comes from a per-particle sine phase. Each step, vertical
                    // speed grows more negative (upward on screen) and horizontal speed decays by
                    // 4%.
                    bfX[i] += bfVx[i] + Math.Sin(bfLife[i] * 0.16 + bfPh[i]) * 0.22 * fs;
                    bfY[i] += bfVy[i];
                    bfVy[i] -= 0.01 * wm; bfVx[i] *= 0.96;
                }
                // Up to three particles spawn per step, stopping once bfN reaches the BF capacity.
                for (int n = 0; n < 3 && bfN < BF; n++)
                {
                    // Spawn position along the blade runs from 4% to 100% of its length, with up
                    // to ±0.8*fs of jitter.
                    double p = 0.04 + bfRnd.NextDouble() * 0.96;
                    int r = bfN++;
                    bfX[r] = x + s * p * bl + (bfRnd.NextDouble() - 0.5) * 1.6 * fs;
                    bfY[r] = y + s * p * bl + (bfRnd.NextDouble() - 0.5) * 1.6 * fs;
                    bfVx[r] = (bfRnd.NextDouble() - 0.5) * 0.18 * fs;
                    // Each particle starts rising at 0.45 to 1.15 fs per step, with radius 3.2 to
                    // 6.2 fs and a lifetime of 22 to 40 steps.
                    bfVy[r] = (-0.45 - bfRnd.NextDouble() * 0.7) * fs;
                    bfR[r] = (3.2 + bfRnd.NextDouble() * 3.0) * fs;
                    bfL[r] = 22.0 + bfRnd.NextDouble() * 18.0;
                    bfLife[r] = 0.0;
                    bfPh[r] = bfRnd.NextDouble() * TAU;
                }
                bfLast += (long)(Stopwatch.Frequency / 60.0);
                dt -= 16.667;
            }
            // Colors cycle on wall-clock time since born, whereas the tentacles use the step clock
            // tntClk.
            double now2 = (DateTime.UtcNow - born).TotalMilliseconds;
            double op = Settings.TrailOpacity / 100.0;
            Color ca = CycCol(Settings.TrailColor, now2), cb2 = CycCol(Settings.TrailColor2, now2);
            Color[] pal = new Color[] {
                Mix(ca, Color.White, 0.78), ca, cb2, Mix(cb2, Color.Black, 0.68) };
            for (int i = 0; i < bfN; i++)
            {
                double life = bfLife[i] / bfL[i];
                // fadeIn peaks at life 0.4 and returns to 0 at life 0.8. The radius therefore
                // swells to 1.15 times its base, then settles at 0.55 times.
                double fadeIn = Math.Sin(Math.PI * Math.Min(1.0, life * 1.25));
                double r = bfR[i] * (0.55 + 0.6 * fadeIn);
                double a = (1.0 - life) * 0.42 * op;
                if (a < 0.01) continue;
                // Maps life to a position across the four palette stops, clamped to 2.999 so k+1
                // never passes the last stop. For example, life 0.5 gives span 1.83, which is 83%
                // of the way from ca to cb2.
                double span = Math.Min(2.999, Math.Max(0.0, 0.22 + life * 0.78) * 3.0);
                int k = (int)span;
                Color c = Mix(pal[k], pal[k + 1], span - k);
                // Three nested ellipses, each taller than wide. Inner ones are smaller and more
                // opaque, and the innermost is tinted toward white.
                for (int pass = 0; pass < 3; pass++)
                {
                    double a2 = pass == 0 ? 1.0 : (pass == 1 ? 0.68 : 0.40);
                    double aa = a * (pass == 0 ? 0.30 : (pass == 1 ? 0.42 : 0.50));
                    double w = r * 0.62 * a2, h = r * 1.45 * a2;
                    if (aa < 0.008) continue;
                    g.FillEllipse(SB(Al(pass == 2 ? Mix(c, Color.White, 0.2) : c, aa)),
                        (float)(bfX[i] - w), (float)(bfY[i] - h), (float)(w * 2), (float)(h * 2));
                }
            }
        }
    }
}
