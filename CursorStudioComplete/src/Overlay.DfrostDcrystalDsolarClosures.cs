using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        private sealed partial class SolarWingPath { public double SpanX(double u) { return hwsx + (Head.hwbx*Math.Cos(0.12+1*(0.52+0.32*Head.hzf2))+Head.hznx*Side.hws*Math.Sin(0.12+1*(0.52+0.32*Head.hzf2)))*(Head.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*Head.hzf2))*u - (Head.hwby*Math.Cos(0.12+1*(0.52+0.32*Head.hzf2))+Head.hzny*Side.hws*Math.Sin(0.12+1*(0.52+0.32*Head.hzf2)))*Side.hws*(Head.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*Head.hzf2))*(0.1+0.16*Math.Sin(Clock.clock*0.006-2.4))*u*u; } public double SpanY(double u) { return hwsy + (Head.hwby*Math.Cos(0.12+1*(0.52+0.32*Head.hzf2))+Head.hzny*Side.hws*Math.Sin(0.12+1*(0.52+0.32*Head.hzf2)))*(Head.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*Head.hzf2))*u + (Head.hwbx*Math.Cos(0.12+1*(0.52+0.32*Head.hzf2))+Head.hznx*Side.hws*Math.Sin(0.12+1*(0.52+0.32*Head.hzf2)))*Side.hws*(Head.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*Head.hzf2))*(0.1+0.16*Math.Sin(Clock.clock*0.006-2.4))*u*u; } public double ArmX(double u) { return hwax + (hwwx-hwax)*u + (hwsx-(hwax+hwwx)*0.5)*0.25*Math.Sin(u*3.1416); } public double ArmY(double u) { return hway + (hwwy-hway)*u + (hwsy-(hway+hwwy)*0.5)*0.25*Math.Sin(u*3.1416); } }
        /// <summary>
        /// From (htx, hty) at u = 0 to (hnx2, hny2) at u = 1, bowed at u = 0.5 by 0.3 of the offset
        /// from (hmx, hmy) to Wing.hww. Wing is read on every call, so the bow follows its current
        /// values.
        /// </summary>
        private sealed class SolarWingRib { public Overlay.SolarWingPath Wing; public Overlay.SharedWingSide Side; public Overlay.SharedHeadShape Head; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double htx, hty, hnx2, hny2, hmx, hmy; public double RibX1(double u) { return htx + (hnx2-htx)*u + (Wing.hwwx-hmx)*0.3*Math.Sin(u*3.1416); } public double RibY1(double u) { return hty + (hny2-hty)*u + (Wing.hwwy-hmy)*0.3*Math.Sin(u*3.1416); } public double RibX2(double u) { return htx + (hnx2-htx)*u + (Wing.hwwx-hmx)*0.3*Math.Sin(u*3.1416); } public double RibY2(double u) { return hty + (hny2-hty)*u + (Wing.hwwy-hmy)*0.3*Math.Sin(u*3.1416); } }
        private sealed class SolarVeinSide { public int hvv; }
        /// <summary>
        /// Chord from Wing.hww to (hvx, hvy), bowed by 8% of the chord's components and flat at both
        /// ends. Sign.hvv == 1 bows one way, and any other value bows the other way. Example: chord
        /// (0,0) to (100,0) with hvv = 1 gives (50, -8) at u = 0.5; hvv = 0 gives (50, 8).
        /// </summary>
        private sealed class SolarVeinPath { public Overlay.SolarVeinSide Sign; public Overlay.SolarWingRib Rib; public Overlay.SolarWingPath Wing; public Overlay.SharedWingSide Side; public Overlay.SharedHeadShape Head; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double hvx, hvy; public double VeinX(double u) { return Wing.hwwx + (hvx-Wing.hwwx)*u + (Wing.hwwy-hvy)*0.08*Math.Sin(u*3.1416)*(Sign.hvv==1?1:-1); } public double VeinY(double u) { return Wing.hwwy + (hvy-Wing.hwwy)*u + (hvx-Wing.hwwx)*0.08*Math.Sin(u*3.1416)*(Sign.hvv==1?-1:1); } }
        private sealed class SolarSegmentFrame { public double bzmx, bzmy, bzux, bzuy, bznx, bzny, bzL; }
        /// <summary>
        /// Each x/y pair traces a closed loop from Frame.bzm back to it. The bzv term is bzln*(1-cos
        /// 2πu)/2: it is 0 at both ends and bzln at u = 0.5. The bzw term swings to one side, then
        /// the other; at u = 0.25 its factor is bzln*bzw*0.812, since 0.7071^0.6 ≈ 0.812.
        /// Math.Max(0, ...) keeps Pow off a negative base, which would give NaN. 3.1416 is a little
        /// above pi, so Math.Sin(u*3.1416) is already just below zero at u = 1. All three pairs
        /// share one formula.
        /// </summary>
        private sealed class SolarLoopPath { public Overlay.SolarSegmentFrame Frame; public Overlay.SharedHeadShape Head; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double bzvx, bzvy, bzwx, bzwy, bzw, bzln, bzfl; public double LoopX1(double u) { return Frame.bzmx+bzvx*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwx*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } public double LoopY1(double u) { return Frame.bzmy+bzvy*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwy*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } public double LoopX2(double u) { return Frame.bzmx+bzvx*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwx*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } public double LoopY2(double u) { return Frame.bzmy+bzvy*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwy*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } public double LoopX3(double u) { return Frame.bzmx+bzvx*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwx*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } public double LoopY3(double u) { return Frame.bzmy+bzvy*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwy*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } }
        private sealed class SolarStrandIndex { public int bzt; }
        /// <summary>
        /// The stroke starts 0.15*bzL out from Frame.bzm, not at it; with bzr = 1 it ends at
        /// 1.15*bzL. The sway grows from zero with u, and Index.bzt*1.7 shifts its phase so strokes
        /// with different bzt move out of step.
        /// </summary>
        private sealed class SolarStrandPath { public Overlay.SolarStrandIndex Index; public Overlay.SolarSegmentFrame Frame; public Overlay.SharedHeadShape Head; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double bzo, bzr; public double StrandX(double u) { return Frame.bzmx+Frame.bzux*Frame.bzL*(0.15+u*bzr)+Frame.bznx*Frame.bzL*(bzo*u+0.06*Math.Sin(u*8-Clock.clock*0.035+Index.bzt*1.7)*u); } public double StrandY(double u) { return Frame.bzmy+Frame.bzuy*Frame.bzL*(0.15+u*bzr)+Frame.bzny*Frame.bzL*(bzo*u+0.06*Math.Sin(u*8-Clock.clock*0.035+Index.bzt*1.7)*u); } }
        private sealed class SharedClockState { public double clock; }
        private sealed class SharedOrigin { public double x0, y0; }
        /// <summary>
        /// Runs from 0.85*dzbw to 1.75*dzbw out along -dzn while drifting 0.7*dzbw back along dzu.
        /// The wave is phased by dzph2 alone, not by the clock.
        /// </summary>
        private sealed class SharedLeftWing { public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double dzux, dzuy, dznx, dzny, dzbw, dzx1, dzy1, dzph2; public double EdgeX(double u) { return dzx1-dznx*dzbw*(0.85+u*0.9)-dzux*dzbw*u*0.7+dznx*Math.Sin(u*4+dzph2)*dzbw*0.25*u; } public double EdgeY(double u) { return dzy1-dzny*dzbw*(0.85+u*0.9)-dzuy*dzbw*u*0.7+dzny*Math.Sin(u*4+dzph2)*dzbw*0.25*u; } }
        /// <summary>
        /// Starts 0.8*dzbw along +dzn from (dzx1, dzy1), the side opposite SharedLeftWing's start at -0.85.
        /// dzfl scales both the bulge and the backward reach; dzfl = 0 collapses the stroke to one
        /// point.
        /// </summary>
        private sealed class SharedRightWing { public Overlay.SharedLeftWing Left; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double dzfl; public double EdgeX1(double u) { return Left.dzx1+Left.dznx*Left.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(Left.dzph2)))-Left.dzux*Left.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double EdgeY1(double u) { return Left.dzy1+Left.dzny*Left.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(Left.dzph2)))-Left.dzuy*Left.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double EdgeX2(double u) { return Left.dzx1+Left.dznx*Left.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(Left.dzph2)))-Left.dzux*Left.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double EdgeY2(double u) { return Left.dzy1+Left.dzny*Left.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(Left.dzph2)))-Left.dzuy*Left.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } }
        private sealed class SharedTailAxis { public double tzux, tzuy, tzs; }
        /// <summary>
        /// The side term uses (-tzuy, tzux), which is tzu turned a quarter turn. The sign of tzk
        /// picks the side, and tzk also shifts the wave phase. Example: tzs = 10, tzk = 1 and u = 1
        /// land 34 back along tzu and 10 to the side, plus up to 4 of wave. TailX2/TailY2 repeat TailX1/TailY1.
        /// </summary>
        private sealed class SharedTailStrand { public Overlay.SharedTailAxis Axis; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public int tzk; public double TailX1(double u) { return Start.x0-Axis.tzux*Axis.tzs*u*3.4-Axis.tzuy*Axis.tzs*(tzk*u*1+Math.Sin(u*5+Clock.clock*0.01+tzk)*0.4*u); } public double TailY1(double u) { return Start.y0-Axis.tzuy*Axis.tzs*u*3.4+Axis.tzux*Axis.tzs*(tzk*u*1+Math.Sin(u*5+Clock.clock*0.01+tzk)*0.4*u); } public double TailX2(double u) { return Start.x0-Axis.tzux*Axis.tzs*u*3.4-Axis.tzuy*Axis.tzs*(tzk*u*1+Math.Sin(u*5+Clock.clock*0.01+tzk)*0.4*u); } public double TailY2(double u) { return Start.y0-Axis.tzuy*Axis.tzs*u*3.4+Axis.tzux*Axis.tzs*(tzk*u*1+Math.Sin(u*5+Clock.clock*0.01+tzk)*0.4*u); } }
        /// <summary>
        /// Six strands, mirrored across hzn by the ±1 factor. Each side has three, with reach 2,
        /// 2.7 and 3.4, spread 0.25, 0.55 and 0.85, and wave phase 0, 1.3 and 2.6; each x/y pair is
        /// written twice. At u = 0 all six start from hzc, 0.7*hzs back along hzu and ±0.35*hzs
        /// along hzn. PlusHornX..MinusHornY start 1.35*hzs ahead and end 2.25*hzs behind.
        /// </summary>
        private sealed class SharedHeadShape { public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double hzux, hzuy, hznx, hzny, hzs, hzf2, hzcx, hzcy, hwbx, hwby; public double PlusFirstX1(double u) { return hzcx+hzux*hzs*(-0.7-u*2)+hznx*hzs*(1*(0.35+u*0.25)+Math.Sin(u*5-Clock.clock*0.01+0)*0.22*u); } public double PlusFirstY1(double u) { return hzcy+hzuy*hzs*(-0.7-u*2)+hzny*hzs*(1*(0.35+u*0.25)+Math.Sin(u*5-Clock.clock*0.01+0)*0.22*u); } public double PlusFirstX2(double u) { return hzcx+hzux*hzs*(-0.7-u*2)+hznx*hzs*(1*(0.35+u*0.25)+Math.Sin(u*5-Clock.clock*0.01+0)*0.22*u); } public double PlusFirstY2(double u) { return hzcy+hzuy*hzs*(-0.7-u*2)+hzny*hzs*(1*(0.35+u*0.25)+Math.Sin(u*5-Clock.clock*0.01+0)*0.22*u); } public double PlusSecondX1(double u) { return hzcx+hzux*hzs*(-0.7-u*2.7)+hznx*hzs*(1*(0.35+u*0.55)+Math.Sin(u*5-Clock.clock*0.01+1.3)*0.22*u); } public double PlusSecondY1(double u) { return hzcy+hzuy*hzs*(-0.7-u*2.7)+hzny*hzs*(1*(0.35+u*0.55)+Math.Sin(u*5-Clock.clock*0.01+1.3)*0.22*u); } public double PlusSecondX2(double u) { return hzcx+hzux*hzs*(-0.7-u*2.7)+hznx*hzs*(1*(0.35+u*0.55)+Math.Sin(u*5-Clock.clock*0.01+1.3)*0.22*u); } public double PlusSecondY2(double u) { return hzcy+hzuy*hzs*(-0.7-u*2.7)+hzny*hzs*(1*(0.35+u*0.55)+Math.Sin(u*5-Clock.clock*0.01+1.3)*0.22*u); } public double PlusThirdX1(double u) { return hzcx+hzux*hzs*(-0.7-u*3.4)+hznx*hzs*(1*(0.35+u*0.85)+Math.Sin(u*5-Clock.clock*0.01+2.6)*0.22*u); } public double PlusThirdY1(double u) { return hzcy+hzuy*hzs*(-0.7-u*3.4)+hzny*hzs*(1*(0.35+u*0.85)+Math.Sin(u*5-Clock.clock*0.01+2.6)*0.22*u); } public double PlusThirdX2(double u) { return hzcx+hzux*hzs*(-0.7-u*3.4)+hznx*hzs*(1*(0.35+u*0.85)+Math.Sin(u*5-Clock.clock*0.01+2.6)*0.22*u); } public double PlusThirdY2(double u) { return hzcy+hzuy*hzs*(-0.7-u*3.4)+hzny*hzs*(1*(0.35+u*0.85)+Math.Sin(u*5-Clock.clock*0.01+2.6)*0.22*u); } public double MinusFirstX1(double u) { return hzcx+hzux*hzs*(-0.7-u*2)+hznx*hzs*(-1*(0.35+u*0.25)+Math.Sin(u*5-Clock.clock*0.01+0)*0.22*u); } public double MinusFirstY1(double u) { return hzcy+hzuy*hzs*(-0.7-u*2)+hzny*hzs*(-1*(0.35+u*0.25)+Math.Sin(u*5-Clock.clock*0.01+0)*0.22*u); } public double MinusFirstX2(double u) { return hzcx+hzux*hzs*(-0.7-u*2)+hznx*hzs*(-1*(0.35+u*0.25)+Math.Sin(u*5-Clock.clock*0.01+0)*0.22*u); } public double MinusFirstY2(double u) { return hzcy+hzuy*hzs*(-0.7-u*2)+hzny*hzs*(-1*(0.35+u*0.25)+Math.Sin(u*5-Clock.clock*0.01+0)*0.22*u); } public double MinusSecondX1(double u) { return hzcx+hzux*hzs*(-0.7-u*2.7)+hznx*hzs*(-1*(0.35+u*0.55)+Math.Sin(u*5-Clock.clock*0.01+1.3)*0.22*u); } public double MinusSecondY1(double u) { return hzcy+hzuy*hzs*(-0.7-u*2.7)+hzny*hzs*(-1*(0.35+u*0.55)+Math.Sin(u*5-Clock.clock*0.01+1.3)*0.22*u); } public double MinusSecondX2(double u) { return hzcx+hzux*hzs*(-0.7-u*2.7)+hznx*hzs*(-1*(0.35+u*0.55)+Math.Sin(u*5-Clock.clock*0.01+1.3)*0.22*u); } public double MinusSecondY2(double u) { return hzcy+hzuy*hzs*(-0.7-u*2.7)+hzny*hzs*(-1*(0.35+u*0.55)+Math.Sin(u*5-Clock.clock*0.01+1.3)*0.22*u); } public double MinusThirdX1(double u) { return hzcx+hzux*hzs*(-0.7-u*3.4)+hznx*hzs*(-1*(0.35+u*0.85)+Math.Sin(u*5-Clock.clock*0.01+2.6)*0.22*u); } public double MinusThirdY1(double u) { return hzcy+hzuy*hzs*(-0.7-u*3.4)+hzny*hzs*(-1*(0.35+u*0.85)+Math.Sin(u*5-Clock.clock*0.01+2.6)*0.22*u); } public double MinusThirdX2(double u) { return hzcx+hzux*hzs*(-0.7-u*3.4)+hznx*hzs*(-1*(0.35+u*0.85)+Math.Sin(u*5-Clock.clock*0.01+2.6)*0.22*u); } public double MinusThirdY2(double u) { return hzcy+hzuy*hzs*(-0.7-u*3.4)+hzny*hzs*(-1*(0.35+u*0.85)+Math.Sin(u*5-Clock.clock*0.01+2.6)*0.22*u); } public double PlusHornX(double u) { return hzcx+hzux*hzs*(1.35-u*3.6)+hznx*hzs*(1*(0.22+u*0.9+Math.Sin(u*4.5-Clock.clock*0.012)*0.3*u)); } public double PlusHornY(double u) { return hzcy+hzuy*hzs*(1.35-u*3.6)+hzny*hzs*(1*(0.22+u*0.9+Math.Sin(u*4.5-Clock.clock*0.012)*0.3*u)); } public double MinusHornX(double u) { return hzcx+hzux*hzs*(1.35-u*3.6)+hznx*hzs*(-1*(0.22+u*0.9+Math.Sin(u*4.5-Clock.clock*0.012)*0.3*u)); } public double MinusHornY(double u) { return hzcy+hzuy*hzs*(1.35-u*3.6)+hzny*hzs*(-1*(0.22+u*0.9+Math.Sin(u*4.5-Clock.clock*0.012)*0.3*u)); } }
        private sealed class SharedWingSide { public int hws; }
        /// <summary>
        /// SpanX/SpanY start at (hwsx, hwsy) and run along a mix of Head.hwb and Head.hzn at angle 0.64 +
        /// 0.32*hzf2 radians, with Side.hws scaling the hzn part. The length is hzs*5.751*(0.85 +
        /// 0.15*hzf2), since 2*sin(2.4) ≈ 1.351; hzf2 = 0 gives 4.888*hzs. The u² term curls
        /// sideways. Its factor 0.1 + 0.16*sin(clock*0.006 - 2.4) runs from -0.06 to 0.26, so the
        /// curl reverses for part of each cycle of about 1047 clock units. ArmX/ArmY run from hwa to
        /// hww and bulge by a quarter of the offset from their midpoint to hws.
        /// </summary>
        private sealed class SharedWingPath { public Overlay.SharedWingSide Side; public Overlay.SharedHeadShape Head; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double hwsx, hwsy, hwwx, hwwy, hwax, hway; public double SpanX(double u) { return hwsx + (Head.hwbx*Math.Cos(0.12+1*(0.52+0.32*Head.hzf2))+Head.hznx*Side.hws*Math.Sin(0.12+1*(0.52+0.32*Head.hzf2)))*(Head.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*Head.hzf2))*u - (Head.hwby*Math.Cos(0.12+1*(0.52+0.32*Head.hzf2))+Head.hzny*Side.hws*Math.Sin(0.12+1*(0.52+0.32*Head.hzf2)))*Side.hws*(Head.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*Head.hzf2))*(0.1+0.16*Math.Sin(Clock.clock*0.006-2.4))*u*u; } public double SpanY(double u) { return hwsy + (Head.hwby*Math.Cos(0.12+1*(0.52+0.32*Head.hzf2))+Head.hzny*Side.hws*Math.Sin(0.12+1*(0.52+0.32*Head.hzf2)))*(Head.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*Head.hzf2))*u + (Head.hwbx*Math.Cos(0.12+1*(0.52+0.32*Head.hzf2))+Head.hznx*Side.hws*Math.Sin(0.12+1*(0.52+0.32*Head.hzf2)))*Side.hws*(Head.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*Head.hzf2))*(0.1+0.16*Math.Sin(Clock.clock*0.006-2.4))*u*u; } public double ArmX(double u) { return hwax + (hwwx-hwax)*u + (hwsx-(hwax+hwwx)*0.5)*0.25*Math.Sin(u*3.1416); } public double ArmY(double u) { return hway + (hwwy-hway)*u + (hwsy-(hway+hwwy)*0.5)*0.25*Math.Sin(u*3.1416); } }
        /// <summary>
        /// Same formula as SolarWingRib.
        /// </summary>
        private sealed class SharedWingRib { public Overlay.SharedWingPath Wing; public Overlay.SharedWingSide Side; public Overlay.SharedHeadShape Head; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double htx, hty, hnx2, hny2, hmx, hmy; public double RibX1(double u) { return htx + (hnx2-htx)*u + (Wing.hwwx-hmx)*0.3*Math.Sin(u*3.1416); } public double RibY1(double u) { return hty + (hny2-hty)*u + (Wing.hwwy-hmy)*0.3*Math.Sin(u*3.1416); } public double RibX2(double u) { return htx + (hnx2-htx)*u + (Wing.hwwx-hmx)*0.3*Math.Sin(u*3.1416); } public double RibY2(double u) { return hty + (hny2-hty)*u + (Wing.hwwy-hmy)*0.3*Math.Sin(u*3.1416); } }
        private sealed class SharedVeinSide { public int hvv; }
        /// <summary>
        /// Same formula as SolarVeinPath; Sign.hvv == 1 picks the bend direction.
        /// </summary>
        private sealed class SharedVeinPath { public Overlay.SharedVeinSide Sign; public Overlay.SharedWingRib Rib; public Overlay.SharedWingPath Wing; public Overlay.SharedWingSide Side; public Overlay.SharedHeadShape Head; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public double hvx, hvy; public double VeinX(double u) { return Wing.hwwx + (hvx-Wing.hwwx)*u + (Wing.hwwy-hvy)*0.08*Math.Sin(u*3.1416)*(Sign.hvv==1?1:-1); } public double VeinY(double u) { return Wing.hwwy + (hvy-Wing.hwwy)*u + (hvx-Wing.hwwx)*0.08*Math.Sin(u*3.1416)*(Sign.hvv==1?-1:1); } }
        private sealed class SharedRayFrame { public double bzmx, bzmy, bzux, bzuy, bznx, bzny, bzL; }
        /// <summary>
        /// Math.Min(1, u*6) ramps the wave in over the first sixth of u, keeping the root on the
        /// axis. bzh*π puts even and odd bzh in antiphase. The amplitude is 0.42*Head.hzs,
        /// independent of bzL, and 16 rad across u gives about 2.5 waves.
        /// </summary>
        private sealed class SharedRayPath { public Overlay.SharedRayFrame Frame; public Overlay.SharedHeadShape Head; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public int bzh; public double RayX(double u) { return Frame.bzmx+Frame.bzux*Frame.bzL*u+Frame.bznx*Head.hzs*0.42*Math.Sin(u*16-Clock.clock*0.03+bzh*3.1416)*Math.Min(1,u*6); } public double RayY(double u) { return Frame.bzmy+Frame.bzuy*Frame.bzL*u+Frame.bzny*Head.hzs*0.42*Math.Sin(u*16-Clock.clock*0.03+bzh*3.1416)*Math.Min(1,u*6); } }
        private sealed class md { public double clock; }
        private sealed class me { public double x0, y0; }
        /// <summary>
        /// Same formula as SharedLeftWing. The two classes are separate, so editing one leaves the other
        /// unchanged.
        /// </summary>
        private sealed class mf { public Overlay.me bvk; public Overlay.md bvl; public double dzux, dzuy, dznx, dzny, dzbw, dzx1, dzy1, dzph2; public double bvm(double u) { return dzx1-dznx*dzbw*(0.85+u*0.9)-dzux*dzbw*u*0.7+dznx*Math.Sin(u*4+dzph2)*dzbw*0.25*u; } public double bvn(double u) { return dzy1-dzny*dzbw*(0.85+u*0.9)-dzuy*dzbw*u*0.7+dzny*Math.Sin(u*4+dzph2)*dzbw*0.25*u; } }
        /// <summary>
        /// Same formulas as SharedRightWing.
        /// </summary>
        private sealed class mg { public Overlay.mf bvo; public Overlay.me bvp; public Overlay.md bvq; public double dzfl; public double bvr(double u) { return bvo.dzx1+bvo.dznx*bvo.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bvo.dzph2)))-bvo.dzux*bvo.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double bvs(double u) { return bvo.dzy1+bvo.dzny*bvo.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bvo.dzph2)))-bvo.dzuy*bvo.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double bvt(double u) { return bvo.dzx1+bvo.dznx*bvo.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bvo.dzph2)))-bvo.dzux*bvo.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double bvu(double u) { return bvo.dzy1+bvo.dzny*bvo.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bvo.dzph2)))-bvo.dzuy*bvo.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } }
        private sealed class mh { public double tzux, tzuy, tzs; }
        private sealed partial class SolarTailStrand { public Overlay.SharedTailAxis Axis; public Overlay.SharedOrigin Start; public Overlay.SharedClockState Clock; public int tzk; public double TailX1(double u) { return Start.x0-Axis.tzux*Axis.tzs*u*3.4-Axis.tzuy*Axis.tzs*(tzk*u*1+Math.Sin(u*5+Clock.clock*0.01+tzk)*0.4*u); } public double TailY1(double u) { return Start.y0-Axis.tzuy*Axis.tzs*u*3.4+Axis.tzux*Axis.tzs*(tzk*u*1+Math.Sin(u*5+Clock.clock*0.01+tzk)*0.4*u); } public double TailX2(double u) { return Start.x0-Axis.tzux*Axis.tzs*u*3.4-Axis.tzuy*Axis.tzs*(tzk*u*1+Math.Sin(u*5+Clock.clock*0.01+tzk)*0.4*u); } }
    }
}
