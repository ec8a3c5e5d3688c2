/*
 * Nested helper classes of Overlay turn a parameter u into x and y coordinates on parametric
 * curves: loops, strands, wing edges, tails, head strands, horns, wing spans, ribs, veins and
 * rays. Each path class holds a few numeric fields and reads the rest by reference from shared
 * objects (frames, axes, HeadShape, LeftWing or LeftFin, WingPath, and a clock holder). Changing
 * one shared instance moves every path that points at it. Those references must be assigned before
 * any coordinate method runs, or the read throws NullReferenceException. A second family
 * (TickState, Anchor, LeftFin, RightFin, TrailAxis, TrailStrand, CrownShape) repeats the first
 * family's formulas on separate types, so objects from the two families cannot be mixed.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Holds an origin point, two direction pairs and a length. StrandPath places a point as
        /// origin + (bzux,bzuy)·bzL·along + (bznx,bzny)·bzL·across. LoopPath reads only the origin.
        /// </summary>
        private sealed class SegmentFrame
        {
            /// <summary>
            /// bzmx,bzmy is the origin, bzux,bzuy the along direction, bznx,bzny the across
            /// direction, and bzL scales both.
            /// </summary>
            public double bzmx, bzmy, bzux, bzuy, bznx, bzny, bzL;
        }

        /// <summary>
        /// Traces a closed petal-shaped loop that leaves the frame origin and returns to it. With
        /// 6.2832 ≈ 2π, u = 0 gives 1 − cos 0 = 0 and sin 0 = 0, so the point is the origin; u = 1
        /// lands back there to within rounding. At u = 0.5 the along factor is about 2·0.5 = 1, so
        /// the point sits about bzln out along (bzvx,bzvy), while the sideways factor sin(≈π) is
        /// about 0.
        /// </summary>
        private sealed class LoopPath
        {
            public SegmentFrame Frame;
            public HeadShape Head;
            public Origin Start;
            public ClockState Clock;
            /// <summary>
            /// bzvx,bzvy set the direction the loop reaches, and bzwx,bzwy its sideways direction.
            /// bzw is the width as a fraction of bzln, and bzfl is a phase shared by both ripple
            /// sines (subtracted in one, added in the other).
            /// </summary>
            public double bzvx, bzvy, bzwx, bzwy, bzw, bzln, bzfl;
            /// <summary>
            /// Max(0, …) keeps the base of Pow(…, 0.6) from going negative when u drifts past
            /// [0,1]; Math.Pow of a negative base with a fractional exponent returns NaN. The 0.05
            /// and 0.12 sine factors add small ripples of ±5% along the loop and ±12% across it.
            /// </summary>
            public double LoopX1(double u) {
                return Frame.bzmx + bzvx * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl)))
                     + bzwx * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            /// <summary>
            /// Y partner of LoopX1, with the same factors applied to bzvy and bzwy.
            /// </summary>
            public double LoopY1(double u) {
                return Frame.bzmy + bzvy * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl)))
                     + bzwy * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            /// <summary>
            /// Same formula as LoopX1, so it returns the same x for the same u.
            /// </summary>
            public double LoopX2(double u) {
                return Frame.bzmx + bzvx * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl)))
                     + bzwx * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            /// <summary>
            /// Same formula as LoopY1.
            /// </summary>
            public double LoopY2(double u) {
                return Frame.bzmy + bzvy * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl)))
                     + bzwy * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            /// <summary>
            /// Same formula as LoopX1.
            /// </summary>
            public double LoopX3(double u) {
                return Frame.bzmx + bzvx * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl)))
                     + bzwx * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            /// <summary>
            /// Same formula as LoopY1.
            /// </summary>
            public double LoopY3(double u) {
                return Frame.bzmy + bzvy * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl)))
                     + bzwy * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
        }

        /// <summary>
        /// bzt shifts StrandPath's wave phase by 1.7 radians per unit, so strands with different
        /// values sway out of step.
        /// </summary>
        private sealed class StrandIndex
        {
            public int bzt;
        }

        /// <summary>
        /// Traces a strand that starts 0.15·bzL along the frame direction from the origin and
        /// reaches a further bzr·bzL at u = 1. Both across terms are multiplied by u, so the base
        /// (u = 0) never moves sideways and the sway grows toward the tip.
        /// </summary>
        private sealed class StrandPath
        {
            public StrandIndex Index;
            public SegmentFrame Frame;
            public HeadShape Head;
            public Origin Start;
            public ClockState Clock;
            /// <summary>
            /// bzo is the steady sideways lean per unit of u, and bzr is the length of the strand
            /// as a fraction of bzL.
            /// </summary>
            public double bzo, bzr;
            /// <summary>
            /// The wave term 0.06·sin(8u − clock·0.035 + bzt·1.7)·u travels along the strand as
            /// Clock.clock grows. Example: u = 1 gives an along offset of (0.15 + bzr)·bzL and an
            /// across offset of (bzo ± 0.06)·bzL.
            /// </summary>
            public double StrandX(double u) {
                return Frame.bzmx + Frame.bzux * Frame.bzL * (0.15 + u * bzr) + Frame.bznx * Frame.bzL * (bzo * u + 0.06 * Math.Sin(u * 8 - Clock.clock * 0.035 + Index.bzt * 1.7) * u);
            }
            /// <summary>
            /// Y partner of StrandX, using the frame's y components.
            /// </summary>
            public double StrandY(double u) {
                return Frame.bzmy + Frame.bzuy * Frame.bzL * (0.15 + u * bzr) + Frame.bzny * Frame.bzL * (bzo * u + 0.06 * Math.Sin(u * 8 - Clock.clock * 0.035 + Index.bzt * 1.7) * u);
            }
        }

        /// <summary>
        /// One mutable time value that every path holding this instance reads on each evaluation.
        /// Advancing it animates all of them together.
        /// </summary>
        private sealed class ClockState
        {
            public double clock;
        }

        /// <summary>
        /// Start point that TailStrand offsets from.
        /// </summary>
        private sealed class Origin
        {
            public double x0, y0;
        }

        /// <summary>
        /// Traces one wing edge from a point 0.85·dzbw to the minus-across side of (dzx1,dzy1) out
        /// to 1.75·dzbw at u = 1, while drifting back 0.7·dzbw against the along direction. The
        /// sine ripple grows with u up to 0.25·dzbw. Its phase dzph2 is a field rather than a clock
        /// reading, so the edge moves only when a caller changes the fields.
        /// </summary>
        private sealed class LeftWing
        {
            public Origin Start;
            public ClockState Clock;
            /// <summary>
            /// dzux,dzuy is the along direction, dznx,dzny the across direction, dzbw the width
            /// scale, dzx1,dzy1 the root point and dzph2 the ripple phase. RightWing reads all of
            /// them through Left.
            /// </summary>
            public double dzux, dzuy, dznx, dzny, dzbw, dzx1, dzy1, dzph2;
            /// <summary>
            /// Example at u = 1: x = dzx1 − dznx·dzbw·1.75 − dzux·dzbw·0.7 + dznx·sin(4 +
            /// dzph2)·dzbw·0.25.
            /// </summary>
            public double EdgeX(double u) {
                return dzx1 - dznx * dzbw * (0.85 + u * 0.9) - dzux * dzbw * u * 0.7 + dznx * Math.Sin(u * 4 + dzph2) * dzbw * 0.25 * u;
            }
            public double EdgeY(double u) {
                return dzy1 - dzny * dzbw * (0.85 + u * 0.9) - dzuy * dzbw * u * 0.7 + dzny * Math.Sin(u * 4 + dzph2) * dzbw * 0.25 * u;
            }
        }

        /// <summary>
        /// Traces the opposite edge on the plus-across side, using Left's root, directions, width
        /// and phase, so Left must be assigned and up to date first. Only the flare dzfl belongs to
        /// this object. The sin(πu) bulge is zero at both ends, so the edge starts at 0.8·dzbw
        /// across and ends pulled back 1.5·dzfl·dzbw along.
        /// </summary>
        private sealed class RightWing
        {
            public LeftWing Left;
            public Origin Start;
            public ClockState Clock;
            public double dzfl;
            /// <summary>
            /// Example with dzfl = 1 at u = 0.5: across = (0.8 + 1 + 0.15·sin dzph2)·dzbw and
            /// pulled back = (0.75 + 0.4)·dzbw = 1.15·dzbw.
            /// </summary>
            public double EdgeX1(double u) {
                return Left.dzx1 + Left.dznx * Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1 + 0.15 * Math.Sin(Left.dzph2))) - Left.dzux * Left.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }
            public double EdgeY1(double u) {
                return Left.dzy1 + Left.dzny * Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1 + 0.15 * Math.Sin(Left.dzph2))) - Left.dzuy * Left.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }
            /// <summary>
            /// Same formula as EdgeX1.
            /// </summary>
            public double EdgeX2(double u) {
                return Left.dzx1 + Left.dznx * Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1 + 0.15 * Math.Sin(Left.dzph2))) - Left.dzux * Left.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }
            /// <summary>
            /// Same formula as EdgeY1.
            /// </summary>
            public double EdgeY2(double u) {
                return Left.dzy1 + Left.dzny * Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1 + 0.15 * Math.Sin(Left.dzph2))) - Left.dzuy * Left.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }
        }

        /// <summary>
        /// tzux,tzuy is the tail direction and tzs its scale. TailStrand shares one instance per
        /// axis.
        /// </summary>
        private sealed class TailAxis
        {
            public double tzux, tzuy, tzs;
        }

        /// <summary>
        /// Traces a tail strand running back from Start by 3.4·tzs·u against the axis. The sideways
        /// part uses the axis turned 90° (x takes −tzuy, y takes +tzux), so the strand fans out by
        /// tzk·u·tzs and wobbles by up to 0.4·tzs·u.
        /// </summary>
        private sealed class TailStrand
        {
            public TailAxis Axis;
            public Origin Start;
            public ClockState Clock;
            /// <summary>
            /// tzk sets both the fan slope and the wobble phase. For example, tzk = −1, 0 and 1
            /// give three strands leaving at different angles.
            /// </summary>
            public int tzk;
            /// <summary>
            /// Unlike the head strands, clock·0.01 is added here, so the wobble travels the
            /// opposite way for increasing clock.
            /// </summary>
            public double TailX1(double u) {
                return Start.x0 - Axis.tzux * Axis.tzs * u * 3.4 - Axis.tzuy * Axis.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Clock.clock * 0.01 + tzk) * 0.4 * u);
            }
            public double TailY1(double u) {
                return Start.y0 - Axis.tzuy * Axis.tzs * u * 3.4 + Axis.tzux * Axis.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Clock.clock * 0.01 + tzk) * 0.4 * u);
            }
            /// <summary>
            /// Same formula as TailX1.
            /// </summary>
            public double TailX2(double u) {
                return Start.x0 - Axis.tzux * Axis.tzs * u * 3.4 - Axis.tzuy * Axis.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Clock.clock * 0.01 + tzk) * 0.4 * u);
            }
            /// <summary>
            /// Same formula as TailY1.
            /// </summary>
            public double TailY2(double u) {
                return Start.y0 - Axis.tzuy * Axis.tzs * u * 3.4 + Axis.tzux * Axis.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Clock.clock * 0.01 + tzk) * 0.4 * u);
            }
        }

        /// <summary>
        /// Evaluates six head strands and two horns around the centre (hzcx,hzcy), with along
        /// (hzux,hzuy) and across (hznx,hzny) directions scaled by hzs. WingPath reads hzs, hzf2,
        /// hwbx, hwby, hznx and hzny from the same instance.
        /// </summary>
        private sealed class HeadShape
        {
            public Origin Start;
            public ClockState Clock;
            public double hzux, hzuy, hznx, hzny, hzs, hzf2, hzcx, hzcy, hwbx, hwby;
            /// <summary>
            /// The strands all start at −0.7·hzs along and ±0.35·hzs across. First, Second and
            /// Third spread at slopes 2.0/0.25, 2.7/0.55 and 3.4/0.85, with sine phases 0, 1.3 and
            /// 2.6. Example at u = 1: along −2.7·hzs, across (0.6 + 0.22·sin(5 − clock·0.01))·hzs.
            /// </summary>
            public double PlusFirstX1(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 0) * 0.22 * u);
            }
            public double PlusFirstY1(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 0) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as PlusFirstX1.
            /// </summary>
            public double PlusFirstX2(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 0) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as PlusFirstY1.
            /// </summary>
            public double PlusFirstY2(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 0) * 0.22 * u);
            }
            /// <summary>
            /// Second strand: it runs longer and spreads wider than the first, and its wobble is
            /// offset by 1.3 radians.
            /// </summary>
            public double PlusSecondX1(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7) + hznx * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }
            public double PlusSecondY1(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7) + hzny * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as PlusSecondX1.
            /// </summary>
            public double PlusSecondX2(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7) + hznx * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as PlusSecondY1.
            /// </summary>
            public double PlusSecondY2(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7) + hzny * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }
            /// <summary>
            /// Third and widest strand, with a wobble phase of 2.6.
            /// </summary>
            public double PlusThirdX1(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4) + hznx * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }
            public double PlusThirdY1(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4) + hzny * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as PlusThirdX1.
            /// </summary>
            public double PlusThirdX2(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4) + hznx * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as PlusThirdY1.
            /// </summary>
            public double PlusThirdY2(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4) + hzny * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }
            /// <summary>
            /// −1.0 negates only the fixed spread and leaves the sine wobble's sign unchanged. A
            /// Plus/Minus pair therefore sways in the same direction rather than mirroring each
            /// other exactly.
            /// </summary>
            public double MinusFirstX1(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (-1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 0) * 0.22 * u);
            }
            public double MinusFirstY1(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (-1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 0) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as MinusFirstX1.
            /// </summary>
            public double MinusFirstX2(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (-1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 0) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as MinusFirstY1.
            /// </summary>
            public double MinusFirstY2(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (-1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 0) * 0.22 * u);
            }
            /// <summary>
            /// Mirror of PlusSecondX1's spread, with the same wobble.
            /// </summary>
            public double MinusSecondX1(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7) + hznx * hzs * (-1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }
            public double MinusSecondY1(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7) + hzny * hzs * (-1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as MinusSecondX1.
            /// </summary>
            public double MinusSecondX2(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7) + hznx * hzs * (-1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as MinusSecondY1.
            /// </summary>
            public double MinusSecondY2(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7) + hzny * hzs * (-1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }
            /// <summary>
            /// Mirror of PlusThirdX1's spread, with the same wobble.
            /// </summary>
            public double MinusThirdX1(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4) + hznx * hzs * (-1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }
            public double MinusThirdY1(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4) + hzny * hzs * (-1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as MinusThirdX1.
            /// </summary>
            public double MinusThirdX2(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4) + hznx * hzs * (-1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as MinusThirdY1.
            /// </summary>
            public double MinusThirdY2(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4) + hzny * hzs * (-1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }
            /// <summary>
            /// The horn starts 1.35·hzs ahead of the centre and sweeps back 3.6·hzs. At u = 1 it
            /// sits at −2.25·hzs along and (1.12 + 0.3·sin(4.5 − clock·0.012))·hzs across.
            /// </summary>
            public double PlusHornX(double u) {
                return hzcx + hzux * hzs * (1.35 - u * 3.6) + hznx * hzs * (1.0 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Clock.clock * 0.012) * 0.3 * u));
            }
            public double PlusHornY(double u) {
                return hzcy + hzuy * hzs * (1.35 - u * 3.6) + hzny * hzs * (1.0 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Clock.clock * 0.012) * 0.3 * u));
            }
            /// <summary>
            /// The sine sits inside the −1.0 factor here, so the two horns are exact mirror images
            /// across the axis.
            /// </summary>
            public double MinusHornX(double u) {
                return hzcx + hzux * hzs * (1.35 - u * 3.6) + hznx * hzs * (-1.0 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Clock.clock * 0.012) * 0.3 * u));
            }
            public double MinusHornY(double u) {
                return hzcy + hzuy * hzs * (1.35 - u * 3.6) + hzny * hzs * (-1.0 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Clock.clock * 0.012) * 0.3 * u));
            }
        }

        /// <summary>
        /// hws multiplies WingPath's across and bend terms. Passing −1 instead of 1 swaps the side,
        /// and other integers scale those terms as well.
        /// </summary>
        private sealed class WingSide
        {
            public int hws;
        }

        /// <summary>
        /// Builds a wing from a span line and an arm curve. The span direction is (hwbx,hwby)
        /// rotated toward the across axis (the sign comes from hws) by the angle 0.64 + 0.32·hzf2.
        /// </summary>
        private sealed class WingPath
        {
            public WingSide Side;
            public HeadShape Head;
            public Origin Start;
            public ClockState Clock;
            /// <summary>
            /// hwsx,hwsy is the span start, hwwx,hwwy the arm end and hwax,hway the arm start.
            /// WingRib and VeinPath read hwwx and hwwy.
            /// </summary>
            public double hwsx, hwsy, hwwx, hwwy, hwax, hway;
            /// <summary>
            /// The span length is hzs·(3.5 + 2·sin 2.4 + 0.9)·(0.85 + 0.15·hzf2), about 5.75·hzs
            /// when hzf2 = 0. The u² bend is perpendicular to the span, and its clock factor 0.1 +
            /// 0.16·sin(clock·0.006 − 2.4) swings between −0.06 and 0.26, so the bend briefly
            /// reverses during each cycle.
            /// </summary>
            public double SpanX(double u) {
                return hwsx + (Head.hwbx * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2)) + Head.hznx * Side.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2))) * (Head.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * u
                     - (Head.hwby * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2)) + Head.hzny * Side.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2))) * Side.hws * (Head.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * (0.1 + 0.16 * Math.Sin(Clock.clock * 0.006 - 2.4)) * u * u;
            }
            /// <summary>
            /// Y partner of SpanX. The bend adds the direction's x component here, where SpanX
            /// subtracts the y component, which turns the direction by 90°.
            /// </summary>
            public double SpanY(double u) {
                return hwsy + (Head.hwby * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2)) + Head.hzny * Side.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2))) * (Head.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * u
                     + (Head.hwbx * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2)) + Head.hznx * Side.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * Head.hzf2))) * Side.hws * (Head.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * (0.1 + 0.16 * Math.Sin(Clock.clock * 0.006 - 2.4)) * u * u;
            }
            /// <summary>
            /// Straight line from (hwax,hway) to (hwwx,hwwy) with a sin(πu) bow toward the span
            /// start. At u = 0.5 the bow is 0.25 of the gap between hwsx and the arm's midpoint.
            /// </summary>
            public double ArmX(double u) {
                return hwax + (hwwx - hwax) * u + (hwsx - (hwax + hwwx) * 0.5) * 0.25 * Math.Sin(u * 3.1416);
            }
            /// <summary>
            /// Y partner of ArmX.
            /// </summary>
            public double ArmY(double u) {
                return hway + (hwwy - hway) * u + (hwsy - (hway + hwwy) * 0.5) * 0.25 * Math.Sin(u * 3.1416);
            }
        }

        /// <summary>
        /// Draws a rib from (htx,hty) to (hnx2,hny2), bowed by 0.3 of the offset from (hmx,hmy) to
        /// the wing's arm end, peaking at u = 0.5. Wing must be assigned before evaluation.
        /// </summary>
        private sealed class WingRib
        {
            public WingPath Wing;
            public WingSide Side;
            public HeadShape Head;
            public Origin Start;
            public ClockState Clock;
            public double htx, hty, hnx2, hny2, hmx, hmy;
            public double RibX1(double u) {
                return htx + (hnx2 - htx) * u + (Wing.hwwx - hmx) * 0.3 * Math.Sin(u * 3.1416);
            }
            public double RibY1(double u) {
                return hty + (hny2 - hty) * u + (Wing.hwwy - hmy) * 0.3 * Math.Sin(u * 3.1416);
            }
            /// <summary>
            /// Same formula as RibX1.
            /// </summary>
            public double RibX2(double u) {
                return htx + (hnx2 - htx) * u + (Wing.hwwx - hmx) * 0.3 * Math.Sin(u * 3.1416);
            }
            /// <summary>
            /// Same formula as RibY1.
            /// </summary>
            public double RibY2(double u) {
                return hty + (hny2 - hty) * u + (Wing.hwwy - hmy) * 0.3 * Math.Sin(u * 3.1416);
            }
        }

        /// <summary>
        /// VeinPath compares hvv with 1: a value of 1 gives one sign pair, and any other value
        /// gives the opposite.
        /// </summary>
        private sealed class VeinSide
        {
            public int hvv;
        }

        /// <summary>
        /// Draws a vein from the wing's arm end (hwwx,hwwy) to (hvx,hvy). The sin(πu) bow is 0.08
        /// of the chord components, with x and y swapped, and hvv picks its sign.
        /// </summary>
        private sealed class VeinPath
        {
            public VeinSide Sign;
            public WingRib Rib;
            public WingPath Wing;
            public WingSide Side;
            public HeadShape Head;
            public Origin Start;
            public ClockState Clock;
            public double hvx, hvy;
            public double VeinX(double u) {
                return Wing.hwwx + (hvx - Wing.hwwx) * u + (Wing.hwwy - hvy) * 0.08 * Math.Sin(u * 3.1416) * (Sign.hvv == 1 ? 1 : -1);
            }
            public double VeinY(double u) {
                return Wing.hwwy + (hvy - Wing.hwwy) * u + (hvx - Wing.hwwx) * 0.08 * Math.Sin(u * 3.1416) * (Sign.hvv == 1 ? -1 : 1);
            }
        }

        /// <summary>
        /// Same layout as SegmentFrame but a distinct type, so RayPath frames cannot be shared with
        /// LoopPath or StrandPath.
        /// </summary>
        private sealed class RayFrame
        {
            public double bzmx, bzmy, bzux, bzuy, bznx, bzny, bzL;
        }

        /// <summary>
        /// Traces a ray from the frame origin out to bzL along its direction, with a travelling
        /// sideways wave of amplitude 0.42·Head.hzs. Min(1, u·6) ramps the wave from zero at the
        /// base to full strength at u = 1/6; at u = 0.1 it runs at 0.6 strength.
        /// </summary>
        private sealed class RayPath
        {
            public RayFrame Frame;
            public HeadShape Head;
            public Origin Start;
            public ClockState Clock;
            /// <summary>
            /// bzh·π shifts the phase, so an odd bzh flips the wave's sign relative to an even one.
            /// </summary>
            public int bzh;
            public double RayX(double u) {
                return Frame.bzmx + Frame.bzux * Frame.bzL * u + Frame.bznx * Head.hzs * 0.42 * Math.Sin(u * 16 - Clock.clock * 0.03 + bzh * 3.1416) * Math.Min(1, u * 6);
            }
            /// <summary>
            /// Y partner of RayX.
            /// </summary>
            public double RayY(double u) {
                return Frame.bzmy + Frame.bzuy * Frame.bzL * u + Frame.bzny * Head.hzs * 0.42 * Math.Sin(u * 16 - Clock.clock * 0.03 + bzh * 3.1416) * Math.Min(1, u * 6);
            }
        }

        /// <summary>
        /// Time holder for the second family, read by LeftFin, RightFin, TrailStrand and
        /// CrownShape.
        /// </summary>
        private sealed class TickState
        {
            public double clock;
        }

        /// <summary>
        /// Start point for TrailStrand, laid out like Origin.
        /// </summary>
        private sealed class Anchor
        {
            public double x0, y0;
        }

        /// <summary>
        /// Same fields and edge formula as LeftWing, built on Anchor and TickState.
        /// </summary>
        private sealed class LeftFin
        {
            public Anchor Start;
            public TickState Tick;
            public double dzux, dzuy, dznx, dzny, dzbw, dzx1, dzy1, dzph2;
            public double EdgeX(double u) {
                return dzx1 - dznx * dzbw * (0.85 + u * 0.9) - dzux * dzbw * u * 0.7 + dznx * Math.Sin(u * 4 + dzph2) * dzbw * 0.25 * u;
            }
            public double EdgeY(double u) {
                return dzy1 - dzny * dzbw * (0.85 + u * 0.9) - dzuy * dzbw * u * 0.7 + dzny * Math.Sin(u * 4 + dzph2) * dzbw * 0.25 * u;
            }
        }

        /// <summary>
        /// Same formulas as RightWing, reading the root, directions, width and phase from Left.
        /// </summary>
        private sealed class RightFin
        {
            public LeftFin Left;
            public Anchor Start;
            public TickState Tick;
            public double dzfl;
            public double EdgeX1(double u) {
                return Left.dzx1 + Left.dznx * Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1 + 0.15 * Math.Sin(Left.dzph2))) - Left.dzux * Left.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }
            public double EdgeY1(double u) {
                return Left.dzy1 + Left.dzny * Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1 + 0.15 * Math.Sin(Left.dzph2))) - Left.dzuy * Left.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }
            /// <summary>
            /// Same formula as EdgeX1.
            /// </summary>
            public double EdgeX2(double u) {
                return Left.dzx1 + Left.dznx * Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1 + 0.15 * Math.Sin(Left.dzph2))) - Left.dzux * Left.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }
            /// <summary>
            /// Same formula as EdgeY1.
            /// </summary>
            public double EdgeY2(double u) {
                return Left.dzy1 + Left.dzny * Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1 + 0.15 * Math.Sin(Left.dzph2))) - Left.dzuy * Left.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }
        }

        /// <summary>
        /// Direction and scale for TrailStrand, laid out like TailAxis.
        /// </summary>
        private sealed class TrailAxis
        {
            public double tzux, tzuy, tzs;
        }

        /// <summary>
        /// Same formulas as TailStrand, using Anchor and TickState.
        /// </summary>
        private sealed class TrailStrand
        {
            public TrailAxis Axis;
            public Anchor Start;
            public TickState Tick;
            public int tzk;
            public double TrailX1(double u) {
                return Start.x0 - Axis.tzux * Axis.tzs * u * 3.4 - Axis.tzuy * Axis.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Tick.clock * 0.01 + tzk) * 0.4 * u);
            }
            public double TrailY1(double u) {
                return Start.y0 - Axis.tzuy * Axis.tzs * u * 3.4 + Axis.tzux * Axis.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Tick.clock * 0.01 + tzk) * 0.4 * u);
            }
            /// <summary>
            /// Same formula as TrailX1.
            /// </summary>
            public double TrailX2(double u) {
                return Start.x0 - Axis.tzux * Axis.tzs * u * 3.4 - Axis.tzuy * Axis.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Tick.clock * 0.01 + tzk) * 0.4 * u);
            }
            /// <summary>
            /// Same formula as TrailY1.
            /// </summary>
            public double TrailY2(double u) {
                return Start.y0 - Axis.tzuy * Axis.tzs * u * 3.4 + Axis.tzux * Axis.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Tick.clock * 0.01 + tzk) * 0.4 * u);
            }
        }

        private sealed partial class CrownShape
        {
            public Anchor Start;
            public TickState Tick;
            /// <summary>
            /// Same fields and strand formulas as HeadShape, with time taken from Tick.clock.
            /// </summary>
            public double hzux, hzuy, hznx, hzny, hzs, hzf2, hzcx, hzcy, hwbx, hwby;
            /// <summary>
            /// Same spread and wobble as HeadShape.PlusFirstX1.
            /// </summary>
            public double PlusFirstX1(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 0) * 0.22 * u);
            }
            public double PlusFirstY1(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 0) * 0.22 * u);
            }
            public double PlusFirstX2(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 0) * 0.22 * u);
            }
            public double PlusFirstY2(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 0) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as HeadShape.PlusSecondX1.
            /// </summary>
            public double PlusSecondX1(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7) + hznx * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 1.3) * 0.22 * u);
            }
            public double PlusSecondY1(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7) + hzny * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 1.3) * 0.22 * u);
            }
            public double PlusSecondX2(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7) + hznx * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 1.3) * 0.22 * u);
            }
            public double PlusSecondY2(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7) + hzny * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 1.3) * 0.22 * u);
            }
            /// <summary>
            /// Same formula as HeadShape.PlusThirdX1.
            /// </summary>
            public double PlusThirdX1(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4) + hznx * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 2.6) * 0.22 * u);
            }
            public double PlusThirdY1(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4) + hzny * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 2.6) * 0.22 * u);
            }
            public double PlusThirdX2(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4) + hznx * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 2.6) * 0.22 * u);
            }
            public double PlusThirdY2(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4) + hzny * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 2.6) * 0.22 * u);
            }
            /// <summary>
            /// As in HeadShape, the minus strands negate only the fixed spread and keep the
            /// wobble's sign.
            /// </summary>
            public double MinusFirstX1(double u) {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (-1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 0) * 0.22 * u);
            }
            public double MinusFirstY1(double u) {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (-1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Tick.clock * 0.01 + 0) * 0.22 * u);
            }
        }
    }
}
