/*
 * Draws the centipede, whale and squid cursor trails for the overlay form, plus the shared fading,
 * skip patterns, glow and colouring that every segment-style trail goes through. DrawTrailList_10
 * walks consecutive pairs of history points from the end of the list back to index 0, fades each
 * pair by the age of its newer point, and hands it to a per-mode switch. Each creature reads trArc
 * at the current indices to decide which part of the body a segment shows. When the loop reaches
 * t==1 it draws the head at history[0], so the head is painted over the body. The form's fields
 * born, lowDetail, headPass and noHead are read but not changed here.
 */
using System;
using System.Diagnostics;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Drawing;
using System.Media;

namespace CursorStudioComplete {
internal sealed partial class Overlay : Form {
/* ════════════════ TRAIL BODIES ════════════════ */
// Creature trails drawn segment by segment along the cursor history, head last.
void DrawTrailList_10(Graphics g, List<PointAge> history){
  double B=TrailBack(Settings.Shape);
  string tm=Settings.Trail;
  // Particle trails and the "none" mode are drawn elsewhere or not at all. A single point forms no
  // segment, so fewer than two points draws nothing.
  if(tm=="none"||IsParticleTrail(tm)||history.Count<2)return;
  long now=Stopwatch.GetTimestamp();
  // Milliseconds since born drive every animation phase below, such as colour cycling, leg swing
  // and spout timing.
  double age=(DateTime.UtcNow-born).TotalMilliseconds;
  // Lifetime of a point in milliseconds, scaled per mode by TrailMul. With Length 10 it is 260 ms
  // before scaling.
  double life=(120+Settings.Length*14.0)*TrailMul(tm);
  double op=Settings.TrailOpacity/100.0,gl=Settings.Glow/100.0;
  double cs=Settings.ColorSpeed/100.0;
  double eff=Settings.EffSpeed();
  Color c=CycCol(Settings.TrailColor,age),c2=CycCol(Settings.TrailColor2,age);
  // Runs from the end of the list down to t==1, so the pair (history[1], history[0]) is drawn last
  // and the head blocks keyed on t==1 land on top.
  for(int t=history.Count-1;t>0;t--){
    PointAge pa=history[t],pb=history[t-1];
    // Age of the pb point in milliseconds, converted from Stopwatch ticks.
    double tau=(now-pb.Time)*1000.0/Stopwatch.Frequency;
    // Fade factor from 1 down to 0. For example, tau 130 ms with life 260 ms gives f 0.5, and
    // points at or past life are skipped.
    double f=1.0-tau/life;
    if(f<=0)continue;
    // Dash keeps runs of three indices and drops the next three: N 0-2 drawn, 3-5 skipped, 6-8
    // drawn.
    if(tm=="dash"&&((pb.N/3)%2==1))continue;
    if(tm=="echo"&&(pb.N%4!=0))continue;
    if(tm=="beads"&&(pb.N%2!=0))continue;
    if(tm=="footprints"&&(pb.N%3!=0))continue;
    if(tm=="stitch"&&(pb.N%3!=0))continue;
    // Morse keeps only N%6 equal to 3 or 5, leaving two short marks per six points.
    if(tm=="morse"&&!(pb.N%6==3||pb.N%6==5))continue;
    // Width shrinks with the fade but never goes below 0.6 px, so old segments stay visible until
    // f reaches 0.
    double w=Math.Max(0.6,Settings.Width*f);
    // Alpha holds at full opacity while f is at least about 0.83, then falls linearly with f.
    double a=op*Math.Min(1.0,f*1.2);
    float x0=pa.P.X,y0=pa.P.Y,x1=pb.P.X,y1=pb.P.Y;
    Color col=c;
    // Hue moves with time at the ColorSpeed rate and is offset 5 degrees per point index, so the
    // bands travel along the trail.
    if(tm=="rainbow"){col=Hsl(age*cs/6.0+pb.N*5,0.9,0.62);}
    else if(tm=="gradient"){col=Mix(c,c2,1-f);}
    // Wide, faint underlay at 2.8 times the width plus 2. Comet and low-detail drawing skip it.
    if(gl>0 && tm!="comet" && !lowDetail){Seg(g,col,a*gl*0.4,w*2.8+2,x0,y0,x1,y1);}
    switch(tm){
      case "cmilli":{
        // centipede: dark segmented body with neon edges and paired jointed legs
        double seg=trArc[t-1];
        // Body scale from the trail width. Width 10 gives (4.5+5)*1.6 = 15.2.
        double s=(Settings.Width*0.45+5)*1.6;
        // Heading runs from the point four entries further down the list (clamped to the last
        // index) to pb. This smooths out jitter that a single short segment would show.
        double tdx=x1-history[Math.Min(history.Count-1,t+4)].P.X,tdy=y1-history[Math.Min(history.Count-1,t+4)].P.Y;
        // If that span is under 1.5 px it falls back to this segment alone. The added 1e-3 keeps
        // the division finite when points coincide.
        double tl=Math.Sqrt(tdx*tdx+tdy*tdy); if(tl<1.5){tdx=x1-x0;tdy=y1-y0;tl=Math.Sqrt(tdx*tdx+tdy*tdy);} tl+=1e-3;
        // (ux,uy) is the unit heading and (nx,ny) its perpendicular. All side offsets below are
        // multiples of these.
        double ux=tdx/tl,uy=tdy/tl,nx=-uy,ny=ux;
        // No body is drawn until trArc passes 0.55*s. Over the next s units amp ramps from 0 to 1,
        // so with s 15.2 the body fades in between 8.4 and 23.6.
        if(seg>s*0.55){
          double amp=Math.Min(1,(seg-s*0.55)/s),op2=Math.Min(1,a*1.3)*amp;
          // Half-width shrinks with alpha, to 0.45 of full size as a reaches 0.
          double L=s*0.52*(0.45+0.55*a);
          // A narrow pulse: the sine raised to the sixth power keeps only sharp peaks. Its phase
          // shifts with age, so the bright band moves along the body over time.
          double m2=Math.Pow(Math.Max(0,Math.Sin(pb.N*0.25-age*0.009)),6);
          // Layer order matters. Glow first, then the dark core, then the neon edges at ±0.95L, so
          // the edges sit on top of the core.
          CxSeg(g,c,op2*(0.12+m2*0.35),L*2.6,x0,y0,x1,y1);
          CxSeg(g,Color.FromArgb(12,10,24),op2*0.9,L*1.9,x0,y0,x1,y1);
          CxNeon(g,c,op2,0.55,x0+nx*L*0.95,y0+ny*L*0.95,x1+nx*L*0.95,y1+ny*L*0.95);
          CxNeon(g,c,op2,0.55,x0-nx*L*0.95,y0-ny*L*0.95,x1-nx*L*0.95,y1-ny*L*0.95);
          // The inner lines widen and brighten where the pulse m2 peaks.
          CxSeg(g,c2,op2*(0.55+m2*0.45),0.5+L*0.18*m2,x0+nx*L*0.35,y0+ny*L*0.35,x1+nx*L*0.35,y1+ny*L*0.35);
          CxSeg(g,c2,op2*(0.55+m2*0.45),0.5+L*0.18*m2,x0-nx*L*0.35,y0-ny*L*0.35,x1-nx*L*0.35,y1-ny*L*0.35);
          CxCurve(g,Mix(c,Color.White,0.35),op2*0.85,0.42,10,false,
            u=>x1+nx*L*0.95*Math.Cos(u*3.1416)+ux*L*0.25*Math.Sin(u*3.1416),
            u=>y1+ny*L*0.95*Math.Cos(u*3.1416)+uy*L*0.25*Math.Sin(u*3.1416));
          // Legs, cross bar and joint discs only on even indices, so body plates alternate with
          // leg-bearing plates.
          if(pb.N%2==0){
            CxCurve(g,c,op2*0.5,0.5,10,false,
              u=>x1+nx*L*0.95*Math.Cos(u*3.1416)+ux*L*0.25*Math.Sin(u*3.1416),
              u=>y1+ny*L*0.95*Math.Cos(u*3.1416)+uy*L*0.25*Math.Sin(u*3.1416));
            CxSeg(g,c,op2*0.5,0.35,x1-nx*L*0.95-ux*L*0.2,y1-ny*L*0.95-uy*L*0.2,x1+nx*L*0.95-ux*L*0.2,y1+ny*L*0.95-uy*L*0.2);
            CxDisc(g,c2,op2*(0.6+0.4*m2),x1,y1,L*0.14+0.25);
            CxDisc(g,c2,op2*0.25*(0.4+m2),x1,y1,L*0.6);
            for(int side=-1;side<=1;side+=2){
              CxDisc(g,Color.White,op2*0.8,x1+nx*side*L*0.7-ux*L*0.1,y1+ny*side*L*0.7-uy*L*0.1,0.35);
              // br swings between -0.5 and 0.5 and is offset per leg and index, so the legs do not
              // move in step.
              for(int k=0;k<2;k++){double br=Math.Sin(pb.N*1.3+k*1.6-age*0.03)*0.5;
                double aa=x1+nx*side*L*0.95-ux*L*(k*0.45-0.2),ab=y1+ny*side*L*0.95-uy*L*(k*0.45-0.2);
                double ac=aa+nx*side*L*0.7+ux*L*br*0.6,ad=ab+ny*side*L*0.7+uy*L*br*0.6;
                double ae=ac+nx*side*L*0.35-ux*L*0.35,af=ad+ny*side*L*0.35-uy*L*0.35;
                CxSeg(g,c,op2*0.9,0.42,aa,ab,ac,ad);
                CxSeg(g,c,op2*0.9,0.38,ac,ad,ae,af);
                CxDisc(g,c2,op2*0.8,ae,af,0.32);
              }
            }
          }
          // Every ninth index (N%9==4) adds a loose spark up to 3.2*L to either side of the body.
          if(pb.N%9==4){double ph=Math.Sin(pb.N*1.7)*L*3.2,qx=x1+nx*ph,qy=y1+ny*ph;
            CxDisc(g,c2,op2*0.25,qx,qy,L*0.5);
            CxDisc(g,Color.White,op2*(0.5+0.5*Math.Sin(age*0.02+pb.N)),qx,qy,0.42);}
        }
        // Tail cap at the segment at the end of the list. It is drawn unless headPass is set.
        if(t==history.Count-1&&!headPass){double segL=Math.Sqrt((x1-x0)*(x1-x0)+(y1-y0)*(y1-y0))+1e-3;
          double dirx=(x1-x0)/segL,diry=(y1-y0)/segL;double L2=(Settings.Width*0.45+5)*1.6;
          double ta=Math.Min(1,a*3);
          CxEllF(g,Color.FromArgb(12,10,24),ta,x0-dirx*L2*0.2,y0-diry*L2*0.2,Math.Atan2(diry,dirx),L2*0.35,L2*0.28);
          CxEllS(g,c,ta,0.55,x0-dirx*L2*0.2,y0-diry*L2*0.2,Math.Atan2(diry,dirx),L2*0.35,L2*0.28);
          CxDisc(g,c2,ta,x0-dirx*L2*0.35,y0-diry*L2*0.35,L2*0.08+0.2);}
        // Head on the final iteration. Its heading looks from history[7] (clamped) to history[0],
        // and falls back to the current segment when that span is under 2 px.
        if(t==1&&!noHead){
          float ex=history[0].P.X,ey=history[0].P.Y;
          double idx=ex-history[Math.Min(history.Count-1,7)].P.X,idy=ey-history[Math.Min(history.Count-1,7)].P.Y;
          double il=Math.Sqrt(idx*idx+idy*idy); if(il<2){idx=x1-x0;idy=y1-y0;il=Math.Sqrt(idx*idx+idy*idy);} il+=1e-3;
          double hux=idx/il,huy=idy/il,hnx=-huy,hny=hux; double hs=(Settings.Width*0.45+5)*1.6;
          double ha=Math.Min(1,a*1.5);
          // Maps (along, across) in units of hs to screen coordinates in the head's frame. The
          // antenna dots and plate points below all use this mapping.
          Func<double,double,double> hpx=(along,across)=>ex+hux*hs*along+hnx*hs*across,hpy=(along,across)=>ey+huy*hs*along+hny*hs*across;
          // glow under the head
          CxDisc(g,c,ha*0.15,ex,ey,hs*0.9);
          // two wavy antennae, dotted along their length, one on each side
          double[] band={0.142857,0.285714,0.428571,0.571429,0.714286,0.857143};
          // side takes the values 1 then -1, mirroring each antenna across the heading.
          for(int side=1;side>=-1;side-=2){
            // Antenna runs from along 0.35 to 1.55 as u goes from 0 to 1. It spreads outward and
            // gains a time-driven wave whose size grows toward the tip.
            CxCurve(g,c,ha,0.63,10,false,u=>ex+hux*hs*(0.35+u*1.2)+hnx*hs*(side*(0.3+u*0.55+Math.Sin(u*3-age*0.01)*0.12*u)),
              u=>ey+huy*hs*(0.35+u*1.2)+hny*hs*(side*(0.3+u*0.55+Math.Sin(u*3-age*0.01)*0.12*u)));
            // The band values are the sevenths 1/7 to 6/7. Feeding them into the antenna formula
            // puts each dot exactly on the curve, and the dots alternate c2 and c while growing
            // toward the tip.
            for(int j=0;j<6;j++){double bu=band[j];
              double bp=0.35+bu*1.2,bq=side*(0.3+bu*0.55+Math.Sin(bu*3-age*0.01)*0.12*bu);
              CxDisc(g,j%2==0?c2:c,ha,hpx(bp,bq),hpy(bp,bq),0.45+(j+1)*0.04);}
            // This is the antenna formula at u=1: along 1.55 and across
            // side*(0.85+sin(3-age*0.01)*0.12). The tip bulb therefore follows the curve's end.
            double tq=side*(0.85+Math.Sin(3-age*0.01)*0.12);
            CxDisc(g,c2,ha*0.3,hpx(1.55,tq),hpy(1.55,tq),hs*0.16);
            CxDisc(g,Color.White,ha,hpx(1.55,tq),hpy(1.55,tq),hs*0.07+0.15);
            CxDisc(g,Color.White,ha*0.9,hpx(0.22,side*0.3),hpy(0.22,side*0.3),hs*0.04+0.12);
            CxDisc(g,Color.White,ha*0.9,hpx(0.1,side*0.38),hpy(0.1,side*0.38),hs*0.04+0.12);
            CxDisc(g,Color.White,ha*0.9,hpx(0.3,side*0.2),hpy(0.3,side*0.2),hs*0.04+0.12);
          }
          // head plate: dark fan with a neon rim
          double[] rim={0.6,0, 0.45,0.3, 0.15,0.5, -0.3,0.55, -0.55,0.42, -0.6,0, -0.55,-0.42, -0.3,-0.55, 0.15,-0.5, 0.45,-0.3};
          // Triangle fan from the head centre through ten rim points. nj wraps 9 back to 0 so the
          // outline closes, and the fill is drawn before the neon rim so the rim stays visible.
          for(int j=0;j<10;j++){int nj=(j+1)%10;
            CxTri(g,Color.FromArgb(12,10,24),ha*0.92,ex,ey,hpx(rim[j*2],rim[j*2+1]),hpy(rim[j*2],rim[j*2+1]),hpx(rim[nj*2],rim[nj*2+1]),hpy(rim[nj*2],rim[nj*2+1]));}
          for(int j=0;j<10;j++){int nj=(j+1)%10;
            CxNeon(g,c,ha*1.0,0.7,hpx(rim[j*2],rim[j*2+1]),hpy(rim[j*2],rim[j*2+1]),hpx(rim[nj*2],rim[nj*2+1]),hpy(rim[nj*2],rim[nj*2+1]));}
          // mandible arc and centre dot
          CxCurve(g,c2,ha*0.8,0.5,10,false,u=>ex+hux*hs*(-0.2+0.4*Math.Sin(u*3.1416))+hnx*hs*(0.42*Math.Cos(u*3.1416)),
            u=>ey+huy*hs*(-0.2+0.4*Math.Sin(u*3.1416))+hny*hs*(0.42*Math.Cos(u*3.1416)));
          CxDisc(g,c2,ha,hpx(0.1,0),hpy(0.1,0),hs*0.08+0.2);
        }
      } break;
      case "awhale":{
        // whale: a body that swells and tapers along the track, pectoral fins, tail flukes, then a wake
        double seg=trArc[t-1];
        // Whale body scale. Width 10 gives 9.5*1.45 = 13.775.
        double s=(Settings.Width*0.45+5)*1.45;
        double tdx=x1-history[Math.Min(history.Count-1,t+4)].P.X,tdy=y1-history[Math.Min(history.Count-1,t+4)].P.Y;
        double tl=Math.Sqrt(tdx*tdx+tdy*tdy); if(tl<1.5){tdx=x1-x0;tdy=y1-y0;tl=Math.Sqrt(tdx*tdx+tdy*tdy);} tl+=1e-3;
        double ux=tdx/tl,uy=tdy/tl,nx=-uy,ny=ux;
        // m rises as the segment fades. It is used to widen and wobble the wake.
        double m=1-a;
        double segNext=trArc[t];
        // Body covers trArc values up to 6.5*s. Beyond that only the wake is drawn.
        double bodyLen=s*6.5;
        double op2=Math.Min(1,a*1.3);
        if(seg>s*0.3&&seg<bodyLen){
          double pos=seg/bodyLen;
          // Radius profile along the body. At pos 0 it is about 0.89s, at pos 1/3 the sine peaks
          // and gives about 1.06s, and at pos 1 it tapers to 0.06s.
          double R=s*1.0*Math.Pow(Math.Max(0,Math.Sin(3.1416*(0.25+0.75*pos))),0.55)+s*0.06;
          CxSeg(g,c,op2*0.12,R*2.6,x0,y0,x1,y1);
          CxSeg(g,Color.FromArgb(12,10,24),op2*0.9,R*1.9,x0,y0,x1,y1);
          CxNeon(g,c,op2,0.85,x0+nx*R*0.95,y0+ny*R*0.95,x1+nx*R*0.95,y1+ny*R*0.95);
          CxNeon(g,c,op2,0.85,x0-nx*R*0.95,y0-ny*R*0.95,x1-nx*R*0.95,y1-ny*R*0.95);
          // belly grooves
          for(int k=1;k<=3;k++){
            // Three grooves on the negative-normal side at 0.38R, 0.56R and 0.74R.
            CxSeg(g,Mix(c,Color.White,0.3),op2*0.4,0.42,x0-nx*R*(0.2+k*0.18),y0-ny*R*(0.2+k*0.18),x1-nx*R*(0.2+k*0.18),y1-ny*R*(0.2+k*0.18));
          }
          CxSeg(g,c2,op2*0.35,0.42,x0+nx*R*0.3,y0+ny*R*0.3,x1+nx*R*0.3,y1+ny*R*0.3);
          if(Hh(pb.N,3)>0.62){
            double spx=x1+nx*R*(0.15+0.6*Hh(pb.N,4)),spy=y1+ny*R*(0.15+0.6*Hh(pb.N,4));
            double pulse=0.5+0.5*Math.Sin(age*0.01+pb.N);
            CxDisc(g,c2,op2*0.3*pulse,spx,spy,R*0.18);
            CxDisc(g,Color.White,op2*pulse,spx,spy,0.5+R*0.04);
          }
          // pectoral fins
          double finAt=bodyLen*0.3;
          // Fins are drawn only on a segment whose two trArc values straddle 30% of the body
          // length. That is one position along the track, not every segment.
          if(segNext>finAt&&seg<=finAt){
            double flap=1+0.15*Math.Sin(age*0.004);
            for(int side=-1;side<=1;side+=2){
              double px=x1+nx*side*R*0.9,py=y1+ny*side*R*0.9;
              // Fin tip points outward and backward, three times s long, and its length breathes
              // ±15% through flap.
              double tx=px+(nx*side*0.75-ux*0.66)*s*3*flap,ty=py+(ny*side*0.75-uy*0.66)*s*3*flap;
              double fx=px+ux*s*0.45,fy=py+uy*s*0.45;
              double bx=px-ux*s*0.5,by=py-uy*s*0.5;
              CxTri(g,Color.FromArgb(12,10,24),op2*0.8,fx,fy,tx,ty,bx,by);
              CxTri(g,c,op2*0.15,fx,fy,tx,ty,bx,by);
              CxNeon(g,c,op2,0.75,fx,fy,tx,ty);
              CxNeon(g,c,op2,0.75,tx,ty,bx,by);
              for(int k=1;k<5;k++){double q=k/5.0;
                CxDisc(g,c2,op2,fx+(tx-fx)*q,fy+(ty-fy)*q,0.6);}
              CxSeg(g,Mix(c,Color.White,0.3),op2*0.5,0.42,px,py,tx,ty);
            }
          }
          // tail flukes
          double flukeAt=bodyLen*0.97;
          // Flukes use the same straddle test at 97% of the body, so they sit at the tail end.
          if(segNext>flukeAt&&seg<=flukeAt){
            double flap=1+0.15*Math.Sin(age*0.005);
            for(int side=-1;side<=1;side+=2){
              double wtx=x1-ux*s*1.5+nx*side*s*2.4*flap,wty=y1-uy*s*1.5+ny*side*s*2.4*flap;
              double wnx=x1-ux*s*0.85,wny=y1-uy*s*0.85;
              CxTri(g,Color.FromArgb(12,10,24),op2*0.85,x1,y1,wtx,wty,wnx,wny);
              CxTri(g,c,op2*0.18,x1,y1,wtx,wty,wnx,wny);
              CxNeon(g,c,op2,0.85,x1,y1,wtx,wty);
              CxCurve(g,c,op2,0.75,8,false,u=>wtx+(wnx-wtx)*u+ux*s*0.35*Math.Sin(u*3.1416),
                u=>wty+(wny-wty)*u+uy*s*0.35*Math.Sin(u*3.1416));
              CxDisc(g,c2,op2,wtx,wty,0.7);
            }
          }
        }
        // wake behind the tail
        if(seg>=bodyLen){
          CxSeg(g,c,a*0.14,s*0.7*(0.3+a),x0,y0,x1,y1);
          CxSeg(g,c2,a*0.7,0.55,x0,y0,x1,y1);
          for(int side=-1;side<=1;side+=2){
            // Wake lines spread from ±0.4s at full alpha to ±1.6s as alpha reaches 0. The sine
            // wobble is scaled by m, so new wake is straight.
            double sp=side*s*(0.4+1.2*m)+Math.Sin(pb.N*0.3-age*0.008+side)*s*0.4*m;
            CxSeg(g,c,a*0.5,0.42,x0+nx*sp,y0+ny*sp,x1+nx*sp,y1+ny*sp);
            CxDisc(g,pb.N%2==0?c2:Color.White,a*(0.5+0.5*Math.Sin(age*0.02+pb.N+side)),x1+nx*sp,y1+ny*sp,0.85);
          }
          // Faint rings every sixth index, alternating colour every twelfth.
          if(pb.N%6==0){CxDisc(g,pb.N%12==0?c:c2,a*0.035,x1,y1,s*(1+m*2));}
          if(pb.N%9==0){CxStar4(g,Color.White,a,x1+nx*Math.Sin(pb.N)*s,y1+ny*Math.Sin(pb.N)*s,2.6,0.785);}
        }
        if(t==1&&!noHead){
          float ex=history[0].P.X,ey=history[0].P.Y;
          double idx=ex-history[Math.Min(history.Count-1,7)].P.X,idy=ey-history[Math.Min(history.Count-1,7)].P.Y;
          double il=Math.Sqrt(idx*idx+idy*idy); if(il<2){idx=x1-x0;idy=y1-y0;il=Math.Sqrt(idx*idx+idy*idy);} il+=1e-3;
          double hux=idx/il,huy=idy/il,hnx=-huy,hny=hux; double hs=(Settings.Width*0.45+5)*1.45;
          double ha=Math.Min(1,a*1.5);
          Func<double,double,double> hpx=(along,across)=>ex+hux*hs*along+hnx*hs*across,hpy=(along,across)=>ey+huy*hs*along+hny*hs*across;
          // round dark head with a neon brow
          CxDisc(g,c,ha*0.12,hpx(-0.2,0),hpy(-0.2,0),hs*1.6);
          CxEllF(g,Color.FromArgb(12,10,24),ha,ex,ey,Math.Atan2(huy,hux),hs*0.75,hs*0.75);
          // u from 0 to 1 sweeps the angle from -π/2 to π/2, giving a half circle of radius 0.75hs
          // on the forward side of the head.
          CxCurve(g,c,ha,0.85,16,false,u=>ex+hux*hs*(0.75*Math.Cos((u-0.5)*3.1416))+hnx*hs*(0.75*Math.Sin((u-0.5)*3.1416)),
            u=>ey+huy*hs*(0.75*Math.Cos((u-0.5)*3.1416))+hny*hs*(0.75*Math.Sin((u-0.5)*3.1416)));
          // mouth line and eye on each side
          for(int side=1;side>=-1;side-=2){
            CxCurve(g,Mix(c,Color.White,0.3),ha*0.8,0.55,10,false,u=>ex+hux*hs*(0.6-u*1.9)+hnx*hs*(side*(0.18+u*0.5)),
              u=>ey+huy*hs*(0.6-u*1.9)+hny*hs*(side*(0.18+u*0.5)));
            CxDisc(g,c2,ha*0.3,hpx(-0.55,side*0.62),hpy(-0.55,side*0.62),hs*0.16);
            CxDisc(g,Color.White,ha,hpx(-0.55,side*0.62),hpy(-0.55,side*0.62),hs*0.07+0.15);
            CxDisc(g,Color.FromArgb(12,10,24),ha,hpx(-0.53,side*0.62),hpy(-0.53,side*0.62),hs*0.035+0.1);
          }
          // periodic spout from the blowhole
          double ph=age*0.0012%1;
          if(ph<0.45){
            double q=ph/0.45;
            double spx=hpx(-0.9,0),spy=hpy(-0.9,0);
            for(int j=0;j<7;j++){
              // Seven drops fan ±0.66 rad around -π/2, which points up in screen coordinates. Odd
              // drops reach 0.5hs further.
              double an=-1.5708+(j-3)*0.22,r=q*hs*(1.6+j%2*0.5);
              // Drops fade as q grows, and the q²-scaled downward term makes them arc back down.
              CxDisc(g,j%2==0?c2:Color.White,ha*(1-q),spx+Math.Cos(an)*r,spy+Math.Sin(an)*r+q*q*hs*0.8,0.7);
            }
          }
        }
      } break;
      case "asquid":{
        // squid: eight arms fanning across the track plus two long tentacles
        double seg=trArc[t-1];
        // The squid uses the same 1.45 scale as the whale.
        double s=(Settings.Width*0.45+5)*1.45;
        double tdx=x1-history[Math.Min(history.Count-1,t+4)].P.X,tdy=y1-history[Math.Min(history.Count-1,t+4)].P.Y;
        double tl=Math.Sqrt(tdx*tdx+tdy*tdy); if(tl<1.5){tdx=x1-x0;tdy=y1-y0;tl=Math.Sqrt(tdx*tdx+tdy*tdy);} tl+=1e-3;
        double ux=tdx/tl,uy=tdy/tl,nx=-uy,ny=ux;
        double m=1-a;
        // Arms appear once trArc passes 0.4*s and reach full strength one s later.
        if(seg>s*0.4){
          double amp=Math.Min(1,(seg-s*0.4)/s),op2=a*amp;
          for(int k=0;k<8;k++){
            // Eight arms spread evenly from -1 to 1 times the spread, which widens as the segment
            // fades. The swaying sine is scaled by m, so fresh arms stay straight.
            double com=(k-3.5)/3.5*s*(0.5+0.45*m)+Math.Sin(pb.N*0.42-age*0.009+k*0.8)*s*0.32*m;
            // Same offset using pa.N. The start of each arm piece takes the sway phase that its
            // neighbouring piece, drawn one iteration earlier, used at its end.
            double cmm=(k-3.5)/3.5*s*(0.5+0.45*m)+Math.Sin(pa.N*0.42-age*0.009+k*0.8)*s*0.32*m;
            double du=s*0.15*(0.2+0.8*a);
            double x0a=x0+nx*cmm,y0a=y0+ny*cmm,x1a=x1+nx*com,y1a=y1+ny*com;
            CxSeg(g,c,op2*0.14,du*2.6,x0a,y0a,x1a,y1a);
            CxSeg(g,Mix(c,Color.FromArgb(12,10,24),0.45),op2*0.9,du*1.1,x0a,y0a,x1a,y1a);
            CxSeg(g,c,op2,0.42,x0a,y0a,x1a,y1a);
            // Suckers alternate between arms and between indices, because the test uses the parity
            // of N+k.
            if(((pb.N+k)%2)==0){CxDisc(g,c2,op2*0.9,x1a,y1a,du*0.32+0.25);}
          }
          for(int side=-1;side<=1;side+=2){
            // Two tentacles spread to ±1.7s and wobble up to 0.6s as the segment fades. offn is
            // the matching offset at the pa end.
            double off=side*s*(0.2+1.5*m)+Math.Sin(pb.N*0.3-age*0.007+side*2)*s*0.6*m;
            double offn=side*s*(0.2+1.5*m)+Math.Sin(pa.N*0.3-age*0.007+side*2)*s*0.6*m;
            double fx=x1+nx*off,fy=y1+ny*off;
            CxSeg(g,c2,op2*0.2,1.6,x0+nx*offn,y0+ny*offn,fx,fy);
            CxSeg(g,c2,op2,0.5,x0+nx*offn,y0+ny*offn,fx,fy);
            // Clubs show only on well-faded segments (a below 0.28) at even indices.
            if(m>0.72 && pb.N%2==0){CxEllF(g,c2,op2*0.35,fx,fy,Math.Atan2(uy,ux),s*0.35,s*0.18);
              CxEllS(g,c2,op2,0.5,fx,fy,Math.Atan2(uy,ux),s*0.35,s*0.18);
              CxDisc(g,Color.White,op2,fx,fy,0.42);}
          }
          // Loose sparks at N%5==2, offset up to 2.2s across the track.
          if(pb.N%5==2){double px=x1+nx*Math.Sin(pb.N*2.1)*s*2.2,py=y1+ny*Math.Sin(pb.N*2.1)*s*2.2;
            CxDisc(g,c2,a*0.25,px,py,s*0.25);
            CxDisc(g,Color.White,a*(0.5+0.5*Math.Sin(age*0.02+pb.N)),px,py,0.55);}
        }
        if(t==1&&!noHead){
          float ex=history[0].P.X,ey=history[0].P.Y;
          double idx=ex-history[Math.Min(history.Count-1,7)].P.X,idy=ey-history[Math.Min(history.Count-1,7)].P.Y;
          double il=Math.Sqrt(idx*idx+idy*idy); if(il<2){idx=x1-x0;idy=y1-y0;il=Math.Sqrt(idx*idx+idy*idy);} il+=1e-3;
          double hux=idx/il,huy=idy/il,hnx=-huy,hny=hux; double hs=(Settings.Width*0.45+5)*1.45;
          double ha=Math.Min(1,a*1.5);
          Func<double,double,double> hpx=(along,across)=>ex+hux*hs*along+hnx*hs*across,hpy=(along,across)=>ey+huy*hs*along+hny*hs*across;
          // two side fins at the mantle tip, gently flapping
          for(int side=1;side>=-1;side-=2){
            // Fin wobble is ±0.25 with opposite phase per side, so fq moves between 1.1 and 1.6
            // across.
            double wob=0.25*Math.Sin(age*0.01+side);
            double fq=side*(1.35+wob);
            CxTri(g,c2,ha*0.25,hpx(3,side*0.2),hpy(3,side*0.2),hpx(2,fq),hpy(2,fq),hpx(1.35,side*0.6),hpy(1.35,side*0.6));
            CxNeon(g,c2,ha,0.65,hpx(3,side*0.2),hpy(3,side*0.2),hpx(2,fq),hpy(2,fq));
            CxNeon(g,c2,ha,0.65,hpx(2,fq),hpy(2,fq),hpx(1.35,side*0.6),hpy(1.35,side*0.6));
          }
          // mantle: dark spearhead with a glowing outline
          double[] rim={3.5,0, 2.5,0.38, 1.4,0.68, 0.3,0.76, -0.3,0.55, -0.45,0, -0.3,-0.55, 0.3,-0.76, 1.4,-0.68, 2.5,-0.38};
          for(int j=0;j<10;j++){int nj=(j+1)%10;
            // Fan centre at along 1.2 sits inside the outline, so every triangle stays within the
            // mantle. It is drawn before the rim for the same layering reason as the centipede
            // plate.
            CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hpx(1.2,0),hpy(1.2,0),hpx(rim[j*2],rim[j*2+1]),hpy(rim[j*2],rim[j*2+1]),hpx(rim[nj*2],rim[nj*2+1]),hpy(rim[nj*2],rim[nj*2+1]));}
          for(int j=0;j<10;j++){int nj=(j+1)%10;
            CxNeon(g,c,ha*1.0,1.1,hpx(rim[j*2],rim[j*2+1]),hpy(rim[j*2],rim[j*2+1]),hpx(rim[nj*2],rim[nj*2+1]),hpy(rim[nj*2],rim[nj*2+1]));}
          // bright stripe down the mantle's centre line
          CxSeg(g,Color.White,ha*0.3,0.42,hpx(3.3,0),hpy(3.3,0),hpx(-0.2,0),hpy(-0.2,0));
          // shimmering spots on the mantle
          double[] spots={2.6,0.15, 2.2,-0.25, 1.9,0.35, 1.5,-0.4, 1.2,0.1, 0.9,0.5, 0.8,-0.2, 0.4,0.3, 0.5,-0.5, 1.6,0, 2.9,-0.05};
          for(int j=0;j<11;j++){
            // Each of the 11 spots shifts between c and c2 and pulses in size, with phases offset
            // by its index.
            CxDisc(g,Mix(c,c2,0.5+0.5*Math.Sin(age*0.006+j)),ha*0.85,hpx(spots[j*2],spots[j*2+1]),hpy(spots[j*2],spots[j*2+1]),hs*(0.07+0.04*Math.Sin(age*0.008+j*2))+0.2);
          }
          // eyes: glow, dark socket with a rim, pupil along the travel direction, highlight
          for(int side=1;side>=-1;side-=2){
            CxDisc(g,c2,ha*0.3,hpx(-0.1,side*0.62),hpy(-0.1,side*0.62),hs*0.36);
            CxDisc(g,Color.FromArgb(12,10,24),ha,hpx(-0.1,side*0.62),hpy(-0.1,side*0.62),hs*0.26);
            CxRing(g,c2,ha,0.65,hpx(-0.1,side*0.62),hpy(-0.1,side*0.62),hs*0.27);
            // Pupil is an ellipse stretched along the head's heading.
            CxEllF(g,c,ha,hpx(-0.1,side*0.62),hpy(-0.1,side*0.62),Math.Atan2(huy,hux),hs*0.12,hs*0.05);
            CxDisc(g,Color.White,ha,hpx(-0.03,side*0.66),hpy(-0.03,side*0.66),hs*0.05+0.15);
          }
        }
      } break;
    }
  }
}
}
}
