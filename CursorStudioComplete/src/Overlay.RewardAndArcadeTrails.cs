/*
 * Draws the non-particle cursor trails from a timed point history and scales particle counts, as
 * part of the partial Overlay form. DrawTrailList_29 walks each adjacent pair of history points,
 * fades it by age, thins it with per-style index filters, and then draws the style's shapes for
 * that pair. ArcD and the mazerunner case each build cumulative path-length tables in reused
 * arrays; ArcD rebuilds only when the history's count or end points change, while the maze table
 * is rebuilt once per frame timestamp. Amt turns a nominal count into a randomly rounded,
 * settings-scaled one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Returns the path length from h[0] to h[k] by summing straight-line distances between
        /// neighbouring points. For (0,0), (3,4), (6,8) the table is 0, 5, 10, and k = 5 is clamped
        /// to 2, giving 10.
        /// </summary>
        private double ArcD(List<PointAge> h, int k)
        {
            // Out-of-range k is clamped to the first or last index; only an empty list reaches the
            // zero return below.
            if (k < 0) k = 0;
            if (k >= h.Count) k = h.Count - 1;
            if (k < 0) return 0;
            // The cached table is rebuilt only when the point count, the first point or the last
            // point differ from the last build; otherwise lookups reuse it.
            if (arcCount != h.Count || arcHead != h[0].P || arcTail != h[h.Count - 1].P)
            {
                // The array is grown with 64 spare slots so a slowly growing history does not
                // reallocate every call.
                if (arcD.Length < h.Count) arcD = new double[h.Count + 64];
                arcD[0] = 0;
                for (int i = 1; i < h.Count; i++)
                {
                    double dx = h[i].P.X - h[i - 1].P.X;
                    double dy = h[i].P.Y - h[i - 1].P.Y;
                    arcD[i] = arcD[i - 1] + Math.Sqrt(dx * dx + dy * dy);
                }
                arcCount = h.Count;
                arcHead = h[0].P;
                arcTail = h[h.Count - 1].P;
            }
            return arcD[k];
        }

        /// <summary>
        /// Draws each trail pair from the last index down to index 1, so the pair ending at
        /// history[0] is painted last, on top. Head decorations are tied to n == 1 for that reason.
        /// </summary>
        private void DrawTrailList_29(Graphics g, List<PointAge> history)
        {
            double shapeBack = TrailBack(Settings.Shape);
            string trail = Settings.Trail;
            // Particle trails and "none" draw nothing here, and at least two points are needed to
            // form a segment.
            if (trail == "none" || IsParticleTrail(trail) || history.Count < 2) return;
            long now = Stopwatch.GetTimestamp();
            double worldMs = (DateTime.UtcNow - born).TotalMilliseconds;
            // Lifetime in milliseconds, for example Length 10 gives (120 + 140) = 260 ms times the
            // style multiplier.
            double lifeMs = (120 + Settings.Length * 14) * TrailMul(trail);
            double baseAlpha = Settings.TrailOpacity / 100.0;
            double glowAmt = Settings.Glow / 100.0;
            double colorSpeed = Settings.ColorSpeed / 100.0;
            double effSpeed = Settings.EffSpeed();
            Color baseColor = CycCol(Settings.TrailColor, worldMs);
            Color endColor = CycCol(Settings.TrailColor2, worldMs);
            for (int n = history.Count - 1; n > 0; n--)
            {
                PointAge p = history[n];
                PointAge prev = history[n - 1];
                // Age comes from Stopwatch ticks converted to milliseconds and is measured from
                // the older point of the pair.
                double age = (now - prev.Time) * 1000.0 / Stopwatch.Frequency;
                // t is the fraction of life left, 1 when new and 0 at expiry, for example age 130
                // of 260 ms gives t = 0.5.
                double t = 1 - age / lifeMs;
                if (t <= 0) continue;
                // Index filters thin the trail by each point's N: dash keeps runs of three (N 3 to
                // 5, 9 to 11, and so on), echo keeps every fourth, beads every second, footprints
                // and stitch every third, and morse keeps N mod 6 of 3 or 5.
                if (trail == "dash" && (prev.N / 3) % 2 != 1) continue;
                if (trail == "echo" && prev.N % 4 != 0) continue;
                if (trail == "beads" && prev.N % 2 != 0) continue;
                if (trail == "footprints" && prev.N % 3 != 0) continue;
                if (trail == "stitch" && prev.N % 3 != 0) continue;
                if (trail == "morse" && prev.N % 6 != 3 && prev.N % 6 != 5) continue;
                // Width and alpha both fall with t; at t = 0.5 the alpha factor is min(1, 0.6) =
                // 0.6, and width never drops below 0.6.
                double width = Math.Max(0.6, Settings.Width * t);
                double a = baseAlpha * Math.Min(1, t * 1.2);
                double x = p.P.X;
                double y = p.P.Y;
                double ox = prev.P.X;
                double oy = prev.P.Y;
                Color col = baseColor;
                // Rainbow hue advances with time and by 5 per point index; gradient moves from the
                // first colour toward the second as the point ages.
                if (trail == "rainbow") col = Hsl(worldMs * colorSpeed / 6.0 + prev.N * 5, 0.9, 0.62);
                else if (trail == "gradient") col = Mix(baseColor, endColor, 1 - t);
                // Glow is a wider, fainter copy of the segment drawn first; styles without a case
                // below get only this glow from this method.
                if (glowAmt > 0 && trail != "comet" && !lowDetail)
                    Seg(g, col, a * glowAmt * 0.4, width * 2.8 + 2, x, y, ox, oy);
                switch (trail)
                {
                    case "globes":
                        CxSeg(g, baseColor, a * 0.5, Settings.Width * 0.15 + 0.8, x, y, ox, oy);
                        if (prev.N % 6 != 0) break;
                        // Every sixth point gets a globe of radius Width*0.7 + 4, with two green
                        // patches whose x offset sways with v.
                        double rr = Settings.Width * 0.7 + 4;
                        double v = worldMs * 0.003 + prev.N;
                        CxDisc(g, Color.FromArgb(56, 140, 230), a, ox, oy, rr);
                        CxEllF(g, Color.FromArgb(80, 200, 110), a, ox + Math.Cos(v) * rr * 0.35, oy - rr * 0.2, v, rr * 0.42, rr * 0.28);
                        CxEllF(g, Color.FromArgb(80, 200, 110), a, ox + Math.Cos(v + 2.4) * rr * 0.4, oy + rr * 0.35, v + 1, rr * 0.3, rr * 0.2);
                        CxRing(g, Color.White, a * 0.5, 1.3, ox, oy, rr);
                        break;
                    case "tiretracks":
                        // The 0.001 keeps the division finite when both points coincide; (ntx,
                        // nty) is the unit normal used to offset the two tracks.
                        double dx = ox - x, dy = oy - y;
                        double len = Math.Sqrt(dx * dx + dy * dy) + 0.001;
                        double ntx = -dy / len, nty = dx / len;
                        double gDist = Settings.Width * 0.9 + 4;
                        double tw = Settings.Width * 0.55 + 2.4;
                        for (int s = -1; s <= 1; s += 2)
                        {
                            CxSeg(g, Mix(baseColor, endColor, 0.5), a * 0.35, tw * 1.5, x + ntx * gDist * s, y + nty * gDist * s, ox + ntx * gDist * s, oy + nty * gDist * s);
                            CxSeg(g, Color.FromArgb(150, 152, 165), a, tw, x + ntx * gDist * s, y + nty * gDist * s, ox + ntx * gDist * s, oy + nty * gDist * s);
                            // Even-indexed points add a dark tread mark across the track, spanning
                            // 0.45 track widths either side of its centre line.
                            if (prev.N % 2 == 0)
                                CxSeg(g, Color.FromArgb(40, 40, 48), a, 1.4, ox + ntx * (gDist * s - tw * 0.45), oy + nty * (gDist * s - tw * 0.45), ox + ntx * (gDist * s + tw * 0.45), oy + nty * (gDist * s + tw * 0.45));
                        }
                        break;
                    case "mountains":
                        if (prev.N % 3 != 0) break;
                        // Height is scaled by Hh(prev.N, 5) and by an age ramp: 0.3 at t = 1,
                        // reaching 1 once t is 0.86 or less.
                        double mh = (Settings.Width * 1.2 + 6) * (0.6 + Hh(prev.N, 5) * 0.8) * Math.Min(1, (1 - t) * 5 + 0.3);
                        double mw = Settings.Width * 0.9 + 5;
                        CxTri(g, Mix(baseColor, endColor, Hh(prev.N, 2)), a, ox - mw, oy, ox + mw, oy, ox, oy - mh);
                        // The cap spans 0.68 to 1 of the height with half-width 0.32*mw, which
                        // matches the main triangle's slopes at that height.
                        CxTri(g, Color.White, a, ox - mw * 0.32, oy - mh * 0.68, ox + mw * 0.32, oy - mh * 0.68, ox, oy - mh);
                        break;
                    case "orbitring":
                        CxSeg(g, baseColor, a * 0.7, Settings.Width * 0.25 + 1, x, y, ox, oy);
                        if (prev.N % 5 != 0) break;
                        double or = Settings.Width * 1.1 + 5;
                        // The satellite angle advances with time and effect speed, and the point
                        // index staggers satellites along the trail.
                        double th = worldMs * 0.006 * effSpeed + prev.N;
                        CxEllS(g, endColor, a * 0.45, 1.3, ox, oy, 0.4, or, or * 0.45);
                        double cx = Math.Cos(th) * or, cy = Math.Sin(th) * or * 0.45;
                        // The orbit point is rotated by 0.4 radians, the same tilt passed to the
                        // ellipse, so the white dot stays on the drawn ring.
                        CxDisc(g, Color.White, a, ox + cx * Math.Cos(0.4) - cy * Math.Sin(0.4), oy + cx * Math.Sin(0.4) + cy * Math.Cos(0.4), Settings.Width * 0.22 + 1.6);
                        CxDisc(g, baseColor, a, ox, oy, Settings.Width * 0.25 + 1.4);
                        break;
                    case "legend":
                        // Stroke width shrinks with age, from Width*2.2 + 1.5 when fresh to
                        // Width*0.6 + 1.5 at expiry, under three layers: halo, hue-cycling core
                        // and pale centre.
                        double sw = Settings.Width * (0.6 + 1.6 * t) + 1.5;
                        CxSeg(g, Color.FromArgb(255, 200, 60), a * 0.3, sw * 2.2, x, y, ox, oy);
                        CxSeg(g, Hsl(prev.N * 9 + worldMs * 0.1, 0.95, 0.62), a, sw * 0.75, x, y, ox, oy);
                        CxSeg(g, Color.FromArgb(255, 236, 160), a, sw * 0.22, x, y, ox, oy);
                        if (prev.N % 4 == 0)
                            CxStar4(g, Color.FromArgb(255, 230, 140), a, ox + Math.Sin(prev.N * 2.3) * sw * 1.4, oy + Math.Cos(prev.N * 1.7) * sw * 1.4, (Settings.Width * 0.35 + 2.4) * t + 0.5, worldMs * 0.006);
                        // Only the newest pair gets the crown; with Width 10, pr is 14 and its
                        // base peg sits 22.4 pixels above the point.
                        if (n != 1) break;
                        double pr = Settings.Width * 0.8 + 6, peg = oy - pr * 1.6;
                        CxTri(g, Color.FromArgb(255, 200, 60), a, ox - pr, peg + pr * 0.5, ox - pr * 0.55, peg - pr * 0.5, ox - pr * 0.1, peg + pr * 0.5);
                        CxTri(g, Color.FromArgb(255, 200, 60), a, ox - pr * 0.45, peg + pr * 0.5, ox, peg - pr * 0.7, ox + pr * 0.45, peg + pr * 0.5);
                        CxTri(g, Color.FromArgb(255, 200, 60), a, ox + pr * 0.1, peg + pr * 0.5, ox + pr * 0.55, peg - pr * 0.5, ox + pr, peg + pr * 0.5);
                        CxRRect(g, Color.FromArgb(255, 200, 60), a, ox, peg + pr * 0.55, pr * 2, pr * 0.35, 0);
                        CxDisc(g, Color.FromArgb(255, 77, 109), a, ox, peg + pr * 0.2, pr * 0.16);
                        break;
                    case "pixelsnake":
                        double cell = Settings.Width * 0.9 + 5;
                        // Positions are snapped down to a grid of cell size so body blocks line up
                        // as pixel cells.
                        double col0 = Math.Floor(ox / cell) * cell, row0 = Math.Floor(oy / cell) * cell;
                        if (prev.N % 2 == 0)
                        {
                            CxRect(g, Color.FromArgb(20, 60, 20), a, col0 - 1, row0 - 1, cell + 2, cell + 2);
                            // Alternating every fourth index between two greens gives the body a
                            // striped look.
                            if (prev.N % 4 == 0) CxRect(g, Color.FromArgb(80, 230, 90), a, col0 + 1, row0 + 1, cell - 2, cell - 2);
                            else CxRect(g, Color.FromArgb(50, 190, 70), a, col0 + 1, row0 + 1, cell - 2, cell - 2);
                            CxRect(g, Color.FromArgb(170, 255, 160), a * 0.7, col0 + 2, row0 + 2, cell * 0.30, cell * 0.30);
                        }
                        if (n == 1 && !noHead)
                        {
                            CxRect(g, Color.FromArgb(120, 255, 120), a, col0, row0, cell, cell);
                            CxRect(g, Color.FromArgb(12, 10, 24), a, col0 + cell * 0.2, row0 + cell * 0.25, cell * 0.18, cell * 0.18);
                            CxRect(g, Color.FromArgb(12, 10, 24), a, col0 + cell * 0.62, row0 + cell * 0.25, cell * 0.18, cell * 0.18);
                            CxRect(g, Color.FromArgb(255, 60, 90), a, col0 + cell * 0.42, row0 + cell, cell * 0.16, cell * 0.35);
                        }
                        // Every seventeenth point places a food pellet up to three cells away,
                        // offset by sin and cos of N and snapped to the grid.
                        if (prev.N % 17 == 0)
                        {
                            double fx = Math.Floor((ox + Math.Sin(prev.N) * cell * 3) / cell) * cell;
                            double fy = Math.Floor((oy + Math.Cos(prev.N) * cell * 3) / cell) * cell;
                            CxRect(g, Color.FromArgb(255, 60, 120), a, fx + cell * 0.15, fy + cell * 0.15, cell * 0.7, cell * 0.7);
                            CxRect(g, Color.White, a * 0.6, fx + cell * 0.25, fy + cell * 0.25, cell * 0.2, cell * 0.2);
                        }
                        break;
                    case "mazerunner":
                        PMaze pm = new PMaze();
                        // (pm.ux, pm.uy) is the unit direction from the current point to the older
                        // one; (bnx, bny) is its normal, used to offset the two walls by pw.
                        double bmx = ox - x, bmy = oy - y;
                        double bml = Math.Sqrt(bmx * bmx + bmy * bmy) + 0.001;
                        pm.ux = bmx / bml;
                        pm.uy = bmy / bml;
                        double bnx = -pm.uy, bny = pm.ux;
                        double pw = Settings.Width * 1.3 + 8;
                        for (int i = -1; i <= 1; i += 2)
                        {
                            CxSeg(g, Color.FromArgb(40, 90, 255), a * 0.35, 6, x + bnx * pw * i, y + bny * pw * i, ox + bnx * pw * i, oy + bny * pw * i);
                            CxSeg(g, Color.FromArgb(90, 160, 255), a, 2, x + bnx * pw * i, y + bny * pw * i, ox + bnx * pw * i, oy + bny * pw * i);
                        }
                        if (prev.N % 3 == 0)
                            CxRect(g, Color.FromArgb(255, 210, 170), a, ox - (Settings.Width * 0.12 + 1.2), oy - (Settings.Width * 0.12 + 1.2), Settings.Width * 0.24 + 2.4, Settings.Width * 0.24 + 2.4);
                        if (prev.N % 24 == 0)
                            CxDisc(g, Color.FromArgb(255, 210, 170), a * (0.6 + 0.4 * Math.Sin(worldMs * 0.01)), ox, oy, Settings.Width * 0.35 + 3);
                        // The cumulative distance table is keyed to this call's timestamp, so it
                        // is built once per call and reused by every later pair in the same loop.
                        if (mzStamp != now || mzD == null || mzD.Length < history.Count)
                        {
                            if (mzD == null || mzD.Length < history.Count) mzD = new double[history.Count + 64];
                            mzD[0] = 0;
                            for (int i = 1; i < history.Count; i++)
                            {
                                double mdx = history[i].P.X - history[i - 1].P.X;
                                double mdy = history[i].P.Y - history[i - 1].P.Y;
                                mzD[i] = mzD[i - 1] + Math.Sqrt(mdx * mdx + mdy * mdy);
                            }
                            mzStamp = now;
                        }
                        int cross = -1;
                        // Ghosts appear where the path length from history[0] first passes 1.2,
                        // 2.2 and 3.2 spacings; Width 10 gives spacing 50 and thresholds 60, 110
                        // and 160 pixels.
                        double spacing = Settings.Width * 2 + 30;
                        for (int j = 0; j < 3; j++)
                        {
                            double dl = spacing * (1.2 + j);
                            if (mzD[n - 1] <= dl && mzD[n] > dl) { cross = j; break; }
                        }
                        if (cross >= 0)
                        {
                            double boxAlpha = Math.Min(1, a * 1.8);
                            double psz = Settings.Width * 0.26 + 1.8;
                            // The crossing index picks the ghost colour: 0 red, 1 blue, 2 green.
                            Color boxColor = cross == 1 ? Color.FromArgb(60, 140, 255) : (cross == 0 ? Color.FromArgb(255, 40, 50) : Color.FromArgb(60, 220, 90));
                            double bx0 = Math.Floor(ox / psz) * psz - psz * 3.5;
                            double by0 = Math.Floor(oy / psz) * psz - psz * 3.5;
                            CxRect(g, boxColor, boxAlpha, bx0 + psz * 2, by0, psz * 3, psz);
                            CxRect(g, boxColor, boxAlpha, bx0 + psz, by0 + psz, psz * 5, psz);
                            CxRect(g, boxColor, boxAlpha, bx0, by0 + psz * 2, psz * 7, psz * 4);
                            // gh toggles every 140 ms, and adding cross puts neighbouring ghosts
                            // out of phase.
                            int gh = Math.Floor(worldMs / 140 + cross) % 2 == 0 ? 0 : 1;
                            for (int k = 0; k < 4; k++)
                                CxRect(g, boxColor, boxAlpha, bx0 + psz * (k * 2 + gh) - (gh == 1 && k == 3 ? psz : 0), by0 + psz * 6, psz, psz);
                            // Direction is reduced to -1, 0 or 1 per axis with a 0.4 threshold, so
                            // pupils shift half a pixel block toward the travel direction.
                            double fdx = pm.ux > 0.4 ? 1 : (pm.ux < -0.4 ? -1 : 0);
                            double fdy = pm.uy > 0.4 ? 1 : (pm.uy < -0.4 ? -1 : 0);
                            for (int i = 0; i < 2; i++)
                            {
                                double ex = bx0 + psz * (1 + i * 3);
                                CxRect(g, Color.White, boxAlpha, ex, by0 + psz * 2, psz * 2, psz * 2);
                                CxRect(g, Color.FromArgb(30, 40, 160), boxAlpha, ex + psz * 0.5 + fdx * psz * 0.5, by0 + psz * 2.5 + fdy * psz * 0.5, psz, psz);
                            }
                        }
                        if (n != 1 || noHead) break;
                        PPrev pp = new PPrev();
                        pp.x1 = prev.P.X;
                        pp.y1 = prev.P.Y;
                        PXhead ph = new PXhead();
                        ph.maze = pm;
                        ph.prev = pp;
                        ph.pr = Settings.Width * 0.9 + 7;
                        ph.pang = Math.Atan2(pm.uy, pm.ux);
                        // Mouth opening oscillates between 0.08 and 0.70 using the absolute value
                        // of a sine over time.
                        ph.pm = 0.08 + 0.62 * Math.Abs(Math.Sin(worldMs * 0.014));
                        // The normal side is chosen by the sign of pm.ux, so the highlight and eye
                        // switch sides when horizontal direction flips.
                        double dirx = (pm.ux < 0 ? bnx : -bnx), diry = (pm.ux < 0 ? bny : -bny);
                        CxFCurve(g, Color.FromArgb(255, 225, 40), a, 26, ph.CurveX, ph.CurveY);
                        CxDisc(g, Color.FromArgb(255, 245, 160), a * 0.6, ox - pm.ux * ph.pr * 0.3 + dirx * ph.pr * 0.45, oy - pm.uy * ph.pr * 0.3 + diry * ph.pr * 0.45, ph.pr * 0.16);
                        CxDisc(g, Color.FromArgb(12, 10, 24), a, ox + pm.ux * ph.pr * 0.12 + dirx * ph.pr * 0.5, oy + pm.uy * ph.pr * 0.12 + diry * ph.pr * 0.5, ph.pr * 0.13);
                        break;
                    case "echo":
                        // Echo rings shrink with age, their radius Width*1.6*t but never below
                        // 1.5.
                        Stroke(g, Mix(baseColor, endColor, 1 - t), a, Math.Max(0.8, width * 0.28), ox, oy, Math.Max(1.5, Settings.Width * 1.6 * t));
                        break;
                    case "dots":
                        Disc(g, col, a, ox, oy, Math.Max(0.6, width * 0.7));
                        break;
                }
            }
        }

        /// <summary>
        /// Scales a nominal count n by the Amount percentage, halved in light mode, and rounds the
        /// fraction up at random so the average matches. For example n = 10, Amount 25 and Light
        /// give 1.25, which returns 1, or 2 with a 25% chance.
        /// </summary>
        private int Amt(int n)
        {
            double x = n * Settings.Amount / 100.0 * (Light ? 0.5 : 1.0);
            int i = (int)Math.Floor(x);
            if (sparkleRandom.NextDouble() < x - i) i++;
            return i;
        }
    }
}
