/*
 * Draws one roller-coaster car and sends a cursor trail history to the drawing routine picked for
 * the current trail setting. DrawCoasterCar moves the origin to the car centre and turns the x
 * axis to the direction of travel, so every shape is laid out along a track line. DrawHead builds
 * a two-point history at the pointer and runs it through DrawTrailList with headPass set.
 * DrawTrailList first passes the history through Thin, then fills the shared trArc buffer with
 * running path lengths. Last, it looks up which DrawTrailList_N method to call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CursorStudioComplete;

internal sealed partial class Overlay : Form
{
    /// <summary>Draw one roller coaster car.</summary>
    private void DrawCoasterCar(Graphics g, double x, double y, double ux, double uy, bool front, bool behind,
        bool down, double L0, double gap, int k, double al)
    {
        double s = DrawScale;
        double tt = (DateTime.UtcNow - born).TotalMilliseconds;
        // All sizes scale with the car length L0. For L0 = 50: box = 23, wh = 8, bot = -7.2, so
        // the body sits just off the track line.
        float box = (float)(L0 * 0.46), wh = (float)(L0 * 0.16), bot = -wh * 0.9f, L = (float)L0;

        // Saving the graphics state and restoring it in finally keeps the translate, rotate and
        // scale below from carrying over into later drawing, even if a draw call throws.
        GraphicsState save = g.Save();
        try
        {
            g.TranslateTransform((float)x, (float)y);
            g.RotateTransform((float)(Math.Atan2(uy, ux) * 180 / Math.PI));
            // Turning by about 180 degrees for leftward travel would draw the car upside down.
            // Flipping y puts the body back on the same side of the track.
            if (ux < 0) g.ScaleTransform(1, -1);

            // steel outlines the car and colours the nose and rear rail; glass fills the body.
            Color steel = Settings.TrailColor, glass = Settings.TrailColor2;
            float rail = (float)(1.3 * s);
            if (down)
            {
                using (Pen spark = new Pen(Fa(al, Color.FromArgb(140, 255, 255, 255)), (float)(1.2 * s)))
                {
                    // Three spark lines, each one further back and further from the track line
                    // than the last, appear only when down is set.
                    for (int si = 0; si < 3; si++)
                        g.DrawLine(spark, -L * (0.7f + si * 0.2f), bot - box * (0.2f + si * 0.3f),
                            -L * (1.3f + si * 0.35f), bot - box * (0.2f + si * 0.3f));
                }
            }

            if (behind)
            {
                using (Pen rearRail = new Pen(Fa(al, steel), (float)(1.6 * s)))
                    g.DrawLine(rearRail, -L / 2f, bot - box * 0.3f, (float)(-gap + L / 2), bot - box * 0.3f);
            }

            Color[] wheelCols =
                { Color.FromArgb(253, 224, 71), Color.FromArgb(244, 114, 182), Color.FromArgb(103, 232, 249), Color.FromArgb(163, 230, 53), Color.FromArgb(251, 146, 60), Color.FromArgb(192, 132, 252) };
            for (int wi = -1; wi <= 1; wi += 2)
            {
                float wx = wi * L * 0.2f;
                float wy = bot - box - wh * 0.55f;
                if (down)
                {
                    using (Pen flame = new Pen(Fa(al, Color.White), (float)(1.3 * s)))
                    {
                        g.DrawLine(flame, wx - L * 0.08f, wy, wx - L * 0.16f, wy - L * 0.38f);
                        g.DrawLine(flame, wx + L * 0.08f, wy, wx + L * 0.16f, wy - L * 0.38f);
                    }
                }

                // Each car uses two colours in a row from the six-colour table, so the pattern
                // repeats every three cars. For k = 4 the left wheel gets index 8 % 6 = 2 and the
                // right gets 9 % 6 = 3.
                using (SolidBrush tire = new SolidBrush(Fa(al, wheelCols[(k * 2 + (wi > 0 ? 1 : 0)) %
                                                                      wheelCols.Length])))
                    g.FillEllipse(tire, wx - wh * 1.05f, wy - wh * 1.05f, wh * 2.1f, wh * 2.1f);
                using (SolidBrush hub = new SolidBrush(Fa(al, Color.FromArgb(11, 7, 24))))
                    g.FillEllipse(hub, wx + wh * 0.4f - wh * 0.22f, wy - wh * 0.15f - wh * 0.22f, wh * 0.44f, wh * 0.44f);
            }

            using (SolidBrush bb = new SolidBrush(Fa(al, glass)))
                g.FillRectangle(bb, -L / 2f, bot - box, L, box);
            using (Pen bp = new Pen(Fa(al, steel), rail))
                g.DrawRectangle(bp, -L / 2f, bot - box, L, box);
            using (SolidBrush win = new SolidBrush(Fa(al, Color.FromArgb(140, 10, 7, 24))))
                g.FillRectangle(win, -L * 0.38f, bot - box * 0.72f, L * 0.76f, box * 0.3f);
            using (Pen stripe = new Pen(Fa(al, Color.FromArgb(180, 255, 255, 255)), (float)s))
                g.DrawLine(stripe, -L * 0.45f, bot - box * 0.15f, L * 0.45f, bot - box * 0.15f);

            if (front)
            {
                using (SolidBrush nose = new SolidBrush(Fa(al, steel)))
                    g.FillPolygon(nose, new[]
                    {
                        new PointF(L / 2f, bot - box),
                        new PointF(L / 2f + L * 0.32f, bot - box * 0.3f), new PointF(L / 2f, bot)
                    });
                // pulse swings between 0.2 and 1.0, so the halo alpha goes from 12 to 64 and back
                // about every 314 ms.
                double pulse = 0.6 + 0.4 * Math.Sin(tt * 0.02);
                using (SolidBrush halo = new SolidBrush(Fa(al, Color.FromArgb((int)(64 * pulse), 255, 255, 220))))
                    g.FillEllipse(halo, L / 2f + L * 0.3f - L * 0.35f, bot - box * 0.35f - L * 0.35f, L * 0.7f,
                        L * 0.7f);
                using (SolidBrush cob = new SolidBrush(Fa(al, Color.White)))
                    g.FillEllipse(cob, L / 2f + L * 0.22f - wh * 0.45f, bot - box * 0.38f - wh * 0.45f, wh * 0.9f,
                        wh * 0.9f);
            }

            for (int wi = -1; wi <= 1; wi += 2)
            {
                using (SolidBrush wb = new SolidBrush(Fa(al, Color.FromArgb(11, 7, 24))))
                    g.FillEllipse(wb, wi * L * 0.3f - wh, -wh * 0.1f - wh, wh * 2, wh * 2);
                using (Pen wp = new Pen(Fa(al, steel), (float)(1.2 * s)))
                    g.DrawEllipse(wp, wi * L * 0.3f - wh, -wh * 0.1f - wh, wh * 2, wh * 2);
                // The phase is offset by wi and k, so the hub flash on each wheel and each car
                // flickers at a different time. It shows only while the sine is above 0.4.
                if (down && Math.Sin(tt * 0.05 + wi + k) > 0.4)
                    using (SolidBrush hub = new SolidBrush(Fa(al, Color.FromArgb(253, 224, 71))))
                        g.FillEllipse(hub, wi * L * 0.3f - L * 0.2f - wh * 0.35f, wh * 0.3f - wh * 0.35f, wh * 0.7f,
                            wh * 0.7f);
            }
        }
        finally
        {
            g.Restore(save);
        }
    }

    private void DrawHead(Graphics g)
    {
        // The head point gets N = 2 and the point 4 units behind it along the head direction gets
        // N = 1. Both share one timestamp, so the pair reads as a fresh segment pointing the way
        // the head faces.
        Point cp = PointerPos();
        long cT = Stopwatch.GetTimestamp();
        PointAge head = new PointAge { P = cp, Time = cT, N = 2 };
        PointAge prev = new PointAge
        {
            P = new Point((int)Math.Round(cp.X - headDirX * 4), (int)Math.Round(cp.Y - headDirY * 4)),
            Time = cT, N = 1
        };
        // headPass stops Thin from dropping points. The finally block clears the flag even if
        // drawing throws, so later full trails are still thinned.
        headPass = true;
        try
        {
            DrawTrailList(g, new List<PointAge> { head, prev });
        }
        finally
        {
            headPass = false;
        }
    }

    /// <summary>
    /// Gives 0.6 or 0.58 for the listed ship shapes and 0 for any other name, including null.
    /// </summary>
    private static double TrailBack(string shape)
    {
        switch (shape)
        {
            case "starfighter": case "gunship": case "interceptor":
                return 0.6;
            case "scoutpod": case "stealthwing":
                return 0.58;
            default:
                return 0;
        }
    }

    private List<PointAge> Thin(List<PointAge> h)
    {
        // Thinning runs only in low detail, outside the head pass, and for 24 or more points,
        // which also keeps the indexes below in range.
        if (!lowDetail || headPass || h.Count < 24) return h;
        // The result is the reused thinHist list, so the next thinning call overwrites what this
        // call returned.
        thinHist.Clear();
        thinHist.Add(h[0]);
        thinHist.Add(h[1]);
        // Keeps the first two points and the last point, and between them only points flagged
        // KeepWhenThinned.
        for (int i = 2; i < h.Count - 1; i++)
            if (h[i].KeepWhenThinned) thinHist.Add(h[i]);
        thinHist.Add(h[h.Count - 1]);
        return thinHist;
    }

    private void DrawTrailList(Graphics g, List<PointAge> history)
    {
        history = Thin(history);
        // Grows the buffer with 64 spare slots so it is not reallocated each frame as the history
        // length shifts.
        if (trArc.Length < history.Count) trArc = new double[history.Count + 64];
        if (history.Count > 0) trArc[0] = 0;
        for (int i = 1; i < history.Count; i++)
        {
            double ddx = history[i].P.X - history[i - 1].P.X, ddy = history[i].P.Y - history[i - 1].P.Y;
            // trArc[i] is the path length from the first point to point i. For points (0,0),
            // (3,4), (3,10) it holds 0, 5, 11.
            trArc[i] = trArc[i - 1] + Math.Sqrt(ddx * ddx + ddy * ddy);
        }

        // Trails named with the "tent_" prefix stop here, after trArc has been filled.
        if (Settings.Trail != null && Settings.Trail.StartsWith("tent_")) return;

        int chunk;
        // A null or unlisted trail name falls back to chunk 0. A chunk number outside 0 to 29
        // draws nothing.
        if (!DrawTrailListChunk.TryGetValue(Settings.Trail ?? "", out chunk)) chunk = 0;
        switch (chunk)
        {
            case 0: DrawTrailList_0(g, history); break;
            case 1: DrawTrailList_1(g, history); break;
            case 2: DrawTrailList_2(g, history); break;
            case 3: DrawTrailList_3(g, history); break;
            case 4: DrawTrailList_4(g, history); break;
            case 5: DrawTrailList_5(g, history); break;
            case 6: DrawTrailList_6(g, history); break;
            case 7: DrawTrailList_7(g, history); break;
            case 8: DrawTrailList_8(g, history); break;
            case 9: DrawTrailList_9(g, history); break;
            case 10: DrawTrailList_10(g, history); break;
            case 11: DrawTrailList_11(g, history); break;
            case 12: DrawTrailList_12(g, history); break;
            case 13: DrawTrailList_13(g, history); break;
            case 14: DrawTrailList_14(g, history); break;
            case 15: DrawTrailList_15(g, history); break;
            case 16: DrawTrailList_16(g, history); break;
            case 17: DrawTrailList_17(g, history); break;
            case 18: DrawTrailList_18(g, history); break;
            case 19: DrawTrailList_19(g, history); break;
            case 20: DrawTrailList_20(g, history); break;
            case 21: DrawTrailList_21(g, history); break;
            case 22: DrawTrailList_22(g, history); break;
            case 23: DrawTrailList_23(g, history); break;
            case 24: DrawTrailList_24(g, history); break;
            case 25: DrawTrailList_25(g, history); break;
            case 26: DrawTrailList_26(g, history); break;
            case 27: DrawTrailList_27(g, history); break;
            case 28: DrawTrailList_28(g, history); break;
            case 29: DrawTrailList_29(g, history); break;
        }
    }
}
