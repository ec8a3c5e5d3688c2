/*
 * Nested helper classes of Overlay evaluate parametric curves: each method maps a parameter u,
 * laid out over 0 to 1, to one coordinate, and methods come in X/Y pairs that a caller samples
 * point by point. Instances hold references to shared objects (clock holders, direction frames,
 * side signs, other curve objects) and read them on every call, so a clock advanced between
 * samples animates the shape. The referenced objects a method reads must be assigned before it is
 * called, or the call throws NullReferenceException. The short-named classes ja to jj read
 * TickState or bej.clock; the Fairy-named classes repeat several of the same formulas over
 * FairyClockState.
 */
using System;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Win32;
using System.Linq;
using Microsoft.Web.WebView2.Core;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;
using System.Linq.Expressions;
using System.Web;
using System.Web.Script.Serialization;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        sealed partial class ja
        {
            /// <summary>
            /// Returns the x of a curve in the frame centred on (hzcx, hzcy) with axes hzu and hzn
            /// scaled by hzs; bfb is its y. The base runs from -0.7 to -2.7 times hzs along hzu and
            /// from -0.35 to -0.6 along hzn. Because the sway is multiplied by u, the root at u = 0
            /// is fixed at hzc + hzs * (-0.7 hzu - 0.35 hzn), and since 0.22u never exceeds 0.35 +
            /// 0.25u the curve stays on the negative-hzn side for u in 0..1. Subtracting bej.clock
            /// * 0.01 makes crests travel toward larger u as the clock rises.
            /// </summary>
            public double bfa(double u)
            {
                return this.hzcx + this.hzux * this.hzs * (-0.7 - u * 2d) + this.hznx * this.hzs * (-1d * (0.35 + u * 0.25) + Math.Sin(u * 5d - bej.clock * 0.01 + 0d) * 0.22 * u);
            }

            /// <summary>
            /// y companion of bfa, built from the same terms with hzcy, hzuy and hzny, so (bfa(u),
            /// bfb(u)) is one point.
            /// </summary>
            public double bfb(double u)
            {
                return this.hzcy + this.hzuy * this.hzs * (-0.7 - u * 2d) + this.hzny * this.hzs * (-1d * (0.35 + u * 0.25) + Math.Sin(u * 5d - bej.clock * 0.01 + 0d) * 0.22 * u);
            }

            /// <summary>
            /// Second, longer curve of the same fan: a rate of 2.7 along hzu and a spread of 0.55
            /// reach (-3.4, -0.9) times hzs at u = 1 before sway, and phase 1.3 puts its wave out
            /// of step with bfa's.
            /// </summary>
            public double bfc(double u)
            {
                return this.hzcx + this.hzux * this.hzs * (-0.7 - u * 2.7) + this.hznx * this.hzs * (-1d * (0.35 + u * 0.55) + Math.Sin(u * 5d - bej.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double bfd(double u)
            {
                return this.hzcy + this.hzuy * this.hzs * (-0.7 - u * 2.7) + this.hzny * this.hzs * (-1d * (0.35 + u * 0.55) + Math.Sin(u * 5d - bej.clock * 0.01 + 1.3) * 0.22 * u);
            }

            /// <summary>
            /// Evaluates the same expression as bfc, and bff the same as bfd, so either pair yields
            /// identical points for the same u and clock.
            /// </summary>
            public double bfe(double u)
            {
                return this.hzcx + this.hzux * this.hzs * (-0.7 - u * 2.7) + this.hznx * this.hzs * (-1d * (0.35 + u * 0.55) + Math.Sin(u * 5d - bej.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double bff(double u)
            {
                return this.hzcy + this.hzuy * this.hzs * (-0.7 - u * 2.7) + this.hzny * this.hzs * (-1d * (0.35 + u * 0.55) + Math.Sin(u * 5d - bej.clock * 0.01 + 1.3) * 0.22 * u);
            }

            /// <summary>
            /// Third and longest curve: at u = 1 its base reaches -4.1 hzs along hzu and -1.2 hzs
            /// along hzn, and its phase 2.6 continues the step of 1.3 from bfa to bfc.
            /// </summary>
            public double bfg(double u)
            {
                return this.hzcx + this.hzux * this.hzs * (-0.7 - u * 3.4) + this.hznx * this.hzs * (-1d * (0.35 + u * 0.85) + Math.Sin(u * 5d - bej.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double bfh(double u)
            {
                return this.hzcy + this.hzuy * this.hzs * (-0.7 - u * 3.4) + this.hzny * this.hzs * (-1d * (0.35 + u * 0.85) + Math.Sin(u * 5d - bej.clock * 0.01 + 2.6) * 0.22 * u);
            }

            /// <summary>
            /// Same expression as bfg; bfj repeats bfh.
            /// </summary>
            public double bfi(double u)
            {
                return this.hzcx + this.hzux * this.hzs * (-0.7 - u * 3.4) + this.hznx * this.hzs * (-1d * (0.35 + u * 0.85) + Math.Sin(u * 5d - bej.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double bfj(double u)
            {
                return this.hzcy + this.hzuy * this.hzs * (-0.7 - u * 3.4) + this.hzny * this.hzs * (-1d * (0.35 + u * 0.85) + Math.Sin(u * 5d - bej.clock * 0.01 + 2.6) * 0.22 * u);
            }

            /// <summary>
            /// Starts ahead of the centre, at +1.35 hzs along hzu and +0.22 hzs along hzn, and
            /// sweeps back to -2.25 hzs along hzu at u = 1. Unlike the fan curves, the sway sits
            /// inside the sign factor, so bfm, which negates the whole term, mirrors this curve
            /// across the hzu axis. Its wave runs at 4.5 per unit of u with clock rate 0.012.
            /// </summary>
            public double bfk(double u)
            {
                return this.hzcx + this.hzux * this.hzs * (1.35 - u * 3.6) + this.hznx * this.hzs * (1d * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - bej.clock * 0.012) * 0.3 * u));
            }

            public double bfl(double u)
            {
                return this.hzcy + this.hzuy * this.hzs * (1.35 - u * 3.6) + this.hzny * this.hzs * (1d * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - bej.clock * 0.012) * 0.3 * u));
            }

            /// <summary>
            /// Mirror of bfk: for the same u and clock the hzu component is equal and the hzn
            /// component has the opposite sign.
            /// </summary>
            public double bfm(double u)
            {
                return this.hzcx + this.hzux * this.hzs * (1.35 - u * 3.6) + this.hznx * this.hzs * (-1d * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - bej.clock * 0.012) * 0.3 * u));
            }

            public double bfn(double u)
            {
                return this.hzcy + this.hzuy * this.hzs * (1.35 - u * 3.6) + this.hzny * this.hzs * (-1d * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - bej.clock * 0.012) * 0.3 * u));
            }
        }

        /// <summary>
        /// jc multiplies hws into both the sideways turn of its span direction and its bend, so +1
        /// and -1 give mirrored spans.
        /// </summary>
        sealed class jb
        {
            public int hws;
        }

        sealed class jc
        {
            /// <summary>
            /// bfo gives the sign hws, bfp the frame, scale hzs, hzf2 and base direction (hwbx,
            /// hwby), and bfr the clock that drives the bend.
            /// </summary>
            public Overlay.jb bfo;
            public Overlay.ja bfp;
            public Overlay.Anchor bfq;
            public Overlay.TickState bfr;
            /// <summary>
            /// Start point of the span curve bfs/bft; bfu and bfv also bow toward it.
            /// </summary>
            public double hwsx;
            public double hwsy;
            /// <summary>
            /// End point of the arm curve bfu/bfv at u = 1.
            /// </summary>
            public double hwwx;
            public double hwwy;
            /// <summary>
            /// Start point of the arm curve bfu/bfv at u = 0.
            /// </summary>
            public double hwax;
            public double hway;
            /// <summary>
            /// Builds a quadratic arc from (hwsx, hwsy). Angle a = 0.64 + 0.32 * hzf2 blends (hwbx,
            /// hwby) with hws times (hznx, hzny) into direction D. Length L = hzs * (3.5 + 2 sin
            /// 2.4 + 0.9) * (0.85 + 0.15 * hzf2), about 5.75 * hzs * (0.85 + 0.15 * hzf2). The
            /// point is start + D * L * u, plus hws times D turned +90 degrees times L * b * u²,
            /// where b = 0.1 + 0.16 sin(clock * 0.006 - 2.4) swings between -0.06 and 0.26, so the
            /// arc curls and briefly bends the other way.
            /// </summary>
            public double bfs(double u)
            {
                return this.hwsx + (this.bfp.hwbx * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * this.bfp.hzf2)) + this.bfp.hznx * this.bfo.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * this.bfp.hzf2))) * (this.bfp.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * this.bfp.hzf2)) * u - (this.bfp.hwby * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * this.bfp.hzf2)) + this.bfp.hzny * this.bfo.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * this.bfp.hzf2))) * this.bfo.hws * (this.bfp.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * this.bfp.hzf2)) * (0.1 + 0.16 * Math.Sin(this.bfr.clock * 0.006 - 2.4)) * u * u;
            }

            /// <summary>
            /// y of bfs; the bend term uses +Dx where bfs uses -Dy, which is what turns D by 90
            /// degrees. Worked: hzf2 = 0, hzs = 10 and u = 1 give L ≈ 48.9 and a bend offset of
            /// about 48.9 * b.
            /// </summary>
            public double bft(double u)
            {
                return this.hwsy + (this.bfp.hwby * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * this.bfp.hzf2)) + this.bfp.hzny * this.bfo.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * this.bfp.hzf2))) * (this.bfp.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * this.bfp.hzf2)) * u + (this.bfp.hwbx * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * this.bfp.hzf2)) + this.bfp.hznx * this.bfo.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * this.bfp.hzf2))) * this.bfo.hws * (this.bfp.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * this.bfp.hzf2)) * (0.1 + 0.16 * Math.Sin(this.bfr.clock * 0.006 - 2.4)) * u * u;
            }

            /// <summary>
            /// Straight line from (hwax, hway) at u = 0 to (hwwx, hwwy) at u = 1, bowed by a
            /// quarter of the offset from that chord's midpoint to the span start hws, with the bow
            /// peaking at u = 0.5. 3.1416 is slightly above pi, so at u = 1 the sine is a tiny
            /// negative number, not exactly zero, and the end lands within a few millionths of the
            /// offset from hww.
            /// </summary>
            public double bfu(double u)
            {
                return this.hwax + (this.hwwx - this.hwax) * u + (this.hwsx - (this.hwax + this.hwwx) * 0.5) * 0.25 * Math.Sin(u * 3.1416);
            }

            /// <summary>
            /// y of bfu, with the same chord and bow built from the y fields.
            /// </summary>
            public double bfv(double u)
            {
                return this.hway + (this.hwwy - this.hway) * u + (this.hwsy - (this.hway + this.hwwy) * 0.5) * 0.25 * Math.Sin(u * 3.1416);
            }
        }

        sealed class jd
        {
            /// <summary>
            /// bfw supplies the arm end (hwwx, hwwy) that sets the bow of both rib curves.
            /// </summary>
            public Overlay.jc bfw;
            public Overlay.jb bfx;
            public Overlay.ja bfy;
            public Overlay.Anchor bfz;
            public Overlay.TickState bga;
            /// <summary>
            /// Rib endpoints: (htx, hty) at u = 0 and (hnx2, hny2) at u = 1.
            /// </summary>
            public double htx;
            public double hty;
            public double hnx2;
            public double hny2;
            /// <summary>
            /// Reference point; the bow is 0.3 times the vector from (hmx, hmy) to bfw's arm end.
            /// </summary>
            public double hmx;
            public double hmy;
            /// <summary>
            /// Linear blend from ht to hn2 plus 0.3 * (hww - hm) * sin(u * 3.1416): the ends stay
            /// put and the middle is pushed 30% of the way from hm to hww. Example: hm = (0, 0) and
            /// hww = (10, 0) shift the midpoint 3 units in x.
            /// </summary>
            public double bgb(double u)
            {
                return this.htx + (this.hnx2 - this.htx) * u + (this.bfw.hwwx - this.hmx) * 0.3 * Math.Sin(u * 3.1416);
            }

            public double bgc(double u)
            {
                return this.hty + (this.hny2 - this.hty) * u + (this.bfw.hwwy - this.hmy) * 0.3 * Math.Sin(u * 3.1416);
            }

            /// <summary>
            /// Same expression as bgb; bge repeats bgc.
            /// </summary>
            public double bgd(double u)
            {
                return this.htx + (this.hnx2 - this.htx) * u + (this.bfw.hwwx - this.hmx) * 0.3 * Math.Sin(u * 3.1416);
            }

            public double bge(double u)
            {
                return this.hty + (this.hny2 - this.hty) * u + (this.bfw.hwwy - this.hmy) * 0.3 * Math.Sin(u * 3.1416);
            }
        }

        sealed class je
        {
            /// <summary>
            /// jf compares hvv with 1; 1 picks one bow direction and every other value the opposite
            /// one.
            /// </summary>
            public int hvv;
        }

        sealed class jf
        {
            public Overlay.je bgf;
            public Overlay.jd bgg;
            /// <summary>
            /// bgi supplies the vein start, its arm end (hwwx, hwwy).
            /// </summary>
            public Overlay.jc bgi;
            public Overlay.jb bgj;
            public Overlay.ja bgl;
            public Overlay.Anchor bgm;
            public Overlay.TickState bgn;
            /// <summary>
            /// Vein end point, reached at u = 1.
            /// </summary>
            public double hvx;
            public double hvy;
            /// <summary>
            /// Runs from bgi's arm end at u = 0 to (hvx, hvy) at u = 1. With chord d = hv - hww and
            /// s = +1 when hvv is 1, else -1, the offset is s * 0.08 * sin(u * 3.1416) * (-dy,
            /// -dx). Example: d = (10, 0) with hvv = 1 moves the midpoint by (0, -0.8); d = (0, 10)
            /// moves it by (-0.8, 0).
            /// </summary>
            public double bgo(double u)
            {
                return this.bgi.hwwx + (this.hvx - this.bgi.hwwx) * u + (this.bgi.hwwy - this.hvy) * 0.08 * Math.Sin(u * 3.1416) * ((this.bgf.hvv == 1) ? 1 : -1);
            }

            /// <summary>
            /// y of bgo; for the same hvv its sign is opposite to bgo's, and it scales the chord's
            /// x difference where bgo scales the y difference.
            /// </summary>
            public double bgp(double u)
            {
                return this.bgi.hwwy + (this.hvy - this.bgi.hwwy) * u + (this.hvx - this.bgi.hwwx) * 0.08 * Math.Sin(u * 3.1416) * ((this.bgf.hvv == 1) ? -1 : 1);
            }
        }

        /// <summary>
        /// Frame for jh and jj: origin (bzmx, bzmy), direction bzu, side bzn and length bzL.
        /// </summary>
        sealed class jg
        {
            public double bzmx;
            public double bzmy;
            public double bzux;
            public double bzuy;
            public double bznx;
            public double bzny;
            /// <summary>
            /// Length unit; jj scales both its forward and sideways terms by it.
            /// </summary>
            public double bzL;
        }

        sealed class jh
        {
            public Overlay.jg bgq;
            public Overlay.ja bgr;
            public Overlay.Anchor bgs;
            public Overlay.TickState bgt;
            /// <summary>
            /// Axis of the loop's length; the loop reaches bzln along it at u = 0.5.
            /// </summary>
            public double bzvx;
            public double bzvy;
            /// <summary>
            /// Side axis; the vector (bzwx, bzwy) and the scalar bzw are separate fields, and both
            /// are multiplied into the width.
            /// </summary>
            public double bzwx;
            public double bzwy;
            public double bzw;
            public double bzln;
            /// <summary>
            /// Phase for both ripple terms; it enters with a minus sign in the length ripple and a
            /// plus sign in the width ripple.
            /// </summary>
            public double bzfl;
            /// <summary>
            /// Closed loop that leaves and returns to (bzmx, bzmy). The length term bzln * (1 -
            /// cos(u * 6.2832)) / 2 grows from 0 to bzln at u = 0.5 and back. The width term bzln *
            /// bzw * sin(u * 6.2832) * sin(u * 3.1416)^0.6 is positive before the midpoint and
            /// negative after, so the two halves lie on opposite sides of bzv. Worked: u = 0.25
            /// gives length 0.5 * bzln and width about 0.81 * bzln * bzw, before ripples of 5%
            /// (about four cycles) and 12% (about three).
            /// </summary>
            public double bgu(double u)
            {
                return this.bgq.bzmx + this.bzvx * (this.bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - this.bzfl))) + this.bzwx * (this.bzln * this.bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0.0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + this.bzfl)));
            }

            /// <summary>
            /// Math.Max(0, ...) keeps Math.Pow's base non-negative: sin(u * 3.1416) dips just below
            /// zero at u = 1, and a negative base with exponent 0.6 would make Math.Pow return NaN.
            /// </summary>
            public double bgv(double u)
            {
                return this.bgq.bzmy + this.bzvy * (this.bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - this.bzfl))) + this.bzwy * (this.bzln * this.bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0.0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + this.bzfl)));
            }

            /// <summary>
            /// Same expression as bgu; bha, bhb and bhc repeat the x/y pair again.
            /// </summary>
            public double bgz(double u)
            {
                return this.bgq.bzmx + this.bzvx * (this.bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - this.bzfl))) + this.bzwx * (this.bzln * this.bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0.0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + this.bzfl)));
            }

            public double bha(double u)
            {
                return this.bgq.bzmy + this.bzvy * (this.bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - this.bzfl))) + this.bzwy * (this.bzln * this.bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0.0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + this.bzfl)));
            }

            public double bhb(double u)
            {
                return this.bgq.bzmx + this.bzvx * (this.bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - this.bzfl))) + this.bzwx * (this.bzln * this.bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0.0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + this.bzfl)));
            }

            public double bhc(double u)
            {
                return this.bgq.bzmy + this.bzvy * (this.bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - this.bzfl))) + this.bzwy * (this.bzln * this.bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0.0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + this.bzfl)));
            }
        }

        /// <summary>
        /// bzt shifts jj's wave phase by 1.7 radians per unit, so neighbouring integer values give
        /// strands whose wiggles are out of step.
        /// </summary>
        sealed class ji
        {
            public int bzt;
        }

        sealed class jj
        {
            public Overlay.ji bhd;
            public Overlay.jg bhe;
            public Overlay.ja bhf;
            public Overlay.Anchor bhg;
            public Overlay.TickState bhh;
            /// <summary>
            /// Sideways slope: the strand drifts bzo * bzL along bzn by u = 1.
            /// </summary>
            public double bzo;
            /// <summary>
            /// Forward rate: the strand grows bzr * bzL along bzu beyond its 0.15 * bzL start.
            /// </summary>
            public double bzr;
            /// <summary>
            /// Straight strand from bzm + 0.15 * bzL * bzu to bzm + bzL * ((0.15 + bzr) * bzu + bzo
            /// * bzn), with a wiggle of amplitude 0.06 * bzL * u that grows from nothing at the
            /// root. Example: bzL = 20, bzr = 1 and bzo = 0.3 put the root 3 units out and the tip
            /// 23 along and 6 to the side, with a wiggle of ±1.2.
            /// </summary>
            public double bhi(double u)
            {
                return this.bhe.bzmx + this.bhe.bzux * this.bhe.bzL * (0.15 + u * this.bzr) + this.bhe.bznx * this.bhe.bzL * (this.bzo * u + 0.06 * Math.Sin(u * 8.0 - this.bhh.clock * 0.035 + this.bhd.bzt * 1.7) * u);
            }

            /// <summary>
            /// y of bhi; the clock term -0.035 makes the wiggle travel toward the tip as bhh.clock
            /// rises.
            /// </summary>
            public double bhj(double u)
            {
                return this.bhe.bzmy + this.bhe.bzuy * this.bhe.bzL * (0.15 + u * this.bzr) + this.bhe.bzny * this.bhe.bzL * (this.bzo * u + 0.06 * Math.Sin(u * 8.0 - this.bhh.clock * 0.035 + this.bhd.bzt * 1.7) * u);
            }
        }

        /// <summary>
        /// Shared time value read on every call by the curves that hold it, so updating this one
        /// object moves all of them together.
        /// </summary>
        sealed class FairyClockState
        {
            public double clock;
        }

        /// <summary>
        /// Point (x0, y0); FairyTailStrand starts its strands here.
        /// </summary>
        sealed class FairyOrigin
        {
            public double x0;
            public double y0;
        }

        sealed class FairyLeftWing
        {
            public Overlay.FairyOrigin Start;
            public Overlay.FairyClockState Clock;
            public double dzux;
            public double dzuy;
            public double dznx;
            public double dzny;
            /// <summary>
            /// Scale for every offset of both wing edges; FairyRightWing reads it through Left.
            /// </summary>
            public double dzbw;
            /// <summary>
            /// Root point of both wing edges.
            /// </summary>
            public double dzx1;
            public double dzy1;
            /// <summary>
            /// Wave phase; the left edge's sway and the right edge's bulge gain both read it.
            /// </summary>
            public double dzph2;
            /// <summary>
            /// Left edge: starts 0.85 * dzbw on the negative-dzn side of (dzx1, dzy1), and at u = 1
            /// reaches 1.75 * dzbw out and 0.7 * dzbw back along dzu. The sway carries a plus sign
            /// against the minus base, so it pulls the edge in by up to 0.25 * dzbw at u = 1.
            /// Worked: dzbw = 10, u = 1 and sin(4 + dzph2) = 1 give 15 out and 7 back.
            /// </summary>
            public double EdgeX(double u)
            {
                return this.dzx1 - this.dznx * this.dzbw * (0.85 + u * 0.9) - this.dzux * this.dzbw * u * 0.7 + this.dznx * Math.Sin(u * 4.0 + this.dzph2) * this.dzbw * 0.25 * u;
            }

            /// <summary>
            /// y of EdgeX; it has no clock term, so this edge changes shape only when dzph2 or the
            /// frame fields change.
            /// </summary>
            public double EdgeY(double u)
            {
                return this.dzy1 - this.dzny * this.dzbw * (0.85 + u * 0.9) - this.dzuy * this.dzbw * u * 0.7 + this.dzny * Math.Sin(u * 4.0 + this.dzph2) * this.dzbw * 0.25 * u;
            }
        }

        /// <summary>
        /// Reads its root, axes, width and phase from Left, so Left must be filled before this wing
        /// is sampled.
        /// </summary>
        sealed class FairyRightWing
        {
            public Overlay.FairyLeftWing Left;
            public Overlay.FairyOrigin Start;
            public Overlay.FairyClockState Clock;
            /// <summary>
            /// Gain for the bulge, scaled by 1 + 0.15 sin(dzph2), and for the backward trail; at 0
            /// the edge collapses to the fixed point 0.8 * dzbw along dzn.
            /// </summary>
            public double dzfl;
            public double EdgeX1(double u)
            {
                // Starts 0.8 * dzbw to the positive-normal side, opposite to FairyLeftWing, and returns to
                // that offset at u = 1 after trailing 1.5 * dzfl * dzbw against dzu. The bulge
                // peaks at u = 0.5.
                return this.Left.dzx1 + this.Left.dznx * this.Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * this.dzfl * (1.0 + 0.15 * Math.Sin(this.Left.dzph2))) - this.Left.dzux * this.Left.dzbw * (u * this.dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * this.dzfl);
            }

            /// <summary>
            /// y of EdgeX1. Worked: dzbw = 10, dzfl = 1 and dzph2 = 0 give 8 along dzn at u = 0; 18
            /// along dzn and 11.5 back at u = 0.5; and 8 along dzn and 15 back at u = 1.
            /// </summary>
            public double EdgeY1(double u)
            {
                return this.Left.dzy1 + this.Left.dzny * this.Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * this.dzfl * (1.0 + 0.15 * Math.Sin(this.Left.dzph2))) - this.Left.dzuy * this.Left.dzbw * (u * this.dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * this.dzfl);
            }

            /// <summary>
            /// Same expression as EdgeX1; EdgeY2 repeats EdgeY1.
            /// </summary>
            public double EdgeX2(double u)
            {
                return this.Left.dzx1 + this.Left.dznx * this.Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * this.dzfl * (1.0 + 0.15 * Math.Sin(this.Left.dzph2))) - this.Left.dzux * this.Left.dzbw * (u * this.dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * this.dzfl);
            }

            public double EdgeY2(double u)
            {
                return this.Left.dzy1 + this.Left.dzny * this.Left.dzbw * (0.8 + Math.Sin(u * 3.1416) * this.dzfl * (1.0 + 0.15 * Math.Sin(this.Left.dzph2))) - this.Left.dzuy * this.Left.dzbw * (u * this.dzfl * 1.5 + Math.Sin(u * 3.1416) * 0.4 * this.dzfl);
            }
        }

        /// <summary>
        /// Direction (tzux, tzuy) and length unit tzs; each strand runs 3.4 * tzs against tzu by u
        /// = 1.
        /// </summary>
        sealed class FairyTailAxis
        {
            public double tzux;
            public double tzuy;
            public double tzs;
        }

        sealed class FairyTailStrand
        {
            public Overlay.FairyTailAxis Axis;
            public Overlay.FairyOrigin Start;
            public Overlay.FairyClockState Clock;
            public int tzk;
            public double TailX1(double u)
            {
                // The sideways direction (-tzuy, tzux) is tzu turned 90 degrees. The integer tzk
                // sets both the fan-out, tzk * tzs at u = 1, and the wave phase. The clock enters
                // with a plus sign, so crests move toward u = 0 as it rises, opposite to the ja
                // and FairyHeadShape fans.
                return this.Start.x0 - this.Axis.tzux * this.Axis.tzs * u * 3.4 - this.Axis.tzuy * this.Axis.tzs * (this.tzk * u * 1.0 + Math.Sin(u * 5.0 + this.Clock.clock * 0.01 + this.tzk) * 0.4 * u);
            }

            /// <summary>
            /// Worked: tzk = -1 and u = 0.5 place the point 1.7 * tzs behind Start along tzu, and
            /// -0.5 * tzs plus a sway of up to 0.2 * tzs sideways.
            /// </summary>
            public double TailY1(double u)
            {
                return this.Start.y0 - this.Axis.tzuy * this.Axis.tzs * u * 3.4 + this.Axis.tzux * this.Axis.tzs * (this.tzk * u * 1.0 + Math.Sin(u * 5.0 + this.Clock.clock * 0.01 + this.tzk) * 0.4 * u);
            }

            /// <summary>
            /// Same expression as TailX1; TailY2 repeats TailY1.
            /// </summary>
            public double TailX2(double u)
            {
                return this.Start.x0 - this.Axis.tzux * this.Axis.tzs * u * 3.4 - this.Axis.tzuy * this.Axis.tzs * (this.tzk * u * 1.0 + Math.Sin(u * 5.0 + this.Clock.clock * 0.01 + this.tzk) * 0.4 * u);
            }

            public double TailY2(double u)
            {
                return this.Start.y0 - this.Axis.tzuy * this.Axis.tzs * u * 3.4 + this.Axis.tzux * this.Axis.tzs * (this.tzk * u * 1.0 + Math.Sin(u * 5.0 + this.Clock.clock * 0.01 + this.tzk) * 0.4 * u);
            }
        }

        /// <summary>
        /// Same frame as ja: centre hzc, axes hzu and hzn, scale hzs.
        /// </summary>
        sealed class FairyHeadShape
        {
            public Overlay.FairyOrigin Start;
            public Overlay.FairyClockState Clock;
            public double hzux;
            public double hzuy;
            public double hznx;
            public double hzny;
            public double hzs;
            /// <summary>
            /// Blend factor that FairyWingPath reads for both its angle and its length.
            /// </summary>
            public double hzf2;
            public double hzcx;
            public double hzcy;
            /// <summary>
            /// Base direction that FairyWingPath turns toward hzn by the angle 0.64 + 0.32 * hzf2.
            /// </summary>
            public double hwbx;
            public double hwby;
            public double PlusFirstX1(double u)
            {
                // The side sign multiplies only the base offset, not the sine. As a result the +1
                // curves (PlusFirstX1 to PlusThirdY2) and the -1 curves (MinusFirstX1 to MinusThirdY2) sway the same way along the
                // normal rather than mirroring. PlusHornX to MinusHornY put the sign on the whole term, so they
                // do mirror.
                return hzcx + hzux * hzs * (-0.7 - u * 2d) + hznx * hzs * (1 * (0.35 + u * 0.25) + Math.Sin(u * 5d - Clock.clock * 0.01 + 0d) * 0.22 * u);
            }

            /// <summary>
            /// Worked: at u = 0 both PlusFirst and MinusFirst start 0.7 * hzs back along hzu, at
            /// +0.35 and -0.35 hzs along hzn respectively.
            /// </summary>
            public double PlusFirstY1(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2d) + hzny * hzs * (1 * (0.35 + u * 0.25) + Math.Sin(u * 5d - Clock.clock * 0.01 + 0d) * 0.22 * u);
            }

            /// <summary>
            /// In every Plus and Minus group here, X2 and Y2 evaluate the same expressions as X1
            /// and Y1.
            /// </summary>
            public double PlusFirstX2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2d) + hznx * hzs * (1 * (0.35 + u * 0.25) + Math.Sin(u * 5d - Clock.clock * 0.01 + 0d) * 0.22 * u);
            }

            public double PlusFirstY2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2d) + hzny * hzs * (1 * (0.35 + u * 0.25) + Math.Sin(u * 5d - Clock.clock * 0.01 + 0d) * 0.22 * u);
            }

            public double PlusSecondX1(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7d) + hznx * hzs * (1 * (0.35 + u * 0.55) + Math.Sin(u * 5d - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double PlusSecondY1(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7d) + hzny * hzs * (1 * (0.35 + u * 0.55) + Math.Sin(u * 5d - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double PlusSecondX2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7d) + hznx * hzs * (1 * (0.35 + u * 0.55) + Math.Sin(u * 5d - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double PlusSecondY2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7d) + hzny * hzs * (1 * (0.35 + u * 0.55) + Math.Sin(u * 5d - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double PlusThirdX1(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4d) + hznx * hzs * (1 * (0.35 + u * 0.85) + Math.Sin(u * 5d - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double PlusThirdY1(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4d) + hzny * hzs * (1 * (0.35 + u * 0.85) + Math.Sin(u * 5d - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double PlusThirdX2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4d) + hznx * hzs * (1 * (0.35 + u * 0.85) + Math.Sin(u * 5d - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double PlusThirdY2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4d) + hzny * hzs * (1 * (0.35 + u * 0.85) + Math.Sin(u * 5d - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }

            /// <summary>
            /// The Minus curves match ja's bfa to bfj term for term, with Clock.clock in place of
            /// bej.clock.
            /// </summary>
            public double MinusFirstX1(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2d) + hznx * hzs * (-1 * (0.35 + u * 0.25) + Math.Sin(u * 5d - Clock.clock * 0.01 + 0d) * 0.22 * u);
            }

            public double MinusFirstY1(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2d) + hzny * hzs * (-1 * (0.35 + u * 0.25) + Math.Sin(u * 5d - Clock.clock * 0.01 + 0d) * 0.22 * u);
            }

            public double MinusFirstX2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2d) + hznx * hzs * (-1 * (0.35 + u * 0.25) + Math.Sin(u * 5d - Clock.clock * 0.01 + 0d) * 0.22 * u);
            }

            public double MinusFirstY2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2d) + hzny * hzs * (-1 * (0.35 + u * 0.25) + Math.Sin(u * 5d - Clock.clock * 0.01 + 0d) * 0.22 * u);
            }

            public double MinusSecondX1(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7d) + hznx * hzs * (-1 * (0.35 + u * 0.55) + Math.Sin(u * 5d - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double MinusSecondY1(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7d) + hzny * hzs * (-1 * (0.35 + u * 0.55) + Math.Sin(u * 5d - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double MinusSecondX2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 2.7d) + hznx * hzs * (-1 * (0.35 + u * 0.55) + Math.Sin(u * 5d - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double MinusSecondY2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 2.7d) + hzny * hzs * (-1 * (0.35 + u * 0.55) + Math.Sin(u * 5d - Clock.clock * 0.01 + 1.3) * 0.22 * u);
            }

            public double MinusThirdX1(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4d) + hznx * hzs * (-1 * (0.35 + u * 0.85) + Math.Sin(u * 5d - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double MinusThirdY1(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4d) + hzny * hzs * (-1 * (0.35 + u * 0.85) + Math.Sin(u * 5d - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double MinusThirdX2(double u)
            {
                return hzcx + hzux * hzs * (-0.7 - u * 3.4d) + hznx * hzs * (-1 * (0.35 + u * 0.85) + Math.Sin(u * 5d - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }

            public double MinusThirdY2(double u)
            {
                return hzcy + hzuy * hzs * (-0.7 - u * 3.4d) + hzny * hzs * (-1 * (0.35 + u * 0.85) + Math.Sin(u * 5d - Clock.clock * 0.01 + 2.6) * 0.22 * u);
            }

            /// <summary>
            /// Matches ja.bfk; MinusHornX matches bfm.
            /// </summary>
            public double PlusHornX(double u)
            {
                return hzcx + hzux * hzs * (1.35 - u * 3.6d) + hznx * hzs * (1 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Clock.clock * 0.012) * 0.3 * u));
            }

            public double PlusHornY(double u)
            {
                return hzcy + hzuy * hzs * (1.35 - u * 3.6d) + hzny * hzs * (1 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Clock.clock * 0.012) * 0.3 * u));
            }

            public double MinusHornX(double u)
            {
                return hzcx + hzux * hzs * (1.35 - u * 3.6d) + hznx * hzs * (-1 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Clock.clock * 0.012) * 0.3 * u));
            }

            public double MinusHornY(double u)
            {
                return hzcy + hzuy * hzs * (1.35 - u * 3.6d) + hzny * hzs * (-1 * (0.22 + u * 0.9 + Math.Sin(u * 4.5 - Clock.clock * 0.012) * 0.3 * u));
            }
        }

        /// <summary>
        /// hws plays the role of jb.hws in the wing span formulas.
        /// </summary>
        sealed class FairyWingSide
        {
            public int hws;
        }

        sealed class FairyWingPath
        {
            public Overlay.FairyWingSide Side;
            public Overlay.FairyHeadShape Head;
            public Overlay.FairyOrigin Start;
            public Overlay.FairyClockState Clock;
            public double hwsx;
            public double hwsy;
            public double hwwx;
            public double hwwy;
            public double hwax;
            public double hway;
            public double SpanX(double u)
            {
                // Same formula as jc.bfs, built on FairyHeadShape, FairyWingSide and FairyClockState.
                return hwsx + (Head.hwbx * Math.Cos(0.12 + 1 * (0.52 + 0.32 * Head.hzf2)) + Head.hznx * Side.hws * Math.Sin(0.12 + 1 * (0.52 + 0.32 * Head.hzf2))) * (Head.hzs * (3.5 + 2 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * (u) - (Head.hwby * Math.Cos(0.12 + 1 * (0.52 + 0.32 * Head.hzf2)) + Head.hzny * Side.hws * Math.Sin(0.12 + 1 * (0.52 + 0.32 * Head.hzf2))) * Side.hws * (Head.hzs * (3.5 + 2 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * (0.1 + 0.16 * Math.Sin(Clock.clock * 0.006 - 2.4)) * (u * u);
            }

            /// <summary>
            /// y of SpanX; as in jc.bft, the bend term turns the span direction by +90 degrees,
            /// times Side.hws.
            /// </summary>
            public double SpanY(double u)
            {
                return hwsy + (Head.hwby * Math.Cos(0.12 + 1 * (0.52 + 0.32 * Head.hzf2)) + Head.hzny * Side.hws * Math.Sin(0.12 + 1 * (0.52 + 0.32 * Head.hzf2))) * (Head.hzs * (3.5 + 2 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * (u) + (Head.hwbx * Math.Cos(0.12 + 1 * (0.52 + 0.32 * Head.hzf2)) + Head.hznx * Side.hws * Math.Sin(0.12 + 1 * (0.52 + 0.32 * Head.hzf2))) * Side.hws * (Head.hzs * (3.5 + 2 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * Head.hzf2)) * (0.1 + 0.16 * Math.Sin(Clock.clock * 0.006 - 2.4)) * (u * u);
            }

            /// <summary>
            /// Same as jc.bfu: an arm from hwa to hww, bowed a quarter of the way from the chord
            /// midpoint toward hws. Example: hwa = (0, 0), hww = (10, 0) and hws = (5, 8) give (5,
            /// 2) at u = 0.5.
            /// </summary>
            public double ArmX(double u)
            {
                return hwax + (hwwx - hwax) * (u) + (hwsx - (hwax + hwwx) * 0.5) * 0.25 * Math.Sin(u * 3.1416);
            }

            public double ArmY(double u)
            {
                return hway + (hwwy - hway) * (u) + (hwsy - (hway + hwwy) * 0.5) * 0.25 * Math.Sin(u * 3.1416);
            }
        }

        /// <summary>
        /// Same curves as jd, taking the bow from Wing's arm end.
        /// </summary>
        sealed class FairyWingRib
        {
            public Overlay.FairyWingPath Wing;
            public Overlay.FairyWingSide Side;
            public Overlay.FairyHeadShape Head;
            public Overlay.FairyOrigin Start;
            public Overlay.FairyClockState Clock;
            public double htx;
            public double hty;
            public double hnx2;
            public double hny2;
            public double hmx;
            public double hmy;
            /// <summary>
            /// Example: ht = (0, 0), hn2 = (10, 0), hm = (0, 0) and Wing.hww = (0, 10) put the
            /// midpoint at (5, 3).
            /// </summary>
            public double RibX1(double u)
            {
                return htx + (hnx2 - htx) * (u) + (Wing.hwwx - hmx) * 0.3 * Math.Sin(u * 3.1416);
            }

            public double RibY1(double u)
            {
                return hty + (hny2 - hty) * (u) + (Wing.hwwy - hmy) * 0.3 * Math.Sin(u * 3.1416);
            }

            /// <summary>
            /// Same expression as RibX1; RibY2 repeats RibY1.
            /// </summary>
            public double RibX2(double u)
            {
                return htx + (hnx2 - htx) * (u) + (Wing.hwwx - hmx) * 0.3 * Math.Sin(u * 3.1416);
            }

            public double RibY2(double u)
            {
                return hty + (hny2 - hty) * (u) + (Wing.hwwy - hmy) * 0.3 * Math.Sin(u * 3.1416);
            }
        }

        /// <summary>
        /// As with je, only hvv == 1 gives the positive x bow.
        /// </summary>
        sealed class FairyVeinSide
        {
            public int hvv;
        }

        sealed class FairyVeinPath
        {
            public Overlay.FairyVeinSide Sign;
            public Overlay.FairyWingRib Rib;
            public Overlay.FairyWingPath Wing;
            public Overlay.FairyWingSide Side;
            public Overlay.FairyHeadShape Head;
            public Overlay.FairyOrigin Start;
            public Overlay.FairyClockState Clock;
            public double hvx;
            public double hvy;
            public double VeinX(double u)
            {
                // Same bow as jf.bgo, with the sign chosen by Sign.hvv.
                return Wing.hwwx + (hvx - Wing.hwwx) * (u) + (Wing.hwwy - hvy) * 0.08 * Math.Sin(u * 3.1416) * ((Sign.hvv == 1) ? 1 : -1);
            }

            /// <summary>
            /// The vein runs from Wing.hww to (hvx, hvy); the y offset scales the chord's x
            /// difference, with the sign opposite to VeinX's.
            /// </summary>
            public double VeinY(double u)
            {
                return Wing.hwwy + (hvy - Wing.hwwy) * (u) + (hvx - Wing.hwwx) * 0.08 * Math.Sin(u * 3.1416) * ((Sign.hvv == 1) ? -1 : 1);
            }
        }

        /// <summary>
        /// Same layout as jg; FairyRayPath reads origin bzm, direction bzu, side bzn and length
        /// bzL.
        /// </summary>
        sealed class FairyRayFrame
        {
            public double bzmx;
            public double bzmy;
            public double bzux;
            public double bzuy;
            public double bznx;
            public double bzny;
            public double bzL;
        }

        sealed partial class FairyRayPath
        {
            /// <summary>
            /// RayX takes origin, direction, side and length from Frame and sway width from
            /// Head.hzs; with clock rate 0.03, the crests move toward the tip as Clock.clock rises.
            /// </summary>
            public Overlay.FairyRayFrame Frame;
            public Overlay.FairyHeadShape Head;
            public Overlay.FairyOrigin Start;
            public Overlay.FairyClockState Clock;
            public int bzh;
            public double RayX(double u)
            {
                // Adding bzh * 3.1416 flips the sine for odd bzh, so odd and even strands sway as
                // mirror images. Math.Min(1, u * 6) ramps the sway from zero to full by u ≈ 0.167,
                // which keeps the root on (bzmx, bzmy). Sway width follows Head.hzs, not bzL, so a
                // longer strand does not sway wider.
                return Frame.bzmx + Frame.bzux * Frame.bzL * u + Frame.bznx * Head.hzs * 0.42 * Math.Sin(u * 16.0 - Clock.clock * 0.03 + bzh * 3.1416) * Math.Min(1.0, u * 6.0);
            }
        }
    }
}
