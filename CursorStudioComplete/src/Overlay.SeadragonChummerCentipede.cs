/*
 * Renders one frame of the cursor trail onto a Graphics surface from a list of recorded points.
 * Each adjacent pair of points is one segment, and its age against a lifetime derived from the
 * length setting shrinks its width and alpha; segments older than that lifetime are skipped. The
 * list is walked from its last index down to index 0, so pieces near index 0 are painted last and
 * sit on top. Three creature styles get custom drawing: body pieces per segment, an extra tail
 * ornament on the far-end segment when headPass is clear, and a head at index 0 when noHead is
 * clear. Body pieces appear only once the segment's trArc value is large enough, and each point's
 * counter N picks which segments carry ornaments.
 */
using System; using System.Runtime.InteropServices; using System.IO; using System.Windows.Forms; using System.Drawing; using System.Drawing.Imaging; using System.Drawing.Drawing2D; using System.Drawing.Text; using System.Diagnostics; using System.Collections.Generic; using System.Text; using System.Linq; using System.Threading.Tasks;
namespace CursorStudioComplete {
    internal sealed partial class Overlay : Form {
/// <summary>
/// TrailBack runs before any early return, so it is called even when nothing is drawn. Fewer than
/// two points means no segment exists. The lifetime in milliseconds is (120 + Length·14) times
/// TrailMul; for example, Length 10 gives 260 ms times the multiplier. Opacity and Glow are
/// percentages scaled to 0–1.
/// </summary>
void DrawTrailList_9(Graphics g,List<PointAge>history){TrailBack(Settings.Shape);string trail=Settings.Trail;if(trail=="none"||IsParticleTrail(trail)||history.Count<2)return;long now=Stopwatch.GetTimestamp();double clock=(DateTime.UtcNow-born).TotalMilliseconds;var life=(120+Settings.Length*14)*TrailMul(trail);double opacity=Settings.TrailOpacity/100.0,glow=Settings.Glow/100.0;
// hueSpeed only affects the rainbow colouring below.
double hueSpeed=Settings.ColorSpeed/100.0;Settings.EffSpeed();
// Both trail colours are resolved once per call from the same clock value, so every segment in a
// frame shares them. c2 serves as the accent colour for fins, flowers, legs and eyes.
var c1=CycCol(Settings.TrailColor,clock);var c2=CycCol(Settings.TrailColor2,clock);
// Each step draws the segment between history[l] and history[l−1]. The head is drawn at l == 1,
// the last step, so it lands over the whole body.
for(int l=history.Count-1;l>0;l--){
// cur is the point farther along the list; prev is the point nearer index 0.
var cur=history[l];var prev=history[l-1];
// Age comes from Stopwatch ticks: ticks × 1000 / Frequency gives milliseconds, measured at prev.
// rem falls from 1 to 0 over the lifetime; for example, 130 ms of a 260 ms life gives 0.5, and at
// or below 0 the segment is skipped. The N filters thin out patterned styles; none of them match
// the three creature styles below.
double ageMs=(now-prev.Time)*1000.0/Stopwatch.Frequency;double rem=1-ageMs/life;if(rem<=0)continue;if(trail=="dash"&&(prev.N/3)%2==1)continue;if(trail=="echo"&&prev.N%4!=0)continue;if(trail=="beads"&&prev.N%2!=0)continue;if(trail=="footprints"&&prev.N%3!=0)continue;if(trail=="stitch"&&prev.N%3!=0)continue;if(trail=="morse"&&(prev.N%6==3||prev.N%6==5))continue;
// Width shrinks with rem but never goes below 0.6 px. Alpha stays at full opacity until rem falls
// below about 0.83 (1/1.2), then falls linearly; rem 0.5 gives 0.6 × opacity.
double width=Math.Max(0.6,Settings.Width*rem);double alpha=opacity*Math.Min(1,rem*1.2);
// Gradient blends from c1 toward c2 as rem drops. For the creature cases below, trail is never
// rainbow or gradient, so col stays c1 and only feeds the glow stroke.
double x0=cur.P.X;double y0=cur.P.Y;double x1=prev.P.X;double y1=prev.P.Y;var col=c1;if(trail=="rainbow")col=Hsl(clock*hueSpeed/6+prev.N*5,0.9,0.62);else if(trail=="gradient")col=Mix(c1,c2,1-rem);
// The glow is a wider, fainter stroke under the segment: width·2.8 + 2 at 40% of the glow-scaled
// alpha. It is skipped for comet and in lowDetail mode.
if(glow>0&&trail!="comet"&&!lowDetail)Seg(g,col,alpha*glow*0.4,width*2.8+2,x0,y0,x1,y1);
// Styles without a case here get only the glow stroke from this method.
switch(trail){
case "cseadragon":{double arc=trArc[l-1];double size=(Settings.Width*0.42+4.6)*1.38;double dx=x1-history[Math.Min(history.Count-1,l+4)].P.X;double dy=y1-history[Math.Min(history.Count-1,l+4)].P.Y;double dlen=Math.Sqrt(dx*dx+dy*dy);if(dlen<1.5){dx=x1-x0;dy=y1-y0;dlen=Math.Sqrt(dx*dx+dy*dy);}dlen+=0.001;double dirX=dx/dlen;double dirY=dy/dlen;double nrmX=-dirY,nrmY=dirX;double fade=1-alpha;
// The body appears only once trArc passes 0.6·size, then fades in over one more size: with size
// 12.1, nothing shows below about 7.3 and it is at full strength from about 19.4. Sway shifts each
// end sideways by a sine of that end's own N, so neighbouring segments stay joined. The sway is
// scaled by fade, so a fully opaque segment does not move and faded ones wave the most.
if(arc>size*0.6){double reveal=Math.Min(1,(arc-size*0.6)/size);double ca=Math.Min(1,alpha*1.3)*reveal;double bw=size*0.26*(0.25+0.75*alpha);double sway1=Math.Sin(prev.N*0.3-clock*0.006)*size*0.4*fade;double sway0=Math.Sin(cur.N*0.3-clock*0.006)*size*0.4*fade;double ax=x0+nrmX*sway0;double ay=y0+nrmY*sway0;double bx=x1+nrmX*sway1;double by=y1+nrmY*sway1;
CxSeg(g,c1,ca*0.18,bw*3,ax,ay,bx,by);CxSeg(g,Color.FromArgb(12,10,24),ca*0.85,bw*1.8,ax,ay,bx,by);CxNeon(g,c1,ca,0.55,ax+nrmX*bw,ay+nrmY*bw,bx+nrmX*bw,by+nrmY*bw);CxNeon(g,c1,ca,0.55,ax-nrmX*bw,ay-nrmY*bw,bx-nrmX*bw,by-nrmY*bw);if(prev.N%2==0)CxSeg(g,Mix(c1,Color.White,0.4),ca*0.7,0.42,bx-nrmX*bw,by-nrmY*bw,bx+nrmX*bw,by+nrmY*bw);if(prev.N%6==3){for(int side=-1;side<=1;side+=2){double phase=Math.Sin(clock*0.006+prev.N*0.7+side)*0.4;for(int seg=0;seg<3;seg++){double ang=0.6+seg*0.45+phase;double ex=-dirX*Math.Cos(ang)+nrmX*side*Math.Sin(ang),ey=-dirY*Math.Cos(ang)+nrmY*side*Math.Sin(ang);double flen=size*(0.9-seg*0.15)*(0.5+0.5*alpha);double lx=bx+nrmX*side*bw+ex*flen*0.55,ly=by+nrmY*side*bw+ey*flen*0.55;CxEllF(g,c2,ca*0.4,lx,ly,Math.Atan2(ey,ex),flen*0.5,flen*0.2);CxEllS(g,c2,ca,0.5,lx,ly,Math.Atan2(ey,ex),flen*0.5,flen*0.2);CxSeg(g,Mix(c2,Color.White,0.4),ca*0.7,0.35,bx+nrmX*side*bw,by+nrmY*side*bw,lx+ex*flen*0.35,ly+ey*flen*0.35);}CxNeon(g,c1,ca*0.8,0.5,bx+nrmX*side*bw,by+nrmY*side*bw,bx+nrmX*side*(bw+size*0.35),by+nrmY*side*(bw+size*0.35));}}if(prev.N%4==1){CxNeonTri(g,c1,ca*0.8,0.42,bx+nrmX*bw*0.9-dirX*bw*0.4,by+nrmY*bw*0.9-dirY*bw*0.4,bx+nrmX*bw*0.9+dirX*bw*0.4,by+nrmY*bw*0.9+dirY*bw*0.4,bx+nrmX*bw*1.8-dirX*bw*0.5,by+nrmY*bw*1.8-dirY*bw*0.5);}if(prev.N%9==0){CxRing(g,Color.White,alpha*0.5,0.42,x1+nrmX*Math.Sin(prev.N*1.7)*size*1.5,y1+nrmY*Math.Sin(prev.N*1.7)*size*1.5-fade*size*1.6,size*(0.12+fade*0.2));}}
// This branch runs only on the first loop step, the segment at the far end of the list, so the
// tail ornament is drawn once per frame and underneath everything else.
if(l==history.Count-1&&!headPass){
// The direction points from the end point toward its neighbour. tailA triples alpha (capped at 1),
// so the tail stays at full strength while alpha is at least 1/3.
double tdx=x1-x0;double tdy=y1-y0;double tlen=Math.Sqrt(tdx*tdx+tdy*tdy)+0.001;double stux=tdx/tlen;double stuy=tdy/tlen;double sts=(Settings.Width*0.42+4.6)*1.38;double tailA=Math.Min(1,alpha*3);

// One function of the parameter serves both axes. Along the direction, the offset is 0.1 + (1 −
// e^(−4.5t))·2.5 sizes: 0.1 at t = 0, rising to about 2.47 at t = 1. The sideways term on the
// perpendicular (stuy, −stux) is shaped by sin(π·min(1, 1.4t))^1.4. That shape is zero at t = 0
// and again from t ≈ 0.71 onward, so only the middle part swings with the two clock sines.
CxCurve(g,c1,tailA,0.65,20,false,x=>x0+stux*sts*(0.1+(1-Math.Exp(-x*4.5))*2.5)+sts*0.55*0.7*Math.Sin(clock/600*5-0.5)*Math.Pow(Math.Sin(Math.PI*Math.Min(1,x*1.4)),1.4)*Math.Sin(clock/600*2)*stuy,y=>y0+stuy*sts*(0.1+(1-Math.Exp(-y*4.5))*2.5)-sts*0.55*0.7*Math.Sin(clock/600*5-0.5)*Math.Pow(Math.Sin(Math.PI*Math.Min(1,y*1.4)),1.4)*Math.Sin(clock/600*2)*stux);
}
// Only the l == 1 step goes on to draw the head, and noHead suppresses it. Here continue leaves
// the switch and moves on to the next loop step.
if(l!=1||noHead)continue;
// The head heading is measured from index 7 (clamped) to index 0, so short lists use their last
// point.
var h0=history[0].P;var h7=history[Math.Min(history.Count-1,7)].P;
// If indices 0 and 7 lie within 2 px, the current segment gives the heading instead. All head
// points below take the form hc + hux·hs·a + hnx·hs·b, meaning a sizes forward and b sizes toward
// the normal, so the whole head rotates with the heading.
double hdx=h0.X-h7.X;double hdy=h0.Y-h7.Y;double hlen=Math.Sqrt(hdx*hdx+hdy*hdy);if(hlen<2){hdx=x1-x0;hdy=y1-y0;hlen=Math.Sqrt(hdx*hdx+hdy*hdy);}hlen+=0.001;double hux=hdx/hlen;double huy=hdy/hlen;double hnx=-huy,hny=hux,hs=(Settings.Width*0.42+4.6)*1.38;
double hcx=h0.X;double hcy=h0.Y;
// Head alpha is 1.5 times the segment alpha, capped at 1, so the head stays at full strength
// longer than the body.
double ha=Math.Min(1,alpha*1.5);
// The snout runs from 0.2 to 2.3 sizes ahead: first a faint wide under-stroke, then a dark core on
// the same line.
CxSeg(g,c1,ha*0.2,hs*0.45,hcx+hux*hs*0.2+hnx*hs*0,hcy+huy*hs*0.2+hny*hs*0,hcx+hux*hs*2.3+hnx*hs*0,hcy+huy*hs*2.3+hny*hs*0);CxSeg(g,Color.FromArgb(12,10,24),ha,hs*0.2,hcx+hux*hs*0.2+hnx*hs*0,hcy+huy*hs*0.2+hny*hs*0,hcx+hux*hs*2.3+hnx*hs*0,hcy+huy*hs*2.3+hny*hs*0);
// The two neon edges sit ±0.11 sizes out at the root and ±0.08 at the tip, which tapers the snout.
CxNeon(g,c1,ha,0.65,hcx+hux*hs*0.3+hnx*hs*0.11,hcy+huy*hs*0.3+hny*hs*0.11,hcx+hux*hs*2.25+hnx*hs*0.08,hcy+huy*hs*2.25+hny*hs*0.08);
CxNeon(g,c1,ha,0.65,hcx+hux*hs*0.3+hnx*hs*(-0.11),hcy+huy*hs*0.3+hny*hs*(-0.11),hcx+hux*hs*2.25+hnx*hs*(-0.08),hcy+huy*hs*2.25+hny*hs*(-0.08));
// The accent-coloured tip triangle spans 2.25 to 2.55 sizes ahead.
CxNeonTri(g,c2,ha,0.5,hcx+hux*hs*2.25+hnx*hs*0.12,hcy+huy*hs*2.25+hny*hs*0.12,hcx+hux*hs*2.55+hnx*hs*0,hcy+huy*hs*2.55+hny*hs*0,hcx+hux*hs*2.25+hnx*hs*(-0.12),hcy+huy*hs*2.25+hny*hs*(-0.12));
// Eight dark triangles sharing the head centre fill an octagon with vertices 0.45 ahead, ±0.48 out
// at the sides and 0.9 behind. Each triangle uses two consecutive vertices, going around the
// octagon in order.
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*0.45+hnx*hs*0,hcy+huy*hs*0.45+hny*hs*0,hcx+hux*hs*0.3+hnx*hs*0.3,hcy+huy*hs*0.3+hny*hs*0.3);
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*0.3+hnx*hs*0.3,hcy+huy*hs*0.3+hny*hs*0.3,hcx+hux*hs*(-0.2)+hnx*hs*0.48,hcy+huy*hs*(-0.2)+hny*hs*0.48);
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*(-0.2)+hnx*hs*0.48,hcy+huy*hs*(-0.2)+hny*hs*0.48,hcx+hux*hs*(-0.7)+hnx*hs*0.4,hcy+huy*hs*(-0.7)+hny*hs*0.4);
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*(-0.7)+hnx*hs*0.4,hcy+huy*hs*(-0.7)+hny*hs*0.4,hcx+hux*hs*(-0.9)+hnx*hs*0,hcy+huy*hs*(-0.9)+hny*hs*0);
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*(-0.9)+hnx*hs*0,hcy+huy*hs*(-0.9)+hny*hs*0,hcx+hux*hs*(-0.7)+hnx*hs*(-0.4),hcy+huy*hs*(-0.7)+hny*hs*(-0.4));
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*(-0.7)+hnx*hs*(-0.4),hcy+huy*hs*(-0.7)+hny*hs*(-0.4),hcx+hux*hs*(-0.2)+hnx*hs*(-0.48),hcy+huy*hs*(-0.2)+hny*hs*(-0.48));
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*(-0.2)+hnx*hs*(-0.48),hcy+huy*hs*(-0.2)+hny*hs*(-0.48),hcx+hux*hs*0.3+hnx*hs*(-0.3),hcy+huy*hs*0.3+hny*hs*(-0.3));
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*0.3+hnx*hs*(-0.3),hcy+huy*hs*0.3+hny*hs*(-0.3),hcx+hux*hs*0.45+hnx*hs*0,hcy+huy*hs*0.45+hny*hs*0);
// These eight neon segments outline the octagon through the same vertices in the same order. They
// are drawn after the fill so the outline stays on top.
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*0.45+hnx*hs*0,hcy+huy*hs*0.45+hny*hs*0,hcx+hux*hs*0.3+hnx*hs*0.3,hcy+huy*hs*0.3+hny*hs*0.3);
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*0.3+hnx*hs*0.3,hcy+huy*hs*0.3+hny*hs*0.3,hcx+hux*hs*(-0.2)+hnx*hs*0.48,hcy+huy*hs*(-0.2)+hny*hs*0.48);
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*(-0.2)+hnx*hs*0.48,hcy+huy*hs*(-0.2)+hny*hs*0.48,hcx+hux*hs*(-0.7)+hnx*hs*0.4,hcy+huy*hs*(-0.7)+hny*hs*0.4);
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*(-0.7)+hnx*hs*0.4,hcy+huy*hs*(-0.7)+hny*hs*0.4,hcx+hux*hs*(-0.9)+hnx*hs*0,hcy+huy*hs*(-0.9)+hny*hs*0);
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*(-0.9)+hnx*hs*0,hcy+huy*hs*(-0.9)+hny*hs*0,hcx+hux*hs*(-0.7)+hnx*hs*(-0.4),hcy+huy*hs*(-0.7)+hny*hs*(-0.4));
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*(-0.7)+hnx*hs*(-0.4),hcy+huy*hs*(-0.7)+hny*hs*(-0.4),hcx+hux*hs*(-0.2)+hnx*hs*(-0.48),hcy+huy*hs*(-0.2)+hny*hs*(-0.48));
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*(-0.2)+hnx*hs*(-0.48),hcy+huy*hs*(-0.2)+hny*hs*(-0.48),hcx+hux*hs*0.3+hnx*hs*(-0.3),hcy+huy*hs*0.3+hny*hs*(-0.3));
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*0.3+hnx*hs*(-0.3),hcy+huy*hs*0.3+hny*hs*(-0.3),hcx+hux*hs*0.45+hnx*hs*0,hcy+huy*hs*0.45+hny*hs*0);
// The eye on the +normal side is built from a faint halo, a dark pupil and a c2 ring, then a white
// highlight 0.03 sizes forward and slightly further out. The +0.15 px keeps the highlight visible
// at small sizes.
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0+hnx*hs*0.26,hcy+huy*hs*0+hny*hs*0.26,hs*0.22);
CxDisc(g,Color.FromArgb(12,10,24),ha*1.0,hcx+hux*hs*0+hnx*hs*0.26,hcy+huy*hs*0+hny*hs*0.26,hs*0.13);
CxRing(g,c2,ha,0.5,hcx+hux*hs*0+hnx*hs*0.26,hcy+huy*hs*0+hny*hs*0.26,hs*0.14);
CxDisc(g,Color.White,ha,hcx+hux*hs*(0.03)+hnx*hs*0.28,hcy+huy*hs*(0.03)+hny*hs*0.28,hs*0.04+0.15);
// There are three fins per side, each a filled and an outlined ellipse of 0.42 by 0.16 sizes, set
// back 0.4, 0.7 and 1.0 sizes and progressively further out. Their angle is heading + 2.2416 rad
// on this side and heading + 4.0416 on the other; the two offsets sum to about 2π, so the sides
// mirror each other across the heading. Each fin swings ±0.25 rad with its own phase.
var leg1=Math.Sin(clock*0.006+(1))*0.25;CxEllF(g,c2,ha*0.45,hcx+hux*hs*(-0.4)+hnx*hs*0.75,hcy+huy*hs*(-0.4)+hny*hs*0.75,Math.Atan2(huy,hux)+2.2416+leg1,hs*0.42,hs*0.16);CxEllS(g,c2,ha,0.5,hcx+hux*hs*(-0.4)+hnx*hs*0.75,hcy+huy*hs*(-0.4)+hny*hs*0.75,Math.Atan2(huy,hux)+2.2416+leg1,hs*0.42,hs*0.16);
var leg2=Math.Sin(clock*0.006+(2))*0.25;CxEllF(g,c2,ha*0.45,hcx+hux*hs*(-0.7)+hnx*hs*0.85,hcy+huy*hs*(-0.7)+hny*hs*0.85,Math.Atan2(huy,hux)+2.2416+leg2,hs*0.42,hs*0.16);CxEllS(g,c2,ha,0.5,hcx+hux*hs*(-0.7)+hnx*hs*0.85,hcy+huy*hs*(-0.7)+hny*hs*0.85,Math.Atan2(huy,hux)+2.2416+leg2,hs*0.42,hs*0.16);
var leg3=Math.Sin(clock*0.006+(3))*0.25;CxEllF(g,c2,ha*0.45,hcx+hux*hs*(-1.0)+hnx*hs*0.95,hcy+huy*hs*(-1.0)+hny*hs*0.95,Math.Atan2(huy,hux)+2.2416+leg3,hs*0.42,hs*0.16);CxEllS(g,c2,ha,0.5,hcx+hux*hs*(-1.0)+hnx*hs*0.95,hcy+huy*hs*(-1.0)+hny*hs*0.95,Math.Atan2(huy,hux)+2.2416+leg3,hs*0.42,hs*0.16);
// This is the mirror of the first eye on the −normal side.
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0+hnx*hs*(-0.26),hcy+huy*hs*0+hny*hs*(-0.26),hs*0.22);
CxDisc(g,Color.FromArgb(12,10,24),ha*1.0,hcx+hux*hs*0+hnx*hs*(-0.26),hcy+huy*hs*0+hny*hs*(-0.26),hs*0.13);
CxRing(g,c2,ha,0.5,hcx+hux*hs*0+hnx*hs*(-0.26),hcy+huy*hs*0+hny*hs*(-0.26),hs*0.14);
CxDisc(g,Color.White,ha,hcx+hux*hs*(0.03)+hnx*hs*(-0.28),hcy+huy*hs*(0.03)+hny*hs*(-0.28),hs*0.04+0.15);
// These are the mirrored fins. Their phases −1, 0 and 1 differ from the first side's 1, 2 and 3,
// so the two sides do not move in step.
var leg4=Math.Sin(clock*0.006+(-1))*0.25;CxEllF(g,c2,ha*0.45,hcx+hux*hs*(-0.4)+hnx*hs*(-0.75),hcy+huy*hs*(-0.4)+hny*hs*(-0.75),Math.Atan2(huy,hux)+4.0416+leg4,hs*0.42,hs*0.16);CxEllS(g,c2,ha,0.5,hcx+hux*hs*(-0.4)+hnx*hs*(-0.75),hcy+huy*hs*(-0.4)+hny*hs*(-0.75),Math.Atan2(huy,hux)+4.0416+leg4,hs*0.42,hs*0.16);
var leg5=Math.Sin(clock*0.006+(0))*0.25;CxEllF(g,c2,ha*0.45,hcx+hux*hs*(-0.7)+hnx*hs*(-0.85),hcy+huy*hs*(-0.7)+hny*hs*(-0.85),Math.Atan2(huy,hux)+4.0416+leg5,hs*0.42,hs*0.16);CxEllS(g,c2,ha,0.5,hcx+hux*hs*(-0.7)+hnx*hs*(-0.85),hcy+huy*hs*(-0.7)+hny*hs*(-0.85),Math.Atan2(huy,hux)+4.0416+leg5,hs*0.42,hs*0.16);
var leg6=Math.Sin(clock*0.006+(1))*0.25;CxEllF(g,c2,ha*0.45,hcx+hux*hs*(-1.0)+hnx*hs*(-0.95),hcy+huy*hs*(-1.0)+hny*hs*(-0.95),Math.Atan2(huy,hux)+4.0416+leg6,hs*0.42,hs*0.16);CxEllS(g,c2,ha,0.5,hcx+hux*hs*(-1.0)+hnx*hs*(-0.95),hcy+huy*hs*(-1.0)+hny*hs*(-0.95),Math.Atan2(huy,hux)+4.0416+leg6,hs*0.42,hs*0.16);
break;}
// The setup repeats cseadragon: same size formula, four-step heading and normal.
case "chummer":{double arc=trArc[l-1];double size=(Settings.Width*0.42+4.6)*1.38;double dx=x1-history[Math.Min(history.Count-1,l+4)].P.X;double dy=y1-history[Math.Min(history.Count-1,l+4)].P.Y;double dlen=Math.Sqrt(dx*dx+dy*dy);if(dlen<1.5){dx=x1-x0;dy=y1-y0;dlen=Math.Sqrt(dx*dx+dy*dy);}dlen+=0.001;double dirX=dx/dlen;double dirY=dy/dlen;double nrmX=-dirY,nrmY=dirX;double fade=1-alpha;
if(arc>size*1.8){double reveal=Math.Min(1,(arc-size*1.8)/size);double ra=alpha*reveal;
// The three ribbons sit at offsets (ri−1)·size·(0.18 + fade), so the middle one stays on the path
// and the outer two spread as the segment fades; fade 0.5 puts them ±0.68 sizes out. A time-driven
// sine, also scaled by fade, adds a wave. Each ribbon blends c1 with a hue that shifts with time,
// N and ribbon index, and is stroked wide-faint then thin. Every third N adds a four-point spark
// whose twinkle tw, from 0 to 1, scales both alpha and radius (0.72 to 1.92 px). N%17==8 adds a
// five-petal flower with petals 1.2566 rad (2π/5) apart; the flower moves down the screen by
// fade·size·2.
for(int ri=0;ri<3;ri++){double offB=(ri-1)*size*(0.18+1.0*fade)+Math.Sin(prev.N*0.35-clock*0.01+ri*2)*size*0.3*fade,offA=(ri-1)*size*(0.18+1.0*fade)+Math.Sin(cur.N*0.35-clock*0.01+ri*2)*size*0.3*fade;var rc=Mix(c1,Hsv(clock*0.12+prev.N*4+ri*50,0.7,1),0.55);CxSeg(g,rc,ra*0.2,1.9,x0+nrmX*offA,y0+nrmY*offA,x1+nrmX*offB,y1+nrmY*offB);CxSeg(g,rc,ra,0.55,x0+nrmX*offA,y0+nrmY*offA,x1+nrmX*offB,y1+nrmY*offB);}if(prev.N%3==0){double sparkX=x1+nrmX*Math.Sin(prev.N*2.7)*size*1.5;double sparkY=y1+nrmY*Math.Sin(prev.N*2.7)*size*1.5;double tw=0.5+0.5*Math.Sin(clock*0.025+prev.N);CxStar4(g,Hsv(prev.N*23+clock*0.1,0.4,1),ra*tw,sparkX,sparkY,1.2*(0.6+tw),clock*0.005);}if(prev.N%17==8){double fx=x1+nrmX*size*1.4;double fy=y1+nrmY*size*1.4+fade*size*2;for(int petal=0;petal<5;petal++){double pa=petal*1.2566+prev.N;CxEllF(g,c2,ra*0.8,fx+Math.Cos(pa)*size*0.25,fy+Math.Sin(pa)*size*0.25,pa,size*0.24,size*0.11);}CxDisc(g,Color.White,ra,fx,fy,size*0.08+0.2);}}if(l!=1||noHead)continue;
// h17 (clamped) looks further back along the body than h7 and is used to aim the wings.
var h0=history[0].P;var h7=history[Math.Min(history.Count-1,7)].P;var h17=history[Math.Min(history.Count-1,17)].P;
// The head frame and size are built the same way as for cseadragon.
double hdx=h0.X-h7.X;double hdy=h0.Y-h7.Y;double hlen=Math.Sqrt(hdx*hdx+hdy*hdy);if(hlen<2){hdx=x1-x0;hdy=y1-y0;hlen=Math.Sqrt(hdx*hdx+hdy*hdy);}hlen+=0.001;double hux=hdx/hlen;double huy=hdy/hlen;double hnx=-huy,hny=hux,hs=(Settings.Width*0.42+4.6)*1.38;
double hcx=h0.X;double hcy=h0.Y;
double ha=Math.Min(1,alpha*1.5);
// The back direction runs from the head toward index 17; if that span is under 2·hs, it falls back
// to the reverse heading. It is then blended 60% body direction with 40% reverse heading and
// renormalised, so the wings follow the path's curve but always lean backward.
double backX=h17.X-h0.X;double backY=h17.Y-h0.Y;double blen=Math.Sqrt(backX*backX+backY*backY);if(blen<hs*2){backX=-hux;backY=-huy;blen=1;}backX/=blen;backY/=blen;backX=backX*0.6-hux*0.4;backY=backY*0.6-huy*0.4;blen=Math.Sqrt(backX*backX+backY*backY)+0.001;backX/=blen;backY/=blen;
// Four wing pairs flap at an angle of 1.25 ± 0.75 rad (0.5 to 2.0) away from the back direction
// toward each side, each pair 0.55 rad out of phase. Only wing 0 is at full strength (wk = 1) and
// gets white veins; the other three are drawn at 0.22 as fainter copies at other phases. Each wing
// is two triangles sharing root and tip, with a kink at 45% of the length pushed out by ww, plus
// two strokes along the outer edge. The curve after the loop is a tail behind the thorax, swinging
// sideways over time.
for(int wing=0;wing<4;wing++){double wa=1.25+Math.Sin(clock*0.09+wing*0.55)*0.75;double wk=wing==0?1:0.22;for(int side=-1;side<=1;side+=2){double wdx=backX*Math.Cos(wa)+hnx*side*Math.Sin(wa);double wdy=backY*Math.Cos(wa)+hny*side*Math.Sin(wa);double wnx=-wdy*side;double wny=wdx*side;double rootX=hcx+hux*hs*(-0.45)+hnx*hs*(side*0.18);double rootY=hcy+huy*hs*(-0.45)+hny*hs*(side*0.18);double wl=hs*2.3;double ww=hs*0.3;CxTri(g,c1,ha*wk*0.25,rootX,rootY,rootX+wdx*wl*0.45+wnx*ww,rootY+wdy*wl*0.45+wny*ww,rootX+wdx*wl,rootY+wdy*wl);CxTri(g,c1,ha*wk*0.15,rootX,rootY,rootX+wdx*wl*0.45-wnx*ww*0.5,rootY+wdy*wl*0.45-wny*ww*0.5,rootX+wdx*wl,rootY+wdy*wl);CxSeg(g,c1,ha*wk,0.55,rootX,rootY,rootX+wdx*wl*0.45+wnx*ww,rootY+wdy*wl*0.45+wny*ww);CxSeg(g,c1,ha*wk,0.55,rootX+wdx*wl*0.45+wnx*ww,rootY+wdy*wl*0.45+wny*ww,rootX+wdx*wl,rootY+wdy*wl);if(wing==0){for(int vein=1;vein<5;vein++){double f=vein/5.0;CxSeg(g,Color.White,ha*0.35,0.35,rootX+wdx*wl*f*0.5,rootY+wdy*wl*f*0.5,rootX+wdx*wl*(0.5+f*0.5)+wnx*ww*0.4,rootY+wdy*wl*(0.5+f*0.5)+wny*ww*0.4);}}}}CxCurve(g,c1,ha*0.25,0.55,16,false,x=>hcx+hux*hs*(-0.45-(1-Math.Exp(-x*4.5))*2.2)+hnx*hs*0.7*Math.Pow(Math.Sin(Math.PI*x),1.3)*Math.Sin(clock*0.008),y=>hcy+huy*hs*(-0.45-(1-Math.Exp(-y*4.5))*2.2)+hny*hs*0.7*Math.Pow(Math.Sin(Math.PI*y),1.3)*Math.Sin(clock*0.008));

// Five tail-fan triangles share a point 1.2 sizes behind the centre and fan out to 2.0–2.3 sizes,
// alternating between c1 and c2.
CxNeonTri(g,c1,ha,0.5,hcx+hux*hs*(-1.2)+hnx*hs*0,hcy+huy*hs*(-1.2)+hny*hs*0,hcx+hux*hs*(-2.0)+hnx*hs*(-0.6),hcy+huy*hs*(-2.0)+hny*hs*(-0.6),hcx+hux*hs*(-1.7)+hnx*hs*(-0.44),hcy+huy*hs*(-1.7)+hny*hs*(-0.44));
CxNeonTri(g,c2,ha,0.5,hcx+hux*hs*(-1.2)+hnx*hs*0,hcy+huy*hs*(-1.2)+hny*hs*0,hcx+hux*hs*(-2.15)+hnx*hs*(-0.3),hcy+huy*hs*(-2.15)+hny*hs*(-0.3),hcx+hux*hs*(-1.85)+hnx*hs*(-0.22),hcy+huy*hs*(-1.85)+hny*hs*(-0.22));
CxNeonTri(g,c1,ha,0.5,hcx+hux*hs*(-1.2)+hnx*hs*0,hcy+huy*hs*(-1.2)+hny*hs*0,hcx+hux*hs*(-2.3)+hnx*hs*0,hcy+huy*hs*(-2.3)+hny*hs*0,hcx+hux*hs*(-2.0)+hnx*hs*0,hcy+huy*hs*(-2.0)+hny*hs*0);
CxNeonTri(g,c2,ha,0.5,hcx+hux*hs*(-1.2)+hnx*hs*0,hcy+huy*hs*(-1.2)+hny*hs*0,hcx+hux*hs*(-2.15)+hnx*hs*0.3,hcy+huy*hs*(-2.15)+hny*hs*0.3,hcx+hux*hs*(-1.85)+hnx*hs*0.22,hcy+huy*hs*(-1.85)+hny*hs*0.22);
CxNeonTri(g,c1,ha,0.5,hcx+hux*hs*(-1.2)+hnx*hs*0,hcy+huy*hs*(-1.2)+hny*hs*0,hcx+hux*hs*(-2.0)+hnx*hs*0.6,hcy+huy*hs*(-2.0)+hny*hs*0.6,hcx+hux*hs*(-1.7)+hnx*hs*0.44,hcy+huy*hs*(-1.7)+hny*hs*0.44);
// The thorax is eight dark triangles around a point 0.5 sizes back. The eight neon segments that
// follow outline it through the same vertices in the same order.
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*(-0.5)+hnx*hs*0,hcy+huy*hs*(-0.5)+hny*hs*0,hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0,hcx+hux*hs*0+hnx*hs*0.32,hcy+huy*hs*0+hny*hs*0.32);
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*(-0.5)+hnx*hs*0,hcy+huy*hs*(-0.5)+hny*hs*0,hcx+hux*hs*0+hnx*hs*0.32,hcy+huy*hs*0+hny*hs*0.32,hcx+hux*hs*(-0.6)+hnx*hs*0.38,hcy+huy*hs*(-0.6)+hny*hs*0.38);
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*(-0.5)+hnx*hs*0,hcy+huy*hs*(-0.5)+hny*hs*0,hcx+hux*hs*(-0.6)+hnx*hs*0.38,hcy+huy*hs*(-0.6)+hny*hs*0.38,hcx+hux*hs*(-1.1)+hnx*hs*0.25,hcy+huy*hs*(-1.1)+hny*hs*0.25);
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*(-0.5)+hnx*hs*0,hcy+huy*hs*(-0.5)+hny*hs*0,hcx+hux*hs*(-1.1)+hnx*hs*0.25,hcy+huy*hs*(-1.1)+hny*hs*0.25,hcx+hux*hs*(-1.35)+hnx*hs*0,hcy+huy*hs*(-1.35)+hny*hs*0);
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*(-0.5)+hnx*hs*0,hcy+huy*hs*(-0.5)+hny*hs*0,hcx+hux*hs*(-1.35)+hnx*hs*0,hcy+huy*hs*(-1.35)+hny*hs*0,hcx+hux*hs*(-1.1)+hnx*hs*(-0.25),hcy+huy*hs*(-1.1)+hny*hs*(-0.25));
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*(-0.5)+hnx*hs*0,hcy+huy*hs*(-0.5)+hny*hs*0,hcx+hux*hs*(-1.1)+hnx*hs*(-0.25),hcy+huy*hs*(-1.1)+hny*hs*(-0.25),hcx+hux*hs*(-0.6)+hnx*hs*(-0.38),hcy+huy*hs*(-0.6)+hny*hs*(-0.38));
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*(-0.5)+hnx*hs*0,hcy+huy*hs*(-0.5)+hny*hs*0,hcx+hux*hs*(-0.6)+hnx*hs*(-0.38),hcy+huy*hs*(-0.6)+hny*hs*(-0.38),hcx+hux*hs*0+hnx*hs*(-0.32),hcy+huy*hs*0+hny*hs*(-0.32));
CxTri(g,Color.FromArgb(12,10,24),ha*0.85,hcx+hux*hs*(-0.5)+hnx*hs*0,hcy+huy*hs*(-0.5)+hny*hs*0,hcx+hux*hs*0+hnx*hs*(-0.32),hcy+huy*hs*0+hny*hs*(-0.32),hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0);
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0,hcx+hux*hs*0+hnx*hs*0.32,hcy+huy*hs*0+hny*hs*0.32);
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*0+hnx*hs*0.32,hcy+huy*hs*0+hny*hs*0.32,hcx+hux*hs*(-0.6)+hnx*hs*0.38,hcy+huy*hs*(-0.6)+hny*hs*0.38);
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*(-0.6)+hnx*hs*0.38,hcy+huy*hs*(-0.6)+hny*hs*0.38,hcx+hux*hs*(-1.1)+hnx*hs*0.25,hcy+huy*hs*(-1.1)+hny*hs*0.25);
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*(-1.1)+hnx*hs*0.25,hcy+huy*hs*(-1.1)+hny*hs*0.25,hcx+hux*hs*(-1.35)+hnx*hs*0,hcy+huy*hs*(-1.35)+hny*hs*0);
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*(-1.35)+hnx*hs*0,hcy+huy*hs*(-1.35)+hny*hs*0,hcx+hux*hs*(-1.1)+hnx*hs*(-0.25),hcy+huy*hs*(-1.1)+hny*hs*(-0.25));
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*(-1.1)+hnx*hs*(-0.25),hcy+huy*hs*(-1.1)+hny*hs*(-0.25),hcx+hux*hs*(-0.6)+hnx*hs*(-0.38),hcy+huy*hs*(-0.6)+hny*hs*(-0.38));
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*(-0.6)+hnx*hs*(-0.38),hcy+huy*hs*(-0.6)+hny*hs*(-0.38),hcx+hux*hs*0+hnx*hs*(-0.32),hcy+huy*hs*0+hny*hs*(-0.32));
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*0+hnx*hs*(-0.32),hcy+huy*hs*0+hny*hs*(-0.32),hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0);
// Two stacked triangles whose hues advance with the clock tint the thorax over its dark fill; the
// second is 40 hue units ahead of the first.
CxTri(g,Hsv(clock*0.15,0.85,1),ha*0.85,hcx+hux*hs*0.2+hnx*hs*0,hcy+huy*hs*0.2+hny*hs*0,hcx+hux*hs*(-0.25)+hnx*hs*0.3,hcy+huy*hs*(-0.25)+hny*hs*0.3,hcx+hux*hs*(-0.25)+hnx*hs*(-0.3),hcy+huy*hs*(-0.25)+hny*hs*(-0.3));
CxTri(g,Hsv(clock*0.15+40,0.85,1),ha*0.6,hcx+hux*hs*0.05+hnx*hs*0,hcy+huy*hs*0.05+hny*hs*0,hcx+hux*hs*(-0.45)+hnx*hs*0.25,hcy+huy*hs*(-0.45)+hny*hs*0.25,hcx+hux*hs*(-0.45)+hnx*hs*(-0.25),hcy+huy*hs*(-0.45)+hny*hs*(-0.25));
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0,hcx+hux*hs*0.6+hnx*hs*0,hcy+huy*hs*0.6+hny*hs*0,hcx+hux*hs*0.45+hnx*hs*0.2,hcy+huy*hs*0.45+hny*hs*0.2);
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0,hcx+hux*hs*0.45+hnx*hs*0.2,hcy+huy*hs*0.45+hny*hs*0.2,hcx+hux*hs*0.2+hnx*hs*0.32,hcy+huy*hs*0.2+hny*hs*0.32);
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0,hcx+hux*hs*0.2+hnx*hs*0.32,hcy+huy*hs*0.2+hny*hs*0.32,hcx+hux*hs*(-0.05)+hnx*hs*0.26,hcy+huy*hs*(-0.05)+hny*hs*0.26);
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0,hcx+hux*hs*(-0.05)+hnx*hs*0.26,hcy+huy*hs*(-0.05)+hny*hs*0.26,hcx+hux*hs*(-0.05)+hnx*hs*(-0.26),hcy+huy*hs*(-0.05)+hny*hs*(-0.26));
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0,hcx+hux*hs*(-0.05)+hnx*hs*(-0.26),hcy+huy*hs*(-0.05)+hny*hs*(-0.26),hcx+hux*hs*0.2+hnx*hs*(-0.32),hcy+huy*hs*0.2+hny*hs*(-0.32));
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0,hcx+hux*hs*0.2+hnx*hs*(-0.32),hcy+huy*hs*0.2+hny*hs*(-0.32),hcx+hux*hs*0.45+hnx*hs*(-0.2),hcy+huy*hs*0.45+hny*hs*(-0.2));
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0.25+hnx*hs*0,hcy+huy*hs*0.25+hny*hs*0,hcx+hux*hs*0.45+hnx*hs*(-0.2),hcy+huy*hs*0.45+hny*hs*(-0.2),hcx+hux*hs*0.6+hnx*hs*0,hcy+huy*hs*0.6+hny*hs*0);
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*0.6+hnx*hs*0,hcy+huy*hs*0.6+hny*hs*0,hcx+hux*hs*0.45+hnx*hs*0.2,hcy+huy*hs*0.45+hny*hs*0.2);
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*0.45+hnx*hs*0.2,hcy+huy*hs*0.45+hny*hs*0.2,hcx+hux*hs*0.2+hnx*hs*0.32,hcy+huy*hs*0.2+hny*hs*0.32);
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*0.2+hnx*hs*0.32,hcy+huy*hs*0.2+hny*hs*0.32,hcx+hux*hs*(-0.05)+hnx*hs*0.26,hcy+huy*hs*(-0.05)+hny*hs*0.26);
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*(-0.05)+hnx*hs*0.26,hcy+huy*hs*(-0.05)+hny*hs*0.26,hcx+hux*hs*(-0.05)+hnx*hs*(-0.26),hcy+huy*hs*(-0.05)+hny*hs*(-0.26));
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*(-0.05)+hnx*hs*(-0.26),hcy+huy*hs*(-0.05)+hny*hs*(-0.26),hcx+hux*hs*0.2+hnx*hs*(-0.32),hcy+huy*hs*0.2+hny*hs*(-0.32));
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*0.2+hnx*hs*(-0.32),hcy+huy*hs*0.2+hny*hs*(-0.32),hcx+hux*hs*0.45+hnx*hs*(-0.2),hcy+huy*hs*0.45+hny*hs*(-0.2));
CxNeon(g,c1,ha*1.0,0.65,hcx+hux*hs*0.45+hnx*hs*(-0.2),hcy+huy*hs*0.45+hny*hs*(-0.2),hcx+hux*hs*0.6+hnx*hs*0,hcy+huy*hs*0.6+hny*hs*0);
// A straight accent stroke runs from 0.6 to 2.2 sizes ahead, with a thin white highlight along
// most of its length.
CxSeg(g,c2,ha*1.0,0.65,hcx+hux*hs*0.6+hnx*hs*0,hcy+huy*hs*0.6+hny*hs*0,hcx+hux*hs*2.2+hnx*hs*0,hcy+huy*hs*2.2+hny*hs*0);
CxSeg(g,Color.White,ha*0.5,0.30000000000000004,hcx+hux*hs*0.6+hnx*hs*0,hcy+huy*hs*0.6+hny*hs*0,hcx+hux*hs*2+hnx*hs*0,hcy+huy*hs*2+hny*hs*0);
// The eyes sit 0.32 sizes ahead and ±0.17 sideways. Each is a white core with a faint c2 halo
// drawn over it.
CxDisc(g,Color.White,ha*1.0,hcx+hux*hs*0.32+hnx*hs*0.17,hcy+huy*hs*0.32+hny*hs*0.17,hs*0.06+0.15);
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0.32+hnx*hs*0.17,hcy+huy*hs*0.32+hny*hs*0.17,hs*0.14);
CxDisc(g,Color.White,ha*1.0,hcx+hux*hs*0.32+hnx*hs*(-0.17),hcy+huy*hs*0.32+hny*hs*(-0.17),hs*0.06+0.15);
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0.32+hnx*hs*(-0.17),hcy+huy*hs*0.32+hny*hs*(-0.17),hs*0.14);
break;}
// The setup matches the other styles except for a larger size: Width 10 gives (4.5 + 5)·1.6 =
// 15.2.
case "ccentipede":{double arc=trArc[l-1];double size=(Settings.Width*0.45+5)*1.6;double dx=x1-history[Math.Min(history.Count-1,l+4)].P.X;double dy=y1-history[Math.Min(history.Count-1,l+4)].P.Y;double dlen=Math.Sqrt(dx*dx+dy*dy);if(dlen<1.5){dx=x1-x0;dy=y1-y0;dlen=Math.Sqrt(dx*dx+dy*dy);}dlen+=0.001;double dirX=dx/dlen;double dirY=dy/dlen;double nrmX=-dirY;double nrmY=dirX;double fade=1-alpha;
// The body shows once trArc passes 0.7·size, about 10.6 at Width 10. sw narrows to 35% of its full
// value as alpha approaches 0. pulse = max(0, sin)^8 stays near zero and spikes briefly; for
// example, sin 0.9 gives about 0.43. The result is a bright wave travelling along N over time,
// brightening the halo and widening the centre line.
if(arc>size*0.7){double reveal=Math.Min(1,(arc-size*0.7)/size);double sa=Math.Min(1,alpha*1.3)*reveal;double sw=size*0.36*(0.35+0.65*alpha);double pulse=Math.Pow(Math.Max(0,Math.Sin(prev.N*0.2+clock*0.01)),8);CxSeg(g,c1,sa*(0.14+pulse*0.3),sw*2.8,x0,y0,x1,y1);CxSeg(g,Color.FromArgb(12,10,24),sa*0.85,sw*1.35,x0,y0,x1,y1);CxSeg(g,c2,sa*(0.5+pulse*0.5),0.42+pulse*sw*0.2,x0,y0,x1,y1);
// Even N gets a plate: a dark ellipse along the heading with two outlines, a spine, a cross bar,
// two dots and one leg per side. Each leg goes from the hip at ±sw to a knee 1.3·sw further out,
// shifted along the heading by step·side, then to a foot that trails back. Because step is
// multiplied by side, the two sides alternate. reach 1.8 stretches the legs of nearly gone
// segments (fade above 0.85, i.e. alpha below 0.15).
if(prev.N%2==0){double ang=Math.Atan2(dirY,dirX);CxEllF(g,Color.FromArgb(12,10,24),sa,x1,y1,ang,sw*0.78,sw*1.08);CxEllS(g,c1,sa,0.63,x1,y1,ang,sw*0.78,sw*1.08);CxEllS(g,Mix(c1,Color.White,0.3),sa*0.5,0.35,x1,y1,ang,sw*0.48,sw*0.72);CxSeg(g,c2,sa*0.9,0.42,x1+dirX*sw*0.55,y1+dirY*sw*0.55,x1-dirX*sw*0.55,y1-dirY*sw*0.55);CxSeg(g,c1,sa*0.6,0.35,x1-nrmX*sw*0.95+dirX*sw*0.3,y1-nrmY*sw*0.95+dirY*sw*0.3,x1+nrmX*sw*0.95+dirX*sw*0.3,y1+nrmY*sw*0.95+dirY*sw*0.3);CxDisc(g,c2,sa,x1+nrmX*sw*0.62,y1+nrmY*sw*0.62,sw*0.09+0.2);CxDisc(g,c2,sa,x1-nrmX*sw*0.62,y1-nrmY*sw*0.62,sw*0.09+0.2);double step=Math.Sin(prev.N*0.9-clock*0.022);double reach=fade>0.85?1.8:1;for(int side=-1;side<=1;side+=2){double hipX=x1+nrmX*side*sw;double hipY=y1+nrmY*side*sw;double kneeX=hipX+nrmX*side*sw*1.3*reach+dirX*sw*step*side*0.9;double kneeY=hipY+nrmY*side*sw*1.3*reach+dirY*sw*step*side*0.9;double footX=kneeX+nrmX*side*sw*0.5*reach-dirX*sw*(1-step*side*0.5)*reach;double footY=kneeY+nrmY*side*sw*0.5*reach-dirY*sw*(1-step*side*0.5)*reach;CxSeg(g,c1,sa*0.25,1.6,hipX,hipY,kneeX,kneeY);CxSeg(g,c1,sa*1.0,0.55,hipX,hipY,kneeX,kneeY);CxSeg(g,c1,sa*1.0,0.5,kneeX,kneeY,footX,footY);CxDisc(g,c2,sa*1.0,kneeX,kneeY,0.5);CxDisc(g,Color.White,sa*1.0,footX,footY,0.42);}}
// N%7==3 adds a small c2 rectangle placed sideways by sin(N)·3·sw. It sits inside the reveal
// block, so it shows only along with the body.
if(prev.N%7==3){double tagX=x1+nrmX*Math.Sin(prev.N)*sw*3;double tagY=y1+nrmY*Math.Sin(prev.N)*sw*3;CxRect(g,c2,sa*0.6,tagX-sw*0.4,tagY,sw*0.8,0.7);}}
// As in cseadragon, tail ornaments are drawn only on the first loop step.
if(l==history.Count-1&&!headPass){
double tdx=x1-x0;double tdy=y1-y0;double tlen=Math.Sqrt(tdx*tdx+tdy*tdy)+0.001;double ctux=tdx/tlen;double ctuy=tdy/tlen;double cts=(Settings.Width*0.45+5)*1.6;
double tailA=Math.Min(1,alpha*3);
// The two tail curves, ctk −1 and +1, bow toward opposite sides.
for(int ctk=-1;ctk<=1;ctk+=2){
// Each tail curve is drawn twice: a wide faint pass, then a thin bright pass on the same path.
// Along the direction the offset is 0.08 + (1 − e^(−5t))·2.9 sizes; sideways it is ±0.55·sin(πt).
// The bow therefore peaks at mid-length, and both ends stay on the centre line.
CxCurve(g,c1,tailA*0.30,1.6,12,false,x=>x0+ctux*cts*(0.08+(1-Math.Exp(-x*5))*2.9)-ctuy*ctk*cts*Math.Sin(Math.PI*x)*0.55,y=>y0+ctuy*cts*(0.08+(1-Math.Exp(-y*5))*2.9)+ctux*ctk*cts*Math.Sin(Math.PI*y)*0.55);
CxCurve(g,c2,tailA,0.55,12,false,x=>x0+ctux*cts*(0.08+(1-Math.Exp(-x*5))*2.9)-ctuy*ctk*cts*Math.Sin(Math.PI*x)*0.55,y=>y0+ctuy*cts*(0.08+(1-Math.Exp(-y*5))*2.9)+ctux*ctk*cts*Math.Sin(Math.PI*y)*0.55);
// Three dots at t = 0.25, 0.5 and 0.75 go 2.2·t sizes the opposite way from the end point. They
// drift outward by 0.8·t sizes plus a small wobble.
for(int dot=1;dot<4;dot++){double dt=dot/4.0;CxDisc(g,c1,tailA,x0-ctux*cts*dt*2.2-ctuy*ctk*cts*(dt*0.8+Math.Sin(dt*4+clock*0.01)*0.15),y0-ctuy*cts*dt*2.2+ctux*ctk*cts*(dt*0.8+Math.Sin(dt*4+clock*0.01)*0.15),0.5);}
}}
// Unlike the other two cases, the head here is guarded by an if rather than a continue.
if(l==1&&!noHead){
var h0=history[0].P;var h7=history[Math.Min(history.Count-1,7)].P;
// The head frame uses the same 2 px fallback as the other styles, with this style's larger size.
double hdx=h0.X-h7.X;double hdy=h0.Y-h7.Y;double hlen=Math.Sqrt(hdx*hdx+hdy*hdy);if(hlen<2){hdx=x1-x0;hdy=y1-y0;hlen=Math.Sqrt(hdx*hdx+hdy*hdy);}hlen+=0.001;double hux=hdx/hlen;double huy=hdy/hlen;double hnx=-huy,hny=hux,hs=(Settings.Width*0.45+5)*1.6;
double hcx=h0.X;double hcy=h0.Y;
double ha=Math.Min(1,alpha*1.5);
CxCurve(g,c2,ha*0.3,1.9,10,false,x=>hcx+hux*hs*(0.1+(1-Math.Exp(-x*5))*2.7+0.2)+hnx*hs*((Math.Pow(x,2)-0.6)*0.1*(0.03+Math.Sin(clock*0.012)*0.05)*Math.Sin(clock/600*5-x*3)),y=>hcy+huy*hs*(0.1+(1-Math.Exp(-y*5))*2.7+0.2)+hny*hs*((Math.Pow(y,2)-0.6)*0.1*(0.03+Math.Sin(clock*0.012)*0.05)*Math.Sin(clock/600*5-y*3)));
CxCurve(g,c2,ha,0.85,10,false,x=>hcx+hux*hs*(0.1+(1-Math.Exp(-x*5))*2.7+0.2)+hnx*hs*((Math.Pow(x,2)-0.6)*0.2*(0.03+Math.Sin(clock*0.012)*0.05)*Math.Sin(clock/600*5-x*3)),y=>hcy+huy*hs*(0.1+(1-Math.Exp(-y*5))*2.7+0.2)+hny*hs*((Math.Pow(y,2)-0.6)*0.2*(0.03+Math.Sin(clock*0.012)*0.05)*Math.Sin(clock/600*5-y*3)));
CxDisc(g,Color.White,ha,hcx+hux*hs*(0.1+Math.Sin(2.6)*0.75+0.2)+hnx*hs*(1*(0.03+Math.Sin(clock*0.012)*0.05)),hcy+huy*hs*(0.1+Math.Sin(2.6)*0.75+0.2)+hny*hs*(1*(0.03+Math.Sin(clock*0.012)*0.05)),0.5);
// These c1 curves run 0.3 to 2.5 sizes ahead with a sideways offset of t²·(0.25 + t)·sin(clock/120
// − 4t), so the far end whips the most: at t = 1 the amplitude is 1.25 sizes. The two calls differ
// in their integer argument and alpha.
CxCurve(g,c1,ha,0.65,8,false,x=>hcx+hux*hs*(0.3+x*2.2)+hnx*hs*(Math.Pow(x,2)*(0.25+x*1)*Math.Sin(clock/600*5-x*(4))),y=>hcy+huy*hs*(0.3+y*2.2)+hny*hs*(Math.Pow(y,2)*(0.25+y*1)*Math.Sin(clock/600*5-y*(4))));
CxCurve(g,c1,ha*0.9,0.5,14,false,x=>hcx+hux*hs*(0.3+x*2.2)+hnx*hs*(Math.Pow(x,2)*(0.25+x*1)*Math.Sin(clock/600*5-x*(4))),y=>hcy+huy*hs*(0.3+y*2.2)+hny*hs*(Math.Pow(y,2)*(0.25+y*1)*Math.Sin(clock/600*5-y*(4))));
// Eight beads sit at t = j/9, c2 for even j and c1 for odd. Their offset uses 0.25 + t plus a slow
// sine of its own, so they follow the curve's broad position rather than its exact whip.
for(int j=1;j<9;j++){double jt=j/9.0;CxDisc(g,j%2==0?c2:c1,ha*0.85,hcx+hux*hs*(0.3+jt*2.2)+hnx*hs*(1*(0.25+jt*1+Math.Sin(jt*4-clock*0.012)*0.22*jt)),hcy+huy*hs*(0.3+jt*2.2)+hny*hs*(1*(0.25+jt*1+Math.Sin(jt*4-clock*0.012)*0.22*jt)),0.42);}
// This is the mirror set for the −normal side; every sideways term is negated.
CxCurve(g,c2,ha*0.3,1.9,10,false,x=>hcx+hux*hs*(0.1+(1-Math.Exp(-x*5))*2.7+0.2)+hnx*hs*(-(Math.Pow(x,2)-0.6)*0.1*(0.03+Math.Sin(clock*0.012)*0.05)*Math.Sin(clock/600*5-x*3)),y=>hcy+huy*hs*(0.1+(1-Math.Exp(-y*5))*2.7+0.2)+hny*hs*(-(Math.Pow(y,2)-0.6)*0.1*(0.03+Math.Sin(clock*0.012)*0.05)*Math.Sin(clock/600*5-y*3)));
CxCurve(g,c2,ha,0.85,10,false,x=>hcx+hux*hs*(0.1+(1-Math.Exp(-x*5))*2.7+0.2)+hnx*hs*(-(Math.Pow(x,2)-0.6)*0.2*(0.03+Math.Sin(clock*0.012)*0.05)*Math.Sin(clock/600*5-x*3)),y=>hcy+huy*hs*(0.1+(1-Math.Exp(-y*5))*2.7+0.2)+hny*hs*(-(Math.Pow(y,2)-0.6)*0.2*(0.03+Math.Sin(clock*0.012)*0.05)*Math.Sin(clock/600*5-y*3)));
CxDisc(g,Color.White,ha,hcx+hux*hs*(0.1+Math.Sin(2.6)*0.75+0.2)+hnx*hs*((-1)*(0.03+Math.Sin(clock*0.012)*0.05)),hcy+huy*hs*(0.1+Math.Sin(2.6)*0.75+0.2)+hny*hs*((-1)*(0.03+Math.Sin(clock*0.012)*0.05)),0.5);
CxCurve(g,c1,ha,0.65,8,false,x=>hcx+hux*hs*(0.3+x*2.2)+hnx*hs*(Math.Pow(x,2)*(0.25+x*1)*Math.Sin(clock/600*5-x*(4))*(-1)),y=>hcy+huy*hs*(0.3+y*2.2)+hny*hs*(Math.Pow(y,2)*(0.25+y*1)*Math.Sin(clock/600*5-y*(4))*(-1)));
CxCurve(g,c1,ha*0.9,0.5,14,false,x=>hcx+hux*hs*(0.3+x*2.2)+hnx*hs*(Math.Pow(x,2)*(0.25+x*1)*Math.Sin(clock/600*5-x*(4))*(-1)),y=>hcy+huy*hs*(0.3+y*2.2)+hny*hs*(Math.Pow(y,2)*(0.25+y*1)*Math.Sin(clock/600*5-y*(4))*(-1)));
for(int j=1;j<9;j++){double jt=j/9.0;CxDisc(g,j%2==0?c2:c1,ha*0.85,hcx+hux*hs*(0.3+jt*2.2)+hnx*hs*((-1)*(0.25+jt*1+Math.Sin(jt*4-clock*0.012)*0.22*jt)),hcy+huy*hs*(0.3+jt*2.2)+hny*hs*((-1)*(0.25+jt*1+Math.Sin(jt*4-clock*0.012)*0.22*jt)),0.42);}
// The head plate is eight dark triangles around the centre, with vertices 0.7 ahead, ±0.52 out and
// 0.65 back. The following eight neon segments outline it in the same order.
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*0.7+hnx*hs*0,hcy+huy*hs*0.7+hny*hs*0,hcx+hux*hs*0.45+hnx*hs*0.38,hcy+huy*hs*0.45+hny*hs*0.38);
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*0.45+hnx*hs*0.38,hcy+huy*hs*0.45+hny*hs*0.38,hcx+hux*hs*(-0.1)+hnx*hs*0.52,hcy+huy*hs*(-0.1)+hny*hs*0.52);
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*(-0.1)+hnx*hs*0.52,hcy+huy*hs*(-0.1)+hny*hs*0.52,hcx+hux*hs*(-0.55)+hnx*hs*0.4,hcy+huy*hs*(-0.55)+hny*hs*0.4);
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*(-0.55)+hnx*hs*0.4,hcy+huy*hs*(-0.55)+hny*hs*0.4,hcx+hux*hs*(-0.65)+hnx*hs*0,hcy+huy*hs*(-0.65)+hny*hs*0);
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*(-0.65)+hnx*hs*0,hcy+huy*hs*(-0.65)+hny*hs*0,hcx+hux*hs*(-0.55)+hnx*hs*(-0.4),hcy+huy*hs*(-0.55)+hny*hs*(-0.4));
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*(-0.55)+hnx*hs*(-0.4),hcy+huy*hs*(-0.55)+hny*hs*(-0.4),hcx+hux*hs*(-0.1)+hnx*hs*(-0.52),hcy+huy*hs*(-0.1)+hny*hs*(-0.52));
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*(-0.1)+hnx*hs*(-0.52),hcy+huy*hs*(-0.1)+hny*hs*(-0.52),hcx+hux*hs*0.45+hnx*hs*(-0.38),hcy+huy*hs*0.45+hny*hs*(-0.38));
CxTri(g,Color.FromArgb(12,10,24),ha*0.9,hcx+hux*hs*0+hnx*hs*0,hcy+huy*hs*0+hny*hs*0,hcx+hux*hs*0.45+hnx*hs*(-0.38),hcy+huy*hs*0.45+hny*hs*(-0.38),hcx+hux*hs*0.7+hnx*hs*0,hcy+huy*hs*0.7+hny*hs*0);
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*0.7+hnx*hs*0,hcy+huy*hs*0.7+hny*hs*0,hcx+hux*hs*0.45+hnx*hs*0.38,hcy+huy*hs*0.45+hny*hs*0.38);
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*0.45+hnx*hs*0.38,hcy+huy*hs*0.45+hny*hs*0.38,hcx+hux*hs*(-0.1)+hnx*hs*0.52,hcy+huy*hs*(-0.1)+hny*hs*0.52);
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*(-0.1)+hnx*hs*0.52,hcy+huy*hs*(-0.1)+hny*hs*0.52,hcx+hux*hs*(-0.55)+hnx*hs*0.4,hcy+huy*hs*(-0.55)+hny*hs*0.4);
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*(-0.55)+hnx*hs*0.4,hcy+huy*hs*(-0.55)+hny*hs*0.4,hcx+hux*hs*(-0.65)+hnx*hs*0,hcy+huy*hs*(-0.65)+hny*hs*0);
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*(-0.65)+hnx*hs*0,hcy+huy*hs*(-0.65)+hny*hs*0,hcx+hux*hs*(-0.55)+hnx*hs*(-0.4),hcy+huy*hs*(-0.55)+hny*hs*(-0.4));
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*(-0.55)+hnx*hs*(-0.4),hcy+huy*hs*(-0.55)+hny*hs*(-0.4),hcx+hux*hs*(-0.1)+hnx*hs*(-0.52),hcy+huy*hs*(-0.1)+hny*hs*(-0.52));
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*(-0.1)+hnx*hs*(-0.52),hcy+huy*hs*(-0.1)+hny*hs*(-0.52),hcx+hux*hs*0.45+hnx*hs*(-0.38),hcy+huy*hs*0.45+hny*hs*(-0.38));
CxNeon(g,c1,ha*1.0,0.7,hcx+hux*hs*0.45+hnx*hs*(-0.38),hcy+huy*hs*0.45+hny*hs*(-0.38),hcx+hux*hs*0.7+hnx*hs*0,hcy+huy*hs*0.7+hny*hs*0);
// A wide faint wash of radius 0.9 sizes is drawn before the eyes, so it sits beneath them.
CxDisc(g,c1,ha*0.15,hcx+hux*hs*0.05+hnx*hs*0,hcy+huy*hs*0.05+hny*hs*0,hs*0.9);
// There are eight eyes, four per side at mirrored offsets. Each is a faint c2 halo of 0.12 sizes
// followed by a core of 0.05 sizes plus 0.15 px.
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0.28+hnx*hs*(0.24),hcy+huy*hs*0.28+hny*hs*(0.24),hs*0.12);
CxDisc(g,c2,ha*1,hcx+hux*hs*0.28+hnx*hs*(0.24),hcy+huy*hs*0.28+hny*hs*(0.24),hs*0.05+0.15);
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0.12+hnx*hs*0.32,hcy+huy*hs*0.12+hny*hs*0.32,hs*0.12);
CxDisc(g,c2,ha*1,hcx+hux*hs*0.12+hnx*hs*0.32,hcy+huy*hs*0.12+hny*hs*0.32,hs*0.05+0.15);
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0.36+hnx*hs*0.13,hcy+huy*hs*0.36+hny*hs*0.13,hs*0.12);
CxDisc(g,c2,ha*1,hcx+hux*hs*0.36+hnx*hs*0.13,hcy+huy*hs*0.36+hny*hs*0.13,hs*0.05+0.15);
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0+hnx*hs*0.22,hcy+huy*hs*0+hny*hs*0.22,hs*0.12);
CxDisc(g,c2,ha*1,hcx+hux*hs*0+hnx*hs*0.22,hcy+huy*hs*0+hny*hs*0.22,hs*0.05+0.15);
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0.28+hnx*hs*(-0.24),hcy+huy*hs*0.28+hny*hs*(-0.24),hs*0.12);
CxDisc(g,c2,ha*1,hcx+hux*hs*0.28+hnx*hs*(-0.24),hcy+huy*hs*0.28+hny*hs*(-0.24),hs*0.05+0.15);
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0.12+hnx*hs*(-0.32),hcy+huy*hs*0.12+hny*hs*(-0.32),hs*0.12);
CxDisc(g,c2,ha*1,hcx+hux*hs*0.12+hnx*hs*(-0.32),hcy+huy*hs*0.12+hny*hs*(-0.32),hs*0.05+0.15);
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0.36+hnx*hs*(-0.13),hcy+huy*hs*0.36+hny*hs*(-0.13),hs*0.12);
CxDisc(g,c2,ha*1,hcx+hux*hs*0.36+hnx*hs*(-0.13),hcy+huy*hs*0.36+hny*hs*(-0.13),hs*0.05+0.15);
CxDisc(g,c2,ha*0.3,hcx+hux*hs*0+hnx*hs*(-0.22),hcy+huy*hs*0+hny*hs*(-0.22),hs*0.12);
CxDisc(g,c2,ha*1,hcx+hux*hs*0+hnx*hs*(-0.22),hcy+huy*hs*0+hny*hs*(-0.22),hs*0.05+0.15);
// The rear details are a centre stroke behind the head, two short angled strokes, and a neon
// polygon rotated about π from the heading so it faces backward.
CxSeg(g,c2,ha*0.8,0.42,hcx+hux*hs*(-0.05)+hnx*hs*0,hcy+huy*hs*(-0.05)+hny*hs*0,hcx+hux*hs*(-0.55)+hnx*hs*0,hcy+huy*hs*(-0.55)+hny*hs*0);
CxSeg(g,c2,ha*0.5,0.35,hcx+hux*hs*(-0.3)+hnx*hs*0.2,hcy+huy*hs*(-0.3)+hny*hs*0.2,hcx+hux*hs*(-0.5)+hnx*hs*0.32,hcy+huy*hs*(-0.5)+hny*hs*0.32);
CxSeg(g,c2,ha*0.5,0.35,hcx+hux*hs*(-0.3)+hnx*hs*(-0.2),hcy+huy*hs*(-0.3)+hny*hs*(-0.2),hcx+hux*hs*(-0.5)+hnx*hs*(-0.32),hcy+huy*hs*(-0.5)+hny*hs*(-0.32));
CxNeonPoly(g,c2,ha*0.8,0.42,hcx+hux*hs*(-0.25)+hnx*hs*0,hcy+huy*hs*(-0.25)+hny*hs*0,3,hs*0.14,Math.Atan2(huy,hux)+3.1416);
}
break;}
}
}}}}
