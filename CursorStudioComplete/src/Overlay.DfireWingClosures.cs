using System;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    sealed partial class Overlay : Form
    {
        // Closures of DrawTrailList_17 (Overlay.DfireTrail.cs) past the head: wing, petal, vein and breath.
        // Its clock, origin, band, flare, flame, tail, head and wing side are the Body/Flare/Flame/
        // Tail/Hair classes of Overlay.DfireAndSacredCurves.cs, and its vein side, breath frame and wisp index are
        // VeinSide, SegmentFrame and StrandIndex of Overlay.DshadowClosures.cs. The formulas are those of the
        // Overlay.DshadowClosures.cs classes named in each summary.

        /// <summary>
        /// Wing of the jewel head in DrawTrailList_17. Same formulas as WingPath: apf/apg run the
        /// membrane edge from (hwsx, hwsy) along finger tt = 1, aph/api the arm from hwa to hww.
        /// </summary>
        private sealed class fu
        {
            public HairStep apb;
            public HairCurves apc;
            public BodyOrigin apd;
            public BodyClock ape;
            public double hwsx, hwsy, hwwx, hwwy, hwax, hway;
            public double apf(double u) {
                return hwsx + (apc.hwbx * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * apc.hzf2)) + apc.hznx * apb.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * apc.hzf2))) * (apc.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * apc.hzf2)) * u - (apc.hwby * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * apc.hzf2)) + apc.hzny * apb.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * apc.hzf2))) * apb.hws * (apc.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * apc.hzf2)) * (0.1 + 0.16 * Math.Sin(ape.clock * 0.006 - 2.4)) * u * u;
            }
            public double apg(double u) {
                return hwsy + (apc.hwby * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * apc.hzf2)) + apc.hzny * apb.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * apc.hzf2))) * (apc.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * apc.hzf2)) * u + (apc.hwbx * Math.Cos(0.12 + 1.0 * (0.52 + 0.32 * apc.hzf2)) + apc.hznx * apb.hws * Math.Sin(0.12 + 1.0 * (0.52 + 0.32 * apc.hzf2))) * apb.hws * (apc.hzs * (3.5 + 2.0 * Math.Sin(2.4) + 0.9) * (0.85 + 0.15 * apc.hzf2)) * (0.1 + 0.16 * Math.Sin(ape.clock * 0.006 - 2.4)) * u * u;
            }
            public double aph(double u) {
                return hwax + (hwwx - hwax) * u + (hwsx - (hwax + hwwx) * 0.5) * 0.25 * Math.Sin(u * 3.1416);
            }
            public double api(double u) {
                return hway + (hwwy - hway) * u + (hwsy - (hway + hwwy) * 0.5) * 0.25 * Math.Sin(u * 3.1416);
            }
        }

        /// <summary>
        /// Petal edge of a wing, as WingRib: from (htx, hty) to (hnx2, hny2), bowed by 30% of the
        /// offset from (hmx, hmy) to apj.hww.
        /// </summary>
        private sealed class fv
        {
            public fu apj;
            public HairStep apk;
            public HairCurves apl;
            public BodyOrigin apm;
            public BodyClock apn;
            public double htx, hty, hnx2, hny2, hmx, hmy;
            public double apo(double u) {
                return htx + (hnx2 - htx) * u + (apj.hwwx - hmx) * 0.3 * Math.Sin(u * 3.1416);
            }
            public double app(double u) {
                return hty + (hny2 - hty) * u + (apj.hwwy - hmy) * 0.3 * Math.Sin(u * 3.1416);
            }
            public double apq(double u) {
                return htx + (hnx2 - htx) * u + (apj.hwwx - hmx) * 0.3 * Math.Sin(u * 3.1416);
            }
            public double apr(double u) {
                return hty + (hny2 - hty) * u + (apj.hwwy - hmy) * 0.3 * Math.Sin(u * 3.1416);
            }
        }

        /// <summary>
        /// Petal vein, as VeinPath: from apu.hww to (hvx, hvy), bowed 8% of the chord; aps.hvv == 1
        /// bends one way, any other value the other.
        /// </summary>
        private sealed class fz
        {
            public VeinSide aps;
            public fv apt;
            public fu apu;
            public HairStep apv;
            public HairCurves apw;
            public BodyOrigin apx;
            public BodyClock apy;
            public double hvx, hvy;
            public double apz(double u) {
                return apu.hwwx + (hvx - apu.hwwx) * u + (apu.hwwy - hvy) * 0.08 * Math.Sin(u * 3.1416) * (aps.hvv == 1 ? 1 : -1);
            }
            public double aqa(double u) {
                return apu.hwwy + (hvy - apu.hwwy) * u + (hvx - apu.hwwx) * 0.08 * Math.Sin(u * 3.1416) * (aps.hvv == 1 ? -1 : 1);
            }
        }

        /// <summary>
        /// Flame tongue of the breath, as LoopPath: a closed loop out of aqb.bzm and back. The three
        /// x/y pairs are the same curve.
        /// </summary>
        private sealed class gb
        {
            public SegmentFrame aqb;
            public HairCurves aqc;
            public BodyOrigin aqd;
            public BodyClock aqe;
            public double bzvx, bzvy, bzwx, bzwy, bzw, bzln, bzfl;
            public double aqf(double u) {
                return aqb.bzmx + bzvx * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwx * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            public double aqg(double u) {
                return aqb.bzmy + bzvy * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwy * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            public double aqh(double u) {
                return aqb.bzmx + bzvx * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwx * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            public double aqi(double u) {
                return aqb.bzmy + bzvy * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwy * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            public double aqj(double u) {
                return aqb.bzmx + bzvx * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwx * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
            public double aqk(double u) {
                return aqb.bzmy + bzvy * (bzln * (1.0 - Math.Cos(u * 6.2832)) * 0.5 * (1.0 + 0.05 * Math.Sin(u * 25.13 - bzfl))) + bzwy * (bzln * bzw * Math.Sin(u * 6.2832) * Math.Pow(Math.Max(0, Math.Sin(u * 3.1416)), 0.6) * (1.0 + 0.12 * Math.Sin(u * 18.85 + bzfl)));
            }
        }

        /// <summary>
        /// Wisp of the breath, as StrandPath: from 0.15·bzL out of aqm.bzm to (0.15 + bzr)·bzL, with
        /// a sway that grows with u and is phased by aql.bzt.
        /// </summary>
        private sealed class gd
        {
            public StrandIndex aql;
            public SegmentFrame aqm;
            public HairCurves aqn;
            public BodyOrigin aqo;
            public BodyClock aqp;
            public double bzo, bzr;
            public double aqq(double u) {
                return aqm.bzmx + aqm.bzux * aqm.bzL * (0.15 + u * bzr) + aqm.bznx * aqm.bzL * (bzo * u + 0.06 * Math.Sin(u * 8 - aqp.clock * 0.035 + aql.bzt * 1.7) * u);
            }
            public double aqr(double u) {
                return aqm.bzmy + aqm.bzuy * aqm.bzL * (0.15 + u * bzr) + aqm.bzny * aqm.bzL * (bzo * u + 0.06 * Math.Sin(u * 8 - aqp.clock * 0.035 + aql.bzt * 1.7) * u);
            }
        }
    }
}
