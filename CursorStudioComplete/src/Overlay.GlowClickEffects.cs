/*
 * Draws one frame of a named click effect onto the given Graphics, picking one of six cases by the
 * fx string and drawing nothing for any other name. The caller passes normalized progress t, an
 * angle seed, and an overall fade multiplier. Two colours, c and c2, come from the settings,
 * either as a hue cycle driven by time since born or through CycCol on the chosen click or trail
 * colours. Each case builds growth and fade-out envelopes from t, then issues Cx* primitive calls
 * in coordinates around (0,0). Later calls paint over earlier ones, so the order of calls sets the
 * layering.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using CursorStudioComplete;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {

        // ===== click FX =====
        void ClickFx_3(System.Drawing.Graphics g, string fx, double t, double seed, double age, double fade) {
              // Milliseconds since born; this drives the colour cycling below, so colours shift
              // with wall-clock time rather than with t.
              var a   = (DateTime.UtcNow - born).TotalMilliseconds;
              // Hue cycling applies only when both custom click colours and cycling are enabled;
              // otherwise the fixed colours go through CycCol.
              var cyc = Settings.ClickCustom && Settings.ClickCycle;
              // Worked example: with a = 900 ms and ColorSpeed = 1, the hue argument is 1. In the
              // cycling case c2 uses the same hue plus 150, so the two colours stay a fixed hue
              // distance apart.
              Color c  = cyc ? Hsv(a * Settings.ColorSpeed / 900, .85, 1) : CycCol(Settings.ClickCustom ? Settings.ClickColor  : Settings.TrailColor , a);
              Color c2 = cyc ? Hsv(a * Settings.ColorSpeed / 900 + 150, .85, 1) : CycCol(Settings.ClickCustom ? Settings.ClickColor2 : Settings.TrailColor2, a);
              switch (fx) {
                case "prismburst": {
                  // e0 grows linearly and saturates at t = 1/3 (t = 0.2 gives 0.6). f holds the
                  // full fade until t = 0.65 and then falls linearly to 0 at t = 1 (t = 0.825
                  // gives 0.5).
                  double e0=Math.Min(1,t*3.0), f=fade*(t<0.65?1:Math.Max(0,1-(t-0.65)/0.35));
                  for(int i=0;i<14;i++){
                    // 0.4488 is about 2π/14, so the 14 spokes are evenly spaced, and the whole fan
                    // turns as t grows.
                    double ang=seed+t*2.2+i*0.4488;
                    Color rc=Hsv(i*25.7+t*120,0.85,1);
                    // Odd spokes reach 30 further out: at e0 = 1, r2 is 74 for even spokes and 104
                    // for odd ones.
                    double r1=10+e0*10, r2=16+e0*(58+(i%2)*30);
                    // Each spoke is drawn twice, first wide and faint (width 5, alpha 0.22) and
                    // then thin and full. The thin pass must come second to stay visible on top of
                    // the halo.
                    CxSeg(g,rc,f*0.22,5,Math.Cos(ang)*r1,Math.Sin(ang)*r1,Math.Cos(ang)*r2,Math.Sin(ang)*r2);
                    CxSeg(g,rc,f,1.4,Math.Cos(ang)*r1,Math.Sin(ang)*r1,Math.Cos(ang)*r2,Math.Sin(ang)*r2);
                    // The white dot marks each spoke tip at radius r2.
                    CxDisc(g,Color.White,f*0.8,Math.Cos(ang)*r2,Math.Sin(ang)*r2,1);
                  }
                  // Seven concentric rings spaced 2.4·e0 apart, so they start stacked and spread
                  // out as e0 reaches 1; their alpha drops to half of f as they expand.
                  for(int i=0;i<7;i++)
                  {
                    double r=10+e0*40+i*2.4*e0;
                    CxRing(g,Hsv(i*46,0.9,1),f*(1-e0*0.5)*0.85,1.3,0,0,r);
                  }
                  // The core size reaches 10 at t = 1/6; the +0.1 keeps it nonzero at t = 0.
                  double s=10*Math.Min(1,t*6)+0.1;
                  CxDisc(g,Color.White,f*0.22,0,0,s*1.8);
                  // 0.87 is about √3/2, so these three vertices sit at radius s, forming an
                  // equilateral triangle with its apex at negative y.
                  CxTri(g,Color.FromArgb(224,231,255),f*0.25,0,-s,-s*0.87,+s/2,s*0.87,+s/2);
                  CxNeonPoly(g,Color.White,f,1.1,0,0,6,s,(seed+t*2.2)*0.5);
                  // 1.0472 is about π/3, so the three lines through the centre are 60° apart and
                  // rotate with the hexagon drawn above.
                  for(int i=0;i<3;i++){double th=(seed+t*2.2)*0.5+i*1.0472;CxSeg(g,Color.White,f*0.6,0.5,Math.Cos(th)*s,Math.Sin(th)*s,-Math.Cos(th)*s,-Math.Sin(th)*s);}
                        // burst star
                  if(t<0.14)
                  {
                    // w falls from 1 to 0 over the first 0.14 of t. For example, at t = 0.07, w =
                    // 0.5 and the star radius is 34·0.5 + 4 = 21.
                    double w=1-t/0.14;
                    CxStar4(g,Color.White,fade*w,0,0,34*w+4,seed+t*2.2);
                    CxDisc(g,Color.White,fade*w,0,0,7*w);
                  }
                  // Ten sparkles spaced 0.6283 (about 2π/10) apart. The twinkle term 0.5+0.5·sin
                  // ranges from 0 to 1 and scales both alpha and size, so the size swings between
                  // 2.4 and 4.6. The 0.785 rotation is about π/4.
                  for (int i=0;i<10;i++){double r=20+e0*(30+Hh(i,4)*50);double sp=seed*3+i*0.6283;CxStar4(g,Hsv(i*36,0.4,1),f*(0.5+0.5*Math.Sin(t*30+i*2)),Math.Cos(sp)*r,Math.Sin(sp)*r,2.4+(0.5+0.5*Math.Sin(t*30+i*2))*2.2,0.785);}
                  break; }
                case "phoenixrise": {
                  // e saturates at t = 0.4. f stays full until t = 0.6 and then reaches 0 at t =
                  // 1.
                  double e=Math.Min(1,t*2.5),f=fade*(t<0.6?1:Math.Max(0,1-(t-0.6)/0.4));
                  // phy shifts every body part upward, by up to 14 at t = 1 (negative y).
                  double phy=-t*14;
                  CxDisc(g,c,f*0.22*(1-t),0,phy,22+t*30);
                  CxDisc(g,c2,f*(1-e)*0.9,0,phy,12*(1-e)+2);
                  // sd takes only −1 and +1, mirroring the seven feathers to each side.
                  for(int sd=-1;sd<=1;sd+=2)
                        for(int i=0;i<7;i++){
                          // Angles start from −1.5708 (straight up) and spread sideways by
                          // 0.3+0.24·i, scaled from 35% to 100% by e. For i = 0 at e = 1, m =
                          // −1.5708 ± 0.3 and L = 24·1 + 2 = 26.
                          double m=-1.5708+sd*(0.3+i*0.24)*(0.35+0.65*e),L=(24+Math.Sin(i*0.55)*20)*e+2;
                          // (ux,uy) is the feather direction and (nx,ny) its perpendicular. The
                          // perpendicular offsets the triangle's mid vertex by 3.2 and gives the
                          // flame tip its width of 2.2.
                          double ux=Math.Cos(m),uy=Math.Sin(m),nx=-uy,ny=ux;
                          double tx=ux*L,ty=uy*L+phy;
                          CxTri(g,i%2==0?c:c2,f*0.35,0,phy,ux*L*0.5+nx*3.2,uy*L*0.5+ny*3.2+phy,tx,ty);
                          CxSeg(g,c,f,1.1,0,phy,tx,ty);
                          CxSeg(g,Color.White,f*0.5,0.5,0,phy,tx,ty);
                          double ft=0.7+0.3*Math.Sin(t*40+i);
                          // The flame tip extends past the feather end by 8·ft, where ft flickers
                          // between 0.7 and 1.0.
                          CxTri(g,c2,f*0.9,tx+nx*2.2,ty+ny*2.2,tx-nx*2.2,ty-ny*2.2,tx+ux*8*ft,ty+uy*8*ft);
                        }
                  // Three tail strands, with sd running over −1, 0 and 1. Both lambdas reduce to
                  // the body point (0, phy) at q = 0, and the sway term grows with q.
                  for(int sd=-1;sd<=1;sd++) CxCurve(g,c,f*0.8,1.2,12,false,q=>q*(sd*14+Math.Sin(5*q+t*12+sd)*4),q=>phy+q*(6+42*e));
                  // These positions equal the strand formulas evaluated at q = 1, placing a plume
                  // ellipse and dot at each strand's end point.
                  for(int sd=-1;sd<=1;sd++){ CxEllF(g,c2,f*0.5,sd*14+Math.Sin(5+t*12+sd)*4,phy+6+42*e,1.5708,4,2.4);
                                          CxDisc(g,c,f,sd*14+Math.Sin(5+t*12+sd)*4,phy+6+42*e,1.4);}
                  // The head ellipse sits just above the body, with a small triangle pointing
                  // further up from it.
                  CxEllF(g,c,f,0,phy-4,1.5708,3,5);
                  CxTri(g,c2,f,-2,phy-8,2,phy-8,0,phy-15);
                  // shockwave
                  CxRing(g,c2,f*(1-e),2,0,0,8+e*56);
                  // embers
                  for(int i=0;i<14;i++){double u=(t*1.4+Hh(i,3))%1;CxDisc(g,i%2==0?c2:Color.White,fade*(1-u)*(1-t*0.5),(Hh(i,4)-.5)*80+Math.Sin(t*8+i)*4,20-u*90,1.3);}
                  // Six shards move outward along evenly spaced angles. They drop by t²·40 in y,
                  // so they accelerate downward over time, and they spin by sn while fading with 1
                  // − t.
                  for(int i=0;i<6;i++){double an=seed+i*1.047,dd=t*(40+Hh(i,5)*30),px=Math.Cos(an)*dd,py=Math.Sin(an)*dd+t*t*40,sn=t*9+i;CxTri(g,c,fade*(1-t),px+Math.Cos(sn)*5,py+Math.Sin(sn)*5,px-Math.Cos(sn)*5+Math.Sin(sn)*1.5,py-Math.Sin(sn)*5-Math.Cos(sn)*1.5,px-Math.Cos(sn)*5-Math.Sin(sn)*1.5,py-Math.Sin(sn)*5+Math.Cos(sn)*1.5);}
                  break; }
                case "foxfire": {
                        // e saturates at t = 1/3. f is full until t = 0.5 and then falls linearly
                        // to 0 at t = 1 (t = 0.75 gives 0.5).
                        double e=Math.Min(1,t*3.0),f=fade*(1-Math.Max(0,t-0.5)*2);
                  for(int i=0;i<9;i++){
                    double k=seed+i*0.698+t*3;
                    // Nine strands spaced 0.698 (about 2π/9) apart. Cubing the cosine for x
                    // flattens each loop sideways while y follows a plain sine; both scale with
                    // 6+44·e, so they reach 50 at full growth.
                    CxCurve(g,i%2==0?c:c2,f*0.85,1.6,14,false,q=>(6+44*e)*Math.Pow(Math.Cos(q+1.6+k),3),q=>(6+44*e)*Math.Sin(q+1.6+k));
                    // A bead sits on each strand's circle of radius 6+44·e at angle k+1.7, drawn
                    // as a bright dot over a faint halo.
                    double px=Math.Cos(k+1.7)*(6+44*e),py=Math.Sin(k+1.7)*(6+44*e);
                    CxDisc(g,Color.White,f,px,py,1.6);CxDisc(g,c,f*0.3,px,py,5);
                  }
                  for(int i=0;i<5;i++){
                    // Five flames spaced 1.2566 (about 2π/5) apart. Their distance 14+34·sin(πt)
                    // goes out to 48 at t = 0.5 and returns to 14 at t = 1.
                    double ang=seed+i*1.2566+t*5,dist=14+Math.Sin(t*3.1416)*34,x=Math.Cos(ang)*dist,y=Math.Sin(ang)*dist;
                    double sz=6+Math.Sin(t*30+i)*1.5;
                    CxDisc(g,c2,fade*0.25*(1-t),x,y,10);
                    // Each flame triangle has a base of width sz and a tip 1.8·sz above it, and
                    // the tip sways by up to ±2.
                    CxTri(g,c2,fade*(1-t),x-sz*.5,y,x+sz*.5,y,x+Math.Sin(t*20+i)*2,y-sz*1.8);
                    CxDisc(g,c2,fade*(1-t),x,y,sz*.5);CxDisc(g,Color.White,fade*(1-t),x,y,sz*.2);
                  }
                  // A spinning square outline of size 8·e, with a ring and a core dot, marks the
                  // centre.
                  CxNeonPoly(g,c2,f,1.2,0,0,4,8*e,t*2);
                  CxRing(g,c,f*0.8,1.2,0,0,12*e);CxDisc(g,Color.White,f,0,0,2.2*e);
                  break; }
                case "koiripple": {
                        // Four ripples start 0.2 apart in r. Each one is drawn only while its own
                        // 0 < r < 1: ripple 0 runs from t = 0 to t ≈ 0.71, and ripple 3 starts at
                        // t ≈ 0.43.
                        for(int i=0;i<4;i++){
                      double r=(t*1.4-i*0.2);
                      if(r>0&&r<1)
                      {
                        // The vertical radius is 0.42 of the horizontal, flattening the rings into
                        // ellipses. Stroke width shrinks from 1.8 to 0.4 as r grows.
                        CxEllS(g,c2,fade*(1-r)*0.9,1.4*(1-r)+0.4,0,0,0,10+r*64,(10+r*64)*0.42);
                        CxEllS(g,Color.White,fade*(1-r)*0.4,0.6,0,0,0,8+r*60,(8+r*60)*0.42);
                      }
                    }
                  // Two fish placed π apart on a 26×11 ellipse, circling as t grows.
                  for(int k=0;k<2;k++){
                    double ang=seed+t*4.5+k*3.1416;
                    double kx=Math.Cos(ang)*26,ky=Math.Sin(ang)*11;
                    // (vx,vy) is the ellipse tangent: the derivative of (26cos, 11sin) is
                    // proportional to (−sin, 0.42·cos), since 11/26 ≈ 0.42. It is then normalized,
                    // with 1e-3 preventing division by zero, and rot is the heading used to turn
                    // the body ellipse.
                    double vx=-Math.Sin(ang),vy=Math.Cos(ang)*0.42;double m=Math.Sqrt(vx*vx+vy*vy)+1e-3;vx/=m;vy/=m;double rot=Math.Atan2(vy,vx);
                    // f is full until t = 0.6 and then fades, reaching half at t = 0.8. The first
                    // fish uses c, the second white.
                    double f=fade*(1-Math.Max(0,t-0.6)/0.4);Color col=k==0?c:Color.White;
                    // The tail triangle sits behind the body, between 6 and 13 units back along
                    // −v, and spreads ±5 units across it.
                    CxTri(g,col,f*0.8,kx-vx*6,ky-vy*6,kx-vx*13-vy*5,ky-vy*13+vx*5,kx-vx*13+vy*5,ky-vy*13-vx*5);
                    CxEllF(g,col,f,kx,ky,rot,8,3.4);
                    // An eye dot is offset forward and to one side; a nose dot sits just ahead of
                    // the body.
                    CxDisc(g,k==0?Color.White:c,f*0.9,kx-vx*1.5+vy*1,ky-vy*1.5-vx*1,1.6);CxDisc(g,c2,f,kx+vx*2,ky+vy*2,1.4);
                    // The two fins mirror each other across the heading, each angled backward from
                    // the body side.
                    CxSeg(g,col,f*0.8,1,kx-vx*1-vy*3,ky-vy*1+vx*3,kx-vx*4-vy*7,ky-vy*4+vx*7);
                    CxSeg(g,col,f*0.8,1,kx-vx*1+vy*3,ky-vy*1-vx*3,kx-vx*4+vy*7,ky-vy*4-vx*7);
                  }
                  // During the first half only, nine droplets fan over angles −2.84 to −0.28 (the
                  // upper arc). They rise outward with e and then drop by e²·30 while shrinking
                  // and fading.
                  if(t<0.5){double e=t/0.5;for(int i=0;i<9;i++){double ox=-2.8416+i*0.32,oy=e*(24+Hh(i,2)*14);CxDisc(g,i%2==0?Color.White:c2,fade*(1-e),Math.Cos(ox)*oy,Math.Sin(ox)*oy*1.4+e*e*30,1.6*(1-e)+0.5);}}
                  break; }
                case "bioglow": {
                  // e0 pulses between 0 and 1 with sin(18t). f0 is full until t = 0.55 and then
                  // falls to 0 at t = 1.
                  double e0=0.5+0.5*Math.Sin(t*18),f0=fade*(1-Math.Max(0,t-0.55)/0.45);
                  // Three rings staggered by 0.18 in r, each drawn as a wide faint stroke followed
                  // by a thin bright stroke.
                  for(int i=0;i<3;i++){double r=t*1.3-i*0.18;if(r>0&&r<1){CxRing(g,i%2==0?c:c2,fade*(1-r)*0.25,6,0,0,8+r*60);CxRing(g,i%2==0?c:c2,fade*(1-r)*1.0,1.2,0,0,8+r*60);}}
                  for(int i=0;i<18;i++){
                    // Eighteen motes spaced 0.349 (about 2π/18) apart drift outward and upward by
                    // t·14, wobbling sideways by up to 4 and flickering through fl.
                    double ang=seed+i*0.349,r=8+t*(30+Hh(i,3)*40);
                    double px=Math.Cos(ang)*r+Math.Sin(t*6+i)*4,py=Math.Sin(ang)*r-t*14;
                    double fl=0.5+0.5*Math.Sin(t*25+i*1.7);
                    CxDisc(g,i%2==0?c:c2,fade*(1-t)*0.3,px,py,4);CxDisc(g,Color.White,fade*(1-t)*fl,px,py,1.2);
                  }
                  // The pulse widens the dome and flattens it: at e0 = 1, w = 14.95 and h = 8.8.
                  // cy lifts the whole shape upward over time.
                  double w=13*(1+0.15*e0),h=10*(1-0.12*e0),cy=-6-t*22;
                  // The y offset h·(0.5−0.5cos q) is 0 at q = 0 and h at q = π, tracing the dome's
                  // arc above the baseline cy.
                  CxCurve(g,c,f0,1.6,16,false,q=>w*Math.Cos(q),q=>cy-h*(0.5-0.5*Math.Cos(q)));
                  CxSeg(g,c,f0,1.2,-w,cy,w,cy);
                  CxCurve(g,c2,f0*0.6,0.8,12,false,q=>-w*0.8+q*w*1.6,q=>cy+h*0.3*Math.Sin(q*7+t*20));
                  // Six strands hang below the dome, starting at bx from −0.8w to +0.8w in steps
                  // of 0.32w. Their sideways wiggle grows with q, so the strand roots stay fixed.
                  for(int k=0;k<6;k++){double bx=-w*0.8+k*w*0.32;CxCurve(g,k%2==0?c2:c,f0*0.8,0.8,10,false,q=>bx+Math.Sin(q*6+t*20+k)*2.5*q,q=>cy+q*(16+Math.Sin(t*10+k)*3));}
                  CxDisc(g,c2,f0*0.4*e0,0,cy-h*0.4,6);CxDisc(g,Color.White,f0,0,cy-h*0.4,1.8);
                  break; }
                case "sunstone": {
                        // e is a cubic ease-out that saturates at t = 1/2.2 ≈ 0.455; for example,
                        // t = 0.2 gives 1 − 0.56³ ≈ 0.82. r reaches 48 at full growth. k sets the
                        // shared rotation.
                        double e = 1 - Math.Pow(1 - Math.Min(1, t * 2.2), 3), f = fade * (t < 0.6 ? 1 : Math.Max(0, 1 - (t - 0.6) / 0.4)), r = 46 * e + 2, k = seed + t * 1.6;
                  // A white flash and a large star appear for the first 0.12 of t, shrinking to
                  // nothing as w falls.
                  if(t<0.12){double w=(1-t/0.12);CxDisc(g,Color.White,fade*w,0,0,20*w+4);CxStar4(g,c2,fade*w,0,0,60*w,k);}
                  CxDisc(g,c2,f*0.1,0,0,r*1.5);
                  // A dark fill slightly larger than r is drawn over the wide glow, so the rings
                  // and rays drawn after it stand out against it.
                  CxDisc(g,Color.FromArgb(12,10,24),f*0.7,0,0,r*1.02);
                  CxRing(g,c2,f,1.6,0,0,r);CxRing(g,c2,f*0.8,1.0,0,0,r*0.8);CxRing(g,c,f*0.8,1.0,0,0,r*0.52);
                  CxRing(g,c,f*0.6,0.8,0,0,r*1.25);
                  // Eight rays spaced π/4 apart. Each triangle has its base ±0.17r across the
                  // radial at radius r and its apex at 1.5r, drawn as a neon outline plus a
                  // 0.3-alpha fill.
                  for(int i=0;i<8;i++){double an=k+i*0.7854,px=Math.Cos(an),py=Math.Sin(an);CxNeonTri(g,c2,f,0.9,px*r-py*r*.17,py*r+px*r*.17,px*r+py*r*.17,py*r-px*r*.17,px*r*1.5,py*r*1.5);CxTri(g,c2,f*0.3,px*r-py*r*.17,py*r+px*r*.17,px*r+py*r*.17,py*r-px*r*.17,px*r*1.5,py*r*1.5);}
                  // Twenty small diamonds at 0.9r, spaced 0.3142 (about 2π/20) apart and turning
                  // opposite to k. Every fifth one gets a white centre dot.
                  for(int i=0;i<20;i++){double an=-k*0.8+i*0.3142;CxNeonPoly(g,i%2==0?c:c2,f,0.8,Math.Cos(an)*r*0.9,Math.Sin(an)*r*0.9,4,r*0.07,an+0.785);if(i%5==0)CxDisc(g,Color.White,f,Math.Cos(an)*r*0.9,Math.Sin(an)*r*0.9,1);}
                  // Forty ticks just outside r; every fifth tick reaches 1.2r instead of 1.1r.
                  for(int i=0;i<40;i++){double an=k*0.5+i*0.157;CxSeg(g,c2,f*0.6,0.7,Math.Cos(an)*r*1.02,Math.Sin(an)*r*1.02,Math.Cos(an)*r*(i%5==0?1.2:1.1),Math.Sin(an)*r*(i%5==0?1.2:1.1));}
                  // Four inner diamonds at 0.33r turn at 1.4 times the rate of k.
                  for(int i=0;i<4;i++){double an=k*1.4+i*1.5708;CxNeonPoly(g,c,f,1.0,Math.Cos(an)*r*.33,Math.Sin(an)*r*.33,4,r*.14,an+0.785);CxDisc(g,c2,f,Math.Cos(an)*r*.33,Math.Sin(an)*r*.33,1.2);}
                  double tr=r*.24;
                  // The 32 segments up to the centre dot trace one closed stepped outline through
                  // points on a quarter-unit grid: (1,0), (0.75,0), (0.75,0.25), (0.5,0.25) and so
                  // on. Each point is rotated by 2k via x·cos − y·sin, y·sin + y·cos, then scaled
                  // by tr.
                  CxSeg(g,c,f,1,(1*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(1*Math.Sin(k*2)+0*Math.Cos(k*2))*tr,(0.75*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(0.75*Math.Sin(k*2)+0*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.75*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(0.75*Math.Sin(k*2)+0*Math.Cos(k*2))*tr,(0.75*Math.Cos(k*2)-0.25*Math.Sin(k*2))*tr,(0.75*Math.Sin(k*2)+0.25*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.75*Math.Cos(k*2)-0.25*Math.Sin(k*2))*tr,(0.75*Math.Sin(k*2)+0.25*Math.Cos(k*2))*tr,(0.5*Math.Cos(k*2)-0.25*Math.Sin(k*2))*tr,(0.5*Math.Sin(k*2)+0.25*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.5*Math.Cos(k*2)-0.25*Math.Sin(k*2))*tr,(0.5*Math.Sin(k*2)+0.25*Math.Cos(k*2))*tr,(0.5*Math.Cos(k*2)-0.5*Math.Sin(k*2))*tr,(0.5*Math.Sin(k*2)+0.5*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.5*Math.Cos(k*2)-0.5*Math.Sin(k*2))*tr,(0.5*Math.Sin(k*2)+0.5*Math.Cos(k*2))*tr,(0.25*Math.Cos(k*2)-0.5*Math.Sin(k*2))*tr,(0.25*Math.Sin(k*2)+0.5*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.25*Math.Cos(k*2)-0.5*Math.Sin(k*2))*tr,(0.25*Math.Sin(k*2)+0.5*Math.Cos(k*2))*tr,(0.25*Math.Cos(k*2)-0.75*Math.Sin(k*2))*tr,(0.25*Math.Sin(k*2)+0.75*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.25*Math.Cos(k*2)-0.75*Math.Sin(k*2))*tr,(0.25*Math.Sin(k*2)+0.75*Math.Cos(k*2))*tr,(0*Math.Cos(k*2)-0.75*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+0.75*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0*Math.Cos(k*2)-0.75*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+0.75*Math.Cos(k*2))*tr,(0*Math.Cos(k*2)-1*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+1*Math.Cos(k*2))*tr);
                  // The path steps out to an axis point and straight back, as here at (0,1),
                  // forming a spike on each of the four axes.
                  CxSeg(g,c,f,1,(0*Math.Cos(k*2)-1*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+1*Math.Cos(k*2))*tr,(0*Math.Cos(k*2)-0.75*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+0.75*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0*Math.Cos(k*2)-0.75*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+0.75*Math.Cos(k*2))*tr,(-0.25*Math.Cos(k*2)-0.75*Math.Sin(k*2))*tr,(-0.25*Math.Sin(k*2)+0.75*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.25*Math.Cos(k*2)-0.75*Math.Sin(k*2))*tr,(-0.25*Math.Sin(k*2)+0.75*Math.Cos(k*2))*tr,(-0.25*Math.Cos(k*2)-0.5*Math.Sin(k*2))*tr,(-0.25*Math.Sin(k*2)+0.5*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.25*Math.Cos(k*2)-0.5*Math.Sin(k*2))*tr,(-0.25*Math.Sin(k*2)+0.5*Math.Cos(k*2))*tr,(-0.5*Math.Cos(k*2)-0.5*Math.Sin(k*2))*tr,(-0.5*Math.Sin(k*2)+0.5*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.5*Math.Cos(k*2)-0.5*Math.Sin(k*2))*tr,(-0.5*Math.Sin(k*2)+0.5*Math.Cos(k*2))*tr,(-0.5*Math.Cos(k*2)-0.25*Math.Sin(k*2))*tr,(-0.5*Math.Sin(k*2)+0.25*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.5*Math.Cos(k*2)-0.25*Math.Sin(k*2))*tr,(-0.5*Math.Sin(k*2)+0.25*Math.Cos(k*2))*tr,(-0.75*Math.Cos(k*2)-0.25*Math.Sin(k*2))*tr,(-0.75*Math.Sin(k*2)+0.25*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.75*Math.Cos(k*2)-0.25*Math.Sin(k*2))*tr,(-0.75*Math.Sin(k*2)+0.25*Math.Cos(k*2))*tr,(-0.75*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(-0.75*Math.Sin(k*2)+0*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.75*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(-0.75*Math.Sin(k*2)+0*Math.Cos(k*2))*tr,(-1*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(-1*Math.Sin(k*2)+0*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-1*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(-1*Math.Sin(k*2)+0*Math.Cos(k*2))*tr,(-0.75*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(-0.75*Math.Sin(k*2)+0*Math.Cos(k*2))*tr);
                  // Here the local y coordinate turns negative, which is why the code reads "−
                  // −0.25" for the subtraction of a negative y·sin term.
                  CxSeg(g,c,f,1,(-0.75*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(-0.75*Math.Sin(k*2)+0*Math.Cos(k*2))*tr,(-0.75*Math.Cos(k*2)- -0.25*Math.Sin(k*2))*tr,(-0.75*Math.Sin(k*2)+ -0.25*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.75*Math.Cos(k*2)- -0.25*Math.Sin(k*2))*tr,(-0.75*Math.Sin(k*2)+ -0.25*Math.Cos(k*2))*tr,(-0.5*Math.Cos(k*2)- -0.25*Math.Sin(k*2))*tr,(-0.5*Math.Sin(k*2)+ -0.25*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.5*Math.Cos(k*2)- -0.25*Math.Sin(k*2))*tr,(-0.5*Math.Sin(k*2)+ -0.25*Math.Cos(k*2))*tr,(-0.5*Math.Cos(k*2)- -0.5*Math.Sin(k*2))*tr,(-0.5*Math.Sin(k*2)+ -0.5*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.5*Math.Cos(k*2)- -0.5*Math.Sin(k*2))*tr,(-0.5*Math.Sin(k*2)+ -0.5*Math.Cos(k*2))*tr,(-0.25*Math.Cos(k*2)- -0.5*Math.Sin(k*2))*tr,(-0.25*Math.Sin(k*2)+ -0.5*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.25*Math.Cos(k*2)- -0.5*Math.Sin(k*2))*tr,(-0.25*Math.Sin(k*2)+ -0.5*Math.Cos(k*2))*tr,(-0.25*Math.Cos(k*2)- -0.75*Math.Sin(k*2))*tr,(-0.25*Math.Sin(k*2)+ -0.75*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(-0.25*Math.Cos(k*2)- -0.75*Math.Sin(k*2))*tr,(-0.25*Math.Sin(k*2)+ -0.75*Math.Cos(k*2))*tr,(0*Math.Cos(k*2)- -0.75*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+ -0.75*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0*Math.Cos(k*2)- -0.75*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+ -0.75*Math.Cos(k*2))*tr,(0*Math.Cos(k*2)- -1*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+ -1*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0*Math.Cos(k*2)- -1*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+ -1*Math.Cos(k*2))*tr,(0*Math.Cos(k*2)- -0.75*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+ -0.75*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0*Math.Cos(k*2)- -0.75*Math.Sin(k*2))*tr,(0*Math.Sin(k*2)+ -0.75*Math.Cos(k*2))*tr,(0.25*Math.Cos(k*2)- -0.75*Math.Sin(k*2))*tr,(0.25*Math.Sin(k*2)+ -0.75*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.25*Math.Cos(k*2)- -0.75*Math.Sin(k*2))*tr,(0.25*Math.Sin(k*2)+ -0.75*Math.Cos(k*2))*tr,(0.25*Math.Cos(k*2)- -0.5*Math.Sin(k*2))*tr,(0.25*Math.Sin(k*2)+ -0.5*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.25*Math.Cos(k*2)- -0.5*Math.Sin(k*2))*tr,(0.25*Math.Sin(k*2)+ -0.5*Math.Cos(k*2))*tr,(0.5*Math.Cos(k*2)- -0.5*Math.Sin(k*2))*tr,(0.5*Math.Sin(k*2)+ -0.5*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.5*Math.Cos(k*2)- -0.5*Math.Sin(k*2))*tr,(0.5*Math.Sin(k*2)+ -0.5*Math.Cos(k*2))*tr,(0.5*Math.Cos(k*2)- -0.25*Math.Sin(k*2))*tr,(0.5*Math.Sin(k*2)+ -0.25*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.5*Math.Cos(k*2)- -0.25*Math.Sin(k*2))*tr,(0.5*Math.Sin(k*2)+ -0.25*Math.Cos(k*2))*tr,(0.75*Math.Cos(k*2)- -0.25*Math.Sin(k*2))*tr,(0.75*Math.Sin(k*2)+ -0.25*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.75*Math.Cos(k*2)- -0.25*Math.Sin(k*2))*tr,(0.75*Math.Sin(k*2)+ -0.25*Math.Cos(k*2))*tr,(0.75*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(0.75*Math.Sin(k*2)+0*Math.Cos(k*2))*tr);
                  CxSeg(g,c,f,1,(0.75*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(0.75*Math.Sin(k*2)+0*Math.Cos(k*2))*tr,(1*Math.Cos(k*2)-0*Math.Sin(k*2))*tr,(1*Math.Sin(k*2)+0*Math.Cos(k*2))*tr);
                  // The white centre dot is drawn last so it stays on top of the stepped outline.
                  CxDisc(g,Color.White,f,0,0,2.4);
                  // After t = 0.55, e2 runs from 0 to 1, and two rings expand past r while
                  // thinning and fading out.
                  if(t>0.55){double e2=(t-0.55)/0.45;CxRing(g,c2,fade*(1-e2),2*(1-e2)+0.3,0,0,r+e2*50);CxRing(g,c,fade*(1-e2)*0.6,1,0,0,r*0.8+e2*36);}
                  break; }
              }
        }

    }
}
