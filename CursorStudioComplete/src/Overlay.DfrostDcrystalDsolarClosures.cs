using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        private sealed partial class kx { public double bpr(double u) { return hwsx + (bpn.hwbx*Math.Cos(0.12+1*(0.52+0.32*bpn.hzf2))+bpn.hznx*bpm.hws*Math.Sin(0.12+1*(0.52+0.32*bpn.hzf2)))*(bpn.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*bpn.hzf2))*u - (bpn.hwby*Math.Cos(0.12+1*(0.52+0.32*bpn.hzf2))+bpn.hzny*bpm.hws*Math.Sin(0.12+1*(0.52+0.32*bpn.hzf2)))*bpm.hws*(bpn.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*bpn.hzf2))*(0.1+0.16*Math.Sin(bpq.clock*0.006-2.4))*u*u; } public double bps(double u) { return hwsy + (bpn.hwby*Math.Cos(0.12+1*(0.52+0.32*bpn.hzf2))+bpn.hzny*bpm.hws*Math.Sin(0.12+1*(0.52+0.32*bpn.hzf2)))*(bpn.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*bpn.hzf2))*u + (bpn.hwbx*Math.Cos(0.12+1*(0.52+0.32*bpn.hzf2))+bpn.hznx*bpm.hws*Math.Sin(0.12+1*(0.52+0.32*bpn.hzf2)))*bpm.hws*(bpn.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*bpn.hzf2))*(0.1+0.16*Math.Sin(bpq.clock*0.006-2.4))*u*u; } public double bpt(double u) { return hwax + (hwwx-hwax)*u + (hwsx-(hwax+hwwx)*0.5)*0.25*Math.Sin(u*3.1416); } public double bpu(double u) { return hway + (hwwy-hway)*u + (hwsy-(hway+hwwy)*0.5)*0.25*Math.Sin(u*3.1416); } }
        /// <summary>
        /// From (htx, hty) at u = 0 to (hnx2, hny2) at u = 1, bowed at u = 0.5 by 0.3 of the offset
        /// from (hmx, hmy) to bpv.hww. bpv is read on every call, so the bow follows its current
        /// values.
        /// </summary>
        private sealed class ky { public Overlay.kx bpv; public Overlay.lm bpw; public Overlay.ll bpx; public Overlay.lg bpy; public Overlay.lf bpz; public double htx, hty, hnx2, hny2, hmx, hmy; public double bqa(double u) { return htx + (hnx2-htx)*u + (bpv.hwwx-hmx)*0.3*Math.Sin(u*3.1416); } public double bqb(double u) { return hty + (hny2-hty)*u + (bpv.hwwy-hmy)*0.3*Math.Sin(u*3.1416); } public double bqc(double u) { return htx + (hnx2-htx)*u + (bpv.hwwx-hmx)*0.3*Math.Sin(u*3.1416); } public double bqd(double u) { return hty + (hny2-hty)*u + (bpv.hwwy-hmy)*0.3*Math.Sin(u*3.1416); } }
        private sealed class kz { public int hvv; }
        /// <summary>
        /// Chord from bqg.hww to (hvx, hvy), bowed by 8% of the chord's components and flat at both
        /// ends. bqe.hvv == 1 bows one way, and any other value bows the other way. Example: chord
        /// (0,0) to (100,0) with hvv = 1 gives (50, -8) at u = 0.5; hvv = 0 gives (50, 8).
        /// </summary>
        private sealed class la { public Overlay.kz bqe; public Overlay.ky bqf; public Overlay.kx bqg; public Overlay.lm bqh; public Overlay.ll bqi; public Overlay.lg bqj; public Overlay.lf bqk; public double hvx, hvy; public double bql(double u) { return bqg.hwwx + (hvx-bqg.hwwx)*u + (bqg.hwwy-hvy)*0.08*Math.Sin(u*3.1416)*(bqe.hvv==1?1:-1); } public double bqm(double u) { return bqg.hwwy + (hvy-bqg.hwwy)*u + (hvx-bqg.hwwx)*0.08*Math.Sin(u*3.1416)*(bqe.hvv==1?-1:1); } }
        private sealed class lb { public double bzmx, bzmy, bzux, bzuy, bznx, bzny, bzL; }
        /// <summary>
        /// Each x/y pair traces a closed loop from bqn.bzm back to it. The bzv term is bzln*(1-cos
        /// 2πu)/2: it is 0 at both ends and bzln at u = 0.5. The bzw term swings to one side, then
        /// the other; at u = 0.25 its factor is bzln*bzw*0.812, since 0.7071^0.6 ≈ 0.812.
        /// Math.Max(0, ...) keeps Pow off a negative base, which would give NaN. 3.1416 is a little
        /// above pi, so Math.Sin(u*3.1416) is already just below zero at u = 1. All three pairs
        /// share one formula.
        /// </summary>
        private sealed class lc { public Overlay.lb bqn; public Overlay.ll bqo; public Overlay.lg bqp; public Overlay.lf bqq; public double bzvx, bzvy, bzwx, bzwy, bzw, bzln, bzfl; public double bqr(double u) { return bqn.bzmx+bzvx*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwx*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } public double bqs(double u) { return bqn.bzmy+bzvy*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwy*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } public double bqt(double u) { return bqn.bzmx+bzvx*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwx*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } public double bqu(double u) { return bqn.bzmy+bzvy*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwy*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } public double bqv(double u) { return bqn.bzmx+bzvx*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwx*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } public double bqw(double u) { return bqn.bzmy+bzvy*(bzln*(1-Math.Cos(u * 6.2832))*0.5*(1+0.05*Math.Sin(u*25.13-bzfl)))+bzwy*(bzln*bzw*Math.Sin(u * 6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),0.6)*(1+0.12*Math.Sin(u*18.85+bzfl))); } }
        private sealed class ld { public int bzt; }
        /// <summary>
        /// The stroke starts 0.15*bzL out from bqy.bzm, not at it; with bzr = 1 it ends at
        /// 1.15*bzL. The sway grows from zero with u, and bqx.bzt*1.7 shifts its phase so strokes
        /// with different bzt move out of step.
        /// </summary>
        private sealed class le { public Overlay.ld bqx; public Overlay.lb bqy; public Overlay.ll bqz; public Overlay.lg bra; public Overlay.lf brb; public double bzo, bzr; public double brc(double u) { return bqy.bzmx+bqy.bzux*bqy.bzL*(0.15+u*bzr)+bqy.bznx*bqy.bzL*(bzo*u+0.06*Math.Sin(u*8-brb.clock*0.035+bqx.bzt*1.7)*u); } public double brd(double u) { return bqy.bzmy+bqy.bzuy*bqy.bzL*(0.15+u*bzr)+bqy.bzny*bqy.bzL*(bzo*u+0.06*Math.Sin(u*8-brb.clock*0.035+bqx.bzt*1.7)*u); } }
        private sealed class lf { public double clock; }
        private sealed class lg { public double x0, y0; }
        /// <summary>
        /// Runs from 0.85*dzbw to 1.75*dzbw out along -dzn while drifting 0.7*dzbw back along dzu.
        /// The wave is phased by dzph2 alone, not by the clock.
        /// </summary>
        private sealed class lh { public Overlay.lg bre; public Overlay.lf brf; public double dzux, dzuy, dznx, dzny, dzbw, dzx1, dzy1, dzph2; public double brg(double u) { return dzx1-dznx*dzbw*(0.85+u*0.9)-dzux*dzbw*u*0.7+dznx*Math.Sin(u*4+dzph2)*dzbw*0.25*u; } public double brh(double u) { return dzy1-dzny*dzbw*(0.85+u*0.9)-dzuy*dzbw*u*0.7+dzny*Math.Sin(u*4+dzph2)*dzbw*0.25*u; } }
        /// <summary>
        /// Starts 0.8*dzbw along +dzn from (dzx1, dzy1), the side opposite lh's start at -0.85.
        /// dzfl scales both the bulge and the backward reach; dzfl = 0 collapses the stroke to one
        /// point.
        /// </summary>
        private sealed class li { public Overlay.lh bri; public Overlay.lg brj; public Overlay.lf brk; public double dzfl; public double brl(double u) { return bri.dzx1+bri.dznx*bri.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bri.dzph2)))-bri.dzux*bri.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double brm(double u) { return bri.dzy1+bri.dzny*bri.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bri.dzph2)))-bri.dzuy*bri.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double brn(double u) { return bri.dzx1+bri.dznx*bri.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bri.dzph2)))-bri.dzux*bri.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double bro(double u) { return bri.dzy1+bri.dzny*bri.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bri.dzph2)))-bri.dzuy*bri.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } }
        private sealed class lj { public double tzux, tzuy, tzs; }
        /// <summary>
        /// The side term uses (-tzuy, tzux), which is tzu turned a quarter turn. The sign of tzk
        /// picks the side, and tzk also shifts the wave phase. Example: tzs = 10, tzk = 1 and u = 1
        /// land 34 back along tzu and 10 to the side, plus up to 4 of wave. bru/brv repeat brs/brt.
        /// </summary>
        private sealed class lk { public Overlay.lj brp; public Overlay.lg brq; public Overlay.lf brr; public int tzk; public double brs(double u) { return brq.x0-brp.tzux*brp.tzs*u*3.4-brp.tzuy*brp.tzs*(tzk*u*1+Math.Sin(u*5+brr.clock*0.01+tzk)*0.4*u); } public double brt(double u) { return brq.y0-brp.tzuy*brp.tzs*u*3.4+brp.tzux*brp.tzs*(tzk*u*1+Math.Sin(u*5+brr.clock*0.01+tzk)*0.4*u); } public double bru(double u) { return brq.x0-brp.tzux*brp.tzs*u*3.4-brp.tzuy*brp.tzs*(tzk*u*1+Math.Sin(u*5+brr.clock*0.01+tzk)*0.4*u); } public double brv(double u) { return brq.y0-brp.tzuy*brp.tzs*u*3.4+brp.tzux*brp.tzs*(tzk*u*1+Math.Sin(u*5+brr.clock*0.01+tzk)*0.4*u); } }
        /// <summary>
        /// Six strands, mirrored across hzn by the ±1 factor. Each side has three, with reach 2,
        /// 2.7 and 3.4, spread 0.25, 0.55 and 0.85, and wave phase 0, 1.3 and 2.6; each x/y pair is
        /// written twice. At u = 0 all six start from hzc, 0.7*hzs back along hzu and ±0.35*hzs
        /// along hzn. bsz..btc start 1.35*hzs ahead and end 2.25*hzs behind.
        /// </summary>
        private sealed class ll { public Overlay.lg brw; public Overlay.lf brx; public double hzux, hzuy, hznx, hzny, hzs, hzf2, hzcx, hzcy, hwbx, hwby; public double bry(double u) { return hzcx+hzux*hzs*(-0.7-u*2)+hznx*hzs*(1*(0.35+u*0.25)+Math.Sin(u*5-brx.clock*0.01+0)*0.22*u); } public double brz(double u) { return hzcy+hzuy*hzs*(-0.7-u*2)+hzny*hzs*(1*(0.35+u*0.25)+Math.Sin(u*5-brx.clock*0.01+0)*0.22*u); } public double bsa(double u) { return hzcx+hzux*hzs*(-0.7-u*2)+hznx*hzs*(1*(0.35+u*0.25)+Math.Sin(u*5-brx.clock*0.01+0)*0.22*u); } public double bsb(double u) { return hzcy+hzuy*hzs*(-0.7-u*2)+hzny*hzs*(1*(0.35+u*0.25)+Math.Sin(u*5-brx.clock*0.01+0)*0.22*u); } public double bsc(double u) { return hzcx+hzux*hzs*(-0.7-u*2.7)+hznx*hzs*(1*(0.35+u*0.55)+Math.Sin(u*5-brx.clock*0.01+1.3)*0.22*u); } public double bsd(double u) { return hzcy+hzuy*hzs*(-0.7-u*2.7)+hzny*hzs*(1*(0.35+u*0.55)+Math.Sin(u*5-brx.clock*0.01+1.3)*0.22*u); } public double bse(double u) { return hzcx+hzux*hzs*(-0.7-u*2.7)+hznx*hzs*(1*(0.35+u*0.55)+Math.Sin(u*5-brx.clock*0.01+1.3)*0.22*u); } public double bsf(double u) { return hzcy+hzuy*hzs*(-0.7-u*2.7)+hzny*hzs*(1*(0.35+u*0.55)+Math.Sin(u*5-brx.clock*0.01+1.3)*0.22*u); } public double bsg(double u) { return hzcx+hzux*hzs*(-0.7-u*3.4)+hznx*hzs*(1*(0.35+u*0.85)+Math.Sin(u*5-brx.clock*0.01+2.6)*0.22*u); } public double bsh(double u) { return hzcy+hzuy*hzs*(-0.7-u*3.4)+hzny*hzs*(1*(0.35+u*0.85)+Math.Sin(u*5-brx.clock*0.01+2.6)*0.22*u); } public double bsi(double u) { return hzcx+hzux*hzs*(-0.7-u*3.4)+hznx*hzs*(1*(0.35+u*0.85)+Math.Sin(u*5-brx.clock*0.01+2.6)*0.22*u); } public double bsj(double u) { return hzcy+hzuy*hzs*(-0.7-u*3.4)+hzny*hzs*(1*(0.35+u*0.85)+Math.Sin(u*5-brx.clock*0.01+2.6)*0.22*u); } public double bsk(double u) { return hzcx+hzux*hzs*(-0.7-u*2)+hznx*hzs*(-1*(0.35+u*0.25)+Math.Sin(u*5-brx.clock*0.01+0)*0.22*u); } public double bsl(double u) { return hzcy+hzuy*hzs*(-0.7-u*2)+hzny*hzs*(-1*(0.35+u*0.25)+Math.Sin(u*5-brx.clock*0.01+0)*0.22*u); } public double bsm(double u) { return hzcx+hzux*hzs*(-0.7-u*2)+hznx*hzs*(-1*(0.35+u*0.25)+Math.Sin(u*5-brx.clock*0.01+0)*0.22*u); } public double bsn(double u) { return hzcy+hzuy*hzs*(-0.7-u*2)+hzny*hzs*(-1*(0.35+u*0.25)+Math.Sin(u*5-brx.clock*0.01+0)*0.22*u); } public double bso(double u) { return hzcx+hzux*hzs*(-0.7-u*2.7)+hznx*hzs*(-1*(0.35+u*0.55)+Math.Sin(u*5-brx.clock*0.01+1.3)*0.22*u); } public double bsp(double u) { return hzcy+hzuy*hzs*(-0.7-u*2.7)+hzny*hzs*(-1*(0.35+u*0.55)+Math.Sin(u*5-brx.clock*0.01+1.3)*0.22*u); } public double bsq(double u) { return hzcx+hzux*hzs*(-0.7-u*2.7)+hznx*hzs*(-1*(0.35+u*0.55)+Math.Sin(u*5-brx.clock*0.01+1.3)*0.22*u); } public double bsr(double u) { return hzcy+hzuy*hzs*(-0.7-u*2.7)+hzny*hzs*(-1*(0.35+u*0.55)+Math.Sin(u*5-brx.clock*0.01+1.3)*0.22*u); } public double bss(double u) { return hzcx+hzux*hzs*(-0.7-u*3.4)+hznx*hzs*(-1*(0.35+u*0.85)+Math.Sin(u*5-brx.clock*0.01+2.6)*0.22*u); } public double bst(double u) { return hzcy+hzuy*hzs*(-0.7-u*3.4)+hzny*hzs*(-1*(0.35+u*0.85)+Math.Sin(u*5-brx.clock*0.01+2.6)*0.22*u); } public double bsu(double u) { return hzcx+hzux*hzs*(-0.7-u*3.4)+hznx*hzs*(-1*(0.35+u*0.85)+Math.Sin(u*5-brx.clock*0.01+2.6)*0.22*u); } public double bsw(double u) { return hzcy+hzuy*hzs*(-0.7-u*3.4)+hzny*hzs*(-1*(0.35+u*0.85)+Math.Sin(u*5-brx.clock*0.01+2.6)*0.22*u); } public double bsz(double u) { return hzcx+hzux*hzs*(1.35-u*3.6)+hznx*hzs*(1*(0.22+u*0.9+Math.Sin(u*4.5-brx.clock*0.012)*0.3*u)); } public double bta(double u) { return hzcy+hzuy*hzs*(1.35-u*3.6)+hzny*hzs*(1*(0.22+u*0.9+Math.Sin(u*4.5-brx.clock*0.012)*0.3*u)); } public double btb(double u) { return hzcx+hzux*hzs*(1.35-u*3.6)+hznx*hzs*(-1*(0.22+u*0.9+Math.Sin(u*4.5-brx.clock*0.012)*0.3*u)); } public double btc(double u) { return hzcy+hzuy*hzs*(1.35-u*3.6)+hzny*hzs*(-1*(0.22+u*0.9+Math.Sin(u*4.5-brx.clock*0.012)*0.3*u)); } }
        private sealed class lm { public int hws; }
        /// <summary>
        /// bth/bti start at (hwsx, hwsy) and run along a mix of bte.hwb and bte.hzn at angle 0.64 +
        /// 0.32*hzf2 radians, with btd.hws scaling the hzn part. The length is hzs*5.751*(0.85 +
        /// 0.15*hzf2), since 2*sin(2.4) ≈ 1.351; hzf2 = 0 gives 4.888*hzs. The u² term curls
        /// sideways. Its factor 0.1 + 0.16*sin(clock*0.006 - 2.4) runs from -0.06 to 0.26, so the
        /// curl reverses for part of each cycle of about 1047 clock units. btj/btk run from hwa to
        /// hww and bulge by a quarter of the offset from their midpoint to hws.
        /// </summary>
        private sealed class ln { public Overlay.lm btd; public Overlay.ll bte; public Overlay.lg btf; public Overlay.lf btg; public double hwsx, hwsy, hwwx, hwwy, hwax, hway; public double bth(double u) { return hwsx + (bte.hwbx*Math.Cos(0.12+1*(0.52+0.32*bte.hzf2))+bte.hznx*btd.hws*Math.Sin(0.12+1*(0.52+0.32*bte.hzf2)))*(bte.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*bte.hzf2))*u - (bte.hwby*Math.Cos(0.12+1*(0.52+0.32*bte.hzf2))+bte.hzny*btd.hws*Math.Sin(0.12+1*(0.52+0.32*bte.hzf2)))*btd.hws*(bte.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*bte.hzf2))*(0.1+0.16*Math.Sin(btg.clock*0.006-2.4))*u*u; } public double bti(double u) { return hwsy + (bte.hwby*Math.Cos(0.12+1*(0.52+0.32*bte.hzf2))+bte.hzny*btd.hws*Math.Sin(0.12+1*(0.52+0.32*bte.hzf2)))*(bte.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*bte.hzf2))*u + (bte.hwbx*Math.Cos(0.12+1*(0.52+0.32*bte.hzf2))+bte.hznx*btd.hws*Math.Sin(0.12+1*(0.52+0.32*bte.hzf2)))*btd.hws*(bte.hzs*(3.5+2*Math.Sin(2.4)+0.9)*(0.85+0.15*bte.hzf2))*(0.1+0.16*Math.Sin(btg.clock*0.006-2.4))*u*u; } public double btj(double u) { return hwax + (hwwx-hwax)*u + (hwsx-(hwax+hwwx)*0.5)*0.25*Math.Sin(u*3.1416); } public double btk(double u) { return hway + (hwwy-hway)*u + (hwsy-(hway+hwwy)*0.5)*0.25*Math.Sin(u*3.1416); } }
        /// <summary>
        /// Same formula as ky.
        /// </summary>
        private sealed class lp { public Overlay.ln btl; public Overlay.lm btm; public Overlay.ll btn; public Overlay.lg bto; public Overlay.lf btp; public double htx, hty, hnx2, hny2, hmx, hmy; public double btq(double u) { return htx + (hnx2-htx)*u + (btl.hwwx-hmx)*0.3*Math.Sin(u*3.1416); } public double btr(double u) { return hty + (hny2-hty)*u + (btl.hwwy-hmy)*0.3*Math.Sin(u*3.1416); } public double bts(double u) { return htx + (hnx2-htx)*u + (btl.hwwx-hmx)*0.3*Math.Sin(u*3.1416); } public double btt(double u) { return hty + (hny2-hty)*u + (btl.hwwy-hmy)*0.3*Math.Sin(u*3.1416); } }
        private sealed class lq { public int hvv; }
        /// <summary>
        /// Same formula as la; btu.hvv == 1 picks the bend direction.
        /// </summary>
        private sealed class lr { public Overlay.lq btu; public Overlay.lp btv; public Overlay.ln btw; public Overlay.lm btx; public Overlay.ll bty; public Overlay.lg btz; public Overlay.lf bua; public double hvx, hvy; public double bub(double u) { return btw.hwwx + (hvx-btw.hwwx)*u + (btw.hwwy-hvy)*0.08*Math.Sin(u*3.1416)*(btu.hvv==1?1:-1); } public double buc(double u) { return btw.hwwy + (hvy-btw.hwwy)*u + (hvx-btw.hwwx)*0.08*Math.Sin(u*3.1416)*(btu.hvv==1?-1:1); } }
        private sealed class ls { public double bzmx, bzmy, bzux, bzuy, bznx, bzny, bzL; }
        /// <summary>
        /// Math.Min(1, u*6) ramps the wave in over the first sixth of u, keeping the root on the
        /// axis. bzh*π puts even and odd bzh in antiphase. The amplitude is 0.42*bue.hzs,
        /// independent of bzL, and 16 rad across u gives about 2.5 waves.
        /// </summary>
        private sealed class lt { public Overlay.ls bud; public Overlay.ll bue; public Overlay.lg bug; public Overlay.lf buh; public int bzh; public double bui(double u) { return bud.bzmx+bud.bzux*bud.bzL*u+bud.bznx*bue.hzs*0.42*Math.Sin(u*16-buh.clock*0.03+bzh*3.1416)*Math.Min(1,u*6); } public double buj(double u) { return bud.bzmy+bud.bzuy*bud.bzL*u+bud.bzny*bue.hzs*0.42*Math.Sin(u*16-buh.clock*0.03+bzh*3.1416)*Math.Min(1,u*6); } }
        private sealed class md { public double clock; }
        private sealed class me { public double x0, y0; }
        /// <summary>
        /// Same formula as lh. The two classes are separate, so editing one leaves the other
        /// unchanged.
        /// </summary>
        private sealed class mf { public Overlay.me bvk; public Overlay.md bvl; public double dzux, dzuy, dznx, dzny, dzbw, dzx1, dzy1, dzph2; public double bvm(double u) { return dzx1-dznx*dzbw*(0.85+u*0.9)-dzux*dzbw*u*0.7+dznx*Math.Sin(u*4+dzph2)*dzbw*0.25*u; } public double bvn(double u) { return dzy1-dzny*dzbw*(0.85+u*0.9)-dzuy*dzbw*u*0.7+dzny*Math.Sin(u*4+dzph2)*dzbw*0.25*u; } }
        /// <summary>
        /// Same formulas as li.
        /// </summary>
        private sealed class mg { public Overlay.mf bvo; public Overlay.me bvp; public Overlay.md bvq; public double dzfl; public double bvr(double u) { return bvo.dzx1+bvo.dznx*bvo.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bvo.dzph2)))-bvo.dzux*bvo.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double bvs(double u) { return bvo.dzy1+bvo.dzny*bvo.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bvo.dzph2)))-bvo.dzuy*bvo.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double bvt(double u) { return bvo.dzx1+bvo.dznx*bvo.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bvo.dzph2)))-bvo.dzux*bvo.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } public double bvu(double u) { return bvo.dzy1+bvo.dzny*bvo.dzbw*(0.8+Math.Sin(u*3.1416)*dzfl*(1+0.15*Math.Sin(bvo.dzph2)))-bvo.dzuy*bvo.dzbw*(u*dzfl*1.5+Math.Sin(u*3.1416)*0.4*dzfl); } }
        private sealed class mh { public double tzux, tzuy, tzs; }
        private sealed partial class ku { public Overlay.lj bob; public Overlay.lg boc; public Overlay.lf bod; public int tzk; public double boe(double u) { return boc.x0-bob.tzux*bob.tzs*u*3.4-bob.tzuy*bob.tzs*(tzk*u*1+Math.Sin(u*5+bod.clock*0.01+tzk)*0.4*u); } public double bof(double u) { return boc.y0-bob.tzuy*bob.tzs*u*3.4+bob.tzux*bob.tzs*(tzk*u*1+Math.Sin(u*5+bod.clock*0.01+tzk)*0.4*u); } public double bog(double u) { return boc.x0-bob.tzux*bob.tzs*u*3.4-bob.tzuy*bob.tzs*(tzk*u*1+Math.Sin(u*5+bod.clock*0.01+tzk)*0.4*u); } }
    }
}
