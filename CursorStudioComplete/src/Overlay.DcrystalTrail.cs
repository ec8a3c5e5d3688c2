/*
 * Draws the cursor trail for line-style trail modes by walking the recorded point history one pair
 * at a time, and in "dcrystal" mode builds a crystal creature on top of that trail. Each pair's
 * age, measured against one stopwatch reading, sets its remaining life. Remaining life scales
 * width and opacity and drops expired pairs. The point counter N picks patterned gaps and
 * ornaments. In dcrystal mode, pairs clear of the head become a twin-railed body with spikes and
 * sparks; the first pair visited (far end of the list) gets a tail fan; the last pair visited
 * (ending at index 0) gets the head with wings and a timed breath beam. Small holder objects
 * collect the segment start, frame clock and computed directions before their members are passed
 * to CxCurve.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Paints one frame of the trail onto g. The head is drawn at history[0], and higher
        /// indices lie further back along the trail. Each PointAge supplies P (a screen point),
        /// Time (a Stopwatch timestamp) and N (a counter used for patterning). Nothing is drawn for
        /// the none trail, for particle trails, or for a history under two points, because at least
        /// one pair is needed.
        /// </summary>
        private void DrawTrailList_24(Graphics g, System.Collections.Generic.List<PointAge> history)
        {
            double trBack=TrailBack(Settings.Shape); string trTrail=Settings.Trail;
            if(trTrail=="none" || IsParticleTrail(trTrail) || history.Count<2) return;
            // _now is read once, so every pair's age in this frame is measured against the same
            // instant.
            long _now = System.Diagnostics.Stopwatch.GetTimestamp();
            // frame.clock is milliseconds since born and drives every animation below. It is
            // wrapped in a holder so the same clock can be attached to each holder object.
            SharedClockState frame=new SharedClockState(); frame.clock=(System.DateTime.UtcNow - born).TotalMilliseconds;
            // Lifetime in ms grows with Length and is scaled per trail kind: Length 10 gives
            // (120+140) = 260 ms times TrailMul. The opacity and glow settings are percentages
            // mapped to 0..1.
            double life=(120 + Settings.Length*14)*TrailMul(trTrail); double baseOp=Settings.TrailOpacity/100.0; double glow=Settings.Glow/100.0;
            double hue0=Settings.TrailColor.GetHue(); bool cyc=Settings.Cycle; double sp=Settings.ColorSpeed/100.0;
            double effsp=Settings.EffSpeed();
            // colour mode
            string trMode="line";
            // Only rainbow and gradient change the segment colour below; every other trail keeps
            // c1.
            if(trTrail=="gradient") trMode="gradient"; else if(trTrail=="rainbow") trMode="rainbow"; else if(trTrail=="wave") trMode="wave"; else if(trTrail=="dash") trMode="dash";
            // Both colours pass through CycCol once per frame, so every segment in this frame
            // shares them.
            Color c1=CycCol(Settings.TrailColor,frame.clock);
            Color c2=CycCol(Settings.TrailColor2,frame.clock);
            // Walks pairs from the far end of the list toward index 0. Older segments are
            // therefore painted first, and the head, drawn on the final pass (i2 == 1), lands on
            // top of them.
            for(int i2=history.Count-1;i2>0;i2--){
                SharedOrigin seg=new SharedOrigin();
                var pa=history[i2]; var pb=history[i2-1];
                // Age is taken from pb, the point nearer the head, and converted from Stopwatch
                // ticks to milliseconds.
                double age=(_now-pb.Time)*1000.0/System.Diagnostics.Stopwatch.Frequency;
                // lifeLeft is 1 for a fresh point and reaches 0 when the point is a full lifetime
                // old. This uses continue rather than break, so an expired newest segment also
                // suppresses the head and an expired oldest segment suppresses the tail.
                double lifeLeft=1-age/life; if(lifeLeft<=0) continue;
                // Dash groups counters in runs of three: N 0–2 draw, 3–5 skip, 6–8 draw.
                if(trTrail=="dash" && (pb.N/3)%2==1) continue;
                if(trTrail=="echo" && (pb.N%4)!=0) continue; // sparse stamps
                if(trTrail=="beads" && (pb.N%2)!=0) continue; // alternating
                // Footprints and stitch keep only counters divisible by 3.
                if(trTrail=="footprints" && (pb.N%3)!=0) continue;
                if(trTrail=="stitch" && (pb.N%3)!=0) continue;
                // Morse keeps only N ≡ 3 or 5 (mod 6), so within each run of six, counter 4 is
                // skipped between two drawn ones and counters 0–2 are skipped before the next.
                if(trTrail=="morse" && (pb.N%6!=3 && pb.N%6!=5)) continue;
                {
                    // Width thins with remaining life but never drops below 0.6 px, so a nearly
                    // expired segment still shows.
                    double w=Math.Max(0.6,Settings.Width*lifeLeft);
                    // Stays at full opacity until lifeLeft drops below 1/1.2 ≈ 0.83. At lifeLeft=0.5 it
                    // is 0.6*baseOp.
                    double opacity=baseOp*Math.Min(1,lifeLeft*1.2);
                    // The segment runs from the farther point pa (seg.x0, seg.y0) to the nearer
                    // point pb (x1, y1). seg is the start shared by every holder object below.
                    seg.x0=pa.P.X; seg.y0=pa.P.Y; double x1=pb.P.X,y1=pb.P.Y;
                    Color segCol=c1;
                    // The first Hsl argument advances with time scaled by ColorSpeed and steps by
                    // 5 per counter, so neighbouring points differ slightly.
                    if(trMode=="rainbow") segCol=Hsl(frame.clock*sp/6.0 + pb.N*5, .9,.62);
                    else if(trMode=="gradient") segCol=Mix(c1,c2,1-lifeLeft);
                    // Glow is a wider, fainter underlay at 2.8 times the width plus 2. It is
                    // skipped for comet and in low-detail mode.
                    if(glow>0 && trTrail!="comet" && !lowDetail) Seg(g,segCol,opacity*glow*0.4,w*2.8+2,seg.x0,seg.y0,x1,y1);
                    // Crystal parts are chosen by position: body for pairs whose nearer point is
                    // clear of the head, tail for the first pair visited, head for the last.
                    if(trTrail=="dcrystal"){
                        Color glint=Color.FromArgb(255,255,255), dark=Color.FromArgb(12,10,24);
                        double toHeadX=history[0].P.X-x1, toHeadY=history[0].P.Y-y1;
                        double headDist=Math.Sqrt(toHeadX*toHeadX+toHeadY*toHeadY)+0.001;
                        // clear equals the head unit hzs (computed the same way below) times 1.75,
                        // the same value as the halo ring radius. With Width 10 it is
                        // 9.5*1.55*1.75 ≈ 25.8 px.
                        double clear=(Settings.Width*0.45+5)*1.55*1.75;
                        if(headDist>clear){
                            SharedLeftWing body=new SharedLeftWing(); body.Start=seg; body.Clock=frame;
                            // Body pieces fade in over 12 px past the clear radius; 6 px beyond it
                            // gives fade 0.5.
                            double fade=Math.Min(1,(headDist-clear)/12);
                            // The direction spans from a point up to four steps further back,
                            // clamped at the list end.
                            Point back=history[Math.Min(history.Count-1,i2+4)].P;
                            double dx=x1-back.X, dy=y1-back.Y;
                            double dl=Math.Sqrt(dx*dx+dy*dy);
                            // If that span is under 1.5 px, the single segment's direction is used
                            // instead. The 0.001 added next keeps the division finite when both
                            // points coincide.
                            if(dl<1.5){ dx=x1-seg.x0; dy=y1-seg.y0; dl=Math.Sqrt(dx*dx+dy*dy); }
                            dl+=0.001;
                            body.dzux=dx/dl; body.dzuy=dy/dl;
                            // The normal is the direction rotated by 90 degrees. Rails, spikes and
                            // decorations are offset along it.
                            body.dznx=-body.dzuy; body.dzny=body.dzux;
                            double nx=body.dznx, ny=body.dzny;
                            // Body half-width grows with Width, opacity and fade. With Width 10,
                            // opacity 1 and fade 1 it is 10.2*1.45*1 ≈ 14.8 px.
                            body.dzbw=(Settings.Width*0.6+4.2)*(0.3+1.15*opacity)*(0.35+0.65*fade);
                            // With wob at 0 both sine offsets are zero, so the rail ends sit
                            // exactly on the segment points.
                            double wob=0;
                            double wobB=Math.Sin(-ArcD(history,i2-1)*0.33/6-frame.clock*0.008)*wob;
                            double wobA=Math.Sin(-ArcD(history,i2)*0.33/6-frame.clock*0.008)*wob;
                            double ax=seg.x0+nx*wobA, ay=seg.y0+ny*wobA;
                            body.dzx1=x1+nx*wobB; body.dzy1=y1+ny*wobB;
                            // alpha combines life-based opacity with the fade near the head.
                            double alpha=opacity*fade;
                            // Opacity is the mix factor, so fresher segments lean toward c1 and
                            // older ones toward c2.
                            Color col=Mix(c2,c1,opacity);
                            double bw=body.dzbw;
                            // Two rails run parallel at 0.8 body widths on either side of the
                            // centre line.
                            CxNeon(g,col,alpha,1.1,ax+nx*bw*0.8,ay+ny*bw*0.8,body.dzx1+nx*bw*0.8,body.dzy1+ny*bw*0.8);
                            CxNeon(g,col,alpha,1.1,ax-nx*bw*0.8,ay-ny*bw*0.8,body.dzx1-nx*bw*0.8,body.dzy1-ny*bw*0.8);
                            body.dzph2=pb.N*0.45+frame.clock*0.009;
                            // Counters N ≡ 1 (mod 6) get a spark off the outer rail. The
                            // sin(opacity*π) term peaks at opacity 0.5, giving dzfl = 0.36*1.45 ≈
                            // 0.52, and falls to about zero at opacity 0 and 1.
                            if(pb.N%6==1){
                                // The spark holder links body, seg and frame. dzfl is assigned
                                // before its Edge members go to CxCurve.
                                SharedRightWing spark=new SharedRightWing(); spark.Left=body; spark.Start=seg; spark.Clock=frame;
                                spark.dzfl=0.6*(0.35+1.1*Math.Sin(opacity*3.1416))*0.6;
                                CxCurve(g,col,alpha*0.2,3.1,10,false,spark.EdgeX1,spark.EdgeY1);
                                CxCurve(g,Mix(col,glint,0.45),alpha*0.95,0.75,10,false,spark.EdgeX2,spark.EdgeY2);
                                // The spark tip sits outward from the rail end by dzfl body widths
                                // and is pulled back along the direction by 1.15 times that.
                                double tipX=body.dzx1+nx*bw*(0.8+spark.dzfl)-body.dzux*bw*spark.dzfl*1.15;
                                double tipY=body.dzy1+ny*bw*(0.8+spark.dzfl)-body.dzuy*bw*spark.dzfl*1.15;
                                CxSeg(g,Mix(col,glint,0.3),alpha*0.5,0.5,body.dzx1+nx*bw*0.8,body.dzy1+ny*bw*0.8,tipX,tipY);
                            }
                            // Every fourth counter gets a spike: a two-faced triangle rising from
                            // just outside the rail. Its tip is pushed out by spike and 0.4 body
                            // widths forward, and its base corners sit 0.55 body widths either
                            // side. A counter can collect several ornaments; N = 12 gets both this
                            // spike and the polygon below.
                            if(pb.N%4==0){
                                double spike=bw*(2.4+Hh(pb.N,4d)*1.4);
                                double sbx=body.dzx1+nx*bw*0.9, sby=body.dzy1+ny*bw*0.9;
                                double stx=body.dzx1+nx*(bw*0.9+spike)+body.dzux*bw*0.4, sty=body.dzy1+ny*(bw*0.9+spike)+body.dzuy*bw*0.4;
                                double slx=sbx-body.dzux*bw*0.55+nx*spike*0.3, sly=sby-body.dzuy*bw*0.55+ny*spike*0.3;
                                double srx=sbx+body.dzux*bw*0.55+nx*spike*0.3, sry=sby+body.dzuy*bw*0.55+ny*spike*0.3;
                                CxTri(g,c2,alpha*0.3,slx,sly,stx,sty,sbx,sby);
                                CxTri(g,Mix(c2,Color.White,0.4),alpha*0.35,srx,sry,stx,sty,sbx,sby);
                                CxNeon(g,c2,alpha,0.7,slx,sly,stx,sty);
                                CxNeon(g,c2,alpha,0.7,srx,sry,stx,sty);
                                CxSeg(g,Color.White,alpha*0.8,0.5,sbx,sby,stx,sty);
                            }
                            // N ≡ 3 (mod 6) gets a twinkling star whose alpha swings between 0 and
                            // alpha. It sits 2.6 body widths from the segment end, at an angle of
                            // N radians.
                            if(pb.N%6==3) CxStar4(g,Color.White,alpha*(0.5+0.5*Math.Sin(frame.clock*0.02+pb.N)),body.dzx1+Math.Sin(pb.N)*bw*2.6,body.dzy1+Math.Cos(pb.N)*bw*2.6,3.6,0.4);
                            // N ≡ 2 (mod 5) gets a polygon on the opposite side at 2 body widths.
                            // Its first Hsv argument stays within 270 ± 60.
                            if(pb.N%5==2) CxNeonPoly(g,Hsv(270+Math.Sin(pb.N)*60,0.5,1),alpha*0.8,0.55,body.dzx1-nx*bw*2,body.dzy1-ny*bw*2,6,2,pb.N);
                        }
                        // The tail belongs to the first pair visited, at the far end of the list,
                        // and is skipped while headPass is set.
                        if(i2==history.Count-1 && !headPass){
                            SharedTailAxis tail=new SharedTailAxis();
                            double tdx=x1-seg.x0, tdy=y1-seg.y0;
                            double tl=Math.Sqrt(tdx*tdx+tdy*tdy)+0.001;
                            tail.tzux=tdx/tl; tail.tzuy=tdy/tl;
                            // Tail size: with Width 10, tzs = (5+4)*1.2 = 10.8 px.
                            tail.tzs=(Settings.Width*0.5+4)*1.2;
                            // Tail alpha saturates once opacity reaches 1/3, so the tail stays
                            // solid until late in its life.
                            double tailA=Math.Min(1,opacity*3);
                            SharedTailStrand fin=new SharedTailStrand(); fin.Axis=tail; fin.Start=seg; fin.Clock=frame;
                            // Three strands, with tzk set on fin to -1, 0 and 1 before each pair
                            // of CxCurve calls. The centre strand uses glint, the outer two use
                            // c2.
                            for(fin.tzk=-1; fin.tzk<=1; fin.tzk++){
                                CxCurve(g,fin.tzk==0?glint:c2,tailA*0.25,2.3,12,false,fin.TailX1,fin.TailY1);
                                CxCurve(g,fin.tzk==0?glint:c2,tailA*0.85,0.7,12,false,fin.TailX2,fin.TailY2);
                            }
                            // backAng points away from the trail, past its far end.
                            double backAng=Math.Atan2(-tail.tzuy,-tail.tzux);
                            // Five blades fan out 0.34 rad apart around backAng, with q = 2
                            // centred. Side blades are 1.5*tzs long and the centre blade 2*tzs,
                            // i.e. 16.2 and 21.6 px at tzs 10.8. Each blade is two triangles
                            // sharing the tail point and the blade tip, mirrored by ±half.
                            for(int q=0;q<5;q++){
                                double an=backAng+(q-2)*0.34;
                                double ca=Math.Cos(an), sa=Math.Sin(an);
                                double len=tail.tzs*(1.5+(q==2?0.5:0));
                                double half=tail.tzs*0.26;
                                CxTri(g,c2,tailA*0.18,seg.x0,seg.y0,seg.x0+ca*len*0.5-sa*half,seg.y0+sa*len*0.5+ca*half,seg.x0+ca*len,seg.y0+sa*len);
                                CxTri(g,c2,tailA*0.18,seg.x0,seg.y0,seg.x0+ca*len*0.5+sa*half,seg.y0+sa*len*0.5-ca*half,seg.x0+ca*len,seg.y0+sa*len);
                                CxNeon(g,c2,tailA,0.65,seg.x0+ca*len*0.5-sa*half,seg.y0+sa*len*0.5+ca*half,seg.x0+ca*len,seg.y0+sa*len);
                                CxNeon(g,c2,tailA,0.65,seg.x0+ca*len*0.5+sa*half,seg.y0+sa*len*0.5-ca*half,seg.x0+ca*len,seg.y0+sa*len);
                            }
                            CxDisc(g,glint,tailA*0.3,seg.x0,seg.y0,tail.tzs*0.6);
                            CxDisc(g,glint,tailA,seg.x0,seg.y0,1.1);
                        }
                        // The head is built on the last pass, where pb is history[0], and is
                        // skipped when noHead is set.
                        if(i2==1 && !noHead){
                            SharedHeadShape hd=new SharedHeadShape(); hd.Start=seg; hd.Clock=frame;
                            // The heading samples the points 7 and 17 back from the head, clamped
                            // to the list end.
                            Point h0=history[0].P, h7=history[Math.Min(history.Count-1,7)].P, h17=history[Math.Min(history.Count-1,17)].P;
                            double dx7=h0.X-h7.X, dy7=h0.Y-h7.Y;
                            double d7=Math.Sqrt(dx7*dx7+dy7*dy7)+0.001;
                            double dx17=h0.X-h17.X, dy17=h0.Y-h17.Y;
                            double d17=Math.Sqrt(dx17*dx17+dy17*dy17)+0.001;
                            // When both points are over 2 px away, the heading blends their unit
                            // vectors 55/45 and scales the result by 20; it is exactly 20 long
                            // when they agree. Otherwise the raw vector to point 7 is kept.
                            if(d7>2 && d17>2){
                                dx7=(dx7/d7*0.55+dx17/d17*0.45)*20;
                                dy7=(dy7/d7*0.55+dy17/d17*0.45)*20;
                            }
                            double hl=Math.Sqrt(dx7*dx7+dy7*dy7);
                            // Under 2 px, whether from bunched points or opposing directions
                            // cancelling, the heading falls back to the last segment's direction.
                            if(hl<2){ dx7=x1-seg.x0; dy7=y1-seg.y0; hl=Math.Sqrt(dx7*dx7+dy7*dy7); }
                            hl+=0.001;
                            hd.hzux=dx7/hl; hd.hzuy=dy7/hl;
                            hd.hznx=-hd.hzuy; hd.hzny=hd.hzux;
                            // hzs is the head unit that scales every head-local coordinate; Width
                            // 10 gives 9.5*1.55 ≈ 14.7 px.
                            hd.hzs=(Settings.Width*0.45+5)*1.55;
                            // Both flap waves range 0..1 with a period of 2π/0.0075 ≈ 838 ms; hzf2
                            // lags flap by 0.9 rad.
                            double flap=0.5+0.5*Math.Sin(frame.clock*0.0075);
                            hd.hzf2=0.5+0.5*Math.Sin(frame.clock*0.0075-0.9);
                            hd.hzcx=h0.X; hd.hzcy=h0.Y;
                            // Head alpha saturates once opacity reaches 2/3.
                            double ha=Math.Min(1,opacity*1.5);
                            // head-local point: forward along the heading, sideways along the normal
                            Func<double,double,double> hpx=(fwd,sd)=>hd.hzcx+hd.hzux*hd.hzs*fwd+hd.hznx*hd.hzs*sd;
                            Func<double,double,double> hpy=(fwd,sd)=>hd.hzcy+hd.hzuy*hd.hzs*fwd+hd.hzny*hd.hzs*sd;
                            // The halo centre is 0.7 units behind the head point, and its
                            // 1.75-unit radius is the same value as clear.
                            double rx=hpx(-0.7,0), ry=hpy(-0.7,0);
                            CxRing(g,glint,ha*0.3,0.7,rx,ry,hd.hzs*1.75);
                            CxRing(g,c1,ha*0.16,0.55,rx,ry,hd.hzs*2.1);
                            CxNeonPoly(g,c1,ha*0.2,0.55,rx,ry,3,hd.hzs*1.7,-frame.clock*0.0012);
                            CxNeonPoly(g,glint,ha*0.14,0.5,rx,ry,3,hd.hzs*1.7,-frame.clock*0.0012+3.1416);
                            // Twelve ticks 30 degrees apart rotate at 0.001 rad/ms. Every third
                            // tick reaches 2.25 units and carries a dot at 2.35.
                            for(int t=0;t<12;t++){
                                double an=frame.clock*0.001+t*0.5236;
                                double reach=t%3==0?2.25:1.95;
                                CxSeg(g,glint,ha*0.4,0.55,rx+Math.Cos(an)*hd.hzs*1.75,ry+Math.Sin(an)*hd.hzs*1.75,rx+Math.Cos(an)*hd.hzs*reach,ry+Math.Sin(an)*hd.hzs*reach);
                                if(t%3==0) CxDisc(g,glint,ha*0.6,rx+Math.Cos(an)*hd.hzs*2.35,ry+Math.Sin(an)*hd.hzs*2.35,0.7);
                            }
                            // The wing base direction runs from the head point toward the point 17
                            // back. If that point is within two head units, the reversed heading
                            // is used instead; it is already unit length, hence bl = 1.
                            hd.hwbx=h17.X-h0.X; hd.hwby=h17.Y-h0.Y;
                            double bl=Math.Sqrt(hd.hwbx*hd.hwbx+hd.hwby*hd.hwby);
                            if(bl<hd.hzs*2){ hd.hwbx=-hd.hzux; hd.hwby=-hd.hzuy; bl=1; }
                            hd.hwbx/=bl; hd.hwby/=bl;
                            // Blending 30% of the trail direction with 70% of the reversed heading
                            // keeps the wings mostly behind the head. The result is normalised
                            // again.
                            hd.hwbx=hd.hwbx*0.3-hd.hzux*0.7;
                            hd.hwby=hd.hwby*0.3-hd.hzuy*0.7;
                            bl=Math.Sqrt(hd.hwbx*hd.hwbx+hd.hwby*hd.hwby)+0.001;
                            hd.hwbx/=bl; hd.hwby/=bl;
                            SharedWingSide side=new SharedWingSide();
                            // hws takes -1 then +1, mirroring every wing point across the heading
                            // through the normal.
                            for(side.hws=-1; side.hws<=1; side.hws+=2){
                                SharedWingPath wing=new SharedWingPath(); wing.Side=side; wing.Head=hd; wing.Start=seg; wing.Clock=frame;
                                // The shoulder sits 1.9 units back and 0.3 units to this side.
                                wing.hwsx=hpx(-1.9,0.3*side.hws); wing.hwsy=hpy(-1.9,0.3*side.hws);
                                // point on the wing at span position vv, scaled toward the shoulder by sc
                                Func<double,double,double> wx=(vv,sc)=>{
                                    // an opens from 0.12 rad by vv*(0.52..0.84) depending on flap,
                                    // turning the base direction toward this side's normal; vv 1
                                    // with flap 1 gives 0.96 rad. Length swells with sin(vv*2.4)
                                    // and flap. bend adds a sideways offset scaled by sc squared,
                                    // so points near the shoulder (small sc) barely bend.
                                    double an=0.12+vv*(0.52+0.32*flap);
                                    double dX=hd.hwbx*Math.Cos(an)+hd.hznx*side.hws*Math.Sin(an);
                                    double dY=hd.hwby*Math.Cos(an)+hd.hzny*side.hws*Math.Sin(an);
                                    double len=hd.hzs*(3.5+2*Math.Sin(vv*2.4)+0.9*vv)*(0.85+0.15*flap);
                                    double bend=0.1+0.16*Math.Sin(frame.clock*0.006-vv*2.4);
                                    return wing.hwsx+dX*len*sc-dY*side.hws*len*bend*sc*sc;
                                };
                                // wy repeats wx with the y components, so both must change
                                // together.
                                Func<double,double,double> wy=(vv,sc)=>{
                                    double an=0.12+vv*(0.52+0.32*flap);
                                    double dX=hd.hwbx*Math.Cos(an)+hd.hznx*side.hws*Math.Sin(an);
                                    double dY=hd.hwby*Math.Cos(an)+hd.hzny*side.hws*Math.Sin(an);
                                    double len=hd.hzs*(3.5+2*Math.Sin(vv*2.4)+0.9*vv)*(0.85+0.15*flap);
                                    double bend=0.1+0.16*Math.Sin(frame.clock*0.006-vv*2.4);
                                    return wing.hwsy+dY*len*sc+dX*side.hws*len*bend*sc*sc;
                                };
                                // The wrist is at span 1.12 with scale 0.42 and the elbow at 1.25
                                // with scale 0.2. The anchor hwa lies 3.3 units along the base
                                // direction.
                                wing.hwwx=wx(1.12,0.42); wing.hwwy=wy(1.12,0.42);
                                double elbowX=wx(1.25,0.2), elbowY=wy(1.25,0.2);
                                wing.hwax=wing.hwsx+hd.hwbx*hd.hzs*3.3+hd.hznx*side.hws*hd.hzs*0.2;
                                wing.hway=wing.hwsy+hd.hwby*hd.hzs*3.3+hd.hzny*side.hws*hd.hzs*0.2;
                                CxCurve(g,c2,ha*0.16,2.1,16,false,wing.SpanX,wing.SpanY);
                                // Four ribs step down the span by 0.27 (v0 = 1, 0.73, 0.46, 0.19).
                                // The last rib ends at the anchor rather than at v0 - 0.27,
                                // closing the wing. Rib colour moves from c1 at fi 0 to c2 at fi
                                // 3.
                                for(int fi=0;fi<4;fi++){
                                    SharedWingRib fe=new SharedWingRib(); fe.Wing=wing; fe.Side=side; fe.Head=hd; fe.Start=seg; fe.Clock=frame;
                                    double v0=1-fi*0.27, v1=v0-0.27;
                                    Color fc=Mix(c1,c2,fi/3d);
                                    fe.htx=wx(v0,1); fe.hty=wy(v0,1);
                                    fe.hnx2=fi<3?wx(v1,1):wing.hwax;
                                    fe.hny2=fi<3?wy(v1,1):wing.hway;
                                    fe.hmx=(fe.htx+fe.hnx2)*0.5; fe.hmy=(fe.hty+fe.hny2)*0.5;
                                    // The membrane midpoint is pulled 30% from the edge midpoint
                                    // toward the wrist. Each panel is two coloured triangles under
                                    // a dark triangle spanning the whole panel.
                                    double mx=fe.hmx+(wing.hwwx-fe.hmx)*0.3, my=fe.hmy+(wing.hwwy-fe.hmy)*0.3;
                                    CxTri(g,fc,ha*0.13,wing.hwwx,wing.hwwy,fe.htx,fe.hty,mx,my);
                                    CxTri(g,fc,ha*0.13,wing.hwwx,wing.hwwy,mx,my,fe.hnx2,fe.hny2);
                                    CxTri(g,dark,ha*0.25,wing.hwwx,wing.hwwy,fe.htx,fe.hty,fe.hnx2,fe.hny2);
                                    CxCurve(g,fc,ha*0.25,1.8,12,false,fe.RibX1,fe.RibY1);
                                    CxCurve(g,Mix(fc,Color.White,0.2),ha*0.9,0.7,12,false,fe.RibX2,fe.RibY2);
                                    SharedVeinSide vein=new SharedVeinSide();
                                    // Two veins sit at one and two thirds along the edge, bowed
                                    // toward the wrist by sin(vs*π), which is ≈ 0.87 at both.
                                    for(vein.hvv=1; vein.hvv<3; vein.hvv++){
                                        SharedVeinPath vp=new SharedVeinPath(); vp.Sign=vein; vp.Rib=fe; vp.Wing=wing; vp.Side=side; vp.Head=hd; vp.Start=seg; vp.Clock=frame;
                                        double vs=vein.hvv/3d;
                                        vp.hvx=fe.htx+(fe.hnx2-fe.htx)*vs+(wing.hwwx-fe.hmx)*0.3*Math.Sin(vs*3.1416);
                                        vp.hvy=fe.hty+(fe.hny2-fe.hty)*vs+(wing.hwwy-fe.hmy)*0.3*Math.Sin(vs*3.1416);
                                        CxCurve(g,fc,ha*0.35,0.42,6,false,vp.VeinX,vp.VeinY);
                                    }
                                    CxNeon(g,fc,ha,1.05,wing.hwwx,wing.hwwy,fe.htx,fe.hty);
                                    CxSeg(g,Color.White,ha*0.6,0.42,wing.hwwx,wing.hwwy,fe.htx,fe.hty);
                                    double kx=wing.hwwx+(fe.htx-wing.hwwx)*0.55, ky=wing.hwwy+(fe.hty-wing.hwwy)*0.55;
                                    CxDisc(g,glint,ha*0.9,kx,ky,0.75);
                                    // Unit vector along the rib from wrist to tip. Its
                                    // perpendicular sets the ±0.1-unit base of a small arrowhead
                                    // whose point lies 0.35 units beyond the tip.
                                    double rdx=fe.htx-wing.hwwx, rdy=fe.hty-wing.hwwy;
                                    double rl=Math.Sqrt(rdx*rdx+rdy*rdy)+0.001;
                                    CxNeonTri(g,glint,ha,0.55,fe.htx-rdy/rl*hd.hzs*0.1,fe.hty+rdx/rl*hd.hzs*0.1,fe.htx+rdy/rl*hd.hzs*0.1,fe.hty-rdx/rl*hd.hzs*0.1,fe.htx+rdx/rl*hd.hzs*0.35,fe.hty+rdy/rl*hd.hzs*0.35);
                                    double pulse=0.6+0.4*Math.Sin(frame.clock*0.01+fi*1.3);
                                    CxDisc(g,glint,ha*0.22*pulse,fe.htx,fe.hty,2.4);
                                    // The star shows only while this sine exceeds 0.82, a short
                                    // flash whose timing differs per rib and side.
                                    if(Math.Sin(frame.clock*0.004+fi*1.7+side.hws)>0.82) CxStar4(g,Color.White,ha*0.9,fe.htx,fe.hty,2.6,frame.clock*0.01);
                                    // drift wraps 0..1 every 1/0.0006 ≈ 1667 ms, moving a dot 2.2
                                    // units outward along the rib while it fades.
                                    double drift=(frame.clock*0.0006+fi*0.37)%1;
                                    CxDisc(g,glint,ha*(1-drift)*0.8,fe.htx+rdx/rl*hd.hzs*drift*2.2,fe.hty+rdy/rl*hd.hzs*drift*2.2,0.65);
                                }
                                // Arm bones run shoulder to elbow to wrist: a wide c1 glow, then a
                                // narrower dark core, then neon edges. Each layer paints over the
                                // one before.
                                CxSeg(g,c1,ha*0.2,hd.hzs*0.45,wing.hwsx,wing.hwsy,elbowX,elbowY);
                                CxSeg(g,c1,ha*0.2,hd.hzs*0.35,elbowX,elbowY,wing.hwwx,wing.hwwy);
                                CxSeg(g,dark,ha*0.7,hd.hzs*0.22,wing.hwsx,wing.hwsy,elbowX,elbowY);
                                CxSeg(g,dark,ha*0.7,hd.hzs*0.17,elbowX,elbowY,wing.hwwx,wing.hwwy);
                                CxNeon(g,c1,ha,1.15,wing.hwsx,wing.hwsy,elbowX,elbowY);
                                CxNeon(g,c1,ha,1.1,elbowX,elbowY,wing.hwwx,wing.hwwy);
                                CxDisc(g,glint,ha,elbowX,elbowY,1);
                                CxDisc(g,Color.White,ha,wing.hwwx,wing.hwwy,1.15);
                                CxRing(g,glint,ha*0.8,0.55,wing.hwwx,wing.hwwy,hd.hzs*0.22);
                                double cdx=wing.hwwx-elbowX, cdy=wing.hwwy-elbowY;
                                double cl=Math.Sqrt(cdx*cdx+cdy*cdy)+0.001;
                                CxNeonTri(g,glint,ha,0.65,wing.hwwx,wing.hwwy,wing.hwwx+cdx/cl*hd.hzs*0.25+hd.hzux*hd.hzs*0.35,wing.hwwy+cdy/cl*hd.hzs*0.25+hd.hzuy*hd.hzs*0.35,wing.hwwx+hd.hzux*hd.hzs*0.15,wing.hwwy+hd.hzuy*hd.hzs*0.15);
                                CxCurve(g,c2,ha*0.7,0.65,10,false,wing.ArmX,wing.ArmY);
                                // A faint triangle fills the area between shoulder, wrist and
                                // anchor.
                                CxTri(g,c2,ha*0.1,wing.hwsx,wing.hwsy,wing.hwwx,wing.hwwy,wing.hwax,wing.hway);
                            }
                            // neck
                            CxSeg(g,c1,ha*0.15,hd.hzs*1.3,hpx(-0.8,0),hpy(-0.8,0),hpx(-1.9,0),hpy(-1.9,0));
                            CxSeg(g,dark,ha*0.6,hd.hzs*0.75,hpx(-0.8,0),hpy(-0.8,0),hpx(-1.9,0),hpy(-1.9,0));
                            CxNeon(g,c1,ha,0.85,hpx(-0.8,0.38),hpy(-0.8,0.38),hpx(-2,0.42),hpy(-2,0.42));
                            CxNeon(g,c1,ha,0.85,hpx(-0.8,-0.38),hpy(-0.8,-0.38),hpx(-2,-0.42),hpy(-2,-0.42));
                            // Three mane strands per side are graded from c1 to glint (mix 0, 0.5,
                            // 1), each drawn as a wide faint pass then a thin bright one.
                            CxCurve(g,Mix(c1,glint,0),ha*0.22,1.9,12,false,hd.PlusFirstX1,hd.PlusFirstY1);
                            CxCurve(g,Mix(c1,glint,0),ha*0.85,0.65,12,false,hd.PlusFirstX2,hd.PlusFirstY2);
                            CxCurve(g,Mix(c1,glint,0.5),ha*0.22,1.9,12,false,hd.PlusSecondX1,hd.PlusSecondY1);
                            CxCurve(g,Mix(c1,glint,0.5),ha*0.85,0.65,12,false,hd.PlusSecondX2,hd.PlusSecondY2);
                            CxCurve(g,Mix(c1,glint,1),ha*0.22,1.9,12,false,hd.PlusThirdX1,hd.PlusThirdY1);
                            CxCurve(g,Mix(c1,glint,1),ha*0.85,0.65,12,false,hd.PlusThirdX2,hd.PlusThirdY2);
                            CxCurve(g,Mix(c1,glint,0),ha*0.22,1.9,12,false,hd.MinusFirstX1,hd.MinusFirstY1);
                            CxCurve(g,Mix(c1,glint,0),ha*0.85,0.65,12,false,hd.MinusFirstX2,hd.MinusFirstY2);
                            CxCurve(g,Mix(c1,glint,0.5),ha*0.22,1.9,12,false,hd.MinusSecondX1,hd.MinusSecondY1);
                            CxCurve(g,Mix(c1,glint,0.5),ha*0.85,0.65,12,false,hd.MinusSecondX2,hd.MinusSecondY2);
                            CxCurve(g,Mix(c1,glint,1),ha*0.22,1.9,12,false,hd.MinusThirdX1,hd.MinusThirdY1);
                            CxCurve(g,Mix(c1,glint,1),ha*0.85,0.65,12,false,hd.MinusThirdX2,hd.MinusThirdY2);
                            CxDisc(g,c1,ha*0.18,hpx(0.1,0),hpy(0.1,0),hd.hzs*1.15);
                            // skull hull, drawn as a fan
                            double[] hullF={1.625,0.6875,-0.25,-1.1875,-1.3125,-1.1875,-0.25,0.6875};
                            // Eight hull vertices in head units, with the nose at 1.625 forward
                            // and mirrored pairs across the centre line. (h+1)%8 closes the
                            // outline back to the nose.
                            double[] hullS={0,0.525,0.775,0.45,0,-0.45,-0.775,-0.525};
                            for(int h=0;h<8;h++){
                                int h2=(h+1)%8;
                                CxTri(g,dark,ha*0.85,hpx(0,0),hpy(0,0),hpx(hullF[h],hullS[h]),hpy(hullF[h],hullS[h]),hpx(hullF[h2],hullS[h2]),hpy(hullF[h2],hullS[h2]));
                            }
                            // The second pass tints the hull from a point slightly forward. h 0
                            // and 7 are the two triangles touching the nose, and they get more
                            // alpha.
                            for(int h=0;h<8;h++){
                                int h2=(h+1)%8;
                                CxTri(g,c1,ha*(h==0||h==7?0.22:0.1),hpx(0.2,0),hpy(0.2,0),hpx(hullF[h],hullS[h]),hpy(hullF[h],hullS[h]),hpx(hullF[h2],hullS[h2]),hpy(hullF[h2],hullS[h2]));
                            }
                            // The outline comes last so the neon edges sit over both fills.
                            for(int h=0;h<8;h++){
                                int h2=(h+1)%8;
                                CxNeon(g,c1,ha,1.1,hpx(hullF[h],hullS[h]),hpy(hullF[h],hullS[h]),hpx(hullF[h2],hullS[h2]),hpy(hullF[h2],hullS[h2]));
                            }
                            // White ridge lines run from hull vertices to points on the centre
                            // line.
                            CxSeg(g,Color.White,ha*0.32,0.42,hpx(1.625,0),hpy(1.625,0),hpx(-1.3125,0),hpy(-1.3125,0));
                            CxSeg(g,Color.White,ha*0.32,0.42,hpx(0.6875,0.525),hpy(0.6875,0.525),hpx(-0.25,0),hpy(-0.25,0));
                            CxSeg(g,Color.White,ha*0.32,0.42,hpx(0.6875,-0.525),hpy(0.6875,-0.525),hpx(-0.25,0),hpy(-0.25,0));
                            CxSeg(g,Color.White,ha*0.32,0.42,hpx(-0.25,0.775),hpy(-0.25,0.775),hpx(-0.25,0),hpy(-0.25,0));
                            CxSeg(g,Color.White,ha*0.32,0.42,hpx(-0.25,-0.775),hpy(-0.25,-0.775),hpx(-0.25,0),hpy(-0.25,0));
                            CxSeg(g,Color.White,ha*0.32,0.42,hpx(-1.1875,0.45),hpy(-1.1875,0.45),hpx(-0.6875,0),hpy(-0.6875,0));
                            CxSeg(g,Color.White,ha*0.32,0.42,hpx(-1.1875,-0.45),hpy(-1.1875,-0.45),hpx(-0.6875,0),hpy(-0.6875,0));
                            // headAng orients the eye ellipses and the gem polygon with the
                            // heading.
                            double headAng=Math.Atan2(hd.hzuy,hd.hzux);
                            // horns and eyes, left then right
                            for(int s=1;s>=-1;s-=2){
                                CxNeon(g,glint,ha,0.85,hpx(-0.75,0.52*s),hpy(-0.75,0.52*s),hpx(-2,1.15*s),hpy(-2,1.15*s));
                                CxNeon(g,glint,ha,0.7,hpx(-1.2,0.75*s),hpy(-1.2,0.75*s),hpx(-1.45,1.35*s),hpy(-1.45,1.35*s));
                                CxNeon(g,glint,ha,0.65,hpx(-1.65,0.98*s),hpy(-1.65,0.98*s),hpx(-2.05,0.7*s),hpy(-2.05,0.7*s));
                                CxDisc(g,Color.White,ha,hpx(-2,1.15*s),hpy(-2,1.15*s),0.65);
                                CxDisc(g,Color.White,ha*0.8,hpx(-1.45,1.35*s),hpy(-1.45,1.35*s),0.5);
                                CxCurve(g,glint,ha*0.8,0.55,14,false,s>0?new Func<double,double>(hd.PlusHornX):new Func<double,double>(hd.MinusHornX),s>0?new Func<double,double>(hd.PlusHornY):new Func<double,double>(hd.MinusHornY));
                                CxDisc(g,glint,ha*0.3,hpx(0.3,0.34*s),hpy(0.3,0.34*s),hd.hzs*0.3);
                                // The eye is an ellipse 0.24 by 0.09 units plus small constants,
                                // tilted 0.25 rad per side.
                                CxEllF(g,glint,ha,hpx(0.3,0.34*s),hpy(0.3,0.34*s),headAng+0.25*s,hd.hzs*0.24+0.3,hd.hzs*0.09+0.2);
                                CxDisc(g,Color.White,ha,hpx(0.36,0.34*s),hpy(0.36,0.34*s),hd.hzs*0.04+0.2);
                                CxDisc(g,Color.White,ha*0.7,hpx(1.3,0.14*s),hpy(1.3,0.14*s),hd.hzs*0.035+0.15);
                            }
                            // teeth, cheek plates and pupils, left then right
                            for(int s=1;s>=-1;s-=2){
                                // Five teeth step back 0.24 units from 1.45 forward, each a small
                                // white triangle near the centre line.
                                for(int t=0;t<5;t++){
                                    double tf=1.45-t*0.24;
                                    CxTri(g,Color.White,ha*0.85,hpx(tf,0.12*s),hpy(tf,0.12*s),hpx(tf-0.12,0.16*s),hpy(tf-0.12,0.16*s),hpx(tf-0.06,0.02*s),hpy(tf-0.06,0.02*s));
                                }
                                CxNeon(g,c1,ha*0.7,0.55,hpx(1.55,0.1*s),hpy(1.55,0.1*s),hpx(0.2,0.42*s),hpy(0.2,0.42*s));
                                for(int t=0;t<3;t++){
                                    // Three cheek plates each step back 0.32 units and inward 0.12
                                    // units from the one before.
                                    double sf=-0.23-t*0.32, ss=(0.74-t*0.12)*s;
                                    CxNeonTri(g,glint,ha,0.55,hpx(sf,ss),hpy(sf,ss),hpx(sf-0.24,ss*0.97),hpy(sf-0.24,ss*0.97),hpx(sf-0.4,ss+0.3*s),hpy(sf-0.4,ss+0.3*s));
                                }
                                CxNeon(g,Mix(c1,glint,0.5),ha*0.9,0.55,hpx(-1,0.5*s),hpy(-1,0.5*s),hpx(-1.5,0.75*s),hpy(-1.5,0.75*s));
                                CxNeon(g,Mix(c1,glint,0.5),ha*0.9,0.55,hpx(-1,0.5*s),hpy(-1,0.5*s),hpx(-1.65,1.03*s),hpy(-1.65,1.03*s));
                                CxNeon(g,Mix(c1,glint,0.5),ha*0.9,0.55,hpx(-1,0.5*s),hpy(-1,0.5*s),hpx(-1.8,1.31*s),hpy(-1.8,1.31*s));
                                CxTri(g,c1,ha*0.2,hpx(-1,0.5*s),hpy(-1,0.5*s),hpx(-1.5,0.75*s),hpy(-1.5,0.75*s),hpx(-1.8,1.31*s),hpy(-1.8,1.31*s));
                                // The pupil is drawn after the glint eye from the earlier loop,
                                // with its long and short axes swapped relative to it.
                                CxEllF(g,dark,ha,hpx(0.3,0.34*s),hpy(0.3,0.34*s),headAng+0.25*s,hd.hzs*0.035+0.12,hd.hzs*0.075+0.15);
                            }
                            // gem pulses between 0.2 and 1.0 with a period of 2π/0.006 ≈ 1047 ms.
                            double gem=0.6+0.4*Math.Sin(frame.clock*0.006);
                            CxDisc(g,glint,ha*0.3*gem,hpx(-0.4,0),hpy(-0.4,0),hd.hzs*0.32);
                            CxNeonPoly(g,glint,ha,0.65,hpx(-0.4,0),hpy(-0.4,0),4,hd.hzs*0.17,headAng);
                            CxDisc(g,Color.White,ha*gem,hpx(-0.4,0),hpy(-0.4,0),hd.hzs*0.06+0.25);
                            // breath beam
                            double since=frame.clock-BreathClock;
                            // since is milliseconds after BreathClock. The envelope ramps in over
                            // 70 ms, holds at 1 until 720 ms and falls to 0 at 1100 ms; a negative
                            // since gives 0. Example: since 900 gives 1*(200/380) ≈ 0.53.
                            double breath=Math.Min(1,Math.Max(0,since)/70)*Math.Max(0,Math.Min(1,(1100-since)/380));
                            if(breath>0.01){
                                Color teal=Color.FromArgb(45,212,191), mint=Color.FromArgb(153,246,228);
                                SharedRayFrame beam=new SharedRayFrame();
                                // grow rises from 0.35 to 1 over the first 200 ms. The full beam
                                // is 8.5 head units, about 125 px at Width 10.
                                double grow=0.35+0.65*Math.Min(1,Math.Max(0,since)/200);
                                // The beam starts 1.7 units forward, just ahead of the nose vertex
                                // at 1.625, and points along the heading.
                                beam.bzmx=hpx(1.7,0); beam.bzmy=hpy(1.7,0);
                                beam.bzux=hd.hzux; beam.bzuy=hd.hzuy;
                                beam.bznx=hd.hznx; beam.bzny=hd.hzny;
                                double ba=ha*breath;
                                double flick=0.75+0.25*Math.Sin(frame.clock*0.013);
                                beam.bzL=hd.hzs*8.5*grow;
                                double ex=beam.bzmx+beam.bzux*beam.bzL, ey=beam.bzmy+beam.bzuy*beam.bzL;
                                double beamAng=Math.Atan2(beam.bzuy,beam.bzux);
                                // Four layered strokes go from a wide faint teal to a thin white
                                // core. flick scales the first three widths between 0.5 and 1.
                                CxSeg(g,teal,ba*0.08,hd.hzs*1.25*flick,beam.bzmx,beam.bzmy,ex,ey);
                                CxSeg(g,teal,ba*0.22,hd.hzs*0.55*flick,beam.bzmx,beam.bzmy,ex,ey);
                                CxSeg(g,mint,ba*0.9,hd.hzs*0.24*flick,beam.bzmx,beam.bzmy,ex,ey);
                                CxSeg(g,Color.White,ba,hd.hzs*0.08+0.3,beam.bzmx,beam.bzmy,ex,ey);
                                SharedRayPath swirl=new SharedRayPath(); swirl.Frame=beam; swirl.Head=hd; swirl.Start=seg; swirl.Clock=frame;
                                // Two swirl curves, mint for bzh 0 and teal for bzh 1, share the
                                // swirl holder; bzh is updated on it before each call.
                                for(swirl.bzh=0; swirl.bzh<2; swirl.bzh++)
                                    CxCurve(g,swirl.bzh==0?mint:teal,ba*0.85,0.65,34,false,swirl.RayX,swirl.RayY);
                                // Four ripples spaced a quarter apart travel from mouth to tip
                                // every 1/0.0022 ≈ 455 ms, fading to 40% alpha at the far end.
                                for(int r=0;r<4;r++){
                                    double rp=(frame.clock*0.0022+r*0.25)%1;
                                    CxEllS(g,mint,ba*(1-rp*0.6),0.7,beam.bzmx+beam.bzux*beam.bzL*rp,beam.bzmy+beam.bzuy*beam.bzL*rp,beamAng,hd.hzs*0.12,hd.hzs*(0.35+0.35*rp));
                                }
                                CxNeonPoly(g,mint,ba,0.7,beam.bzmx,beam.bzmy,6,hd.hzs*0.45,frame.clock*0.004);
                                CxNeonPoly(g,teal,ba*0.8,0.55,beam.bzmx,beam.bzmy,3,hd.hzs*0.62,-frame.clock*0.003);
                                CxDisc(g,teal,ba*0.3,beam.bzmx,beam.bzmy,hd.hzs*0.5);
                                CxDisc(g,Color.White,ba,beam.bzmx,beam.bzmy,hd.hzs*0.15+0.4);
                                // ring cycles 0..1 every 1/0.003 ≈ 333 ms, growing the end ring
                                // from 0.3 to 1.7 units while fading it out.
                                double ring=frame.clock*0.003%1;
                                CxRing(g,mint,ba*(1-ring),0.7,ex,ey,hd.hzs*(0.3+ring*1.4));
                                CxDisc(g,teal,ba*0.3,ex,ey,hd.hzs*0.8);
                                CxNeonPoly(g,mint,ba*0.9,0.65,ex,ey,4,hd.hzs*0.55,-frame.clock*0.005);
                                CxStar4(g,Color.White,ba,ex,ey,hd.hzs*0.6*flick,frame.clock*0.006);
                                // Six rays 60 degrees apart rotate at 0.002 rad/ms. Hh is called
                                // with r and floor(clock*0.02), and that second value changes once
                                // every 50 ms.
                                for(int r=0;r<6;r++){
                                    double an=r*1.0472+frame.clock*0.002;
                                    double len=hd.hzs*(0.4+0.7*Hh(r,Math.Floor(frame.clock*0.02)));
                                    CxSeg(g,mint,ba*0.85,0.55,ex+Math.Cos(an)*hd.hzs*0.35,ey+Math.Sin(an)*hd.hzs*0.35,ex+Math.Cos(an)*(hd.hzs*0.35+len),ey+Math.Sin(an)*(hd.hzs*0.35+len));
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
