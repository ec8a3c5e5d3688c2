/*
 * Draws one frame of a named click effect on the given Graphics. All positions are offsets from
 * the click point at (0, 0), and y grows downward as in GDI+. The method first works out two
 * colours from the settings and the time since `born`. A switch on `fx` then runs one
 * self-contained case and returns. Each case reads `t` as progress from 0 to 1, uses `seed` for
 * per-click variation in angles and jitter, and multiplies every alpha by `fade`. An `fx` that
 * matches no case draws nothing, and no fields are written, so repeated calls for the same inputs
 * are independent.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace CursorStudioComplete
{
  internal sealed partial class Overlay : Form
  {
    void ClickFx_5(Graphics g, string fx, double t, double seed, double age, double fade)
    {
      // Colour cycling follows wall-clock time since `born` rather than `t`, so hues keep moving
      // at the same rate whatever the effect's length.
      double elapsed = (DateTime.UtcNow - born).TotalMilliseconds;
      // Hue cycling happens only when both custom click colours and cycling are enabled. Otherwise
      // the colours come from CycCol on either the click colours or the trail colours.
      bool cycle = Settings.ClickCustom && Settings.ClickCycle;
      // The hue advances by ColorSpeed per 900 ms. For example, with ColorSpeed 2 and 450 ms
      // elapsed the argument is 1.0.
      Color colA = cycle ? Hsv(elapsed * Settings.ColorSpeed / 900.0, 0.85, 1.0)
        : CycCol(Settings.ClickCustom ? Settings.ClickColor : Settings.TrailColor, elapsed);
      // colB is the same hue shifted by 150, so the two cycling colours always keep the same
      // spacing on the hue wheel.
      Color colB = cycle ? Hsv(elapsed * Settings.ColorSpeed / 900.0 + 150.0, 0.85, 1.0)
        : CycCol(Settings.ClickCustom ? Settings.ClickColor2 : Settings.TrailColor2, elapsed);

      // Every case ends with its own return, so cases never fall through into one another.
      switch (fx)
      {
        case "kepi2":
          // The ease reaches 1 at t = 2/3. It scales both the size and the sway of the wave drawn
          // after the chain.
          var eas = Math.Min(1.0, t * 1.5);
          double kx = 0.0, ky = 0.0;
          // This is a chain of six arms. Arm i has length 26 / 1.8^i (26, 14.4, 8.0, …) and spins
          // at 12·(i+1) rad per unit of t, with alternate arms turning in opposite directions.
          for (int i = 0; i < 6; i++)
          {
            double len = 26.0 / Math.Pow(1.8, i);
            double a = seed + t * 12.0 * (i + 1) * (i % 2 == 0 ? 1 : -1);
            // A ring at each joint has a radius equal to the arm starting there, shaded from colA
            // toward colB as i goes from 0 to 5.
            CxRing(g, Mix(colA, colB, i / 6.0), fade * 0.5, 0.7, kx, ky, len);
            double nx = kx + Math.Cos(a) * len, ny = ky + Math.Sin(a) * len;
            CxNeon(g, colA, fade, 0.7, kx, ky, nx, ny);
            // The end of each arm becomes the start of the next, so after the loop kx, ky is the
            // tip of the whole chain.
            kx = nx; ky = ny;
          }
          CxDisc(g, Color.White, fade, kx, ky, 2.0);
          // The wave's horizontal amplitude (10) and vertical spread (70 around a = 0.5) are both
          // multiplied by `eas`, so it grows in with the chain.
          CxCurve(g, colB, fade, 1.3, 160, false, a => 10.0 * Math.Sin(a * 6.0 + t * 7.0) * eas,
            a => (a - 0.5) * 70.0 * eas);
          return;

        case "kmob":
          // This is a cubic ease-out, 1 − (1 − x)³, saturating at t = 0.625. For example, t = 0.3
          // gives x = 0.48 and an ease of about 0.86.
          double eass = 1.0 - Math.Pow(1.0 - Math.Min(1.0, t * 1.6), 3);
          // The band's centre radius grows from 8 to 34.
          double kr = 8.0 + eass * 26.0;
          double phase = seed + t * 4.0;
          // 48 segments go around an ellipse whose y is squashed to 0.6. 6.2832 is 2π.
          int em = 48;
          for (int i = 0; i < em; i++)
          {
            double a0 = i / (double)em * 6.2832;
            double a1 = (i + 1) / (double)em * 6.2832;
            // The band's half-width at each edge is 0.35·kr·cos(…). It can turn negative, which
            // swaps the inner and outer edges and makes the band appear to twist.
            double jit0 = Math.Cos(a0 * 0.5 + t * 6.0) * kr * 0.35;
            double jit1 = Math.Cos(a1 * 0.5 + t * 6.0) * kr * 0.35;
            double mix = 0.4 + 0.6 * Math.Abs(Math.Sin(a0 * 0.5 + t * 6.0));
            // `mix` lies between 0.4 and 1, so the base colour is pulled at most 36% toward
            // near-black where the band is edge-on.
            Color mob = Mix(Mix(colA, colB, (Math.Sin(a0) + 1.0) * 0.5), Color.FromArgb(12, 10, 24), (1 - mix) * 0.6);
            double qx0 = Math.Cos(a0 + phase), qy0 = Math.Sin(a0 + phase) * 0.6;
            double qx1 = Math.Cos(a1 + phase), qy1 = Math.Sin(a1 + phase) * 0.6;
            // Two triangles cover the quad between angles a0 and a1, spanning outer radius kr +
            // jit and inner radius kr − jit.
            CxTri(g, mob, fade * 0.9,
              qx0 * (kr + jit0), qy0 * (kr + jit0), qx1 * (kr + jit1), qy1 * (kr + jit1),
              qx1 * (kr - jit1), qy1 * (kr - jit1));
            CxTri(g, mob, fade * 0.9,
              qx0 * (kr + jit0), qy0 * (kr + jit0), qx0 * (kr - jit0), qy0 * (kr - jit0),
              qx1 * (kr - jit1), qy1 * (kr - jit1));
          }
          // A white flash appears only for t < 0.12 and fades linearly to zero at that point.
          if (t < 0.12)
            CxDisc(g, Color.White, fade * (1.0 - t / 0.12), 0, 0, 8);
          return;

        case "kaur":
          // The flames reach full height at t = 0.5.
          double rise = Math.Min(1.0, t * 2.0);
          for (int i = 0; i < 26; i++)
          {
            // 26 flames sit on the baseline y = 6, spaced 4.2 apart from x = −54.6 to x = 50.4.
            double bx = (i - 13) * 4.2;
            // Height is a base of 30, plus a moving sine of ±14, plus a per-index term, all scaled
            // by `rise`.
            double hh = (30.0 + Math.Sin(i * 0.7 + t * 8.0) * 14.0 + Hh(i, seed) * 16.0) * rise;
            double sway = Math.Sin(t * 5 + i * 0.3) * 6.0;
            Color mol = Mix(colA, colB, 0.5 + 0.5 * Math.Sin(i * 0.4 + t * 4.0));
            // Base corners are at bx ± 2.1 on y = 6. The apex is 6 − hh, drawn upward on screen
            // and shifted by the sway.
            CxTri(g, mol, fade * 0.35, bx - 2.1, 6, bx + 2.1, 6, bx + sway, 6 - hh);
            CxDisc(g, Color.White, fade * 0.7, bx + sway, 6 - hh, 0.8);
          }
          CxEllF(g, colA, fade * 0.4, 0, 6, 0, 56 * rise, 4);
          for (int i = 0; i < 3; i++)
          {
            // Three ripples start 0.18 apart in wr. Each is drawn only while wr is in (0, 1), so
            // the first spans t from 0 to about 0.71.
            double wr = t * 1.4 - i * 0.18;
            if (wr > 0 && wr < 1)
              CxEllS(g, colB, fade * (1.0 - wr), 1.2, 0, 6, 0, 10 + wr * 70.0, 3 + wr * 14.0);
          }
          return;

        case "khex2":
          // Ring r of cells sits at radius 13·r. Ring 0 is a single centre cell, and ring r has
          // 6·r cells.
          for (int r = 0; r <= 4; r++)
          {
            double rad = r * 13.0;
            // Each ring starts 0.18 later than the one inside it, and rings that have not started
            // are skipped.
            double rt = t * 2.2 - r * 0.18;
            if (rt <= 0) continue;
            // Alpha rises over rt 0 to 1/3, holds, then falls after rt = 0.6 and reaches zero at
            // about rt = 1.05. For example, ring 0 at t = 0.3 gives rt = 0.66 and alpha =
            // fade·0.868.
            double a = fade * Math.Min(1.0, rt * 3.0) * (1.0 - Math.Max(0, rt - 0.6) * 2.2);
            if (a <= 0) continue;
            int n = r == 0 ? 1 : r * 6;
            for (int i = 0; i < n; i++)
            {
              // Cells are spread evenly by angle and turned by `seed`. The centre cell has radius
              // 0, so its angle does not matter.
              double hh = r == 0 ? 0 : i * 6.2832 / n + seed;
              // These are six-sided cells of size 6.5. Their start angle of π/6 advances with t so
              // every cell rotates in step, and even rings use colA while odd rings use colB.
              CxNeonPoly(g, r % 2 == 0 ? colA : colB, a, 0.8,
                Math.Cos(hh) * rad, Math.Sin(hh) * rad, 6, 6.5, 0.5236 + t);
            }
          }
          return;

        case "cflower":
          // This cubic ease-out saturates at t = 0.625, and the circle radius rr goes from 4 to
          // 17.
          double eas2 = 1.0 - Math.Pow(1.0 - Math.Min(1.0, t * 1.6), 3);
          double rr = 4.0 + eas2 * 13.0;
          double flowerRot = seed * 0.2 + t * 0.6;
          // There are 19 circles: index 0 at the centre, 1–6 at distance rr every 60°, and 7–18
          // every 30°. Odd indices in the outer set sit at 2·rr and even ones at √3·rr.
          for (int i = 0; i < 19; i++)
          {
            double at = i / 19.0;
            // Circles appear in index order, and the break stops at the first one not yet due. All
            // 19 are shown once t ≥ 18/19 / 2.2 ≈ 0.43.
            if (at > t * 2.2) break;
            double rd = i == 0 ? 0 : (i < 7 ? rr : (i % 2 == 1 ? rr * 2.0 : rr * 1.732));
            // For i = 0 the angle is computed but has no effect, because rd is 0.
            double ra = flowerRot + (i < 7 ? (i - 1) * 1.0472 : (i - 7) * 0.5236);
            CxRing(g, i < 7 ? colA : colB, fade, 1.1, Math.Cos(ra) * rd, Math.Sin(ra) * rd, rr);
          }
          // Two outer rings at 3·rr and 3.2·rr enclose the pattern.
          CxRing(g, colA, fade, 1.6, 0, 0, rr * 3.0);
          CxRing(g, colB, fade * 0.6, 1.0, 0, 0, rr * 3.2);
          CxDisc(g, Color.White, fade * (1.0 - t), 0, 0, 3);
          return;

        case "cmetatron":
          // This ease saturates at t = 2/3, and the circle radius mr goes from 3 to 9.
          double eass2 = 1.0 - Math.Pow(1.0 - Math.Min(1.0, t * 1.5), 3);
          double mr = 3.0 + eass2 * 6.0;
          double mrot = seed * 0.3 + t * 0.5;
          double lines = Math.Min(1.0, t * 2.4);
          // There are 13 centres: index 0 at the origin, 1–6 at 2·mr and 7–12 at 4·mr. Both sets
          // use the same six angles, 60° apart.
          for (int a = 0; a < 13; a++)
          {
            double ca = a == 0 ? 0 : mrot + (a - 1) % 6 * 1.0472;
            double cr = a == 0 ? 0 : (a < 7 ? 2.0 : 4.0) * mr;
            double cx = Math.Cos(ca) * cr, cy = Math.Sin(ca) * cr;
            CxRing(g, colB, fade * 0.8, 0.9, cx, cy, mr);
            // Starting b at a + 1 links every pair of centres once, giving 78 segments.
            for (int b = a + 1; b < 13; b++)
            {
              // No centre case is needed here, because b is always at least 1.
              double ba = mrot + (b - 1) % 6 * 1.0472;
              double br = (b < 7 ? 2.0 : 4.0) * mr;
              double bx = Math.Cos(ba) * br, by = Math.Sin(ba) * br;
              // Each line grows from centre a toward centre b by the fraction `lines`, which is
              // full at t ≈ 0.42.
              CxSeg(g, colA, fade * 0.85, 0.8, cx, cy, cx + (bx - cx) * lines, cy + (by - cy) * lines);
            }
            CxDisc(g, Color.White, fade, cx, cy, 1.3);
          }
          return;

        case "cyantra":
          // The ease saturates at t ≈ 0.71. r5 grows from 6 to 36, while the rotation rq unwinds
          // from 1.2 rad to 0.
          double eigen = 1.0 - Math.Pow(1.0 - Math.Min(1.0, t * 1.4), 3);
          double r5 = 6.0 + eigen * 30.0, rq = (1.0 - eigen) * 1.2;
          double tcos = Math.Cos(rq), tsin = Math.Sin(rq);
          // Each row holds, as fractions of r5, the apex y, the half-width of the base, and the
          // base y of one triangle.
          double[,] tris =
          {
            { -0.95, 0.835, 0.42 }, { -0.62, 0.786, 0.52 }, { -0.38, 0.722, 0.62 }, { -0.18, 0.878, 0.3 },
            { 0.9, 0.843, -0.4 }, { 0.65, 0.807, -0.48 }, { 0.48, 0.722, -0.62 }, { 0.3, 0.891, -0.25 }, { 0.12, 0.919, -0.05 }
          };
          // Rows 0–3 use colA and rows 4–8 use colB.
          for (int j = 0; j < 9; j++)
          {
            double tip = tris[j, 0], half = tris[j, 1], bse = tris[j, 2];
            // The apex (0, tip) and the base corners (∓half, bse) are rotated by rq using (x·cos −
            // y·sin, x·sin + y·cos), then scaled by r5.
            CxNeonTri(g, j < 4 ? colA : colB, fade, 1.0,
              -tip * tsin * r5, tip * tcos * r5,
              (-half * tcos - bse * tsin) * r5, (-half * tsin + bse * tcos) * r5,
              (half * tcos - bse * tsin) * r5, (half * tsin + bse * tcos) * r5);
          }
          CxDisc(g, Color.White, fade, 0, 0, r5 * 0.05);
          CxRing(g, colA, fade, 1.0, 0, 0, r5 * 1.02);
          CxRing(g, colB, fade * 0.7, 1.0, 0, 0, r5 * 1.1);
          for (int j = 0; j < 8; j++)
          {
            // Eight ellipses are placed every 45° at 1.22·r5. Their angle is also passed to
            // CxEllS, so they stay aligned with their position.
            double a0 = rq + j * 0.7854;
            CxEllS(g, colA, fade * 0.8, 1.0,
              Math.Cos(a0) * r5 * 1.22, Math.Sin(a0) * r5 * 1.22, a0, r5 * 0.16, r5 * 0.08);
          }
          for (int j = 0; j < 16; j++)
          {
            // Sixteen smaller ellipses are placed every 22.5° at 1.42·r5, offset by half a step
            // from the inner eight.
            double a0 = rq + j * 0.3927 + 0.196;
            CxEllS(g, colB, fade * 0.6, 1.0,
              Math.Cos(a0) * r5 * 1.42, Math.Sin(a0) * r5 * 1.42, a0, r5 * 0.1, r5 * 0.05);
          }
          // The outer shape is a 4-sided figure of radius 2.05·r5, turned 45° on top of rq.
          CxPoly(g, colA, fade * 0.7, 1.0, 0, 0, 4, r5 * 2.05, rq + 0.7854);
          CxDisc(g, Color.White, fade * (1.0 - t), 0, 0, 4);
          return;

        case "cgolden":
          // `gr` scales the spiral's growth exponent. It goes from 0, where the spiral is a circle
          // of radius 0.04·gscale, to 1 at t = 2/3.
          double gr = Math.Min(1.0, t * 1.5);
          // The overall size grows from 20 to 46.
          double gscale = 20.0 + t * 26.0;
          double grot = seed;
          // The exponent 0.5·ln(1.618)/(π/2) ≈ 0.153 makes the radius multiply by 1.618 every π
          // radians when gr = 1. This faint, wide pass swaps sin and cos, which mirrors the
          // spiral.
          CxCurve(g, colA, fade * 0.3, 4.0, 120, false, a =>
            Math.Exp(0.5 * Math.Log(1.618) / (Math.PI / 2.0) * a * gr) * gscale * 0.04 * Math.Sin(a + grot),
            a => Math.Exp(0.5 * Math.Log(1.618) / (Math.PI / 2.0) * a * gr) * gscale * 0.04 * Math.Cos(a + grot));
          // This is the main spiral: x from cos and y from sin of the same angle, turned by
          // `seed`.
          CxCurve(g, colA, fade, 1.4, 120, false, a =>
            Math.Exp(0.5 * Math.Log(1.618) / (Math.PI / 2.0) * a * gr) * gscale * 0.04 * Math.Cos(a + grot),
            a => Math.Exp(0.5 * Math.Log(1.618) / (Math.PI / 2.0) * a * gr) * gscale * 0.04 * Math.Sin(a + grot));
          // This is the negated copy of the first, mirrored curve, which places it at a half turn
          // from that curve.
          CxCurve(g, colB, fade, 1.1, 120, false, a =>
            -Math.Exp(0.5 * Math.Log(1.618) / (Math.PI / 2.0) * a * gr) * gscale * 0.04 * Math.Sin(a + grot),
            a => -Math.Exp(0.5 * Math.Log(1.618) / (Math.PI / 2.0) * a * gr) * gscale * 0.04 * Math.Cos(a + grot));
          // Eight dots span 0 to 4π·gr rad.
          for (int i = 0; i < 8; i++)
          {
            double ga = i / 8.0 * 12.566 * gr;
            // The dot radius uses e^(0.30635·ga), which multiplies by about 1.618 every quarter
            // turn.
            double grad = Math.Exp(0.30635 * ga) * 0.04 * gscale;
            CxDisc(g, Color.White, fade, Math.Cos(ga + grot) * grad, Math.Sin(ga + grot) * grad, 1.4);
          }
          return;

        case "cphyllo":
          double eass3 = 1.0 - Math.Pow(1.0 - Math.Min(1.0, t * 1.4), 3);
          // The dot count grows from 20 to 200 as the ease saturates at t ≈ 0.71. The loop starts
          // at 1, so n2 − 1 dots are drawn.
          double n2 = Math.Floor(20 + eass3 * 180.0);
          double ph = seed + t;
          for (int i = 1; i < n2; i++)
          {
            // Each dot steps by 2.39996 rad, the golden angle. Radius √(i/200)·46 spreads dots
            // evenly over the disc, so i = 50 lands at 23 when fully eased.
            double a = i * 2.39996 + ph;
            double rad = Math.Sqrt(i / 200.0) * 46.0 * eass3;
            // Later dots shift from colB toward colA and grow from 0.7 toward 2.3 in radius.
            CxDisc(g, Mix(colB, colA, i / 200.0), fade, Math.Cos(a) * rad, Math.Sin(a) * rad, 0.7 + i / 200.0 * 1.6);
          }
          CxDisc(g, Color.White, fade * (1.0 - t), 0, 0, 3);
          return;

        case "ctorus":
          // This ease saturates at t = 0.625, and tr goes from 8 to 34.
          double eass4 = 1.0 - Math.Pow(1.0 - Math.Min(1.0, t * 1.6), 3);
          double tr = 8.0 + eass4 * 26.0;
          // There are 14 spokes, evenly spaced and spinning at 3 rad per unit of t.
          for (int j = 0; j < 14; j++)
          {
            double tp = j * 6.2832 / 14 + (seed + t * 3.0);
            // Colours step through j % 4 as fractions 0, 1/3, 2/3 and 1 of the way from colA to
            // colB.
            Color tc = Mix(colA, colB, (j % 4) / 3.0);
            // Both coordinates use the same angle tp, so each curve stays on one ray, swinging
            // between 0.6·tr and 1.4·tr.
            CxCurve(g, tc, fade, 1.0, 28, true,
              u => (tr + tr * 0.4 * Math.Cos(u * Math.PI * 6.0)) * Math.Cos(tp),
              u => (tr + tr * 0.4 * Math.Cos(u * Math.PI * 6.0)) * Math.Sin(tp));
          }
          CxDisc(g, Color.White, fade, 0, 0, 2.5);
          // The outer ring at 1.8·tr fades linearly as 1 − t.
          CxRing(g, colB, fade * (1.0 - t), 1.2, 0, 0, tr * 1.8);
          return;

        case "cmerkaba":
          // This ease saturates at t ≈ 0.56, and the zoom goes from 8 to 30.
          double eass5 = 1.0 - Math.Pow(1.0 - Math.Min(1.0, t * 1.8), 3);
          double zoom = 8.0 + eass5 * 22.0;
          // Two rotation angles drive the figure: rot2 turns fast at 8 rad per unit of t, and oma
          // turns at 5, starting from 0.6.
          double rot2 = seed + t * 8.0;
          double oma = t * 5.0 + 0.6;
          // Two tetrahedra are drawn, and the second (s = −1) is the point reflection of the
          // first.
          for (int dir = 0; dir < 2; dir++)
          {
            double s = dir == 0 ? 1 : -1;
            for (int a = 0; a < 4; a++)
            {
              for (int b = a + 1; b < 4; b++)
              {
                // The four vertices (y, xz, z) are (1,1,1), (1,−1,−1), (−1,1,−1) and (−1,−1,1),
                // times s. These are alternate cube corners, and the nested loops visit all six
                // edges.
                double ay = (a < 2 ? 1 : -1) * s, axz = (a == 0 || a == 2 ? 1 : -1) * s, az = (a == 0 || a == 3 ? 1 : -1) * s;
                double by = (b < 2 ? 1 : -1) * s, bxz = (b == 0 || b == 2 ? 1 : -1) * s, bz = (b == 0 || b == 3 ? 1 : -1) * s;
                // The first rotation mixes y with z by rot2. The next line mixes xz with the
                // rotated xz by oma.
                double y1 = ay * Math.Cos(rot2) + az * Math.Sin(rot2), xz1 = az * Math.Cos(rot2) - ay * Math.Sin(rot2);
                double x1 = axz * Math.Cos(oma) - xz1 * Math.Sin(oma), z1 = axz * Math.Sin(oma) + xz1 * Math.Cos(oma);
                double y2 = by * Math.Cos(rot2) + bz * Math.Sin(rot2), xz2 = bz * Math.Cos(rot2) - by * Math.Sin(rot2);
                double x2 = bxz * Math.Cos(oma) - xz2 * Math.Sin(oma), z2 = bxz * Math.Sin(oma) + xz2 * Math.Cos(oma);
                // This is the perspective divide. Rotation keeps each vertex's length at √3, so z
                // never exceeds 1.73 and 4.2 − z stays at least about 2.47.
                double p1 = 3.2 / (4.2 - z1), p2 = 3.2 / (4.2 - z2);
                // Screen x comes from y and screen y comes from x, so the axes are swapped when
                // drawn.
                CxNeon(g, dir == 0 ? colA : colB, fade, 1.1,
                  y1 * p1 * zoom * 0.55, x1 * p1 * zoom * 0.55, y2 * p2 * zoom * 0.55, x2 * p2 * zoom * 0.55);
              }
            }
          }
          // Three rings start 0.16 apart in t2. Each grows from 8 to 68 while fading, and is drawn
          // only while t2 is in (0, 1).
          for (int i = 0; i < 3; i++)
          {
            double t2 = t * 1.5 - i * 0.16;
            if (t2 > 0 && t2 < 1)
              CxRing(g, i % 2 == 0 ? colA : colB, fade * (1.0 - t2), 1.2, 0, 0, 8 + t2 * 60);
          }
          return;

        case "cvesica":
          // This ease saturates at t ≈ 0.71, and the circle radius vr goes from 6 to 30.
          double eass6 = 1.0 - Math.Pow(1.0 - Math.Min(1.0, t * 1.4), 3);
          double vr = 6.0 + eass6 * 24.0;
          double vrot = seed;
          // Three pairs of circles lie along directions 60° apart. The two circles in each pair
          // sit at ±vr/2, so their centres are exactly one radius apart.
          for (int i = 0; i < 3; i++)
          {
            double va = vrot + i * 1.0472;
            CxRing(g, colA, fade, 1.2, Math.Cos(va) * vr * 0.5, Math.Sin(va) * vr * 0.5, vr);
            CxRing(g, colB, fade, 1.2, -Math.Cos(va) * vr * 0.5, -Math.Sin(va) * vr * 0.5, vr);
          }
          // The hexagon's radius is 0.87·vr, about √3/2·vr, and it is turned 30° from the pair
          // directions.
          CxNeonPoly(g, Color.White, fade * 0.8, 1.0, 0, 0, 6, vr * 0.87, vrot + 0.5236);
          for (int i = 0; i < 3; i++)
          {
            // Three white ripples start 0.2 apart and grow from vr to vr + 40.
            double t2 = t * 1.4 - i * 0.2;
            if (t2 > 0 && t2 < 1)
              CxRing(g, Color.White, fade * (1.0 - t2) * 0.6, 1.0, 0, 0, vr + t2 * 40);
          }
          return;

        case "clotus":
          double eass7 = 1.0 - Math.Pow(1.0 - Math.Min(1.0, t * 1.5), 3);
          // There are four rings. Ring r has 8 + 4r petals (8, 12, 16, 20) at a radius of 6, 15,
          // 24 or 33 times the ease.
          for (int r = 0; r < 4; r++)
          {
            int petals = 8 + r * 4;
            double rad = (6 + r * 9) * eass7;
            // Each ring fades in over 1/2.2 of t, starting at r·0.25/2.2. For example, ring 2
            // starts at t ≈ 0.23 and is full at t ≈ 0.68.
            double alpha = Math.Min(1.0, Math.Max(0, t * 2.2 - r * 0.25));
            for (int i = 0; i < petals; i++)
            {
              double amp = seed + i * 6.2832 / petals + r * 0.2;
              // The petal's position angle is also passed as the ellipse angle, so petals point
              // outward. The +0.5 and +0.3 keep a small petal visible while alpha is 0.
              CxEllS(g, Mix(colA, colB, r / 3.0), fade * alpha, 1.0, Math.Cos(amp) * rad, Math.Sin(amp) * rad, amp, (4 + r * 2.5) * alpha + 0.5, (1.8 + r) * alpha + 0.3);
            }
          }
          CxDisc(g, colB, fade * 0.6, 0, 0, 4);
          CxDisc(g, Color.White, fade, 0, 0, 2);
          return;

        case "cseed":
          // This value pulses between 0 and 1 with a period of 2π/18 ≈ 0.35 in t. It drives ring
          // width and dot alpha.
          double seed2 = 0.5 + 0.5 * Math.Sin(t * 18.0);
          double eass8 = 1.0 - Math.Pow(1.0 - Math.Min(1.0, t * 1.5), 3);
          // This ease saturates at t ≈ 0.67, and `arm` goes from 5 to 19.
          double arm = 5.0 + eass8 * 14.0;
          for (int i = 0; i < 6; i++)
          {
            // Six circles of radius `arm` are centred at distance `arm`, so each passes through
            // the origin. They rotate at 1 rad per unit of t.
            double va = seed + i * 1.0472 + t;
            CxRing(g, i % 2 == 0 ? colA : colB, fade, 1.2 + seed2 * 0.6, Math.Cos(va) * arm, Math.Sin(va) * arm, arm);
          }
          CxRing(g, Color.White, fade * 0.9, 1.4, 0, 0, arm);
          CxRing(g, colA, fade * 0.5, 2.0, 0, 0, arm * 2.0);
          for (int i = 0; i < 12; i++)
          {
            // Twelve dots sit on the 2·arm circle every 30° and turn the opposite way at 2 rad per
            // unit of t.
            double va = seed + i * 0.5236 - t * 2.0;
            CxDisc(g, Color.White, fade * seed2, Math.Cos(va) * arm * 2.0, Math.Sin(va) * arm * 2.0, 1.2);
          }
          return;

        case "meteorimpact":
          // The meteor falls from (70, −100), up and to the right, toward the origin.
          double dirX = 70.0, dirY = -100.0;
          // During the first 0.22 of t only the falling meteor is drawn, and ft maps that span to
          // 0–1.
          if (t < 0.22)
          {
            double ft = t / 0.22;
            double fx0 = dirX * (1 - ft), fy0 = dirY * (1 - ft);
            // Three trail strokes point back along the approach at 0.5, 0.38 and 0.22 of the
            // direction. Each is narrower and brighter than the last.
            CxSeg(g, Color.FromArgb(255, 70, 10), fade * 0.3, 12, fx0, fy0, fx0 + dirX * 0.5, fy0 + dirY * 0.5);
            CxSeg(g, Color.FromArgb(255, 150, 40), fade * 0.7, 6, fx0, fy0, fx0 + dirX * 0.38, fy0 + dirY * 0.38);
            CxSeg(g, Color.FromArgb(255, 235, 170), fade, 2.4, fx0, fy0, fx0 + dirX * 0.22, fy0 + dirY * 0.22);
            CxDisc(g, Color.FromArgb(255, 120, 30), fade * 0.45, fx0, fy0, 9); CxDisc(g, Color.FromArgb(78, 66, 58), fade, fx0, fy0, 4.6);
            CxRing(g, Color.FromArgb(255, 180, 80), fade, 1.4, fx0, fy0, 5); CxDisc(g, Color.FromArgb(255, 230, 160), fade, fx0 - 1.4, fy0 + 1.4, 1.6);
            // The early return keeps the impact from drawing during the fall.
            return;
          }
          // `boom` maps t from 0.22–1 onto 0–1, and boomE is its cubic ease-out.
          double boom = (t - 0.22) / 0.78;
          double boomE = 1.0 - Math.Pow(1.0 - boom, 3);
          // The white flash lasts for boom < 0.14, shrinking in radius from 40 to 6 as it fades.
          if (boom < 0.14)
            CxDisc(g, Color.White, fade * (1.0 - boom / 0.14), 0, 0, 34.0 * (1.0 - boom / 0.14) + 6);
          // The fire discs drift upward (negative y) while they expand and fade as 1 − boom.
          CxDisc(g, Color.FromArgb(255, 50, 0), fade * 0.32 * (1 - boom), 0, -boomE * 6, 14 + boomE * 32);
          CxDisc(g, Color.FromArgb(255, 130, 30), fade * 0.6 * (1 - boom), 0, -boomE * 4, 10 + boomE * 20);
          CxDisc(g, Color.FromArgb(255, 225, 140), fade * (1 - boom), 0, 0, 6 + boomE * 7);
          CxRing(g, Color.FromArgb(255, 210, 140), fade * (1 - boom), 2.6 * (1 - boom) + 0.5, 0, 0, 8 + boomE * 78);
          CxEllS(g, Color.FromArgb(255, 140, 50), fade * (1 - boom) * 0.85, 1.8, 0, 6, 0, 10 + boomE * 90, 3 + boomE * 18);
          for (int i = 0; i < 14; i++)
          {
            // Fourteen chunks are spread over angles from −π to 0, the upper half on screen, with
            // a per-index offset scaled by 0.35.
            double da = -3.1416 + (i + 0.5) / 14.0 * 3.1416 + (Hh(i, seed) - 0.5) * 0.35;
            double dist = 42 + Hh(i, 2) * 55;
            // Chunks move out linearly with boom, plus a boom²·70 downward term, so they arc and
            // fall.
            double dx = Math.Cos(da) * dist * boom, dy = Math.Sin(da) * dist * boom + boom * boom * 70;
            CxRRect(g, Color.FromArgb(92, 76, 66), fade, dx, dy, 3 + Hh(i, 3) * 2.6, 2.4 + Hh(i, 4) * 2, boom * 9 + i);
            // Each ember sits 3 units behind its chunk along the chunk's direction.
            CxDisc(g, Color.FromArgb(255, 150, 50), fade * (1 - boom) * 0.85, dx - Math.Cos(da) * 3, dy - Math.Sin(da) * 3, 1.7);
          }
          for (int i = 0; i < 18; i++)
          {
            // Eighteen streaks are spaced 0.349 rad apart, covering the full circle. Each runs
            // radially from 0.68·sr out to sr.
            double sa = seed + i * 0.349;
            double sr = 6 + boomE * (32 + Hh(i, 5) * 38);
            CxSeg(g, i % 2 == 0 ? Color.FromArgb(255, 205, 90) : Color.White, fade * (1 - boom), 1.1,
              Math.Cos(sa) * sr * 0.68, Math.Sin(sa) * sr * 0.68, Math.Cos(sa) * sr, Math.Sin(sa) * sr);
          }
          for (int i = 0; i < 7; i++)
          {
            // Seven smoke puffs start 0.08 apart in boom·1.25. Each rises up to 32 + 9i while it
            // widens.
            double puff = boom * 1.25 - i * 0.08;
            if (puff <= 0) continue;
            CxDisc(g, Color.FromArgb(66, 58, 58), fade * 0.38 * (1 - boom), Math.Sin(i * 1.7 + seed) * 9 * puff, -puff * (32 + i * 9), 6 + puff * 15);
          }
          // The crater glow and the dark pit are both centred at y = 6, below the impact point.
          CxEllF(g, Color.FromArgb(255, 100, 20), fade * 0.65 * (1 - boom * 0.5), 0, 6, 0, 17 + boomE * 6, 4.5 + boomE * 2);
          CxEllF(g, Color.FromArgb(42, 22, 16), fade * 0.85, 0, 6, 0, 10 + boomE * 4, 2.6 + boomE * 1.2);
          return;

        case "cowabduct":
          // When SnR − SnL is under 10, baseY falls back to 126 instead of −SnT.
          double baseY = -SnT;
          if (SnR - SnL < 10)
            baseY = 126.0;
          // The beam height is baseY − 30, clamped to 46–96, then bobbed by ±2.5. For example,
          // baseY 126 gives topY −96, and baseY 60 clamps to −46.
          double topY = -Math.Max(46.0, Math.Min(96.0, baseY - 30.0)); topY += Math.Sin(t * 18) * 2.5;
          double driftX = Math.Sin(t * 7) * 3.0;
          // beamR ramps over the first 0.12 of t. beamT stays 0 until t = 0.86 and then reaches 1
          // at t = 1.
          double beamR = Math.Min(1.0, t / 0.12);
          double beamT = Math.Max(0, (t - 0.86) / 0.14);
          // After t = 0.86 the beam top flies off, reaching +160 horizontally and -120 vertically at
          // t = 1.
          double beamOffX = driftX + beamT * beamT * 160.0, beamOffY = topY - beamT * beamT * 120.0;
          // The beam fades in over t 0.08–0.18 and out over 0.84–0.90, and it is skipped entirely
          // while this is 0.
          double beamA = Math.Min(1.0, Math.Max(0, (t - 0.08) / 0.10)) * (1 - Math.Min(1, Math.Max(0, (t - 0.84) / 0.06)));
          if (beamA > 0)
          {
            // The ground width grows to 30 with beamA. The flicker factor stays between 0.85 and
            // 1.
            double bw = 30.0 * beamA, flk = 0.85 + 0.15 * Math.Sin(t * 50);
            // Two triangles form a trapezoid from ±8 at the beam top down to ±bw at y = 10.
            CxTri(g, colA, fade * 0.13 * flk, beamOffX - 8, beamOffY + 8, beamOffX + 8, beamOffY + 8, bw, 10);
            CxTri(g, colA, fade * 0.13 * flk, beamOffX - 8, beamOffY + 8, -bw, 10, bw, 10);
            CxTri(g, Color.White, fade * 0.10 * beamA, beamOffX - 3, beamOffY + 8, beamOffX + 3, beamOffY + 8, 0, 10);
            CxEllF(g, colA, fade * 0.35 * beamA, 0, 10, 0, bw * 1.1, 5.0);
            CxEllS(g, colB, fade * 0.9 * beamA, 1.2, 0, 10, 0, bw, 4.4);
            for (int i = 0; i < 4; i++)
            {
              // Four rings scroll up the beam a quarter-cycle apart. Each narrows from bw to 8 and
              // follows the beam's horizontal offset as f goes from 0 to 1.
              double f = (t * 2.2 + i * 0.25) % 1.0;
              double yy = 10 + (beamOffY + 8 - 10) * f;
              double rw = bw * (1 - f) + 8 * f;
              CxEllS(g, colB, fade * beamA * (1 - f) * 0.8, 1.1, beamOffX * f, yy, 0, rw, rw * 0.2);
            }
            for (int i = 0; i < 12; i++)
            {
              // Each spark has its own phase offset. It moves from a spread at the ground toward
              // the beam top while its spread narrows.
              double sparkT = (t * 1.7 + Hh(i, 2)) % 1.0;
              CxDisc(g, i % 2 == 0 ? colA : Color.White, fade * beamA * (1 - sparkT * 0.5), (Hh(i, 3) - 0.5) * bw * 1.5 * (1 - sparkT) + beamOffX * sparkT, 6 + (beamOffY - 2) * sparkT, 1.2);
            }
          }
          // shipIn ramps over t 0.10–0.42. `lift` ramps over 0.18–0.84 and is smoothed with 3x² −
          // 2x³.
          double shipIn = Math.Min(1.0, Math.Max(0, (t - 0.1) / 0.32));
          double lift = Math.Min(1.0, Math.Max(0, (t - 0.18) / 0.66));
          double liftE = lift * lift * (3 - 2 * lift);
          if (t < 0.86)
          {
            // Rises from the origin to just under the beam top, ending 10 below beamOffY.
            double shipX = beamOffX * liftE;
            // The figure dips by up to 4 while shipIn runs, before it is lifted.
            double shipY = (beamOffY + 10) * liftE - Math.Sin(shipIn * 3.1416) * 4;
            // It makes one half turn over shipIn, with a small wobble that grows with lift.
            double rot = shipIn * 3.1416 * 1.0 + Math.Sin(t * 9) * 0.12 * lift;
            // Every part below places a local point (px, py) at shipX + (px·cos − py·sin)·sc,
            // shipY + (px·sin + py·cos)·sc. For example, (7.5, −1.8) at rot 0 and sc 1 lands at
            // (shipX + 7.5, shipY − 1.8).
            double cosR = Math.Cos(rot), sinR = Math.Sin(rot);
            // The scale shrinks from 1.55 to 1.55·0.38 ≈ 0.59 as the figure rises toward the beam
            // top.
            double sc = 1.55 * (1 - liftE * 0.62);
            // The figure fades out over the last tenth of lift.
            double boltAlpha = fade * (1 - Math.Max(0, (lift - 0.9) / 0.1));
            CxDisc(g, colA, boltAlpha * 0.22, shipX, shipY, 15 * sc);
            // The parts are drawn back to front, so later shapes paint over earlier ones. Each
            // light stroke is followed by a short dark stroke at its end.
            CxSeg(g, Color.FromArgb(250, 250, 250), boltAlpha, 1.3 * sc, shipX + (7.5 * cosR - -1.8 * sinR) * sc, shipY + (7.5 * sinR + -1.8 * cosR) * sc, shipX + (10.5 * cosR - -6 * sinR) * sc, shipY + (10.5 * sinR + -6 * cosR) * sc);
            CxSeg(g, Color.FromArgb(31, 36, 48), boltAlpha, 1.4 * sc, shipX + (10.5 * cosR - -6 * sinR) * sc, shipY + (10.5 * sinR + -6 * cosR) * sc, shipX + (11.2 * cosR - -7.2 * sinR) * sc, shipY + (11.2 * sinR + -7.2 * cosR) * sc);
            CxSeg(g, Color.FromArgb(250, 250, 250), boltAlpha, 1.9 * sc, shipX + (-4.5 * cosR - 2 * sinR) * sc, shipY + (-4.5 * sinR + 2 * cosR) * sc, shipX + (-4.5 * cosR - 7.2 * sinR) * sc, shipY + (-4.5 * sinR + 7.2 * cosR) * sc);
            CxSeg(g, Color.FromArgb(31, 36, 48), boltAlpha, 2.0 * sc, shipX + (-4.5 * cosR - 6.6 * sinR) * sc, shipY + (-4.5 * sinR + 6.6 * cosR) * sc, shipX + (-4.5 * cosR - 7.8 * sinR) * sc, shipY + (-4.5 * sinR + 7.8 * cosR) * sc);
            CxSeg(g, Color.FromArgb(250, 250, 250), boltAlpha, 1.9 * sc, shipX + (-2.2 * cosR - 2 * sinR) * sc, shipY + (-2.2 * sinR + 2 * cosR) * sc, shipX + (-2.2 * cosR - 7.2 * sinR) * sc, shipY + (-2.2 * sinR + 7.2 * cosR) * sc);
            CxSeg(g, Color.FromArgb(31, 36, 48), boltAlpha, 2.0 * sc, shipX + (-2.2 * cosR - 6.6 * sinR) * sc, shipY + (-2.2 * sinR + 6.6 * cosR) * sc, shipX + (-2.2 * cosR - 7.8 * sinR) * sc, shipY + (-2.2 * sinR + 7.8 * cosR) * sc);
            CxSeg(g, Color.FromArgb(250, 250, 250), boltAlpha, 1.9 * sc, shipX + (4 * cosR - 2 * sinR) * sc, shipY + (4 * sinR + 2 * cosR) * sc, shipX + (4 * cosR - 7.2 * sinR) * sc, shipY + (4 * sinR + 7.2 * cosR) * sc);
            CxSeg(g, Color.FromArgb(31, 36, 48), boltAlpha, 2.0 * sc, shipX + (4 * cosR - 6.6 * sinR) * sc, shipY + (4 * sinR + 6.6 * cosR) * sc, shipX + (4 * cosR - 7.8 * sinR) * sc, shipY + (4 * sinR + 7.8 * cosR) * sc);
            CxSeg(g, Color.FromArgb(250, 250, 250), boltAlpha, 1.9 * sc, shipX + (6.2 * cosR - 2 * sinR) * sc, shipY + (6.2 * sinR + 2 * cosR) * sc, shipX + (6.2 * cosR - 7.2 * sinR) * sc, shipY + (6.2 * sinR + 7.2 * cosR) * sc);
            CxSeg(g, Color.FromArgb(31, 36, 48), boltAlpha, 2.0 * sc, shipX + (6.2 * cosR - 6.6 * sinR) * sc, shipY + (6.2 * sinR + 6.6 * cosR) * sc, shipX + (6.2 * cosR - 7.8 * sinR) * sc, shipY + (6.2 * sinR + 7.8 * cosR) * sc);
            CxEllF(g, Color.FromArgb(40, 40, 50), boltAlpha * 0.35, shipX + (0.8 * cosR - 0.6 * sinR) * sc, shipY + (0.8 * sinR + 0.6 * cosR) * sc, rot, 9.4 * sc, 5.4 * sc);
            CxEllF(g, Color.FromArgb(250, 250, 250), boltAlpha, shipX + (0.8 * cosR - 0 * sinR) * sc, shipY + (0.8 * sinR + 0 * cosR) * sc, rot, 8.6 * sc, 4.8 * sc);
            CxDisc(g, Color.FromArgb(31, 36, 48), boltAlpha, shipX + (2.5 * cosR - -1.6 * sinR) * sc, shipY + (2.5 * sinR + -1.6 * cosR) * sc, 1.9 * sc);
            CxDisc(g, Color.FromArgb(31, 36, 48), boltAlpha, shipX + (-1.8 * cosR - 1.4 * sinR) * sc, shipY + (-1.8 * sinR + 1.4 * cosR) * sc, 1.4 * sc);
            CxDisc(g, Color.FromArgb(31, 36, 48), boltAlpha, shipX + (5.6 * cosR - 1.2 * sinR) * sc, shipY + (5.6 * sinR + 1.2 * cosR) * sc, 1.1 * sc);
            CxEllF(g, Color.FromArgb(249, 168, 212), boltAlpha, shipX + (2.2 * cosR - 4.4 * sinR) * sc, shipY + (2.2 * sinR + 4.4 * cosR) * sc, rot, 1.6 * sc, 0.9 * sc);
            CxSeg(g, Color.FromArgb(253, 231, 176), boltAlpha, 0.8 * sc, shipX + (-9.6 * cosR - -5.6 * sinR) * sc, shipY + (-9.6 * sinR + -5.6 * cosR) * sc, shipX + (-10.4 * cosR - -7.6 * sinR) * sc, shipY + (-10.4 * sinR + -7.6 * cosR) * sc);
            CxSeg(g, Color.FromArgb(253, 231, 176), boltAlpha, 0.8 * sc, shipX + (-7.4 * cosR - -5.6 * sinR) * sc, shipY + (-7.4 * sinR + -5.6 * cosR) * sc, shipX + (-6.8 * cosR - -7.6 * sinR) * sc, shipY + (-6.8 * sinR + -7.6 * cosR) * sc);
            CxEllF(g, Color.FromArgb(250, 250, 250), boltAlpha, shipX + (-6.2 * cosR - -4.6 * sinR) * sc, shipY + (-6.2 * sinR + -4.6 * cosR) * sc, rot + -0.5, 1.5 * sc, 0.9 * sc);
            CxEllF(g, Color.FromArgb(250, 250, 250), boltAlpha, shipX + (-8.6 * cosR - -2.6 * sinR) * sc, shipY + (-8.6 * sinR + -2.6 * cosR) * sc, rot, 3.6 * sc, 3.3 * sc);
            CxDisc(g, Color.FromArgb(31, 36, 48), boltAlpha, shipX + (-8.2 * cosR - -4.6 * sinR) * sc, shipY + (-8.2 * sinR + -4.6 * cosR) * sc, 1.0 * sc);
            CxEllF(g, Color.FromArgb(249, 168, 212), boltAlpha, shipX + (-9.2 * cosR - -0.4 * sinR) * sc, shipY + (-9.2 * sinR + -0.4 * cosR) * sc, rot, 3 * sc, 2 * sc);
            CxDisc(g, Color.FromArgb(157, 23, 77), boltAlpha, shipX + (-10.2 * cosR - -0.5 * sinR) * sc, shipY + (-10.2 * sinR + -0.5 * cosR) * sc, 0.45 * sc);
            CxDisc(g, Color.FromArgb(157, 23, 77), boltAlpha, shipX + (-8.2 * cosR - -0.5 * sinR) * sc, shipY + (-8.2 * sinR + -0.5 * cosR) * sc, 0.45 * sc);
            CxDisc(g, Color.FromArgb(17, 24, 39), boltAlpha, shipX + (-10 * cosR - -3.4 * sinR) * sc, shipY + (-10 * sinR + -3.4 * cosR) * sc, 0.7 * sc);
            CxDisc(g, Color.FromArgb(17, 24, 39), boltAlpha, shipX + (-7.4 * cosR - -3.4 * sinR) * sc, shipY + (-7.4 * sinR + -3.4 * cosR) * sc, 0.7 * sc);
            CxDisc(g, Color.FromArgb(250, 250, 250), boltAlpha, shipX + (-9.8 * cosR - -3.6 * sinR) * sc, shipY + (-9.8 * sinR + -3.6 * cosR) * sc, 0.25 * sc);
            CxDisc(g, Color.FromArgb(250, 250, 250), boltAlpha, shipX + (-7.2 * cosR - -3.6 * sinR) * sc, shipY + (-7.2 * sinR + -3.6 * cosR) * sc, 0.25 * sc);
            // The label appears only while shipIn is between 0.2 and 0.95, at a fixed offset from
            // the figure.
            if (shipIn > 0.2 && shipIn < 0.95)
            {
              CxText(g, Color.White, boltAlpha, 7, shipX + 14, shipY - 12, -0.2, "MOO!");
            }
          }
          // The saucer sits at the moving beam top and grows from 0.4 to full size as beamR ramps.
          double posF = 0.4 + 0.6 * beamR, posX = beamOffX, posY = beamOffY;
          CxEllF(g, colA, fade * 0.25, posX, posY + 4, 0, 30 * posF, 10 * posF);
          CxEllF(g, Color.FromArgb(148, 163, 184), fade, posX, posY + 3, 0, 22 * posF, 6.5 * posF);
          CxEllF(g, Color.FromArgb(203, 213, 225), fade, posX, posY, 0, 22 * posF, 4.5 * posF);
          CxEllF(g, Color.FromArgb(100, 116, 139), fade, posX, posY + 6.5, 0, 9 * posF, 2.4 * posF);
          CxEllF(g, Color.FromArgb(125, 211, 252), fade * 0.9, posX, posY - 3.5, 0, 10 * posF, 7 * posF);
          CxEllF(g, Color.White, fade * 0.6, posX - 3 * posF, posY - 6 * posF, 0, 3.5 * posF, 2 * posF);
          // Seven lights are spaced 2.9·posF apart under the saucer. Each blinks with its own
          // phase from sin(t·40 + i).
          for (int i = 0; i < 7; i++)
          {
            double wx = (i - 3) * 2.9 * posF;
            CxDisc(g, i % 2 == 0 ? colB : Color.White, fade * (0.5 + 0.5 * Math.Sin(t * 40 + i)), posX + wx, posY + 3.5, 1.3 * posF);
          }
          // The flash runs from t 0.80 to 0.92 and peaks linearly at 0.86, where fl is 1, falling
          // to 0 at both ends.
          if (t > 0.8 && t < 0.92)
          {
            double fl = 1.0 - Math.Abs(t - 0.86) / 0.06;
            CxDisc(g, Color.White, fade * fl * 0.8, posX, posY, 14.0 * fl + 2);
            CxStar4(g, colB, fade * fl, posX, posY, 26.0 * fl, t * 5);
          }
          // Once the beam top starts flying off, a fading streak joins the saucer to the point it
          // left from.
          if (beamT > 0)
          {
            CxSeg(g, colA, fade * 0.5 * (1 - beamT), 6, posX, posY, driftX, topY);
            CxSeg(g, Color.White, fade * (1 - beamT), 1.6, posX, posY, driftX, topY);
          }
          return;

        case "rocketlaunch":
          // rf divides fade by 1 − t, with a floor of 0.02 on the divisor, and caps the result at
          // 1. For example, fade 0.3 at t 0.5 gives rf 0.6.
          double rf = Math.Min(1.0, fade / Math.Max(0.02, 1.0 - t));
          // The ascent finishes at t = 0.58. rl² makes the height accelerate.
          double rl = Math.Min(1.0, t / 0.58), rl2 = rl * rl;
          if (t >= 0.58)
          {
            // After the ascent, popT maps t from 0.58–1 onto 0–1 for the burst.
            double popT = (t - 0.58) / 0.42;
            double popE = 1.0 - Math.Pow(1.0 - popT, 3);
            // The burst is centred where the ascent ends: x = 14·sin(3) ≈ 1.98 and y = −150,
            // matching rxs and ry at rl = 1.
            double popX = Math.Sin(3.0) * 14.0, popY = -150.0;
            double popA = rf * (1 - popT);
            if (popT < 0.14)
              CxDisc(g, Color.White, rf * (1 - popT / 0.14), popX, popY, 22 * (1 - popT / 0.14) + 4);
            CxRing(g, Color.FromArgb(253, 224, 71), popA, 2.4 * (1 - popT) + 0.4, popX, popY, 8 + popE * 70);
            // Twenty sparks are spaced 0.31416 rad apart, covering the full circle. A popT²·34
            // term pulls them downward.
            for (int i = 0; i < 20; i++)
            {
              double sa = i * 0.31416 + seed;
              double sl = 48 + Hh(i, 3) * 46;
              double sx = popX + Math.Cos(sa) * sl * popE, sy = popY + Math.Sin(sa) * sl * popE + popT * popT * 34;
              Color sparkCol = Hsv(Hh(i, 5) * 360, 0.75, 1.0);
              CxSeg(g, sparkCol, popA * 0.55, 2, popX + Math.Cos(sa) * sl * popE * 0.72, popY + Math.Sin(sa) * sl * popE * 0.72 + popT * popT * 24, sx, sy);
              CxStar4(g, sparkCol, popA, sx, sy, 3.4 * (1 - popT) + 1.2, popT * 6 + i);
            }
            // Ten confetti pieces fall faster than the sparks, with popT²·60, and spin with popT.
            for (int i = 0; i < 10; i++)
            {
              double ca = i * 0.628 + seed * 2;
              double cd = 20 + Hh(i, 7) * 30;
              CxRRect(g, Hsv(Hh(i, 8) * 360, 0.7, 1.0), popA, popX + Math.Cos(ca) * cd * popE, popY + Math.Sin(ca) * cd * popE + popT * popT * 60, 3, 1.8, popT * 9 + i);
            }
            return;
          }
          // The rocket follows y = −150·rl² and x = 14·rl·sin(3·rl).
          double ry = -rl2 * 150.0, rxs = Math.Sin(rl * 3.0) * 14.0 * rl;
          // The heading starts straight up (−π/2) and tilts by up to 0.45·rl·cos(3·rl) rad.
          double rang = -1.5708 + Math.Cos(rl * 3.0) * 0.45 * rl;
          double rcos = Math.Cos(rang), rsin = Math.Sin(rang);
          // A launch ring and a dust ellipse show only during t < 0.26, fading linearly.
          if (t < 0.26)
          {
            CxRing(g, Color.White, rf * (1 - t / 0.26), 2, 0, 4, 6 + t * 140);
            CxEllS(g, Color.FromArgb(203, 213, 225), rf * 0.5 * (1 - t / 0.26), 2, 0, 6, 0, 10 + t * 120, 3 + t * 30);
          }
          for (int i = 0; i < 10; i++)
          {
            // Ten smoke puffs sit at earlier points on the same path, rl − 0.055·(i+1). Older
            // puffs are larger, lower and fainter.
            double pt = rl - (i + 1) * 0.055;
            if (pt <= 0) continue;
            double py = -pt * pt * 150.0, px = Math.Sin(pt * 3.0) * 14.0 * pt;
            CxDisc(g, Color.FromArgb(203, 213, 225), rf * 0.4 * (1 - i / 10.0), px + (Hh(i, seed) - 0.5) * 10 * i / 10.0, py + i * 2.5, 3 + i * 1.5);
          }
          // The flame length depends on Floor(t·60), so it stays constant within each 1/60 of t
          // and then jumps.
          double rlen = 6.0 + Hh(Math.Floor(t * 60), 3) * 5.0;
          // The rocket is drawn in a frame along the heading (rcos, rsin) with perpendicular
          // (−rsin, rcos). The flame sits behind −6, the body spans −6 to +7, and the nose reaches
          // +15.
          CxSeg(g, Color.FromArgb(249, 115, 22), rf * 0.7, 6, rxs - rcos * 6, ry - rsin * 6, rxs - rcos * (6 + rlen), ry - rsin * (6 + rlen));
          CxSeg(g, Color.FromArgb(253, 224, 71), rf, 3, rxs - rcos * 6, ry - rsin * 6, rxs - rcos * (5 + rlen * 0.6), ry - rsin * (5 + rlen * 0.6));
          // The two fins mirror each other by flipping the sign of the perpendicular term.
          CxTri(g, Color.FromArgb(220, 38, 38), rf, rxs - rcos * 3 + -rsin * 3, ry - rsin * 3 + rcos * 3, rxs - rcos * 9 + -rsin * 7, ry - rsin * 9 + rcos * 7, rxs - rcos * 7 + -rsin * 2, ry - rsin * 7 + rcos * 2);
          CxTri(g, Color.FromArgb(220, 38, 38), rf, rxs - rcos * 3 - -rsin * 3, ry - rsin * 3 - rcos * 3, rxs - rcos * 9 - -rsin * 7, ry - rsin * 9 - rcos * 7, rxs - rcos * 7 - -rsin * 2, ry - rsin * 7 - rcos * 2);
          CxSeg(g, Color.FromArgb(241, 245, 249), rf, 7, rxs - rcos * 6, ry - rsin * 6, rxs + rcos * 7, ry + rsin * 7);
          CxTri(g, Color.FromArgb(239, 68, 68), rf, rxs + rcos * 15, ry + rsin * 15, rxs + rcos * 7 + -rsin * 3.6, ry + rsin * 7 + rcos * 3.6, rxs + rcos * 7 - -rsin * 3.6, ry + rsin * 7 - rcos * 3.6);
          // The window sits at +2 along the heading, with a small highlight offset across it.
          CxDisc(g, Color.FromArgb(56, 189, 248), rf, rxs + rcos * 2, ry + rsin * 2, 2);
          CxDisc(g, Color.White, rf, rxs + rcos * 2.6 - -rsin * 0.7, ry + rsin * 2.6 - rcos * 0.7, 0.7);
          return;

        case "bulletholes":
          for (int i = 0; i < 3; i++)
          {
            // Three holes appear at t = 0, 0.2 and 0.4, and a hole is skipped until its t2 reaches
            // 0.
            double t2 = t * 3.0 - i * 0.6;
            if (t2 < 0) continue;
            // Each hole has a per-index position within about ±30 by ±22, and fades in over t2
            // 0–1/3.
            double hx = (Hh(i, 3) - 0.5) * 60, hy = (Hh(i, 4) - 0.5) * 44, a = fade * Math.Min(1.0, t2 * 3.0);
            for (int j = 0; j < 7; j++)
            {
              // Seven cracks are spaced TAU/7 apart, with lengths 13 + 14·Hh(j, i).
              double ca = seed + i + j * TAU / 7.0, l = 13 + Hh(j, i) * 14;
              // Both coordinates share the angle ca, so each crack traces out along one ray from
              // the hole and back.
              CxCurve(g, Color.FromArgb(220, 225, 235), a * 0.9, 1.4, 4, false,
                u => hx + Math.Sin(u * Math.PI) * l * Math.Cos(ca),
                u => hy + Math.Sin(u * Math.PI) * l * Math.Sin(ca));
            }
            CxDisc(g, Color.FromArgb(40, 40, 50), a, hx, hy, 6.2); CxRing(g, Color.FromArgb(170, 170, 180), a, 1.8, hx, hy, 6.6);
            // The flash disc is visible only for t2 < 0.25.
            CxDisc(g, Color.FromArgb(255, 230, 150), a * Math.Max(0, 1 - t2 * 4), hx, hy, 12);
          }
          return;

        case "vinesprout":
          // This is a quadratic ease-out: growth is fastest at the start and ends at e = 1 when t
          // = 1.
          double e = 1.0 - Math.Pow(1.0 - t, 2);
          for (int i = 0; i < 5; i++)
          {
            double va = seed + i * TAU / 5.0;
            // Five vines spread TAU/5 apart. A point a along a vine lies at distance a·(12 + 44e),
            // bent by 0.5·sin(5a). The stroke thins from 2.2 to 1.1.
            CxCurve(g, Color.FromArgb(56, 160, 70), fade, 2.2 * (1.0 - t * 0.5), 20, false,
              a => Math.Cos(va + Math.Sin(a * 5) * 0.5) * a * (12 + e * 44),
              a => Math.Sin(va + Math.Sin(a * 5) * 0.5) * a * (12 + e * 44));
            for (int j = 1; j < 4; j++)
            {
              // Leaves sit at a = 0.25, 0.5 and 0.75 on the same formula as the vine, alternating
              // colour and a ±0.9 tilt.
              double a = j / 4.0;
              double lx = Math.Cos(va + Math.Sin(a * 5) * 0.5) * a * (12 + e * 44), ly = Math.Sin(va + Math.Sin(a * 5) * 0.5) * a * (12 + e * 44);
              CxEllF(g, j % 2 == 0 ? Color.FromArgb(90, 205, 95) : Color.FromArgb(60, 170, 75), fade, lx, ly, va + (j % 2 == 0 ? 0.9 : -0.9), 4 * e + 1, 2 * e + 0.6);
            }
            // The vine formula at a = 1 gives the tip, where a five-petal flower with petals 72°
            // apart is drawn.
            double ex = Math.Cos(va + Math.Sin(5) * 0.5) * (12 + e * 44), ey = Math.Sin(va + Math.Sin(5) * 0.5) * (12 + e * 44);
            for (int j = 0; j < 5; j++) CxDisc(g, colA, fade, ex + Math.Cos(j * 1.2566) * 3.4 * e, ey + Math.Sin(j * 1.2566) * 3.4 * e, 2.4 * e + 0.3);
            CxDisc(g, Color.FromArgb(255, 214, 80), fade, ex, ey, 1.6 * e + 0.2);
          }
          return;

        case "cashburst":
          for (int i = 0; i < 12; i++)
          {
            // Each bill's angle starts straight up (−π/2) and is offset per index by (Hh −
            // 0.5)·2.6.
            double a = -Math.PI / 2 + (Hh(i, 1) - 0.5) * 2.6;
            // Each bill moves linearly with t, with a stronger vertical factor (1.5 against 1.3),
            // plus 80·t² of fall.
            double d = 40 + Hh(i, 2) * 30, px = Math.Cos(a) * d * t * 1.3, py = Math.Sin(a) * d * t * 1.5 + 80 * t * t;
            // Higher indices spin faster, at 6 + i rad per unit of t.
            double spin = seed + t * (6 + i) + i;
            CxRRect(g, Color.FromArgb(110, 190, 100), fade, px, py, 16, 8, spin);
            CxRRect(g, Color.FromArgb(70, 140, 70), fade * 0.9, px, py, 13, 5.4, spin);
            CxText(g, Color.FromArgb(220, 255, 210), fade, 6, px, py, spin, "$");
          }
          // The heading text fades in over the first sixth of t and rises 20 units over the
          // effect.
          CxText(g, Color.FromArgb(120, 220, 110), fade * Math.Min(1.0, t * 6.0), 14, 0, -6 - t * 20, 0, "$$$");
          return;

      }
    }
  }
}
