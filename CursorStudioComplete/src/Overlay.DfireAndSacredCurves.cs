/*
 * Nested Overlay classes that turn a parameter u into screen X and Y coordinates for animated
 * shapes: a projected torus knot, roses, star rings, log spirals, a tilted torus section, wing
 * loops, and a figure built from body strokes, flares, flames, a tail and hair strands. Most curve
 * objects hold no position of their own. They keep references to small holder objects (TrailPoint,
 * FrameClock, BodyOrigin, BodyClock, WingAxes, WingLength, RingRadius, TailAxes), so setting a
 * holder's fields moves or animates every curve that shares it. Motion comes from turning a clock
 * value into rotation angles or wave phases at each call. The X and Y methods only read fields, so
 * they can be called in any order. Every method with a 2 or 3 suffix returns the same value as its
 * unsuffixed twin.
 */
using System;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        private sealed partial class er
        {
            public er()
            {
            }

            /// <summary>
            /// Torus-knot point projected to 2D. t = u·6.2832 makes one full turn as u goes from 0
            /// to 1. The 3D point is (ring·cos3t·0.5, ring·sin3t·0.5, lift). It is rotated by spin,
            /// then tilted, then given a perspective divide, and finally scaled by qR around
            /// ake.x1. Worked case with u=0 and clock=0: ring=3 and lift=0, so depth=0,
            /// scale=3.2/4.2≈0.762, and X = ake.x1 + 1.5·0.762·qR ≈ ake.x1 + 1.143·qR.
            /// </summary>
            public double KnotX(double u)
            {
                double t = u * 6.2832;
                // Because cos(5t) lies in [−1,1], ring stays in [1,3]. After the 0.5 factor the
                // planar coordinates never exceed 1.5 in size.
                double ring = 2.0 + Math.Cos(5.0 * t);
                double lift = -Math.Sin(5.0 * t) * 0.5;
                // Two angles grow linearly with akf.clock at different rates, so the spin and the
                // tilt never stay in step. Tilt starts at 0.6 rad when the clock is 0.
                double spin = akf.clock * 0.0021;
                double tilt = akf.clock * 0.0013 + 0.6;
                // Rotates the x/z pair by spin. The rotated x goes to the return line, and depth
                // is the rotated z that feeds the tilt step.
                double depth = lift * Math.Cos(spin) - ring * Math.Cos(3.0 * t) * 0.5 * Math.Sin(spin);
                // The term subtracted from 4.2 is the depth after tilting, and its size is at most
                // about 1.58. The denominator therefore stays between roughly 2.62 and 5.78 and is
                // never zero, which keeps scale between about 0.55 and 1.22. Points nearer the
                // viewer are drawn larger.
                double scale = 3.2 / (4.2 - (ring * Math.Sin(3.0 * t) * 0.5 * Math.Sin(tilt) + depth * Math.Cos(tilt)));
                return ake.x1 + (ring * Math.Cos(3.0 * t) * 0.5 * Math.Cos(spin) + lift * Math.Sin(spin)) * scale * qR;
            }

            /// <summary>
            /// Y partner of KnotX. It repeats the same steps so that a single u gives one
            /// consistent 3D point, then returns the tilted y around ake.y1. With u=0 and clock=0
            /// the tilted y term is 0, so the result is exactly ake.y1.
            /// </summary>
            public double KnotY(double u)
            {
                double t = u * 6.2832;
                double ring = 2.0 + Math.Cos(5.0 * t);
                double lift = -Math.Sin(5.0 * t) * 0.5;
                double spin = akf.clock * 0.0021;
                double tilt = akf.clock * 0.0013 + 0.6;
                double depth = lift * Math.Cos(spin) - ring * Math.Cos(3.0 * t) * 0.5 * Math.Sin(spin);
                double scale = 3.2 / (4.2 - (ring * Math.Sin(3.0 * t) * 0.5 * Math.Sin(tilt) + depth * Math.Cos(tilt)));
                // Standard rotation of the y/depth pair by tilt. The sign convention must match
                // the depth term in the scale denominator above, or the perspective would not
                // agree with the drawn position.
                return ake.y1 + (ring * Math.Sin(3.0 * t) * 0.5 * Math.Cos(tilt) - depth * Math.Sin(tilt)) * scale * qR;
            }

            /// <summary>
            /// Same formula and result as KnotX for the same u and clock.
            /// </summary>
            public double KnotX2(double u)
            {
                double t = u * 6.2832;
                double ring = 2.0 + Math.Cos(5.0 * t);
                double lift = -Math.Sin(5.0 * t) * 0.5;
                double spin = akf.clock * 0.0021;
                double tilt = akf.clock * 0.0013 + 0.6;
                double depth = lift * Math.Cos(spin) - ring * Math.Cos(3.0 * t) * 0.5 * Math.Sin(spin);
                double scale = 3.2 / (4.2 - (ring * Math.Sin(3.0 * t) * 0.5 * Math.Sin(tilt) + depth * Math.Cos(tilt)));
                return ake.x1 + (ring * Math.Cos(3.0 * t) * 0.5 * Math.Cos(spin) + lift * Math.Sin(spin)) * scale * qR;
            }

            /// <summary>
            /// Same formula and result as KnotY for the same u and clock.
            /// </summary>
            public double KnotY2(double u)
            {
                double t = u * 6.2832;
                double ring = 2.0 + Math.Cos(5.0 * t);
                double lift = -Math.Sin(5.0 * t) * 0.5;
                double spin = akf.clock * 0.0021;
                double tilt = akf.clock * 0.0013 + 0.6;
                double depth = lift * Math.Cos(spin) - ring * Math.Cos(3.0 * t) * 0.5 * Math.Sin(spin);
                double scale = 3.2 / (4.2 - (ring * Math.Sin(3.0 * t) * 0.5 * Math.Sin(tilt) + depth * Math.Cos(tilt)));
                return ake.y1 + (ring * Math.Sin(3.0 * t) * 0.5 * Math.Cos(tilt) - depth * Math.Sin(tilt)) * scale * qR;
            }
        }

        /// <summary>
        /// Rose curve whose rotation is offset per anchor by Anchor.p1.N, so copies placed on
        /// different trail points turn out of phase. The clock drives the spin at 0.002 rad per
        /// clock unit.
        /// </summary>
        private sealed class SpinningRose
        {
            public CursorStudioComplete.Overlay.TrailPoint Anchor;
            public CursorStudioComplete.Overlay.FrameClock Frame;
            /// <summary>
            /// Size multiplier applied after rotation. The unscaled curve reaches at most 12 units
            /// from the anchor, since 5 + 7 = 12, so the drawing extends up to 12·qS.
            /// </summary>
            public double qS;

            public SpinningRose()
            {
            }

            public double X(double u)
            {
                // Base curve: x = 5cos(a) + 7cos(5a/3) and y = 5sin(a) − 7sin(5a/3), with a =
                // u·18.8496 (three turns). At u=1 the second term has made five whole turns, so
                // the curve closes. The result is then rotated by angle θ using X = x·cosθ −
                // y·sinθ. At u=0 with θ=0: x=12 and y=0, giving Anchor.x1 + 12·qS.
                return Anchor.x1 + (5.0 * Math.Cos(u * 18.8496) + 7.0 * Math.Cos(1.6666666666666667 * u * 18.8496)) * Math.Cos(Frame.clock * 0.002 + Anchor.p1.N) * qS - (5.0 * Math.Sin(u * 18.8496) - 7.0 * Math.Sin(1.6666666666666667 * u * 18.8496)) * Math.Sin(Frame.clock * 0.002 + Anchor.p1.N) * qS;
            }

            public double Y(double u)
            {
                // Second row of the same rotation, Y = x·sinθ + y·cosθ, with the same θ as X. Both
                // methods must use the same angle or the shape would shear.
                return Anchor.y1 + (5.0 * Math.Cos(u * 18.8496) + 7.0 * Math.Cos(1.6666666666666667 * u * 18.8496)) * Math.Sin(Frame.clock * 0.002 + Anchor.p1.N) * qS + (5.0 * Math.Sin(u * 18.8496) - 7.0 * Math.Sin(1.6666666666666667 * u * 18.8496)) * Math.Cos(Frame.clock * 0.002 + Anchor.p1.N) * qS;
            }
        }

        /// <summary>
        /// Same rose shape as SpinningRose, but the rotation angle is clock·0.0015 with no
        /// per-anchor offset. Every Rose sharing one FrameClock is therefore turned to the same
        /// angle.
        /// </summary>
        private sealed class Rose
        {
            public CursorStudioComplete.Overlay.TrailPoint Anchor;
            public CursorStudioComplete.Overlay.FrameClock Frame;
            public double qS;

            public Rose()
            {
            }

            public double X(double u)
            {
                return Anchor.x1 + (5.0 * Math.Cos(u * 18.8496) + 7.0 * Math.Cos(1.6666666666666667 * u * 18.8496)) * Math.Cos(Frame.clock * 0.0015) * qS - (5.0 * Math.Sin(u * 18.8496) - 7.0 * Math.Sin(1.6666666666666667 * u * 18.8496)) * Math.Sin(Frame.clock * 0.0015) * qS;
            }

            public double Y(double u)
            {
                return Anchor.y1 + (5.0 * Math.Cos(u * 18.8496) + 7.0 * Math.Cos(1.6666666666666667 * u * 18.8496)) * Math.Sin(Frame.clock * 0.0015) * qS + (5.0 * Math.Sin(u * 18.8496) - 7.0 * Math.Sin(1.6666666666666667 * u * 18.8496)) * Math.Cos(Frame.clock * 0.0015) * qS;
            }

            /// <summary>
            /// X2 and Y2 return the same values as X and Y.
            /// </summary>
            public double X2(double u)
            {
                return Anchor.x1 + (5.0 * Math.Cos(u * 18.8496) + 7.0 * Math.Cos(1.6666666666666667 * u * 18.8496)) * Math.Cos(Frame.clock * 0.0015) * qS - (5.0 * Math.Sin(u * 18.8496) - 7.0 * Math.Sin(1.6666666666666667 * u * 18.8496)) * Math.Sin(Frame.clock * 0.0015) * qS;
            }

            public double Y2(double u)
            {
                return Anchor.y1 + (5.0 * Math.Cos(u * 18.8496) + 7.0 * Math.Cos(1.6666666666666667 * u * 18.8496)) * Math.Sin(Frame.clock * 0.0015) * qS + (5.0 * Math.Sin(u * 18.8496) - 7.0 * Math.Sin(1.6666666666666667 * u * 18.8496)) * Math.Cos(Frame.clock * 0.0015) * qS;
            }
        }

        /// <summary>
        /// Frame for a wing loop. (qmx, qmy) is the origin, (qaux, qauy) is the axis the loop leans
        /// along, (qanx, qany) is the axis it extends across, and qsc is an overall scale.
        /// WingCurve multiplies the loop by these values as they are, so their lengths set the
        /// proportions.
        /// </summary>
        private sealed class WingAxes
        {
            public double qaux;

            public double qauy;

            public double qanx;

            public double qany;

            public double qsc;

            public double qmx;

            public double qmy;

            public WingAxes()
            {
            }
        }

        /// <summary>
        /// Holds the loop length qLs. It is kept in its own object so several WingCurve instances
        /// can refer to one shared value.
        /// </summary>
        private sealed class WingLength
        {
            public double qLs;

            public WingLength()
            {
            }
        }

        /// <summary>
        /// Petal-shaped loop. The angle s = 0.15 + u·2.84 runs from 0.15 to 2.99 rad, just inside
        /// (0, π). Along the lean axis the offset is qLs·sin²s·cos s, and across it is
        /// qLs·sin³s·qsd. Both are scaled by qsc and measured from (qmx, qmy).
        /// </summary>
        private sealed class WingCurve
        {
            public CursorStudioComplete.Overlay.WingLength Length;
            public CursorStudioComplete.Overlay.WingAxes Axes;
            public CursorStudioComplete.Overlay.TrailPoint Anchor;
            public CursorStudioComplete.Overlay.FrameClock Frame;
            /// <summary>
            /// This value multiplies only the across-axis term, so its sign chooses which side of
            /// the lean axis the loop bulges to, and zero flattens the loop onto that axis.
            /// </summary>
            public int qsd;

            public WingCurve()
            {
            }

            public double X(double u)
            {
                // Worked values: at u=0.5, s≈1.57, so sin≈1 and cos≈0. The point lies about
                // qLs·qsc out along the across axis, times qsd. At u=0, s=0.15, giving along ≈
                // 0.022·qLs and across ≈ 0.003·qLs, so both ends start close to the origin.
                return Axes.qmx + Axes.qaux * Math.Cos(u * 3.1416) * Axes.qsc * Length.qLs * Math.Pow(Math.Sin(u * 3.1416), 2.0) * 0.0 + Axes.qaux * (Length.qLs * Math.Pow(Math.Sin(0.15 + u * 2.84), 2.0) * Math.Cos(0.15 + u * 2.84)) * Axes.qsc + Axes.qanx * qsd * (Length.qLs * Math.Pow(Math.Sin(0.15 + u * 2.84), 3.0)) * Axes.qsc;
            }

            public double Y(double u)
            {
                // Y uses the same s and weights as X, but with the y components of both axes.
                return Axes.qmy + Axes.qauy * (Length.qLs * Math.Pow(Math.Sin(0.15 + u * 2.84), 2.0) * Math.Cos(0.15 + u * 2.84)) * Axes.qsc + Axes.qany * qsd * (Length.qLs * Math.Pow(Math.Sin(0.15 + u * 2.84), 3.0)) * Axes.qsc;
            }
        }

        /// <summary>
        /// Shared time source. Curves keep a reference to one instance, so updating clock once
        /// re-angles every curve that reads it on its next evaluation.
        /// </summary>
        private sealed class FrameClock
        {
            public double clock;

            public FrameClock()
            {
            }
        }

        /// <summary>
        /// Anchor for trail-based curves. (x1, y1) is the centre each curve is offset from.
        /// </summary>
        private sealed class TrailPoint
        {
            /// <summary>
            /// Spiral and SpinningRose read p1.N and add it to their rotation angle as a per-point
            /// phase. This reference must be set before those curves are evaluated.
            /// </summary>
            public CursorStudioComplete.Overlay.PointAge p1;

            public double x1;

            public double y1;

            public TrailPoint()
            {
            }
        }

        /// <summary>
        /// Gear-like star ring with a fixed orientation qrot. The radius switches between 1.16·qR
        /// and 0.84·qR across ten bumps around one turn of u.
        /// </summary>
        private sealed class StarRing
        {
            public CursorStudioComplete.Overlay.TrailPoint Anchor;
            public CursorStudioComplete.Overlay.FrameClock Frame;
            /// <summary>
            /// Base radius. The teeth reach 16% beyond it and dip 16% inside it.
            /// </summary>
            public double qR;
            public double qrot;

            public StarRing()
            {
            }

            public double X(double u)
            {
                // sin(10·2πu) is tripled and then clamped to [−1, 1], which flattens each bump
                // into a plateau. Only where |sin| < 1/3, about 22% of each cycle, does the radius
                // pass between the two levels. At u=0.025, sin(π/2)=1, tripled to 3, clamped to 1,
                // so the radius is 1.16·qR.
                return Anchor.x1 + Math.Cos(u * 6.2832 + qrot) * (qR * (1.0 + 0.16 * Math.Max(-1.0, Math.Min(1.0, Math.Sin(u * 6.2832 * 10.0) * 3.0))));
            }

            public double Y(double u)
            {
                return Anchor.y1 + Math.Sin(u * 6.2832 + qrot) * (qR * (1.0 + 0.16 * Math.Max(-1.0, Math.Min(1.0, Math.Sin(u * 6.2832 * 10.0) * 3.0))));
            }
        }

        /// <summary>
        /// Fourteen-tooth variant of StarRing. Its orientation is not a fixed qrot but comes from
        /// the clock at 0.002 rad per unit, so the ring turns over time.
        /// </summary>
        private sealed class SpinningStarRing
        {
            public CursorStudioComplete.Overlay.TrailPoint Anchor;
            public CursorStudioComplete.Overlay.FrameClock Frame;
            public double qR;

            public SpinningStarRing()
            {
            }

            public double X(double u)
            {
                // Same clamp-to-plateau radius as StarRing, with 14 cycles per turn. X and Y add
                // the same angle offset, so the teeth rotate together without distortion.
                return Anchor.x1 + Math.Cos(u * 6.2832 + Frame.clock * 0.002) * (qR * (1.0 + 0.16 * Math.Max(-1.0, Math.Min(1.0, Math.Sin(u * 6.2832 * 14.0) * 3.0))));
            }

            public double Y(double u)
            {
                return Anchor.y1 + Math.Sin(u * 6.2832 + Frame.clock * 0.002) * (qR * (1.0 + 0.16 * Math.Max(-1.0, Math.Min(1.0, Math.Sin(u * 6.2832 * 14.0) * 3.0))));
            }
        }

        /// <summary>
        /// Logarithmic spiral with two turns (θ = u·12.566). The radius is 0.04·qS·e^(0.30635·θ):
        /// 0.04·qS at u=0, rising about 6.86-fold per turn to about 1.88·qS at u=1. The whole
        /// spiral rotates with the clock and is offset by Anchor.p1.N.
        /// </summary>
        private sealed class Spiral
        {
            public CursorStudioComplete.Overlay.TrailPoint Anchor;
            public CursorStudioComplete.Overlay.FrameClock Frame;
            public double qS;

            public Spiral()
            {
            }

            public double X(double u)
            {
                // The angle inside Cos is θ plus the rotation, while the radius uses θ alone.
                // Rotating therefore turns the spiral without changing its size.
                return Anchor.x1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Cos(u * 12.566 + (Frame.clock * 0.001 + Anchor.p1.N));
            }

            public double Y(double u)
            {
                return Anchor.y1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Sin(u * 12.566 + (Frame.clock * 0.001 + Anchor.p1.N));
            }

            /// <summary>
            /// X2 and Y2 return the same values as X and Y.
            /// </summary>
            public double X2(double u)
            {
                return Anchor.x1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Cos(u * 12.566 + (Frame.clock * 0.001 + Anchor.p1.N));
            }

            public double Y2(double u)
            {
                return Anchor.y1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Sin(u * 12.566 + (Frame.clock * 0.001 + Anchor.p1.N));
            }
        }

        /// <summary>
        /// Two-armed spiral. X/Y trace one arm with the same growth and reach as Spiral, rotated
        /// only by the clock at 0.0012 rad per unit. The Mirror methods trace the second arm.
        /// </summary>
        private sealed class TwinSpiral
        {
            public CursorStudioComplete.Overlay.TrailPoint Anchor;
            public CursorStudioComplete.Overlay.FrameClock Frame;
            public double qS;

            public TwinSpiral()
            {
            }

            public double X(double u)
            {
                return Anchor.x1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Cos(u * 12.566 + Frame.clock * 0.0012);
            }

            public double Y(double u)
            {
                return Anchor.y1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Sin(u * 12.566 + Frame.clock * 0.0012);
            }

            public double X2(double u)
            {
                return Anchor.x1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Cos(u * 12.566 + Frame.clock * 0.0012);
            }

            public double Y2(double u)
            {
                return Anchor.y1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Sin(u * 12.566 + Frame.clock * 0.0012);
            }

            /// <summary>
            /// Adds 3.1416 (half a turn) to the angle. This negates the offset from the anchor, so
            /// every point of the second arm sits opposite the first arm's point for the same u,
            /// through (x1, y1).
            /// </summary>
            public double MirrorX(double u)
            {
                return Anchor.x1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Cos(u * 12.566 + (Frame.clock * 0.0012 + 3.1416));
            }

            public double MirrorY(double u)
            {
                return Anchor.y1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Sin(u * 12.566 + (Frame.clock * 0.0012 + 3.1416));
            }

            /// <summary>
            /// MirrorX2 and MirrorY2 return the same values as MirrorX and MirrorY.
            /// </summary>
            public double MirrorX2(double u)
            {
                return Anchor.x1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Cos(u * 12.566 + (Frame.clock * 0.0012 + 3.1416));
            }

            public double MirrorY2(double u)
            {
                return Anchor.y1 + Math.Exp(0.30635 * u * 12.566) * 0.04 * qS * Math.Sin(u * 12.566 + (Frame.clock * 0.0012 + 3.1416));
            }
        }

        /// <summary>
        /// Shared radius holder for TiltedRing instances.
        /// </summary>
        private sealed class RingRadius
        {
            public double qR;

            public RingRadius()
            {
            }
        }

        /// <summary>
        /// One small loop of a torus with major radius 1 and minor radius 0.45, scaled by
        /// Radius.qR. The loop sits at angle qtp around the torus. The whole torus is tilted by φ =
        /// 1.1 + 0.25·sin(clock·0.0007), so the tilt rocks slowly between 0.85 and 1.35 rad.
        /// </summary>
        private sealed class TiltedRing
        {
            public CursorStudioComplete.Overlay.RingRadius Radius;
            public CursorStudioComplete.Overlay.TrailPoint Anchor;
            public CursorStudioComplete.Overlay.FrameClock Frame;
            /// <summary>
            /// Position of the loop around the torus. Rings that share one Radius and one Frame but
            /// have different qtp values together outline the full tilted torus.
            /// </summary>
            public double qtp;

            public TiltedRing()
            {
            }

            public double X(double u)
            {
                // X has no tilt term because the tilt is a rotation about the horizontal axis. At
                // u=0 the loop's outer edge is at 1.45·cos(qtp)·qR.
                return Anchor.x1 + (1.0 + 0.45 * Math.Cos(u * 6.2832)) * Math.Cos(qtp) * Radius.qR;
            }

            public double Y(double u)
            {
                // Rotates the loop's (y, z) pair by φ, with y = (1 + 0.45cos v)·sin qtp and z =
                // 0.45·sin v. With φ=0 this would lie flat, and near π/2 the y extent shrinks to
                // the loop's own 0.45 height.
                return Anchor.y1 + ((1.0 + 0.45 * Math.Cos(u * 6.2832)) * Math.Sin(qtp) * Math.Cos(1.1 + Math.Sin(Frame.clock * 0.0007) * 0.25) - 0.45 * Math.Sin(u * 6.2832) * Math.Sin(1.1 + Math.Sin(Frame.clock * 0.0007) * 0.25)) * Radius.qR;
            }
        }

        /// <summary>
        /// Fixed-orientation log spiral of 1.5 turns (angle up to 9.42). It reaches about 0.72·qS
        /// at u=1, since e^(0.30635·9.42) ≈ 17.9. Its phase is set by qrt, not by the clock.
        /// </summary>
        private sealed class ShortSpiral
        {
            public CursorStudioComplete.Overlay.TrailPoint Anchor;
            public CursorStudioComplete.Overlay.FrameClock Frame;
            public double qS;
            public double qrt;

            public ShortSpiral()
            {
            }

            public double X(double u)
            {
                // The radius and the angle both come from u·9.42, so changing that factor in only
                // one place would break the constant growth rate per turn.
                return Anchor.x1 + Math.Exp(0.30635 * u * 9.42) * 0.04 * qS * Math.Cos(u * 9.42 + qrt);
            }

            public double Y(double u)
            {
                return Anchor.y1 + Math.Exp(0.30635 * u * 9.42) * 0.04 * qS * Math.Sin(u * 9.42 + qrt);
            }

            public double X2(double u)
            {
                return Anchor.x1 + Math.Exp(0.30635 * u * 9.42) * 0.04 * qS * Math.Cos(u * 9.42 + qrt);
            }

            public double Y2(double u)
            {
                return Anchor.y1 + Math.Exp(0.30635 * u * 9.42) * 0.04 * qS * Math.Sin(u * 9.42 + qrt);
            }
        }

        /// <summary>
        /// Same spiral as ShortSpiral, but with 11 rad of sweep, about 1.75 turns. It ends near
        /// 1.16·qS, since e^(0.30635·11) ≈ 29.1.
        /// </summary>
        private sealed class LongSpiral
        {
            public CursorStudioComplete.Overlay.TrailPoint Anchor;
            public CursorStudioComplete.Overlay.FrameClock Frame;
            public double qS;
            public double qrt;

            public LongSpiral()
            {
            }

            public double X(double u)
            {
                // As in ShortSpiral, qrt only rotates the arm. It does not change the radius at
                // any u.
                return Anchor.x1 + Math.Exp(0.30635 * u * 11.0) * 0.04 * qS * Math.Cos(u * 11.0 + qrt);
            }

            public double Y(double u)
            {
                return Anchor.y1 + Math.Exp(0.30635 * u * 11.0) * 0.04 * qS * Math.Sin(u * 11.0 + qrt);
            }

            public double X2(double u)
            {
                return Anchor.x1 + Math.Exp(0.30635 * u * 11.0) * 0.04 * qS * Math.Cos(u * 11.0 + qrt);
            }

            public double Y2(double u)
            {
                return Anchor.y1 + Math.Exp(0.30635 * u * 11.0) * 0.04 * qS * Math.Sin(u * 11.0 + qrt);
            }
        }

        /// <summary>
        /// Shared time source for the figure curves (tail, hair and related ones).
        /// </summary>
        private sealed class BodyClock
        {
            public double clock;

            public BodyClock()
            {
            }
        }

        /// <summary>
        /// Shared origin of the figure. TailCurve starts at (x0, y0).
        /// </summary>
        private sealed class BodyOrigin
        {
            public double x0;

            public double y0;

            public BodyOrigin()
            {
            }
        }

        /// <summary>
        /// A stroke that starts beside (dzx1, dzy1) and moves away from it. The pair (dzux, dzuy)
        /// is the lengthwise axis, (dznx, dzny) is the sideways axis, and dzbw is the width unit
        /// all offsets are measured in. FlareCurve reads these fields through its Stroke reference,
        /// so they must be set before either curve is evaluated.
        /// </summary>
        private sealed class BodyStroke
        {
            public CursorStudioComplete.Overlay.BodyOrigin Origin;

            public CursorStudioComplete.Overlay.BodyClock Frame;

            public double dzux;

            public double dzuy;

            public double dznx;

            public double dzny;

            public double dzbw;

            public double dzx1;

            public double dzy1;

            /// <summary>
            /// Phase of the sideways wobble. FlareCurve also uses it to swell its bulge by up to
            /// 15%.
            /// </summary>
            public double dzph2;

            public BodyStroke()
            {
            }

            public double X(double u)
            {
                // At u=0 the point is 0.85·dzbw toward −n and has no wobble. The offset grows by
                // 0.9·dzbw toward −n and by 0.7·dzbw toward −u per unit of u. The wobble amplitude
                // of 0.25·dzbw·u grows from zero, so the start stays fixed while the end waves.
                return dzx1 - dznx * dzbw * (0.85 + u * 0.9) - dzux * dzbw * u * 0.7 + dznx * Math.Sin(u * 4.0 + dzph2) * dzbw * 0.25 * u;
            }

            public double Y(double u)
            {
                return dzy1 - dzny * dzbw * (0.85 + u * 0.9) - dzuy * dzbw * u * 0.7 + dzny * Math.Sin(u * 4.0 + dzph2) * dzbw * 0.25 * u;
            }
        }

        /// <summary>
        /// Arched flare on the +n side of a BodyStroke, sized by dzfl. It starts at 0.8·dzbw from
        /// (dzx1, dzy1), bulges outward most near u=0.5, and drifts back along −u by 1.5·dzfl·dzbw
        /// by u=1.
        /// </summary>
        private sealed class FlareCurve
        {
            public CursorStudioComplete.Overlay.BodyStroke Stroke;
            public CursorStudioComplete.Overlay.BodyOrigin Origin;
            public CursorStudioComplete.Overlay.BodyClock Frame;
            public double dzfl;

            public FlareCurve()
            {
            }

            public double X(double u)
            {
                // Example with dzbw=10, dzfl=1, dzph2=0, n=(0,1) and u-axis (1,0), at u=0.5: the
                // sideways offset is 10·(0.8+1) = 18, and the lengthwise offset is −10·(0.75+0.4)
                // = −11.5.
                return Stroke.dzx1 + Stroke.dznx * Stroke.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1.0 + 0.15 * Math.Sin(Stroke.dzph2))) - Stroke.dzux * Stroke.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }

            public double Y(double u)
            {
                return Stroke.dzy1 + Stroke.dzny * Stroke.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1.0 + 0.15 * Math.Sin(Stroke.dzph2))) - Stroke.dzuy * Stroke.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }

            public double X2(double u)
            {
                return Stroke.dzx1 + Stroke.dznx * Stroke.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1.0 + 0.15 * Math.Sin(Stroke.dzph2))) - Stroke.dzux * Stroke.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }

            public double Y2(double u)
            {
                return Stroke.dzy1 + Stroke.dzny * Stroke.dzbw * (0.8 + Math.Sin(u * 3.1416) * dzfl * (1.0 + 0.15 * Math.Sin(Stroke.dzph2))) - Stroke.dzuy * Stroke.dzbw * (u * dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * dzfl);
            }
        }

        /// <summary>
        /// Closed teardrop flame whose base is at (fzx, fzy) and whose tip is 1.4·fzh above it
        /// (screen y decreases upward). At u=0 and u=1 the point is the tip, shifted sideways by
        /// 0.08·fzh·fzw. At u=0.5 it is the base. The sign of sin(2πu) puts the first half on one
        /// side and the second half on the other.
        /// </summary>
        private sealed class FlameCurve
        {
            public CursorStudioComplete.Overlay.BodyStroke Stroke;

            public CursorStudioComplete.Overlay.BodyOrigin Origin;

            public CursorStudioComplete.Overlay.BodyClock Frame;

            public double fzh;

            public double fzx;

            public double fzy;

            public double fzw;

            public FlameCurve()
            {
            }

            public double X(double u)
            {
                // Because 3.1416 is slightly above π, sin(u·3.1416) is a tiny negative number at
                // u=1. Math.Pow of a negative base with exponent 1.4 returns NaN, so Math.Max
                // clamps the base to 0 first. The 1.4 power narrows the flame near its tip.
                return fzx + fzh * 0.36 * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0.0, Math.Sin(u * 3.1416)), 1.4) + fzh * 0.08 * fzw * (1.0 + Math.Cos(u * 6.2832)) * 0.5;
            }

            public double Y(double u)
            {
                // Uses the same (1+cos2πu)/2 weight as the sideways lean. Height and lean
                // therefore both peak at the tip and vanish at the base.
                return fzy - fzh * 1.4 * (1.0 + Math.Cos(u * 6.2832)) * 0.5;
            }

            public double X2(double u)
            {
                return fzx + fzh * 0.36 * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0.0, Math.Sin(u * 3.1416)), 1.4) + fzh * 0.08 * fzw * (1.0 + Math.Cos(u * 6.2832)) * 0.5;
            }

            public double Y2(double u)
            {
                return fzy - fzh * 1.4 * (1.0 + Math.Cos(u * 6.2832)) * 0.5;
            }

            public double X3(double u)
            {
                return fzx + fzh * 0.36 * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0.0, Math.Sin(u * 3.1416)), 1.4) + fzh * 0.08 * fzw * (1.0 + Math.Cos(u * 6.2832)) * 0.5;
            }

            public double Y3(double u)
            {
                return fzy - fzh * 1.4 * (1.0 + Math.Cos(u * 6.2832)) * 0.5;
            }

            /// <summary>
            /// Inner flame: the outer flame's offset from (fzx, fzy) scaled to 45%, which gives a
            /// smaller copy sharing the same base point. InnerY does the same with fzy.
            /// </summary>
            public double InnerX(double u)
            {
                return fzx + (fzx + fzh * 0.36 * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0.0, Math.Sin(u * 3.1416)), 1.4) + fzh * 0.08 * fzw * (1.0 + Math.Cos(u * 6.2832)) * 0.5 - fzx) * 0.45;
            }

            public double InnerY(double u)
            {
                return fzy + (fzy - fzh * 1.4 * (1.0 + Math.Cos(u * 6.2832)) * 0.5 - fzy) * 0.45;
            }
        }

        /// <summary>
        /// Lengthwise axis (tzux, tzuy) and scale tzs for TailCurve. The sideways direction is
        /// derived from the axis by a quarter turn.
        /// </summary>
        private sealed class TailAxes
        {
            public double tzux;

            public double tzuy;

            public double tzs;

            public TailAxes()
            {
            }
        }

        /// <summary>
        /// Tail strand from (Origin.x0, Origin.y0). It extends 3.4·tzs per unit u along the
        /// negative axis and is pushed sideways along (−tzuy, tzux).
        /// </summary>
        private sealed class TailCurve
        {
            public CursorStudioComplete.Overlay.TailAxes Axes;
            public CursorStudioComplete.Overlay.BodyOrigin Origin;
            public CursorStudioComplete.Overlay.BodyClock Frame;
            /// <summary>
            /// Sideways slope per unit u, and also the radian offset of this strand's wave. Tails
            /// with different tzk values fan out and wave out of step.
            /// </summary>
            public int tzk;

            public TailCurve()
            {
            }

            public double X(double u)
            {
                // The wave amplitude 0.4·u starts at zero, so the root stays fixed. Because the
                // phase is 5u + clock·0.01, crests move toward smaller u, back toward the origin,
                // as the clock rises. Example with tzk=1 at u=1: along = −3.4·tzs, and sideways =
                // tzs·(1 + 0.4·sin(6 + 0.01·clock)).
                return Origin.x0 - Axes.tzux * Axes.tzs * u * 3.4 - Axes.tzuy * Axes.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Frame.clock * 0.01 + tzk) * 0.4 * u);
            }

            public double Y(double u)
            {
                return Origin.y0 - Axes.tzuy * Axes.tzs * u * 3.4 + Axes.tzux * Axes.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Frame.clock * 0.01 + tzk) * 0.4 * u);
            }

            public double X2(double u)
            {
                return Origin.x0 - Axes.tzux * Axes.tzs * u * 3.4 - Axes.tzuy * Axes.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Frame.clock * 0.01 + tzk) * 0.4 * u);
            }

            public double Y2(double u)
            {
                return Origin.y0 - Axes.tzuy * Axes.tzs * u * 3.4 + Axes.tzux * Axes.tzs * (tzk * u * 1.0 + Math.Sin(u * 5.0 + Frame.clock * 0.01 + tzk) * 0.4 * u);
            }
        }

        /// <summary>
        /// Hair strands and two sweeps drawn around the centre (hzcx, hzcy). The lengthwise axis is
        /// (hzux, hzuy), the sideways axis is (hznx, hzny), and hzs is the unit size. Each strand
        /// starts 0.7 units behind the centre and 0.35 units to one side.
        /// </summary>
        private sealed class HairCurves
        {
            public CursorStudioComplete.Overlay.BodyOrigin Origin;

            public CursorStudioComplete.Overlay.BodyClock Frame;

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

            public HairCurves()
            {
            }

            /// <summary>
            /// The three right strands differ only in length (2.0, 2.7, 3.4), spread (0.25, 0.55,
            /// 0.85) and wave phase (0, 1.3, 2.6). Longer strands therefore splay wider and wave
            /// out of step. The phase is 5u − clock·0.01, so crests travel toward the tips as the
            /// clock rises.
            /// </summary>
            public double RightStrand1X(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 0.0) * 0.22 * u);
            }

            public double RightStrand1Y(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 0.0) * 0.22 * u);
            }

            public double RightStrand1X2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 0.0) * 0.22 * u);
            }

            public double RightStrand1Y2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 0.0) * 0.22 * u);
            }

            public double RightStrand2X(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7) + hznx * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double RightStrand2Y(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7) + hzny * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double RightStrand2X2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7) + hznx * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double RightStrand2Y2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7) + hzny * hzs * (1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double RightStrand3X(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4) + hznx * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double RightStrand3Y(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4) + hzny * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double RightStrand3X2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4) + hznx * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double RightStrand3Y2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4) + hzny * hzs * (1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 2.6) * 0.22 * u);
            }

            /// <summary>
            /// Left strands flip only the base spread with −1. The wave term is not flipped, so at
            /// the same u a left strand and its right twin shift in the same sideways direction
            /// rather than mirroring each other.
            /// </summary>
            public double LeftStrand1X(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (-1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 0.0) * 0.22 * u);
            }

            public double LeftStrand1Y(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (-1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 0.0) * 0.22 * u);
            }

            public double LeftStrand1X2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.0) + hznx * hzs * (-1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 0.0) * 0.22 * u);
            }

            public double LeftStrand1Y2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.0) + hzny * hzs * (-1.0 * (0.35 + u * 0.25) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 0.0) * 0.22 * u);
            }

            public double LeftStrand2X(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7) + hznx * hzs * (-1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double LeftStrand2Y(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7) + hzny * hzs * (-1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double LeftStrand2X2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7) + hznx * hzs * (-1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double LeftStrand2Y2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7) + hzny * hzs * (-1.0 * (0.35 + u * 0.55) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double LeftStrand3X(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4) + hznx * hzs * (-1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double LeftStrand3Y(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4) + hzny * hzs * (-1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double LeftStrand3X2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4) + hznx * hzs * (-1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double LeftStrand3Y2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4) + hzny * hzs * (-1.0 * (0.35 + u * 0.85) + Math.Sin(u * 5.0 - Frame.clock * 0.01 + 2.6) * 0.22 * u);
            }

            /// <summary>
            /// Sweep: starts 1.35 units ahead of the centre, crosses it at u=0.375, and ends 2.25
            /// units behind, while spreading 0.22 + 0.9u to the side. The wave sits inside the ±1
            /// factor here, so LeftSweep is an exact mirror of RightSweep.
            /// </summary>
            public double RightSweepX(double u)
            {
                return hzcx + hzux * hzs * (1.35 - u * 3.6) + hznx * hzs * (1.0 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Frame.clock * 0.012) * 0.3 * u));
            }

            public double RightSweepY(double u)
            {
                return hzcy + hzuy * hzs * (1.35 - u * 3.6) + hzny * hzs * (1.0 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Frame.clock * 0.012) * 0.3 * u));
            }

            public double LeftSweepX(double u)
            {
                return hzcx + hzux * hzs * (1.35 - u * 3.6) + hznx * hzs * (-1.0 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Frame.clock * 0.012) * 0.3 * u));
            }

            public double LeftSweepY(double u)
            {
                return hzcy + hzuy * hzs * (1.35 - u * 3.6) + hzny * hzs * (-1.0 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Frame.clock * 0.012) * 0.3 * u));
            }
        }

        private sealed class HairStep
        {
            public int hws;

            public HairStep()
            {
            }
        }
    }
}
