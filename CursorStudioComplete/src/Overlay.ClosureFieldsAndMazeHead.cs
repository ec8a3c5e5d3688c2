using System;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        // Closure fields and methods that the partial classes of Overlay.DfireAndSacredCurves.cs, Overlay.DfairyClosures.cs,
        // Overlay.DfrostDcrystalDsolarClosures.cs and Overlay.ClickCurvesAndWin32Structs.cs read but do
        // not declare, and the closures of the "mazerunner" head in Overlay.RewardAndArcadeTrails.cs.
        // DrawTrailList_21 (Overlay.DfairyTrail.cs) uses the jk..jx classes of Overlay.DfairyClosures.cs;
        // DrawTrailList_24 (Overlay.DcrystalTrail.cs) uses lf..lt of Overlay.DfrostDcrystalDsolarClosures.cs, and
        // DrawTrailList_25 (Overlay.DsolarTrail.cs) uses lf..lm there with ku and its own kx..le.

        /// <summary>
        /// Fields of the wing blade of DrawTrailList_25, as in ln: bpr/bps read the side, head and
        /// clock, bpt/bpu the six points.
        /// </summary>
        private sealed partial class kx { public Overlay.lm bpm; public Overlay.ll bpn; public Overlay.lg bpo; public Overlay.lf bpq; public double hwsx, hwsy, hwwx, hwwy, hwax, hway; }

        /// <summary>
        /// Second Y of the tail fork, the same formula as bof (lk.brv).
        /// </summary>
        private sealed partial class ku { public double boh(double u) { return boc.y0-bob.tzuy*bob.tzs*u*3.4+bob.tzux*bob.tzs*(tzk*u*1+Math.Sin(u*5+bod.clock*0.01+tzk)*0.4*u); } }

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

        sealed partial class jx
        {
            public double bkl(double u)
            {
                // Y of the ray; bkk is its X.
                return bkg.bzmy + bkg.bzuy * bkg.bzL * u + bkg.bzny * bkh.hzs * 0.42 * Math.Sin(u * 16.0 - bkj.clock * 0.03 + bzh * 3.1416) * Math.Min(1.0, u * 6.0);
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
