/*
 * Draws each click ripple by turning its age into a 0-to-1 progress and a fading opacity, moving
 * and scaling the Graphics origin to the click point, then calling ClickFx, which picks a drawing
 * routine by looking the effect name up in ClickFxChunk. SniperPath traces a bouncing polyline
 * inside a rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay
    {
        void DrawClickEffects(Graphics g)
        {
            float pixelScale = Math.Max(0.4f, Settings.ClickSize / 100f);
            foreach (Ripple r in ripples)
            {
                // ClickSpeed is floored at 25, and some types get a longer-life multiplier.
                // Example: ClickSpeed 100 with sniperfire gives 2.2, so u reaches 1 at an age of
                // 88.
                double effectSpeed = 100.0 / Math.Max(25, Settings.ClickSpeed) * (r.Type == "sniperfire" ? 2.2 : r.Type == "meteorimpact" ? 1.7 : r.Type == "cowabduct" ? 2.8 : r.Type == "wingguns" ? 1.5 : r.Type == "missiles" ? 2.6 : r.Type == "firebombs" ? 2.3 : r.Type == "lasercharge" ? 1.6 : r.Type == "rocketlaunch" ? 1.9 : 1);
                double u = Math.Min(1.0, r.Age / (40.0 * effectSpeed));
                double o = Settings.TrailOpacity / 100.0 * (1 - u);
                // Nearly invisible ripples are skipped without drawing.
                if (o < 0.008) continue;
                if (r.Type == "sniperfire" || r.Type == "cowabduct")
                {
                    // Screen edges, inset by 2 pixels, are expressed in the scaled frame centred
                    // on the click; other types only get SnL and SnR zeroed.
                    SnL = (2 - r.P.X) / pixelScale; SnT = (2 - r.P.Y) / pixelScale;
                    SnR = (ClientSize.Width - 2 - r.P.X) / pixelScale; SnB = (ClientSize.Height - 2 - r.P.Y) / pixelScale;
                }
                else { SnL = SnR = 0; }
                var state = g.Save();
                g.TranslateTransform(r.P.X, r.P.Y);
                g.ScaleTransform(pixelScale, pixelScale);
                // The finally block restores the transform even if an effect throws, so later
                // ripples are not drawn offset.
                try
                {
                    ClickFx(g, r.Type, u, r.Seed, r.Age * 16, o);
                }
                finally { g.Restore(state); }
            }
        }

        static List<double[]> SniperPath(double left, double top, double right, double bottom, double ang, double length)
        {
            double x = 0, y = 0, dx = Math.Cos(ang), dy = Math.Sin(ang), rem = length;
            var pts = new List<double[]> { new[] { 0.0, 0.0 } };
            for (int i = 0; i < 9 && rem > 0; i++)
            {
                // Distance along the ray to the next vertical or horizontal wall; no motion on an
                // axis means no hit.
                double tx = dx < 0 ? (left - x) / dx : dx > 0 ? (right - x) / dx : 1e9;
                double ty = dy < 0 ? (top - y) / dy : dy > 0 ? (bottom - y) / dy : 1e9;
                if (tx < 0) tx = 0; if (ty < 0) ty = 0;
                double seg = Math.Min(tx, Math.Min(ty, rem));
                x += dx * seg; y += dy * seg; rem -= seg; pts.Add(new[] { x, y });
                if (rem <= 0) break;
                // Hits within half a unit of each other count as a corner and flip both
                // directions.
                bool byX = tx <= ty + .5, byY = ty <= tx + .5;
                if (byX) dx = -dx;
                if (byY) dy = -dy;
            }
            return pts;
        }

        void ClickFx(Graphics g, string fx, double t, double seed, double age, double fade)
        {
            int chunk;
            // Unknown or null names fall back to chunk 0; values outside 0 to 6 draw nothing.
            if (!ClickFxChunk.TryGetValue(fx ?? "", out chunk)) chunk = 0;
            switch (chunk)
            {
                case 0: ClickFx_0(g, fx, t, seed, age, fade); break;
                case 1: ClickFx_1(g, fx, t, seed, age, fade); break;
                case 2: ClickFx_2(g, fx, t, seed, age, fade); break;
                case 3: ClickFx_3(g, fx, t, seed, age, fade); break;
                case 4: ClickFx_4(g, fx, t, seed, age, fade); break;
                case 5: ClickFx_5(g, fx, t, seed, age, fade); break;
                case 6: ClickFx_6(g, fx, t, seed, age, fade); break;
            }
        }
    }
}
