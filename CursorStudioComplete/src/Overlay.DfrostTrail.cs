/*
 * Renders one frame of the cursor trail onto a GDI+ Graphics from a list of timed points, where
 * index 0 is the newest position. DrawTrailList_18 walks the points in pairs from oldest to
 * newest. It ages each pair against a lifetime taken from Settings and draws a glow stroke for
 * every pair still alive. For the "dfrost" style it also draws a fading body band with decorations
 * chosen by each point's N counter, a spiked tip at the oldest point and, on the last pass, a
 * winged head with an optional beam. Per-frame values such as the clock, the pair's older point,
 * the head frame and the wing frame are written into Overlay.Shared* objects, and members of those
 * objects are passed to the CxCurve calls, so each object's fields have to be set before it is
 * handed over.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using System.Web.Script.Serialization;
using System.Diagnostics;
[assembly: System.Reflection.AssemblyVersion("0.0.6.0")]
namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        /// <summary>
        /// Returns without drawing when the style is "none", when IsParticleTrail accepts it, or
        /// when fewer than two points exist. Otherwise the loop pairs history[idx] (older) with
        /// history[idx - 1] (newer), running from the last index down to 1. The oldest pairs are
        /// therefore painted first, and the head, which is drawn at idx 1, lands on top of
        /// everything else.
        /// </summary>
        private void DrawTrailList_18(Graphics g, List<PointAge> history)
        {
            // TrailBack runs before the early return, so it is called even on frames where nothing
            // else gets drawn.
            TrailBack(Settings.Shape);
            var trail = Settings.Trail;
            if (trail == "none" || IsParticleTrail(trail) || history.Count < 2) return;
            // now is in Stopwatch ticks, the same unit as each point's Time; clock is milliseconds
            // since born and drives every animation below.
            var now = Stopwatch.GetTimestamp();
            var clock = (DateTime.UtcNow - born).TotalMilliseconds;
            // One SharedClockState per frame is referenced by every helper object built in the
            // loop, so all curves drawn in the same frame read the same clock value.
            var clockScope = new Overlay.SharedClockState();
            clockScope.clock = clock;
            // Lifetime in milliseconds. Example: Length 10 with TrailMul returning 1.0 gives (120
            // + 140) × 1 = 260 ms, and any pair whose newer point is older than that is skipped.
            var lifeMs = (120.0 + Settings.Length * 14.0) * TrailMul(trail);
            // Settings percentages are turned into 0..1 fractions, e.g. TrailOpacity 80 becomes
            // 0.8 and Glow 0 becomes 0.0, which turns the glow stroke off.
            var opacity = Settings.TrailOpacity / 100.0;
            var glow = Settings.Glow / 100.0;
            var colorSpeed = Settings.ColorSpeed / 100.0;
            Settings.EffSpeed();
            // Both colours are worked out once per frame from the same clock. Every segment in the
            // frame uses them unless the rainbow or gradient branch replaces segColor.
            var color1 = CycCol(Settings.TrailColor, clock);
            var color2 = CycCol(Settings.TrailColor2, clock);
            // Counts down from the oldest pair to the newest. Since idx stops at 1, idx - 1 is
            // never negative, and the early return guarantees at least one pair.
            for (var idx = history.Count - 1; idx > 0; idx--)
            {
                // Each pair gets a new SharedOrigin holding its older point, so helper objects
                // made for this pair never see another pair's coordinates.
                var seg = new Overlay.SharedOrigin();
                var older = history[idx];
                var newer = history[idx - 1];
                // The tick difference times 1000 divided by Stopwatch.Frequency gives
                // milliseconds. With lifeMs 260 and an age of 65 ms, life = 1 − 65/260 = 0.75;
                // from 260 ms on, life is zero or below and the pair is dropped.
                var ageMs = (now - newer.Time) * 1000.0 / Stopwatch.Frequency;
                var life = 1.0 - ageMs / lifeMs;
                if (life <= 0.0) continue;
                // Pattern styles filter on the newer point's N. For dash, N/3 % 2 keeps runs of
                // three and drops the next three (N 0–2 drawn, 3–5 skipped). Echo keeps every
                // fourth point, beads every second, and footprints and stitch every third. Morse
                // drops residues 3 and 5 of 6, keeping 0, 1, 2 and 4.
                if (trail == "dash" && newer.N / 3 % 2 == 1) continue;
                if (trail == "echo" && newer.N % 4 != 0) continue;
                if (trail == "beads" && newer.N % 2 != 0) continue;
                if (trail == "footprints" && newer.N % 3 != 0) continue;
                if (trail == "stitch" && newer.N % 3 != 0) continue;
                if (trail == "morse" && (newer.N % 6 == 3 || newer.N % 6 == 5)) continue;
                // width shrinks with life but never goes below 0.6 px. It is read only by the glow
                // stroke.
                var width = Math.Max(0.6, Settings.Width * life);
                // alpha stays at full opacity while life is above 1/1.2 ≈ 0.833 and then falls
                // linearly. Example: opacity 0.8 and life 0.5 give 0.8 × 0.6 = 0.48.
                var alpha = opacity * Math.Min(1.0, life * 1.2);
                // The older point goes into seg so helper objects can read it, while the newer
                // point stays in the locals x1 and y1.
                seg.x0 = older.P.X;
                seg.y0 = older.P.Y;
                double x1 = newer.P.X;
                double y1 = newer.P.Y;
                var segColor = color1;
                // The rainbow hue moves with clock × colorSpeed / 6 and adds 5 per N, so
                // neighbouring points get different hues. Gradient calls Mix with 1 − life, so the
                // factor grows as the pair ages.
                if (trail == "rainbow") { segColor = Hsl(clock * colorSpeed / 6.0 + newer.N * 5, 0.9, 0.62); }
                else if (trail == "gradient") { segColor = Mix(color1, color2, 1.0 - life); }
                // The glow stroke is width × 2.8 + 2 wide and drawn at alpha × glow × 0.4. It is
                // skipped for comet, while lowDetail is set, or when Glow is 0. segColor is used
                // only here.
                if (glow > 0.0 && trail != "comet" && !lowDetail) Seg(g, segColor, alpha * glow * 0.4, width * 2.8 + 2.0, seg.x0, seg.y0, x1, y1);
                // For every style other than "dfrost" a pair ends after its glow. Everything
                // below, including the tail tip and the head, runs for dfrost alone.
                if (trail != "dfrost") continue;
                // Distance from this pair's newer point to the head point history[0]; the added
                // 0.001 keeps it above zero.
                double toHeadX = history[0].P.X - x1;
                double toHeadY = history[0].P.Y - y1;
                var headDist = Math.Sqrt(toHeadX * toHeadX + toHeadY * toHeadY) + 0.001;
                // fadeStart is 1.75 times the head size hzs computed later with the same formula.
                // For Width 10 that is 9.5 × 1.55 × 1.75 ≈ 25.77 px, and body pieces closer to the
                // head than this are not drawn.
                var fadeStart = (Settings.Width * 0.45 + 5.0) * 1.55 * 1.75;
                if (headDist > fadeStart)
                {
                    // The body object carries this pair's origin and the frame clock, and gets its
                    // tangent, normal, half-width and end point below.
                    var body = new Overlay.SharedLeftWing();
                    body.Start = seg;
                    body.Clock = clockScope;
                    // fade climbs from 0 at fadeStart to 1 twelve pixels further out. Example:
                    // headDist 31.77 with fadeStart 25.77 gives 6/12 = 0.5.
                    var fade = Math.Min(1.0, (headDist - fadeStart) / 12.0);
                    // Direction is measured from the point four places older (clamped to the last
                    // index) to the newer point, which smooths out jitter between single samples.
                    var dirX = x1 - history[Math.Min(history.Count - 1, idx + 4)].P.X;
                    var dirY = y1 - history[Math.Min(history.Count - 1, idx + 4)].P.Y;
                    var dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                    // If those two points are under 1.5 px apart, the pair's own direction is used
                    // instead.
                    if (dirLen < 1.5)
                    {
                        dirX = x1 - seg.x0;
                        dirY = y1 - seg.y0;
                        dirLen = Math.Sqrt(dirX * dirX + dirY * dirY);
                    }
                    // The extra 0.001 keeps the division finite when both points coincide, giving
                    // a zero vector rather than NaN.
                    dirLen += 0.001;
                    body.dzux = dirX / dirLen;
                    body.dzuy = dirY / dirLen;
                    // The normal is the tangent turned 90 degrees, (−uy, ux). normX and normY copy
                    // it for the shard code further down.
                    body.dznx = -body.dzuy;
                    body.dzny = body.dzux;
                    var normX = body.dznx;
                    var normY = body.dzny;
                    // dzbw is the band's half-width. With Width 10, alpha 1 and fade 1 it is 10.2
                    // × 1.45 × 1.0 ≈ 14.79. With alpha 0.5 and fade 0.5 it is 10.2 × 0.875 × 0.675
                    // ≈ 6.02, so the band thins both as it ages and as it nears the head.
                    body.dzbw = (Settings.Width * 0.6 + 4.2) * (0.3 + 1.15 * alpha) * (0.35 + 0.65 * fade) * 1.0;
                    // Because wobble is 0.0, both sine products below are zero and the band ends
                    // sit exactly on the pair's points. A non-zero value moves them along the
                    // normal, with a phase taken from ArcD and the clock.
                    var wobble = 0.0;
                    var wobbleNew = Math.Sin(-ArcD(history, idx - 1) * 0.33 / 6.0 - clock * 0.008) * wobble;
                    var wobbleOld = Math.Sin(-ArcD(history, idx) * 0.33 / 6.0 - clock * 0.008) * wobble;
                    // startX/startY is the old end of the band. The new end is stored on body as
                    // dzx1/dzy1 so that helper objects holding body can read it.
                    var startX = seg.x0 + body.dznx * wobbleOld;
                    var startY = seg.y0 + body.dzny * wobbleOld;
                    body.dzx1 = x1 + body.dznx * wobbleNew;
                    body.dzy1 = y1 + body.dzny * wobbleNew;
                    // strength combines the pair's alpha with the head-distance fade and scales
                    // every decoration drawn for this pair.
                    var strength = alpha * fade;
                    // Mix is passed alpha as its factor, so the body colour shifts between color2
                    // and color1 as the pair ages.
                    var bodyColor = Mix(color2, color1, alpha);
                    // The two edges lie ±0.8 dzbw along the normal. The flare attaches to the
                    // upper edge's new end and the shards to the lower edge.
                    CxNeon(g, bodyColor, strength, 1.1, startX + body.dznx * body.dzbw * 0.8, startY + body.dzny * body.dzbw * 0.8, body.dzx1 + body.dznx * body.dzbw * 0.8, body.dzy1 + body.dzny * body.dzbw * 0.8);
                    CxNeon(g, bodyColor, strength, 1.1, startX - body.dznx * body.dzbw * 0.8, startY - body.dzny * body.dzbw * 0.8, body.dzx1 - body.dznx * body.dzbw * 0.8, body.dzy1 - body.dzny * body.dzbw * 0.8);
                    // dzph2 is a phase built from N and the clock and stored on body. Nothing in
                    // this method reads it directly, only objects that reference body.
                    body.dzph2 = newer.N * 0.45 + clock * 0.009;
                    // A flare appears on every sixth point (N % 6 == 1). The star further down
                    // uses the same residue, so both show on the same points.
                    if (newer.N % 6 == 1)
                    {
                        // SharedRightWing is given body, origin and clock before its EdgeX/EdgeY
                        // members are passed to CxCurve.
                        var flare = new Overlay.SharedRightWing();
                        flare.Left = body;
                        flare.Start = seg;
                        flare.Clock = clockScope;
                        // dzfl peaks at alpha 0.5: 0.6 × (0.35 + 1.1) × 1.5 = 1.305. At alpha 0 or
                        // 1 it drops to 0.6 × 0.35 × 1.5 = 0.315.
                        flare.dzfl = 0.6 * (0.35 + 1.1 * Math.Sin(alpha * 3.1416)) * 1.5;
                        // Each flare edge is drawn twice: first wide and faint at 0.2 of strength,
                        // then thin at 0.95 of strength in a colour mixed with white by 0.45.
                        CxCurve(g, bodyColor, strength * 0.2, 3.0999999999999996, 10, false, flare.EdgeX1, flare.EdgeY1);
                        CxCurve(g, Mix(bodyColor, Color.FromArgb(255, 255, 255), 0.45), strength * 0.95, 0.75, 10, false, flare.EdgeX2, flare.EdgeY2);
                        // The flare tip sits outside the upper edge's new end by dzfl × dzbw along
                        // the normal and back along the tangent by 1.15 × dzfl × dzbw. A thin
                        // stroke joins it to the edge.
                        var flareX = body.dzx1 + body.dznx * body.dzbw * (0.8 + flare.dzfl) - body.dzux * body.dzbw * flare.dzfl * 1.15;
                        var flareY = body.dzy1 + body.dzny * body.dzbw * (0.8 + flare.dzfl) - body.dzuy * body.dzbw * flare.dzfl * 1.15;
                        CxSeg(g, Mix(bodyColor, Color.FromArgb(255, 255, 255), 0.3), strength * 0.5, 0.5, body.dzx1 + body.dznx * body.dzbw * 0.8, body.dzy1 + body.dzny * body.dzbw * 0.8, flareX, flareY);
                    }
                    // A flake is drawn on every fourth point. Its size grows as alpha fades: for
                    // Width 10, 4.9 × 0.6 = 2.94 at alpha 1 and 4.9 × 1.4 = 6.86 at alpha 0.2.
                    if (newer.N % 4 == 0)
                    {
                        var flakeSize = (2.4 + Settings.Width * 0.25) * (0.6 + (1.0 - alpha));
                        // The sine and cosine of N give each flake a fixed scatter around its
                        // point. The (1 − alpha) × 10 term adds to y, and since y grows downward
                        // in screen coordinates, flakes sink as they fade.
                        var flakeX = body.dzx1 + Math.Sin(newer.N * 2.1) * body.dzbw * 2.6;
                        var flakeY = body.dzy1 + Math.Cos(newer.N * 1.3) * body.dzbw * 1.6 + (1.0 - alpha) * 10.0 * 1.0;
                        // Rotation mixes a fixed per-point angle with a slow clock term, so every
                        // flake turns at the same rate from a different starting angle.
                        var flakeRot = newer.N * 0.7 + clock * 0.002;
                        CxDisc(g, color1, strength * 0.22, flakeX, flakeY, flakeSize * 1.1);
                        // Three lines through the centre at 1.0472 rad (60 degree) steps give six
                        // spokes, all turned by flakeRot.
                        for (var arm = 0; arm < 3; arm++)
                        {
                            var armAngle = arm * 1.0472 + flakeRot;
                            var armCos = Math.Cos(armAngle);
                            var armSin = Math.Sin(armAngle);
                            CxSeg(g, Color.White, strength * 0.95, 0.7, flakeX - armCos * flakeSize, flakeY - armSin * flakeSize, flakeX + armCos * flakeSize, flakeY + armSin * flakeSize);
                            // side −1 and +1 put a branch point 0.6 of the way along each half of
                            // the spoke. Multiplying the twigs by side turns the negative half's
                            // twigs by 180 degrees, so the two halves branch as mirror images
                            // through the centre.
                            for (var side = -1; side <= 1; side += 2)
                            {
                                var branchX = flakeX + armCos * flakeSize * 0.6 * side;
                                var branchY = flakeY + armSin * flakeSize * 0.6 * side;
                                // Each branch gets two twigs at ±0.8 rad from the spoke, each 0.35
                                // of the flake size long.
                                CxSeg(g, Color.White, strength * 0.7, 0.5, branchX, branchY, branchX + Math.Cos(armAngle + 0.8) * flakeSize * 0.35 * side, branchY + Math.Sin(armAngle + 0.8) * flakeSize * 0.35 * side);
                                CxSeg(g, Color.White, strength * 0.7, 0.5, branchX, branchY, branchX + Math.Cos(armAngle - 0.8) * flakeSize * 0.35 * side, branchY + Math.Sin(armAngle - 0.8) * flakeSize * 0.35 * side);
                            }
                        }
                    }
                    // Shards appear on points with N % 6 == 2 and hang from the lower edge (−0.8
                    // dzbw along the normal). The base spans ±0.35 dzbw along the tangent, and the
                    // apex lies shardLen further out. shardLen is dzbw × 1.4 plus dzbw × 1.4 ×
                    // Hh(N, 3.0).
                    if (newer.N % 6 == 2)
                    {
                        var shardLen = body.dzbw * (1.4 + Hh(newer.N, 3.0) * 1.4);
                        // The outline is drawn first at 0.85 of strength, then a fill over the
                        // same three vertices at 0.3.
                        CxNeonTri(g, Color.FromArgb(224, 250, 255), strength * 0.85, 0.65, body.dzx1 - normX * body.dzbw * 0.8 - body.dzux * body.dzbw * 0.35, body.dzy1 - normY * body.dzbw * 0.8 - body.dzuy * body.dzbw * 0.35, body.dzx1 - normX * body.dzbw * 0.8 + body.dzux * body.dzbw * 0.35, body.dzy1 - normY * body.dzbw * 0.8 + body.dzuy * body.dzbw * 0.35, body.dzx1 - normX * (body.dzbw * 0.8 + shardLen), body.dzy1 - normY * (body.dzbw * 0.8 + shardLen));
                        CxTri(g, Color.FromArgb(186, 230, 253), strength * 0.3, body.dzx1 - normX * body.dzbw * 0.8 - body.dzux * body.dzbw * 0.35, body.dzy1 - normY * body.dzbw * 0.8 - body.dzuy * body.dzbw * 0.35, body.dzx1 - normX * body.dzbw * 0.8 + body.dzux * body.dzbw * 0.35, body.dzy1 - normY * body.dzbw * 0.8 + body.dzuy * body.dzbw * 0.35, body.dzx1 - normX * (body.dzbw * 0.8 + shardLen), body.dzy1 - normY * (body.dzbw * 0.8 + shardLen));
                    }
                    if (newer.N % 6 == 1)
                    {
                        // The star's opacity is strength × (0.5 + 0.5 sin), so it swings between 0
                        // and full. Its position is offset from the new end by up to 3 dzbw using
                        // the sine and cosine of N.
                        CxStar4(g, Color.White, strength * (0.5 + 0.5 * Math.Sin(clock * 0.02 + newer.N)), body.dzx1 + Math.Sin(newer.N * 3.3) * body.dzbw * 3.0, body.dzy1 + Math.Cos(newer.N * 2.2) * body.dzbw * 3.0, 3.0, 0.785);
                    }
                }
                // The tail tip is drawn only on the first pass (idx == Count − 1) while headPass
                // is false, and only if that oldest pair was not dropped for age. Here seg.x0 is
                // the oldest point. Because this block sits outside the fadeStart test, its
                // distance to the head does not matter.
                if (idx == history.Count - 1 && !headPass)
                {
                    var tip = new Overlay.SharedTailAxis();
                    // The direction runs from the oldest point toward the next newer one; the
                    // spikes below point the opposite way.
                    var tipDx = x1 - seg.x0;
                    var tipDy = y1 - seg.y0;
                    var tipLen = Math.Sqrt(tipDx * tipDx + tipDy * tipDy) + 0.001;
                    tip.tzux = tipDx / tipLen;
                    tip.tzuy = tipDy / tipLen;
                    // tzs for Width 10 is 9 × 1.2 = 10.8.
                    tip.tzs = (Settings.Width * 0.5 + 4.0) * 1.2;
                    // tipAlpha is three times alpha capped at 1, so the tip stays visible while
                    // the oldest pair fades: alpha 0.2 gives 0.6.
                    var tipAlpha = Math.Min(1.0, alpha * 3.0);
                    var tipCurve = new Overlay.SharedTailStrand();
                    tipCurve.Axis = tip;
                    tipCurve.Start = seg;
                    tipCurve.Clock = clockScope;
                    // tzk takes the values −1, 0 and 1 for three strands. It is changed on the
                    // shared tipCurve object between passes, and the middle strand (tzk 0) is
                    // white while the outer two use color2.
                    tipCurve.tzk = -1;
                    while (tipCurve.tzk <= 1)
                    {
                        // Each strand is drawn twice, first wide and faint at 0.25, then thin and
                        // strong at 0.85.
                        CxCurve(g, (tipCurve.tzk == 0) ? Color.FromArgb(255, 255, 255) : color2, tipAlpha * 0.25, 2.3, 12, false, tipCurve.TailX1, tipCurve.TailY1);
                        CxCurve(g, (tipCurve.tzk == 0) ? Color.FromArgb(255, 255, 255) : color2, tipAlpha * 0.85, 0.7, 12, false, tipCurve.TailX2, tipCurve.TailY2);
                        tipCurve.tzk++;
                    }
                    // tipAngle points backward along the negated tangent, away from the rest of
                    // the trail.
                    var tipAngle = Math.Atan2(-tip.tzuy, -tip.tzux);
                    for (var spike = 0; spike < 5; spike++)
                    {
                        // Five spikes fan out at 0.34 rad steps, from −0.68 to +0.68 rad around
                        // tipAngle. The middle spike (spike 2) is 2 tzs long and the others 1.5
                        // tzs: 21.6 and 16.2 px at tzs 10.8.
                        var spikeAngle = tipAngle + (spike - 2) * 0.34;
                        var spikeCos = Math.Cos(spikeAngle);
                        var spikeSin = Math.Sin(spikeAngle);
                        var spikeLen = tip.tzs * (1.5 + (spike == 2 ? 0.5 : 0.0));
                        var spikeWidth = tip.tzs * 0.26;
                        // Each spike is a diamond made of two triangles from the base to the tip
                        // through points halfway along, offset ±spikeWidth (0.26 tzs) sideways.
                        // The faint fills come first, then neon strokes on the two outer edges.
                        CxTri(g, color2, tipAlpha * 0.18, seg.x0, seg.y0, seg.x0 + spikeCos * spikeLen * 0.5 - spikeSin * spikeWidth, seg.y0 + spikeSin * spikeLen * 0.5 + spikeCos * spikeWidth, seg.x0 + spikeCos * spikeLen, seg.y0 + spikeSin * spikeLen);
                        CxTri(g, color2, tipAlpha * 0.18, seg.x0, seg.y0, seg.x0 + spikeCos * spikeLen * 0.5 + spikeSin * spikeWidth, seg.y0 + spikeSin * spikeLen * 0.5 - spikeCos * spikeWidth, seg.x0 + spikeCos * spikeLen, seg.y0 + spikeSin * spikeLen);
                        CxNeon(g, color2, tipAlpha, 0.65, seg.x0 + spikeCos * spikeLen * 0.5 - spikeSin * spikeWidth, seg.y0 + spikeSin * spikeLen * 0.5 + spikeCos * spikeWidth, seg.x0 + spikeCos * spikeLen, seg.y0 + spikeSin * spikeLen);
                        CxNeon(g, color2, tipAlpha, 0.65, seg.x0 + spikeCos * spikeLen * 0.5 + spikeSin * spikeWidth, seg.y0 + spikeSin * spikeLen * 0.5 - spikeCos * spikeWidth, seg.x0 + spikeCos * spikeLen, seg.y0 + spikeSin * spikeLen);
                    }
                    // A soft disc of radius 0.6 tzs and a bright 1.1 px core mark the oldest
                    // point.
                    CxDisc(g, Color.FromArgb(255, 255, 255), tipAlpha * 0.3, seg.x0, seg.y0, tip.tzs * 0.6);
                    CxDisc(g, Color.FromArgb(255, 255, 255), tipAlpha, seg.x0, seg.y0, 1.1);
                }
                // The head is drawn on the final pass (idx 1), after the body and tail, so it sits
                // on top. It is skipped when noHead is set or when that pass was already dropped
                // because life ≤ 0.
                if (idx == 1 && !noHead)
                {
                    // SharedHeadShape takes the origin and clock now; its axes, size and centre
                    // are filled in before its members are passed to CxCurve.
                    var head = new Overlay.SharedHeadShape();
                    head.Start = seg;
                    head.Clock = clockScope;
                    // The near heading runs from the point 7 places back to the head, and the far
                    // heading from the point 17 places back. Both indices are clamped to the last
                    // index, and both lengths get 0.001 added.
                    double headDx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X;
                    double headDy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                    var nearLen = Math.Sqrt(headDx * headDx + headDy * headDy) + 0.001;
                    double farDx = history[0].P.X - history[Math.Min(history.Count - 1, 17)].P.X;
                    double farDy = history[0].P.Y - history[Math.Min(history.Count - 1, 17)].P.Y;
                    var farLen = Math.Sqrt(farDx * farDx + farDy * farDy) + 0.001;
                    // When both vectors exceed 2 px, their unit vectors are blended 55/45 and
                    // scaled to about 20 px so the length test below passes. Example: near (10, 0)
                    // and far (0, 10) give (0.55, 0.45) × 20 = (11, 9). Otherwise the raw near
                    // vector is kept.
                    if (nearLen > 2.0 && farLen > 2.0)
                    {
                        headDx = (headDx / nearLen * 0.55 + farDx / farLen * 0.45) * 20.0;
                        headDy = (headDy / nearLen * 0.55 + farDy / farLen * 0.45) * 20.0;
                    }
                    var headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                    // If the heading is still under 2 px, for instance when the cursor has stopped
                    // or the blended vectors cancel, the newest pair's own direction is used.
                    if (headLen < 2.0)
                    {
                        headDx = x1 - seg.x0;
                        headDy = y1 - seg.y0;
                        headLen = Math.Sqrt(headDx * headDx + headDy * headDy);
                    }
                    headLen += 0.001;
                    // hzux/hzuy is the forward unit and hznx/hzny the left normal. Every head
                    // point below is hzc + u × hzs × a + n × hzs × b, with a measured along the
                    // heading and b across it.
                    head.hzux = headDx / headLen;
                    head.hzuy = headDy / headLen;
                    head.hznx = -head.hzuy;
                    head.hzny = head.hzux;
                    // hzs for Width 10 is 9.5 × 1.55 = 14.725 px. Every head, wing and beam
                    // dimension scales with it.
                    head.hzs = (Settings.Width * 0.45 + 5.0) * 1.55;
                    // flap swings between 0 and 1 with a period of 2π / 0.0075 ≈ 838 ms of clock.
                    // hzf2 follows the same wave 0.9 rad behind and is stored on head for its
                    // helper members.
                    var flap = 0.5 + 0.5 * Math.Sin(clock * 0.0075);
                    head.hzf2 = 0.5 + 0.5 * Math.Sin(clock * 0.0075 - 0.9);
                    // The head centre is the newest point itself, not the smoothed direction.
                    head.hzcx = history[0].P.X;
                    head.hzcy = history[0].P.Y;
                    // headAlpha is 1.5 times the newest pair's alpha, capped at 1.
                    var headAlpha = Math.Min(1.0, alpha * 1.5);
                    // The halo centre sits 0.7 hzs behind the head centre; the normal term is
                    // zero.
                    var haloX = head.hzcx + head.hzux * head.hzs * -0.7 + head.hznx * head.hzs * 0.0;
                    var haloY = head.hzcy + head.hzuy * head.hzs * -0.7 + head.hzny * head.hzs * 0.0;
                    // Rings of radius 1.75 and 2.1 hzs, then two triangles turned π apart that
                    // rotate slowly with −clock × 0.0012.
                    CxRing(g, Color.FromArgb(255, 255, 255), headAlpha * 0.3, 0.7, haloX, haloY, head.hzs * 1.75);
                    CxRing(g, color1, headAlpha * 0.16, 0.55, haloX, haloY, head.hzs * 2.1);
                    CxNeonPoly(g, color1, headAlpha * 0.2, 0.55, haloX, haloY, 3, head.hzs * 1.7, -clock * 0.0012);
                    CxNeonPoly(g, Color.FromArgb(255, 255, 255), headAlpha * 0.14, 0.5, haloX, haloY, 3, head.hzs * 1.7, -clock * 0.0012 + 3.1416);
                    // Twelve ticks at 0.5236 rad (30 degree) steps rotate with clock × 0.001. Each
                    // runs outward from radius 1.75 hzs, to 2.25 on every third tick and to 1.95
                    // on the rest.
                    for (var tick = 0; tick < 12; tick++)
                    {
                        var tickAngle = clock * 0.001 + tick * 0.5236;
                        var tickLen = (tick % 3 == 0) ? 2.25 : 1.95;
                        CxSeg(g, Color.FromArgb(255, 255, 255), headAlpha * 0.4, 0.55, haloX + Math.Cos(tickAngle) * head.hzs * 1.75, haloY + Math.Sin(tickAngle) * head.hzs * 1.75, haloX + Math.Cos(tickAngle) * head.hzs * tickLen, haloY + Math.Sin(tickAngle) * head.hzs * tickLen);
                        // Only ticks 0, 3, 6 and 9 also get a dot at radius 2.35 hzs.
                        if (tick % 3 != 0) continue;
                        CxDisc(g, Color.FromArgb(255, 255, 255), headAlpha * 0.6, haloX + Math.Cos(tickAngle) * head.hzs * 2.35, haloY + Math.Sin(tickAngle) * head.hzs * 2.35, 0.7);
                    }
                    // hwb starts as the vector from the head to the point 17 places back.
                    head.hwbx = history[Math.Min(history.Count - 1, 17)].P.X - history[0].P.X;
                    head.hwby = history[Math.Min(history.Count - 1, 17)].P.Y - history[0].P.Y;
                    var backLen = Math.Sqrt(head.hwbx * head.hwbx + head.hwby * head.hwby);
                    // When the trail behind is shorter than 2 hzs, the reversed heading is used
                    // with backLen 1, so the division that follows leaves it unchanged.
                    if (backLen < head.hzs * 2.0)
                    {
                        head.hwbx = -head.hzux;
                        head.hwby = -head.hzuy;
                        backLen = 1.0;
                    }
                    head.hwbx /= backLen;
                    head.hwby /= backLen;
                    // The unit trail direction is blended 30% with 70% of the reversed heading and
                    // then renormalised. On a straight trail both equal the reversed heading and
                    // the result is unchanged; on a sharp turn the wings lean toward where the
                    // trail came from.
                    head.hwbx = head.hwbx * 0.3 - head.hzux * 0.7;
                    head.hwby = head.hwby * 0.3 - head.hzuy * 0.7;
                    backLen = Math.Sqrt(head.hwbx * head.hwbx + head.hwby * head.hwby) + 0.001;
                    head.hwbx /= backLen;
                    head.hwby /= backLen;
                    // hws takes −1 and then +1, giving two wings mirrored across the heading.
                    // Adding 2 after +1 gives 3, which ends the loop.
                    var wingSide = new Overlay.SharedWingSide();
                    wingSide.hws = -1;
                    while (wingSide.hws <= 1)
                    {
                        // A new SharedWingPath per side holds the side, head, origin and clock for
                        // the span, arm and rib members.
                        var wing = new Overlay.SharedWingPath();
                        wing.Side = wingSide;
                        wing.Head = head;
                        wing.Start = seg;
                        wing.Clock = clockScope;
                        // The shoulder sits 1.9 hzs behind the centre and 0.3 hzs out toward its
                        // own side.
                        wing.hwsx = head.hzcx + head.hzux * head.hzs * -1.9 + head.hznx * head.hzs * (0.3 * wingSide.hws);
                        wing.hwsy = head.hzcy + head.hzuy * head.hzs * -1.9 + head.hzny * head.hzs * (0.3 * wingSide.hws);
                        // Wing points share one formula with a parameter t. The angle is a = 0.12
                        // + t(0.52 + 0.32 flap), the direction is d = hwb cos a + hzn hws sin a,
                        // and the reach is r = hzs(3.5 + 2 sin 2.4t + 0.9t)(0.85 + 0.15 flap). The
                        // point is shoulder + d r s, minus the 90-degree-turned d times hws r (0.1
                        // + 0.16 sin(clock × 0.006 − 2.4t)) s². The wrist uses t = 1.12 and s =
                        // 0.42, which is where 2.688 and 1.008 come from.
                        wing.hwwx = wing.hwsx + (head.hwbx * Math.Cos(0.12 + 1.12 * (0.52 + 0.32 * flap)) + head.hznx * wingSide.hws * Math.Sin(0.12 + 1.12 * (0.52 + 0.32 * flap))) * (head.hzs * (3.5 + 2.0 * Math.Sin(2.688) + 1.0080000000000002) * (0.85 + 0.15 * flap)) * 0.42 - (head.hwby * Math.Cos(0.12 + 1.12 * (0.52 + 0.32 * flap)) + head.hzny * wingSide.hws * Math.Sin(0.12 + 1.12 * (0.52 + 0.32 * flap))) * wingSide.hws * (head.hzs * (3.5 + 2.0 * Math.Sin(2.688) + 1.0080000000000002) * (0.85 + 0.15 * flap)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - 2.688)) * 0.42 * 0.42;
                        wing.hwwy = wing.hwsy + (head.hwby * Math.Cos(0.12 + 1.12 * (0.52 + 0.32 * flap)) + head.hzny * wingSide.hws * Math.Sin(0.12 + 1.12 * (0.52 + 0.32 * flap))) * (head.hzs * (3.5 + 2.0 * Math.Sin(2.688) + 1.0080000000000002) * (0.85 + 0.15 * flap)) * 0.42 + (head.hwbx * Math.Cos(0.12 + 1.12 * (0.52 + 0.32 * flap)) + head.hznx * wingSide.hws * Math.Sin(0.12 + 1.12 * (0.52 + 0.32 * flap))) * wingSide.hws * (head.hzs * (3.5 + 2.0 * Math.Sin(2.688) + 1.0080000000000002) * (0.85 + 0.15 * flap)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - 2.688)) * 0.42 * 0.42;
                        // The elbow uses the same formula with t = 1.25 (giving 3.0 and 1.125) and
                        // s = 0.2, which puts it nearer the shoulder than the wrist.
                        var elbowX = wing.hwsx + (head.hwbx * Math.Cos(0.12 + 1.25 * (0.52 + 0.32 * flap)) + head.hznx * wingSide.hws * Math.Sin(0.12 + 1.25 * (0.52 + 0.32 * flap))) * (head.hzs * (3.5 + 2.0 * Math.Sin(3.0) + 1.125) * (0.85 + 0.15 * flap)) * 0.2 - (head.hwby * Math.Cos(0.12 + 1.25 * (0.52 + 0.32 * flap)) + head.hzny * wingSide.hws * Math.Sin(0.12 + 1.25 * (0.52 + 0.32 * flap))) * wingSide.hws * (head.hzs * (3.5 + 2.0 * Math.Sin(3.0) + 1.125) * (0.85 + 0.15 * flap)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - 3.0)) * 0.2 * 0.2;
                        var elbowY = wing.hwsy + (head.hwby * Math.Cos(0.12 + 1.25 * (0.52 + 0.32 * flap)) + head.hzny * wingSide.hws * Math.Sin(0.12 + 1.25 * (0.52 + 0.32 * flap))) * (head.hzs * (3.5 + 2.0 * Math.Sin(3.0) + 1.125) * (0.85 + 0.15 * flap)) * 0.2 + (head.hwbx * Math.Cos(0.12 + 1.25 * (0.52 + 0.32 * flap)) + head.hznx * wingSide.hws * Math.Sin(0.12 + 1.25 * (0.52 + 0.32 * flap))) * wingSide.hws * (head.hzs * (3.5 + 2.0 * Math.Sin(3.0) + 1.125) * (0.85 + 0.15 * flap)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - 3.0)) * 0.2 * 0.2;
                        // The arm point hwax lies 3.3 hzs straight along hwb from the shoulder
                        // with a 0.2 hzs sideways step. It closes the last feather and the
                        // membrane triangle.
                        wing.hwax = wing.hwsx + head.hwbx * head.hzs * 3.3 + head.hznx * wingSide.hws * head.hzs * 0.2;
                        wing.hway = wing.hwsy + head.hwby * head.hzs * 3.3 + head.hzny * wingSide.hws * head.hzs * 0.2;
                        // The span curve is drawn from the wing object's members once its
                        // shoulder, wrist and arm points are set.
                        CxCurve(g, color2, headAlpha * 0.16, 2.1, 16, false, wing.SpanX, wing.SpanY);
                        // Four feathers at t = 1.0, 0.73, 0.46 and 0.19, all with s = 1. Each vane
                        // runs from its own tip to the tip at t − 0.27, except feather 3, which
                        // ends at the arm point. At flap 0 and t = 1 the reach is hzs × (3.5 + 2 ×
                        // 0.6755 + 0.9) × 0.85 ≈ 4.89 hzs, about 72 px at hzs 14.725.
                        for (var feather = 0; feather < 4; feather++)
                        {
                            var plume = new Overlay.SharedWingRib();
                            plume.Wing = wing;
                            plume.Side = wingSide;
                            plume.Head = head;
                            plume.Start = seg;
                            plume.Clock = clockScope;
                            var featherPos = 1.0 - feather * 0.27;
                            var nextPos = featherPos - 0.27;
                            // The Mix factor steps 0, 1/3, 2/3 and 1 across the four feathers.
                            var featherColor = Mix(color1, color2, feather / 3.0);
                            plume.htx = wing.hwsx + (head.hwbx * Math.Cos(0.12 + featherPos * (0.52 + 0.32 * flap)) + head.hznx * wingSide.hws * Math.Sin(0.12 + featherPos * (0.52 + 0.32 * flap))) * (head.hzs * (3.5 + 2.0 * Math.Sin(featherPos * 2.4) + 0.9 * featherPos) * (0.85 + 0.15 * flap)) * 1.0 - (head.hwby * Math.Cos(0.12 + featherPos * (0.52 + 0.32 * flap)) + head.hzny * wingSide.hws * Math.Sin(0.12 + featherPos * (0.52 + 0.32 * flap))) * wingSide.hws * (head.hzs * (3.5 + 2.0 * Math.Sin(featherPos * 2.4) + 0.9 * featherPos) * (0.85 + 0.15 * flap)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - featherPos * 2.4)) * 1.0 * 1.0;
                            plume.hty = wing.hwsy + (head.hwby * Math.Cos(0.12 + featherPos * (0.52 + 0.32 * flap)) + head.hzny * wingSide.hws * Math.Sin(0.12 + featherPos * (0.52 + 0.32 * flap))) * (head.hzs * (3.5 + 2.0 * Math.Sin(featherPos * 2.4) + 0.9 * featherPos) * (0.85 + 0.15 * flap)) * 1.0 + (head.hwbx * Math.Cos(0.12 + featherPos * (0.52 + 0.32 * flap)) + head.hznx * wingSide.hws * Math.Sin(0.12 + featherPos * (0.52 + 0.32 * flap))) * wingSide.hws * (head.hzs * (3.5 + 2.0 * Math.Sin(featherPos * 2.4) + 0.9 * featherPos) * (0.85 + 0.15 * flap)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - featherPos * 2.4)) * 1.0 * 1.0;
                            // For feathers 0 to 2 the next tip comes from the same formula at
                            // nextPos; the last feather takes the arm point.
                            plume.hnx2 = (feather < 3) ? (wing.hwsx + (head.hwbx * Math.Cos(0.12 + nextPos * (0.52 + 0.32 * flap)) + head.hznx * wingSide.hws * Math.Sin(0.12 + nextPos * (0.52 + 0.32 * flap))) * (head.hzs * (3.5 + 2.0 * Math.Sin(nextPos * 2.4) + 0.9 * nextPos) * (0.85 + 0.15 * flap)) * 1.0 - (head.hwby * Math.Cos(0.12 + nextPos * (0.52 + 0.32 * flap)) + head.hzny * wingSide.hws * Math.Sin(0.12 + nextPos * (0.52 + 0.32 * flap))) * wingSide.hws * (head.hzs * (3.5 + 2.0 * Math.Sin(nextPos * 2.4) + 0.9 * nextPos) * (0.85 + 0.15 * flap)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - nextPos * 2.4)) * 1.0 * 1.0) : (wing.hwax);
                            plume.hny2 = (feather < 3) ? (wing.hwsy + (head.hwby * Math.Cos(0.12 + nextPos * (0.52 + 0.32 * flap)) + head.hzny * wingSide.hws * Math.Sin(0.12 + nextPos * (0.52 + 0.32 * flap))) * (head.hzs * (3.5 + 2.0 * Math.Sin(nextPos * 2.4) + 0.9 * nextPos) * (0.85 + 0.15 * flap)) * 1.0 + (head.hwbx * Math.Cos(0.12 + nextPos * (0.52 + 0.32 * flap)) + head.hznx * wingSide.hws * Math.Sin(0.12 + nextPos * (0.52 + 0.32 * flap))) * wingSide.hws * (head.hzs * (3.5 + 2.0 * Math.Sin(nextPos * 2.4) + 0.9 * nextPos) * (0.85 + 0.15 * flap)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - nextPos * 2.4)) * 1.0 * 1.0) : (wing.hway);
                            // hm is the midpoint of the two tips. mid is pulled 30% of the way
                            // toward the wrist, so the vane bows inward.
                            plume.hmx = (plume.htx + plume.hnx2) * 0.5;
                            plume.hmy = (plume.hty + plume.hny2) * 0.5;
                            var midX = plume.hmx + (wing.hwwx - plume.hmx) * 0.3;
                            var midY = plume.hmy + (wing.hwwy - plume.hmy) * 0.3;
                            // The vane is two translucent triangles, wrist–tip–mid and
                            // wrist–mid–next tip, then a near-black (12, 10, 24) triangle over the
                            // whole span at 0.25 to darken it.
                            CxTri(g, featherColor, headAlpha * 0.13, wing.hwwx, wing.hwwy, plume.htx, plume.hty, midX, midY);
                            CxTri(g, featherColor, headAlpha * 0.13, wing.hwwx, wing.hwwy, midX, midY, plume.hnx2, plume.hny2);
                            CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.25, wing.hwwx, wing.hwwy, plume.htx, plume.hty, plume.hnx2, plume.hny2);
                            // The rib is drawn from the SharedWingRib members, first wide and
                            // faint, then thin with featherColor mixed with white by 0.2.
                            CxCurve(g, featherColor, headAlpha * 0.25, 1.7999999999999998, 12, false, plume.RibX1, plume.RibY1);
                            CxCurve(g, Mix(featherColor, Color.White, 0.2), headAlpha * 0.9, 0.7, 12, false, plume.RibX2, plume.RibY2);
                            var vein = new Overlay.SharedVeinSide();
                            vein.hvv = 1;
                            // hvv 1 and 2 give veinPos 1/3 and 2/3 along the line from tip to next
                            // tip. Each vein bulges toward the wrist by 0.3 × (wrist − hm) ×
                            // sin(veinPos π), which is about 0.26 at both positions because
                            // sin(π/3) and sin(2π/3) are both ≈ 0.866.
                            while (vein.hvv < 3)
                            {
                                // Each vein's SharedVeinPath references every frame object above,
                                // so its curve members can read the vein, rib, wing, side, head,
                                // origin and clock.
                                var veinCurve = new Overlay.SharedVeinPath();
                                veinCurve.Sign = vein;
                                veinCurve.Rib = plume;
                                veinCurve.Wing = wing;
                                veinCurve.Side = wingSide;
                                veinCurve.Head = head;
                                veinCurve.Start = seg;
                                veinCurve.Clock = clockScope;
                                var veinPos = vein.hvv / 3.0;
                                veinCurve.hvx = plume.htx + (plume.hnx2 - plume.htx) * veinPos + (wing.hwwx - plume.hmx) * 0.3 * Math.Sin(veinPos * 3.1416);
                                veinCurve.hvy = plume.hty + (plume.hny2 - plume.hty) * veinPos + (wing.hwwy - plume.hmy) * 0.3 * Math.Sin(veinPos * 3.1416);
                                CxCurve(g, featherColor, headAlpha * 0.35, 0.42, 6, false, veinCurve.VeinX, veinCurve.VeinY);
                                vein.hvv++;
                            }
                            // The shaft runs from wrist to tip: a neon stroke with a thinner white
                            // core and a dot 55% of the way out.
                            CxNeon(g, featherColor, headAlpha, 1.05, wing.hwwx, wing.hwwy, plume.htx, plume.hty);
                            CxSeg(g, Color.White, headAlpha * 0.6, 0.42, wing.hwwx, wing.hwwy, plume.htx, plume.hty);
                            var jointX = wing.hwwx + (plume.htx - wing.hwwx) * 0.55;
                            var jointY = wing.hwwy + (plume.hty - wing.hwwy) * 0.55;
                            CxDisc(g, Color.FromArgb(255, 255, 255), headAlpha * 0.9, jointX, jointY, 0.75);
                            // The shaft's unit direction (+0.001) shapes an arrowhead at the tip,
                            // with its base ±0.1 hzs across and its apex 0.35 hzs beyond.
                            var shaftX = plume.htx - wing.hwwx;
                            var shaftY = plume.hty - wing.hwwy;
                            var shaftLen = Math.Sqrt(shaftX * shaftX + shaftY * shaftY) + 0.001;
                            CxNeonTri(g, Color.FromArgb(255, 255, 255), headAlpha, 0.55, plume.htx - shaftY / shaftLen * head.hzs * 0.1, plume.hty + shaftX / shaftLen * head.hzs * 0.1, plume.htx + shaftY / shaftLen * head.hzs * 0.1, plume.hty - shaftX / shaftLen * head.hzs * 0.1, plume.htx + shaftX / shaftLen * head.hzs * 0.35, plume.hty + shaftY / shaftLen * head.hzs * 0.35);
                            // twinkle ranges from 0.2 to 1.0, with the phase shifted 1.3 rad per
                            // feather.
                            var twinkle = 0.6 + 0.4 * Math.Sin(clock * 0.01 + feather * 1.3);
                            CxDisc(g, Color.FromArgb(255, 255, 255), headAlpha * 0.22 * twinkle, plume.htx, plume.hty, 2.4);
                            // The star shows only while the sine is above 0.82, about 19% of each
                            // 2π / 0.004 ≈ 1571 ms cycle. The phase differs per feather and per
                            // side through hws.
                            if (Math.Sin(clock * 0.004 + feather * 1.7 + wingSide.hws) > 0.82)
                            {
                                CxStar4(g, Color.White, headAlpha * 0.9, plume.htx, plume.hty, 2.6, clock * 0.01);
                            }
                            // drift is a sawtooth from 0 to 1 every 1 / 0.0006 ≈ 1667 ms, offset
                            // 0.37 per feather. The dot slides outward from the tip up to 2.2 hzs
                            // while fading.
                            var drift = (clock * 0.0006 + feather * 0.37) % 1.0;
                            CxDisc(g, Color.FromArgb(255, 255, 255), headAlpha * (1.0 - drift) * 0.8, plume.htx + shaftX / shaftLen * head.hzs * drift * 2.2, plume.hty + shaftY / shaftLen * head.hzs * drift * 2.2, 0.65);
                        }
                        // The arm bone has two sections, shoulder–elbow and elbow–wrist, each
                        // drawn as a wide glow, a narrower near-black core and then neon. The
                        // upper section is wider than the lower one.
                        CxSeg(g, color1, headAlpha * 0.2, head.hzs * 0.45, wing.hwsx, wing.hwsy, elbowX, elbowY);
                        CxSeg(g, color1, headAlpha * 0.2, head.hzs * 0.35, elbowX, elbowY, wing.hwwx, wing.hwwy);
                        CxSeg(g, Color.FromArgb(12, 10, 24), headAlpha * 0.7, head.hzs * 0.22, wing.hwsx, wing.hwsy, elbowX, elbowY);
                        CxSeg(g, Color.FromArgb(12, 10, 24), headAlpha * 0.7, head.hzs * 0.17, elbowX, elbowY, wing.hwwx, wing.hwwy);
                        CxNeon(g, color1, headAlpha, 1.15, wing.hwsx, wing.hwsy, elbowX, elbowY);
                        CxNeon(g, color1, headAlpha, 1.1, elbowX, elbowY, wing.hwwx, wing.hwwy);
                        // Joint markers: a dot at the elbow, and a dot plus a ring of 0.22 hzs at
                        // the wrist.
                        CxDisc(g, Color.FromArgb(255, 255, 255), headAlpha, elbowX, elbowY, 1.0);
                        CxDisc(g, Color.White, headAlpha, wing.hwwx, wing.hwwy, 1.15);
                        CxRing(g, Color.FromArgb(255, 255, 255), headAlpha * 0.8, 0.55, wing.hwwx, wing.hwwy, head.hzs * 0.22);
                        // The claw leaves the wrist along the elbow-to-wrist direction by 0.25
                        // hzs, shifted 0.35 hzs forward, and returns to a point 0.15 hzs forward
                        // of the wrist.
                        var clawX = wing.hwwx - elbowX;
                        var clawY = wing.hwwy - elbowY;
                        var clawLen = Math.Sqrt(clawX * clawX + clawY * clawY) + 0.001;
                        CxNeonTri(g, Color.FromArgb(255, 255, 255), headAlpha, 0.65, wing.hwwx, wing.hwwy, wing.hwwx + clawX / clawLen * head.hzs * 0.25 + head.hzux * head.hzs * 0.35, wing.hwwy + clawY / clawLen * head.hzs * 0.25 + head.hzuy * head.hzs * 0.35, wing.hwwx + head.hzux * head.hzs * 0.15, wing.hwwy + head.hzuy * head.hzs * 0.15);
                        // The arm curve comes from the wing members, followed by a faint membrane
                        // triangle across shoulder, wrist and arm point.
                        CxCurve(g, color2, headAlpha * 0.7, 0.65, 10, false, wing.ArmX, wing.ArmY);
                        CxTri(g, color2, headAlpha * 0.1, wing.hwsx, wing.hwsy, wing.hwwx, wing.hwwy, wing.hwax, wing.hway);
                        wingSide.hws += 2;
                    }
                    // The neck runs from 0.8 to 1.9 hzs behind the centre: a wide glow, then a
                    // near-black stroke, then two neon sides at ±0.38 to ±0.42 hzs across.
                    CxSeg(g, color1, headAlpha * 0.15, head.hzs * 1.3, head.hzcx + head.hzux * head.hzs * -0.8 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.8 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.9 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -1.9 + head.hzny * head.hzs * 0.0);
                    CxSeg(g, Color.FromArgb(12, 10, 24), headAlpha * 0.6, head.hzs * 0.75, head.hzcx + head.hzux * head.hzs * -0.8 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.8 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.9 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -1.9 + head.hzny * head.hzs * 0.0);
                    CxNeon(g, color1, headAlpha, 0.85, head.hzcx + head.hzux * head.hzs * -0.8 + head.hznx * head.hzs * 0.38, head.hzcy + head.hzuy * head.hzs * -0.8 + head.hzny * head.hzs * 0.38, head.hzcx + head.hzux * head.hzs * -2.0 + head.hznx * head.hzs * 0.42, head.hzcy + head.hzuy * head.hzs * -2.0 + head.hzny * head.hzs * 0.42);
                    CxNeon(g, color1, headAlpha, 0.85, head.hzcx + head.hzux * head.hzs * -0.8 + head.hznx * head.hzs * -0.38, head.hzcy + head.hzuy * head.hzs * -0.8 + head.hzny * head.hzs * -0.38, head.hzcx + head.hzux * head.hzs * -2.0 + head.hznx * head.hzs * -0.42, head.hzcy + head.hzuy * head.hzs * -2.0 + head.hzny * head.hzs * -0.42);
                    // Six curve pairs come from the SharedHeadShape members, three on the + side
                    // and three on the − side, with Mix factors 0, 0.5 and 1 for First, Second and
                    // Third. Each pair is drawn wide and faint, then thin and strong.
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.0), headAlpha * 0.22, 1.9, 12, false, head.PlusFirstX1, head.PlusFirstY1);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.0), headAlpha * 0.85, 0.65, 12, false, head.PlusFirstX2, head.PlusFirstY2);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.5), headAlpha * 0.22, 1.9, 12, false, head.PlusSecondX1, head.PlusSecondY1);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.5), headAlpha * 0.85, 0.65, 12, false, head.PlusSecondX2, head.PlusSecondY2);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 1.0), headAlpha * 0.22, 1.9, 12, false, head.PlusThirdX1, head.PlusThirdY1);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 1.0), headAlpha * 0.85, 0.65, 12, false, head.PlusThirdX2, head.PlusThirdY2);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.0), headAlpha * 0.22, 1.9, 12, false, head.MinusFirstX1, head.MinusFirstY1);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.0), headAlpha * 0.85, 0.65, 12, false, head.MinusFirstX2, head.MinusFirstY2);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.5), headAlpha * 0.22, 1.9, 12, false, head.MinusSecondX1, head.MinusSecondY1);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.5), headAlpha * 0.85, 0.65, 12, false, head.MinusSecondX2, head.MinusSecondY2);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 1.0), headAlpha * 0.22, 1.9, 12, false, head.MinusThirdX1, head.MinusThirdY1);
                    CxCurve(g, Mix(color1, Color.FromArgb(255, 255, 255), 1.0), headAlpha * 0.85, 0.65, 12, false, head.MinusThirdX2, head.MinusThirdY2);
                    // A soft disc of radius 1.15 hzs centred 0.1 hzs ahead sits behind the skull.
                    CxDisc(g, color1, headAlpha * 0.18, head.hzcx + head.hzux * head.hzs * 0.1 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.1 + head.hzny * head.hzs * 0.0, head.hzs * 1.15);
                    // The skull has eight vertices, given as (along, across) × hzs: nose (1.625,
                    // 0), (0.6875, ±0.525), (−0.25, ±0.775), (−1.1875, ±0.45) and back (−1.3125,
                    // 0). A fan of near-black triangles from the centre fills it at 0.85.
                    CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.0 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.0 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * 1.625 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 1.625 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * 0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * 0.525);
                    CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.0 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.0 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * 0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * 0.525, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.775);
                    CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.0 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.0 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.775, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * 0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * 0.44999999999999996);
                    CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.0 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.0 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * 0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * 0.44999999999999996, head.hzcx + head.hzux * head.hzs * -1.3125 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -1.3125 + head.hzny * head.hzs * 0.0);
                    CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.0 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.0 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.3125 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -1.3125 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * -0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * -0.44999999999999996);
                    CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.0 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.0 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * -0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * -0.44999999999999996, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * -0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * -0.775);
                    CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.0 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.0 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * -0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * -0.775, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * -0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * -0.525);
                    CxTri(g, Color.FromArgb(12, 10, 24), headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.0 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.0 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * -0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * -0.525, head.hzcx + head.hzux * head.hzs * 1.625 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 1.625 + head.hzny * head.hzs * 0.0);
                    // A colour fan from a point 0.2 hzs ahead covers the same outline, at 0.22 for
                    // the two nose triangles and 0.1 for the rest.
                    CxTri(g, color1, headAlpha * 0.22, head.hzcx + head.hzux * head.hzs * 0.2 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.2 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * 1.625 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 1.625 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * 0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * 0.525);
                    CxTri(g, color1, headAlpha * 0.1, head.hzcx + head.hzux * head.hzs * 0.2 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.2 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * 0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * 0.525, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.775);
                    CxTri(g, color1, headAlpha * 0.1, head.hzcx + head.hzux * head.hzs * 0.2 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.2 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.775, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * 0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * 0.44999999999999996);
                    CxTri(g, color1, headAlpha * 0.1, head.hzcx + head.hzux * head.hzs * 0.2 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.2 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * 0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * 0.44999999999999996, head.hzcx + head.hzux * head.hzs * -1.3125 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -1.3125 + head.hzny * head.hzs * 0.0);
                    CxTri(g, color1, headAlpha * 0.1, head.hzcx + head.hzux * head.hzs * 0.2 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.2 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.3125 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -1.3125 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * -0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * -0.44999999999999996);
                    CxTri(g, color1, headAlpha * 0.1, head.hzcx + head.hzux * head.hzs * 0.2 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.2 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * -0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * -0.44999999999999996, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * -0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * -0.775);
                    CxTri(g, color1, headAlpha * 0.1, head.hzcx + head.hzux * head.hzs * 0.2 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.2 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * -0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * -0.775, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * -0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * -0.525);
                    CxTri(g, color1, headAlpha * 0.22, head.hzcx + head.hzux * head.hzs * 0.2 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 0.2 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * -0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * -0.525, head.hzcx + head.hzux * head.hzs * 1.625 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 1.625 + head.hzny * head.hzs * 0.0);
                    // Neon strokes trace the eight outline edges in order around the skull.
                    CxNeon(g, color1, headAlpha, 1.1, head.hzcx + head.hzux * head.hzs * 1.625 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 1.625 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * 0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * 0.525);
                    CxNeon(g, color1, headAlpha, 1.1, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * 0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * 0.525, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.775);
                    CxNeon(g, color1, headAlpha, 1.1, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.775, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * 0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * 0.44999999999999996);
                    CxNeon(g, color1, headAlpha, 1.1, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * 0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * 0.44999999999999996, head.hzcx + head.hzux * head.hzs * -1.3125 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -1.3125 + head.hzny * head.hzs * 0.0);
                    CxNeon(g, color1, headAlpha, 1.1, head.hzcx + head.hzux * head.hzs * -1.3125 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -1.3125 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * -0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * -0.44999999999999996);
                    CxNeon(g, color1, headAlpha, 1.1, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * -0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * -0.44999999999999996, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * -0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * -0.775);
                    CxNeon(g, color1, headAlpha, 1.1, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * -0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * -0.775, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * -0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * -0.525);
                    CxNeon(g, color1, headAlpha, 1.1, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * -0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * -0.525, head.hzcx + head.hzux * head.hzs * 1.625 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 1.625 + head.hzny * head.hzs * 0.0);
                    // White facet lines: a spine from nose to back, the front side vertices to
                    // (−0.25, 0), the widest vertices straight in to (−0.25, 0), and the rear
                    // vertices to (−0.6875, 0).
                    CxSeg(g, Color.White, headAlpha * 0.32, 0.42, head.hzcx + head.hzux * head.hzs * 1.625 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * 1.625 + head.hzny * head.hzs * 0.0, head.hzcx + head.hzux * head.hzs * -1.3125 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -1.3125 + head.hzny * head.hzs * 0.0);
                    CxSeg(g, Color.White, headAlpha * 0.32, 0.42, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * 0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * 0.525, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.0);
                    CxSeg(g, Color.White, headAlpha * 0.32, 0.42, head.hzcx + head.hzux * head.hzs * 0.6875 + head.hznx * head.hzs * -0.525, head.hzcy + head.hzuy * head.hzs * 0.6875 + head.hzny * head.hzs * -0.525, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.0);
                    CxSeg(g, Color.White, headAlpha * 0.32, 0.42, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.775, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.0);
                    CxSeg(g, Color.White, headAlpha * 0.32, 0.42, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * -0.775, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * -0.775, head.hzcx + head.hzux * head.hzs * -0.25 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.25 + head.hzny * head.hzs * 0.0);
                    CxSeg(g, Color.White, headAlpha * 0.32, 0.42, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * 0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * 0.44999999999999996, head.hzcx + head.hzux * head.hzs * -0.6875 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.6875 + head.hzny * head.hzs * 0.0);
                    CxSeg(g, Color.White, headAlpha * 0.32, 0.42, head.hzcx + head.hzux * head.hzs * -1.1875 + head.hznx * head.hzs * -0.44999999999999996, head.hzcy + head.hzuy * head.hzs * -1.1875 + head.hzny * head.hzs * -0.44999999999999996, head.hzcx + head.hzux * head.hzs * -0.6875 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.6875 + head.hzny * head.hzs * 0.0);
                    // The + side horn is a main stroke from (−0.75, 0.52) to its tip at (−3.0,
                    // 1.495) with two shorter prongs. Dots mark the horn tip and the first prong
                    // tip, and the PlusHorn curve is drawn after them.
                    CxNeon(g, Color.FromArgb(255, 255, 255), headAlpha, 0.85, head.hzcx + head.hzux * head.hzs * -0.75 + head.hznx * head.hzs * 0.52, head.hzcy + head.hzuy * head.hzs * -0.75 + head.hzny * head.hzs * 0.52, head.hzcx + head.hzux * head.hzs * -3.0 + head.hznx * head.hzs * 1.4949999999999999, head.hzcy + head.hzuy * head.hzs * -3.0 + head.hzny * head.hzs * 1.4949999999999999);
                    CxNeon(g, Color.FromArgb(255, 255, 255), headAlpha, 0.7, head.hzcx + head.hzux * head.hzs * -1.7999999999999998 + head.hznx * head.hzs * 0.9750000000000001, head.hzcy + head.hzuy * head.hzs * -1.7999999999999998 + head.hzny * head.hzs * 0.9750000000000001, head.hzcx + head.hzux * head.hzs * -2.175 + head.hznx * head.hzs * 1.7550000000000001, head.hzcy + head.hzuy * head.hzs * -2.175 + head.hzny * head.hzs * 1.7550000000000001);
                    CxNeon(g, Color.FromArgb(255, 255, 255), headAlpha, 0.65, head.hzcx + head.hzux * head.hzs * -2.4749999999999996 + head.hznx * head.hzs * 1.274, head.hzcy + head.hzuy * head.hzs * -2.4749999999999996 + head.hzny * head.hzs * 1.274, head.hzcx + head.hzux * head.hzs * -3.0749999999999997 + head.hznx * head.hzs * 0.9099999999999999, head.hzcy + head.hzuy * head.hzs * -3.0749999999999997 + head.hzny * head.hzs * 0.9099999999999999);
                    CxDisc(g, Color.White, headAlpha, head.hzcx + head.hzux * head.hzs * -3.0 + head.hznx * head.hzs * 1.4949999999999999, head.hzcy + head.hzuy * head.hzs * -3.0 + head.hzny * head.hzs * 1.4949999999999999, 0.65);
                    CxDisc(g, Color.White, headAlpha * 0.8, head.hzcx + head.hzux * head.hzs * -2.175 + head.hznx * head.hzs * 1.7550000000000001, head.hzcy + head.hzuy * head.hzs * -2.175 + head.hzny * head.hzs * 1.7550000000000001, 0.5);
                    CxCurve(g, Color.FromArgb(255, 255, 255), headAlpha * 0.8, 0.55, 14, false, head.PlusHornX, head.PlusHornY);
                    // The + side eye at (0.3, 0.34) is a soft disc of 0.3 hzs and a white ellipse
                    // tilted to heading + 0.25, with radii 0.24 hzs + 0.3 and 0.09 hzs + 0.2. A
                    // highlight sits 0.06 hzs further forward, and a small disc at (1.3, 0.14)
                    // sits near the nose.
                    CxDisc(g, Color.FromArgb(255, 255, 255), headAlpha * 0.3, head.hzcx + head.hzux * head.hzs * 0.3 + head.hznx * head.hzs * 0.34, head.hzcy + head.hzuy * head.hzs * 0.3 + head.hzny * head.hzs * 0.34, head.hzs * 0.3);
                    CxEllF(g, Color.FromArgb(255, 255, 255), headAlpha, head.hzcx + head.hzux * head.hzs * 0.3 + head.hznx * head.hzs * 0.34, head.hzcy + head.hzuy * head.hzs * 0.3 + head.hzny * head.hzs * 0.34, Math.Atan2(head.hzuy, head.hzux) + 0.25, head.hzs * 0.24 + 0.3, head.hzs * 0.09 + 0.2);
                    CxDisc(g, Color.White, headAlpha, head.hzcx + head.hzux * head.hzs * 0.36 + head.hznx * head.hzs * 0.34, head.hzcy + head.hzuy * head.hzs * 0.36 + head.hzny * head.hzs * 0.34, head.hzs * 0.04 + 0.2);
                    CxDisc(g, Color.White, headAlpha * 0.7, head.hzcx + head.hzux * head.hzs * 1.3 + head.hznx * head.hzs * 0.14, head.hzcy + head.hzuy * head.hzs * 1.3 + head.hzny * head.hzs * 0.14, head.hzs * 0.035 + 0.15);
                    // The − side repeats the horn and eye with every across value negated and the
                    // ellipse tilt at −0.25.
                    CxNeon(g, Color.FromArgb(255, 255, 255), headAlpha, 0.85, head.hzcx + head.hzux * head.hzs * -0.75 + head.hznx * head.hzs * -0.52, head.hzcy + head.hzuy * head.hzs * -0.75 + head.hzny * head.hzs * -0.52, head.hzcx + head.hzux * head.hzs * -3.0 + head.hznx * head.hzs * -1.4949999999999999, head.hzcy + head.hzuy * head.hzs * -3.0 + head.hzny * head.hzs * -1.4949999999999999);
                    CxNeon(g, Color.FromArgb(255, 255, 255), headAlpha, 0.7, head.hzcx + head.hzux * head.hzs * -1.7999999999999998 + head.hznx * head.hzs * -0.9750000000000001, head.hzcy + head.hzuy * head.hzs * -1.7999999999999998 + head.hzny * head.hzs * -0.9750000000000001, head.hzcx + head.hzux * head.hzs * -2.175 + head.hznx * head.hzs * -1.7550000000000001, head.hzcy + head.hzuy * head.hzs * -2.175 + head.hzny * head.hzs * -1.7550000000000001);
                    CxNeon(g, Color.FromArgb(255, 255, 255), headAlpha, 0.65, head.hzcx + head.hzux * head.hzs * -2.4749999999999996 + head.hznx * head.hzs * -1.274, head.hzcy + head.hzuy * head.hzs * -2.4749999999999996 + head.hzny * head.hzs * -1.274, head.hzcx + head.hzux * head.hzs * -3.0749999999999997 + head.hznx * head.hzs * -0.9099999999999999, head.hzcy + head.hzuy * head.hzs * -3.0749999999999997 + head.hzny * head.hzs * -0.9099999999999999);
                    CxDisc(g, Color.White, headAlpha, head.hzcx + head.hzux * head.hzs * -3.0 + head.hznx * head.hzs * -1.4949999999999999, head.hzcy + head.hzuy * head.hzs * -3.0 + head.hzny * head.hzs * -1.4949999999999999, 0.65);
                    CxDisc(g, Color.White, headAlpha * 0.8, head.hzcx + head.hzux * head.hzs * -2.175 + head.hznx * head.hzs * -1.7550000000000001, head.hzcy + head.hzuy * head.hzs * -2.175 + head.hzny * head.hzs * -1.7550000000000001, 0.5);
                    CxCurve(g, Color.FromArgb(255, 255, 255), headAlpha * 0.8, 0.55, 14, false, head.MinusHornX, head.MinusHornY);
                    CxDisc(g, Color.FromArgb(255, 255, 255), headAlpha * 0.3, head.hzcx + head.hzux * head.hzs * 0.3 + head.hznx * head.hzs * -0.34, head.hzcy + head.hzuy * head.hzs * 0.3 + head.hzny * head.hzs * -0.34, head.hzs * 0.3);
                    CxEllF(g, Color.FromArgb(255, 255, 255), headAlpha, head.hzcx + head.hzux * head.hzs * 0.3 + head.hznx * head.hzs * -0.34, head.hzcy + head.hzuy * head.hzs * 0.3 + head.hzny * head.hzs * -0.34, Math.Atan2(head.hzuy, head.hzux) + -0.25, head.hzs * 0.24 + 0.3, head.hzs * 0.09 + 0.2);
                    CxDisc(g, Color.White, headAlpha, head.hzcx + head.hzux * head.hzs * 0.36 + head.hznx * head.hzs * -0.34, head.hzcy + head.hzuy * head.hzs * 0.36 + head.hzny * head.hzs * -0.34, head.hzs * 0.04 + 0.2);
                    CxDisc(g, Color.White, headAlpha * 0.7, head.hzcx + head.hzux * head.hzs * 1.3 + head.hznx * head.hzs * -0.14, head.hzcy + head.hzuy * head.hzs * 1.3 + head.hzny * head.hzs * -0.14, head.hzs * 0.035 + 0.15);
                    // Five small white triangles on the + side sit at along = 1.45 down to 0.49 in
                    // steps of 0.24, each at (a, 0.12), (a − 0.12, 0.16), (a − 0.06, 0.02). A neon
                    // line from (1.55, 0.1) to (0.2, 0.42) follows.
                    CxTri(g, Color.White, headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 1.45 + head.hznx * head.hzs * 0.12, head.hzcy + head.hzuy * head.hzs * 1.45 + head.hzny * head.hzs * 0.12, head.hzcx + head.hzux * head.hzs * 1.33 + head.hznx * head.hzs * 0.16, head.hzcy + head.hzuy * head.hzs * 1.33 + head.hzny * head.hzs * 0.16, head.hzcx + head.hzux * head.hzs * 1.39 + head.hznx * head.hzs * 0.02, head.hzcy + head.hzuy * head.hzs * 1.39 + head.hzny * head.hzs * 0.02);
                    CxTri(g, Color.White, headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 1.21 + head.hznx * head.hzs * 0.12, head.hzcy + head.hzuy * head.hzs * 1.21 + head.hzny * head.hzs * 0.12, head.hzcx + head.hzux * head.hzs * 1.0899999999999999 + head.hznx * head.hzs * 0.16, head.hzcy + head.hzuy * head.hzs * 1.0899999999999999 + head.hzny * head.hzs * 0.16, head.hzcx + head.hzux * head.hzs * 1.15 + head.hznx * head.hzs * 0.02, head.hzcy + head.hzuy * head.hzs * 1.15 + head.hzny * head.hzs * 0.02);
                    CxTri(g, Color.White, headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.97 + head.hznx * head.hzs * 0.12, head.hzcy + head.hzuy * head.hzs * 0.97 + head.hzny * head.hzs * 0.12, head.hzcx + head.hzux * head.hzs * 0.85 + head.hznx * head.hzs * 0.16, head.hzcy + head.hzuy * head.hzs * 0.85 + head.hzny * head.hzs * 0.16, head.hzcx + head.hzux * head.hzs * 0.9099999999999999 + head.hznx * head.hzs * 0.02, head.hzcy + head.hzuy * head.hzs * 0.9099999999999999 + head.hzny * head.hzs * 0.02);
                    CxTri(g, Color.White, headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.73 + head.hznx * head.hzs * 0.12, head.hzcy + head.hzuy * head.hzs * 0.73 + head.hzny * head.hzs * 0.12, head.hzcx + head.hzux * head.hzs * 0.61 + head.hznx * head.hzs * 0.16, head.hzcy + head.hzuy * head.hzs * 0.61 + head.hzny * head.hzs * 0.16, head.hzcx + head.hzux * head.hzs * 0.6699999999999999 + head.hznx * head.hzs * 0.02, head.hzcy + head.hzuy * head.hzs * 0.6699999999999999 + head.hzny * head.hzs * 0.02);
                    CxTri(g, Color.White, headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.49 + head.hznx * head.hzs * 0.12, head.hzcy + head.hzuy * head.hzs * 0.49 + head.hzny * head.hzs * 0.12, head.hzcx + head.hzux * head.hzs * 0.37 + head.hznx * head.hzs * 0.16, head.hzcy + head.hzuy * head.hzs * 0.37 + head.hzny * head.hzs * 0.16, head.hzcx + head.hzux * head.hzs * 0.43 + head.hznx * head.hzs * 0.02, head.hzcy + head.hzuy * head.hzs * 0.43 + head.hzny * head.hzs * 0.02);
                    CxNeon(g, color1, headAlpha * 0.7, 0.55, head.hzcx + head.hzux * head.hzs * 1.55 + head.hznx * head.hzs * 0.1, head.hzcy + head.hzuy * head.hzs * 1.55 + head.hzny * head.hzs * 0.1, head.hzcx + head.hzux * head.hzs * 0.2 + head.hznx * head.hzs * 0.42, head.hzcy + head.hzuy * head.hzs * 0.2 + head.hzny * head.hzs * 0.42);
                    // Three white spikes start at along −0.23, −0.55 and −0.87 on the + side, each
                    // 0.32 further back. A fin of three neon rays fans from (−1, 0.5) to (−1.5,
                    // 0.75), (−1.65, 1.03) and (−1.8, 1.31) over a faint triangle.
                    CxNeonTri(g, Color.FromArgb(255, 255, 255), headAlpha, 0.55, head.hzcx + head.hzux * head.hzs * -0.22999999999999998 + head.hznx * head.hzs * 0.74, head.hzcy + head.hzuy * head.hzs * -0.22999999999999998 + head.hzny * head.hzs * 0.74, head.hzcx + head.hzux * head.hzs * -0.47 + head.hznx * head.hzs * 0.7178, head.hzcy + head.hzuy * head.hzs * -0.47 + head.hzny * head.hzs * 0.7178, head.hzcx + head.hzux * head.hzs * -0.63 + head.hznx * head.hzs * 1.04, head.hzcy + head.hzuy * head.hzs * -0.63 + head.hzny * head.hzs * 1.04);
                    CxNeonTri(g, Color.FromArgb(255, 255, 255), headAlpha, 0.55, head.hzcx + head.hzux * head.hzs * -0.5499999999999999 + head.hznx * head.hzs * 0.62, head.hzcy + head.hzuy * head.hzs * -0.5499999999999999 + head.hzny * head.hzs * 0.62, head.hzcx + head.hzux * head.hzs * -0.7899999999999999 + head.hznx * head.hzs * 0.6013999999999999, head.hzcy + head.hzuy * head.hzs * -0.7899999999999999 + head.hzny * head.hzs * 0.6013999999999999, head.hzcx + head.hzux * head.hzs * -0.95 + head.hznx * head.hzs * 0.9199999999999999, head.hzcy + head.hzuy * head.hzs * -0.95 + head.hzny * head.hzs * 0.9199999999999999);
                    CxNeonTri(g, Color.FromArgb(255, 255, 255), headAlpha, 0.55, head.hzcx + head.hzux * head.hzs * -0.87 + head.hznx * head.hzs * 0.5, head.hzcy + head.hzuy * head.hzs * -0.87 + head.hzny * head.hzs * 0.5, head.hzcx + head.hzux * head.hzs * -1.1099999999999999 + head.hznx * head.hzs * 0.485, head.hzcy + head.hzuy * head.hzs * -1.1099999999999999 + head.hzny * head.hzs * 0.485, head.hzcx + head.hzux * head.hzs * -1.27 + head.hznx * head.hzs * 0.8, head.hzcy + head.hzuy * head.hzs * -1.27 + head.hzny * head.hzs * 0.8);
                    CxNeon(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.5), headAlpha * 0.9, 0.55, head.hzcx + head.hzux * head.hzs * -1.0 + head.hznx * head.hzs * 0.5, head.hzcy + head.hzuy * head.hzs * -1.0 + head.hzny * head.hzs * 0.5, head.hzcx + head.hzux * head.hzs * -1.5 + head.hznx * head.hzs * 0.75, head.hzcy + head.hzuy * head.hzs * -1.5 + head.hzny * head.hzs * 0.75);
                    CxNeon(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.5), headAlpha * 0.9, 0.55, head.hzcx + head.hzux * head.hzs * -1.0 + head.hznx * head.hzs * 0.5, head.hzcy + head.hzuy * head.hzs * -1.0 + head.hzny * head.hzs * 0.5, head.hzcx + head.hzux * head.hzs * -1.65 + head.hznx * head.hzs * 1.03, head.hzcy + head.hzuy * head.hzs * -1.65 + head.hzny * head.hzs * 1.03);
                    CxNeon(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.5), headAlpha * 0.9, 0.55, head.hzcx + head.hzux * head.hzs * -1.0 + head.hznx * head.hzs * 0.5, head.hzcy + head.hzuy * head.hzs * -1.0 + head.hzny * head.hzs * 0.5, head.hzcx + head.hzux * head.hzs * -1.8 + head.hznx * head.hzs * 1.31, head.hzcy + head.hzuy * head.hzs * -1.8 + head.hzny * head.hzs * 1.31);
                    CxTri(g, color1, headAlpha * 0.2, head.hzcx + head.hzux * head.hzs * -1.0 + head.hznx * head.hzs * 0.5, head.hzcy + head.hzuy * head.hzs * -1.0 + head.hzny * head.hzs * 0.5, head.hzcx + head.hzux * head.hzs * -1.5 + head.hznx * head.hzs * 0.75, head.hzcy + head.hzuy * head.hzs * -1.5 + head.hzny * head.hzs * 0.75, head.hzcx + head.hzux * head.hzs * -1.8 + head.hznx * head.hzs * 1.31, head.hzcy + head.hzuy * head.hzs * -1.8 + head.hzny * head.hzs * 1.31);
                    // The near-black ellipse shares the white eye's centre and tilt but is
                    // smaller. It is drawn after the eye so that it stays visible on top.
                    CxEllF(g, Color.FromArgb(12, 10, 24), headAlpha, head.hzcx + head.hzux * head.hzs * 0.3 + head.hznx * head.hzs * 0.34, head.hzcy + head.hzuy * head.hzs * 0.3 + head.hzny * head.hzs * 0.34, Math.Atan2(head.hzuy, head.hzux) + 0.25, head.hzs * 0.035 + 0.12, head.hzs * 0.075 + 0.15);
                    // The − side repeats the triangles, line, spikes, fin and dark ellipse with
                    // across values negated.
                    CxTri(g, Color.White, headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 1.45 + head.hznx * head.hzs * -0.12, head.hzcy + head.hzuy * head.hzs * 1.45 + head.hzny * head.hzs * -0.12, head.hzcx + head.hzux * head.hzs * 1.33 + head.hznx * head.hzs * -0.16, head.hzcy + head.hzuy * head.hzs * 1.33 + head.hzny * head.hzs * -0.16, head.hzcx + head.hzux * head.hzs * 1.39 + head.hznx * head.hzs * -0.02, head.hzcy + head.hzuy * head.hzs * 1.39 + head.hzny * head.hzs * -0.02);
                    CxTri(g, Color.White, headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 1.21 + head.hznx * head.hzs * -0.12, head.hzcy + head.hzuy * head.hzs * 1.21 + head.hzny * head.hzs * -0.12, head.hzcx + head.hzux * head.hzs * 1.0899999999999999 + head.hznx * head.hzs * -0.16, head.hzcy + head.hzuy * head.hzs * 1.0899999999999999 + head.hzny * head.hzs * -0.16, head.hzcx + head.hzux * head.hzs * 1.15 + head.hznx * head.hzs * -0.02, head.hzcy + head.hzuy * head.hzs * 1.15 + head.hzny * head.hzs * -0.02);
                    CxTri(g, Color.White, headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.97 + head.hznx * head.hzs * -0.12, head.hzcy + head.hzuy * head.hzs * 0.97 + head.hzny * head.hzs * -0.12, head.hzcx + head.hzux * head.hzs * 0.85 + head.hznx * head.hzs * -0.16, head.hzcy + head.hzuy * head.hzs * 0.85 + head.hzny * head.hzs * -0.16, head.hzcx + head.hzux * head.hzs * 0.9099999999999999 + head.hznx * head.hzs * -0.02, head.hzcy + head.hzuy * head.hzs * 0.9099999999999999 + head.hzny * head.hzs * -0.02);
                    CxTri(g, Color.White, headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.73 + head.hznx * head.hzs * -0.12, head.hzcy + head.hzuy * head.hzs * 0.73 + head.hzny * head.hzs * -0.12, head.hzcx + head.hzux * head.hzs * 0.61 + head.hznx * head.hzs * -0.16, head.hzcy + head.hzuy * head.hzs * 0.61 + head.hzny * head.hzs * -0.16, head.hzcx + head.hzux * head.hzs * 0.6699999999999999 + head.hznx * head.hzs * -0.02, head.hzcy + head.hzuy * head.hzs * 0.6699999999999999 + head.hzny * head.hzs * -0.02);
                    CxTri(g, Color.White, headAlpha * 0.85, head.hzcx + head.hzux * head.hzs * 0.49 + head.hznx * head.hzs * -0.12, head.hzcy + head.hzuy * head.hzs * 0.49 + head.hzny * head.hzs * -0.12, head.hzcx + head.hzux * head.hzs * 0.37 + head.hznx * head.hzs * -0.16, head.hzcy + head.hzuy * head.hzs * 0.37 + head.hzny * head.hzs * -0.16, head.hzcx + head.hzux * head.hzs * 0.43 + head.hznx * head.hzs * -0.02, head.hzcy + head.hzuy * head.hzs * 0.43 + head.hzny * head.hzs * -0.02);
                    CxNeon(g, color1, headAlpha * 0.7, 0.55, head.hzcx + head.hzux * head.hzs * 1.55 + head.hznx * head.hzs * -0.1, head.hzcy + head.hzuy * head.hzs * 1.55 + head.hzny * head.hzs * -0.1, head.hzcx + head.hzux * head.hzs * 0.2 + head.hznx * head.hzs * -0.42, head.hzcy + head.hzuy * head.hzs * 0.2 + head.hzny * head.hzs * -0.42);
                    CxNeonTri(g, Color.FromArgb(255, 255, 255), headAlpha, 0.55, head.hzcx + head.hzux * head.hzs * -0.22999999999999998 + head.hznx * head.hzs * -0.74, head.hzcy + head.hzuy * head.hzs * -0.22999999999999998 + head.hzny * head.hzs * -0.74, head.hzcx + head.hzux * head.hzs * -0.47 + head.hznx * head.hzs * -0.7178, head.hzcy + head.hzuy * head.hzs * -0.47 + head.hzny * head.hzs * -0.7178, head.hzcx + head.hzux * head.hzs * -0.63 + head.hznx * head.hzs * -1.04, head.hzcy + head.hzuy * head.hzs * -0.63 + head.hzny * head.hzs * -1.04);
                    CxNeonTri(g, Color.FromArgb(255, 255, 255), headAlpha, 0.55, head.hzcx + head.hzux * head.hzs * -0.5499999999999999 + head.hznx * head.hzs * -0.62, head.hzcy + head.hzuy * head.hzs * -0.5499999999999999 + head.hzny * head.hzs * -0.62, head.hzcx + head.hzux * head.hzs * -0.7899999999999999 + head.hznx * head.hzs * -0.6013999999999999, head.hzcy + head.hzuy * head.hzs * -0.7899999999999999 + head.hzny * head.hzs * -0.6013999999999999, head.hzcx + head.hzux * head.hzs * -0.95 + head.hznx * head.hzs * -0.9199999999999999, head.hzcy + head.hzuy * head.hzs * -0.95 + head.hzny * head.hzs * -0.9199999999999999);
                    CxNeonTri(g, Color.FromArgb(255, 255, 255), headAlpha, 0.55, head.hzcx + head.hzux * head.hzs * -0.87 + head.hznx * head.hzs * -0.5, head.hzcy + head.hzuy * head.hzs * -0.87 + head.hzny * head.hzs * -0.5, head.hzcx + head.hzux * head.hzs * -1.1099999999999999 + head.hznx * head.hzs * -0.485, head.hzcy + head.hzuy * head.hzs * -1.1099999999999999 + head.hzny * head.hzs * -0.485, head.hzcx + head.hzux * head.hzs * -1.27 + head.hznx * head.hzs * -0.8, head.hzcy + head.hzuy * head.hzs * -1.27 + head.hzny * head.hzs * -0.8);
                    CxNeon(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.5), headAlpha * 0.9, 0.55, head.hzcx + head.hzux * head.hzs * -1.0 + head.hznx * head.hzs * -0.5, head.hzcy + head.hzuy * head.hzs * -1.0 + head.hzny * head.hzs * -0.5, head.hzcx + head.hzux * head.hzs * -1.5 + head.hznx * head.hzs * -0.75, head.hzcy + head.hzuy * head.hzs * -1.5 + head.hzny * head.hzs * -0.75);
                    CxNeon(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.5), headAlpha * 0.9, 0.55, head.hzcx + head.hzux * head.hzs * -1.0 + head.hznx * head.hzs * -0.5, head.hzcy + head.hzuy * head.hzs * -1.0 + head.hzny * head.hzs * -0.5, head.hzcx + head.hzux * head.hzs * -1.65 + head.hznx * head.hzs * -1.03, head.hzcy + head.hzuy * head.hzs * -1.65 + head.hzny * head.hzs * -1.03);
                    CxNeon(g, Mix(color1, Color.FromArgb(255, 255, 255), 0.5), headAlpha * 0.9, 0.55, head.hzcx + head.hzux * head.hzs * -1.0 + head.hznx * head.hzs * -0.5, head.hzcy + head.hzuy * head.hzs * -1.0 + head.hzny * head.hzs * -0.5, head.hzcx + head.hzux * head.hzs * -1.8 + head.hznx * head.hzs * -1.31, head.hzcy + head.hzuy * head.hzs * -1.8 + head.hzny * head.hzs * -1.31);
                    CxTri(g, color1, headAlpha * 0.2, head.hzcx + head.hzux * head.hzs * -1.0 + head.hznx * head.hzs * -0.5, head.hzcy + head.hzuy * head.hzs * -1.0 + head.hzny * head.hzs * -0.5, head.hzcx + head.hzux * head.hzs * -1.5 + head.hznx * head.hzs * -0.75, head.hzcy + head.hzuy * head.hzs * -1.5 + head.hzny * head.hzs * -0.75, head.hzcx + head.hzux * head.hzs * -1.8 + head.hznx * head.hzs * -1.31, head.hzcy + head.hzuy * head.hzs * -1.8 + head.hzny * head.hzs * -1.31);
                    CxEllF(g, Color.FromArgb(12, 10, 24), headAlpha, head.hzcx + head.hzux * head.hzs * 0.3 + head.hznx * head.hzs * -0.34, head.hzcy + head.hzuy * head.hzs * 0.3 + head.hzny * head.hzs * -0.34, Math.Atan2(head.hzuy, head.hzux) + -0.25, head.hzs * 0.035 + 0.12, head.hzs * 0.075 + 0.15);
                    // pulse ranges from 0.2 to 1.0. The gem 0.4 hzs behind the centre is a glow
                    // disc, a four-sided outline turned to the heading, and a pulsing core.
                    var pulse = 0.6 + 0.4 * Math.Sin(clock * 0.006);
                    CxDisc(g, Color.FromArgb(255, 255, 255), headAlpha * 0.3 * pulse, head.hzcx + head.hzux * head.hzs * -0.4 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.4 + head.hzny * head.hzs * 0.0, head.hzs * 0.32);
                    CxNeonPoly(g, Color.FromArgb(255, 255, 255), headAlpha, 0.65, head.hzcx + head.hzux * head.hzs * -0.4 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.4 + head.hzny * head.hzs * 0.0, 4, head.hzs * 0.17, Math.Atan2(head.hzuy, head.hzux));
                    CxDisc(g, Color.White, headAlpha * pulse, head.hzcx + head.hzux * head.hzs * -0.4 + head.hznx * head.hzs * 0.0, head.hzcy + head.hzuy * head.hzs * -0.4 + head.hzny * head.hzs * 0.0, head.hzs * 0.06 + 0.25);
                    // breathAge is the number of milliseconds since BreathClock. The envelope
                    // rises over 70 ms, holds at 1 until 720 ms and falls to 0 at 1100 ms; a
                    // negative age gives 0. Example: an age of 910 ms gives 1 × 190/380 = 0.5.
                    var breathAge = clock - BreathClock;
                    var breath = Math.Min(1.0, Math.Max(0.0, breathAge) / 70.0) * Math.Max(0.0, Math.Min(1.0, (1100.0 - breathAge) / 380.0));
                    // The beam is skipped entirely while the envelope is at 0.01 or below.
                    if (breath > 0.01)
                    {
                        var beam = new Overlay.SharedRayFrame();
                        // beamGrow goes from 0.35 to 1 over the first 200 ms; at 100 ms it is
                        // 0.675.
                        var beamGrow = 0.35 + 0.65 * Math.Min(1.0, Math.Max(0.0, breathAge) / 200.0);
                        // The beam starts 1.7 hzs ahead of the centre, just past the nose at
                        // 1.625, and copies the head's axes.
                        beam.bzmx = head.hzcx + head.hzux * head.hzs * 1.7 + head.hznx * head.hzs * 0.0;
                        beam.bzmy = head.hzcy + head.hzuy * head.hzs * 1.7 + head.hzny * head.hzs * 0.0;
                        beam.bzux = head.hzux;
                        beam.bzuy = head.hzuy;
                        beam.bznx = head.hznx;
                        beam.bzny = head.hzny;
                        var beamAlpha = headAlpha * breath;
                        // beamPulse ranges from 0.5 to 1.0 and scales the widths of the three
                        // outer strokes and the end star.
                        var beamPulse = 0.75 + 0.25 * Math.Sin(clock * 0.013);
                        // bzL is 8.5 hzs × beamGrow; at hzs 14.725, fully grown, that is about 125
                        // px.
                        beam.bzL = head.hzs * 8.5 * beamGrow;
                        var beamEndX = beam.bzmx + beam.bzux * beam.bzL;
                        var beamEndY = beam.bzmy + beam.bzuy * beam.bzL;
                        var beamAngle = Math.Atan2(beam.bzuy, beam.bzux);
                        // Four strokes are stacked from the widest and faintest to a thin white
                        // core. The core's width, 0.08 hzs + 0.3, does not pulse.
                        CxSeg(g, Color.FromArgb(56, 189, 248), beamAlpha * 0.08, head.hzs * 1.25 * beamPulse, beam.bzmx, beam.bzmy, beamEndX, beamEndY);
                        CxSeg(g, Color.FromArgb(56, 189, 248), beamAlpha * 0.22, head.hzs * 0.55 * beamPulse, beam.bzmx, beam.bzmy, beamEndX, beamEndY);
                        CxSeg(g, Color.FromArgb(186, 230, 253), beamAlpha * 0.9, head.hzs * 0.24 * beamPulse, beam.bzmx, beam.bzmy, beamEndX, beamEndY);
                        CxSeg(g, Color.White, beamAlpha, head.hzs * 0.08 + 0.3, beam.bzmx, beam.bzmy, beamEndX, beamEndY);
                        // Two ray curves are drawn for bzh 0 and 1, each in a different fixed
                        // colour, from the SharedRayPath members that read the beam frame and
                        // head.
                        var beamCurve = new Overlay.SharedRayPath();
                        beamCurve.Frame = beam;
                        beamCurve.Head = head;
                        beamCurve.Start = seg;
                        beamCurve.Clock = clockScope;
                        beamCurve.bzh = 0;
                        while (beamCurve.bzh < 2)
                        {
                            CxCurve(g, (beamCurve.bzh == 0) ? Color.FromArgb(186, 230, 253) : Color.FromArgb(56, 189, 248), beamAlpha * 0.85, 0.65, 34, false, beamCurve.RayX, beamCurve.RayY);
                            beamCurve.bzh++;
                        }
                        // Four rings travel along the beam. ringPos is a sawtooth every 1 / 0.0022
                        // ≈ 455 ms, with the rings a quarter cycle apart. Each ring's ellipse,
                        // aligned to beamAngle, widens from 0.35 to 0.7 hzs while its opacity
                        // falls to 0.4 of beamAlpha.
                        for (var ring = 0; ring < 4; ring++)
                        {
                            var ringPos = (clock * 0.0022 + ring * 0.25) % 1.0;
                            CxEllS(g, Color.FromArgb(186, 230, 253), beamAlpha * (1.0 - ringPos * 0.6), 0.7, beam.bzmx + beam.bzux * beam.bzL * ringPos, beam.bzmy + beam.bzuy * beam.bzL * ringPos, beamAngle, head.hzs * 0.12, head.hzs * (0.35 + 0.35 * ringPos));
                        }
                        // The mouth is a hexagon turning one way and a triangle turning the other,
                        // with a glow disc and a white core.
                        CxNeonPoly(g, Color.FromArgb(186, 230, 253), beamAlpha, 0.7, beam.bzmx, beam.bzmy, 6, head.hzs * 0.45, clock * 0.004);
                        CxNeonPoly(g, Color.FromArgb(56, 189, 248), beamAlpha * 0.8, 0.55, beam.bzmx, beam.bzmy, 3, head.hzs * 0.62, -clock * 0.003);
                        CxDisc(g, Color.FromArgb(56, 189, 248), beamAlpha * 0.3, beam.bzmx, beam.bzmy, head.hzs * 0.5);
                        CxDisc(g, Color.White, beamAlpha, beam.bzmx, beam.bzmy, head.hzs * 0.15 + 0.4);
                        // burst is a sawtooth every ≈ 333 ms. The ring at the beam end grows from
                        // 0.3 to 1.7 hzs while fading, then a glow disc, a four-sided outline and
                        // a star are drawn there.
                        var burst = clock * 0.003 % 1.0;
                        CxRing(g, Color.FromArgb(186, 230, 253), beamAlpha * (1.0 - burst), 0.7, beamEndX, beamEndY, head.hzs * (0.3 + burst * 1.4));
                        CxDisc(g, Color.FromArgb(56, 189, 248), beamAlpha * 0.3, beamEndX, beamEndY, head.hzs * 0.8);
                        CxNeonPoly(g, Color.FromArgb(186, 230, 253), beamAlpha * 0.9, 0.65, beamEndX, beamEndY, 4, head.hzs * 0.55, -clock * 0.005);
                        CxStar4(g, Color.White, beamAlpha, beamEndX, beamEndY, head.hzs * 0.6 * beamPulse, clock * 0.006);
                        // Six sparks at 1.0472 rad steps rotate with the clock, starting 0.35 hzs
                        // out. Each is 0.4 hzs plus 0.7 hzs × Hh(spark, floor(clock × 0.02)) long,
                        // and that second argument changes every 50 ms of clock.
                        for (var spark = 0; spark < 6; spark++)
                        {
                            var sparkAngle = spark * 1.0472 + clock * 0.002;
                            var sparkLen = head.hzs * (0.4 + 0.7 * Hh(spark, Math.Floor(clock * 0.02)));
                            CxSeg(g, Color.FromArgb(186, 230, 253), beamAlpha * 0.85, 0.55, beamEndX + Math.Cos(sparkAngle) * head.hzs * 0.35, beamEndY + Math.Sin(sparkAngle) * head.hzs * 0.35, beamEndX + Math.Cos(sparkAngle) * (head.hzs * 0.35 + sparkLen), beamEndY + Math.Sin(sparkAngle) * (head.hzs * 0.35 + sparkLen));
                        }
                    }
                }
            }
        }
    }
}
