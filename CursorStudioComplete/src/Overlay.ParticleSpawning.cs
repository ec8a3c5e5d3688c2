/*
 * Creates batches of overlay particles at a screen point and appends them to the shared particles
 * list, which is capped at 800 entries with the oldest dropped first. Each particle takes its
 * position, time stamp, kind, random rotation, size and seed from the arguments and from
 * sparkleRandom. A switch on the kind string then sets its starting velocity, its G value and
 * often a new size. Because every random draw comes from sparkleRandom, spawning advances that
 * generator's sequence for anything else that shares it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Web.Script.Serialization;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// If count is zero or negative the loop adds nothing, but the cap at the end still runs.
        /// An unrecognised kind still produces particles: they keep the common fields and skip any
        /// per-kind velocity or G assignment.
        /// </summary>
        private void SpawnParticles(string kind, Point pos, int count, long stamp)
        {
            for (int i = 0; i < count; i++)
            {
                // u and v are drawn once per particle and reused by most cases for both velocity
                // and size, so these values are correlated. In "fish", for example, v picks the
                // swim direction and also sets the size.
                double u = sparkleRandom.NextDouble(), v = sparkleRandom.NextDouble();
                // a is a direction angle scaled by TAU. The radial cases ("sparkle", the large
                // shared group, "chevrons", "rockets", "meteors", "sparks") use it so particles
                // leave in any direction.
                double a = sparkleRandom.NextDouble() * TAU;
                // sp runs from 0.02 up to just under 0.08. For example, u = 0.5 gives 0.02 + 0.03
                // = 0.05.
                double sp = 0.02 + u * 0.06;
                Particle p = new Particle();
                p.X = pos.X; p.Y = pos.Y; p.Time = stamp; p.Kind = kind;
                p.Rot = (float)(sparkleRandom.NextDouble() * TAU);
                // This default spans 0.5 to 1.4, and most cases overwrite it with their own range.
                p.Size = (float)(0.5 + v * 0.9);
                p.Seed = (float)sparkleRandom.NextDouble();
                switch (kind)
                {
                    // Subtracting 0.02 from VY biases sparkles toward negative Y, which is upward
                    // in WinForms screen coordinates.
                    case "sparkle": p.VX = (float)(Math.Cos(a) * sp); p.VY = (float)(Math.Sin(a) * sp - 0.02); p.G = 0.00004f; break;
                    case "hearts": p.VX = (float)((u - 0.5) * 0.04); p.VY = (float)(-0.03 - v * 0.035); p.Size = (float)(0.9 + v * 0.6); break;
                    case "bubbles": p.VX = (float)((u - 0.5) * 0.025); p.VY = (float)(-0.02 - v * 0.03); p.G = -0.000004f; p.Size = (float)(0.7 + v * 0.9); break;
                    case "embers": p.VX = (float)((u - 0.5) * 0.05); p.VY = (float)(-0.04 - v * 0.07); p.G = -0.00002f; p.Size = (float)(0.4 + v * 0.7); break;
                    case "snow": p.VX = (float)((u - 0.5) * 0.02); p.VY = (float)(0.008 + v * 0.02); p.G = 0.000004f; p.Size = (float)(0.5 + v * 0.8); break;
                    case "pixels": p.VX = (float)((u - 0.5) * 0.012); p.VY = (float)((v - 0.5) * 0.012); p.Size = (float)(0.6 + u * 0.8); break;
                    case "fireflies": p.VX = (float)((u - 0.5) * 0.02); p.VY = (float)((v - 0.5) * 0.02); p.Size = (float)(0.5 + v * 0.7); break;
                    case "stars": p.VX = (float)((u - 0.5) * 0.05); p.VY = (float)(-0.015 - v * 0.03); p.Size = (float)(0.8 + v * 0.8); break;
                    // All these kinds share one radial burst at 1.2 times sp, shifted 0.012 toward
                    // negative Y. For example, u = 0.5 with a at a quarter turn gives sp = 0.05,
                    // VX near 0 and VY = 0.06 - 0.012 = 0.048.
                    case "crowns": case "eqbars": case "dice": case "donuts": case "pizzas": case "suns": case "paws": case "planets":
                    case "spirals": case "outhearts": case "twinkles": case "cats": case "candies": case "candycorns": case "xoxo":
                    case "shamrocks": case "streamers": case "pinwheels": case "cubes": case "shards": case "hexes": case "squiggles":
                    case "pluses": case "minicursors": case "flowers": case "moons": case "smileys": case "gems": case "atoms": case "tritris": case "kaleido":
                        p.VX = (float)(Math.Cos(a) * sp * 1.2); p.VY = (float)(Math.Sin(a) * sp * 1.2 - 0.012); p.G = 0.00002f; p.Size = (float)(0.7 + v * 0.7); break;
                    case "chevrons": p.VX = (float)(Math.Cos(a) * sp * 1.8); p.VY = (float)(Math.Sin(a) * sp * 1.8 - 0.012); p.G = 0.00002f; p.Size = (float)(0.7 + v * 0.6); break;
                    // Rockets ignore sp and use their own speed of 0.09 to 0.17 along angle a.
                    case "rockets": { double s = 0.09 + u * 0.08; p.VX = (float)(Math.Cos(a) * s); p.VY = (float)(Math.Sin(a) * s - 0.02); p.Size = (float)(0.8 + v * 0.5); } break;
                    // The direction is +1 when v > 0.5, otherwise -1, and the speed is 0.04 to
                    // 0.08. Since size is 0.8 + v * 0.5, fish heading toward positive X are always
                    // at least 1.05 in size.
                    case "fish": p.VX = (float)((v > 0.5 ? 1 : -1) * (0.04 + u * 0.04)); p.VY = (float)((u - 0.5) * 0.01); p.Size = (float)(0.8 + v * 0.5); break;
                    case "clouds": p.VX = (float)((u - 0.5) * 0.02); p.VY = (float)(-0.008 - v * 0.008); p.Size = (float)(0.9 + v * 0.6); break;
                    case "droplets": p.VX = (float)((u - 0.5) * 0.01); p.VY = (float)(0.01 + v * 0.01); p.G = 0.00012f; p.Size = (float)(0.7 + v * 0.5); break;
                    case "bokeh": p.VX = (float)((u - 0.5) * 0.015); p.VY = (float)((v - 0.5) * 0.015); p.Size = (float)(1.0 + v * 0.8); break;
                    case "ufos": p.VX = (float)((u - 0.5) * 0.04); p.VY = (float)(-0.01 - v * 0.02); p.Size = (float)(0.8 + v * 0.5); break;
                    case "feathers": p.VX = (float)((u - 0.5) * 0.02); p.VY = (float)(0.006 + v * 0.01); p.G = 0.000004f; p.Size = (float)(0.9 + v * 0.5); break;
                    case "ornaments": p.VX = (float)((u - 0.5) * 0.04); p.VY = (float)(-0.03 - v * 0.03); p.G = 0.00012f; p.Size = (float)(0.8 + v * 0.5); break;
                    case "bats": p.VX = (float)((u - 0.5) * 0.06); p.VY = (float)(-0.03 - v * 0.03); p.Size = (float)(0.9 + v * 0.5); break;
                    case "ghosts": p.VX = (float)((u - 0.5) * 0.02); p.VY = (float)(-0.02 - v * 0.02); p.Size = (float)(0.9 + v * 0.6); break;
                    case "eggs": p.VX = (float)((u - 0.5) * 0.05); p.VY = (float)(-0.05 - v * 0.03); p.G = 0.00018f; p.Size = (float)(0.8 + v * 0.5); break;
                    case "lanterns": p.VX = (float)((u - 0.5) * 0.012); p.VY = (float)(-0.025 - v * 0.02); p.Size = (float)(0.9 + v * 0.5); break;
                    case "pumpkins": p.VX = (float)((u - 0.5) * 0.05); p.VY = (float)(-0.04 - v * 0.03); p.G = 0.00014f; p.Size = (float)(0.8 + v * 0.5); break;
                    case "bursts": p.VX = (float)((u - 0.5) * 0.03); p.VY = (float)((v - 0.5) * 0.03 - 0.01); p.Size = (float)(0.8 + v * 0.6); break;
                    case "googly": p.VX = (float)((u - 0.5) * 0.08); p.VY = (float)(-0.06 - v * 0.04); p.G = 0.00022f; p.Size = (float)(0.8 + v * 0.5); break;
                    // Meteors use a speed of 0.1 to 0.22 along a, with a constant G of 0.0001.
                    case "meteors": { double s = 0.1 + u * 0.12; p.VX = (float)(Math.Cos(a) * s); p.VY = (float)(Math.Sin(a) * s - 0.02); p.G = 0.0001f; p.Size = (float)(0.6 + v * 0.6); } break;
                    case "pixelraid": p.VX = (float)((u - 0.5) * 0.03); p.VY = (float)(-0.015 - v * 0.02); p.Size = (float)(0.8 + v * 0.5); break;
                    case "pops": p.VX = (float)((u - 0.5) * 0.02); p.VY = (float)(-0.03 - v * 0.03); p.Size = (float)(0.8 + v * 0.6); break;
                    case "balloons": p.VX = (float)((u - 0.5) * 0.02); p.VY = (float)(-0.035 - v * 0.03); p.Size = (float)(0.9 + v * 0.5); break;
                    case "snowflakes": p.VX = (float)((u - 0.5) * 0.02); p.VY = (float)(0.006 + v * 0.015); p.G = 0.000003f; p.Size = (float)(0.7 + v * 0.7); break;
                    case "bolts": p.VX = (float)((u - 0.5) * 0.03); p.VY = (float)(0.02 + v * 0.03); p.G = 0.00004f; p.Size = (float)(0.7 + v * 0.6); break;
                    case "galaxy": p.VX = (float)((u - 0.5) * 0.006); p.VY = (float)((v - 0.5) * 0.006); p.Size = (float)(0.4 + v * 0.6); break;
                    // Sparks use a speed of 0.08 to 0.2 and the largest G set here, 0.00025.
                    case "sparks": { double s = 0.08 + u * 0.12; p.VX = (float)(Math.Cos(a) * s); p.VY = (float)(Math.Sin(a) * s - 0.03); p.G = 0.00025f; p.Size = (float)(0.4 + v * 0.5); } break;
                    case "butterflies": p.VX = (float)((u - 0.5) * 0.03); p.VY = (float)(-0.012 - v * 0.02); p.Size = (float)(0.9 + v * 0.5); break;
                    // Ripples get zero velocity and stay at the spawn point.
                    case "ripples": p.VX = 0; p.VY = 0; p.Size = (float)(0.8 + v * 0.5); break;
                    case "geo": p.VX = (float)((u - 0.5) * 0.04); p.VY = (float)((v - 0.5) * 0.04 - 0.01); p.Size = (float)(0.7 + v * 0.6); break;
                    case "notes": p.VX = (float)((u - 0.5) * 0.03); p.VY = (float)(-0.03 - v * 0.03); p.Size = (float)(0.8 + v * 0.5); break;
                    case "leaves": p.VX = (float)((u - 0.5) * 0.04); p.VY = (float)(0.01 + v * 0.02); p.G = 0.00002f; p.Size = (float)(0.8 + v * 0.6); break;
                    case "smoke": p.VX = (float)((u - 0.5) * 0.015); p.VY = (float)(-0.02 - v * 0.02); p.Size = (float)(0.8 + v * 0.6); break;
                    case "coins": p.VX = (float)((u - 0.5) * 0.05); p.VY = (float)(-0.05 - v * 0.04); p.G = 0.00012f; p.Size = (float)(0.8 + v * 0.5); break;
                    // Rain overrides the shared position. Y moves 14 to 26 below pos, and X moves
                    // up to 5 either side. For example, u = 0.5 and v = 0.5 give (pos.X, pos.Y +
                    // 20) with VX = -0.018 and VY = 0.1.
                    case "rain": p.Y = (float)(pos.Y + 14 + v * 12); p.X = (float)(pos.X + (u - 0.5) * 10); p.VX = (float)(-0.012 - u * 0.012); p.VY = (float)(0.07 + v * 0.06); p.G = 0.00008f; p.Size = (float)(0.6 + v * 0.8); break;
                    case "confetti": p.VX = (float)((u - 0.5) * 0.08); p.VY = (float)(-0.03 - v * 0.05); p.G = 0.00006f; p.Size = (float)(0.7 + v * 0.7); break;
                    // With no match, only the fields set before the switch are assigned here.
                    default: break;
                }
                particles.Add(p);
            }
            // Add appends, so index 0 holds the oldest particles. With 805 entries, RemoveRange(0,
            // 5) drops the five oldest and keeps the newest 800.
            if (particles.Count > 800) particles.RemoveRange(0, particles.Count - 800);
        }
    }
}
