/*
 * Draws one frame of a named click effect onto a Graphics surface. ClickFx_6 first picks two
 * colours, c and d, then switches on fx to draw that effect's shapes. Each shape is driven by t
 * (which the formulas treat as running from 0 to 1), a per-click seed and an alpha multiplier
 * fade. Both colours come from Hsv, driven by the time since born, when custom cycling is on;
 * otherwise they come from CycCol applied to the click or trail colour pair. Every effect places
 * its geometry relative to (0,0) through the Cx* helpers, three of which forward unchanged to Seg,
 * Stroke and Disc. Within a case, later calls paint over earlier ones, so call order decides what
 * covers what.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        void ClickFx_6(Graphics g, string fx, double t, double seed, double age, double fade)
        {
            // Elapsed milliseconds since born feed both colour paths below.
            var ms = (DateTime.UtcNow - born).TotalMilliseconds;
            // Cycling needs both flags; with ClickCustom off, ClickCycle is ignored and the trail
            // colours are used.
            bool cyc = Settings.ClickCustom && Settings.ClickCycle;
            // With ColorSpeed 1 and ms 900 the hue argument is 1; d's argument is always 150
            // higher than c's, so the two colours stay a fixed hue distance apart.
            Color c = cyc ? Hsv(ms * Settings.ColorSpeed / 900.0, 0.85, 1.0) : CycCol(Settings.ClickCustom ? Settings.ClickColor : Settings.TrailColor, ms);
            Color d = cyc ? Hsv(ms * Settings.ColorSpeed / 900.0 + 150.0, 0.85, 1.0) : CycCol(Settings.ClickCustom ? Settings.ClickColor2 : Settings.TrailColor2, ms);
            // An fx name with no matching case draws nothing, since the switch has no default.
            switch (fx)
            {
                case "lavasplash":
                    {
                        // Cubic ease-out: e is 0 at t = 0, 0.875 at t = 0.5 and 1 at t = 1, so the
                        // splash ellipse's last two arguments reach 41.25 and 10.875 halfway.
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        CxEllS(g, Color.FromArgb(255, 90, 20), fade, 3, 0, 6, 0, 8 + e * 38, 3 + e * 9);
                        CxDisc(g, Color.FromArgb(255, 120, 30), fade, 0, 4, 9 * (1 - t * 0.6));
                        for (int i = 0; i < 10; i++)
                        {
                            // a runs from -31.5 to 31.5 in steps of 7, so the ten droplets fan out
                            // symmetrically left and right.
                            double a = ((i - 4.5) * 7.0);
                            // y rises first, then the 80t² term pulls it back: with rise = -32 it
                            // peaks at t = 0.32 and returns to 0 at t = 0.64.
                            double rise = -(32 + Hh(i, 8) * 26), x = a * t * 1.2, y = rise * t * 1.6 + 80.0 * t * t;
                            // Droplets 0, 3, 6 and 9 take the yellower colour; the next call adds
                            // a small highlight offset up and left.
                            CxDisc(g, i % 3 == 0 ? Color.FromArgb(255, 220, 90) : Color.FromArgb(255, 100, 20), fade, x, y, 3.2 * (1 - t * 0.4));
                            CxDisc(g, Color.FromArgb(255, 240, 180), fade * 0.7, x - 0.8, y - 0.8, 1.0);
                        }
                        break;
                    }
                case "wormhole":
                    {
                        // wr grows from 12 to 62, and (vx, vy) is a vanishing point whose
                        // direction comes from seed and whose distance is 0.28 and 0.20 of wr.
                        double e = 1 - Math.Pow(1 - t, 3.0), wr = 12 + e * 50, vx = Math.Cos(seed) * wr * 0.28, vy = Math.Sin(seed) * wr * 0.20;
                        for (int r = 0; r < 11; r++)
                        {
                            // p cycles from 0 to 1 and wraps. For r = 0 and t = 0.5, p = 0.8, q =
                            // 0.64, and the ring radius is 0.36·wr + 1.5, centred 64% of the way
                            // toward (vx, vy).
                            double p = (r / 11.0 + t * 1.6) % 1, q = p * p, rr = wr * (1 - q) + 1.5;
                            // Alpha ramps up over p < 0.2, so a ring that wraps from 1 back to 0
                            // reappears invisible instead of popping in.
                            CxEllS(g, r % 2 == 0 ? c : d, fade * Math.Min(1, p * 5) * (1 - p * 0.5), 0.7 + 2.6 * (1 - q), vx * q, vy * q, seed * 0.15, rr, rr * 0.74);
                        }
                        for (int arm = 0; arm < 5; arm++)
                        {
                            // Each arm starts at radius wr around (vx, vy), at angle seed +
                            // arm·3.7, and turns 5 radians while its radius shrinks to 0 at u = 1.
                            CxCurve(g, arm % 2 == 0 ? Color.White : d, fade * 0.7, 1.1, 22, false, (u) => { double q = u, f = seed + arm * 3.7 + q * 5, r = wr * (1 - q); return vx + Math.Cos(f) * r; }, (u) => { double q = u, f = seed + arm * 3.7 + q * 5, r = wr * (1 - q); return vy + Math.Sin(f) * r; });
                        }
                        // The dark core is drawn after the rings and arms so it covers their
                        // centres; the ring that follows outlines it.
                        CxDisc(g, Color.FromArgb(12, 10, 24), fade, vx, vy, 2 + e * 6);
                        CxRing(g, Color.White, fade * 0.9, 1.2, vx, vy, 2 + e * 6);
                        break;
                    }
                case "blackhole":
                    {
                        // x grows from 6 to 24 and sizes the disk, the particle orbits and the
                        // core.
                        double e = 1 - Math.Pow(1 - t, 3.0), x = 6 + e * 18;
                        // Three tilted ellipses, each wider, taller, thinner and fainter than the
                        // last: stroke 3, 2.3, 1.6 at alpha 0.9, 0.65, 0.4 of fade.
                        for (int i = 0; i < 3; i++)
                            CxEllS(g, i == 1 ? d : c, fade * (0.9 - i * 0.25), 3 - i * 0.7, 0, 0, -0.35, x * (1.9 + i * 0.45), x * (0.55 + i * 0.12));
                        // Each particle's q wraps 0 to 1; its radius falls from 3.2·x to 0 while
                        // its alpha fade·q rises, so particles brighten as they fall in. The 0.45
                        // factor flattens the orbit vertically.
                        for (int n = 0; n < 20; n++) { double q = (n / 20.0 + t * 1.2) % 1, f = seed + n * 1.7 + q * 7, rr = (1 - q) * x * 3.2; CxDisc(g, n % 2 == 0 ? c : Color.White, fade * q, Math.Cos(f) * rr, Math.Sin(f) * rr * 0.45, 0.6 + 1.2 * q); }
                        // The core covers any particle that has reached within radius x of the
                        // centre.
                        CxDisc(g, Color.FromArgb(12, 10, 24), fade, 0, 0, x);
                        CxRing(g, Color.White, fade * 0.6, 1, 0, 0, x + 1.5);
                        break;
                    }
                case "galaxy":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        for (int arm = 0; arm < 3; arm++)
                            for (int k = 0; k < 14; k++)
                            {
                                // u goes from 0 to 13/14; the angle grows by 3.2·u along each arm,
                                // making a spiral, and the whole galaxy turns by 2.5·t.
                                double u = k / 14.0, f = seed + arm * TAU / 3 + u * 3.2 + t * 2.5, r = u * (10 + e * 50);
                                CxDisc(g, arm == 2 ? Color.White : arm == 1 ? d : c, fade * (1 - u * 0.6), Math.Cos(f) * r, Math.Sin(f) * r * 0.8, 2.2 - u * 1.4);
                            }
                        CxDisc(g, Color.White, fade, 0, 0, 3 * (1 - t) + 1);
                        break;
                    }
                case "supernova":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        // The flash radius peaks at t = 1/3 (4 + 18·1·2/3 = 16) and returns to 4
                        // at t = 1.
                        CxDisc(g, Color.White, fade * 0.9, 0, 0, 4 + 18 * Math.Sin(Math.Min(1, t * 3) * Math.PI / 2) * (1 - t));
                        CxRing(g, d, fade, 4 * (1 - t) + 0.6, 0, 0, 6 + e * 70);
                        for (int i = 0; i < 24; i++)
                        {
                            // Each ray has its own length, (14 + Hh(i, 2)·30)·e, and runs from 0.4
                            // of that out to 6 beyond it.
                            double f = seed + i * TAU / 24, rr = (14 + Hh(i, 2) * 30) * e;
                            CxSeg(g, i % 3 == 0 ? Color.White : c, fade, 1.6 * (1 - t) + 0.4, Math.Cos(f) * rr * 0.4, Math.Sin(f) * rr * 0.4, Math.Cos(f) * (rr + 6), Math.Sin(f) * (rr + 6));
                        }
                        break;
                    }
                case "pulsar":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        for (int i = 0; i < 3; i++)
                        {
                            // The three rings are staggered a third apart; each expands from 4 to
                            // 44 and fades, cycling three times as t runs from 0 to 1.
                            double q = (t * 3 + i / 3.0) % 1;
                            CxRing(g, c, fade * (1 - q), 1.5, 0, 0, 4 + q * 40);
                        }
                        for (int j = 0; j < 2; j++)
                        {
                            // The two beams point opposite ways (j·π) and sweep together at 7
                            // radians per unit t.
                            double f = seed + t * 7 + j * Math.PI, rr = 30 + e * 40;
                            // A wide faint stroke under a thin white one gives each beam a glow.
                            CxSeg(g, d, fade * 0.35, 7, Math.Cos(f) * 4, Math.Sin(f) * 4, Math.Cos(f) * rr, Math.Sin(f) * rr);
                            CxSeg(g, Color.White, fade, 1.6, Math.Cos(f) * 4, Math.Sin(f) * 4, Math.Cos(f) * rr, Math.Sin(f) * rr);
                        }
                        CxDisc(g, Color.White, fade, 0, 0, 3.5);
                        break;
                    }
                case "eclipse":
                    {
                        // r grows from 10 to 26; spikes start at r and reach 4 to 18 beyond it,
                        // scaled by e.
                        double e = 1 - Math.Pow(1 - t, 3.0), r = 10 + e * 16;
                        for (int i = 0; i < 16; i++)
                        {
                            double f = seed + i * TAU / 16, l = r + 4 + Hh(i, 3) * 14 * e;
                            CxSeg(g, c, fade * 0.8, 1.5, Math.Cos(f) * r, Math.Sin(f) * r, Math.Cos(f) * l, Math.Sin(f) * l);
                        }
                        // The bright disc, 1.5 larger than r, hides the spike roots.
                        CxDisc(g, d, fade * 0.9, 0, 0, r + 1.5);
                        // The dark disc slides in from x = 1.6·r toward 0 as e rises, and at t = 1
                        // it leaves only a 1.5-wide bright rim.
                        CxDisc(g, Color.FromArgb(12, 10, 24), fade, (1 - e) * r * 1.6, 0, r);
                        CxRing(g, Color.White, fade * 0.5, 1, 0, 0, r + 2 + t * 20);
                        break;
                    }
                case "warp":
                    {
                        for (int i = 0; i < 26; i++)
                        {
                            // Successive streaks step 2.39996 radians apart. s, from 0.5 plus
                            // Hh(i, 7), scales speed, and the streak length 6 + 30·t·s grows as
                            // the streak moves out.
                            double f = seed + i * 2.39996, s = 0.5 + Hh(i, 7), a = 6 + t * 60 * s, b = a + 6 + t * 30 * s;
                            // Index mod 4 picks the colour: 0 gives d, 1 gives white, and 2 or 3
                            // give c.
                            CxSeg(g, i % 4 == 0 ? d : i % 4 == 1 ? Color.White : c, fade, 1.4, Math.Cos(f) * a, Math.Sin(f) * a, Math.Cos(f) * b, Math.Sin(f) * b);
                        }
                        break;
                    }
                case "portal":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0), r = 8 + e * 30;
                        // A wide faint stroke under the same ellipse acts as a glow.
                        CxEllS(g, c, fade * 0.35, 7, 0, 0, 0, r * 0.7, r);
                        CxEllS(g, c, fade, 2.5, 0, 0, 0, r * 0.7, r);
                        CxEllS(g, d, fade, 1.2, 0, 0, 0, r * 0.55, r * 0.82);
                        // s is a fixed radius fraction per index: i = 1 gives 0.522 and i = 3
                        // gives 0.366, so the particles sit at varied depths inside the portal.
                        for (int i = 0; i < 12; i++) { double f = seed + i * TAU / 12 + t * 6, s = 0.3 + 0.6 * ((i * 0.37) % 1); CxDisc(g, i % 2 == 0 ? d : Color.White, fade, Math.Cos(f) * r * 0.7 * s, Math.Sin(f) * r * s, 1.2); }
                        break;
                    }
                case "atom":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0), a0 = 10 + e * 34;
                        for (int i = 0; i < 3; i++)
                        {
                            // The three orbits are tilted π/3 apart from seed.
                            double f = seed + i * Math.PI / 3;
                            CxEllS(g, c, fade * 0.8, 1.4, 0, 0, f, a0, a0 * 0.36);
                            // The electron is placed on an unrotated orbit with the same 0.36
                            // squash as the ellipse.
                            double fq = t * 9 + i * 2, ox = Math.Cos(fq) * a0, oy = Math.Sin(fq) * a0 * 0.36;
                            // A standard 2D rotation by f turns that point to match the orbit
                            // drawn with angle f.
                            CxDisc(g, d, fade, ox * Math.Cos(f) - oy * Math.Sin(f), ox * Math.Sin(f) + oy * Math.Cos(f), 2.6);
                        }
                        CxDisc(g, Color.White, fade, 0, 0, 3.2);
                        break;
                    }
                case "meteors":
                    {
                        for (int k = 0; k < 9; k++)
                        {
                            // Meteor k starts at t = 0.06·k (k = 8 at t = 0.48) and moves 1.3
                            // times faster than t after that.
                            double pt = t * 1.3 - k * 0.06;
                            if (pt < 0) continue;
                            double x = (Hh(k, 1) - 0.5) * 70 + pt * 40, yy = -30 + Hh(k, 2) * 20 + pt * 70;
                            // Tails trail up and left of the head: a long faint one (14, 22) and a
                            // short bright one (6, 9).
                            CxSeg(g, c, fade * 0.5, 2.5, x - 14, yy - 22, x, yy);
                            CxSeg(g, Color.White, fade, 1.2, x - 6, yy - 9, x, yy);
                            CxDisc(g, k % 2 == 0 ? d : Color.White, fade, x, yy, 2.2);
                        }
                        break;
                    }
                case "hexwave":
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            // Remaps t so ring k starts at t = 0.12·k yet still reaches 1 at t =
                            // 1; for k = 2, f is 0.5 at t = 0.62.
                            double f = (t - k * 0.12) / (1 - k * 0.12);
                            if (f < 0) continue;
                            // Rings with even k turn one way and odd k the other as they grow from
                            // 6 to 62.
                            CxPoly(g, k == 1 ? d : c, fade * (1 - k * 0.2), 2.4 - k * 0.5, 0, 0, 6, 6 + f * 56, seed * 0.2 + f * 0.6 * (k % 2 == 0 ? 1 : -1));
                        }
                        break;
                    }
                case "trispin":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        for (int k = 0; k < 4; k++)
                            CxPoly(g, k % 2 == 0 ? c : d, fade * (1 - k * 0.15), 2.0, 0, 0, 3, 6 + e * (18 + k * 12), seed + t * (3 + k) * (k % 2 == 0 ? 1 : -1));
                        break;
                    }
                case "squares":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        for (int k = 0; k < 5; k++)
                            CxPoly(g, k % 2 == 0 ? c : d, fade * (1 - k * 0.12), 1.8, 0, 0, 4, 5 + e * (10 + k * 11), seed + Math.PI / 4 + t * 2.5 + k * 0.22);
                        break;
                    }
                case "kaleido":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        for (int i = 0; i < 8; i++)
                        {
                            double f = seed * 0.2 + i * TAU / 8 + t * 1.5, r = 6 + e * 26;
                            // Petals orbit forward at 1.5·t; their sizes shrink from 9 and 4 at t
                            // = 0 to 6.2 and 2.8 at t = 1.
                            CxEllF(g, i % 2 == 0 ? c : d, fade, Math.Cos(f) * r, Math.Sin(f) * r, f, 7 * (1 - t * 0.4) + 2, 3 * (1 - t * 0.4) + 1);
                        }
                        for (int i = 0; i < 8; i++)
                        {
                            // The white dots sit at the half-step angles between petals and turn
                            // the opposite way, farther out at up to 52.
                            double f = seed * 0.2 + (i + 0.5) * TAU / 8 - t * 1.5, r = 10 + e * 42;
                            CxDisc(g, Color.White, fade, Math.Cos(f) * r, Math.Sin(f) * r, 1.8 * (1 - t) + 0.6);
                        }
                        break;
                    }
                case "starline":
                    {
                        for (int k = 0; k < 2; k++)
                        {
                            // Same delayed remap as hexwave, here with the second star starting at
                            // t = 0.2.
                            double f = (t - k * 0.2) / (1 - k * 0.2);
                            if (f < 0) continue;
                            CxStar5S(g, k == 1 ? d : c, fade * (1 - k * 0.3), 2.2 - k * 0.6, 0, 0, 6 + f * 50, seed * 0.1 + f * 0.8);
                        }
                        break;
                    }
                case "mandala":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0), r = 8 + e * 44;
                        // th makes three full turns, and the radius factor 0.55 + 0.45·cos(6·th)
                        // swings between 0.1·r and r, tracing petals over 72 samples.
                        CxCurve(g, c, fade, 1.8, 72, true, (u) => { double uu = u, th = uu * TAU * 3, rr = r * (0.55 + 0.45 * Math.Cos(6 * th)); return Math.Cos(th) * rr; }, (u) => { double uu = u, th = uu * TAU * 3, rr = r * (0.55 + 0.45 * Math.Cos(6 * th)); return Math.Sin(th) * rr; });
                        // A copy at 0.45 scale with th shifted by π nests inside the first curve.
                        CxCurve(g, d, fade * 0.85, 1.3, 72, true, (u) => { double uu = u, th = uu * TAU * 3 + Math.PI, rr = r * 0.45 * (0.55 + 0.45 * Math.Cos(6 * th)); return Math.Cos(th) * rr; }, (u) => { double uu = u, th = uu * TAU * 3 + Math.PI, rr = r * 0.45 * (0.55 + 0.45 * Math.Cos(6 * th)); return Math.Sin(th) * rr; });
                        CxDisc(g, Color.White, fade, 0, 0, 2.5);
                        break;
                    }
                case "target":
                    {
                        // Unlike the growing effects, r shrinks from 40 to 18, so the reticle
                        // closes in.
                        double e = 1 - Math.Pow(1 - t, 3.0), r = 40 - e * 22;
                        CxRing(g, c, fade, 1.6, 0, 0, r);
                        CxRing(g, d, fade * 0.8, 1.2, 0, 0, r * 0.5);
                        // Four crosshair lines at right angles run from 0.25·r to 8 past the ring
                        // and turn at 1.2·t.
                        for (int i = 0; i < 4; i++) { double f = i * Math.PI / 2 + t * 1.2; CxSeg(g, c, fade, 1.6, Math.Cos(f) * r * 0.25, Math.Sin(f) * r * 0.25, Math.Cos(f) * (r + 8), Math.Sin(f) * (r + 8)); }
                        CxDisc(g, d, fade, 0, 0, 2.2);
                        break;
                    }
                case "radar":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0), r = 10 + e * 40;
                        CxRing(g, c, fade * 0.7, 1.3, 0, 0, r);
                        CxRing(g, c, fade * 0.4, 1, 0, 0, r * 0.55);
                        // Each of the ten sweep lines lags the previous one by 0.07 radians and is
                        // fainter by a tenth, forming a fading wedge; the sweep makes 1.5 turns as
                        // t goes from 0 to 1.
                        for (int i = 0; i < 10; i++) { double f = seed + t * TAU * 1.5 - i * 0.07; CxSeg(g, d, fade * (1 - i / 10.0), 2.4, 0, 0, Math.Cos(f) * r, Math.Sin(f) * r); }
                        // Blips blink on a sawtooth (6·t + i) mod 1, six times over the effect, at
                        // 0.35, 0.5, 0.65 and 0.8 of r.
                        for (int i = 0; i < 4; i++) { double f = seed + i * 1.9 + 0.8; CxDisc(g, Color.White, fade * ((t * 6 + i) % 1), Math.Cos(f) * r * (0.35 + 0.15 * i), Math.Sin(f) * r * (0.35 + 0.15 * i), 2.0); }
                        break;
                    }
                case "prism":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        // Hue steps of 30 across 12 rays cover 360 in the Hsv argument and drift
                        // by 120·t; lengths vary by i % 3 in steps of 10.
                        for (int i = 0; i < 12; i++) { double f = seed + i * TAU / 12, L = 8 + e * (40 + i % 3 * 10); CxSeg(g, Hsv(i * 30 + t * 120, 0.85, 1), fade, 3 * (1 - t) + 0.8, Math.Cos(f) * 6, Math.Sin(f) * 6, Math.Cos(f) * L, Math.Sin(f) * L); }
                        CxPoly(g, Color.White, fade, 1.6, 0, 0, 3, 7, seed + t * 4);
                        break;
                    }
                case "pixelblast":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        // Positions snap down to multiples of 4 (13.7 becomes 12 and -2.1 becomes
                        // -4), and each square of side px is centred on its snapped point for a
                        // blocky look.
                        for (int i = 0; i < 20; i++) { double f = seed + i * 2.39996, rr = 6 + e * (24 + Hh(i, 5) * 30), px = 4 * (1 - t) + 1.5, qx = Math.Floor(Math.Cos(f) * rr / 4) * 4, qy = Math.Floor(Math.Sin(f) * rr / 4) * 4; CxRect(g, ClickPalette(i), fade, qx - px / 2, qy - px / 2, px, px); }
                        break;
                    }
                case "flame":
                    {
                        // ph peaks at 1 for the middle tongue and falls to about 0.23 at the
                        // edges. The height factor is nonzero at t = 0 because of the +0.08, peaks
                        // near t = 0.45 and then declines, while the whole flame rises 10 over t.
                        for (int i = 0; i < 11; i++) { double ph = 1 - Math.Abs(i - 5) / 6.5, x = (i - 5) * 3.4 + Math.Sin(t * 11 + i * 1.3) * 2, r = (16 + Hh(i, 4) * 14) * ph * Math.Sin(Math.Min(1, t * 2.2) * Math.PI * 0.5 + 0.08) * (1.15 - t * 0.6); CxEllF(g, i % 3 == 0 ? Color.FromArgb(255, 61, 61) : Color.FromArgb(255, 122, 24), fade * 0.85, x, -r * 0.55 - t * 10, 0, 3 + ph * 2.5, r * 0.55 + 1.5); }
                        // A shorter yellow inner core of seven tongues uses the same
                        // rise-and-decline envelope.
                        for (int i = 0; i < 7; i++) { double pt = 1 - Math.Abs(i - 3) / 4.5, r = (9 + Hh(i, 9) * 8) * pt * Math.Sin(Math.Min(1, t * 2.2) * Math.PI * 0.5 + 0.08) * (1.15 - t * 0.6); CxEllF(g, Color.FromArgb(255, 214, 90), fade, (i - 3) * 3 + Math.Sin(t * 13 + i) * 1.5, -r * 0.5 - t * 10 + 1.0, 0, 2 + pt * 1.6, r * 0.5 + 1); }
                        // Embers loop from y = -6 up to y = -61; alpha fade·(1 + y/70) falls from
                        // about 0.91 to 0.13 as they rise.
                        for (int i = 0; i < 8; i++) { double y = -((t * 1.3 + Hh(i, 11)) % 1.0) * 55 - 6; CxDisc(g, i % 2 == 0 ? Color.FromArgb(255, 200, 60) : Color.FromArgb(255, 120, 30), fade * (1 + y / 70), (Hh(i, 12) - 0.5) * 30 + Math.Sin(t * 8 + i) * 4, y, 1.4); }
                        break;
                    }
                case "snowflake":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0), R = 6 + e * 36;
                        for (int arm = 0; arm < 6; arm++)
                        {
                            // The six arms sit π/3 apart and rotate at 1.2·t; x and y hold the
                            // unit direction of the arm.
                            double f = seed + arm * Math.PI / 3 + t * 1.2, x = Math.Cos(f), y = Math.Sin(f);
                            CxSeg(g, c, fade, 1.8, 0, 0, x * R, y * R);
                            // Branch pairs sprout at 1/3 and 2/3 along each arm, angled ±0.7
                            // radians, with length 0.28·R.
                            for (int b = 1; b < 3; b++) { double px = x * R * b / 3, py = y * R * b / 3, L = R * 0.28; CxSeg(g, d, fade, 1.3, px, py, px + Math.Cos(f + 0.7) * L, py + Math.Sin(f + 0.7) * L); CxSeg(g, d, fade, 1.3, px, py, px + Math.Cos(f - 0.7) * L, py + Math.Sin(f - 0.7) * L); }
                        }
                        CxDisc(g, Color.White, fade, 0, 0, 2.0);
                        break;
                    }
                case "splash":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        CxEllS(g, c, fade, 2, 0, 6, 0, 6 + e * 42, 2 + e * 10);
                        CxEllS(g, d, fade * 0.6, 1.2, 0, 6, 0, 3 + e * 26, 1 + e * 6);
                        for (int i = 0; i < 12; i++)
                        {
                            // r is the sideways spread, vx the upward launch speed (larger near
                            // the middle: i = 0 gets factor 0.54), vy the x position, and vz the y
                            // position, with the 75·t² term pulling droplets back down.
                            double r = (i - 5.5) * 6.5, vx = -(30 + Hh(i, 8) * 26) * (1 - Math.Abs(i - 5.5) / 12.0), vy = r * t * 1.2, vz = vx * t * 1.6 + 75 * t * t + 4;
                            // The angle is atan2 of the t-derivatives of vz and vy, so each
                            // droplet points along its motion.
                            CxEllF(g, i % 2 == 0 ? c : d, fade, vy, vz, Math.Atan2(vx * 1.6 + 150 * t, r * 1.2), 4.2, 2.4);
                            CxDisc(g, Color.White, fade * 0.7, vy, vz, 0.9);
                        }
                        break;
                    }
                case "bloom":
                    {
                        // e rises along a sine ease, reaches 1 at about t = 0.556 and then holds,
                        // so the flower stays open.
                        double e = Math.Sin(Math.Min(1, t * 1.8) * Math.PI / 2);
                        for (int i = 0; i < 8; i++)
                        {
                            double f = seed * 0.3 + i * TAU / 8 + t * 0.6, a = 6 + e * 20;
                            // Petal distance and petal size both come from a, so the petals grow
                            // as they open.
                            CxEllF(g, i % 2 == 0 ? c : d, fade, Math.Cos(f) * a, Math.Sin(f) * a, f, a * 0.55 + 2, a * 0.25 + 1.5);
                        }
                        for (int i = 0; i < 5; i++) { double f = seed + i * TAU / 5; CxEllF(g, Color.White, fade * 0.7, Math.Cos(f) * e * 7, Math.Sin(f) * e * 7, f, e * 3 + 1, 1.4); }
                        CxDisc(g, Color.FromArgb(255, 209, 102), fade, 0, 0, 3 + e * 2);
                        break;
                    }
                case "sunrays":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0), r = 6 + e * 12;
                        // Each ray is a triangle with its base at radius r + 3 spanning ±0.12
                        // radians and its tip at r + 8 + 22·e; odd rays reach 6 further.
                        for (int i = 0; i < 12; i++) { double f = seed + i * TAU / 12 + t * 2, a0 = r + 3; double a1 = r + 8 + e * 22 + i % 2 * 6; CxTri(g, i % 2 == 0 ? c : d, fade, Math.Cos(f - 0.12) * a0, Math.Sin(f - 0.12) * a0, Math.Cos(f + 0.12) * a0, Math.Sin(f + 0.12) * a0, Math.Cos(f) * a1, Math.Sin(f) * a1); }
                        CxDisc(g, c, fade, 0, 0, r);
                        CxDisc(g, Color.White, fade * 0.6, 0, 0, r * 0.55);
                        break;
                    }
                case "vortex":
                    {
                        double e = 1 - Math.Pow(1 - t, 3.0);
                        for (int arm = 0; arm < 4; arm++)
                            CxCurve(g, arm % 2 == 0 ? c : d, fade, 2 * (1 - t) + 0.6, 30, false, (u) => { double q = u, f = seed + arm * Math.PI / 2 + q * TAU * 2, r = 16 * q; return Math.Cos(f) * r; }, (u) => { double q = u, f = seed + arm * Math.PI / 2 + q * TAU * 2, r = 16 * q; return Math.Sin(f) * r; });
                        break;
                    }
                case "notes":
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            // The notes are centred from -30 to 30, sway by 5, and rise at 40, 50
                            // or 60 by i % 3.
                            double x = (i - 2.5) * 12 + Math.Sin(t * 6 + i) * 5, y = -t * (40 + i % 3 * 10) + 4;
                            Color col = i % 2 == 0 ? c : d;
                            CxEllF(g, col, fade, x, y, -0.4, 3.6, 2.6);
                            // Stem from the head up 13, then a flag angled down and right.
                            CxSeg(g, col, fade, 1.4, x + 3.2, y - 1, x + 3.2, y - 14);
                            CxSeg(g, col, fade, 2, x + 3.2, y - 14, x + 8, y - 10);
                        }
                        break;
                    }
                case "coins":
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            // Launch angles centre on -π/2, the same direction the lavasplash rise
                            // uses, and spread ±1.12 radians; 60·t² adds the fall.
                            double f = -Math.PI / 2 + (i - 3.5) * 0.32, a = 34 + Hh(i, 6) * 16, vx = Math.Cos(f) * a * t * 1.4, vy = Math.Sin(f) * a * t * 1.6 + 60 * t * t;
                            // The width swings between 0.8 and 4.8 against a fixed height of 4.5,
                            // so the coin looks like it is flipping edge-on.
                            double sx = Math.Abs(Math.Cos(t * 12 + i)) * 4 + 0.8;
                            CxEllF(g, Color.FromArgb(255, 200, 40), fade, vx, vy, 0, sx, 4.5);
                            CxEllS(g, Color.FromArgb(200, 130, 0), fade, 1, vx, vy, 0, sx, 4.5);
                        }
                        break;
                    }
                case "pop":
                    {
                        // s reaches 1 at t = 0.25. ps overshoots, reaching 1.05 at s = 0.5, then
                        // settles at 1, giving the text a bounce.
                        double s = Math.Min(1, t * 4), ps = 0.6 + 0.4 * s + Math.Sin(s * Math.PI) * 0.25;
                        // The outer circle is drawn first so the smaller inner circle paints over
                        // it.
                        CxFCurve(g, d, fade, 16, (u) => { double f = u * TAU, r = 22 * t + 2 * Math.Min(t, 1); return Math.Cos(f) * r; }, (u) => { double f = u * TAU, r = 22 * t + 2 * Math.Min(t, 1); return Math.Sin(f) * r; });
                        CxFCurve(g, c, fade, 16, (u) => { double f = u * TAU, r = 14 * t + 1; return Math.Cos(f) * r; }, (u) => { double f = u * TAU, r = 14 * t + 1; return Math.Sin(f) * r; });
                        CxText(g, Color.White, fade, 13 * ps, 0, 0, -0.15, "POP!");
                        break;
                    }
                case "glitch":
                    {
                        // st steps twelve times over t, so every Hh value is fixed within a step
                        // and the bars jump instead of sliding.
                        double e = 1 - Math.Pow(1 - t, 3.0), st = Math.Floor(t * 12);
                        for (int i = 0; i < 9; i++)
                        {
                            double dx = (Hh(i, st) - 0.5) * 60 * e, aw = 10 + Hh(i + 3, st) * 40, dw = (Hh(i + 7, st) - 0.5) * 50 * e;
                            // dw sets the bar's centre x and dx its y; aw is the width and the
                            // height is 2 to 6.
                            CxRect(g, i % 3 == 0 ? Color.FromArgb(255, 0, 90) : i % 3 == 1 ? Color.FromArgb(0, 230, 255) : Color.White, fade * 0.85, dw - aw / 2, dx, aw, 2 + Hh(i, st + 1) * 4);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Fills a four-point star: eight vertices π/4 apart alternate between radius and
        /// 0.32·radius, starting at rotation radians.
        /// </summary>
        static void DrawSparkleStar(Graphics g, float x, float y, float radius, float rotation, Color color)
        {
            PointF[] pts = new PointF[8];
            // Clamping keeps tiny or negative radii at a visible minimum.
            radius = Math.Max(0.3f, radius);
            for (int i = 0; i < 8; i++)
            {
                float rr = (i % 2 == 0) ? radius : radius * 0.32f;
                double th = rotation + (Math.PI / 4) * i;
                pts[i] = new PointF(x + (float)Math.Cos(th) * rr, y + (float)Math.Sin(th) * rr);
            }
            // The brush is disposed after each fill.
            using (SolidBrush b = new SolidBrush(color)) g.FillPolygon(b, pts);
        }

        /// <summary>
        /// Thin forwarders keep every effect on the same alpha-then-geometry argument order.
        /// </summary>
        void CxSeg(Graphics g, Color c, double a, double w, double x0, double y0, double x1, double y1) { Seg(g, c, a, w, x0, y0, x1, y1); }
        void CxRing(Graphics g, Color c, double a, double w, double x, double y, double r) { Stroke(g, c, a, w, x, y, r); }
        void CxDisc(Graphics g, Color c, double a, double x, double y, double r) { Disc(g, c, a, x, y, r); }
    }
}
