/*
 * Draws one frame of a click effect chosen by the string fx, centred on (0, 0). It first derives
 * two colors: either Hsv cycling with milliseconds elapsed since born, or CycCol applied to the
 * configured click or trail colors. The matching case then builds its shapes from t (its timing
 * ramps are written for t between 0 and 1), fade (a factor in the argument after the color of
 * every Cx call) and seed (mostly an angle offset, or an input to Hh). The method writes no
 * fields, and an fx with no matching case draws nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete {
    internal sealed partial class Overlay : Form {
        /// <summary>
        /// fx is matched by a C# string switch, so names must match exactly, including case.
        /// </summary>
        private void ClickFx_4(Graphics g, string fx, double t, double seed, double age, double fade) {
            // Measured from born rather than from any parameter, so clicks drawn in the same frame
            // get the same colors regardless of their t.
            double elapsed = (DateTime.UtcNow - born).TotalMilliseconds;
            // The hue cycle applies only when both ClickCustom and ClickCycle are set; ClickCycle
            // alone falls through to CycCol.
            bool cycling = Settings.ClickCustom && Settings.ClickCycle;
            // While cycling, the Hsv first argument grows by ColorSpeed/900 per millisecond: at
            // ColorSpeed 1 it is 1 after 900 ms and 10 after 9000 ms. Otherwise CycCol gets
            // ClickColor when ClickCustom is on, else TrailColor.
            Color cClick = cycling ? Hsv(elapsed * Settings.ColorSpeed / 900.0, 0.85, 1) : CycCol(Settings.ClickCustom ? Settings.ClickColor : Settings.TrailColor, elapsed);
            // Same scheme as cClick, with the Hsv first argument offset by 150 and the second
            // color of each configured pair in the CycCol branch.
            Color cAlt   = cycling ? Hsv(elapsed * Settings.ColorSpeed / 900.0 + 150, 0.85, 1) : CycCol(Settings.ClickCustom ? Settings.ClickColor2 : Settings.TrailColor2, elapsed);
            switch (fx) {
            case "pyramidpulse": // Pyramid Pulse
                // Four outlines start in turn: ts3 = t*1.35 - k3*0.16, and a layer draws only
                // while ts3 is strictly inside (0, 1). At t = 0.1 only k3 = 0 draws (ts3 = 0.135);
                // at t = 0.5 all four draw with ts3 = 0.675, 0.515, 0.355 and 0.195.
                for (int k3 = 0; k3 < 4; k3++) {
                    double ts3 = t * 1.35 - k3 * 0.16;
                    if (ts3 <= 0 || ts3 >= 1) continue;
                    // As a layer's ts3 goes from 0 to 1, its scale grows from 6 to 68 and its
                    // alpha falls to zero; the width 1.4*(1 - ts3) + 0.4 thins from 1.8 to 0.4.
                    double sc = 6 + ts3 * 62;
                    double a3 = fade * (1 - ts3);
                    // rot3 is 0, so each cos term is 1, each sin term is 0, and every point below
                    // reduces to its raw (x, y) times sc; a nonzero rot3 would rotate the whole
                    // outline.
                    double rot3 = 0;
                    Color head3 = (k3 % 2 == 0) ? cAlt : cClick;
                    // The 32 segments walk a closed staircase through the unit points (1,0),
                    // (0.75,0), (0.75,0.25), (0.5,0.25) and onward. At each axis tip (1,0), (0,1),
                    // (-1,0) and (0,-1) the path goes out from 0.75 and back, making a spike. The
                    // last segment returns to (1,0), where the first one began.
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (1 * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, (1 * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc, (0.75 * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, (0.75 * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.75 * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, (0.75 * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc, (0.75 * Math.Cos(rot3) - 0.25 * Math.Sin(rot3)) * sc, (0.75 * Math.Sin(rot3) + 0.25 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.75 * Math.Cos(rot3) - 0.25 * Math.Sin(rot3)) * sc, (0.75 * Math.Sin(rot3) + 0.25 * Math.Cos(rot3)) * sc, (0.5 * Math.Cos(rot3) - 0.25 * Math.Sin(rot3)) * sc, (0.5 * Math.Sin(rot3) + 0.25 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.5 * Math.Cos(rot3) - 0.25 * Math.Sin(rot3)) * sc, (0.5 * Math.Sin(rot3) + 0.25 * Math.Cos(rot3)) * sc, (0.5 * Math.Cos(rot3) - 0.5 * Math.Sin(rot3)) * sc, (0.5 * Math.Sin(rot3) + 0.5 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.5 * Math.Cos(rot3) - 0.5 * Math.Sin(rot3)) * sc, (0.5 * Math.Sin(rot3) + 0.5 * Math.Cos(rot3)) * sc, (0.25 * Math.Cos(rot3) - 0.5 * Math.Sin(rot3)) * sc, (0.25 * Math.Sin(rot3) + 0.5 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.25 * Math.Cos(rot3) - 0.5 * Math.Sin(rot3)) * sc, (0.25 * Math.Sin(rot3) + 0.5 * Math.Cos(rot3)) * sc, (0.25 * Math.Cos(rot3) - 0.75 * Math.Sin(rot3)) * sc, (0.25 * Math.Sin(rot3) + 0.75 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.25 * Math.Cos(rot3) - 0.75 * Math.Sin(rot3)) * sc, (0.25 * Math.Sin(rot3) + 0.75 * Math.Cos(rot3)) * sc, (0 * Math.Cos(rot3) - 0.75 * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + 0.75 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0 * Math.Cos(rot3) - 0.75 * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + 0.75 * Math.Cos(rot3)) * sc, (0 * Math.Cos(rot3) - 1 * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + 1 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0 * Math.Cos(rot3) - 1 * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + 1 * Math.Cos(rot3)) * sc, (0 * Math.Cos(rot3) - 0.75 * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + 0.75 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0 * Math.Cos(rot3) - 0.75 * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + 0.75 * Math.Cos(rot3)) * sc, ((-0.25) * Math.Cos(rot3) - 0.75 * Math.Sin(rot3)) * sc, ((-0.25) * Math.Sin(rot3) + 0.75 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.25) * Math.Cos(rot3) - 0.75 * Math.Sin(rot3)) * sc, ((-0.25) * Math.Sin(rot3) + 0.75 * Math.Cos(rot3)) * sc, ((-0.25) * Math.Cos(rot3) - 0.5 * Math.Sin(rot3)) * sc, ((-0.25) * Math.Sin(rot3) + 0.5 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.25) * Math.Cos(rot3) - 0.5 * Math.Sin(rot3)) * sc, ((-0.25) * Math.Sin(rot3) + 0.5 * Math.Cos(rot3)) * sc, ((-0.5) * Math.Cos(rot3) - 0.5 * Math.Sin(rot3)) * sc, ((-0.5) * Math.Sin(rot3) + 0.5 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.5) * Math.Cos(rot3) - 0.5 * Math.Sin(rot3)) * sc, ((-0.5) * Math.Sin(rot3) + 0.5 * Math.Cos(rot3)) * sc, ((-0.5) * Math.Cos(rot3) - 0.25 * Math.Sin(rot3)) * sc, ((-0.5) * Math.Sin(rot3) + 0.25 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.5) * Math.Cos(rot3) - 0.25 * Math.Sin(rot3)) * sc, ((-0.5) * Math.Sin(rot3) + 0.25 * Math.Cos(rot3)) * sc, ((-0.75) * Math.Cos(rot3) - 0.25 * Math.Sin(rot3)) * sc, ((-0.75) * Math.Sin(rot3) + 0.25 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.75) * Math.Cos(rot3) - 0.25 * Math.Sin(rot3)) * sc, ((-0.75) * Math.Sin(rot3) + 0.25 * Math.Cos(rot3)) * sc, ((-0.75) * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, ((-0.75) * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.75) * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, ((-0.75) * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc, ((-1) * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, ((-1) * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-1) * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, ((-1) * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc, ((-0.75) * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, ((-0.75) * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.75) * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, ((-0.75) * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc, ((-0.75) * Math.Cos(rot3) - (-0.25) * Math.Sin(rot3)) * sc, ((-0.75) * Math.Sin(rot3) + (-0.25) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.75) * Math.Cos(rot3) - (-0.25) * Math.Sin(rot3)) * sc, ((-0.75) * Math.Sin(rot3) + (-0.25) * Math.Cos(rot3)) * sc, ((-0.5) * Math.Cos(rot3) - (-0.25) * Math.Sin(rot3)) * sc, ((-0.5) * Math.Sin(rot3) + (-0.25) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.5) * Math.Cos(rot3) - (-0.25) * Math.Sin(rot3)) * sc, ((-0.5) * Math.Sin(rot3) + (-0.25) * Math.Cos(rot3)) * sc, ((-0.5) * Math.Cos(rot3) - (-0.5) * Math.Sin(rot3)) * sc, ((-0.5) * Math.Sin(rot3) + (-0.5) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.5) * Math.Cos(rot3) - (-0.5) * Math.Sin(rot3)) * sc, ((-0.5) * Math.Sin(rot3) + (-0.5) * Math.Cos(rot3)) * sc, ((-0.25) * Math.Cos(rot3) - (-0.5) * Math.Sin(rot3)) * sc, ((-0.25) * Math.Sin(rot3) + (-0.5) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.25) * Math.Cos(rot3) - (-0.5) * Math.Sin(rot3)) * sc, ((-0.25) * Math.Sin(rot3) + (-0.5) * Math.Cos(rot3)) * sc, ((-0.25) * Math.Cos(rot3) - (-0.75) * Math.Sin(rot3)) * sc, ((-0.25) * Math.Sin(rot3) + (-0.75) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), ((-0.25) * Math.Cos(rot3) - (-0.75) * Math.Sin(rot3)) * sc, ((-0.25) * Math.Sin(rot3) + (-0.75) * Math.Cos(rot3)) * sc, (0 * Math.Cos(rot3) - (-0.75) * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + (-0.75) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0 * Math.Cos(rot3) - (-0.75) * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + (-0.75) * Math.Cos(rot3)) * sc, (0 * Math.Cos(rot3) - (-1) * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + (-1) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0 * Math.Cos(rot3) - (-1) * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + (-1) * Math.Cos(rot3)) * sc, (0 * Math.Cos(rot3) - (-0.75) * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + (-0.75) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0 * Math.Cos(rot3) - (-0.75) * Math.Sin(rot3)) * sc, (0 * Math.Sin(rot3) + (-0.75) * Math.Cos(rot3)) * sc, (0.25 * Math.Cos(rot3) - (-0.75) * Math.Sin(rot3)) * sc, (0.25 * Math.Sin(rot3) + (-0.75) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.25 * Math.Cos(rot3) - (-0.75) * Math.Sin(rot3)) * sc, (0.25 * Math.Sin(rot3) + (-0.75) * Math.Cos(rot3)) * sc, (0.25 * Math.Cos(rot3) - (-0.5) * Math.Sin(rot3)) * sc, (0.25 * Math.Sin(rot3) + (-0.5) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.25 * Math.Cos(rot3) - (-0.5) * Math.Sin(rot3)) * sc, (0.25 * Math.Sin(rot3) + (-0.5) * Math.Cos(rot3)) * sc, (0.5 * Math.Cos(rot3) - (-0.5) * Math.Sin(rot3)) * sc, (0.5 * Math.Sin(rot3) + (-0.5) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.5 * Math.Cos(rot3) - (-0.5) * Math.Sin(rot3)) * sc, (0.5 * Math.Sin(rot3) + (-0.5) * Math.Cos(rot3)) * sc, (0.5 * Math.Cos(rot3) - (-0.25) * Math.Sin(rot3)) * sc, (0.5 * Math.Sin(rot3) + (-0.25) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.5 * Math.Cos(rot3) - (-0.25) * Math.Sin(rot3)) * sc, (0.5 * Math.Sin(rot3) + (-0.25) * Math.Cos(rot3)) * sc, (0.75 * Math.Cos(rot3) - (-0.25) * Math.Sin(rot3)) * sc, (0.75 * Math.Sin(rot3) + (-0.25) * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.75 * Math.Cos(rot3) - (-0.25) * Math.Sin(rot3)) * sc, (0.75 * Math.Sin(rot3) + (-0.25) * Math.Cos(rot3)) * sc, (0.75 * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, (0.75 * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc);
                    CxSeg(g, head3, a3, (1.4 * (1 - ts3) + 0.4), (0.75 * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, (0.75 * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc, (1 * Math.Cos(rot3) - 0 * Math.Sin(rot3)) * sc, (1 * Math.Sin(rot3) + 0 * Math.Cos(rot3)) * sc);
                }
                // rise reaches 1 at t = 0.25 and builds the step pyramid. fadeP holds at fade
                // until t = 0.5, then drops linearly: it is half at t = 0.75 and zero at t = 1.
                double rise = Math.Min(1.0, t * 4);
                double fadeP = fade * (1 - Math.Max(0, t - 0.5) * 2);
                // Five steps stack toward -y. At rise = 1 their bottoms sit at y = 10, 5, 0, -5
                // and -10, with widths 22, 18, 14, 10 and 6, each 4.5 high. Each step is a faint
                // fill plus its bottom edge and two sides.
                for (int p = 0; p < 5; p++) {
                    double yp = 10 - p * 5 * rise;
                    double wp = (22 - p * 4) * rise;
                    Color cp = (p % 2 == 0) ? cAlt : cClick;
                    // The fill spans from yp - 4.5*rise to yp, the same range as the two side
                    // segments.
                    CxRect(g, cp, fadeP * 0.25, -wp * 0.5, yp - 4.5 * rise, wp, 4.5 * rise);
                    CxSeg(g, cp, fadeP, 1, -wp * 0.5, yp, wp * 0.5, yp);
                    CxSeg(g, cp, fadeP, 1, -wp * 0.5, yp, -wp * 0.5, yp - 4.5 * rise);
                    CxSeg(g, cp, fadeP, 1, wp * 0.5, yp, wp * 0.5, yp - 4.5 * rise);
                }
                // White spine from the base at y = 10 up to 10 - 25*rise, which is y = -15 once
                // risen; the glow and core discs sit just above it at y = -18*rise.
                CxSeg(g, Color.White, fadeP * 0.8, 1, 0, 10 - 25 * rise, 0, 10);
                CxDisc(g, cAlt, fadeP * 0.3, 0, -18 * rise, 9);
                CxDisc(g, Color.White, fadeP, 0, -18 * rise, 2.4);
                // Twelve rays fan around angle -1.5708, which points toward -y, with offsets (i -
                // 5.5)*0.18 spanning about ±0.99 rad. Each ray starts near the apex disc and ends
                // lr = 20 + t*70 out, measured from x = 0 horizontally and from the apex height
                // vertically.
                for (int i = 0; i < 12; i++) {
                    double ar = -1.5708 + (i - 5.5) * 0.18;
                    double lr = 20 + t * 70;
                    CxSeg(g, (i % 2 == 0) ? cAlt : cClick, fade * (1 - t) * 0.7, 0.9, Math.Cos(ar) * 18 * rise, -18 * rise + Math.Sin(ar) * 4, Math.Cos(ar) * lr, -18 * rise + Math.Sin(ar) * lr);
                }
                for (int i = 0; i < 10; i++) {
                    // Each particle's phase is offset by Hh(i, 3) and wrapped with % 1, so the
                    // particles loop independently. A particle climbs from y = 14 to y = -56 and
                    // dims as ph goes from 0 to 1, then restarts at the bottom.
                    double ph = (t * 1.6 + Hh(i, 3)) % 1;
                    CxNeonPoly(g, (i % 2 == 0) ? cClick : cAlt, fade * (1 - ph) * (1 - t * 0.5), 0.8, (Hh(i, 5) - 0.5) * 90, 14 - ph * 70, 4, 2.5, 0.785 + t * 4);
                }
                break;
            case "ktess": // K Tesseract
                // ts reaches 1 at t ≈ 0.45, growing the scale sc1 from 12 to 34. dc1 stays 0 until
                // t = 0.45 and then climbs to 1 at t = 1. dd1 = 3.2*dc1² sets how far the edges
                // fly apart; at t = 0.725, dc1 = 0.5 gives dd1 = 0.8.
                double ts = Math.Min(1.0, t * 2.2);
                double sc1 = 12 + ts * 22;
                double dc1 = Math.Max(0, (t - 0.45) / 0.55);
                double dd1 = dc1 * dc1 * 3.2;
                // The background glow fades out as the break-apart progresses.
                CxDisc(g, cClick, fade * 0.15 * (1 - dc1), 0, 0, sc1 * 2.2);
                int edge = 0;
                // The vertices are the 16 four-bit masks, and each bit gives a ±1 coordinate via
                // bit*2 - 1. An edge joins m to m2, which is m with one more bit set. Skipping
                // bits already set counts each edge once, so there are 16*4/2 = 32 edges, and edge
                // numbers them from 1.
                for (int m = 0; m < 16; m++) {
                    for (int i = 0; i < 4; i++) {
                        if (((m >> i) & 1) == 1) continue;
                        int m2 = m | (1 << i);
                        edge++;
                        // Bits 0 and 3 rotate together by angle t*7 (5.0*1.4), giving rz1 and the
                        // fourth coordinate rw1; bits 1 and 2 rotate by t*4.9, giving ry1 and rx1.
                        double rz1 = ((m & 1) * 2 - 1) * Math.Cos(t * 5.0 * 1.4) - (((m >> 3) & 1) * 2 - 1) * Math.Sin(t * 5.0 * 1.4);
                        double rw1 = ((m & 1) * 2 - 1) * Math.Sin(t * 5.0 * 1.4) + (((m >> 3) & 1) * 2 - 1) * Math.Cos(t * 5.0 * 1.4);
                        double rz3 = ((m >> 1) & 1) * 2 - 1;
                        double rw2 = ((m >> 2) & 1) * 2 - 1;
                        double ry1 = rz3 * Math.Cos(t * 5.0 * 1.4 * 0.7) - rw2 * Math.Sin(t * 5.0 * 1.4 * 0.7);
                        double rx1 = rz3 * Math.Sin(t * 5.0 * 1.4 * 0.7) + rw2 * Math.Cos(t * 5.0 * 1.4 * 0.7);
                        // This is the 4D-to-3D perspective step. Since rz1² + rw1² = 2, rw1 stays
                        // within ±1.414, so the denominator 2.6 - rw1 stays between about 1.19 and
                        // 4.01 and is never zero; f2 is at most about 1.43.
                        double f2 = 1.7 / (2.6 - rw1);
                        // Rotates the (rz1, rx1) pair by t*5 + seed. q1 already carries f2, so in
                        // the next rotation only ry1 is multiplied by f2.
                        double u1 = rz1 * f2 * Math.Cos(t * 5.0 + seed) + rx1 * f2 * Math.Sin(t * 5.0 + seed);
                        double q1 = rx1 * f2 * Math.Cos(t * 5.0 + seed) - rz1 * f2 * Math.Sin(t * 5.0 + seed);
                        double s2 = u1;
                        // A second rotation, by t*3 + 0.5, gives the screen y source t1 and the
                        // depth s3. Rotations keep length, and the 3D point is at most 2*1.43
                        // long, so s3 stays below 4.2 and the perspective factor h1 stays
                        // positive.
                        double t1 = ry1 * f2 * Math.Cos(t * 5.0 * 0.6 + 0.5) - q1 * Math.Sin(t * 5.0 * 0.6 + 0.5);
                        double s3 = ry1 * f2 * Math.Sin(t * 5.0 * 0.6 + 0.5) + q1 * Math.Cos(t * 5.0 * 0.6 + 0.5);
                        double h1 = 3.2 / (4.2 - s3);
                        double kx1 = 0 + s2 * h1 * sc1;
                        double ky1 = 0 + t1 * h1 * sc1;
                        // Repeats the same projection for the other endpoint m2. The two blocks
                        // must stay identical, or edges would not meet at their shared vertices.
                        double rz2 = ((m2 & 1) * 2 - 1) * Math.Cos(t * 5.0 * 1.4) - (((m2 >> 3) & 1) * 2 - 1) * Math.Sin(t * 5.0 * 1.4);
                        double rw3 = ((m2 & 1) * 2 - 1) * Math.Sin(t * 5.0 * 1.4) + (((m2 >> 3) & 1) * 2 - 1) * Math.Cos(t * 5.0 * 1.4);
                        double rz4 = ((m2 >> 1) & 1) * 2 - 1;
                        double rw4 = ((m2 >> 2) & 1) * 2 - 1;
                        double ry2 = rz4 * Math.Cos(t * 5.0 * 1.4 * 0.7) - rw4 * Math.Sin(t * 5.0 * 1.4 * 0.7);
                        double rx2 = rz4 * Math.Sin(t * 5.0 * 1.4 * 0.7) + rw4 * Math.Cos(t * 5.0 * 1.4 * 0.7);
                        double f3 = 1.7 / (2.6 - rw3);
                        double u2 = rz2 * f3 * Math.Cos(t * 5.0 + seed) + rx2 * f3 * Math.Sin(t * 5.0 + seed);
                        double v1 = rx2 * f3 * Math.Cos(t * 5.0 + seed) - rz2 * f3 * Math.Sin(t * 5.0 + seed);
                        double w4 = u2;
                        double tx1 = ry2 * f3 * Math.Cos(t * 5.0 * 0.6 + 0.5) - v1 * Math.Sin(t * 5.0 * 0.6 + 0.5);
                        double tx2 = ry2 * f3 * Math.Sin(t * 5.0 * 0.6 + 0.5) + v1 * Math.Cos(t * 5.0 * 0.6 + 0.5);
                        double h2 = 3.2 / (4.2 - tx2);
                        double kx2 = 0 + w4 * h2 * sc1;
                        double ky2 = 0 + tx1 * h2 * sc1;
                        // Both endpoints move by the edge midpoint times dd1, so each edge slides
                        // outward intact and keeps its screen length; with dd1 = 0 nothing moves.
                        double cxm1 = (kx1 + kx2) * 0.5 - 0;
                        double cym1 = (ky1 + ky2) * 0.5 - 0;
                        kx1 += cxm1 * dd1;
                        kx2 += cxm1 * dd1;
                        ky1 += cym1 * dd1;
                        ky2 += cym1 * dd1;
                        // Depth (s3 + tx2) sets both the blend and the brightness. The mix
                        // argument is 0.5 at zero summed depth and moves 0.25 per unit of it,
                        // while alpha is 0.6 plus 0.2 per unit.
                        Color inCol = Mix(cClick, cAlt, (s3 + tx2) * 0.25 + 0.5);
                        CxNeon(g, inCol, fade * (0.6 + (s3 + tx2) * 0.2), 1.1, kx1, ky1, kx2, ky2);
                        // A dot goes on the first endpoint of every second edge, so a given vertex
                        // may get no dot, one, or several.
                        if (edge % 2 == 0) CxDisc(g, Color.White, fade, kx1, ky1, 1.4);
                    }
                }
                // Opening flash: fl3 runs from 1 to 0 over t < 0.15, shrinking the star from 36 to
                // 6.
                if (t < 0.15) {
                    double fl3 = 1 - t / 0.15;
                    CxStar4(g, Color.White, fade * fl3, 0, 0, 30 * fl3 + 6, seed);
                }
                // Three rings start 0.15 apart in t*1.6 time. Each draws only while its ts2 is
                // inside (0, 1), expanding from radius 10 to 80.
                for (int i = 0; i < 3; i++) {
                    double ts2 = t * 1.6 - i * 0.15;
                    if (ts2 <= 0 || ts2 >= 1) continue;
                    CxRing(g, i % 2 == 0 ? cClick : cAlt, fade * (1 - ts2), 1.4, 0, 0, 10 + ts2 * 70);
                }
                break;
            case "kknot35": // K Trefoil
                {
                    // Ease-out cubic on t*1.6: it3 reaches 1 at t = 0.625 (at t = 0.3125 it is 1 -
                    // 0.5³ = 0.875). So r1 grows quickly from 8 to 38 and then holds.
                    double it3 = 1 - Math.Pow(1 - Math.Min(1.0, t * 1.6), 3);
                    double r1 = 8 + it3 * 30;
                    
                    // The trefoil x = sin tt + 2 sin 2tt, y = cos tt - 2 cos 2tt is scaled by r1.
                    // It is drawn first wide and faint as a glow, then thin and lighter, and this
                    // order keeps the bright line on top.
                    CxCurve(g, cClick, fade * 0.3, 5, 140, true, tt => (Math.Sin(tt) + 2 * Math.Sin(2 * tt)) * r1, tt => (Math.Cos(tt) - 2 * Math.Cos(2 * tt)) * r1);
                    CxCurve(g, Mix(cAlt, Color.White, 0.3), fade, 1.4, 140, true, tt => (Math.Sin(tt) + 2 * Math.Sin(2 * tt)) * r1, tt => (Math.Cos(tt) - 2 * Math.Cos(2 * tt)) * r1);
                    // The centre dot shrinks from radius 5 to 1, and the ring at 1.5*r1 fades out
                    // as t goes to 1.
                    CxDisc(g, Color.White, fade * (1 - t), 0, 0, 4 * (1 - t) + 1);
                    CxRing(g, cClick, fade * (1 - t), 1.2, 0, 0, r1 * 1.5);
                }
                break;
            case "kspiro4": // K Hypotrochoid
                {
                    // grow2 brings the curve to full size by t ≈ 0.56. R2 grows from 3.2 to 5.7,
                    // and because the inner term's frequency is R2 - 1, the lobe pattern changes
                    // shape every frame rather than just scaling.
                    double grow2 = Math.Min(1.0, t * 1.8);
                    double R2 = 3.2 + t * 2.5;
                    double rot4 = seed + t * 2.0;
                    // Rolling ratio R2 - 1 and pen distance 0.6, multiplied by 8. The thin curve
                    // and the wider half-alpha copy use identical lambdas and must stay in step.
                    CxCurve(g, cClick, fade, 1.2, 200, false, tt => ((R2 - 1) * Math.Cos(tt) + 0.6 * Math.Cos((R2 - 1) / 1.0 * tt)) * 8 * grow2, tt => ((R2 - 1) * Math.Sin(tt) - 0.6 * Math.Sin((R2 - 1) / 1.0 * tt)) * 8 * grow2);
                    CxCurve(g, cAlt, fade * 0.5, 3.5, 200, false, tt => ((R2 - 1) * Math.Cos(tt) + 0.6 * Math.Cos((R2 - 1) / 1.0 * tt)) * 8 * grow2, tt => ((R2 - 1) * Math.Sin(tt) - 0.6 * Math.Sin((R2 - 1) / 1.0 * tt)) * 8 * grow2);
                    CxDisc(g, Color.White, fade, 0, 0, 2.2);
                }
                break;
            case "kkal6": // K Kaleidoscope
                {
                    // g3 is an ease-out cubic over the whole of t and pushes the six petals out
                    // from radius 8 to 54.
                    double g3 = 1 - Math.Pow(1 - t, 3);
                    for (int i = 0; i < 6; i++) {
                        // Petals sit 60 degrees apart (6.2832/6), starting from seed, and all turn
                        // together at 1.4 rad per unit t.
                        double a2 = seed + i * 6.2832 / 6 + t * 1.4;
                        double r2 = 8 + g3 * 46;
                        double cx2 = Math.Cos(a2) * r2, cy2 = Math.Sin(a2) * r2;
                        Color h2 = (i % 2 == 0) ? cClick : cAlt;
                        // Each petal is a triangle pointing away from the centre: its tip lies 10
                        // out along a2, and its base corners lie 6 out at a2 ± 2.3 rad. It is
                        // filled, then outlined in white through the same three points.
                        CxTri(g, h2, fade * 0.8, cx2 + Math.Cos(a2) * 10, cy2 + Math.Sin(a2) * 10, cx2 + Math.Cos(a2 + 2.3) * 6, cy2 + Math.Sin(a2 + 2.3) * 6, cx2 + Math.Cos(a2 - 2.3) * 6, cy2 + Math.Sin(a2 - 2.3) * 6);
                        CxNeonTri(g, Color.White, fade * 0.6, 0.6, cx2 + Math.Cos(a2) * 10, cy2 + Math.Sin(a2) * 10, cx2 + Math.Cos(a2 + 2.3) * 6, cy2 + Math.Sin(a2 + 2.3) * 6, cx2 + Math.Cos(a2 - 2.3) * 6, cy2 + Math.Sin(a2 - 2.3) * 6);
                        // Spoke dot between petals: 30 degrees (0.5236) ahead of its petal at 0.55
                        // of the petal radius, joined to the centre by a segment.
                        double mx2 = Math.Cos(a2 + 0.5236) * r2 * 0.55, my2 = Math.Sin(a2 + 0.5236) * r2 * 0.55;
                        CxDisc(g, Color.White, fade * 0.8, mx2, my2, 1.6);
                        CxSeg(g, h2, fade * 0.5, 1, 0, 0, mx2, my2);
                    }
                    // Two hexagons grow with g3 and turn in opposite directions (seed - 2t and
                    // seed + 3t); a white flash covers the first 0.12 of t.
                    CxNeonPoly(g, cClick, fade, 1.0, 0, 0, 6, 6 + g3 * 18, seed - t * 2);
                    CxNeonPoly(g, cAlt, fade * 0.7, 0.8, 0, 0, 6, 4 + g3 * 10, seed + t * 3);
                    if (t < 0.12) CxDisc(g, Color.White, fade * (1 - t / 0.12), 0, 0, 10);
                }
                break;
            case "kattr1": // K Clifford Attractor
                {
                    // The map x' = sin(a1*y) + cos(a1*x), y' = sin(1.6*x) + 0.7*cos(1.6*y) is
                    // iterated afresh from (0.1, 0.1) every frame. a1 drifts from -1.4 to -1.0
                    // over t, so the dot cloud reshapes as it plays. Outputs stay within ±2 in x
                    // and ±1.7 in y.
                    double sc2 = 0.1;
                    double ox = sc2, oy = sc2;
                    double spread = 4 + (1 - Math.Pow(1 - t, 3)) * 24;
                    double rot5 = seed + t * 1.5;
                    double a1 = -1.4 + t * 0.4;
                    double b2 = 1.6;
                    // The point count grows with t: 30 at t = 0, 180 at t = 0.25, and 330 from t =
                    // 0.5 on.
                    int n2 = 30 + (int)(Math.Floor(Math.Min(1, t * 2) * 300));
                    for (int i = 0; i < n2; i++) {
                        double nx = Math.Sin(a1 * oy) + 1.0 * Math.Cos(a1 * ox);
                        double ny = Math.Sin(b2 * ox) + 0.7 * Math.Cos(b2 * oy);
                        ox = nx; oy = ny;
                        // The first six iterates are skipped, so the start value and the points
                        // right after it are not drawn. The color blend repeats every 60
                        // iterations.
                        if (i < 6) continue;
                        // Each point is rotated by rot5 and scaled by spread, which eases from 4
                        // to 28.
                        CxDisc(g, Mix(cClick, cAlt, (i % 60) / 60.0), fade * 0.85, (ox * Math.Cos(rot5) - oy * Math.Sin(rot5)) * spread, (ox * Math.Sin(rot5) + oy * Math.Cos(rot5)) * spread, 0.9);
                    }
                    if (t < 0.15) CxStar4(g, Color.White, fade * (1 - t / 0.15), 0, 0, 22, seed);
                }
                break;
            case "kbolt": // K Lightning Bolt
                {
                    // segN changes every tenth of t and feeds Hh, so the zigzag re-rolls ten times
                    // across the effect. prog2 reveals all nine segments by t = 0.2.
                    double segN = Math.Floor(t * 10);
                    double prog2 = Math.Min(1.0, t * 5);
                    double px2 = (Hh(seed, 1) - 0.5) * 40, py2 = -110;
                    // Segment i draws only once (i + 1)/9 ≤ prog2: at t = 0.1, prog2 = 0.5 draws i
                    // = 0 to 3 and breaks at i = 4 (0.556). Nodes descend linearly from y = -110
                    // to 0, and their sideways offset is scaled by 1 - tq, so the ninth node lands
                    // exactly on (0, 0).
                    for (int i = 0; i < 9; i++) {
                        double tq = (i + 1) / 9.0;
                        if (tq > prog2) break;
                        double nx = (Hh(seed + i, segN) - 0.5) * 26 * (1 - tq);
                        double ny = -110 + (0 - -110) * tq;
                        CxNeon(g, cClick, fade, 1.6 - tq * 0.6, px2, py2, nx, ny);
                        // Branches, 22 long, leave nodes 1, 3 and 5 at angles near 1.57 rad, the
                        // +y direction the bolt travels.
                        if (i % 2 == 1 && i < 7) {
                            double a3 = 1.57 + (Hh(i, seed) - 0.5) * 2.2;
                            CxNeon(g, cAlt, fade * 0.7, 0.8, nx, ny, nx + Math.Cos(a3) * 22, ny + Math.Sin(a3) * 22);
                        }
                        px2 = nx; py2 = ny;
                    }
                    // The impact phase starts only after the bolt is complete. fl maps t from
                    // 0.2..1 to 0..1 for the ring, ellipse, star and sparks.
                    if (prog2 >= 1) {
                        double fl = (t - 0.2) / 0.8;
                        CxRing(g, cClick, fade * (1 - fl), 2, 0, 0, 6 + fl * 50);
                        CxEllF(g, cAlt, fade * 0.3 * (1 - fl), 0, 0, 0, 10 + fl * 60, 3 + fl * 10);
                        CxStar4(g, Color.White, fade * (1 - fl), 0, 0, 18 * (1 - fl) + 4, 0);
                        // Ten sparks sit 0.628 rad (a tenth of a turn) apart. Their outer end
                        // shifts toward -y by 10*fl and their inner end by 6*fl, so the sparks
                        // tilt as they spread.
                        for (int i = 0; i < 10; i++) {
                            double a4 = seed + i * 0.628;
                            double len = 6 + fl * (30 + Hh(i, 2) * 20);
                            CxSeg(g, i % 2 == 0 ? cClick : Color.White, fade * (1 - fl), 1, Math.Cos(a4) * len * 0.6, Math.Sin(a4) * len * 0.6 - fl * 6, Math.Cos(a4) * len, Math.Sin(a4) * len - fl * 10);
                        }
                    }
                }
                break;
            case "kmand2":
                {
                    // Once g2 reaches 1 (t ≈ 0.67), the five rings have sizes 8, 18, 28, 38 and
                    // 48. Neighbouring rings turn in opposite directions at speed 1 + 0.4n, and
                    // ring n's color moves from cClick at n = 0 to cAlt at n = 4.
                    double g2 = 1 - Math.Pow(1 - Math.Min(1.0, t * 1.5), 3);
                    for (int n = 0; n < 5; n++) {
                        double size = (8 + n * 10) * g2;
                        double rot6 = seed + ((n % 2 == 0 ? 1 : -1) * t * (1 + n * 0.4));
                        Color baseCol = Mix(cClick, cAlt, n / 4.0);
                        for (int k = 0; k < 12; k++) {
                            double a5 = rot6 + k * 6.2832 / 12;
                            // Twelve ellipses sit on each ring, each oriented along its own angle
                            // a5. Alpha drops by 0.12 per ring, down to 0.52 of fade at n = 4.
                            CxEllS(g, baseCol, fade * (1 - n * 0.12), 0.9, Math.Cos(a5) * size, Math.Sin(a5) * size, a5, size * 0.42 + 2, size * 0.16 + 1);
                        }
                        CxNeonPoly(g, baseCol, fade * 0.8, 0.6, 0, 0, 12, size * 0.8 + 2, rot6);
                    }
                    CxDisc(g, Color.White, fade, 0, 0, 3 * (1 - t) + 1);
                    CxRing(g, cAlt, fade * (1 - t), 1, 0, 0, 10 + t * 70);
                }
                break;
            case "kmand3":
                {
                    // Same construction as kmand2, but with three rings (8, 18, 28) of 16 ellipses
                    // each. The color mix spans n/2, so the outer ring is cAlt, and the final ring
                    // only reaches radius 52.
                    double h3 = 1 - Math.Pow(1 - Math.Min(1.0, t * 1.5), 3);
                    for (int n = 0; n < 3; n++) {
                        double size = (8 + n * 10) * h3;
                        double rot7 = seed + ((n % 2 == 0 ? 1 : -1) * t * (1 + n * 0.4));
                        Color baseCol = Mix(cClick, cAlt, n / 2.0);
                        for (int k = 0; k < 16; k++) {
                            double a6 = rot7 + k * 6.2832 / 16;
                            CxEllS(g, baseCol, fade * (1 - n * 0.12), 0.9, Math.Cos(a6) * size, Math.Sin(a6) * size, a6, size * 0.42 + 2, size * 0.16 + 1);
                        }
                        CxNeonPoly(g, baseCol, fade * 0.8, 0.6, 0, 0, 16, size * 0.8 + 2, rot7);
                    }
                    CxDisc(g, Color.White, fade, 0, 0, 3 * (1 - t) + 1);
                    CxRing(g, cAlt, fade * (1 - t), 1, 0, 0, 10 + t * 42);
                }
                break;
            case "kwave": // K Ripple Pool
                {
                    // Two sources mirror each other through the origin along the seed direction,
                    // r3 away from it (10 growing to 18); s = -1 uses cClick and s = +1 uses cAlt.
                    double r3 = 10 + t * 8;
                    for (int s = -1; s <= 1; s += 2) {
                        for (int i = 0; i < 9; i++) {
                            // Nine rings per source start 0.07 apart in t*1.3 time. Each draws
                            // only while tt is inside (0, 1), growing from radius 4 to 74 as it
                            // fades.
                            double tt = t * 1.3 - i * 0.07;
                            if (tt <= 0 || tt >= 1) continue;
                            CxRing(g, s < 0 ? cClick : cAlt, fade * (1 - tt) * 0.8, 1.1, s * r3 * Math.Cos(seed), s * r3 * Math.Sin(seed), 4 + tt * 70);
                        }
                        CxDisc(g, Color.White, fade, s * r3 * Math.Cos(seed), s * r3 * Math.Sin(seed), 2.4 * (1 - t) + 0.6);
                    }
                    // A brief white line links the two sources while t < 0.2.
                    if (t < 0.2) {
                        double fl4 = 1 - t / 0.2;
                        CxSeg(g, Color.White, fade * fl4, 1.5, -r3 * Math.Cos(seed), -r3 * Math.Sin(seed), r3 * Math.Cos(seed), r3 * Math.Sin(seed));
                    }
                }
                break;
            case "kgal2":
                {
                    // g4 reaches 1 at t ≈ 0.71. It controls both how far along each arm points
                    // appear (f1 ≤ g4) and the arm length, 46*g4.
                    double g4 = 1 - Math.Pow(1 - Math.Min(1.0, t * 1.4), 3);
                    double rot8 = seed + t * 3.0;
                    CxDisc(g, cClick, fade * 0.2, 0, 0, 14 + g4 * 26);
                    CxDisc(g, Color.White, fade, 0, 0, 3 + (1 - t) * 3);
                    for (int arm = 0; arm < 2; arm++) {
                        for (int i = 0; i < 26; i++) {
                            double f1 = i / 26.0;
                            if (f1 > g4) break;
                            // The two arms are half a turn apart, and each winds 4 rad from centre
                            // to tip. jit offsets a point perpendicular to its angle (a7 + 1.57),
                            // and y is scaled by 0.65 to flatten the spiral into an ellipse.
                            double a7 = rot8 + arm * 6.2832 / 2 + f1 * 4;
                            double r = 3 + f1 * 46 * g4;
                            double jit = (Hh(i, arm) - 0.5) * 6;
                            CxDisc(g, Mix(cAlt, cClick, f1), fade * (1 - f1 * 0.5), Math.Cos(a7) * r + Math.Cos(a7 + 1.57) * jit, (Math.Sin(a7) * r + Math.Sin(a7 + 1.57) * jit) * 0.65, 1.6 - f1 * 0.9);
                        }
                    }
                }
                break;
            case "kworm2":
                {
                    for (int i = 0; i < 14; i++) {
                        // Each ellipse's slot tl advances 4 per unit t and wraps at 14, so th runs
                        // from 0 to 1 and then jumps back to 0. Small th gives a large amp and low
                        // alpha (fade*th), so ellipses shrink and brighten as th rises, then
                        // reappear large and faint. amp ramps in over t < 1/3.
                        double tl = (i + t * 4.0) % 14;
                        double th = tl / 14.0;
                        double amp = 4 + (1 - th) * (1 - th) * 60 * Math.Min(1, t * 3);
                        // The centre wobble (scaled by 1 - th) and the rotation seed + 3th + 4t
                        // make the tunnel twist.
                        CxEllS(g, Mix(cClick, cAlt, th), fade * th, 1.2, Math.Sin(t * 6 + i) * (1 - th) * 6, Math.Cos(t * 5 + i) * (1 - th) * 4, seed + th * 3.0 + t * 4.0, amp, amp * 0.75);
                    }
                    // The dark core and white rim are drawn after the ellipses so they cover the
                    // ellipse centres.
                    CxDisc(g, Color.FromArgb(12, 10, 24), fade, 0, 0, 5);
                    CxRing(g, Color.White, fade, 1.2, 0, 0, 5.5);
                    // Eight white dots, 0.785 rad apart, spiral in from radius 60 and reach the
                    // centre as t reaches 1.
                    for (int i = 0; i < 8; i++) {
                        double a8 = seed + i * 0.785 + t * 6;
                        double r4 = 60 * (1 - t);
                        CxDisc(g, Color.White, fade, Math.Cos(a8) * r4, Math.Sin(a8) * r4, 1.2);
                    }
                }
                break;
            case "kfil2":
                {
                    // arm2 eases over the full t. Each filament's angle jitter (0.3 times Hh(i,
                    // 7)), extra length (30 times Hh(i, 3)) and wave size (6 times Hh(i, 5)) all
                    // come from Hh.
                    double arm2 = 1 - Math.Pow(1 - t, 3);
                    CxDisc(g, cClick, fade * 0.2 * (1 - t), 0, 0, 30);
                    CxDisc(g, Color.White, fade * (1 - t), 0, 0, 10 * (1 - t) + 2);
                    for (int i = 0; i < 22; i++) {
                        double a9 = seed + i * 6.2832 / 22 + Hh(i, 7) * 0.3;
                        double len = 14 + arm2 * (40 + Hh(i, 3) * 30);
                        double wv = 4 + Hh(i, 5) * 6;
                        Color col = (i % 2 == 0) ? cClick : cAlt;
                        // The curve is centred on the filament's endpoint, not drawn as a line
                        // from the origin. At parameter e it lies wv*sin(3e + a9) away in
                        // direction e, forming a small looped shape; the white dot marks the same
                        // endpoint.
                        CxCurve(g, col, fade * 0.85, 1.1, 14, false, e => Math.Cos(a9) * len + Math.Cos(e) * Math.Sin(e * 3 + a9) * wv, e => Math.Sin(a9) * len + Math.Sin(e) * Math.Sin(e * 3 + a9) * wv);
                        CxDisc(g, Color.White, fade, Math.Cos(a9) * len, Math.Sin(a9) * len, 1.3);
                    }
                    CxRing(g, cAlt, fade * (1 - t), 2, 0, 0, 6 + arm2 * 70);
                }
                break;
            case "kgear":
                {
                    // Six gears ease out to radius 44 from angles seed + i*60 degrees. Odd gears
                    // are larger (R3 = 10 against 7) and turn the opposite way, at 8 rad per unit
                    // t.
                    double gr = 1 - Math.Pow(1 - t, 3);
                    for (int i = 0; i < 6; i++) {
                        double gx = Math.Cos(seed + i * 6.2832 / 6) * gr * 44;
                        double gy = Math.Sin(seed + i * 6.2832 / 6) * gr * 44;
                        double R3 = 7 + (i % 2) * 3;
                        double rt = t * 8 * ((i % 2 == 0) ? 1 : -1);
                        // The ratio (R3*0.5)/R3 is 0.5, so the second term runs at half the
                        // parameter speed, giving a lobed outline around (gx, gy); rt spins both
                        // terms together.
                        CxCurve(g, (i % 2 == 0) ? cClick : cAlt, fade, 1.2, 72, true, tt => gx + R3 * Math.Cos(tt + rt) + (R3 * 0.5) * Math.Cos((R3 * 0.5) / R3 * tt + rt), tt => gy + R3 * Math.Sin(tt + rt) - (R3 * 0.5) * Math.Sin((R3 * 0.5) / R3 * tt + rt));
                        CxRing(g, Color.White, fade * 0.7, 0.8, gx, gy, R3 * 0.4);
                    }
                    // The centre trefoil uses the same parametric form as the kknot35 case, scaled
                    // by 12*gr.
                    CxCurve(g, cClick, fade, 1.6, 96, true, tt => (Math.Sin(tt) + 2 * Math.Sin(2 * tt)) * gr * 12, tt => (Math.Cos(tt) - 2 * Math.Cos(2 * tt)) * gr * 12);
                    CxDisc(g, Color.White, fade, 0, 0, 3);
                }
                break;
            case "ksnow": // K Snowflake
                {
                    // gw eases to 1 at t = 0.625, growing the arm length rr from 6 to 46; rot9
                    // turns the flake 1 rad per unit t.
                    double gw = 1 - Math.Pow(1 - Math.Min(1.0, t * 1.6), 3);
                    double rr = 6 + gw * 40;
                    double rot9 = seed + t * 1;
                    for (int i = 0; i < 6; i++) {
                        double a1 = rot9 + i * 6.2832 / 6;
                        CxNeon(g, cClick, fade, 1.2, 0, 0, Math.Cos(a1) * rr, Math.Sin(a1) * rr);
                        // Three branch pairs per arm sit at rr*0.45, 0.65 and 0.85 from the
                        // centre, with lengths rr*0.27, 0.20 and 0.13, splayed ±0.8 rad off the
                        // arm.
                        for (int bp = 1; bp <= 3; bp++) {
                            double bl = rr * (0.25 + bp * 0.2);
                            double bw = rr * (0.34 - bp * 0.07);
                            double bx = Math.Cos(a1) * bl, by = Math.Sin(a1) * bl;
                            CxSeg(g, cAlt, fade, 1, bx, by, bx + Math.Cos(a1 + 0.8) * bw, by + Math.Sin(a1 + 0.8) * bw);
                            CxSeg(g, cAlt, fade, 1, bx, by, bx + Math.Cos(a1 - 0.8) * bw, by + Math.Sin(a1 - 0.8) * bw);
                        }
                        CxDisc(g, Color.White, fade, Math.Cos(a1) * rr, Math.Sin(a1) * rr, 1.6);
                    }
                    CxNeonPoly(g, cClick, fade, 1.0, 0, 0, 6, rr * 0.2 + 2, rot9);
                    // After t = 0.6, twelve dots 30 degrees apart drift out from rr to rr + 20 and
                    // fade as fl5 goes from 0 to 1.
                    if (t > 0.6) {
                        double fl5 = (t - 0.6) / 0.4;
                        for (int i = 0; i < 12; i++) {
                            double a2 = seed + i * 0.5236;
                            CxDisc(g, Color.White, fade * (1 - fl5), Math.Cos(a2) * (rr + fl5 * 20), Math.Sin(a2) * (rr + fl5 * 20), 1.2);
                        }
                    }
                }
                break;
            case "kcirc2": // K Circuits
                {
                    // prog3 saturates at t = 0.5. u draws the first leg over t 0..0.25, then v
                    // draws the second over 0.25..0.5. The end pad appears only when v reaches 1.
                    double prog3 = Math.Min(1.0, t * 2);
                    for (int i = 0; i < 16; i++) {
                        // Hh(i, seed)*4 is floored and multiplied by 1.5708, so the first leg's
                        // angle is a multiple of a quarter turn. The second leg turns 90 degrees
                        // one way or the other, depending on whether Hh(i, 4) exceeds 0.5.
                        double dir2 = Math.Floor(Hh(i, seed) * 4) * 1.5708;
                        double len1 = 14 + Hh(i, 2) * 20;
                        double len2 = 10 + Hh(i, 3) * 16;
                        double dir3 = dir2 + ((Hh(i, 4) > 0.5) ? 1.5708 : -1.5708);
                        double u = Math.Min(1.0, prog3 * 2), v = Math.Max(0.0, prog3 * 2 - 1);
                        double x1 = Math.Cos(dir2) * len1 * u, y1 = Math.Sin(dir2) * len1 * u;
                        CxNeon(g, (i % 2 == 0) ? cClick : cAlt, fade, 0.9, 0, 0, x1, y1);
                        if (v > 0) {
                            double x2 = x1 + Math.Cos(dir3) * len2 * v, y2 = y1 + Math.Sin(dir3) * len2 * v;
                            CxNeon(g, (i % 2 == 0) ? cClick : cAlt, fade, 0.9, x1, y1, x2, y2);
                            if (v >= 1) {
                                CxRing(g, Color.White, fade, 1.0, x2, y2, 2.4);
                                CxDisc(g, cAlt, fade, x2, y2, 1.2);
                            }
                        }
                    }
                    // The chip body is three nested CxRRect calls with equal pairs 12, 9 and 4.
                    // The innermost blinks, its alpha factor following 0.5 + 0.5*sin(30t) between
                    // 0 and 1.
                    CxRRect(g, Color.FromArgb(12, 10, 24), fade, 0, 0, 12, 12, 0);
                    CxRRect(g, cClick, fade, 0, 0, 9, 9, 0);
                    CxRRect(g, Color.White, fade * (0.5 + 0.5 * Math.Sin(t * 30)), 0, 0, 4, 4, 0);
                }
                break;
            case "khole": // K Singularity
                {
                    // it4 reaches 1 at t ≈ 0.56, growing the base size bas from 10 to 28. The tilt
                    // rot10 depends only on seed, so it does not change with t.
                    double it4 = 1 - Math.Pow(1 - Math.Min(1.0, t * 1.8), 3);
                    double bas = 10 + it4 * 18;
                    double rot10 = seed * 0.3 - 0.3;
                    for (int i = 0; i < 4; i++) {
                        // Four disc ellipses with half-widths bas*0.8, 1.08, 1.36 and 1.64 and
                        // heights 0.3 of those, all tilted by rot10.
                        double rx = bas * (0.8 + i * 0.28);
                        CxEllS(g, Mix(cClick, cAlt, i / 4.0), fade * (1 - i * 0.12), 1.6 - i * 0.2, 0, 0, rot10, rx, rx * 0.3);
                        for (int j = 0; j < 8; j++) {
                            // Eight particles per ellipse orbit at 9*(1.4 - 0.2i) rad per unit t,
                            // so inner ellipses spin faster (12.6 down to 7.2). Each point is
                            // placed on the untilted ellipse, then rotated by rot10 to match its
                            // ellipse.
                            double ang = t * 9 * (1.4 - i * 0.2) + j * 0.785 + i;
                            double px3 = Math.Cos(ang) * rx, py3 = Math.Sin(ang) * rx * 0.3;
                            // Particles with sin(ang) > 0, the +y half before tilting, draw at
                            // full alpha; the other half draw at 0.4.
                            CxDisc(g, Color.White, fade * ((Math.Sin(ang) > 0) ? 1 : 0.4), px3 * Math.Cos(rot10) - py3 * Math.Sin(rot10), px3 * Math.Sin(rot10) + py3 * Math.Cos(rot10), 1.0);
                        }
                    }
                    // The dark core is drawn after the ellipses so it hides their inner parts, and
                    // is then rimmed at bas*0.6.
                    CxDisc(g, Color.FromArgb(12, 10, 24), fade, 0, 0, bas * 0.55);
                    CxRing(g, Mix(cClick, Color.White, 0.5), fade, 1.4, 0, 0, bas * 0.6);
                    // Two jets run along the tilt's perpendicular (-sin rot10, cos rot10), one
                    // each way via s, from bas*0.6 out to bas*(1.2 + 1.6*it4).
                    for (int s = -1; s <= 1; s += 2) CxNeon(g, cAlt, fade * 0.8, 1.2, -Math.Sin(rot10) * s * bas * 0.6, Math.Cos(rot10) * s * bas * 0.6, -Math.Sin(rot10) * s * bas * (1.2 + it4 * 1.6), Math.Cos(rot10) * s * bas * (1.2 + it4 * 1.6));
                }
                break;
            }
        }
    }
}
