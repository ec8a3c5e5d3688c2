/*
 * Draws one frame of a line-style cursor trail from a list of timed points. Each segment fades and
 * thins with age, and some are skipped by a pattern keyed on the point's N counter. The "aztmoth"
 * style then decorates the ribbon with small moths, pulsing dots and glyphs, and puts a large moth
 * at history[0] facing the recent direction of motion. The method reads Settings, born, trArc,
 * noHead and lowDetail from the rest of Overlay and draws through helpers such as Seg, CxSeg,
 * CxTri, CxNeon and CxDisc. It returns without drawing for "none", for particle styles and for
 * histories of fewer than two points.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form {
        /// <summary>
        /// Walks point pairs from the highest index down to index 0, so the segment ending at
        /// history[0], where the head is drawn, is painted last and lies on top.
        /// </summary>
        private void DrawTrailList_3(Graphics g, List<PointAge> history) {
        string tt=Settings.Trail;
        if(tt=="none") return; if(IsParticleTrail(tt)) return; if(history.Count<2) return;
        long now=Stopwatch.GetTimestamp(); double nowMs=(DateTime.UtcNow-born).TotalMilliseconds;
        // Lifetime in milliseconds: with Length 10 and a TrailMul of 1 it is 120+140 = 260 ms, so
        // a segment whose B point is 130 ms old gets f = 0.5.
        double baseLife=(120+Settings.Length*14.0)*TrailMul(tt);
        double tO=Settings.TrailOpacity/100.0; double glow=Settings.Glow/100.0;
        double cycDot=Settings.ColorSpeed/100.0;
        Color cTrail=CycCol(Settings.TrailColor,nowMs),cTrail2=CycCol(Settings.TrailColor2,nowMs);
        for(int i=history.Count-1;i>0;i--){
            var A=history[i];var B=history[i-1];
            // Converts the Stopwatch tick difference into milliseconds so it can be compared with
            // baseLife.
            double ageMs=(now-B.Time)*1000.0/Stopwatch.Frequency;
            double f=1.0-ageMs/baseLife;if(f<=0)continue;
            // Pattern styles drop segments by B.N: dash keeps N 0-2 and drops 3-5 of every six,
            // and morse drops residues 3 and 5 of 6.
            if(tt=="dash"&&((B.N/3)%2==1))continue;
            if(tt=="echo"&&(B.N%4!=0))continue;
            if(tt=="beads"&&(B.N%2!=0))continue;
            if(tt=="footprints"&&(B.N%3!=0))continue;
            if(tt=="stitch"&&(B.N%3!=0))continue;
            if(tt=="morse"&&((B.N%6)==3||(B.N%6)==5))continue;
            // With f = 0.5 and Width 8 this gives width 4 and alpha tO*0.6; the width never drops
            // below 0.6.
            double lw=Math.Max(0.6,Settings.Width*(f));
            double alpha=tO*Math.Min(1,f*1.2);
            int ax=A.P.X,ay=A.P.Y,bx=B.P.X,by=B.P.Y;
            Color cc=cTrail;
            if(tt=="rainbow") cc=Hsl(nowMs*cycDot/6.0+B.N*5,0.9,0.62);
            else if(tt=="gradient") cc=Mix(cTrail,cTrail2,1-f);
            // The glow underlay is about three times wider at 40% of glow, drawn before the style
            // so the main stroke sits over it.
            if(glow>0 && tt!="comet" && !lowDetail) Seg(g,cc,alpha*glow*0.4,lw*2.8+2,ax,ay,bx,by);
            switch(tt){
                case "aztmoth": {
                    // The trArc value for this pair gates the ribbon decoration: nothing in that
                    // block is drawn until it exceeds s*1.6.
                    double ar=trArc[i-1];
                    // Moth scale unit: Width 10 gives (4.5+5)*1.55 = 14.725 pixels.
                    double s=(Settings.Width*0.45+5)*1.55;
                    double ahx=bx, ahy=by;
                    // The tangent runs from the point four entries further along toward B, clamped
                    // to the last index. If that span is under 1.5 px, it falls back to the A→B
                    // direction.
                    Point toP=history[Math.Min(history.Count-1,i+4)].P;
                    double tdx=ahx-toP.X, tdy=ahy-toP.Y;
                    double tl=Math.Sqrt(tdx*tdx+tdy*tdy);
                    if(tl<1.5){tdx=bx-ax; tdy=by-ay; tl=Math.Sqrt(tdx*tdx+tdy*tdy);}
                    // Adding 1e-3 keeps the division finite when both points coincide; the normal
                    // is the tangent turned 90 degrees.
                    tl+=1e-3; double uxT=tdx/tl, uyT=tdy/tl; 
                    double nxN=-uyT, nyN=uxT;
                    if(ar>s*1.6){
                        // Fade-in ramp: with s = 14.725 the weight is 0 at 23.56 and reaches 1 at
                        // 38.29.
                        double w=Math.Min(1, (ar-s*1.6)/s); double A2=alpha*w;
                        CxSeg(g,cTrail,A2*0.10,s*0.5,ax,ay,bx,by);
                        CxSeg(g,cTrail,A2*0.70,0.5,ax,ay,bx,by);
                        if(B.N%3==0){
                            // As alpha falls the small moth drifts further sideways and sinks by
                            // (1-alpha)*s, which is downward on screen in GDI+ coordinates.
                            double sp=Math.Sin(B.N*2.1); double NX=bx+nxN*sp*s*2*(0.3+(1-alpha)); double NY=by+nyN*sp*s*2*(0.3+(1-alpha)) +(1-alpha)*s;
                            double ss=s*(0.25+0.20*Hh(B.N,3)); double ang=nowMs*0.004+B.N;
                            double cosA=Math.Cos(ang), sinA=Math.Sin(ang);
                            // Dark filled triangles come first, then neon outlines over the same
                            // tips, so the body reads as an outlined silhouette rotating with
                            // time.
                            CxTri(g,Color.FromArgb(12,10,24),A2*0.9,NX+cosA*ss*1.6,NY+sinA*ss*1.6,NX-sinA*ss*0.5,NY+cosA*ss*0.5,NX+sinA*ss*0.5,NY-cosA*ss*0.5);
                            CxTri(g,Color.FromArgb(12,10,24),A2*0.9,NX-cosA*ss*1,NY-sinA*ss*1,NX-sinA*ss*0.5,NY+cosA*ss*0.5,NX+sinA*ss*0.5,NY-cosA*ss*0.5);
                            CxNeonTri(g,cTrail,A2,0.5,NX+cosA*ss*1.6,NY+sinA*ss*1.6,NX-sinA*ss*0.5,NY+cosA*ss*0.5,NX-cosA*ss*1,NY-sinA*ss*1);
                            CxNeonTri(g,cTrail,A2,0.5,NX+cosA*ss*1.6,NY+sinA*ss*1.6,NX+sinA*ss*0.5,NY-cosA*ss*0.5,NX-cosA*ss*1,NY-sinA*ss*1);
                            CxSeg(g,Color.White,A2*0.5,0.35,NX+cosA*ss*1.5,NY+sinA*ss*1.5,NX,NY);
                        }
                        // Every fourth point, offset 2, gets a tiny cTrail2 disc whose alpha
                        // pulses with time and whose side offset depends on N.
                        if(B.N%4==2){ CxDisc(g,cTrail2,A2*(0.5+0.5*Math.Sin(nowMs*.02+B.N)),bx+nxN*Math.Sin(B.N*3.3)*s*1.4,by+nyN*Math.Sin(B.N*3.3)*s*1.4,0.65); }
                        if(B.N%5==0){
                            // The glyph flips side on each successive multiple of five: N=0 gives
                            // +1, N=5 gives -1, N=10 gives +1.
                            double side=((B.N/5)%2==0)?1:-1;
                            double far=s*0.35;
                            // Maps glyph coordinates (t,q): t runs back along the tangent and q
                            // sideways, both scaled from s*0.35.
                            Func<double,double,double> GX=(t,q)=>bx-uxT*far*1.3*t+nxN*far*1.1*q*side, GY=(t,q)=>by-uyT*far*1.3*t+nyN*far*1.1*q*side;
                            double[][] glyph={
                                new[]{0,-0.5, 0,0.5, 0.78,0.5, 0.78,-0.22, 0.24,-0.22, 0.24,0.24, 0.52,0.24, 0.52,0.02},
                                new[]{0.84,-0.5, 0.84,-0.32, 0.92,-0.32, 0.92,-0.14, 1.0,-0.14, 1.0,0.04}};
                            // Each glyph array is a polyline of x,y pairs, and consecutive points
                            // are joined.
                            foreach(var pts in glyph)
                                for(int j=0;j+3<pts.Length;j+=2)
                                    CxSeg(g,cTrail2,A2*0.7,0.42,GX(pts[j],pts[j+1]),GY(pts[j],pts[j+1]),GX(pts[j+2],pts[j+3]),GY(pts[j+2],pts[j+3]));
                        }
                    }
                    // The head is drawn only on the last pair, and only if that pair survived the
                    // age and pattern checks above.
                    if(i==1 && !noHead){
                        // Heading runs from up to seven entries back to history[0]. It falls back
                        // to the newest segment when that span is under 2 px.
                        int hdx=history[0].P.X - history[Math.Min(history.Count-1,7)].P.X;
                        int hdy=history[0].P.Y - history[Math.Min(history.Count-1,7)].P.Y;
                        double L=Math.Sqrt(hdx*hdx+hdy*hdy); if(L<2){hdx=bx-ax;hdy=by-ay;L=Math.Sqrt(hdx*hdx+hdy*hdy);}
                        L+=1e-3; double ux=hdx/L, uy=hdy/L, nx=-uy, ny=ux;
                        double hcx=history[0].P.X,hcy=history[0].P.Y;
                        // The head fades more slowly than the ribbon: alpha 0.5 gives fAge 0.75,
                        // and 0.67 or more gives full strength.
                        double fAge=Math.Min(1.0,alpha*1.5);
                        // Wing flap factor oscillating between 0.1 and 1.0; it scales only the
                        // lateral wing coordinates.
                        double bob=0.55+0.45*Math.Sin(nowMs*0.008);
                        Color dark=Color.FromArgb(12,10,24);
                        // wing outlines, sparks along each edge (two triangles per edge) and glyph paths; lateral values are mirrored per side
                        double[] ring1={-0.6,0.3, -0.9,1.3, -1.8,2.1, -2.6,1.6, -2.5,0.7, -1.6,0.25};
                        // Holds two spark triangles (12 numbers) per ring edge, in edge order, so
                        // its length must be ring1's vertex count times 12 (6×12 = 72).
                        double[] spark1={
                            -0.6779999999999999,0.56, -0.72,0.7, -0.43998903905620257,0.523636, -0.777,0.89, -0.8190000000000001,1.03, -0.5183476081563146,0.946052,
                            -1.1340000000000001,1.508, -1.26,1.62, -1.0342150981915967,1.79182, -1.4310000000000003,1.772, -1.5570000000000002,1.884, -1.458444761760391,2.10573,
                            -2.008,1.97, -2.12,1.9, -2.1884681427153,2.18581, -2.2720000000000002,1.805, -2.3840000000000003,1.735, -2.5203631870732215,1.97346,
                            -2.5740000000000003,1.366, -2.56,1.24, -2.834190400791313,1.38672, -2.541,1.069, -2.5269999999999997,0.943, -2.813994222720983,1.0078,
                            -2.266,0.583, -2.1399999999999997,0.52, -2.4276688685067116,0.384396, -1.969,0.4345, -1.8430000000000002,0.3715, -2.0337178171435704,0.153825,
                            -1.34,0.263, -1.2,0.27, -1.1551196031800641,0.0111522, -1.01,0.2795, -0.8700000000000001,0.2865, -0.7503681582555836,0.0769909};
                        // Three nested stepped outlines centred on the first wing's fan centre
                        // (-1.6, 1), where its eye is drawn.
                        double[] glyph1a={-0.925,1, -1.195,1, -1.195,1.27, -1.465,1.27, -1.465,1.54, -1.6,1.54, -1.735,1.54, -1.735,1.27, -2.005,1.27, -2.005,1, -2.2750000000000004,1, -2.005,1, -2.005,0.73, -1.735,0.73, -1.735,0.46, -1.465,0.46, -1.465,0.73, -1.195,0.73, -1.195,1};
                        double[] glyph1b={-1.1500000000000001,1, -1.33,1, -1.33,1.18, -1.51,1.18, -1.51,1.36, -1.6,1.36, -1.6900000000000002,1.36, -1.6900000000000002,1.18, -1.87,1.18, -1.87,1, -2.0500000000000003,1, -1.87,1, -1.87,0.82, -1.6900000000000002,0.82, -1.6900000000000002,0.64, -1.51,0.64, -1.51,0.82, -1.33,0.82, -1.33,1};
                        double[] glyph1c={-1.375,1, -1.465,1, -1.465,1.09, -1.5550000000000002,1.09, -1.5550000000000002,1.18, -1.6,1.18, -1.645,1.18, -1.645,1.09, -1.735,1.09, -1.735,1, -1.8250000000000002,1, -1.735,1, -1.735,0.91, -1.645,0.91, -1.645,0.82, -1.5550000000000002,0.82, -1.5550000000000002,0.91, -1.465,0.91, -1.465,1};
                        // Seven vertices, matched by the 84 numbers of spark2.
                        double[] ring2={0.1,0.25, 0.9,1, 1,2.2, 0.2,3.2, -0.7,2.9, -1,1.6, -0.6,0.4};
                        double[] spark2={
                            0.308,0.445, 0.42,0.55, 0.4726140991976642,0.239424, 0.572,0.6925, 0.684,0.7975, 0.809522438708031,0.531811,
                            0.926,1.312, 0.9400000000000001,1.48, 1.2076947440556933,1.34175, 0.959,1.708, 0.973,1.876, 1.2415659206091147,1.84163,
                            0.792,2.46, 0.6799999999999999,2.6, 0.9231863861526063,2.73823, 0.528,2.79, 0.416,2.93, 0.587742848182626,3.11496,
                            -0.033999999999999975,3.122, -0.15999999999999998,3.08, -0.09644037420236987,3.381, -0.33099999999999996,3.023, -0.45699999999999996,2.981, -0.4514661961209727,3.27604,
                            -0.7779999999999999,2.562, -0.82,2.38, -0.9742507331936489,2.68937, -0.877,2.133, -0.919,1.951, -1.1429375767661027,2.17767,
                            -0.896,1.288, -0.84,1.12, -1.1168648868743782,1.07568, -0.764,0.892, -0.708,0.724, -0.9113177157775479,0.58968,
                            -0.418,0.361, -0.32,0.34, -0.42792993384648476,0.0767716, -0.187,0.3115, -0.08900000000000001,0.2905, -0.14618741363284335,0.0211197};
                        // Same nested stepped outlines, centred on the second wing's fan centre
                        // (-0.1, 1.6).
                        double[] glyph2a={0.5750000000000001,1.6, 0.30499999999999994,1.6, 0.30499999999999994,1.87, 0.03500000000000003,1.87, 0.03500000000000003,2.14, -0.1,2.14, -0.23500000000000004,2.14, -0.23500000000000004,1.87, -0.505,1.87, -0.505,1.6, -0.775,1.6, -0.505,1.6, -0.505,1.33, -0.23500000000000004,1.33, -0.23500000000000004,1.06, 0.03500000000000003,1.06, 0.03500000000000003,1.33, 0.30499999999999994,1.33, 0.30499999999999994,1.6};
                        double[] glyph2b={0.35,1.6, 0.17,1.6, 0.17,1.78, -0.009999999999999995,1.78, -0.009999999999999995,1.96, -0.1,1.96, -0.19,1.96, -0.19,1.78, -0.37,1.78, -0.37,1.6, -0.55,1.6, -0.37,1.6, -0.37,1.42, -0.19,1.42, -0.19,1.24, -0.009999999999999995,1.24, -0.009999999999999995,1.42, 0.17,1.42, 0.17,1.6};
                        double[] glyph2c={0.125,1.6, 0.035,1.6, 0.035,1.69, -0.055,1.69, -0.055,1.78, -0.1,1.78, -0.14500000000000002,1.78, -0.14500000000000002,1.69, -0.23500000000000001,1.69, -0.23500000000000001,1.6, -0.325,1.6, -0.23500000000000001,1.6, -0.23500000000000001,1.51, -0.14500000000000002,1.51, -0.14500000000000002,1.42, -0.055,1.42, -0.055,1.51, 0.035,1.51, 0.035,1.6};
                        // Draws the two wings on each side by mirroring the lateral coordinate
                        // with side.
                        foreach(double side in new[]{1.0,-1.0}){
                            // Wing space: a is measured along the heading and b sideways, both in
                            // units of s, and b is scaled by side and bob.
                            Func<double,double,double> HX=(a,b)=>hcx+ux*s*a+nx*s*(b*side*bob), HY=(a,b)=>hcy+uy*s*a+ny*s*(b*side*bob);
                            Action<double,double,double[],double[]> wing=(wx,wy,ring,spark)=>{
                                int n=ring.Length/2;
                                for(int q=0;q<n;q++){
                                    // r wraps to vertex 0 so the fan and outline close the ring.
                                    int p=q*2, r=(q+1)%n*2;
                                    CxTri(g,dark,fAge*0.88,HX(wx,wy),HY(wx,wy),HX(ring[p],ring[p+1]),HY(ring[p],ring[p+1]),HX(ring[r],ring[r+1]),HY(ring[r],ring[r+1]));
                                    // A faint cTrail tint laid over each dark fill triangle.
                                    CxTri(g,cTrail,fAge*0.1,HX(wx,wy),HY(wx,wy),HX(ring[p],ring[p+1]),HY(ring[p],ring[p+1]),HX(ring[r],ring[r+1]),HY(ring[r],ring[r+1]));
                                }
                                // Outlines and sparks run in a second pass so they lie over every
                                // fill triangle of the wing.
                                for(int q=0;q<n;q++){
                                    int p=q*2, r=(q+1)%n*2;
                                    CxNeon(g,cTrail,fAge,0.7,HX(ring[p],ring[p+1]),HY(ring[p],ring[p+1]),HX(ring[r],ring[r+1]),HY(ring[r],ring[r+1]));
                                    for(int k=0;k<2;k++){
                                        int o=q*12+k*6;
                                        CxNeonTri(g,Color.White,fAge*0.8,0.35,HX(spark[o],spark[o+1]),HY(spark[o],spark[o+1]),HX(spark[o+2],spark[o+3]),HY(spark[o+2],spark[o+3]),HX(spark[o+4],spark[o+5]),HY(spark[o+4],spark[o+5]));
                                    }
                                }
                            };
                            Action<Color,double[]> path=(c,pts)=>{
                                for(int q=0;q+3<pts.Length;q+=2)
                                    CxSeg(g,c,fAge*0.85,0.42,HX(pts[q],pts[q+1]),HY(pts[q],pts[q+1]),HX(pts[q+2],pts[q+3]),HY(pts[q+2],pts[q+3]));
                            };
                            // Eye: a small solid disc with a faint halo three times its radius.
                            Action<double,double> eye=(ex,ey)=>{
                                CxDisc(g,cTrail2,fAge,HX(ex,ey),HY(ex,ey),s*0.1);
                                CxDisc(g,cTrail2,fAge*0.25,HX(ex,ey),HY(ex,ey),s*0.3);
                            };
                            // Order matters: wing fill, then glyph paths, then the eye, each
                            // painted over the previous.
                            wing(-1.6,1,ring1,spark1);
                            path(cTrail2,glyph1a); path(cTrail,glyph1b); path(cTrail2,glyph1c);
                            eye(-1.6,1);
                            wing(-0.1,1.6,ring2,spark2);
                            path(cTrail2,glyph2a); path(cTrail,glyph2b); path(cTrail2,glyph2c);
                            eye(-0.1,1.6);
                        }
                        // Body coordinates skip side and bob, so the body neither mirrors nor
                        // flaps.
                        Func<double,double,double> BX=(a,b)=>hcx+ux*s*a+nx*s*b, BY=(a,b)=>hcy+uy*s*a+ny*s*b;
                        double[] band={0.5,0, 0.3,0.2, -0.6,0.25, -1.7,0.18, -2.4,0.08, -2.6,0, -2.4,-0.08, -1.7,-0.18, -0.6,-0.25, 0.3,-0.2};
                        // Fans the ten-vertex band from (-0.9, 0) in dark fill, then outlines it
                        // in a second loop.
                        for(int q=0;q<10;q++){
                            int p=q*2, r=(q+1)%10*2;
                            CxTri(g,dark,fAge*0.9,BX(-0.9,0),BY(-0.9,0),BX(band[p],band[p+1]),BY(band[p],band[p+1]),BX(band[r],band[r+1]),BY(band[r],band[r+1]));
                        }
                        for(int q=0;q<10;q++){
                            int p=q*2, r=(q+1)%10*2;
                            CxNeon(g,cTrail2,fAge*1.0,0.65,BX(band[p],band[p+1]),BY(band[p],band[p+1]),BX(band[r],band[r+1]),BY(band[r],band[r+1]));
                        }
                        // The antenna lambdas are linear in u, from (0.4, ±0.1) toward (1.9, ±0.7)
                        // in head space.
                        CxCurve(g,cTrail2,fAge,0.5,6,false,u=>hcx+ux*s*(0.4+u*1.5)+nx*s*(1.0*(0.1+u*0.6)),u=>hcy+uy*s*(0.4+u*1.5)+ny*s*(1.0*(0.1+u*0.6)));
                        // Places a four-sided neon knob at (1.9, ±0.7), the point the antenna
                        // lambdas reach at u = 1, rotated from the heading angle by 0.785.
                        CxNeonPoly(g,cTrail2,fAge,0.5,hcx+ux*s*1.9+nx*s*0.7,hcy+uy*s*1.9+ny*s*0.7,4,s*0.1,Math.Atan2(uy,ux)+0.785);
                        CxCurve(g,cTrail2,fAge,0.5,6,false,u=>hcx+ux*s*(0.4+u*1.5)+nx*s*(-1.0*(0.1+u*0.6)),u=>hcy+uy*s*(0.4+u*1.5)+ny*s*(-1.0*(0.1+u*0.6)));
                        CxNeonPoly(g,cTrail2,fAge,0.5,hcx+ux*s*1.9+nx*s*-0.7,hcy+uy*s*1.9+ny*s*-0.7,4,s*0.1,Math.Atan2(uy,ux)+0.785);
                    }
                    break;
                }
            }
        }
    }
    }
}
