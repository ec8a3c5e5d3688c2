/*
 * Draws one frame of an animated cursor trail from a list of timed points. DrawTrailList_19 walks
 * the point history from its oldest pair to its newest. It fades each pair by age against a
 * duration taken from Settings and skips points by style-specific patterns on N. For the 'dstorm'
 * style it paints a banded, flickering body, a fan-shaped ornament at the oldest end, a large
 * symmetric head figure with wing-like side structures, and a timed beam. Most shapes sit in a
 * local frame built from a unit heading and its normal, scaled by Settings.Width, and animate from
 * a millisecond clock measured from born; because later calls overdraw earlier ones, the head,
 * drawn on the last pass, lies above the body.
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
        /// Paints the trail for one frame onto g and treats history[0] as the current head. The
        /// loop runs i from Count-1 down to 1, so the pair farthest from the head is drawn first
        /// and each nearer pair over it; the head block runs on the final pass, i == 1. Each
        /// PointAge supplies P (position), Time (compared against Stopwatch timestamps) and N (a
        /// per-point counter used for skipping and animation phase). Settings, born, BreathClock,
        /// headPass, noHead, lowDetail and trArc are only read here; nothing is written back.
        /// </summary>
        private void DrawTrailList_19(Graphics g, List<PointAge> history)
{
  double a = TrailBack(Settings.Shape);
  string b = Settings.Trail;
  // Fewer than two points give no segment, so the method returns before any timing work. 'none'
  // and any style IsParticleTrail accepts are not drawn by this method.
  if (b == "none" || IsParticleTrail(b) || history.Count < 2)
    return;
  // One timestamp is taken per frame so every segment's age is measured against the same instant.
  // Ages use Stopwatch ticks, while animation phases use clock below.
  long t0 = Stopwatch.GetTimestamp();
  // Milliseconds since born. Every sine phase, stepped flicker and rotation below is driven by
  // this value, so all animation is relative to born.
  double clock = (DateTime.UtcNow - born).TotalMilliseconds;
  // Lifetime of a point in ms. Example: Length 10 with TrailMul 1 gives (120 + 140) * 1 = 260 ms,
  // so a point 130 ms old has fresh 0.5.
  double dur = (120 + Settings.Length * 14) * TrailMul(b);
  // TrailOpacity and Glow are percentages turned into 0–1 factors. op caps every segment alpha,
  // and gl scales the underlay pass.
  double op = Settings.TrailOpacity / 100.0;
  double gl = Settings.Glow / 100.0;
  double trueHue = Settings.TrailColor.GetHue();
  if (Settings.Cycle)
    trueHue = clock * Settings.ColorSpeed / 900.0;
  double sp = Settings.ColorSpeed / 100.0;
  double wv = Settings.EffSpeed();
  bool monoT = b == "line" || b == "gradient" || b == "rainbow" || b == "wave" || b == "dash";
  // Both trail colors go through CycCol with the same clock, so they change together from frame to
  // frame. The dstorm body passes them to Mix, and the head uses A for outlines and B for several
  // fills.
  Color A = CycCol(Settings.TrailColor, clock);
  Color B = CycCol(Settings.TrailColor2, clock);
  // With history[0] as the head, p = history[i] is the end of the pair farther from the head and n
  // the nearer end. n supplies the age, the skip counter and most animation phases.
  for (int i = history.Count - 1; i > 0; i--)
  {
    PointAge p = history[i],
      n = history[i - 1];
    // Age of the nearer end in ms: the tick difference times 1000 divided by Stopwatch.Frequency.
    double age = (t0 - n.Time) * 1000.0 / Stopwatch.Frequency;
    double fresh = 1 - age / dur;
    // Fresh falls from 1 at age 0 to 0 at age dur. Pairs at or past dur are skipped entirely,
    // which also skips the tail ornament or the head when their pair is that old.
    if (fresh <= 0)
      continue;
    // Skip patterns keyed on n.N, read here for whole-number N. dash drops groups of three (N 3–5,
    // 9–11, …), echo keeps every fourth point, beads every second, footprints and stitch every
    // third, and morse drops N % 6 of 3 and 5. A skipped pair also skips any head or tail drawing
    // tied to that index.
    if (b == "dash" && (n.N / 3) % 2 == 1)
      continue;
    if (b == "echo" && n.N % 4 != 0)
      continue;
    if (b == "beads" && n.N % 2 != 0)
      continue;
    if (b == "footprints" && n.N % 3 != 0)
      continue;
    if (b == "stitch" && n.N % 3 != 0)
      continue;
    if (b == "morse" && (n.N % 6 == 3 || n.N % 6 == 5))
      continue;
    // Width and alpha taper with fresh. The width never drops below 0.6, and alpha reaches full op
    // once fresh passes 1/1.2 ≈ 0.83. Example: Width 6 and fresh 0.5 give w 3 and al 0.6 * op.
    double w = Math.Max(0.6, Settings.Width * fresh);
    double al = op * Math.Min(1, fresh * 1.2);
    double x0 = p.P.X;
    double y0 = p.P.Y;
    double x1 = n.P.X;
    double y1 = n.P.Y;
    Color c1 = A;
    // rainbow builds its color from clock and N, so the hue argument scrolls over time and shifts
    // 5 per N step. gradient passes weight 1 - fresh to Mix: 0 at the newest pair and near 1 for a
    // pair about to expire.
    if (b == "rainbow")
      c1 = Hsl((clock * sp / 6 + n.N * 5), 0.9, 0.62);
    else if (b == "gradient")
      c1 = Mix(A, B, 1 - fresh);
    // Underlay stroke at al * gl * 0.4 alpha and 2.8 times the width plus 2. Example: w 6 gives an
    // 18.8-wide stroke. It is left out for comet and when lowDetail is set, and it is drawn before
    // the style so the style lies on top.
    if (gl > 0 && (b != "comet") && (!lowDetail))
      Seg(g, c1, al * gl * 0.4, w * 2.8 + 2, x0, y0, x1, y1);
    switch (b)
    {
      // dstorm: every pair farther than head2 from the head gets two rails and a flickering
      // zigzag. The first pass may also add the tail ornament, and the i == 1 pass draws the head
      // figure.
      case "dstorm":
        {
          // Distance from this pair's nearer end to the head point. The 1e-3 keeps the later
          // division finite when the two coincide.
          double vzx = history[0].P.X - x1;
          double vzy = history[0].P.Y - y1;
          double vl = Math.Sqrt(vzx * vzx + vzy * vzy) + 1e-3;
          Math.Max(0, -(vzx + vzy) / vl * 0.7071);
          // Radius around the head left free of body, so the body starts outside the head figure.
          // Example: Width 6 gives (2.7 + 5) * 1.55 * 1.75 ≈ 20.9 px.
          double head2 = (Settings.Width * 0.45 + 5) * 1.55 * 1.75;
          if (vl > head2)
          {
            // seg fades the body in over the first 12 px past head2; with head2 20.9, a pair 26.9
            // px from the head gets seg 0.5. The heading runs from the point four entries farther
            // back (clamped to the last index) to n, which smooths short jitter.
            double seg = Math.Min(1, (vl - head2) / 12),
          ux = (x1 - history[Math.Min(history.Count - 1, i + 4)].P.X),
          uy = (y1 - history[Math.Min(history.Count - 1, i + 4)].P.Y);
            double il = Math.Sqrt(ux * ux + uy * uy);
            // If that longer baseline is under 1.5 px, the heading falls back to this pair alone.
            // Adding 1e-3 before dividing keeps a zero-length heading from dividing by zero; it
            // stays a zero vector.
            if (il < 1.5)
            {
              ux = (x1 - x0);
              uy = (y1 - y0);
              il = Math.Sqrt(ux * ux + uy * uy);
            }
            il += 1e-3;
            ux /= il;
            uy /= il;
            double dzux = ux;
            double dzuy = uy;
            // Left-hand normal (-uy, ux). Every offset across the band below uses dznx/dzny, and
            // every offset along it uses dzux/dzuy.
            double dznx = -dzuy;
            double dzny = dzux;
            // Half-band width grows with Width, alpha and seg. Example: Width 6, al 1 and seg 1
            // give 7.8 * 1.45 * 1 ≈ 11.3 px; at al 0 and seg 0 it shrinks to 7.8 * 0.3 * 0.35 ≈
            // 0.8 px.
            double dzbw = (Settings.Width * 0.6 + 4.2) * (0.3 + 1.15 * al) * (0.35 + 0.65 * seg);
            double wB = 0;
            double cA = Math.Sin(-ArcD(history, i - 1) * 0.4 / 6 - clock * 0.008) * wB;
            double cB = Math.Sin(-ArcD(history, i) * 0.4 / 6 - clock * 0.008) * wB;
            // hx,hy sits at the far end p and tx,ty at the near end n, each moved along the normal
            // by cB or cA.
            double hx = x0 + dznx * cB;
            double hy = y0 + dzny * cB;
            double tx = x1 + dznx * cA;
            double ty = y1 + dzny * cA;
            double dzx1 = tx;
            double dzy1 = ty;
            // sA is the body alpha including the fade-in. eC is Mix of B and A weighted by al, so
            // the body color depends on freshness.
            double sA = al * seg;
            Color eC = Mix(B, A, al);
            // Two rails, 0.8 half-widths either side of the centre line, each drawn 1.1 wide.
            CxNeon(g, eC, sA, 1.1, hx + dznx * dzbw * 0.8, hy + dzny * dzbw * 0.8, tx + dznx * dzbw * 0.8, ty + dzny * dzbw * 0.8);
            CxNeon(g, eC, sA, 1.1, hx - dznx * dzbw * 0.8, hy - dzny * dzbw * 0.8, tx - dznx * dzbw * 0.8, ty - dzny * dzbw * 0.8);
            double nt = Math.Sin(n.N * 0.22 + clock * 0.011);
            double pulse2 = Math.Pow(Math.Max(0, nt), 6);
            double dzph2 = n.N * 0.45 + clock * 0.009;
            for (int j = 0; j < 0; j++)
            {
              double ph = j * 3.1416;
              double gx1 = Math.Sin(p.N * 0.5 + clock * 0.006 + ph) * dzbw * 0.62;
              double gy1 = Math.Sin(n.N * 0.5 + clock * 0.006 + ph) * dzbw * 0.62;
              CxSeg(g, j == 0 ? Color.FromArgb(254, 240, 138) : Mix(eC, Color.White, 0.45), sA * 0.75, 0.6, hx + dznx * gx1, hy + dzny * gx1, tx + dznx * gy1, ty + dzny * gy1);
            }
            // One pair in six (N % 6 == 1) gets a hook on the +normal side that starts on the rail
            // and sweeps outward and backward. dzfl peaks at al 0.5 (0.6 * 1.45 * 1.1 ≈ 0.96) and
            // is about 0.23 at al 0 or 1, since sin(al * π) vanishes at both ends.
            if (n.N % 6 == 1)
            {
              double dzfl = 0.6 * (0.35 + 1.1 * Math.Sin(al * 3.1416)) * 1.1;
              // A wide faint pass, then a narrow brighter pass of the same curve; the second
              // reaches 15% farther back along -u. The sine term adds a wobble of 0.2 half-widths
              // whose phase, dzph2, moves with N and clock.
              CxCurve(g, eC, sA * 0.2, 3.1, 10, false, f => dzx1 + dznx * dzbw * (0.8 + dzfl * f + 0.2 * Math.Sin(f * 3.1416 + dzph2)) - dzux * dzbw * dzfl * f, f => dzy1 + dzny * dzbw * (0.8 + dzfl * f + 0.2 * Math.Sin(f * 3.1416 + dzph2)) - dzuy * dzbw * dzfl * f);
              CxCurve(g, Mix(eC, Color.FromArgb(254, 240, 138), 0.45), sA * 0.95, 0.75, 10, false, f => dzx1 + dznx * dzbw * (0.8 + dzfl * f + 0.2 * Math.Sin(f * 3.1416 + dzph2)) - dzux * dzbw * dzfl * f * 1.15, f => dzy1 + dzny * dzbw * (0.8 + dzfl * f + 0.2 * Math.Sin(f * 3.1416 + dzph2)) - dzuy * dzbw * dzfl * f * 1.15);
              // End of the narrow hook without its wobble term, joined to the rail start by a
              // straight spoke.
              double tx2 = dzx1 + dznx * dzbw * (0.8 + dzfl) - dzux * dzbw * dzfl * 1.15;
              double ty2 = dzy1 + dzny * dzbw * (0.8 + dzfl) - dzuy * dzbw * dzfl * 1.15;
              CxSeg(g, Mix(eC, Color.FromArgb(254, 240, 138), 0.3), sA * 0.5, 0.5, dzx1 + dznx * dzbw * 0.8, dzy1 + dzny * dzbw * 0.8, tx2, ty2);
            }
            double dx0 = history[0].P.X - x0;
            double dy0 = history[0].P.Y - y0;
            double arcHead = trArc[i];
            double sw = (Settings.Width * 0.45 + 5) * 1.55;
            for (int k = 0; k < 0; k++)
            {
              double cut = head2 + sw * (k == 0 ? 0.6 : 5.2);
              if (arcHead > cut && vl <= cut)
              {
                double sz = dzbw * (k == 0 ? 1 : 1.2);
                double tb = Math.Sin(clock * 0.006 + k * 2) * 0.35;
                for (int side = -1; side <= 1; side += 2)
                {
                  double fx0 = dzx1 + dznx * dzbw * 0.7 * side;
                  double fy0 = dzy1 + dzny * dzbw * 0.7 * side;
                  double fx1 = fx0 + dznx * side * sz * 1.5 - dzux * sz * (0.5 + tb);
                  double fy1 = fy0 + dzny * side * sz * 1.5 - dzuy * sz * (0.5 + tb);
                  double fx2 = fx1 + dznx * side * sz * 0.5 - dzux * sz * (1.4 - tb);
                  double fy2 = fy1 + dzny * side * sz * 0.5 - dzuy * sz * (1.4 - tb);
                  CxSeg(g, eC, sA * 0.2, sz * 0.9, fx0, fy0, fx1, fy1);
                  CxSeg(g, Color.FromArgb(12, 10, 24), sA * 0.7, sz * 0.5, fx0, fy0, fx1, fy1);
                  CxSeg(g, Color.FromArgb(12, 10, 24), sA * 0.7, sz * 0.32, fx1, fy1, fx2, fy2);
                  CxNeon(g, eC, sA, 0.95, fx0, fy0, fx1, fy1);
                  CxNeon(g, eC, sA, 0.85, fx1, fy1, fx2, fy2);
                  CxDisc(g, Color.FromArgb(254, 240, 138), sA, fx1, fy1, 0.85);
                  CxDisc(g, Color.FromArgb(254, 240, 138), sA * 0.25, fx2, fy2, sz * 0.6);
                  for (int r = -1; r <= 1; r++)
                  {
                    double rx = fx2 - dzux * sz * 0.7 + dznx * side * sz * 0.45 * r;
                    double ry = fy2 - dzuy * sz * 0.7 + dzny * side * sz * 0.45 * r;
                    CxNeon(g, Color.FromArgb(254, 240, 138), sA, 0.65, fx2, fy2, rx, ry);
                    CxNeonTri(g, Color.White, sA * 0.9, 0.42, rx, ry, rx - dzux * sz * 0.3 + dznx * side * sz * 0.08, ry - dzuy * sz * 0.3 + dzny * side * sz * 0.08, rx - dznx * side * sz * 0.1, ry - dzny * side * sz * 0.1);
                  }
                }
              }
            }
            // cl changes once every 50 ms (floor of clock * 0.02), so the Hh-based offsets hold
            // still between steps and the zigzag jumps instead of gliding. o1 and o2 displace the
            // two ends and o3 the midpoint, each by (Hh - 0.5) times a multiple of dzbw.
            double cl = Math.Floor(clock * 0.02);
            double o1 = (Hh(n.N - 1, cl) - 0.5) * dzbw * 1.1;
            double o2 = (Hh(n.N, cl) - 0.5) * dzbw * 1.1;
            double o3 = (Hh(n.N + 0.5, cl) - 0.5) * dzbw * 1.5;
            // Brightness wave: bl is a sine clamped at 0 whose phase moves with clock and steps
            // 0.45 per N, so bright bands travel along the trail. aB runs from 0.45 * sA at bl 0
            // to sA at bl 1.
            double bl = Math.Max(0, Math.Sin(clock * 0.012 - n.N * 0.45));
            double aB = sA * (0.45 + 0.55 * bl * bl);
            double hx2 = hx + dznx * o1;
            double hy2 = hy + dzny * o1;
            double tx3 = tx + dznx * o2;
            double ty3 = ty + dzny * o2;
            double ctx = ((hx + tx) * 0.5) + dznx * o3;
            double cty = ((hy + ty) * 0.5) + dzny * o3;
            // Each zigzag half is drawn first as a 4-wide stroke at 30% alpha, then as a 1.15-wide
            // white core on top.
            CxSeg(g, eC, aB * 0.3, 4, hx2, hy2, ctx, cty);
            CxSeg(g, eC, aB * 0.3, 4, ctx, cty, tx3, ty3);
            CxSeg(g, Color.White, aB, 1.15, hx2, hy2, ctx, cty);
            CxSeg(g, Color.White, aB, 1.15, ctx, cty, tx3, ty3);
            // Side branch on every fifth N, only while the wave is bright (bl > 0.6). Its side
            // comes from Hh with cl + 3, so it can flip only on a 50 ms step.
            if (n.N % 5 == 0 && bl > 0.6)
            {
              int side2 = Hh(n.N, cl + 3) > 0.5 ? 1 : -1;
              CxSeg(g, Color.White, aB * 0.8, 0.7, ctx, cty, ctx + dznx * side2 * dzbw * 0.55 - dzux * dzbw * 0.4, cty + dzny * side2 * dzbw * 0.55 - dzuy * dzbw * 0.4);
            }
            // Spark on N % 5 == 1, placed by sin and cos of N alone, so each point keeps the same
            // offset, up to 2.6 half-widths from n.
            if (n.N % 5 == 1)
              CxDisc(g, Color.FromArgb(254, 240, 138), sA, dzx1 + Math.Sin(n.N * 2.9) * dzbw * 2.6, dzy1 + Math.Cos(n.N * 2.1) * dzbw * 2.6, 0.85);
          }
          // Tail ornament on the first pass, for the pair farthest from the head, unless headPass
          // is set. It shows only while that pair is younger than dur, since older pairs were
          // skipped above. tzu points from p toward n, and the shapes are laid out behind p along
          // -tzu.
          if (i == history.Count - 1 && !headPass)
          {
            double ux = x1 - x0;
            double uy = y1 - y0;
            double il = Math.Sqrt(ux * ux + uy * uy) + 1e-3;
            double tzux = ux / il;
            double tzuy = uy / il;
            // Ornament scale: Width 6 gives (3 + 4) * 1.1 = 7.7 px. reveal triples al, so the
            // ornament stays at full strength until al falls below a third. Example: al 0.2 gives
            // reveal 0.6.
            double tzs = (Settings.Width * 0.5 + 4) * 1.1;
            double reveal = Math.Min(1, al * 3);
            // Three strands, side -1, 0 and 1. Each runs 1.4 scale units back and fans sideways by
            // side * 0.45 * f, plus a travelling sine wave. The middle strand uses the fixed color
            // 254,240,138 and the outer ones B. Each strand is drawn wide and faint, then thin and
            // strong.
            for (int side = -1; side <= 1; side++)
            {
              CxCurve(g, (side == 0) ? Color.FromArgb(254, 240, 138) : B, reveal * 0.25, 2.3, 12, false, f => x0 - tzux * tzs * 1.4 * f - tzuy * tzs * 0.45 * (side + 0.6 * Math.Sin(f * TAU - clock * 0.008)) * f, f => y0 - tzuy * tzs * 1.4 * f + tzux * tzs * 0.45 * (side + 0.6 * Math.Sin(f * TAU - clock * 0.008)) * f);
              CxCurve(g, (side == 0) ? Color.FromArgb(254, 240, 138) : B, reveal * 0.85, 0.7, 12, false, f => x0 - tzux * tzs * 1.4 * f - tzuy * tzs * 0.45 * (side + 0.6 * Math.Sin(f * TAU - clock * 0.008)) * f, f => y0 - tzuy * tzs * 1.4 * f + tzux * tzs * 0.45 * (side + 0.6 * Math.Sin(f * TAU - clock * 0.008)) * f);
            }
            // baseA is the angle of -tzu. Five arms are spread 0.34 rad apart around it (arm - 2
            // runs from -2 to 2, so ±0.68 rad overall). The middle arm is 2 scale units long and
            // the others 1.5. Each arm is a kite of two triangles from p to its tip, widest (0.26
            // units) at half length, with neon on its outer edges.
            double baseA = Math.Atan2(-tzuy, -tzux);
            for (int arm = 0; arm < 5; arm++)
            {
              double va = baseA + (arm - 2) * 0.34;
              double cxr = Math.Cos(va), syr = Math.Sin(va);
              double ln = tzs * (1.5 + (arm == 2 ? 0.5 : 0));
              double wd = tzs * 0.26;
              CxTri(g, B, reveal * 0.18, x0, y0, x0 + cxr * ln * 0.5 - syr * wd, y0 + syr * ln * 0.5 + cxr * wd, x0 + cxr * ln, y0 + syr * ln);
              CxTri(g, B, reveal * 0.18, x0, y0, x0 + cxr * ln * 0.5 + syr * wd, y0 + syr * ln * 0.5 - cxr * wd, x0 + cxr * ln, y0 + syr * ln);
              CxNeon(g, B, reveal, 0.65, x0 + cxr * ln * 0.5 - syr * wd, y0 + syr * ln * 0.5 + cxr * wd, x0 + cxr * ln, y0 + syr * ln);
              CxNeon(g, B, reveal, 0.65, x0 + cxr * ln * 0.5 + syr * wd, y0 + syr * ln * 0.5 - cxr * wd, x0 + cxr * ln, y0 + syr * ln);
            }
            // A broad faint disc and a small bright dot mark p itself.
            CxDisc(g, Color.FromArgb(254, 240, 138), reveal * 0.30, x0, y0, tzs * 0.6);
            CxDisc(g, Color.FromArgb(254, 240, 138), reveal, x0, y0, 1.1);
          }
          // Head figure on the last pass (i == 1), so it overlays the whole body, unless noHead is
          // set. Like the tail, it is not drawn when that pair is older than dur.
          if (i == 1 && !noHead)
          {
            // Heading from two baselines: the head minus the point 7 back, and the head minus the
            // point 17 back, with indices clamped to the list end. When both exceed 2 px their
            // unit vectors are mixed 55/45 and scaled by 20, so il is about 20 on a straight path
            // and smaller where the path bends.
            double vx = history[0].P.X - history[Math.Min(history.Count - 1, 7)].P.X;
            double vy = history[0].P.Y - history[Math.Min(history.Count - 1, 7)].P.Y;
            double vlen = Math.Sqrt(vx * vx + vy * vy) + 1e-3;
            double lx = history[0].P.X - history[Math.Min(history.Count - 1, 17)].P.X;
            double ly = history[0].P.Y - history[Math.Min(history.Count - 1, 17)].P.Y;
            double llen = Math.Sqrt(lx * lx + ly * ly) + 1e-3;
            if (vlen > 2 && llen > 2)
            {
              vx = (vx / vlen * 0.55 + lx / llen * 0.45) * 20;
              vy = (vy / vlen * 0.55 + ly / llen * 0.45) * 20;
            }
            double il = Math.Sqrt(vx * vx + vy * vy);
            // A weak or cancelling heading (under 2 px) falls back to this pair's own direction,
            // from p to n.
            if (il < 2)
            {
              vx = x1 - x0;
              vy = y1 - y0;
              il = Math.Sqrt(vx * vx + vy * vy);
            }
            il += 1e-3;
            // hzu points forward along the motion and hzn is its left normal. Every head
            // coordinate below has the form hzc + hzu * hzs * a + hzn * hzs * b, so each (a, b) is
            // in head units, a forward and b sideways.
            double hzux = vx / il;
            double hzuy = vy / il;
            double hznx = -hzuy;
            double hzny = hzux;
            // Head scale: Width 6 gives (2.7 + 5) * 1.55 ≈ 11.9 px. hzf and hzf2 are 0–1
            // oscillators with a period of about 838 ms (2π / 0.0075). hzf2 lags by 0.9 rad, so
            // curves built from it trail the joints built from hzf.
            double hzs = (Settings.Width * 0.45 + 5) * 1.55;
            double hzf = 0.5 + 0.5 * Math.Sin(clock * 0.0075);
            double hzf2 = 0.5 + 0.5 * Math.Sin(clock * 0.0075 - 0.9);
            double hzcx = history[0].P.X;
            double hzcy = history[0].P.Y;
            // Head alpha reaches full once al is 2/3.
            double hzy = Math.Min(1, al * 1.5);
            // Halo centred 0.7 units behind the head point: two rings at 1.75 and 2.1 units, and
            // two 3-count neon polygons that rotate together, offset by π.
            double gx = hzcx + hzux * hzs * -0.7 + hznx * hzs * 0;
            double gy = hzcy + hzuy * hzs * -0.7 + hzny * hzs * 0;
            CxRing(g, Color.FromArgb(254, 240, 138), hzy * 0.3, 0.7, gx, gy, hzs * 1.75);
            CxRing(g, A, hzy * 0.16, 0.55, gx, gy, hzs * 2.1);
            CxNeonPoly(g, A, hzy * 0.2, 0.55, gx, gy, 3, hzs * 1.7, -clock * 0.0012);
            CxNeonPoly(g, Color.FromArgb(254, 240, 138), hzy * 0.14, 0.5, gx, gy, 3, hzs * 1.7, -clock * 0.0012 + 3.1416);
            // Twelve ticks 30° (0.5236 rad) apart circle the halo at 0.001 rad per ms, one turn in
            // about 6.3 s. Every third tick reaches 2.25 units instead of 1.95 and has a dot at
            // 2.35 units.
            for (int j = 0; j < 12; j++)
            {
              double gph = clock * 0.001 + j * 0.5236;
              double s1 = (j % 3 == 0) ? 2.25 : 1.95;
              CxSeg(g, Color.FromArgb(254, 240, 138), hzy * 0.4, 0.55, gx + Math.Cos(gph) * hzs * 1.75, gy + Math.Sin(gph) * hzs * 1.75, gx + Math.Cos(gph) * hzs * s1, gy + Math.Sin(gph) * hzs * s1);
              if (j % 3 == 0)
                CxDisc(g, Color.FromArgb(254, 240, 138), hzy * 0.6, gx + Math.Cos(gph) * hzs * (2.7 - 0.35), gy + Math.Sin(gph) * hzs * (2.7 - 0.35), 0.7);
            }
            // Trailing direction for the side structures, from the head toward the point 17 back.
            // If that is shorter than two head units it is replaced by -hzu. It is then mixed
            // 30/70 with -hzu and renormalised, so the structures sweep mostly straight back and
            // bend only partly with the path.
            double hwx = history[Math.Min(history.Count - 1, 17)].P.X - history[0].P.X;
            double hwy = history[Math.Min(history.Count - 1, 17)].P.Y - history[0].P.Y;
            double hwl = Math.Sqrt(hwx * hwx + hwy * hwy);
            if (hwl < hzs * 2)
            {
              hwx = -hzux;
              hwy = -hzuy;
              hwl = 1;
            }
            hwx /= hwl;
            hwy /= hwl;
            hwx = hwx * 0.3 - hzux * 0.7;
            hwy = hwy * 0.3 - hzuy * 0.7;
            double hwL = Math.Sqrt(hwx * hwx + hwy * hwy) + 1e-3;
            hwx /= hwL;
            hwy /= hwL;
            // Mirrored pass for side -1 and 1; sx,sy is the root, 1.9 units back and 0.3 units to
            // that side. Each joint turns hw toward side * hzn by 0.12 + v * (0.52 + 0.32 * hzf),
            // and its length is hzs * (3.5 + 2 sin(v * 2.4) + 0.9 v) * (0.85 + 0.15 hzf). A small
            // cross offset swinging with clock is added, and the result is scaled.
            for (int side = -1; side <= 1; side += 2)
            {
              double sx = hzcx + hzux * hzs * -1.9 + hznx * hzs * (0.3 * side);
              double sy = hzcy + hzuy * hzs * -1.9 + hzny * hzs * (0.3 * side);
              // Wrist joint with v = 1.12 (2.688 = 1.12 * 2.4 in the sine), scaled by 0.42. A
              // larger hzf opens the angle and lengthens the reach, so the joint flaps on the 838
              // ms oscillator.
              double wx = sx + (hwx * Math.Cos(0.12 + 1.12 * (0.52 + 0.32 * hzf)) + hznx * side * Math.Sin(0.12 + 1.12 * (0.52 + 0.32 * hzf))) * (hzs * (3.5 + 2 * Math.Sin(2.688) + 0.9 * 1.12) * (0.85 + 0.15 * hzf)) * 0.42 - (hwy * Math.Cos(0.12 + 1.12 * (0.52 + 0.32 * hzf)) + hzny * side * Math.Sin(0.12 + 1.12 * (0.52 + 0.32 * hzf))) * side * (hzs * (3.5 + 2 * Math.Sin(2.688) + 0.9 * 1.12) * (0.85 + 0.15 * hzf)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - 2.688)) * 0.42 * 0.42;
              double wy = sy + (hwy * Math.Cos(0.12 + 1.12 * (0.52 + 0.32 * hzf)) + hzny * side * Math.Sin(0.12 + 1.12 * (0.52 + 0.32 * hzf))) * (hzs * (3.5 + 2 * Math.Sin(2.688) + 0.9 * 1.12) * (0.85 + 0.15 * hzf)) * 0.42 + (hwx * Math.Cos(0.12 + 1.12 * (0.52 + 0.32 * hzf)) + hznx * side * Math.Sin(0.12 + 1.12 * (0.52 + 0.32 * hzf))) * side * (hzs * (3.5 + 2 * Math.Sin(2.688) + 0.9 * 1.12) * (0.85 + 0.15 * hzf)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - 2.688)) * 0.42 * 0.42;
              // Elbow joint with v = 1.25 (3 = 1.25 * 2.4), scaled by 0.2, so it sits close to the
              // root.
              double ax1 = sx + (hwx * Math.Cos(0.12 + 1.25 * (0.52 + 0.32 * hzf)) + hznx * side * Math.Sin(0.12 + 1.25 * (0.52 + 0.32 * hzf))) * (hzs * (3.5 + 2 * Math.Sin(3) + 0.9 * 1.25) * (0.85 + 0.15 * hzf)) * 0.2 - (hwy * Math.Cos(0.12 + 1.25 * (0.52 + 0.32 * hzf)) + hzny * side * Math.Sin(0.12 + 1.25 * (0.52 + 0.32 * hzf))) * side * (hzs * (3.5 + 2 * Math.Sin(3) + 0.9 * 1.25) * (0.85 + 0.15 * hzf)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - 3)) * 0.2 * 0.2;
              double ay1 = sy + (hwy * Math.Cos(0.12 + 1.25 * (0.52 + 0.32 * hzf)) + hzny * side * Math.Sin(0.12 + 1.25 * (0.52 + 0.32 * hzf))) * (hzs * (3.5 + 2 * Math.Sin(3) + 0.9 * 1.25) * (0.85 + 0.15 * hzf)) * 0.2 + (hwx * Math.Cos(0.12 + 1.25 * (0.52 + 0.32 * hzf)) + hznx * side * Math.Sin(0.12 + 1.25 * (0.52 + 0.32 * hzf))) * side * (hzs * (3.5 + 2 * Math.Sin(3) + 0.9 * 1.25) * (0.85 + 0.15 * hzf)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - 3)) * 0.2 * 0.2;
              // Fixed anchor 3.3 units along hw and 0.2 to the side; it closes the last membrane
              // panel and the base fill triangle.
              double ax = sx + hwx * hzs * 3.3 + hznx * side * hzs * 0.2;
              double ay = sy + hwy * hzs * 3.3 + hzny * side * hzs * 0.2;
              // Leading-edge curve with v = 1.25 - 0.25 * s0, driven by hzf2 instead of hzf so it
              // lags the joints. It uses 3 in the sine and 0.75 in the length, unlike the joint
              // formula.
              Func<double, double> ex = s0 => (sx + (hwx * Math.Cos(0.12 + (1.25 - 0.25 * s0) * (0.52 + 0.32 * hzf2)) + hznx * side * Math.Sin(0.12 + (1.25 - 0.25 * s0) * (0.52 + 0.32 * hzf2))) * (hzs * (3.5 + 2 * Math.Sin((1.25 - 0.25 * s0) * 3) + 0.75 * (1.25 - 0.25 * s0)) * (0.85 + 0.15 * hzf2)) * 0.5) - ((hwy) * Math.Cos(0.12 + (1.25 - 0.25 * s0) * (0.52 + 0.32 * hzf2)) + hzny * side * Math.Sin(0.12 + (1.25 - 0.25 * s0) * (0.52 + 0.32 * hzf2))) * side * (hzs * (3.5 + 2 * Math.Sin((1.25 - 0.25 * s0) * 3) + 0.75 * (1.25 - 0.25 * s0)) * (0.85 + 0.15 * hzf2)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - (1.25 - 0.25 * s0) * 3)) * 0.2 * 0.5 * 0.4;
              Func<double, double> ey = s0 => (sy + (hwy * Math.Cos(0.12 + (1.25 - 0.25 * s0) * (0.52 + 0.32 * hzf2)) + hzny * side * Math.Sin(0.12 + (1.25 - 0.25 * s0) * (0.52 + 0.32 * hzf2))) * (hzs * (3.5 + 2 * Math.Sin((1.25 - 0.25 * s0) * 3) + 0.75 * (1.25 - 0.25 * s0)) * (0.85 + 0.15 * hzf2)) * 0.5) + ((hwx) * Math.Cos(0.12 + (1.25 - 0.25 * s0) * (0.52 + 0.32 * hzf2)) + hznx * side * Math.Sin(0.12 + (1.25 - 0.25 * s0) * (0.52 + 0.32 * hzf2))) * side * (hzs * (3.5 + 2 * Math.Sin((1.25 - 0.25 * s0) * 3) + 0.75 * (1.25 - 0.25 * s0)) * (0.85 + 0.15 * hzf2)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - (1.25 - 0.25 * s0) * 3)) * 0.2 * 0.5 * 0.4;
              CxCurve(g, B, hzy * 0.16, 2.1, 16, false, ex, ey);
              // Four panels between consecutive tips: va = 1, 0.73, 0.46, 0.19 and vb = va - 0.27.
              // kx,ky is the tip at va; nx,ny is the tip at vb, or the anchor ax,ay for the last
              // panel (k = 3). fc steps through Mix weights 0, 1/3, 2/3 and 1.
              for (int k = 0; k < 4; k++)
              {
                double va = 1 - k * 0.27;
                double vb = va - 0.27;
                Color fc = Mix(A, B, k / 3.0);
                double kx = sx + (hwx * Math.Cos(0.12 + va * (0.52 + 0.32 * hzf)) + hznx * side * Math.Sin(0.12 + va * (0.52 + 0.32 * hzf))) * (hzs * (3.5 + 2 * Math.Sin(va * 2.4) + 0.9 * va) * (0.85 + 0.15 * hzf)) * 1 - (hwy * Math.Cos(0.12 + va * (0.52 + 0.32 * hzf)) + hzny * side * Math.Sin(0.12 + va * (0.52 + 0.32 * hzf))) * side * (hzs * (3.5 + 2 * Math.Sin(va * 2.4) + 0.9 * va) * (0.85 + 0.15 * hzf)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - va * 2.4)) * 1 * 1;
                double ky = sy + (hwy * Math.Cos(0.12 + va * (0.52 + 0.32 * hzf)) + hzny * side * Math.Sin(0.12 + va * (0.52 + 0.32 * hzf))) * (hzs * (3.5 + 2 * Math.Sin(va * 2.4) + 0.9 * va) * (0.85 + 0.15 * hzf)) * 1 + (hwx * Math.Cos(0.12 + va * (0.52 + 0.32 * hzf)) + hznx * side * Math.Sin(0.12 + va * (0.52 + 0.32 * hzf))) * side * (hzs * (3.5 + 2 * Math.Sin(va * 2.4) + 0.9 * va) * (0.85 + 0.15 * hzf)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - va * 2.4)) * 1 * 1;
                double nx = k < 3 ? sx + (hwx * Math.Cos(0.12 + vb * (0.52 + 0.32 * hzf)) + hznx * side * Math.Sin(0.12 + vb * (0.52 + 0.32 * hzf))) * (hzs * (3.5 + 2 * Math.Sin(vb * 2.4) + 0.9 * vb) * (0.85 + 0.15 * hzf)) * 1 - (hwy * Math.Cos(0.12 + vb * (0.52 + 0.32 * hzf)) + hzny * side * Math.Sin(0.12 + vb * (0.52 + 0.32 * hzf))) * side * (hzs * (3.5 + 2 * Math.Sin(vb * 2.4) + 0.9 * vb) * (0.85 + 0.15 * hzf)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - vb * 2.4)) * 1 * 1 : ax;
                double ny = k < 3 ? sy + (hwy * Math.Cos(0.12 + vb * (0.52 + 0.32 * hzf)) + hzny * side * Math.Sin(0.12 + vb * (0.52 + 0.32 * hzf))) * (hzs * (3.5 + 2 * Math.Sin(vb * 2.4) + 0.9 * vb) * (0.85 + 0.15 * hzf)) * 1 + (hwx * Math.Cos(0.12 + vb * (0.52 + 0.32 * hzf)) + hznx * side * Math.Sin(0.12 + vb * (0.52 + 0.32 * hzf))) * side * (hzs * (3.5 + 2 * Math.Sin(vb * 2.4) + 0.9 * vb) * (0.85 + 0.15 * hzf)) * (0.1 + 0.16 * Math.Sin(clock * 0.006 - vb * 2.4)) * 1 * 1 : ay;
                // cf is the midpoint of the two tips pulled 30% toward the wrist. The two colored
                // triangles meet there, and the dark triangle over the whole panel is painted
                // after them.
                double mx = (kx + nx) * 0.5;
                double my = (ky + ny) * 0.5;
                double cfx = mx + (wx - mx) * 0.3;
                double cfy = my + (wy - my) * 0.3;
                CxTri(g, fc, hzy * 0.13, wx, wy, kx, ky, cfx, cfy);
                CxTri(g, fc, hzy * 0.13, wx, wy, cfx, cfy, nx, ny);
                CxTri(g, Color.FromArgb(12, 10, 24), hzy * 0.25, wx, wy, kx, ky, nx, ny);
                // The panel edge bulges at its middle by 0.3 of (wrist - midpoint) via sin(t π).
                // The next curve is the straight chord, shifted by a constant 0.2 * 0.2 * 1.4 =
                // 0.056 px in y.
                CxCurve(g, fc, hzy * 0.25, 1.8, 12, false, t => kx + (nx - kx) * t + (wx - mx) * 0.3 * Math.Sin(t * Math.PI), t => ky + (ny - ky) * t + (wy - my) * 0.3 * Math.Sin(t * Math.PI));
                CxCurve(g, Mix(fc, Color.White, 0.2), hzy * 0.9, 0.7, 12, false, t => kx + (nx - kx) * t, t => ky + (ny - ky) * t + 0.2 * 0.2 * 1.4);
                // Two strands run from points at 1/3 and 2/3 along the bulged edge back to the
                // wrist.
                for (int u = 1; u < 3; u++)
                {
                  double tu = u / 3.0;
                  double qx = kx + (nx - kx) * tu + (wx - mx) * 0.3 * Math.Sin(tu * 3.1416);
                  double qy = ky + (ny - ky) * tu + (wy - my) * 0.3 * Math.Sin(tu * 3.1416);
                  CxCurve(g, fc, hzy * 0.35, 0.42, 6, false, t => qx + (wx - qx) * t, t => qy + (wy - qy) * t);
                }
                // Rib from wrist to tip: neon, a white core, and a dot 55% of the way out.
                CxNeon(g, fc, hzy, 1.05, wx, wy, kx, ky);
                CxSeg(g, Color.White, hzy * 0.6, 0.42, wx, wy, kx, ky);
                double tipX = wx + (kx - wx) * 0.55;
                double tipY = wy + (ky - wy) * 0.55;
                CxDisc(g, Color.FromArgb(254, 240, 138), hzy * 0.9, tipX, tipY, 0.75);
                // Unit vector from wrist to tip. The arrowhead at the tip points along it, 0.35
                // units long and 0.2 units wide at its base.
                double ltx = kx - wx;
                double lty = ky - wy;
                double lam = Math.Sqrt(ltx * ltx + lty * lty) + 1e-3;
                CxNeonTri(g, Color.FromArgb(254, 240, 138), hzy, 0.55, kx - lty / lam * hzs * 0.1, ky + ltx / lam * hzs * 0.1, kx + lty / lam * hzs * 0.1, ky - ltx / lam * hzs * 0.1, kx + ltx / lam * hzs * 0.35, ky + lty / lam * hzs * 0.35);
                // Tip glow pulses between 0.6 and 1, with a different phase per k. A star appears
                // only while the sine is above 0.82, a short part of each cycle.
                double glow = 0.6 + 0.4 * Math.Sin(clock * 0.01 + k * 1.3);
                CxDisc(g, Color.FromArgb(254, 240, 138), hzy * 0.22 * glow, kx, ky, 2.4);
                if (Math.Sin(clock * 0.004 + k * 1.7 + side) > 0.82)
                  CxStar4(g, Color.White, hzy * 0.9, kx, ky, 2.6, clock * 0.01);
                // ang is a sawtooth from 0 to 1 that repeats every 1/0.0006 ≈ 1667 ms, offset 0.37
                // per k. Its dot moves out from the tip to 2.2 units along the rib while its alpha
                // falls to zero.
                double ang = (clock * 0.0006 + k * 0.37) % 1;
                CxDisc(g, Color.FromArgb(254, 240, 138), hzy * (1 - ang) * 0.8, kx + ltx / lam * hzs * ang * 2.2, ky + lty / lam * hzs * ang * 2.2, 0.65);
              }
              // Bones from root to elbow to wrist: a wide A stroke, a narrower stroke in the fixed
              // color 12,10,24 over it, then neon, with dots at both joints. The triangle at the
              // wrist points along the forearm, tilted forward by hzu.
              CxSeg(g, A, hzy * 0.2, hzs * 0.45, sx, sy, ax1, ay1);
              CxSeg(g, A, hzy * 0.2, hzs * 0.35, ax1, ay1, wx, wy);
              CxSeg(g, Color.FromArgb(12, 10, 24), hzy * 0.7, hzs * 0.22, sx, sy, ax1, ay1);
              CxSeg(g, Color.FromArgb(12, 10, 24), hzy * 0.7, hzs * 0.17, ax1, ay1, wx, wy);
              CxNeon(g, A, hzy, 1.15, sx, sy, ax1, ay1);
              CxNeon(g, A, hzy, 1.1, ax1, ay1, wx, wy);
              CxDisc(g, Color.FromArgb(254, 240, 138), hzy, ax1, ay1, 1);
              CxDisc(g, Color.White, hzy, wx, wy, 1.15);
              CxRing(g, Color.FromArgb(254, 240, 138), hzy * 0.8, 0.55, wx, wy, hzs * 0.22);
              double rx2 = wx - ax1, ry2 = wy - ay1;
              double rl = Math.Sqrt(rx2 * rx2 + ry2 * ry2) + 1e-3;
              CxNeonTri(g, Color.FromArgb(254, 240, 138), hzy, 0.65, wx, wy, wx + rx2 / rl * hzs * 0.25 + hzux * hzs * 0.35, wy + ry2 / rl * hzs * 0.25 + hzuy * hzs * 0.35, wx + hzux * hzs * 0.15, wy + hzuy * hzs * 0.15);
              // Short curve about 0.8 units behind the head that swings sideways by side * sin((f
              // - 0.3) * 2.1).
              CxCurve(g, B, hzy * 0.7, 0.65, 10, false, fx1 => hzcx + hzux * hzs * (-0.8 + 0.1 * fx1) + hznx * hzs * side * Math.Sin((fx1 - 0.3) * 2.1), fx1 => hzcy + hzuy * hzs * (-0.8 + 0.1 * fx1) + hzny * hzs * side * Math.Sin((fx1 - 0.3) * 2.1));
              // Faint fill from the root through the wrist to the anchor.
              CxTri(g, B, hzy * 0.10, sx, sy, wx, wy, ax, ay);
            }
            // Spine from 0.8 to 1.9 units behind the head: a wide faint A stroke and a dark
            // stroke, then two neon lines at about ±0.4 units.
            CxSeg(g, A, hzy * 0.15, hzs * 1.3, hzcx + hzux * hzs * (-0.8) + hznx * hzs * 0, hzcy + hzuy * hzs * (-0.8) + hzny * hzs * 0, hzcx + hzux * hzs * (-0.8 - 1.1) + hznx * hzs * 0, hzcy + hzuy * hzs * (-0.8 - 1.1) + hzny * hzs * 0);
            CxSeg(g, Color.FromArgb(12, 10, 24), hzy * 0.6, hzs * 0.75, hzcx + hzux * hzs * (-0.8) + hznx * hzs * 0, hzcy + hzuy * hzs * (-0.8) + hzny * hzs * 0, hzcx + hzux * hzs * (-0.8 - 1.1) + hznx * hzs * 0, hzcy + hzuy * hzs * (-0.8 - 1.1) + hzny * hzs * 0);
            CxNeon(g, A, hzy, 0.85, hzcx + hzux * hzs * (-0.8) + hznx * hzs * 0.38, hzcy + hzuy * hzs * (-0.8) + hzny * hzs * 0.38, hzcx + hzux * hzs * (-0.8 - 1.2) + hznx * hzs * 0.42, hzcy + hzuy * hzs * (-0.8 - 1.2) + hzny * hzs * 0.42);
            CxNeon(g, A, hzy, 0.85, hzcx + hzux * hzs * (-0.8) + hznx * hzs * -0.38, hzcy + hzuy * hzs * (-0.8) + hzny * hzs * -0.38, hzcx + hzux * hzs * (-0.8 - 1.2) + hznx * hzs * -0.42, hzcy + hzuy * hzs * (-0.8 - 1.2) + hzny * hzs * -0.42);
            // Curve pairs along the spine with Mix weights 0, 0.5 and 1. Each wide pass runs 1.3
            // units back with a 0.2-unit sideways wobble that moves with clock; the later pairs
            // subtract the wobble and one pair has none. Each narrow pass covers only 0.8 to 0.7
            // units behind the head.
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 0), hzy * 0.22, 1.9, 12, false, t => (hzcx + hzux * hzs * (-0.8 - 1.3 * t) + hznx * hzs * 0) + hznx * hzs * 0 + 0.2 * (Math.Sin(t * 2.3 + (-clock * 0.01)) * t + Math.Cos(t * 5.1) * (1 - t)) * hzs, t => hzcy + hzuy * hzs * (-0.8 - 1.3 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 0), hzy * 0.85, 0.65, 12, false, t => hzcx + hzux * hzs * (-0.8 + 0.1 * t) + hznx * hzs * 0, t => hzcy + hzuy * hzs * (-0.8 + 0.1 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 0.5), hzy * 0.22, 1.9, 12, false, t => (hzcx + hzux * hzs * (-0.8 - 1.3 * t) + hznx * hzs * 0) + hznx * hzs * 0 + 0.2 * (Math.Sin(t * 2.3 + (-clock * 0.01)) * t + Math.Cos(t * 5.1) * (1 - t)) * hzs, t => hzcy + hzuy * hzs * (-0.8 - 1.3 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 0.5), hzy * 0.85, 0.65, 12, false, t => hzcx + hzux * hzs * (-0.8 + 0.1 * t) + hznx * hzs * 0, t => hzcy + hzuy * hzs * (-0.8 + 0.1 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 1), hzy * 0.22, 1.9, 12, false, t => (hzcx + hzux * hzs * (-0.8 - 1.3 * t) + hznx * hzs * 0) + hznx * hzs * 0 + 0.2 * (Math.Sin(t * 2.3 + (-clock * 0.01)) * t + Math.Cos(t * 5.1) * (1 - t)) * hzs, t => hzcy + hzuy * hzs * (-0.8 - 1.3 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 1), hzy * 0.85, 0.65, 12, false, t => hzcx + hzux * hzs * (-0.8 + 0.1 * t) + hznx * hzs * 0, t => hzcy + hzuy * hzs * (-0.8 + 0.1 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 0), hzy * 0.22, 1.9, 12, false, t => hzcx + hzux * hzs * (-0.8 - 1.3 * t) + hznx * hzs * 0, t => hzcy + hzuy * hzs * (-0.8 - 1.3 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 0), hzy * 0.85, 0.65, 12, false, t => hzcx + hzux * hzs * (-0.8 + 0.1 * t) + hznx * hzs * 0, t => hzcy + hzuy * hzs * (-0.8 + 0.1 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 0.5), hzy * 0.22, 1.9, 12, false, t => (hzcx + hzux * hzs * (-0.8 - 1.3 * t) + hznx * hzs * 0) + hznx * hzs * 0 - 0.2 * (Math.Sin(t * 2.3 + (-clock * 0.01)) * t + Math.Cos(t * 5.1) * (1 - t)) * hzs, t => hzcy + hzuy * hzs * (-0.8 - 1.3 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 0.5), hzy * 0.85, 0.65, 12, false, t => hzcx + hzux * hzs * (-0.8 + 0.1 * t) + hznx * hzs * 0, t => hzcy + hzuy * hzs * (-0.8 + 0.1 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 1), hzy * 0.22, 1.9, 12, false, t => (hzcx + hzux * hzs * (-0.8 - 1.3 * t) + hznx * hzs * 0) + hznx * hzs * 0 - 0.2 * (Math.Sin(t * 2.3 + (-clock * 0.01)) * t + Math.Cos(t * 5.1) * (1 - t)) * hzs, t => hzcy + hzuy * hzs * (-0.8 - 1.3 * t) + hzny * hzs * 0);
            CxCurve(g, Mix(A, Color.FromArgb(254, 240, 138), 1), hzy * 0.85, 0.65, 12, false, t => hzcx + hzux * hzs * (-0.8 + 0.1 * t) + hznx * hzs * 0, t => hzcy + hzuy * hzs * (-0.8 + 0.1 * t) + hzny * hzs * 0);
            // Body fill: a faint A disc, then eight dark triangles fanned from the head point to
            // an outline at (1.625, 0), (0.6875, ±0.525), (-0.25, ±0.775), (-1.1875, ±0.45) and
            // (-1.3125, 0) in head units. The outline is symmetric about the heading.
            CxDisc(g, A, hzy * 0.18, hzcx + hzux * hzs * 0.1 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.1 + hzny * hzs * 0, hzs * 1.15);
            CxTri(g, Color.FromArgb(12, 10, 24), hzy * 0.85, hzcx + hzux * hzs * 0 + hznx * hzs * 0, hzcy + hzuy * hzs * 0 + hzny * hzs * 0, hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0, hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525);
            CxTri(g, Color.FromArgb(12, 10, 24), hzy * 0.85, hzcx + hzux * hzs * 0 + hznx * hzs * 0, hzcy + hzuy * hzs * 0 + hzny * hzs * 0, hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775);
            CxTri(g, Color.FromArgb(12, 10, 24), hzy * 0.85, hzcx + hzux * hzs * 0 + hznx * hzs * 0, hzcy + hzuy * hzs * 0 + hzny * hzs * 0, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775, hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45);
            CxTri(g, Color.FromArgb(12, 10, 24), hzy * 0.85, hzcx + hzux * hzs * 0 + hznx * hzs * 0, hzcy + hzuy * hzs * 0 + hzny * hzs * 0, hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45, hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0);
            CxTri(g, Color.FromArgb(12, 10, 24), hzy * 0.85, hzcx + hzux * hzs * 0 + hznx * hzs * 0, hzcy + hzuy * hzs * 0 + hzny * hzs * 0, hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0, hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45);
            CxTri(g, Color.FromArgb(12, 10, 24), hzy * 0.85, hzcx + hzux * hzs * 0 + hznx * hzs * 0, hzcy + hzuy * hzs * 0 + hzny * hzs * 0, hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45, hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775);
            CxTri(g, Color.FromArgb(12, 10, 24), hzy * 0.85, hzcx + hzux * hzs * 0 + hznx * hzs * 0, hzcy + hzuy * hzs * 0 + hzny * hzs * 0, hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775, hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525);
            CxTri(g, Color.FromArgb(12, 10, 24), hzy * 0.85, hzcx + hzux * hzs * 0 + hznx * hzs * 0, hzcy + hzuy * hzs * 0 + hzny * hzs * 0, hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525, hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0);
            // The same outline again in A, fanned from 0.2 units forward. The two triangles
            // touching the front point use 0.22 alpha and the rest 0.1.
            CxTri(g, A, hzy * 0.22, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0, hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0, hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525);
            CxTri(g, A, hzy * 0.1, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0, hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775);
            CxTri(g, A, hzy * 0.1, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775, hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45);
            CxTri(g, A, hzy * 0.1, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0, hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45, hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0);
            CxTri(g, A, hzy * 0.1, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0, hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0, hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45);
            CxTri(g, A, hzy * 0.1, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0, hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45, hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775);
            CxTri(g, A, hzy * 0.1, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0, hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775, hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525);
            CxTri(g, A, hzy * 0.22, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0, hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525, hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0);
            // Neon edges around those eight outline points in order, starting and ending at the
            // front point.
            CxNeon(g, A, hzy, 1.1, hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0, hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525);
            CxNeon(g, A, hzy, 1.1, hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775);
            CxNeon(g, A, hzy, 1.1, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775, hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45);
            CxNeon(g, A, hzy, 1.1, hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45, hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0);
            CxNeon(g, A, hzy, 1.1, hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0, hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45);
            CxNeon(g, A, hzy, 1.1, hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45, hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775);
            CxNeon(g, A, hzy, 1.1, hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775, hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525);
            CxNeon(g, A, hzy, 1.1, hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525, hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0);
            // White inner lines: the long axis from front to back point, and strokes joining
            // outline points to the centre line.
            CxSeg(g, Color.White, hzy * 0.32, 0.42, hzcx + hzux * hzs * 1.625 + hznx * hzs * 0, hzcy + hzuy * hzs * 1.625 + hzny * hzs * 0, hzcx + hzux * hzs * -1.3125 + hznx * hzs * 0, hzcy + hzuy * hzs * -1.3125 + hzny * hzs * 0);
            CxSeg(g, Color.White, hzy * 0.32, 0.42, hzcx + hzux * hzs * 0.6875 + hznx * hzs * 0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * 0.525, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0);
            CxSeg(g, Color.White, hzy * 0.32, 0.42, hzcx + hzux * hzs * 0.6875 + hznx * hzs * -0.525, hzcy + hzuy * hzs * 0.6875 + hzny * hzs * -0.525, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0);
            CxSeg(g, Color.White, hzy * 0.32, 0.42, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0.775, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0);
            CxSeg(g, Color.White, hzy * 0.32, 0.42, hzcx + hzux * hzs * -0.25 + hznx * hzs * -0.775, hzcy + hzuy * hzs * -0.25 + hzny * hzs * -0.775, hzcx + hzux * hzs * -0.25 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.25 + hzny * hzs * 0);
            CxSeg(g, Color.White, hzy * 0.32, 0.42, hzcx + hzux * hzs * -1.1875 + hznx * hzs * 0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * 0.45, hzcx + hzux * hzs * -0.6875 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.6875 + hzny * hzs * 0);
            CxSeg(g, Color.White, hzy * 0.32, 0.42, hzcx + hzux * hzs * -1.1875 + hznx * hzs * -0.45, hzcy + hzuy * hzs * -1.1875 + hzny * hzs * -0.45, hzcx + hzux * hzs * -0.6875 + hznx * hzs * 0, hzcy + hzuy * hzs * -0.6875 + hzny * hzs * 0);
            // Details on the +hzn side: three neon strokes reaching back and out with white dots
            // at their ends, a wavy curve whose cosine phase moves with clock, a disc and an
            // ellipse at (0.3, 0.34) angled 0.25 rad off the heading, and two small white dots.
            // The other side repeats these with b and the ellipse angle negated.
            CxNeon(g, Color.FromArgb(254, 240, 138), hzy, 0.85, hzcx + hzux * hzs * -0.75 + hznx * hzs * 0.52, hzcy + hzuy * hzs * -0.75 + hzny * hzs * 0.52, hzcx + hzux * hzs * -2 + hznx * hzs * 1.15, hzcy + hzuy * hzs * -2 + hzny * hzs * 1.15);
            CxNeon(g, Color.FromArgb(254, 240, 138), hzy, 0.7, hzcx + hzux * hzs * -1.2 + hznx * hzs * 0.75, hzcy + hzuy * hzs * -1.2 + hzny * hzs * 0.75, hzcx + hzux * hzs * -1.45 + hznx * hzs * 1.35, hzcy + hzuy * hzs * -1.45 + hzny * hzs * 1.35);
            CxNeon(g, Color.FromArgb(254, 240, 138), hzy, 0.65, hzcx + hzux * hzs * -1.65 + hznx * hzs * 0.98, hzcy + hzuy * hzs * -1.65 + hzny * hzs * 0.98, hzcx + hzux * hzs * -2.05 + hznx * hzs * 0.7, hzcy + hzuy * hzs * -2.05 + hzny * hzs * 0.7);
            CxDisc(g, Color.White, hzy, hzcx + hzux * hzs * -2 + hznx * hzs * 1.15, hzcy + hzuy * hzs * -2 + hzny * hzs * 1.15, 0.65);
            CxDisc(g, Color.White, hzy * 0.8, hzcx + hzux * hzs * -1.45 + hznx * hzs * 1.35, hzcy + hzuy * hzs * -1.45 + hzny * hzs * 1.35, 0.5);
            CxCurve(g, Color.FromArgb(254, 240, 138), hzy * 0.8, 0.55, 14, false, f => hzcx + hzux * hzs * (-0.8 + 0.1 * f * (-0.4)) + hznx * hzs * (((0.7 + 0.2 / 2) + (-0.15)) * Math.Cos(f * Math.PI * (2.3) + (-clock * 0.009))), f => hzcy + hzuy * hzs * (-0.8 + 0.1 * f * (-0.4)) + hzny * hzs * (((0.7 + 0.2 / 2) + (-0.15)) * Math.Cos(f * Math.PI * (2.3) + (-clock * 0.009))));
            CxDisc(g, Color.FromArgb(254, 240, 138), hzy * 0.3, hzcx + hzux * hzs * 0.3 + hznx * hzs * 0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * 0.34, hzs * 0.3);
            CxEllF(g, Color.FromArgb(254, 240, 138), hzy, hzcx + hzux * hzs * 0.3 + hznx * hzs * 0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * 0.34, Math.Atan2(hzuy, hzux) + 0.25, hzs * 0.24 + 0.3, hzs * 0.09 + 0.2);
            CxDisc(g, Color.White, hzy, hzcx + hzux * hzs * 0.36 + hznx * hzs * 0.34, hzcy + hzuy * hzs * 0.36 + hzny * hzs * 0.34, hzs * 0.04 + 0.2);
            CxDisc(g, Color.White, hzy * 0.7, hzcx + hzux * hzs * 1.3 + hznx * hzs * 0.14, hzcy + hzuy * hzs * 1.3 + hzny * hzs * 0.14, hzs * 0.035 + 0.15);
            CxNeon(g, Color.FromArgb(254, 240, 138), hzy, 0.85, hzcx + hzux * hzs * -0.75 + hznx * hzs * -0.52, hzcy + hzuy * hzs * -0.75 + hzny * hzs * -0.52, hzcx + hzux * hzs * -2 + hznx * hzs * -1.15, hzcy + hzuy * hzs * -2 + hzny * hzs * -1.15);
            CxNeon(g, Color.FromArgb(254, 240, 138), hzy, 0.7, hzcx + hzux * hzs * -1.2 + hznx * hzs * -0.75, hzcy + hzuy * hzs * -1.2 + hzny * hzs * -0.75, hzcx + hzux * hzs * -1.45 + hznx * hzs * -1.35, hzcy + hzuy * hzs * -1.45 + hzny * hzs * -1.35);
            CxNeon(g, Color.FromArgb(254, 240, 138), hzy, 0.65, hzcx + hzux * hzs * -1.65 + hznx * hzs * -0.98, hzcy + hzuy * hzs * -1.65 + hzny * hzs * -0.98, hzcx + hzux * hzs * -2.05 + hznx * hzs * -0.7, hzcy + hzuy * hzs * -2.05 + hzny * hzs * -0.7);
            CxDisc(g, Color.White, hzy, hzcx + hzux * hzs * -2 + hznx * hzs * -1.15, hzcy + hzuy * hzs * -2 + hzny * hzs * -1.15, 0.65);
            CxDisc(g, Color.White, hzy * 0.8, hzcx + hzux * hzs * -1.45 + hznx * hzs * -1.35, hzcy + hzuy * hzs * -1.45 + hzny * hzs * -1.35, 0.5);
            CxCurve(g, Color.FromArgb(254, 240, 138), hzy * 0.8, 0.55, 14, false, f => hzcx + hzux * hzs * (-0.8 + 0.1 * f * (-0.4)) + hznx * hzs * (-((0.7 + 0.2 / 2) + (-0.15)) * Math.Cos(f * Math.PI * (2.3) + (-clock * 0.009))), f => hzcy + hzuy * hzs * (-0.8 + 0.1 * f * (-0.4)) + hzny * hzs * (-((0.7 + 0.2 / 2) + (-0.15)) * Math.Cos(f * Math.PI * (2.3) + (-clock * 0.009))));
            CxDisc(g, Color.FromArgb(254, 240, 138), hzy * 0.3, hzcx + hzux * hzs * 0.3 + hznx * hzs * -0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * -0.34, hzs * 0.3);
            CxEllF(g, Color.FromArgb(254, 240, 138), hzy, hzcx + hzux * hzs * 0.3 + hznx * hzs * -0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * -0.34, Math.Atan2(hzuy, hzux) + (-0.25), hzs * 0.24 + 0.3, hzs * 0.09 + 0.2);
            CxDisc(g, Color.White, hzy, hzcx + hzux * hzs * 0.36 + hznx * hzs * -0.34, hzcy + hzuy * hzs * 0.36 + hzny * hzs * -0.34, hzs * 0.04 + 0.2);
            CxDisc(g, Color.White, hzy * 0.7, hzcx + hzux * hzs * 1.3 + hznx * hzs * -0.14, hzcy + hzuy * hzs * 1.3 + hzny * hzs * -0.14, hzs * 0.035 + 0.15);
            // Five small white triangles in a row on the +hzn side of the front, 0.24 units apart
            // from 1.45 to 0.49 units forward.
            CxTri(g, Color.White, hzy * 0.85, hzcx + hzux * hzs * 1.45 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 1.45 + hzny * hzs * 0.12, hzcx + hzux * hzs * 1.33 + hznx * hzs * 0.16, hzcy + hzuy * hzs * 1.33 + hzny * hzs * 0.16, hzcx + hzux * hzs * 1.39 + hznx * hzs * 0.02, hzcy + hzuy * hzs * 1.39 + hzny * hzs * 0.02);
            CxTri(g, Color.White, hzy * 0.85, hzcx + hzux * hzs * 1.21 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 1.21 + hzny * hzs * 0.12, hzcx + hzux * hzs * 1.09 + hznx * hzs * 0.16, hzcy + hzuy * hzs * 1.09 + hzny * hzs * 0.16, hzcx + hzux * hzs * 1.15 + hznx * hzs * 0.02, hzcy + hzuy * hzs * 1.15 + hzny * hzs * 0.02);
            CxTri(g, Color.White, hzy * 0.85, hzcx + hzux * hzs * 0.97 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 0.97 + hzny * hzs * 0.12, hzcx + hzux * hzs * 0.85 + hznx * hzs * 0.16, hzcy + hzuy * hzs * 0.85 + hzny * hzs * 0.16, hzcx + hzux * hzs * 0.91 + hznx * hzs * 0.02, hzcy + hzuy * hzs * 0.91 + hzny * hzs * 0.02);
            CxTri(g, Color.White, hzy * 0.85, hzcx + hzux * hzs * 0.73 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 0.73 + hzny * hzs * 0.12, hzcx + hzux * hzs * 0.61 + hznx * hzs * 0.16, hzcy + hzuy * hzs * 0.61 + hzny * hzs * 0.16, hzcx + hzux * hzs * 0.67 + hznx * hzs * 0.02, hzcy + hzuy * hzs * 0.67 + hzny * hzs * 0.02);
            CxTri(g, Color.White, hzy * 0.85, hzcx + hzux * hzs * 0.49 + hznx * hzs * 0.12, hzcy + hzuy * hzs * 0.49 + hzny * hzs * 0.12, hzcx + hzux * hzs * 0.37 + hznx * hzs * 0.16, hzcy + hzuy * hzs * 0.37 + hzny * hzs * 0.16, hzcx + hzux * hzs * 0.43 + hznx * hzs * 0.02, hzcy + hzuy * hzs * 0.43 + hzny * hzs * 0.02);
            // Neon line from near the front point back to (0.2, 0.42). Three neon triangles follow
            // along the outline, then three strokes fan out from (-1, 0.5) with a faint A triangle
            // spanning two of them.
            CxNeon(g, A, hzy * 0.7, 0.55, hzcx + hzux * hzs * 1.55 + hznx * hzs * 0.1, hzcy + hzuy * hzs * 1.55 + hzny * hzs * 0.1, hzcx + hzux * hzs * 0.2 + hznx * hzs * 0.42, hzcy + hzuy * hzs * 0.2 + hzny * hzs * 0.42);
            CxNeonTri(g, Color.FromArgb(254, 240, 138), hzy, 0.55, hzcx + hzux * hzs * -0.23 + hznx * hzs * 0.74, hzcy + hzuy * hzs * -0.23 + hzny * hzs * 0.74, hzcx + hzux * hzs * -0.47 + hznx * hzs * 0.7178, hzcy + hzuy * hzs * -0.47 + hzny * hzs * 0.7178, hzcx + hzux * hzs * -0.63 + hznx * hzs * 1.04, hzcy + hzuy * hzs * -0.63 + hzny * hzs * 1.04);
            CxNeonTri(g, Color.FromArgb(254, 240, 138), hzy, 0.55, hzcx + hzux * hzs * -0.55 + hznx * hzs * 0.62, hzcy + hzuy * hzs * -0.55 + hzny * hzs * 0.62, hzcx + hzux * hzs * -0.79 + hznx * hzs * 0.6014, hzcy + hzuy * hzs * -0.79 + hzny * hzs * 0.6014, hzcx + hzux * hzs * -0.95 + hznx * hzs * 0.92, hzcy + hzuy * hzs * -0.95 + hzny * hzs * 0.92);
            CxNeonTri(g, Color.FromArgb(254, 240, 138), hzy, 0.55, hzcx + hzux * hzs * -0.87 + hznx * hzs * 0.5, hzcy + hzuy * hzs * -0.87 + hzny * hzs * 0.5, hzcx + hzux * hzs * -1.11 + hznx * hzs * 0.485, hzcy + hzuy * hzs * -1.11 + hzny * hzs * 0.485, hzcx + hzux * hzs * -1.27 + hznx * hzs * 0.8, hzcy + hzuy * hzs * -1.27 + hzny * hzs * 0.8);
            CxNeon(g, Mix(A, Color.FromArgb(254, 240, 138), 0.5), hzy * 0.9, 0.55, hzcx + hzux * hzs * -1 + hznx * hzs * 0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * 0.5, hzcx + hzux * hzs * -1.5 + hznx * hzs * 0.75, hzcy + hzuy * hzs * -1.5 + hzny * hzs * 0.75);
            CxNeon(g, Mix(A, Color.FromArgb(254, 240, 138), 0.5), hzy * 0.9, 0.55, hzcx + hzux * hzs * -1 + hznx * hzs * 0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * 0.5, hzcx + hzux * hzs * -1.65 + hznx * hzs * 1.03, hzcy + hzuy * hzs * -1.65 + hzny * hzs * 1.03);
            CxNeon(g, Mix(A, Color.FromArgb(254, 240, 138), 0.5), hzy * 0.9, 0.55, hzcx + hzux * hzs * -1 + hznx * hzs * 0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * 0.5, hzcx + hzux * hzs * -1.8 + hznx * hzs * 1.31, hzcy + hzuy * hzs * -1.8 + hzny * hzs * 1.31);
            CxTri(g, A, hzy * 0.2, hzcx + hzux * hzs * -1 + hznx * hzs * 0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * 0.5, hzcx + hzux * hzs * -1.5 + hznx * hzs * 0.75, hzcy + hzuy * hzs * -1.5 + hzny * hzs * 0.75, hzcx + hzux * hzs * -1.8 + hznx * hzs * 1.31, hzcy + hzuy * hzs * -1.8 + hzny * hzs * 1.31);
            // Smaller dark ellipse at the same centre and angle as the earlier bright one, painted
            // after it.
            CxEllF(g, Color.FromArgb(12, 10, 24), hzy, hzcx + hzux * hzs * 0.3 + hznx * hzs * 0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * 0.34, Math.Atan2(hzuy, hzux) + 0.25, hzs * 0.035 + 0.12, hzs * 0.075 + 0.15);
            // Mirror of the +hzn details with every b coordinate negated.
            CxTri(g, Color.White, hzy * 0.85, hzcx + hzux * hzs * 1.45 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 1.45 + hzny * hzs * -0.12, hzcx + hzux * hzs * 1.33 + hznx * hzs * -0.16, hzcy + hzuy * hzs * 1.33 + hzny * hzs * -0.16, hzcx + hzux * hzs * 1.39 + hznx * hzs * -0.02, hzcy + hzuy * hzs * 1.39 + hzny * hzs * -0.02);
            CxTri(g, Color.White, hzy * 0.85, hzcx + hzux * hzs * 1.21 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 1.21 + hzny * hzs * -0.12, hzcx + hzux * hzs * 1.09 + hznx * hzs * -0.16, hzcy + hzuy * hzs * 1.09 + hzny * hzs * -0.16, hzcx + hzux * hzs * 1.15 + hznx * hzs * -0.02, hzcy + hzuy * hzs * 1.15 + hzny * hzs * -0.02);
            CxTri(g, Color.White, hzy * 0.85, hzcx + hzux * hzs * 0.97 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 0.97 + hzny * hzs * -0.12, hzcx + hzux * hzs * 0.85 + hznx * hzs * -0.16, hzcy + hzuy * hzs * 0.85 + hzny * hzs * -0.16, hzcx + hzux * hzs * 0.91 + hznx * hzs * -0.02, hzcy + hzuy * hzs * 0.91 + hzny * hzs * -0.02);
            CxTri(g, Color.White, hzy * 0.85, hzcx + hzux * hzs * 0.73 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 0.73 + hzny * hzs * -0.12, hzcx + hzux * hzs * 0.61 + hznx * hzs * -0.16, hzcy + hzuy * hzs * 0.61 + hzny * hzs * -0.16, hzcx + hzux * hzs * 0.67 + hznx * hzs * -0.02, hzcy + hzuy * hzs * 0.67 + hzny * hzs * -0.02);
            CxTri(g, Color.White, hzy * 0.85, hzcx + hzux * hzs * 0.49 + hznx * hzs * -0.12, hzcy + hzuy * hzs * 0.49 + hzny * hzs * -0.12, hzcx + hzux * hzs * 0.37 + hznx * hzs * -0.16, hzcy + hzuy * hzs * 0.37 + hzny * hzs * -0.16, hzcx + hzux * hzs * 0.43 + hznx * hzs * -0.02, hzcy + hzuy * hzs * 0.43 + hzny * hzs * -0.02);
            CxNeon(g, A, hzy * 0.7, 0.55, hzcx + hzux * hzs * 1.55 + hznx * hzs * -0.1, hzcy + hzuy * hzs * 1.55 + hzny * hzs * -0.1, hzcx + hzux * hzs * 0.2 + hznx * hzs * -0.42, hzcy + hzuy * hzs * 0.2 + hzny * hzs * -0.42);
            CxNeonTri(g, Color.FromArgb(254, 240, 138), hzy, 0.55, hzcx + hzux * hzs * -0.23 + hznx * hzs * -0.74, hzcy + hzuy * hzs * -0.23 + hzny * hzs * -0.74, hzcx + hzux * hzs * -0.47 + hznx * hzs * -0.7178, hzcy + hzuy * hzs * -0.47 + hzny * hzs * -0.7178, hzcx + hzux * hzs * -0.63 + hznx * hzs * -1.04, hzcy + hzuy * hzs * -0.63 + hzny * hzs * -1.04);
            CxNeonTri(g, Color.FromArgb(254, 240, 138), hzy, 0.55, hzcx + hzux * hzs * -0.55 + hznx * hzs * -0.62, hzcy + hzuy * hzs * -0.55 + hzny * hzs * -0.62, hzcx + hzux * hzs * -0.79 + hznx * hzs * -0.6014, hzcy + hzuy * hzs * -0.79 + hzny * hzs * -0.6014, hzcx + hzux * hzs * -0.95 + hznx * hzs * -0.92, hzcy + hzuy * hzs * -0.95 + hzny * hzs * -0.92);
            CxNeonTri(g, Color.FromArgb(254, 240, 138), hzy, 0.55, hzcx + hzux * hzs * -0.87 + hznx * hzs * -0.5, hzcy + hzuy * hzs * -0.87 + hzny * hzs * -0.5, hzcx + hzux * hzs * -1.11 + hznx * hzs * -0.485, hzcy + hzuy * hzs * -1.11 + hzny * hzs * -0.485, hzcx + hzux * hzs * -1.27 + hznx * hzs * -0.8, hzcy + hzuy * hzs * -1.27 + hzny * hzs * -0.8);
            CxNeon(g, Mix(A, Color.FromArgb(254, 240, 138), 0.5), hzy * 0.9, 0.55, hzcx + hzux * hzs * -1 + hznx * hzs * -0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * -0.5, hzcx + hzux * hzs * -1.5 + hznx * hzs * -0.75, hzcy + hzuy * hzs * -1.5 + hzny * hzs * -0.75);
            CxNeon(g, Mix(A, Color.FromArgb(254, 240, 138), 0.5), hzy * 0.9, 0.55, hzcx + hzux * hzs * -1 + hznx * hzs * -0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * -0.5, hzcx + hzux * hzs * -1.65 + hznx * hzs * -1.03, hzcy + hzuy * hzs * -1.65 + hzny * hzs * -1.03);
            CxNeon(g, Mix(A, Color.FromArgb(254, 240, 138), 0.5), hzy * 0.9, 0.55, hzcx + hzux * hzs * -1 + hznx * hzs * -0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * -0.5, hzcx + hzux * hzs * -1.8 + hznx * hzs * -1.31, hzcy + hzuy * hzs * -1.8 + hzny * hzs * -1.31);
            CxTri(g, A, hzy * 0.2, hzcx + hzux * hzs * -1 + hznx * hzs * -0.5, hzcy + hzuy * hzs * -1 + hzny * hzs * -0.5, hzcx + hzux * hzs * -1.5 + hznx * hzs * -0.75, hzcy + hzuy * hzs * -1.5 + hzny * hzs * -0.75, hzcx + hzux * hzs * -1.8 + hznx * hzs * -1.31, hzcy + hzuy * hzs * -1.8 + hzny * hzs * -1.31);
            CxEllF(g, Color.FromArgb(12, 10, 24), hzy, hzcx + hzux * hzs * 0.3 + hznx * hzs * -0.34, hzcy + hzuy * hzs * 0.3 + hzny * hzs * -0.34, Math.Atan2(hzuy, hzux) + (-0.25), hzs * 0.035 + 0.12, hzs * 0.075 + 0.15);
            // Core 0.4 units behind the head: the disc and white dot pulse between 0.6 and 1 with
            // a period of about 1047 ms (2π / 0.006). A 4-count neon polygon is aligned to the
            // heading.
            double pulse = 0.6 + 0.4 * Math.Sin(clock * 0.006);
            CxDisc(g, Color.FromArgb(254, 240, 138), hzy * 0.3 * pulse, hzcx + hzux * hzs * (-0.4) + hznx * hzs * 0, hzcy + hzuy * hzs * (-0.4) + hzny * hzs * 0, hzs * 0.32);
            CxNeonPoly(g, Color.FromArgb(254, 240, 138), hzy, 0.65, hzcx + hzux * hzs * (-0.4) + hznx * hzs * 0, hzcy + hzuy * hzs * (-0.4) + hzny * hzs * 0, 4, hzs * 0.17, Math.Atan2(hzuy, hzux));
            CxDisc(g, Color.White, hzy * pulse, hzcx + hzux * hzs * (-0.4) + hznx * hzs * 0, hzcy + hzuy * hzs * (-0.4) + hzny * hzs * 0, hzs * 0.06 + 0.25);
            // Timed beam; fp is ms since BreathClock. breathA ramps 0 to 1 over the first 70 ms,
            // holds, then falls from 1 at 720 ms to 0 at 1100 ms ((1100 - fp) / 380). Example: fp
            // 35 gives 0.5 and fp 900 about 0.53. Negative fp or fp past 1100 gives 0, so no beam
            // is drawn.
            double fp = clock - BreathClock;
            double breathA = Math.Min(1, Math.Max(0, fp) / 70) * Math.Max(0, Math.Min(1, (1100 - fp) / 380));
            if (breathA > 0.01)
            {
              // The beam grows from 35% to full length over the first 200 ms. It starts 1.7 units
              // ahead of the head and extends L = 8.5 units times grow along hzu. Example: hzs
              // 11.9 at fp 100 gives grow 0.675 and L ≈ 68 px.
              double grow = 0.35 + 0.65 * Math.Min(1, Math.Max(0, fp) / 200);
              double mx0 = hzcx + hzux * hzs * 1.7 + hznx * hzs * 0;
              double my0 = hzcy + hzuy * hzs * 1.7 + hzny * hzs * 0;
              double ux = hzux, uy = hzuy, nx = hznx, ny = hzny;
              double alpha = hzy * breathA;
              // hp scales the beam stroke widths between 0.5 and 1.0 with a sine of clock.
              double hp = 0.75 + 0.25 * Math.Sin(clock * 0.013);
              double L = hzs * 8.5 * grow;
              double ex0 = mx0 + ux * L;
              double ey0 = my0 + uy * L;
              double fA = Math.Atan2(uy, ux);
              // Layers from wide and faint to narrow and strong, ending in a white core whose
              // width does not pulse.
              CxSeg(g, Color.FromArgb(250, 204, 21), alpha * 0.08, hzs * 1.25 * hp, mx0, my0, ex0, ey0);
              CxSeg(g, Color.FromArgb(250, 204, 21), alpha * 0.22, hzs * 0.55 * hp, mx0, my0, ex0, ey0);
              CxSeg(g, Color.FromArgb(254, 240, 138), alpha * 0.9, hzs * 0.24 * hp, mx0, my0, ex0, ey0);
              CxSeg(g, Color.White, alpha, hzs * 0.08 + 0.3, mx0, my0, ex0, ey0);
              // Two helices, one for each sign of the normal, sampled 34 times. The offset is 0.55
              // units times sin(f * 6.3 - clock * 0.02), and its amplitude is scaled by sin(f *
              // 2.4) + 1.4.
              for (int m = 0; m < 2; m++)
              {
                CxCurve(g, m == 0 ? Color.FromArgb(254, 240, 138) : Color.FromArgb(250, 204, 21), alpha * 0.85, 0.65, 34, false, f => mx0 + ux * L * f + nx * (m == 0 ? 1 : -1) * hzs * 0.55 * Math.Sin(f * 6.3 - clock * 0.02) * (Math.Sin(f * 2.4) + 1.4), f => my0 + uy * L * f + ny * (m == 0 ? 1 : -1) * hzs * 0.55 * Math.Sin(f * 6.3 - clock * 0.02) * (Math.Sin(f * 2.4) + 1.4));
              }
              // Four ellipses ride the beam: u is a sawtooth repeating every 1/0.0022 ≈ 455 ms,
              // offset by 0.25 each so they stay evenly spaced. Alpha falls to 40% and the last
              // size argument grows from 0.35 to 0.7 units as u goes from 0 to 1.
              for (int t = 0; t < 4; t++)
              {
                double u = (clock * 0.0022 + t * 0.25) % 1;
                CxEllS(g, Color.FromArgb(254, 240, 138), alpha * (1 - u * 0.6), 0.7, mx0 + ux * L * u, my0 + uy * L * u, fA, hzs * 0.12, hzs * (0.35 + 0.35 * u));
              }
              // Cluster at the beam start: two counter-rotating neon polygons with counts 6 and 3,
              // a faint disc and a white dot.
              CxNeonPoly(g, Color.FromArgb(254, 240, 138), alpha, 0.7, mx0, my0, 6, hzs * 0.45, clock * 0.004);
              CxNeonPoly(g, Color.FromArgb(250, 204, 21), alpha * 0.8, 0.55, mx0, my0, 3, hzs * 0.62, -clock * 0.003);
              CxDisc(g, Color.FromArgb(250, 204, 21), alpha * 0.3, mx0, my0, hzs * 0.5);
              CxDisc(g, Color.White, alpha, mx0, my0, hzs * 0.15 + 0.4);
              // At the beam end, a ring expands from 0.3 to 1.7 units and fades, repeating every
              // 1/0.003 ≈ 333 ms. A disc, a 4-count polygon and a star follow at the same point.
              double ph4 = clock * 0.003 % 1;
              CxRing(g, Color.FromArgb(254, 240, 138), alpha * (1 - ph4), 0.7, ex0, ey0, hzs * (0.3 + ph4 * 1.4));
              CxDisc(g, Color.FromArgb(250, 204, 21), alpha * 0.3, ex0, ey0, hzs * 0.8);
              CxNeonPoly(g, Color.FromArgb(254, 240, 138), alpha * 0.9, 0.65, ex0, ey0, 4, hzs * 0.55, -clock * 0.005);
              CxStar4(g, Color.White, alpha, ex0, ey0, hzs * 0.6 * hp, clock * 0.006);
              // Six rays 60° (1.0472 rad) apart turn slowly. Each ray's length is 0.4 units plus
              // 0.7 times Hh(c, step), with the step re-picked every 50 ms.
              for (int c = 0; c < 6; c++)
              {
                double ph = c * 1.0472 + clock * 0.002;
                double L6 = hzs * (0.4 + 0.7 * Hh(c, Math.Floor(clock * 0.02)));
                CxSeg(g, Color.FromArgb(254, 240, 138), alpha * 0.85, 0.55, ex0 + Math.Cos(ph) * hzs * 0.35, ey0 + Math.Sin(ph) * hzs * 0.35, ex0 + Math.Cos(ph) * (hzs * 0.35 + L6), ey0 + Math.Sin(ph) * (hzs * 0.35 + L6));
              }
            }
          }
        }
        break;
    }
  }
}
    }
}
