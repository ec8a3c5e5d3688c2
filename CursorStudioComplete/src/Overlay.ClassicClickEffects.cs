/*
 * Draws one frame of a click effect around the origin of the given Graphics, picking the shape
 * from the string key passed to ClickFx_0. The caller supplies the progress value t, a per-click
 * seed, the age and an opacity multiplier fade. Each case builds its geometry from these and
 * passes it to small drawing helpers (Stroke, Disc, Seg, Cx* and others) together with a color and
 * an opacity. Two base colors, c and c2, are computed once per call from Settings and the time
 * since born, so the color cycling runs on its own clock and not on t. A key that matches no case
 * draws nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Nearly every size and position is written so that t = 0 gives the start shape and t = 1
        /// gives the end shape. Offsets are measured from (0, 0), and positive y points down, as
        /// GDI+ does. seed turns or varies a layout from one click to the next. age only drives
        /// flicker in sparkle, missiles and firebombs. fade scales opacity in most cases. The
        /// aim-based cases take opacity from Settings.TrailOpacity instead.
        /// </summary>
        private void ClickFx_0(Graphics g, string fx, double t, double seed, double age, double fade)
        {
            // Milliseconds since born. Only the color choice below uses it. Because it does not
            // depend on t, a cycling hue keeps moving while the effect runs.
            double a = (DateTime.UtcNow - born).TotalMilliseconds;
            // Hue cycling happens only when both ClickCustom and ClickCycle are set. Otherwise
            // CycCol gets the click colors when ClickCustom is on and the trail colors when it is
            // off.
            bool cycle = Settings.ClickCustom && Settings.ClickCycle;
            // With cycling on, the hue is a * ColorSpeed / 900. For example, a = 1800 and
            // ColorSpeed = 1 give hue 2, and c2 below gets hue 152.
            Color c = cycle ? Hsv(a * Settings.ColorSpeed / 900.0, 0.85, 1.0) : CycCol(Settings.ClickCustom ? Settings.ClickColor : Settings.TrailColor, a);
            // The second color sits 150 hue units from the first, so the two-tone effects stay in
            // contrast while they cycle.
            Color c2 = cycle ? Hsv(a * Settings.ColorSpeed / 900.0 + 150.0, 0.85, 1.0) : CycCol(Settings.ClickCustom ? Settings.ClickColor2 : Settings.TrailColor2, a);

            // The switch has no default branch, so an unknown or misspelled fx key leaves the
            // frame empty.
            switch (fx)
            {
                case "ripple":
                    // A single ring grows from radius 6 at t = 0 to 70 at t = 1, with a fixed 2.5
                    // px line.
                    Stroke(g, c, fade, 2.5, 0, 0, 6 + t * 64);
                    break;
                case "pulse":
                {
                    // The radius runs 8 to 70. The translucent fill (16% of fade) and the outline
                    // share it, so they grow together.
                    double r = 8 + t * 62;
                    Disc(g, c, fade * 0.16, 0, 0, r);
                    // The line width tapers from 3 at t = 0 to 0.5 at t = 1.
                    Stroke(g, c, fade, 2.5 * (1 - t) + 0.5, 0, 0, r);
                    break;
                }
                case "shockwave":
                    Stroke(g, c, fade, 3, 0, 0, 4 + t * 68);
                    // The second ring starts at t = 0.2. Math.Max holds it at radius 4 until then.
                    // Dividing by 0.8 makes it reach 72 at t = 1, together with the first ring.
                    Stroke(g, c, fade * 0.72, 2, 0, 0, 4 + Math.Max(0.0, (t - 0.2) / 0.8) * 68);
                    break;
                case "rings":
                    for (int i = 0; i < 3; i++)
                    {
                        // Ring i is delayed by i * 0.14 and then rescaled so every ring ends at p
                        // = 1 when t = 1. At t = 0.5, ring 2 gets (0.5 - 0.28) / 0.72 ≈ 0.31,
                        // which is radius ≈ 25.
                        double p = (t - i * 0.14) / (1 - i * 0.14);
                        // A ring whose delay has not yet passed is skipped, not drawn at radius 4.
                        if (p < 0) continue;
                        // Each later ring is fainter (by 0.18 per ring) and thinner (by 0.35 px
                        // per ring).
                        Stroke(g, c, fade * (1 - i * 0.18), 2.5 - i * 0.35, 0, 0, 4 + p * 68);
                    }
                    break;
                case "burst":
                    for (int i = 0; i < 10; i++)
                    {
                        // Ten spokes sit at fixed 36° steps. Seed does not rotate them. The inner
                        // end moves 4 → 27 and the outer end 13 → 47, so the spokes lengthen as
                        // they fly out.
                        double an = i * TAU / 10, r0 = 4 + t * 23, r1 = 13 + t * 34;
                        // The width shrinks from 3 but is clamped to at least 1 px, so the spokes
                        // stay visible to the end.
                        Seg(g, c, fade, Math.Max(1, 3 * (1 - t)), Math.Cos(an) * r0, Math.Sin(an) * r0, Math.Cos(an) * r1, Math.Sin(an) * r1);
                    }
                    break;
                case "fireworks":
                    for (int i = 0; i < 14; i++)
                    {
                        // Fourteen rays are turned by seed, so each click gets a different
                        // orientation. Each ray is a 10 px segment that ends at radius r, where
                        // its star sits.
                        double an = seed + i * TAU / 14, r = 10 + t * 55;
                        // Each ray takes its color from its index through ClickPalette, not from c
                        // or c2.
                        Color cc = ClickPalette(i);
                        Seg(g, cc, fade, 2 * (1 - t) + 0.5, Math.Cos(an) * (r - 10), Math.Sin(an) * (r - 10), Math.Cos(an) * r, Math.Sin(an) * r);
                        Star(g, cc, fade, Math.Cos(an) * r, Math.Sin(an) * r, Math.Max(1, 3.5 * (1 - t)), seed + i);
                    }
                    break;
                case "confetti":
                    for (int i = 0; i < 16; i++)
                    {
                        // The angle step of 2.399 rad does not divide the circle evenly, so the 16
                        // pieces scatter instead of forming a ring.
                        double an = seed + i * 2.399;
                        // The outward speed depends on i % 4 (28 to 52 px over the life), and the
                        // piece size n depends on i % 3 (2.5 to 4.5).
                        double r = 10 + t * (28 + (i % 4) * 8), n = 2.5 + i % 3;
                        // The t * t term adds a drop that speeds up, from 12 to 28 px at t = 1
                        // depending on i % 5. The rectangle is n by 1.5n, centered on its point,
                        // and spins with t.
                        RotRect(g, ClickPalette(i), fade, Math.Cos(an) * r, Math.Sin(an) * r + t * t * (12 + (i % 5) * 4), seed + t * 9 + i, -n / 2, -n / 2, n, n * 1.5);
                    }
                    break;
                case "orbit":
                    for (int i = 0; i < 8; i++)
                    {
                        // Eight dots sit 45° apart and together turn 3π (one and a half turns)
                        // over the life. Their radius spreads from 8 to 46.
                        double an = seed + i * Math.PI / 4 + t * Math.PI * 3;
                        // Opacity drops by 3.5% per dot, and radius cycles through 2, 2.7 and 3.4
                        // by i % 3.
                        Disc(g, c, fade * (1 - i * 0.035), Math.Cos(an) * (8 + t * 38), Math.Sin(an) * (8 + t * 38), 2 + i % 3 * 0.7);
                    }
                    break;
                case "spiral":
                    for (int i = 0; i < 18; i++)
                    {
                        // Eighteen dots run along two full turns (p * 4π). Distance is scaled by
                        // p, so the first dot stays at the center and the last reaches 12 + 48t.
                        // The whole spiral also spins 3π over the life.
                        double p = i / 18.0, an = seed + p * Math.PI * 4 + t * Math.PI * 3;
                        Disc(g, c, fade * (1 - p * 0.5), Math.Cos(an) * p * (12 + t * 48), Math.Sin(an) * p * (12 + t * 48), 1.4 + i % 3 * 0.45);
                    }
                    break;
                case "sparkle":
                    for (int i = 0; i < 8; i++)
                    {
                        // The ring of eight stars turns with age, not with t, so its spin speed
                        // does not depend on how long the effect lasts.
                        double an = i * TAU / 8 + age * 0.001;
                        // Star size shrinks from 5 but never goes below 1.2.
                        Star(g, c, fade, Math.Cos(an) * (5 + t * 42), Math.Sin(an) * (5 + t * 42), Math.Max(1.2, 5 * (1 - t)), an + age * 0.002);
                    }
                    break;
                case "hearts":
                    for (int i = 0; i < 7; i++)
                        Heart(g, i % 2 == 1 ? c : c2, fade * (i % 2 == 1 ? 0.8 : 1.0), (i - 3) * 9 + Math.Sin(t * 6 + i * 1.7) * 5,
                            6 - (t * 52 + (i % 3) * 7), 4.2 + i % 3 * 1.6, Math.Sin(t * 5 + i) * 0.35);
                    break;
                case "bubbles":
                    for (int i = 0; i < 8; i++)
                    {
                        // Eight bubbles rise as t grows and sway sideways. Each radius starts at
                        // 3–6.6 by i % 3 and grows another 3 px over the life.
                        double x = (i - 3.5) * 8 + Math.Sin(t * 5 + i * 2) * 4, y = -(t * 46 + (i % 4) * 6), r = 3 + i % 3 * 1.8 + t * 3;
                        Stroke(g, i % 2 == 1 ? c : c2, fade * 0.9, 1.4, x, y, r);
                        // A white highlight sits up and to the left of each bubble at 30% of its
                        // radius. Its size is clamped to at least 0.5.
                        Disc(g, Color.White, fade * 0.5, x - r * 0.3, y - r * 0.3, Math.Max(0.5, r * 0.2));
                    }
                    break;
                case "starfall":
                    for (int i = 0; i < 9; i++)
                    {
                        // Nine stars start near y = -24 and fall 58 px over the life, staggered by
                        // i % 3. The fixed sine term scatters their x positions without
                        // randomness.
                        double x = (i - 4) * 8.5 + Math.Sin(i * 3.1) * 4, y = -24 + t * 58 + (i % 3) * 9;
                        // Odd stars use a fixed gold color and even ones use c. Stars shrink to
                        // 60% of their size by t = 1 and spin with t.
                        Star(g, i % 2 == 1 ? Color.FromArgb(255, 209, 102) : c, fade, x, y, Math.Max(1, (3.6 + (i % 3) * 1.2) * (1 - t * 0.4)), seed + i + t * 4);
                    }
                    break;
                case "petals":
                    for (int i = 0; i < 10; i++)
                    {
                        // Ten petals use an uneven 2.4 rad step, fly out at speeds set by i % 4
                        // and sink by up to 20 px through the t * t term.
                        double an = seed + i * 2.4, r = 8 + t * (30 + (i % 4) * 7);
                        // Each petal is a 4.2 by 2.1 ellipse that turns along its own angle plus
                        // 5t, so it tumbles as it drifts.
                        RotEllipse(g, i % 2 == 1 ? c : c2, fade, Math.Cos(an) * r, Math.Sin(an) * r + t * t * 20, an + t * 5, 4.2, 2.1);
                    }
                    break;
                case "nova":
                    // The glow is drawn first, so the rays and the white core land on top of it.
                    Disc(g, c, fade * 0.3, 0, 0, 6 + t * 30);
                    for (int i = 0; i < 12; i++)
                    {
                        // Seed only nudges the twelve rays (by seed * 0.2), so they stay close to
                        // 30° steps.
                        double an = i * TAU / 12 + seed * 0.2;
                        // The inner end of each ray moves 8 → 26 and the outer end 18 → 70. The
                        // width falls from 2.6 to a 1 px floor.
                        Seg(g, c, fade, Math.Max(1, 2.6 * (1 - t)), Math.Cos(an) * (8 + t * 18), Math.Sin(an) * (8 + t * 18), Math.Cos(an) * (18 + t * 52), Math.Sin(an) * (18 + t * 52));
                    }
                    // The white core shrinks from 5 to a floor of 0.8.
                    Disc(g, Color.White, fade, 0, 0, Math.Max(0.8, 5 * (1 - t)));
                    break;
                case "diamond":
                    for (int i = 0; i < 2; i++)
                    {
                        // The second diamond starts at t = 0.18 and is rescaled to finish at t =
                        // 1, the same remap as the rings case.
                        double p = (t - i * 0.18) / (1 - i * 0.18);
                        if (p < 0) continue;
                        // dd is the half-diagonal and grows from 6 to 50. The polygon lists the
                        // top, right, bottom and left vertices.
                        double dd = 6 + p * 44;
                        PointF[] poly = { new PointF(0, (float)(-dd)), new PointF((float)dd, 0), new PointF(0, (float)dd), new PointF((float)(-dd), 0) };
                        // This case draws through Graphics directly with a pen from SP. The inner
                        // diamond uses c and the delayed one uses c2, at 70% opacity and 0.6 px
                        // thinner.
                        g.DrawPolygon(SP(i == 1 ? c2 : c, fade * (1 - i * 0.3), 2.4 - i * 0.6), poly);
                    }
                    break;
                case "flare":
                {
                    // Sin(πt) makes the cross grow and then shrink. The length is 8 at t = 0 and t
                    // = 1 and peaks at 54 at t = 0.5.
                    double len = 8 + Math.Sin(t * Math.PI) * 46;
                    Disc(g, c, fade * 0.35, 0, 0, 5 + t * 10);
                    Seg(g, c, fade, Math.Max(1, 2.4 * (1 - t)), -len, 0, len, 0);
                    // The vertical arm is 80% of the horizontal one. The white inner lines are 60%
                    // and 50% of it, so the cross looks stretched sideways.
                    Seg(g, c, fade, Math.Max(1, 2.4 * (1 - t)), 0, -len * 0.8, 0, len * 0.8);
                    Seg(g, Color.White, fade, 1, -len * 0.6, 0, len * 0.6, 0);
                    Seg(g, Color.White, fade, 1, 0, -len * 0.5, 0, len * 0.5);
                    Disc(g, Color.White, fade, 0, 0, Math.Max(0.8, 3 * (1 - t)));
                    break;
                }
                case "splat":
                {
                    // Ease-out curve. The speed scale w reaches 1 at t = 1/2.4 ≈ 0.42 and then
                    // holds. At t = 0.2, w = 1 - (1 - 0.48)² ≈ 0.73.
                    double w = 1 - Math.Pow(1 - Math.Min(1.0, t * 2.4), 2);
                    for (int i = 0; i < 9; i++)
                    {
                        // Each droplet's distance and size come from Hh with index i and a fixed
                        // second argument. They depend on i but not on t, so a droplet keeps its
                        // place in the pattern from frame to frame. Sizes shrink to 55% by t = 1.
                        double an = seed + i * 2.2, r = (6 + Hh(i, 3) * 34) * w, rd = (2 + Hh(i, 7) * 4.5) * (1 - t * 0.45);
                        Disc(g, i % 2 == 1 ? c : c2, fade, Math.Cos(an) * r, Math.Sin(an) * r, rd);
                    }
                    // The central blob is drawn last so it covers the inner ends of the droplets.
                    Disc(g, c, fade, 0, 0, 7 * (1 - t * 0.3));
                    break;
                }
                case "web":
                {
                    // The web grows from radius 8 to 60. The eight spokes and the four rings share
                    // rad and the same angles, so the ring corners land on the spokes.
                    double rad = 8 + t * 52;
                    for (int spk = 0; spk < 8; spk++)
                    {
                        double an = seed * 0.3 + spk * TAU / 8;
                        Seg(g, Color.FromArgb(229, 231, 235), fade * 0.9, 1.1, 0, 0, Math.Cos(an) * rad, Math.Sin(an) * rad);
                    }
                    for (int ring = 1; ring <= 4; ring++)
                    {
                        // Rings sit at 1/4, 2/4, 3/4 and all of rad.
                        double rr = rad * ring / 4;
                        PointF[] pts = new PointF[9];
                        // Point 8 repeats the angle of point 0, which closes each ring for
                        // DrawLines. Odd points are pulled in to 90%, so every other segment sags
                        // toward the center.
                        for (int spk = 0; spk <= 8; spk++)
                        {
                            double an = seed * 0.3 + spk * TAU / 8;
                            double rr2 = rr * (spk % 2 == 1 ? 0.9 : 1.0);
                            pts[spk] = new PointF((float)(Math.Cos(an) * rr2), (float)(Math.Sin(an) * rr2));
                        }
                        // A ring is skipped entirely when fade falls below 0.008.
                        if (fade >= 0.008) g.DrawLines(SP(c, fade, 1), pts);
                    }
                    // A small dark disc moves down 20 px over the life, from the center of the
                    // web.
                    Disc(g, Color.FromArgb(27, 27, 42), fade, 0, t * 20, 2.6);
                    break;
                }
                case "zap":
                {
                    // slot only changes 14 times over the life. The jitter below is therefore
                    // stepped and holds steady between steps instead of changing every frame.
                    int slot = (int)Math.Floor(t * 14);
                    // rootSeed adds the click's seed to the jitter, so two clicks at the same t
                    // get different bolts.
                    int rootSeed = (int)Math.Floor(seed * 10.0);
                    for (int ray = 0; ray < 6; ray++)
                    {
                        double an = seed + ray * TAU / 6;
                        double len = 10 + t * 56;
                        PointF[] pts = new PointF[6];
                        for (int st = 0; st <= 5; st++)
                        {
                            // The six points per bolt run from radius 6 out to 6 + len.
                            double rr = 6 + len * st / 5;
                            // The first point has no offset, so each bolt starts exactly on the
                            // inner circle. Later points get a sideways offset within ±5.5 px,
                            // taken from Hh(ray index, step) with the current slot.
                            double o = st > 0 ? (Hh(ray * 7 + st, slot + rootSeed) - 0.5) * 11.0 : 0.0;
                            // The offset o is applied perpendicular to the ray by rotating the
                            // point (rr, o) through the angle an.
                            pts[st] = new PointF((float)(Math.Cos(an) * rr - Math.Sin(an) * o), (float)(Math.Sin(an) * rr + Math.Cos(an) * o));
                        }
                        // The wide, colored glow is drawn only when its reduced opacity reaches
                        // 0.008. The thin white core below is always drawn over it.
                        if (fade * 0.35 >= 0.008) g.DrawLines(SP(c, fade * 0.35, 3.4 * (1 - t) + 0.8), pts);
                        g.DrawLines(SP(Color.White, fade, 1.2), pts);
                    }
                    break;
                }
                case "paddlerally":
                {
                    // Ease-out cubic. The paddles race apart early and settle, with dist going
                    // from 12 to 46.
                    double p = 1 - Math.Pow(1 - t, 3);
                    double dist = 12 + p * 34;
                    // cyan paddle left, magenta paddle right
                    CxRect(g, Color.FromArgb(0, 240, 255), fade, -dist - 3, -14, 6, 28);
                    CxRect(g, Color.FromArgb(255, 60, 172), fade, dist - 3, -14, 6, 28);
                    // The ball crosses three times over the life. cyc runs 0 → 1 within each
                    // third, and baseDir flips sign between thirds, so the ball goes back and
                    // forth between the paddles.
                    double cyc = (t * 3) % 1.0;
                    int baseDir = Math.Floor(t * 3) % 2 == 0 ? -1 : 1;
                    // The ball starts 6 px inside one paddle (baseDir * (dist - 6)) and reaches
                    // the mirrored point when cyc = 1. At t = 0.5, cyc = 0.5 and the ball is at x
                    // = 0.
                    double startX = baseDir * (dist - 6) * (1 - 2 * cyc);
                    // The ball's height bobs ±10 px by sin(18t), and the trail below follows the
                    // same sine with lagged phases.
                    double startY = Math.Sin(t * 18) * 10;
                    CxRect(g, Color.White, fade, startX - 3, startY - 3, 6, 6);
                    for (int trI = 0; trI < 6; trI++)
                        CxRect(g, ((trI % 2) == 0) ? Color.FromArgb(0, 240, 255) : Color.FromArgb(255, 60, 172), fade * 0.7,
                            startX - (trI + 1) * 4 * (Math.Floor(t * 3) % 2 == 0 ? -1 : 1) - 1.5,
                            startY - 1.5 + Math.Sin(t * 18 - trI * 0.6) * 2, 3, 3);
                    // center net
                    for (int ni = 0; ni < 4; ni++)
                        CxRect(g, Color.FromArgb(255, 60, 172), fade * 0.5, -2, -26 + ni * 14, 4, 7);
                    break;
                }
                case "brickburst":
                {
                    double sz = 9;
                    for (int i = 0; i < 10; i++)
                    {
                        // Ten bricks, 9 px apart, span x = -45 to 36.
                        double bx = (i - 5) * sz;
                        // Adding floor(seed * 3) shifts which of the seven colors each brick gets,
                        // so different clicks get different color orders.
                        double hash = (i + Math.Floor(seed * 3)) % 7;
                        Color bcol = hash < 1 ? Color.FromArgb(0, 230, 240) : hash < 2 ? Color.FromArgb(245, 225, 0) : hash < 3 ? Color.FromArgb(170, 60, 230) : hash < 4 ? Color.FromArgb(40, 210, 70) : hash < 5 ? Color.FromArgb(240, 50, 60) : hash < 6 ? Color.FromArgb(40, 90, 240) : Color.FromArgb(250, 150, 20);
                        // The bricks stay in a row until t = 0.3, then fly apart.
                        if (t < 0.3)
                        {
                            // intact pulse
                            double pl = t < 0.12 ? 0.0 : (Math.Sin(t * 90) > 0 ? 1.0 : 0.2);
                            CxRect(g, bcol, fade, bx, -sz / 2, sz - 1, sz - 1);
                            CxRect(g, Color.White, fade * 0.45, bx + 1, -sz / 2 + 1, sz - 3, 2);
                            CxRect(g, Color.White, fade * pl * 0.85, bx, -sz / 2, sz - 1, sz - 1);
                        }
                        else
                        {
                            // p remaps the flying phase t = 0.3 … 1 to 0 … 1.
                            double p = (t - 0.3) / 0.7;
                            double offY = (Hh(i, 3) - 0.5) * 110 + (i - 4.5) * 10;
                            double vx = -70 - Hh(i, 4) * 70;
                            // The first position value starts at the brick's center and drifts by
                            // a per-brick spread offY taken from Hh. The second value starts
                            // moving negative (between -70 and -140 per unit of p, from Hh) and is
                            // pulled positive by 280p², so it turns back and arcs.
                            double bY = bx + sz / 2 + offY * p;
                            double bX = vx * p + 280 * p * p;
                            // Each brick's spin rate comes from Hh(i, 5), up to ±3.5 rad by p = 1.
                            double rot = (Hh(i, 5) - 0.5) * 7.0 * p;
                            CxRRect(g, bcol, fade * (1 - p * 0.5), bY, bX, sz - 1, sz - 1, rot);
                            CxRRect(g, Color.White, fade * 0.4 * (1 - p), bY, bX - sz * 0.3, sz - 3, 1.6, rot);
                        }
                    }
                    // The laser line across the row fades linearly from t = 0 to 0.32. Its
                    // half-length fl = 5 * 9 + 8 = 53 reaches just past the outer bricks.
                    if (t < 0.32)
                    {
                        double vt = 1 - t / 0.32;
                        double fl = 5 * sz + 8;
                        CxSeg(g, Color.White, fade * vt * 0.9, 1.6, -fl, 0, fl, 0);
                        CxSeg(g, Color.FromArgb(0, 240, 255), fade * vt * 0.35, 7, -fl, 0, fl, 0);
                    }
                    break;
                }
                case "taptap":
                {
                    for (int k = 0; k < 2; k++)
                    {
                        // The second tap starts at t = 0.22. Both use a 0.78-long span. The rings
                        // sit at x = -5 and x = 5.
                        double p = (t - k * 0.22) / 0.78;
                        if (p < 0) continue;
                        // The ring grows from 4 to 38 px while its opacity falls with (1 - p).
                        CxRing(g, k == 0 ? c : c2, fade * (1 - p), 2.4, (k - 0.5) * 10, 0, 4 + p * 34);
                        CxDisc(g, Color.White, fade * (1 - p), (k - 0.5) * 10, 0, 4 * (1 - p) + 1);
                    }
                    break;
                }
                case "clickring":
                {
                    // Ease-out cubic. Ring radii are their base sizes (6, 15, 24) times a scale
                    // going 0.4 → 1.3.
                    double reach = 1 - Math.Pow(1 - t, 3);
                    for (int k = 0; k < 3; k++)
                        CxRing(g, k % 2 == 0 ? c : c2, fade * (1 - k * 0.2), 2, 0, 0, (6 + k * 9) * (0.4 + reach * 0.9));
                    // The text fades in over the first fifth of the life (min(1, 5t)), rises from
                    // y = -24 to -38 and grows from 11 to 14, tilted by -0.1.
                    CxText(g, Color.White, fade * Math.Min(1, t * 5), 11 + reach * 3, 0, -24 - reach * 14, -0.1, "CLICK!");
                    break;
                }
                case "mash":
                {
                    // w dips once: at t = 1/6 it is 1 - 0.55 = 0.45 (button pressed), it is back
                    // to 1 at t = 1/3 and stays there.
                    double w = 1 - 0.55 * Math.Sin(Math.Min(1.0, t * 3) * Math.PI);
                    CxEllF(g, Color.FromArgb(150, 20, 40), fade, 0, 4, 0, 16, 6);
                    // The button top is drawn over the darker base. Its height and its raised
                    // offset both scale with w, so it squashes down onto the base while pressed.
                    CxEllF(g, Color.FromArgb(255, 60, 80), fade, 0, 4 - 6 * w, 0, 14, 5.5 * w + 1);
                    CxEllF(g, Color.White, fade * 0.4, -4, 2 - 6 * w, -0.2, 5, 1.6 * w + 0.4);
                    for (int i = 0; i < 6; i++)
                    {
                        // Six stars fan across the upward direction (-π/2), 0.45 rad apart, and
                        // fly from 14 to 48 px out.
                        double an = -Math.PI / 2 + (i - 2.5) * 0.45;
                        double dd = 14 + t * 34;
                        CxStar5S(g, (i % 2 == 0) ? c : c2, fade, 1.6, Math.Cos(an) * dd, Math.Sin(an) * dd, 4 * (1 - t) + 2, t * 3 + i);
                    }
                    break;
                }
                case "clickstorm":
                {
                    // Ease-out quadratic. It only sizes the ring at the end of this case.
                    double retract = 1 - Math.Pow(1 - t, 2);
                    double fl = Math.Floor(t * 14);
                    // gun body drawn from cursor tip, barrel heading up
                    CxDisc(g, Color.FromArgb(130, 140, 160), fade, -8, -26, 8);
                    CxDisc(g, Color.FromArgb(150, 160, 180), fade, 3, -30, 10);
                    CxDisc(g, Color.FromArgb(130, 140, 160), fade, 13, -25, 7);
                    CxRRect(g, Color.FromArgb(140, 150, 170), fade, 2, -21, 30, 8, 0);
                    // muzzle flash
                    {
                        // The muzzle flash is a straight line from (-14, -18) to (0, 0), drawn as
                        // a colored stroke with a thin white stroke on top.
                        Func<double, double> mx = u => -14 + u * 14;
                        Func<double, double> my = u => -18 + u * 18;
                        CxCurve(g, c, fade, 2.4, 5, false, mx, my);
                        CxCurve(g, Color.White, fade, 1.0, 5, false, mx, u2 => -18 + u2 * 18);
                    }
                    // bullets shooting outward
                    for (int i = 0; i < 8; i++)
                    {
                        double x = -14 + i * 4 + Math.Sin(i * 3) * 2;
                        // Each bullet's height wraps every half life ((2t + phase) mod 1), over a
                        // 40 px span from y = -16 to 24. Hh(i, 2) sets each bullet's phase, so
                        // they don't all move in step.
                        double y = -16 + ((t * 2 + Hh(i, 2)) % 1.0) * 40;
                        CxSeg(g, c2, fade * 0.8, 1.4, x, y, x - 1, y + 5);
                    }
                    CxRing(g, c, fade, 1.6, 0, 0, 4 + retract * 26);
                    break;
                }
                case "rapidfire":
                    for (int i = 0; i < 6; i++)
                    {
                        // Ring i is visible while p is in 0 … 1. Ring 0 spans t = 0 … 0.625 and
                        // ring 5 spans t = 0.375 … 1, so the rings overlap like a quick burst.
                        double p = t * 1.6 - i * 0.12;
                        if (p < 0 || p > 1) continue;
                        double an = seed + i * 1.1;
                        // Each ring's center drifts up to 10 px along its own angle as it grows
                        // from 3 to 29 px.
                        CxRing(g, i % 2 == 0 ? c : c2, fade * (1 - p), 2 * (1 - p) + 0.6, Math.Cos(an) * p * 10, Math.Sin(an) * p * 10, 3 + p * 26);
                    }
                    CxDisc(g, Color.White, fade, 0, 0, 3 * (1 - t) + 1);
                    break;
                case "muzzle":
                {
                    // The flame is visible only until t ≈ 0.42, where 1 - 2.4t reaches 0. sp eases
                    // from 0 to 1 over the first sixth of the life.
                    double my = Math.Max(0.0, 1 - t * 2.4);
                    double sp = Math.Sin(Math.Min(1.0, t * 6) * Math.PI / 2);
                    // Both flame curves arc up from y = -18 as sp grows. The outer orange curve
                    // reaches further and is wider than the pale inner one.
                    CxFCurve(g, Color.FromArgb(255, 160, 40), fade * my, 18, u => -10 + u * 12, u => -18 + sp * 28 + Math.Sin(u * Math.PI) * 6);
                    CxFCurve(g, Color.FromArgb(255, 240, 160), fade * my, 12, u => -10 + u * 12, u => -18 + sp * 18 + Math.Sin(u * Math.PI) * 4);
                    for (int i = 0; i < 6; i++)
                    {
                        double an = seed + i * TAU / 6;
                        // The smoke fades in over the first third (min(1, 3t)), grows and drifts
                        // up by 12 px.
                        CxDisc(g, Color.FromArgb(120, 120, 130), fade * 0.45 * Math.Min(1.0, t * 3), Math.Cos(an) * (8 + t * 26), Math.Sin(an) * (8 + t * 26) - t * 12, 5 + t * 8);
                    }
                    break;
                }
                case "crownburst":
                {
                    double k = 1 - Math.Pow(1 - t, 3);
                    // Ease-out cubic. The crown rises from y = -8 to -32, and all crown parts are
                    // placed relative to baseY.
                    double baseY = -8 - k * 24;
                    // crown = three triangular points above the cursor
                    double w = 13;
                    // Three triangles of half-width w = 13 form the crown points. The middle one
                    // is tallest (0.85w above baseY) and the side ones reach 0.6w.
                    CxTri(g, Color.FromArgb(255, 200, 60), fade, -w, baseY + w * 0.5, -w * 0.55, baseY - w * 0.6, -w * 0.1, baseY + w * 0.5);
                    CxTri(g, Color.FromArgb(255, 200, 60), fade, -w * 0.45, baseY + w * 0.5, 0, baseY - w * 0.85, w * 0.45, baseY + w * 0.5);
                    CxTri(g, Color.FromArgb(255, 200, 60), fade, w * 0.1, baseY + w * 0.5, w * 0.55, baseY - w * 0.6, w, baseY + w * 0.5);
                    // crown band
                    CxRRect(g, Color.FromArgb(255, 200, 60), fade, 0, baseY + w * 0.62, w * 2, w * 0.42, 0);
                    // gems
                    CxDisc(g, Color.FromArgb(255, 77, 109), fade, 0, baseY + w * 0.15, 2.4);
                    CxDisc(g, Color.FromArgb(76, 201, 240), fade, -w * 0.62, baseY + w * 0.25, 1.8);
                    CxDisc(g, Color.FromArgb(6, 214, 160), fade, w * 0.62, baseY + w * 0.25, 1.8);
                    for (int i = 0; i < 10; i++)
                    {
                        double an = seed + i * TAU / 10;
                        double rr = 10 + k * 40;
                        // Ten four-point sparkles circle the crown at radius 10 → 50, shifted up
                        // by 40% of baseY. Even ones use a pale gold and odd ones use c.
                        CxStar4(g, i % 2 == 0 ? Color.FromArgb(255, 230, 140) : c, fade, Math.Cos(an) * rr, Math.Sin(an) * rr + baseY * 0.4, 3.4 * (1 - t) + 1, t * 4);
                    }
                    break;
                }
                case "shockstar":
                {
                    // Ease-out cubic shared by both stars and the spokes.
                    double k = 1 - Math.Pow(1 - t, 3);
                    // expanding star
                    CxStar5S(g, c, fade, 3 * (1 - t) + 1, 0, 0, 8 + k * 60, seed * 0.2 + t * 0.6);
                    // secondary offset star
                    CxStar5S(g, c2, fade * 0.7, 2, 0, 0, 4 + k * 38, seed * 0.2 - t * 0.6);
                    for (int i = 0; i < 10; i++)
                    {
                        double an = seed + i * TAU / 10;
                        CxSeg(g, Color.White, fade, 1.4, Math.Cos(an) * (10 + k * 30), Math.Sin(an) * (10 + k * 30), Math.Cos(an) * (16 + k * 50), Math.Sin(an) * (16 + k * 50));
                    }
                    // The white flash shrinks from 11 to 1 and fades with (1 - t).
                    CxDisc(g, Color.White, fade * (1 - t), 0, 0, 10 * (1 - t) + 1);
                    break;
                }
                case "titan":
                {
                    // The cracks reach full length at t = 0.25, then hold.
                    double sw = Math.Min(1.0, t * 4);
                    for (int i = 0; i < 9; i++)
                    {
                        // Nine cracks get uneven spacing and lengths from Hh, so the pattern does
                        // not look regular.
                        double an = seed + i * TAU / 9 + Hh(i, 1) * 0.4;
                        double sx = (18 + Hh(i, 2) * 30) * sw;
                        // Each crack is drawn twice, a wide pale glow and then a dark line over
                        // it, along a straight path from the center.
                        CxCurve(g, Color.FromArgb(255, 200, 120), fade * 0.6, 5 * (1 - t * 0.5), 6, false, u => Math.Cos(an) * u * sx, u => Math.Sin(an) * u * sx);
                        CxCurve(g, Color.FromArgb(40, 30, 30), fade, 2 * (1 - t * 0.5), 6, false, u => Math.Cos(an) * u * sx, u => Math.Sin(an) * u * sx);
                    }
                    // The ground ring's radii keep a 2:1 ratio (6 + 60t by 3 + 30t), which looks
                    // like a ring on the floor.
                    CxEllS(g, c, fade, 3, 0, 0, 0, 6 + t * 60, 3 + t * 30);
                    CxDisc(g, Color.FromArgb(30, 25, 30), fade, 0, 0, 5);
                    for (int i = 0; i < 12; i++)
                    {
                        // The debris direction starts at π and adds Hh(i, 4)·π. The vertical
                        // spread is squashed to 60% and rises 10 px over the life.
                        double an = Math.PI + Hh(i, 4) * Math.PI;
                        double rr = 10 + t * (30 + Hh(i, 6) * 30);
                        CxDisc(g, Color.FromArgb(170, 150, 130), fade * 0.7, Math.Cos(an) * rr, Math.Sin(an) * rr * 0.6 - t * 10, 2.5 + Hh(i, 7) * 3);
                    }
                    break;
                }
                case "legendburst":
                {
                    double k = 1 - Math.Pow(1 - t, 3);
                    // The glow swells over the first quarter of the life and then shrinks toward
                    // radius 10 as (1 - t) goes to 0.
                    CxDisc(g, Color.FromArgb(255, 245, 200), fade * (1 - t) * 0.75, 0, 0, 10 + 20 * Math.Sin(Math.Min(1.0, t * 4) * Math.PI / 2) * (1 - t));
                    for (int i = 0; i < 18; i++)
                    {
                        double an = seed + i * TAU / 18;
                        // Eighteen rays, with hue stepping 20 per ray, cover 360 hue units. Adding
                        // 200t makes the whole rainbow rotate in color as the effect runs.
                        CxSeg(g, Hsv(i * 20 + t * 200, 0.85, 1.0), fade, 2.4 * (1 - t) + 0.6, Math.Cos(an) * (8 + k * 20), Math.Sin(an) * (8 + k * 20), Math.Cos(an) * (16 + k * 56), Math.Sin(an) * (16 + k * 56));
                    }
                    CxRing(g, Color.FromArgb(255, 200, 60), fade, 3 * (1 - t) + 1, 0, 0, 10 + k * 44);
                    // The text fades in over the first fifth of the life and rises from y = -30 to
                    // -42.
                    CxText(g, Color.FromArgb(255, 230, 140), fade * Math.Min(1, t * 5), 12 + k * 4, 0, -30 - k * 12, -0.08, "LEGEND!");
                    break;
                }
                case "boom":
                {
                    double k = 1 - Math.Pow(1 - t, 3);
                    // The flash swells over the first quarter of the life and then eases down.
                    CxDisc(g, Color.FromArgb(255, 240, 180), fade * (1 - t), 0, 0, 6 + 30 * Math.Sin(Math.Min(1.0, t * 4) * Math.PI / 2) * (1 - t * 0.6));
                    for (int i = 0; i < 9; i++)
                    {
                        double an = seed + i * TAU / 9;
                        // The nine flame blobs get per-blob distance and size from Hh, scaled by
                        // the ease-out k so they spread fast and then slow.
                        double rad = (10 + Hh(i, 4) * 26) * k;
                        CxDisc(g, i % 2 == 0 ? Color.FromArgb(255, 120, 30) : Color.FromArgb(255, 190, 60), fade, Math.Cos(an) * rad, Math.Sin(an) * rad, (7 + Hh(i, 6) * 6) * (1 - t * 0.5));
                    }
                    for (int i = 0; i < 7; i++)
                    {
                        double an = seed + 0.4 + i * TAU / 7;
                        double rad = (16 + Hh(i, 8) * 30) * k;
                        // The smoke opacity is fade * 0.55 * 2t, so it starts at zero and builds
                        // as the fire clears. The puffs also drift up by 14 px.
                        CxDisc(g, Color.FromArgb(90, 90, 100), fade * 0.55 * (t * 2), Math.Cos(an) * rad, Math.Sin(an) * rad - t * 14, 6 + t * 10);
                    }
                    for (int i = 0; i < 12; i++)
                    {
                        double an = seed + i * 0.52;
                        double r = 12 + k * (40 + Hh(i, 9) * 20);
                        // Twelve sparks sit on a fixed 0.52 rad step and fall through the t * t
                        // term (20 px by t = 1).
                        CxDisc(g, Color.FromArgb(255, 220, 120), fade, Math.Cos(an) * r, Math.Sin(an) * r + t * t * 20, 1.6);
                    }
                    // The text sits just above the center, fades in over the first sixth of the
                    // life and grows from 12 to 18.
                    CxText(g, Color.White, fade * Math.Min(1, t * 6), 12 + k * 6, 0, -2, -0.15, "BOOM!");
                    break;
                }
                case "mushroom":
                {
                    // Ease-out quadratic shared by the stem, the cap and the ground ring.
                    double k = 1 - Math.Pow(1 - t, 2);
                    for (int i = 0; i < 6; i++)
                        CxDisc(g, i % 2 == 0 ? Color.FromArgb(255, 150, 50) : Color.FromArgb(240, 110, 40), fade, Math.Sin(i * 1.3 + t * 8) * 1.5, -i * 5.4 * k - 2, 5 + k * 1.6);
                    // The cap center rises from y = -10 to -44.
                    double cy = -10 - k * 34;
                    for (int i = 0; i < 9; i++)
                    {
                        // Nine discs step π/8 from π to 2π, which traces a half ellipse 22k wide
                        // and 12k tall above the cap center (sin is negative there).
                        double an = Math.PI + i * Math.PI / 8;
                        CxDisc(g, i % 2 == 0 ? Color.FromArgb(255, 180, 70) : Color.FromArgb(255, 120, 40), fade, Math.Cos(an) * 22 * k, cy + Math.Sin(an) * 12 * k, 10 * k + 2);
                    }
                    CxDisc(g, Color.FromArgb(255, 230, 150), fade, 0, cy, 10 * k + 1);
                    // A flat ring at y = 4 widens from 10 to 50 as the ground blast.
                    CxEllS(g, Color.FromArgb(255, 200, 120), fade * 0.8, 2, 0, 4, 0, 10 + k * 40, 3 + k * 8);
                    break;
                }
                case "fartpuff":
                {
                    double k = 1 - Math.Pow(1 - t, 3);
                    for (int i = 0; i < 7; i++)
                    {
                        // Seven cloud discs, spread by seed, squashed to 70% vertically and
                        // drifting up 12 px over the life.
                        double an = seed + i * TAU / 7;
                        double rr = 6 + k * 26;
                        CxDisc(g, i % 2 == 0 ? Color.FromArgb(150, 190, 60) : Color.FromArgb(175, 210, 90), fade * 0.55, Math.Cos(an) * rr, Math.Sin(an) * rr * 0.7 - t * 12, 8 + k * 9);
                    }
                    for (int sl = 0; sl < 3; sl++)
                        CxCurve(g, Color.FromArgb(110, 150, 40), fade, 1.6, 12, false,
                            u => -12 + u * 24, u => 10 + t * 4 + Math.Sin(u * Math.PI) * (-12 - k * 10));
                    // The label moves down with the curves (10 + 4t) and tilts by 0.12.
                    CxText(g, Color.FromArgb(120, 160, 40), fade, 11 + k * 4, 0, 10 + t * 4, 0.12, "PFFT");
                    break;
                }
                case "thunder":
                {
                    double fl = Math.Floor(t * 16);
                    for (int b = 0; b < 2; b++)
                    {
                        // The two bolts sit at x = -9 and 9 and run from y = -70 down to the click
                        // point, bowed sideways by a half sine.
                        double ox = (b - 0.5) * 18;
                        // Each bolt has a wide colored stroke at 40% opacity, with a white core at
                        // half the bow laid on top.
                        CxCurve(g, b == 0 ? c : c2, fade * 0.4, 6 * (1 - t) + 2, 8, false, u => Math.Sin(u * Math.PI) * 8 + ox, u => -70 + u * 70);
                        CxCurve(g, Color.White, fade, 2.2 * (1 - t) + 0.8, 8, false, u => Math.Sin(u * Math.PI) * 8 * 0.5 + ox, u => -70 + u * 70);
                    }
                    CxRing(g, c, fade, 2, 0, 0, 4 + t * 40);
                    CxDisc(g, Color.White, fade * (1 - t), 0, 0, 8 * (1 - t) + 1);
                    for (int i = 0; i < 8; i++)
                    {
                        double an = seed + i * TAU / 8;
                        // The spark spokes are flattened to half height, so they read as splashing
                        // sideways along the ground.
                        CxSeg(g, c2, fade, 1.4, Math.Cos(an) * (6 + t * 20), Math.Sin(an) * (6 + t * 20) * 0.5, Math.Cos(an) * (12 + t * 34), Math.Sin(an) * (12 + t * 34) * 0.5);
                    }
                    break;
                }
                case "dragonfire":
                {
                    double k = 1 - Math.Pow(1 - t, 2);
                    for (int i = 0; i < 16; i++)
                    {
                        // u runs 0 to 15/16 along the plume. The blobs spread over a 0.9 rad cone
                        // centered on the seed angle.
                        double u = i / 16.0;
                        double an = seed + (u - 0.5) * 0.9;
                        // Near blobs (u < 0.3) are pale, the middle ones are orange and the far
                        // ones are red. Far blobs also reach further (up to 93 px) and are larger.
                        double rr = 8 + u * 85 * k;
                        double ss = 4 + u * 14 * (1 - t * 0.4);
                        CxDisc(g, u < 0.3 ? Color.FromArgb(255, 240, 160) : u < 0.65 ? Color.FromArgb(255, 170, 40) : Color.FromArgb(240, 70, 30), fade * (1 - u * 0.3),
                            Math.Cos(an) * rr + Math.Sin(i * 2.3 + t * 12) * 3, Math.Sin(an) * rr + Math.Cos(i * 1.7 + t * 12) * 3, ss);
                    }
                    for (int i = 0; i < 6; i++)
                    {
                        // Six embers spread within about ±0.6 rad of the aim and rise 10 px over
                        // the life.
                        double an = seed + (Hh(i, 5) - 0.5) * 1.2;
                        double rr = 20 + k * (50 + Hh(i, 2) * 20);
                        CxDisc(g, Color.FromArgb(255, 200, 80), fade, Math.Cos(an) * rr, Math.Sin(an) * rr - t * 10, 1.5);
                    }
                    break;
                }
                case "lasercharge":
                {
                    // A seed of 100 or more is shifted down by 1000 before use. The result is used
                    // directly as the aim angle in radians.
                    double s = seed >= 100 ? seed - 1000.0 : seed;
                    double ang = s;
                    double dx = Math.Cos(ang), dy = Math.Sin(ang);
                    // Opacity comes from Settings.TrailOpacity scaled to 0 … 1, and fade is not
                    // used anywhere in this case.
                    double lw = Settings.TrailOpacity / 100.0;
                    Color[] pal = { Color.White, Color.FromArgb(165, 243, 252), Color.FromArgb(34, 211, 238), Color.FromArgb(59, 130, 246) };
                    // The charge phase takes the first 45% of the life and the beam the rest.
                    if (t < 0.45)
                    {
                        // prep = p² makes the charge accelerate, slow at first and rushing in near
                        // the end.
                        double p = t / 0.45, prep = p * p;
                        for (int k = 0; k < 12; k++)
                        {
                            // The twelve streaks use a 0.5236 rad step (a twelfth of a turn) and
                            // close in from radius 69 to 5 while swirling by 2.2 rad.
                            double an = ang * 3 + k * 0.5236 + p * 2.2;
                            double rad = 64 * (1 - prep) + 5;
                            CxSeg(g, k % 2 == 1 ? pal[1] : pal[2], lw * p, 1.6, Math.Cos(an) * rad, Math.Sin(an) * rad,
                                Math.Cos(an) * (rad + 9 * (1 - p) + 2), Math.Sin(an) * (rad + 9 * (1 - p) + 2));
                        }
                        CxRing(g, pal[2], lw * p * 0.7, 1.5, 0, 0, 22 - p * 10);
                        CxRing(g, pal[3], lw * p * 0.5, 1.0, 0, 0, 30 - p * 14);
                        CxDisc(g, pal[3], lw * 0.3 * p, 0, 0, 6 + prep * 14);
                        CxDisc(g, pal[2], lw * 0.7, 0, 0, 3 + prep * 8);
                        CxDisc(g, pal[0], lw, 0, 0, 1.5 + prep * 4.5);
                    }
                    else
                    {
                        // u2 remaps t = 0.45 … 1 to 0 … 1. The beam's opacity and width both fall
                        // linearly to their floors.
                        double u2 = (t - 0.45) / 0.55;
                        double fadeB = lw * (1 - u2);
                        // The beam is a fixed 460 px along the aim, drawn as three nested strokes
                        // from wide and faint to thin and bright.
                        double L = 460;
                        double w = 1 - u2;
                        CxSeg(g, pal[3], fadeB * 0.3, 22 * w + 2, 0, 0, dx * L, dy * L);
                        CxSeg(g, pal[2], fadeB * 0.75, 10 * w + 1.5, 0, 0, dx * L, dy * L);
                        CxSeg(g, pal[0], fadeB, 3.5 * w + 0.6, 0, 0, dx * L, dy * L);
                        CxDisc(g, pal[1], fadeB, 0, 0, 16 * w + 2);
                        CxDisc(g, pal[0], fadeB, 0, 0, 7 * w + 1);
                        CxRing(g, pal[2], fadeB * 0.8, 2.5 * w + 0.5, 0, 0, 8 + u2 * 46);
                        for (int k = 0; k < 10; k++)
                        {
                            // Ten sparks sit every 40 px along the beam, creeping 30 px further
                            // over the phase.
                            double along = 40 + k * 40 + u2 * 30;
                            // Each spark's sideways offset is a sine of its index and s, growing
                            // from ±6 to ±28 px.
                            double cros = Math.Sin(k * 4.1 + s * 7) * (6 + u2 * 22);
                            CxDisc(g, pal[1], fadeB * 0.8, dx * along - dy * cros, dy * along + dx * cros, 1.8 * w + 0.5);
                        }
                    }
                    break;
                }
                case "missiles":
                {
                    // Same seed-to-angle rule as lasercharge.
                    double s = seed >= 100 ? seed - 1000.0 : seed;
                    double ang = s;
                    double dx = Math.Cos(ang), dy = Math.Sin(ang);
                    // Geometry scales with Settings.Size relative to 24, so a Size of 48 doubles
                    // every missile dimension.
                    double sz = Settings.Size / 24.0;
                    double lwE = Settings.TrailOpacity / 100.0;
                    Color[] pal = { Color.FromArgb(255, 247, 214), Color.FromArgb(253, 224, 71), Color.FromArgb(249, 115, 22), Color.FromArgb(239, 68, 68) };
                    // Two missiles. The second launches 0.08 later and sits on the other side of
                    // the aim (sd = ±1, offset 7·sz perpendicular).
                    for (int a2 = 0; a2 < 2; a2++)
                    {
                        double sd = a2 == 1 ? 1.0 : -1.0;
                        double de = a2 * 0.08;
                        double el = t - de;
                        if (el < 0) continue;
                        double ox = -dy * sd * 7 * sz, oy = dx * sd * 7 * sz;
                        // dep covers the first 0.14 of each missile's life: it drops free, slips
                        // back and outward, and sinks by 6·sz².
                        double dep = Math.Min(1.0, el / 0.14);
                        double dep2 = dep * dep;
                        double lx = ox - dx * 7 * sz * dep2 - dy * sd * 5 * sz * dep;
                        double ly = oy - dy * 7 * sz * dep2 + dx * sd * 5 * sz * dep + 6 * sz * dep2;
                        // This local lw is ignition progress, not opacity. It is 0 before el =
                        // 0.14 and reaches 1 at el = 0.54.
                        double lw = Math.Max(0.0, Math.Min(1.0, (el - 0.14) / 0.4));
                        // c2x = 260·lw² accelerates the missile along the aim. It is 65 px at lw =
                        // 0.5 and 260 px at burnout.
                        double c2x = 260 * lw * lw;
                        double rx = lx + dx * c2x, ry = ly + dy * c2x;
                        // The body is drawn only until el = 0.54, after which the explosion takes
                        // over.
                        if (el < 0.54)
                        {
                            double sc = 1 - 0.18 * dep;
                            double tl = 5.5 * sz * sc;
                            // During the drop the missile wobbles slightly around the aim. After
                            // release wob is 0, and tdx/tdy point straight along the aim.
                            double wob = el < 0.14 ? Math.Sin(el * 60 + a2) * 0.12 * (1 - dep) : 0;
                            double tdx = Math.Cos(ang + wob), tdy = Math.Sin(ang + wob);
                            // After ignition the missile shows exhaust smoke and flame. Before
                            // ignition it shows only a shadow disc.
                            if (lw > 0)
                            {
                                for (int b = 1; b <= 7; b++)
                                {
                                    double bth = b / 7.0;
                                    double bd = c2x * (1 - bth);
                                    // Smoke puffs closer than 2 px to the launch point are
                                    // skipped, so none appear before the missile has moved.
                                    if (bd < 2) continue;
                                    CxDisc(g, b % 2 == 1 ? Color.FromArgb(168, 162, 158) : Color.FromArgb(214, 211, 209), lwE * 0.28 * (1 - bth * 0.7),
                                        lx + dx * bd + Math.Sin(b * 2.1 + a2) * 2, ly + dy * bd + Math.Cos(b * 1.7) * 2, 2 + bth * 5 * sz);
                                }
                                // The flame length flickers with age and grows with ignition (0.6
                                // + 0.8·lw).
                                double flick = (0.75 + 0.25 * Math.Sin(age * 0.6 + a2 * 2)) * (0.6 + lw * 0.8);
                                CxSeg(g, pal[2], lwE * 0.55, 4.2 * sz, rx - tdx * tl, ry - tdy * tl, rx - tdx * (tl + 12 * sz * flick), ry - tdy * (tl + 12 * sz * flick));
                                CxSeg(g, pal[1], lwE * 0.9, 2.4 * sz, rx - tdx * tl, ry - tdy * tl, rx - tdx * (tl + 7 * sz * flick), ry - tdy * (tl + 7 * sz * flick));
                                CxDisc(g, pal[0], lwE, rx - tdx * tl, ry - tdy * tl, 1.6 * sz);
                            }
                            else
                            {
                                CxDisc(g, Color.Black, lwE * 0.22, rx + 3 * dep, ry + 5 * dep, 2.4 * sz * sc);
                            }
                            // The body is drawn in layers: a grey shaft, a white highlight on one
                            // side, a red nose over the front, and a dark fin bar across the tail.
                            CxSeg(g, Color.FromArgb(203, 213, 225), lwE, 2.6 * sz * sc, rx - tdx * tl, ry - tdy * tl, rx + tdx * tl, ry + tdy * tl);
                            CxSeg(g, Color.White, lwE * 0.8, 0.9 * sz * sc, rx - tdx * tl * 0.8 - tdy * 0.5 * sz, ry - tdy * tl * 0.8 + tdx * 0.5 * sz, rx + tdx * tl * 0.6 - tdy * 0.5 * sz, ry + tdy * tl * 0.6 + tdx * 0.5 * sz);
                            CxSeg(g, Color.FromArgb(239, 68, 68), lwE, 2.6 * sz * sc, rx + tdx * tl * 0.55, ry + tdy * tl * 0.55, rx + tdx * tl * 1.05, ry + tdy * tl * 1.05);
                            CxSeg(g, Color.FromArgb(71, 85, 105), lwE, 1.3 * sz * sc, rx - tdx * tl * 0.95 - tdy * 2.4 * sz * sc, ry - tdy * tl * 0.95 + tdx * 2.4 * sz * sc, rx - tdx * tl * 0.95 + tdy * 2.4 * sz * sc, ry - tdy * tl * 0.95 - tdx * 2.4 * sz * sc);
                        }
                        // The explosion phase runs from el = 0.54 for 0.38, so the first missile
                        // bursts over t = 0.54 … 0.92 and the second over 0.62 … 1.
                        double tE = (el - 0.54) / 0.38;
                        // When outside its explosion window, a missile continues to the next one.
                        // The flight drawing above has already run.
                        if (tE < 0 || tE > 1) continue;
                        double k2 = 1 - Math.Pow(1 - tE, 3);
                        double bf = lwE * (1 - tE);
                        // The white flash appears only in the first fifth of the explosion.
                        if (tE < 0.2) CxDisc(g, Color.White, lwE * (1 - tE / 0.2), rx, ry, 18 + tE * 70);
                        CxRing(g, Color.FromArgb(253, 230, 138), bf * 0.85, 4 * (1 - tE) + 1, rx, ry, 10 + k2 * 110);
                        CxRing(g, c, bf * 0.5, 2.5 * (1 - tE) + 0.5, rx, ry, 6 + k2 * 80);
                        for (int k = 0; k < 6; k++)
                        {
                            double ph = ang + k * 1.05 + a2 * 2;
                            double rr = (12 + k2 * 40) * (0.6 + 0.4 * Math.Abs(Math.Sin(k * 7.1 + a2)));
                            CxDisc(g, k % 2 == 1 ? Color.FromArgb(87, 83, 78) : Color.FromArgb(120, 113, 108), bf * 0.3,
                                rx + Math.Cos(ph) * rr * 0.8, ry + Math.Sin(ph) * rr * 0.8 - tE * 14, 7 + k2 * 16);
                        }
                        // Four nested discs in the palette (pale to red) build the fireball, each
                        // smaller and fainter than the last.
                        for (int k = 0; k < 4; k++)
                            CxDisc(g, pal[k], bf * (0.9 - k * 0.12), rx, ry, (26 - k * 5) * (0.35 + k2 * 0.9) * (1 - tE * 0.35));
                        for (int k = 0; k < 10; k++)
                        {
                            double ph = ang + k * 0.628 + a2;
                            double rr = (14 + k2 * 60) * (0.55 + 0.45 * Math.Abs(Math.Sin(k * 3.7 + a2)));
                            // The ten streaks start at 35% of their length. pal[1 + k % 3] skips
                            // the palest color.
                            CxSeg(g, pal[1 + k % 3], bf, 5 * (1 - tE) + 1, rx + Math.Cos(ph) * rr * 0.35, ry + Math.Sin(ph) * rr * 0.35, rx + Math.Cos(ph) * rr, ry + Math.Sin(ph) * rr);
                        }
                        for (int k = 0; k < 12; k++)
                        {
                            double ph = ang * 1.3 + k * 2.4 + a2;
                            double rr = k2 * 100 * (0.4 + 0.6 * Math.Abs(Math.Sin(k * 5.3 + a2)));
                            // The embers fall through tE² (24 px at the end).
                            CxDisc(g, k % 2 == 1 ? Color.FromArgb(253, 224, 71) : Color.FromArgb(251, 146, 60), bf, rx + Math.Cos(ph) * rr, ry + Math.Sin(ph) * rr + tE * tE * 24, 2 * (1 - tE) + 0.6);
                        }
                    }
                    break;
                }
                case "firebombs":
                {
                    // Same seed-to-angle and Size/TrailOpacity scaling as missiles. fade is not
                    // used here either.
                    double s = seed >= 100 ? seed - 1000.0 : seed;
                    double ang = s;
                    double dx = Math.Cos(ang), dy = Math.Sin(ang);
                    double sz = Settings.Size / 24.0;
                    double lwE = Settings.TrailOpacity / 100.0;
                    Color[] pal = { Color.FromArgb(255, 247, 214), Color.FromArgb(253, 224, 71), Color.FromArgb(249, 115, 22), Color.FromArgb(239, 68, 68) };
                    Color seam = Color.FromArgb(31, 41, 55);
                    Color core = Color.FromArgb(239, 68, 68);
                    Color soot = Color.FromArgb(87, 83, 78);
                    Color sootL = Color.FromArgb(120, 113, 108);
                    Color eR = Color.FromArgb(253, 230, 138);
                    Color eO = Color.FromArgb(249, 115, 22);
                    Color eY = Color.FromArgb(253, 224, 71);
                    Color eA = Color.FromArgb(251, 146, 60);
                    // Two bombs, 0.07 apart, start beside and slightly behind the click.
                    for (int a2 = 0; a2 < 2; a2++)
                    {
                        double sd = a2 == 1 ? 1.0 : -1.0;
                        double de = a2 * 0.07;
                        double ox = -dy * sd * 5 * sz - dx * 3 * sz, oy = dx * sd * 5 * sz - dy * 3 * sz;
                        // dep covers the first 0.28 of each bomb's life, lobbing it 74 px forward
                        // and 10 px outward.
                        double dep = Math.Min(1.0, Math.Max(0.0, (t - de) / 0.28));
                        double rx = ox + dx * 74 * dep - dy * sd * 10 * dep;
                        double ry = oy + dy * 74 * dep + dx * sd * 10 * dep;
                        // The bomb body is drawn only during its flight window.
                        if (t - de < 0.28 && t >= de)
                        {
                            // The body shrinks to 45% by landing.
                            double sc = 1 - 0.55 * dep;
                            double rd = 4.5 * sz * sc;
                            CxDisc(g, Color.Black, lwE * 0.25, rx + 3 * dep, ry + 5 * dep, 2.6 * sz * sc);
                            CxSeg(g, seam, lwE, 3.6 * sz * sc, rx - dx * rd, ry - dy * rd, rx + dx * rd, ry + dy * rd);
                            CxSeg(g, core, lwE, 1.6 * sz * sc, rx - dx * rd * 1.3 - dy * 2 * sz * sc, ry - dy * rd * 1.3 + dx * 2 * sz * sc, rx - dx * rd * 1.3 + dy * 2 * sz * sc, ry - dy * rd * 1.3 - dx * 2 * sz * sc);
                            // The fuse spark switches between yellow and orange on the sign of
                            // sin(age·0.09).
                            CxDisc(g, Math.Sin(age * 0.09 + a2) > 0 ? pal[1] : pal[2], lwE, rx - dx * rd * 1.5, ry - dy * rd * 1.5, 1.6 * sz * sc + 0.6);
                        }
                        // Dividing by (0.72 - de) makes each bomb's explosion end at t = 1. The
                        // first runs t = 0.28 … 1 and the second 0.35 … 1.
                        double tE = (t - 0.28 - de) / (0.72 - de);
                        if (tE < 0 || tE > 1) continue;
                        double k2 = 1 - Math.Pow(1 - tE, 3);
                        double bf = lwE * (1 - tE);
                        // The white flash lasts the first 22% of the explosion, growing from 26 to
                        // about 46 px.
                        if (tE < 0.22) CxDisc(g, Color.White, lwE * (1 - tE / 0.22), rx, ry, 26 + tE * 90);
                        CxRing(g, eR, bf * 0.85, 5 * (1 - tE) + 1, rx, ry, 12 + k2 * 150);
                        CxRing(g, eO, bf * 0.5, 3 * (1 - tE) + 0.5, rx, ry, 8 + k2 * 110);
                        for (int k = 0; k < 7; k++)
                        {
                            double ph = ang + k * 0.9 + a2 * 2;
                            double rr = (16 + k2 * 54) * (0.6 + 0.4 * Math.Abs(Math.Sin(k * 7.1 + a2)));
                            CxDisc(g, k % 2 == 1 ? soot : sootL, bf * 0.32,
                                rx + Math.Cos(ph) * rr * 0.8, ry + Math.Sin(ph) * rr * 0.8 - tE * 18, 9 + k2 * 22);
                        }
                        for (int k = 0; k < 4; k++)
                            CxDisc(g, pal[k], bf * (0.9 - k * 0.12), rx, ry, (34 - k * 6) * (0.35 + k2 * 0.9) * (1 - tE * 0.35));
                        for (int k = 0; k < 12; k++)
                        {
                            double ph = ang + k * 0.5236 + a2;
                            double rr = (18 + k2 * 80) * (0.55 + 0.45 * Math.Abs(Math.Sin(k * 3.7 + a2)));
                            CxSeg(g, pal[1 + k % 3], bf, 7 * (1 - tE) + 1, rx + Math.Cos(ph) * rr * 0.35, ry + Math.Sin(ph) * rr * 0.35, rx + Math.Cos(ph) * rr, ry + Math.Sin(ph) * rr);
                        }
                        for (int k = 0; k < 16; k++)
                        {
                            double ph = ang * 1.3 + k * 2.4 + a2;
                            double rr = k2 * 140 * (0.4 + 0.6 * Math.Abs(Math.Sin(k * 5.3 + a2)));
                            // Sixteen embers fly up to 140 px and fall through tE² (30 px at the
                            // end).
                            CxDisc(g, k % 2 == 1 ? eY : eA, bf, rx + Math.Cos(ph) * rr, ry + Math.Sin(ph) * rr + tE * tE * 30, 2.2 * (1 - tE) + 0.6);
                        }
                    }
                    break;
                }
                case "wingguns":
                {
                    // Same seed-to-angle and Size/TrailOpacity scaling as missiles.
                    double s = seed >= 100 ? seed - 1000.0 : seed;
                    double ang = s;
                    double dx = Math.Cos(ang), dy = Math.Sin(ang);
                    double sz = Settings.Size / 24.0;
                    double lwE = Settings.TrailOpacity / 100.0;
                    // wing tip offsets along & across the aim
                    double[] chordOff = { -8.8, -6.0, 6.0, 8.8 };
                    double[] crossOff = { 6.0, 6.8, 6.8, 6.0 };
                    for (int side = 0; side < 4; side++)
                    {
                        double wx = -dy * chordOff[side] * sz - dx * crossOff[side] * sz;
                        double wy = dx * chordOff[side] * sz - dy * crossOff[side] * sz;
                        for (int pr = 0; pr < 3; pr++)
                        {
                            // Each gun fires three rounds 0.12 apart, and odd guns trail by 0.05,
                            // so the shots ripple.
                            double p = t - pr * 0.12 - (side % 2) * 0.05;
                            if (p < 0) continue;
                            // Rounds move 560 px per unit of t. fade2 reaches 0 at p ≈ 0.87.
                            double d = p * 560;
                            double bx = wx + dx * d, by = wy + dy * d;
                            double fade2 = lwE * Math.Max(0.0, 1 - p * 1.15);
                            // Each tracer is 18 px long, a wide faint stroke in c with a pale core
                            // on top.
                            CxSeg(g, c, fade2 * 0.4, 5, bx - dx * 18, by - dy * 18, bx, by);
                            CxSeg(g, Color.FromArgb(255, 247, 214), fade2, 1.8, bx - dx * 18, by - dy * 18, bx, by);
                            // The muzzle flash lasts only the first 0.08 of each round and shrinks
                            // as it fades.
                            if (p < 0.08)
                            {
                                double vt = 1 - p / 0.08;
                                CxDisc(g, c2, lwE * 0.8 * vt, wx + dx * 3, wy + dy * 3, 5 * vt + 1.5);
                                CxDisc(g, Color.White, lwE * vt, wx + dx * 3, wy + dy * 3, 2.2 * vt + 0.6);
                            }
                        }
                    }
                    break;
                }
                case "laserblast":
                {
                    double k = 1 - Math.Pow(1 - t, 3);
                    for (int i = 0; i < 4; i++)
                    {
                        double an = seed + i * Math.PI / 4;
                        double len = 10 + k * 62;
                        CxSeg(g, i % 2 == 0 ? c : c2, fade * 0.3, 7 * (1 - t) + 2, -Math.Cos(an) * len, -Math.Sin(an) * len, Math.Cos(an) * len, Math.Sin(an) * len);
                        CxSeg(g, Color.White, fade, 1.6 * (1 - t) + 0.6, -Math.Cos(an) * len, -Math.Sin(an) * len, Math.Cos(an) * len, Math.Sin(an) * len);
                    }
                    CxDisc(g, Color.White, fade, 0, 0, 7 * (1 - t) + 2);
                    CxRing(g, c, fade, 2, 0, 0, 6 + k * 22);
                    break;
                }
                case "akfire":
                {
                    // A fixed unit vector pointing up-left. Seed does not turn it.
                    double ax = -0.7071, ay = -0.7071;   // aim up-left
                    // The unit normal to the aim, pointing up-right. It places flash petals, the
                    // spread and the brass ejection.
                    double nrm = 0.7071, nry = -0.7071;
                    for (int i = 0; i < 4; i++)
                    {
                        // This expression does not depend on i, so all four smoke puffs share one
                        // growth value that reaches 1 at t = 0.625.
                        double puff = Math.Min(1.0, t * 1.6);
                        CxDisc(g, Color.FromArgb(185, 185, 195), fade * 0.18 * (1 - puff * 0.5), ax * (6 + i * 6 * puff) + Math.Sin(seed + i * 1.7) * 5 * puff, ay * (6 + i * 6 * puff) - t * 22 + Math.Cos(seed + i) * 3 * puff, 3 + puff * 9 + i * 1.5);
                    }
                    double pTravel = t * 3.2;
                    // pTravel = 3.2t, so the muzzle flash shows only for t < 0.0625 and the bullet
                    // flies until t = 0.3125.
                    if (pTravel < 0.2)
                    {
                        double vFade = fade * (1 - pTravel / 0.2);
                        for (int s = -1; s <= 1; s++)
                            CxTri(g, Color.FromArgb(255, 200, 80), vFade, nrm * 3, nry * 3, -nrm * 3, -nry * 3, ax * (24 - Math.Abs(s) * 10) + nrm * s * 11, ay * (24 - Math.Abs(s) * 10) + nry * s * 11);
                        CxStar4(g, Color.FromArgb(255, 230, 140), vFade * 0.8, ax * 6, ay * 6, 15, -0.785);
                        CxDisc(g, Color.White, vFade, ax * 3, ay * 3, 4.5);
                    }
                    if (pTravel <= 1)
                    {
                        // The bullet covers 10 → 390 px along the aim. Its sideways spread comes
                        // from seed, within ±3.5 px.
                        double rr = 10 + pTravel * 380, spread = Math.Sin(seed * 7) * 0.5 * 7;
                        double rx = ax * rr + nrm * spread, ry = ay * rr + nry * spread, gf = fade * (1 - pTravel * 0.5);
                        // streak + tracer
                        double tail = 24 + pTravel * 34;
                        // Whether the round is a tracer comes from seed alone, so it stays the
                        // same for the whole effect.
                        bool tracer = Math.Sin(seed * 13) > 0.5;
                        CxSeg(g, tracer ? Color.FromArgb(255, 80, 40) : Color.FromArgb(255, 210, 110), gf * 0.35, 4, rx - ax * tail, ry - ay * tail, rx, ry);
                        CxSeg(g, Color.FromArgb(255, 245, 210), gf * 0.9, 1.4, rx - ax * tail * 0.6, ry - ay * tail * 0.6, rx, ry);
                        // The slug is an ellipse turned -2.356 rad, which matches the up-left aim.
                        CxEllF(g, Color.FromArgb(185, 110, 55), gf, rx, ry, -2.356, 5.5, 1.8);
                    }
                    // brass
                    double eg = Math.Min(1.0, t * 1.5);
                    // The casing leaves the breech 22 px behind the muzzle, moves 60 px out along
                    // the normal and falls through eg²·130.
                    double dr = -ax * 22 + nrm * eg * 60 - ax * eg * 10, dd = -ay * 22 + nry * eg * 60 - ay * eg * 10 + eg * eg * 130;
                    // The casing spins by 12 rad over the ejection, and cy2/sy2 place its
                    // highlight and rim on the turned body.
                    double an = seed + eg * 12, cy2 = Math.Cos(an), sy2 = Math.Sin(an);
                    CxRRect(g, Color.FromArgb(120, 110, 68), fade, dr, dd, 8, 3.4, an);
                    CxRRect(g, Color.FromArgb(175, 165, 115), fade * 0.85, dr + sy2 * 0.8, dd - cy2 * 0.8, 7, 0.8, an);
                    CxRRect(g, Color.FromArgb(80, 72, 45), fade, dr - cy2 * 4, dd - sy2 * 4, 1, 4, an);
                    break;
                }
                case "pistolshot":
                {
                    double ax = -0.7071, ay = -0.7071;   // aim up-left
                    double nrm = 0.7071, nry = -0.7071;
                    double flash = Math.Min(1.0, t * 1.4);
                    for (int i = 0; i < 4; i++)
                        CxDisc(g, Color.FromArgb(190, 190, 200), fade * 0.2 * (1 - flash * 0.5), ax * (5 + i * 5 * flash) + Math.Sin(seed + i * 1.9) * 4 * flash, ay * (5 + i * 5 * flash) - t * 20, 2.5 + flash * 8 + i);
                    // pTravel = 2.2t: the flash lasts until t ≈ 0.073 and the bullet flies until t
                    // ≈ 0.45. This round has no spread and no tracer choice.
                    double pTravel = t * 2.2;
                    if (pTravel < 0.16)
                    {
                        double vFade = fade * (1 - pTravel / 0.16);
                        for (int s = -1; s <= 1; s++)
                            CxTri(g, Color.FromArgb(255, 205, 90), vFade, nrm * 2.2, nry * 2.2, -nrm * 2.2, -nry * 2.2, ax * (16 - Math.Abs(s) * 7) + nrm * s * 7, ay * (16 - Math.Abs(s) * 7) + nry * s * 7);
                        CxDisc(g, Color.White, vFade, ax * 2.0, ay * 2.0, 3.4);
                    }
                    if (pTravel <= 1)
                    {
                        // The bullet covers 8 → 338 px along the up-left aim.
                        double rr = 8 + pTravel * 330, rx = ax * rr, ry = ay * rr, gf = fade * (1 - pTravel * 0.5);
                        // streak + tracer
                        double tail = 18 + pTravel * 26;
                        CxSeg(g, Color.FromArgb(255, 215, 120), gf * 0.35, 3.2, rx - ax * tail, ry - ay * tail, rx, ry);
                        CxSeg(g, Color.FromArgb(255, 245, 215), gf * 0.9, 1.2, rx - ax * tail * 0.6, ry - ay * tail * 0.6, rx, ry);
                        CxEllF(g, Color.FromArgb(200, 125, 60), gf, rx, ry, -2.356, 4.2, 1.7);
                    }
                    // brass
                    double eg = Math.Min(1.0, t * 1.4);
                    // The casing comes out 14 px behind the muzzle, moves 50 px out along the
                    // normal and falls through eg²·120. eg reaches 1 at t ≈ 0.71.
                    double dr = -ax * 14 + nrm * eg * 50 - ax * eg * 8, dd = -ay * 14 + nry * eg * 50 - ay * eg * 8 + eg * eg * 120;
                    // The spin is 13 rad over the ejection. cy2/sy2 offset the highlight and rim
                    // along the turned casing.
                    double an = seed + eg * 13, cy2 = Math.Cos(an), sy2 = Math.Sin(an);
                    CxRRect(g, Color.FromArgb(214, 165, 60), fade, dr, dd, 6, 2.8, an);
                    CxRRect(g, Color.FromArgb(250, 215, 120), fade * 0.85, dr + sy2 * 0.6, dd - cy2 * 0.6, 5, 0.7, an);
                    CxRRect(g, Color.FromArgb(150, 105, 30), fade, dr - cy2 * 3, dd - sy2 * 3, 0.9, 3.2, an);
                    break;
                }
            }
        }
    }
}
