/*
 * Renders the line-style cursor trail for the current frame from a list of timestamped points,
 * where index 0 is the newest point (the head) and the last index is the oldest (the tail). Each
 * consecutive pair of points becomes a segment whose fade factor comes from the age of its newer
 * point against a lifetime set by the Length setting. Segments are walked from tail to head, so
 * the head ornament is painted last and ends up on top. Only the "dfire" mode adds its own artwork
 * here: a two-rail band with sparks and flames, a spiked fan at the tail, and a winged jewel with
 * a timed fire burst at the head. The drawing helpers are handed small holder objects (BodyClock,
 * BodyOrigin, BodyStroke and others) that carry the shared clock, segment origin and local axes
 * into their curve delegates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Returns without drawing anything for "none", for particle trails, or when fewer than two
        /// points exist, since at least one segment is needed.
        /// </summary>
        void DrawTrailList_17(Graphics g,List<PointAge> history){
  // The frame object carries the animation clock; every curve holder below receives it through its
  // Frame or Clock member, so all animated parts share one time value.
  var frame=new Overlay.BodyClock();
  string mode=Settings.Trail;
  if(mode=="none" || IsParticleTrail(mode) || history.Count<2)return;
  long now=Stopwatch.GetTimestamp();
  // Milliseconds since the overlay's start time; all sine-based animation below uses this value as
  // its phase.
  frame.clock=(DateTime.UtcNow-born).TotalMilliseconds;
  double clock=frame.clock;
  // Trail lifetime in milliseconds. For example, with Length 10 and a mode multiplier of 1, L =
  // (120 + 140) * 1 = 260 ms.
  double L=(120.0+Settings.Length*14.0)*TrailMul(mode);
  double o=Settings.TrailOpacity/100.0;
  double glow=Settings.Glow/100.0;
  double chs=Settings.ColorSpeed/100.0;

  // Pre-compute trail colors (cycle affects TrailColor/TrailColor2)
  Color trA=CycCol(Settings.TrailColor,clock);
  Color trB=CycCol(Settings.TrailColor2,clock);

  // Walks from the oldest segment (i = Count-1) toward the head (i = 1). This order means the tail
  // fan is drawn first and the head jewel last, over everything else.
  for(int i=history.Count-1;i>0;i--){
    var seg=new Overlay.BodyOrigin();
    PointAge a=history[i],b=history[i-1];
    // Age is measured from the newer endpoint b and converted from Stopwatch ticks to
    // milliseconds.
    double age=(now-b.Time)*1000.0/Stopwatch.Frequency;
    // Fade factor in (0, 1]. Segments older than L are skipped. With L = 260 and an age of 130 ms,
    // f = 0.5.
    double f=1-age/L; if(f<=0)continue;

    // These patterns skip segments by their sequence number N. For example, "dash" keeps N = 0..2,
    // drops 3..5, and keeps 6..8, while "morse" keeps only N mod 6 equal to 3 or 5.
    if(mode=="dash" && (b.N/3)%2==1)continue;
    if(mode=="echo" && b.N%4!=0)continue;
    if(mode=="beads" && b.N%2!=0)continue;
    if(mode=="footprints" && b.N%3!=0)continue;
    if(mode=="stitch" && b.N%3!=0)continue;
    if(mode=="morse" && b.N%6!=3 && b.N%6!=5)continue;

    // The stroke width shrinks with age but never goes below 0.6 px, so old segments stay visible
    // until f reaches 0.
    double wLine=Math.Max(0.6,Settings.Width*f);
    // Opacity holds at the full trail opacity while f is at least 1/1.2 (about 0.83), then falls
    // off linearly.
    double af=o*Math.Min(1,f*1.2);
    seg.x0=a.P.X; seg.y0=a.P.Y;
    double x1=b.P.X, y1=b.P.Y;

    Color col=trA;
    // Rainbow hue advances with the clock and with N, so neighbouring segments differ by 5 hue
    // units. Gradient blends further toward TrailColor2 as the segment ages.
    if(mode=="rainbow"){ col=Hsl(clock*chs/6.0+b.N*5, 0.9, 0.62); }
    else if(mode=="gradient"){ col=Mix(trA, trB, 1.0-f); }

    // The wide, faint under-stroke gives the glow. It is skipped for "comet" and in low-detail
    // mode.
    if(glow>0 && mode!="comet" && !lowDetail) Seg(g, col, af*glow*0.4, wLine*2.8+2, seg.x0,seg.y0,x1,y1);

    // Only "dfire" has a case here. Any other mode that reaches this point draws only the glow
    // stroke above.
    switch(mode){
      case "dfire":{
        Color gold=Color.FromArgb(255,214,102), dark=Color.FromArgb(12,10,24);
        Color flameRed=Color.FromArgb(255,70,30), flameOrange=Color.FromArgb(255,170,40), flameCream=Color.FromArgb(255,244,190);
        // This is the distance from the head point to this segment's newer end. The 0.001 keeps
        // later divisions finite.
        double hx0=history[0].P.X-x1, hy0=history[0].P.Y-y1;
        double hd=Math.Sqrt(hx0*hx0+hy0*hy0)+0.001;
        // headGap equals 1.75 times the head size hzs computed further down, so the band stops
        // short of the jewel. For example, Width 10 gives hzs about 14.7 and a gap of about 25.8
        // px.
        double headGap=(Settings.Width*0.45+5)*1.55*1.75;
        if(hd>headGap){
          // plasma band arc along the trail
          var arc=new Overlay.BodyStroke();
          arc.Origin=seg; arc.Frame=frame;
          // The band fades in over the first 12 px beyond the gap. At hd = gap + 6, fall = 0.5.
          double fall=Math.Min(1,(hd-headGap)/12.0);
          // The band direction runs from the point four steps older to this segment's newer end,
          // which smooths jitter. The index is clamped near the tail.
          double dirX=x1-history[Math.Min(history.Count-1,i+4)].P.X, dirY=y1-history[Math.Min(history.Count-1,i+4)].P.Y;
          double dirL=Math.Sqrt(dirX*dirX+dirY*dirY);
          // If the smoothed direction is almost zero (under 1.5 px), the segment's own direction
          // is used instead.
          if(dirL<1.5){ dirX=x1-seg.x0; dirY=y1-seg.y0; dirL=Math.Sqrt(dirX*dirX+dirY*dirY); }
          dirL+=0.001;
          arc.dzux=dirX/dirL; arc.dzuy=dirY/dirL;
          // The normal is the unit direction rotated by 90 degrees. Both rails and the flame
          // tongues are offset along it.
          arc.dznx=-arc.dzuy; arc.dzny=arc.dzux;
          double nx=arc.dznx, ny=arc.dzny;
          // The band half-width grows with the Width setting and with opacity, and narrows near
          // the head through fall.
          arc.dzbw=(Settings.Width*0.6+4.2)*(0.3+1.15*af)*(0.35+0.65*fall)*1.0;
          // wave scales a sinusoidal offset along the normal. At 0.0 the offsets are zero and the
          // band follows the segment endpoints exactly.
          double wave=0.0;
          double waveTail=Math.Sin(-ArcD(history,i-1)*0.33/6.0-clock*0.008)*wave;
          double waveHead=Math.Sin(-ArcD(history,i)*0.33/6.0-clock*0.008)*wave;
          double sx0=seg.x0+arc.dznx*waveHead, sy0=seg.y0+arc.dzny*waveHead;
          arc.dzx1=x1+arc.dznx*waveTail; arc.dzy1=y1+arc.dzny*waveTail;
          double arcA=af*fall;
          Color neon=Mix(trB,trA,af);
          // The two neon rails sit at plus and minus 0.8 band widths on either side of the centre
          // line.
          CxNeon(g,neon,arcA,1.1,sx0+arc.dznx*arc.dzbw*0.8,sy0+arc.dzny*arc.dzbw*0.8,arc.dzx1+arc.dznx*arc.dzbw*0.8,arc.dzy1+arc.dzny*arc.dzbw*0.8);
          CxNeon(g,neon,arcA,1.1,sx0-arc.dznx*arc.dzbw*0.8,sy0-arc.dzny*arc.dzbw*0.8,arc.dzx1-arc.dznx*arc.dzbw*0.8,arc.dzy1-arc.dzny*arc.dzbw*0.8);
          // The phase is stored on arc before the spark and flame holders receive arc through
          // Stroke.
          arc.dzph2=b.N*0.45+clock*0.009;
          // N mod 6 equal to 1 gives a spark and 0 gives a flame, so no segment gets both and each
          // appears at most once per six segments.
          if(b.N%6==1){
            // spark shard off the band
            var spark=new Overlay.FlareCurve();
            spark.Stroke=arc; spark.Origin=seg; spark.Frame=frame;
            // The flare length peaks near af = 0.5, because sin(af*pi) is largest there, and goes
            // toward its minimum as af nears 0 or 1.
            spark.dzfl=0.6*(0.35+1.1*Math.Sin(af*3.1416))*1.2;
            CxCurve(g,neon,arcA*0.2,3.1,10,false,new Func<double,double>(spark.X),new Func<double,double>(spark.Y));
            CxCurve(g,Mix(neon,gold,0.45),arcA*0.95,0.75,10,false,new Func<double,double>(spark.X2),new Func<double,double>(spark.Y2));
            // The spark tip is pushed outward along the normal and backward along the direction,
            // both scaled by the band width.
            double tipX=arc.dzx1+arc.dznx*arc.dzbw*(0.8+spark.dzfl)-arc.dzux*arc.dzbw*spark.dzfl*1.15;
            double tipY=arc.dzy1+arc.dzny*arc.dzbw*(0.8+spark.dzfl)-arc.dzuy*arc.dzbw*spark.dzfl*1.15;
            CxSeg(g,Mix(neon,gold,0.3),arcA*0.5,0.5,arc.dzx1+arc.dznx*arc.dzbw*0.8,arc.dzy1+arc.dzny*arc.dzbw*0.8,tipX,tipY);
          }
          // The flame tongue's height grows as opacity drops, so fading segments carry taller
          // flames. Its base sways sideways with the clock and N.
          if(b.N%6==0){
            // flame tongue off the band
            var flame=new Overlay.FlameCurve();
            flame.Stroke=arc; flame.Origin=seg; flame.Frame=frame;
            flame.fzh=(5+Settings.Width*0.5)*(0.5+(1-af)*1.4)*(0.85+0.15*Math.Sin(clock*0.02+b.N));
            flame.fzx=arc.dzx1+nx*arc.dzbw*0.9+Math.Sin(b.N*1.7+clock*0.01)*2.0*1.0;
            flame.fzy=arc.dzy1+ny*arc.dzbw*0.9;
            flame.fzw=Math.Sin(clock*0.02+b.N);
            CxFCurve(g,flameRed,arcA*0.16,20,new Func<double,double>(flame.X),new Func<double,double>(flame.Y));
            CxCurve(g,flameRed,arcA*0.3,2.4,20,true,new Func<double,double>(flame.X2),new Func<double,double>(flame.Y2));
            CxCurve(g,flameOrange,arcA*0.95,0.7,20,true,new Func<double,double>(flame.X3),new Func<double,double>(flame.Y3));
            CxCurve(g,flameCream,arcA*0.8,0.55,14,true,new Func<double,double>(flame.InnerX),new Func<double,double>(flame.InnerY));
          }
        }
        // Runs only on the first iteration, which is the oldest segment, and only when headPass is
        // false.
        if(i==history.Count-1 && !headPass){
          // spiked fan at the trail's tail end
          var tail=new Overlay.TailAxes();
          double tdx=x1-seg.x0, tdy=y1-seg.y0, tlen=Math.Sqrt(tdx*tdx+tdy*tdy)+0.001;
          tail.tzux=tdx/tlen; tail.tzuy=tdy/tlen;
          // The tail scale follows Width. For example, Width 10 gives (5+4)*1.2 = 10.8.
          tail.tzs=(Settings.Width*0.5+4)*1.2;
          // Opacity is tripled here (capped at 1) so the tail ornament stays visible even though
          // the oldest segment is nearly faded.
          double tailA=Math.Min(1,af*3);
          var fork=new Overlay.TailCurve();
          fork.Axes=tail; fork.Origin=seg; fork.Frame=frame;
          // This makes three fork curves at tzk = -1, 0 and 1. The middle one is gold and the
          // outer two use TrailColor2.
          for(fork.tzk=-1;fork.tzk<=1;fork.tzk++){
            CxCurve(g,fork.tzk==0?gold:trB,tailA*0.25,2.3,12,false,new Func<double,double>(fork.X),new Func<double,double>(fork.Y));
            CxCurve(g,fork.tzk==0?gold:trB,tailA*0.85,0.7,12,false,new Func<double,double>(fork.X2),new Func<double,double>(fork.Y2));
          }
          // back points from the tail end away from the trail, which is the axis the spokes fan
          // around.
          double back=Math.Atan2(-tail.tzuy,-tail.tzux);
          for(int k=0;k<5;k++){
            // Five spokes spread 0.34 rad apart, centred on back (k = 2).
            double spokeAng=back+(k-2)*0.34, ca=Math.Cos(spokeAng), sa=Math.Sin(spokeAng);
            // The centre spoke is longer: 2.0 times tzs against 1.5 times for the others.
            double len=tail.tzs*(1.5+(k==2?0.5:0.0)), half=tail.tzs*0.26;
            // Each spoke is a kite made of two triangles sharing the base-to-tip axis, with the
            // width set by half at mid-length.
            CxTri(g,trB,tailA*0.18,seg.x0,seg.y0,seg.x0+ca*len*0.5-sa*half,seg.y0+sa*len*0.5+ca*half,seg.x0+ca*len,seg.y0+sa*len);
            CxTri(g,trB,tailA*0.18,seg.x0,seg.y0,seg.x0+ca*len*0.5+sa*half,seg.y0+sa*len*0.5-ca*half,seg.x0+ca*len,seg.y0+sa*len);
            CxNeon(g,trB,tailA,0.65,seg.x0+ca*len*0.5-sa*half,seg.y0+sa*len*0.5+ca*half,seg.x0+ca*len,seg.y0+sa*len);
            CxNeon(g,trB,tailA,0.65,seg.x0+ca*len*0.5+sa*half,seg.y0+sa*len*0.5-ca*half,seg.x0+ca*len,seg.y0+sa*len);
          }
          CxDisc(g,gold,tailA*0.3,seg.x0,seg.y0,tail.tzs*0.6);
          CxDisc(g,gold,tailA,seg.x0,seg.y0,1.1);
        }
        // Runs only on the last iteration (i = 1) unless noHead is set, so the head is drawn once
        // per frame.
        if(i==1 && !noHead){
          // winged jewel at the head
          var head=new Overlay.HairCurves();
          head.Origin=seg; head.Frame=frame;
          // The heading blends a short look-back (7 points, weight 0.55) and a longer one (17
          // points, weight 0.45), both clamped to the list.
          double hdx=history[0].P.X-history[Math.Min(history.Count-1,7)].P.X;
          double hdy=history[0].P.Y-history[Math.Min(history.Count-1,7)].P.Y;
          double hdl=Math.Sqrt(hdx*hdx+hdy*hdy)+0.001;
          double fdx=history[0].P.X-history[Math.Min(history.Count-1,17)].P.X;
          double fdy=history[0].P.Y-history[Math.Min(history.Count-1,17)].P.Y;
          double fdl=Math.Sqrt(fdx*fdx+fdy*fdy)+0.001;
          // Blending happens only when both look-back vectors exceed 2 px. Otherwise the raw
          // 7-point vector is kept.
          if(hdl>2 && fdl>2){
            hdx=(hdx/hdl*0.55+fdx/fdl*0.45)*20.0;
            hdy=(hdy/hdl*0.55+fdy/fdl*0.45)*20.0;
          }
          double hlen=Math.Sqrt(hdx*hdx+hdy*hdy);
          // If the heading is still under 2 px long, the current segment direction is used
          // instead. A zero-length segment still gives a zero direction.
          if(hlen<2){ hdx=x1-seg.x0; hdy=y1-seg.y0; hlen=Math.Sqrt(hdx*hdx+hdy*hdy); }
          hlen+=0.001;
          head.hzux=hdx/hlen; head.hzuy=hdy/hlen;
          head.hznx=-head.hzuy; head.hzny=head.hzux;
          // hzs is the base unit of the whole head. hpx and hpy below express every position in
          // multiples of it.
          head.hzs=(Settings.Width*0.45+5)*1.55;
          // ro and hzf2 are the same slow oscillation, offset by 0.9 rad. ro drives the wing
          // opening and radius.
          double ro=0.5+0.5*Math.Sin(clock*0.0075);
          head.hzf2=0.5+0.5*Math.Sin(clock*0.0075-0.9);
          head.hzcx=history[0].P.X;
          head.hzcy=history[0].P.Y;
          double ha=Math.Min(1,af*1.5);
          // These map local coordinates to the screen: along follows the heading, across follows
          // the normal, and both are scaled by hzs. hpx(1.625,0) is the jewel's nose.
          Func<double,double,double> hpx=(along,across)=>head.hzcx+head.hzux*head.hzs*along+head.hznx*head.hzs*across;
          Func<double,double,double> hpy=(along,across)=>head.hzcy+head.hzuy*head.hzs*along+head.hzny*head.hzs*across;

          // halo behind the jewel
          double hcx=hpx(-0.7,0), hcy=hpy(-0.7,0);
          // The halo is centred 0.7 units behind the jewel.
          CxRing(g,gold,ha*0.3,0.7,hcx,hcy,head.hzs*1.75);
          CxRing(g,trA,ha*0.16,0.55,hcx,hcy,head.hzs*2.1);
          CxNeonPoly(g,trA,ha*0.2,0.55,hcx,hcy,3,head.hzs*1.7,-clock*0.0012);
          CxNeonPoly(g,gold,ha*0.14,0.5,hcx,hcy,3,head.hzs*1.7,-clock*0.0012+3.1416);
          // Twelve rays spaced 30 degrees apart (0.5236 rad) rotate slowly with the clock. Every
          // third ray is longer and carries a dot.
          for(int r=0;r<12;r++){
            double ra=clock*0.001+r*0.5236;
            double rl=r%3==0?2.25:1.95;
            CxSeg(g,gold,ha*0.4,0.55,hcx+Math.Cos(ra)*head.hzs*1.75,hcy+Math.Sin(ra)*head.hzs*1.75,hcx+Math.Cos(ra)*head.hzs*rl,hcy+Math.Sin(ra)*head.hzs*rl);
            if(r%3==0) CxDisc(g,gold,ha*0.6,hcx+Math.Cos(ra)*head.hzs*2.35,hcy+Math.Sin(ra)*head.hzs*2.35,0.7);
          }

          // wing sweep direction: mostly backwards, bent toward the older trail
          head.hwbx=history[Math.Min(history.Count-1,17)].P.X-history[0].P.X;
          // The wing sweep starts as the vector toward the point 17 steps back.
          head.hwby=history[Math.Min(history.Count-1,17)].P.Y-history[0].P.Y;
          double bl=Math.Sqrt(head.hwbx*head.hwbx+head.hwby*head.hwby);
          // If that point is closer than two head units, the sweep falls back to straight
          // backward, with bl set to 1 so the division leaves it unchanged.
          if(bl<head.hzs*2){ head.hwbx=-head.hzux; head.hwby=-head.hzuy; bl=1; }
          head.hwbx/=bl; head.hwby/=bl;
          // The final sweep is 30% trail direction and 70% straight backward. It is then
          // renormalised.
          head.hwbx=head.hwbx*0.3-head.hzux*0.7;
          head.hwby=head.hwby*0.3-head.hzuy*0.7;
          bl=Math.Sqrt(head.hwbx*head.hwbx+head.hwby*head.hwby)+0.001;
          head.hwbx/=bl; head.hwby/=bl;

          var wing=new Overlay.HairStep();
          // hws takes the values -1 and +1, which draw the same wing mirrored across the heading.
          for(wing.hws=-1;wing.hws<=1;wing.hws+=2){
            var wp=new Overlay.FireWingPath();
            wp.Side=wing; wp.Head=head; wp.Start=seg; wp.Clock=frame;
            // The wing root sits 1.9 units behind the jewel and 0.3 units to the side.
            wp.hwsx=hpx(-1.9,0.3*wing.hws);
            wp.hwsy=hpy(-1.9,0.3*wing.hws);
            // These are parametric wing points. tt moves along the wing, and the angle opens from
            // 0.12 rad as tt grows. sc scales the radius, and the curl term bends the wing
            // sideways in proportion to sc squared.
            Func<double,double,double> wingX=(tt,sc)=>{
              double wa=0.12+tt*(0.52+0.32*ro);
              double wr=head.hzs*(3.5+2*Math.Sin(tt*2.4)+0.9*tt)*(0.85+0.15*ro);
              double curl=0.1+0.16*Math.Sin(clock*0.006-tt*2.4);
              double bx=head.hwbx*Math.Cos(wa)+head.hznx*wing.hws*Math.Sin(wa);
              double by=head.hwby*Math.Cos(wa)+head.hzny*wing.hws*Math.Sin(wa);
              return wp.hwsx+bx*wr*sc-by*wing.hws*wr*curl*sc*sc;
            };
            Func<double,double,double> wingY=(tt,sc)=>{
              double wa=0.12+tt*(0.52+0.32*ro);
              double wr=head.hzs*(3.5+2*Math.Sin(tt*2.4)+0.9*tt)*(0.85+0.15*ro);
              double curl=0.1+0.16*Math.Sin(clock*0.006-tt*2.4);
              double bx=head.hwbx*Math.Cos(wa)+head.hznx*wing.hws*Math.Sin(wa);
              double by=head.hwby*Math.Cos(wa)+head.hzny*wing.hws*Math.Sin(wa);
              return wp.hwsy+by*wr*sc+bx*wing.hws*wr*curl*sc*sc;
            };
            // The wrist point at (1.12, 0.42) is where every petal rib and the wing's arm meet.
            wp.hwwx=wingX(1.12,0.42);
            wp.hwwy=wingY(1.12,0.42);
            double sx=wingX(1.25,0.2), sy=wingY(1.25,0.2);
            // The anchor lies 3.3 units along the sweep. It closes the last petal and the arm
            // triangle.
            wp.hwax=wp.hwsx+head.hwbx*head.hzs*3.3+head.hznx*wing.hws*head.hzs*0.2;
            wp.hway=wp.hwsy+head.hwby*head.hzs*3.3+head.hzny*wing.hws*head.hzs*0.2;
            CxCurve(g,trB,ha*0.16,2.1,16,false,new Func<double,double>(wp.SpanX),new Func<double,double>(wp.SpanY));
            // This draws four petals. Their outer ends sit at t0 = 1, 0.73, 0.46 and 0.19, each
            // spanning 0.27, and their colours step from TrailColor to TrailColor2.
            for(int p=0;p<4;p++){
              var petal=new Overlay.FireWingRib();
              petal.Wing=wp; petal.Side=wing; petal.Head=head; petal.Start=seg; petal.Clock=frame;
              double t0=1-p*0.27, t1=t0-0.27;
              Color pc=Mix(trA,trB,p/3.0);
              petal.htx=wingX(t0,1.0);
              petal.hty=wingY(t0,1.0);
              // The last petal (p = 3) ends at the anchor instead of at wingX(-0.08).
              petal.hnx2=p<3?wingX(t1,1.0):wp.hwax;
              petal.hny2=p<3?wingY(t1,1.0):wp.hway;
              petal.hmx=(petal.htx+petal.hnx2)*0.5;
              petal.hmy=(petal.hty+petal.hny2)*0.5;
              // The bend point pulls the petal edge 30% of the way from its midpoint toward the
              // wrist, so the two tinted triangles give a folded look.
              double bendX=petal.hmx+(wp.hwwx-petal.hmx)*0.3, bendY=petal.hmy+(wp.hwwy-petal.hmy)*0.3;
              CxTri(g,pc,ha*0.13,wp.hwwx,wp.hwwy,petal.htx,petal.hty,bendX,bendY);
              CxTri(g,pc,ha*0.13,wp.hwwx,wp.hwwy,bendX,bendY,petal.hnx2,petal.hny2);
              // A dark triangle is laid over the tinted fill, so the petal reads as a dark
              // membrane with a coloured edge.
              CxTri(g,dark,ha*0.25,wp.hwwx,wp.hwwy,petal.htx,petal.hty,petal.hnx2,petal.hny2);
              CxCurve(g,pc,ha*0.25,1.8,12,false,new Func<double,double>(petal.RibX1),new Func<double,double>(petal.RibY1));
              CxCurve(g,Mix(pc,Color.White,0.2),ha*0.9,0.7,12,false,new Func<double,double>(petal.RibX2),new Func<double,double>(petal.RibY2));
              var vein=new Overlay.VeinSide();
              // Two veins sit at 1/3 and 2/3 along the petal edge. Each is bowed toward the wrist
              // by sin(vt*pi), which gives the same bow at both positions.
              for(vein.hvv=1;vein.hvv<3;vein.hvv++){
                var vp=new Overlay.FireVeinPath();
                vp.Sign=vein; vp.Rib=petal; vp.Wing=wp; vp.Side=wing; vp.Head=head; vp.Start=seg; vp.Clock=frame;
                double vt=vein.hvv/3.0;
                vp.hvx=petal.htx+(petal.hnx2-petal.htx)*vt+(wp.hwwx-petal.hmx)*0.3*Math.Sin(vt*3.1416);
                vp.hvy=petal.hty+(petal.hny2-petal.hty)*vt+(wp.hwwy-petal.hmy)*0.3*Math.Sin(vt*3.1416);
                CxCurve(g,pc,ha*0.35,0.42,6,false,new Func<double,double>(vp.VeinX),new Func<double,double>(vp.VeinY));
              }
              CxNeon(g,pc,ha,1.05,wp.hwwx,wp.hwwy,petal.htx,petal.hty);
              CxSeg(g,Color.White,ha*0.6,0.42,wp.hwwx,wp.hwwy,petal.htx,petal.hty);
              double midX=wp.hwwx+(petal.htx-wp.hwwx)*0.55, midY=wp.hwwy+(petal.hty-wp.hwwy)*0.55;
              CxDisc(g,gold,ha*0.9,midX,midY,0.75);
              double ribX=petal.htx-wp.hwwx, ribY=petal.hty-wp.hwwy, ribL=Math.Sqrt(ribX*ribX+ribY*ribY)+0.001;
              // This draws a small arrowhead at the rib tip: a base 0.2 units wide across the rib
              // and a point 0.35 units further out.
              CxNeonTri(g,gold,ha,0.55,petal.htx-ribY/ribL*head.hzs*0.1,petal.hty+ribX/ribL*head.hzs*0.1,petal.htx+ribY/ribL*head.hzs*0.1,petal.hty-ribX/ribL*head.hzs*0.1,petal.htx+ribX/ribL*head.hzs*0.35,petal.hty+ribY/ribL*head.hzs*0.35);
              double pulse=0.6+0.4*Math.Sin(clock*0.01+p*1.3);
              CxDisc(g,gold,ha*0.22*pulse,petal.htx,petal.hty,2.4);
              // The white star shows only while this sine is above 0.82, which gives a brief,
              // staggered twinkle per petal and side.
              if(Math.Sin(clock*0.004+p*1.7+wing.hws)>0.82) CxStar4(g,Color.White,ha*0.9,petal.htx,petal.hty,2.6,clock*0.01);
              // drift cycles through [0,1) while the clock is non-negative. Its dot slides outward
              // along the rib and fades out before wrapping.
              double drift=(clock*0.0006+p*0.37)%1.0;
              CxDisc(g,gold,ha*(1-drift)*0.8,petal.htx+ribX/ribL*head.hzs*drift*2.2,petal.hty+ribY/ribL*head.hzs*drift*2.2,0.65);
            }
            // The arm is drawn as wide translucent strokes, then darker cores, then neon edges,
            // bending at (sx, sy) on its way from root to wrist.
            CxSeg(g,trA,ha*0.2,head.hzs*0.45,wp.hwsx,wp.hwsy,sx,sy);
            CxSeg(g,trA,ha*0.2,head.hzs*0.35,sx,sy,wp.hwwx,wp.hwwy);
            CxSeg(g,dark,ha*0.7,head.hzs*0.22,wp.hwsx,wp.hwsy,sx,sy);
            CxSeg(g,dark,ha*0.7,head.hzs*0.17,sx,sy,wp.hwwx,wp.hwwy);
            CxNeon(g,trA,ha,1.15,wp.hwsx,wp.hwsy,sx,sy);
            CxNeon(g,trA,ha,1.1,sx,sy,wp.hwwx,wp.hwwy);
            CxDisc(g,gold,ha,sx,sy,1.0);
            CxDisc(g,Color.White,ha,wp.hwwx,wp.hwwy,1.15);
            CxRing(g,gold,ha*0.8,0.55,wp.hwwx,wp.hwwy,head.hzs*0.22);
            double kx=wp.hwwx-sx, ky=wp.hwwy-sy, kl=Math.Sqrt(kx*kx+ky*ky)+0.001;
            CxNeonTri(g,gold,ha,0.65,wp.hwwx,wp.hwwy,wp.hwwx+kx/kl*head.hzs*0.25+head.hzux*head.hzs*0.35,wp.hwwy+ky/kl*head.hzs*0.25+head.hzuy*head.hzs*0.35,wp.hwwx+head.hzux*head.hzs*0.15,wp.hwwy+head.hzuy*head.hzs*0.15);
            CxCurve(g,trB,ha*0.7,0.65,10,false,new Func<double,double>(wp.ArmX),new Func<double,double>(wp.ArmY));
            CxTri(g,trB,ha*0.1,wp.hwsx,wp.hwsy,wp.hwwx,wp.hwwy,wp.hwax,wp.hway);
          }

          // staff behind the jewel
          CxSeg(g,trA,ha*0.15,head.hzs*1.3,hpx(-0.8,0),hpy(-0.8,0),hpx(-1.9,0),hpy(-1.9,0));
          CxSeg(g,dark,ha*0.6,head.hzs*0.75,hpx(-0.8,0),hpy(-0.8,0),hpx(-1.9,0),hpy(-1.9,0));
          CxNeon(g,trA,ha,0.85,hpx(-0.8,0.38),hpy(-0.8,0.38),hpx(-2.0,0.42),hpy(-2.0,0.42));
          CxNeon(g,trA,ha,0.85,hpx(-0.8,-0.38),hpy(-0.8,-0.38),hpx(-2.0,-0.42),hpy(-2.0,-0.42));
          // This holds 24 delegates, four per vine: a glow pair X and Y, then a core pair X2 and
          // Y2. The loop below reads them at v*4 through v*4+3.
          Func<double,double>[] vines={
            head.RightStrand1X,head.RightStrand1Y,head.RightStrand1X2,head.RightStrand1Y2,
            head.RightStrand2X,head.RightStrand2Y,head.RightStrand2X2,head.RightStrand2Y2,
            head.RightStrand3X,head.RightStrand3Y,head.RightStrand3X2,head.RightStrand3Y2,
            head.LeftStrand1X,head.LeftStrand1Y,head.LeftStrand1X2,head.LeftStrand1Y2,
            head.LeftStrand2X,head.LeftStrand2Y,head.LeftStrand2X2,head.LeftStrand2Y2,
            head.LeftStrand3X,head.LeftStrand3Y,head.LeftStrand3X2,head.LeftStrand3Y2 };
          // Three vines per side. v mod 3 gives mix factors 0, 0.5 and 1, from TrailColor to gold.
          for(int v=0;v<6;v++){
            // For the first vine on each side the factor is 0, so vc is TrailColor itself.
            Color vc=Mix(trA,gold,(v%3)*0.5);
            CxCurve(g,vc,ha*0.22,1.9,12,false,vines[v*4],vines[v*4+1]);
            CxCurve(g,vc,ha*0.85,0.65,12,false,vines[v*4+2],vines[v*4+3]);
          }
          CxDisc(g,trA,ha*0.18,hpx(0.1,0),hpy(0.1,0),head.hzs*1.15);

          // jewel body: dark fan, tinted fill, neon outline, white facets
          double[] hullA={1.625,0.6875,-0.25,-1.1875,-1.3125,-1.1875,-0.25,0.6875};
          // The hull pairs (hullA, hullB) are eight outline points in head units, mirrored across
          // the heading, with the nose at along = 1.625.
          double[] hullB={0,0.525,0.775,0.45,0,-0.45,-0.775,-0.525};
          // Each pass fans triangles from a centre to consecutive hull points. h2 wraps 7 back to
          // 0 to close the outline.
          for(int h=0;h<8;h++){
            int h2=(h+1)%8;
            CxTri(g,dark,ha*0.85,hpx(0,0),hpy(0,0),hpx(hullA[h],hullB[h]),hpy(hullA[h],hullB[h]),hpx(hullA[h2],hullB[h2]),hpy(hullA[h2],hullB[h2]));
          }
          for(int h=0;h<8;h++){
            int h2=(h+1)%8;
            // Only the two triangles touching the nose vertex (h = 0 and h = 7) get the stronger
            // tint.
            CxTri(g,trA,ha*(h==0||h==7?0.22:0.1),hpx(0.2,0),hpy(0.2,0),hpx(hullA[h],hullB[h]),hpy(hullA[h],hullB[h]),hpx(hullA[h2],hullB[h2]),hpy(hullA[h2],hullB[h2]));
          }
          for(int h=0;h<8;h++){
            int h2=(h+1)%8;
            CxNeon(g,trA,ha,1.1,hpx(hullA[h],hullB[h]),hpy(hullA[h],hullB[h]),hpx(hullA[h2],hullB[h2]),hpy(hullA[h2],hullB[h2]));
          }
          // The white facet lines run from hull vertices to points on the centre line.
          CxSeg(g,Color.White,ha*0.32,0.42,hpx(1.625,0),hpy(1.625,0),hpx(-1.3125,0),hpy(-1.3125,0));
          CxSeg(g,Color.White,ha*0.32,0.42,hpx(0.6875,0.525),hpy(0.6875,0.525),hpx(-0.25,0),hpy(-0.25,0));
          CxSeg(g,Color.White,ha*0.32,0.42,hpx(0.6875,-0.525),hpy(0.6875,-0.525),hpx(-0.25,0),hpy(-0.25,0));
          CxSeg(g,Color.White,ha*0.32,0.42,hpx(-0.25,0.775),hpy(-0.25,0.775),hpx(-0.25,0),hpy(-0.25,0));
          CxSeg(g,Color.White,ha*0.32,0.42,hpx(-0.25,-0.775),hpy(-0.25,-0.775),hpx(-0.25,0),hpy(-0.25,0));
          CxSeg(g,Color.White,ha*0.32,0.42,hpx(-1.1875,0.45),hpy(-1.1875,0.45),hpx(-0.6875,0),hpy(-0.6875,0));
          CxSeg(g,Color.White,ha*0.32,0.42,hpx(-1.1875,-0.45),hpy(-1.1875,-0.45),hpx(-0.6875,0),hpy(-0.6875,0));

          // horns and eyes, one side each
          double faceAng=Math.Atan2(head.hzuy,head.hzux);
          // s = 1 draws the right-hand horns and eye, then s = -1 mirrors them across the heading.
          for(int s=1;s>=-1;s-=2){
            CxNeon(g,gold,ha,0.85,hpx(-0.75,0.52*s),hpy(-0.75,0.52*s),hpx(-2.0,1.15*s),hpy(-2.0,1.15*s));
            CxNeon(g,gold,ha,0.7,hpx(-1.2,0.75*s),hpy(-1.2,0.75*s),hpx(-1.45,1.35*s),hpy(-1.45,1.35*s));
            CxNeon(g,gold,ha,0.65,hpx(-1.65,0.98*s),hpy(-1.65,0.98*s),hpx(-2.05,0.7*s),hpy(-2.05,0.7*s));
            CxDisc(g,Color.White,ha,hpx(-2.0,1.15*s),hpy(-2.0,1.15*s),0.65);
            CxDisc(g,Color.White,ha*0.8,hpx(-1.45,1.35*s),hpy(-1.45,1.35*s),0.5);
            CxCurve(g,gold,ha*0.8,0.55,14,false,
              s>0?new Func<double,double>(head.RightSweepX):new Func<double,double>(head.LeftSweepX),
              s>0?new Func<double,double>(head.RightSweepY):new Func<double,double>(head.LeftSweepY));
            CxDisc(g,gold,ha*0.3,hpx(0.3,0.34*s),hpy(0.3,0.34*s),head.hzs*0.3);
            CxEllF(g,gold,ha,hpx(0.3,0.34*s),hpy(0.3,0.34*s),faceAng+0.25*s,head.hzs*0.24+0.3,head.hzs*0.09+0.2);
            CxDisc(g,Color.White,ha,hpx(0.36,0.34*s),hpy(0.36,0.34*s),head.hzs*0.04+0.2);
            CxDisc(g,Color.White,ha*0.7,hpx(1.3,0.14*s),hpy(1.3,0.14*s),head.hzs*0.035+0.15);
          }
          for(int s=1;s>=-1;s-=2){
            // This draws five teeth per side, stepping 0.24 units back from 1.45 along the jaw.
            for(int tooth=0;tooth<5;tooth++){
              double ta=1.45-tooth*0.24;
              CxTri(g,Color.White,ha*0.85,hpx(ta,0.12*s),hpy(ta,0.12*s),hpx(ta-0.12,0.16*s),hpy(ta-0.12,0.16*s),hpx(ta-0.06,0.02*s),hpy(ta-0.06,0.02*s));
            }
            CxNeon(g,trA,ha*0.7,0.55,hpx(1.55,0.1*s),hpy(1.55,0.1*s),hpx(0.2,0.42*s),hpy(0.2,0.42*s));
            // Three gold scales per side, each placed further back and closer to the axis than the
            // one before it.
            for(int q=0;q<3;q++){
              double qa=-0.23-q*0.32, qb=0.74-q*0.12;
              CxNeonTri(g,gold,ha,0.55,hpx(qa,qb*s),hpy(qa,qb*s),hpx(qa-0.24,qb*0.97*s),hpy(qa-0.24,qb*0.97*s),hpx(qa-0.4,(qb+0.3)*s),hpy(qa-0.4,(qb+0.3)*s));
            }
            CxNeon(g,Mix(trA,gold,0.5),ha*0.9,0.55,hpx(-1.0,0.5*s),hpy(-1.0,0.5*s),hpx(-1.5,0.75*s),hpy(-1.5,0.75*s));
            CxNeon(g,Mix(trA,gold,0.5),ha*0.9,0.55,hpx(-1.0,0.5*s),hpy(-1.0,0.5*s),hpx(-1.65,1.03*s),hpy(-1.65,1.03*s));
            CxNeon(g,Mix(trA,gold,0.5),ha*0.9,0.55,hpx(-1.0,0.5*s),hpy(-1.0,0.5*s),hpx(-1.8,1.31*s),hpy(-1.8,1.31*s));
            CxTri(g,trA,ha*0.2,hpx(-1.0,0.5*s),hpy(-1.0,0.5*s),hpx(-1.5,0.75*s),hpy(-1.5,0.75*s),hpx(-1.8,1.31*s),hpy(-1.8,1.31*s));
            CxEllF(g,dark,ha,hpx(0.3,0.34*s),hpy(0.3,0.34*s),faceAng+0.25*s,head.hzs*0.035+0.12,head.hzs*0.075+0.15);
          }

          // pulsing gem
          double gemPulse=0.6+0.4*Math.Sin(clock*0.006);
          // The gem pulses between 0.2 and 1.0 of its opacity.
          CxDisc(g,gold,ha*0.3*gemPulse,hpx(-0.4,0),hpy(-0.4,0),head.hzs*0.32);
          CxNeonPoly(g,gold,ha,0.65,hpx(-0.4,0),hpy(-0.4,0),4,head.hzs*0.17,faceAng);
          CxDisc(g,Color.White,ha*gemPulse,hpx(-0.4,0),hpy(-0.4,0),head.hzs*0.06+0.25);

          // short flare burst after a breath
          double sinceBreath=clock-BreathClock;
          // The burst envelope ramps up over 70 ms after BreathClock, stays at 1 until 720 ms,
          // then fades to 0 at 1100 ms. At 900 ms it is 200/380, about 0.53.
          double burst=Math.Min(1,Math.Max(0,sinceBreath)/70.0)*Math.Max(0,Math.Min(1,(1100-sinceBreath)/380.0));
          if(burst>0.01){
            var flare=new Overlay.SegmentFrame();
            // The flame length also grows from 35% to full over the first 200 ms.
            double grow=0.35+0.65*Math.Min(1,Math.Max(0,sinceBreath)/200.0);
            flare.bzmx=hpx(1.7,0);
            flare.bzmy=hpy(1.7,0);
            flare.bzux=head.hzux; flare.bzuy=head.hzuy;
            flare.bznx=head.hznx; flare.bzny=head.hzny;
            double fa=ha*burst;
            double phase=0.0;
            double reach=head.hzs*6.5;
            double flick=0.8+0.2*Math.Sin(clock*0.011+phase)+0.08*Math.Sin(clock*0.037+phase);
            // bzL is the reach scaled by flicker and growth. For example, hzs 14.7 gives a reach
            // of about 95.6 px before those factors.
            flare.bzL=reach*flick*grow;
            CxDisc(g,flameRed,fa*0.22,flare.bzmx,flare.bzmy,reach*0.14);
            CxDisc(g,flameOrange,fa*0.5,flare.bzmx,flare.bzmy,reach*0.06);
            // Three layers (red, orange, cream) by three sides. Only the centre side is drawn for
            // the cream layer, so seven tongues appear.
            for(int layer=0;layer<3;layer++){
              Color lc=layer==0?flameRed:layer==1?flameOrange:flameCream;
              for(int side=-1;side<=1;side++){
                var tongue=new Overlay.BreathLoop();
                tongue.Frame=flare; tongue.Head=head; tongue.Start=seg; tongue.Clock=frame;
                // Side tongues tilt about 0.3 rad off the heading, with a small wobble.
                if(layer!=2 || side==0){
                  double tilt=side*(0.3+0.06*Math.Sin(clock*0.013+side+phase));
                  tongue.bzvx=flare.bzux*Math.Cos(tilt)+flare.bznx*Math.Sin(tilt);
                  tongue.bzvy=flare.bzuy*Math.Cos(tilt)+flare.bzny*Math.Sin(tilt);
                  tongue.bzwx=-tongue.bzvy;
                  tongue.bzwy=tongue.bzvx;
                  // Length shrinks by 30% per layer (1, 0.7, 0.4). Side tongues are about 0.72
                  // plus or minus 0.1 of the centre length.
                  double scale=(1-layer*0.3)*(side==0?1.0:0.72+0.1*Math.Sin(clock*0.021+side*2));
                  tongue.bzw=0.36;
                  tongue.bzln=flare.bzL*scale;
                  tongue.bzfl=clock*0.03+layer*1.3+side*2.2+phase;
                  CxFCurve(g,lc,fa*(0.1+layer*0.13),30,new Func<double,double>(tongue.LoopX1),new Func<double,double>(tongue.LoopY1));
                  CxCurve(g,lc,fa*0.25,4.0,30,true,new Func<double,double>(tongue.LoopX2),new Func<double,double>(tongue.LoopY2));
                  CxCurve(g,Mix(lc,Color.White,0.2+layer*0.2),fa,1.2,30,true,new Func<double,double>(tongue.LoopX3),new Func<double,double>(tongue.LoopY3));
                }
              }
            }
            // Five wisps spread across from -0.3 to +0.3.
            var wisp=new Overlay.StrandIndex();
            for(wisp.bzt=0;wisp.bzt<5;wisp.bzt++){
              var strand=new Overlay.BreathWisp();
              strand.Index=wisp; strand.Frame=flare; strand.Head=head; strand.Start=seg; strand.Clock=frame;
              // Each wisp's offset is its index minus 2, times 0.15.
              strand.bzo=(wisp.bzt-2)*0.15;
              strand.bzr=0.95+0.12*Math.Sin(wisp.bzt*2.1+clock*0.01);
              CxCurve(g,flameOrange,fa*0.75,0.65,14,false,new Func<double,double>(strand.StrandX),new Func<double,double>(strand.StrandY));
            }
            // Eight embers, each with its own staggered phase, drift outward along the flare. They
            // shrink and fade as et rises toward 1, and every third one also gets a red four-sided
            // outline.
            for(int e=0;e<8;e++){
              double et=(clock*0.0016+e*0.131+phase)%1.0;
              double emX=flare.bzmx+flare.bzux*flare.bzL*(0.2+et*1.15)+flare.bznx*flare.bzL*(Math.Sin(e*2.39)*0.32*et+Math.Sin(clock*0.01+e)*0.05);
              double emY=flare.bzmy+flare.bzuy*flare.bzL*(0.2+et*1.15)+flare.bzny*flare.bzL*(Math.Sin(e*2.39)*0.32*et+Math.Sin(clock*0.01+e)*0.05);
              CxDisc(g,flameOrange,fa*(1-et)*0.3,emX,emY,2.8*(1-et*0.5));
              CxDisc(g,flameCream,fa*(1-et),emX,emY,0.9*(1-et*0.5));
              if(e%3==0) CxNeonPoly(g,flameRed,fa*(1-et),0.55,emX,emY,4,2.0,clock*0.01+e);
            }
          }
        }
        // This break ends the only case. Each iteration then moves on to the next newer segment.
        break;}
    }
  }
}
    }

}
