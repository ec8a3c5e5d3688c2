using System;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        // Closure fields and methods that the partial classes of Overlay.DfireAndSacredCurves.cs,
        // Overlay.DfairyClosures.cs, Overlay.DfrostDcrystalDsolarClosures.cs and
        // Overlay.ClickCurvesAndWin32Structs.cs read but do not declare, and the closures of the
        // "mazerunner" head in Overlay.RewardAndArcadeTrails.cs. DrawTrailList_21
        // (Overlay.DfairyTrail.cs) uses the Fairy* classes of Overlay.DfairyClosures.cs;
        // DrawTrailList_24 (Overlay.DcrystalTrail.cs) uses the Shared* classes of
        // Overlay.DfrostDcrystalDsolarClosures.cs, and DrawTrailList_25 (Overlay.DsolarTrail.cs)
        // uses SharedClockState..SharedWingSide there (SolarTailStrand instead of SharedTailStrand)
        // and its own SolarWingPath..SolarStrandPath.

        /// <summary>
        /// Fields of the wing blade of DrawTrailList_25, as in SharedWingPath: SpanX/SpanY read the side, head and
        /// clock, ArmX/ArmY the six points.
        /// </summary>
        private sealed partial class SolarWingPath { public Overlay.SharedWingSide Side; public Overlay.SharedHeadShape Head; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double hwsx, hwsy, hwwx, hwwy, hwax, hway; }

        /// <summary>
        /// Second Y of the tail fork, the same formula as TailY1 (SharedTailStrand.TailY2).
        /// </summary>
        private sealed partial class SolarTailStrand { public double TailY2(double u) { return Start.y0-Axis.tzuy*Axis.tzs*u*3.4+Axis.tzux*Axis.tzs*(tzk*u*1+Math.Sin(u*5+Clock.clock*0.01+tzk)*0.4*u); } }

        /// <summary>
        /// Fields of the head read by bfa..bfn and by jc, as in CrownShape: origin, clock, the head
        /// axes (hzu, hzn), size hzs, lagged phase hzf2, centre hzc and wing sweep hwb.
        /// </summary>
        sealed partial class ja
        {
            public Overlay.Anchor bei;
            public Overlay.TickState bej;
            public double hzux;
            public double hzuy;
            public double hznx;
            public double hzny;
            public double hzs;
            public double hzf2;
            public double hzcx;
            public double hzcy;
            public double hwbx;
            public double hwby;
        }

        sealed partial class FairyRayPath
        {
            public double RayY(double u)
            {
                // Y of the ray; RayX is its X.
                return Frame.bzmy + Frame.bzuy * Frame.bzL * u + Frame.bzny * Head.hzs * 0.42 * Math.Sin(u * 16.0 - Clock.clock * 0.03 + bzh * 3.1416) * Math.Min(1.0, u * 6.0);
            }
        }

        /// <summary>
        /// The knot's centre point, clock and size.
        /// </summary>
        private sealed partial class er
        {
            public CursorStudioComplete.Overlay.TrailPoint ake;
            public CursorStudioComplete.Overlay.FrameClock akf;
            public double qR;
        }

        /// <summary>
        /// The knot's time and seed, and its size.
        /// </summary>
        private sealed partial class oe {
          public Overlay.TimeSeed cbk;
          public double qR;
        }

        /// <summary>
        /// Loop index i and time t shared by the click-effect curves of Overlay.ClickCurvesAndWin32Structs.cs.
        /// </summary>
        private sealed class od {
          public int i;
          public double t;
        }

        /// <summary>
        /// Unit direction of travel of a mazerunner segment.
        /// </summary>
        private sealed class PMaze
        {
            public double ux, uy;
        }

        /// <summary>
        /// The head point of the mazerunner trail.
        /// </summary>
        private sealed class PPrev
        {
            public double x1, y1;
        }

        /// <summary>
        /// Outline of the chomping head: a disc of radius pr around (prev.x1, prev.y1) with a wedge
        /// of half-angle pm cut out, facing pang. u = 0..0.1 runs out from the centre along one jaw,
        /// u = 0.1..0.9 round the back from pang + pm to pang + 2π - pm, and u = 0.9..1 in along the
        /// other jaw, so u = 0 and u = 1 are both the centre.
        /// </summary>
        private sealed class PXhead
        {
            public PMaze maze;
            public PPrev prev;
            public double pr, pang, pm;
            double reach(double u) { return Math.Min(1.0, Math.Min(u, 1.0 - u) / 0.1); }
            double turn(double u) { return pang + pm + (6.2832 - 2.0 * pm) * Math.Max(0.0, Math.Min(1.0, (u - 0.1) / 0.8)); }
            public double CurveX(double u) { return prev.x1 + Math.Cos(turn(u)) * pr * reach(u); }
            public double CurveY(double u) { return prev.y1 + Math.Sin(turn(u)) * pr * reach(u); }
        }
    }
}
