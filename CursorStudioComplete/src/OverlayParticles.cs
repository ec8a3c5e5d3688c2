/*
 * Draws one frame of the cursor's particle trail onto the overlay and prunes the shared particles
 * list while it does so. Each stored particle holds a spawn timestamp, origin, velocity, a gravity
 * term, size, rotation, seed and the trail kind it was made for. For each one the method works out
 * its age, fade and opacity, then its position and on-screen size, and finally paints the shape
 * chosen by the current trail kind. Lifetime and fading run on real elapsed time, but motion and
 * animation run on age multiplied by the effect speed setting. The optional glow disc is painted
 * before each shape, so it sits underneath.
 */
using System;
using System.Drawing;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay
    {
        /// <summary>
        /// Expects to run once per repaint. It both removes particles and draws the rest, so the
        /// list shrinks as a side effect of drawing.
        /// </summary>
        void DrawParticles(Graphics g)
        {
            // The trail kind is read once so that the whole frame uses one value. Particles
            // spawned under any other kind are removed further down.
            string kind = Settings.Trail;
            // When the trail is not a particle trail, any leftover particles are discarded at once
            // rather than left to age out, and nothing is drawn.
            if (!IsParticleTrail(kind)) { if (particles.Count > 0) particles.Clear(); return; }
            // Particle timestamps are compared with this Stopwatch reading, so p.Time has to hold
            // raw Stopwatch ticks, not DateTime ticks.
            long now = System.Diagnostics.Stopwatch.GetTimestamp();
            // Lifetime is in milliseconds and grows by 14 ms per unit of trail length, then is
            // scaled by the per-kind factor. For example, Length 10 gives (120 + 140) = 260, so a
            // kind with factor 1 lives 260 ms and one with factor 2 lives 520 ms.
            double life = (120 + Settings.Length * 14) * ParticleLife(kind);
            // Trail opacity is stored as a percentage. It is turned into a 0..1 multiplier that
            // caps every particle's alpha.
            double op = Settings.TrailOpacity / 100.0;
            // Time since the overlay's born moment is shared by both colour lookups. Both trail
            // colours are therefore evaluated at the same instant and stay in step with each
            // other.
            double syncMs = (DateTime.UtcNow - born).TotalMilliseconds;
            Color colA = CycCol(Settings.TrailColor, syncMs), colB = CycCol(Settings.TrailColor2, syncMs);
            // Walks backwards so that RemoveAt(i) only shifts elements that have already been
            // visited. A forward loop would skip the element that slides into slot i.
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                var p = particles[i];
                // Converts the Stopwatch tick difference into milliseconds by dividing by the
                // ticks-per-second frequency and multiplying by 1000.
                double age = (now - p.Time) * 1000.0 / System.Diagnostics.Stopwatch.Frequency;
                // A particle is dropped once it outlives the lifetime or when it was created for a
                // different trail kind. Switching kinds therefore clears the old shapes on the
                // next frame instead of drawing them with the new renderer.
                if (age > life || p.Kind != kind) { particles.RemoveAt(i); continue; }
                // Fade falls linearly from 1 at birth to 0 at the end of life, and alpha is fade
                // times opacity clamped to 0..1. For example, age 130 ms of a 260 ms life with 80%
                // opacity gives fade 0.5 and alpha 0.4.
                double fade = 1 - age / life, alpha = Math.Max(0, Math.Min(1, fade * op));
                // Nearly invisible particles are skipped for this frame but kept in the list,
                // because only the age test above removes them.
                if (alpha < 0.008) continue;
                // Scaling happens after the lifetime and fade have been computed. A higher effect
                // speed makes particles move and animate faster without making them expire sooner.
                age *= Settings.EffSpeed();
                // A sideways sine wobble is added only to x for the drifting kinds. The last
                // factor is the amplitude in pixels and the first is the angular rate per
                // millisecond of scaled age. The seed shifts the phase so neighbouring particles
                // do not sway in unison. Every other kind gets 0.
                double wl = kind == "ufos" ? Math.Sin(age * 0.006 + p.Seed * 6f) * 4
                    : kind == "feathers" ? Math.Sin(age * 0.003 + p.Seed * 6f) * 8
                    : kind == "ghosts" ? Math.Sin(age * 0.004 + p.Seed * 6f) * 6
                    : kind == "lanterns" ? Math.Sin(age * 0.003 + p.Seed * 6f) * 4
                    : kind == "bats" ? Math.Sin(age * 0.008 + p.Seed * 6f) * 5
                    : kind == "balloons" ? Math.Sin(age * 0.004 + p.Seed * 6f) * 4
                    : kind == "snowflakes" ? Math.Sin(age * 0.003 + p.Seed * 6f) * 6
                    : kind == "butterflies" ? Math.Sin(age * 0.005 + p.Seed * 6f) * 7
                    : kind == "notes" ? Math.Sin(age * 0.006 + p.Seed * 6f) * 5
                    : kind == "leaves" ? Math.Sin(age * 0.004 + p.Seed * 6f) * 8
                    : kind == "smoke" ? Math.Sin(age * 0.003 + p.Seed * 6f) * 4
                    : kind == "fireflies" ? Math.Sin(age * 0.005 + p.Seed * 9f) * 7
                    : kind == "snow" ? Math.Sin(age * 0.004 + p.Seed * 6f) * 6
                    : kind == "bubbles" ? Math.Sin(age * 0.006 + p.Seed * 6f) * 4 : 0;
                // Position is origin plus velocity times age plus G times age squared, so G acts
                // like a constant acceleration. The instantaneous vertical velocity is therefore
                // VY + 2·G·age, which the rockets, meteors, sparks, rain and chevrons cases use to
                // aim along their path.
                double x = p.X + p.VX * age + wl, y = p.Y + p.VY * age + p.G * age * age;
                // The base drawing size shrinks with fade but never goes below 1 pixel. For
                // example, Width 8, Size 1.2 and fade 0.5 give ps = 4.8. Most shapes below are
                // laid out as multiples of ps.
                double ps = Math.Max(1, Settings.Width * p.Size * fade);
                // The seed splits particles roughly in half between the two trail colours.
                var col = p.Seed > 0.5 ? colA : colB;
                // Galaxy particles replace the linear-plus-gravity position with an orbit around a
                // drifting centre. The angle advances faster for larger seeds, and the radius
                // starts near 2·(0.6+seed) and grows by 0.03 per scaled millisecond, so each point
                // spirals outward.
                if (kind == "galaxy") { double ang = p.Rot + age * 0.004 * (1 + p.Seed), r = (2 + age * 0.03) * (0.6 + p.Seed);
                    x = p.X + p.VX * age + Math.Cos(ang) * r; y = p.Y + p.VY * age + Math.Sin(ang) * r; }
                // Glow is a percentage and always uses the first colour. It is drawn at 35% of the
                // particle's alpha at full glow, about twice the particle's size plus 2 pixels,
                // before the shape so that it stays underneath.
                if (Settings.Glow > 0) Disc(g, colA, alpha * Settings.Glow / 100.0 * 0.35, x, y, ps * 1.9 + 2);
                switch (kind)
                {
                    // The star's rotation is its stored angle plus a slow spin driven by scaled
                    // age.
                    case "sparkle": Star(g, colA, alpha, x, y, ps, p.Rot + age * 0.002); break;
                    // The heart tilts back and forth by up to 0.3 around upright, with its phase
                    // set by the seed.
                    case "hearts": Heart(g, colA, alpha, x, y, ps * 1.1, Math.Sin(age * 0.004 + p.Seed * 6) * 0.3); break;
                    case "bubbles":
                        // The bubble is an outlined ring whose stroke width follows ps with a
                        // floor of 0.8. A small white highlight is placed toward the upper left.
                        Stroke(g, colA, alpha, Math.Max(0.8, ps * 0.16), x, y, ps * 0.9);
                        Disc(g, Color.White, alpha * 0.5, x - ps * 0.3, y - ps * 0.3, Math.Max(0.6, ps * 0.2)); break;
                    case "embers":
                        // Embers shift from the first fixed colour toward the second as 1 − fade
                        // rises from 0 to 1 over the particle's life. They ignore the trail
                        // colours.
                        Disc(g, Mix(Color.FromArgb(255, 226, 122), Color.FromArgb(255, 61, 31), 1 - fade), alpha, x, y, ps * 0.7); break;
                    case "snow": Disc(g, colA, alpha, x, y, ps * 0.6); break;
                    case "fireflies":
                        { double pl = 0.5 + 0.5 * Math.Sin(age * 0.012 + p.Seed * 20); double fw = Math.Max(1, Settings.Width * p.Size);
                            Disc(g, colA, alpha * (0.22 + 0.2 * pl), x, y, fw * 2.2); Disc(g, colA, alpha * (0.45 + 0.55 * pl), x, y, fw * 0.7);
                            Disc(g, Color.White, alpha * (0.45 + 0.55 * pl) * 0.8, x, y, fw * 0.28); }
                        break;
                    case "rockets":
                        { double a = Math.Atan2(p.VY + 2 * p.G * age, p.VX), flick = Math.Sin(age * 0.05 + p.Seed * 9) * ps * 0.2;
                            Poly(g, Color.FromArgb(255, 179, 71), alpha, RP(x, y, a, -ps * 0.5, -ps * 0.2, -(ps * 1.1 + flick), 0, -ps * 0.5, ps * 0.2));
                            Poly(g, col, alpha, RP(x, y, a, ps * 0.9, 0, -ps * 0.5, -ps * 0.32, -ps * 0.5, ps * 0.32));
                            var bL = RP(x, y, a, ps * 0.2, 0)[0]; Disc(g, Color.White, alpha, bL.X, bL.Y, Math.Max(0.5, ps * 0.12)); }
                        break;
                    case "fish":
                        { double a = Math.Atan2(p.VY, p.VX), wag = 1 + 0.3 * Math.Sin(age * 0.03 + p.Seed * 9);
                            var pEye = RP(x, y, a, ps * 0.1, 0)[0]; RotEllipse(g, col, alpha, pEye.X, pEye.Y, a, ps * 0.6, ps * 0.35);
                            Poly(g, col, alpha, RP(x, y, a, -ps * 0.45, 0, -ps * 0.9, -ps * 0.35 * wag, -ps * 0.9, ps * 0.35 * wag));
                            var eye = RP(x, y, a, ps * 0.4, -ps * 0.08)[0]; Disc(g, Color.FromArgb(27, 27, 42), alpha, eye.X, eye.Y, Math.Max(0.4, ps * 0.07)); }
                        break;
                    case "crowns":
                        { double cB = Math.Sin(age * 0.004 + p.Seed * 6) * 0.3;
                            Poly(g, Color.FromArgb(255, 209, 102), alpha, RP(x, y, cB, -ps * 0.7, ps * 0.4, -ps * 0.7, -ps * 0.3, -ps * 0.35, 0, 0, -ps * 0.55, ps * 0.35, 0, ps * 0.7, -ps * 0.3, ps * 0.7, ps * 0.4));
                            var gem = RP(x, y, cB, 0, ps * 0.15)[0]; Disc(g, col, alpha, gem.X, gem.Y, Math.Max(0.5, ps * 0.12)); }
                        break;
                    case "eqbars":
                        { if (alpha < 0.008) break;
                            // Three bars, each 0.28·ps wide and spaced 0.36·ps apart, share a
                            // bottom edge at y + 0.5·ps. Their heights move between 0.4·ps and ps
                            // with different phases per bar, and the middle bar uses the second
                            // colour. Each brush is released in finally even if the fill throws.
                            for (int bI = 0; bI < 3; bI++) { double bh = ps * (0.4 + 0.6 * Math.Abs(Math.Sin(age * 0.012 + bI * 1.3 + p.Seed * 5)));
                                var bb = new SolidBrush(Al(bI == 1 ? colB : colA, alpha));
                                try { g.FillRectangle(bb, (float)(x - ps * 0.5 + bI * ps * 0.36), (float)(y + ps * 0.5 - bh), (float)(ps * 0.28), (float)bh); }
                                finally { bb.Dispose(); } } }
                        break;
                    case "dice":
                        { double a = p.Rot + age * 0.003;
                            Poly(g, Color.FromArgb(248, 250, 252), alpha, RP(x, y, a, -ps * 0.6, -ps * 0.6, ps * 0.6, -ps * 0.6, ps * 0.6, ps * 0.6, -ps * 0.6, ps * 0.6));
                            // The seed picks one of six pip layouts, and % 6 keeps the index in
                            // range. For example, seed 0.7 gives floor(4.2) = 4. Pip offsets are
                            // scaled by 0.32·ps around the rotated face.
                            var ds = PIPS[(int)Math.Floor(p.Seed * 6) % 6];
                            for (int v = 0; v < ds.GetLength(0); v++) { var pp = RP(x, y, a, ds[v, 0] * ps * 0.32, ds[v, 1] * ps * 0.32)[0];
                                Disc(g, col, alpha, pp.X, pp.Y, Math.Max(0.4, ps * 0.1)); } }
                        break;
                    case "donuts":
                        { Stroke(g, col, alpha, Math.Max(0.8, ps * 0.35), x, y, ps * 0.5);
                            // After the thick ring, five short sprinkles are placed on the ring at
                            // 1.3-radian steps from the particle's rotation. Each is tilted one
                            // radian from its position angle and coloured from the BULBS list in
                            // order.
                            for (int di = 0; di < 5; di++) { double dang = p.Rot + di * 1.3, R = ps * 0.5, bx = x + Math.Cos(dang) * R, by = y + Math.Sin(dang) * R;
                                Seg(g, BULBS[di % 5], alpha, Math.Max(0.5, ps * 0.07), bx - Math.Cos(dang + 1) * ps * 0.08, by - Math.Sin(dang + 1) * ps * 0.08, bx + Math.Cos(dang + 1) * ps * 0.08, by + Math.Sin(dang + 1) * ps * 0.08); } }
                        break;
                    case "pizzas":
                        { double a = p.Rot + age * 0.003;
                            Poly(g, Color.FromArgb(255, 209, 102), alpha, RP(x, y, a, 0, -ps * 0.8, ps * 0.6, ps * 0.5, -ps * 0.6, ps * 0.5));
                            var crust = RP(x, y, a, -ps * 0.6, ps * 0.5, ps * 0.6, ps * 0.5);
                            Seg(g, Color.FromArgb(214, 138, 60), alpha, Math.Max(0.6, ps * 0.2), crust[0].X, crust[0].Y, crust[1].X, crust[1].Y);
                            var pep = RP(x, y, a, 0, 0, -0.18 * ps, 0.28 * ps, 0.2 * ps, 0.3 * ps);
                            Disc(g, Color.FromArgb(230, 57, 70), alpha, pep[0].X, pep[0].Y, Math.Max(0.4, ps * 0.12));
                            Disc(g, Color.FromArgb(230, 57, 70), alpha, pep[1].X, pep[1].Y, Math.Max(0.4, ps * 0.1));
                            Disc(g, Color.FromArgb(230, 57, 70), alpha, pep[2].X, pep[2].Y, Math.Max(0.4, ps * 0.1)); }
                        break;
                    case "suns":
                        { double a = p.Rot + age * 0.002;
                            // Eight rays at quarter-pi steps run from 0.6·ps to 0.9·ps from the
                            // centre. The whole set turns slowly with age, and the disc is drawn
                            // last so it covers the ray bases.
                            for (int su = 0; su < 8; su++) { double sr = a + su * Math.PI / 4; Seg(g, Color.FromArgb(255, 179, 71), alpha, Math.Max(0.6, ps * 0.1), x + Math.Cos(sr) * ps * 0.6, y + Math.Sin(sr) * ps * 0.6, x + Math.Cos(sr) * ps * 0.9, y + Math.Sin(sr) * ps * 0.9); }
                            Disc(g, Color.FromArgb(255, 209, 102), alpha, x, y, ps * 0.45); }
                        break;
                    case "clouds":
                        { var cloudC = Mix(col, Color.White, 0.8);
                            Disc(g, cloudC, alpha, x - 0.35 * ps, y, ps * 0.32); Disc(g, cloudC, alpha, x, y - 0.15 * ps, ps * 0.42); Disc(g, cloudC, alpha, x + 0.38 * ps, y, ps * 0.3); }
                        break;
                    case "droplets":
                        // The droplet is a disc below centre plus a triangle whose point reaches
                        // 0.8·ps upward, then a faint white highlight.
                        Disc(g, col, alpha, x, y + ps * 0.15, ps * 0.45);
                        Poly(g, col, alpha, RP(x, y, 0, 0, -ps * 0.8, ps * 0.4, 0, -ps * 0.4, 0));
                        Disc(g, Color.White, alpha * 0.6, x - ps * 0.15, y + ps * 0.05, Math.Max(0.4, ps * 0.1));
                        break;
                    case "paws":
                        { double a = p.Rot * 0.2; var pad = RP(x, y, a, 0, ps * 0.15)[0]; RotEllipse(g, col, alpha, pad.X, pad.Y, a, ps * 0.35, ps * 0.28);
                            var toes = RP(x, y, a, -0.38 * ps, -0.2 * ps, -0.13 * ps, -0.42 * ps, 0.13 * ps, -0.42 * ps, 0.38 * ps, -0.2 * ps);
                            foreach (var t in toes) Disc(g, col, alpha, t.X, t.Y, ps * 0.13); }
                        break;
                    // The planet body uses the first colour and its ring uses the second, drawn as
                    // a stroked ellipse tilted by a fixed −0.4.
                    case "planets": Disc(g, colA, alpha, x, y, ps * 0.45); StrokeRotEllipse(g, colB, alpha, Math.Max(0.6, ps * 0.1), x, y, -0.4, ps * 0.85, ps * 0.25); break;
                    case "ufos":
                        // The dome is drawn first so the wider hull overlaps its lower part. Three
                        // yellow lights sit along the hull with the middle one slightly lower.
                        RotEllipse(g, Color.FromArgb(165, 243, 252), alpha, x, y - ps * 0.15, 0, ps * 0.3, ps * 0.25);
                        RotEllipse(g, col, alpha, x, y, 0, ps * 0.75, ps * 0.22);
                        Disc(g, Color.FromArgb(255, 209, 102), alpha, x - 0.4 * ps, y + 0.02 * ps, Math.Max(0.4, ps * 0.07));
                        Disc(g, Color.FromArgb(255, 209, 102), alpha, x, y + 0.08 * ps, Math.Max(0.4, ps * 0.07));
                        Disc(g, Color.FromArgb(255, 209, 102), alpha, x + 0.4 * ps, y + 0.02 * ps, Math.Max(0.4, ps * 0.07));
                        break;
                    case "spirals":
                        { if (alpha < 0.008) break; var pPts = new double[28];
                            // Fourteen points step 0.6 radians apart while the radius grows by
                            // 0.08·ps per step, so the curve spirals out to about 1.04·ps. The
                            // whole curve is then rotated by the stored angle plus a spin driven
                            // by age.
                            for (int sp = 0; sp < 14; sp++) { double s = sp * 0.6, r = ps * 0.08 * sp;
                                pPts[sp * 2] = Math.Cos(s) * r; pPts[sp * 2 + 1] = Math.Sin(s) * r; }
                            g.DrawLines(SP(col, alpha, Math.Max(0.5, ps * 0.1)), RP(x, y, p.Rot + age * 0.004, pPts)); }
                        break;
                    case "outhearts":
                        { if (alpha < 0.008) break; var pPts = new double[HEARTPTS.Length];
                            // Each entry of the HEARTPTS table is scaled by 0.8·ps, so the outline
                            // grows with the particle. It gets the same gentle rocking as the
                            // filled hearts.
                            for (int hi = 0; hi < HEARTPTS.Length; hi++) pPts[hi] = HEARTPTS[hi] * ps * 0.8;
                            g.DrawPolygon(SP(col, alpha, Math.Max(0.6, ps * 0.12)), RP(x, y, Math.Sin(age * 0.004 + p.Seed * 6) * 0.3, pPts)); }
                        break;
                    case "twinkles":
                        { if (alpha < 0.008) break; double r = ps * (0.7 + 0.3 * Math.Sin(age * 0.02 + p.Seed * 9)); var pPts = new double[16];
                            for (int tw = 0; tw < 8; tw++) { double a = tw * Math.PI / 4, rr = tw % 2 == 1 ? r * 0.25 : r * 0.9;
                                pPts[tw * 2] = Math.Cos(a) * rr; pPts[tw * 2 + 1] = Math.Sin(a) * rr; }
                            g.DrawPolygon(SP(col, alpha, Math.Max(0.5, ps * 0.1)), RP(x, y, p.Rot + age * 0.003, pPts)); }
                        break;
                    case "bokeh":
                        // Bokeh is a faint filled disc with a stronger rim at the same radius of
                        // 1.2·ps.
                        Disc(g, col, alpha * 0.25, x, y, ps * 1.2);
                        Stroke(g, col, alpha * 0.6, Math.Max(0.5, ps * 0.08), x, y, ps * 1.2);
                        break;
                    case "cats":
                        Poly(g, col, alpha, RP(x, y, 0, -ps * 0.45, -ps * 0.15, -ps * 0.35, -ps * 0.65, -ps * 0.1, -ps * 0.4));
                        Poly(g, col, alpha, RP(x, y, 0, ps * 0.45, -ps * 0.15, ps * 0.35, -ps * 0.65, ps * 0.1, -ps * 0.4));
                        Disc(g, col, alpha, x, y, ps * 0.5);
                        { var face = Color.FromArgb(27, 27, 42);
                            Disc(g, face, alpha, x - ps * 0.18, y - ps * 0.05, Math.Max(0.4, ps * 0.07));
                            Disc(g, face, alpha, x + ps * 0.18, y - ps * 0.05, Math.Max(0.4, ps * 0.07)); }
                        break;
                    case "feathers":
                        { double ang = p.Rot + Math.Sin(age * 0.003 + p.Seed * 4) * 0.8;
                            RotEllipse(g, col, alpha * 0.85, x, y, ang, ps * 0.9, ps * 0.25);
                            var sh = RP(x, y, ang, -ps, 0, ps * 0.9, 0);
                            Seg(g, Color.White, alpha * 0.6, Math.Max(0.5, ps * 0.06), sh[0].X, sh[0].Y, sh[1].X, sh[1].Y); }
                        break;
                    case "candies":
                        { double ang = p.Rot + age * 0.003;
                            Poly(g, colB, alpha, RP(x, y, ang, -ps * 0.35, 0, -ps * 0.75, -ps * 0.3, -ps * 0.75, ps * 0.3));
                            Poly(g, colB, alpha, RP(x, y, ang, ps * 0.35, 0, ps * 0.75, -ps * 0.3, ps * 0.75, ps * 0.3));
                            RotEllipse(g, colA, alpha, x, y, ang, ps * 0.4, ps * 0.3); }
                        break;
                    case "ornaments":
                        // The bauble colour comes from the five-entry BULBS list picked by seed. A
                        // small cap rectangle sits above the ball; its brush is only made when the
                        // alpha is visible and is always disposed.
                        Disc(g, BULBS[(int)Math.Floor(p.Seed * 5) % 5], alpha, x, y, ps * 0.7);
                        if (alpha >= 0.008) { var nb = new SolidBrush(Al(Color.FromArgb(255, 209, 102), alpha));
                            try { g.FillRectangle(nb, (float)(x - ps * 0.2), (float)(y - ps * 0.92), (float)(ps * 0.4), (float)(ps * 0.25)); } finally { nb.Dispose(); } }
                        Disc(g, Color.White, alpha * 0.6, x - ps * 0.25, y - ps * 0.25, Math.Max(0.5, ps * 0.16));
                        break;
                    case "bats":
                        { double wing = 0.3 + 0.7 * Math.Abs(Math.Sin(age * 0.025 + p.Seed * 9));
                            Poly(g, Mix(Color.FromArgb(36, 27, 51), colA, 0.25), alpha, RP(x, y, 0,
                                0, -ps * 0.1, -ps * 0.5, -ps * 0.55 * wing, -ps * 1.15, -ps * 0.35 * wing, -ps * 0.85, ps * 0.05, -ps * 0.55, ps * 0.3,
                                -ps * 0.25, ps * 0.1, 0, ps * 0.3, ps * 0.25, ps * 0.1, ps * 0.55, ps * 0.3, ps * 0.85, ps * 0.05,
                                ps * 1.15, -ps * 0.35 * wing, ps * 0.5, -ps * 0.55 * wing)); }
                        break;
                    case "ghosts":
                        { var g1 = Color.FromArgb(245, 243, 255);
                            Disc(g, g1, alpha, x, y - ps * 0.15, ps * 0.55);
                            if (alpha >= 0.008) { var gb = new SolidBrush(Al(g1, alpha));
                                try { g.FillRectangle(gb, (float)(x - ps * 0.55), (float)(y - ps * 0.15), (float)(ps * 1.1), (float)(ps * 0.65)); } finally { gb.Dispose(); } }
                            for (int o = -1; o <= 1; o++) Disc(g, g1, alpha, x + o * ps * 0.37, y + ps * 0.5, ps * 0.18);
                            var ge = Color.FromArgb(27, 27, 42);
                            Disc(g, ge, alpha, x - ps * 0.2, y - ps * 0.15, Math.Max(0.5, ps * 0.09));
                            Disc(g, ge, alpha, x + ps * 0.2, y - ps * 0.15, Math.Max(0.5, ps * 0.09)); }
                        break;
                    case "candycorns":
                        { double a = p.Rot + age * 0.003;
                            Poly(g, Color.FromArgb(255, 209, 102), alpha, RP(x, y, a, -ps * 0.6, ps * 0.5, ps * 0.6, ps * 0.5, ps * 0.35, 0, -ps * 0.35, 0));
                            Poly(g, Color.FromArgb(255, 140, 26), alpha, RP(x, y, a, -ps * 0.35, 0, ps * 0.35, 0, ps * 0.15, -ps * 0.45, -ps * 0.15, -ps * 0.45));
                            Poly(g, Color.White, alpha, RP(x, y, a, -ps * 0.15, -ps * 0.45, ps * 0.15, -ps * 0.45, 0, -ps * 0.85)); } break;
                    case "xoxo":
                        { double pt = Math.Max(0.8, ps * 0.22);
                            // Seeds above 0.5 draw an X as two crossing diagonals, each spanning
                            // ±0.5·ps before rotation. Lower seeds draw an O as a ring.
                            if (p.Seed > 0.5) { var pp = RP(x, y, p.Rot * 0.2 + age * 0.002, -ps * 0.5, -ps * 0.5, ps * 0.5, ps * 0.5, ps * 0.5, -ps * 0.5, -ps * 0.5, ps * 0.5);
                                Seg(g, col, alpha, pt, pp[0].X, pp[0].Y, pp[1].X, pp[1].Y); Seg(g, col, alpha, pt, pp[2].X, pp[2].Y, pp[3].X, pp[3].Y); }
                            else Stroke(g, col, alpha, pt, x, y, ps * 0.55); }
                        break;
                    case "shamrocks":
                        { double ang = p.Rot + age * 0.002; var lfc = Mix(Color.FromArgb(34, 197, 94), colA, 0.2);
                            // Three leaves sit a third of a turn apart. The −π/2 offset moves the
                            // first leaf a quarter turn from the base angle, and the stem points
                            // the opposite way to it, at ang + π/2. The green is tinted 20% toward
                            // the first trail colour.
                            for (int l = 0; l < 3; l++) { double la = ang + l * TAU / 3 - Math.PI / 2; Disc(g, lfc, alpha, x + Math.Cos(la) * ps * 0.38, y + Math.Sin(la) * ps * 0.38, ps * 0.36); }
                            Seg(g, lfc, alpha, Math.Max(0.6, ps * 0.12), x, y, x + Math.Cos(ang + Math.PI / 2) * ps * 0.9, y + Math.Sin(ang + Math.PI / 2) * ps * 0.9); } break;
                    case "eggs":
                        { double ang = p.Rot * 0.3 + age * 0.002;
                            // The egg colour comes from a five-entry list picked by seed. A white
                            // zigzag stripe crosses the middle and rotates with the egg.
                            RotEllipse(g, EGGS[(int)Math.Floor(p.Seed * 5) % 5], alpha, x, y, ang, ps * 0.55, ps * 0.72);
                            if (alpha >= 0.008) g.DrawLines(SP(Color.White, alpha, Math.Max(0.5, ps * 0.1)),
                                RP(x, y, ang, -ps * 0.5, 0, -ps * 0.25, ps * 0.15, 0, 0, ps * 0.25, ps * 0.15, ps * 0.5, 0)); }
                        break;
                    case "lanterns":
                        { var cap = Mix(Color.FromArgb(255, 59, 59), colA, 0.2);
                            Disc(g, Color.FromArgb(255, 179, 71), alpha * 0.3, x, y, ps * 1.1);
                            RotEllipse(g, cap, alpha, x, y, 0, ps * 0.6, ps * 0.7);
                            if (alpha >= 0.008) { var cb = new SolidBrush(Al(Color.FromArgb(255, 209, 102), alpha));
                                try { g.FillRectangle(cb, (float)(x - ps * 0.3), (float)(y - ps * 0.82), (float)(ps * 0.6), (float)(ps * 0.18));
                                    g.FillRectangle(cb, (float)(x - ps * 0.3), (float)(y + ps * 0.64), (float)(ps * 0.6), (float)(ps * 0.18)); }
                                finally { cb.Dispose(); } } }
                        break;
                    case "streamers":
                        { if (alpha < 0.008) break; double ang = p.Rot + age * 0.004, R = ps * 0.6;
                            var ssp = SP(BULBS[(int)Math.Floor(p.Seed * 5) % 5], alpha, Math.Max(0.7, ps * 0.22));
                            g.DrawArc(ssp, (float)(x - R), (float)(y - R), (float)(R * 2), (float)(R * 2), (float)(ang * 180 / Math.PI), 171.88734f);
                            double x2 = x + Math.Cos(ang + 3) * ps * 1.2, y2 = y + Math.Sin(ang + 3) * ps * 1.2;
                            g.DrawArc(ssp, (float)(x2 - R), (float)(y2 - R), (float)(R * 2), (float)(R * 2), (float)((ang + Math.PI) * 180 / Math.PI), 137.50987f); }
                        break;
                    case "pumpkins":
                        { RotEllipse(g, Mix(Color.FromArgb(255, 140, 26), colA, 0.15), alpha, x, y, 0, ps * 0.72, ps * 0.6);
                            var rib = Color.FromArgb(122, 51, 0);
                            double bt = Math.Max(0.5, ps * 0.07);
                            Seg(g, rib, alpha * 0.3, bt, x, y - ps * 0.55, x, y + ps * 0.55);
                            Seg(g, rib, alpha * 0.3, bt, x - ps * 0.36, y - ps * 0.5, x - ps * 0.36, y + ps * 0.5);
                            Seg(g, rib, alpha * 0.3, bt, x + ps * 0.36, y - ps * 0.5, x + ps * 0.36, y + ps * 0.5);
                            Seg(g, Color.FromArgb(63, 125, 32), alpha, Math.Max(0.6, ps * 0.14), x, y - ps * 0.55, x + ps * 0.15, y - ps * 0.85); }
                        break;
                    case "bursts":
                        { double rr2 = ps * (0.4 + (1 - fade) * 1.6), sr2 = Math.Max(0.6, ps * 0.18);
                            for (int r8 = 0; r8 < 6; r8++) { double a = p.Rot + r8 * TAU / 6; Disc(g, r8 % 2 == 1 ? colB : colA, alpha, x + Math.Cos(a) * rr2, y + Math.Sin(a) * rr2, sr2); } }
                        break;
                    case "pinwheels":
                        { double a = p.Rot + age * 0.006;
                            // Four triangular blades sit a quarter turn apart. Each runs from the
                            // centre to a point ps away and to a second point 0.6 radians ahead at
                            // 0.7·ps. The blades alternate colours and the whole wheel spins with
                            // age.
                            for (int pi = 0; pi < 4; pi++) { double ang = a + pi * Math.PI / 2;
                                Poly(g, pi % 2 == 1 ? colB : colA, alpha, new[] { new PointF((float)x, (float)y), new PointF((float)(x + Math.Cos(ang) * ps), (float)(y + Math.Sin(ang) * ps)),
                                    new PointF((float)(x + Math.Cos(ang + 0.6) * ps * 0.7), (float)(y + Math.Sin(ang + 0.6) * ps * 0.7)) }); } }
                        break;
                    case "cubes":
                        { double s = ps * 0.8, hx = 0.87 * s;
                            Poly(g, Mix(col, Color.White, 0.35), alpha, RP(x, y, 0, 0, -s, hx, -s * 0.5, 0, 0, -hx, -s * 0.5));
                            Poly(g, col, alpha, RP(x, y, 0, -hx, -s * 0.5, 0, 0, 0, s, -hx, s * 0.5));
                            Poly(g, Mix(col, Color.Black, 0.35), alpha, RP(x, y, 0, hx, -s * 0.5, hx, s * 0.5, 0, s, 0, 0)); }
                        break;
                    case "shards": Poly(g, col, alpha, RP(x, y, p.Rot + age * 0.004, 0, -ps * 1.2, ps * 0.35, ps * 0.6, -ps * 0.35, ps * 0.6)); break;
                    case "hexes": PolyStroke(g, col, alpha, Math.Max(0.6, ps * 0.14), x, y, 6, ps * 0.8, p.Rot + age * 0.003); break;
                    case "squiggles":
                        { if (alpha < 0.008) break;
                            g.DrawLines(SP(col, alpha, Math.Max(0.6, ps * 0.16)), RP(x, y, p.Rot + age * 0.004, -ps, -ps * 0.35, -ps * 0.5, ps * 0.35, 0, -ps * 0.35, ps * 0.5, ps * 0.35, ps, -ps * 0.35)); }
                        break;
                    case "pluses":
                        { var cp = RP(x, y, p.Rot + age * 0.004, -ps * 0.8, 0, ps * 0.8, 0, 0, -ps * 0.8, 0, ps * 0.8);
                            Seg(g, col, alpha, Math.Max(0.8, ps * 0.28), cp[0].X, cp[0].Y, cp[1].X, cp[1].Y);
                            Seg(g, col, alpha, Math.Max(0.8, ps * 0.28), cp[2].X, cp[2].Y, cp[3].X, cp[3].Y); }
                        break;
                    case "minicursors": Poly(g, col, alpha, RP(x, y, p.Rot + age * 0.003, -6 * ps / 11, -9.7 * ps / 11, -6 * ps / 11, 6.8 * ps / 11, -1.8 * ps / 11, 3.1 * ps / 11, 1 * ps / 11, 9.7 * ps / 11, 3.8 * ps / 11, 8.5 * ps / 11, 1 * ps / 11, 2.1 * ps / 11, 6.2 * ps / 11, 2.1 * ps / 11)); break;
                    case "googly":
                        Disc(g, Color.White, alpha, x, y, ps * 0.8);
                        Stroke(g, col, alpha, Math.Max(0.6, ps * 0.1), x, y, ps * 0.8);
                        // The pupil wanders inside the white eye on different x and y frequencies
                        // (0.01 and 0.013) with separate seed phases. This keeps its path from
                        // settling into a simple circle.
                        Disc(g, Color.FromArgb(17, 17, 17), alpha, x + Math.Cos(age * 0.01 + p.Seed * 9) * ps * 0.3, y + Math.Sin(age * 0.013 + p.Seed * 7) * ps * 0.3, ps * 0.35);
                        break;
                    case "flowers":
                        // Five petals are placed a fifth of a turn apart around the centre, each
                        // stretched along its own radial angle. The yellow centre is drawn last so
                        // it covers the petal bases.
                        for (int f = 0; f < 5; f++) { double a = p.Rot + age * 0.002 + f * TAU / 5;
                            RotEllipse(g, col, alpha, x + Math.Cos(a) * ps * 0.45, y + Math.Sin(a) * ps * 0.45, a, ps * 0.38, ps * 0.22); }
                        Disc(g, Color.FromArgb(255, 209, 102), alpha, x, y, ps * 0.22);
                        break;
                    case "meteors":
                        { double vx = p.VX, vy = p.VY + 2 * p.G * age, sp = Math.Sqrt(vx * vx + vy * vy); if (sp < 1e-9) sp = 1;
                            double tl = (4 + Settings.Width * 2) * p.Size;
                            Seg(g, colB, alpha * 0.5, Math.Max(1, ps * 0.35), x, y, x - vx / sp * tl, y - vy / sp * tl);
                            Disc(g, colA, alpha, x, y, ps * 0.4); } break;
                    case "moons":
                        { if (alpha < 0.008) break; double ang = p.Rot + age * 0.002, R = ps * 0.78;
                            var path = new System.Drawing.Drawing2D.GraphicsPath();
                            try { path.AddArc((float)(-R), (float)(-R), (float)(R * 2), (float)(R * 2), -90, 180);
                                path.AddArc((float)(-R * 0.38), (float)(-R), (float)(R * 0.76), (float)(R * 2), 90, -180);
                                path.CloseFigure();
                                var rot = new System.Drawing.Drawing2D.Matrix();
                                try { rot.Translate((float)x, (float)y); rot.Rotate((float)(ang * 180 / Math.PI));
                                    path.Transform(rot); } finally { rot.Dispose(); }
                                g.FillPath(SB(Al(col, alpha)), path); } finally { path.Dispose(); } }
                        break;
                    case "smileys":
                        Disc(g, col, alpha, x, y, ps * 0.75);
                        { var face = Color.FromArgb(27, 27, 42); double fr = Math.Max(0.5, ps * 0.10);
                            Disc(g, face, alpha, x - ps * 0.25, y - ps * 0.15, fr);
                            Disc(g, face, alpha, x + ps * 0.25, y - ps * 0.15, fr);
                            // The mouth is a 72-degree arc from 54 to 126 degrees. GDI+ measures
                            // angles clockwise with y pointing down, so this arc lies along the
                            // lower part of the face.
                            if (alpha >= 0.008) g.DrawArc(SP(face, alpha, Math.Max(0.5, ps * 0.08)), (float)(x - ps * 0.4), (float)(y - ps * 0.4), (float)(ps * 0.8), (float)(ps * 0.8), 54, 72);
                        }
                        break;
                    case "gems":
                        { double a = p.Rot * 0.3 + age * 0.002;
                            // The gem is a diamond with a narrower white facet near the top at 60%
                            // alpha. It turns slowly, starting from three tenths of its stored
                            // rotation.
                            Poly(g, col, alpha, RP(x, y, a, 0, -ps, ps * 0.65, 0, 0, ps, -ps * 0.65, 0));
                            Poly(g, Color.White, alpha * 0.6, RP(x, y, a, 0, -ps * 0.6, ps * 0.3, -ps * 0.1, 0, -ps * 0.1)); }
                        break;
                    case "atoms":
                        { StrokeRotEllipse(g, col, alpha * 0.4, Math.Max(0.5, ps * 0.06), x, y, p.Rot, ps * 0.8, ps * 0.3);
                            Disc(g, colA, alpha, x, y, ps * 0.25);
                            // The two electrons sit half a turn apart on an ellipse with semi-axes
                            // 0.8·ps and 0.3·ps. That ellipse is rotated by p.Rot through the
                            // usual cos/sin rotation terms so it matches the stroked orbit drawn
                            // above.
                            for (int a2 = 0; a2 < 2; a2++) { double ang = age * 0.012 + a2 * Math.PI;
                                Disc(g, colB, alpha, x + Math.Cos(ang) * ps * 0.8 * Math.Cos(p.Rot) - Math.Sin(ang) * ps * 0.3 * Math.Sin(p.Rot),
                                    y + Math.Cos(ang) * ps * 0.8 * Math.Sin(p.Rot) + Math.Sin(ang) * ps * 0.3 * Math.Cos(p.Rot), ps * 0.12); } }
                        break;
                    case "tritris":
                        { double a = p.Rot + age * 0.003;
                            // Three triangles share corners to form a larger triangle with an open
                            // centre, and they rotate together.
                            Poly(g, col, alpha, RP(x, y, a, 0, -ps, ps * 0.433, -ps * 0.25, -ps * 0.433, -ps * 0.25));
                            Poly(g, col, alpha, RP(x, y, a, ps * 0.433, -ps * 0.25, ps * 0.866, ps * 0.5, 0, ps * 0.5));
                            Poly(g, col, alpha, RP(x, y, a, -ps * 0.433, -ps * 0.25, 0, ps * 0.5, -ps * 0.866, ps * 0.5)); }
                        break;
                    case "pixelraid":
                        { if (alpha < 0.008) break; double px2 = Math.Max(1, ps * 0.28); var ib = new SolidBrush(Al(col, alpha));
                            try { for (int pr = 0; pr < INVADER.Length; pr++) for (int pc = 0; pc < 7; pc++)
                                    if (INVADER[pr][pc] == '1') g.FillRectangle(ib, (float)(x - 3.5 * px2 + pc * px2), (float)(y - 3 * px2 + pr * px2), (float)px2, (float)px2);
                            } finally { ib.Dispose(); } }
                        break;
                    case "pops":
                        { if (fade > 0.25) { Stroke(g, col, alpha, Math.Max(0.6, ps * 0.12), x, y, ps * 0.8);
                                Disc(g, Color.White, alpha * 0.5, x - ps * 0.3, y - ps * 0.3, Math.Max(0.5, ps * 0.15)); }
                            else { double pop = ps * (0.8 + (0.25 - fade) * 6); for (int po = 0; po < 6; po++) Disc(g, col, alpha, x + Math.Cos(po * TAU / 6) * pop, y + Math.Sin(po * TAU / 6) * pop, Math.Max(0.5, ps * 0.1)); } }
                        break;
                    case "kaleido":
                        // Six dots orbit the centre at 0.7·ps, alternating between the two
                        // colours, with a white dot at the core.
                        for (int ka = 0; ka < 6; ka++) { double a = p.Rot + age * 0.004 + ka * TAU / 6;
                            Disc(g, ka % 2 == 1 ? colB : colA, alpha, x + Math.Cos(a) * ps * 0.7, y + Math.Sin(a) * ps * 0.7, Math.Max(0.6, ps * 0.18)); }
                        Disc(g, Color.White, alpha, x, y, Math.Max(0.5, ps * 0.15));
                        break;
                    case "chevrons":
                        { if (alpha < 0.008) break; var cp = RP(x, y, Math.Atan2(p.VY + 2 * p.G * age, p.VX), -ps * 0.4, -ps * 0.5, ps * 0.4, 0, -ps * 0.4, ps * 0.5);
                            g.DrawLines(SP(col, alpha, Math.Max(0.8, ps * 0.2)), cp); }
                        break;
                    case "balloons":
                        { var bc = p.Seed > 0.5 ? colA : colB;
                            RotEllipse(g, bc, alpha, x, y, 0, ps * 0.6, ps * 0.75);
                            // The string hangs from the bottom of the balloon, and its lower end
                            // sways ±0.3·ps on a phase that is not seeded, so all balloon strings
                            // swing together.
                            Seg(g, Color.White, alpha * 0.5, Math.Max(0.5, ps * 0.06), x, y + ps * 0.75, x + Math.Sin(age * 0.01) * ps * 0.3, y + ps * 1.8);
                            Disc(g, Color.White, alpha * 0.5, x - ps * 0.2, y - ps * 0.3, ps * 0.15); }
                        break;
                    case "snowflakes":
                        // Three full-length segments through the centre, a third of a half-turn
                        // apart, give six arms. They rotate very slowly with age.
                        for (int sf = 0; sf < 3; sf++) { double a = p.Rot + age * 0.001 + sf * Math.PI / 3;
                            Seg(g, colA, alpha, Math.Max(0.6, ps * 0.12), x - Math.Cos(a) * ps, y - Math.Sin(a) * ps, x + Math.Cos(a) * ps, y + Math.Sin(a) * ps); }
                        break;
                    case "bolts":
                        { if (alpha < 0.008) break;
                            // The four bolt points are not rotated and stay upright. The seed
                            // picks which trail colour the stroke uses.
                            var boltPts = new[] { new PointF((float)(x + ps * 0.1), (float)(y - ps)), new PointF((float)(x - ps * 0.35), (float)y), new PointF((float)(x + ps * 0.25), (float)y), new PointF((float)(x - ps * 0.1), (float)(y + ps)) };
                            g.DrawLines(SP(p.Seed > 0.5 ? colA : colB, alpha, Math.Max(0.7, ps * 0.18)), boltPts);
                        }
                        break;
                    case "galaxy":
                        // Galaxy particles get their orbiting position earlier in the loop. Here
                        // each is only a small disc in the seed-chosen colour.
                        Disc(g, p.Seed > 0.5 ? colA : colB, alpha, x, y, Math.Max(0.6, ps * 0.45));
                        break;
                    case "sparks":
                        { double vx = p.VX, vy = p.VY + 2 * p.G * age, sp = Math.Sqrt(vx * vx + vy * vy); if (sp < 1e-9) sp = 1;
                            double tl = (3 + Settings.Width * 1.2) * p.Size;
                            Seg(g, Mix(Color.FromArgb(255, 246, 200), colA, 1 - fade), alpha, Math.Max(0.8, Settings.Width * 0.14), x, y, x - vx / sp * tl, y - vy / sp * tl);
                        }
                        break;
                    case "butterflies":
                        { double wing = 0.25 + 0.75 * Math.Abs(Math.Sin(age * 0.02 + p.Seed * 9));
                            var bc = p.Seed > 0.5 ? colA : colB;
                            RotEllipse(g, bc, alpha, x - ps * 0.45 * wing, y, -0.3, Math.Max(0.4, ps * 0.5 * wing), ps * 0.7);
                            RotEllipse(g, bc, alpha, x + ps * 0.45 * wing, y, 0.3, Math.Max(0.4, ps * 0.5 * wing), ps * 0.7);
                            Seg(g, Color.Black, alpha * 0.5, Math.Max(0.6, ps * 0.15), x, y - ps * 0.5, x, y + ps * 0.5); }
                        break;
                    case "ripples":
                        { double rr = Math.Max(1, Settings.Width * p.Size * (0.3 + (1 - fade) * 2.4));
                            double rs = Math.Max(0.6, Settings.Width * 0.18 * fade + 0.4);
                            var rc = p.Seed > 0.5 ? colA : colB;
                            Stroke(g, rc, alpha, rs, x, y, rr); Stroke(g, rc, alpha * 0.5, rs, x, y, rr * 0.6); }
                        break;
                    case "geo":
                        { int shape = (int)Math.Floor(p.Seed * 3); double a = p.Rot + age * 0.003; double art = Math.Max(0.7, ps * 0.16);
                            var gc = (int)Math.Floor(p.Seed * 6) % 2 == 1 ? colB : colA;
                            if (shape == 2) Stroke(g, gc, alpha, art, x, y, ps * 0.7);
                            else PolyStroke(g, gc, alpha, art, x, y, shape == 1 ? 4 : 3, ps * 0.9, a);
                        }
                        break;
                    case "notes":
                        { var nc = p.Seed > 0.5 ? colA : colB;
                            // The note head is a tilted ellipse. The stem rises from its right
                            // edge, and the flag slants down and to the right from the stem top.
                            RotEllipse(g, nc, alpha, x, y, -0.4, ps * 0.55, ps * 0.42);
                            double stem = Math.Max(0.8, ps * 0.16);
                            Seg(g, nc, alpha, stem, x + ps * 0.48, y, x + ps * 0.48, y - ps * 1.6);
                            Seg(g, nc, alpha, stem, x + ps * 0.48, y - ps * 1.6, x + ps * 1.0, y - ps * 1.1);
                        }
                        break;
                    case "leaves":
                        { double ang = p.Rot + Math.Sin(age * 0.003 + p.Seed * 4) * 1.2;
                            RotEllipse(g, Mix(colA, colB, p.Seed), alpha, x, y, ang, ps * 0.9, ps * 0.42);
                            Seg(g, Color.Black, alpha * 0.25, Math.Max(0.5, ps * 0.08), x - Math.Cos(ang) * ps * 0.8, y - Math.Sin(ang) * ps * 0.8, x + Math.Cos(ang) * ps * 0.8, y + Math.Sin(ang) * ps * 0.8);
                        }
                        break;
                    case "smoke":
                        { double sr = Math.Max(1, Settings.Width * p.Size * (0.6 + (1 - fade) * 2.2));
                            Disc(g, Mix(colA, Color.FromArgb(154, 163, 178), 0.4), alpha * 0.35, x, y, sr);
                        }
                        break;
                    case "coins":
                        { double flip = Math.Abs(Math.Cos(age * 0.012 + p.Seed * 6));
                            double cr = ps * 0.75, w = Math.Max(0.5, cr * flip);
                            var cb = new SolidBrush(Al(Color.FromArgb(255, 209, 102), alpha));
                            try { g.FillEllipse(cb, (float)(x - w), (float)(y - cr), (float)(w * 2), (float)(cr * 2)); }
                            finally { cb.Dispose(); }
                            if (alpha >= 0.008) g.DrawEllipse(SP(Color.FromArgb(201, 136, 26), alpha, Math.Max(0.6, ps * 0.12)), (float)(x - w), (float)(y - cr), (float)(w * 2), (float)(cr * 2));
                        }
                        break;
                    case "stars":
                        { var sc = p.Seed > 0.5 ? colA : colB;
                            // Both the colour and the star's rotation vary per particle, through
                            // the seed and the stored angle, with a slow spin driven by age.
                            Star5(g, sc, alpha, x, y, ps * 1.2, p.Rot + age * 0.002);
                        }
                        break;
                    case "rain":
                        { double vx = p.VX, vy = p.VY + 2 * p.G * age, sp = Math.Sqrt(vx * vx + vy * vy); if (sp < 1e-9) sp = 1;
                            double tl = (4 + Settings.Width * 1.4) * p.Size;
                            Seg(g, colA, alpha, Math.Max(1, Settings.Width * 0.16 * p.Size), x, y, x - vx / sp * tl, y - vy / sp * tl);
                        }
                        break;
                    case "pixels":
                        { var pxs = (int)Math.Max(2, Math.Round(ps * 0.9));
                            var psx = (int)Math.Round(x / 4) * 4 - pxs / 2; var psy = (int)Math.Round(y / 4) * 4 - pxs / 2;
                            // Antialiasing is switched off so the square keeps hard edges. The
                            // caller's smoothing mode is restored afterwards, but that restore is
                            // not in a finally block.
                            var pm = g.SmoothingMode; g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                            var sb = new SolidBrush(Al(colA, alpha));
                            try { g.FillRectangle(sb, psx, psy, pxs, pxs); }
                            finally { sb.Dispose(); }
                            g.SmoothingMode = pm;
                        }
                        break;
                    case "confetti":
                        { double side = Math.Max(1.5, ps * 0.8);
                            // The colour comes from a six-entry click palette picked by seed. Each
                            // piece is a rectangle one and a half times as tall as it is wide,
                            // spinning about its centre.
                            RotRect(g, ClickPalette((int)Math.Floor(p.Seed * 6) % 6), alpha, x, y, p.Rot + age * 0.006, -side / 2, -side / 2, side, side * 1.5);
                        }
                        break;
                }
            }
        }
    }
}
