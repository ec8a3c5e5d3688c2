/*
 * Paints one frame of a cursor trail from a list of timestamped points. It walks the list from its
 * highest index down to index 1 and treats each adjacent pair as one segment. Each pair gets a
 * life fraction from its age against a lifetime derived from the Length setting, and that fraction
 * sets width, opacity and colour. Several styles thin the pairs out by their N counter. Three
 * styles, bviper, bturtle and baxo, replace the plain stroke with layered creature bodies built
 * from the Cx helpers, keyed on per-point trArc values, and draw an animated head at index 0 when
 * the loop reaches i == 1. Point ages come from Stopwatch ticks, while animation phases come from
 * milliseconds since born.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Windows.Forms;
using System.Media;
using System.IO.Compression;
using System.Security.Cryptography;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
namespace CursorStudioComplete
{
internal sealed partial class Overlay : Form
{
    /// <summary>
    /// trArc must hold at least history.Count entries, because baxo reads trArc[i] with i up to
    /// history.Count - 1. Index 0 is used as the head position. The method returns at once for the
    /// none trail, for any style IsParticleTrail accepts, and for fewer than two points, so a lone
    /// point draws nothing.
    /// </summary>
    void DrawTrailList_13(Graphics g, List<PointAge> history)
    {
        string tr = Settings.Trail;
        if (tr == "none" || IsParticleTrail(tr) || history.Count < 2) return;
        // now is in Stopwatch ticks to match PointAge.Time and is used only for ages. nowMs is
        // wall-clock milliseconds since born and is used only for colour cycling and animation
        // phases.
        long now = Stopwatch.GetTimestamp();
        double nowMs = (DateTime.UtcNow - born).TotalMilliseconds;
        // The lifetime starts at a 120 ms base, adds 14 ms per Length step, and is then scaled per
        // style by TrailMul. For example, Length 10 gives 260 ms before the multiplier.
        double lifeMs = (120.0 + Settings.Length * 14.0) * TrailMul(tr);
        // The percentage settings become 0..1 fractions here, so TrailOpacity 80 yields 0.8.
        double opacity = Settings.TrailOpacity / 100.0, glow = Settings.Glow / 100.0;
        double spd = Settings.ColorSpeed / 100.0;
        bool dash = tr == "dash";
        // Both colours are resolved once per call, so every segment in this frame shares the same
        // c1 and c2 for time nowMs.
        Color c1 = CycCol(Settings.TrailColor, nowMs), c2 = CycCol(Settings.TrailColor2, nowMs);
        // Iterating downward means the pair touching index 0 is painted last and lands on top.
        // That is why the head art drawn at i == 1 covers the body drawn before it.
        for (int i = history.Count - 1; i > 0; i--)
        {
            PointAge cur = history[i], prev = history[i - 1];
            // Age comes from prev's timestamp, with ticks converted to milliseconds through
            // Stopwatch.Frequency.
            double age = (now - prev.Time) * 1000.0 / Stopwatch.Frequency;
            // life falls linearly from 1 to 0 across lifeMs; with lifeMs 260 and an age of 65 ms,
            // life is 0.75. Expired pairs are skipped with continue rather than ending the loop.
            double life = 1.0 - age / lifeMs;
            if (life <= 0) continue;
            // N / 3 is integer division, so dash keeps N in runs of three: 0–2 drawn, 3–5 dropped,
            // 6–8 drawn, and so on.
            if (dash && (prev.N / 3) % 2 == 1) continue;
            // echo keeps every fourth N, beads every even N, and footprints and stitch every third
            // N.
            if (tr == "echo" && prev.N % 4 != 0) continue;
            if (tr == "beads" && prev.N % 2 != 0) continue;
            if (tr == "footprints" && prev.N % 3 != 0) continue;
            if (tr == "stitch" && prev.N % 3 != 0) continue;
            // morse keeps only N % 6 of 3 or 5, so within N 0..11 it draws pairs 3, 5, 9 and 11,
            // giving an uneven dot rhythm.
            if (tr == "morse" && prev.N % 6 != 3 && prev.N % 6 != 5) continue;
            // Width scales with life but has a floor of 0.6 px, so nearly expired pairs stay
            // visible.
            double width = Math.Max(0.6, Settings.Width * life);
            // alpha holds at full opacity while life is at least 1/1.2 (about 0.83) and then fades
            // linearly. For example, life 0.5 gives opacity × 0.6.
            double alpha = opacity * Math.Min(1.0, life * 1.2);
            // x1,y1 is the pair's higher-index point (cur) and x2,y2 its lower-index point (prev).
            double x1 = cur.P.X, y1 = cur.P.Y, x2 = prev.P.X, y2 = prev.P.Y;
            Color col = c1;
            // rainbow advances hue with time scaled by ColorSpeed and steps it by 5 per N, so
            // neighbouring points differ in hue. gradient shifts from c1 toward c2 as life drops,
            // so fresh pairs are pure c1.
            if (tr == "rainbow") col = Hsl(nowMs * spd / 6.0 + prev.N * 5, 0.9, 0.62);
            else if (tr == "gradient") col = Mix(c1, c2, 1.0 - life);
            // The glow pass under the segment is 2.8 times as wide plus 2 px at 40% of alpha ×
            // glow. It is skipped for comet, when Glow is 0, or when lowDetail is set.
            if (glow > 0 && tr != "comet" && !lowDetail) { Seg(g, col, alpha * glow * 0.4, width * 2.8 + 2, x1, y1, x2, y2); }
            if (tr == "bviper")
            {
                // span is the trArc value at prev, and headW is the creature's scale unit. Width
                // 10 gives (4.5 + 5) × 1.45 = 13.775 px, and every body and head offset below is a
                // multiple of headW.
                double span = trArc[i - 1], headW = (Settings.Width * 0.45 + 5) * 1.45;
                // The body tangent runs from point i + 4, clamped to the last index, to prev. This
                // spans up to four pairs and steadies the direction on jittery input.
                double dx = x2 - history[Math.Min(history.Count - 1, i + 4)].P.X, dy = y2 - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                double dl = Math.Sqrt(dx * dx + dy * dy);
                // If that baseline is shorter than 1.5 px, for example when the cursor paused, the
                // code falls back to this pair's own direction from cur to prev.
                if (dl < 1.5) { dx = x2 - x1; dy = y2 - y1; dl = Math.Sqrt(dx * dx + dy * dy); }
                // Adding 0.001 keeps the division finite when both points coincide; the tangent
                // then comes out as a near-zero vector instead of NaN.
                dl += 0.001;
                // tx,ty is the unit tangent and nnx,nny is that tangent turned a quarter turn,
                // used for every sideways offset.
                double tx = dx / dl, ty = dy / dl, nnx = -ty, nny = tx;
                // Pairs whose span is at most 1.2 headW get no body. Above that, prm ramps from 0
                // to 1 over one more headW, so with headW 13.775 the body fades in between span
                // 16.5 and 30.3.
                if (span > headW * 1.2)
                {
                    double prm = Math.Min(1.0, (span - headW * 1.2) / headW);
                    double a = Math.Min(1.0, alpha * 1.3) * prm;
                    // The body half-width bw shrinks with alpha, from 0.42 headW at full alpha to
                    // 0.126 headW at zero.
                    double bw = headW * 0.42 * (0.3 + 0.7 * alpha);
                    // ou and ov shift prev and cur sideways by a travelling sine keyed on each
                    // point's N and on time. The amplitude is 0.45 headW at alpha 0 and falls to
                    // 0.27 headW at alpha 1.
                    double ou = Math.Sin(prev.N * 0.3 - nowMs * 0.008) * headW * 0.45 * (1 - alpha * 0.4);
                    double ov = Math.Sin(cur.N * 0.3 - nowMs * 0.008) * headW * 0.45 * (1 - alpha * 0.4);
                    double ax = x1 + nnx * ov, ay = y1 + nny * ov, bx = x2 + nnx * ou, by2 = y2 + nny * ou;
                    // Layers are painted back to front: a wide faint c1 halo, a dark fill, then
                    // neon edges offset ±0.95 bw on both sides of the centre line.
                    CxSeg(g, c1, a * 0.13, bw * 2.7, ax, ay, bx, by2);
                    CxSeg(g, Color.FromArgb(12, 10, 24), a * 0.9, bw * 1.9, ax, ay, bx, by2);
                    CxNeon(g, c1, a, 0.7, ax + nnx * bw * 0.95, ay + nny * bw * 0.95, bx + nnx * bw * 0.95, by2 + nny * bw * 0.95);
                    CxNeon(g, c1, a, 0.7, ax - nnx * bw * 0.95, ay - nny * bw * 0.95, bx - nnx * bw * 0.95, by2 - nny * bw * 0.95);
                    // Every third N carries a plate at prev's offset point. It is a rotated
                    // rounded rectangle plus a four-sided neon polygon turned 0.785 rad (about
                    // 45°) from the tangent, crossed by a short c2 line along the tangent.
                    if (prev.N % 3 == 0)
                    {
                        double ga = Math.Atan2(ty, tx);
                        CxRRect(g, c1, a * 0.25, bx, by2, bw * 1.1, bw * 1.6, ga);
                        CxNeonPoly(g, c1, a, 0.55, bx, by2, 4, bw * 0.85, ga + 0.785);
                        CxNeon(g, c2, a, 0.5, bx - tx * bw * 0.4, by2 - ty * bw * 0.4, bx + tx * bw * 0.4, by2 + ty * bw * 0.4);
                    }
                    // N % 3 == 1 pairs get a c2 node with a halo. The s2 loop runs once for −1 and
                    // once for +1, drawing a light stripe and a white dot 0.55 bw out on each
                    // side.
                    if (prev.N % 3 == 1)
                    {
                        CxDisc(g, c2, a * 0.3, bx, by2, bw * 0.5);
                        CxDisc(g, c2, a, bx, by2, bw * 0.18 + 0.2);
                        for (int s2 = -1; s2 <= 1; s2 += 2)
                        {
                            CxSeg(g, Mix(c1, Color.White, 0.4), a * 0.8, 0.42, bx + nnx * s2 * bw * 0.55 - tx * bw * 0.6, by2 + nny * s2 * bw * 0.55 - ty * bw * 0.6, bx + nnx * s2 * bw * 0.55 + tx * bw * 0.6, by2 + nny * s2 * bw * 0.55 + ty * bw * 0.6);
                            CxDisc(g, Color.White, a, bx + nnx * s2 * bw * 0.55, by2 + nny * s2 * bw * 0.55, 0.42);
                        }
                    }
                    // floor(nowMs × 0.025) increases by one every 40 ms, so the N values passing
                    // this modulo-12 test change over time. The square marker therefore steps
                    // along the body, on one N in every twelve at any moment.
                    if ((prev.N + Math.Floor(nowMs * 0.025)) % 12 == 0)
                    {
                        CxRect(g, c2, a, bx - bw * 0.25, by2 - bw * 0.25, bw * 0.5, bw * 0.5);
                        CxDisc(g, c2, a * 0.3, bx, by2, bw * 0.8);
                    }
                }
                // This runs on the first pair painted, at the highest index, unless headPass is
                // set. It draws an eight-step wavy curve rising 10 px above cur plus a disc that
                // switches between full and 0.2 strength each time sin(nowMs × 0.015) changes
                // sign, roughly every 209 ms.
                if (i == history.Count - 1 && !headPass)
                {
                    double fx = x1, fy = y1;
                    double su = Math.Sin(nowMs * 0.015) > 0 ? 1.0 : 0.2;
                    CxCurve(g, c1, Math.Min(1.0, alpha * 3), 0.63, 8, false,
                        u => fx + Math.Sin(u * 6 + nowMs * 0.01) * 3 * u, u => fy - u * 10);
                    // The disc is placed where the curve's x and y functions land at u = 1. The
                    // second, wider disc at 0.3 strength forms its halo.
                    CxDisc(g, c2, Math.Min(1.0, alpha * 3) * su, fx + Math.Sin(6 + nowMs * 0.01) * 3, fy - 10, 1.6);
                    CxDisc(g, c2, Math.Min(1.0, alpha * 3) * su * 0.3, fx + Math.Sin(6 + nowMs * 0.01) * 3, fy - 10, 4);
                }
                // The head is drawn once per frame, on the last loop pass, and noHead suppresses
                // it.
                if (i == 1 && !noHead)
                {
                    PointF h2 = history[0].P;
                    // The heading runs from point 7, clamped for short lists, to index 0, which is
                    // a longer baseline than the body tangent. Under 2 px it falls back to the
                    // last pair, which at i == 1 also points from index 1 toward index 0.
                    double egx = h2.X - history[Math.Min(history.Count - 1, 7)].P.X, egy = h2.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                    double egl = Math.Sqrt(egx * egx + egy * egy);
                    if (egl < 2) { egx = x2 - x1; egy = y2 - y1; egl = Math.Sqrt(egx * egx + egy * egy); }
                    egl += 0.001;
                    // fx,fy points forward and nx,ny sideways. Every head point below is snout + f
                    // × headW × along + n × headW × lat, so positive along lies ahead of index 0
                    // and negative along behind it.
                    double fx = egx / egl, fy = egy / egl, nx = -fy, ny = fx;
                    PointF snout = h2;
                    double har = Math.Min(1.0, alpha * 1.5);
                    // The first hood flap is a faint filled triangle, the same triangle outlined
                    // in neon, and four short c2 scale lines inside it.
                    CxTri(g, c1, har * 0.18, snout.X + fx * headW * -0.3 + nx * headW * 0.45,
                        snout.Y + fy * headW * -0.3 + ny * headW * 0.45,
                        snout.X + fx * headW * -1.3 + nx * headW * 1.25,
                        snout.Y + fy * headW * -1.3 + ny * headW * 1.25,
                        snout.X + fx * headW * -1.7 + nx * headW * 0.4,
                        snout.Y + fy * headW * -1.7 + ny * headW * 0.4);
                    CxNeonTri(g, c1, har, 0.7, snout.X + fx * headW * -0.3 + nx * headW * 0.45,
                        snout.Y + fy * headW * -0.3 + ny * headW * 0.45,
                        snout.X + fx * headW * -1.3 + nx * headW * 1.25,
                        snout.Y + fy * headW * -1.3 + ny * headW * 1.25,
                        snout.X + fx * headW * -1.7 + nx * headW * 0.4,
                        snout.Y + fy * headW * -1.7 + ny * headW * 0.4);
                    CxSeg(g, c2, har * 0.7, 0.42, snout.X + fx * headW * -0.5 + nx * headW * 0.55, snout.Y + fy * headW * -0.5 + ny * headW * 0.55, snout.X + fx * headW * -1.0 + nx * headW * 0.95, snout.Y + fy * headW * -1.0 + ny * headW * 0.95);
                    CxSeg(g, c2, har * 0.7, 0.42, snout.X + fx * headW * -1.0 + nx * headW * 0.95, snout.Y + fy * headW * -1.0 + ny * headW * 0.95, snout.X + fx * headW * -1.4 + nx * headW * 0.9, snout.Y + fy * headW * -1.4 + ny * headW * 0.9);
                    CxSeg(g, c2, har * 0.7, 0.42, snout.X + fx * headW * -0.7 + nx * headW * 0.45, snout.Y + fy * headW * -0.7 + ny * headW * 0.45, snout.X + fx * headW * -1.4 + nx * headW * 0.55, snout.Y + fy * headW * -1.4 + ny * headW * 0.55);
                    CxSeg(g, c2, har * 0.7, 0.42, snout.X + fx * headW * -1.4 + nx * headW * 0.55, snout.Y + fy * headW * -1.4 + ny * headW * 0.55, snout.X + fx * headW * -1.5 + nx * headW * 0.7, snout.Y + fy * headW * -1.5 + ny * headW * 0.7);
                    // The second hood flap repeats the first block with every lat value negated,
                    // mirroring it across the heading.
                    CxTri(g, c1, har * 0.18, snout.X + fx * headW * -0.3 + nx * headW * -0.45,
                        snout.Y + fy * headW * -0.3 + ny * headW * -0.45,
                        snout.X + fx * headW * -1.3 + nx * headW * -1.25,
                        snout.Y + fy * headW * -1.3 + ny * headW * -1.25,
                        snout.X + fx * headW * -1.7 + nx * headW * -0.4,
                        snout.Y + fy * headW * -1.7 + ny * headW * -0.4);
                    CxNeonTri(g, c1, har, 0.7, snout.X + fx * headW * -0.3 + nx * headW * -0.45,
                        snout.Y + fy * headW * -0.3 + ny * headW * -0.45,
                        snout.X + fx * headW * -1.3 + nx * headW * -1.25,
                        snout.Y + fy * headW * -1.3 + ny * headW * -1.25,
                        snout.X + fx * headW * -1.7 + nx * headW * -0.4,
                        snout.Y + fy * headW * -1.7 + ny * headW * -0.4);
                    CxSeg(g, c2, har * 0.7, 0.42, snout.X + fx * headW * -0.5 + nx * headW * -0.55, snout.Y + fy * headW * -0.5 + ny * headW * -0.55, snout.X + fx * headW * -1.0 + nx * headW * -0.95, snout.Y + fy * headW * -1.0 + ny * headW * -0.95);
                    CxSeg(g, c2, har * 0.7, 0.42, snout.X + fx * headW * -1.0 + nx * headW * -0.95, snout.Y + fy * headW * -1.0 + ny * headW * -0.95, snout.X + fx * headW * -1.4 + nx * headW * -0.9, snout.Y + fy * headW * -1.4 + ny * headW * -0.9);
                    CxSeg(g, c2, har * 0.7, 0.42, snout.X + fx * headW * -0.7 + nx * headW * -0.45, snout.Y + fy * headW * -0.7 + ny * headW * -0.45, snout.X + fx * headW * -1.4 + nx * headW * -0.55, snout.Y + fy * headW * -1.4 + ny * headW * -0.55);
                    CxSeg(g, c2, har * 0.7, 0.42, snout.X + fx * headW * -1.4 + nx * headW * -0.55, snout.Y + fy * headW * -1.4 + ny * headW * -0.55, snout.X + fx * headW * -1.5 + nx * headW * -0.7, snout.Y + fy * headW * -1.5 + ny * headW * -0.7);
                    // The dark head fill is ten triangles fanned from the snout to consecutive
                    // points of an outline. The outline runs from along 1.75 round one side to
                    // −0.8 and back along the other side to 1.75; the last triangle ends where the
                    // first began, so the fan closes.
                    CxTri(g, Color.FromArgb(12, 10, 24), har * 0.92, snout.X + fx * headW * 0.0 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.0 + ny * headW * 0.0,
                        snout.X + fx * headW * 1.75 + nx * headW * 0.0,
                        snout.Y + fy * headW * 1.75 + ny * headW * 0.0,
                        snout.X + fx * headW * 1.0 + nx * headW * 0.25,
                        snout.Y + fy * headW * 1.0 + ny * headW * 0.25);
                    CxTri(g, Color.FromArgb(12, 10, 24), har * 0.92, snout.X + fx * headW * 0.0 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.0 + ny * headW * 0.0,
                        snout.X + fx * headW * 1.0 + nx * headW * 0.25,
                        snout.Y + fy * headW * 1.0 + ny * headW * 0.25,
                        snout.X + fx * headW * 0.5 + nx * headW * 0.48,
                        snout.Y + fy * headW * 0.5 + ny * headW * 0.48);
                    CxTri(g, Color.FromArgb(12, 10, 24), har * 0.92, snout.X + fx * headW * 0.0 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.0 + ny * headW * 0.0,
                        snout.X + fx * headW * 0.5 + nx * headW * 0.48,
                        snout.Y + fy * headW * 0.5 + ny * headW * 0.48,
                        snout.X + fx * headW * -0.2 + nx * headW * 0.55,
                        snout.Y + fy * headW * -0.2 + ny * headW * 0.55);
                    CxTri(g, Color.FromArgb(12, 10, 24), har * 0.92, snout.X + fx * headW * 0.0 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.0 + ny * headW * 0.0,
                        snout.X + fx * headW * -0.2 + nx * headW * 0.55,
                        snout.Y + fy * headW * -0.2 + ny * headW * 0.55,
                        snout.X + fx * headW * -0.6 + nx * headW * 0.4,
                        snout.Y + fy * headW * -0.6 + ny * headW * 0.4);
                    CxTri(g, Color.FromArgb(12, 10, 24), har * 0.92, snout.X + fx * headW * 0.0 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.0 + ny * headW * 0.0,
                        snout.X + fx * headW * -0.6 + nx * headW * 0.4,
                        snout.Y + fy * headW * -0.6 + ny * headW * 0.4,
                        snout.X + fx * headW * -0.8 + nx * headW * 0.0,
                        snout.Y + fy * headW * -0.8 + ny * headW * 0.0);
                    CxTri(g, Color.FromArgb(12, 10, 24), har * 0.92, snout.X + fx * headW * 0.0 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.0 + ny * headW * 0.0,
                        snout.X + fx * headW * -0.8 + nx * headW * 0.0,
                        snout.Y + fy * headW * -0.8 + ny * headW * 0.0,
                        snout.X + fx * headW * -0.6 + nx * headW * -0.4,
                        snout.Y + fy * headW * -0.6 + ny * headW * -0.4);
                    CxTri(g, Color.FromArgb(12, 10, 24), har * 0.92, snout.X + fx * headW * 0.0 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.0 + ny * headW * 0.0,
                        snout.X + fx * headW * -0.6 + nx * headW * -0.4,
                        snout.Y + fy * headW * -0.6 + ny * headW * -0.4,
                        snout.X + fx * headW * -0.2 + nx * headW * -0.55,
                        snout.Y + fy * headW * -0.2 + ny * headW * -0.55);
                    CxTri(g, Color.FromArgb(12, 10, 24), har * 0.92, snout.X + fx * headW * 0.0 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.0 + ny * headW * 0.0,
                        snout.X + fx * headW * -0.2 + nx * headW * -0.55,
                        snout.Y + fy * headW * -0.2 + ny * headW * -0.55,
                        snout.X + fx * headW * 0.5 + nx * headW * -0.48,
                        snout.Y + fy * headW * 0.5 + ny * headW * -0.48);
                    CxTri(g, Color.FromArgb(12, 10, 24), har * 0.92, snout.X + fx * headW * 0.0 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.0 + ny * headW * 0.0,
                        snout.X + fx * headW * 0.5 + nx * headW * -0.48,
                        snout.Y + fy * headW * 0.5 + ny * headW * -0.48,
                        snout.X + fx * headW * 1.0 + nx * headW * -0.25,
                        snout.Y + fy * headW * 1.0 + ny * headW * -0.25);
                    CxTri(g, Color.FromArgb(12, 10, 24), har * 0.92, snout.X + fx * headW * 0.0 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.0 + ny * headW * 0.0,
                        snout.X + fx * headW * 1.0 + nx * headW * -0.25,
                        snout.Y + fy * headW * 1.0 + ny * headW * -0.25,
                        snout.X + fx * headW * 1.75 + nx * headW * 0.0,
                        snout.Y + fy * headW * 1.75 + ny * headW * 0.0);
                    // The same ten outline edges are traced again in c1 neon, so the outline
                    // matches the dark fill point for point.
                    CxNeon(g, c1, har * 1.0, 1.1, snout.X + fx * headW * 1.75 + nx * headW * 0.0,
                        snout.Y + fy * headW * 1.75 + ny * headW * 0.0,
                        snout.X + fx * headW * 1.0 + nx * headW * 0.25,
                        snout.Y + fy * headW * 1.0 + ny * headW * 0.25);
                    CxNeon(g, c1, har * 1.0, 1.1, snout.X + fx * headW * 1.0 + nx * headW * 0.25,
                        snout.Y + fy * headW * 1.0 + ny * headW * 0.25,
                        snout.X + fx * headW * 0.5 + nx * headW * 0.48,
                        snout.Y + fy * headW * 0.5 + ny * headW * 0.48);
                    CxNeon(g, c1, har * 1.0, 1.1, snout.X + fx * headW * 0.5 + nx * headW * 0.48,
                        snout.Y + fy * headW * 0.5 + ny * headW * 0.48,
                        snout.X + fx * headW * -0.2 + nx * headW * 0.55,
                        snout.Y + fy * headW * -0.2 + ny * headW * 0.55);
                    CxNeon(g, c1, har * 1.0, 1.1, snout.X + fx * headW * -0.2 + nx * headW * 0.55,
                        snout.Y + fy * headW * -0.2 + ny * headW * 0.55,
                        snout.X + fx * headW * -0.6 + nx * headW * 0.4,
                        snout.Y + fy * headW * -0.6 + ny * headW * 0.4);
                    CxNeon(g, c1, har * 1.0, 1.1, snout.X + fx * headW * -0.6 + nx * headW * 0.4,
                        snout.Y + fy * headW * -0.6 + ny * headW * 0.4,
                        snout.X + fx * headW * -0.8 + nx * headW * 0.0,
                        snout.Y + fy * headW * -0.8 + ny * headW * 0.0);
                    CxNeon(g, c1, har * 1.0, 1.1, snout.X + fx * headW * -0.8 + nx * headW * 0.0,
                        snout.Y + fy * headW * -0.8 + ny * headW * 0.0,
                        snout.X + fx * headW * -0.6 + nx * headW * -0.4,
                        snout.Y + fy * headW * -0.6 + ny * headW * -0.4);
                    CxNeon(g, c1, har * 1.0, 1.1, snout.X + fx * headW * -0.6 + nx * headW * -0.4,
                        snout.Y + fy * headW * -0.6 + ny * headW * -0.4,
                        snout.X + fx * headW * -0.2 + nx * headW * -0.55,
                        snout.Y + fy * headW * -0.2 + ny * headW * -0.55);
                    CxNeon(g, c1, har * 1.0, 1.1, snout.X + fx * headW * -0.2 + nx * headW * -0.55,
                        snout.Y + fy * headW * -0.2 + ny * headW * -0.55,
                        snout.X + fx * headW * 0.5 + nx * headW * -0.48,
                        snout.Y + fy * headW * 0.5 + ny * headW * -0.48);
                    CxNeon(g, c1, har * 1.0, 1.1, snout.X + fx * headW * 0.5 + nx * headW * -0.48,
                        snout.Y + fy * headW * 0.5 + ny * headW * -0.48,
                        snout.X + fx * headW * 1.0 + nx * headW * -0.25,
                        snout.Y + fy * headW * 1.0 + ny * headW * -0.25);
                    CxNeon(g, c1, har * 1.0, 1.1, snout.X + fx * headW * 1.0 + nx * headW * -0.25,
                        snout.Y + fy * headW * 1.0 + ny * headW * -0.25,
                        snout.X + fx * headW * 1.75 + nx * headW * 0.0,
                        snout.Y + fy * headW * 1.75 + ny * headW * 0.0);
                    // A red mark sits at along 0.55, rotated 1.5708 rad from the heading. It is
                    // drawn first wide at 0.35 strength as a glow and then narrow at full
                    // strength.
                    CxRRect(g, Color.FromArgb(239, 68, 68), har * 0.35,
                        snout.X + fx * headW * 0.55 + nx * headW * 0.0,
                        snout.Y + fy * headW * 0.55 + ny * headW * 0.0,
                        headW * 0.25, headW * 0.9, Math.Atan2(fy, fx) + 1.5708);
                    CxRRect(g, Color.FromArgb(239, 68, 68), har, snout.X + fx * headW * 0.55 + nx * headW * 0.0, snout.Y + fy * headW * 0.55 + ny * headW * 0.0, headW * 0.08, headW * 0.75, Math.Atan2(fy, fx) + 1.5708);
                    // flk moves the white disc on the red mark sideways by up to 0.3 headW as the
                    // sine swings.
                    double flk = Math.Sin(nowMs * 0.006) * 0.3;
                    CxDisc(g, Color.White, har, snout.X + fx * headW * 0.55 + nx * headW * flk,
                        snout.Y + fy * headW * 0.55 + ny * headW * flk, headW * 0.06 + 0.15);
                    // The white eye triangle near along 1.25–1.45 has a c1 line running back to
                    // along 0.3; the next two calls mirror it with lat negated.
                    CxNeonTri(g, Color.White, har, 0.42, snout.X + fx * headW * 1.45 + nx * headW * 0.12,
                        snout.Y + fy * headW * 1.45 + ny * headW * 0.12,
                        snout.X + fx * headW * 1.25 + nx * headW * 0.14,
                        snout.Y + fy * headW * 1.25 + ny * headW * 0.14,
                        snout.X + fx * headW * 1.3 + nx * headW * 0.32,
                        snout.Y + fy * headW * 1.3 + ny * headW * 0.32);
                    CxSeg(g, c1, har * 0.6, 0.42, snout.X + fx * headW * 1.2 + nx * headW * 0.3,
                        snout.Y + fy * headW * 1.2 + ny * headW * 0.3, snout.X + fx * headW * 0.3 + nx * headW * 0.5,
                        snout.Y + fy * headW * 0.3 + ny * headW * 0.5);
                    CxNeonTri(g, Color.White, har, 0.42, snout.X + fx * headW * 1.45 + nx * headW * -0.12,
                        snout.Y + fy * headW * 1.45 + ny * headW * -0.12,
                        snout.X + fx * headW * 1.25 + nx * headW * -0.14,
                        snout.Y + fy * headW * 1.25 + ny * headW * -0.14,
                        snout.X + fx * headW * 1.3 + nx * headW * -0.32,
                        snout.Y + fy * headW * 1.3 + ny * headW * -0.32);
                    CxSeg(g, c1, har * 0.6, 0.42, snout.X + fx * headW * 1.2 + nx * headW * -0.3,
                        snout.Y + fy * headW * 1.2 + ny * headW * -0.3, snout.X + fx * headW * 0.3 + nx * headW * -0.5,
                        snout.Y + fy * headW * 0.3 + ny * headW * -0.5);
                    // ks clamps the sine at 0, and the tongue shows only while ks exceeds 0.3,
                    // about 40% of each cycle of roughly 1257 ms. It extends from the tip at along
                    // 1.75 by up to 0.6 headW and forks at lat ±0.16.
                    double ks = Math.Max(0, Math.Sin(nowMs * 0.005));
                    if (ks > 0.3)
                    {
                        CxNeon(g, Color.FromArgb(239, 68, 68), har, 0.55, snout.X + fx * headW * 1.75 + nx * headW * 0.0,
                            snout.Y + fy * headW * 1.75 + ny * headW * 0.0,
                            snout.X + fx * headW * (1.75 + ks * 0.6) + nx * headW * 0.0,
                            snout.Y + fy * headW * (1.75 + ks * 0.6) + ny * headW * 0.0);
                        CxNeon(g, Color.FromArgb(239, 68, 68), har, 0.5, snout.X + fx * headW * (1.75 + ks * 0.6) + nx * headW * 0.0,
                            snout.Y + fy * headW * (1.75 + ks * 0.6) + ny * headW * 0.0,
                            snout.X + fx * headW * (2.0 + ks * 0.6) + nx * headW * 0.16,
                            snout.Y + fy * headW * (2.0 + ks * 0.6) + ny * headW * 0.16);
                        CxNeon(g, Color.FromArgb(239, 68, 68), har, 0.5, snout.X + fx * headW * (1.75 + ks * 0.6) + nx * headW * 0.0,
                            snout.Y + fy * headW * (1.75 + ks * 0.6) + ny * headW * 0.0,
                            snout.X + fx * headW * (2.0 + ks * 0.6) + nx * headW * -0.16,
                            snout.Y + fy * headW * (2.0 + ks * 0.6) + ny * headW * -0.16);
                    }
                }
            }
            else
            if (tr == "bturtle")
            {
                // bturtle uses the same scale unit and tangent fallback as bviper. tu = 1 − alpha
                // grows as a pair fades and widens the scatter of its decorations.
                double span = trArc[i - 1], headW = (Settings.Width * 0.45 + 5) * 1.45;
                double dx = x2 - history[Math.Min(history.Count - 1, i + 4)].P.X, dy = y2 - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                double dl = Math.Sqrt(dx * dx + dy * dy);
                if (dl < 1.5) { dx = x2 - x1; dy = y2 - y1; dl = Math.Sqrt(dx * dx + dy * dy); }
                dl += 0.001;
                double tx = dx / dl, ty = dy / dl, nnx = -ty, nny = tx;
                double tu = 1 - alpha;
                // The body needs span above 2.2 headW and fades in over one more headW. With headW
                // 13.775 that is span 30.3 to 44.1, and a combines alpha with that ramp.
                if (span > headW * 2.2)
                {
                    double prm = Math.Min(1.0, (span - headW * 2.2) / headW), a = alpha * prm;
                    // The trail core is a faint c1 band of width headW × 0.8 × (0.3 + alpha) with
                    // a thin c2 line on top.
                    CxSeg(g, c1, a * 0.1, headW * 0.8 * (0.3 + alpha), x1, y1, x2, y2);
                    CxSeg(g, c2, a * 0.6, 0.5, x1, y1, x2, y2);
                    // Every sixth N gets a pair of counter-rotating hexagons. Their sideways
                    // offset sin(N × 1.3) × 1.2 headW is scaled by tu, so they sit on the line at
                    // full alpha and drift outward as the pair fades.
                    if (prev.N % 6 == 0)
                    {
                        double sx = x2 + nnx * Math.Sin(prev.N * 1.3) * headW * 1.2 * tu,
                            sy = y2 + nny * Math.Sin(prev.N * 1.3) * headW * 1.2 * tu,
                            sr = headW * (0.25 + 0.4 * tu);
                        CxNeonPoly(g, c1, a, 0.55, sx, sy, 6, sr, nowMs * 0.002 + prev.N);
                        CxNeonPoly(g, c2, a * 0.5, 0.42, sx, sy, 6, sr * 0.5, -nowMs * 0.002 - prev.N);
                        CxDisc(g, Color.White, a, sx, sy, 0.55);
                    }
                    // N % 3 == 1 pairs place a twinkling white dot up to 2.2 headW to the side and
                    // link it with a faint c2 line. The other end of the line uses the offset for
                    // N + 3, pulled 0.6 headW back along the tangent.
                    if (prev.N % 3 == 1)
                    {
                        double ax = x2 + nnx * Math.Sin(prev.N * 2.9) * headW * 2.2,
                            ay = y2 + nny * Math.Sin(prev.N * 2.9) * headW * 2.2,
                            bx = x2 + nnx * Math.Sin((prev.N + 3) * 2.9) * headW * 2.2 - tx * headW * 0.6,
                            by2 = y2 + nny * Math.Sin((prev.N + 3) * 2.9) * headW * 2.2 - ty * headW * 0.6;
                        CxDisc(g, Color.White, a * (0.5 + 0.5 * Math.Sin(nowMs * 0.02 + prev.N)), ax, ay, 0.6);
                        CxSeg(g, c2, a * 0.3, 0.35, ax, ay, bx, by2);
                    }
                }
                // The turtle head and shell are drawn once, on the last loop pass, and noHead
                // suppresses them.
                if (i == 1 && !noHead)
                {
                    PointF h2 = history[0].P;
                    double egx = h2.X - history[Math.Min(history.Count - 1, 7)].P.X, egy = h2.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                    double egl = Math.Sqrt(egx * egx + egy * egy);
                    if (egl < 2) { egx = x2 - x1; egy = y2 - y1; egl = Math.Sqrt(egx * egx + egy * egy); }
                    egl += 0.001;
                    double fx = egx / egl, fy = egy / egl, nx = -fy, ny = fx;
                    double har = Math.Min(1.0, alpha * 1.5);
                    // Legs 0 and 1 go on side +1 and legs 2 and 3 on side −1. Even legs are fore
                    // legs at along −0.3 and odd legs are hind legs at along −2.0, all 0.85 headW
                    // out.
                    for (int leg = 0; leg < 4; leg++)
                    {
                        double side = leg < 2 ? 1.0 : -1.0;
                        bool fore = leg % 2 == 0;
                        // The leg angle from the heading is 1.9 rad for fore legs and 2.4 rad for
                        // hind legs, swinging ±0.45 rad. The hind swing is offset by 1.6 rad, so
                        // fore and hind legs move out of step.
                        double ang = (fore ? 1.9 : 2.4) + 0.45 * Math.Sin(nowMs * 0.008 + (fore ? 0.0 : 1.6));
                        double lx = h2.X + fx * headW * (fore ? -0.3 : -2.0) + nx * headW * 0.85 * side, ly = h2.Y + fy * headW * (fore ? -0.3 : -2.0) + ny * headW * 0.85 * side;
                        // ux,uy is the heading rotated by ang toward this leg's side, so both
                        // sides swing symmetrically.
                        double ux = fx * Math.Cos(ang) + nx * side * Math.Sin(ang), uy = fy * Math.Cos(ang) + ny * side * Math.Sin(ang);
                        double len = headW * (fore ? 2.0 : 1.2), lw = headW * (fore ? 0.45 : 0.35);
                        // Each leg is a diamond that runs from its base to a tip at len and is
                        // widest at 45% of its length, with half-width lw. Fore legs are 2.0 ×
                        // 0.45 headW and hind legs 1.2 × 0.35 headW.
                        double tipX = lx + ux * len, tipY = ly + uy * len, midX = lx + ux * len * 0.45, midY = ly + uy * len * 0.45;
                        double px = -uy, py = ux;
                        // Two dark triangles fill the diamond, four neon edges outline it, and two
                        // small c2 discs mark it along its axis.
                        CxTri(g, Color.FromArgb(12, 10, 24), har * 0.85, lx, ly, midX + px * lw, midY + py * lw, tipX, tipY);
                        CxTri(g, Color.FromArgb(12, 10, 24), har * 0.85, lx, ly, midX - px * lw, midY - py * lw, tipX, tipY);
                        CxNeon(g, c1, har, 0.7, lx, ly, midX + px * lw, midY + py * lw);
                        CxNeon(g, c1, har, 0.7, midX + px * lw, midY + py * lw, tipX, tipY);
                        CxNeon(g, c1, har, 0.7, tipX, tipY, midX - px * lw, midY - py * lw);
                        CxNeon(g, c1, har, 0.7, midX - px * lw, midY - py * lw, lx, ly);
                        CxDisc(g, c2, har, midX, midY, headW * 0.08 + 0.15);
                        CxDisc(g, c2, har, midX + ux * len * 0.25, midY + uy * len * 0.25, headW * 0.06 + 0.12);
                    }
                    // The tail is a small neon triangle behind the shell, pointing back to along
                    // −2.75.
                    CxNeonTri(g, c1, har, 0.63, h2.X + fx * headW * -2.2 + nx * headW * 0.25, h2.Y + fy * headW * -2.2 + ny * headW * 0.25,
                        h2.X + fx * headW * -2.75, h2.Y + fy * headW * -2.75,
                        h2.X + fx * headW * -2.2 + nx * headW * -0.25, h2.Y + fy * headW * -2.2 + ny * headW * -0.25);
                    // The head ellipse at along 1.05 is aligned to the heading through Atan2,
                    // filled dark first and then outlined in c1.
                    CxEllF(g, Color.FromArgb(12, 10, 24), har, h2.X + fx * headW * 1.05, h2.Y + fy * headW * 1.05, Math.Atan2(fy, fx), headW * 0.5, headW * 0.42);
                    CxEllS(g, c1, har, 0.7, h2.X + fx * headW * 1.05, h2.Y + fy * headW * 1.05, Math.Atan2(fy, fx), headW * 0.5, headW * 0.42);
                    // The c2 beak triangle points forward to along 1.65.
                    CxNeonTri(g, c2, har, 0.55, h2.X + fx * headW * 1.4 + nx * headW * 0.18, h2.Y + fy * headW * 1.4 + ny * headW * 0.18,
                        h2.X + fx * headW * 1.65, h2.Y + fy * headW * 1.65,
                        h2.X + fx * headW * 1.4 + nx * headW * -0.18, h2.Y + fy * headW * 1.4 + ny * headW * -0.18);
                    // The side loop runs for +1 then −1. Each eye is a halo, a dark pupil, a c2
                    // ring and a core, with a white glint nudged forward and outward from the
                    // centre.
                    for (int side = 1; side >= -1; side -= 2)
                    {
                        double ex = h2.X + fx * headW * 1.15 + nx * headW * 0.24 * side, ey = h2.Y + fy * headW * 1.15 + ny * headW * 0.24 * side;
                        CxDisc(g, c2, har * 0.3, ex, ey, headW * 0.144);
                        CxDisc(g, Color.FromArgb(12, 10, 24), har, ex, ey, headW * 0.09);
                        CxRing(g, c2, har, 0.55, ex, ey, headW * 0.09);
                        CxDisc(g, c2, har * 0.8, ex, ey, headW * 0.045);
                        CxDisc(g, Color.White, har, h2.X + fx * headW * 1.1725 + nx * headW * 0.2625 * side, h2.Y + fy * headW * 1.1725 + ny * headW * 0.2625 * side, headW * 0.0225 + 0.12);
                    }
                    // The shell is a dark ellipse of 1.55 × 1.25 headW centred at along −1.1. It
                    // is outlined in c1 and again by a smaller c2 ellipse, with a central hexagon
                    // and a faint disc.
                    CxEllF(g, Color.FromArgb(12, 10, 24), har, h2.X + fx * headW * -1.1, h2.Y + fy * headW * -1.1, Math.Atan2(fy, fx), headW * 1.55, headW * 1.25);
                    CxEllS(g, c1, har, 1.0, h2.X + fx * headW * -1.1, h2.Y + fy * headW * -1.1, Math.Atan2(fy, fx), headW * 1.55, headW * 1.25);
                    CxEllS(g, c2, har * 0.6, 0.5, h2.X + fx * headW * -1.1, h2.Y + fy * headW * -1.1, Math.Atan2(fy, fx), headW * 1.4, headW * 1.1);
                    CxNeonPoly(g, c1, har, 0.7, h2.X + fx * headW * -1.1, h2.Y + fy * headW * -1.1, 6, headW * 0.42, Math.Atan2(fy, fx));
                    CxDisc(g, c2, har * 0.25, h2.X + fx * headW * -1.1, h2.Y + fy * headW * -1.1, headW * 0.35);
                    // Six hexagonal plates surround the shell centre, alternating c2 and c1. Each
                    // carries a white dot whose pulse phase steps by 1 rad from plate to plate, so
                    // the dots shimmer in turn.
                    CxNeonPoly(g, c2, har, 0.55, h2.X + fx * headW * -0.32, h2.Y + fy * headW * -0.32, 6, headW * 0.33, Math.Atan2(fy, fx));
                    CxDisc(g, Color.White, har * (0.5 + 0.5 * Math.Sin(nowMs * 0.01 + 0.0)), h2.X + fx * headW * -0.32, h2.Y + fy * headW * -0.32, headW * 0.04 + 0.12);
                    CxNeonPoly(g, c1, har, 0.55, h2.X + fx * headW * -0.71 + nx * headW * 0.5715767664977295, h2.Y + fy * headW * -0.71 + ny * headW * 0.5715767664977295, 6, headW * 0.33, Math.Atan2(fy, fx));
                    CxDisc(g, Color.White, har * (0.5 + 0.5 * Math.Sin(nowMs * 0.01 + 1.0)), h2.X + fx * headW * -0.71 + nx * headW * 0.5715767664977295, h2.Y + fy * headW * -0.71 + ny * headW * 0.5715767664977295, headW * 0.04 + 0.12);
                    CxNeonPoly(g, c2, har, 0.55, h2.X + fx * headW * -1.49 + nx * headW * 0.5715767664977296, h2.Y + fy * headW * -1.49 + ny * headW * 0.5715767664977296, 6, headW * 0.33, Math.Atan2(fy, fx));
                    CxDisc(g, Color.White, har * (0.5 + 0.5 * Math.Sin(nowMs * 0.01 + 2.0)), h2.X + fx * headW * -1.49 + nx * headW * 0.5715767664977296, h2.Y + fy * headW * -1.49 + ny * headW * 0.5715767664977296, headW * 0.04 + 0.12);
                    CxNeonPoly(g, c1, har, 0.55, h2.X + fx * headW * -1.88 + nx * headW * 0, h2.Y + fy * headW * -1.88 + ny * headW * 0, 6, headW * 0.33, Math.Atan2(fy, fx));
                    CxDisc(g, Color.White, har * (0.5 + 0.5 * Math.Sin(nowMs * 0.01 + 3.0)), h2.X + fx * headW * -1.88 + nx * headW * 0, h2.Y + fy * headW * -1.88 + ny * headW * 0, headW * 0.04 + 0.12);
                    CxNeonPoly(g, c2, har, 0.55, h2.X + fx * headW * -1.49 + nx * headW * -0.5715767664977294, h2.Y + fy * headW * -1.49 + ny * headW * -0.5715767664977294, 6, headW * 0.33, Math.Atan2(fy, fx));
                    CxDisc(g, Color.White, har * (0.5 + 0.5 * Math.Sin(nowMs * 0.01 + 4.0)), h2.X + fx * headW * -1.49 + nx * headW * -0.5715767664977294, h2.Y + fy * headW * -1.49 + ny * headW * -0.5715767664977294, headW * 0.04 + 0.12);
                    CxNeonPoly(g, c1, har, 0.55, h2.X + fx * headW * -0.71 + nx * headW * -0.5715767664977295, h2.Y + fy * headW * -0.71 + ny * headW * -0.5715767664977295, 6, headW * 0.33, Math.Atan2(fy, fx));
                    CxDisc(g, Color.White, har * (0.5 + 0.5 * Math.Sin(nowMs * 0.01 + 5.0)), h2.X + fx * headW * -0.71 + nx * headW * -0.5715767664977295, h2.Y + fy * headW * -0.71 + ny * headW * -0.5715767664977295, headW * 0.04 + 0.12);
                }
            }
            else
            if (tr == "baxo")
            {
                // baxo uses the same scale unit and tangent setup. It also reads arc = trArc[i] at
                // cur, which is compared against span (trArc at prev) further down.
                double span = trArc[i - 1], headW = (Settings.Width * 0.45 + 5) * 1.45;
                double dx = x2 - history[Math.Min(history.Count - 1, i + 4)].P.X, dy = y2 - history[Math.Min(history.Count - 1, i + 4)].P.Y;
                double dl = Math.Sqrt(dx * dx + dy * dy);
                if (dl < 1.5) { dx = x2 - x1; dy = y2 - y1; dl = Math.Sqrt(dx * dx + dy * dy); }
                dl += 0.001;
                double tx = dx / dl, ty = dy / dl, nnx = -ty, nny = tx;
                double tu = 1 - alpha;
                double arc = trArc[i];
                // reach = 5.5 headW splits the body band from the sparse tail region, and cu is a
                // boosted alpha capped at 1.
                double reach = headW * 5.5, cu = Math.Min(1.0, alpha * 1.3);
                // The body covers spans strictly between 0.6 headW and reach. Across that band prm
                // runs 0 to 1 and the half-width ax tapers from 0.55 to 0.13 headW; with headW
                // 13.775, span 42 gives prm ≈ 0.5 and ax ≈ 4.7 px.
                if (span > headW * 0.6 && span < reach)
                {
                    double prm = (span - headW * 0.6) / (reach - headW * 0.6), ax = headW * (0.55 - 0.42 * prm);
                    // The sideways wiggle uses each endpoint's N, and its amplitude grows with prm
                    // up to 0.3 headW.
                    double eu = Math.Sin(prev.N * 0.4 - nowMs * 0.01) * headW * 0.3 * prm, ev = Math.Sin(cur.N * 0.4 - nowMs * 0.01) * headW * 0.3 * prm;
                    double ax2 = x1 + nnx * ev, ay = y1 + nny * ev, bx = x2 + nnx * eu, by2 = y2 + nny * eu;
                    CxSeg(g, c1, cu * 0.15, ax * 2.6, ax2, ay, bx, by2);
                    // The dark fill is c1 mixed 60% toward near-black, drawn over a wider faint c1
                    // halo and under neon edges at ±0.95 ax.
                    CxSeg(g, Mix(c1, Color.FromArgb(12, 10, 24), 0.6), cu * 0.92, ax * 1.9, ax2, ay, bx, by2);
                    CxNeon(g, c1, cu, 0.63, ax2 + nnx * ax * 0.95, ay + nny * ax * 0.95, bx + nnx * ax * 0.95, by2 + nny * ax * 0.95);
                    CxNeon(g, c1, cu, 0.63, ax2 - nnx * ax * 0.95, ay - nny * ax * 0.95, bx - nnx * ax * 0.95, by2 - nny * ax * 0.95);
                    // Past prm 0.3 fin lines appear. e2 grows until (prm − 0.3) × 3 reaches 1,
                    // around prm 0.63, and is scaled by 1.2 − 0.5 prm; at prm 0.5, e2 ≈ 0.31
                    // headW. The lower fin sits at only 0.7 e2.
                    if (prm > 0.3)
                    {
                        double e2 = headW * 0.55 * Math.Min(1.0, (prm - 0.3) * 3) * (1.2 - prm * 0.5);
                        CxSeg(g, c2, cu * 0.2, 0.5, bx + nnx * ax, by2 + nny * ax, bx + nnx * (ax + e2), by2 + nny * (ax + e2));
                        CxSeg(g, c2, cu * 0.7, 0.5, ax2 + nnx * (ax + e2), ay + nny * (ax + e2), bx + nnx * (ax + e2), by2 + nny * (ax + e2));
                        CxSeg(g, c2, cu * 0.7, 0.5, ax2 - nnx * (ax + e2 * 0.7), ay - nny * (ax + e2 * 0.7), bx - nnx * (ax + e2 * 0.7), by2 - nny * (ax + e2 * 0.7));
                    }
                    // When Hh(prev.N, 3) exceeds 0.7 a spot is drawn. It is shifted across the
                    // body by (Hh(prev.N, 5) − 0.5) × 1.2 ax and sized 0.13 ax + 0.2.
                    if (Hh(prev.N, 3) > 0.7) CxDisc(g, c2, cu * 0.8, bx + nnx * ax * (Hh(prev.N, 5) - 0.5) * 1.2, by2 + nny * ax * (Hh(prev.N, 5) - 0.5) * 1.2, ax * 0.13 + 0.2);
                    // arcCycle lies 62% of the way through the body band; with headW 13.775 it
                    // comes to about 50.1 px.
                    double arcCycle = (reach - headW * 0.6) * 0.62 + headW * 0.6;
                    // Hind legs are drawn only on a pair whose trArc values straddle arcCycle,
                    // with trArc[i] above it and trArc[i − 1] at or below it. If no adjacent pair
                    // straddles it, no hind legs appear.
                    if (arc > arcCycle && span <= arcCycle)
                    {
                        for (int side = -1; side <= 1; side += 2)
                        {
                            // Each hind leg reaches 1.6 ax out and sways ±0.4 ax along the
                            // tangent, with a phase that differs by side, and ends in three toe
                            // discs.
                            double dir = Math.Sin(nowMs * 0.01 + side) * 0.4;
                            double snx = bx + nnx * side * ax * 1.6 + tx * ax * dir, sny = by2 + nny * side * ax * 1.6 + ty * ax * dir;
                            CxNeon(g, c1, cu, 0.7, bx + nnx * side * ax * 0.8, by2 + nny * side * ax * 0.8, snx, sny);
                            for (int o = -1; o <= 1; o++)
                                CxDisc(g, c2, cu, snx + tx * ax * 0.3 * o + nnx * side * ax * 0.25, sny + ty * ax * 0.3 * o + nny * side * ax * 0.25, 0.42);
                        }
                    }
                }
                // Beyond reach the trail becomes a thin two-layer stroke. Every third N adds a
                // twinkling sparkle up to 0.9 headW to the side.
                if (span >= reach)
                {
                    CxSeg(g, c1, alpha * 0.1, headW * 0.5 * (0.3 + alpha), x1, y1, x2, y2);
                    CxSeg(g, c2, alpha * 0.55, 0.42, x1, y1, x2, y2);
                    if (prev.N % 3 == 1) CxDisc(g, c2, alpha * (0.5 + 0.5 * Math.Sin(nowMs * 0.02 + prev.N)), x2 + nnx * Math.Sin(prev.N * 2.3) * headW * 0.9, y2 + nny * Math.Sin(prev.N * 2.3) * headW * 0.9, 0.55);
                }
                // Every fourth N in the tail region spawns a bubble ring whose y is reduced by tu
                // × 2 headW, so it rises up the screen as the pair fades. The ring also grows with
                // tu, and every twelfth N adds a four-point star 0.3 headW to its right.
                if (span >= reach && prev.N % 4 == 0)
                {
                    double px = x2 + nnx * Math.Sin(prev.N * 1.7) * headW * 1.2, py = y2 + nny * Math.Sin(prev.N * 1.7) * headW * 1.2 - tu * headW * 2;
                    CxRing(g, Color.White, alpha * 0.7, 0.42, px, py, headW * (0.1 + 0.15 * Hh(prev.N, 2)) * (1 + tu));
                    if (prev.N % 12 == 0) CxStar4(g, c2, alpha, px + headW * 0.3, py, 2.2, 0.785);
                }
                if (i == 1 && !noHead)
                {
                    PointF h2 = history[0].P;
                    double egx = h2.X - history[Math.Min(history.Count - 1, 7)].P.X, egy = h2.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
                    double egl = Math.Sqrt(egx * egx + egy * egy);
                    if (egl < 2) { egx = x2 - x1; egy = y2 - y1; egl = Math.Sqrt(egx * egx + egy * egy); }
                    egl += 0.001;
                    double fx = egx / egl, fy = egy / egl, nx = -fy, ny = fx;
                    double har = Math.Min(1.0, alpha * 1.5);
                    // hpx and hpy map a head-space point (along, lat), in headW units, to screen
                    // coordinates through the same forward and side vectors.
                    Func<double, double, double> hpx = (along, lat) => h2.X + fx * headW * along + nx * headW * lat;
                    Func<double, double, double> hpy = (along, lat) => h2.Y + fy * headW * along + ny * headW * lat;
                    // There are three gills per side. Each one starts further back, slightly
                    // further out, is shorter, and is angled more steeply than the one before.
                    double[] gAlong = { -0.55, -0.67, -0.79 }, gLat = { 0.55, 0.6, 0.65 }, gLen = { 1.15, 1.05, 0.95 }, gAng = { 0.6, 1.05, 1.5 };
                    for (int side = 1; side >= -1; side -= 2)
                    {
                        for (int gi = 0; gi < 3; gi++)
                        {
                            double ga = gAlong[gi], gl = gLat[gi], gn = gLen[gi], gang = gAng[gi], gph = gi;
                            int sd = side;
                            // A gill curve starts at (ga, sd × gl) and runs back by cos(gang) and
                            // outward by sin(gang) over length gn. A 0.08 headW ripple moves along
                            // it with time and index gi.
                            Func<double, double> gx = u => hpx(ga - u * gn * Math.Cos(gang), sd * gl + sd * u * gn * Math.Sin(gang) + Math.Sin(u * 4 + nowMs * 0.008 + gph) * 0.08);
                            Func<double, double> gy = u => hpy(ga - u * gn * Math.Cos(gang), sd * gl + sd * u * gn * Math.Sin(gang) + Math.Sin(u * 4 + nowMs * 0.008 + gph) * 0.08);
                            // Each gill is drawn twice, first wide and faint as a glow, then thin
                            // at full strength.
                            CxCurve(g, c2, har * 0.3, 1.7, 10, false, gx, gy);
                            CxCurve(g, c2, har, 0.63, 10, false, gx, gy);
                            // Six feather strands sit at u = 1/7 to 6/7 along each gill, each made
                            // of two short backward lines, one leaning outward and one inward.
                            for (int j = 1; j < 7; j++)
                            {
                                double gu = j / 7.0, qx = gx(gu), qy = gy(gu);
                                CxSeg(g, Mix(c2, Color.White, 0.3), har * 0.75, 0.35, qx, qy, qx - fx * headW * 0.18 + nx * side * headW * 0.16, qy - fy * headW * 0.18 + ny * side * headW * 0.16);
                                CxSeg(g, Mix(c2, Color.White, 0.3), har * 0.75, 0.35, qx, qy, qx - fx * headW * 0.2 - nx * side * headW * 0.06, qy - fy * headW * 0.2 - ny * side * headW * 0.06);
                            }
                        }
                        // Each front arm runs from along −0.4 at lat 0.5 out to lat 1.05, swaying
                        // ±0.35 headW with a per-side phase, and ends in three toe discs spaced
                        // 0.12 headW apart.
                        double sw = Math.Sin(nowMs * 0.01 + side) * 0.35;
                        CxNeon(g, c1, har, 0.7, hpx(-0.4, 0.5 * side), hpy(-0.4, 0.5 * side), hpx(-0.3 + sw, 1.05 * side), hpy(-0.3 + sw, 1.05 * side));
                        for (int r = -1; r <= 1; r++)
                            CxDisc(g, c2, har, hpx(-0.3 + sw + r * 0.12, 1.25 * side), hpy(-0.3 + sw + r * 0.12, 1.25 * side), 0.42);
                    }
                    // ba and bl are ten outline points in (along, lat), symmetric across the
                    // heading, running from the nose at 0.95 round to the back at −0.85.
                    double[] ba = { 0.95, 0.75, 0.3, -0.3, -0.7, -0.85, -0.7, -0.3, 0.3, 0.75 }, bl = { 0, 0.42, 0.62, 0.62, 0.45, 0, -0.45, -0.62, -0.62, -0.42 };
                    Color dark = Mix(c1, Color.FromArgb(12, 10, 24), 0.6);
                    for (int j = 0; j < 10; j++)
                    {
                        // nj wraps from 9 to 0, so the tenth triangle and the tenth edge close the
                        // outline.
                        int nj = (j + 1) % 10;
                        CxTri(g, dark, har * 0.92, hpx(0, 0), hpy(0, 0), hpx(ba[j], bl[j]), hpy(ba[j], bl[j]), hpx(ba[nj], bl[nj]), hpy(ba[nj], bl[nj]));
                    }
                    for (int j = 0; j < 10; j++)
                    {
                        int nj = (j + 1) % 10;
                        CxNeon(g, c1, har * 1.0, 0.75, hpx(ba[j], bl[j]), hpy(ba[j], bl[j]), hpx(ba[nj], bl[nj]), hpy(ba[nj], bl[nj]));
                    }
                    // The mouth spans lat −0.35 to 0.35 and dips back from along 0.75 by up to
                    // 0.12 headW at its middle, where the sine peaks.
                    CxCurve(g, Color.White, har * 0.9, 0.55, 10, false,
                        u => hpx(0.75 - Math.Sin(u * 3.1416) * 0.12, (u - 0.5) * 0.7), u => hpy(0.75 - Math.Sin(u * 3.1416) * 0.12, (u - 0.5) * 0.7));
                    // Each side gets a dark eye, a small white highlight offset forward and
                    // outward, and a faint c2 cheek disc further forward.
                    for (int side = 1; side >= -1; side -= 2)
                    {
                        CxDisc(g, Color.FromArgb(12, 10, 24), har, hpx(0.35, 0.42 * side), hpy(0.35, 0.42 * side), headW * 0.1);
                        CxDisc(g, Color.White, har, hpx(0.38, 0.44 * side), hpy(0.38, 0.44 * side), headW * 0.035 + 0.12);
                        CxDisc(g, c2, har * 0.4, hpx(0.55, 0.5 * side), hpy(0.55, 0.5 * side), headW * 0.1);
                    }
                }
            }
        }
    }
}
}
