/*
 * Renders the ornate line trails for the overlay form. One method walks the recorded point history
 * from its highest index down to index 1, turns each segment's age into a life fraction, a width
 * and an opacity, and then switches on the trail name to paint that trail's ornaments along the
 * path. Per-frame values are computed once and shared by every segment and the head: the clock,
 * the two cycled colours, and a size derived from Settings.Width. Each of the six trail cases ends
 * by drawing a large head at history[0], but only on the final iteration (i == 1), so the head is
 * painted over all segments. Trail names with no case get only the shared glow pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;

namespace CursorStudioComplete {
  internal sealed partial class Overlay : Form {
    // Ornate line trails: each one draws ornaments along the recorded path and,
    // on the newest segment, a large animated head at the cursor.
    private void DrawTrailList_12(Graphics g, List<PointAge> history) {
      double radBack = TrailBack(Settings.Shape);
      string trail = Settings.Trail;
      // Nothing is drawn for "none", for trails that IsParticleTrail accepts, or when fewer than
      // two points exist, because every step below needs a segment between two history entries.
      if (trail == "none" || IsParticleTrail(trail) || history.Count < 2) return;
      long now = Stopwatch.GetTimestamp();
      // now is a raw Stopwatch tick count used to age points. clock is milliseconds since born and
      // drives every animation phase below, so the animations follow wall time, not frame count.
      double clock = (DateTime.UtcNow - born).TotalMilliseconds;
      // Lifetime in milliseconds grows by 14 per Length step and is scaled per trail by TrailMul.
      // For example, Length 10 gives 120 + 140 = 260 ms before the multiplier.
      double ttl = (120 + Settings.Length * 14) * TrailMul(trail);
      double trOpacity = Settings.TrailOpacity / 100.0, glow = Settings.Glow / 100.0;
      double baseHue = Settings.TrailColor.GetHue();
      double cycPh = (Settings.Cycle ? clock * Settings.ColorSpeed / 900.0 : 0);
      double sp = Settings.ColorSpeed / 100.0, spd = Settings.EffSpeed();
      bool rainbow = trail == "line" || trail == "gradient" || trail == "rainbow" || trail == "wave" || trail == "dash";
      // Both cycled colours are computed once per frame, so every segment and the head share the
      // same cyc and cyc2.
      Color cyc = CycCol(Settings.TrailColor, clock), cyc2 = CycCol(Settings.TrailColor2, clock);
      // Walks from the highest index down to 1, so segments nearer history[0] are painted later
      // and on top. p = history[i] is the far end of the segment; n = history[i − 1] is the end
      // closer to the head and supplies the age.
      for (int i = history.Count - 1; i > 0; i--) {
        PointAge p = history[i], n = history[i - 1];
        // Converts the tick difference to milliseconds through Stopwatch.Frequency.
        double ageMs = (now - n.Time) * 1000.0 / Stopwatch.Frequency;
        // life falls linearly from 1 to 0 over ttl. With ttl 260 ms, a point aged 130 ms has life
        // 0.5. Anything at or past ttl is skipped entirely, so if history[0]'s segment has expired
        // no head is drawn either.
        double life = 1 - ageMs / ttl; if (life <= 0) continue;
        // These pattern filters skip segments by n.N. For "dash", N 0–2 draw and N 3–5 are gaps.
        // For "morse", residues 3 and 5 of each six are skipped, leaving 0, 1, 2 and 4. They run
        // before the glow, so a skipped segment gets no glow either.
        if (trail == "dash" && (n.N / 3) % 2 == 1) continue; // gaps
        if (trail == "echo" && n.N % 4 != 0) continue; // skip
        if (trail == "beads" && n.N % 2 != 0) continue;
        if (trail == "footprints" && n.N % 3 != 0) continue;
        if (trail == "stitch" && n.N % 3 != 0) continue;
        if (trail == "morse" && (n.N % 6 == 3 || n.N % 6 == 5)) continue;
        // Width shrinks with life but never below 0.6 px. Opacity stays at full TrailOpacity until
        // life drops below 1/1.2 ≈ 0.83, then fades linearly. Example: Width 8 at life 0.5 gives w
        // = 4 and op = 0.6 × TrailOpacity/100.
        double w = Math.Max(0.6, Settings.Width * life), op = trOpacity * Math.Min(1.0, life * 1.2);
        double x1 = p.P.X, y1 = p.P.Y, x2 = n.P.X, y2 = n.P.Y;
        Color segCol = cyc;
        // The rainbow hue moves with the clock and steps by 5 per N, so neighbouring segments
        // differ by a fixed offset. The gradient mixes cyc with cyc2 using a weight 1 − life that
        // grows as the segment ages.
        if (trail == "rainbow") segCol = Hsl(clock * sp / 6.0 + n.N * 5, 0.9, 0.62);
        else if (trail == "gradient") segCol = Mix(cyc, cyc2, 1 - life);
        // Shared glow pass for every trail except "comet", skipped when lowDetail is set. It is a
        // wider (2.8 × w + 2) and fainter (0.4 × glow) copy of the segment, drawn before the
        // trail's own strokes.
        if (glow > 0 && trail != "comet" && !lowDetail) Seg(g, segCol, op * glow * 0.4, w * 2.8 + 2, x1, y1, x2, y2);
        // Only the six ornate trail names have cases here. Any other name falls to default and
        // receives just the glow above.
        switch (trail) {
          case "aseraph": {   // Ancient Seraph — wind-haloed arcs with drifting eyes; a six-winged head ringed by orbiting eyes
            // arcP is the trArc entry for index i − 1. Each case compares it with multiples of its
            // size to decide which part of the trail this segment belongs to.
            double arcP = trArc[i - 1];
            // Trail size from Width: Width 10 gives (4.5 + 5) × 1.45 = 13.775 px. Every ornament
            // and the head scale with it.
            double sc3 = (Settings.Width * 0.45 + 5) * 1.45;
            // Direction is measured from the point four entries further along (clamped to the last
            // index) to n, which smooths out jitter. If that span is under 1.5 px, the single
            // segment p→n is used instead.
            double segH = n.P.X - history[Math.Min(history.Count - 1, i + 4)].P.X, segV = n.P.Y - history[Math.Min(history.Count - 1, i + 4)].P.Y, mag2 = Math.Sqrt(segH * segH + segV * segV);
            if (mag2 < 1.5) { segH = n.P.X - p.P.X; segV = n.P.Y - p.P.Y; mag2 = Math.Sqrt(segH * segH + segV * segV); }
            // Adding 0.001 keeps the division finite when both points coincide, giving a zero
            // direction rather than NaN. (prX, prY) is the direction turned a quarter turn and is
            // used for sideways offsets. op3 = 1 − op grows as the segment fades, so drift and
            // ring growth increase toward the faded end.
            mag2 += 0.001; double awx = segH / mag2, awy = segV / mag2, prX = -awy, prY = awx, op3 = 1 - op;
            // Ornaments start only beyond 1.5 sizes, which keeps the area behind the head clear.
            // ar then ramps from 0 to 1 over one more size (with size 13.775, from arcP 20.7 to
            // 34.4), so ornaments fade in instead of popping.
            if (arcP > sc3 * 1.5) {
              double ar = Math.Min(1, (arcP - sc3 * 1.5) / sc3), f5 = op * ar;
              CxSeg(g, cyc, f5 * 0.15, sc3 * 0.5 * (0.3 + op), x1, y1, x2, y2);   // wind halo
              CxSeg(g, Color.White, f5 * 0.8, 0.5, x1, y1, x2, y2);
              // One segment in seven (N % 7 == 3) carries a drifting eye. Its side offset sin(N ×
              // 2.3) is fixed per N. Both the sideways spread and the downward drift (screen y
              // grows downward) scale with op3, so older eyes wander farther.
              if (n.N % 7 == 3) {
                double wx = x2 + prX * Math.Sin(n.N * 2.3) * sc3 * 2 * op3, wy = y2 + prY * Math.Sin(n.N * 2.3) * sc3 * 2 * op3 + op3 * sc3 * 1.8;
                // Each eye rotates with the clock from a starting phase of N, so neighbouring eyes
                // turn out of step. cs and sn give the axis for the white streak across the eye.
                double ang = clock * 0.003 + n.N, cs = Math.Cos(ang), sn = Math.Sin(ang);
                CxEllF(g, cyc, f5 * 0.35, wx, wy, ang, sc3 * 0.45, sc3 * 0.14);
                CxEllS(g, cyc, f5, 0.5, wx, wy, ang, sc3 * 0.45, sc3 * 0.14);
                CxSeg(g, Color.White, f5 * 0.8, 0.35, wx - cs * sc3 * 0.5, wy - sn * sc3 * 0.5, wx + cs * sc3 * 0.45, wy + sn * sc3 * 0.45);
              }
              // Every twelfth segment (N % 12 == 6) gets two concentric rings whose radii grow
              // with op3, so they widen as they fade.
              if (n.N % 12 == 6) {
                CxRing(g, cyc2, f5 * 0.7, 0.55, x2, y2, sc3 * (0.4 + op3 * 1.6));
                CxRing(g, cyc, f5 * 0.4, 0.42, x2, y2, sc3 * (0.6 + op3 * 2.2));
              }
              // Every fifteenth segment places an eye 0.9 sizes to one side of the path, with its
              // white rotated to the local direction.
              if (n.N % 15 == 0) {
                double pcX = x2 + prX * sc3 * 0.9, pcY = y2 + prY * sc3 * 0.9;
                CxEllF(g, Color.White, f5 * 0.8, pcX, pcY, Math.Atan2(awy, awx), sc3 * 0.3, sc3 * 0.15);
                CxDisc(g, cyc, f5, pcX, pcY, sc3 * 0.1);
                CxDisc(g, Color.FromArgb(12, 10, 24), f5, pcX, pcY, sc3 * 0.045 + 0.1);    // pupil punched out
              }
            }
            // The head is drawn only on the final iteration (i == 1) and not when noHead is set.
            // Otherwise break ends this segment's drawing here.
            if (i != 1 || noHead) break;
            // The head heading runs from history[7] (or the last entry, if there are fewer) to
            // history[0]. Under 2 px of travel it falls back to the last segment p→n. The 0.001
            // below avoids dividing by zero when the cursor is still.
            double avx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X, avy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
            double am = Math.Sqrt(avx * avx + avy * avy); if (am < 2) { avx = x2 - x1; avy = y2 - y1; am = Math.Sqrt(avx * avx + avy * avy); }
            am += 0.001;
            double headUx = avx / am, headUy = avy / am;
            double headNx = -headUy, headNy = headUx;
            double hs = (Settings.Width * 0.45 + 5) * 1.45;
            // gh oscillates between 0 and 1 about every 838 ms (2π / 0.0075) and makes the wings
            // flap by up to 0.18 rad. spin turns the orbit rings and the polygons.
            double gh = 0.5 + 0.5 * Math.Sin(clock * 0.0075);
            double hcx = history[0].P.X, hcy = history[0].P.Y;
            double fade = Math.Min(1, op * 1.5);
            double spin = clock * 0.0018;
            // six wings of seven feathers: near pair, long middle pair, short rear pair
            double[] wingOff = { 0.55, 1.6, 2.6 }, wingLen = { 2.6, 3.2, 2.2 };
            for (int wi = 0; wi < 6; wi++) {
              // Even wi goes to one side and odd wi to the other, so wings 0/1, 2/3 and 4/5 mirror
              // each other about the heading.
              double side = wi % 2 == 0 ? 1 : -1, root = Math.Atan2(headUy, headUx) + side * (wingOff[wi / 2] + 0.18 * gh);
              for (int k = 0; k < 7; k++) {
                // q runs 0..1 across the seven feathers, fanning them over 0.9 rad. Length peaks
                // where 0.4 + q × 2.4 = π/2, at q ≈ 0.49, where the factor is 1. So the
                // middle-pair feathers reach about 3.2 head sizes.
                double q = k / 6.0, fa = root + side * (q - 0.5) * 0.9, len = hs * wingLen[wi / 2] * (0.6 + 0.4 * Math.Sin(0.4 + q * 2.4));
                // Each feather starts 0.75 head sizes out from the centre. (fnx, fny) is its side
                // direction, used to bow the vane out by 0.18 head sizes at mid-length.
                double fc = Math.Cos(fa), fs = Math.Sin(fa), fnx = -fs, fny = fc, r0 = hs * 0.75;
                double bx = hcx + fc * r0, by = hcy + fs * r0, tx = bx + fc * len, ty = by + fs * len;
                double mx = bx + fc * len * 0.5, my = by + fs * len * 0.5, vw = hs * 0.18;
                // Two faint triangles fill the vane halves, then come the outline strokes, a white
                // quill from base to tip, and a cyc2 dot at the tip.
                CxTri(g, cyc, fade * 0.2, bx, by, mx + fnx * vw, my + fny * vw, tx, ty);
                CxTri(g, cyc, fade * 0.12, bx, by, mx - fnx * vw, my - fny * vw, tx, ty);
                CxSeg(g, cyc, fade * 0.9, 0.55, mx + fnx * vw, my + fny * vw, tx, ty);
                CxSeg(g, cyc, fade * 0.9, 0.55, bx, by, mx + fnx * vw, my + fny * vw);
                CxSeg(g, Color.White, fade * 0.45, 0.35, bx, by, tx, ty);
                CxDisc(g, cyc2, fade * 0.8, tx, ty, 0.55);
              }
            }
            // two crossed orbit rings, each carrying eight eyes that run in opposite directions
            for (int o = 0; o < 2; o++) {
              // The second ring is tilted a further 1.5708 rad (a quarter turn) so it crosses the
              // first, and dir makes its eyes run the opposite way.
              double tilt = spin + o * 1.5708, dir = o == 0 ? 1 : -1;
              CxEllS(g, cyc2, fade * 0.8, 0.7, hcx, hcy, tilt, hs * 2, hs * 0.62);
              for (int k = 0; k < 8; k++) {
                // 0.7854 is π/4, spacing the eight eyes evenly around the ring.
                double oa = k * 0.7854 + clock * 0.002 * dir, ct = Math.Cos(tilt), st = Math.Sin(tilt);
                // Each eye lies on an ellipse with the same centre, tilt and half-axes (2 and 0.62
                // head sizes) that were passed to CxEllS for the ring.
                double ex = hcx + ct * Math.Cos(oa) * hs * 2 - st * Math.Sin(oa) * hs * 0.62, ey = hcy + st * Math.Cos(oa) * hs * 2 + ct * Math.Sin(oa) * hs * 0.62;
                CxEllF(g, Color.White, fade * 0.9, ex, ey, 0, hs * 0.12, hs * 0.08);
                CxDisc(g, cyc, fade, ex, ey, hs * 0.05 + 0.12);
              }
            }
            // A soft halo and a ring at 0.75 sizes, the radius where the feathers start. Then two
            // polygon outlines, given counts 6 and 3, turn in opposite directions (−spin and 1.5 ×
            // spin).
            CxDisc(g, cyc, fade * 0.15, hcx, hcy, hs * 1.3);
            CxRing(g, cyc, fade, 0.85, hcx, hcy, hs * 0.75);
            CxNeonPoly(g, cyc2, fade * 0.7, 0.55, hcx, hcy, 6, hs * 0.68, -spin);
            CxNeonPoly(g, cyc, fade * 0.6, 0.5, hcx, hcy, 3, hs * 0.6, spin * 1.5);
            // central eye
            CxEllF(g, Mix(cyc2, Color.White, 0.7), fade, hcx, hcy, Math.Atan2(headUy, headUx), hs * 0.45, hs * 0.28);
            CxRing(g, cyc, fade, 0.65, hcx + headUx * hs * 0.08, hcy + headUy * hs * 0.08, hs * 0.2);
            CxDisc(g, cyc, fade * 0.8, hcx + headUx * hs * 0.08, hcy + headUy * hs * 0.08, hs * 0.16);
            CxDisc(g, Color.FromArgb(12, 10, 24), fade, hcx + headUx * hs * 0.1, hcy + headUy * hs * 0.1, hs * 0.08);
            CxDisc(g, Color.White, fade, hcx + headUx * hs * 0.04 - headNx * hs * 0.06, hcy + headUy * hs * 0.04 - headNy * hs * 0.06, hs * 0.035 + 0.12);
            break; }
          case "aufo": {      // Luminous UFO — rainbow streak with rings and sparkles; the head is a domed saucer with a tractor beam
            double arcP = trArc[i - 1];
            double sc3 = (Settings.Width * 0.45 + 5) * 1.45;
            double segH = n.P.X - history[Math.Min(history.Count - 1, i + 4)].P.X, segV = n.P.Y - history[Math.Min(history.Count - 1, i + 4)].P.Y, mag2 = Math.Sqrt(segH * segH + segV * segV);
            if (mag2 < 1.5) { segH = n.P.X - p.P.X; segV = n.P.Y - p.P.Y; mag2 = Math.Sqrt(segH * segH + segV * segV); }
            mag2 += 0.001; double awx = segH / mag2, awy = segV / mag2, prX = -awy, prY = awx, op3 = 1 - op;
            // The rainbow streak starts beyond 1.8 sizes and fades in over one more size.
            if (arcP > sc3 * 1.8) {
              double ar = Math.Min(1, (arcP - sc3 * 1.8) / sc3), f5 = op * ar;
              // The hue moves with the clock and steps by 7 per N, so the streak shows a band of
              // colours that scrolls over time.
              Color col5 = Hsv(clock * 0.12 + n.N * 7, 0.8, 1);
              // A wide soft stroke that thickens with op3, under a thin bright core.
              CxSeg(g, col5, f5 * 0.18, sc3 * (0.3 + 0.5 * op3), x1, y1, x2, y2);
              CxSeg(g, col5, f5, 0.63, x1, y1, x2, y2);
              // Every fifth segment gets a ring turned crosswise to the path (+1.5708 rad) that
              // swells as it fades.
              if (n.N % 5 == 0) CxEllS(g, cyc, f5 * 0.7, 0.55, x2, y2, Math.Atan2(awy, awx) + 1.5708, sc3 * (0.45 + op3 * 1.4), sc3 * (0.16 + op3 * 0.5));
              // Sparkles on N % 4 == 2 alternate colour: N % 8 == 2 (N = 2, 10, …) uses cyc2 and
              // the rest (N = 6, 14, …) use white. They twinkle with the clock and sit at a fixed
              // sideways offset per N.
              if (n.N % 4 == 2) CxStar4(g, n.N % 8 == 2 ? cyc2 : Color.White, f5 * (0.5 + 0.5 * Math.Sin(clock * 0.02 + n.N)), x2 + prX * Math.Sin(n.N * 2.7) * sc3 * 1.6, y2 + prY * Math.Sin(n.N * 2.7) * sc3 * 1.6, 2.1, 0.785);
            }
            if (i != 1 || noHead) break;
            // The heading is estimated as for the seraph head, but here it only bends the feelers.
            // The hull, lights, dome and beam use screen axes and stay level.
            double avx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X, avy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
            double am = Math.Sqrt(avx * avx + avy * avy); if (am < 2) { avx = x2 - x1; avy = y2 - y1; am = Math.Sqrt(avx * avx + avy * avy); }
            am += 0.001;
            double hzux = avx / am, hzuy = avy / am;
            double hzs = (Settings.Width * 0.45 + 5) * 1.45;
            double hcx = history[0].P.X, hzcy = history[0].P.Y;
            double fade = Math.Min(1, op * 1.5);
            // Saucer size parameters: width 2.1 and height 0.55 head sizes, used by the hull
            // ellipses, the beam and the lights.
            double discW = hzs * 2.1, uh = hzs * 0.55;
            // tractor beam pulses on for part of each cycle, lifting sparks toward the saucer
            double beamPh = clock * 0.0007 % 1;
            if (beamPh < 0.4) {
              double beam = Math.Sin(beamPh / 0.4 * 3.1416);
              // The two triangles form a trapezoid that widens from 0.7 saucer widths just under
              // the hull to 1.6 widths at 4.2 sizes below the centre, always pointing straight
              // down the screen.
              CxTri(g, cyc2, fade * 0.18 * beam, hcx - discW * 0.35, hzcy + uh * 0.6, hcx + discW * 0.35, hzcy + uh * 0.6, hcx + discW * 0.8, hzcy + hzs * 4.2);
              CxTri(g, cyc2, fade * 0.18 * beam, hcx - discW * 0.35, hzcy + uh * 0.6, hcx - discW * 0.8, hzcy + hzs * 4.2, hcx + discW * 0.8, hzcy + hzs * 4.2);
              for (int k = 0; k < 6; k++) {
                // Each of the six sparks runs lift from 0 to 1 over 500 ms, staggered by 0.17. A
                // spark starts at the beam's base, rises 3.4 sizes and fades as lift nears 1. Its
                // spread narrows from 1.5 to 0.7 saucer widths.
                double lift = (clock * 0.002 + k * 0.17) % 1;
                CxDisc(g, Color.White, fade * beam * (1 - lift), hcx + (Hh(k, 3) - 0.5) * discW * (0.7 + 0.8 * (1 - lift)), hzcy + hzs * 4.2 - lift * hzs * 3.4, 0.55);
              }
            }
            // six dangling feelers under the hull
            for (int utk = 0; utk < 6; utk++) {
              // utk − 2.5 runs from −2.5 to 2.5, spacing six feelers symmetrically across 0.9
              // saucer widths under the hull.
              double utx0 = hcx + (utk - 2.5) * discW * 0.18;
              // Each feeler sways with the clock and leans back against the heading by 0.8 sizes
              // at its tip. Odd feelers hang 1.8 sizes and even ones 1.4.
              CxCurve(g, cyc2, fade * 0.85, 0.65, 10, false,
                t => utx0 + Math.Sin(t * 4 + clock * 0.008 + utk) * hzs * 0.25 - hzux * hzs * 0.8 * t,
                t => hzcy + uh * 0.5 + t * hzs * (1.4 + utk % 2 * 0.4) - hzuy * hzs * 0.8 * t);
              // The end dot repeats the curve formulas at t = 1, so both must change together.
              CxDisc(g, cyc2, fade, utx0 + Math.Sin(4 + clock * 0.008 + utk) * hzs * 0.25 - hzux * hzs * 0.8, hzcy + uh * 0.5 + hzs * (1.4 + utk % 2 * 0.4) - hzuy * hzs * 0.8, 0.5);
            }
            // hull, rim and running lights
            CxEllF(g, Color.FromArgb(12, 10, 24), fade, hcx, hzcy, 0, discW, uh);
            CxTri(g, cyc, fade * 0.12, hcx - discW, hzcy, hcx + discW, hzcy, hcx, hzcy + uh);
            CxEllS(g, cyc, fade, 0.85, hcx, hzcy, 0, discW, uh);
            CxEllS(g, cyc, fade * 0.5, 0.5, hcx, hzcy + uh * 0.15, 0, discW * 0.7, uh * 0.5);
            // Twelve lights 0.5236 rad (30°) apart circle the rim. Only those with sin(la) > −0.2
            // are drawn: the lower part of the rim on screen plus a small margin. As they circle,
            // lights appear to pass behind the hull.
            for (int k = 0; k < 12; k++) {
              double la = k * 0.5236 + clock * 0.004;
              if (Math.Sin(la) > -0.2) {
                double lx = hcx + Math.Cos(la) * discW * 0.86, ly = hzcy + Math.Sin(la) * uh * 0.7;
                // Each light's hue is 30 per index plus a clock drift, so the colours circle too.
                Color lc = Hsv(k * 30 + clock * 0.2, 0.7, 1);
                CxDisc(g, lc, fade * 0.3, lx, ly, hzs * 0.2);
                CxDisc(g, lc, fade, lx, ly, hzs * 0.08 + 0.2);
              }
            }
            // dome with its pilot
            double udx = hcx, udy = hzcy - uh * 0.5;
            CxEllF(g, cyc2, fade * 0.2, udx, udy, 0, hzs * 0.9, hzs * 0.8);
            // t from 0 to 1 sweeps angles π to 2π, where sine is negative, so this traces only the
            // upper half of the dome outline.
            CxCurve(g, cyc2, fade, 0.7, 16, false, t => udx + Math.Cos(Math.PI + t * Math.PI) * hzs * 0.9, t => udy + Math.Sin(Math.PI + t * Math.PI) * hzs * 0.8);
            CxEllF(g, cyc, fade * 0.9, udx, udy - hzs * 0.15, 0, hzs * 0.42, hzs * 0.4);
            // Two dark pilot eyes are tilted ±0.3 rad, followed by white highlights and three wavy
            // strands hanging below.
            CxEllF(g, Color.FromArgb(12, 10, 24), fade, udx - hzs * 0.16, udy - hzs * 0.2, -0.3, hzs * 0.12, hzs * 0.17);
            CxEllF(g, Color.FromArgb(12, 10, 24), fade, udx + hzs * 0.16, udy - hzs * 0.2, 0.3, hzs * 0.12, hzs * 0.17);
            CxDisc(g, Color.White, fade, udx - hzs * 0.13, udy - hzs * 0.26, hzs * 0.04 + 0.12);
            CxDisc(g, Color.White, fade, udx + hzs * 0.19, udy - hzs * 0.26, hzs * 0.04 + 0.12);
            for (int uat = 0; uat < 3; uat++) {
              double uax = udx + (uat - 1) * hzs * 0.2;
              CxCurve(g, cyc, fade * 0.9, 0.5, 6, false, t => uax + Math.Sin(t * 3 + clock * 0.006 + uat) * hzs * 0.05, t => udy + hzs * 0.1 + t * hzs * 0.3);
            }
            // A short white arc from 3.6 to 4.5 rad on the dome's upper left forms a glint.
            CxCurve(g, Color.White, fade * 0.4, 0.5, 8, false, t => udx + Math.Cos(3.6 + t * 0.9) * hzs * 0.72, t => udy + Math.Sin(3.6 + t * 0.9) * hzs * 0.64);
            break; }
          case "atrilo": {    // Golden Triloom — a tapering neon tube with barbed ribs that opens into a chute of fins and arrowheads; the head is a winged craft
            double arcP = trArc[i - 1];
            double czs = (Settings.Width * 0.45 + 5) * 1.45;
            double segH = n.P.X - history[Math.Min(history.Count - 1, i + 4)].P.X, segV = n.P.Y - history[Math.Min(history.Count - 1, i + 4)].P.Y, mag2 = Math.Sqrt(segH * segH + segV * segV);
            if (mag2 < 1.5) { segH = n.P.X - p.P.X; segV = n.P.Y - p.P.Y; mag2 = Math.Sqrt(segH * segH + segV * segV); }
            // (czux, czuy) points along the path toward n, and (cznx, czny) points across it.
            mag2 += 0.001; double czux = segH / mag2, czuy = segV / mag2, cznx = -czuy, czny = czux;
            // arcN is the trArc entry for index i, the segment's far end, used with arcP to find
            // where the tube ends.
            double arcN = trArc[i];
            // The tube spans trArc values from 0.9 to 6.2 sizes; with size 13.775 that is about
            // 12.4 to 85.4.
            double tubeEnd = czs * 6.2, fA = Math.Min(1, op * 1.3);
            if (arcP > czs * 0.9 && arcP < tubeEnd) {
              // tq is 0 at the tube's start and 1 at its end. The half-width tw narrows from one
              // size to 0.3 sizes and is 0.65 sizes midway.
              double tq = (arcP - czs * 0.9) / (tubeEnd - czs * 0.9), tw = czs * 1 * (1 - 0.7 * tq);
              // Layers: a wide faint glow, a dark body and a thin centre line, then neon walls at
              // ±0.95 tw and inner lines at ±0.28 tw.
              CxSeg(g, cyc, fA * 0.12, tw * 2.4, x1, y1, x2, y2);
              CxSeg(g, Color.FromArgb(12, 10, 24), fA * 0.9, tw * 1.9, x1, y1, x2, y2);
              CxSeg(g, cyc, fA * 0.3, tw * 0.55, x1, y1, x2, y2);
              CxNeon(g, cyc, fA, 0.75, x1 + cznx * tw * 0.95, y1 + czny * tw * 0.95, x2 + cznx * tw * 0.95, y2 + czny * tw * 0.95);
              CxNeon(g, cyc, fA, 0.75, x1 - cznx * tw * 0.95, y1 - czny * tw * 0.95, x2 - cznx * tw * 0.95, y2 - czny * tw * 0.95);
              CxNeon(g, cyc, fA, 0.5, x1 + cznx * tw * 0.28, y1 + czny * tw * 0.28, x2 + cznx * tw * 0.28, y2 + czny * tw * 0.28);
              CxNeon(g, cyc, fA, 0.5, x1 - cznx * tw * 0.28, y1 - czny * tw * 0.28, x2 - cznx * tw * 0.28, y2 - czny * tw * 0.28);
              // Even-N segments get a rib on each side from the inner line to the wall, slanting
              // back by 0.18 tw. A barb continues farther out and back, and a cross bar and centre
              // dot are added.
              if (n.N % 2 == 0) {
                for (int k = -1; k <= 1; k += 2) {     // barbed ribs
                  CxSeg(g, cyc, fA, 0.63, x2 + cznx * k * tw * 0.28, y2 + czny * k * tw * 0.28, x2 + cznx * k * tw * 0.95 - czux * tw * 0.18, y2 + czny * k * tw * 0.95 - czuy * tw * 0.18);
                  CxNeon(g, cyc2, fA, 0.5, x2 + cznx * k * tw * 0.95 - czux * tw * 0.18, y2 + czny * k * tw * 0.95 - czuy * tw * 0.18, x2 + cznx * k * tw * 1.2 - czux * tw * 0.5, y2 + czny * k * tw * 1.2 - czuy * tw * 0.5);
                }
                CxSeg(g, Mix(cyc, Color.White, 0.4), fA * 0.8, 0.5, x2 - cznx * tw * 0.26, y2 - czny * tw * 0.26, x2 + cznx * tw * 0.26, y2 + czny * tw * 0.26);
                CxDisc(g, cyc2, fA, x2, y2, tw * 0.06 + 0.2);
              }
              // The mouth is drawn on the segment whose two trArc values straddle tubeEnd, placed
              // 0.3 sizes back from n.
              if (arcN >= tubeEnd && arcP < tubeEnd) {   // the tube's mouth
                double tpx = x2 - czux * czs * 0.3, tpy = y2 - czuy * czs * 0.3;
                // A full loop 0.9 sizes across the path but only 0.2 along it, so the opening is
                // seen nearly edge-on. The triangle after it points away from n.
                CxCurve(g, cyc, fA, 0.75, 14, false,
                  t => tpx + cznx * Math.Cos(t * 6.2832) * czs * 0.9 - czux * Math.Sin(t * 6.2832) * czs * 0.2,
                  t => tpy + czny * Math.Cos(t * 6.2832) * czs * 0.9 - czuy * Math.Sin(t * 6.2832) * czs * 0.2);
                CxNeonTri(g, cyc2, fA, 0.5, tpx - czux * czs * 0.45 + cznx * czs * 0.1, tpy - czuy * czs * 0.45 + czny * czs * 0.1, tpx - czux * czs * 0.45 - cznx * czs * 0.1, tpy - czuy * czs * 0.45 - czny * czs * 0.1, tpx - czux * czs * 1, tpy - czuy * czs * 1);
              }
            }
            // Past the tube the path becomes a thin line. Arrowheads every fourth N point along
            // the path toward n, fins appear every even N, and a twinkling dot every tenth.
            if (arcP >= tubeEnd) CxSeg(g, cyc, op * 0.3, 0.5, x1, y1, x2, y2);
            if (arcP >= tubeEnd && n.N % 4 == 0) CxNeonTri(g, cyc2, op * 0.7, 0.42, x2 + cznx * czs * 0.18, y2 + czny * czs * 0.18, x2 - cznx * czs * 0.18, y2 - czny * czs * 0.18, x2 + czux * czs * 0.3, y2 + czuy * czs * 0.3);
            if (arcP >= tubeEnd && n.N % 2 == 0) {
              for (int k = -1; k <= 1; k += 2) {     // fins
                // Each fin starts half a size to one side and angles outward and back.
                double fx0 = x2 + cznx * k * czs * 0.5, fy0 = y2 + czny * k * czs * 0.5;
                // Each fin is drawn twice, a wide faint stroke under a thin bright one, to give it
                // a glow.
                CxSeg(g, cyc, op * 0.15, 1.9, fx0, fy0, fx0 + cznx * k * czs * 0.25 - czux * czs * 0.3, fy0 + czny * k * czs * 0.25 - czuy * czs * 0.3);
                CxSeg(g, cyc, op, 0.63, fx0, fy0, fx0 + cznx * k * czs * 0.25 - czux * czs * 0.3, fy0 + czny * k * czs * 0.25 - czuy * czs * 0.3);
              }
              // N % 10 == 0 implies N is even, so this test inside the even branch still reaches
              // every tenth N.
              if (n.N % 10 == 0) CxDisc(g, cyc2, op * (0.5 + 0.5 * Math.Sin(clock * 0.02 + n.N)), x2, y2, 0.55);
            }
            if (i != 1 || noHead) break;
            double avx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X, avy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
            double am = Math.Sqrt(avx * avx + avy * avy); if (am < 2) { avx = x2 - x1; avy = y2 - y1; am = Math.Sqrt(avx * avx + avy * avy); }
            am += 0.001;
            double hzux = avx / am, hzuy = avy / am, hznx = -hzuy, hzny = hzux;
            double hzs = (Settings.Width * 0.45 + 5) * 1.45;
            double hzcx = history[0].P.X, hzcy = history[0].P.Y;
            double fade = Math.Min(1, op * 1.5);
            // head-local frame: a along the heading, b across it, both in head sizes
            double Hx(double a, double b) { return hzcx + hzux * hzs * a + hznx * hzs * b; }
            double Hy(double a, double b) { return hzcy + hzuy * hzs * a + hzny * hzs * b; }
            // The hull is centred 0.4 sizes behind the head point. The outline curve traces an
            // ellipse 0.8 sizes along and 1.1 across at the same centre, so it turns with the
            // heading.
            CxEllF(g, Color.FromArgb(12, 10, 24), fade, Hx(-0.4, 0), Hy(-0.4, 0), Math.Atan2(hzuy, hzux), hzs * 0.8, hzs * 1.1);
            CxCurve(g, cyc, fade, 0.85, 18, false, t => Hx(-0.4 + Math.Cos(t * 6.2832) * 0.8, Math.Sin(t * 6.2832) * 1.1), t => Hy(-0.4 + Math.Cos(t * 6.2832) * 0.8, Math.Sin(t * 6.2832) * 1.1));
            for (int sd = 1; sd >= -1; sd -= 2) {   // one wing per side
              // The wing edge runs from (0.2, 0.35) back to (−1.1, 0.8) with a sine bulge of 0.2
              // in between. It is stroked wide and faint, then thin and bright, and sd mirrors it
              // to the other side.
              CxCurve(g, cyc, fade * 0.3, 1.9, 10, false, t => Hx(0.2 - t * 1.3, sd * (0.35 + t * 0.45 + Math.Sin(t * Math.PI) * 0.2)), t => Hy(0.2 - t * 1.3, sd * (0.35 + t * 0.45 + Math.Sin(t * Math.PI) * 0.2)));
              CxCurve(g, cyc, fade, 0.7, 10, false, t => Hx(0.2 - t * 1.3, sd * (0.35 + t * 0.45 + Math.Sin(t * Math.PI) * 0.2)), t => Hy(0.2 - t * 1.3, sd * (0.35 + t * 0.45 + Math.Sin(t * Math.PI) * 0.2)));
              // A strut, then an engine pod at (−0.35, ±0.55) with glow and ring, then a white
              // chord with the same endpoints as the wing curve.
              CxCurve(g, cyc2, fade, 0.75, 8, false, t => Hx(-0.1 - t * 0.7, sd * (0.3 + t * 0.3)), t => Hy(-0.1 - t * 0.7, sd * (0.3 + t * 0.3)));
              CxDisc(g, cyc2, fade * 0.25, Hx(-0.35, sd * 0.55), Hy(-0.35, sd * 0.55), hzs * 0.25);
              CxCurve(g, cyc, fade * 0.8, 0.5, 10, false, t => Hx(-0.35 + Math.Cos(t * 6.2832) * 0.3, sd * 0.55 + Math.Sin(t * 6.2832) * 0.3), t => Hy(-0.35 + Math.Cos(t * 6.2832) * 0.3, sd * 0.55 + Math.Sin(t * 6.2832) * 0.3));
              CxSeg(g, Color.White, fade * 0.35, 0.35, Hx(0.2, sd * 0.35), Hy(0.2, sd * 0.35), Hx(-1.1, sd * 0.8), Hy(-1.1, sd * 0.8));
            }
            // canopy and hull stripes
            CxEllF(g, cyc, fade * 0.3, Hx(-0.15, 0), Hy(-0.15, 0), Math.Atan2(hzuy, hzux), hzs * 0.55, hzs * 0.28);
            CxEllS(g, cyc2, fade, 0.65, Hx(-0.15, 0), Hy(-0.15, 0), Math.Atan2(hzuy, hzux), hzs * 0.55, hzs * 0.28);
            CxSeg(g, cyc2, fade * 0.6, 0.42, Hx(-0.35, 0.25), Hy(-0.35, 0.25), Hx(-0.35, -0.25), Hy(-0.35, -0.25));
            CxSeg(g, cyc2, fade * 0.6, 0.42, Hx(-0.6, 0.2), Hy(-0.6, 0.2), Hx(-0.6, -0.2), Hy(-0.6, -0.2));
            break; }
          case "anaut": {     // Aurora Nautilus — a fanning bundle of aurora strands, then rising bubbles and tiny shells; the head is a spiral shell with a tentacle hood
            double arcP = trArc[i - 1];
            double czs = (Settings.Width * 0.45 + 5) * 1.45;
            double segH = n.P.X - history[Math.Min(history.Count - 1, i + 4)].P.X, segV = n.P.Y - history[Math.Min(history.Count - 1, i + 4)].P.Y, mag2 = Math.Sqrt(segH * segH + segV * segV);
            if (mag2 < 1.5) { segH = n.P.X - p.P.X; segV = n.P.Y - p.P.Y; mag2 = Math.Sqrt(segH * segH + segV * segV); }
            mag2 += 0.001; double awx = segH / mag2, awy = segV / mag2, prX = -awy, prY = awx, op3 = 1 - op;
            // Aurora strands occupy trArc values between 0.7 and 4.2 sizes. ar fades them in over
            // the first size, and spread rises 0→1 across the 3.5-size span.
            if (arcP > czs * 0.7 && arcP < czs * 4.2) {
              double ar = Math.Min(1, (arcP - czs * 0.7) / czs), f5 = Math.Min(1, op * 1.3) * ar, spread = (arcP - czs * 0.7) / (czs * 3.5);
              for (int k = 0; k < 12; k++) {
                // The twelve strands sit at (k − 5.5) × 0.085 sizes, about ±0.47 sizes at spread
                // 0, widening to 3.4 times that at spread 1. A wave that also grows with spread is
                // added on top.
                double offO = (k - 5.5) * czs * 0.085 * (1 + spread * 2.4) + Math.Sin(n.N * 0.6 - clock * 0.012 + k * 0.7) * czs * 0.18 * spread;
                // offO uses n.N and offC uses p.N. The start of a strand on the next segment drawn
                // therefore uses the same N as its end here, and the wave term lines up between
                // segments.
                double offC = (k - 5.5) * czs * 0.085 * (1 + spread * 2.4) + Math.Sin(p.N * 0.6 - clock * 0.012 + k * 0.7) * czs * 0.18 * spread;
                CxSeg(g, cyc, f5 * 0.15, 2.1, x1 + prX * offC, y1 + prY * offC, x2 + prX * offO, y2 + prY * offO);
                // Odd strands use an even mix of both colours. Strand opacity drops by up to 40 %
                // toward the wide end.
                CxSeg(g, k % 2 == 0 ? cyc : Mix(cyc, cyc2, 0.5), f5 * (1 - spread * 0.4), 0.75, x1 + prX * offC, y1 + prY * offC, x2 + prX * offO, y2 + prY * offO);
              }
            }
            // Beyond 4.2 sizes the trail is a thin line with bubbles and small shells.
            if (arcP >= czs * 4.2) {
              if (n.N % 4 == 0) {     // bubbles rising off the tail
                // rise equals op3, so a bubble drifts up (negative y) by up to 2.4 sizes and grows
                // as its segment fades.
                double rise = op3;
                CxRing(g, Color.White, op * 0.7, 0.42, x2 + prX * Math.Sin(n.N * 1.9) * czs * 1.2, y2 + prY * Math.Sin(n.N * 1.9) * czs * 1.2 - rise * czs * 2.4, czs * (0.1 + 0.18 * Hh(n.N, 2)) * (1 + rise));
              }
              // One segment in thirteen (N % 13 == 6) carries a tiny spiral shell that spins with
              // the clock.
              if (n.N % 13 == 6) {    // small drifting shell
                double nsx = x2 + prX * czs * 1.3 * Math.Sin(n.N), nsy = y2 + prY * czs * 1.3 * Math.Sin(n.N), nsr = clock * 0.002 + n.N;
                // t × 12.566 (4π) gives two turns. The radius grows by a factor of 1.1972 per
                // radian, about 9.6 over the curve, taking it from 0.04 to about 0.38 sizes.
                CxCurve(g, cyc2, op, 0.55, 18, false,
                  t => nsx + Math.Cos(nsr + t * 12.566) * czs * 0.04 * Math.Pow(1.1972, t * 12.566),
                  t => nsy + Math.Sin(nsr + t * 12.566) * czs * 0.04 * Math.Pow(1.1972, t * 12.566));
              }
              CxSeg(g, cyc, op * 0.3, 0.42, x1, y1, x2, y2);
            }
            if (i != 1 || noHead) break;
            double avx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X, avy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
            double am = Math.Sqrt(avx * avx + avy * avy); if (am < 2) { avx = x2 - x1; avy = y2 - y1; am = Math.Sqrt(avx * avx + avy * avy); }
            am += 0.001;
            double hzux = avx / am, hzuy = avy / am, hznx = -hzuy, hzny = hzux;
            double hzs = (Settings.Width * 0.45 + 5) * 1.45;
            double hcx = history[0].P.X, hcy = history[0].P.Y;
            double fade = Math.Min(1, op * 1.5);
            double Hx(double a, double b) { return hcx + hzux * hzs * a + hznx * hzs * b; }
            double Hy(double a, double b) { return hcy + hzuy * hzs * a + hzny * hzs * b; }
            // shell: logarithmic spiral behind the head, with septa and ribs
            double nan = Math.Atan2(hzuy, hzux) + 3.1416;
            double ncx = Hx(-0.55, 0), ncy = Hy(-0.55, 0);
            // The dark backing disc has radius 1.12 sizes. The spiral's outer radius, 0.115 ×
            // 1.1972^(4π) ≈ 1.1 sizes, just fits inside it.
            CxDisc(g, Color.FromArgb(12, 10, 24), fade * 0.9, ncx, ncy, hzs * 1.12);
            CxDisc(g, cyc, fade * 0.1, ncx, ncy, hzs * 1.5);
            // Ten septa at spiral fractions 0.62 to 0.962, each a short line from 62 % of the
            // local spiral radius out to the spiral.
            for (int k = 0; k < 10; k++) {
              double sa = nan + 1.2 + 12.566 * (0.62 + k * 0.038), sr = hzs * 0.115 * Math.Pow(1.1972, 12.566 * (0.62 + k * 0.038));
              CxSeg(g, cyc2, fade * 0.75, 0.8, ncx + Math.Cos(sa) * sr * 0.62, ncy + Math.Sin(sa) * sr * 0.62, ncx + Math.Cos(sa) * sr, ncy + Math.Sin(sa) * sr);
            }
            // The spiral is stroked twice, wide and faint then thin, with 48 points so the outer
            // turn stays smooth.
            CxCurve(g, cyc, fade * 0.3, 2.1, 48, false, t => ncx + Math.Cos(nan + 1.2 + t * 12.566) * hzs * 0.115 * Math.Pow(1.1972, t * 12.566), t => ncy + Math.Sin(nan + 1.2 + t * 12.566) * hzs * 0.115 * Math.Pow(1.1972, t * 12.566));
            CxCurve(g, cyc, fade, 0.85, 48, false, t => ncx + Math.Cos(nan + 1.2 + t * 12.566) * hzs * 0.115 * Math.Pow(1.1972, t * 12.566), t => ncy + Math.Sin(nan + 1.2 + t * 12.566) * hzs * 0.115 * Math.Pow(1.1972, t * 12.566));
            // Fourteen ribs at fractions 0.3 to 0.95 tick inward from the spiral to 84 % of its
            // radius.
            for (int k = 0; k < 14; k++) {
              double rq = 0.3 + k * 0.05, ra = nan + 1.2 + rq * 12.566, rr = hzs * 0.115 * Math.Pow(1.1972, rq * 12.566);
              CxSeg(g, Mix(cyc, Color.White, 0.3), fade * 0.55, 0.42, ncx + Math.Cos(ra) * rr, ncy + Math.Sin(ra) * rr, ncx + Math.Cos(ra) * rr * 0.84, ncy + Math.Sin(ra) * rr * 0.84);
            }
            CxDisc(g, cyc2, fade, ncx, ncy, 0.2 * 3);
            // tentacle hood: a dark fan outlined in neon
            double[] hoodA = { 0.85, 0.55, 0.15, -0.25, -0.25, 0.15, 0.55, 0.85 }, hoodB = { 0, 0.3, 0.55, 0.6, -0.6, -0.55, -0.3, 0 };
            // Seven dark triangles fan from the head centre to each pair of neighbouring points.
            // The neon strokes then trace only the outer edge.
            for (int k = 0; k < 7; k++) CxTri(g, Color.FromArgb(12, 10, 24), fade * 0.85, Hx(0, 0), Hy(0, 0), Hx(hoodA[k], hoodB[k]), Hy(hoodA[k], hoodB[k]), Hx(hoodA[k + 1], hoodB[k + 1]), Hy(hoodA[k + 1], hoodB[k + 1]));
            for (int k = 0; k < 7; k++) CxNeon(g, cyc2, fade, 0.7, Hx(hoodA[k], hoodB[k]), Hy(hoodA[k], hoodB[k]), Hx(hoodA[k + 1], hoodB[k + 1]), Hy(hoodA[k + 1], hoodB[k + 1]));
            // eyes, one per side
            for (int sd = 1; sd >= -1; sd -= 2) {
              // Eyes sit 0.25 sizes forward and 0.42 to each side. The white glint is nudged
              // slightly outward from the pupil.
              CxDisc(g, cyc2, fade * 0.3, Hx(0.25, sd * 0.42), Hy(0.25, sd * 0.42), hzs * 0.2);
              CxDisc(g, Color.FromArgb(12, 10, 24), fade, Hx(0.25, sd * 0.42), Hy(0.25, sd * 0.42), hzs * 0.12);
              CxRing(g, cyc2, fade, 0.5, Hx(0.25, sd * 0.42), Hy(0.25, sd * 0.42), hzs * 0.13);
              CxDisc(g, Color.White, fade, Hx(0.28, sd * 0.44), Hy(0.28, sd * 0.44), hzs * 0.035 + 0.12);
            }
            break; }
          case "aeye": {      // All Seeing Eye — six weaving tendrils with blinking eyes; the head is a veined eyeball with rays and four orbiting eyes
            double arcP = trArc[i - 1];
            double sc3 = (Settings.Width * 0.45 + 5) * 1.45;
            double segH = n.P.X - history[Math.Min(history.Count - 1, i + 4)].P.X, segV = n.P.Y - history[Math.Min(history.Count - 1, i + 4)].P.Y, mag2 = Math.Sqrt(segH * segH + segV * segV);
            if (mag2 < 1.5) { segH = n.P.X - p.P.X; segV = n.P.Y - p.P.Y; mag2 = Math.Sqrt(segH * segH + segV * segV); }
            mag2 += 0.001; double awx = segH / mag2, awy = segV / mag2, prX = -awy, prY = awx, op3 = 1 - op;
            // Tendrils begin beyond one size and fade in over the next size.
            if (arcP > sc3 * 1.0) {
              double ar = Math.Min(1, (arcP - sc3 * 1.0) / sc3), f5 = op * ar;
              for (int k = 0; k < 6; k++) {
                // The six tendrils sit at (k − 2.5) steps whose spacing grows from 0.18 to 0.73
                // sizes as op3 rises. A wave scaled by op3 makes faded parts weave more, and org
                // uses p.N so the wave meets the previous segment's end.
                double off = (k - 2.5) * sc3 * (0.18 + 0.55 * op3) + Math.Sin(n.N * 0.45 - clock * 0.01 + k * 1.05) * sc3 * 0.45 * op3;
                double org = (k - 2.5) * sc3 * (0.18 + 0.55 * op3) + Math.Sin(p.N * 0.45 - clock * 0.01 + k * 1.05) * sc3 * 0.45 * op3;
                // Tendril width ww shrinks from 0.14 sizes toward 30 % of that as op falls.
                double ww = sc3 * 0.14 * (0.3 + 0.7 * op), wx = x1 + prX * org, wy = y1 + prY * org, ex = x2 + prX * off, ey = y2 + prY * off;
                Color wc = k % 2 == 0 ? cyc : cyc2;
                // A glow stroke, then a body half-mixed with the dark tone, then a thin bright
                // core.
                CxSeg(g, wc, f5 * 0.15, ww * 2.6, wx, wy, ex, ey);
                CxSeg(g, Mix(wc, Color.FromArgb(12, 10, 24), 0.5), f5 * 0.9, ww, wx, wy, ex, ey);
                CxSeg(g, wc, f5, 0.42, wx, wy, ex, ey);
                // For k = 0..5, 7k mod 17 gives 0, 7, 14, 4, 11, 1, all different. So each segment
                // has at most one eye, and each tendril gets one every 17 N.
                if ((n.N + k * 7) % 17 == 0) {
                  // Blink: while the sine is at −0.85 or below, about 18 % of each ~1571 ms cycle
                  // (≈ 280 ms), ab = 0.15 flattens the white and dims the iris and pupil.
                  double ab = Math.Sin(clock * 0.004 + n.N + k) > -0.85 ? 1 : 0.15;
                  CxEllF(g, Color.White, f5 * 0.9, ex, ey, Math.Atan2(awy, awx), sc3 * 0.28, sc3 * 0.17 * ab);
                  CxDisc(g, wc, f5 * ab, ex, ey, sc3 * 0.1);
                  CxDisc(g, Color.FromArgb(12, 10, 24), f5 * ab, ex, ey, sc3 * 0.05 + 0.1);
                }
              }
            }
            if (i != 1 || noHead) break;
            double avx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X, avy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
            double am = Math.Sqrt(avx * avx + avy * avy); if (am < 2) { avx = x2 - x1; avy = y2 - y1; am = Math.Sqrt(avx * avx + avy * avy); }
            am += 0.001;
            double hzux = avx / am, hzuy = avy / am, hznx = -hzuy, hzny = hzux;
            double hzs = (Settings.Width * 0.45 + 5) * 1.45;
            double hzcx = history[0].P.X, hzcy = history[0].P.Y, fade = Math.Min(1, op * 1.5);
            // A wide soft glow, then sixteen rays 0.3927 rad (π/8) apart, each reaching from 1.15
            // to 1.85 sizes and wiggling sideways.
            CxDisc(g, cyc, fade * 0.15, hzcx, hzcy, hzs * 1.9);
            for (int elh = 0; elh < 16; elh++) {     // rays
              double ela = elh * 0.3927 + Math.Sin(clock * 0.004 + elh) * 0.05;
              double elc = Math.Cos(ela), els = Math.Sin(ela);
              CxCurve(g, cyc, fade * 0.85, 0.55, 6, false,
                t => hzcx + elc * hzs * (1.15 + t * 0.7) - els * Math.Sin(t * 3 + clock * 0.006 + elh) * hzs * 0.08,
                t => hzcy + els * hzs * (1.15 + t * 0.7) + elc * Math.Sin(t * 3 + clock * 0.006 + elh) * hzs * 0.08);
            }
            // The pale eyeball disc and its rim cover the roots of the rays.
            CxDisc(g, Mix(cyc, Color.White, 0.85), fade * 0.92, hzcx, hzcy, hzs * 1.1);
            CxRing(g, cyc, fade, 0.85, hzcx, hzcy, hzs * 1.1);
            // Seven red veins 0.8976 rad (2π/7) apart run inward from 1.05 to 0.55 sizes with a
            // small wiggle.
            for (int evn = 0; evn < 7; evn++) {      // veins
              double eva = evn * 0.8976 + 0.3;
              double evc = Math.Cos(eva), evs = Math.Sin(eva);
              CxCurve(g, Color.FromArgb(239, 68, 68), fade * 0.75, 0.42, 8, false,
                t => hzcx + evc * hzs * (1.05 - t * 0.5) - evs * Math.Sin(t * 9 + evn + clock * 0.003) * hzs * 0.05,
                t => hzcy + evs * hzs * (1.05 - t * 0.5) + evc * Math.Sin(t * 9 + evn + clock * 0.003) * hzs * 0.05);
            }
            // The iris is shifted 0.28 sizes along the heading, so the eye looks where the cursor
            // moves.
            double eox = hzcx + hzux * hzs * 0.28, eoy = hzcy + hzuy * hzs * 0.28;
            CxDisc(g, cyc, fade, eox, eoy, hzs * 0.55);
            // 28 striations 0.2244 rad (2π/28) apart span 0.22 to 0.53 sizes, alternate colour and
            // turn slowly with the clock.
            for (int k = 0; k < 28; k++) { double ang2 = k * 0.2244 + clock * 0.0005; CxSeg(g, k % 2 == 0 ? cyc2 : Mix(cyc, Color.White, 0.5), fade * 0.8, 0.35, eox + Math.Cos(ang2) * hzs * 0.22, eoy + Math.Sin(ang2) * hzs * 0.22, eox + Math.Cos(ang2) * hzs * 0.53, eoy + Math.Sin(ang2) * hzs * 0.53); }
            CxRing(g, cyc2, fade, 0.65, eox, eoy, hzs * 0.55);
            CxRing(g, Color.FromArgb(12, 10, 24), fade * 0.6, 0.55, eox, eoy, hzs * 0.3);
            // Pupil width pulses between 0.07 and 0.17 sizes about every 2094 ms. The pupil is
            // rotated a quarter turn from the heading.
            double pupilW = 0.12 + 0.05 * Math.Sin(clock * 0.003);
            CxEllF(g, Color.FromArgb(12, 10, 24), fade, eox + hzux * hzs * 0.05, eoy + hzuy * hzs * 0.05, Math.Atan2(hzuy, hzux) + 1.5708, hzs * pupilW, hzs * 0.36);
            // A highlight set 0.18 sizes back and 0.18 sizes to one side of the iris centre.
            CxDisc(g, Color.White, fade, eox - hzux * hzs * 0.18 - hznx * hzs * 0.18, eoy - hzuy * hzs * 0.18 - hzny * hzs * 0.18, hzs * 0.08 + 0.15);
            for (int k = 0; k < 4; k++) {
              // Four satellite eyes orbit at 2.3 sizes, a quarter turn apart, once about every
              // 2856 ms (2π / 0.0022). Each blinks while its sine is at −0.9 or below.
              double ang2 = (clock * 0.0022 + k * 1.5708), nex = hzcx + Math.Cos(ang2) * hzs * 2.3, ney = hzcy + Math.Sin(ang2) * hzs * 2.3;
              double ab = Math.Sin(clock * 0.003 + k * 2) > -0.9 ? 1 : 0.15;
              CxEllF(g, Mix(cyc, Color.White, 0.8), fade * 0.9, nex, ney, 0, hzs * 0.32, hzs * 0.22 * ab);
              CxDisc(g, cyc2, fade * ab, nex + hzux * hzs * 0.06, ney + hzuy * hzs * 0.06, hzs * 0.12);
              CxDisc(g, Color.FromArgb(12, 10, 24), fade * ab, nex + hzux * hzs * 0.08, ney + hzuy * hzs * 0.08, hzs * 0.05 + 0.1);
              CxEllS(g, cyc, fade, 0.5, nex, ney, 0, hzs * 0.32, hzs * 0.22 * ab + 0.1);
            }
            break; }
          case "bkraken": {   // Blue Kraken — eight banded tentacle strands with suckers, curling tentacles at the tail; the head is a spotted mantle with slit-pupil eyes
            double arcP = trArc[i - 1];
            double sc3 = (Settings.Width * 0.45 + 5) * 1.45;
            double segH = n.P.X - history[Math.Min(history.Count - 1, i + 4)].P.X, segV = n.P.Y - history[Math.Min(history.Count - 1, i + 4)].P.Y, mag2 = Math.Sqrt(segH * segH + segV * segV);
            if (mag2 < 1.5) { segH = n.P.X - p.P.X; segV = n.P.Y - p.P.Y; mag2 = Math.Sqrt(segH * segH + segV * segV); }
            mag2 += 0.001; double awx = segH / mag2, awy = segV / mag2, prX = -awy, prY = awx, op3 = 1 - op;
            // Strands start beyond 0.6 sizes, and f5 is capped at 1 and fades in over one size.
            if (arcP > sc3 * 0.6) {
              double ar = Math.Min(1, (arcP - sc3 * 0.6) / sc3), f5 = Math.Min(1, op * 1.3) * ar;
              for (int k = 0; k < 8; k++) {
                // (k − 3.5) / 3.5 maps the eight strands to −1..1. They spread across ±0.55 sizes
                // near full opacity and up to ±1.55 as op3 reaches 1, plus a wave that grows with
                // op3.
                double offO = (k - 3.5) / 3.5 * sc3 * (0.55 + 1.0 * op3) + Math.Sin(n.N * 0.32 - clock * 0.007 + k * 0.85) * sc3 * 0.5 * op3;
                double offC = (k - 3.5) / 3.5 * sc3 * (0.55 + 1.0 * op3) + Math.Sin(p.N * 0.32 - clock * 0.007 + k * 0.85) * sc3 * 0.5 * op3;
                // Half-width hw runs from 0.30 sizes at full opacity down to 20 % of that.
                double hw = sc3 * 0.30 * (0.2 + 0.8 * op);
                double wcx = x1 + prX * offC, wcy = y1 + prY * offC, ecx = x2 + prX * offO, ecy = y2 + prY * offO;
                // d is −1 for the first four strands and +1 for the rest, matching the sign of
                // their offsets, so the suckers sit on the outer side of each half.
                double d = k < 4 ? -1 : 1;
                // Each banded strand is a glow, a dark body and two edge lines at ±0.8 hw. Even-N
                // segments add a sucker ring and dot.
                CxSeg(g, cyc, f5 * 0.13, hw * 2.6, wcx, wcy, ecx, ecy);
                CxSeg(g, Color.FromArgb(12, 10, 24), f5 * 0.9, hw * 1.6, wcx, wcy, ecx, ecy);
                CxSeg(g, cyc, f5, 0.55, wcx + prX * hw * 0.8, wcy + prY * hw * 0.8, ecx + prX * hw * 0.8, ecy + prY * hw * 0.8);
                CxSeg(g, cyc, f5, 0.55, wcx - prX * hw * 0.8, wcy - prY * hw * 0.8, ecx - prX * hw * 0.8, ecy - prY * hw * 0.8);
                if (n.N % 2 == 0) {
                  CxRing(g, cyc2, f5 * 0.9, 0.42, ecx + prX * hw * 0.35 * d, ecy + prY * hw * 0.35 * d, hw * 0.28 + 0.3);
                  CxDisc(g, cyc2, f5 * 0.5, ecx + prX * hw * 0.35 * d, ecy + prY * hw * 0.35 * d, hw * 0.1 + 0.15);
                }
              }
            }
            // Runs on the first iteration, the segment at the highest index, and only when
            // headPass is false. Eight tentacles curl out from p; if that segment has expired,
            // none are drawn.
            if (i == history.Count - 1 && !headPass) {
              double kvx = x2 - x1, kvy = y2 - y1;
              // (kux, kuy) points from p toward n, so subtracting it extends the tentacles away
              // from the rest of the trail.
              double km = Math.Sqrt(kvx * kvx + kvy * kvy) + 0.001; double kux = kvx / km, kuy = kvy / km, knx2 = -kuy, kny2 = kux;
              // flare = op × 3, capped at 1, keeps the tentacles bright until the segment is
              // nearly gone.
              double ks = (Settings.Width * 0.45 + 5) * 1.45, flare = Math.Min(1, op * 3.0);
              for (int k = 0; k < 8; k++) {     // tentacles curling off the tail end
                // The roots spread ±1.55 sizes across. Each tentacle reaches 2.2 sizes back, and
                // its sideways curl, signed by ktd, grows with t and sways with the clock.
                double kOff = (k - 3.5) / 3.5 * ks * 1.55;
                double ktx = x1 + knx2 * kOff, kty = y1 + kny2 * kOff, ktd = k < 4 ? -1 : 1, ktr = clock * 0.003 + k;
                CxCurve(g, cyc, flare, 0.55, 16, false,
                  t => ktx - kux * ks * 2.2 * t + knx2 * ktd * Math.Sin(t * 4 + ktr) * ks * 0.4 * t,
                  t => kty - kuy * ks * 2.2 * t + kny2 * ktd * Math.Sin(t * 4 + ktr) * ks * 0.4 * t);
              }
            }
            if (i != 1 || noHead) break;
            double avx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X, avy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
            double am = Math.Sqrt(avx * avx + avy * avy); if (am < 2) { avx = x2 - x1; avy = y2 - y1; am = Math.Sqrt(avx * avx + avy * avy); }
            am += 0.001;
            double hzux = avx / am, hzuy = avy / am, hznx = -hzuy, hzny = hzux;
            double hzs = (Settings.Width * 0.45 + 5) * 1.45;
            double hzcx = history[0].P.X, hzcy = history[0].P.Y, fade = Math.Min(1, op * 1.5);
            double Hx(double a, double b) { return hzcx + hzux * hzs * a + hznx * hzs * b; }
            double Hy(double a, double b) { return hzcy + hzuy * hzs * a + hzny * hzs * b; }
            // mantle
            CxDisc(g, cyc, fade * 0.12, Hx(1, 0), Hy(1, 0), hzs * 2);
            CxEllF(g, Color.FromArgb(12, 10, 24), fade, Hx(1.1, 0), Hy(1.1, 0), Math.Atan2(hzuy, hzux), hzs * 1.45, hzs * 1);
            CxEllS(g, cyc, fade, 0.9, Hx(1.1, 0), Hy(1.1, 0), Math.Atan2(hzuy, hzux), hzs * 1.45, hzs * 1);
            CxEllS(g, Mix(cyc, Color.White, 0.3), fade * 0.4, 0.5, Hx(1.25, 0), Hy(1.25, 0), Math.Atan2(hzuy, hzux), hzs * 1, hzs * 0.65);
            // pulsing spots
            double[] spotA = { 1.8, 1.4, 0.9, 2.1, 0.7, 1.2, 1.7, 1.0 }, spotB = { 0.3, -0.45, 0.55, -0.2, -0.15, 0.1, -0.6, -0.7 };
            double[] spotR = { 0.16, 0.2, 0.14, 0.12, 0.18, 0.1, 0.1, 0.1 }, ringR = { 0.22, 0.26, 0.2, 0.18, 0.24, 0.16, 0.16, 0.16 };
            for (int k = 0; k < 8; k++) {
              // Each spot's opacity pulses between 0.1 and 0.8 times fade, offset in phase by its
              // index.
              CxDisc(g, cyc2, fade * (0.45 + 0.35 * Math.Sin(clock * 0.005 + k)), Hx(spotA[k], spotB[k]), Hy(spotA[k], spotB[k]), hzs * spotR[k]);
              CxRing(g, cyc2, fade * 0.6, 0.42, Hx(spotA[k], spotB[k]), Hy(spotA[k], spotB[k]), hzs * ringR[k]);
            }
            // A wavy ridge line runs from 0.2 to 2.1 sizes along the mantle.
            CxCurve(g, cyc, fade * 0.8, 0.65, 16, false, t => Hx(0.2 + t * 1.9, Math.Sin(t * 6.2832 + clock * 0.004) * 0.15), t => Hy(0.2 + t * 1.9, Math.Sin(t * 6.2832 + clock * 0.004) * 0.15));
            // eyes, one per side, with slit pupils
            for (int sd = 1; sd >= -1; sd -= 2) {
              // Eyes sit 0.2 sizes forward and 0.88 to each side. The slit rectangle is placed
              // with plain screen x and y offsets, not the head frame, so it does not turn with
              // the heading.
              CxDisc(g, cyc2, fade * 0.3, Hx(0.2, sd * 0.88), Hy(0.2, sd * 0.88), hzs * 0.36);
              CxEllF(g, Mix(cyc2, Color.White, 0.6), fade, Hx(0.2, sd * 0.88), Hy(0.2, sd * 0.88), Math.Atan2(hzuy, hzux), hzs * 0.26, hzs * 0.22);
              CxRect(g, Color.FromArgb(12, 10, 24), fade, Hx(0.2, sd * 0.88) - hzs * 0.16, Hy(0.2, sd * 0.88) - hzs * 0.045, hzs * 0.32, hzs * 0.09);
              CxRing(g, cyc, fade, 0.65, Hx(0.2, sd * 0.88), Hy(0.2, sd * 0.88), hzs * 0.27);
            }
            break; }
          default: break;
        }
      }
    }
  }
}
