/*
 * Renders the line-style cursor trails for the Overlay form. For the "dvenom" kind it also draws
 * an animated figure made of many small primitive calls. DrawTrailList_22 walks the point history
 * from its highest index down to 1 and turns each adjacent pair into a segment whose width and
 * alpha fade with the age of the point at i - 1. It reads Settings and the form fields born,
 * lowDetail, headPass, noHead and BreathClock, and assigns no field. For "dvenom", ornaments go
 * along the body, a tail cluster is drawn on the first iteration at the far end of the list, and
 * the head, wings and timed breath beam are drawn on the final iteration (i == 1), so they are
 * painted over everything else. Every other kind gets only the optional glow segment from this
 * method.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Media;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Runtime.InteropServices.ComTypes;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        /// <summary>
        /// Returns without drawing when the trail is "none", is a particle kind, or has fewer than
        /// two points. The list is only read. Index 0 serves as the head position: the distance
        /// test and the whole head figure are anchored on history[0].P. Each point's Time is
        /// compared with Stopwatch ticks. Its integer N picks which segments are skipped or carry
        /// ornaments.
        /// </summary>
        private void DrawTrailList_22(Graphics g, List<PointAge> history)
        {
            double topA = TrailBack(Settings.Shape);
            string kind = Settings.Trail;
            if (kind == "none" || IsParticleTrail(kind) || history.Count < 2) { return; }
            // Kept in raw Stopwatch ticks so it can be subtracted directly from PointAge.Time; the
            // difference is converted to milliseconds per segment below.
            long now = Stopwatch.GetTimestamp();
            // Milliseconds since born; every animation phase in this method (sines, rotations,
            // looping offsets) takes its time from this one value, so all parts of the figure stay
            // in step within a frame.
            double clock = (DateTime.UtcNow - born).TotalMilliseconds;
            // Lifetime grows by 14 ms per Length step and is scaled per kind; with Length 10 and a
            // multiplier of 1 it is (120 + 140) = 260 ms, after which a segment is skipped.
            double lifeMs = (120 + Settings.Length * 14) * TrailMul(kind);
            // Percent settings become 0..1 fractions; 100 leaves alpha unchanged.
            double opacity = Settings.TrailOpacity / 100.0;
            double glow = Settings.Glow / 100.0;
            float baseHue = Settings.TrailColor.GetHue();
            double colorShift = Settings.Cycle ? clock * Settings.ColorSpeed / 900.0 : 0;
            // Only used for the rainbow hue, where it sets how fast the hue advances with clock.
            double colorSpeed = Settings.ColorSpeed / 100.0;
            double effSpeed = Settings.EffSpeed();
            bool eclipse = kind == "line" || kind == "gradient" || kind == "rainbow" || kind == "wave" || kind == "dash";
            // Both colors are computed once per frame from clock, so every segment and every part
            // of the head shares the same cycled colors.
            Color primary = CycCol(Settings.TrailColor, clock);
            Color primary2 = CycCol(Settings.TrailColor2, clock);
            // Running from the highest index down paints segments near index 0 last, on top of
            // older ones; stopping at i > 0 keeps history[i - 1] valid.
            for (int i = history.Count - 1; i > 0; i--)
            {
                PointAge h = history[i];
                PointAge a0 = history[i - 1];
                // Tick difference to milliseconds; age is measured from the lower-index point a0
                // of the pair.
                double age = (now - a0.Time) * 1000.0 / Stopwatch.Frequency;
                // Remaining life as a fraction: 1 when fresh, 0 at lifeMs. Example: lifeMs 260 and
                // age 65 give r = 0.75; age 260 or more gives r <= 0 and the segment is dropped.
                double r = 1 - age / lifeMs;
                // Expired pairs are skipped one by one rather than ending the loop, so the loop
                // does not depend on the order of the timestamps.
                if (r <= 0) { continue; }
                // Integer division groups N in threes, and odd groups are skipped: N 0 to 2 are
                // drawn, 3 to 5 are skipped, 6 to 8 are drawn, giving dashes three segments long.
                if (kind == "dash" && (a0.N / 3) % 2 == 1) { continue; }
                // Only every fourth sequence number (0, 4, 8, ...) is drawn.
                if (kind == "echo" && a0.N % 4 != 0) { continue; }
                // Every second segment, the even sequence numbers.
                if (kind == "beads" && a0.N % 2 != 0) { continue; }
                if (kind == "footprints" && a0.N % 3 != 0) { continue; }
                if (kind == "stitch" && a0.N % 3 != 0) { continue; }
                // Keeps N with remainder 3 or 5 modulo 6, so two separate segments out of every
                // six are drawn.
                if (kind == "morse" && a0.N % 6 != 3 && a0.N % 6 != 5) { continue; }
                // Width shrinks linearly with remaining life but never goes below 0.6 px; with
                // Width 6 and r 0.75 it is 4.5.
                double w = Math.Max(0.6, Settings.Width * r);
                // Alpha stays at full opacity while r is at least 1/1.2 (about 0.833), then falls
                // linearly; r 0.5 gives 0.6 of opacity.
                double alpha = opacity * Math.Min(1.0, r * 1.2);
                // (x0, y0) is the higher-index end h and (x1, y1) the lower-index end a0; the tail
                // code uses (x0, y0) as the far end of the list.
                double x0 = h.P.X, y0 = h.P.Y, x1 = a0.P.X, y1 = a0.P.Y;
                Color segColor = primary;
                // Hue moves with time and by 5 per sequence number, so neighbouring segments step
                // apart in hue and the whole band scrolls as clock grows.
                if (kind == "rainbow") { segColor = Hsl(clock * colorSpeed / 6.0 + a0.N * 5, 0.9, 0.62); }
                else if (kind == "gradient") { segColor = Mix(primary, primary2, 1 - r); }
                // Drawn before the segment itself as a wider underlay; with w 4 its width is 4 ×
                // 2.8 + 2 = 13.2 and its alpha is scaled by glow × 0.4. It is skipped for comet
                // and whenever lowDetail is set.
                if (glow > 0 && kind != "comet" && !lowDetail) { Seg(g, segColor, alpha * glow * 0.4, (w * 2.8 + 2), x0, y0, x1, y1); }
                switch (kind)
                {
                    // For this kind, each segment's body ornaments are drawn first; the tail
                    // cluster is added on the first iteration and the head on the last.
                    case "dvenom":
                        {
                            // This gold value is repeated as literals throughout the head code
                            // below.
                            Color gold = Color.FromArgb(250, 204, 21);
                            double dxToHead = history[0].P.X - x1;
                            double dyToHead = history[0].P.Y - y1;
                            // Distance from this segment's lower-index point to the head; the
                            // 0.001 keeps it non-zero for divisions that use it.
                            double distToHead = Math.Sqrt(dxToHead * dxToHead + dyToHead * dyToHead) + 0.001;
                            double sternx_dv = Math.Max(0, -(dxToHead + dyToHead) / distToHead * 0.7071);
                            // nearR works out to s × 1.75, where s is the head scale set further
                            // down, so body ornaments start just outside the head's inner ring.
                            // With Width 6, s = 7.7 × 1.55 = 11.935 and nearR is about 20.9 px.
                            double nearR = (Settings.Width * 0.45 + 5) * 1.55 * 1.75;
                            if (distToHead > nearR)
                            {
                                // Fades the body in over the first 12 px past nearR: 6 px past
                                // gives 0.5, and 12 px or more gives 1.
                                double grow = Math.Min(1, (distToHead - nearR) / 12);
                                // Direction is measured over up to four points to smooth jitter;
                                // the index is clamped so it never passes the last element.
                                PointAge back = history[Math.Min(history.Count - 1, i + 4)];
                                double bdx = x1 - back.P.X, bdy = y1 - back.P.Y;
                                double blen = Math.Sqrt(bdx * bdx + bdy * bdy);
                                // When that four-point span is under 1.5 px, the segment's own
                                // direction is used instead.
                                if (blen < 1.5) { bdx = x1 - x0; bdy = y1 - y0; blen = Math.Sqrt(bdx * bdx + bdy * bdy); }
                                // Adding 0.001 prevents a division by zero when both spans have
                                // zero length.
                                blen += 0.001;
                                // Unit tangent (uxP, uyP) and its perpendicular (nxP, nyP), used
                                // to offset rails and fins sideways.
                                double uxP = bdx / blen, uyP = bdy / blen, nxP = -uyP, nyP = uxP;
                                // Half-width of the body strip. Example with Width 6: alpha 1 and
                                // grow 1 give 7.8 × 1.45 = 11.31; alpha 0 and grow 0 give 7.8 ×
                                // 0.3 × 0.35, about 0.82.
                                double wP = (Settings.Width * 0.6 + 4.2) * (0.3 + 1.15 * alpha) * (0.35 + 0.65 * grow);
                                double waveAmp = 0;
                                double off1 = Math.Sin(-ArcD(history, i - 1) * 0.36 / 6 - clock * 0.008) * waveAmp;
                                double off0 = Math.Sin(-ArcD(history, i) * 0.36 / 6 - clock * 0.008) * waveAmp;
                                double sx0 = x0 + nxP * off0, sy0 = y0 + nyP * off0;
                                double sx1 = x1 + nxP * off1, sy1 = y1 + nyP * off1;
                                double fillA = alpha * grow;
                                // The color blend follows alpha, so each segment shifts between
                                // the two trail colors as it ages.
                                Color vc = Mix(primary2, primary, alpha);
                                // Two parallel lines at ±0.8 × wP outline the body on both sides
                                // of the path.
                                CxNeon(g, vc, fillA, 1.1, sx0 + nxP * wP * 0.8, sy0 + nyP * wP * 0.8, sx1 + nxP * wP * 0.8, sy1 + nyP * wP * 0.8);
                                CxNeon(g, vc, fillA, 1.1, sx0 - nxP * wP * 0.8, sy0 - nyP * wP * 0.8, sx1 - nxP * wP * 0.8, sy1 - nyP * wP * 0.8);
                                // Phase that varies by sequence number and time; it animates the
                                // ripple along each fin.
                                double ph2 = a0.N * 0.45 + clock * 0.009;
                                // One segment in six carries a fin on the positive-normal side.
                                if (a0.N % 6 == 1)
                                {
                                    // Fin size peaks at mid-fade: alpha 0.5 gives 0.6 × (0.35 +
                                    // 1.1) = 0.87, while alpha 0 or 1 gives about 0.21.
                                    double finK = 0.6 * (0.35 + 1.1 * Math.Sin(alpha * 3.1416));
                                    // The curve starts on the outer rail, moves outward along the
                                    // normal and backward along the tangent (which grows with t²),
                                    // plus a sine ripple. The same curve is drawn faint at fill ×
                                    // 0.2 with argument 3.1, then brighter and gold-tinted with
                                    // 0.75.
                                    CxCurve(g, vc, fillA * 0.2, 3.1, 10, false,
                                        t => sx1 + nxP * wP * (0.8 + finK * t) - uxP * wP * finK * 1.15 * t * t + nxP * wP * 0.12 * Math.Sin(ph2 + t * 3.1416) * t,
                                        t => sy1 + nyP * wP * (0.8 + finK * t) - uyP * wP * finK * 1.15 * t * t + nyP * wP * 0.12 * Math.Sin(ph2 + t * 3.1416) * t);
                                    CxCurve(g, Mix(vc, gold, 0.45), fillA * 0.95, 0.75, 10, false,
                                        t => sx1 + nxP * wP * (0.8 + finK * t) - uxP * wP * finK * 1.15 * t * t + nxP * wP * 0.12 * Math.Sin(ph2 + t * 3.1416) * t,
                                        t => sy1 + nyP * wP * (0.8 + finK * t) - uyP * wP * finK * 1.15 * t * t + nyP * wP * 0.12 * Math.Sin(ph2 + t * 3.1416) * t);
                                    // The end point uses the curve's t = 1 expression without the
                                    // ripple term; the straight line below joins the rail point to
                                    // it.
                                    double finTipX = sx1 + nxP * wP * (0.8 + finK) - uxP * wP * finK * 1.15;
                                    double finTipY = sy1 + nyP * wP * (0.8 + finK) - uyP * wP * finK * 1.15;
                                    CxSeg(g, Mix(vc, gold, 0.3), fillA * 0.5, 0.5, sx1 + nxP * wP * 0.8, sy1 + nyP * wP * 0.8, finTipX, finTipY);
                                }
                                // Every sixth segment (N mod 6 = 0). k = 1 - alpha grows as the
                                // segment ages. The shape moves toward larger y by k²(26 + 2 ×
                                // Width), so at k 0.5 with Width 6 that is 0.25 × 38 = 9.5 px. Its
                                // size ks shrinks by up to 40%. It is drawn as a disc with a
                                // triangle reaching 2.6 × ks toward smaller y and a small offset
                                // highlight.
                                if (a0.N % 6 == 0) { double k = 1 - alpha, kx = sx1 - nxP * wP * 0.8, ky = sy1 - nyP * wP * 0.8 + k * k * (26 + Settings.Width * 2), ks = (1.1 + Settings.Width * 0.12) * (1 - k * 0.4) + 0.3; CxDisc(g, Color.FromArgb(163, 230, 53), fillA, kx, ky, ks); CxTri(g, Color.FromArgb(163, 230, 53), fillA, kx - ks * 0.9, ky - ks * 0.3, kx + ks * 0.9, ky - ks * 0.3, kx, ky - ks * 2.6); CxDisc(g, Color.FromArgb(236, 252, 203), fillA * 0.8, kx - ks * 0.3, ky - ks * 0.3, ks * 0.3); }
                                // For N mod 5 = 1, a ring is drawn at a lateral offset fixed by
                                // sin and cos of N. It moves up to 8 px toward smaller y and its
                                // radius grows from 1.5 to 3.75 as alpha falls to 0.
                                if (a0.N % 5 == 1) { CxRing(g, Color.FromArgb(190, 242, 100), fillA * 0.7, 0.7, sx1 + Math.Sin(a0.N * 3.1) * wP * 2.2, sy1 + Math.Cos(a0.N * 2.3) * wP * 2 - (1 - alpha) * 8, 1.5 * (1 + (1 - alpha) * 1.5)); }
                                // For N mod 6 = 5, a faint disc is drawn that moves up to 14 px
                                // toward smaller y and grows to 2.4 times its size as it fades.
                                if (a0.N % 6 == 5) { CxDisc(g, Color.FromArgb(74, 222, 128), fillA * 0.12, sx1, sy1 - (1 - alpha) * 14, (3 + Settings.Width * 0.4) * (1 + (1 - alpha) * 1.4)); }
                            }
                            // ═══ 头部尾端，仅最近一段 ═════════════
                            if (i == history.Count - 1 && !headPass)
                            {
                                // Direction from the highest-index point toward its neighbour; all
                                // tail parts are placed at (x0, y0) and reach back along the
                                // negative of this vector.
                                double tdx = x1 - x0, tdy = y1 - y0;
                                double tlen = Math.Sqrt(tdx * tdx + tdy * tdy) + 0.001;
                                double tuxP = tdx / tlen, tuyP = tdy / tlen;
                                // Tail scale; Width 6 gives (3 + 4) × 1.1 = 7.7.
                                double tailR = (Settings.Width * 0.5 + 4) * 1.1;
                                // Tripling alpha keeps the tail fully opaque until alpha drops
                                // below 1/3.
                                double tfill = Math.Min(1.0, alpha * 3);
                                // 尾根两侧微缩鳍条
                                for (int sd = -1; sd <= 1; sd++)
                                {
                                    // sd takes -1, 0 and 1; the middle strand is gold and the two
                                    // side strands use the second trail color.
                                    Color rootCol = sd == 0 ? gold : primary2;
                                    // Each strand starts 0.5 × tailR behind the end point, runs a
                                    // further 0.9 × tailR back, and spreads sideways by 0.55 ×
                                    // tailR × sd, with a 10% time ripple. Each is drawn faint and
                                    // wide, then thin and bright.
                                    CxCurve(g, rootCol, tfill * 0.25, 2.3, 12, false,
                                        t => x0 - tuxP * tailR * (0.5 + 0.9 * t) - tuyP * sd * tailR * 0.55 * t * (1 + 0.1 * Math.Sin(clock * 0.008 + t * 3)),
                                        t => y0 - tuyP * tailR * (0.5 + 0.9 * t) + tuxP * sd * tailR * 0.55 * t * (1 + 0.1 * Math.Sin(clock * 0.008 + t * 3)));
                                    CxCurve(g, rootCol, tfill * 0.85, 0.7, 12, false,
                                        t => x0 - tuxP * tailR * (0.5 + 0.9 * t) - tuyP * sd * tailR * 0.55 * t * (1 + 0.1 * Math.Sin(clock * 0.008 + t * 3)),
                                        t => y0 - tuyP * tailR * (0.5 + 0.9 * t) + tuxP * sd * tailR * 0.55 * t * (1 + 0.1 * Math.Sin(clock * 0.008 + t * 3)));
                                }
                                // Angle pointing backward, opposite the tail direction; the spike
                                // fan is centred on it.
                                double pAngle = Math.Atan2(-tuyP, -tuxP);
                                for (int i2 = 0; i2 < 5; i2++)
                                {
                                    // Five spikes spaced 0.34 rad apart with i2 = 2 in the middle,
                                    // covering ±0.68 rad.
                                    double sa = pAngle + (i2 - 2) * 0.34;
                                    double ldx = Math.Cos(sa), ldy = Math.Sin(sa);
                                    // The middle spike is 2 × tailR long and the others 1.5 ×
                                    // tailR; with Width 6 that is 15.4 and 11.55 px.
                                    double dR = tailR * (1.5 + (i2 == 2 ? 0.5 : 0.0));
                                    double dl = tailR * 0.26;
                                    // Each spike is a kite: two translucent triangles from the end
                                    // point to side points at half length, offset ±dl, and on to
                                    // the tip. The two neon lines below trace its outer edges.
                                    CxTri(g, primary2, tfill * 0.18, x0, y0, x0 + ldx * dR * 0.5 - ldy * dl, y0 + ldy * dR * 0.5 + ldx * dl, x0 + ldx * dR, y0 + ldy * dR);
                                    CxTri(g, primary2, tfill * 0.18, x0, y0, x0 + ldx * dR * 0.5 + ldy * dl, y0 + ldy * dR * 0.5 - ldx * dl, x0 + ldx * dR, y0 + ldy * dR);
                                    CxNeon(g, primary2, tfill, 0.65, x0 + ldx * dR * 0.5 - ldy * dl, y0 + ldy * dR * 0.5 + ldx * dl, x0 + ldx * dR, y0 + ldy * dR);
                                    CxNeon(g, primary2, tfill, 0.65, x0 + ldx * dR * 0.5 + ldy * dl, y0 + ldy * dR * 0.5 - ldx * dl, x0 + ldx * dR, y0 + ldy * dR);
                                }
                                CxDisc(g, Color.FromArgb(250, 204, 21), tfill * 0.3, x0, y0, tailR * 0.6);
                                CxDisc(g, Color.FromArgb(250, 204, 21), tfill, x0, y0, 1.1);
                            }
                            if (i == 1 && !noHead)
                            {
                                PointF rev = history[0].P;
                                // Heading from the point seven places back, clamped to the list
                                // length.
                                double pdx = rev.X - history[Math.Min(history.Count - 1, 7)].P.X;
                                double pdy = rev.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                                double len = Math.Sqrt(pdx * pdx + pdy * pdy) + 0.001;
                                PointF rev2 = history[0].P;
                                // A second, longer look-back at seventeen places gives a steadier
                                // heading.
                                double rdx = rev2.X - history[Math.Min(history.Count - 1, 17)].P.X;
                                double rdy = rev2.Y - history[Math.Min(history.Count - 1, 17)].P.Y;
                                double len2 = Math.Sqrt(rdx * rdx + rdy * rdy) + 0.001;
                                // Only when both spans exceed 2 px are their unit vectors blended
                                // 55/45 and scaled to about 20 px; two perpendicular units give 20
                                // × 0.711, about 14.2. Otherwise the raw seven-back vector is
                                // kept.
                                if (len > 2 && len2 > 2) { pdx = (pdx / len * 0.55 + rdx / len2 * 0.45) * 20; pdy = (pdy / len * 0.55 + rdy / len2 * 0.45) * 20; }
                                double dl = Math.Sqrt(pdx * pdx + pdy * pdy);
                                // When the heading is still under 2 px (cursor nearly still), the
                                // current segment's direction is used instead.
                                if (dl < 2) { pdx = x1 - x0; pdy = y1 - y0; dl = Math.Sqrt(pdx * pdx + pdy * pdy); }
                                dl += 0.001;
                                // Forward unit (ux2, uy2) points toward the head; (nx2, ny2) is
                                // its perpendicular. Every head part below is laid out in this
                                // frame.
                                double ux2 = pdx / dl, uy2 = pdy / dl, nx2 = -uy2, ny2 = ux2;
                                PointF rev4 = history[0].P;
                                // Head scale s; Width 6 gives (2.7 + 5) × 1.55 = 11.935.
                                double cx2 = rev4.X, cy2 = rev4.Y, s = (Settings.Width * 0.45 + 5) * 1.55;
                                // A and A2 swing between 0 and 1 with a period of 2π / 0.0075,
                                // about 838 ms; A2 lags by 0.9 rad. A drives the wing opening, and
                                // A2 drives the trailing wing line and the feather lengths.
                                double A = 0.5 + 0.5 * Math.Sin(clock * 0.0075), A2 = 0.5 + 0.5 * Math.Sin(clock * 0.0075 - 0.9);
                                double fill = Math.Min(1.0, alpha * 1.5);
                                // bodyX and bodyY map body coordinates to screen: a along the
                                // heading and b sideways, both in units of s. Positive a points
                                // toward the direction of travel.
                                Func<double, double, double> bodyX = (a, b) => cx2 + ux2 * s * a + nx2 * s * b;
                                Func<double, double, double> bodyY = (a, b) => cy2 + uy2 * s * a + ny2 * s * b;
                                // Centre of the halo, 0.7 × s behind the head point.
                                double mxf = cx2 + ux2 * s * -0.7 + nx2 * s * 0.0, myf = cy2 + uy2 * s * -0.7 + ny2 * s * 0.0;
                                CxRing(g, Color.FromArgb(250, 204, 21), fill * 0.3, 0.7, mxf, myf, s * 1.75);
                                CxRing(g, primary, fill * 0.16, 0.55, mxf, myf, s * 2.1);
                                // Two three-sided outlines rotate backward at 0.0012 rad per ms
                                // (about 5.2 s per turn); the second is offset by π so the two
                                // interleave.
                                CxNeonPoly(g, primary, fill * 0.2, 0.55, mxf, myf, 3, s * 1.7, -clock * 0.0012);
                                CxNeonPoly(g, Color.FromArgb(250, 204, 21), fill * 0.14, 0.5, mxf, myf, 3, s * 1.7, -clock * 0.0012 + Math.PI);
                                // Twelve ticks π/6 apart rotate at 0.001 rad per ms. Ticks 0, 3, 6
                                // and 9 reach from 1.75s to 2.25s instead of 1.95s and get a dot
                                // at 2.35s.
                                for (int i3 = 0; i3 < 12; i3++) { double fa = clock * 0.001 + i3 * (Math.PI / 6); double fr2 = (i3 % 3 == 0 ? 2.25 : 1.95); CxSeg(g, Color.FromArgb(250, 204, 21), fill * 0.4, 0.55, mxf + Math.Cos(fa) * s * 1.75, myf + Math.Sin(fa) * s * 1.75, mxf + Math.Cos(fa) * s * fr2, myf + Math.Sin(fa) * s * fr2); if (i3 % 3 == 0) CxDisc(g, Color.FromArgb(250, 204, 21), fill * 0.6, mxf + Math.Cos(fa) * s * 2.35, myf + Math.Sin(fa) * s * 2.35, 0.7); }
                                PointF rrv = history[Math.Min(history.Count - 1, 17)].P;
                                PointF rrv2 = history[0].P;
                                // Vector from the head back to the point seventeen places behind.
                                double hwbx = rrv.X - rrv2.X, hwby = rrv.Y - rrv2.Y, wlen = Math.Sqrt(hwbx * hwbx + hwby * hwby);
                                // When that span is shorter than 2s, straight backward is used;
                                // setting wlen to 1 leaves it unchanged by the next division.
                                if (wlen < s * 2) { hwbx = -ux2; hwby = -uy2; wlen = 1; }
                                // The sweep direction is 30% the path's actual trailing direction
                                // and 70% straight backward, then normalized below.
                                hwbx = hwbx / wlen * 0.3 - ux2 * 0.7; hwby = hwby / wlen * 0.3 - uy2 * 0.7;
                                double wlen2 = Math.Sqrt(hwbx * hwbx + hwby * hwby) + 0.001; hwbx /= wlen2; hwby /= wlen2;
                                // Opening angle from the sweep direction toward the side normal:
                                // 0.12 rad at t = 0, up to 0.96 rad at t = 1 when amp is 1.
                                Func<double, double, double> wAng = (t, amp) => 0.12 + t * (0.52 + 0.32 * amp);
                                // Reach along that angle; at t = 1 and amp 1 it is s × (3.5 + 2 ×
                                // 0.676 + 0.9), about 5.75s, and it shrinks 15% as amp drops to 0.
                                Func<double, double, double> wLen = (t, amp) => s * (3.5 + 2.0 * Math.Sin(t * 2.4) + 0.9 * t) * (0.85 + 0.15 * amp);
                                // Bend factor of 0.1 ± 0.16, travelling along t with time, so the
                                // wing edge ripples.
                                Func<double, double> wWob = t => 0.1 + 0.16 * Math.Sin(clock * 0.006 - t * 2.4);
                                // side takes only -1 and +1, producing mirrored wings.
                                for (int side = -1; side <= 1; side += 2)
                                {
                                    // Wing root 1.9s behind the head and 0.3s to the side.
                                    double Sx = cx2 + ux2 * s * -1.9 + nx2 * s * (0.3 * side), Sy = cy2 + uy2 * s * -1.9 + ny2 * s * (0.3 * side);
                                    // A point at angle wAng and distance wLen × sc from the root,
                                    // plus a perpendicular bend scaled by wWob × sc². The bend
                                    // therefore shrinks faster than the reach for small sc.
                                    Func<double, double, double, double> wingX = (t, sc, amp) => Sx + (hwbx * Math.Cos(wAng(t, amp)) + nx2 * side * Math.Sin(wAng(t, amp))) * wLen(t, amp) * sc - (hwby * Math.Cos(wAng(t, amp)) + ny2 * side * Math.Sin(wAng(t, amp))) * side * wLen(t, amp) * wWob(t) * sc * sc;
                                    Func<double, double, double, double> wingY = (t, sc, amp) => Sy + (hwby * Math.Cos(wAng(t, amp)) + ny2 * side * Math.Sin(wAng(t, amp))) * wLen(t, amp) * sc + (hwbx * Math.Cos(wAng(t, amp)) + nx2 * side * Math.Sin(wAng(t, amp))) * side * wLen(t, amp) * wWob(t) * sc * sc;
                                    // W, at t 1.12 and sc 0.42, is the point all panels fan from;
                                    // sT, at sc 0.2, is the joint between root and W. Panels use
                                    // sc = 1, so their outer points lie much farther out.
                                    double Wx = wingX(1.12, 0.42, A), Wy = wingY(1.12, 0.42, A);
                                    double sTx = wingX(1.25, 0.2, A), sTy = wingY(1.25, 0.2, A);
                                    // Control point 3.3s along the sweep direction, used for the
                                    // leading curve and as the last panel's inner end.
                                    double sAx = Sx + hwbx * s * 3.3 + nx2 * side * s * 0.2, sAy2 = Sy + hwby * s * 3.3 + ny2 * side * s * 0.2;
                                    // Quadratic Bézier from the root through the control point to
                                    // W, drawn faint.
                                    CxCurve(g, primary2, fill * 0.16, 2.1, 16, false,
                                        t => (1 - t) * (1 - t) * Sx + 2 * (1 - t) * t * sAx + t * t * Wx,
                                        t => (1 - t) * (1 - t) * Sy + 2 * (1 - t) * t * sAy2 + t * t * Wy);
                                    // Four panels with outer ends at t 1, 0.73, 0.46 and 0.19,
                                    // each 0.27 wide; the last (st = 3) closes at the control
                                    // point instead of t = -0.08.
                                    for (int st = 0; st < 4; st++)
                                    {
                                        double t1 = 1 - st * 0.27, t2 = t1 - 0.27;
                                        Color c2 = Mix(primary, primary2, st / 3.0);
                                        double mx0 = wingX(t1, 1, A), my0 = wingY(t1, 1, A);
                                        double mx1 = st < 3 ? wingX(t2, 1, A) : sAx;
                                        double my1 = st < 3 ? wingY(t2, 1, A) : sAy2;
                                        // m2 is the midpoint of the panel's outer edge, and q2 is
                                        // pulled 30% of the way from m2 toward W to split the fill
                                        // into two triangles.
                                        double m2x = (mx0 + mx1) / 2, m2y = (my0 + my1) / 2, q2x = m2x + (Wx - m2x) * 0.3, q2y = m2y + (Wy - m2y) * 0.3;
                                        CxTri(g, c2, fill * 0.13, Wx, Wy, mx0, my0, q2x, q2y);
                                        CxTri(g, c2, fill * 0.13, Wx, Wy, q2x, q2y, mx1, my1);
                                        // Dark triangle drawn over the two tinted halves gives
                                        // each panel a shaded interior.
                                        CxTri(g, Color.FromArgb(12, 10, 24), fill * 0.25, Wx, Wy, mx0, my0, mx1, my1);
                                        // The outer edge bows by 0.3 × (W - m2) at its middle
                                        // through sin(πt), which is zero at both ends, so it still
                                        // meets mx0 and mx1.
                                        CxCurve(g, c2, fill * 0.25, 1.8, 12, false,
                                            t => mx0 + (mx1 - mx0) * t + (Wx - m2x) * 0.3 * Math.Sin(t * 3.1416),
                                            t => my0 + (my1 - my0) * t + (Wy - m2y) * 0.3 * Math.Sin(t * 3.1416));
                                        CxCurve(g, Mix(c2, Color.White, 0.2), fill * 0.9, 0.7, 12, false,
                                            t => mx0 + (mx1 - mx0) * t + (Wx - m2x) * 0.3 * Math.Sin(t * 3.1416),
                                            t => my0 + (my1 - my0) * t + (Wy - m2y) * 0.3 * Math.Sin(t * 3.1416));
                                        // Two barbs start at 1/3 and 2/3 of the way along the
                                        // bowed edge and run straight to W.
                                        for (int vv = 1; vv < 3; vv++)
                                        {
                                            double vk = vv / 3.0;
                                            double barbX = mx0 + (mx1 - mx0) * vk + (Wx - m2x) * 0.3 * Math.Sin(vk * 3.1416);
                                            double barbY = my0 + (my1 - my0) * vk + (Wy - m2y) * 0.3 * Math.Sin(vk * 3.1416);
                                            CxCurve(g, c2, fill * 0.35, 0.42, 6, false, t => barbX + (Wx - barbX) * t, t => barbY + (Wy - barbY) * t);
                                        }
                                        CxNeon(g, c2, fill, 1.05, Wx, Wy, mx0, my0);
                                        CxSeg(g, Color.White, fill * 0.6, 0.42, Wx, Wy, mx0, my0);
                                        double rmx = Wx + (mx0 - Wx) * 0.55, rmy = Wy + (my0 - Wy) * 0.55;
                                        CxDisc(g, Color.FromArgb(250, 204, 21), fill * 0.9, rmx, rmy, 0.75);
                                        // Unit direction from W outward to mx0; it orients the
                                        // small triangle and the travelling dot.
                                        double tx0 = mx0 - Wx, ty0 = my0 - Wy, tlen = Math.Sqrt(tx0 * tx0 + ty0 * ty0) + 0.001;
                                        // Triangle with a 0.2s base across mx0 and its apex 0.35s
                                        // farther out.
                                        CxNeonTri(g, Color.FromArgb(250, 204, 21), fill, 0.55, mx0 - ty0 / tlen * s * 0.1, my0 + tx0 / tlen * s * 0.1, mx0 + ty0 / tlen * s * 0.1, my0 - tx0 / tlen * s * 0.1, mx0 + tx0 / tlen * s * 0.35, my0 + ty0 / tlen * s * 0.35);
                                        // Pulse ranges from 0.2 to 1.0; each panel is shifted 1.3
                                        // rad so the panels pulse in turn.
                                        double pulse = 0.6 + 0.4 * Math.Sin(clock * 0.010 + st * 1.3);
                                        CxDisc(g, Color.FromArgb(250, 204, 21), fill * 0.22 * pulse, mx0, my0, 2.4);
                                        // Sparkle shows while this sine exceeds 0.82, about 19% of
                                        // each cycle; the phase differs by panel and side.
                                        if (Math.Sin(clock * 0.004 + st * 1.7 + side) > 0.82) { CxStar4(g, Color.White, fill * 0.9, mx0, my0, 2.6, clock * 0.010); }
                                        // Loops from 0 to 1 every ≈1667 ms, panels staggered by
                                        // 0.37; the dot moves 2.2s outward from mx0 while fading
                                        // to zero.
                                        double tp = (clock * 0.0006 + st * 0.37) % 1.0;
                                        CxDisc(g, Color.FromArgb(250, 204, 21), fill * (1 - tp) * 0.8, mx0 + tx0 / tlen * s * tp * 2.2, my0 + ty0 / tlen * s * tp * 2.2, 0.65);
                                    }
                                    // Arm from root to joint to W: wide translucent strokes first,
                                    // then narrower dark cores, then neon lines on top.
                                    CxSeg(g, primary, fill * 0.2, s * 0.45, Sx, Sy, sTx, sTy);
                                    CxSeg(g, primary, fill * 0.2, s * 0.35, sTx, sTy, Wx, Wy);
                                    CxSeg(g, Color.FromArgb(12, 10, 24), fill * 0.7, s * 0.22, Sx, Sy, sTx, sTy);
                                    CxSeg(g, Color.FromArgb(12, 10, 24), fill * 0.7, s * 0.17, sTx, sTy, Wx, Wy);
                                    CxNeon(g, primary, fill, 1.15, Sx, Sy, sTx, sTy);
                                    CxNeon(g, primary, fill, 1.1, sTx, sTy, Wx, Wy);
                                    CxDisc(g, Color.FromArgb(250, 204, 21), fill, sTx, sTy, 1.0);
                                    CxDisc(g, Color.White, fill, Wx, Wy, 1.15);
                                    CxRing(g, Color.FromArgb(250, 204, 21), fill * 0.8, 0.55, Wx, Wy, s * 0.22);
                                    // Claw at W, aimed along the joint-to-W direction mixed with
                                    // the heading.
                                    double tx1 = Wx - sTx, ty1 = Wy - sTy, tl = Math.Sqrt(tx1 * tx1 + ty1 * ty1) + 0.001;
                                    CxNeonTri(g, Color.FromArgb(250, 204, 21), fill, 0.65, Wx, Wy, Wx + tx1 / tl * s * 0.25 + ux2 * s * 0.35, Wy + ty1 / tl * s * 0.25 + uy2 * s * 0.35, Wx + ux2 * s * 0.15, Wy + uy2 * s * 0.15);
                                    // Wing line traced with the lagging A2, so it trails the
                                    // panels' motion.
                                    CxCurve(g, primary2, fill * 0.7, 0.65, 10, false, t => wingX(t * 1.12, 0.42, A2), t => wingY(t * 1.12, 0.42, A2));
                                    CxTri(g, primary2, fill * 0.1, Sx, Sy, Wx, Wy, sAx, sAy2);
                                }
                                // Neck from a = -0.8 to -1.9, a wide translucent stroke under a
                                // dark core, with neon edges on both sides.
                                CxSeg(g, primary, fill * 0.15, s * 1.3, bodyX(-0.8, 0), bodyY(-0.8, 0), bodyX(-1.9, 0), bodyY(-1.9, 0));
                                CxSeg(g, Color.FromArgb(12, 10, 24), fill * 0.6, s * 0.75, bodyX(-0.8, 0), bodyY(-0.8, 0), bodyX(-1.9, 0), bodyY(-1.9, 0));
                                CxNeon(g, primary, fill, 0.85, bodyX(-0.8, 0.38), bodyY(-0.8, 0.38), bodyX(-2.0, 0.42), bodyY(-2.0, 0.42));
                                CxNeon(g, primary, fill, 0.85, bodyX(-0.8, -0.38), bodyY(-0.8, -0.38), bodyX(-2.0, -0.42), bodyY(-2.0, -0.42));
                                // Feathers run back from a = -0.8 over 1.2 to 1.6 units depending
                                // on index j and A2. featherB widens with j and bows outward by
                                // 0.1 at mid-length.
                                Func<double, double, double> featherA = (t, j) => -0.8 - (1.2 + 0.2 * j + 0.2 * A2) * t;
                                Func<double, double, double, double> featherB = (t, j, sd) => sd * (0.38 + (0.04 + 0.2 * j) * t + 0.1 * Math.Sin(t * 3.1416));
                                // Six feathers, j = 0, 1, 2 on each side with gold mix 0, 0.5 and
                                // 1. Each is drawn twice: wide and faint, then thin and bright.
                                CxCurve(g, Mix(primary, gold, 0.0), fill * 0.22, 1.9, 12, false, t => bodyX(featherA(t, 0), featherB(t, 0, 1)), t => bodyY(featherA(t, 0), featherB(t, 0, 1)));
                                CxCurve(g, Mix(primary, gold, 0.0), fill * 0.85, 0.65, 12, false, t => bodyX(featherA(t, 0), featherB(t, 0, 1)), t => bodyY(featherA(t, 0), featherB(t, 0, 1)));
                                CxCurve(g, Mix(primary, gold, 0.5), fill * 0.22, 1.9, 12, false, t => bodyX(featherA(t, 1), featherB(t, 1, 1)), t => bodyY(featherA(t, 1), featherB(t, 1, 1)));
                                CxCurve(g, Mix(primary, gold, 0.5), fill * 0.85, 0.65, 12, false, t => bodyX(featherA(t, 1), featherB(t, 1, 1)), t => bodyY(featherA(t, 1), featherB(t, 1, 1)));
                                CxCurve(g, Mix(primary, gold, 1.0), fill * 0.22, 1.9, 12, false, t => bodyX(featherA(t, 2), featherB(t, 2, 1)), t => bodyY(featherA(t, 2), featherB(t, 2, 1)));
                                CxCurve(g, Mix(primary, gold, 1.0), fill * 0.85, 0.65, 12, false, t => bodyX(featherA(t, 2), featherB(t, 2, 1)), t => bodyY(featherA(t, 2), featherB(t, 2, 1)));
                                CxCurve(g, Mix(primary, gold, 0.0), fill * 0.22, 1.9, 12, false, t => bodyX(featherA(t, 0), featherB(t, 0, -1)), t => bodyY(featherA(t, 0), featherB(t, 0, -1)));
                                CxCurve(g, Mix(primary, gold, 0.0), fill * 0.85, 0.65, 12, false, t => bodyX(featherA(t, 0), featherB(t, 0, -1)), t => bodyY(featherA(t, 0), featherB(t, 0, -1)));
                                CxCurve(g, Mix(primary, gold, 0.5), fill * 0.22, 1.9, 12, false, t => bodyX(featherA(t, 1), featherB(t, 1, -1)), t => bodyY(featherA(t, 1), featherB(t, 1, -1)));
                                CxCurve(g, Mix(primary, gold, 0.5), fill * 0.85, 0.65, 12, false, t => bodyX(featherA(t, 1), featherB(t, 1, -1)), t => bodyY(featherA(t, 1), featherB(t, 1, -1)));
                                CxCurve(g, Mix(primary, gold, 1.0), fill * 0.22, 1.9, 12, false, t => bodyX(featherA(t, 2), featherB(t, 2, -1)), t => bodyY(featherA(t, 2), featherB(t, 2, -1)));
                                CxCurve(g, Mix(primary, gold, 1.0), fill * 0.85, 0.65, 12, false, t => bodyX(featherA(t, 2), featherB(t, 2, -1)), t => bodyY(featherA(t, 2), featherB(t, 2, -1)));
                                CxDisc(g, primary, fill * 0.18, bodyX(0.1, 0), bodyY(0.1, 0), s * 1.15);
                                // Eight vertices outline the head: (1.625, 0), (0.6875, ±0.525),
                                // (-0.25, ±0.775), (-1.1875, ±0.45) and (-1.3125, 0). It is filled
                                // dark as a triangle fan from the origin.
                                CxTri(g, Color.FromArgb(12, 10, 24), fill * 0.85, bodyX(0, 0), bodyY(0, 0), bodyX(1.625, 0), bodyY(1.625, 0), bodyX(0.6875, 0.525), bodyY(0.6875, 0.525));
                                CxTri(g, Color.FromArgb(12, 10, 24), fill * 0.85, bodyX(0, 0), bodyY(0, 0), bodyX(0.6875, 0.525), bodyY(0.6875, 0.525), bodyX(-0.25, 0.775), bodyY(-0.25, 0.775));
                                CxTri(g, Color.FromArgb(12, 10, 24), fill * 0.85, bodyX(0, 0), bodyY(0, 0), bodyX(-0.25, 0.775), bodyY(-0.25, 0.775), bodyX(-1.1875, 0.45), bodyY(-1.1875, 0.45));
                                CxTri(g, Color.FromArgb(12, 10, 24), fill * 0.85, bodyX(0, 0), bodyY(0, 0), bodyX(-1.1875, 0.45), bodyY(-1.1875, 0.45), bodyX(-1.3125, 0), bodyY(-1.3125, 0));
                                CxTri(g, Color.FromArgb(12, 10, 24), fill * 0.85, bodyX(0, 0), bodyY(0, 0), bodyX(-1.3125, 0), bodyY(-1.3125, 0), bodyX(-1.1875, -0.45), bodyY(-1.1875, -0.45));
                                CxTri(g, Color.FromArgb(12, 10, 24), fill * 0.85, bodyX(0, 0), bodyY(0, 0), bodyX(-1.1875, -0.45), bodyY(-1.1875, -0.45), bodyX(-0.25, -0.775), bodyY(-0.25, -0.775));
                                CxTri(g, Color.FromArgb(12, 10, 24), fill * 0.85, bodyX(0, 0), bodyY(0, 0), bodyX(-0.25, -0.775), bodyY(-0.25, -0.775), bodyX(0.6875, -0.525), bodyY(0.6875, -0.525));
                                CxTri(g, Color.FromArgb(12, 10, 24), fill * 0.85, bodyX(0, 0), bodyY(0, 0), bodyX(0.6875, -0.525), bodyY(0.6875, -0.525), bodyX(1.625, 0), bodyY(1.625, 0));
                                // Tinted fan from (0.2, 0) over the dark fill; the two triangles
                                // touching the front vertex get 0.22 and the rest 0.1.
                                CxTri(g, primary, fill * 0.22, bodyX(0.2, 0), bodyY(0.2, 0), bodyX(1.625, 0), bodyY(1.625, 0), bodyX(0.6875, 0.525), bodyY(0.6875, 0.525));
                                CxTri(g, primary, fill * 0.1, bodyX(0.2, 0), bodyY(0.2, 0), bodyX(0.6875, 0.525), bodyY(0.6875, 0.525), bodyX(-0.25, 0.775), bodyY(-0.25, 0.775));
                                CxTri(g, primary, fill * 0.1, bodyX(0.2, 0), bodyY(0.2, 0), bodyX(-0.25, 0.775), bodyY(-0.25, 0.775), bodyX(-1.1875, 0.45), bodyY(-1.1875, 0.45));
                                CxTri(g, primary, fill * 0.1, bodyX(0.2, 0), bodyY(0.2, 0), bodyX(-1.1875, 0.45), bodyY(-1.1875, 0.45), bodyX(-1.3125, 0), bodyY(-1.3125, 0));
                                CxTri(g, primary, fill * 0.1, bodyX(0.2, 0), bodyY(0.2, 0), bodyX(-1.3125, 0), bodyY(-1.3125, 0), bodyX(-1.1875, -0.45), bodyY(-1.1875, -0.45));
                                CxTri(g, primary, fill * 0.1, bodyX(0.2, 0), bodyY(0.2, 0), bodyX(-1.1875, -0.45), bodyY(-1.1875, -0.45), bodyX(-0.25, -0.775), bodyY(-0.25, -0.775));
                                CxTri(g, primary, fill * 0.1, bodyX(0.2, 0), bodyY(0.2, 0), bodyX(-0.25, -0.775), bodyY(-0.25, -0.775), bodyX(0.6875, -0.525), bodyY(0.6875, -0.525));
                                CxTri(g, primary, fill * 0.22, bodyX(0.2, 0), bodyY(0.2, 0), bodyX(0.6875, -0.525), bodyY(0.6875, -0.525), bodyX(1.625, 0), bodyY(1.625, 0));
                                // Neon outline around the same eight edges.
                                CxNeon(g, primary, fill, 1.1, bodyX(1.625, 0), bodyY(1.625, 0), bodyX(0.6875, 0.525), bodyY(0.6875, 0.525));
                                CxNeon(g, primary, fill, 1.1, bodyX(0.6875, 0.525), bodyY(0.6875, 0.525), bodyX(-0.25, 0.775), bodyY(-0.25, 0.775));
                                CxNeon(g, primary, fill, 1.1, bodyX(-0.25, 0.775), bodyY(-0.25, 0.775), bodyX(-1.1875, 0.45), bodyY(-1.1875, 0.45));
                                CxNeon(g, primary, fill, 1.1, bodyX(-1.1875, 0.45), bodyY(-1.1875, 0.45), bodyX(-1.3125, 0), bodyY(-1.3125, 0));
                                CxNeon(g, primary, fill, 1.1, bodyX(-1.3125, 0), bodyY(-1.3125, 0), bodyX(-1.1875, -0.45), bodyY(-1.1875, -0.45));
                                CxNeon(g, primary, fill, 1.1, bodyX(-1.1875, -0.45), bodyY(-1.1875, -0.45), bodyX(-0.25, -0.775), bodyY(-0.25, -0.775));
                                CxNeon(g, primary, fill, 1.1, bodyX(-0.25, -0.775), bodyY(-0.25, -0.775), bodyX(0.6875, -0.525), bodyY(0.6875, -0.525));
                                CxNeon(g, primary, fill, 1.1, bodyX(0.6875, -0.525), bodyY(0.6875, -0.525), bodyX(1.625, 0), bodyY(1.625, 0));
                                // Thin white lines from vertices toward the centre line add inner
                                // facets.
                                CxSeg(g, Color.White, fill * 0.32, 0.42, bodyX(1.625, 0), bodyY(1.625, 0), bodyX(-1.3125, 0), bodyY(-1.3125, 0));
                                CxSeg(g, Color.White, fill * 0.32, 0.42, bodyX(0.6875, 0.525), bodyY(0.6875, 0.525), bodyX(-0.25, 0), bodyY(-0.25, 0));
                                CxSeg(g, Color.White, fill * 0.32, 0.42, bodyX(0.6875, -0.525), bodyY(0.6875, -0.525), bodyX(-0.25, 0), bodyY(-0.25, 0));
                                CxSeg(g, Color.White, fill * 0.32, 0.42, bodyX(-0.25, 0.775), bodyY(-0.25, 0.775), bodyX(-0.25, 0), bodyY(-0.25, 0));
                                CxSeg(g, Color.White, fill * 0.32, 0.42, bodyX(-0.25, -0.775), bodyY(-0.25, -0.775), bodyX(-0.25, 0), bodyY(-0.25, 0));
                                CxSeg(g, Color.White, fill * 0.32, 0.42, bodyX(-1.1875, 0.45), bodyY(-1.1875, 0.45), bodyX(-0.6875, 0), bodyY(-0.6875, 0));
                                CxSeg(g, Color.White, fill * 0.32, 0.42, bodyX(-1.1875, -0.45), bodyY(-1.1875, -0.45), bodyX(-0.6875, 0), bodyY(-0.6875, 0));
                                CxNeon(g, Color.FromArgb(250, 204, 21), fill, 0.85, bodyX(-0.75, 0.52), bodyY(-0.75, 0.52), bodyX(-2.0, 1.15), bodyY(-2.0, 1.15));
                                CxNeon(g, Color.FromArgb(250, 204, 21), fill, 0.7, bodyX(-1.2, 0.75), bodyY(-1.2, 0.75), bodyX(-1.45, 1.35), bodyY(-1.45, 1.35));
                                CxNeon(g, Color.FromArgb(250, 204, 21), fill, 0.65, bodyX(-1.65, 0.98), bodyY(-1.65, 0.98), bodyX(-2.05, 0.7), bodyY(-2.05, 0.7));
                                CxDisc(g, Color.White, fill, bodyX(-2.0, 1.15), bodyY(-2.0, 1.15), 0.65);
                                CxDisc(g, Color.White, fill * 0.8, bodyX(-1.45, 1.35), bodyY(-1.45, 1.35), 0.5);
                                // Gold curve running from (0.3, 0.34) back by 1.05 units, dipping
                                // inward at mid-length.
                                CxCurve(g, Color.FromArgb(250, 204, 21), fill * 0.8, 0.55, 14, false, t => bodyX(0.3 - 1.05 * t, 0.34 + 0.18 * t - 0.15 * Math.Sin(t * 3.1416)), t => bodyY(0.3 - 1.05 * t, 0.34 + 0.18 * t - 0.15 * Math.Sin(t * 3.1416)));
                                CxDisc(g, Color.FromArgb(250, 204, 21), fill * 0.3, bodyX(0.3, 0.34), bodyY(0.3, 0.34), s * 0.3);
                                CxEllF(g, Color.FromArgb(250, 204, 21), fill, bodyX(0.3, 0.34), bodyY(0.3, 0.34), Math.Atan2(uy2, ux2) + 0.25, s * 0.24 + 0.3, s * 0.09 + 0.2);
                                CxDisc(g, Color.White, fill, bodyX(0.36, 0.34), bodyY(0.36, 0.34), s * 0.04 + 0.2);
                                CxDisc(g, Color.White, fill * 0.7, bodyX(1.3, 0.14), bodyY(1.3, 0.14), s * 0.035 + 0.15);
                                CxNeon(g, Color.FromArgb(250, 204, 21), fill, 0.85, bodyX(-0.75, -0.52), bodyY(-0.75, -0.52), bodyX(-2.0, -1.15), bodyY(-2.0, -1.15));
                                CxNeon(g, Color.FromArgb(250, 204, 21), fill, 0.7, bodyX(-1.2, -0.75), bodyY(-1.2, -0.75), bodyX(-1.45, -1.35), bodyY(-1.45, -1.35));
                                CxNeon(g, Color.FromArgb(250, 204, 21), fill, 0.65, bodyX(-1.65, -0.98), bodyY(-1.65, -0.98), bodyX(-2.05, -0.7), bodyY(-2.05, -0.7));
                                CxDisc(g, Color.White, fill, bodyX(-2.0, -1.15), bodyY(-2.0, -1.15), 0.65);
                                CxDisc(g, Color.White, fill * 0.8, bodyX(-1.45, -1.35), bodyY(-1.45, -1.35), 0.5);
                                CxCurve(g, Color.FromArgb(250, 204, 21), fill * 0.8, 0.55, 14, false, t => bodyX(0.3 - 1.05 * t, -0.34 - 0.18 * t + 0.15 * Math.Sin(t * 3.1416)), t => bodyY(0.3 - 1.05 * t, -0.34 - 0.18 * t + 0.15 * Math.Sin(t * 3.1416)));
                                CxDisc(g, Color.FromArgb(250, 204, 21), fill * 0.3, bodyX(0.3, -0.34), bodyY(0.3, -0.34), s * 0.3);
                                CxEllF(g, Color.FromArgb(250, 204, 21), fill, bodyX(0.3, -0.34), bodyY(0.3, -0.34), Math.Atan2(uy2, ux2) + -0.25, s * 0.24 + 0.3, s * 0.09 + 0.2);
                                CxDisc(g, Color.White, fill, bodyX(0.36, -0.34), bodyY(0.36, -0.34), s * 0.04 + 0.2);
                                CxDisc(g, Color.White, fill * 0.7, bodyX(1.3, -0.14), bodyY(1.3, -0.14), s * 0.035 + 0.15);
                                // Five small white triangles every 0.24 units from a = 1.45 to
                                // 0.49, just off the centre line at b 0.02 to 0.16.
                                CxTri(g, Color.White, fill * 0.85, bodyX(1.45, 0.12), bodyY(1.45, 0.12), bodyX(1.33, 0.16), bodyY(1.33, 0.16), bodyX(1.39, 0.02), bodyY(1.39, 0.02));
                                CxTri(g, Color.White, fill * 0.85, bodyX(1.21, 0.12), bodyY(1.21, 0.12), bodyX(1.09, 0.16), bodyY(1.09, 0.16), bodyX(1.15, 0.02), bodyY(1.15, 0.02));
                                CxTri(g, Color.White, fill * 0.85, bodyX(0.97, 0.12), bodyY(0.97, 0.12), bodyX(0.85, 0.16), bodyY(0.85, 0.16), bodyX(0.91, 0.02), bodyY(0.91, 0.02));
                                CxTri(g, Color.White, fill * 0.85, bodyX(0.73, 0.12), bodyY(0.73, 0.12), bodyX(0.61, 0.16), bodyY(0.61, 0.16), bodyX(0.67, 0.02), bodyY(0.67, 0.02));
                                CxTri(g, Color.White, fill * 0.85, bodyX(0.49, 0.12), bodyY(0.49, 0.12), bodyX(0.37, 0.16), bodyY(0.37, 0.16), bodyX(0.43, 0.02), bodyY(0.43, 0.02));
                                CxNeon(g, primary, fill * 0.7, 0.55, bodyX(1.55, 0.1), bodyY(1.55, 0.1), bodyX(0.2, 0.42), bodyY(0.2, 0.42));
                                // Three gold outlined triangles along the upper edge, stepping
                                // back 0.32 units each.
                                CxNeonTri(g, Color.FromArgb(250, 204, 21), fill, 0.55, bodyX(-0.23, 0.74), bodyY(-0.23, 0.74), bodyX(-0.47, 0.7178), bodyY(-0.47, 0.7178), bodyX(-0.63, 1.04), bodyY(-0.63, 1.04));
                                CxNeonTri(g, Color.FromArgb(250, 204, 21), fill, 0.55, bodyX(-0.55, 0.62), bodyY(-0.55, 0.62), bodyX(-0.79, 0.6014), bodyY(-0.79, 0.6014), bodyX(-0.95, 0.92), bodyY(-0.95, 0.92));
                                CxNeonTri(g, Color.FromArgb(250, 204, 21), fill, 0.55, bodyX(-0.87, 0.5), bodyY(-0.87, 0.5), bodyX(-1.11, 0.485), bodyY(-1.11, 0.485), bodyX(-1.27, 0.8), bodyY(-1.27, 0.8));
                                // Three lines fan back from (-1, 0.5), and a translucent triangle
                                // fills between the outer two.
                                CxNeon(g, Mix(primary, Color.FromArgb(250, 204, 21), 0.5), fill * 0.9, 0.55, bodyX(-1.0, 0.5), bodyY(-1.0, 0.5), bodyX(-1.5, 0.75), bodyY(-1.5, 0.75));
                                CxNeon(g, Mix(primary, Color.FromArgb(250, 204, 21), 0.5), fill * 0.9, 0.55, bodyX(-1.0, 0.5), bodyY(-1.0, 0.5), bodyX(-1.65, 1.03), bodyY(-1.65, 1.03));
                                CxNeon(g, Mix(primary, Color.FromArgb(250, 204, 21), 0.5), fill * 0.9, 0.55, bodyX(-1.0, 0.5), bodyY(-1.0, 0.5), bodyX(-1.8, 1.31), bodyY(-1.8, 1.31));
                                CxTri(g, primary, fill * 0.2, bodyX(-1.0, 0.5), bodyY(-1.0, 0.5), bodyX(-1.5, 0.75), bodyY(-1.5, 0.75), bodyX(-1.8, 1.31), bodyY(-1.8, 1.31));
                                // Drawn after the gold ellipse and the other ornaments so the dark
                                // inner shape stays on top of them.
                                CxEllF(g, Color.FromArgb(12, 10, 24), fill, bodyX(0.3, 0.34), bodyY(0.3, 0.34), Math.Atan2(uy2, ux2) + 0.25, s * 0.035 + 0.12, s * 0.075 + 0.15);
                                CxTri(g, Color.White, fill * 0.85, bodyX(1.45, -0.12), bodyY(1.45, -0.12), bodyX(1.33, -0.16), bodyY(1.33, -0.16), bodyX(1.39, -0.02), bodyY(1.39, -0.02));
                                CxTri(g, Color.White, fill * 0.85, bodyX(1.21, -0.12), bodyY(1.21, -0.12), bodyX(1.09, -0.16), bodyY(1.09, -0.16), bodyX(1.15, -0.02), bodyY(1.15, -0.02));
                                CxTri(g, Color.White, fill * 0.85, bodyX(0.97, -0.12), bodyY(0.97, -0.12), bodyX(0.85, -0.16), bodyY(0.85, -0.16), bodyX(0.91, -0.02), bodyY(0.91, -0.02));
                                CxTri(g, Color.White, fill * 0.85, bodyX(0.73, -0.12), bodyY(0.73, -0.12), bodyX(0.61, -0.16), bodyY(0.61, -0.16), bodyX(0.67, -0.02), bodyY(0.67, -0.02));
                                CxTri(g, Color.White, fill * 0.85, bodyX(0.49, -0.12), bodyY(0.49, -0.12), bodyX(0.37, -0.16), bodyY(0.37, -0.16), bodyX(0.43, -0.02), bodyY(0.43, -0.02));
                                CxNeon(g, primary, fill * 0.7, 0.55, bodyX(1.55, -0.1), bodyY(1.55, -0.1), bodyX(0.2, -0.42), bodyY(0.2, -0.42));
                                CxNeonTri(g, Color.FromArgb(250, 204, 21), fill, 0.55, bodyX(-0.23, -0.74), bodyY(-0.23, -0.74), bodyX(-0.47, -0.7178), bodyY(-0.47, -0.7178), bodyX(-0.63, -1.04), bodyY(-0.63, -1.04));
                                CxNeonTri(g, Color.FromArgb(250, 204, 21), fill, 0.55, bodyX(-0.55, -0.62), bodyY(-0.55, -0.62), bodyX(-0.79, -0.6014), bodyY(-0.79, -0.6014), bodyX(-0.95, -0.92), bodyY(-0.95, -0.92));
                                CxNeonTri(g, Color.FromArgb(250, 204, 21), fill, 0.55, bodyX(-0.87, -0.5), bodyY(-0.87, -0.5), bodyX(-1.11, -0.485), bodyY(-1.11, -0.485), bodyX(-1.27, -0.8), bodyY(-1.27, -0.8));
                                CxNeon(g, Mix(primary, Color.FromArgb(250, 204, 21), 0.5), fill * 0.9, 0.55, bodyX(-1.0, -0.5), bodyY(-1.0, -0.5), bodyX(-1.5, -0.75), bodyY(-1.5, -0.75));
                                CxNeon(g, Mix(primary, Color.FromArgb(250, 204, 21), 0.5), fill * 0.9, 0.55, bodyX(-1.0, -0.5), bodyY(-1.0, -0.5), bodyX(-1.65, -1.03), bodyY(-1.65, -1.03));
                                CxNeon(g, Mix(primary, Color.FromArgb(250, 204, 21), 0.5), fill * 0.9, 0.55, bodyX(-1.0, -0.5), bodyY(-1.0, -0.5), bodyX(-1.8, -1.31), bodyY(-1.8, -1.31));
                                CxTri(g, primary, fill * 0.2, bodyX(-1.0, -0.5), bodyY(-1.0, -0.5), bodyX(-1.5, -0.75), bodyY(-1.5, -0.75), bodyX(-1.8, -1.31), bodyY(-1.8, -1.31));
                                CxEllF(g, Color.FromArgb(12, 10, 24), fill, bodyX(0.3, -0.34), bodyY(0.3, -0.34), Math.Atan2(uy2, ux2) + -0.25, s * 0.035 + 0.12, s * 0.075 + 0.15);
                                // Pulse from 0.2 to 1.0 with a period of about 1047 ms; it drives
                                // the centre ornament's glow and white core.
                                double angPulse = 0.6 + 0.4 * Math.Sin(clock * 0.006);
                                CxDisc(g, Color.FromArgb(250, 204, 21), fill * 0.3 * angPulse, bodyX(-0.4, 0), bodyY(-0.4, 0), s * 0.32);
                                // Four-sided outline rotated to match the heading.
                                CxNeonPoly(g, Color.FromArgb(250, 204, 21), fill, 0.65, bodyX(-0.4, 0), bodyY(-0.4, 0), 4, s * 0.17, Math.Atan2(uy2, ux2));
                                CxDisc(g, Color.White, fill * angPulse, bodyX(-0.4, 0), bodyY(-0.4, 0), s * 0.06 + 0.25);
                                // Time elapsed since BreathClock on clock's scale; it gates and
                                // shapes the breath beam.
                                double armAge = clock - BreathClock;
                                // Envelope: ramps in over 70 ms, holds at 1 until 720, then falls
                                // to 0 at 1100. armAge 35 gives 0.5 and 900 gives about 0.53;
                                // negative or ≥ 1100 gives 0.
                                double breathK = Math.Min(1, Math.Max(0, armAge) / 70.0) * Math.Max(0, Math.Min(1, (1100 - armAge) / 380.0));
                                // Below 0.01 the beam would be nearly invisible, so all of its
                                // drawing is skipped.
                                if (breathK > 0.01)
                                {
                                    // Beam origin 1.7s ahead of the head along the heading.
                                    double lx = cx2 + ux2 * s * 1.7 + nx2 * s * 0.0, ly = cy2 + uy2 * s * 1.7 + ny2 * s * 0.0;
                                    double uxL = ux2, uyL = uy2, nxL = nx2, nyL = ny2;
                                    double brE = fill * breathK, shiftY = 0.0;
                                    // Full beam length 6.5s; Width 6 gives about 77.6 px.
                                    double BL = s * 6.5;
                                    // Flicker factor between 0.52 and 1.08, from two sines at
                                    // different rates.
                                    double brWob = 0.8 + 0.2 * Math.Sin(clock * 0.011 + shiftY) + 0.08 * Math.Sin(clock * 0.037 + shiftY);
                                    // Length grows from 35% to 100% over the first 200 ms of
                                    // armAge, then follows only the flicker.
                                    double BreathBL = BL * brWob * (0.35 + 0.65 * Math.Min(1, Math.Max(0, armAge) / 200.0));
                                    CxDisc(g, Color.FromArgb(22, 163, 74), brE * 0.22, lx, ly, BL * 0.14);
                                    CxDisc(g, Color.FromArgb(163, 230, 53), brE * 0.5, lx, ly, BL * 0.06);
                                    for (int l2 = 0; l2 < 3; l2++)
                                    {
                                        // Three layers of decreasing length, each brighter than
                                        // the last.
                                        Color lc = l2 == 0 ? Color.FromArgb(22, 163, 74) : (l2 == 1 ? Color.FromArgb(163, 230, 53) : Color.FromArgb(236, 252, 203));
                                        for (int lane = -1; lane <= 1; lane++)
                                        {
                                            // The third layer draws only the centre lane, so the
                                            // total is seven beams.
                                            if (l2 == 2 && lane != 0) { continue; }
                                            // Side lanes fan out by about ±0.24 to ±0.36 rad,
                                            // swaying with time.
                                            double ang = lane * (0.30 + 0.06 * Math.Sin(clock * 0.013 + lane + shiftY));
                                            double vx = uxL * Math.Cos(ang) + nxL * Math.Sin(ang), vy = uyL * Math.Cos(ang) + nyL * Math.Sin(ang);
                                            // (vx, vy) is the lane direction and (wx, wy) its
                                            // perpendicular, the axis for the wobble.
                                            double wx = -vy, wy = vx;
                                            double beamW = 0.36;
                                            // Layers scale length by 1, 0.7 and 0.4; side lanes
                                            // reach 0.62 to 0.82 of the centre lane.
                                            double Llen = BreathBL * (1 - l2 * 0.3) * (lane == 0 ? 1.0 : 0.72 + 0.1 * Math.Sin(clock * 0.021 + lane * 2));
                                            double f = clock * 0.03 + l2 * 1.3 + lane * 2.2 + shiftY;
                                            // Distance grows with t², so samples crowd near the
                                            // origin and spread outward. The sideways wave grows
                                            // with t, and f shifts it with clock so the wave
                                            // travels along the beam.
                                            CxFCurve(g, lc, brE * (0.10 + l2 * 0.13), 30,
                                                t => lx + vx * t * t * Llen + wx * Llen * beamW * 0.25 * t * Math.Sin(t * 6 - f),
                                                t => ly + vy * t * t * Llen + wy * Llen * beamW * 0.25 * t * Math.Sin(t * 6 - f));
                                            // Same path with a tighter, faster wave (0.12
                                            // amplitude and frequency 9), then a brighter core
                                            // below at 0.06.
                                            CxCurve(g, lc, brE * 0.25, 4, 30, true,
                                                t => lx + vx * t * t * Llen + wx * Llen * beamW * 0.12 * t * Math.Sin(t * 9 - f),
                                                t => ly + vy * t * t * Llen + wy * Llen * beamW * 0.12 * t * Math.Sin(t * 9 - f));
                                            CxCurve(g, Mix(lc, Color.White, 0.2 + l2 * 0.2), brE, 1.2, 30, true,
                                                t => lx + vx * t * t * Llen + wx * Llen * beamW * 0.06 * t * Math.Sin(t * 9 - f),
                                                t => ly + vy * t * t * Llen + wy * Llen * beamW * 0.06 * t * Math.Sin(t * 9 - f));
                                        }
                                    }
                                    // Five thin filaments at offsets -0.3 to 0.3 whose curvature
                                    // grows with t, each length jittered by a slow sine.
                                    for (int tn = 0; tn < 5; tn++)
                                    {
                                        double tOff = (tn - 2) * 0.15;
                                        double tScale = 0.95 + 0.12 * Math.Sin(tn * 2.1 + clock * 0.01);
                                        CxCurve(g, Color.FromArgb(163, 230, 53), brE * 0.75, 0.65, 14, false,
                                            t => lx + (uxL * Math.Cos(tOff * t * 2) + nxL * Math.Sin(tOff * t * 2)) * BreathBL * tScale * t,
                                            t => ly + (uyL * Math.Cos(tOff * t * 2) + nyL * Math.Sin(tOff * t * 2)) * BreathBL * tScale * t);
                                    }
                                    // Eight particles loop every 625 ms, staggered by 0.131 of a
                                    // cycle.
                                    for (int sp = 0; sp < 8; sp++)
                                    {
                                        double sprT = (clock * 0.0016 + sp * 0.131 + shiftY) % 1.0;
                                        // Each particle travels from 0.2 to 1.35 beam lengths
                                        // ahead, drifting sideways by an amount fixed per index,
                                        // and shrinks and fades as sprT reaches 1.
                                        double spx = lx + uxL * BreathBL * (0.2 + sprT * 1.15) + nxL * BreathBL * (Math.Sin(sp * 2.39) * 0.32 * sprT + Math.Sin(clock * 0.01 + sp) * 0.05);
                                        double spy = ly + uyL * BreathBL * (0.2 + sprT * 1.15) + nyL * BreathBL * (Math.Sin(sp * 2.39) * 0.32 * sprT + Math.Sin(clock * 0.01 + sp) * 0.05);
                                        CxDisc(g, Color.FromArgb(163, 230, 53), brE * (1 - sprT) * 0.3, spx, spy, 2.8 * (1 - sprT * 0.5));
                                        CxDisc(g, Color.FromArgb(236, 252, 203), brE * (1 - sprT), spx, spy, 0.9 * (1 - sprT * 0.5));
                                        // Particles 0, 3 and 6 also get a spinning four-sided
                                        // outline.
                                        if (sp % 3 == 0) { CxNeonPoly(g, Color.FromArgb(22, 163, 74), brE * (1 - sprT), 0.55, spx, spy, 4, 2.0, clock * 0.01 + sp); }
                                    }
                                }
                            }
                            // Ends the dvenom case for this segment; the outer loop continues with
                            // the next lower index.
                            break;
                        }
                }
            }
        }
    }
}
