/*
 * Draws a cursor trail from a list of timestamped points, one segment per neighbouring pair, with
 * each segment's width and opacity shrinking as its point ages. The "dvoid" style adds three
 * layers to that walk. Neon rails run along the body, with forked sparks on some segments. A
 * fanned ornament sits at the far end of the list and is drawn on the first pass. On the last pass
 * a detailed figure is drawn at history[0] in a local heading frame, with a timed beam from its
 * mouth. Segment age uses Stopwatch ticks, animation uses milliseconds since born, and the beam is
 * gated by the shared BreathClock value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        void DrawTrailList_23(Graphics g, List<PointAge> history)
        {
            // This runs before the early return below, so it is called for every style, including
            // "none" and particle trails.
            TrailBack(Settings.Shape);
            string tk = Settings.Trail;
            // A segment needs two points, so lists shorter than two draw nothing.
            if (tk == "none" || IsParticleTrail(tk) || history.Count < 2) return;
            // Frequency turns Stopwatch tick differences into seconds, and the age formula
            // multiplies by 1000 for milliseconds, so point Time values must be Stopwatch
            // timestamps.
            double freq = System.Diagnostics.Stopwatch.Frequency;
            long nowTs = System.Diagnostics.Stopwatch.GetTimestamp();
            // clock is milliseconds since born and drives every animation phase; it is a separate
            // time base from nowTs, which is used only for segment age.
            double clock = (DateTime.UtcNow - born).TotalMilliseconds;
            // This is the fade window in ms. With Length 10 and a TrailMul of 1 it is (120 + 140)
            // × 1 = 260 ms, and any point older than that draws nothing.
            double fadeMs = (120.0 + Settings.Length * 14.0) * TrailMul(tk);
            // Percent settings become 0..1 factors; a TrailOpacity of 80 gives 0.8.
            double baseOpacity = Settings.TrailOpacity / 100.0;
            double glowAmt = Settings.Glow / 100.0;
            double speedMul = Settings.ColorSpeed / 100.0;
            // Both colours are taken at the same clock, so they change in step within a frame.
            Color col1 = CycCol(Settings.TrailColor, clock);
            Color col2 = CycCol(Settings.TrailColor2, clock);
            // Fixed palette for the dvoid figure: amber accents, ink fills and the two beam
            // colours.
            Color amber = Color.FromArgb(251, 191, 36), ink = Color.FromArgb(12, 10, 24);
            Color beam = Color.FromArgb(239, 68, 68), beamGlow = Color.FromArgb(252, 165, 165);
            // Index Count-1 is drawn first and index 1 last, so later draws cover earlier ones:
            // the end ornament lies underneath and the head figure on top.
            for (int i = history.Count - 1; i > 0; i--)
            {
                var pa = history[i]; var pb = history[i - 1];
                // Age in ms of pb, the point at the lower index. Life is 1 when fresh and 0 at
                // fadeMs; for example, age 130 ms of 260 ms gives life 0.5.
                double age = (nowTs - pb.Time) * 1000.0 / freq;
                double life = 1.0 - age / fadeMs;
                if (life <= 0) continue;
                // Pattern styles skip segments by sequence number N. "dash" hides three of every
                // six (N/3 odd), "echo" keeps one in four, and "morse" keeps only N % 6 of 3 or 5.
                if (tk == "dash" && (pb.N / 3 % 2) == 1) continue;
                if (tk == "echo" && (pb.N % 4) != 0) continue;
                if (tk == "beads" && (pb.N % 2) != 0) continue;
                if (tk == "footprints" && (pb.N % 3) != 0) continue;
                if (tk == "stitch" && (pb.N % 3) != 0) continue;
                if (tk == "morse" && (pb.N % 6) != 3 && (pb.N % 6) != 5) continue;
                // Width shrinks with life but never drops below 0.6 px. Opacity holds the full
                // base value while life ≥ 1/1.2 ≈ 0.83, so fresh segments keep full strength
                // briefly.
                double w = Math.Max(0.6, Settings.Width * life);
                double op = baseOpacity * Math.Min(1.0, life * 1.2);
                // A0 is the point at the higher index and B the one nearer history[0].
                var A0 = pa.P; Point B;
                B = pb.P;
                Color cur = col1;
                // Rainbow hue moves with time and by 5 per sequence number, so neighbouring
                // segments differ by a fixed hue step. Gradient passes 1 - life as the mix weight,
                // which grows as the segment ages.
                if (tk == "rainbow") cur = Hsl(clock * speedMul / 6.0 + pb.N * 5, 0.9, 0.62);
                else if (tk == "gradient") cur = Mix(col1, col2, 1 - life);
                // The optional glow underlay is wider than the stroke (2.8w + 2) and uses 40% of
                // the glow-scaled opacity. It is skipped for "comet" and in low-detail mode.
                if (glowAmt > 0 && tk != "comet" && !lowDetail)
                    Seg(g, cur, op * glowAmt * 0.4, w * 2.8 + 2, A0.X, A0.Y, B.X, B.Y);
                // Only "dvoid" has a case, so every other style ends after the glow underlay.
                switch (tk)
                {
                    case "dvoid":
                        {
                        // Distance from history[0] to B. Rails are drawn only for points farther
                        // than dzarm from it.
                        double dzdx = history[0].P.X - B.X, dzdy = history[0].P.Y - B.Y;
                        double dzd = Math.Sqrt(dzdx * dzdx + dzdy * dzdy) + 1e-3;
                        // dzarm is 1.75 times the figure unit dzs used below; with Width 10 that
                        // is 9.5 × 1.55 × 1.75 ≈ 25.8 px.
                        double dzarm = (Settings.Width * 0.45 + 5.0) * 1.55 * 1.75;
                        if (dzd > dzarm) // rail rendering
                        {
                            // Rails fade in over the first 12 px past dzarm, so at dzd = dzarm + 6
                            // this factor is 0.5.
                            double dzin = Math.Min(1.0, (dzd - dzarm) / 12.0);
                            // Direction spans up to four points toward higher indices, clamped at
                            // the list end, to smooth jitter. When that span is under 1.5 px it
                            // falls back to the single segment B - A0.
                            double dzdx2 = B.X - history[Math.Min(history.Count - 1, i + 4)].P.X, dzdy2 = B.Y - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                            double dzd2 = Math.Sqrt(dzdx2 * dzdx2 + dzdy2 * dzdy2);
                            if (dzd2 < 1.5) { dzdx2 = B.X - A0.X; dzdy2 = B.Y - A0.Y; dzd2 = Math.Sqrt(dzdx2 * dzdx2 + dzdy2 * dzdy2); }
                            // The 1e-3 keeps the division finite when the points coincide.
                            dzd2 += 1e-3;
                            // (dznx, dzny) is the unit direction turned 90°, used to place one
                            // rail on each side.
                            double dzux = dzdx2 / dzd2, dzuy = dzdy2 / dzd2, dznx = -dzuy, dzny = dzux;
                            // Rail spacing grows with Width, opacity and fade-in; each rail sits
                            // 0.8 of this value off the centre line.
                            double dzbw = (Settings.Width * 0.6 + 4.2) * (0.3 + 1.15 * op) * (.35 + .65 * dzin) * 1.1;
                            double dzarc = ArcD(history, i), dzarcp = ArcD(history, i - 1);
                            double dzOsc = 0;
                            double dzo1 = Math.Sin(-dzarcp * .3 / 6 - clock * .008) * dzOsc, dzo2 = Math.Sin(-dzarc * .3 / 6 - clock * .008) * dzOsc;
                            double dzcx1 = A0.X + dznx * dzo2, dzcy1 = A0.Y + dzny * dzo2;
                            double dzx1 = B.X + dznx * dzo1, dzy1 = B.Y + dzny * dzo1;
                            double dzA = op * dzin;
                            Color dzN = Mix(col2, col1, op);
                            CxNeon(g, dzN, dzA, 1.1, dzcx1 + dznx * dzbw * .8, dzcy1 + dzny * dzbw * .8, dzx1 + dznx * dzbw * .8, dzy1 + dzny * dzbw * .8);
                            CxNeon(g, dzN, dzA, 1.1, dzcx1 - dznx * dzbw * .8, dzcy1 - dzny * dzbw * .8, dzx1 - dznx * dzbw * .8, dzy1 - dzny * dzbw * .8);
                            double dzph2 = pb.N * .45 + clock * .009;
                            // One segment in six by sequence number (N % 6 == 1) gets a forked
                            // spark on the + side rail.
                            if (pb.N % 6 == 1)
                            {
                                // The fork bulge factor peaks at op 0.5, where sin(π/2) = 1,
                                // giving 0.6 × 1.45 × 1.8 ≈ 1.57. At op 0 or 1 it is about 0.38.
                                double dzfl = 0.6 * (0.35 + 1.1 * Math.Sin(op * 3.1416)) * 1.8;
                                // forked
                                CxCurve(g, dzN, dzA * 0.2, 3.0999999999999996, 10, false, t => { double start = dzcx1 + dznx * dzbw * .8, end = dzx1 + dznx * dzbw * .8; double mx = (start + end) / 2, my = (dzcy1 + dzny * dzbw * .8 + dzy1 + dzny * dzbw * .8) / 2; double s2 = t, o = 2 * (1 - s2) * s2, q = s2 * s2; return start * (1 - s2) * (1 - s2) + mx * o + end * q + (dzux * dzbw * dzfl) * o; }, t => { double start = dzcy1 + dzny * dzbw * .8, end = dzy1 + dzny * dzbw * .8; double mx = (dzcx1 + dznx * dzbw * .8 + dzx1 + dznx * dzbw * .8) / 2, my = (start + end) / 2; double s2 = t, o = 2 * (1 - s2) * s2, q = s2 * s2; return start * (1 - s2) * (1 - s2) + my * o + end * q + (dzuy * dzbw * dzfl) * o; });
                                // Both lambdas are quadratic Béziers over the + rail segment whose
                                // control point is its midpoint pushed along the direction. The
                                // thick faint curve bows by +dzfl, and this thin amber-tinted one
                                // bows the other way by 1.15 × dzfl.
                                CxCurve(g, Mix(dzN, amber, .45), dzA * 0.95, 0.75, 10, false, t => { double start = dzcx1 + dznx * dzbw * .8, end = dzx1 + dznx * dzbw * .8; double mx = (start + end) / 2, my = (dzcy1 + dzny * dzbw * .8 + dzy1 + dzny * dzbw * .8) / 2; double s2 = t, o = 2 * (1 - s2) * s2, q = s2 * s2; return start * (1 - s2) * (1 - s2) + mx * o + end * q - (dzux * dzbw * dzfl * 1.15) * o; }, t => { double start = dzcy1 + dzny * dzbw * .8, end = dzy1 + dzny * dzbw * .8; double mx = (dzcx1 + dznx * dzbw * .8 + dzx1 + dznx * dzbw * .8) / 2, my = (start + end) / 2; double s2 = t, o = 2 * (1 - s2) * s2, q = s2 * s2; return start * (1 - s2) * (1 - s2) + my * o + end * q - (dzuy * dzbw * dzfl * 1.15) * o; });
                                // The spur end lies dzfl beyond the rail end along the normal and
                                // 1.15 × dzfl back along the direction, so the short segment drawn
                                // next branches off the rail's end point.
                                double dzfx = dzx1 + dznx * dzbw * (0.8 + dzfl) - dzux * dzbw * dzfl * 1.15, dzfy = dzy1 + dzny * dzbw * (0.8 + dzfl) - dzuy * dzbw * dzfl * 1.15;
                                CxSeg(g, Mix(dzN, amber, .3), dzA * .5, 0.5, dzx1 + dznx * dzbw * .8, dzy1 + dzny * dzbw * .8, dzfx, dzfy);
                            }
                        }
                        // Runs on the first pass only, at A0, the last point of the list, unless
                        // headPass is set.
                        if (i == history.Count - 1 && !headPass)
                        {
                            // Unit vector from the end point toward its neighbour; dzm keeps the
                            // segment length, which sizes the arcs.
                            double dzux = B.X - A0.X, dzuy = B.Y - A0.Y, dzm = Math.Sqrt(dzux * dzux + dzuy * dzuy) + 1e-3;
                            dzux /= dzm; dzuy /= dzm;
                            // dzA2 reaches 1 once op ≥ 1/3, so the ornament stays at full strength
                            // until its segment has mostly faded.
                            double dzs2 = (Settings.Width * 0.5 + 4.0) * 1.4, dzA2 = Math.Min(1.0, op * 3.0);
                            // Three arcs sit at angle offsets -0.55, 0 and +0.55 rad, the middle
                            // one amber, each drawn wide and faint, then thin and bright. o =
                            // cos(|2t-1|·π/2) is 0 at t = 0 and t = 1 and 1 at t = 0.5, so each
                            // arc leaves and returns to A0 while s2 sweeps half a turn. The thin
                            // pass cuts the normal offset to 0.42.
                            for (int dzn = -1; dzn <= 1; dzn++)
                            { CxCurve(g, dzn == 0 ? amber : col2, dzA2 * 0.25, 2.3, 12, false, dzt => { double s2 = -1 * Math.PI + Math.Sin(clock * .02) * 0.05 - Math.PI * dzt, a = Math.Abs(dzt * 2 - 1), o = Math.Cos(a * Math.PI / 2), p = Math.Pow(dzt * 2 - 1, 2); return A0.X + Math.Cos(s2 + dzn * 0.55) * dzm * o * 0.55 + (-dzuy * dzs2 * 1.4) * (o * (0.5 + 0.4 * p)); }, dzt => { double s2 = -1 * Math.PI + Math.Sin(clock * .02) * 0.05 - Math.PI * dzt, a = Math.Abs(dzt * 2 - 1), o = Math.Cos(a * Math.PI / 2), p = Math.Pow(dzt * 2 - 1, 2); return A0.Y + Math.Sin(s2 + dzn * 0.55) * dzm * o * 0.55 + (dzux * dzs2 * 1.4) * (o * (0.5 + 0.4 * p)); });
                              CxCurve(g, dzn == 0 ? amber : col2, dzA2 * 0.85, 0.7, 12, false, dzt => { double s2 = -1 * Math.PI + Math.Sin(clock * .02) * 0.05 - Math.PI * dzt, a = Math.Abs(dzt * 2 - 1), o = Math.Cos(a * Math.PI / 2), p = Math.Pow(dzt * 2 - 1, 2); return A0.X + Math.Cos(s2 + dzn * 0.55) * dzm * o * 0.55 + (-dzuy * dzs2 * 1.4 * 0.42) * (o * (0.5 + 0.4 * p)); }, dzt => { double s2 = -1 * Math.PI + Math.Sin(clock * .02) * 0.05 - Math.PI * dzt, a = Math.Abs(dzt * 2 - 1), o = Math.Cos(a * Math.PI / 2), p = Math.Pow(dzt * 2 - 1, 2); return A0.Y + Math.Sin(s2 + dzn * 0.55) * dzm * o * 0.55 + (dzux * dzs2 * 1.4 * 0.42) * (o * (0.5 + 0.4 * p)); }); }
                            // Angle pointing from A0 away from its neighbour; the five blades fan
                            // around it.
                            double dzTang = Math.Atan2(-dzuy, -dzux);
                            for (int dzk = 0; dzk < 5; dzk++)
                            {
                                // Blades are 0.34 rad apart, spanning -0.68 to +0.68 rad. The
                                // middle one (dzk 2) is longer: 2.0 × dzs2 against 1.5 × dzs2.
                                double dza = dzTang + (dzk - 2) * 0.34, dzCa = Math.Cos(dza), dzSa = Math.Sin(dza);
                                double dzlen = dzs2 * (1.5 + (dzk == 2 ? 0.5 : 0)), dzbw = dzs2 * 0.26;
                                // The side point is halfway out and dzbw off the axis. With the
                                // mirrored point below, the two triangles from A0 to the tip form
                                // a diamond blade.
                                var dz1a = A0.X + dzCa * dzlen * 0.5 - dzSa * dzbw;
                                var dz1b = A0.Y + dzSa * dzlen * 0.5 + dzCa * dzbw;
                                var dzax = A0.X + dzCa * dzlen;
                                var dzay = A0.Y + dzSa * dzlen;
                                CxTri(g, col2, dzA2 * 0.18, A0.X, A0.Y, dz1a, dz1b, dzax, dzay);
                                dz1a = A0.X + dzCa * dzlen * 0.5 + dzSa * dzbw;
                                dz1b = A0.Y + dzSa * dzlen * 0.5 - dzCa * dzbw;
                                CxTri(g, col2, dzA2 * 0.18, A0.X, A0.Y, dz1a, dz1b, dzax, dzay);
                                // The first side point is recomputed because dz1a and dz1b were
                                // overwritten by the mirrored side; both edges then get a neon
                                // outline to the tip.
                                dz1a = A0.X + dzCa * dzlen * 0.5 - dzSa * dzbw;
                                dz1b = A0.Y + dzSa * dzlen * 0.5 + dzCa * dzbw;
                                CxNeon(g, col2, dzA2, 0.65, dz1a, dz1b, dzax, dzay);
                                var b2a = A0.X + dzCa * dzlen * 0.5 + dzSa * dzbw;
                                var b2b = A0.Y + dzSa * dzlen * 0.5 - dzCa * dzbw;
                                CxNeon(g, col2, dzA2, 0.65, b2a, b2b, dzax, dzay);
                            }
                            // A soft amber glow and a small bright centre mark the end point.
                            CxDisc(g, amber, dzA2 * 0.3, A0.X, A0.Y, dzs2 * 0.6);
                            CxDisc(g, amber, dzA2, A0.X, A0.Y, 1.1);
                        }
                        // The last pass, pair (1, 0), draws the figure at history[0] unless noHead
                        // is set; it comes after all segments, so it covers them.
                        if (i == 1 && !noHead)
                        {
                            // Heading blends two chords from history[0] back to indices 7 and 17
                            // (clamped), normalised and weighted 55/45, and only when both exceed
                            // 2 px. The ×20 makes the blend long enough to pass the 2 px check
                            // below unless the chords nearly cancel.
                            double dzux = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X, dzuy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                            double dzd1 = Math.Sqrt(dzux * dzux + dzuy * dzuy) + 1e-3;
                            double dzdx2 = history[0].P.X - history[Math.Min(history.Count - 1, 17)].P.X, dzdy2 = history[0].P.Y - history[Math.Min(history.Count - 1, 17)].P.Y;
                            double dzd2 = Math.Sqrt(dzdx2 * dzdx2 + dzdy2 * dzdy2) + 1e-3;
                            if (dzd1 > 2 && dzd2 > 2) { dzux = dzux / dzd1 * .55 + dzdx2 / dzd2 * .45; dzuy = dzuy / dzd1 * .55 + dzdy2 / dzd2 * .45; dzux *= 20.0; dzuy *= 20.0; }
                            double dzd3 = Math.Sqrt(dzux * dzux + dzuy * dzuy);
                            // Fallback when no heading is usable: the last segment, from
                            // history[1] to history[0].
                            if (dzd3 < 2) { dzux = B.X - A0.X; dzuy = B.Y - A0.Y; dzd3 = Math.Sqrt(dzux * dzux + dzuy * dzuy); }
                            dzd3 += 1e-3; dzux /= dzd3; dzuy /= dzd3; double dznx = -dzuy, dzny = dzux;
                            // dzs is the figure's unit length, and every body coordinate below is
                            // a multiple of it; Width 10 gives 9.5 × 1.55 ≈ 14.7 px.
                            double dzs = (Settings.Width * 0.45 + 5.0) * 1.55;
                            // dzpp cycles between 0 and 1 with a period of 2π / 0.0075 ≈ 838 ms
                            // and flexes the wings.
                            double dzpp = 0.5 + 0.5 * Math.Sin(clock * 0.0075), dzf2 = 0.5 + 0.5 * Math.Sin(clock * 0.0075 - 0.9);
                            double dzcx = history[0].P.X, dzcy = history[0].P.Y;
                            // Figure opacity reaches 1 once op ≥ 2/3.
                            double dzA3 = Math.Min(1.0, op * 1.5);
                            // bodyX and bodyY map body coordinates to screen: a runs along the
                            // heading, b along the normal, both in dzs units. Positive a is ahead
                            // of history[0] and negative a is behind it.
                            Func<double, double, double> bodyX = (a, b) => dzcx + dzux * dzs * a + dznx * dzs * b;
                            Func<double, double, double> bodyY = (a, b) => dzcy + dzuy * dzs * a + dzny * dzs * b;
                            // The ring centre sits 0.7 units behind the origin.
                            double dzrx = bodyX(-0.7, 0), dzry = bodyY(-0.7, 0);
                            CxRing(g, amber, dzA3 * 0.3, 0.7, dzrx, dzry, dzs * 1.75);
                            CxRing(g, col1, dzA3 * 0.16, 0.55, dzrx, dzry, dzs * 2.1);
                            // Two triangles rotate together, half a turn apart (phase π).
                            CxNeonPoly(g, col1, dzA3 * 0.20, 0.55, dzrx, dzry, 3, dzs * 1.7, -clock * 0.0012);
                            CxNeonPoly(g, amber, dzA3 * 0.14, 0.5, dzrx, dzry, 3, dzs * 1.7, -clock * 0.0012 + 3.1416);
                            // Twelve ticks 30° apart (0.5236 rad) turn slowly. Every third is
                            // longer, reaching 2.25 units, and carries a dot at 2.35.
                            for (int dzi = 0; dzi < 12; dzi++)
                            {
                                double dza = clock * 0.001 + dzi * 0.5236;
                                double dzr2 = dzi % 3 == 0 ? 2.25 : 1.95;
                                CxSeg(g, amber, dzA3 * 0.4, 0.55, dzrx + Math.Cos(dza) * dzs * 1.75, dzry + Math.Sin(dza) * dzs * 1.75, dzrx + Math.Cos(dza) * dzs * dzr2, dzry + Math.Sin(dza) * dzs * dzr2);
                                if (dzi % 3 == 0) CxDisc(g, amber, dzA3 * 0.6, dzrx + Math.Cos(dza) * dzs * 2.35, dzry + Math.Sin(dza) * dzs * 2.35, 0.7);
                            }
                            // Wing sweep direction starts as the chord from history[0] back to
                            // index 17. When that chord is under two units it is replaced by the
                            // reverse heading, then blended 30% chord with 70% reverse heading and
                            // normalised.
                            var dz2b = history[Math.Min(history.Count - 1, 17)].P;
                            double dzbx = dz2b.X - history[0].P.X, dzby = dz2b.Y - history[0].P.Y;
                            double dz2c = Math.Sqrt(dzbx * dzbx + dzby * dzby);
                            if (dz2c < dzs * 2) { dzbx = -dzux; dzby = -dzuy; dz2c = 1; }
                            dzbx /= dz2c; dzby /= dz2c; dzbx = dzbx * .3 - dzux * .7; dzby = dzby * .3 - dzuy * .7; dz2c = Math.Sqrt(dzbx * dzbx + dzby * dzby) + 1e-3; dzbx /= dz2c; dzby /= dz2c;
                            // dz0 is -1, then +1: one wing per side, mirrored across the heading.
                            for (int dz0 = -1; dz0 <= 1; dz0 += 2)
                            {
                                // The shoulder is 1.9 units behind the origin and 0.3 units to the
                                // side.
                                double dzsx = bodyX(-1.9, 0.3 * dz0), dzsy = bodyY(-1.9, 0.3 * dz0);
                                // tt sets the angle from the sweep direction toward this side,
                                // 0.12 + tt·(0.52 to 0.84) rad. ln is the length with a sine
                                // wobble, and bd is a time-varying bend. f is the fraction of the
                                // length, and the f² term bows the line sideways mostly near its
                                // far end.
                                Func<double, double, double> dzarmx = (tt, f) => { double an = 0.12 + tt * (0.52 + 0.32 * dzpp), ln = dzs * (3.5 + 2.0 * Math.Sin(tt * 2.4) + 0.9 * tt) * (0.85 + 0.15 * dzpp), bd = 0.1 + 0.16 * Math.Sin(clock * 0.006 - tt * 2.4); return dzsx + (dzbx * Math.Cos(an) + dznx * dz0 * Math.Sin(an)) * ln * f - (dzby * Math.Cos(an) + dzny * dz0 * Math.Sin(an)) * dz0 * ln * bd * f * f; };
                                Func<double, double, double> dzarmy = (tt, f) => { double an = 0.12 + tt * (0.52 + 0.32 * dzpp), ln = dzs * (3.5 + 2.0 * Math.Sin(tt * 2.4) + 0.9 * tt) * (0.85 + 0.15 * dzpp), bd = 0.1 + 0.16 * Math.Sin(clock * 0.006 - tt * 2.4); return dzsy + (dzby * Math.Cos(an) + dzny * dz0 * Math.Sin(an)) * ln * f + (dzbx * Math.Cos(an) + dznx * dz0 * Math.Sin(an)) * dz0 * ln * bd * f * f; };
                                // Wrist and elbow are points on these curves at partial length, f
                                // 0.42 and f 0.2.
                                double dzwx = dzarmx(1.12, 0.42), dzwy = dzarmy(1.12, 0.42);
                                double dztx = dzarmx(1.25, 0.2), dzty = dzarmy(1.25, 0.2);
                                // The trailing wing corner is 3.3 units along the sweep direction
                                // from the shoulder. The membrane curve runs shoulder, then wrist,
                                // then this corner.
                                double dza2x = dzsx + dzbx * dzs * 3.3 + dznx * dz0 * dzs * .2, dza2y = dzsy + dzby * dzs * 3.3 + dzny * dz0 * dzs * .2;
                                CxCurve(g, col2, dzA3 * 0.16, 2.1, 16, false, t => (1 - t) * (1 - t) * dzsx + 2 * (1 - t) * t * dzwx + t * t * dza2x, t => (1 - t) * (1 - t) * dzsy + 2 * (1 - t) * t * dzwy + t * t * dza2y);
                                // Four fingers sit at tt = 1, 0.73, 0.46 and 0.19. Each panel
                                // spans this finger tip to the next one, and the last panel ends
                                // at the trailing corner instead.
                                for (int sk = 0; sk < 4; sk++)
                                {
                                    double dztt = 1 - sk * .27, dztt2 = dztt - .27;
                                    Color dztw = Mix(col1, col2, sk / 3.0);
                                    double dztx2 = dzarmx(dztt, 1), dzty2 = dzarmy(dztt, 1);
                                    double dznx2 = sk < 3 ? dzarmx(dztt2, 1) : dza2x, dzny2 = sk < 3 ? dzarmy(dztt2, 1) : dza2y;
                                    double dzmx = (dztx2 + dznx2) * .5, dzmy = (dzty2 + dzny2) * .5;
                                    // dzt2 is the panel midpoint pulled 30% toward the wrist; it
                                    // splits the panel into two tinted triangles over an ink base.
                                    double dzt2x = dzmx + (dzwx - dzmx) * .3, dzt2y = dzmy + (dzwy - dzmy) * .3;
                                    CxTri(g, dztw, dzA3 * .13, dzwx, dzwy, dztx2, dzty2, dzt2x, dzt2y);
                                    CxTri(g, dztw, dzA3 * .13, dzwx, dzwy, dzt2x, dzt2y, dznx2, dzny2);
                                    CxTri(g, ink, dzA3 * .25, dzwx, dzwy, dztx2, dzty2, dznx2, dzny2);
                                    CxCurve(g, dztw, dzA3 * .25, 1.7999999999999998, 12, false, t => { double tt = t, t2 = Math.Pow(1 - tt, 2), u = 2 * (1 - tt) * tt, v = tt * tt, dzxx = dzwx * 0.3 + dzmx * 0.7; return dzsx * t2 + dzxx * u + dzt2x * v; }, t => { double tt = t, t2 = Math.Pow(1 - tt, 2), u = 2 * (1 - tt) * tt, v = tt * tt, dzxy = dzwy * 0.3 + dzmy * 0.7; return dzsy * t2 + dzxy * u + dzt2y * v; });
                                    CxCurve(g, Mix(dztw, Color.White, 0.2), dzA3 * .9, .7, 12, false, t => (1 - t) * (1 - t) * dzsx + 2 * (1 - t) * t * (dzsx * 0.7 + dzwx * .3) + t * t * (dzsx * .7 + dzt2x * .3), t => (1 - t) * (1 - t) * dzsy + 2 * (1 - t) * t * (dzsy * 0.7 + dzwy * .3) + t * t * (dzsy * .7 + dzt2y * .3));
                                    // Two fold lines cross the panel at 1/3 and 2/3, bowed toward
                                    // the wrist by sin(π·ft).
                                    for (int dzfn = 1; dzfn < 3; dzfn++)
                                    {
                                        var dzft = dzfn / 3.0; double dzfx = dztx2 + (dznx2 - dztx2) * dzft + (dzwx - dzmx) * .3 * Math.Sin(dzft * 3.1416), dzfy = dzty2 + (dzny2 - dzty2) * dzft + (dzwy - dzmy) * .3 * Math.Sin(dzft * 3.1416);
                                        CxCurve(g, dztw, dzA3 * .35, .42, 6, false, t => t * t * dztx2 + 2 * t * (1 - t) * (dzmx + (dzwx - dzmx) * 0.2) + (1 - t) * (1 - t) * dzfx, t => t * t * dzty2 + 2 * t * (1 - t) * (dzmy + (dzwy - dzmy) * 0.2) + (1 - t) * (1 - t) * dzfy);
                                    }
                                    CxNeon(g, dztw, dzA3, 1.05, dzwx, dzwy, dztx2, dzty2);
                                    CxSeg(g, Color.White, dzA3 * .6, .42, dzwx, dzwy, dztx2, dzty2);
                                    var dzpx = dzwx + (dztx2 - dzwx) * .55; var dzpy = dzwy + (dzty2 - dzwy) * .55;
                                    CxDisc(g, amber, dzA3 * .9, dzpx, dzpy, .75);
                                    var dzhx = dztx2 - dzwx; var dzhy = dzty2 - dzwy;
                                    var dzhl = Math.Sqrt(dzhx * dzhx + dzhy * dzhy) + 1e-3;
                                    // The claw's base is ±0.1 units across the wrist-to-tip line,
                                    // and its point is 0.35 units beyond the tip.
                                    CxNeonTri(g, amber, dzA3, 0.55, dztx2 - dzhy / dzhl * dzs * .1, dzty2 + dzhx / dzhl * dzs * .1, dztx2 + dzhy / dzhl * dzs * .1, dzty2 - dzhx / dzhl * dzs * .1, dztx2 + dzhx / dzhl * dzs * .35, dzty2 + dzhy / dzhl * dzs * .35);
                                    var dzsp = 0.6 + 0.4 * Math.Sin(clock * .01 + sk * 1.3);
                                    CxDisc(g, amber, dzA3 * .22 * dzsp, dztx2, dzty2, 2.4);
                                    // A white sparkle shows only while this sine exceeds 0.82, a
                                    // small part of each cycle, with the phase offset per finger
                                    // and per side.
                                    if (Math.Sin(clock * .004 + sk * 1.7 + dz0) > 0.82) CxStar4(g, Color.White, dzA3 * .9, dztx2, dzty2, 2.6, clock * .01);
                                    // A dot runs out from the tip and fades, restarting every
                                    // 1/0.0006 ≈ 1667 ms, with the fingers staggered by 0.37 of a
                                    // cycle.
                                    var dzt = (clock * 0.0006 + sk * .37) % 1;
                                    CxDisc(g, amber, dzA3 * (1 - dzt) * .8, dztx2 + dzhx / dzhl * dzs * dzt * 2.2, dzty2 + dzhy / dzhl * dzs * dzt * 2.2, 0.65);
                                }
                                // Arm bones run shoulder to elbow to wrist, drawn as a wide glow,
                                // then an ink core, then neon edges.
                                CxSeg(g, col1, dzA3 * .2, dzs * .45, dzsx, dzsy, dztx, dzty);
                                CxSeg(g, col1, dzA3 * .2, dzs * .35, dztx, dzty, dzwx, dzwy);
                                CxSeg(g, ink, dzA3 * .7, dzs * .22, dzsx, dzsy, dztx, dzty);
                                CxSeg(g, ink, dzA3 * .7, dzs * .17, dztx, dzty, dzwx, dzwy);
                                CxNeon(g, col1, dzA3, 1.15, dzsx, dzsy, dztx, dzty);
                                CxNeon(g, col1, dzA3, 1.1, dztx, dzty, dzwx, dzwy);
                                CxDisc(g, amber, dzA3, dztx, dzty, 1);
                                CxDisc(g, Color.White, dzA3, dzwx, dzwy, 1.15);
                                CxRing(g, amber, dzA3 * .8, .55, dzwx, dzwy, dzs * .22);
                                var dzhx2 = dzwx - dztx; var dzhy2 = dzwy - dzty;
                                var dzhl2 = Math.Sqrt(dzhx2 * dzhx2 + dzhy2 * dzhy2) + 1e-3;
                                // The thumb claw at the wrist points along the forearm and forward
                                // along the heading.
                                var dztrx = dzwx + dzhx2 / dzhl2 * dzs * .25 + dzux * dzs * .35; var dztry2 = dzwy + dzhy2 / dzhl2 * dzs * .25 + dzuy * dzs * .35;
                                CxNeonTri(g, amber, dzA3, 0.65, dzwx, dzwy, dztrx, dztry2, dzwx + dzux * dzs * .15, dzwy + dzuy * dzs * .15);
                                // soft dot path: start -> wrist mid -> end
                                double dzc1x = dzsx + (dztx - dzsx) * .3 + dzbx * dzs * 0.26, dzc1y = dzsy + (dzty - dzsy) * .3 + dzby * dzs * 0.26;
                                CxCurve(g, col2, dzA3 * .7, .65, 10, false, t => (1 - t) * (1 - t) * dzsx + 2 * (1 - t) * t * dzc1x + t * t * dzwx, t => (1 - t) * (1 - t) * dzsy + 2 * (1 - t) * t * dzc1y + t * t * dzwy);
                                // Faint membrane fill between the shoulder, the wrist and the
                                // trailing corner.
                                CxTri(g, col2, dzA3 * .1, dzsx, dzsy, dzwx, dzwy, dza2x, dza2y);
                            }
                            // The neck runs from 0.8 to 1.9 units behind the origin.
                            CxSeg(g, col1, dzA3 * .15, dzs * 1.3, bodyX(-0.8, 0), bodyY(-0.8, 0), bodyX(-1.9, 0), bodyY(-1.9, 0));
                            CxSeg(g, ink, dzA3 * .6, dzs * .75, bodyX(-0.8, 0), bodyY(-0.8, 0), bodyX(-1.9, 0), bodyY(-1.9, 0));
                            CxNeon(g, col1, dzA3, 0.85, bodyX(-0.8, 0.38), bodyY(-0.8, 0.38), bodyX(-2, 0.42), bodyY(-2, 0.42));
                            CxNeon(g, col1, dzA3, 0.85, bodyX(-0.8, -0.38), bodyY(-0.8, -0.38), bodyX(-2, -0.42), bodyY(-2, -0.42));
                            // curved spoon bocca: three overlapping layers with tinted tips
                            Func<int, Func<double, double>> lipX = sd => t => { double lx0 = bodyX(0.1, 0), lx1 = bodyX(1.625, 0), o = 2 * (1 - t) * t; return lx0 * (1 - t) * (1 - t) + (lx0 + lx1) / 2 * o + lx1 * t * t + dznx * dzs * 1.45 * sd * o; };
                            Func<int, Func<double, double>> lipY = sd => t => { double ly0 = bodyY(0.1, 0), ly1 = bodyY(1.625, 0), o = 2 * (1 - t) * t; return ly0 * (1 - t) * (1 - t) + (ly0 + ly1) / 2 * o + ly1 * t * t + dzny * dzs * 1.45 * sd * o; };
                            // sd takes +1, then -1, and layer dzl gives amber mix weights of 0,
                            // 0.5 and 1.
                            for (int dzside = 1; dzside >= -1; dzside -= 2)
                                for (int dzl = 0; dzl < 3; dzl++)
                                {
                                    CxCurve(g, Mix(col1, amber, dzl * 0.5), dzA3 * 0.22, 1.9, 12, false, lipX(dzside), lipY(dzside));
                                    CxCurve(g, Mix(col1, amber, dzl * 0.5), dzA3 * 0.85, 0.65, 12, false, lipX(dzside), lipY(dzside));
                                }
                            CxDisc(g, col1, dzA3 * .18, bodyX(0.1, 0), bodyY(0.1, 0), dzs * 1.15);
                            // Nine head outline points in body units. The first and last are the
                            // same snout tip (1.625, 0), so the eight edges close the shape.
                            double[] dzhA = { 1.625, 0.6875, -0.25, -1.1875, -1.3125, -1.1875, -0.25, 0.6875, 1.625 };
                            double[] dzhB = { 0, 0.525, 0.775, 0.44999999999999996, 0, -0.44999999999999996, -0.775, -0.525, 0 };
                            // The head is filled with an ink fan from the origin, then a col1 fan
                            // from (0.2, 0) that is stronger on the two wedges touching the snout
                            // (hk 0 and 7), then neon edges.
                            for (int hk = 0; hk < 8; hk++)
                                CxTri(g, ink, dzA3 * .85, bodyX(0, 0), bodyY(0, 0), bodyX(dzhA[hk], dzhB[hk]), bodyY(dzhA[hk], dzhB[hk]), bodyX(dzhA[hk + 1], dzhB[hk + 1]), bodyY(dzhA[hk + 1], dzhB[hk + 1]));
                            for (int hk = 0; hk < 8; hk++)
                                CxTri(g, col1, dzA3 * (hk == 0 || hk == 7 ? .22 : .1), bodyX(0.2, 0), bodyY(0.2, 0), bodyX(dzhA[hk], dzhB[hk]), bodyY(dzhA[hk], dzhB[hk]), bodyX(dzhA[hk + 1], dzhB[hk + 1]), bodyY(dzhA[hk + 1], dzhB[hk + 1]));
                            for (int hk = 0; hk < 8; hk++)
                                CxNeon(g, col1, dzA3, 1.1, bodyX(dzhA[hk], dzhB[hk]), bodyY(dzhA[hk], dzhB[hk]), bodyX(dzhA[hk + 1], dzhB[hk + 1]), bodyY(dzhA[hk + 1], dzhB[hk + 1]));
                            // Seven white ribs, stored as (a1, b1, a2, b2) rows, run from outline
                            // points to the centre axis; the first runs along the axis from the
                            // snout tip to (-1.3125, 0).
                            double[,] dzrib = { { 1.625, 0, -1.3125, 0 }, { 0.6875, 0.525, -0.25, 0 }, { 0.6875, -0.525, -0.25, 0 }, { -0.25, 0.775, -0.25, 0 }, { -0.25, -0.775, -0.25, 0 }, { -1.1875, 0.44999999999999996, -0.6875, 0 }, { -1.1875, -0.44999999999999996, -0.6875, 0 } };
                            for (int r = 0; r < 7; r++)
                                CxSeg(g, Color.White, dzA3 * .32, .42, bodyX(dzrib[r, 0], dzrib[r, 1]), bodyY(dzrib[r, 0], dzrib[r, 1]), bodyX(dzrib[r, 2], dzrib[r, 3]), bodyY(dzrib[r, 2], dzrib[r, 3]));
                            // The fin line for side sd runs from (-0.75, 0.52·sd) at t = 0 to (-3,
                            // 1.495·sd) at t = 1, the same endpoints as the first neon stroke
                            // below.
                            Func<int, Func<double, double>> finX = sd => t => bodyX(-0.75 - 2.25 * t, (0.52 + 0.975 * t) * sd);
                            Func<int, Func<double, double>> finY = sd => t => bodyY(-0.75 - 2.25 * t, (0.52 + 0.975 * t) * sd);
                            for (int dzside = 1; dzside >= -1; dzside -= 2)
                            {
                                CxNeon(g, amber, dzA3, 0.85, bodyX(-0.75, 0.52 * dzside), bodyY(-0.75, 0.52 * dzside), bodyX(-3, 1.4949999999999999 * dzside), bodyY(-3, 1.4949999999999999 * dzside));
                                // Spine spurs start on the fin line: (-1.8, 0.975) is its point at
                                // t ≈ 0.47, and (-2.475, 1.274) is close to its point at t ≈ 0.77.
                                CxNeon(g, amber, dzA3, 0.7, bodyX(-1.7999999999999998, 0.9750000000000001 * dzside), bodyY(-1.7999999999999998, 0.9750000000000001 * dzside), bodyX(-2.175, 1.7550000000000001 * dzside), bodyY(-2.175, 1.7550000000000001 * dzside));
                                CxNeon(g, amber, dzA3, 0.65, bodyX(-2.4749999999999996, 1.274 * dzside), bodyY(-2.4749999999999996, 1.274 * dzside), bodyX(-3.0749999999999997, 0.9099999999999999 * dzside), bodyY(-3.0749999999999997, 0.9099999999999999 * dzside));
                                CxDisc(g, Color.White, dzA3, bodyX(-3, 1.4949999999999999 * dzside), bodyY(-3, 1.4949999999999999 * dzside), 0.65);
                                CxDisc(g, Color.White, dzA3 * .8, bodyX(-2.175, 1.7550000000000001 * dzside), bodyY(-2.175, 1.7550000000000001 * dzside), 0.5);
                                CxCurve(g, amber, dzA3 * .8, .55, 14, false, finX(dzside), finY(dzside));
                                // The eye at (0.3, ±0.34) is a glow disc, an amber ellipse whose
                                // angle is the heading ± 0.25 rad, and a white highlight. The dot
                                // at (1.3, ±0.14) sits near the snout.
                                CxDisc(g, amber, dzA3 * .3, bodyX(0.3, 0.34 * dzside), bodyY(0.3, 0.34 * dzside), dzs * 0.3);
                                CxEllF(g, amber, dzA3, bodyX(0.3, 0.34 * dzside), bodyY(0.3, 0.34 * dzside), Math.Atan2(dzuy, dzux) + 0.25 * dzside, dzs * 0.24 + 0.3, dzs * 0.09 + 0.2);
                                CxDisc(g, Color.White, dzA3, bodyX(0.36, 0.34 * dzside), bodyY(0.36, 0.34 * dzside), dzs * 0.04 + 0.2);
                                CxDisc(g, Color.White, dzA3 * .7, bodyX(1.3, 0.14 * dzside), bodyY(1.3, 0.14 * dzside), dzs * 0.035 + 0.15);
                            }
                            // Each tooth row holds three a values; the five teeth are 0.24 units
                            // apart, from 1.45 back to 0.49. Each gill row holds three (a, b)
                            // vertices, with b mirrored per side.
                            double[,] dzteeth = { { 1.45, 1.33, 1.39 }, { 1.21, 1.0899999999999999, 1.15 }, { 0.97, 0.85, 0.9099999999999999 }, { 0.73, 0.61, 0.6699999999999999 }, { 0.49, 0.37, 0.43 } };
                            double[,] dzgill = { { -0.22999999999999998, 0.74, -0.47, 0.7178, -0.63, 1.04 }, { -0.5499999999999999, 0.62, -0.7899999999999999, 0.6013999999999999, -0.95, 0.9199999999999999 }, { -0.87, 0.5, -1.1099999999999999, 0.485, -1.27, 0.8 } };
                            for (int dzside = 1; dzside >= -1; dzside -= 2)
                            {
                                for (int dzk = 0; dzk < 5; dzk++)
                                    CxTri(g, Color.White, dzA3 * .85, bodyX(dzteeth[dzk, 0], 0.12 * dzside), bodyY(dzteeth[dzk, 0], 0.12 * dzside), bodyX(dzteeth[dzk, 1], 0.16 * dzside), bodyY(dzteeth[dzk, 1], 0.16 * dzside), bodyX(dzteeth[dzk, 2], 0.02 * dzside), bodyY(dzteeth[dzk, 2], 0.02 * dzside));
                                CxNeon(g, col1, dzA3 * .7, 0.55, bodyX(1.55, 0.1 * dzside), bodyY(1.55, 0.1 * dzside), bodyX(0.2, 0.42 * dzside), bodyY(0.2, 0.42 * dzside));
                                for (int dzk = 0; dzk < 3; dzk++)
                                    CxNeonTri(g, amber, dzA3, 0.55, bodyX(dzgill[dzk, 0], dzgill[dzk, 1] * dzside), bodyY(dzgill[dzk, 0], dzgill[dzk, 1] * dzside), bodyX(dzgill[dzk, 2], dzgill[dzk, 3] * dzside), bodyY(dzgill[dzk, 2], dzgill[dzk, 3] * dzside), bodyX(dzgill[dzk, 4], dzgill[dzk, 5] * dzside), bodyY(dzgill[dzk, 4], dzgill[dzk, 5] * dzside));
                                CxNeon(g, Mix(col1, amber, 0.5), dzA3 * .9, 0.55, bodyX(-1, 0.5 * dzside), bodyY(-1, 0.5 * dzside), bodyX(-1.5, 0.75 * dzside), bodyY(-1.5, 0.75 * dzside));
                                CxNeon(g, Mix(col1, amber, 0.5), dzA3 * .9, 0.55, bodyX(-1, 0.5 * dzside), bodyY(-1, 0.5 * dzside), bodyX(-1.65, 1.03 * dzside), bodyY(-1.65, 1.03 * dzside));
                                CxNeon(g, Mix(col1, amber, 0.5), dzA3 * .9, 0.55, bodyX(-1, 0.5 * dzside), bodyY(-1, 0.5 * dzside), bodyX(-1.8, 1.31 * dzside), bodyY(-1.8, 1.31 * dzside));
                                CxTri(g, col1, dzA3 * .2, bodyX(-1, 0.5 * dzside), bodyY(-1, 0.5 * dzside), bodyX(-1.5, 0.75 * dzside), bodyY(-1.5, 0.75 * dzside), bodyX(-1.8, 1.31 * dzside), bodyY(-1.8, 1.31 * dzside));
                                // The pupil is drawn after the amber eye at the same spot and
                                // angle, with its second radius larger than its first, the reverse
                                // of the eye's.
                                CxEllF(g, ink, dzA3, bodyX(0.3, 0.34 * dzside), bodyY(0.3, 0.34 * dzside), Math.Atan2(dzuy, dzux) + 0.25 * dzside, dzs * 0.035 + 0.12, dzs * 0.075 + 0.15);
                            }
                            // The core pulses between 0.2 and 1.0 with a period of 2π / 0.006 ≈
                            // 1047 ms.
                            var dzal = 0.6 + 0.4 * Math.Sin(clock * .006);
                            CxDisc(g, amber, dzA3 * .3 * dzal, bodyX(-0.4, 0), bodyY(-0.4, 0), dzs * 0.32);
                            CxNeonPoly(g, amber, dzA3, 0.65, bodyX(-0.4, 0), bodyY(-0.4, 0), 4, dzs * 0.17, Math.Atan2(dzuy, dzux));
                            CxDisc(g, Color.White, dzA3 * dzal, bodyX(-0.4, 0), bodyY(-0.4, 0), dzs * 0.06 + 0.25);
                            // Milliseconds since BreathClock, on the same scale as clock.
                            var dzaly = clock - BreathClock;
                            // The beam envelope rises over the first 70 ms, holds at 1 until 720
                            // ms, then falls to 0 at 1100 ms; before BreathClock it is 0. At 900
                            // ms it is (1100 - 900) / 380 ≈ 0.53.
                            var dzamp = Math.Min(1.0, Math.Max(0.0, dzaly) / 70.0) * Math.Max(0.0, Math.Min(1.0, (1100.0 - dzaly) / 380.0));
                            if (dzamp > 0.01)
                            {
                                // Beam length grows from 35% to full over the first 200 ms. Full
                                // length is 8.5 units, about 125 px for Width 10.
                                var dzwin = 0.35 + (0.65) * Math.Min(1.0, Math.Max(0.0, dzaly) / 200.0);
                                // The beam starts 1.7 units ahead, just past the snout tip at
                                // 1.625, and runs along the heading.
                                double dzmx = bodyX(1.7, 0), dzmy = bodyY(1.7, 0);
                                double dzux2 = dzux, dzuy2 = dzuy, dznx2 = dznx, dzny2 = dzny;
                                double dzampN = dzA3 * dzamp;
                                // Width flickers between 0.75 and 1 of its base.
                                double arm = 0.75 + 0.25 * Math.Sin(clock * 0.013);
                                double L = dzs * 8.5 * dzwin;
                                double apex_x = dzmx + dzux2 * L, apex_y = dzmy + dzuy2 * L;
                                double beamAng = Math.Atan2(dzuy2, dzux2);
                                // Four stacked strokes go from wide and faint down to a thin white
                                // core.
                                CxSeg(g, beam, dzampN * 0.08, dzs * 1.25 * arm, dzmx, dzmy, apex_x, apex_y);
                                CxSeg(g, beam, dzampN * 0.22, dzs * 0.55 * arm, dzmx, dzmy, apex_x, apex_y);
                                CxSeg(g, beamGlow, dzampN * 0.9, dzs * 0.24 * arm, dzmx, dzmy, apex_x, apex_y);
                                CxSeg(g, Color.White, dzampN, dzs * 0.08 + 0.3, dzmx, dzmy, apex_x, apex_y);
                                for (int S = 0; S < 2; S++)
                                {
                                    Color col = S == 0 ? beamGlow : beam;
                                    // The sway term is 0 at both ends and peaks mid-beam, where
                                    // 4(1-t)t is 1 at t = 0.5. The curve therefore stays pinned to
                                    // the mouth and the apex.
                                    CxCurve(g, col, dzampN * 0.85, 0.65, 34, false,
                                        t => { double sway = Math.Sin((clock - BreathClock) * 0.013 * 4.2) * 0.15; return dzmx + dzux2 * t * L + (dznx2 * sway * (dzs * 3.4)) * (4 * (1 - t) * t); },
                                        t => { double sway = Math.Sin((clock - BreathClock) * 0.013 * 4.2) * 0.15; return dzmy + dzuy2 * t * L + (dzny2 * sway * (dzs * 3.4)) * (4 * (1 - t) * t); });
                                }
                                for (int K = 0; K < 4; K++)
                                {
                                    // Four pulses, a quarter cycle apart, travel from mouth to
                                    // apex every 1/0.0022 ≈ 455 ms, growing and fading as they go.
                                    double mph = (clock * 0.0022 + K * 0.25) % 1.0;
                                    CxEllS(g, beamGlow, dzampN * (1 - mph * 0.6), 0.7, dzmx + dzux2 * L * mph, dzmy + dzuy2 * L * mph, beamAng, dzs * 0.12, dzs * (0.35 + 0.35 * mph));
                                }
                                // The hexagon and triangle at the mouth turn in opposite
                                // directions.
                                CxNeonPoly(g, beamGlow, dzampN, 0.7, dzmx, dzmy, 6, dzs * 0.45, clock * 0.004);
                                CxNeonPoly(g, beam, dzampN * 0.8, 0.55, dzmx, dzmy, 3, dzs * 0.62, -clock * 0.003);
                                CxDisc(g, beam, dzampN * 0.3, dzmx, dzmy, dzs * 0.5);
                                CxDisc(g, Color.White, dzampN, dzmx, dzmy, dzs * 0.15 + 0.4);
                                // The apex ring expands and fades every 1/0.003 ≈ 333 ms.
                                double bph = (clock * 0.003) % 1.0;
                                CxRing(g, beamGlow, dzampN * (1 - bph), 0.7, apex_x, apex_y, dzs * (0.3 + bph * 1.4));
                                CxDisc(g, beam, dzampN * 0.3, apex_x, apex_y, dzs * 0.8);
                                CxNeonPoly(g, beamGlow, dzampN * 0.9, 0.65, apex_x, apex_y, 4, dzs * 0.55, -clock * 0.005);
                                CxStar4(g, Color.White, dzampN, apex_x, apex_y, dzs * 0.6 * arm, clock * 0.006);
                                // Six sparks 60° apart (1.0472 rad) rotate around the apex. Their
                                // length comes from Hh of the spark index and a key that steps
                                // once every 50 ms of clock.
                                for (int P = 0; P < 6; P++)
                                {
                                    double pang = P * 1.0472 + clock * 0.002;
                                    double pr = dzs * (0.4 + 0.7 * Hh(P, Math.Floor(clock * 0.02)));
                                    CxSeg(g, beamGlow, dzampN * 0.85, 0.55, apex_x + Math.Cos(pang) * dzs * 0.35, apex_y + Math.Sin(pang) * dzs * 0.35, apex_x + Math.Cos(pang) * (dzs * 0.35 + pr), apex_y + Math.Sin(pang) * (dzs * 0.35 + pr));
                                }
                            }
                        }
                        // All dvoid drawing for this pair is done.
                        break;
                        }
                }
            }
        }
    }
}
