/*
 * Paints three creature-styled cursor trails, "ascorp", "awraith" and "awasp", from a list of
 * time-stamped points in which index 0 is the head. The loop walks the pairs from the oldest end
 * toward index 0. It fades each pair by its age against a duration set by Settings.Length and
 * TrailMul, so newer segments, and finally the head, are painted over older ones. Each style
 * splits its tail into zones by comparing the trArc entries of a segment's two ends against
 * multiples of a unit derived from width. All three read the form fields born, trArc, lowDetail
 * and noHead.
 */
using System; 
using System.Collections.Generic; 
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing; 
using System.Drawing.Drawing2D; 
using System.Linq; 
using System.Runtime.CompilerServices;
using System.Web.Script.Serialization;
using System.Windows.Forms; 
using Microsoft.Win32;
using Microsoft.Web.WebView2.Core; 
using Microsoft.Web.WebView2.WinForms; 

namespace CursorStudioComplete {
internal sealed partial class Overlay : Form{
 /// <summary>
 /// Exits before any drawing for "none", for particle trails and when fewer than two points exist,
 /// because each step paints the segment between a point and the next newer one. Per-style filters
 /// then thin the segments. The switch adds geometry only for its three cases; any other
 /// non-particle value gets just the glow segment, as there is no default branch.
 /// </summary>
 private void DrawTrailList_11(Graphics g,List<PointAge> history){
  string trail=Settings.Trail;
  if(trail=="none"||IsParticleTrail(trail)||history.Count<2)return;
  // Ages come from Stopwatch ticks, the scale PointAge.Time is subtracted from, converted to
  // milliseconds with Stopwatch.Frequency. clock is milliseconds since born and is the shared
  // phase for every animation here, so all segments move in step within one frame.
  long now=Stopwatch.GetTimestamp();
  double clock=(DateTime.UtcNow-born).TotalMilliseconds;
  // Trail lifetime in milliseconds: with Length 10 and a TrailMul of 1, dur = 120 + 140 = 260, so
  // a point 130 ms old is halfway faded. TrailOpacity and Glow are percentages scaled to 0..1.
  double dur=(120.0+Settings.Length*14.0)*TrailMul(trail);double tOp=Settings.TrailOpacity/100.0;
  double glow=Settings.Glow/100.0;
  double rs=Settings.ColorSpeed/100.0;
  // CycCol is given the clock, so both colors may vary between frames; c is the main stroke color
  // and c2 the accent used for highlights, eyes and wings below.
  Color c=CycCol(Settings.TrailColor, clock);
  Color c2=CycCol(Settings.TrailColor2, clock);
  // Walks from the oldest pair toward index 0, so the head, drawn when i == 1, comes last and lies
  // on top. Note that curPt is the older end of each pair and prev the newer one.
  for(int i=history.Count-1;i>0;i--){
   PointAge curPt=history[i];PointAge prev=history[i-1];
   // Age is taken from the newer end. f runs from 1 for a fresh point to 0 at dur: with dur 260,
   // age 65 ms gives f = 0.75, while age 300 ms gives f < 0 and the segment is skipped.
   double age=(now-prev.Time)*1000.0/Stopwatch.Frequency;double f=1.0-age/dur;
   if(f<=0)continue;
   // Gap patterns keyed on the point counter N: dash draws three points then skips three (N 0–2
   // drawn, 3–5 skipped), echo keeps every fourth, beads every second, footprints and stitch every
   // third.
   if(trail=="dash" && (prev.N/3)%2==1)continue;
   if(trail=="echo" && prev.N%4!=0)continue;
   if(trail=="beads" && prev.N%2!=0)continue;
   if(trail=="footprints" && prev.N%3!=0)continue;
   if(trail=="stitch" && prev.N%3!=0)continue;
   // Morse keeps N mod 6 equal to 0, 1, 2 and 4, a long mark followed by a short one.
   if(trail=="morse" && (prev.N%6==3||prev.N%6==5))continue;
   // Width shrinks with age but never below 0.6 px; Width 10 at f 0.75 gives 7.5.
   double tw=Math.Max(0.6,Settings.Width*f);
   // Opacity stays at full TrailOpacity while f is at least 1/1.2 ≈ 0.83, then falls linearly; at
   // f = 0.5 it is 0.6 × tOp.
   double al=tOp*Math.Min(1.0,f*1.2);
   double x1=curPt.P.X,y1=curPt.P.Y,x0=prev.P.X,y0=prev.P.Y;
   Color col=c;
   // Rainbow hue advances with time scaled by ColorSpeed and by 5 per point index, so neighbors
   // differ in hue. Gradient mixes c toward c2 with weight 1 − f, which is 0 for a fresh point and
   // grows as it ages.
   if(trail=="rainbow")col=Hsl(clock*rs/6.0+prev.N*5,0.9,0.62);
   else if(trail=="gradient")col=Mix(c,c2,1.0-f);
   // glow under the trail
   if(glow>0 && trail!="comet" && !lowDetail) Seg(g,col,al*glow*0.4,tw*2.8+2,x1,y1,x0,y0);
   // The glow pass above, skipped for comet and in lowDetail mode, lies under each of the three
   // styles. It uses width tw*2.8+2 and opacity al*glow*0.4, for example 0.12 for Glow 50 and al
   // 0.6.
   switch(trail){
    case "ascorp": {
     // AScorp — banded tail with neon edges, a stinger where the tail
     // reaches its full length and floating crystals beyond it.
     double cur=trArc[i-1];
     // Unit derived from Width alone: Width 10 gives (4.5 + 5) × 1.45 = 13.775. cur is the trArc
     // entry of the newer end and pwAt that of the older end. Both are compared with multiples of
     // this unit to choose the tail zone.
     double agedTail=(Settings.Width*0.45+5)*1.45;
     // Direction from the point four steps older, clamped to the last index, toward the newer end.
     // Spanning several samples smooths jitter between adjacent points.
     double ax0=x0-history[Math.Min(history.Count-1,i+4)].P.X,ay0=y0-history[Math.Min(history.Count-1,i+4)].P.Y;
     double prevLen2=Math.Sqrt(ax0*ax0+ay0*ay0);
     // Under 1.5 px of span, as when the cursor is nearly still or at the oldest pair where the
     // clamp picks curPt itself, it falls back to the single segment.
     if(prevLen2<1.5){ax0=x0-x1;ay0=y0-y1;prevLen2=Math.Sqrt(ax0*ax0+ay0*ay0);}
     // The 0.001 keeps the division finite when both points coincide.
     prevLen2+=0.001;double perpNX_=ax0/prevLen2, perpNY_=ay0/prevLen2;
     // The unit direction turned by 90 degrees, used to push edges and stinger parts sideways.
     double nxs=-perpNY_, nys=perpNX_;
     double pwAt=trArc[i];
     // Stinger position along the tail: 6.5 units, about 89.5 for a 13.775 unit. The banded body
     // fills the zone from 1.3 units up to here.
     double scorpLen=agedTail*6.5;
     if(cur>agedTail*1.3 && cur<scorpLen){
      // lostp is progress through the band zone, 0 at its start and near 1 at the stinger. The
      // band narrows from 0.4 to 0.23 units, 5.5 to 3.2 px for a 13.775 unit.
      double lostp=(cur-agedTail*1.3)/(scorpLen-agedTail*1.3);
      double bandW=agedTail*(0.4-0.17*lostp);
      // Opacity is boosted by 1.3 and capped at 1, so the band stays solid a little longer than
      // the plain trail.
      double aa=Math.Min(1.0,al*1.3);
      // colored halo + dark core
      CxSeg(g,c,aa*0.15,bandW*2.6,x1,y1,x0,y0);
      // The wide faint halo goes first, then the narrower near-black core over it, leaving a
      // colored rim; swapping the order would hide the core.
      CxSeg(g,Color.FromArgb(12,10,24),aa*0.9,bandW*1.8,x1,y1,x0,y0);
      // neon edges
      CxNeon(g,c,aa,0.7,x1+nxs*bandW*0.9,y1+nys*bandW*0.9,x0+nxs*bandW*0.9,y0+nys*bandW*0.9);
      // Both neon edges sit 0.9 band widths either side of the centerline, exactly on the edge of
      // the core, whose width is 1.8 band widths.
      CxNeon(g,c,aa,0.7,x1-nxs*bandW*0.9,y1-nys*bandW*0.9,x0-nxs*bandW*0.9,y0-nys*bandW*0.9);
      // segment plates
      if(prev.N%3==0){
       // Plates appear on every third point, centered on the newer end. Each has a hexagon aligned
       // to the tail direction, a smaller inner hexagon turned 0.52 rad, a white crossbar along
       // the normal and a center dot.
       double tip2=Math.Atan2(ay0,ax0);
       CxNeonPoly(g,c,aa,0.63,x0,y0,6,bandW*0.85,tip2 );
       CxNeonPoly(g,c2,aa*0.7,0.42,x0,y0,6,bandW*0.45,tip2 + 0.52);
       CxSeg(g,Color.White,aa*0.5,0.35,x0-nxs*bandW*0.85,y0-nys*bandW*0.85,x0+nxs*bandW*0.85,y0+nys*bandW*0.85);
       CxDisc(g,c2,aa,x0,y0,bandW*0.12+0.2);
      }
      // stinger where the tail crosses its full length
      bool showHead=pwAt>=scorpLen && cur<scorpLen;
      // True only for the segment whose newer end lies before scorpLen and whose older end lies at
      // or past it. The stinger therefore appears where the band zone meets the crystal zone.
      if(showHead){
       // bulb
       double hbx=x0-ax0/prevLen2*agedTail*0.5,hby=y0-ay0/prevLen2*agedTail*0.5;
       // The bulb sits half a unit behind the crossing point, against the tail direction, and is
       // aligned with it. The dark fill comes before the outline and hexagon so they stay visible.
       double ang=Math.Atan2(ay0,ax0);
       CxEllF(g,Color.FromArgb(12,10,24),aa,hbx,hby,ang,agedTail*0.55,agedTail*0.38);
       CxEllS(g,c2,aa,0.75,hbx,hby,ang,agedTail*0.55,agedTail*0.38);
       CxNeonPoly(g,c2,aa*0.7,0.42,hbx,hby,6,agedTail*0.25,ang);
       // curved barb + venom drop
       double hdx=hbx-ax0/prevLen2*agedTail*0.5,hdy=hby-ay0/prevLen2*agedTail*0.5;
       // The barb is one curve drawn twice, first wide and faint as a glow and then thin and
       // white. It starts a further half unit back and bends sideways along the normal as u grows.
       CxCurve(g,c2,aa*0.3,1.9,10,false,u=>hdx-ax0/prevLen2*agedTail*0.7*Math.Sin(u*2.2)+nxs*agedTail*0.8*(1-Math.Cos(u*2.2)),u=>hdy-ay0/prevLen2*agedTail*0.7*Math.Sin(u*2.2)+nys*agedTail*0.8*(1-Math.Cos(u*2.2))); CxCurve(g,Color.White,aa,0.65,10,false, u=>hdx-ax0/prevLen2*agedTail*0.7*Math.Sin(u*2.2)+nxs*agedTail*0.8*(1-Math.Cos(u*2.2)),u=>hdy-ay0/prevLen2*agedTail*0.7*Math.Sin(u*2.2)+nys*agedTail*0.8*(1-Math.Cos(u*2.2)));
       // The venom bead uses the barb's formula with u set to 1, so it sits on the barb at
       // parameter value 1.
       double beadX=hdx-ax0/prevLen2*agedTail*0.7*Math.Sin(2.2)+nxs*agedTail*0.8*(1-Math.Cos(2.2));
       double beadY=hdy-ay0/prevLen2*agedTail*0.7*Math.Sin(2.2)+nys*agedTail*0.8*(1-Math.Cos(2.2));
       CxDisc(g,c2,aa*0.35,beadX,beadY,agedTail*0.25);
       CxDisc(g,c2,aa,beadX,beadY,0.85);
       // ah repeats from 0 to 1 every 1/0.0015 ≈ 667 ms. The drop falls up to two units below the
       // bead while fading out, then restarts.
       double ah=clock*0.0015%1;
       CxDisc(g,c2,aa*(1-ah),beadX,beadY+ah*agedTail*2,0.7);
      }
     }
     // floating crystal beyond the stinger
     if(cur>=scorpLen && prev.N%3==0){
      // Past the stinger, every third point gets a triangle offset sideways by sin(N × 1.9) × 1.4
      // units, so crystals scatter but stay fixed to their point. The triangle spins with the
      // clock and alternates c and c2, because successive multiples of three alternate in parity.
      double cryX=x0+nxs*Math.Sin(prev.N*1.9)*agedTail*1.4, cryY=y0+nys*Math.Sin(prev.N*1.9)*agedTail*1.4;
      double cryR=agedTail*0.2;
      double ph=clock*0.003+prev.N;
      CxNeonTri(g,prev.N%2==0?c:c2,al,0.5,cryX+Math.Cos(ph)*cryR*1.6,cryY+Math.Sin(ph)*cryR*1.6,cryX+Math.Cos(ph+2.4)*cryR,cryY+Math.Sin(ph+2.4)*cryR,cryX+Math.Cos(ph-2.4)*cryR,cryY+Math.Sin(ph-2.4)*cryR);
     }
     // The head is drawn once per frame, on the pair holding index 0, unless noHead is set. It
     // uses its own heading from index 0 back to the point seven steps older rather than the
     // segment tangent.
     if(i==1 && !noHead){
      // AScorp head: legs, claws and armoured body
      double hdx=history[0].P.X-history[Math.Min(history.Count-1,7)].P.X,hdy=history[0].P.Y-history[Math.Min(history.Count-1,7)].P.Y;
      // Under 2 px of travel the heading falls back to the first segment. ux, uy then points
      // forward and vx, vy sideways, and every head coordinate below is the center plus forward
      // and sideways multiples of headW.
      double hlen=Math.Sqrt(hdx*hdx+hdy*hdy); if(hlen<2){hdx=x0-x1;hdy=y0-y1;hlen=Math.Sqrt(hdx*hdx+hdy*hdy);} hlen+=0.001;
      double ux=hdx/hlen,uy=hdy/hlen,vx=-uy,vy=ux;
      // headW repeats the tail unit formula, so head and tail scale together with Width.
      double headW=(Settings.Width*0.45+5)*1.45;
      double hcx=history[0].P.X,hcy=history[0].P.Y;
      double aa=Math.Min(1.0,al*1.5);
      // Claw opening swings between 0.05 and 0.55 head widths, with a period of 2π/0.006 ≈ 1047
      // ms.
      double clawOpen=0.3+0.25*Math.Sin(clock*0.006);
      // legs, one side
      for(int si=0;si<4;si++){
       // Each leg is a two-part neon line from the body to a knee and a foot. The ±0.28 swing
       // alpha shifts knee and foot forward or back, and the 1.5 rad phase step per leg keeps the
       // four legs out of step.
       double alpha=Math.Sin(clock*0.015+si*1.5+0)*0.28;
       double sx_=hcx+ux*headW*(-0.15-si*0.35)+vx*headW*0.6;
       double sy_=hcy+uy*headW*(-0.15-si*0.35)+vy*headW*0.6;
       double segX=hcx+ux*headW*(-0.1-si*0.42+alpha)+vx*headW*1.3;
       double segY=hcy+uy*headW*(-0.1-si*0.42+alpha)+vy*headW*1.3;
       double bx_=hcx+ux*headW*(-0.3-si*0.5+alpha*1.4)+vx*headW*1.75, by_=hcy+uy*headW*(-0.3-si*0.5+alpha*1.4)+vy*headW*1.75;
       CxNeon(g,c,aa,0.7,sx_,sy_,segX,segY);
       CxNeon(g,c,aa,0.65,segX,segY,bx_,by_);
       CxDisc(g,c2,aa,segX,segY,0.5);
       CxDisc(g,Color.White,aa,bx_,by_,0.42);
      }
      // claw arm + pincer
      CxNeon(g,c,aa,0.9,hcx+ux*headW*0.6+vx*headW*0.45,hcy+uy*headW*0.6+vy*headW*0.45,hcx+ux*headW*1.3+vx*headW*1.0,hcy+uy*headW*1.3+vy*headW*1.0);
      // Claw arm, from shoulder to elbow and elbow to wrist, with the pincer ellipse centered 2.2
      // head widths forward and tilted 0.25 rad.
      CxNeon(g,c,aa,0.9,hcx+ux*headW*1.3+vx*headW*1.0,hcy+uy*headW*1.3+vy*headW*1.0,hcx+ux*headW*1.95+vx*headW*0.85,hcy+uy*headW*1.95+vy*headW*0.85);
      CxEllF(g,Color.FromArgb(12,10,24),aa,hcx+ux*headW*2.2+vx*headW*0.8,hcy+uy*headW*2.2+vy*headW*0.8,Math.Atan2(uy,ux)-0.25,headW*0.45,headW*0.28);
      CxEllS(g,c,aa,0.75,hcx+ux*headW*2.2+vx*headW*0.8,hcy+uy*headW*2.2+vy*headW*0.8,Math.Atan2(uy,ux)-0.25,headW*0.45,headW*0.28);
      CxNeonPoly(g,c2,aa*0.7,0.42,hcx+ux*headW*2.2+vx*headW*0.8,hcy+uy*headW*2.2+vy*headW*0.8,6,headW*0.18,Math.Atan2(uy,ux));
      CxNeon(g,c2,aa,0.75,hcx+ux*headW*2.55+vx*headW*0.65,hcy+uy*headW*2.55+vy*headW*0.65,hcx+ux*headW*3.25+vx*headW*0.5,hcy+uy*headW*3.25+vy*headW*0.5);
      // Only the lower jaw's tip moves outward by clawOpen, which animates the pinch; white dots
      // mark both tips.
      CxNeon(g,c2,aa,0.75,hcx+ux*headW*2.55+vx*headW*0.95,hcy+uy*headW*2.55+vy*headW*0.95,hcx+ux*headW*3.2+vx*headW*(0.95+clawOpen),hcy+uy*headW*3.2+vy*headW*(0.95+clawOpen));
      CxDisc(g,Color.White,aa,hcx+ux*headW*3.25+vx*headW*0.5,hcy+uy*headW*3.25+vy*headW*0.5,0.42);
      CxDisc(g,Color.White,aa,hcx+ux*headW*3.2+vx*headW*(0.95+clawOpen),hcy+uy*headW*3.2+vy*headW*(0.95+clawOpen),0.42);
      // legs, other side
      for(int si=0;si<4;si++){
       // Mirrored legs; the added 3.1416 phase puts each half a cycle behind its partner, so
       // opposite legs alternate.
       double alpha=Math.Sin(clock*0.015+si*1.5+3.1416)*0.28;
       double sx_=hcx+ux*headW*(-0.15-si*0.35)+vx*headW*-0.6;
       double sy_=hcy+uy*headW*(-0.15-si*0.35)+vy*headW*-0.6;
       double segX=hcx+ux*headW*(-0.1-si*0.42+alpha)+vx*headW*-1.3;
       double segY=hcy+uy*headW*(-0.1-si*0.42+alpha)+vy*headW*-1.3;
       double bx_=hcx+ux*headW*(-0.3-si*0.5+alpha*1.4)+vx*headW*-1.75, by_=hcy+uy*headW*(-0.3-si*0.5+alpha*1.4)+vy*headW*-1.75;
       CxNeon(g,c,aa,0.7,sx_,sy_,segX,segY);
       CxNeon(g,c,aa,0.65,segX,segY,bx_,by_);
       CxDisc(g,c2,aa,segX,segY,0.5);
       CxDisc(g,Color.White,aa,bx_,by_,0.42);
      }
      // Mirror of the first claw, with sideways factors negated and the pincer tilt reversed.
      CxNeon(g,c,aa,0.9,hcx+ux*headW*0.6+vx*headW*-0.45,hcy+uy*headW*0.6+vy*headW*-0.45,hcx+ux*headW*1.3+vx*headW*-1.0,hcy+uy*headW*1.3+vy*headW*-1.0);
      CxNeon(g,c,aa,0.9,hcx+ux*headW*1.3+vx*headW*-1.0,hcy+uy*headW*1.3+vy*headW*-1.0,hcx+ux*headW*1.95+vx*headW*-0.85,hcy+uy*headW*1.95+vy*headW*-0.85);
      CxEllF(g,Color.FromArgb(12,10,24),aa,hcx+ux*headW*2.2+vx*headW*-0.8,hcy+uy*headW*2.2+vy*headW*-0.8,Math.Atan2(uy,ux)+0.25,headW*0.45,headW*0.28);
      CxEllS(g,c,aa,0.75,hcx+ux*headW*2.2+vx*headW*-0.8,hcy+uy*headW*2.2+vy*headW*-0.8,Math.Atan2(uy,ux)+0.25,headW*0.45,headW*0.28);
      CxNeonPoly(g,c2,aa*0.7,0.42,hcx+ux*headW*2.2+vx*headW*-0.8,hcy+uy*headW*2.2+vy*headW*-0.8,6,headW*0.18,Math.Atan2(uy,ux));
      CxNeon(g,c2,aa,0.75,hcx+ux*headW*2.55+vx*headW*-0.65,hcy+uy*headW*2.55+vy*headW*-0.65,hcx+ux*headW*3.25+vx*headW*-0.5,hcy+uy*headW*3.25+vy*headW*-0.5);
      CxNeon(g,c2,aa,0.75,hcx+ux*headW*2.55+vx*headW*-0.95,hcy+uy*headW*2.55+vy*headW*-0.95,hcx+ux*headW*3.2+vx*headW*(-(0.95+clawOpen)),hcy+uy*headW*3.2+vy*headW*(-(0.95+clawOpen)));
      CxDisc(g,Color.White,aa,hcx+ux*headW*3.25+vx*headW*-0.5,hcy+uy*headW*3.25+vy*headW*-0.5,0.42);
      CxDisc(g,Color.White,aa,hcx+ux*headW*3.2+vx*headW*(-(0.95+clawOpen)),hcy+uy*headW*3.2+vy*headW*(-(0.95+clawOpen)),0.42);
      // armoured body (dark fill + neon outline)
      CxTri(g,Color.FromArgb(12,10,24),aa*0.9,hcx+ux*headW*(-0.3)+vx*headW*(0),hcy+uy*headW*(-0.3)+vy*headW*(0), hcx+ux*headW*(0.95)+vx*headW*(0), hcy+uy*headW*(0.95)+vy*headW*(0), hcx+ux*headW*(0.6)+vx*headW*(0.55), hcy+uy*headW*(0.6)+vy*headW*(0.55));
      // The body is a fan of ten dark triangles sharing a point 0.3 head widths behind center and
      // covering a ten-cornered outline. The same corners are then traced in neon in order, so a
      // corner changed in the fill must also change in the outline.
      CxTri(g,Color.FromArgb(12,10,24),aa*0.9,hcx+ux*headW*(-0.3)+vx*headW*(0),hcy+uy*headW*(-0.3)+vy*headW*(0), hcx+ux*headW*(0.6)+vx*headW*(0.55), hcy+uy*headW*(0.6)+vy*headW*(0.55), hcx+ux*headW*(-0.2)+vx*headW*(0.75), hcy+uy*headW*(-0.2)+vy*headW*(0.75));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.9,hcx+ux*headW*(-0.3)+vx*headW*(0),hcy+uy*headW*(-0.3)+vy*headW*(0), hcx+ux*headW*(-0.2)+vx*headW*(0.75), hcy+uy*headW*(-0.2)+vy*headW*(0.75), hcx+ux*headW*(-1.0)+vx*headW*(0.62), hcy+uy*headW*(-1.0)+vy*headW*(0.62));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.9,hcx+ux*headW*(-0.3)+vx*headW*(0),hcy+uy*headW*(-0.3)+vy*headW*(0), hcx+ux*headW*(-1.0)+vx*headW*(0.62), hcy+uy*headW*(-1.0)+vy*headW*(0.62), hcx+ux*headW*(-1.4)+vx*headW*(0.32), hcy+uy*headW*(-1.4)+vy*headW*(0.32));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.9,hcx+ux*headW*(-0.3)+vx*headW*(0),hcy+uy*headW*(-0.3)+vy*headW*(0), hcx+ux*headW*(-1.4)+vx*headW*(0.32), hcy+uy*headW*(-1.4)+vy*headW*(0.32), hcx+ux*headW*(-1.55)+vx*headW*(0), hcy+uy*headW*(-1.55)+vy*headW*(0));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.9,hcx+ux*headW*(-0.3)+vx*headW*(0),hcy+uy*headW*(-0.3)+vy*headW*(0), hcx+ux*headW*(-1.55)+vx*headW*(0), hcy+uy*headW*(-1.55)+vy*headW*(0), hcx+ux*headW*(-1.4)+vx*headW*(-0.32), hcy+uy*headW*(-1.4)+vy*headW*(-0.32));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.9,hcx+ux*headW*(-0.3)+vx*headW*(0),hcy+uy*headW*(-0.3)+vy*headW*(0), hcx+ux*headW*(-1.4)+vx*headW*(-0.32), hcy+uy*headW*(-1.4)+vy*headW*(-0.32), hcx+ux*headW*(-1.0)+vx*headW*(-0.62), hcy+uy*headW*(-1.0)+vy*headW*(-0.62));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.9,hcx+ux*headW*(-0.3)+vx*headW*(0),hcy+uy*headW*(-0.3)+vy*headW*(0), hcx+ux*headW*(-1.0)+vx*headW*(-0.62), hcy+uy*headW*(-1.0)+vy*headW*(-0.62), hcx+ux*headW*(-0.2)+vx*headW*(-0.75), hcy+uy*headW*(-0.2)+vy*headW*(-0.75));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.9,hcx+ux*headW*(-0.3)+vx*headW*(0),hcy+uy*headW*(-0.3)+vy*headW*(0), hcx+ux*headW*(-0.2)+vx*headW*(-0.75), hcy+uy*headW*(-0.2)+vy*headW*(-0.75), hcx+ux*headW*(0.6)+vx*headW*(-0.55), hcy+uy*headW*(0.6)+vy*headW*(-0.55));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.9,hcx+ux*headW*(-0.3)+vx*headW*(0),hcy+uy*headW*(-0.3)+vy*headW*(0), hcx+ux*headW*(0.6)+vx*headW*(-0.55), hcy+uy*headW*(0.6)+vy*headW*(-0.55), hcx+ux*headW*(0.95)+vx*headW*(0), hcy+uy*headW*(0.95)+vy*headW*(0));
      // The outline goes after all fills so no triangle covers it. The legs and claws painted
      // earlier lie under the body.
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(0.95)+vx*headW*(0),hcy+uy*headW*(0.95)+vy*headW*(0), hcx+ux*headW*(0.6)+vx*headW*(0.55), hcy+uy*headW*(0.6)+vy*headW*(0.55));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(0.6)+vx*headW*(0.55), hcy+uy*headW*(0.6)+vy*headW*(0.55), hcx+ux*headW*(-0.2)+vx*headW*(0.75), hcy+uy*headW*(-0.2)+vy*headW*(0.75));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(-0.2)+vx*headW*(0.75), hcy+uy*headW*(-0.2)+vy*headW*(0.75), hcx+ux*headW*(-1.0)+vx*headW*(0.62), hcy+uy*headW*(-1.0)+vy*headW*(0.62));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(-1.0)+vx*headW*(0.62), hcy+uy*headW*(-1.0)+vy*headW*(0.62), hcx+ux*headW*(-1.4)+vx*headW*(0.32), hcy+uy*headW*(-1.4)+vy*headW*(0.32));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(-1.4)+vx*headW*(0.32), hcy+uy*headW*(-1.4)+vy*headW*(0.32), hcx+ux*headW*(-1.55)+vx*headW*(0), hcy+uy*headW*(-1.55)+vy*headW*(0));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(-1.55)+vx*headW*(0), hcy+uy*headW*(-1.55)+vy*headW*(0), hcx+ux*headW*(-1.4)+vx*headW*(-0.32), hcy+uy*headW*(-1.4)+vy*headW*(-0.32));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(-1.4)+vx*headW*(-0.32), hcy+uy*headW*(-1.4)+vy*headW*(-0.32), hcx+ux*headW*(-1.0)+vx*headW*(-0.62), hcy+uy*headW*(-1.0)+vy*headW*(-0.62));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(-1.0)+vx*headW*(-0.62), hcy+uy*headW*(-1.0)+vy*headW*(-0.62), hcx+ux*headW*(-0.2)+vx*headW*(-0.75), hcy+uy*headW*(-0.2)+vy*headW*(-0.75));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(-0.2)+vx*headW*(-0.75), hcy+uy*headW*(-0.2)+vy*headW*(-0.75), hcx+ux*headW*(0.6)+vx*headW*(-0.55), hcy+uy*headW*(0.6)+vy*headW*(-0.55));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(0.6)+vx*headW*(-0.55), hcy+uy*headW*(0.6)+vy*headW*(-0.55), hcx+ux*headW*(0.95)+vx*headW*(0), hcy+uy*headW*(0.95)+vy*headW*(0));
      // plate lines across the body
      CxSeg(g,c,aa*0.6,0.5,hcx+ux*headW*(-0.2)+vx*headW*(0.7), hcy+uy*headW*(-0.2)+vy*headW*(0.7),hcx+ux*headW*(-0.2)+vx*headW*(-0.7), hcy+uy*headW*(-0.2)+vy*headW*(-0.7));
      // Crossbars at 0.2, 0.6 and 1.0 head widths behind center, then faint white ribs from a
      // point 0.2 ahead out to six outline corners.
      CxSeg(g,c,aa*0.6,0.5,hcx+ux*headW*(-0.6)+vx*headW*(0.7), hcy+uy*headW*(-0.6)+vy*headW*(0.7),hcx+ux*headW*(-0.6)+vx*headW*(-0.7), hcy+uy*headW*(-0.6)+vy*headW*(-0.7));
      CxSeg(g,c,aa*0.6,0.5,hcx+ux*headW*(-1.0)+vx*headW*(0.7), hcy+uy*headW*(-1.0)+vy*headW*(0.7),hcx+ux*headW*(-1.0)+vx*headW*(-0.7), hcy+uy*headW*(-1.0)+vy*headW*(-0.7));
      CxSeg(g,Color.White,aa*0.35,0.35,hcx+ux*headW*(0.2)+vx*headW*(0),hcy+uy*headW*(0.2)+vy*headW*(0), hcx+ux*headW*(-0.2)+vx*headW*(0.75), hcy+uy*headW*(-0.2)+vy*headW*(0.75));
      CxSeg(g,Color.White,aa*0.35,0.35,hcx+ux*headW*(0.2)+vx*headW*(0),hcy+uy*headW*(0.2)+vy*headW*(0), hcx+ux*headW*(-0.2)+vx*headW*(-0.75), hcy+uy*headW*(-0.2)+vy*headW*(-0.75));
      CxSeg(g,Color.White,aa*0.35,0.35,hcx+ux*headW*(0.2)+vx*headW*(0),hcy+uy*headW*(0.2)+vy*headW*(0), hcx+ux*headW*(-1.0)+vx*headW*(0.62), hcy+uy*headW*(-1.0)+vy*headW*(0.62));
      CxSeg(g,Color.White,aa*0.35,0.35,hcx+ux*headW*(0.2)+vx*headW*(0),hcy+uy*headW*(0.2)+vy*headW*(0), hcx+ux*headW*(-1.0)+vx*headW*(-0.62), hcy+uy*headW*(-1.0)+vy*headW*(-0.62));
      CxSeg(g,Color.White,aa*0.35,0.35,hcx+ux*headW*(0.2)+vx*headW*(0),hcy+uy*headW*(0.2)+vy*headW*(0), hcx+ux*headW*(0.6)+vx*headW*(0.55), hcy+uy*headW*(0.6)+vy*headW*(0.55));
      CxSeg(g,Color.White,aa*0.35,0.35,hcx+ux*headW*(0.2)+vx*headW*(0),hcy+uy*headW*(0.2)+vy*headW*(0), hcx+ux*headW*(0.6)+vx*headW*(-0.55), hcy+uy*headW*(0.6)+vy*headW*(-0.55));
      // eyes
      CxDisc(g,c2,aa,hcx+ux*headW*(0.6)+vx*headW*(0.1),hcy+uy*headW*(0.6)+vy*headW*(0.1),headW*0.06+0.15);
      // Four eye dots, an inner pair near the centerline and a wider pair further forward. Each is
      // sized headW × 0.06 + 0.15 so it never vanishes at small widths.
      CxDisc(g,c2,aa,hcx+ux*headW*(0.6)+vx*headW*(-0.1),hcy+uy*headW*(0.6)+vy*headW*(-0.1),headW*0.06+0.15);
      CxDisc(g,c2,aa,hcx+ux*headW*(0.75)+vx*headW*(0.32),hcy+uy*headW*(0.75)+vy*headW*(0.32),headW*0.06+0.15);
      CxDisc(g,c2,aa,hcx+ux*headW*(0.75)+vx*headW*(-0.32),hcy+uy*headW*(0.75)+vy*headW*(-0.32),headW*0.06+0.15);
     }
     break;}
    case "awraith": {
     // AWraith — flowing translucent strands with sparkles and an
     // occasional flare.
     double cur=trArc[i-1];
     // Same width-derived unit as the other styles. The strands fade in from 0.8 units and reach
     // full strength at 1.8.
     double agedWrth=(Settings.Width*0.45+5)*1.45;
     // tangent
     double ax=x0-history[Math.Min(history.Count-1,i+4)].P.X,ay=y0-history[Math.Min(history.Count-1,i+4)].P.Y;
     // Tangent built as in the scorpion case, from four points back with a single-segment fallback
     // under 1.5 px.
     double al2=Math.Sqrt(ax*ax+ay*ay);if(al2<1.5){ax=x0-x1;ay=y0-y1;al2=Math.Sqrt(ax*ax+ay*ay);}al2+=0.001;
     double tux=ax/al2,tuy=ay/al2;double tvx=-tuy,tvy=tux;
     // wlen is 1 minus the faded opacity, so it grows as segments age and is never below 1 −
     // TrailOpacity. It widens the strand spread, deepens the edge wobble and lifts the mist and
     // sparkles.
     double wlen=1.0-al;
     // strands with a soft halo and crisp edges
     if(cur>agedWrth*0.8){
      // a_ ramps linearly from 0 at 0.8 units to 1 at 1.8 units and then stays at 1. With a 13.775
      // unit, a segment at cur 17.9 gets 0.5.
      double a_=Math.Min(1.0,(cur-agedWrth*0.8)/agedWrth);
      double haloA=al*a_;
      for(int _o=0;_o<5;_o++){
       // Five strands indexed −2..2 around the centerline. Each end's lateral offset combines a
       // spacing that widens with wlen and a sine wave keyed to that end's own N and the clock, so
       // an end shared by neighboring segments gets the same wave phase in both.
       double orbit=(_o-2)*agedWrth*(0.25+0.95*wlen)+Math.Sin(prev.N*0.35-clock*0.007+_o*1.1)*agedWrth*0.45*wlen;
       double orbitM=(_o-2)*agedWrth*(0.25+0.95*wlen)+Math.Sin(curPt.N*0.35-clock*0.007+_o*1.1)*agedWrth*0.45*wlen;
       // Strand half-width drops 15% per step from the middle strand, so the outer pair is 70% as
       // wide. It also thins as opacity falls.
       double hw=agedWrth*0.4*(0.35+0.65*al)*(1-Math.Abs(_o-2)*0.15);
       // d alternates between +1 and −0.7 of a fraction of hw with the parity of N plus the strand
       // index, making the edges wobble from point to point. dM is the same value for the other
       // end.
       double d=((prev.N+_o)%2==0?1:-0.7)*hw*(0.15+0.7*wlen);
       double dM=((curPt.N+_o)%2==0?1:-0.7)*hw*(0.15+0.7*wlen);
       double ud=x1+tvx*orbitM;
       double vdo=y1+tvy*orbitM;
       double thc=x0+tvx*orbit;
       double vel=y0+tvy*orbit;
       // Each strand has three layers: a very faint wide halo, a body mixed 55% toward near-black,
       // and two thin edge lines at ±(0.6 hw + d) from the strand center.
       CxSeg(g,c,haloA*0.08,hw*2.4, ud, vdo, thc, vel);
       CxSeg(g,Mix(c,Color.FromArgb(12,10,24),0.55),haloA*0.35,hw*1.2, ud, vdo, thc, vel);
       CxSeg(g,c,haloA*0.5,0.42, ud+tvx*(hw*0.6+dM), vdo+tvy*(hw*0.6+dM), thc+tvx*(hw*0.6+d), vel+tvy*(hw*0.6+d) );
       CxSeg(g,c,haloA*0.5,0.42, ud-tvx*(hw*0.6+dM), vdo-tvy*(hw*0.6+dM), thc-tvx*(hw*0.6+d), vel-tvy*(hw*0.6+d) );
      }
      // faint mist disc every 6th point
      if(prev.N%6==0){
       // Every sixth point adds a faint large disc raised above the point by wlen units, so mist
       // from older segments drifts higher.
       double bx=x0,by=y0-wlen*agedWrth;
       CxDisc(g,c,haloA*0.05,bx,by,agedWrth*(1.2+wlen*2.5));
      }
      // Every fourth point spawns a spiral sparkle, placed sideways by sin(N × 1.7) × 1.6 units
      // and lifted with age. Its radius and rise both grow with u, and its angle turns with N and
      // the clock.
      if(prev.N%4==0){
       // curling sparkle
       double sx=x0+tvx*Math.Sin(prev.N*1.7)*agedWrth*1.6,sy=y0+tvy*Math.Sin(prev.N*1.7)*agedWrth*1.6-wlen*agedWrth*1.5;
       CxCurve(g,c2,haloA*0.7,0.5,10,false,u=>sx+Math.Cos(u*9+prev.N+clock*0.004)*u*agedWrth*0.45,u=>sy+Math.Sin(u*9+prev.N+clock*0.004)*u*agedWrth*0.45-u*agedWrth*0.5);
      }
      // occasional flare
      if(prev.N%11==5){
       // N mod 11 equal to 5 picks one point in eleven for a three-layer flare placed sideways by
       // up to 1.8 units. It uses al rather than haloA, so it is not dimmed near the start of the
       // strand zone.
       double cpx=x0+tvx*agedWrth*1.8*Math.Sin(prev.N),cpy=y0+tvy*agedWrth*1.8*Math.Sin(prev.N);
       CxDisc(g,c2,al*0.25,cpx,cpy,agedWrth*0.45);
       CxDisc(g,c2,al*0.8,cpx,cpy,agedWrth*0.16);
       CxDisc(g,Color.White,al,cpx,cpy,agedWrth*0.06+0.2);
      }
     }
     if(i==1 && !noHead){
      // AWraith head: segmented sides, waving fins, pointed shell with glowing eyes
      double hdx=history[0].P.X-history[Math.Min(history.Count-1,7)].P.X,hdy=history[0].P.Y-history[Math.Min(history.Count-1,7)].P.Y;
      // Heading and sideways axes as in the scorpion head, with the same fallback below 2 px.
      double hlen=Math.Sqrt(hdx*hdx+hdy*hdy); if(hlen<2){hdx=x0-x1;hdy=y0-y1;hlen=Math.Sqrt(hdx*hdx+hdy*hdy);} hlen+=0.001;
      double ux=hdx/hlen,uy=hdy/hlen,vx=-uy,vy=ux;
      double headW=(Settings.Width*0.45+5)*1.45;
      double hcx=history[0].P.X,hcy=history[0].P.Y;
      double aa=Math.Min(1.0,al*1.5);
      // side segments, fading towards the back
      int segs=7;
      // Seven small ellipses per side trail back from 0.4 to about 2.46 head widths and flare
      // outward from 0.75, rippled by a traveling sine wave. Alternate ones are turned 90 degrees,
      // and opacity falls to about 57% at the last.
      for(int si=0;si<segs;si++){
       double segF=si/(double)segs;
       double segX=hcx+ux*headW*(-0.4-segF*2.4)+vx*headW*((1.0)*(0.75+segF*0.6+Math.Sin(segF*4.0-clock*0.006)*0.25)), segY=hcy+uy*headW*(-0.4-segF*2.4)+vy*headW*((1.0)*(0.75+segF*0.6+Math.Sin(segF*4.0-clock*0.006)*0.25));
       CxEllS(g,c,aa*(1.0-segF*0.5), 0.5, segX, segY, Math.Atan2(uy,ux)+(si%2)*1.5708, headW*0.16, headW*0.09);
      }
      for(int si=0;si<segs;si++){
       double segF=si/(double)segs;
       double segX=hcx+ux*headW*(-0.4-segF*2.4)+vx*headW*((-1.0)*(0.75+segF*0.6+Math.Sin(segF*4.0-clock*0.006)*0.25)), segY=hcy+uy*headW*(-0.4-segF*2.4)+vy*headW*((-1.0)*(0.75+segF*0.6+Math.Sin(segF*4.0-clock*0.006)*0.25));
       CxEllS(g,c,aa*(1.0-segF*0.5), 0.5, segX, segY, Math.Atan2(uy,ux)+(si%2)*1.5708, headW*0.16, headW*0.09);
      }
      // waving fins
      CxCurve(g,c2,aa*0.25,1.9,12,false,u=>hcx+ux*headW*(-0.2-u*1.6) +vx*headW*(-0.44+Math.Sin(u*6-clock*0.012)*0.2*(u)),u=>hcy+uy*headW*(-0.2-u*1.6) +vy*headW*(-0.44+Math.Sin(u*6-clock*0.012)*0.2*(u)));
      // Five fins sit at lateral offsets −0.44 to 0.44, with lengths growing from 1.6 to 2.8 head
      // widths. Each is drawn as a wide faint stroke, then a thin bright one. The wave amplitude
      // scales with u, so every fin stays attached at its root while its tip sways.
      CxCurve(g,c2,aa*0.85,0.55,12,false,u=>hcx+ux*headW*(-0.2-u*1.6) +vx*headW*(-0.44+Math.Sin(u*6-clock*0.012)*0.2*(u)),u=>hcy+uy*headW*(-0.2-u*1.6) +vy*headW*(-0.44+Math.Sin(u*6-clock*0.012)*0.2*(u)));
      CxCurve(g,c2,aa*0.25,1.9,12,false,u=>hcx+ux*headW*(-0.2-u*1.9) +vx*headW*(-0.22+Math.Sin(u*6-clock*0.012+1)*0.2*(u)),u=>hcy+uy*headW*(-0.2-u*1.9) +vy*headW*(-0.22+Math.Sin(u*6-clock*0.012+1)*0.2*(u)));
      CxCurve(g,c2,aa*0.85,0.55,12,false,u=>hcx+ux*headW*(-0.2-u*1.9) +vx*headW*(-0.22+Math.Sin(u*6-clock*0.012+1)*0.2*(u)),u=>hcy+uy*headW*(-0.2-u*1.9) +vy*headW*(-0.22+Math.Sin(u*6-clock*0.012+1)*0.2*(u)));
      CxCurve(g,c2,aa*0.25,1.9,12,false,u=>hcx+ux*headW*(-0.2-u*2.2) +vx*headW*(0+Math.Sin(u*6-clock*0.012+2)*0.2*(u)),u=>hcy+uy*headW*(-0.2-u*2.2) +vy*headW*(0+Math.Sin(u*6-clock*0.012+2)*0.2*(u)));
      CxCurve(g,c2,aa*0.85,0.55,12,false,u=>hcx+ux*headW*(-0.2-u*2.2) +vx*headW*(0+Math.Sin(u*6-clock*0.012+2)*0.2*(u)),u=>hcy+uy*headW*(-0.2-u*2.2) +vy*headW*(0+Math.Sin(u*6-clock*0.012+2)*0.2*(u)));
      CxCurve(g,c2,aa*0.25,1.9,12,false,u=>hcx+ux*headW*(-0.2-u*2.5) +vx*headW*(0.22+Math.Sin(u*6-clock*0.012+3)*0.2*(u)),u=>hcy+uy*headW*(-0.2-u*2.5) +vy*headW*(0.22+Math.Sin(u*6-clock*0.012+3)*0.2*(u)));
      CxCurve(g,c2,aa*0.85,0.55,12,false,u=>hcx+ux*headW*(-0.2-u*2.5) +vx*headW*(0.22+Math.Sin(u*6-clock*0.012+3)*0.2*(u)),u=>hcy+uy*headW*(-0.2-u*2.5) +vy*headW*(0.22+Math.Sin(u*6-clock*0.012+3)*0.2*(u)));
      CxCurve(g,c2,aa*0.25,1.9,12,false,u=>hcx+ux*headW*(-0.2-u*2.8) +vx*headW*(0.44+Math.Sin(u*6-clock*0.012+4)*0.2*(u)),u=>hcy+uy*headW*(-0.2-u*2.8) +vy*headW*(0.44+Math.Sin(u*6-clock*0.012+4)*0.2*(u)));
      CxCurve(g,c2,aa*0.85,0.55,12,false,u=>hcx+ux*headW*(-0.2-u*2.8) +vx*headW*(0.44+Math.Sin(u*6-clock*0.012+4)*0.2*(u)),u=>hcy+uy*headW*(-0.2-u*2.8) +vy*headW*(0.44+Math.Sin(u*6-clock*0.012+4)*0.2*(u)));
      // pointed shell (dark fill + neon outline)
      CxTri(g,Color.FromArgb(12,10,24),aa*0.92,hcx+ux*headW*(0)+vx*headW*(0),hcy+uy*headW*(0)+vy*headW*(0), hcx+ux*headW*(1.15)+vx*headW*(0), hcy+uy*headW*(1.15)+vy*headW*(0), hcx+ux*headW*(0.75)+vx*headW*(0.55), hcy+uy*headW*(0.75)+vy*headW*(0.55));
      // The shell is a fan of eight dark triangles from the head center over an eight-cornered
      // outline reaching 1.15 head widths forward and back. The same corners are then traced in
      // neon, so fill and outline must change together.
      CxTri(g,Color.FromArgb(12,10,24),aa*0.92,hcx+ux*headW*(0)+vx*headW*(0),hcy+uy*headW*(0)+vy*headW*(0), hcx+ux*headW*(0.75)+vx*headW*(0.55), hcy+uy*headW*(0.75)+vy*headW*(0.55), hcx+ux*headW*(0)+vx*headW*(0.85), hcy+uy*headW*(0)+vy*headW*(0.85));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.92,hcx+ux*headW*(0)+vx*headW*(0),hcy+uy*headW*(0)+vy*headW*(0), hcx+ux*headW*(0)+vx*headW*(0.85), hcy+uy*headW*(0)+vy*headW*(0.85), hcx+ux*headW*(-0.8)+vx*headW*(0.72), hcy+uy*headW*(-0.8)+vy*headW*(0.72));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.92,hcx+ux*headW*(0)+vx*headW*(0),hcy+uy*headW*(0)+vy*headW*(0), hcx+ux*headW*(-0.8)+vx*headW*(0.72), hcy+uy*headW*(-0.8)+vy*headW*(0.72), hcx+ux*headW*(-1.15)+vx*headW*(0), hcy+uy*headW*(-1.15)+vy*headW*(0));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.92,hcx+ux*headW*(0)+vx*headW*(0),hcy+uy*headW*(0)+vy*headW*(0), hcx+ux*headW*(-1.15)+vx*headW*(0), hcy+uy*headW*(-1.15)+vy*headW*(0), hcx+ux*headW*(-0.8)+vx*headW*(-0.72), hcy+uy*headW*(-0.8)+vy*headW*(-0.72));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.92,hcx+ux*headW*(0)+vx*headW*(0),hcy+uy*headW*(0)+vy*headW*(0), hcx+ux*headW*(-0.8)+vx*headW*(-0.72), hcy+uy*headW*(-0.8)+vy*headW*(-0.72), hcx+ux*headW*(0)+vx*headW*(-0.85), hcy+uy*headW*(0)+vy*headW*(-0.85));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.92,hcx+ux*headW*(0)+vx*headW*(0),hcy+uy*headW*(0)+vy*headW*(0), hcx+ux*headW*(0)+vx*headW*(-0.85), hcy+uy*headW*(0)+vy*headW*(-0.85), hcx+ux*headW*(0.75)+vx*headW*(-0.55), hcy+uy*headW*(0.75)+vy*headW*(-0.55));
      CxTri(g,Color.FromArgb(12,10,24),aa*0.92,hcx+ux*headW*(0)+vx*headW*(0),hcy+uy*headW*(0)+vy*headW*(0), hcx+ux*headW*(0.75)+vx*headW*(-0.55), hcy+uy*headW*(0.75)+vy*headW*(-0.55), hcx+ux*headW*(1.15)+vx*headW*(0), hcy+uy*headW*(1.15)+vy*headW*(0));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(1.15)+vx*headW*(0),hcy+uy*headW*(1.15)+vy*headW*(0), hcx+ux*headW*(0.75)+vx*headW*(0.55), hcy+uy*headW*(0.75)+vy*headW*(0.55));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(0.75)+vx*headW*(0.55), hcy+uy*headW*(0.75)+vy*headW*(0.55), hcx+ux*headW*(0)+vx*headW*(0.85), hcy+uy*headW*(0)+vy*headW*(0.85));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(0)+vx*headW*(0.85), hcy+uy*headW*(0)+vy*headW*(0.85), hcx+ux*headW*(-0.8)+vx*headW*(0.72), hcy+uy*headW*(-0.8)+vy*headW*(0.72));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(-0.8)+vx*headW*(0.72), hcy+uy*headW*(-0.8)+vy*headW*(0.72), hcx+ux*headW*(-1.15)+vx*headW*(0), hcy+uy*headW*(-1.15)+vy*headW*(0));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(-1.15)+vx*headW*(0), hcy+uy*headW*(-1.15)+vy*headW*(0), hcx+ux*headW*(-0.8)+vx*headW*(-0.72), hcy+uy*headW*(-0.8)+vy*headW*(-0.72));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(-0.8)+vx*headW*(-0.72), hcy+uy*headW*(-0.8)+vy*headW*(-0.72), hcx+ux*headW*(0)+vx*headW*(-0.85), hcy+uy*headW*(0)+vy*headW*(-0.85));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(0)+vx*headW*(-0.85), hcy+uy*headW*(0)+vy*headW*(-0.85), hcx+ux*headW*(0.75)+vx*headW*(-0.55), hcy+uy*headW*(0.75)+vy*headW*(-0.55));
      CxNeon(g,c,aa*1.0,1.1,hcx+ux*headW*(0.75)+vx*headW*(-0.55), hcy+uy*headW*(0.75)+vy*headW*(-0.55), hcx+ux*headW*(1.15)+vx*headW*(0), hcy+uy*headW*(1.15)+vy*headW*(0));
      // inner bright arc
      CxCurve(g,Mix(c,Color.White,0.3),aa*0.6,0.5,12,false, u=>hcx+ux*headW*(0.75 -Math.Sin(u*3.1416)*0.15-0.3) +vx*headW*((u-0.5)*1.1),u=>hcy+uy*headW*(0.75 -Math.Sin(u*3.1416)*0.15-0.3) +vy*headW*((u-0.5)*1.1));
      // dark void in the middle
      CxEllF(g,Color.FromArgb(4,2,10),aa,hcx+ux*headW*(0.2)+vx*headW*(0),hcy+uy*headW*(0.2)+vy*headW*(0),Math.Atan2(uy,ux),headW*0.55,headW*0.45); 
      // pulsing eyes
      double gp=0.75+0.25*Math.Sin(clock*0.02);
      // After the dark void covers the shell center and inner arc, the eyes go on top. gp pulses
      // them between 0.5 and 1.0 of aa with a period of about 314 ms. Each eye is a faint disc, a
      // slanted ellipse and a white pupil.
      CxDisc(g,c2,aa*0.3*gp,hcx+ux*headW*(0.35)+vx*headW*(0.2),hcy+uy*headW*(0.35)+vy*headW*(0.2),headW*0.3);
      CxEllF(g,c2,aa*gp,hcx+ux*headW*(0.35)+vx*headW*(0.2),hcy+uy*headW*(0.35)+vy*headW*(0.2),Math.Atan2(uy,ux)+0.5,headW*0.16,headW*0.07);
      CxDisc(g,Color.White,aa*gp,hcx+ux*headW*(0.35)+vx*headW*(0.2),hcy+uy*headW*(0.35)+vy*headW*(0.2),headW*0.03 + 0.12);
      CxDisc(g,c2,aa*0.3*gp,hcx+ux*headW*(0.35)+vx*headW*(-0.2),hcy+uy*headW*(0.35)+vy*headW*(-0.2),headW*0.3);
      CxEllF(g,c2,aa*gp,hcx+ux*headW*(0.35)+vx*headW*(-0.2),hcy+uy*headW*(0.35)+vy*headW*(-0.2),Math.Atan2(uy,ux)+-0.5,headW*0.16,headW*0.07);
      CxDisc(g,Color.White,aa*gp,hcx+ux*headW*(0.35)+vx*headW*(-0.2),hcy+uy*headW*(0.35)+vy*headW*(-0.2),headW*0.03 + 0.12);
     }
     break;}
    case "awasp": {
     // AWasp — striped swelling trunk with neon edges, a tip marker at
     // full length and double streaks with hexagons beyond it.
     double cur=trArc[i-1];
     // Same width-derived unit. The trunk spans 1.2 to 4.4 units, about 16.5 to 60.6 px for a
     // 13.775 unit, and double streaks continue past it.
     double agedA=(Settings.Width*0.45+5)*1.45;
     // tangent
     double ax=x0-history[Math.Min(history.Count-1,i+4)].P.X,ay=y0-history[Math.Min(history.Count-1,i+4)].P.Y;
     double al2=Math.Sqrt(ax*ax+ay*ay);if(al2<1.5){ax=x0-x1;ay=y0-y1;al2=Math.Sqrt(ax*ax+ay*ay);}al2+=0.001;
     double tux=ax/al2,tuy=ay/al2;double tvx=-tuy,tvy=tux;
     // wlen as in the wraith case; here it widens the streak spacing and shifts the hexagons as
     // the trail ages.
     double wlen=1.0-al;
     double pwAt=trArc[i];
     // striped trunk
     if(cur>agedA*1.2 && cur<agedA*4.4){
      // a_ runs from 0 at the trunk's start to 1 at its end. half follows a sine arch raised to
      // 0.7 plus a 0.05-unit floor: about 0.41 units at the start, 0.67 near a_ = 0.41 and 0.05 at
      // the end. Math.Max matters because 3.1416 exceeds π, so the sine dips slightly negative,
      // and Pow of a negative base with exponent 0.7 gives NaN.
      double a_=(cur-agedA*1.2)/(agedA*4.4-agedA*1.2);
      double half=agedA*0.62*Math.Pow(Math.Max(0,Math.Sin(3.1416*(0.15+0.85*a_))),0.7)+agedA*0.05;
      // Stripes alternate every three points between c and the near-black fill: N 0–2 colored, 3–5
      // dark, 6–8 colored.
      Color barColor=Math.Floor(prev.N/3.0)%2==0? c : Color.FromArgb(12,10,24);
      double aa=Math.Min(1.0,al*1.3);
      CxSeg(g,c,aa*0.15,half*2.6,x1,y1,x0,y0);
      CxSeg(g,barColor,aa*0.9,half*1.9,x1,y1,x0,y0);
      // Neon edges at 0.95 × half lie exactly on the edge of the stripe band, whose width is 1.9 ×
      // half, outlining the swelling shape.
      CxNeon(g,c,aa,0.7,x1+tvx*half*0.95,y1+tvy*half*0.95,x0+tvx*half*0.95,y0+tvy*half*0.95);
      CxNeon(g,c,aa,0.7,x1-tvx*half*0.95,y1-tvy*half*0.95,x0-tvx*half*0.95,y0-tvy*half*0.95);
      // A c2 crossbar every third point marks joints across the trunk.
      if(prev.N%3==0){
       CxSeg(g,c2,aa*0.8,0.5,x0-tvx*half*0.9,y0-tvy*half*0.9,x0+tvx*half*0.9,y0+tvy*half*0.9);
      }
      // tip marker where the trunk reaches full length
      if(pwAt>=agedA*4.4 && cur<agedA*4.4){
       // At the segment crossing the trunk's end, a c2 triangle with a 0.24-unit base points 0.9
       // units back against the tail direction, with a soft disc at its tip.
       CxNeonTri(g,c2,aa,0.65,x0+tvx*agedA*0.12,y0+tvy*agedA*0.12,x0-tvx*agedA*0.12,y0-tvy*agedA*0.12,x0-tux*agedA*0.9,y0-tuy*agedA*0.9);
       CxDisc(g,c2,aa*0.4,x0-tux*agedA*0.9,y0-tuy*agedA*0.9,agedA*0.2);
      }
     }
     // double streaks past the trunk
     if(cur>=agedA*4.4){
      // Two parallel streaks at ±0.3 units spread to ±0.6 as wlen grows. region keeps two of every
      // six points at full strength and dims the rest to 35%. floor(clock × 0.03) shifts that
      // pattern one point about every 33 ms, so the bright pair runs along the streaks.
      for(int _s=-1;_s<=1;_s+=2){
       double p=_s*agedA*(0.3+0.3*wlen);
       double region=(prev.N+Math.Floor(clock*0.03))%6<2? 1.0 : 0.35;
       CxSeg(g,c2,al*0.25*region,2.1,x1+tvx*p,y1+tvy*p,x0+tvx*p,y0+tvy*p);
       CxSeg(g,c2,al*region,0.55,x1+tvx*p,y1+tvy*p,x0+tvx*p,y0+tvy*p);
      }
      // Every ninth point past the trunk gets a double hexagon turned 0.5236 rad with a faint disc
      // behind. It is placed sideways by sin(N × 1.3) × 1.6 units and moved down by wlen × 1.5
      // units, so older ones sit lower.
      if(prev.N%9==0){
       double cpx=x0+tvx*Math.Sin(prev.N*1.3)*agedA*1.6,cpy=y0+tvy*Math.Sin(prev.N*1.3)*agedA*1.6+wlen*agedA*1.5;
       CxNeonPoly(g,c,al,0.55,cpx,cpy,6,agedA*0.3,0.5236);
       CxNeonPoly(g,c,al*0.4,0.42,cpx,cpy,6,agedA*0.18,0.5236);
       CxDisc(g,c,al*0.2,cpx,cpy,agedA*0.25);
      }
     }
     if(i==1 && !noHead){
      // AWasp head: flickering wings, legs, striped body, antennae
      double hdx=history[0].P.X-history[Math.Min(history.Count-1,7)].P.X,hdy=history[0].P.Y-history[Math.Min(history.Count-1,7)].P.Y;
      // Heading and sideways axes as in the other heads.
      double hlen=Math.Sqrt(hdx*hdx+hdy*hdy); if(hlen<2){hdx=x0-x1;hdy=y0-y1;hlen=Math.Sqrt(hdx*hdx+hdy*hdy);} hlen+=0.001;
      double ux=hdx/hlen,uy=hdy/hlen,vx=-uy,vy=ux;
      double headW=(Settings.Width*0.45+5)*1.45;
      double hcx=history[0].P.X,hcy=history[0].P.Y;
      double aa=Math.Min(1.0,al*1.5);
      // direction towards the older trail, blended with the heading
      double tdx=history[Math.Min(history.Count-1,17)].P.X-history[0].P.X,tdy=history[Math.Min(history.Count-1,17)].P.Y-history[0].P.Y;
      // td points from the head toward the point seventeen steps older, or along the reverse
      // heading when that point is nearer than two head widths. It is then blended 60/40 with the
      // reverse heading and renormalized, so the wings lean back along the path taken.
      double tlen=Math.Sqrt(tdx*tdx+tdy*tdy); if(tlen<headW*2){tdx=-ux;tdy=-uy;tlen=1;} tdx/=tlen;tdy/=tlen;
      tdx=tdx*0.6-ux*0.4; tdy=tdy*0.6-uy*0.4; tlen=Math.Sqrt(tdx*tdx+tdy*tdy)+0.001;tdx/=tlen;tdy/=tlen;
      // flick swings ±0.3 rad with a period of about 105 ms, the wing beat.
      double flick=Math.Sin(clock*0.06)*0.3;
      // wings, one side
      for(int wi=0;wi<2;wi++){
       // Each wing is drawn twice: once at full opacity with the flick added, then at 25% with the
       // flick reversed and scaled by 0.7, as a motion ghost. The wing axis is td turned by sw
       // toward the sideways axis: 1.25 rad for the front wing, 1.65 for the rear one.
       double sw=1.25+(wi==0?flick:-flick*0.7);
       double invA=wi==0?1:0.25;
       double vx2=tdx*Math.Cos(sw)+vx*Math.Sin(sw);
       double vy2=tdy*Math.Cos(sw)+vy*Math.Sin(sw);
       double perpX2=-vy2,perpY2=vx2;
       double obX=hcx+ux*headW*-0.6+vx*headW*0.2;
       double obY=hcy+uy*headW*-0.6+vy*headW*0.2;
       double obLen=headW*2.4;double obWid=headW*0.32;
       // A wing is two translucent triangles sharing root and tip, one bulging 0.32 head widths to
       // one side at mid-length and the other half as far, plus two c2 edge lines and a white vein
       // to 90% of the length.
       CxTri(g,c2,aa*invA*0.2,obX,obY,obX+vx2*obLen*0.5+perpX2*obWid, obY+vy2*obLen*0.5+perpY2*obWid, obX+vx2*obLen,obY+vy2*obLen);
       CxTri(g,c2,aa*invA*0.12,obX,obY,obX+vx2*obLen*0.5-perpX2*obWid*0.5, obY+vy2*obLen*0.5-perpY2*obWid*0.5, obX+vx2*obLen,obY+vy2*obLen);
       CxSeg(g,c2,aa*invA,0.5,obX,obY,obX+vx2*obLen*0.5+perpX2*obWid,obY+vy2*obLen*0.5+perpY2*obWid);
       CxSeg(g,c2,aa*invA,0.5,obX+vx2*obLen*0.5+perpX2*obWid,obY+vy2*obLen*0.5+perpY2*obWid,obX+vx2*obLen,obY+vy2*obLen);
       CxSeg(g,Color.White,aa*invA*0.4,0.35,obX,obY,obX+vx2*obLen*0.9,obY+vy2*obLen*0.9);
      }
      // Rear wing: same construction, 1.9 head widths long and at 80% opacity.
      for(int wi=0;wi<2;wi++){
       double sw=1.65+(wi==0?flick:-flick*0.7);
       double invA=wi==0?0.8:0.25;
       double vx2=tdx*Math.Cos(sw)+vx*Math.Sin(sw);
       double vy2=tdy*Math.Cos(sw)+vy*Math.Sin(sw);
       double perpX2=-vy2,perpY2=vx2;
       double obX=hcx+ux*headW*-0.6+vx*headW*0.2;
       double obY=hcy+uy*headW*-0.6+vy*headW*0.2;
       double obLen=headW*1.9;double obWid=headW*0.32;
       CxTri(g,c2,aa*invA*0.2,obX,obY,obX+vx2*obLen*0.5+perpX2*obWid, obY+vy2*obLen*0.5+perpY2*obWid, obX+vx2*obLen,obY+vy2*obLen);
       CxTri(g,c2,aa*invA*0.12,obX,obY,obX+vx2*obLen*0.5-perpX2*obWid*0.5, obY+vy2*obLen*0.5-perpY2*obWid*0.5, obX+vx2*obLen,obY+vy2*obLen);
       CxSeg(g,c2,aa*invA,0.5,obX,obY,obX+vx2*obLen*0.5+perpX2*obWid,obY+vy2*obLen*0.5+perpY2*obWid);
       CxSeg(g,c2,aa*invA,0.5,obX+vx2*obLen*0.5+perpX2*obWid,obY+vy2*obLen*0.5+perpY2*obWid,obX+vx2*obLen,obY+vy2*obLen);
       CxSeg(g,Color.White,aa*invA*0.4,0.35,obX,obY,obX+vx2*obLen*0.9,obY+vy2*obLen*0.9);
      }
      // legs, one side
      CxNeon(g,c,aa*0.9,0.55,hcx+ux*headW*-0.3+vx*headW*0.35,hcy+uy*headW*-0.3+vy*headW*0.35,hcx+ux*headW*-0.6+vx*headW*0.95,hcy+uy*headW*-0.6+vy*headW*0.95);
      // Three two-part legs rooted 0.3, 0.6 and 0.9 head widths behind center, kneeing out to 0.95
      // and ending at 1.05 sideways.
      CxNeon(g,c,aa*0.9,0.5,hcx+ux*headW*-0.6+vx*headW*0.95,hcy+uy*headW*-0.6+vy*headW*0.95,hcx+ux*headW*-1.2+vx*headW*1.05,hcy+uy*headW*-1.2+vy*headW*1.05);
      CxNeon(g,c,aa*0.9,0.55,hcx+ux*headW*-0.6+vx*headW*0.35,hcy+uy*headW*-0.6+vy*headW*0.35,hcx+ux*headW*-0.95+vx*headW*0.95,hcy+uy*headW*-0.95+vy*headW*0.95);
      CxNeon(g,c,aa*0.9,0.5,hcx+ux*headW*-0.95+vx*headW*0.95,hcy+uy*headW*-0.95+vy*headW*0.95,hcx+ux*headW*-1.55+vx*headW*1.05,hcy+uy*headW*-1.55+vy*headW*1.05);
      CxNeon(g,c,aa*0.9,0.55,hcx+ux*headW*-0.9+vx*headW*0.35,hcy+uy*headW*-0.9+vy*headW*0.35,hcx+ux*headW*-1.3+vx*headW*0.95,hcy+uy*headW*-1.3+vy*headW*0.95);
      CxNeon(g,c,aa*0.9,0.5,hcx+ux*headW*-1.3+vx*headW*0.95,hcy+uy*headW*-1.3+vy*headW*0.95,hcx+ux*headW*-1.9+vx*headW*1.05,hcy+uy*headW*-1.9+vy*headW*1.05);
      // wings, other side
      for(int wi=0;wi<2;wi++){
       // Mirror side: the sideways term is subtracted and the perpendicular flipped, so these
       // wings fan the other way while sharing flick, and both sides beat together.
       double sw=1.25+(wi==0?flick:-flick*0.7);
       double invA=wi==0?1:0.25;
       double vx2=tdx*Math.Cos(sw)-vx*Math.Sin(sw);
       double vy2=tdy*Math.Cos(sw)-vy*Math.Sin(sw);
       double perpX2=vy2,perpY2=-vx2;
       double obX=hcx+ux*headW*-0.6+vx*headW*-0.2;
       double obY=hcy+uy*headW*-0.6+vy*headW*-0.2;
       double obLen=headW*2.4;double obWid=headW*0.32;
       CxTri(g,c2,aa*invA*0.2,obX,obY,obX+vx2*obLen*0.5+perpX2*obWid, obY+vy2*obLen*0.5+perpY2*obWid, obX+vx2*obLen,obY+vy2*obLen);
       CxTri(g,c2,aa*invA*0.12,obX,obY,obX+vx2*obLen*0.5-perpX2*obWid*0.5, obY+vy2*obLen*0.5-perpY2*obWid*0.5, obX+vx2*obLen,obY+vy2*obLen);
       CxSeg(g,c2,aa*invA,0.5,obX,obY,obX+vx2*obLen*0.5+perpX2*obWid,obY+vy2*obLen*0.5+perpY2*obWid);
       CxSeg(g,c2,aa*invA,0.5,obX+vx2*obLen*0.5+perpX2*obWid,obY+vy2*obLen*0.5+perpY2*obWid,obX+vx2*obLen,obY+vy2*obLen);
       CxSeg(g,Color.White,aa*invA*0.4,0.35,obX,obY,obX+vx2*obLen*0.9,obY+vy2*obLen*0.9);
      }
      // Mirror of the rear wing.
      for(int wi=0;wi<2;wi++){
       double sw=1.65+(wi==0?flick:-flick*0.7);
       double invA=wi==0?0.8:0.25;
       double vx2=tdx*Math.Cos(sw)-vx*Math.Sin(sw);
       double vy2=tdy*Math.Cos(sw)-vy*Math.Sin(sw);
       double perpX2=vy2,perpY2=-vx2;
       double obX=hcx+ux*headW*-0.6+vx*headW*-0.2;
       double obY=hcy+uy*headW*-0.6+vy*headW*-0.2;
       double obLen=headW*1.9;double obWid=headW*0.32;
       CxTri(g,c2,aa*invA*0.2,obX,obY,obX+vx2*obLen*0.5+perpX2*obWid, obY+vy2*obLen*0.5+perpY2*obWid, obX+vx2*obLen,obY+vy2*obLen);
       CxTri(g,c2,aa*invA*0.12,obX,obY,obX+vx2*obLen*0.5-perpX2*obWid*0.5, obY+vy2*obLen*0.5-perpY2*obWid*0.5, obX+vx2*obLen,obY+vy2*obLen);
       CxSeg(g,c2,aa*invA,0.5,obX,obY,obX+vx2*obLen*0.5+perpX2*obWid,obY+vy2*obLen*0.5+perpY2*obWid);
       CxSeg(g,c2,aa*invA,0.5,obX+vx2*obLen*0.5+perpX2*obWid,obY+vy2*obLen*0.5+perpY2*obWid,obX+vx2*obLen,obY+vy2*obLen);
       CxSeg(g,Color.White,aa*invA*0.4,0.35,obX,obY,obX+vx2*obLen*0.9,obY+vy2*obLen*0.9);
      }
      // legs, other side
      CxNeon(g,c,aa*0.9,0.55,hcx+ux*headW*-0.3+vx*headW*-0.35,hcy+uy*headW*-0.3+vy*headW*-0.35,hcx+ux*headW*-0.6+vx*headW*-0.95,hcy+uy*headW*-0.6+vy*headW*-0.95);
      // Mirrored legs with negated sideways factors. Wings and legs go before the body so the body
      // covers their roots.
      CxNeon(g,c,aa*0.9,0.5,hcx+ux*headW*-0.6+vx*headW*-0.95,hcy+uy*headW*-0.6+vy*headW*-0.95,hcx+ux*headW*-1.2+vx*headW*-1.05,hcy+uy*headW*-1.2+vy*headW*-1.05);
      CxNeon(g,c,aa*0.9,0.55,hcx+ux*headW*-0.6+vx*headW*-0.35,hcy+uy*headW*-0.6+vy*headW*-0.35,hcx+ux*headW*-0.95+vx*headW*-0.95,hcy+uy*headW*-0.95+vy*headW*-0.95);
      CxNeon(g,c,aa*0.9,0.5,hcx+ux*headW*-0.95+vx*headW*-0.95,hcy+uy*headW*-0.95+vy*headW*-0.95,hcx+ux*headW*-1.55+vx*headW*-1.05,hcy+uy*headW*-1.55+vy*headW*-1.05);
      CxNeon(g,c,aa*0.9,0.55,hcx+ux*headW*-0.9+vx*headW*-0.35,hcy+uy*headW*-0.9+vy*headW*-0.35,hcx+ux*headW*-1.3+vx*headW*-0.95,hcy+uy*headW*-1.3+vy*headW*-0.95);
      CxNeon(g,c,aa*0.9,0.5,hcx+ux*headW*-1.3+vx*headW*-0.95,hcy+uy*headW*-1.3+vy*headW*-0.95,hcx+ux*headW*-1.9+vx*headW*-1.05,hcy+uy*headW*-1.9+vy*headW*-1.05);
      // abdomen with stinger, then thorax
      CxEllF(g,Color.FromArgb(12,10,24),aa,hcx+ux*headW*-0.55+vx*headW*0,hcy+uy*headW*-0.55+vy*headW*0,Math.Atan2(uy,ux),headW*0.7,headW*0.48);
      // Abdomen ellipse 0.55 behind center, then the spike to 1.0 behind, then the thorax ellipse
      // 0.45 ahead, each with its fill before its outline so the later thorax overlaps the
      // abdomen.
      CxEllS(g,c,aa,0.75,hcx+ux*headW*-0.55+vx*headW*0,hcy+uy*headW*-0.55+vy*headW*0,Math.Atan2(uy,ux),headW*0.7,headW*0.48);
      CxSeg(g,c2,aa*0.6,0.42, hcx+ux*headW*-0.1+vx*headW*0, hcy+uy*headW*-0.1+vy*headW*0, hcx+ux*headW*-1.0+vx*headW*0,hcy+uy*headW*-1.0+vy*headW*0); // tail spike
      CxEllF(g,Color.FromArgb(12,10,24),aa,hcx+ux*headW*0.45+vx*headW*0,hcy+uy*headW*0.45+vy*headW*0,Math.Atan2(uy,ux),headW*0.48,headW*0.5);
      CxEllS(g,c,aa,0.75,hcx+ux*headW*0.45+vx*headW*0,hcy+uy*headW*0.45+vy*headW*0,Math.Atan2(uy,ux),headW*0.48,headW*0.5);
      // eye, one side
      CxEllF(g,c2,aa*0.85,hcx+ux*headW*0.5+vx*headW*0.3,hcy+uy*headW*0.5+vy*headW*0.3,Math.Atan2(uy,ux)+0.5,headW*0.3,headW*0.17);
      // dark dots (4 per side)
      for(int st=0;st<4;st++){
       // st % 2 and floor(st / 2) lay four dots out as a 2×2 grid: 0.4 or 0.55 forward and 0.25 or
       // 0.35 sideways, in head widths.
       CxDisc(g,Color.FromArgb(12,10,24),aa*0.7,hcx+ux*headW*(0.4+st%2*0.15)+vx*headW*(1*(0.25+Math.Floor(st/2.0)*0.1)),
          hcy+uy*headW*(0.4+st%2*0.15)+vy*headW*(1*(0.25+Math.Floor(st/2.0)*0.1)),0.28);
      }
      // A forward stroke in c from 0.85 head widths out that sways slightly with the clock; the
      // mirrored call below negates its whole sideways term.
      CxCurve(g,c,aa,0.7,8,false,u=>hcx+ux*headW*(0.85+Math.Sin(u*2.2)*0.35) +vx*headW*(0.2-u*0.18+Math.Sin(clock*0.015)*0.04),u=>hcy+uy*headW*(0.85+Math.Sin(u*2.2)*0.35) +vy*headW*(0.2-u*0.18+Math.Sin(clock*0.015)*0.04));
      // antenna
      CxNeon(g,c,aa,0.5,hcx+ux*headW*0.7+vx*headW*0.12,hcy+uy*headW*0.7+vy*headW*0.12, hcx+ux*headW*1.3+vx*headW*0.55, hcy+uy*headW*1.3+vy*headW*0.55);
      // The antenna bends at 1.3 forward and ends 2.0 forward and 0.45 sideways, with a c2 dot at
      // its tip.
      CxNeon(g,c,aa,0.5,hcx+ux*headW*1.3+vx*headW*0.55, hcy+uy*headW*1.3+vy*headW*0.55, hcx+ux*headW*2.0+vx*headW*0.45, hcy+uy*headW*2.0+vy*headW*0.45);
      CxDisc(g,c2,aa,hcx+ux*headW*2.0+vx*headW*0.45,hcy+uy*headW*2.0+vy*headW*0.45,0.5);
      // eye, other side
      CxEllF(g,c2,aa*0.85,hcx+ux*headW*0.5+vx*headW*-0.3,hcy+uy*headW*0.5+vy*headW*-0.3,Math.Atan2(uy,ux)+-0.5,headW*0.3,headW*0.17);
      // Mirror of the dots, stroke and antenna for the other side.
      for(int st=0;st<4;st++){
       CxDisc(g,Color.FromArgb(12,10,24),aa*0.7,hcx+ux*headW*(0.4+st%2*0.15)+vx*headW*(-1*(0.25+Math.Floor(st/2.0)*0.1)),
          hcy+uy*headW*(0.4+st%2*0.15)+vy*headW*(-1*(0.25+Math.Floor(st/2.0)*0.1)),0.28);
      }
      CxCurve(g,c,aa,0.7,8,false,u=>hcx+ux*headW*(0.85+Math.Sin(u*2.2)*0.35) +vx*headW*(-1*(0.2-u*0.18+Math.Sin(clock*0.015)*0.04)),u=>hcy+uy*headW*(0.85+Math.Sin(u*2.2)*0.35) +vy*headW*(-1*(0.2-u*0.18+Math.Sin(clock*0.015)*0.04)));
      CxNeon(g,c,aa,0.5,hcx+ux*headW*0.7+vx*headW*-0.12,hcy+uy*headW*0.7+vy*headW*-0.12, hcx+ux*headW*1.3+vx*headW*-0.55, hcy+uy*headW*1.3+vy*headW*-0.55);
      CxNeon(g,c,aa,0.5,hcx+ux*headW*1.3+vx*headW*-0.55, hcy+uy*headW*1.3+vy*headW*-0.55, hcx+ux*headW*2.0+vx*headW*-0.45, hcy+uy*headW*2.0+vy*headW*-0.45);
      CxDisc(g,c2,aa,hcx+ux*headW*2.0+vx*headW*-0.45,hcy+uy*headW*2.0+vy*headW*-0.45,0.5);
     }
     break;}
   }
  }
 }
}
}
