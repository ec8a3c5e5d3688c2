using System;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        // Closures of DrawTrailList_17 (Overlay.DfireTrail.cs) past the head: wing, petal, vein and
        // breath. Its clock, origin, band, flare, flame, tail, head and wing side are the
        // Body/Flare/Flame/Tail/Hair classes of Overlay.DfireAndSacredCurves.cs, and its vein
        // side, breath frame and wisp index are VeinSide, SegmentFrame and StrandIndex of
        // Overlay.DshadowClosures.cs. The formulas are those of the Overlay.DshadowClosures.cs
        // classes named in each summary.

        /// <summary>
        /// Wing of the jewel head in DrawTrailList_17. Same formulas as WingPath: SpanX/SpanY run the
        /// membrane edge from (hwsx, hwsy) along finger tt = 1, ArmX/ArmY the arm from hwa to hww.
        /// </summary>
        private sealed class FireWingPath
        {
            public HairStep Side;
            public HairCurves Head;
            public BodyOrigin Start;
            public BodyClock Clock;
            public double hwsx, hwsy, hwwx, hwwy, hwax, hway;
            public double SpanX(double u) {
                return hwsx + (Head.hwbx * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2)) + Head.hznx * Side.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2))) * (Head.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * u - (Head.hwby * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2)) + Head.hzny * Side.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2))) * Side.hws * (Head.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * (0.1 + 0.16 * Math.Sin(Clock.clock * 0.006 - 2.4)) * u * u;
            }
            public double SpanY(double u) {
                return hwsy + (Head.hwby * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2)) + Head.hzny * Side.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2))) * (Head.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * u + (Head.hwbx * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2)) + Head.hznx * Side.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2))) * Side.hws * (Head.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * (0.1 + 0.16 * Math.Sin(Clock.clock * 0.006 - 2.4)) * u * u;
            }
            public double ArmX(double u) {
                return hwax + (hwwx - hwax) * u + (hwsx - (hwax + hwwx) * 0.5) * 0.25 * Math.Sin(u * 3.1416);
            }
            public double ArmY(double u) {
                return hway + (hwwy - hway) * u + (hwsy - (hway + hwwy) * 0.5) * 0.25 * Math.Sin(u * 3.1416);
            }
        }

        /// <summary>
        /// Petal edge of a wing, as WingRib: from (htx, hty) to (hnx2, hny2), bowed by 30% of the
        /// offset from (hmx, hmy) to Wing.hww.
        /// </summary>
        private sealed class FireWingRib
        {
            public FireWingPath Wing;
            public HairStep Side;
            public HairCurves Head;
            public BodyOrigin Start;
            public BodyClock Clock;
            public double htx, hty, hnx2, hny2, hmx, hmy;
            public double RibX1(double u) {
                return htx + (hnx2 - htx) * u + (Wing.hwwx - hmx) * 0.3 * Math.Sin(u * 3.1416);
            }
            public double RibY1(double u) {
                return hty + (hny2 - hty) * u + (Wing.hwwy - hmy) * 0.3 * Math.Sin(u * 3.1416);
            }
            public double RibX2(double u) {
                return htx + (hnx2 - htx) * u + (Wing.hwwx - hmx) * 0.3 * Math.Sin(u * 3.1416);
            }
            public double RibY2(double u) {
                return hty + (hny2 - hty) * u + (Wing.hwwy - hmy) * 0.3 * Math.Sin(u * 3.1416);
            }
        }

        /// <summary>
        /// Petal vein, as VeinPath: from Wing.hww to (hvx, hvy), bowed 8% of the chord; Sign.hvv == 1
        /// bends one way, any other value the other.
        /// </summary>
        private sealed class FireVeinPath
        {
            public VeinSide Sign;
            public FireWingRib Rib;
            public FireWingPath Wing;
            public HairStep Side;
            public HairCurves Head;
            public BodyOrigin Start;
            public BodyClock Clock;
            public double hvx, hvy;
            public double VeinX(double u) {
                return Wing.hwwx + (hvx - Wing.hwwx) * u + (Wing.hwwy - hvy) * 0.08 * Math.Sin(u * 3.1416) * (Sign.hvv == 1 ? 1 : -1);
            }
            public double VeinY(double u) {
                return Wing.hwwy + (hvy - Wing.hwwy) * u + (hvx - Wing.hwwx) * 0.08 * Math.Sin(u * 3.1416) * (Sign.hvv == 1 ? -1 : 1);
            }
        }

        /// <summary>
        /// Flame tongue of the breath, as LoopPath: a closed loop out of Frame.bzm and back. The three
        /// x/y pairs are the same curve.
        /// </summary>
        private sealed class BreathLoop
        {
            public SegmentFrame Frame;
            public HairCurves Head;
            public BodyOrigin Start;
            public BodyClock Clock;
            public double bzvx, bzvy, bzwx, bzwy, bzw, bzln, bzfl;
            public double LoopX1(double u) {
                return Frame.bzmx + bzvx * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwx * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            public double LoopY1(double u) {
                return Frame.bzmy + bzvy * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwy * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            public double LoopX2(double u) {
                return Frame.bzmx + bzvx * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwx * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            public double LoopY2(double u) {
                return Frame.bzmy + bzvy * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwy * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            public double LoopX3(double u) {
                return Frame.bzmx + bzvx * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwx * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            public double LoopY3(double u) {
                return Frame.bzmy + bzvy * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwy * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
        }

        /// <summary>
        /// Wisp of the breath, as StrandPath: from 0.15·bzL out of Frame.bzm to (0.15 + bzr)·bzL, with
        /// a sway that grows with u and is phased by Index.bzt.
        /// </summary>
        private sealed class BreathWisp
        {
            public StrandIndex Index;
            public SegmentFrame Frame;
            public HairCurves Head;
            public BodyOrigin Start;
            public BodyClock Clock;
            public double bzo, bzr;
            public double StrandX(double u) {
                return Frame.bzmx + Frame.bzux * Frame.bzL * (0.15 + u * bzr) + Frame.bznx * Frame.bzL * (bzo * u + 0.06 * Math.Sin(u * 8 - Clock.clock * 0.035 + Index.bzt * 1.7) * u);
            }
            public double StrandY(double u) {
                return Frame.bzmy + Frame.bzuy * Frame.bzL * (0.15 + u * bzr) + Frame.bzny * Frame.bzL * (bzo * u + 0.06 * Math.Sin(u * 8 - Clock.clock * 0.035 + Index.bzt * 1.7) * u);
            }
        }
    }
}
