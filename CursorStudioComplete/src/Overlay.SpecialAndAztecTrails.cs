/*
 * Paints the line-style cursor trail for one frame onto a Graphics surface, from a list of points
 * that each carry a timestamp and a counter N. DrawTrailList_1 walks the list in pairs from its
 * last entry down to index 1 and turns each pair's age into a fade and an alpha-like weight a0.
 * For the dashed styles it drops pairs by N, then passes each surviving pair to one switch case
 * per named style. Each case builds its shapes from the pair's endpoints, their unit direction and
 * perpendicular, a0, Settings.Width and the elapsed time nowMs, through the Cx drawing helpers.
 * Heads are drawn at index 0 when i reaches 1, and the aztserpent style also adds a tail at the
 * far end; the method writes no fields and reads trArc, noHead, headPass, lowDetail and born.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        // ------------------------------------------------------------ trail
        private void DrawTrailList_1(Graphics g, List<PointAge> history)
        {
            double weird = TrailBack(Settings.Shape);
            string trail = Settings.Trail;
            // At least two points are needed because every step draws between a pair. Particle
            // styles, as judged by IsParticleTrail, and "none" leave here before any drawing, so
            // this method only ever handles line-style trails.
            if (trail == "none" || IsParticleTrail(trail) || history.Count < 2) return;
            // A raw Stopwatch tick count. Point ages below are measured against it, so each
            // PointAge.Time must be in the same Stopwatch tick units or the fade will be wrong.
            Int64 nowQ = Stopwatch.GetTimestamp();
            // Wall-clock milliseconds since born. This drives every animation phase (flicker,
            // spin, hue drift), while point ages use the tick clock above, so animations keep
            // moving even when the cursor stands still.
            double nowMs = (DateTime.UtcNow - born).TotalMilliseconds;
            // Lifetime in milliseconds after which a segment is fully faded. For example, with
            // Length 10 and a TrailMul result of 1 the life is (120 + 140) * 1 = 260 ms, so a
            // point 130 ms old gets fade 0.5.
            double life = (120.0 + Settings.Length * 14.0) * TrailMul(trail);
            // Both settings are stored as percentages, so 75 becomes 0.75. op caps the weight a0
            // of every shape, and glow scales only the shared glow pass before the switch.
            double op = Settings.TrailOpacity / 100.0;
            double glow = Settings.Glow / 100.0;
            double baseHue = Settings.TrailColor.GetHue();
            double cycTime = Settings.Cycle ? nowMs * Settings.ColorSpeed / 900.0 : 0;
            double colorSpeed = Settings.ColorSpeed / 100.0;
            double flames = Settings.EffSpeed();
            // Both style colours are computed once per call from nowMs and reused for every
            // segment, so all parts of one frame share the same colours, whatever their age.
            Color cb = CycCol(Settings.TrailColor, nowMs);
            Color cb2 = CycCol(Settings.TrailColor2, nowMs);
            // Runs from the last entry toward index 0, with a as the entry at i and b as its
            // neighbour at i - 1. The pieces at index 0, where every head block is anchored, are
            // therefore painted last and land on top of the older body.
            for (int i = history.Count - 1; i > 0; i--)
            {
                PointAge a = history[i];
                PointAge b = history[i - 1];
                // Age of b in milliseconds: the tick difference times 1000 over
                // Stopwatch.Frequency. With a 10 MHz frequency, a difference of 1,300,000 ticks is
                // 130 ms.
                double age = (nowQ - b.Time) * 1000.0 / Stopwatch.Frequency;
                double fade = 1.0 - age / life;
                // Segments whose age has reached life are skipped, not stopped at, so later,
                // younger pairs in the loop are still drawn even after an old one is passed over.
                if (fade <= 0) continue;
                // Keeps N in runs of three and skips the next three: N = 0 to 2 are drawn, N = 3
                // to 5 are dropped, N = 6 to 8 are drawn again. No switch case matches "dash", so
                // here only the glow pass draws it.
                if (trail == "dash" && (b.N / 3) % 2 == 1) continue;
                // Keeps one entry in four (N = 0, 4, 8, ...). Like dash, it has no case below, so
                // only the glow pass draws anything for it in this method.
                if (trail == "echo" && b.N % 4 != 0) continue;
                // Keeps every even N, giving gaps of one entry between beads. Only the glow pass
                // draws for this style here.
                if (trail == "beads" && b.N % 2 != 0) continue;
                // Footprints and stitch both keep N divisible by 3, so their spacing is the same;
                // in this method only the glow pass draws them.
                if (trail == "footprints" && b.N % 3 != 0) continue;
                if (trail == "stitch" && (b.N % 3 != 0)) continue;
                // Of every six entries, only N % 6 = 3 and 5 survive, so the pattern is two single
                // entries one apart followed by a gap of four.
                if (trail == "morse" && (b.N % 6 != 3 && b.N % 6 != 5)) continue;
                // Width shrinks with fade but never drops below 0.6. In this method it only sizes
                // the glow pass, while the styles in the switch take their sizes from
                // Settings.Width directly.
                double w = Math.Max(0.6, Settings.Width * fade);
                // a0 stays at op while fade is above 1 / 1.2 ≈ 0.833, then falls linearly to 0. At
                // fade 0.5 and op 1 it is 0.6. Because op is folded in, every size below that
                // grows with 1 - a0 also grows when TrailOpacity is lowered.
                double a0 = op * Math.Min(1.0, fade * 1.2);
                double x1 = a.P.X, y1 = a.P.Y, x2 = b.P.X, y2 = b.P.Y;
                // Default colour for the shared glow pass. The rainbow and gradient styles replace
                // it per segment; the style cases below use cb and cb2 directly instead of c.
                Color c = cb;
                // The hue moves with time and steps by 5 per N. For example, with ColorSpeed 100
                // (colorSpeed 1), nowMs 600 and N = 4, the hue argument is 600 / 6 + 20 = 120.
                if (trail == "rainbow") c = Hsl((nowMs * colorSpeed / 6.0) + b.N * 5, 0.9, 0.62);
                else if (trail == "gradient") c = Mix(cb, cb2, 1.0 - fade);
                // Shared under-glow drawn for every style except comet, and skipped entirely when
                // lowDetail is set. Its width is w * 2.8 + 2, so w = 4 gives 13.2, and its weight
                // is a0 * glow * 0.4.
                if (glow > 0 && trail != "comet" && !lowDetail) Seg(g, c, a0 * glow * 0.4, w * 2.8 + 2, x1, y1, x2, y2);

                // Styles without a case here, such as dash or echo, get no drawing from this
                // switch and rely only on the glow pass above.
                switch (trail)
                {
                    case "starsaber":
                        {
                            // The 0.001 added to the length avoids division by zero when two
                            // points coincide. (px, py) is then the unit perpendicular to the
                            // segment, used here only to push sparks sideways.
                            double ax = x2 - x1, ay = y2 - y1;
                            double alen = Math.Sqrt(ax * ax + ay * ay) + 0.001;
                            double px = -ay / alen, py = ax / alen;
                            // Flicker factor between 0.76 and 1.0. Its phase shifts by 0.7 per N,
                            // so neighbouring segments flicker out of step.
                            double flick2 = 0.88 + 0.12 * Math.Sin(nowMs * 0.09 + b.N * 0.7);
                            // Blade radius; with Width 10 it is 11 times the flicker, between 8.36
                            // and 11.
                            double R = (Settings.Width * 0.9 + 2) * flick2;
                            // The five calls draw the same segment in layers, from a wide, faint
                            // pass at R * 5 with a0 * 0.10 down to a thin white core at R * 0.35
                            // with full a0. The core width is floored at 0.8 and the next layer at
                            // 1.0 so they stay visible when R is small.
                            CxSeg(g, cb, a0 * 0.10, R * 5.0, x1, y1, x2, y2);
                            CxSeg(g, cb, a0 * 0.22, R * 3.2, x1, y1, x2, y2);
                            CxSeg(g, cb, a0 * 0.60, R * 1.8, x1, y1, x2, y2);
                            CxSeg(g, Mix(Color.White, cb, 0.15), a0 * 0.95, Math.Max(1.0, R * 0.75), x1, y1, x2, y2);
                            CxSeg(g, Color.White, a0 * 1.00, Math.Max(0.8, R * 0.35), x1, y1, x2, y2);
                            // Every ninth entry throws a spark from x2 along the perpendicular.
                            // sin(N * 1.7) picks its side and length up to R * 2.6, and a white
                            // dot is placed at the tip.
                            if (b.N % 9 == 0)
                            {
                                double sx = x2 + px * R * 2.6 * Math.Sin(b.N * 1.7);
                                double sy = y2 + py * R * 2.6 * Math.Sin(b.N * 1.7);
                                CxSeg(g, cb2, a0 * 0.8, 0.9, x2, y2, sx, sy);
                                CxDisc(g, Color.White, a0, sx, sy, 1.1);
                            }
                            // The head belongs to the last pair drawn (i == 1), whose x2, y2 is
                            // history[0]. It is skipped when noHead is set.
                            if (i == 1 && !noHead)
                            {
                                CxDisc(g, cb, a0 * 0.25, x2, y2, R * 3.5);
                                CxDisc(g, cb, a0 * 0.50, x2, y2, R * 1.8);
                                CxDisc(g, Color.White, a0 * 1.00, x2, y2, R * 0.8);
                            }
                        }
                        break;
                    case "halorings":
                        {
                            // Only every fourth entry spawns a ring. Other entries draw nothing in
                            // this case except the head.
                            if (b.N % 4 == 0)
                            {
                                // t = 1 - a0 grows as the segment ages, so the ring widens. With
                                // Width 10, rr is 11 * 0.5 = 5.5 at a0 = 1 and 11 * 1.6 = 17.6 at
                                // a0 = 0.5.
                                double t = 1.0 - a0;
                                double rr = (Settings.Width * 0.7 + 4) * (0.5 + t * 2.2);
                                // Hue steps by 11 per N and drifts by 0.03 per millisecond. The %
                                // 360 keeps it within the colour wheel.
                                Color col = Hsv((b.N * 11 + nowMs * 0.03) % 360.0, 0.75, 1.0);
                                // Wide, faint outer ring, then a sharper ring at the same radius,
                                // then a white inner ring at 0.72 of the radius.
                                CxRing(g, col, a0 * 0.25, 5, x2, y2, rr);
                                CxRing(g, col, a0 * 0.95, 1.7, x2, y2, rr);
                                CxRing(g, Color.White, a0 * 0.5, 0.8, x2, y2, rr * 0.72);
                                for (int k2 = 0; k2 < 3; k2++)
                                {
                                    // 2.094 rad is about 120°, so the three dots sit a third of a
                                    // turn apart. Even k2 orbit one way and k2 = 1 the other,
                                    // offset by N so rings do not line up.
                                    double ang = nowMs * 0.004 * (k2 % 2 == 0 ? 1 : -1) + b.N + k2 * 2.094;
                                    CxDisc(g, Color.White, a0, x2 + Math.Cos(ang) * rr, y2 + Math.Sin(ang) * rr, 1.3);
                                }
                            }
                            if (i == 1 && !noHead)
                            {
                                CxDisc(g, cb, a0 * 0.3, x2, y2, Settings.Width * 0.9 + 4);
                                CxDisc(g, Color.White, a0, x2, y2, Settings.Width * 0.3 + 1.5);
                            }
                        }
                        break;
                    case "warpstars":
                        {
                            double dx = x2 - x1, dy = y2 - y1;
                            double dlen = Math.Sqrt(dx * dx + dy * dy) + 0.001;
                            // (tx, ty) is the unit tangent and (nx, ny) the unit normal. The 0.001
                            // keeps the division finite when the two points coincide.
                            double tx = dx / dlen, ty = dy / dlen;
                            double nx = -ty, ny = tx;
                            double t = 1.0 - a0;
                            for (int k2 = 0; k2 < 3; k2++)
                            {
                                // Each of the three streaks is shifted sideways by a pseudo-random
                                // amount in ±(2 * Width + 12), fixed per N and k2, so a given
                                // entry keeps its streaks in place from frame to frame.
                                double amp = Math.Sin(b.N * 2.7 + k2 * 4.1) * (Settings.Width * 2 + 12);
                                // Streak length grows as the segment ages: with Width 10 it is 18
                                // * 0.4 = 7.2 when fresh and 18 * 1.9 = 34.2 at a0 = 0.5.
                                double startR = (6 + Settings.Width * 1.2) * (0.4 + t * 3);
                                double ax2 = x2 + nx * amp, ay2 = y2 + ny * amp;
                                double bx = ax2 - tx * startR, by = ay2 - ty * startR;
                                Color col = k2 == 0 ? cb : (k2 == 1 ? cb2 : Color.White);
                                CxSeg(g, col, a0 * 0.25, 3.2, ax2, ay2, bx, by);
                                CxSeg(g, col, a0 * 0.85, 1.2, ax2, ay2, ax2 - tx * startR * 1.3, ay2 - ty * startR * 1.3);
                                CxDisc(g, Color.White, a0, ax2, ay2, 1.2);
                            }
                            if (i == 1 && !noHead)
                            {
                                CxDisc(g, cb, a0 * 0.25, x2, y2, Settings.Width * 1.4 + 7);
                                CxRing(g, cb2, a0 * 0.7, 1.3, x2, y2, Settings.Width * 0.8 + 5);
                                CxDisc(g, Color.White, a0, x2, y2, Settings.Width * 0.3 + 1.6);
                            }
                        }
                        break;
                    case "plasmaarc":
                        {
                            double ax = x2 - x1, ay = y2 - y1;
                            double alen = Math.Sqrt(ax * ax + ay * ay) + 0.001;
                            double px = -ay / alen, py = ax / alen;
                            // Sideways bend of the arc's midpoint, oscillating in time and with a
                            // phase of 2.1 per N. Both halves of the neon arc meet at (mx, my).
                            double bow = (Settings.Width * 0.6 + 3) * Math.Sin(nowMs * 0.05 + b.N * 2.1);
                            double mx = (x1 + x2) / 2 + px * bow, my = (y1 + y2) / 2 + py * bow;
                            CxNeon(g, cb, a0, 1.5, x1, y1, mx, my);
                            CxNeon(g, cb, a0, 1.5, mx, my, x2, y2);
                            // A second, thinner arc in cb2 with its own speed and phase, so the
                            // two arcs cross and separate.
                            double bow2 = (Settings.Width * 0.8 + 4) * Math.Sin(nowMs * 0.07 + b.N * 3.3 + 1);
                            double mx2 = (x1 + x2) / 2 + px * bow2, my2 = (y1 + y2) / 2 + py * bow2;
                            CxSeg(g, cb2, a0 * 0.7, 1.1, x1, y1, mx2, my2);
                            CxSeg(g, cb2, a0 * 0.7, 1.1, mx2, my2, x2, y2);
                            if (b.N % 7 == 0)
                            {
                                // Side spark on every seventh entry. Its reach scales with a0, so
                                // it shrinks as the segment fades; it is drawn as two joined
                                // pieces, the second bent by the perpendicular.
                                double ramp = (Settings.Width * 1.2 + 6) * a0;
                                double spx = mx + px * ramp * Math.Sin(b.N), spy = my + py * ramp * Math.Sin(b.N);
                                CxSeg(g, cb2, a0 * 0.8, 0.9, mx, my, spx, spy);
                                CxSeg(g, cb2, a0 * 0.6, 0.7, spx, spy, spx + (spx - mx) * 0.5 + py * ramp * 0.3, spy + (spy - my) * 0.5 - px * ramp * 0.3);
                            }
                            if (b.N % 11 == 0)
                            {
                                CxStar4(g, Color.White, a0, x2, y2, 3 + Settings.Width * 0.35, nowMs * 0.01);
                            }
                            if (i == 1 && !noHead)
                            {
                                CxDisc(g, cb, a0 * 0.4, x2, y2, Settings.Width * 0.9 + 4);
                                // The ring radius pulses by ±1 px with time around Width * 0.6 +
                                // 3.5.
                                CxRing(g, cb2, a0 * 0.8, 1.2, x2, y2, Settings.Width * 0.6 + 3.5 + Math.Sin(nowMs * 0.05) * 1);
                                CxDisc(g, Color.White, a0, x2, y2, Settings.Width * 0.3 + 1.5);
                            }
                        }
                        break;
                    case "nebulacloud":
                        {
                            double t = 1.0 - a0;
                            // Cloud radius grows with age: with Width 10 it is 20 * 0.6 = 12 when
                            // fresh and 20 * 1.4 = 28 at a0 = 0.5.
                            double nr = (Settings.Width * 1.2 + 8) * (0.6 + t * 1.6);
                            // Every third entry adds three soft puffs with very low weights (0.05
                            // to 0.12). Their mix of cb and cb2 is set by sin(N * 0.31), so colour
                            // varies along the trail.
                            if (b.N % 3 == 0)
                            {
                                Color col = Mix(cb, cb2, (Math.Sin(b.N * 0.31) + 1) / 2);
                                CxDisc(g, col, a0 * 0.05, x2 + Math.Sin(b.N * 1.3) * nr * 0.4, y2 + Math.Cos(b.N * 1.7) * nr * 0.4, nr * 1.5);
                                CxDisc(g, col, a0 * 0.09, x2, y2, nr * 0.95);
                                CxDisc(g, Mix(col, Color.White, 0.35), a0 * 0.12, x2 + Math.Cos(b.N) * nr * 0.3, y2 + Math.Sin(b.N) * nr * 0.3, nr * 0.45);
                            }
                            // Every seventh entry lays a near-black band across the cloud, tilted
                            // by sin(N), as a dark streak.
                            if (b.N % 7 == 0)
                            {
                                CxSeg(g, Color.FromArgb(12, 10, 24), a0 * 0.18, nr * 0.22, x2 - nr * 0.6, y2 + Math.Sin(b.N) * nr * 0.3, x2 + nr * 0.6, y2 - Math.Sin(b.N) * nr * 0.3);
                            }
                            // Even entries add a twinkling white dot whose brightness cycles
                            // between 0 and full. Entries divisible by 10 are always even, so they
                            // also get a four-point star at that spot.
                            if (b.N % 2 == 0)
                            {
                                double sx = x2 + Math.Sin(b.N * 2.7) * nr * 1.2;
                                double sy = y2 + Math.Cos(b.N * 3.1) * nr * 1.2;
                                double tw = 0.5 + 0.5 * Math.Sin(nowMs * 0.01 + b.N);
                                CxDisc(g, Color.White, a0 * tw, sx, sy, 1.0);
                                if (b.N % 10 == 0) CxStar4(g, Color.White, a0 * tw, sx, sy, 3.6, 0);
                            }
                            if (i == 1 && !noHead)
                            {
                                CxDisc(g, cb, a0 * 0.3, x2, y2, Settings.Width * 1.2 + 6);
                                CxDisc(g, Color.White, a0, x2, y2, Settings.Width * 0.3 + 1.5);
                                CxStar4(g, Color.White, a0 * 0.8, x2, y2, Settings.Width * 0.8 + 5, nowMs * 0.003);
                            }
                        }
                        break;
                    case "solarsystem":
                        {
                            // A faint cb2 line joins the points; every fourth entry adds a white
                            // dust dot offset by up to Width + 3.
                            CxSeg(g, cb2, a0 * 0.14, Settings.Width * 0.5 + 2, x1, y1, x2, y2);
                            if (b.N % 4 == 0)
                                CxDisc(g, Color.White, a0 * 0.6, x2 + Math.Sin(b.N * 1.9) * (Settings.Width + 3), y2 + Math.Cos(b.N * 2.2) * (Settings.Width + 3), 0.8);
                            if (i == 1 && !noHead)
                            {
                                // The orbits are tilted by -0.3 rad. oax and ox are the cosine and
                                // sine of that tilt, used below to rotate orbit points.
                                double tilt = -0.3;
                                double oax = Math.Cos(tilt), ox = Math.Sin(tilt);
                                // The sun is three stacked discs in fixed warm colours, shrinking
                                // in size as their weight rises, topped by a slowly turning
                                // four-point star.
                                CxDisc(g, Color.FromArgb(255, 140, 40), a0 * 0.12, x2, y2, 16 + Settings.Width * 1.0);
                                CxDisc(g, Color.FromArgb(255, 180, 60), a0 * 0.30, x2, y2, 10 + Settings.Width * 0.6);
                                CxDisc(g, Color.FromArgb(255, 225, 120), a0 * 1.00, x2, y2, 5.5 + Settings.Width * 0.3);
                                CxStar4(g, Color.FromArgb(255, 240, 180), a0 * 0.80, x2, y2, 11 + Settings.Width * 0.6, nowMs * 0.001);
                                for (int p = 0; p < 3; p++)
                                {
                                    // Orbit radii grow with p: with Width 10 they are 23, 37 and
                                    // 51 px. rm = 0.42 * rad is the short axis of each ellipse.
                                    double rad = (13 + p * 9) * 1.0 + Settings.Width * (1.0 + p * 0.5);
                                    double rm = rad * 0.42;
                                    CxEllS(g, Color.White, a0 * 0.22, 0.8, x2, y2, tilt, rad, rm);
                                    // Angular speed is 0.002 * (3 - p) rad per ms, so the inner
                                    // planet is three times as fast as the outer one. The p * 2.1
                                    // term spreads their starting angles.
                                    double ang = nowMs * 0.002 * (3 - p) + p * 2.1;
                                    double cs = Math.Cos(ang), sn = Math.Sin(ang);
                                    // Rotates the ellipse point (cs * rad, sn * rm) by the tilt
                                    // with the standard 2D rotation, so each planet stays on the
                                    // ellipse drawn by CxEllS with the same tilt.
                                    double px = x2 + cs * rad * oax - sn * rm * ox;
                                    double py = y2 + cs * rad * ox + sn * rm * oax;
                                    Color col = p == 0 ? Color.FromArgb(147, 197, 253) : (p == 1 ? Color.FromArgb(248, 113, 113) : Color.FromArgb(253, 224, 71));
                                    CxDisc(g, col, a0 * 0.3, px, py, (3 + p) * 1.0 + 1);
                                    CxDisc(g, col, a0 * 1.0, px, py, (1.6 + p * 0.6) * 1.0 + 0.5);
                                    CxDisc(g, Color.White, a0 * 0.6, px - 0.5, py - 0.5, 0.8);
                                    // Only the outermost planet gets a small ring, an ellipse at a
                                    // fixed angle of 0.4 rad.
                                    if (p == 2) CxEllS(g, Color.FromArgb(253, 230, 138), a0 * 0.85, 0.7, px, py, 0.4, 4.8, 1.6);
                                }
                            }
                        }
                        break;
                    case "lightningdash":
                        {
                            double dx = x2 - x1, dy = y2 - y1;
                            double dlen = Math.Sqrt(dx * dx + dy * dy) + 0.001;
                            double tx = dx / dlen, ty = dy / dlen;
                            double px = -ty, py = tx;
                            for (int k2 = -1; k2 <= 1; k2++)
                            {
                                // Exactly one of the three lanes fires per entry. N % 3 = 0 picks
                                // k2 = 0, N % 3 = 1 picks k2 = 1 (1 + 2 + 3 = 6), and N % 3 = 2
                                // picks k2 = -1 (2 - 2 + 3 = 3). The +3 keeps the sum non-negative
                                // for k2 = -1 when N is 0 or 1.
                                if ((b.N + k2 * 2 + 3) % 3 != 0) continue;
                                double amp = k2 * (Settings.Width * 1.3 + 7);
                                // The streak length grows as a0 falls: with Width 10 it is 18 when
                                // fresh and 40.5 at a0 = 0.5.
                                double jag = (8 + Settings.Width) * (1.0 + (1.0 - a0) * 2.5);
                                CxSeg(g, Color.White, a0 * 0.45, 1.1, x2 + px * amp, y2 + py * amp, x2 + px * amp - tx * jag, y2 + py * amp - ty * jag);
                            }
                            // Zigzag offset. Its sign flips with the parity of N, and it shrinks
                            // with a0, so the bolt flattens as it fades. The start is pushed one
                            // way and the end the other, making each piece a diagonal.
                            double sa = (Settings.Width * 0.7 + 4) * (b.N % 2 == 0 ? 1 : -1) * a0;
                            CxSeg(g, cb, a0 * 0.25, 5 + Settings.Width * 0.6, x1 - px * sa, y1 - py * sa, x2 + px * sa, y2 + py * sa);
                            CxNeon(g, cb, a0, 1.7, x1 - px * sa, y1 - py * sa, x2 + px * sa, y2 + py * sa);
                            if (b.N % 8 == 0) CxStar4(g, cb2, a0, x2 + px * sa * 1.5, y2 + py * sa * 1.5, 4 + Settings.Width * 0.4, nowMs * 0.02);
                            if (b.N % 5 == 0) CxDisc(g, Color.White, a0, x2 - px * sa * 1.6, y2 - py * sa * 1.6, 1.2);
                            if (i == 1 && !noHead)
                            {
                                CxDisc(g, cb, a0 * 0.4, x2, y2, Settings.Width + 6);
                                CxDisc(g, Color.White, a0, x2, y2, Settings.Width * 0.3 + 1.6);
                            }
                        }
                        break;
                    case "prismtrail":
                        {
                            double dx = x2 - x1, dy = y2 - y1;
                            double dlen = Math.Sqrt(dx * dx + dy * dy) + 0.001;
                            double px = -dy / dlen, py = dx / dlen;
                            // Band spacing grows with age. With Width 10 it is 0.9 when fresh and
                            // 0.9 + 5.6 * 0.5 = 3.7 at a0 = 0.5.
                            double spread = 0.4 + Settings.Width * 0.05 + (1.0 - a0) * (2.4 + Settings.Width * 0.32);
                            // The start end uses a spacing 4% larger, so the bands fan out
                            // slightly toward x1.
                            double dspread = spread * 1.04;
                            for (int k = 0; k < 7; k++)
                            {
                                // Seven hues 46° apart, from 0 to 276. Offsets (k - 3) * spread
                                // centre the fan on the path, with k = 3 on the line itself.
                                Color col = Hsv(k * 46, 0.85, 1.0);
                                double o1 = (k - 3) * spread;
                                double o2 = (k - 3) * dspread;
                                CxSeg(g, col, a0 * 0.22, spread * 1.9 + 0.8, x1 + px * o2, y1 + py * o2, x2 + px * o1, y2 + py * o1);
                                CxSeg(g, col, a0 * 1.0, spread * 0.75 + 0.45, x1 + px * o2, y1 + py * o2, x2 + px * o1, y2 + py * o1);
                            }
                            // White core only on the freshest part. Its weight (a0 - 0.82) * 5
                            // rises from 0 at a0 = 0.82 to 0.9 at a0 = 1.
                            if (a0 > 0.82) CxSeg(g, Color.White, (a0 - 0.82) * 5, 0.8 + Settings.Width * 0.1, x1, y1, x2, y2);
                            if (b.N % 9 == 0)
                            {
                                // The floored value is used in place of the loop's band index k,
                                // placing the glint on one of the band offsets at x2.
                                double k = Math.Floor(Hh(b.N, 5) * 7);
                                CxStar4(g, Color.White, a0 * (0.5 + 0.5 * Math.Sin(nowMs * 0.02 + b.N)), x2 + px * (k - 3) * spread, y2 + py * (k - 3) * spread, 3.4, 0.785);
                            }
                            if (b.N % 14 == 7) CxDisc(g, Hsv(b.N * 37, 0.5, 1.0), a0 * 0.6, x2 + px * spread * 5, y2 + py * spread * 5, 1.0);
                        }
                        break;
                    case "slicetrail":
                        {
                            double dx = x2 - x1, dy = y2 - y1;
                            double dlen = Math.Sqrt(dx * dx + dy * dy) + 0.001;
                            double px = -dy / dlen, py = dx / dlen;
                            // age2 is a0 minus one step of 1 / history.Count (at least 2), so the
                            // x1 end of the shape is narrower than the x2 end. With 10 points and
                            // a0 = 0.8 it is 0.7.
                            double age2 = Math.Max(0, a0 - 1.0 / Math.Max(2, history.Count));
                            double len = Settings.Width * 0.3 + 2.2;
                            // Half-widths go with the square of the weight. With Width 10 (len
                            // 5.2), a0 = 0.8 gives lenA ≈ 3.33 and lenB ≈ 2.55.
                            double lenA = len * a0 * a0, lenB = len * age2 * age2;
                            double[] sc = { 3.2, 1.5, 0.9, 0.32 };
                            Color[] col = { cb2, cb2, cb, Color.White };
                            double[] ao = { a0 * 0.16, a0 * 0.75, a0, a0 * 0.95 };
                            for (int k = 0; k < 4; k++)
                            {
                                double la = lenA * sc[k], lb = lenB * sc[k];
                                // The two triangles share the diagonal from (x1 + lb) to (x2 - la)
                                // and together fill a tapered quad. Four layers from scale 3.2
                                // down to 0.32 go from faint cb2 to a white core.
                                CxTri(g, col[k], ao[k], x1 + px * lb, y1 + py * lb, x2 + px * la, y2 + py * la, x2 - px * la, y2 - py * la);
                                CxTri(g, col[k], ao[k], x1 + px * lb, y1 + py * lb, x2 - px * la, y2 - py * la, x1 - px * lb, y1 - py * lb);
                            }
                        }
                        break;
                    case "bladetrail":
                        {
                            double dx = x2 - x1, dy = y2 - y1;
                            double dlen = Math.Sqrt(dx * dx + dy * dy) + 0.001;
                            double nx = -dy / dlen, ny = dx / dlen;
                            // Fin height goes with a0 squared, so it drops quickly with age: with
                            // Width 10 it is 18 when fresh and 4.5 at a0 = 0.5.
                            double lenA = (Settings.Width * 1.1 + 7) * a0 * a0;
                            // The fin lies on the +normal side only. Two triangles fill the strip
                            // between the path and its copy shifted by lenA, and the next line
                            // outlines its outer edge.
                            CxTri(g, cb2, a0 * 0.16, x1, y1, x2, y2, x2 + nx * lenA, y2 + ny * lenA);
                            CxTri(g, cb2, a0 * 0.16, x1, y1, x1 + nx * lenA, y1 + ny * lenA, x2 + nx * lenA, y2 + ny * lenA);
                            CxSeg(g, cb2, a0 * 0.35, 0.7, x1 + nx * lenA, y1 + ny * lenA, x2 + nx * lenA, y2 + ny * lenA);
                            // Two thin fixed-colour lines at ±1.4 px either side of the path frame
                            // the neon core.
                            CxSeg(g, Color.FromArgb(34, 211, 238), a0 * 0.5, 1.0, x1 + nx * 1.4, y1 + ny * 1.4, x2 + nx * 1.4, y2 + ny * 1.4);
                            CxSeg(g, Color.FromArgb(255, 79, 216), a0 * 0.5, 1.0, x1 - nx * 1.4, y1 - ny * 1.4, x2 - nx * 1.4, y2 - ny * 1.4);
                            CxNeon(g, cb, a0, 1.4, x1, y1, x2, y2);
                            CxSeg(g, Color.White, a0 * 0.95, 0.65, x1, y1, x2, y2);
                            // Every 13th entry, once a0 is below 0.9, draws a pair of small
                            // rectangles shifted sideways by a value from Hh.
                            if (b.N % 13 == 0 && a0 < 0.9)
                            {
                                double ry = (Hh(b.N, 2) - 0.5) * 8 * 1.0;
                                CxRect(g, cb, a0 * 0.7, x2 + nx * ry - 4, y2 + ny * ry,
                                    8 + Settings.Width * 0.4, 1.5);
                                CxRect(g, Color.White, a0 * 0.5, x2 + nx * ry - 1, y2 + ny * ry + 1.6, 4, 0.9);
                            }
                            if (b.N % 6 == 2)
                                CxDisc(g, Color.White, a0, x2 + nx * lenA * Hh(b.N, 3) + Math.Sin(b.N) * 3 * 1.0, y2 + ny * lenA * Hh(b.N, 3) + Math.Cos(b.N) * 3 * 1.0, 0.85);
                        }
                        break;
                    case "aztserpent":
                        {
                            // trArc is read at the index of b. The body below appears only once
                            // this value passes 1.9 * feathH, and it is compared with multiples of
                            // feathH as a length.
                            double part3 = trArc[i - 1];
                            // Base feather size. With Width 10 it is 9.5 * 1.55 = 14.725, so the
                            // body starts above about 27.98.
                            double feathH = (Settings.Width * 0.45 + 5) * 1.55;
                            // The direction is measured from the point four entries further along
                            // the list, clamped to the last index, which gives a smoother heading
                            // than the segment alone. If that span is under 1.5 px, the segment
                            // itself is used instead.
                            double hdxA = x2 - history[Math.Min(history.Count - 1, i + 4)].P.X;
                            double hdyA = y2 - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                            double hLenA = Math.Sqrt(hdxA * hdxA + hdyA * hdyA);
                            if (hLenA < 1.5) { hdxA = x2 - x1; hdyA = y2 - y1; hLenA = Math.Sqrt(hdxA * hdxA + hdyA * hdyA); }
                            hLenA += 0.001; double dirXA = hdxA / hLenA, dirYA = hdyA / hLenA;
                            double perpXA = -dirYA, perpYA = dirXA;
                            if (part3 > feathH * 1.9)
                            {
                                // Fade-in over one feather length past the threshold: with feathH
                                // 14.725, part3 = 35.34 gives ramp ≈ 0.5.
                                double ramp = Math.Min(1.0, (part3 - feathH * 1.9) / feathH);
                                double sa = Math.Min(1.0, a0 * 1.25) * ramp;
                                double scA = feathH * 0.62 * (0.3 + 0.7 * a0);
                                // Sideways wave that travels over time. wa uses b.N and wa0 uses
                                // a.N with the same formula, so each joint gets the same wave
                                // phase as the piece that shares it.
                                double wa = Math.Sin(b.N * 0.28 - nowMs * 0.006) * feathH * 0.5 * (1 - a0 * 0.4);
                                double wa0 = Math.Sin(a.N * 0.28 - nowMs * 0.006) * feathH * 0.5 * (1 - a0 * 0.4);
                                double bax = x1 + perpXA * wa0, bay = y1 + perpYA * wa0;
                                double fx = x2 + perpXA * wa, fy = y2 + perpYA * wa;
                                // Each body piece is a wide faint halo, then a near-black core two
                                // thirds of the halo's width, then two neon outer edges at ±scA
                                // and two inner lines at ±0.78 * scA.
                                CxSeg(g, cb, sa * 0.14, scA * 3.0, bax, bay, fx, fy);           // halo
                                CxSeg(g, Color.FromArgb(12, 10, 24), sa * 0.88, scA * 2.0, bax, bay, fx, fy); // dark core
                                // outer neon quill barbs (2)
                                CxNeon(g, cb2, sa, 0.85, bax + perpXA * scA, bay + perpYA * scA, fx + perpXA * scA, fy + perpYA * scA);
                                CxNeon(g, cb2, sa, 0.85, bax - perpXA * scA, bay - perpYA * scA, fx - perpXA * scA, fy - perpYA * scA);
                                // inner quill barbs (2)
                                CxSeg(g, cb, sa * 0.7, 0.5, bax + perpXA * scA * 0.78, bay + perpYA * scA * 0.78, fx + perpXA * scA * 0.78, fy + perpYA * scA * 0.78);
                                CxSeg(g, cb, sa * 0.7, 0.5, bax - perpXA * scA * 0.78, bay - perpYA * scA * 0.78, fx - perpXA * scA * 0.78, fy - perpYA * scA * 0.78);
                                // notched barb detail
                                if (b.N % 4 == 0)
                                {
                                    // The side flips every four qualifying entries, so consecutive
                                    // motifs face opposite ways.
                                    int side = b.N / 4 % 2 == 0 ? 1 : -1;
                                    // These eleven lines trace stepped outlines in a local frame
                                    // at fx: the first index is along -dir in units of scA, the
                                    // second across in units of 1.2 * scA * side. The first seven
                                    // join (0, -0.5), (0, 0.5), (0.78, 0.5), (0.78, -0.22), (0.24,
                                    // -0.22), (0.24, 0.24), (0.52, 0.24), (0.52, 0.02); the terms
                                    // with * 0.0 contribute nothing.
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.0 + perpXA * scA * 1.2 * (-0.5) * side, fy - dirYA * scA * 1.0 * 0.0 + perpYA * scA * 1.2 * (-0.5) * side, fx - dirXA * scA * 1.0 * 0.0 + perpXA * scA * 1.2 * 0.5 * side, fy - dirYA * scA * 1.0 * 0.0 + perpYA * scA * 1.2 * 0.5 * side);
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.0 + perpXA * scA * 1.2 * 0.5 * side, fy - dirYA * scA * 1.0 * 0.0 + perpYA * scA * 1.2 * 0.5 * side, fx - dirXA * scA * 1.0 * 0.78 + perpXA * scA * 1.2 * 0.5 * side, fy - dirYA * scA * 1.0 * 0.78 + perpYA * scA * 1.2 * 0.5 * side);
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.78 + perpXA * scA * 1.2 * 0.5 * side, fy - dirYA * scA * 1.0 * 0.78 + perpYA * scA * 1.2 * 0.5 * side, fx - dirXA * scA * 1.0 * 0.78 + perpXA * scA * 1.2 * -0.22 * side, fy - dirYA * scA * 1.0 * 0.78 + perpYA * scA * 1.2 * -0.22 * side);
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.78 + perpXA * scA * 1.2 * -0.22 * side, fy - dirYA * scA * 1.0 * 0.78 + perpYA * scA * 1.2 * -0.22 * side, fx - dirXA * scA * 1.0 * 0.24 + perpXA * scA * 1.2 * -0.22 * side, fy - dirYA * scA * 1.0 * 0.24 + perpYA * scA * 1.2 * -0.22 * side);
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.24 + perpXA * scA * 1.2 * -0.22 * side, fy - dirYA * scA * 1.0 * 0.24 + perpYA * scA * 1.2 * -0.22 * side, fx - dirXA * scA * 1.0 * 0.24 + perpXA * scA * 1.2 * 0.24 * side, fy - dirYA * scA * 1.0 * 0.24 + perpYA * scA * 1.2 * 0.24 * side);
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.24 + perpXA * scA * 1.2 * 0.24 * side, fy - dirYA * scA * 1.0 * 0.24 + perpYA * scA * 1.2 * 0.24 * side, fx - dirXA * scA * 1.0 * 0.52 + perpXA * scA * 1.2 * 0.24 * side, fy - dirYA * scA * 1.0 * 0.52 + perpYA * scA * 1.2 * 0.24 * side);
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.52 + perpXA * scA * 1.2 * 0.24 * side, fy - dirYA * scA * 1.0 * 0.52 + perpYA * scA * 1.2 * 0.24 * side, fx - dirXA * scA * 1.0 * 0.52 + perpXA * scA * 1.2 * 0.02 * side, fy - dirYA * scA * 1.0 * 0.52 + perpYA * scA * 1.2 * 0.02 * side);
                                    // The remaining four lines form a separate staircase through
                                    // (0.84, -0.5), (0.84, -0.32), (0.92, -0.32), (0.92, -0.14),
                                    // (1.0, -0.14), (1.0, 0.04), in the same frame.
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.84 + perpXA * scA * 1.2 * (-0.5) * side, fy - dirYA * scA * 1.0 * 0.84 + perpYA * scA * 1.2 * (-0.5) * side, fx - dirXA * scA * 1.0 * 0.84 + perpXA * scA * 1.2 * (-0.32) * side, fy - dirYA * scA * 1.0 * 0.84 + perpYA * scA * 1.2 * (-0.32) * side);
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.84 + perpXA * scA * 1.2 * (-0.32) * side, fy - dirYA * scA * 1.0 * 0.84 + perpYA * scA * 1.2 * (-0.32) * side, fx - dirXA * scA * 1.0 * 0.92 + perpXA * scA * 1.2 * (-0.32) * side, fy - dirYA * scA * 1.0 * 0.92 + perpYA * scA * 1.2 * (-0.32) * side);
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.92 + perpXA * scA * 1.2 * (-0.32) * side, fy - dirYA * scA * 1.0 * 0.92 + perpYA * scA * 1.2 * (-0.32) * side, fx - dirXA * scA * 1.0 * 0.92 + perpXA * scA * 1.2 * (-0.14) * side, fy - dirYA * scA * 1.0 * 0.92 + perpYA * scA * 1.2 * (-0.14) * side);
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 0.92 + perpXA * scA * 1.2 * (-0.14) * side, fy - dirYA * scA * 1.0 * 0.92 + perpYA * scA * 1.2 * (-0.14) * side, fx - dirXA * scA * 1.0 * 1.0 + perpXA * scA * 1.2 * (-0.14) * side, fy - dirYA * scA * 1.0 * 1.0 + perpYA * scA * 1.2 * (-0.14) * side);
                                    CxSeg(g, cb2, sa * 0.85, 0.5, fx - dirXA * scA * 1.0 * 1.0 + perpXA * scA * 1.2 * (-0.14) * side, fy - dirYA * scA * 1.0 * 1.0 + perpYA * scA * 1.2 * (-0.14) * side, fx - dirXA * scA * 1.0 * 1.0 + perpXA * scA * 1.2 * 0.04 * side, fy - dirYA * scA * 1.0 * 1.0 + perpYA * scA * 1.2 * 0.04 * side);
                                }
                                if (b.N % 4 == 2)
                                {
                                    // On entries with N % 4 = 2: a crossbar at fx and a small
                                    // four-sided shape turned 0.785 rad (about 45°) from the
                                    // heading.
                                    CxSeg(g, cb2, sa * 0.9, 0.55, fx - perpXA * scA * 0.7, fy - perpYA * scA * 0.7, fx + perpXA * scA * 0.7, fy + perpYA * scA * 0.7);
                                    CxNeonPoly(g, cb2, sa, 0.5, fx, fy, 4, scA * 0.22, Math.Atan2(dirYA, dirXA) + 0.785);
                                }
                                if (b.N % 6 == 3)
                                {
                                    // Entries with N % 6 = 3 get a small jewel on the +perp side
                                    // at 1.05 * scA: a soft disc, a solid disc and a ring.
                                    CxDisc(g, cb, sa * 0.3, fx + perpXA * scA * 1.05, fy + perpYA * scA * 1.05, feathH * 0.22);
                                    CxDisc(g, cb, sa, fx + perpXA * scA * 1.05, fy + perpYA * scA * 1.05, feathH * 0.10 + 0.3);
                                    CxRing(g, cb2, sa, 0.5, fx + perpXA * scA * 1.05, fy + perpYA * scA * 1.05, feathH * 0.14 + 0.4);
                                }
                                // Every ninth entry, while a0 is below 0.92, grows a pair of
                                // feathers, one on each side (sd = -1 and +1).
                                if (b.N % 9 == 0 && a0 < 0.92)
                                {
                                    for (int sd = -1; sd <= 1; sd += 2)
                                    {
                                        double fwiggle = Math.Sin(nowMs * 0.006 + b.N * 0.6 + sd) * 0.3;
                                        // Feather angle from the backward heading, 0.55 ± 0.3 rad,
                                        // swaying over time. (bxd, byd) mixes the backward
                                        // direction with the sd side of the perpendicular.
                                        double fang = 0.55 + fwiggle;
                                        double cfang = Math.Cos(fang), sfang = Math.Sin(fang);
                                        double bxd = -dirXA * cfang + perpXA * sd * sfang;
                                        double byd = -dirYA * cfang + perpYA * sd * sfang;
                                        // Unlike most sizes here, feather length grows with a0:
                                        // with feathH 14.725 it is about 19.1 at a0 = 0 and 42.7
                                        // at a0 = 1.
                                        double flen = feathH * (1.3 + 1.6 * a0);
                                        double fsz = feathH * 0.26;
                                        double gxp = fx + perpXA * sd * scA;
                                        double gyp = fy + perpYA * sd * scA;
                                        double ex = gxp + bxd * flen * 0.55;
                                        double ey = gyp + byd * flen * 0.55;
                                        double rotR = Math.Atan2(byd, bxd);
                                        CxEllF(g, cb, sa * 0.30, ex, ey, rotR, flen * 0.5, fsz);
                                        CxEllS(g, cb, sa, 0.55, ex, ey, rotR, flen * 0.5, fsz);
                                        CxSeg(g, cb2, sa * 0.9, 0.5, gxp, gyp, gxp + bxd * flen, gyp + byd * flen);
                                        // Four pairs of vein ticks at 20%, 40%, 60% and 80% of the
                                        // shaft, each angled back from it in both directions.
                                        for (int st = 1; st <= 4; st++)
                                        {
                                            double tCoord = st / 5.0;
                                            double segx = gxp + bxd * flen * tCoord;
                                            double segy = gyp + byd * flen * tCoord;
                                            CxSeg(g, Mix(cb, Color.White, 0.3), sa * 0.5, 0.35, segx, segy, segx - bxd * fsz * 0.6 - byd * fsz * 0.8, segy - byd * fsz * 0.6 + bxd * fsz * 0.8);
                                            CxSeg(g, Mix(cb, Color.White, 0.3), sa * 0.5, 0.35, segx, segy, segx - bxd * fsz * 0.6 + byd * fsz * 0.8, segy - byd * fsz * 0.6 - bxd * fsz * 0.8);
                                        }
                                        // An eye at 82% of the shaft: cb2 disc, near-black disc,
                                        // cb disc, with radii 0.55, 0.3 and 0.15 of the feather
                                        // width.
                                        double hrx = gxp + bxd * flen * 0.82;
                                        double hry = gyp + byd * flen * 0.82;
                                        CxDisc(g, cb2, sa, hrx, hry, fsz * 0.55);
                                        CxDisc(g, Color.FromArgb(12, 10, 24), sa, hrx, hry, fsz * 0.3);
                                        CxDisc(g, cb, sa, hrx, hry, fsz * 0.15);
                                    }
                                }
                            }
                            // The tail is drawn once per frame on the first pair, at the far end
                            // of the list, and is skipped when headPass is set.
                            if (i == history.Count - 1 && !headPass)
                            {
                                double tdx = x2 - x1, tdy = y2 - y1;
                                double tLen = Math.Sqrt(tdx * tdx + tdy * tdy) + 0.001;
                                double tnx = tdx / tLen, tny = tdy / tLen;
                                double tFeath = (Settings.Width * 0.45 + 5) * 1.55;
                                // Stays at full weight until a0 drops below one third, so the tail
                                // fades later than the body.
                                double tMul = Math.Min(1.0, a0 * 3);
                                for (int k = 0; k < 5; k++)
                                {
                                    // Five feathers spread 0.32 rad apart around the direction
                                    // pointing away from x2 past x1. The centre one (k = 2) is 0.6
                                    // * tFeath longer.
                                    double ang = Math.Atan2(-tny, -tnx) + (k - 2) * 0.32;
                                    double ca = Math.Cos(ang), sa = Math.Sin(ang);
                                    double lenK = tFeath * (1.6 + (k == 2 ? 0.6 : 0));
                                    double mxA = x1 + ca * lenK * 0.5, myA = y1 + sa * lenK * 0.5;
                                    CxEllF(g, cb, tMul * 0.3, mxA, myA, ang, lenK * 0.5, tFeath * 0.2);
                                    CxEllS(g, cb, tMul, 0.55, mxA, myA, ang, lenK * 0.5, tFeath * 0.2);
                                    CxSeg(g, cb2, tMul, 0.5, x1, y1, x1 + ca * lenK, y1 + sa * lenK);
                                    CxDisc(g, cb2, tMul, x1 + ca * lenK * 0.82, y1 + sa * lenK * 0.82, tFeath * 0.1);
                                }
                            }
                            if (i == 1 && !noHead)
                            {
                                // outer platform dir
                                double odXA = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X;
                                double odYA = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                                double ohLenA = Math.Sqrt(odXA * odXA + odYA * odYA);
                                if (ohLenA < 2) { odXA = x2 - x1; odYA = y2 - y1; ohLenA = Math.Sqrt(odXA * odXA + odYA * odYA); }
                                ohLenA += 0.001; double oDirXA = odXA / ohLenA, oDirYA = odYA / ohLenA;
                                double oPerpXA = -oDirYA, oPerpYA = oDirXA;
                                double oFeathH = (Settings.Width * 0.45 + 5) * 1.55;
                                double rotA = Math.Sin(nowMs * 0.0075);
                                double thx = history[0].P.X, thy = history[0].P.Y;
                                double ccMul = Math.Min(1.0, a0 * 1.5);
                                double scReg = (Settings.Width * 0.45 + 5) * 1.55;
                                // outer ground to mid-chest
                                double ogx = history[Math.Min(history.Count - 1, 17)].P.X - history[0].P.X;
                                double ogy = history[Math.Min(history.Count - 1, 17)].P.Y - history[0].P.Y;
                                double oLenF = Math.Sqrt(ogx * ogx + ogy * ogy);
                                // ogx and ogy end up as a unit vector blending the direction
                                // toward history[17] with the backward heading; when that point is
                                // closer than two feather sizes, the backward heading alone is
                                // used.
                                if (oLenF < scReg * 2.0)
                                {
                                    ogx = -oDirXA; ogy = -oDirYA; oLenF = 1;
                                }
                                ogx /= oLenF; ogy /= oLenF;
                                ogx = ogx * 0.6 - oDirXA * 0.4; ogy = ogy * 0.6 - oDirYA * 0.4;
                                double olenF2 = Math.Sqrt(ogx * ogx + ogy * ogy) + 0.001;
                                ogx /= olenF2; ogy /= olenF2;
                                // Centre of the rotating disc, placed 0.9 feather sizes behind the
                                // head point.
                                double mix = thx + oDirXA * oFeathH * -0.9, miy = thy + oDirYA * oFeathH * -0.9;
                                CxDisc(g, cb2, ccMul * 0.08, mix, miy, oFeathH * 3.2);
                                CxRing(g, cb2, ccMul * 0.5, 0.7, mix, miy, oFeathH * 2.0);
                                CxRing(g, cb2, ccMul * 0.35, 0.55, mix, miy, oFeathH * 2.35);
                                // Sixteen triangles 0.3927 rad (π/8) apart turn slowly. Each has a
                                // base on the radius-2.35 ring and a tip at 3.0 or 2.7 feather
                                // sizes, alternating by k.
                                for (int k = 0; k < 16; k++)
                                {
                                    double ang = nowMs * 0.0007 + k * 0.3927;
                                    double ca = Math.Cos(ang), sa = Math.Sin(ang);
                                    CxNeonTri(g, k % 2 == 0 ? cb2 : cb, ccMul * 0.75, 0.5,
                                        mix + (ca * 2.35 - sa * 0.22) * oFeathH,
                                        miy + (sa * 2.35 + ca * 0.22) * oFeathH,
                                        mix + (ca * 2.35 + sa * 0.22) * oFeathH,
                                        miy + (sa * 2.35 - ca * 0.22) * oFeathH,
                                        mix + ca * oFeathH * (k % 2 == 0 ? 3.0 : 2.7),
                                        miy + sa * oFeathH * (k % 2 == 0 ? 3.0 : 2.7));
                                }
                                // Twenty small squares 0.3142 rad (π/10) apart on radius 2.17 turn
                                // the other way, alternating cb and cb2.
                                for (int k = 0; k < 20; k++)
                                {
                                    double ang = -nowMs * 0.0005 + k * 0.3142;
                                    CxNeonPoly(g, k % 2 == 0 ? cb : cb2, ccMul * 0.6, 0.42,
                                        mix + Math.Cos(ang) * oFeathH * 2.17,
                                        miy + Math.Sin(ang) * oFeathH * 2.17,
                                        4, oFeathH * 0.1, ang + 0.785);
                                }
                                // chest head face with colored feathers on left/right
                                for (int k = 0; k < 9; k++)
                                {
                                    // Nine feathers fan out ±0.96 rad around the backward heading
                                    // with a small sway. The centre one (k = 4) is longest at 2.2
                                    // feather sizes, and each step outward is 0.15 shorter.
                                    double a2 = Math.Atan2(-oDirYA, -oDirXA) + (k - 4) * 0.24 + Math.Sin(nowMs * 0.004 + k) * 0.05;
                                    double ca2 = Math.Cos(a2), sa2 = Math.Sin(a2);
                                    double len = oFeathH * (2.2 - Math.Abs(k - 4) * 0.15);
                                    double fsz = oFeathH * 0.24;
                                    double gxp = thx + oDirXA * oFeathH * -0.55;
                                    double gyp = thy + oDirYA * oFeathH * -0.55;
                                    double ex = gxp + ca2 * len * 0.55, ey = gyp + sa2 * len * 0.55;
                                    CxEllF(g, k % 2 == 0 ? cb : Mix(cb, cb2, 0.4), ccMul * 0.35, ex, ey, a2, len * 0.5, fsz);
                                    CxEllS(g, cb, ccMul, 0.55, ex, ey, a2, len * 0.5, fsz);
                                    CxSeg(g, cb2, ccMul, 0.42, gxp, gyp, gxp + ca2 * len, gyp + sa2 * len);
                                    double hrx = gxp + ca2 * len * 0.80, hry = gyp + sa2 * len * 0.80;
                                    CxDisc(g, cb2, ccMul, hrx, hry, fsz * 0.55);
                                    CxDisc(g, Color.FromArgb(12, 10, 24), ccMul, hrx, hry, fsz * 0.32);
                                    CxDisc(g, cb, ccMul, hrx, hry, fsz * 0.16);
                                }
                                // These twenty near-black triangles share the head point as apex
                                // and together fill a closed polygon. In the (along heading,
                                // across) frame, in feather sizes, the outline runs from the snout
                                // (1.75, 0) through (1.45, ±0.22), (1.05, ±0.22 to ±0.42), (0.45,
                                // ±0.42 to ±0.6), (-0.35, ±0.6 to ±0.46), (-0.85, ±0.46 to ±0.30)
                                // to (-1.05, 0).
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 1.75 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 1.75 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 1.45 + oPerpXA * oFeathH * 0.22, thy + oDirYA * oFeathH * 1.45 + oPerpYA * oFeathH * 0.22);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 1.45 + oPerpXA * oFeathH * 0.22, thy + oDirYA * oFeathH * 1.45 + oPerpYA * oFeathH * 0.22, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * 0.22, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * 0.22);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * 0.22, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * 0.22, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * 0.42, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * 0.42);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * 0.42, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * 0.42, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * 0.42, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * 0.42);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * 0.42, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * 0.42, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * 0.60, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * 0.60);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * 0.60, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * 0.60, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * 0.60, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * 0.60);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * 0.60, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * 0.60, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * 0.46, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * 0.46);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * 0.46, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * 0.46, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * 0.46, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * 0.46);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * 0.46, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * 0.46, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * 0.30, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * 0.30);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * 0.30, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * 0.30, thx + oDirXA * oFeathH * -1.05 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * -1.05 + oPerpYA * oFeathH * 0.00);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -1.05 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * -1.05 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * -0.30, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * -0.30);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * -0.30, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * -0.30, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * -0.46, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * -0.46);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * -0.46, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * -0.46, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * -0.46, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * -0.46);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * -0.46, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * -0.46, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * -0.60, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * -0.60);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * -0.60, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * -0.60, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * -0.60, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * -0.60);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * -0.60, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * -0.60, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * -0.42, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * -0.42);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * -0.42, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * -0.42, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * -0.42, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * -0.42);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * -0.42, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * -0.42, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * -0.22, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * -0.22);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * -0.22, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * -0.22, thx + oDirXA * oFeathH * 1.45 + oPerpXA * oFeathH * -0.22, thy + oDirYA * oFeathH * 1.45 + oPerpYA * oFeathH * -0.22);
                                CxTri(g, Color.FromArgb(12, 10, 24), ccMul * 0.9, thx + oDirXA * oFeathH * 0.00 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 0.00 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 1.45 + oPerpXA * oFeathH * -0.22, thy + oDirYA * oFeathH * 1.45 + oPerpYA * oFeathH * -0.22, thx + oDirXA * oFeathH * 1.75 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 1.75 + oPerpYA * oFeathH * 0.00);
                                // These twenty neon lines trace the same outline vertices in the
                                // same order, so the filled head gets a matching rim. Keep both
                                // lists in step when changing the shape.
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 1.75 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 1.75 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * 1.45 + oPerpXA * oFeathH * 0.22, thy + oDirYA * oFeathH * 1.45 + oPerpYA * oFeathH * 0.22);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 1.45 + oPerpXA * oFeathH * 0.22, thy + oDirYA * oFeathH * 1.45 + oPerpYA * oFeathH * 0.22, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * 0.22, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * 0.22);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * 0.22, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * 0.22, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * 0.42, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * 0.42);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * 0.42, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * 0.42, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * 0.42, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * 0.42);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * 0.42, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * 0.42, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * 0.60, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * 0.60);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * 0.60, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * 0.60, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * 0.60, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * 0.60);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * 0.60, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * 0.60, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * 0.46, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * 0.46);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * 0.46, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * 0.46, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * 0.46, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * 0.46);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * 0.46, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * 0.46, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * 0.30, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * 0.30);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * 0.30, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * 0.30, thx + oDirXA * oFeathH * -1.05 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * -1.05 + oPerpYA * oFeathH * 0.00);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * -1.05 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * -1.05 + oPerpYA * oFeathH * 0.00, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * -0.30, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * -0.30);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * -0.30, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * -0.30, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * -0.46, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * -0.46);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * -0.85 + oPerpXA * oFeathH * -0.46, thy + oDirYA * oFeathH * -0.85 + oPerpYA * oFeathH * -0.46, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * -0.46, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * -0.46);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * -0.46, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * -0.46, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * -0.60, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * -0.60);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * -0.35 + oPerpXA * oFeathH * -0.60, thy + oDirYA * oFeathH * -0.35 + oPerpYA * oFeathH * -0.60, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * -0.60, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * -0.60);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * -0.60, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * -0.60, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * -0.42, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * -0.42);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 0.45 + oPerpXA * oFeathH * -0.42, thy + oDirYA * oFeathH * 0.45 + oPerpYA * oFeathH * -0.42, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * -0.42, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * -0.42);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * -0.42, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * -0.42, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * -0.22, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * -0.22);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 1.05 + oPerpXA * oFeathH * -0.22, thy + oDirYA * oFeathH * 1.05 + oPerpYA * oFeathH * -0.22, thx + oDirXA * oFeathH * 1.45 + oPerpXA * oFeathH * -0.22, thy + oDirYA * oFeathH * 1.45 + oPerpYA * oFeathH * -0.22);
                                CxNeon(g, cb2, ccMul * 1.0, 0.85, thx + oDirXA * oFeathH * 1.45 + oPerpXA * oFeathH * -0.22, thy + oDirYA * oFeathH * 1.45 + oPerpYA * oFeathH * -0.22, thx + oDirXA * oFeathH * 1.75 + oPerpXA * oFeathH * 0.00, thy + oDirYA * oFeathH * 1.75 + oPerpYA * oFeathH * 0.00);
                                // inner plate lines
                                CxSeg(g, cb, ccMul * 0.75, 0.5, thx + oDirXA * oFeathH * 1.30 + oPerpXA * 0.12 * oFeathH, thy + oDirYA * oFeathH * 1.30 + oPerpYA * 0.12 * oFeathH, thx + oDirXA * oFeathH * 0.60 + oPerpXA * 0.12 * oFeathH, thy + oDirYA * oFeathH * 0.60 + oPerpYA * 0.12 * oFeathH);
                                CxSeg(g, cb, ccMul * 0.75, 0.5, thx + oDirXA * oFeathH * 1.30 + oPerpXA * -0.12 * oFeathH, thy + oDirYA * oFeathH * 1.30 + oPerpYA * -0.12 * oFeathH, thx + oDirXA * oFeathH * 0.60 + oPerpXA * -0.12 * oFeathH, thy + oDirYA * oFeathH * 0.60 + oPerpYA * -0.12 * oFeathH);
                                CxSeg(g, cb, ccMul * 0.75, 0.5, thx + oDirXA * oFeathH * 0.30 + oPerpXA * 0.45 * oFeathH, thy + oDirYA * oFeathH * 0.30 + oPerpYA * 0.45 * oFeathH, thx + oDirXA * oFeathH * -0.70 + oPerpXA * 0.45 * oFeathH, thy + oDirYA * oFeathH * -0.70 + oPerpYA * 0.45 * oFeathH);
                                CxSeg(g, cb, ccMul * 0.75, 0.5, thx + oDirXA * oFeathH * 0.30 + oPerpXA * -0.45 * oFeathH, thy + oDirYA * oFeathH * 0.30 + oPerpYA * -0.45 * oFeathH, thx + oDirXA * oFeathH * -0.70 + oPerpXA * -0.45 * oFeathH, thy + oDirYA * oFeathH * -0.70 + oPerpYA * -0.45 * oFeathH);
                                CxSeg(g, cb, ccMul * 0.75, 0.5, thx + oDirXA * oFeathH * 0.60 + oPerpXA * 0.00, thy + oDirYA * oFeathH * 0.60 + oPerpYA * 0.00, thx + oDirXA * oFeathH * -0.90 + oPerpXA * 0.00, thy + oDirYA * oFeathH * -0.90 + oPerpYA * 0.00);
                                // angular face
                                CxNeonTri(g, Color.White, ccMul, 0.42, thx + oDirXA * oFeathH * 1.50 + oPerpXA * 0.20 * oFeathH, thy + oDirYA * oFeathH * 1.50 + oPerpYA * 0.20 * oFeathH,
                                    thx + oDirXA * oFeathH * 1.30 + oPerpXA * 0.20 * oFeathH, thy + oDirYA * oFeathH * 1.30 + oPerpYA * 0.20 * oFeathH,
                                    thx + oDirXA * oFeathH * 1.35 + oPerpXA * 0.42 * oFeathH, thy + oDirYA * oFeathH * 1.35 + oPerpYA * 0.42 * oFeathH);
                                CxNeonTri(g, Color.White, ccMul, 0.42, thx + oDirXA * oFeathH * 1.15 + oPerpXA * 0.22 * oFeathH, thy + oDirYA * oFeathH * 1.15 + oPerpYA * 0.22 * oFeathH,
                                    thx + oDirXA * oFeathH * 0.95 + oPerpXA * 0.22 * oFeathH, thy + oDirYA * oFeathH * 0.95 + oPerpYA * 0.22 * oFeathH,
                                    thx + oDirXA * oFeathH * 1.02 + oPerpXA * 0.38 * oFeathH, thy + oDirYA * oFeathH * 1.02 + oPerpYA * 0.38 * oFeathH);
                                // The eye is an outer four-sided shape at a fixed 45° to the
                                // heading, an inner one spinning at 0.002 rad per ms, and a white
                                // pupil.
                                CxNeonPoly(g, cb2, ccMul, 0.55, thx + oDirXA * oFeathH * 0.20 + oPerpXA * oFeathH * 0.32, thy + oDirYA * oFeathH * 0.20 + oPerpYA * oFeathH * 0.32, 4, oFeathH * 0.20, Math.Atan2(oDirYA, oDirXA) + 0.785);
                                CxNeonPoly(g, cb, ccMul, 0.5, thx + oDirXA * oFeathH * 0.20 + oPerpXA * oFeathH * 0.32, thy + oDirYA * oFeathH * 0.20 + oPerpYA * oFeathH * 0.32, 4, oFeathH * 0.12, Math.Atan2(oDirYA, oDirXA) + 0.785 + nowMs * 0.002);
                                CxDisc(g, Color.White, ccMul, thx + oDirXA * oFeathH * 0.2 + oPerpXA * oFeathH * 0.32, thy + oDirYA * oFeathH * 0.2 + oPerpYA * oFeathH * 0.32, oFeathH * 0.04 + 0.15);
                                CxNeonTri(g, Color.White, ccMul, 0.42, thx + oDirXA * oFeathH * 1.50 + oPerpXA * -0.20 * oFeathH, thy + oDirYA * oFeathH * 1.50 + oPerpYA * -0.20 * oFeathH,
                                    thx + oDirXA * oFeathH * 1.30 + oPerpXA * -0.20 * oFeathH, thy + oDirYA * oFeathH * 1.30 + oPerpYA * -0.20 * oFeathH,
                                    thx + oDirXA * oFeathH * 1.35 + oPerpXA * -0.42 * oFeathH, thy + oDirYA * oFeathH * 1.35 + oPerpYA * -0.42 * oFeathH);
                                CxNeonTri(g, Color.White, ccMul, 0.42, thx + oDirXA * oFeathH * 1.15 + oPerpXA * -0.22 * oFeathH, thy + oDirYA * oFeathH * 1.15 + oPerpYA * -0.22 * oFeathH,
                                    thx + oDirXA * oFeathH * 0.95 + oPerpXA * -0.22 * oFeathH, thy + oDirYA * oFeathH * 0.95 + oPerpYA * -0.22 * oFeathH,
                                    thx + oDirXA * oFeathH * 1.02 + oPerpXA * -0.38 * oFeathH, thy + oDirYA * oFeathH * 1.02 + oPerpYA * -0.38 * oFeathH);
                                CxNeonPoly(g, cb2, ccMul, 0.55, thx + oDirXA * oFeathH * 0.20 + oPerpXA * -0.32 * oFeathH, thy + oDirYA * oFeathH * 0.20 + oPerpYA * -0.32 * oFeathH, 4, oFeathH * 0.20, Math.Atan2(oDirYA, oDirXA) + 0.785);
                                CxNeonPoly(g, cb, ccMul, 0.5, thx + oDirXA * oFeathH * 0.20 + oPerpXA * -0.32 * oFeathH, thy + oDirYA * oFeathH * 0.20 + oPerpYA * -0.32 * oFeathH, 4, oFeathH * 0.12, Math.Atan2(oDirYA, oDirXA) + 0.785 + nowMs * 0.002);
                                CxDisc(g, Color.White, ccMul, thx + oDirXA * oFeathH * 0.2 + oPerpXA * -0.32 * oFeathH, thy + oDirYA * oFeathH * 0.2 + oPerpYA * -0.32 * oFeathH, oFeathH * 0.04 + 0.15);
                                // The crest shows only when the sine is above 0.2, about 44% of
                                // each cycle of roughly 1.57 s. It grows forward from the snout
                                // tip by up to 0.6 feather sizes and forks ±0.15 sideways.
                                double crestPhase = Math.Max(0, Math.Sin(nowMs * 0.004));
                                if (crestPhase > 0.2)
                                {
                                    CxNeon(g, Color.FromArgb(244, 63, 94), ccMul, 0.55, thx + oDirXA * oFeathH * 1.75 + oPerpXA * 0.0 * oFeathH, thy + oDirYA * oFeathH * 1.75 + oPerpYA * 0.0 * oFeathH, thx + oDirXA * oFeathH * (1.75 + crestPhase * 0.6) + oPerpXA * 0.0 * oFeathH, thy + oDirYA * oFeathH * (1.75 + crestPhase * 0.6) + oPerpYA * 0.0 * oFeathH);
                                    CxNeon(g, Color.FromArgb(244, 63, 94), ccMul, 0.5, thx + oDirXA * oFeathH * (1.75 + crestPhase * 0.6) + oPerpXA * 0.0 * oFeathH, thy + oDirYA * oFeathH * (1.75 + crestPhase * 0.6) + oPerpYA * 0.0 * oFeathH, thx + oDirXA * oFeathH * (2.0 + crestPhase * 0.6) + oPerpXA * 0.15 * oFeathH, thy + oDirYA * oFeathH * (2.0 + crestPhase * 0.6) + oPerpYA * 0.15 * oFeathH);
                                    CxNeon(g, Color.FromArgb(244, 63, 94), ccMul, 0.5, thx + oDirXA * oFeathH * (1.75 + crestPhase * 0.6) + oPerpXA * 0.0 * oFeathH, thy + oDirYA * oFeathH * (1.75 + crestPhase * 0.6) + oPerpYA * 0.0 * oFeathH, thx + oDirXA * oFeathH * (2.0 + crestPhase * 0.6) + oPerpXA * (-0.15) * oFeathH, thy + oDirYA * oFeathH * (2.0 + crestPhase * 0.6) + oPerpYA * (-0.15) * oFeathH);
                                }
                            }
                        }
                        break;
                    case "aztsun":
                        {
                            double part3 = trArc[i - 1];
                            double feathH = (Settings.Width * 0.45 + 5) * 1.55;
                            // The heading and its fallback work as in the aztserpent case: taken
                            // from four entries further along, or from the segment when that span
                            // is under 1.5 px.
                            double hdxA = x2 - history[Math.Min(history.Count - 1, i + 4)].P.X;
                            double hdyA = y2 - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                            double hLenA = Math.Sqrt(hdxA * hdxA + hdyA * hdyA);
                            if (hLenA < 1.5) { hdxA = x2 - x1; hdyA = y2 - y1; hLenA = Math.Sqrt(hdxA * hdxA + hdyA * hdyA); }
                            hLenA += 0.001; double dirXA = hdxA / hLenA, dirYA = hdyA / hLenA;
                            double perpXA = -dirYA, perpYA = dirXA;
                            double t = 1.0 - a0;
                            // Unlike the serpent head, the body weight here is a0 itself, with no
                            // boost.
                            double ccMul = a0;
                            double wid = (Settings.Width * 0.45 + 5) * 1.55;
                            // Rail offset from the path. With Width 10, wid is 14.725, so spineRad
                            // ≈ 6.18.
                            double spineRad = wid * 0.42;
                            // body spine
                            CxSeg(g, cb2, ccMul * 0.12, spineRad * 2.6, x1, y1, x2, y2);
                            CxNeon(g, cb2, ccMul, 0.65, x1 + perpXA * spineRad, y1 + perpYA * spineRad, x2 + perpXA * spineRad, y2 + perpYA * spineRad);
                            CxNeon(g, cb2, ccMul, 0.65, x1 - perpXA * spineRad, y1 - perpYA * spineRad, x2 - perpXA * spineRad, y2 - perpYA * spineRad);
                            // Even entries draw a chevron from both rails at 0.7 * spineRad back
                            // to a point 0.8 * spineRad behind x2.
                            if (b.N % 2 == 0)
                            {
                                CxSeg(g, cb, ccMul * 0.9, 0.55, x2 + perpXA * spineRad * 0.7, y2 + perpYA * spineRad * 0.7,
                                    x2 - dirXA * spineRad * 0.8, y2 - dirYA * spineRad * 0.8);
                                CxSeg(g, cb, ccMul * 0.9, 0.55, x2 - perpXA * spineRad * 0.7, y2 - perpYA * spineRad * 0.7,
                                    x2 - dirXA * spineRad * 0.8, y2 - dirYA * spineRad * 0.8);
                            }
                            // notched barb detail
                            if (b.N % 4 == 1)
                            {
                                // The same stepped motif as the serpent's, with the side flipping
                                // every four entries. Here it is scaled by spineRad * 1.4 along
                                // and spineRad * 1.2 across, drawn in cb, and placed on N % 4 = 1.
                                int notchSide = b.N / 4 % 2 == 0 ? 1 : -1;
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.0 + perpXA * spineRad * 1.2 * (-0.5) * notchSide, y2 - dirYA * spineRad * 1.4 * 0.0 + perpYA * spineRad * 1.2 * (-0.5) * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 0.0 + perpXA * spineRad * 1.2 * 0.5 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.0 + perpYA * spineRad * 1.2 * 0.5 * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.0 + perpXA * spineRad * 1.2 * 0.5 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.0 + perpYA * spineRad * 1.2 * 0.5 * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 0.78 + perpXA * spineRad * 1.2 * 0.5 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.78 + perpYA * spineRad * 1.2 * 0.5 * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.78 + perpXA * spineRad * 1.2 * 0.5 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.78 + perpYA * spineRad * 1.2 * 0.5 * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 0.78 + perpXA * spineRad * 1.2 * -0.22 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.78 + perpYA * spineRad * 1.2 * -0.22 * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.78 + perpXA * spineRad * 1.2 * -0.22 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.78 + perpYA * spineRad * 1.2 * -0.22 * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 0.24 + perpXA * spineRad * 1.2 * -0.22 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.24 + perpYA * spineRad * 1.2 * -0.22 * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.24 + perpXA * spineRad * 1.2 * -0.22 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.24 + perpYA * spineRad * 1.2 * -0.22 * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 0.24 + perpXA * spineRad * 1.2 * 0.24 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.24 + perpYA * spineRad * 1.2 * 0.24 * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.24 + perpXA * spineRad * 1.2 * 0.24 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.24 + perpYA * spineRad * 1.2 * 0.24 * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 0.52 + perpXA * spineRad * 1.2 * 0.24 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.52 + perpYA * spineRad * 1.2 * 0.24 * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.52 + perpXA * spineRad * 1.2 * 0.24 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.52 + perpYA * spineRad * 1.2 * 0.24 * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 0.52 + perpXA * spineRad * 1.2 * 0.02 * notchSide, y2 - dirYA * spineRad * 1.4 * 0.52 + perpYA * spineRad * 1.2 * 0.02 * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.84 + perpXA * spineRad * 1.2 * (-0.5) * notchSide, y2 - dirYA * spineRad * 1.4 * 0.84 + perpYA * spineRad * 1.2 * (-0.5) * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 0.84 + perpXA * spineRad * 1.2 * (-0.32) * notchSide, y2 - dirYA * spineRad * 1.4 * 0.84 + perpYA * spineRad * 1.2 * (-0.32) * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.84 + perpXA * spineRad * 1.2 * (-0.32) * notchSide, y2 - dirYA * spineRad * 1.4 * 0.84 + perpYA * spineRad * 1.2 * (-0.32) * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 0.92 + perpXA * spineRad * 1.2 * (-0.32) * notchSide, y2 - dirYA * spineRad * 1.4 * 0.92 + perpYA * spineRad * 1.2 * (-0.32) * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.92 + perpXA * spineRad * 1.2 * (-0.32) * notchSide, y2 - dirYA * spineRad * 1.4 * 0.92 + perpYA * spineRad * 1.2 * (-0.32) * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 0.92 + perpXA * spineRad * 1.2 * (-0.14) * notchSide, y2 - dirYA * spineRad * 1.4 * 0.92 + perpYA * spineRad * 1.2 * (-0.14) * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 0.92 + perpXA * spineRad * 1.2 * (-0.14) * notchSide, y2 - dirYA * spineRad * 1.4 * 0.92 + perpYA * spineRad * 1.2 * (-0.14) * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 1.0 + perpXA * spineRad * 1.2 * (-0.14) * notchSide, y2 - dirYA * spineRad * 1.4 * 1.0 + perpYA * spineRad * 1.2 * (-0.14) * notchSide);
                                CxSeg(g, cb, ccMul * 0.85, 0.5, x2 - dirXA * spineRad * 1.4 * 1.0 + perpXA * spineRad * 1.2 * (-0.14) * notchSide, y2 - dirYA * spineRad * 1.4 * 1.0 + perpYA * spineRad * 1.2 * (-0.14) * notchSide,
                                    x2 - dirXA * spineRad * 1.4 * 1.0 + perpXA * spineRad * 1.2 * 0.04 * notchSide, y2 - dirYA * spineRad * 1.4 * 1.0 + perpYA * spineRad * 1.2 * 0.04 * notchSide);
                            }
                            // hanging tab
                            if (b.N % 14 == 7 && part3 > feathH * 2.5)
                            {
                                // The disc grows as the segment fades: radius feathH at a0 = 1 and
                                // 1.9 * feathH at a0 = 0.
                                double eyeR = feathH * (1.0 + 0.9 * t);
                                // Qualifying N have N % 28 equal to 7 or 21, so successive discs
                                // spin in opposite directions. Adding N staggers their starting
                                // angles.
                                double eSpin = nowMs * 0.0012 * (b.N % 28 == 7 ? 1 : -1) + b.N;
                                CxDisc(g, Color.FromArgb(12, 10, 24), ccMul * 0.8, x2, y2, eyeR * 1.05);
                                CxDisc(g, cb2, ccMul * 0.1, x2, y2, eyeR * 1.6);
                                CxRing(g, cb2, ccMul * 1.0, 0.7, x2, y2, eyeR);
                                CxRing(g, cb2, ccMul * 0.8, 0.5, x2, y2, eyeR * 0.78);
                                CxRing(g, cb, ccMul * 0.8, 0.5, x2, y2, eyeR * 0.5);
                                // Eight rays 0.7854 rad (π/4) apart. Each ray is a triangle with
                                // its base across the rim at ±0.16 radius and its tip at 1.38
                                // radius.
                                for (int k = 0; k < 8; k++)
                                {
                                    double ang = eSpin + k * 0.7854;
                                    double ca = Math.Cos(ang), sa = Math.Sin(ang);
                                    CxNeonTri(g, cb2, ccMul * 1.0, 0.5, x2 + (ca * eyeR - sa * eyeR * 0.16), y2 + (sa * eyeR + ca * eyeR * 0.16),
                                        x2 + (ca * eyeR + sa * eyeR * 0.16), y2 + (sa * eyeR - ca * eyeR * 0.16), x2 + ca * eyeR * 1.38, y2 + sa * eyeR * 1.38);
                                }
                                // Twenty small squares on 0.89 of the radius turn against the rays
                                // at 0.7 of their speed.
                                for (int k = 0; k < 20; k++)
                                {
                                    double ang = -eSpin * 0.7 + k * 0.3142;
                                    CxNeonPoly(g, k % 2 == 0 ? cb : cb2, ccMul * 0.85, 0.42,
                                        x2 + Math.Cos(ang) * eyeR * 0.89, y2 + Math.Sin(ang) * eyeR * 0.89,
                                        4, eyeR * 0.07, ang + 0.785);
                                }
                                // Four squares a quarter turn apart orbit at 0.32 radius, each
                                // with a dot at its centre.
                                for (int k = 0; k < 4; k++)
                                {
                                    double ang = eSpin * 1.3 + k * 1.5708;
                                    double cx3 = x2 + Math.Cos(ang) * eyeR * 0.32, cy3 = y2 + Math.Sin(ang) * eyeR * 0.32;
                                    CxNeonPoly(g, cb, ccMul, 0.50, cx3, cy3, 4, eyeR * 0.13, ang + 0.785);
                                    CxDisc(g, cb2, ccMul, cx3, cy3, eyeR * 0.04 + 0.2);
                                }
                                // The centre square turns at twice the spin, with a white dot on
                                // top.
                                CxNeonPoly(g, cb2, ccMul, 0.65, x2, y2, 4, eyeR * 0.20, eSpin * 2.0);
                                CxDisc(g, Color.White, ccMul, x2, y2, eyeR * 0.06 + 0.3);
                            }
                            // head
                            if (i == 1 && !noHead)
                            {
                                // The heading runs from history[7], or the last entry if shorter,
                                // to history[0], with the same under-2 px fallback as the serpent
                                // head.
                                double hdx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X;
                                double hdy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                                double hLen = Math.Sqrt(hdx * hdx + hdy * hdy);
                                if (hLen < 2) { hdx = x2 - x1; hdy = y2 - y1; hLen = Math.Sqrt(hdx * hdx + hdy * hdy); }
                                hLen += 0.001; double hDirX = hdx / hLen, hDirY = hdy / hLen;
                                double cxh = history[0].P.X, cyh = history[0].P.Y;
                                // Weight boosted by 1.5 and capped at 1, so the head stays at full
                                // strength until a0 falls below about 0.67.
                                double hMul = Math.Min(1.0, a0 * 1.5);
                                double otx = history[Math.Min(history.Count - 1, 17)].P.X - history[0].P.X;
                                double oty = history[Math.Min(history.Count - 1, 17)].P.Y - history[0].P.Y;
                                double oLen = Math.Sqrt(otx * otx + oty * oty);
                                if (oLen < feathH * 2.0) { otx = -hDirX; oty = -hDirY; oLen = 1; }
                                otx /= oLen; oty /= oLen;
                                otx = otx * 0.6 - hDirX * 0.4; oty = oty * 0.6 - hDirY * 0.4;
                                double oLen2 = Math.Sqrt(otx * otx + oty * oty) + 0.001;
                                otx /= oLen2; oty /= oLen2;
                                // Head disc radius: 1.25 feathH, about 18.4 px at Width 10. The
                                // whole pattern turns at 0.0015 rad per ms.
                                double r = feathH * 1.25;
                                double dir = nowMs * 0.0015;
                                CxDisc(g, cb2, hMul * 0.12, cxh, cyh, r * 1.9);
                                CxDisc(g, Color.FromArgb(12, 10, 24), hMul * 0.85, cxh, cyh, r * 1.02);
                                CxRing(g, cb2, hMul, 0.8, cxh, cyh, r);
                                CxRing(g, cb2, hMul * 0.8, 0.55, cxh, cyh, r * 0.8);
                                CxRing(g, cb, hMul * 0.8, 0.55, cxh, cyh, r * 0.52);
                                // Eight rays a quarter of π apart, each drawn as a neon outline
                                // plus a faint fill of the same triangle, with the tip at 1.45
                                // radius.
                                for (int k = 0; k < 8; k++)
                                {
                                    double ang = dir + k * 0.7854;
                                    double ca = Math.Cos(ang), sa = Math.Sin(ang);
                                    CxNeonTri(g, cb2, hMul, 0.55, cxh + (ca * r - sa * r * 0.17), cyh + (sa * r + ca * r * 0.17),
                                        cxh + (ca * r + sa * r * 0.17), cyh + (sa * r - ca * r * 0.17), cxh + ca * r * 1.45, cyh + sa * r * 1.45);
                                    CxTri(g, cb2, hMul * 0.25, cxh + (ca * r - sa * r * 0.17), cyh + (sa * r + ca * r * 0.17),
                                        cxh + (ca * r + sa * r * 0.17), cyh + (sa * r - ca * r * 0.17), cxh + ca * r * 1.45, cyh + sa * r * 1.45);
                                }
                                // Twenty counter-turning squares on 0.9 of the radius, alternating
                                // cb and cb2.
                                for (int k = 0; k < 20; k++)
                                {
                                    double ang = -dir * 0.7 + k * 0.3142;
                                    CxNeonPoly(g, k % 2 == 0 ? cb : cb2, hMul * 0.9, 0.42,
                                        cxh + Math.Cos(ang) * r * 0.9, cyh + Math.Sin(ang) * r * 0.9,
                                        4, r * 0.07, ang + 0.785);
                                }
                                // Four squares a quarter turn apart at 0.33 radius, turning 1.3
                                // times as fast as the rays.
                                for (int k = 0; k < 4; k++)
                                {
                                    double ang = dir * 1.3 + k * 1.5708;
                                    CxNeonPoly(g, cb, hMul, 0.55, cxh + Math.Cos(ang) * r * 0.33, cyh + Math.Sin(ang) * r * 0.33, 4, r * 0.14, ang + 0.785);
                                }
                                // Thirty-two ticks π/16 apart just outside the rim. Every fourth
                                // tick reaches 1.22 radius and the others 1.10.
                                for (int k = 0; k < 32; k++)
                                {
                                    double ang = dir * 0.5 + k * 0.19635;
                                    CxSeg(g, cb2, hMul * 0.6, 0.42,
                                        cxh + Math.Cos(ang) * r * 1.02, cyh + Math.Sin(ang) * r * 1.02,
                                        cxh + Math.Cos(ang) * r * (k % 4 == 0 ? 1.22 : 1.10), cyh + Math.Sin(ang) * r * (k % 4 == 0 ? 1.22 : 1.10));
                                }
                                CxNeonPoly(g, cb2, hMul, 0.7, cxh, cyh, 4, r * 0.20, dir * 2.0);
                                CxDisc(g, Color.White, hMul, cxh, cyh, r * 0.07 + 0.3);
                            }
                        }
                        break;
                }
            }
        }
    }
}
