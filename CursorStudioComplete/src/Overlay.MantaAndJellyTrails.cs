/*
 * Renders one frame of the line-style cursor trails onto a Graphics from a list of timed points.
 * The list is walked as consecutive pairs from its last index down to 1. Each pair's age, measured
 * against a lifetime derived from Settings, gives a life fraction that scales stroke width and
 * opacity, and per-style index filters drop pairs to leave gaps. An optional glow stroke goes
 * under each pair. Beyond that, only the cmanta and cjelly styles draw here: they add per-pair
 * decorations gated by trArc and, when the loop reaches index 1, a larger animated figure anchored
 * at history[0] and turned to face recent movement. The method reads shared form state (Settings,
 * born, trArc, noHead, lowDetail) and draws only through the Seg and Cx helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CursorStudioComplete {
    internal sealed partial class Overlay : Form {
        /// <summary>
        /// Expects trArc to hold a value for every index from 0 to history.Count - 2, because the
        /// cmanta and cjelly branches read trArc[i - 1] for each pair they visit. history[0] is the
        /// anchor of the head figure. Nothing is returned; all output goes to g.
        /// </summary>
        private void DrawTrailList_6(
            Graphics g,
            List<PointAge> history
        ) {
            double shape = TrailBack(
                Settings.Shape
            );
            // The style is matched throughout by exact, case-sensitive comparison with string
            // literals, so a value such as "Dash" falls through every style branch below and gets
            // at most the glow pass.
            string trail =
                Settings.Trail;
            // Nothing is drawn for the "none" style, for styles that IsParticleTrail accepts, or
            // when fewer than two points exist. Every drawing step below needs a pair history[i],
            // history[i - 1], so a single point cannot form one.
            if (
                trail == "none" ||
                IsParticleTrail(
                    trail
                ) ||
                history.Count < 2
            ) {
                return;
            }

            // tNow is a raw Stopwatch tick count, the unit in which the age formula below reads
            // PointAge.Time. It is read once, so every pair in the frame is aged against the same
            // instant.
            long tNow =
                Stopwatch.GetTimestamp();
            // timeMs is elapsed milliseconds since born and is the single clock for every animated
            // phase below: hue drift, twinkles, wobble, tip motion and breathing. It is separate
            // from tNow, which only measures point ages.
            double timeMs =
                (DateTime.UtcNow -
                    born).TotalMilliseconds;
            // Lifetime of a pair in milliseconds: a 120 ms base plus 14 ms per Length step, scaled
            // per style by TrailMul. With Length 10 and a multiplier of 1 this is (120 + 140) * 1
            // = 260 ms. Pairs older than that are skipped in the loop.
            double maxAge = (
                120d +
                Settings.Length *
                    14d
            ) * TrailMul(
                trail
            );
            // Percentage settings become fractions. TrailOpacity 75 gives 0.75, which is the
            // ceiling for every pair's alpha below.
            double opacity =
                Settings.TrailOpacity /
                    100d;
            // Glow 0 gives 0 here and turns the glow underlay off entirely; Glow 50 gives 0.5,
            // which halves the underlay's strength.
            double glow =
                Settings.Glow /
                100d;
            // ct only feeds the rainbow hue. ColorSpeed 100 gives 1, making the time term of the
            // hue timeMs / 6; ColorSpeed 50 halves that drift rate.
            double ct =
                Settings
                    .ColorSpeed /
                    100d;
            double sp =
                Settings
                    .EffSpeed();
            // Both style colours are resolved once per frame through CycCol with the shared clock.
            // Every pair and the head figure therefore use the same c1 and c2 within one frame.
            Color c1 =
                CycCol(
                    Settings
                        .TrailColor,
                    timeMs
                );
            // c2 is the secondary colour. It is the far end of the gradient blend and the accent
            // colour of the cmanta and cjelly decorations.
            Color c2 =
                CycCol(
                    Settings
                        .TrailColor2,
                    timeMs
                );
            // Walks pairs from the highest index down to 1, with pt = history[i] and prev =
            // history[i - 1]. Strokes for lower indices are painted after those of higher ones, so
            // pairs nearer index 0 land on top. The head figure, drawn when i == 1, is painted
            // last of all.
            for (
                int i =
                    history.Count - 1;
                i > 0;
                i--
            ) {
                // pt is the end of the pair further from index 0; prev is the end nearer to it and
                // supplies both the age and the N used by every filter.
                PointAge pt =
                    history[i];
                PointAge prev =
                    history[i - 1];
                // Age is measured from prev. Ticks become milliseconds by scaling with 1000 /
                // Stopwatch.Frequency. With a 10,000,000 Hz frequency, a difference of 650,000
                // ticks is 65 ms.
                double age =
                    (tNow - prev.Time) *
                        1000d /
                        Stopwatch.Frequency;
                // life is 1 for a brand-new point, falls to 0 at maxAge and goes negative beyond
                // it. Example: age 65 ms with maxAge 260 ms gives 1 - 0.25 = 0.75.
                double life =
                    1d - age / maxAge;
                // Expired pairs are skipped with continue rather than ending the loop, so the code
                // does not depend on ages being sorted along the list. If the pair at i == 1 has
                // expired, the cmanta or cjelly head figure is not drawn this frame.
                if (life <= 0d) {
                    continue;
                }

                // dash draws runs of three pairs and skips runs of three, by prev.N. For integer
                // N, N / 3 is 0 for N 0 to 2 (drawn), 1 for 3 to 5 (skipped), 2 for 6 to 8
                // (drawn), and so on.
                if (
                    trail == "dash" &&
                    (
                        prev.N / 3
                    ) % 2 == 1
                ) {
                    continue;
                }

                // echo keeps only pairs whose prev.N is a multiple of four, one pair in four.
                if (
                    trail == "echo" &&
                    prev.N % 4 != 0
                ) {
                    continue;
                }

                // beads keeps every other pair, those with even prev.N.
                if (
                    trail == "beads" &&
                    prev.N % 2 != 0
                ) {
                    continue;
                }

                // footprints keeps one pair in three, those where prev.N is a multiple of three.
                if (
                    trail ==
                        "footprints" &&
                    prev.N % 3 != 0
                ) {
                    continue;
                }

                // stitch uses the same one-in-three filter as footprints. From here on, this
                // method handles the two styles identically.
                if (
                    trail == "stitch" &&
                    prev.N % 3 != 0
                ) {
                    continue;
                }

                // morse drops positions 3 and 5 of each group of six and draws N mod 6 = 0, 1, 2
                // and 4. The pattern is a three-pair run, a gap, a single pair, then a gap.
                if (
                    trail == "morse" &&
                    (
                        prev.N % 6 == 3 ||
                        prev.N % 6 == 5
                    )
                ) {
                    continue;
                }

                // Width shrinks linearly with life but has a floor of 0.6. Example: Width 8 at
                // life 0.5 gives 4. At life 0.05 it would be 0.4, which is raised to 0.6 so old
                // pairs keep a visible stroke until they expire.
                double width =
                    Math.Max(
                        0.6,
                        Settings.Width *
                            life
                    );
                // Opacity stays at the full setting while life is at least 1 / 1.2 (about 0.833),
                // then falls linearly to 0. Example: opacity 0.8 at life 0.5 gives 0.8 * 0.6 =
                // 0.48.
                double alpha =
                    opacity *
                        Math.Min(
                            1d,
                            life *
                                1.2
                        );
                // Segment endpoints: (x, y) come from pt and (px, py) come from prev.
                double x = pt.P.X;
                double y = pt.P.Y;
                double px = prev.P.X;
                double py = prev.P.Y;
                // base_ is the colour of the glow pass: c1 by default, a per-point hue for
                // rainbow, or a c1-to-c2 blend for gradient.
                Color base_ = c1;
                if (trail == "rainbow") {
                    // The hue grows with the shared clock scaled by ct, and by 5 per step of
                    // prev.N. Neighbouring pairs therefore differ by a fixed hue step while the
                    // whole band drifts over time. Saturation 0.9 and lightness 0.62 are fixed.
                    base_ =
                        Hsl(
                            timeMs *
                                    ct /
                                    6d +
                                prev.N *
                                    5,
                            0.9,
                            0.62
                        );
                } else if (
                    trail == "gradient"
                ) {
                    // The blend weight is 1 - life, so new pairs sit at the c1 end and pairs near
                    // expiry approach c2. Example: life 0.75 gives weight 0.25.
                    base_ =
                        Mix(
                            c1,
                            c2,
                            1d - life
                        );
                }

                // The glow underlay is skipped when Glow is 0, for the comet style, and while
                // lowDetail is set.
                if (
                    glow > 0d &&
                    trail != "comet" &&
                    !lowDetail
                ) {
                    // The glow stroke is wider and fainter than the pair: width 2.8 * width + 2
                    // and alpha scaled by glow * 0.4. Example: width 4, alpha 0.6 and glow 0.5
                    // give width 13.2 and alpha 0.12.
                    Seg(
                        g,
                        base_,
                        alpha *
                            glow *
                            0.4,
                        width *
                                2.8 +
                            2d,
                        x,
                        y,
                        px,
                        py
                    );
                }

                // cmanta draws per-pair decorations along the path, then, on the i == 1 iteration
                // only, the head figure. The N-based gap filters above never match this style, so
                // every unexpired pair reaches this branch.
                if (trail == "cmanta") {
                    // s is the trArc value stored for prev's index. It is compared with multiples
                    // of size below to decide whether this pair gets decorations at all.
                    double s =
                        trArc[
                            i - 1
                        ];
                    // size depends only on Width: (0.45 * Width + 5) * 1.55. Width 10 gives 9.5 *
                    // 1.55 = 14.725.
                    double size =
                        (
                            Settings
                                .Width *
                                0.45 +
                            5d
                        ) *
                            1.55;
                    // The local direction runs from the point four indices further along the list
                    // (clamped to the last index) to prev. That longer baseline steadies it
                    // against jitter between adjacent samples. When i is the last index, the clamp
                    // picks pt itself and the vector is prev - pt.
                    double dx0 =
                        px -
                        history[
                            Math.Min(
                                history.Count -
                                    1,
                                i + 4
                            )
                        ].P.X;
                    double dy0 =
                        py -
                        history[
                            Math.Min(
                                history.Count -
                                    1,
                                i + 4
                            )
                        ].P.Y;
                    // dl is the baseline length in pixels; it is used both for the 1.5-pixel test
                    // and as the divisor for the unit vector.
                    double dl =
                        Math.Sqrt(
                            dx0 * dx0 +
                                dy0 * dy0
                        );
                    // If the baseline is shorter than 1.5 pixels, the cursor barely moved across
                    // those samples. The code then falls back to the pair's own vector, prev - pt.
                    if (dl < 1.5) {
                        dx0 = px - x;
                        dy0 = py - y;
                        dl = Math.Sqrt(
                            dx0 * dx0 +
                                dy0 * dy0
                        );
                    }

                    // Adding 0.001 keeps the division finite when both points coincide. The unit
                    // vector then comes out as (0, 0), and every offset built from it collapses
                    // onto prev.
                    dl += 0.001;
                    // (ux, uy) is the unit direction from the baseline point toward prev. It is
                    // used for the backward reach of the V marks below.
                    double ux =
                        dx0 / dl;
                    double uy =
                        dy0 / dl;
                    // (nx, ny) is the direction turned a quarter turn. It is the axis of every
                    // sideways offset in this branch.
                    double nx = -uy;
                    double ny = ux;
                    // fadeChev rises from 0 at full opacity to 1 as alpha reaches 0. Below it
                    // widens the sideways scatter and the disc sizes as a pair fades.
                    double fadeChev =
                        1d - alpha;
                    // Decorations start only once s exceeds three sizes; pairs with smaller trArc
                    // values stay bare. With size 14.725 the threshold is 44.175.
                    if (
                        s >
                            size *
                                3d
                    ) {
                        // f ramps from 0 at s = 3 * size to 1 at s = 4 * size and stays at 1 after
                        // that. Example with size 14.725: s = 51.5 gives (51.5 - 44.175) / 14.725
                        // ≈ 0.497.
                        double f =
                            Math.Min(
                                1d,
                                (s -
                                    size *
                                        3d) /
                                    size
                            );
                        // fA2 fades the decorations in over that ramp, on top of the age-based
                        // alpha. With alpha 0.6 and f 0.5 it is 0.3.
                        double fA2 =
                            alpha * f;
                        // Three strokes over the same pair, each with endpoints (x, y) and (px,
                        // py). This first one is a broad faint c1 layer at 0.18 of fA2, with width
                        // argument size * 0.18 + 1 (3.65 for size 14.725).
                        CxSeg(
                            g,
                            c1,
                            fA2 * 0.18,
                            size *
                                    0.18 +
                                1d,
                            x,
                            y,
                            px,
                            py
                        );
                        // A thin c1 line at full fA2, width argument 0.7, over the broad layer.
                        CxSeg(
                            g,
                            c1,
                            fA2,
                            0.7,
                            x,
                            y,
                            px,
                            py
                        );
                        // A white core at half of fA2, width argument 0.35, drawn last so it sits
                        // on top of both c1 strokes.
                        CxSeg(
                            g,
                            Color.White,
                            fA2 * 0.5,
                            0.35,
                            x,
                            y,
                            px,
                            py
                        );
                        // Every fourth N adds two short c2 strokes from prev. Each reaches back
                        // along -u and out along ±n by a quarter of size, forming a V that opens
                        // behind prev. With size 14.725 each arm reaches 3.68 back and 3.68
                        // sideways.
                        if (prev.N % 4 == 0) {
                            CxSeg(
                                g,
                                c2,
                                fA2 * 0.6,
                                0.42,
                                px,
                                py,
                                px -
                                    ux *
                                        (size *
                                            0.25) +
                                    nx *
                                        (size *
                                            0.25),
                                py -
                                    uy *
                                        (size *
                                            0.25) +
                                    ny *
                                        (size *
                                            0.25)
                            );
                            // Mirror of the previous arm: only the sign of the normal term
                            // changes.
                            CxSeg(
                                g,
                                c2,
                                fA2 * 0.6,
                                0.42,
                                px,
                                py,
                                px -
                                    ux *
                                        (size *
                                            0.25) -
                                    nx *
                                        (size *
                                            0.25),
                                py -
                                    uy *
                                        (size *
                                            0.25) -
                                    ny *
                                        (size *
                                            0.25)
                            );
                        }

                        // For N with remainder 1 mod 3, a sparkle is placed beside prev. Its
                        // sideways offset is sin(2.7 * N) * 3.4 * size, scaled by 0.4 + fadeChev.
                        // Fully opaque pairs keep sparkles at 0.4 of that reach; fading pairs push
                        // them out to 1.4 of it.
                        if (prev.N % 3 == 1) {
                            double mx =
                                px +
                                nx *
                                    Math.Sin(
                                        prev.N *
                                            2.7
                                    ) *
                                    (size *
                                        3.4) *
                                    (0.4 +
                                        fadeChev);
                            // my uses the same sideways factor as mx, so the sparkle moves only
                            // along (nx, ny), never forward or back.
                            double my =
                                py +
                                ny *
                                    Math.Sin(
                                        prev.N *
                                            2.7
                                    ) *
                                    (size *
                                        3.4) *
                                    (0.4 +
                                        fadeChev);
                            // tw oscillates between 0 and 1 on the shared clock (0.02 rad per ms,
                            // about a 314 ms period). It is offset by 1.3 per N, so neighbouring
                            // sparkles are out of step.
                            double tw =
                                0.5 +
                                0.5 *
                                    Math.Sin(
                                        timeMs *
                                            0.02 +
                                        prev.N *
                                            1.3
                                    );
                            // Even N sparkles use c2 and odd ones white; the radius argument is a
                            // fixed 0.7.
                            CxDisc(
                                g,
                                prev.N % 2 ==
                                        0
                                    ? c2
                                    : Color.White,
                                alpha * tw,
                                mx,
                                my,
                                0.7
                            );
                            // Every twelfth N (remainder 1 mod 12, which implies remainder 1 mod
                            // 3, so the test is reachable here) adds a CxStar4 mark at the sparkle
                            // position with the same strength.
                            if (
                                prev.N %
                                    12 ==
                                    1
                            ) {
                                CxStar4(
                                    g,
                                    Color.White,
                                    alpha *
                                        tw,
                                    mx,
                                    my,
                                    3d,
                                    0.785
                                );
                            }
                        }

                        // Every ninth N adds a very faint disc (alpha * 0.08) offset sideways by
                        // sin(N) * 2 * size. Multiples of 18 use c1 and the rest c2. Its radius
                        // grows from 1.2 * size at full opacity to 3.2 * size as fadeChev reaches
                        // 1.
                        if (prev.N % 9 == 0) {
                            CxDisc(
                                g,
                                prev.N % 18 ==
                                        0
                                    ? c1
                                    : c2,
                                alpha * 0.08,
                                px +
                                    nx *
                                        Math.Sin(
                                            prev.N
                                        ) *
                                        (size *
                                            2d),
                                py +
                                    ny *
                                        Math.Sin(
                                            prev.N
                                        ) *
                                        (size *
                                            2d),
                                size *
                                    (1.2 +
                                        fadeChev *
                                            2d)
                            );
                        }
                    }

                    // The head figure is drawn once per frame, on the iteration where i == 1 and
                    // prev is history[0]. noHead suppresses it.
                    if (i != 1 || noHead) {
                        continue;
                    }

                    // Heading is sampled from the point up to seven indices away (clamped to the
                    // last index) toward history[0]; with four points, index 3 is used. head is
                    // reused as a scratch Point, and each coordinate is fetched separately from
                    // the same two entries.
                    Point head =
                        history[0].P;
                    int headX =
                        head.X;
                    head =
                        history[
                            Math.Min(
                                history.Count -
                                    1,
                                7
                            )
                        ].P;
                    // dirX is history[0].X minus the sampled point's X; dirY below is the same for
                    // Y.
                    double dirX =
                        headX -
                        head.X;
                    head =
                        history[0].P;
                    int headY =
                        head.Y;
                    head =
                        history[
                            Math.Min(
                                history.Count -
                                    1,
                                7
                            )
                        ].P;
                    double dirY =
                        headY -
                        head.Y;
                    double dirLen =
                        Math.Sqrt(
                            dirX *
                                dirX +
                                dirY *
                                    dirY
                        );
                    // If the heading is shorter than 2 pixels, the code falls back to the last
                    // pair. At i == 1, (px, py) is history[0] and (x, y) is history[1], so the
                    // vector points from history[1] to history[0].
                    if (dirLen < 2d) {
                        dirX = px - x;
                        dirY = py - y;
                        dirLen = Math.Sqrt(
                            dirX *
                                dirX +
                                dirY *
                                    dirY
                        );
                    }

                    // The 0.001 keeps the division defined when both points coincide. The figure
                    // then has no direction, and every frame offset collapses onto the anchor.
                    dirLen += 0.001;
                    // (ux4, uy2) is the forward unit vector of the figure.
                    double ux4 = dirX / dirLen;
                    double uy2 = dirY / dirLen;
                    // (nx2, ny2) is the sideways axis. Every point below is the anchor plus s7 *
                    // (along * forward + across * sideways), and the comments give those (along,
                    // across) pairs.
                    double nx2 =
                        -uy2;
                    double ny2 = ux4;
                    // s7 uses the same formula as size, so the figure's scale follows Width: Width
                    // 10 gives 14.725 pixels per frame unit.
                    double s7 =
                        (Settings.Width *
                            0.45 +
                            5d) *
                            1.55;
                    // The anchor of the figure is history[0].
                    head =
                        history[0].P;
                    double hx =
                        head.X;
                    head =
                        history[0].P;
                    double hy =
                        head.Y;
                    // retA3 is the figure's strength: the last pair's alpha times 1.5, capped at
                    // 1. Any alpha of at least 2/3 draws it fully opaque.
                    double retA3 =
                        Math.Min(
                            1d,
                            alpha *
                                1.5
                        );
                    // manW4 swings between -1 and 1 with a period of about 1257 ms (0.005 rad per
                    // ms).
                    double manW4 =
                        Math.Sin(
                            timeMs *
                                0.005
                        );
                    // manSpan, the across coordinate of the tip, oscillates between 3.6 and 5.0
                    // frame units.
                    double manSpan =
                        4.3 +
                        0.7 *
                            manW4;
                    // manTipX, the along coordinate of the tip, oscillates between -2.25 and -1.55
                    // at the same rate but 1.2 radians out of phase. The tip therefore moves
                    // around an ellipse-shaped path rather than along a line.
                    double manTipX =
                        -1.9 -
                        0.35 *
                            Math.Sin(
                                timeMs *
                                        0.005 +
                                    1.2
                            );
                    // The first fan, on the +n side, takes 12 steps along an outer edge. The edge
                    // runs from (0.2, 0.42) at ra = 0 to (manTipX, manSpan) at ra = 1.
                    for (
                        int seg = 0;
                        seg < 12;
                        seg++
                    ) {
                        // ra and rb are the start and end fractions of this step; seg 3 covers
                        // 0.25 to 0.333.
                        double ra =
                            seg / 12d;
                        double rb =
                            (seg + 1) /
                                12d;
                        // Along: a straight blend from 0.2 to manTipX, plus a forward bulge of
                        // sin(ra * 3.1416) times 0.6 ± 0.2, whose size moves with the clock.
                        // Across: a blend from 0.42 to manSpan, pulled in by 0.15 * sin(ra *
                        // 3.1416). sa and sc2 are the x values at ra and rb; sb and sd are the y
                        // values.
                        double sa =
                            hx +
                            ux4 *
                                s7 *
                                (0.2 +
                                    (manTipX -
                                        0.2) *
                                        ra +
                                    Math.Sin(
                                        ra *
                                            3.1416
                                    ) *
                                        (0.6 +
                                            0.2 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        ra *
                                                            2d
                                                ))) +
                            nx2 *
                                s7 *
                                (1d *
                                    (0.42 +
                                        (manSpan -
                                            0.42) *
                                            ra -
                                        Math.Sin(
                                            ra *
                                                3.1416
                                        ) *
                                            0.15));
                        // Worked midpoint: ra = 0.5, manTipX = -1.9, manSpan = 4.3, clock sine 0.
                        // Along = 0.2 - 2.1 * 0.5 + 0.6 = -0.25, and across = 0.42 + 3.88 * 0.5 -
                        // 0.15 = 2.21, that is 2.21 * s7 pixels to the +n side.
                        double sb =
                            hy +
                            uy2 *
                                s7 *
                                (0.2 +
                                    (manTipX -
                                        0.2) *
                                        ra +
                                    Math.Sin(
                                        ra *
                                            3.1416
                                    ) *
                                        (0.6 +
                                            0.2 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        ra *
                                                            2d
                                                ))) +
                            ny2 *
                                s7 *
                                (1d *
                                    (0.42 +
                                        (manSpan -
                                            0.42) *
                                            ra -
                                        Math.Sin(
                                            ra *
                                                3.1416
                                        ) *
                                            0.15));
                        // The same expressions evaluated at rb give the other end of this edge
                        // step.
                        double sc2 =
                            hx +
                            ux4 *
                                s7 *
                                (0.2 +
                                    (manTipX -
                                        0.2) *
                                        rb +
                                    Math.Sin(
                                        rb *
                                            3.1416
                                    ) *
                                        (0.6 +
                                            0.2 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        rb *
                                                            2d
                                                ))) +
                            nx2 *
                                s7 *
                                (1d *
                                    (0.42 +
                                        (manSpan -
                                            0.42) *
                                            rb -
                                        Math.Sin(
                                            rb *
                                                3.1416
                                        ) *
                                            0.15));
                        // sd pairs with sc2 as the rb end; sb pairs with sa as the ra end.
                        double sd =
                            hy +
                            uy2 *
                                s7 *
                                (0.2 +
                                    (manTipX -
                                        0.2) *
                                        rb +
                                    Math.Sin(
                                        rb *
                                            3.1416
                                    ) *
                                        (0.6 +
                                            0.2 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        rb *
                                                            2d
                                                ))) +
                            ny2 *
                                s7 *
                                (1d *
                                    (0.42 +
                                        (manSpan -
                                            0.42) *
                                            rb -
                                        Math.Sin(
                                            rb *
                                                3.1416
                                        ) *
                                            0.15));
                        // Each step passes three points to CxTri: the shared hub (-1.4, 0.3) and
                        // the two edge samples, so the 12 calls form a fan from one hub. This
                        // first call is a dark fill (RGB 12, 10, 24) at 0.8 of retA3.
                        CxTri(
                            g,
                            Color.FromArgb(
                                12,
                                10,
                                24
                            ),
                            retA3 * 0.8,
                            hx +
                                ux4 *
                                    s7 *
                                    -1.4 +
                                nx2 *
                                    s7 *
                                    0.3,
                            hy +
                                uy2 *
                                    s7 *
                                    -1.4 +
                                ny2 *
                                    s7 *
                                    0.3,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                        // A faint c1 layer at 0.12 of retA3 over the same three points tints the
                        // dark fill. It must follow the fill to end up on top.
                        CxTri(
                            g,
                            c1,
                            retA3 * 0.12,
                            hx +
                                ux4 *
                                    s7 *
                                    -1.4 +
                                nx2 *
                                    s7 *
                                    0.3,
                            hy +
                                uy2 *
                                    s7 *
                                    -1.4 +
                                ny2 *
                                    s7 *
                                    0.3,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                        // CxNeon receives only the edge step, outlining the outer edge in c1 at
                        // full figure strength.
                        CxNeon(
                            g,
                            c1,
                            retA3,
                            1d,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                    }

                    // The second +n fan covers the rear edge. It runs from the tip (manTipX,
                    // manSpan) at ra = 0 back to (-2.9, 0.5) at ra = 1, with a larger forward
                    // bulge of 1.05 ± 0.15 times sin(ra * 3.1416). Its start matches the first
                    // edge's end, so the two edges meet at the tip.
                    for (
                        int seg = 0;
                        seg < 12;
                        seg++
                    ) {
                        // Same 12-step split as the first fan.
                        double ra =
                            seg / 12d;
                        double rb =
                            (seg + 1) /
                                12d;
                        // Worked point: ra = 0.5, manTipX = -1.9, manSpan = 4.3, clock sine 0.
                        // Along = -1.9 - 1.0 * 0.5 + 1.05 = -1.35, and across = 4.3 - 3.8 * 0.5 =
                        // 2.4.
                        double sa =
                            hx +
                            ux4 *
                                s7 *
                                (manTipX +
                                    (-2.9 -
                                        manTipX) *
                                        ra +
                                    Math.Sin(
                                        ra *
                                            3.1416
                                    ) *
                                        (1.05 +
                                            0.15 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        ra *
                                                            3d
                                                ))) +
                            nx2 *
                                s7 *
                                (1d *
                                    (manSpan +
                                        (0.5 -
                                            manSpan) *
                                            ra));
                        // sb repeats sa's along and across factors with the y components of the
                        // frame vectors.
                        double sb =
                            hy +
                            uy2 *
                                s7 *
                                (manTipX +
                                    (-2.9 -
                                        manTipX) *
                                        ra +
                                    Math.Sin(
                                        ra *
                                            3.1416
                                    ) *
                                        (1.05 +
                                            0.15 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        ra *
                                                            3d
                                                ))) +
                            ny2 *
                                s7 *
                                (1d *
                                    (manSpan +
                                        (0.5 -
                                            manSpan) *
                                            ra));
                        double sc2 =
                            hx +
                            ux4 *
                                s7 *
                                (manTipX +
                                    (-2.9 -
                                        manTipX) *
                                        rb +
                                    Math.Sin(
                                        rb *
                                            3.1416
                                    ) *
                                        (1.05 +
                                            0.15 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        rb *
                                                            3d
                                                ))) +
                            nx2 *
                                s7 *
                                (1d *
                                    (manSpan +
                                        (0.5 -
                                            manSpan) *
                                            rb));
                        double sd =
                            hy +
                            uy2 *
                                s7 *
                                (manTipX +
                                    (-2.9 -
                                        manTipX) *
                                        rb +
                                    Math.Sin(
                                        rb *
                                            3.1416
                                    ) *
                                        (1.05 +
                                            0.15 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        rb *
                                                            3d
                                                ))) +
                            ny2 *
                                s7 *
                                (1d *
                                    (manSpan +
                                        (0.5 -
                                            manSpan) *
                                            rb));
                        // Same hub (-1.4, 0.3) and layer order as the first fan, so both fans
                        // radiate from one point.
                        CxTri(
                            g,
                            Color.FromArgb(
                                12,
                                10,
                                24
                            ),
                            retA3 * 0.8,
                            hx +
                                ux4 *
                                    s7 *
                                    -1.4 +
                                nx2 *
                                    s7 *
                                    0.3,
                            hy +
                                uy2 *
                                    s7 *
                                    -1.4 +
                                ny2 *
                                    s7 *
                                    0.3,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                        // The c1 tint again follows the dark fill.
                        CxTri(
                            g,
                            c1,
                            retA3 * 0.12,
                            hx +
                                ux4 *
                                    s7 *
                                    -1.4 +
                                nx2 *
                                    s7 *
                                    0.3,
                            hy +
                                uy2 *
                                    s7 *
                                    -1.4 +
                                ny2 *
                                    s7 *
                                    0.3,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                        // Outline of the rear edge step.
                        CxNeon(
                            g,
                            c1,
                            retA3,
                            1d,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                    }

                    // An inner c2 line on the +n side. The delegates map u to x and y in the
                    // frame. At u = 0 the point is (-0.4, 0.6); at u = 1 it is (0.8 * manTipX,
                    // 0.75 * manSpan). In between it is pulled back by up to 0.1 * sin(u *
                    // 3.1416).
                    CxCurve(
                        g,
                        c2,
                        retA3 * 0.5,
                        0.55,
                        14,
                        false,
                        delegate(
                            double u
                        ) {
                            return hx +
                                ux4 *
                                    s7 *
                                    (-0.4 +
                                        (manTipX *
                                                0.8 +
                                            0.4) *
                                            u -
                                        Math.Sin(
                                            u *
                                                3.1416
                                        ) *
                                            0.1) +
                                nx2 *
                                    s7 *
                                    (1d *
                                        (0.6 +
                                            (manSpan *
                                                    0.75 -
                                                0.6) *
                                                u));
                        },
                        delegate(
                            double u
                        ) {
                            return hy +
                                uy2 *
                                    s7 *
                                    (-0.4 +
                                        (manTipX *
                                                0.8 +
                                            0.4) *
                                            u -
                                        Math.Sin(
                                            u *
                                                3.1416
                                        ) *
                                            0.1) +
                                ny2 *
                                    s7 *
                                    (1d *
                                        (0.6 +
                                            (manSpan *
                                                    0.75 -
                                                0.6) *
                                                u));
                        }
                    );
                    // Six c2 strokes chain seven points, P1 to P7, into an open polyline. Each
                    // point's along value is a base plus (manTipX + 1.7) times its own factor, and
                    // each across value is manSpan times a fixed numerator over 3.7. At manTipX =
                    // -1.7 and manSpan = 3.7 the points sit at (-0.8, 1.2), (-1.3, 1.9), (-1.0,
                    // 2.6), (-1.7, 2.9), (-1.9, 2.1), (-2.2, 1.3) and (-1.5, 0.9).
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            nx2 * s7 *
                                (manSpan *
                                    1.2 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            ny2 * s7 *
                                (manSpan *
                                    1.2 /
                                    3.7),
                        hx +
                            ux4 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            nx2 * s7 *
                                (manSpan *
                                    1.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            ny2 * s7 *
                                (manSpan *
                                    1.9 /
                                    3.7)
                    );
                    // P2 to P3. Each stroke's start repeats the previous stroke's end verbatim, so
                    // editing one copy of a point without the others breaks the chain.
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            nx2 * s7 *
                                (manSpan *
                                    1.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            ny2 * s7 *
                                (manSpan *
                                    1.9 /
                                    3.7),
                        hx +
                            ux4 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            nx2 * s7 *
                                (manSpan *
                                    2.6 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            ny2 * s7 *
                                (manSpan *
                                    2.6 /
                                    3.7)
                    );
                    // P3 to P4: P4 is the chain's widest point, at 2.9 / 3.7 of manSpan.
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            nx2 * s7 *
                                (manSpan *
                                    2.6 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            ny2 * s7 *
                                (manSpan *
                                    2.6 /
                                    3.7),
                        hx +
                            ux4 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            nx2 * s7 *
                                (manSpan *
                                    2.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            ny2 * s7 *
                                (manSpan *
                                    2.9 /
                                    3.7)
                    );
                    // P4 to P5, heading back toward the axis.
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            nx2 * s7 *
                                (manSpan *
                                    2.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            ny2 * s7 *
                                (manSpan *
                                    2.9 /
                                    3.7),
                        hx +
                            ux4 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            nx2 * s7 *
                                (manSpan *
                                    2.1 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            ny2 * s7 *
                                (manSpan *
                                    2.1 /
                                    3.7)
                    );
                    // P5 to P6.
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            nx2 * s7 *
                                (manSpan *
                                    2.1 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            ny2 * s7 *
                                (manSpan *
                                    2.1 /
                                    3.7),
                        hx +
                            ux4 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            nx2 * s7 *
                                (manSpan *
                                    1.3 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            ny2 * s7 *
                                (manSpan *
                                    1.3 /
                                    3.7)
                    );
                    // P6 to P7, the last link, ending nearest the axis at 0.9 / 3.7 of manSpan.
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            nx2 * s7 *
                                (manSpan *
                                    1.3 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            ny2 * s7 *
                                (manSpan *
                                    1.3 /
                                    3.7),
                        hx + ux4 * s7 *
                            (-1.5 +
                                (manTipX +
                                    1.7) *
                                    0.243243) +
                            nx2 * s7 *
                                (manSpan *
                                    0.9 /
                                    3.7),
                        hy + uy2 * s7 *
                            (-1.5 +
                                (manTipX +
                                    1.7) *
                                    0.243243) +
                            ny2 * s7 *
                                (manSpan *
                                    0.9 /
                                    3.7)
                    );
                    // A CxStar4 and a CxDisc mark each chain point from P1 to P7. Star strength is
                    // retA3 * (0.55 + 0.45 * sin(0.012 * timeMs + phase)), between 0.1 and 1.0 of
                    // retA3 with a period of about 524 ms. The phases 1, 3, ... 13 stagger the
                    // points, and the size argument alternates between 0.18 * s7 and 0.28 * s7.
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            1d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            nx2 * s7 *
                                (manSpan *
                                    1.2 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            ny2 * s7 *
                                (manSpan *
                                    1.2 /
                                    3.7),
                        0.18 * s7,
                        0.785
                    );
                    // After each star, a c2 disc at the same point at 0.3 of retA3, radius 0.14 *
                    // s7.
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            nx2 * s7 *
                                (manSpan *
                                    1.2 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            ny2 * s7 *
                                (manSpan *
                                    1.2 /
                                    3.7),
                        s7 * 0.14
                    );
                    // P2 takes the larger 0.28 * s7 size and phase 3.
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            3d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            nx2 * s7 *
                                (manSpan *
                                    1.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            ny2 * s7 *
                                (manSpan *
                                    1.9 /
                                    3.7),
                        0.28 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            nx2 * s7 *
                                (manSpan *
                                    1.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            ny2 * s7 *
                                (manSpan *
                                    1.9 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            5d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            nx2 * s7 *
                                (manSpan *
                                    2.6 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            ny2 * s7 *
                                (manSpan *
                                    2.6 /
                                    3.7),
                        0.18 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            nx2 * s7 *
                                (manSpan *
                                    2.6 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            ny2 * s7 *
                                (manSpan *
                                    2.6 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            7d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            nx2 * s7 *
                                (manSpan *
                                    2.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            ny2 * s7 *
                                (manSpan *
                                    2.9 /
                                    3.7),
                        0.28 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            nx2 * s7 *
                                (manSpan *
                                    2.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            ny2 * s7 *
                                (manSpan *
                                    2.9 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            9d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            nx2 * s7 *
                                (manSpan *
                                    2.1 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            ny2 * s7 *
                                (manSpan *
                                    2.1 /
                                    3.7),
                        0.18 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            nx2 * s7 *
                                (manSpan *
                                    2.1 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            ny2 * s7 *
                                (manSpan *
                                    2.1 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            11d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            nx2 * s7 *
                                (manSpan *
                                    1.3 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            ny2 * s7 *
                                (manSpan *
                                    1.3 /
                                    3.7),
                        0.28 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            nx2 * s7 *
                                (manSpan *
                                    1.3 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            ny2 * s7 *
                                (manSpan *
                                    1.3 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            13d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-1.5 +
                                    (manTipX +
                                        1.7) *
                                        0.243243) +
                            nx2 * s7 *
                                (manSpan *
                                    0.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.5 +
                                    (manTipX +
                                        1.7) *
                                        0.243243) +
                            ny2 * s7 *
                                (manSpan *
                                    0.9 /
                                    3.7),
                        0.18 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-1.5 +
                                    (manTipX +
                                        1.7) *
                                        0.243243) +
                            nx2 * s7 *
                                (manSpan *
                                    0.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.5 +
                                    (manTipX +
                                        1.7) *
                                        0.243243) +
                            ny2 * s7 *
                                (manSpan *
                                    0.9 /
                                    3.7),
                        s7 * 0.14
                    );
                    // A c1 line at full figure strength near the axis on the +n side. It starts at
                    // (0.2, 0.42) at u = 0, the start of the first fan's edge, and reaches about
                    // (1.1, 0.67) at u = 1, where sin(1.3 * 3.1416) ≈ -0.81 gives across 0.42 +
                    // 0.20 + 0.05.
                    CxCurve(
                        g,
                        c1,
                        retA3,
                        1d,
                        10,
                        false,
                        delegate(
                            double u
                        ) {
                            return hx +
                                ux4 *
                                    s7 *
                                    (0.2 +
                                        u *
                                            0.9) +
                                nx2 *
                                    s7 *
                                    (1d *
                                        (0.42 -
                                            Math.Sin(
                                                u *
                                                        3.1416 *
                                                        1.3
                                            ) *
                                                0.25 +
                                            u *
                                                0.05));
                        },
                        delegate(
                            double u
                        ) {
                            return hy +
                                uy2 *
                                    s7 *
                                    (0.2 +
                                        u *
                                            0.9) +
                                ny2 *
                                    s7 *
                                    (1d *
                                        (0.42 -
                                            Math.Sin(
                                                u *
                                                        3.1416 *
                                                        1.3
                                            ) *
                                                0.25 +
                                            u *
                                                0.05));
                        }
                    );
                    // Five short c2 strokes, each from (a, 0.42) to (a - 0.05, 0.65), with a
                    // stepping back by 0.22: -0.55, -0.77, -0.99, -1.21, -1.43.
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.7,
                        0.5,
                        hx +
                            ux4 * s7 *
                                -0.55 +
                            nx2 * s7 *
                                0.42,
                        hy +
                            uy2 * s7 *
                                -0.55 +
                            ny2 * s7 *
                                0.42,
                        hx +
                            ux4 * s7 *
                                -0.6 +
                            nx2 * s7 *
                                0.65,
                        hy +
                            uy2 * s7 *
                                -0.6 +
                            ny2 * s7 *
                                0.65
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.7,
                        0.5,
                        hx +
                            ux4 * s7 *
                                -0.77 +
                            nx2 * s7 *
                                0.42,
                        hy +
                            uy2 * s7 *
                                -0.77 +
                            ny2 * s7 *
                                0.42,
                        hx +
                            ux4 * s7 *
                                -0.82 +
                            nx2 * s7 *
                                0.65,
                        hy +
                            uy2 * s7 *
                                -0.82 +
                            ny2 * s7 *
                                0.65
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.7,
                        0.5,
                        hx +
                            ux4 * s7 *
                                -0.99 +
                            nx2 * s7 *
                                0.42,
                        hy +
                            uy2 * s7 *
                                -0.99 +
                            ny2 * s7 *
                                0.42,
                        hx +
                            ux4 * s7 *
                                -1.04 +
                            nx2 * s7 *
                                0.65,
                        hy +
                            uy2 * s7 *
                                -1.04 +
                            ny2 * s7 *
                                0.65
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.7,
                        0.5,
                        hx +
                            ux4 * s7 *
                                -1.21 +
                            nx2 * s7 *
                                0.42,
                        hy +
                            uy2 * s7 *
                                -1.21 +
                            ny2 * s7 *
                                0.42,
                        hx +
                            ux4 * s7 *
                                -1.26 +
                            nx2 * s7 *
                                0.65,
                        hy +
                            uy2 * s7 *
                                -1.26 +
                            ny2 * s7 *
                                0.65
                    );
                    // The fifth and rearmost stroke, at along -1.43.
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.7,
                        0.5,
                        hx +
                            ux4 * s7 *
                                -1.4300000000000002 +
                            nx2 * s7 *
                                0.42,
                        hy +
                            uy2 * s7 *
                                -1.4300000000000002 +
                            ny2 * s7 *
                                0.42,
                        hx +
                            ux4 * s7 *
                                -1.48 +
                            nx2 * s7 *
                                0.65,
                        hy +
                            uy2 * s7 *
                                -1.48 +
                            ny2 * s7 *
                                0.65
                    );
                    // A bright c2 dot at (0.05, 0.4) with radius 0.07 * s7 + 0.2, which is 1.23
                    // for s7 = 14.725.
                    CxDisc(
                        g,
                        c2,
                        retA3,
                        hx +
                            ux4 * s7 * 0.05 +
                            nx2 * s7 * 0.4,
                        hy +
                            uy2 * s7 * 0.05 +
                            ny2 * s7 * 0.4,
                        s7 * 0.07 + 0.2
                    );
                    // A wider faint halo at the same spot, 0.3 strength and radius 0.18 * s7.
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 * 0.05 +
                            nx2 * s7 * 0.4,
                        hy +
                            uy2 * s7 * 0.05 +
                            ny2 * s7 * 0.4,
                        s7 * 0.18
                    );
                    // The -n side repeats the +n parts in the same order, with every across
                    // coordinate negated. The fan edges use -1 as the across factor, and the hub
                    // moves to (-1.4, -0.3). Keep the two sides in step when editing either.
                    for (
                        int seg = 0;
                        seg < 12;
                        seg++
                    ) {
                        double ra =
                            seg / 12d;
                        double rb =
                            (seg + 1) /
                                12d;
                        // Identical to the first +n fan except for the -1 across factor, so this
                        // edge mirrors it across the forward axis.
                        double sa =
                            hx +
                            ux4 *
                                s7 *
                                (0.2 +
                                    (manTipX -
                                        0.2) *
                                        ra +
                                    Math.Sin(
                                        ra *
                                            3.1416
                                    ) *
                                        (0.6 +
                                            0.2 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        ra *
                                                            2d
                                                ))) +
                            nx2 *
                                s7 *
                                (-1d *
                                    (0.42 +
                                        (manSpan -
                                            0.42) *
                                            ra -
                                        Math.Sin(
                                            ra *
                                                3.1416
                                        ) *
                                            0.15));
                        double sb =
                            hy +
                            uy2 *
                                s7 *
                                (0.2 +
                                    (manTipX -
                                        0.2) *
                                        ra +
                                    Math.Sin(
                                        ra *
                                            3.1416
                                    ) *
                                        (0.6 +
                                            0.2 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        ra *
                                                            2d
                                                ))) +
                            ny2 *
                                s7 *
                                (-1d *
                                    (0.42 +
                                        (manSpan -
                                            0.42) *
                                            ra -
                                        Math.Sin(
                                            ra *
                                                3.1416
                                        ) *
                                            0.15));
                        double sc2 =
                            hx +
                            ux4 *
                                s7 *
                                (0.2 +
                                    (manTipX -
                                        0.2) *
                                        rb +
                                    Math.Sin(
                                        rb *
                                            3.1416
                                    ) *
                                        (0.6 +
                                            0.2 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        rb *
                                                            2d
                                                ))) +
                            nx2 *
                                s7 *
                                (-1d *
                                    (0.42 +
                                        (manSpan -
                                            0.42) *
                                            rb -
                                        Math.Sin(
                                            rb *
                                                3.1416
                                        ) *
                                            0.15));
                        double sd =
                            hy +
                            uy2 *
                                s7 *
                                (0.2 +
                                    (manTipX -
                                        0.2) *
                                        rb +
                                    Math.Sin(
                                        rb *
                                            3.1416
                                    ) *
                                        (0.6 +
                                            0.2 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        rb *
                                                            2d
                                                ))) +
                            ny2 *
                                s7 *
                                (-1d *
                                    (0.42 +
                                        (manSpan -
                                            0.42) *
                                            rb -
                                        Math.Sin(
                                            rb *
                                                3.1416
                                        ) *
                                            0.15));
                        // Mirrored hub (-1.4, -0.3); the layer order is the same as on the +n
                        // side.
                        CxTri(
                            g,
                            Color.FromArgb(
                                12,
                                10,
                                24
                            ),
                            retA3 * 0.8,
                            hx +
                                ux4 *
                                    s7 *
                                    -1.4 +
                                nx2 *
                                    s7 *
                                    -0.3,
                            hy +
                                uy2 *
                                    s7 *
                                    -1.4 +
                                ny2 *
                                    s7 *
                                    -0.3,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                        CxTri(
                            g,
                            c1,
                            retA3 * 0.12,
                            hx +
                                ux4 *
                                    s7 *
                                    -1.4 +
                                nx2 *
                                    s7 *
                                    -0.3,
                            hy +
                                uy2 *
                                    s7 *
                                    -1.4 +
                                ny2 *
                                    s7 *
                                    -0.3,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                        // Outline of the mirrored front edge.
                        CxNeon(
                            g,
                            c1,
                            retA3,
                            1d,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                    }

                    // Mirror of the rear-edge fan; it meets the mirrored front edge at (manTipX,
                    // -manSpan).
                    for (
                        int seg = 0;
                        seg < 12;
                        seg++
                    ) {
                        double ra =
                            seg / 12d;
                        double rb =
                            (seg + 1) /
                                12d;
                        double sa =
                            hx +
                            ux4 *
                                s7 *
                                (manTipX +
                                    (-2.9 -
                                        manTipX) *
                                        ra +
                                    Math.Sin(
                                        ra *
                                            3.1416
                                    ) *
                                        (1.05 +
                                            0.15 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        ra *
                                                            3d
                                                ))) +
                            nx2 *
                                s7 *
                                (-1d *
                                    (manSpan +
                                        (0.5 -
                                            manSpan) *
                                            ra));
                        double sb =
                            hy +
                            uy2 *
                                s7 *
                                (manTipX +
                                    (-2.9 -
                                        manTipX) *
                                        ra +
                                    Math.Sin(
                                        ra *
                                            3.1416
                                    ) *
                                        (1.05 +
                                            0.15 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        ra *
                                                            3d
                                                ))) +
                            ny2 *
                                s7 *
                                (-1d *
                                    (manSpan +
                                        (0.5 -
                                            manSpan) *
                                            ra));
                        double sc2 =
                            hx +
                            ux4 *
                                s7 *
                                (manTipX +
                                    (-2.9 -
                                        manTipX) *
                                        rb +
                                    Math.Sin(
                                        rb *
                                            3.1416
                                    ) *
                                        (1.05 +
                                            0.15 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        rb *
                                                            3d
                                                ))) +
                            nx2 *
                                s7 *
                                (-1d *
                                    (manSpan +
                                        (0.5 -
                                            manSpan) *
                                            rb));
                        double sd =
                            hy +
                            uy2 *
                                s7 *
                                (manTipX +
                                    (-2.9 -
                                        manTipX) *
                                        rb +
                                    Math.Sin(
                                        rb *
                                            3.1416
                                    ) *
                                        (1.05 +
                                            0.15 *
                                                Math.Sin(
                                                    timeMs *
                                                            0.005 +
                                                        rb *
                                                            3d
                                                ))) +
                            ny2 *
                                s7 *
                                (-1d *
                                    (manSpan +
                                        (0.5 -
                                            manSpan) *
                                            rb));
                        // Dark fill of the mirrored rear fan, from the same -n hub.
                        CxTri(
                            g,
                            Color.FromArgb(
                                12,
                                10,
                                24
                            ),
                            retA3 * 0.8,
                            hx +
                                ux4 *
                                    s7 *
                                    -1.4 +
                                nx2 *
                                    s7 *
                                    -0.3,
                            hy +
                                uy2 *
                                    s7 *
                                    -1.4 +
                                ny2 *
                                    s7 *
                                    -0.3,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                        CxTri(
                            g,
                            c1,
                            retA3 * 0.12,
                            hx +
                                ux4 *
                                    s7 *
                                    -1.4 +
                                nx2 *
                                    s7 *
                                    -0.3,
                            hy +
                                uy2 *
                                    s7 *
                                    -1.4 +
                                ny2 *
                                    s7 *
                                    -0.3,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                        CxNeon(
                            g,
                            c1,
                            retA3,
                            1d,
                            sa,
                            sb,
                            sc2,
                            sd
                        );
                    }

                    // Mirror of the inner c2 line.
                    CxCurve(
                        g,
                        c2,
                        retA3 * 0.5,
                        0.55,
                        14,
                        false,
                        delegate(
                            double u
                        ) {
                            return hx +
                                ux4 *
                                    s7 *
                                    (-0.4 +
                                        (manTipX *
                                                0.8 +
                                            0.4) *
                                            u -
                                        Math.Sin(
                                            u *
                                                3.1416
                                        ) *
                                            0.1) +
                                nx2 *
                                    s7 *
                                    (-1d *
                                        (0.6 +
                                            (manSpan *
                                                    0.75 -
                                                0.6) *
                                                u));
                        },
                        delegate(
                            double u
                        ) {
                            return hy +
                                uy2 *
                                    s7 *
                                    (-0.4 +
                                        (manTipX *
                                                0.8 +
                                            0.4) *
                                            u -
                                        Math.Sin(
                                            u *
                                                3.1416
                                        ) *
                                            0.1) +
                                ny2 *
                                    s7 *
                                    (-1d *
                                        (0.6 +
                                            (manSpan *
                                                    0.75 -
                                                0.6) *
                                                u));
                        }
                    );
                    // Mirrored chain P1 to P7: only the across numerators are negated, and the
                    // along values are unchanged.
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.2 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.2 /
                                    3.7),
                        hx +
                            ux4 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.9 /
                                    3.7)
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.9 /
                                    3.7),
                        hx +
                            ux4 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.6 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.6 /
                                    3.7)
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.6 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.6 /
                                    3.7),
                        hx +
                            ux4 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.9 /
                                    3.7)
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.9 /
                                    3.7),
                        hx +
                            ux4 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.1 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.1 /
                                    3.7)
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.1 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.1 /
                                    3.7),
                        hx +
                            ux4 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.3 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.3 /
                                    3.7)
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.45,
                        0.42,
                        hx +
                            ux4 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.3 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.3 /
                                    3.7),
                        hx + ux4 * s7 *
                            (-1.5 +
                                (manTipX +
                                    1.7) *
                                    0.243243) +
                            nx2 * s7 *
                                (manSpan *
                                    -0.9 /
                                    3.7),
                        hy + uy2 * s7 *
                            (-1.5 +
                                (manTipX +
                                    1.7) *
                                    0.243243) +
                            ny2 * s7 *
                                (manSpan *
                                    -0.9 /
                                    3.7)
                    );
                    // Mirrored star phases run -1, 1, 3, ... 11, each 2 radians behind the
                    // matching +n point, so the two sides do not pulse together.
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            -1d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.2 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.2 /
                                    3.7),
                        0.18 * s7,
                        0.785
                    );
                    // Discs follow each mirrored star exactly as on the +n side.
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.2 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-0.8 +
                                    (manTipX +
                                        1.7) *
                                        0.324324) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.2 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            1d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.9 /
                                    3.7),
                        0.28 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.3 +
                                    (manTipX +
                                        1.7) *
                                        0.513514) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.9 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            3d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.6 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.6 /
                                    3.7),
                        0.18 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.6 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1d +
                                    (manTipX +
                                        1.7) *
                                        0.702703) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.6 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            5d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.9 /
                                    3.7),
                        0.28 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.7 +
                                    (manTipX +
                                        1.7) *
                                        0.783784) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.9 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            7d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.1 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.1 /
                                    3.7),
                        0.18 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            nx2 * s7 *
                                (manSpan *
                                    -2.1 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.9 +
                                    (manTipX +
                                        1.7) *
                                        0.567568) +
                            ny2 * s7 *
                                (manSpan *
                                    -2.1 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            9d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.3 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.3 /
                                    3.7),
                        0.28 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            nx2 * s7 *
                                (manSpan *
                                    -1.3 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-2.2 +
                                    (manTipX +
                                        1.7) *
                                        0.351351) +
                            ny2 * s7 *
                                (manSpan *
                                    -1.3 /
                                    3.7),
                        s7 * 0.14
                    );
                    CxStar4(
                        g,
                        Color.White,
                        retA3 *
                            (0.55 +
                                0.45 *
                                    Math.Sin(
                                        timeMs *
                                                0.012 +
                                            11d
                                    )),
                        hx +
                            ux4 * s7 *
                                (-1.5 +
                                    (manTipX +
                                        1.7) *
                                        0.243243) +
                            nx2 * s7 *
                                (manSpan *
                                    -0.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.5 +
                                    (manTipX +
                                        1.7) *
                                        0.243243) +
                            ny2 * s7 *
                                (manSpan *
                                    -0.9 /
                                    3.7),
                        0.18 * s7,
                        0.785
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 *
                                (-1.5 +
                                    (manTipX +
                                        1.7) *
                                        0.243243) +
                            nx2 * s7 *
                                (manSpan *
                                    -0.9 /
                                    3.7),
                        hy +
                            uy2 * s7 *
                                (-1.5 +
                                    (manTipX +
                                        1.7) *
                                        0.243243) +
                            ny2 * s7 *
                                (manSpan *
                                    -0.9 /
                                    3.7),
                        s7 * 0.14
                    );
                    // Mirrored c1 line near the axis.
                    CxCurve(
                        g,
                        c1,
                        retA3,
                        1d,
                        10,
                        false,
                        delegate(
                            double u
                        ) {
                            return hx +
                                ux4 *
                                    s7 *
                                    (0.2 +
                                        u *
                                            0.9) +
                                nx2 *
                                    s7 *
                                    (-1d *
                                        (0.42 -
                                            Math.Sin(
                                                u *
                                                        3.1416 *
                                                        1.3
                                            ) *
                                                0.25 +
                                            u *
                                                0.05));
                        },
                        delegate(
                            double u
                        ) {
                            return hy +
                                uy2 *
                                    s7 *
                                    (0.2 +
                                        u *
                                            0.9) +
                                ny2 *
                                    s7 *
                                    (-1d *
                                        (0.42 -
                                            Math.Sin(
                                                u *
                                                        3.1416 *
                                                        1.3
                                            ) *
                                                0.25 +
                                            u *
                                                0.05));
                        }
                    );
                    // Mirrored five short strokes at across -0.42 to -0.65.
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.7,
                        0.5,
                        hx +
                            ux4 * s7 *
                                -0.55 +
                            nx2 * s7 *
                                -0.42,
                        hy +
                            uy2 * s7 *
                                -0.55 +
                            ny2 * s7 *
                                -0.42,
                        hx +
                            ux4 * s7 *
                                -0.6 +
                            nx2 * s7 *
                                -0.65,
                        hy +
                            uy2 * s7 *
                                -0.6 +
                            ny2 * s7 *
                                -0.65
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.7,
                        0.5,
                        hx +
                            ux4 * s7 *
                                -0.77 +
                            nx2 * s7 *
                                -0.42,
                        hy +
                            uy2 * s7 *
                                -0.77 +
                            ny2 * s7 *
                                -0.42,
                        hx +
                            ux4 * s7 *
                                -0.82 +
                            nx2 * s7 *
                                -0.65,
                        hy +
                            uy2 * s7 *
                                -0.82 +
                            ny2 * s7 *
                                -0.65
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.7,
                        0.5,
                        hx +
                            ux4 * s7 *
                                -0.99 +
                            nx2 * s7 *
                                -0.42,
                        hy +
                            uy2 * s7 *
                                -0.99 +
                            ny2 * s7 *
                                -0.42,
                        hx +
                            ux4 * s7 *
                                -1.04 +
                            nx2 * s7 *
                                -0.65,
                        hy +
                            uy2 * s7 *
                                -1.04 +
                            ny2 * s7 *
                                -0.65
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.7,
                        0.5,
                        hx +
                            ux4 * s7 *
                                -1.21 +
                            nx2 * s7 *
                                -0.42,
                        hy +
                            uy2 * s7 *
                                -1.21 +
                            ny2 * s7 *
                                -0.42,
                        hx +
                            ux4 * s7 *
                                -1.26 +
                            nx2 * s7 *
                                -0.65,
                        hy +
                            uy2 * s7 *
                                -1.26 +
                            ny2 * s7 *
                                -0.65
                    );
                    CxSeg(
                        g,
                        c2,
                        retA3 * 0.7,
                        0.5,
                        hx +
                            ux4 * s7 *
                                -1.4300000000000002 +
                            nx2 * s7 *
                                -0.42,
                        hy +
                            uy2 * s7 *
                                -1.4300000000000002 +
                            ny2 * s7 *
                                -0.42,
                        hx +
                            ux4 * s7 *
                                -1.48 +
                            nx2 * s7 *
                                -0.65,
                        hy +
                            uy2 * s7 *
                                -1.48 +
                            ny2 * s7 *
                                -0.65
                    );
                    // Mirrored dot and halo at (0.05, -0.4).
                    CxDisc(
                        g,
                        c2,
                        retA3,
                        hx +
                            ux4 * s7 * 0.05 +
                            nx2 * s7 * -0.4,
                        hy +
                            uy2 * s7 * 0.05 +
                            ny2 * s7 * -0.4,
                        s7 * 0.07 +
                            0.2
                    );
                    CxDisc(
                        g,
                        c2,
                        retA3 * 0.3,
                        hx +
                            ux4 * s7 * 0.05 +
                            nx2 * s7 * -0.4,
                        hy +
                            uy2 * s7 * 0.05 +
                            ny2 * s7 * -0.4,
                        s7 * 0.18
                    );
                    // Four V marks on the axis. For each bar, two c2 strokes leave (-0.8 - 0.45 *
                    // bar, 0) and run back 0.3 and out 0.3 to either side; bar 3 starts at along
                    // -2.15 and ends at -2.45.
                    for (
                        int bar = 0;
                        bar < 4;
                        bar++
                    ) {
                        // Arm toward +n.
                        CxSeg(
                            g,
                            c2,
                            retA3 * 0.6,
                            0.5,
                            hx +
                                ux4 *
                                    s7 *
                                    (-0.8 -
                                        bar *
                                            0.45) +
                                nx2 * s7 * 0d,
                            hy +
                                uy2 *
                                    s7 *
                                    (-0.8 -
                                        bar *
                                            0.45) +
                                ny2 * s7 * 0d,
                            hx +
                                ux4 *
                                    s7 *
                                    (-1.1 -
                                        bar *
                                            0.45) +
                                nx2 * s7 * 0.3,
                            hy +
                                uy2 *
                                    s7 *
                                    (-1.1 -
                                        bar *
                                            0.45) +
                                ny2 * s7 * 0.3
                        );
                        // Arm toward -n; identical except for the -0.3 across value.
                        CxSeg(
                            g,
                            c2,
                            retA3 * 0.6,
                            0.5,
                            hx +
                                ux4 *
                                    s7 *
                                    (-0.8 -
                                        bar *
                                            0.45) +
                                nx2 * s7 * 0d,
                            hy +
                                uy2 *
                                    s7 *
                                    (-0.8 -
                                        bar *
                                            0.45) +
                                ny2 * s7 * 0d,
                            hx +
                                ux4 *
                                    s7 *
                                    (-1.1 -
                                        bar *
                                            0.45) +
                                nx2 * s7 * -0.3,
                            hy +
                                uy2 *
                                    s7 *
                                    (-1.1 -
                                        bar *
                                            0.45) +
                                ny2 * s7 * -0.3
                        );
                    }

                    // An axis line from along 0.1 to -2.9: a wide faint c1 stroke with width
                    // argument 0.35 * s7 at 0.25 strength.
                    CxSeg(
                        g,
                        c1,
                        retA3 * 0.25,
                        s7 * 0.35,
                        hx +
                            ux4 * s7 * 0.1 +
                            nx2 * s7 * 0d,
                        hy +
                            uy2 * s7 * 0.1 +
                            ny2 * s7 * 0d,
                        hx +
                            ux4 * s7 *
                                -2.9 +
                            nx2 * s7 * 0d,
                        hy +
                            uy2 * s7 *
                                -2.9 +
                            ny2 * s7 * 0d
                    );
                    // A thin white line on the same endpoints at 0.4 strength, drawn over the wide
                    // one.
                    CxSeg(
                        g,
                        Color.White,
                        retA3 * 0.4,
                        0.42,
                        hx +
                            ux4 * s7 * 0.1 +
                            nx2 * s7 * 0d,
                        hy +
                            uy2 * s7 * 0.1 +
                            ny2 * s7 * 0d,
                        hx +
                            ux4 * s7 *
                                -2.9 +
                            nx2 * s7 * 0d,
                        hy +
                            uy2 * s7 *
                                -2.9 +
                            ny2 * s7 * 0d
                    );
                } else if (trail == "cjelly") {
                    // cjelly draws per-pair strands and ribbons gated by trArc, then the head
                    // figure when i == 1. Like cmanta, it never matches the N-based gap filters. t
                    // is the trArc value for prev's index.
                    double t =
                        trArc[
                            i - 1
                        ];
                    // amp uses the same Width formula as size in the cmanta branch: Width 10 gives
                    // 14.725.
                    double amp =
                        (
                            Settings
                                .Width *
                                0.45 +
                            5d
                        ) *
                            1.55;
                    // Direction from the point four indices further along (clamped to the last
                    // index) to prev.
                    double dx4 =
                        px -
                        history[
                            Math.Min(
                                history.Count -
                                    1,
                                i + 4
                            )
                        ].P.X;
                    double dy4 =
                        py -
                        history[
                            Math.Min(
                                history.Count -
                                    1,
                                i + 4
                            )
                        ].P.Y;
                    double fwd =
                        Math.Sqrt(
                            dx4 * dx4 +
                                dy4 * dy4
                        );
                    // Below 1.5 pixels, the pair's own vector prev - pt is used instead.
                    if (fwd < 1.5) {
                        dx4 = px - x;
                        dy4 = py - y;
                        fwd = Math.Sqrt(
                            dx4 * dx4 +
                                dy4 * dy4
                        );
                    }

                    // The 0.001 keeps the division finite. Coincident points give a zero
                    // direction, and all sideways offsets vanish.
                    fwd += 0.001;
                    double fx =
                        dx4 / fwd;
                    double fy = dy4 / fwd;
                    // (ax2, ay) is the direction turned a quarter turn. Every strand and ribbon
                    // offset below is measured along it.
                    double ax2 = -fy;
                    double ay = fx;
                    // fade goes from 0 at full opacity to 1 at zero alpha and scales the wobble
                    // and spreading below.
                    double fade =
                        1d - alpha;
                    // Decorations start once t exceeds 0.4 * amp; with amp 14.725 the threshold is
                    // 5.89.
                    if (
                        t >
                            amp * 0.4
                    ) {
                        // f ramps from 0 at 0.4 * amp to 1 at 1.4 * amp. Example with amp 14.725:
                        // t = 13.25 gives (13.25 - 5.89) / 14.725 ≈ 0.5.
                        double f =
                            Math.Min(
                                1d,
                                (t -
                                    amp *
                                        0.4) /
                                    amp
                            );
                        // fA fades the strands in along that ramp. The ribbons below use alpha
                        // directly but narrow with f instead.
                        double fA =
                            alpha * f;
                        // waveW is the outer strand offset: 1.45 * amp at full opacity, shrinking
                        // by the factor 0.55 to about 0.8 * amp when fade is 1. With amp 14.725
                        // that is 21.35 down to 11.74.
                        double waveW =
                            amp *
                                1.45 *
                                (1d -
                                    0.45 *
                                        fade);
                        // Eight strands spread evenly across the path: (j - 3.5) / 3.5 puts j = 0
                        // at -waveW and j = 7 at +waveW, in steps of 2/7 of waveW.
                        for (
                            int j = 0;
                            j < 8;
                            j++
                        ) {
                            // oa is strand j's sideways offset at prev: its even slot plus a
                            // wobble sin(0.35 * N - 0.008 * timeMs + 0.9 * j) of up to 0.4 * amp *
                            // fade. The wobble is zero on fully opaque pairs and grows as they
                            // fade. The clock term moves the wave along the list over time.
                            double oa =
                                (j - 3.5) /
                                    3.5 *
                                    waveW +
                                Math.Sin(
                                    prev.N *
                                            0.35 -
                                        timeMs *
                                            0.008 +
                                        j *
                                            0.9
                                ) *
                                    (amp *
                                        0.4) *
                                    fade;
                            // ob is the same formula with pt.N, so the wobble phase at each
                            // endpoint depends only on that endpoint's own N. The neighbouring
                            // pair, whose prev is this pt, computes the same phase at the shared
                            // point.
                            double ob =
                                (j - 3.5) /
                                    3.5 *
                                    waveW +
                                Math.Sin(
                                    pt.N *
                                            0.35 -
                                        timeMs *
                                            0.008 +
                                        j *
                                            0.9
                                ) *
                                    (amp *
                                        0.4) *
                                    fade;
                            // Strand piece endpoints: (bw, by) are offset from pt.
                            double bw =
                                x +
                                ax2 * ob;
                            double by =
                                y +
                                ay * ob;
                            // (cx, cy) are offset from prev by oa.
                            double cx =
                                px +
                                ax2 * oa;
                            double cy =
                                py +
                                ay * oa;
                            // The Mix weight j % 3 / 2d evaluates as (j % 3) / 2 and cycles 0,
                            // 0.5, 1 across the strands: j = 0 gives 0, j = 1 gives 0.5, j = 2
                            // gives 1, j = 3 gives 0 again.
                            Color c =
                                Mix(
                                    c2,
                                    c1,
                                    j %
                                        3 /
                                        2d
                                );
                            // Even strands also get a wider faint stroke (width argument 2.1, 0.18
                            // of fA) beneath the main one.
                            if (
                                j % 2 == 0
                            ) {
                                CxSeg(
                                    g,
                                    c,
                                    fA *
                                        0.18,
                                    2.1,
                                    bw,
                                    by,
                                    cx,
                                    cy
                                );
                            }

                            // Main strand stroke at 0.9 of fA, width argument 0.55.
                            CxSeg(
                                g,
                                c,
                                fA * 0.9,
                                0.55,
                                bw,
                                by,
                                cx,
                                cy
                            );
                            // phase combines prev.N, an offset of 5 per strand, and a counter that
                            // advances by 1 every 50 ms (the floor of 0.02 * timeMs).
                            double phase =
                                prev.N +
                                j *
                                    5 +
                                Math.Floor(
                                    timeMs *
                                        0.02
                                );
                            // A spark appears where phase is a multiple of 14, and each 50 ms tick
                            // moves it to the N one lower. Example: prev.N = 9, j = 1 and counter
                            // 0 give 14, a match; one tick later N = 8 matches instead.
                            if (
                                phase %
                                    14d ==
                                    0d
                            ) {
                                // The spark is a white disc of radius 1 at the strand point beside
                                // prev.
                                CxDisc(
                                    g,
                                    Color.White,
                                    fA,
                                    cx,
                                    cy,
                                    1d
                                );
                                // Then a halo in the strand's colour at 0.35 of fA, radius 0.25 *
                                // amp (3.68 for amp 14.725).
                                CxDisc(
                                    g,
                                    c,
                                    fA *
                                        0.35,
                                    cx,
                                    cy,
                                    amp *
                                        0.25
                                );
                            }
                        }

                        // Four ribbons between the strands, each drawn as a broad c1 band with two
                        // lighter edge lines.
                        for (
                            int k = 0;
                            k < 4;
                            k++
                        ) {
                            // od is ribbon k's sideways offset at pt. The slots are (k - 1.5) *
                            // 0.32 * amp, that is ±0.16 and ±0.48 amp at full opacity, spread up
                            // to 1.8 times wider as fade grows. A wobble of up to 0.3 * amp * fade
                            // is added.
                            double od =
                                (k - 1.5d) *
                                    amp *
                                    0.32 *
                                    (1d +
                                        fade *
                                            0.8d) +
                                Math.Sin(
                                    pt.N *
                                            0.22 -
                                        timeMs *
                                            0.006 +
                                        k *
                                            1.7
                                ) *
                                    (amp *
                                        0.3) *
                                    fade;
                            // oe is the same at prev, using prev.N for the wobble phase.
                            double oe =
                                (k - 1.5d) *
                                    amp *
                                    0.32 *
                                    (1d +
                                        fade *
                                            0.8d) +
                                Math.Sin(
                                    prev.N *
                                            0.22 -
                                        timeMs *
                                            0.006 +
                                        k *
                                            1.7
                                ) *
                                    (amp *
                                        0.3) *
                                    fade;
                            // of is the band width: 0.42 * amp at full opacity, down to 0.168 *
                            // amp at fade 1, times the ramp f. With amp 14.725, fade 0 and f 0.5
                            // it is about 3.09.
                            double of =
                                amp *
                                0.42 *
                                (1d -
                                    fade *
                                        0.6d) *
                                f;
                            // og shifts the edge lines at pt by up to 0.35 * of, on a clock-driven
                            // sine keyed to pt.N and k.
                            double og =
                                Math.Sin(
                                    pt.N *
                                        1.3 +
                                    k +
                                    timeMs *
                                        0.01
                                ) *
                                of *
                                0.35;
                            // oh is the same shift at prev, keyed to prev.N.
                            double oh =
                                Math.Sin(
                                    prev.N *
                                        1.3 +
                                    k +
                                    timeMs *
                                        0.01
                                ) *
                                of *
                                0.35;
                            // shc is c1 mixed with white at weight 0.3 and is used for the edge
                            // lines.
                            Color shc =
                                Mix(
                                    c1,
                                    Color.White,
                                    0.3
                                );
                            // A broad band along the ribbon's centre line at 0.22 of alpha, with
                            // of as the width argument.
                            CxSeg(
                                g,
                                c1,
                                alpha *
                                    0.22,
                                of,
                                x +
                                    ax2 *
                                        od,
                                y +
                                    ay *
                                        od,
                                px +
                                    ax2 *
                                        oe,
                                py +
                                    ay *
                                        oe
                            );
                            // Edge line on the +(ax2, ay) side, at centre + of / 2 + og.
                            CxSeg(
                                g,
                                shc,
                                alpha *
                                    0.7,
                                0.5,
                                x +
                                    ax2 *
                                        (od +
                                            of *
                                                0.5 +
                                            og),
                                y +
                                    ay *
                                        (od +
                                            of *
                                                0.5 +
                                            og),
                                px +
                                    ax2 *
                                        (oe +
                                            of *
                                                0.5 +
                                            oh),
                                py +
                                    ay *
                                        (oe +
                                            of *
                                                0.5 +
                                            oh)
                            );
                            // Edge line on the other side, at centre - of / 2 - og, so a positive
                            // og moves the two edges apart together.
                            CxSeg(
                                g,
                                shc,
                                alpha *
                                    0.7,
                                0.5,
                                x +
                                    ax2 *
                                        (od -
                                            of *
                                                0.5 -
                                            og),
                                y +
                                    ay *
                                        (od -
                                            of *
                                                0.5 -
                                            og),
                                px +
                                    ax2 *
                                        (oe -
                                            of *
                                                0.5 -
                                            oh),
                                py +
                                    ay *
                                        (oe -
                                            of *
                                                0.5 -
                                            oh)
                            );
                        }

                        // Every eighth N adds a rising dot near prev.
                        if (
                            prev.N % 8 == 0
                        ) {
                            // sx is a sideways offset along (ax2, ay) of sin(2.3 * N) * 2.5 * amp,
                            // plus a screen-x sway of up to 0.4 * amp on a slow clock (0.003 rad
                            // per ms).
                            double sx =
                                px +
                                ax2 *
                                    Math.Sin(
                                        prev.N *
                                            2.3
                                    ) *
                                    (amp *
                                        2.5) +
                                Math.Sin(
                                    timeMs *
                                            0.003 +
                                        prev.N
                                ) *
                                    (amp *
                                        0.4);
                            // sy subtracts fade * 1.8 * amp, moving the dot toward smaller y,
                            // which is up on screen in GDI+, as the pair fades. With amp 14.725 a
                            // fully faded pair lifts it 26.5 pixels. The clock sway applies to x
                            // only.
                            double sy =
                                py +
                                ay *
                                    Math.Sin(
                                        prev.N *
                                            2.3
                                    ) *
                                    (amp *
                                        2.5) -
                                fade *
                                    (amp *
                                        1.8);
                            // A c2 halo of radius 0.22 * amp at 0.3 of alpha.
                            CxDisc(
                                g,
                                c2,
                                alpha *
                                    0.3,
                                sx,
                                sy,
                                amp *
                                    0.22
                            );
                            // A white core of radius 0.65 whose strength pulses between 0 and
                            // alpha on the clock, offset by N.
                            CxDisc(
                                g,
                                Color.White,
                                alpha *
                                    (0.5 +
                                        0.5 *
                                            Math.Sin(
                                                timeMs *
                                                        0.02 +
                                                    prev.N
                                            )),
                                sx,
                                sy,
                                0.65
                            );
                        }
                    }

                    // As in cmanta, the figure is drawn once, when i == 1, unless noHead is set.
                    if (i != 1 || noHead) {
                        continue;
                    }

                    // Heading is taken from up to seven indices away (clamped to the last index)
                    // toward history[0].
                    Point head =
                        history[0].P;
                    int headX =
                        head.X;
                    head =
                        history[
                            Math.Min(
                                history.Count -
                                    1,
                                7
                            )
                        ].P;
                    // vx is history[0].X minus the sampled X; vy follows the same pattern.
                    double vx =
                        headX -
                        head.X;
                    head =
                        history[0].P;
                    int headY =
                        head.Y;
                    head =
                        history[
                            Math.Min(
                                history.Count -
                                    1,
                                7
                            )
                        ].P;
                    double vy =
                        headY -
                        head.Y;
                    double dirLen =
                        Math.Sqrt(
                            vx * vx +
                                vy * vy
                        );
                    // Below 2 pixels, the code falls back to the vector from history[1] to
                    // history[0].
                    if (dirLen < 2d) {
                        vx = px - x;
                        vy = py - y;
                        dirLen = Math.Sqrt(
                            vx * vx +
                                vy * vy
                        );
                    }

                    dirLen += 0.001;
                    // (ux5, uy3) is forward and (nx3, ny3) is sideways. Each point below is anchor
                    // + s8 * (along * forward + across * sideways).
                    double ux5 = vx / dirLen;
                    double uy3 = vy / dirLen;
                    double nx3 =
                        -uy3;
                    double ny3 = ux5;
                    // s8 matches size and amp, so the figure's scale is tied to Width.
                    double s8 =
                        (Settings.Width *
                            0.45 +
                            5d) *
                            1.55;
                    head =
                        history[0].P;
                    double hx =
                        head.X;
                    head =
                        history[0].P;
                    double hy =
                        head.Y;
                    // retA2 is alpha * 1.5 capped at 1, as in the cmanta head.
                    double retA2 =
                        Math.Min(
                            1d,
                            alpha *
                                1.5
                        );
                    // breathW cycles between 0 and 1 at 0.0065 rad per ms, about a 967 ms period.
                    // It drives the pulsing sizes and strengths below.
                    double breathW =
                        0.5 +
                        0.5 *
                            Math.Sin(
                                timeMs *
                                    0.0065
                            );
                    // jellyR, the along reach of the outline, falls from 1.3 to 1.118 as breathW
                    // goes from 0 to 1.
                    double jellyR =
                        1.3 *
                        (1d -
                            0.14 *
                                breathW);
                    // jellyW, the across half-width, rises from 1.75 to 2.03 over the same range,
                    // so the outline flattens as it widens.
                    double jellyW =
                        1.75 *
                        (1d +
                            0.16 *
                                breathW);
                    // A large faint c1 disc of radius 2.4 * s8, centred slightly ahead at (0.2,
                    // 0).
                    CxDisc(
                        g,
                        c1,
                        retA2 * 0.12,
                        hx +
                            ux5 * s8 * 0.2 +
                            nx3 * s8 * 0d,
                        hy +
                            uy3 * s8 * 0.2 +
                            ny3 * s8 * 0d,
                        s8 * 2.4
                    );
                    // Fourteen steps around a half-ellipse. The angle (r - 0.5) * 3.1416 runs from
                    // -1.5708 to 1.5708 radians, and rim points sit at (jellyR * cos - 0.15,
                    // jellyW * sin). At ra = 0 the point is (-0.15, -jellyW), at 0.5 it is (jellyR
                    // - 0.15, 0), and at 1 it is (-0.15, +jellyW).
                    for (
                        int seg = 0;
                        seg < 14;
                        seg++
                    ) {
                        // With 14 steps, each step spans 1/14 of the angle range.
                        double ra =
                            seg / 14d;
                        double rb =
                            (
                                seg + 1
                            ) /
                                14d;
                        // Dark fan triangle from the hub (-0.15, 0) to two rim points, at 0.75 of
                        // retA2.
                        CxTri(
                            g,
                            Color.FromArgb(
                                12,
                                10,
                                24
                            ),
                            retA2 * 0.75,
                            hx +
                                ux5 * s8 * -0.15 +
                                nx3 * s8 * 0d,
                            hy +
                                uy3 * s8 * -0.15 +
                                ny3 * s8 * 0d,
                            hx +
                                ux5 * s8 * (1d * jellyR * Math.Cos((ra - 0.5) * 3.1416) - 0.15) +
                                nx3 * s8 * (1d * jellyW * Math.Sin((ra - 0.5) * 3.1416)),
                            hy +
                                uy3 * s8 * (1d * jellyR * Math.Cos((ra - 0.5) * 3.1416) - 0.15) +
                                ny3 * s8 * (1d * jellyW * Math.Sin((ra - 0.5) * 3.1416)),
                            hx +
                                ux5 * s8 * (1d * jellyR * Math.Cos((rb - 0.5) * 3.1416) - 0.15) +
                                nx3 * s8 * (1d * jellyW * Math.Sin((rb - 0.5) * 3.1416)),
                            hy +
                                uy3 * s8 * (1d * jellyR * Math.Cos((rb - 0.5) * 3.1416) - 0.15) +
                                ny3 * s8 * (1d * jellyW * Math.Sin((rb - 0.5) * 3.1416))
                        );
                        // c1 tint over the same triangle at 0.16 of retA2.
                        CxTri(
                            g,
                            c1,
                            retA2 * 0.16,
                            hx +
                                ux5 * s8 * -0.15 +
                                nx3 * s8 * 0d,
                            hy +
                                uy3 * s8 * -0.15 +
                                ny3 * s8 * 0d,
                            hx +
                                ux5 * s8 * (1d * jellyR * Math.Cos((ra - 0.5) * 3.1416) - 0.15) +
                                nx3 * s8 * (1d * jellyW * Math.Sin((ra - 0.5) * 3.1416)),
                            hy +
                                uy3 * s8 * (1d * jellyR * Math.Cos((ra - 0.5) * 3.1416) - 0.15) +
                                ny3 * s8 * (1d * jellyW * Math.Sin((ra - 0.5) * 3.1416)),
                            hx +
                                ux5 * s8 * (1d * jellyR * Math.Cos((rb - 0.5) * 3.1416) - 0.15) +
                                nx3 * s8 * (1d * jellyW * Math.Sin((rb - 0.5) * 3.1416)),
                            hy +
                                uy3 * s8 * (1d * jellyR * Math.Cos((rb - 0.5) * 3.1416) - 0.15) +
                                ny3 * s8 * (1d * jellyW * Math.Sin((rb - 0.5) * 3.1416))
                        );
                        // A smaller c2 fan whose rim points are scaled by 0.62 (the -0.15 shift is
                        // not scaled), covering the inner part of the half-ellipse.
                        CxTri(
                            g,
                            c2,
                            retA2 * 0.18,
                            hx +
                                ux5 * s8 * -0.15 +
                                nx3 * s8 * 0d,
                            hy +
                                uy3 * s8 * -0.15 +
                                ny3 * s8 * 0d,
                            hx +
                                ux5 * s8 * (0.62 * jellyR * Math.Cos((ra - 0.5) * 3.1416) - 0.15) +
                                nx3 * s8 * (0.62 * jellyW * Math.Sin((ra - 0.5) * 3.1416)),
                            hy +
                                uy3 * s8 * (0.62 * jellyR * Math.Cos((ra - 0.5) * 3.1416) - 0.15) +
                                ny3 * s8 * (0.62 * jellyW * Math.Sin((ra - 0.5) * 3.1416)),
                            hx +
                                ux5 * s8 * (0.62 * jellyR * Math.Cos((rb - 0.5) * 3.1416) - 0.15) +
                                nx3 * s8 * (0.62 * jellyW * Math.Sin((rb - 0.5) * 3.1416)),
                            hy +
                                uy3 * s8 * (0.62 * jellyR * Math.Cos((rb - 0.5) * 3.1416) - 0.15) +
                                ny3 * s8 * (0.62 * jellyW * Math.Sin((rb - 0.5) * 3.1416))
                        );
                        // c1 outline along the rim step, width argument 1.05.
                        CxNeon(
                            g,
                            c1,
                            retA2,
                            1.05,
                            hx +
                                ux5 * s8 * (1d * jellyR * Math.Cos((ra - 0.5) * 3.1416) - 0.15) +
                                nx3 * s8 * (1d * jellyW * Math.Sin((ra - 0.5) * 3.1416)),
                            hy +
                                uy3 * s8 * (1d * jellyR * Math.Cos((ra - 0.5) * 3.1416) - 0.15) +
                                ny3 * s8 * (1d * jellyW * Math.Sin((ra - 0.5) * 3.1416)),
                            hx +
                                ux5 * s8 * (1d * jellyR * Math.Cos((rb - 0.5) * 3.1416) - 0.15) +
                                nx3 * s8 * (1d * jellyW * Math.Sin((rb - 0.5) * 3.1416)),
                            hy +
                                uy3 * s8 * (1d * jellyR * Math.Cos((rb - 0.5) * 3.1416) - 0.15) +
                                ny3 * s8 * (1d * jellyW * Math.Sin((rb - 0.5) * 3.1416))
                        );
                        // A white line from (0, 0) to the rim point at ra scaled by 0.94. It
                        // starts at the anchor rather than the hub and uses only the ra end of
                        // each step, so the last line reaches the angle where step 13 begins.
                        CxSeg(
                            g,
                            Color.White,
                            retA2 * 0.35,
                            0.42,
                            hx +
                                ux5 * s8 * 0d +
                                nx3 * s8 * 0d,
                            hy +
                                uy3 * s8 * 0d +
                                ny3 * s8 * 0d,
                            hx +
                                ux5 * s8 * (0.94 * jellyR * Math.Cos((ra - 0.5) * 3.1416) - 0.15) +
                                nx3 * s8 * (0.94 * jellyW * Math.Sin((ra - 0.5) * 3.1416)),
                            hy +
                                uy3 * s8 * (0.94 * jellyR * Math.Cos((ra - 0.5) * 3.1416) - 0.15) +
                                ny3 * s8 * (0.94 * jellyW * Math.Sin((ra - 0.5) * 3.1416))
                        );
                    }

                    // An inner rim line at 0.78 of the half-ellipse, in c1 lightened with 0.4
                    // white. As u goes from 0 to 1 it sweeps the same angles as the fan.
                    CxCurve(
                        g,
                        Mix(
                            c1,
                            Color.White,
                            0.4
                        ),
                        retA2 * 0.6,
                        0.55,
                        20,
                        false,
                        delegate(
                            double u
                        ) {
                            return hx +
                                ux5 *
                                    s8 *
                                    (0.78 * jellyR * Math.Cos((u - 0.5) * 3.1416) - 0.15) +
                                nx3 *
                                    s8 *
                                    (0.78 * jellyW * Math.Sin((u - 0.5) * 3.1416));
                        },
                        delegate(
                            double u
                        ) {
                            return hy +
                                uy3 *
                                    s8 *
                                    (0.78 * jellyR * Math.Cos((u - 0.5) * 3.1416) - 0.15) +
                                ny3 *
                                    s8 *
                                    (0.78 * jellyW * Math.Sin((u - 0.5) * 3.1416));
                        }
                    );
                    // The base line across the open side. Across runs from -jellyW at u = 0 to
                    // +jellyW at u = 1. Along dips back from -0.15 by up to 0.16, following |sin(7
                    // * 3.1416 * u)|, which gives seven scallops.
                    CxCurve(
                        g,
                        c1,
                        retA2,
                        0.85,
                        28,
                        false,
                        delegate(
                            double u
                        ) {
                            return hx +
                                ux5 *
                                    s8 *
                                    (-0.15 -
                                        Math.Abs(
                                            Math.Sin(
                                                u *
                                                    3.1416 *
                                                    7d
                                            )
                                        ) *
                                            0.16) +
                                nx3 *
                                    s8 *
                                    (jellyW *
                                        (u -
                                            0.5) *
                                        2d);
                        },
                        delegate(
                            double u
                        ) {
                            return hy +
                                uy3 *
                                    s8 *
                                    (-0.15 -
                                        Math.Abs(
                                            Math.Sin(
                                                u *
                                                    3.1416 *
                                                    7d
                                            )
                                        ) *
                                            0.16) +
                                ny3 *
                                    s8 *
                                    (jellyW *
                                        (u -
                                            0.5) *
                                        2d);
                        }
                    );
                    // Eight c2 dots spaced evenly across the figure, just behind the base at along
                    // -0.3.
                    for (
                        int dot = 0;
                        dot < 8;
                        dot++
                    ) {
                        // alx centres each dot in its eighth: dot 0 gives 0.0625, which is across
                        // -0.875 * jellyW, and dot 7 gives +0.875 * jellyW.
                        double alx =
                            (
                                dot +
                                0.5
                            ) /
                                8d;
                        // Each dot pulses between 0.2 and 1.0 of retA2, phase-shifted by its index
                        // so they flicker in sequence; the radius is a fixed 0.65.
                        CxDisc(
                            g,
                            c2,
                            retA2 *
                                (0.6 +
                                    0.4 *
                                        Math.Sin(
                                            timeMs *
                                                    0.01 +
                                                dot
                                        )),
                            hx +
                                ux5 * s8 *
                                    -0.3 +
                                nx3 * s8 *
                                    (jellyW *
                                        (alx -
                                            0.5) *
                                        2d),
                            hy +
                                uy3 * s8 *
                                    -0.3 +
                                ny3 * s8 *
                                    (jellyW *
                                        (alx -
                                            0.5) *
                                        2d),
                            0.65
                        );
                    }

                    // Four CxEllS marks inside the outline, two per side. The angle argument is
                    // the heading angle from Atan2(uy3, ux5), turned +0.6 radians on the +n side
                    // and -0.6 on the -n side. Both size arguments scale with s8, and the first
                    // grows 10% at full breath. This one sits at (0.495, 0.42).
                    CxEllS(
                        g,
                        c2,
                        retA2 * 0.9,
                        0.65,
                        hx +
                            ux5 * s8 * 0.49500000000000005 +
                            nx3 * s8 * 0.42,
                        hy +
                            uy3 * s8 * 0.49500000000000005 +
                            ny3 * s8 * 0.42,
                        Math.Atan2(
                            uy3,
                            ux5
                        ) + 0.6,
                        s8 *
                            0.24 *
                            (1d +
                                0.1 *
                                    breathW),
                        s8 * 0.15
                    );
                    // Mirror at (0.495, -0.42), with the angle turned the other way.
                    CxEllS(
                        g,
                        c2,
                        retA2 * 0.9,
                        0.65,
                        hx +
                            ux5 * s8 * 0.49500000000000005 +
                            nx3 * s8 * -0.42,
                        hy +
                            uy3 * s8 * 0.49500000000000005 +
                            ny3 * s8 * -0.42,
                        Math.Atan2(
                            uy3,
                            ux5
                        ) + -0.6,
                        s8 *
                            0.24 *
                            (1d +
                                0.1 *
                                    breathW),
                        s8 * 0.15
                    );
                    // Outer pair at (0.225, ±0.75), further to the sides and slightly back.
                    CxEllS(
                        g,
                        c2,
                        retA2 * 0.9,
                        0.65,
                        hx +
                            ux5 * s8 * 0.225 +
                            nx3 * s8 * 0.75,
                        hy +
                            uy3 * s8 * 0.225 +
                            ny3 * s8 * 0.75,
                        Math.Atan2(
                            uy3,
                            ux5
                        ) + 0.6,
                        s8 *
                            0.24 *
                            (1d +
                                0.1 *
                                    breathW),
                        s8 * 0.15
                    );
                    // Mirror of the outer mark at (0.225, -0.75).
                    CxEllS(
                        g,
                        c2,
                        retA2 * 0.9,
                        0.65,
                        hx +
                            ux5 * s8 * 0.225 +
                            nx3 * s8 * -0.75,
                        hy +
                            uy3 * s8 * 0.225 +
                            ny3 * s8 * -0.75,
                        Math.Atan2(
                            uy3,
                            ux5
                        ) + -0.6,
                        s8 *
                            0.24 *
                            (1d +
                                0.1 *
                                    breathW),
                        s8 * 0.15
                    );
                    // Centre glow: a c2 disc of radius 0.55 * s8 at (0.4, 0). Its strength rises
                    // with breathW from 0.21 to 0.35 of retA2.
                    CxDisc(
                        g,
                        c2,
                        retA2 *
                            0.35 *
                            (0.6 +
                                0.4 *
                                    breathW),
                        hx +
                            ux5 * s8 * 0.4 +
                            nx3 * s8 * 0d,
                        hy +
                            uy3 * s8 * 0.4 +
                            ny3 * s8 * 0d,
                        s8 * 0.55
                    );
                    // White centre dot, radius 0.12 * s8, with strength from 0.5 to 1.0 of retA2
                    // as breathW rises.
                    CxDisc(
                        g,
                        Color.White,
                        retA2 *
                            (0.5 +
                                0.5 *
                                    breathW),
                        hx +
                            ux5 * s8 * 0.4 +
                            nx3 * s8 * 0d,
                        hy +
                            uy3 * s8 * 0.4 +
                            ny3 * s8 * 0d,
                        s8 * 0.12
                    );
                    // Expanding ring around (0.2, 0). Its radius grows from 1.9 * s8 to 2.7 * s8
                    // as breathW goes from 0 to 1, while its strength falls from 0.5 of retA2 to
                    // 0, so it is invisible at its largest.
                    CxRing(
                        g,
                        c2,
                        retA2 *
                            0.5 *
                            (1d -
                                breathW),
                        0.55,
                        hx +
                            ux5 * s8 * 0.2 +
                            nx3 * s8 * 0d,
                        hy +
                            uy3 * s8 * 0.2 +
                            ny3 * s8 * 0d,
                        s8 *
                            (1.9 +
                                breathW *
                                    0.8)
                    );
                }
            }
        }
    }
}
