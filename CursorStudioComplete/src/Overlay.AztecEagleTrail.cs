/*
 * Draws one frame of the cursor trail that follows the recorded pointer path onto a Graphics
 * surface, with "azteagle" as its one shaped style. DrawTrailList_2 walks the point history from
 * the oldest pair to the newest and fades each segment by its age against a lifetime derived from
 * Settings. It then applies the per-style skip patterns and an optional glow stroke, and for
 * azteagle lays a banded spine with side streaks, diamonds and spinning drops along the path. On
 * the last pair, which holds history[0], it builds a figure at the head from the recent heading:
 * two animated fans of feather strokes, a fan of five strokes, filled and outlined body and head
 * polygons, a beak and mirrored side details. All figure geometry is placed in a local frame of
 * forward and sideways unit vectors scaled by a width taken from Settings.Width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Treats history[0] as the head end, since the head figure reads history[0] and is drawn
        /// only when i reaches 1. PointAge.Time must be a Stopwatch timestamp, because ages are
        /// measured against Stopwatch.GetTimestamp. For azteagle, trArc is read at indices 0 to
        /// Count-2, so it must hold at least Count-1 values.
        /// </summary>
        private void DrawTrailList_2(Graphics g, System.Collections.Generic.List<PointAge> history)
        {
            // Runs before the early return, so TrailBack is called on every frame, including
            // frames where no trail is drawn.
            TrailBack(Settings.Shape);
            string trail = Settings.Trail;
            // Stops when the trail is off, when it is a particle style drawn elsewhere, or when
            // fewer than two points exist, because each step needs a pair.
            if (trail == "none" || IsParticleTrail(trail) || history.Count < 2) return;
            // Current time in raw Stopwatch ticks; each point's age is converted to milliseconds
            // below using Stopwatch.Frequency.
            long now = System.Diagnostics.Stopwatch.GetTimestamp();
            // Milliseconds since born; it drives colour cycling, the rainbow hue, drop spin and
            // the wingBeatH pulse.
            double t = (DateTime.UtcNow - born).TotalMilliseconds;
            // Lifetime in milliseconds after which a segment is fully faded, e.g. Length 10 gives
            // 120 + 140 = 260 ms before the TrailMul factor.
            double lifeMs2 = (120 + Settings.Length * 14) * TrailMul(trail);
            // The percentage settings are turned into 0..1 factors, so TrailOpacity 80 gives op
            // 0.8.
            double op = Settings.TrailOpacity / 100.0;
            double glowAmount = Settings.Glow / 100.0;
            double cycleSpeedFactor = Settings.ColorSpeed / 100.0;
            Settings.EffSpeed();
            // Both trail colours are computed once per frame from t and shared by every segment
            // and by the head figure.
            Color cC = CycCol(Settings.TrailColor, t);
            Color cC2 = CycCol(Settings.TrailColor2, t);
            // Walks from the oldest pair toward history[0], so newer segments and the head figure
            // are painted over older ones.
            for (int i = history.Count - 1; i > 0; i--)
            {
                // a is the older point of the pair and b the newer one; fade, pattern and colour
                // choices all read b.
                PointAge a = history[i]; PointAge b = history[i - 1];
                // Age of b in milliseconds, e.g. Frequency ticks elapsed give 1000 ms.
                double bAge = (now - b.Time) * 1000.0 / System.Diagnostics.Stopwatch.Frequency;
                // Linear fade from 1 at birth to 0 at lifeMs2, e.g. age 130 ms with a 260 ms
                // lifetime gives 0.5.
                double fade = 1 - bAge / lifeMs2;
                // Uses continue rather than break, so expired older pairs are skipped while newer
                // pairs further along are still drawn.
                if (fade <= 0) continue;
                // Skips points by their N counter to form gaps; with integer N, dash hides N 3..5,
                // 9..11 and so on, giving runs of three drawn and three hidden.
                if (trail == "dash" && (b.N / 3) % 2 == 1) continue;
                // echo keeps every fourth point, beads every second, footprints and stitch every
                // third.
                if (trail == "echo" && b.N % 4 != 0) continue;
                if (trail == "beads" && b.N % 2 != 0) continue;
                if (trail == "footprints" && b.N % 3 != 0) continue;
                if (trail == "stitch" && b.N % 3 != 0) continue;
                // Within each block of six N values, morse hides positions 3 and 5, leaving 0, 1,
                // 2 and 4 drawn.
                if (trail == "morse" && (b.N % 6 == 3 || b.N % 6 == 5)) continue;
                // Width shrinks with fade but never below 0.6, e.g. Width 8 at fade 0.5 gives 4.
                double lw = Math.Max(0.6, Settings.Width * fade);
                // Fade is boosted by 1.2 and capped at 1, so the newest sixth of a lifetime stays
                // at full opacity op.
                double alpha = op * Math.Min(1.0, fade * 1.2);
                // px/py2 are the older point a and ox2/oy2 the newer point b.
                double px = a.P.X, py2 = a.P.Y, ox2 = b.P.X, oy2 = b.P.Y;
                Color lc = cC;
                // Hue advances with time and by 5 per point counter, so neighbouring segments
                // differ in hue, e.g. t 6000 at factor 1 with N 2 gives 1000 + 10 = 1010.
                if (trail == "rainbow") lc = Hsl(t * cycleSpeedFactor / 6.0 + b.N * 5, 0.9, 0.62);
                else if (trail == "gradient") lc = Mix(cC, cC2, 1 - fade);
                // Glow stroke is 2.8 times the line width plus 2, e.g. lw 4 gives 13.2.
                double gw = lw * 2.8 + 2;
                // Glow is left out for comet, in low-detail mode and when Glow is zero, and is
                // drawn at 40 percent of the glow-scaled alpha.
                if (glowAmount > 0 && trail != "comet" && !lowDetail)
                    Seg(g, lc, alpha * glowAmount * 0.4, gw, px, py2, ox2, oy2);
                // azteagle is the only case handled here; every other non-particle style gets only
                // the glow stroke above from this method.
                switch (trail)
                {
                    case "azteagle":
                        {
                            // az is the trArc value for the newer point; the spine decoration
                            // appears only once it passes a threshold tied to the arm width.
                            double az = trArc[i - 1];
                            // Arm width from Settings.Width, e.g. Width 10 gives (4.5 + 5) * 1.55
                            // = 14.725.
                            double azwArm = (Settings.Width * 0.45 + 5) * 1.55;
                            // Direction is taken from the point up to four steps older to b, with
                            // the index clamped to the last entry, giving a smoother heading than
                            // one short segment.
                            double azbxL = b.P.X - history[Math.Min(history.Count - 1, i + 4)].P.X;
                            double azbyL = b.P.Y - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                            double azmagL = Math.Sqrt(azbxL * azbxL + azbyL * azbyL);
                            // When that span is under 1.5 px, falls back to the a-to-b segment
                            // direction.
                            if (azmagL < 1.5) { azbxL = ox2 - px; azbyL = oy2 - py2; azmagL = Math.Sqrt(azbxL * azbxL + azbyL * azbyL); }
                            // The small addition keeps the division below finite even when both
                            // points coincide.
                            azmagL += 0.001;
                            double aznxL = azbxL / azmagL;
                            double azmyL = azbyL / azmagL;
                            // Rotating the unit direction by 90 degrees gives the sideways axis
                            // used for every side offset.
                            double azpxL = -azmyL;
                            double azpyL = aznxL;
                            // azyF grows as the segment becomes more transparent, so older
                            // segments spread their side streaks wider and drop their drops lower.
                            double azyF = 1 - alpha;

                            // With arm width 14.725 the threshold is 35.34.
                            if (az > azwArm * 2.4)
                            {
                                // azStab ramps from 0 at the threshold to 1 one arm width later,
                                // e.g. az 42.7 gives (42.7 - 35.34) / 14.725 = 0.5.
                                double azStab = Math.Min(1, (az - azwArm * 2.4) / azwArm);
                                double azSegA = alpha * azStab;
                                // wS takes only -1 and +1, drawing one streak on each side of the
                                // spine.
                                for (int wS = -1; wS <= 1; wS += 2)
                                {
                                    // Side offset at b, e.g. azyF 0.4 gives 0.35 + 0.36 = 0.71 arm
                                    // widths.
                                    double wo2 = wS * azwArm * (0.35 + 0.9 * azyF);
                                    // Alternates the offset between full and 60 percent in runs of
                                    // three N values, so the streaks step in and out along the
                                    // path.
                                    double wlp2 = (Math.Floor(b.N / 3.0) % 2 == 0) ? 1 : 0.6;
                                    double wlc2 = wo2 * wlp2;
                                    // Same offset for the older end, using a.N so each streak can
                                    // connect two differently stepped ends.
                                    double whp2 = wS * azwArm * (0.35 + 0.9 * azyF) * ((Math.Floor(a.N / 3.0) % 2 == 0) ? 1 : 0.6);
                                    // A faint wide stroke is drawn first and the thin 0.65 stroke
                                    // over it along the same path, giving a soft halo under a
                                    // sharp line.
                                    CxSeg(g, cC2, azSegA * 0.15, azwArm * 0.3, px + azpxL * whp2, py2 + azpyL * whp2, ox2 + azpxL * wlc2, oy2 + azpyL * wlc2);
                                    CxSeg(g, cC2, azSegA, 0.65, px + azpxL * whp2, py2 + azpyL * whp2, ox2 + azpxL * wlc2, oy2 + azpyL * wlc2);
                                }
                                // Central spine between the two points, drawn over the side
                                // streaks.
                                CxSeg(g, cC, azSegA * 0.8, 0.55, px, py2, ox2, oy2);
                                // On every third N, a four-sided shape is placed at b and aligned
                                // to the direction plus 0.785 rad (about 45 degrees).
                                if (b.N % 3 == 0) CxNeonPoly(g, cC, azSegA, 0.5, ox2, oy2, 4, azwArm * 0.18, Math.Atan2(azmyL, aznxL) + 0.785);
                                // One point in eight, N values 4, 12, 20 and so on, carries a
                                // drop.
                                if (b.N % 8 == 4)
                                {
                                    // The sideways offset varies with N through a sine, up to two
                                    // arm widths either side.
                                    double flDrop = Math.Sin(b.N * 1.3) * azwArm * 2;
                                    double drx = ox2 + azpxL * flDrop;
                                    // Adds a downward shift in screen coordinates that grows with
                                    // azyF, so fainter drops hang lower.
                                    double dry = oy2 + azpyL * flDrop + azyF * azwArm * 2.2;
                                    // Spin grows at 0.003 rad per millisecond, about 3 rad per
                                    // second, and N offsets each drop's phase.
                                    double drot = t * 0.003 + b.N;
                                    double drcx = Math.Cos(drot), dryy = Math.Sin(drot);
                                    // The drop is a faint rounded rectangle, one arm long and 0.3
                                    // wide, with a line along its axis and a small shape a quarter
                                    // length from centre.
                                    CxRRect(g, cC2, azSegA * 0.35, drx, dry, azwArm * 1, azwArm * 0.3, drot);
                                    CxSeg(g, cC2, azSegA, 0.5, drx - drcx * azwArm * 0.5, dry - dryy * azwArm * 0.5, drx + drcx * azwArm * 0.5, dry + dryy * azwArm * 0.5);
                                    CxNeonPoly(g, cC, azSegA, 0.42, drx + drcx * azwArm * 0.25, dry + dryy * azwArm * 0.25, 4, azwArm * 0.08, drot + 0.785);
                                }
                            }
                            // Runs only in the last iteration, whose pair contains history[0], so
                            // the head figure is drawn once and over all trail segments. It still
                            // depends on that pair's fade passing, and its opacity follows that
                            // pair's alpha.
                            if (i == 1 && !noHead)
                            {
                                // Heading from the point up to seven steps older to the head,
                                // clamped to the history length.
                                double hbxL = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X;
                                double hbyL = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                                double hmagL = Math.Sqrt(hbxL * hbxL + hbyL * hbyL);
                                // Falls back to the a-to-b direction when the span is under 2 px;
                                // hnxL/hmyL then form the forward axis and hpxL/hpyL the sideways
                                // axis.
                                if (hmagL < 2) { hbxL = ox2 - px; hbyL = oy2 - py2; hmagL = Math.Sqrt(hbxL * hbxL + hbyL * hbyL); }
                                hmagL += 0.001;
                                double hnxL = hbxL / hmagL;
                                double hmyL = hbyL / hmagL;
                                double hpxL = -hmyL;
                                double hpyL = hnxL;
                                // Same width formula as azwArm; every head coordinate below is a
                                // forward and sideways multiple of wHd.
                                double wHd = (Settings.Width * 0.45 + 5) * 1.55;
                                // Pulse between 0 and 1 with a period of about 838 ms (2π /
                                // 0.0075).
                                double wingBeatH = 0.5 + 0.5 * Math.Sin(t * 0.0075);
                                double hxH = history[0].P.X;
                                double hyH = history[0].P.Y;
                                // Opacity is boosted 1.5 times and capped at 1, so the figure
                                // stays solid while the trail behind it fades.
                                double hA = Math.Min(1, alpha * 1.5);
                                // Body direction toward the point up to 17 steps back, i.e.
                                // pointing away from travel.
                                double hbxH = history[Math.Min(history.Count - 1, 17)].P.X - history[0].P.X;
                                double hbyH = history[Math.Min(history.Count - 1, 17)].P.Y - history[0].P.Y;
                                double hmagH = Math.Sqrt(hbxH * hbxH + hbyH * hbyH);
                                // When that span is shorter than two widths, the reversed heading
                                // is used and the magnitude is set to 1 so the division leaves it
                                // unchanged.
                                if (hmagH < wHd * 2) { hbxH = -hnxL; hbyH = -hmyL; hmagH = 1; }
                                hbxH /= hmagH; hbyH /= hmagH;
                                // Blends 60 percent of the trail direction with 40 percent of the
                                // reversed heading; on a straight path both agree and the result
                                // is simply the reversed heading.
                                hbxH = hbxH * 0.6 - hnxL * 0.4;
                                hbyH = hbyH * 0.6 - hmyL * 0.4;
                                double magbyH = Math.Sqrt(hbxH * hbxH + hbyH * hbyH) + 0.001;
                                // Renormalises the blend; the small addition avoids division by
                                // zero if the two directions cancel.
                                hbxH /= magbyH; hbyH /= magbyH;
                                // szS takes only -1 and +1, mirroring each fan across the forward
                                // axis.
                                for (int szS = -1; szS <= 1; szS += 2)
                                {
                                    // Fan root sits 1.2 widths behind the head and 0.35 widths to
                                    // the side.
                                    double ax2 = hxH + hnxL * wHd * -1.2 + hpxL * wHd * (0.35 * szS);
                                    double ay2 = hyH + hmyL * wHd * -1.2 + hpyL * wHd * (0.35 * szS);
                                    // Three rows of 7, 6 and 5 strokes, each row 26 percent
                                    // shorter than the one before.
                                    for (int ln = 0; ln < 3; ln++)
                                    {
                                        int cnt = ln == 0 ? 7 : ln == 1 ? 6 : 5;
                                        double sp2 = 1 - ln * 0.26;
                                        for (int q = 0; q < cnt; q++)
                                        {
                                            // Position across the row from 0 to 1; cnt is at least
                                            // 5, so cnt - 1 is never zero.
                                            double frt = q / (double)(cnt - 1);
                                            // Angle away from the body direction runs from 0.25
                                            // rad to 1.45 rad plus up to 0.5 from the pulse, and
                                            // each later row turns 0.06 rad less, e.g. frt 1 with
                                            // full pulse in row 0 gives 1.95 rad.
                                            double ang2 = 0.25 + frt * (1.2 + 0.5 * wingBeatH) - ln * 0.06;
                                            // Combines the body direction and the side axis by the
                                            // cosine and sine of ang2, turning toward the side
                                            // given by szS.
                                            double ofx = hbxH * Math.Cos(ang2) + hpxL * szS * Math.Sin(ang2);
                                            double ofy = hbyH * Math.Cos(ang2) + hpyL * szS * Math.Sin(ang2);
                                            // Length peaks mid-row, e.g. frt 0.5 gives sin(1.6) ≈
                                            // 1, so a factor of about 1.0, against about 0.76 at
                                            // frt 0 and 0.73 at frt 1; the pulse adds up to 12
                                            // percent.
                                            double lenR = wHd * (4.6 * sp2) * (0.6 + 0.4 * Math.Sin(0.4 + frt * 2.4)) * (0.88 + 0.12 * wingBeatH);
                                            double wdtR = wHd * (0.55 + ln * 0.15);
                                            // Centre point halfway along the stroke, used for the
                                            // rotated rectangles.
                                            double cxF = ax2 + ofx * (lenR * 0.5);
                                            double cyF = ay2 + ofy * (lenR * 0.5);
                                            // Row 0 shades from the first colour halfway toward
                                            // the second, row 1 uses the second colour, row 2
                                            // mixes 20 percent toward white.
                                            Color fC = ln == 1 ? cC2 : ln == 0 ? Mix(cC, cC2, frt * 0.5) : Mix(cC, Color.White, 0.2);
                                            double frot = Math.Atan2(ofy, ofx);
                                            // A faint coloured rectangle is covered by a slightly
                                            // smaller near-black one, leaving a coloured rim; the
                                            // order must stay so the dark fill sits on top.
                                            CxRRect(g, fC, hA * 0.2, cxF, cyF, lenR, wHd * 0.36, frot);
                                            CxRRect(g, Color.FromArgb(12, 10, 24), hA * 0.6, cxF, cyF, lenR * 0.9, wHd * 0.22, frot);
                                            // Shaft from the root to the tip, plus a small
                                            // diamond-rotated shape at 78 percent of the length.
                                            CxSeg(g, fC, hA, 0.55, ax2, ay2, ax2 + ofx * lenR, ay2 + ofy * lenR);
                                            CxNeonPoly(g, fC, hA, 0.5, ax2 + ofx * lenR * 0.78, ay2 + ofy * lenR * 0.78, 4, wHd * 0.12, frot + 0.785);
                                            // Three cross strokes at 1/4, 1/2 and 3/4 of the
                                            // length, each running 0.17 widths to both sides along
                                            // the perpendicular (-ofy, ofx).
                                            for (int pF = 1; pF < 4; pF++)
                                            {
                                                double fp = pF / 4.0;
                                                CxSeg(g, fC, hA * 0.55, 0.42, ax2 + ofx * lenR * fp - ofy * wHd * 0.17, ay2 + ofy * lenR * fp + ofx * wHd * 0.17, ax2 + ofx * lenR * fp + ofy * wHd * 0.17, ay2 + ofy * lenR * fp - ofx * wHd * 0.17);
                                            }
                                        }
                                    }
                                }
                                {
                                    // Five strokes fan out from one point 2.6 widths behind the
                                    // head; the sideways terms multiplied by zero leave that point
                                    // on the forward axis.
                                    double legA, legCs, legSn, legLen, legx, legy;
                                    // Fan angles are the body direction offset by -0.44, -0.22, 0,
                                    // +0.22 and +0.44 rad.
                                    legA = Math.Atan2(hbyH, hbxH) - 0.44;
                                    legCs = Math.Cos(legA); legSn = Math.Sin(legA);
                                    // Outer strokes are 2.2 widths long and the middle one 2.6, so
                                    // the centre stroke reaches furthest.
                                    legLen = wHd * 2.2;
                                    legx = hxH + hnxL * wHd * -2.6 + hpxL * wHd * 0;
                                    legy = hyH + hmyL * wHd * -2.6 + hpyL * wHd * 0;
                                    // Each stroke is drawn as a faint rectangle centred at half
                                    // length, a line over it and a small shape at 80 percent of
                                    // its length.
                                    CxRRect(g, cC2, hA * 0.25, legx + legCs * legLen * 0.5, legy + legSn * legLen * 0.5, legLen, wHd * 0.34, legA);
                                    CxSeg(g, cC2, hA, 0.55, legx, legy, legx + legCs * legLen, legy + legSn * legLen);
                                    CxNeonPoly(g, cC, hA, 0.42, legx + legCs * legLen * 0.8, legy + legSn * legLen * 0.8, 4, wHd * 0.1, legA + 0.785);
                                    legA = Math.Atan2(hbyH, hbxH) - 0.22;
                                    legCs = Math.Cos(legA); legSn = Math.Sin(legA);
                                    legLen = wHd * 2.2;
                                    legx = hxH + hnxL * wHd * -2.6 + hpxL * wHd * 0;
                                    legy = hyH + hmyL * wHd * -2.6 + hpyL * wHd * 0;
                                    CxRRect(g, cC2, hA * 0.25, legx + legCs * legLen * 0.5, legy + legSn * legLen * 0.5, legLen, wHd * 0.34, legA);
                                    CxSeg(g, cC2, hA, 0.55, legx, legy, legx + legCs * legLen, legy + legSn * legLen);
                                    CxNeonPoly(g, cC, hA, 0.42, legx + legCs * legLen * 0.8, legy + legSn * legLen * 0.8, 4, wHd * 0.1, legA + 0.785);
                                    legA = Math.Atan2(hbyH, hbxH) + 0;
                                    legCs = Math.Cos(legA); legSn = Math.Sin(legA);
                                    legLen = wHd * 2.6;
                                    legx = hxH + hnxL * wHd * -2.6 + hpxL * wHd * 0;
                                    legy = hyH + hmyL * wHd * -2.6 + hpyL * wHd * 0;
                                    CxRRect(g, cC2, hA * 0.25, legx + legCs * legLen * 0.5, legy + legSn * legLen * 0.5, legLen, wHd * 0.34, legA);
                                    CxSeg(g, cC2, hA, 0.55, legx, legy, legx + legCs * legLen, legy + legSn * legLen);
                                    CxNeonPoly(g, cC, hA, 0.42, legx + legCs * legLen * 0.8, legy + legSn * legLen * 0.8, 4, wHd * 0.1, legA + 0.785);
                                    legA = Math.Atan2(hbyH, hbxH) + 0.22;
                                    legCs = Math.Cos(legA); legSn = Math.Sin(legA);
                                    legLen = wHd * 2.2;
                                    legx = hxH + hnxL * wHd * -2.6 + hpxL * wHd * 0;
                                    legy = hyH + hmyL * wHd * -2.6 + hpyL * wHd * 0;
                                    CxRRect(g, cC2, hA * 0.25, legx + legCs * legLen * 0.5, legy + legSn * legLen * 0.5, legLen, wHd * 0.34, legA);
                                    CxSeg(g, cC2, hA, 0.55, legx, legy, legx + legCs * legLen, legy + legSn * legLen);
                                    CxNeonPoly(g, cC, hA, 0.42, legx + legCs * legLen * 0.8, legy + legSn * legLen * 0.8, 4, wHd * 0.1, legA + 0.785);
                                    legA = Math.Atan2(hbyH, hbxH) + 0.44;
                                    legCs = Math.Cos(legA); legSn = Math.Sin(legA);
                                    legLen = wHd * 2.2;
                                    legx = hxH + hnxL * wHd * -2.6 + hpxL * wHd * 0;
                                    legy = hyH + hmyL * wHd * -2.6 + hpyL * wHd * 0;
                                    CxRRect(g, cC2, hA * 0.25, legx + legCs * legLen * 0.5, legy + legSn * legLen * 0.5, legLen, wHd * 0.34, legA);
                                    CxSeg(g, cC2, hA, 0.55, legx, legy, legx + legCs * legLen, legy + legSn * legLen);
                                    CxNeonPoly(g, cC, hA, 0.42, legx + legCs * legLen * 0.8, legy + legSn * legLen * 0.8, 4, wHd * 0.1, legA + 0.785);
                                }
                                // Ten near-black triangles share a centre 1.5 widths behind the
                                // head and fill a closed outline through ten points, from -0.3
                                // forward around to -3 and back, 0.65 widths at its widest. They
                                // must stay before the outline strokes so the edges remain
                                // visible.
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.85, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0, hxH + hnxL * wHd * -0.3 + hpxL * wHd * 0, hyH + hmyL * wHd * -0.3 + hpyL * wHd * 0, hxH + hnxL * wHd * -0.5 + hpxL * wHd * 0.5, hyH + hmyL * wHd * -0.5 + hpyL * wHd * 0.5);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.85, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0, hxH + hnxL * wHd * -0.5 + hpxL * wHd * 0.5, hyH + hmyL * wHd * -0.5 + hpyL * wHd * 0.5, hxH + hnxL * wHd * -1.4 + hpxL * wHd * 0.65, hyH + hmyL * wHd * -1.4 + hpyL * wHd * 0.65);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.85, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0, hxH + hnxL * wHd * -1.4 + hpxL * wHd * 0.65, hyH + hmyL * wHd * -1.4 + hpyL * wHd * 0.65, hxH + hnxL * wHd * -2.3 + hpxL * wHd * 0.45, hyH + hmyL * wHd * -2.3 + hpyL * wHd * 0.45);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.85, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0, hxH + hnxL * wHd * -2.3 + hpxL * wHd * 0.45, hyH + hmyL * wHd * -2.3 + hpyL * wHd * 0.45, hxH + hnxL * wHd * -2.8 + hpxL * wHd * 0.2, hyH + hmyL * wHd * -2.8 + hpyL * wHd * 0.2);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.85, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0, hxH + hnxL * wHd * -2.8 + hpxL * wHd * 0.2, hyH + hmyL * wHd * -2.8 + hpyL * wHd * 0.2, hxH + hnxL * wHd * -3 + hpxL * wHd * 0, hyH + hmyL * wHd * -3 + hpyL * wHd * 0);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.85, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0, hxH + hnxL * wHd * -3 + hpxL * wHd * 0, hyH + hmyL * wHd * -3 + hpyL * wHd * 0, hxH + hnxL * wHd * -2.8 + hpxL * wHd * -0.2, hyH + hmyL * wHd * -2.8 + hpyL * wHd * -0.2);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.85, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0, hxH + hnxL * wHd * -2.8 + hpxL * wHd * -0.2, hyH + hmyL * wHd * -2.8 + hpyL * wHd * -0.2, hxH + hnxL * wHd * -2.3 + hpxL * wHd * -0.45, hyH + hmyL * wHd * -2.3 + hpyL * wHd * -0.45);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.85, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0, hxH + hnxL * wHd * -2.3 + hpxL * wHd * -0.45, hyH + hmyL * wHd * -2.3 + hpyL * wHd * -0.45, hxH + hnxL * wHd * -1.4 + hpxL * wHd * -0.65, hyH + hmyL * wHd * -1.4 + hpyL * wHd * -0.65);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.85, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0, hxH + hnxL * wHd * -1.4 + hpxL * wHd * -0.65, hyH + hmyL * wHd * -1.4 + hpyL * wHd * -0.65, hxH + hnxL * wHd * -0.5 + hpxL * wHd * -0.5, hyH + hmyL * wHd * -0.5 + hpyL * wHd * -0.5);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.85, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0, hxH + hnxL * wHd * -0.5 + hpxL * wHd * -0.5, hyH + hmyL * wHd * -0.5 + hpyL * wHd * -0.5, hxH + hnxL * wHd * -0.3 + hpxL * wHd * 0, hyH + hmyL * wHd * -0.3 + hpyL * wHd * 0);
                                // Ten strokes trace the same outline point by point, each ending
                                // where the next begins, closing back at -0.3.
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -0.3 + hpxL * wHd * 0, hyH + hmyL * wHd * -0.3 + hpyL * wHd * 0, hxH + hnxL * wHd * -0.5 + hpxL * wHd * 0.5, hyH + hmyL * wHd * -0.5 + hpyL * wHd * 0.5);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -0.5 + hpxL * wHd * 0.5, hyH + hmyL * wHd * -0.5 + hpyL * wHd * 0.5, hxH + hnxL * wHd * -1.4 + hpxL * wHd * 0.65, hyH + hmyL * wHd * -1.4 + hpyL * wHd * 0.65);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -1.4 + hpxL * wHd * 0.65, hyH + hmyL * wHd * -1.4 + hpyL * wHd * 0.65, hxH + hnxL * wHd * -2.3 + hpxL * wHd * 0.45, hyH + hmyL * wHd * -2.3 + hpyL * wHd * 0.45);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -2.3 + hpxL * wHd * 0.45, hyH + hmyL * wHd * -2.3 + hpyL * wHd * 0.45, hxH + hnxL * wHd * -2.8 + hpxL * wHd * 0.2, hyH + hmyL * wHd * -2.8 + hpyL * wHd * 0.2);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -2.8 + hpxL * wHd * 0.2, hyH + hmyL * wHd * -2.8 + hpyL * wHd * 0.2, hxH + hnxL * wHd * -3 + hpxL * wHd * 0, hyH + hmyL * wHd * -3 + hpyL * wHd * 0);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -3 + hpxL * wHd * 0, hyH + hmyL * wHd * -3 + hpyL * wHd * 0, hxH + hnxL * wHd * -2.8 + hpxL * wHd * -0.2, hyH + hmyL * wHd * -2.8 + hpyL * wHd * -0.2);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -2.8 + hpxL * wHd * -0.2, hyH + hmyL * wHd * -2.8 + hpyL * wHd * -0.2, hxH + hnxL * wHd * -2.3 + hpxL * wHd * -0.45, hyH + hmyL * wHd * -2.3 + hpyL * wHd * -0.45);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -2.3 + hpxL * wHd * -0.45, hyH + hmyL * wHd * -2.3 + hpyL * wHd * -0.45, hxH + hnxL * wHd * -1.4 + hpxL * wHd * -0.65, hyH + hmyL * wHd * -1.4 + hpyL * wHd * -0.65);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -1.4 + hpxL * wHd * -0.65, hyH + hmyL * wHd * -1.4 + hpyL * wHd * -0.65, hxH + hnxL * wHd * -0.5 + hpxL * wHd * -0.5, hyH + hmyL * wHd * -0.5 + hpyL * wHd * -0.5);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -0.5 + hpxL * wHd * -0.5, hyH + hmyL * wHd * -0.5 + hpyL * wHd * -0.5, hxH + hnxL * wHd * -0.3 + hpxL * wHd * 0, hyH + hmyL * wHd * -0.3 + hpyL * wHd * 0);
                                // Four pairs of short strokes run down the centre at -0.8, -1.25,
                                // -1.7 and -2.15 widths, each reaching 0.25 further back and 0.32
                                // to either side.
                                CxSeg(g, cC, hA * 0.8, 0.5, hxH + hnxL * wHd * -0.8 + hpxL * wHd * 0, hyH + hmyL * wHd * -0.8 + hpyL * wHd * 0, hxH + hnxL * wHd * -1.05 + hpxL * wHd * 0.32, hyH + hmyL * wHd * -1.05 + hpyL * wHd * 0.32);
                                CxSeg(g, cC, hA * 0.8, 0.5, hxH + hnxL * wHd * -0.8 + hpxL * wHd * 0, hyH + hmyL * wHd * -0.8 + hpyL * wHd * 0, hxH + hnxL * wHd * -1.05 + hpxL * wHd * -0.32, hyH + hmyL * wHd * -1.05 + hpyL * wHd * -0.32);
                                CxSeg(g, cC, hA * 0.8, 0.5, hxH + hnxL * wHd * -1.25 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.25 + hpyL * wHd * 0, hxH + hnxL * wHd * -1.5 + hpxL * wHd * 0.32, hyH + hmyL * wHd * -1.5 + hpyL * wHd * 0.32);
                                CxSeg(g, cC, hA * 0.8, 0.5, hxH + hnxL * wHd * -1.25 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.25 + hpyL * wHd * 0, hxH + hnxL * wHd * -1.5 + hpxL * wHd * -0.32, hyH + hmyL * wHd * -1.5 + hpyL * wHd * -0.32);
                                // The long decimals are just -0.8 minus multiples of 0.45, i.e.
                                // -1.7 and -1.95.
                                CxSeg(g, cC, hA * 0.8, 0.5, hxH + hnxL * wHd * -1.7000000000000002 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.7000000000000002 + hpyL * wHd * 0, hxH + hnxL * wHd * -1.9500000000000002 + hpxL * wHd * 0.32, hyH + hmyL * wHd * -1.9500000000000002 + hpyL * wHd * 0.32);
                                CxSeg(g, cC, hA * 0.8, 0.5, hxH + hnxL * wHd * -1.7000000000000002 + hpxL * wHd * 0, hyH + hmyL * wHd * -1.7000000000000002 + hpyL * wHd * 0, hxH + hnxL * wHd * -1.9500000000000002 + hpxL * wHd * -0.32, hyH + hmyL * wHd * -1.9500000000000002 + hpyL * wHd * -0.32);
                                CxSeg(g, cC, hA * 0.8, 0.5, hxH + hnxL * wHd * -2.1500000000000004 + hpxL * wHd * 0, hyH + hmyL * wHd * -2.1500000000000004 + hpyL * wHd * 0, hxH + hnxL * wHd * -2.4000000000000004 + hpxL * wHd * 0.32, hyH + hmyL * wHd * -2.4000000000000004 + hpyL * wHd * 0.32);
                                CxSeg(g, cC, hA * 0.8, 0.5, hxH + hnxL * wHd * -2.1500000000000004 + hpxL * wHd * 0, hyH + hmyL * wHd * -2.1500000000000004 + hpyL * wHd * 0, hxH + hnxL * wHd * -2.4000000000000004 + hpxL * wHd * -0.32, hyH + hmyL * wHd * -2.4000000000000004 + hpyL * wHd * -0.32);
                                // Eight near-black triangles fan around the head point itself and
                                // fill an outline running from 0.85 forward through ±0.45 sideways
                                // to -0.6 behind; drawn after the body fill so this shape overlaps
                                // it.
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.9, hxH + hnxL * wHd * 0 + hpxL * wHd * 0, hyH + hmyL * wHd * 0 + hpyL * wHd * 0, hxH + hnxL * wHd * 0.85 + hpxL * wHd * 0, hyH + hmyL * wHd * 0.85 + hpyL * wHd * 0, hxH + hnxL * wHd * 0.6 + hpxL * wHd * 0.3, hyH + hmyL * wHd * 0.6 + hpyL * wHd * 0.3);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.9, hxH + hnxL * wHd * 0 + hpxL * wHd * 0, hyH + hmyL * wHd * 0 + hpyL * wHd * 0, hxH + hnxL * wHd * 0.6 + hpxL * wHd * 0.3, hyH + hmyL * wHd * 0.6 + hpyL * wHd * 0.3, hxH + hnxL * wHd * 0.1 + hpxL * wHd * 0.45, hyH + hmyL * wHd * 0.1 + hpyL * wHd * 0.45);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.9, hxH + hnxL * wHd * 0 + hpxL * wHd * 0, hyH + hmyL * wHd * 0 + hpyL * wHd * 0, hxH + hnxL * wHd * 0.1 + hpxL * wHd * 0.45, hyH + hmyL * wHd * 0.1 + hpyL * wHd * 0.45, hxH + hnxL * wHd * -0.4 + hpxL * wHd * 0.4, hyH + hmyL * wHd * -0.4 + hpyL * wHd * 0.4);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.9, hxH + hnxL * wHd * 0 + hpxL * wHd * 0, hyH + hmyL * wHd * 0 + hpyL * wHd * 0, hxH + hnxL * wHd * -0.4 + hpxL * wHd * 0.4, hyH + hmyL * wHd * -0.4 + hpyL * wHd * 0.4, hxH + hnxL * wHd * -0.6 + hpxL * wHd * 0, hyH + hmyL * wHd * -0.6 + hpyL * wHd * 0);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.9, hxH + hnxL * wHd * 0 + hpxL * wHd * 0, hyH + hmyL * wHd * 0 + hpyL * wHd * 0, hxH + hnxL * wHd * -0.6 + hpxL * wHd * 0, hyH + hmyL * wHd * -0.6 + hpyL * wHd * 0, hxH + hnxL * wHd * -0.4 + hpxL * wHd * -0.4, hyH + hmyL * wHd * -0.4 + hpyL * wHd * -0.4);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.9, hxH + hnxL * wHd * 0 + hpxL * wHd * 0, hyH + hmyL * wHd * 0 + hpyL * wHd * 0, hxH + hnxL * wHd * -0.4 + hpxL * wHd * -0.4, hyH + hmyL * wHd * -0.4 + hpyL * wHd * -0.4, hxH + hnxL * wHd * 0.1 + hpxL * wHd * -0.45, hyH + hmyL * wHd * 0.1 + hpyL * wHd * -0.45);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.9, hxH + hnxL * wHd * 0 + hpxL * wHd * 0, hyH + hmyL * wHd * 0 + hpyL * wHd * 0, hxH + hnxL * wHd * 0.1 + hpxL * wHd * -0.45, hyH + hmyL * wHd * 0.1 + hpyL * wHd * -0.45, hxH + hnxL * wHd * 0.6 + hpxL * wHd * -0.3, hyH + hmyL * wHd * 0.6 + hpyL * wHd * -0.3);
                                CxTri(g, Color.FromArgb(12, 10, 24), hA * 0.9, hxH + hnxL * wHd * 0 + hpxL * wHd * 0, hyH + hmyL * wHd * 0 + hpyL * wHd * 0, hxH + hnxL * wHd * 0.6 + hpxL * wHd * -0.3, hyH + hmyL * wHd * 0.6 + hpyL * wHd * -0.3, hxH + hnxL * wHd * 0.85 + hpxL * wHd * 0, hyH + hmyL * wHd * 0.85 + hpyL * wHd * 0);
                                // Eight strokes outline that same shape, closing back at 0.85
                                // forward.
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * 0.85 + hpxL * wHd * 0, hyH + hmyL * wHd * 0.85 + hpyL * wHd * 0, hxH + hnxL * wHd * 0.6 + hpxL * wHd * 0.3, hyH + hmyL * wHd * 0.6 + hpyL * wHd * 0.3);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * 0.6 + hpxL * wHd * 0.3, hyH + hmyL * wHd * 0.6 + hpyL * wHd * 0.3, hxH + hnxL * wHd * 0.1 + hpxL * wHd * 0.45, hyH + hmyL * wHd * 0.1 + hpyL * wHd * 0.45);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * 0.1 + hpxL * wHd * 0.45, hyH + hmyL * wHd * 0.1 + hpyL * wHd * 0.45, hxH + hnxL * wHd * -0.4 + hpxL * wHd * 0.4, hyH + hmyL * wHd * -0.4 + hpyL * wHd * 0.4);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -0.4 + hpxL * wHd * 0.4, hyH + hmyL * wHd * -0.4 + hpyL * wHd * 0.4, hxH + hnxL * wHd * -0.6 + hpxL * wHd * 0, hyH + hmyL * wHd * -0.6 + hpyL * wHd * 0);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -0.6 + hpxL * wHd * 0, hyH + hmyL * wHd * -0.6 + hpyL * wHd * 0, hxH + hnxL * wHd * -0.4 + hpxL * wHd * -0.4, hyH + hmyL * wHd * -0.4 + hpyL * wHd * -0.4);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * -0.4 + hpxL * wHd * -0.4, hyH + hmyL * wHd * -0.4 + hpyL * wHd * -0.4, hxH + hnxL * wHd * 0.1 + hpxL * wHd * -0.45, hyH + hmyL * wHd * 0.1 + hpyL * wHd * -0.45);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * 0.1 + hpxL * wHd * -0.45, hyH + hmyL * wHd * 0.1 + hpyL * wHd * -0.45, hxH + hnxL * wHd * 0.6 + hpxL * wHd * -0.3, hyH + hmyL * wHd * 0.6 + hpyL * wHd * -0.3);
                                CxNeon(g, cC2, hA * 1.0, 0.85, hxH + hnxL * wHd * 0.6 + hpxL * wHd * -0.3, hyH + hmyL * wHd * 0.6 + hpyL * wHd * -0.3, hxH + hnxL * wHd * 0.85 + hpxL * wHd * 0, hyH + hmyL * wHd * 0.85 + hpyL * wHd * 0);
                                // Scratch coordinates reused by each piece below; in places pey
                                // and peh hold the x and y of one point rather than what their
                                // names suggest.
                                double pex, pey, pew, peh, vort;
                                {
                                    // Upper shape from 0.7 to 1.55 widths forward, with its base
                                    // spanning ±0.18 sideways.
                                    pex = hxH + hnxL * wHd * 0.7 + hpxL * wHd * 0.18;
                                    pey = hyH + hmyL * wHd * 0.7 + hpyL * wHd * 0.18;
                                    pew = hxH + hnxL * wHd * 1.55 + hpxL * wHd * 0.05;
                                    peh = hyH + hmyL * wHd * 1.55 + hpyL * wHd * 0.05;
                                    CxTri(g, cC2, hA * 1, pex, pey, pew, peh, hxH + hnxL * wHd * 0.7 + hpxL * wHd * -0.18, hyH + hmyL * wHd * 0.7 + hpyL * wHd * -0.18);
                                    pex = hxH + hnxL * wHd * 1.55 + hpxL * wHd * 0.05;
                                    pey = hyH + hmyL * wHd * 1.55 + hpyL * wHd * 0.05;
                                    pew = hxH + hnxL * wHd * 1.35 + hpxL * wHd * -0.12;
                                    peh = hyH + hmyL * wHd * 1.35 + hpyL * wHd * -0.12;
                                    // Second shape hooks back from the 1.55 tip to 1.35 forward
                                    // and 0.12 sideways, with a third corner at 1.2 on the axis.
                                    CxTri(g, cC2, hA * 1, pex, pey, pew, peh, hxH + hnxL * wHd * 1.2 + hpxL * wHd * 0, hyH + hmyL * wHd * 1.2 + hpyL * wHd * 0);
                                    pex = hxH + hnxL * wHd * 0.7 + hpxL * wHd * 0.18;
                                    pey = hyH + hmyL * wHd * 0.7 + hpyL * wHd * 0.18;
                                    pew = hxH + hnxL * wHd * 1.55 + hpxL * wHd * 0.05;
                                    peh = hyH + hmyL * wHd * 1.55 + hpyL * wHd * 0.05;
                                    // Outlines the upper edge of the first shape and then the hook
                                    // edge, both in the second colour.
                                    CxNeon(g, cC2, hA, 0.65, pex, pey, pew, peh);
                                    pex = hxH + hnxL * wHd * 1.55 + hpxL * wHd * 0.05;
                                    pey = hyH + hmyL * wHd * 1.55 + hpyL * wHd * 0.05;
                                    pew = hxH + hnxL * wHd * 1.35 + hpxL * wHd * -0.12;
                                    peh = hyH + hmyL * wHd * 1.35 + hpyL * wHd * -0.12;
                                    CxNeon(g, cC2, hA, 0.65, pex, pey, pew, peh);
                                    // Here pey and peh are the x and y of a point 0.3 forward and
                                    // 0.26 to the side; a four-sided shape is drawn there, aligned
                                    // to the heading plus 0.785 rad.
                                    pey = hxH + hnxL * wHd * 0.3 + hpxL * wHd * 0.26;
                                    peh = hyH + hmyL * wHd * 0.3 + hpyL * wHd * 0.26;
                                    double pen = 4; double pem; pem = wHd * 0.13;
                                    vort = Math.Atan2(hmyL, hnxL) + 0.785;
                                    CxNeonPoly(g, cC, hA, 0.55, pey, peh, (int)pen, pem, vort);
                                    // A white disc sits on top, its radius 0.05 widths plus 0.15
                                    // so it stays visible at small widths.
                                    CxDisc(g, Color.White, hA, pey, peh, wHd * 0.05 + 0.15);
                                    // A short stroke runs back from 0.45 forward at 0.26 side to
                                    // -0.2 forward at 0.42 side.
                                    pex = hxH + hnxL * wHd * 0.45 + hpxL * wHd * 0.26;
                                    pey = hyH + hmyL * wHd * 0.45 + hpyL * wHd * 0.26;
                                    pew = hxH + hnxL * wHd * -0.2 + hpxL * wHd * 0.42;
                                    peh = hyH + hmyL * wHd * -0.2 + hpyL * wHd * 0.42;
                                    CxSeg(g, cC, hA * 0.8, 0.5, pex, pey, pew, peh);
                                    // Four outlined triangles follow, each starting 0.1 further
                                    // back and 0.05 further out, with tips 0.15 further back and
                                    // 0.2 further out, and alternating the second and first
                                    // colours.
                                    pex = hxH + hnxL * wHd * -0.2 + hpxL * wHd * 0.2;
                                    pey = hyH + hmyL * wHd * -0.2 + hpyL * wHd * 0.2;
                                    pew = hxH + hnxL * wHd * -1 + hpxL * wHd * 0.55;
                                    peh = hyH + hmyL * wHd * -1 + hpyL * wHd * 0.55;
                                    double cex = hxH + hnxL * wHd * -0.4 + hpxL * wHd * 0.1;
                                    double cey = hyH + hmyL * wHd * -0.4 + hpyL * wHd * 0.1;
                                    CxNeonTri(g, cC2, hA, 0.5, pex, pey, pew, peh, cex, cey);
                                    // The long decimals are rounded sums, e.g. -0.3, 0.15 and
                                    // 0.95; they continue the same steps.
                                    pex = hxH + hnxL * wHd * -0.30000000000000004 + hpxL * wHd * 0.25;
                                    pey = hyH + hmyL * wHd * -0.30000000000000004 + hpyL * wHd * 0.25;
                                    pew = hxH + hnxL * wHd * -1.15 + hpxL * wHd * 0.75;
                                    peh = hyH + hmyL * wHd * -1.15 + hpyL * wHd * 0.75;
                                    cex = hxH + hnxL * wHd * -0.5 + hpxL * wHd * 0.15000000000000002;
                                    cey = hyH + hmyL * wHd * -0.5 + hpyL * wHd * 0.15000000000000002;
                                    CxNeonTri(g, cC, hA, 0.5, pex, pey, pew, peh, cex, cey);
                                    pex = hxH + hnxL * wHd * -0.4 + hpxL * wHd * 0.30000000000000004;
                                    pey = hyH + hmyL * wHd * -0.4 + hpyL * wHd * 0.30000000000000004;
                                    pew = hxH + hnxL * wHd * -1.3 + hpxL * wHd * 0.9500000000000001;
                                    peh = hyH + hmyL * wHd * -1.3 + hpyL * wHd * 0.9500000000000001;
                                    cex = hxH + hnxL * wHd * -0.6000000000000001 + hpxL * wHd * 0.2;
                                    cey = hyH + hmyL * wHd * -0.6000000000000001 + hpyL * wHd * 0.2;
                                    CxNeonTri(g, cC2, hA, 0.5, pex, pey, pew, peh, cex, cey);
                                    pex = hxH + hnxL * wHd * -0.5 + hpxL * wHd * 0.35000000000000003;
                                    pey = hyH + hmyL * wHd * -0.5 + hpyL * wHd * 0.35000000000000003;
                                    pew = hxH + hnxL * wHd * -1.45 + hpxL * wHd * 1.1500000000000001;
                                    peh = hyH + hmyL * wHd * -1.45 + hpyL * wHd * 1.1500000000000001;
                                    cex = hxH + hnxL * wHd * -0.7000000000000001 + hpxL * wHd * 0.25;
                                    cey = hyH + hmyL * wHd * -0.7000000000000001 + hpyL * wHd * 0.25;
                                    CxNeonTri(g, cC, hA, 0.5, pex, pey, pew, peh, cex, cey);
                                    // The same point, disc, stroke and four triangles are repeated
                                    // with negated sideways factors, mirroring them to the other
                                    // side.
                                    pey = hxH + hnxL * wHd * 0.3 + hpxL * wHd * -0.26;
                                    peh = hyH + hmyL * wHd * 0.3 + hpyL * wHd * -0.26;
                                    pen = 4; pem = wHd * 0.13;
                                    vort = Math.Atan2(hmyL, hnxL) + 0.785;
                                    CxNeonPoly(g, cC, hA, 0.55, pey, peh, (int)pen, pem, vort);
                                    CxDisc(g, Color.White, hA, pey, peh, wHd * 0.05 + 0.15);
                                    pex = hxH + hnxL * wHd * 0.45 + hpxL * wHd * -0.26;
                                    pey = hyH + hmyL * wHd * 0.45 + hpyL * wHd * -0.26;
                                    pew = hxH + hnxL * wHd * -0.2 + hpxL * wHd * -0.42;
                                    peh = hyH + hmyL * wHd * -0.2 + hpyL * wHd * -0.42;
                                    CxSeg(g, cC, hA * 0.8, 0.5, pex, pey, pew, peh);
                                    // Mirror of the first triangle, at -0.2 forward and -0.2 side
                                    // with its tip at -1 forward and -0.55 side.
                                    pex = hxH + hnxL * wHd * -0.2 + hpxL * wHd * -0.2;
                                    pey = hyH + hmyL * wHd * -0.2 + hpyL * wHd * -0.2;
                                    pew = hxH + hnxL * wHd * -1 + hpxL * wHd * -0.55;
                                    peh = hyH + hmyL * wHd * -1 + hpyL * wHd * -0.55;
                                    cex = hxH + hnxL * wHd * -0.4 + hpxL * wHd * -0.1;
                                    cey = hyH + hmyL * wHd * -0.4 + hpyL * wHd * -0.1;
                                    CxNeonTri(g, cC2, hA, 0.5, pex, pey, pew, peh, cex, cey);
                                    pex = hxH + hnxL * wHd * -0.30000000000000004 + hpxL * wHd * -0.25;
                                    pey = hyH + hmyL * wHd * -0.30000000000000004 + hpyL * wHd * -0.25;
                                    pew = hxH + hnxL * wHd * -1.15 + hpxL * wHd * -0.75;
                                    peh = hyH + hmyL * wHd * -1.15 + hpyL * wHd * -0.75;
                                    cex = hxH + hnxL * wHd * -0.5 + hpxL * wHd * -0.15000000000000002;
                                    cey = hyH + hmyL * wHd * -0.5 + hpyL * wHd * -0.15000000000000002;
                                    CxNeonTri(g, cC, hA, 0.5, pex, pey, pew, peh, cex, cey);
                                    pex = hxH + hnxL * wHd * -0.4 + hpxL * wHd * -0.30000000000000004;
                                    pey = hyH + hmyL * wHd * -0.4 + hpyL * wHd * -0.30000000000000004;
                                    pew = hxH + hnxL * wHd * -1.3 + hpxL * wHd * -0.9500000000000001;
                                    peh = hyH + hmyL * wHd * -1.3 + hpyL * wHd * -0.9500000000000001;
                                    cex = hxH + hnxL * wHd * -0.6000000000000001 + hpxL * wHd * -0.2;
                                    cey = hyH + hmyL * wHd * -0.6000000000000001 + hpyL * wHd * -0.2;
                                    CxNeonTri(g, cC2, hA, 0.5, pex, pey, pew, peh, cex, cey);
                                    pex = hxH + hnxL * wHd * -0.5 + hpxL * wHd * -0.35000000000000003;
                                    pey = hyH + hmyL * wHd * -0.5 + hpyL * wHd * -0.35000000000000003;
                                    pew = hxH + hnxL * wHd * -1.45 + hpxL * wHd * -1.1500000000000001;
                                    peh = hyH + hmyL * wHd * -1.45 + hpyL * wHd * -1.1500000000000001;
                                    cex = hxH + hnxL * wHd * -0.7000000000000001 + hpxL * wHd * -0.25;
                                    cey = hyH + hmyL * wHd * -0.7000000000000001 + hpyL * wHd * -0.25;
                                    CxNeonTri(g, cC, hA, 0.5, pex, pey, pew, peh, cex, cey);
                                }
                            }
                        }
                        // Ends the azteagle case; any other trail value falls through the switch
                        // without drawing more.
                        break;
                }
            }
        }
    }
}
