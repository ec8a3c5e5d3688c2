/*
 * Draws two custom cursor-trail styles onto the overlay from a list of timestamped cursor points:
 * a kitsune with fanned strands and a fox head, and a koi with a tapering body, ripples and a fish
 * head. DrawTrailList_5 rejects trails that are off, particle-based or shorter than two points. It
 * then walks segments from the last index down to 1, giving each a life from its age measured
 * against a duration set by Length and TrailMul. Shared filters drop segments by point counter N,
 * pick a colour and may paint a glow before the switch runs the shape code. Both shapes read trArc
 * at the same indexes as history and draw their head only on the final segment, so the head is
 * painted last and lies over the tail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    // ---------- overlay ----------
    sealed partial class Overlay : Form
    {
        /// <summary>
        /// Expects history[0] to be the front point, since head headings run from history[7] toward
        /// history[0]. Reads the fields born, trArc, lowDetail and noHead. trArc needs at least
        /// history.Count entries because the koi case reads trArc[i] with i up to Count-1.
        /// </summary>
        void DrawTrailList_5(Graphics g, List<PointAge> history) {
            double back = TrailBack(Settings.Shape);
            string sh = Settings.Trail;
            if (sh == "none" || IsParticleTrail(sh) || history.Count < 2) return;
            // c is the current Stopwatch tick count, compared with each point's Time. clock is
            // milliseconds since born and drives every animated sine, colour cycle and rotation
            // below.
            long c = Stopwatch.GetTimestamp(); double clock = (DateTime.UtcNow - born).TotalMilliseconds;
            // Fade duration in milliseconds. With Length 10 and a TrailMul of 1 it is 120 + 140 =
            // 260 ms, so a segment whose front point is 130 ms old has life 0.5.
            double dur = (120 + Settings.Length * 14) * TrailMul(sh);
            // op and gl turn percentage settings into 0..1 factors. dotSp scales only the rainbow
            // hue drift.
            double op = Settings.TrailOpacity / 100.0, gl = Settings.Glow / 100.0;
            double dotSp = Settings.ColorSpeed / 100.0;
            Settings.EffSpeed();
            // c1 and c2 are the two trail colours as CycCol gives them for the current clock. The
            // kitsune and koi cases use c1 mostly for outlines and bodies and c2 for accents.
            Color c1 = CycCol(Settings.TrailColor, clock), c2 = CycCol(Settings.TrailColor2, clock);
            // Walks from the far end of the list toward index 1, and each pass draws the segment
            // between history[i] (pt) and history[i-1] (prev). Later passes paint over earlier
            // ones, so the head, drawn when i is 1, ends up on top.
            for (int i = history.Count - 1; i > 0; i--) {
                PointAge pt = history[i], prev = history[i - 1];
                // Age comes from prev, the endpoint nearer the front, so the whole segment fades
                // by that one point's timestamp.
                double age = (c - prev.Time) * 1000.0 / Stopwatch.Frequency;
                // life runs from 1 for a fresh point down to 0 at dur. Expired segments are
                // skipped here and the list itself is left unchanged.
                double life = 1 - age / dur; if (life <= 0) continue;
                // The pattern filters thin the trail by prev.N. dash draws only groups where N/3
                // is even, so N 0-2 show, 3-5 hide and 6-8 show. echo keeps every fourth point,
                // beads every second, and footprints and stitch every third.
                if (sh == "dash" && (prev.N / 3) % 2 == 1) continue;
                if (sh == "echo" && prev.N % 4 != 0) continue;
                if (sh == "beads" && prev.N % 2 != 0) continue;
                if (sh == "footprints" && prev.N % 3 != 0) continue;
                if (sh == "stitch" && prev.N % 3 != 0) continue;
                // morse hides N%6 values of 3 and 5, leaving a run of 0, 1, 2 and then a lone 4, a
                // long-short rhythm.
                if (sh == "morse" && (prev.N % 6 == 3 || prev.N % 6 == 5)) continue;
                // Width tapers with life but never drops below 0.6. Opacity stays at the full op
                // until life falls under about 0.83 (1/1.2), then falls linearly. With op 0.8 and
                // life 0.5, o is 0.8 × 0.6 = 0.48.
                double w = Math.Max(0.6, Settings.Width * life), o = op * Math.Min(1, life * 1.2);
                double x1 = pt.P.X, y1 = pt.P.Y, x2 = prev.P.X, y2 = prev.P.Y;
                Color col = c1;
                // rainbow gives each point a hue 5 units further on by N and shifts all hues with
                // clock scaled by ColorSpeed. gradient moves from c1 toward c2 as the segment
                // ages.
                if (sh == "rainbow") col = Hsl(clock * dotSp / 6.0 + prev.N * 5, 0.9, 0.62);
                else if (sh == "gradient") col = Mix(c1, c2, 1 - life);
                // Optional glow pass under the segment, wider (2.8 × w + 2) and fainter (40% of o
                // times Glow). comet and low-detail mode skip it.
                if (gl > 0 && sh != "comet" && !lowDetail) Seg(g, col, o * gl * 0.4, w * 2.8 + 2, x1, y1, x2, y2);
                // Only the two custom shapes are handled here. Any other trail name that passes
                // the filters gets just the glow pass from this method.
                switch (sh) {
                // kitsune: fanned tail strands with fox-fire, fox head at the front
                case "ckitsune": {
                    // arc is trArc at prev's index. width is a scale taken from Width: Width 10
                    // gives (4.5 + 5) × 1.55 ≈ 14.7. The same formula reappears as S for the head.
                    double arc=trArc[i-1], width=(Settings.Width*0.45+5)*1.55;
                    // The heading runs to prev from a point up to four entries further along the
                    // list. The index is clamped to Count-1 so segments near the end still have a
                    // reference point.
                    double dx=x2 - history[Math.Min(history.Count-1,i+4)].P.X, dy=y2 - history[Math.Min(history.Count-1,i+4)].P.Y;
                    // When that span is under 1.5, the segment itself supplies the direction.
                    // Adding 1e-3 to len keeps the division finite when both spans are zero, which
                    // yields a zero vector instead of NaN.
                    double len=Math.Sqrt(dx*dx+dy*dy); if (len<1.5){dx=x2-x1;dy=y2-y1;len=Math.Sqrt(dx*dx+dy*dy);} len+=1e-3;
                    // u is the unit heading and n is its perpendicular, turned a quarter turn. L
                    // is 1 - o, so it grows as the segment fades, and it is also larger under a
                    // lower TrailOpacity because o carries op.
                    double ux=dx/len, uy=dy/len, nx=-uy, ny=ux, L=1-o;
                    // the tail fans out off the round free-flowing path
                    if (arc > width*3.1) { double fade=Math.Min(1,(arc-width*3.1)/(width*1.2)), op2=o*fade;
                        // Strands appear only once arc passes 3.1 × width and fade in over a
                        // further 1.2 × width, about 45.6 to 63.3 for width 14.7. The nine strands
                        // centre on n = 4 and sit (n-4) × span apart. span grows with L, so the
                        // tail fans out where it fades: with width 14.7 and L 0.5, span ≈ 14.7 ×
                        // (0.12 + 1.5 × 0.616) ≈ 15.4. arcp is the sway amplitude.
                        for (int n=0;n<9;n++) { double span=width*(0.12+1.5*Math.Pow(L,0.7)), arcp=width*0.5*L;
                            // o1 places the prev end and o2 the pt end, each phased by its own
                            // point's N, so the sway phase agrees where consecutive segments share
                            // a point. The clock term moves the wave along the tail over time.
                            double o1=(n-4)*span+Math.Sin(prev.N*0.25-clock*0.006+n*0.7)*arcp;
                            double o2=(n-4)*span+Math.Sin(pt.N*0.25-clock*0.006+n*0.7)*arcp;
                            // Strand half-thickness swells and then narrows with L. It is 0.1 ×
                            // width at L = 0, peaks at 0.46 × width near L ≈ 0.47, and stays about
                            // 0.19 × width from L ≈ 0.87 up, where the sine argument is capped at
                            // 2.9.
                            double half=width*(0.1+0.36*Math.Sin(Math.Min(1,L*1.15)*2.9));
                            // The faintest strand parts, with L above 0.7, blend toward white and
                            // are fully white by L = 0.92.
                            Color part=L>0.7?Mix(col,Color.White,Math.Min(1,(L-0.7)/0.22)):col;
                            double ax=x1+nx*o2, ay=y1+ny*o2, bx=x2+nx*o1, by=y2+ny*o1;
                            // Three passes per strand: a wide faint halo, a dark filled body at
                            // 75%, and a thin bright core line.
                            CxSeg(g,part,op2*0.1,half*2,ax,ay,bx,by);
                            CxSeg(g,Mix(part,Color.FromArgb(12,10,24),0.55),op2*0.75,half*1.25,ax,ay,bx,by);
                            CxSeg(g,part,op2*0.95,0.65,ax,ay,bx,by);
                            // Every third strand-and-point combination gets a pair of short barbs
                            // angled back from the prev end, one on each side.
                            if ((prev.N+n)%3==0){
                                CxSeg(g,Mix(part,Color.White,0.3),op2*0.55,0.42,bx+nx*half*0.55,by+ny*half*0.55,bx-ux*half*0.9+nx*half*0.75,by-uy*half*0.9+ny*half*0.75);
                                CxSeg(g,Mix(part,Color.White,0.3),op2*0.55,0.42,bx-nx*half*0.55,by-ny*half*0.55,bx-ux*half*0.9-nx*half*0.75,by-uy*half*0.9-ny*half*0.75);
                            }
                        }
                        // Every seventh point throws a fox-fire flame. It is offset sideways by
                        // sin(N × 1.7) and moved toward smaller y by up to 1.6 × width, both
                        // scaled by L, so flames drift further out as the trail fades.
                        if (prev.N%7==0){ double tx=x2+nx*Math.Sin(prev.N*1.7)*width*2.6*L, ty=y2+ny*Math.Sin(prev.N*1.7)*width*2.6*L-L*width*1.6;
                            // fl is the flame size, flickering by ±0.15 × width around 0.45 ×
                            // width.
                            double fl=width*(0.45+0.15*Math.Sin(clock*0.02+prev.N));
                            // The flame is drawn back to front: a soft halo disc, a triangle whose
                            // tip sways near a point 1.6 × fl toward smaller y, a solid base disc,
                            // and then a small white core.
                            CxDisc(g,c2,op2*0.25,tx,ty,width*0.5);
                            CxTri(g,c2,op2*0.85,tx-fl*0.45,ty,tx+fl*0.45,ty,tx+Math.Sin(clock*0.015+prev.N)*fl*0.30,ty-fl*1.6);
                            CxDisc(g,c2,op2*0.85,tx,ty,fl*0.45);
                            CxDisc(g,Color.White,op2,tx,ty,fl*0.18); } }
                    // The head belongs only to the segment touching history[0] (i == 1), and
                    // noHead suppresses it. Breaking here also keeps every other segment from
                    // drawing a head.
                    if (i!=1||noHead) break;
                    // fox head: orbiting fox-fire, ears, mask, snout and eyes
                    var oh2=history[0].P;
                    // The head heading runs from history[7], clamped for short lists, to the front
                    // point, a longer baseline than the strands use.
                    double hx2=oh2.X, hy2=oh2.Y, hdx=hx2 - history[Math.Min(history.Count-1,7)].P.X, hdy=hy2 - history[Math.Min(history.Count-1,7)].P.Y;
                    // Under a span of 2 it falls back to the current segment, which for i == 1
                    // runs from history[1] to history[0].
                    double hlen=Math.Sqrt(hdx*hdx+hdy*hdy); if (hlen<2){hdx=x2-x1;hdy=y2-y1;hlen=Math.Sqrt(hdx*hdx+hdy*hdy);} hlen+=1e-3;
                    double hux=hdx/hlen, huy=hdy/hlen, hnx=-huy, hny=hux;
                    // All head geometry below uses a local frame in which a point (u, v) is head +
                    // hu × S × u + hn × S × v. Here u points forward along the heading and v
                    // sideways, so the whole figure turns with the cursor's motion.
                    double S=(Settings.Width*0.45+5)*1.55;
                    var oh3=history[0].P;double hxx=oh3.X,hyy=oh3.Y;
                    // Head opacity follows the front segment's o, boosted by half and capped at 1,
                    // so the head stays fully opaque while o ≥ 0.67.
                    double alpha4=Math.Min(1,o*1.5);
                    // 3 flowing tri-tails, drifting outward
                    for (int n=0;n<3;n++) { double dirA=clock*0.0025+n*2.094;
                        // Three flames 2.094 rad apart, a third of a turn, orbit a point 0.8 S
                        // behind the head at radius 2.6 S. clock × 0.0025 turns them once about
                        // every 2513 ms.
                        double tipx=hxx+Math.Cos(dirA)*S*2.6-hux*S*0.8, tipy=hyy+Math.Sin(dirA)*S*2.6-huy*S*0.8;
                        // This is the same flame construction as the trail's fox-fire, but sized
                        // by S, and each flame flickers with its own phase n.
                        double fl=S*(0.45+0.1*Math.Sin(clock*0.02+n));
                        CxDisc(g,c2,alpha4*0.20,tipx,tipy,S*0.6);
                        CxTri(g,c2,alpha4*0.85,tipx-fl*0.45,tipy,tipx+fl*0.45,tipy,tipx+Math.Sin(clock*0.015+n)*fl*0.30,tipy-fl*1.7);
                        CxDisc(g,c2,alpha4*0.9,tipx,tipy,fl*0.45);
                        CxDisc(g,Color.White,alpha4,tipx,tipy,fl*0.18); }
                    // ears: 4 swaying triangles with a glowing rim and a white tuft
                    for (int n=0;n<4;n++) { int side=n%2==0?1:-1; double fwd=n<2?-1.4:-2.8, bend=Math.Sin(clock*0.016+((n==0||n==3)?0:3.1416))*0.55;
                        // The ears come in two pairs on alternating sides: n 0 and 1 sit 1.4 S
                        // behind the head, n 2 and 3 at 2.8 S, all 0.45 S off the centreline. bend
                        // sways the tips forward and back. n 0 and 3 use phase 0 and n 1 and 2 are
                        // shifted by π, so the two ears of each pair swing opposite ways.
                        double bx0=hxx+hux*S*fwd+hnx*S*(side*0.45), by0=hyy+huy*S*fwd+hny*S*(side*0.45);
                        // Each ear is two segments: from the base to a mid point 0.55 S further
                        // out, then a shorter tip segment. bend adds more forward offset at the
                        // tip (0.7) than at the mid point (0.5), which curves the ear.
                        double tx1=bx0+hnx*side*S*0.55+hux*S*bend*0.5, ty1=by0+hny*side*S*0.55+huy*S*bend*0.5;
                        double tt=tx1+hnx*side*S*0.2+hux*S*bend*0.7, tu=ty1+hny*side*S*0.2+huy*S*bend*0.7;
                        CxSeg(g,Color.FromArgb(12,10,24),alpha4*0.7,S*0.22,bx0,by0,tx1,ty1); // dark filled ear
                        // A neon outline runs along both ear segments, followed by a c2 disc at
                        // the tip.
                        CxNeon(g,c1,alpha4,0.85,bx0,by0,tx1,ty1); CxNeon(g,c1,alpha4,0.75,tx1,ty1,tt,tu);
                        CxDisc(g,c2,alpha4,tt,tu,S*0.12);
                        // Three white tuft dots, at sg = -1, 0 and 1, sit 0.14 S ahead of the tip
                        // and 0.08 S apart sideways.
                        for (int sg=-1;sg<=1;sg++) CxDisc(g,Color.White,alpha4*0.8,tt+hux*S*0.14+hnx*sg*S*0.08,tu+huy*S*0.14+hny*sg*S*0.08,0.45); }
                    // dark neon-rimmed body behind the head
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.8, hxx+hux*S*-1.8+hnx*S*0, hyy+huy*S*-1.8+hny*S*0, hxx+hux*S*-0.5+hnx*S*0, hyy+huy*S*-0.5+hny*S*0, hxx+hux*S*-0.7+hnx*S*0.42, hyy+huy*S*-0.7+hny*S*0.42);
                    // With the line above, ten dark triangles share the hub at u = -1.8 and fill a
                    // polygon whose rim runs (-0.5,0), (-0.7,±0.42), (-1.5,±0.62), (-2.4,±0.6),
                    // (-3.1,±0.38), (-3.4,0). Each triangle takes two consecutive rim points, so
                    // moving one vertex means editing two triangle lines and the matching neon
                    // edges.
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.8, hxx+hux*S*-1.8+hnx*S*0, hyy+huy*S*-1.8+hny*S*0, hxx+hux*S*-0.7+hnx*S*0.42, hyy+huy*S*-0.7+hny*S*0.42, hxx+hux*S*-1.5+hnx*S*0.62, hyy+huy*S*-1.5+hny*S*0.62);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.8, hxx+hux*S*-1.8+hnx*S*0, hyy+huy*S*-1.8+hny*S*0, hxx+hux*S*-1.5+hnx*S*0.62, hyy+huy*S*-1.5+hny*S*0.62, hxx+hux*S*-2.4+hnx*S*0.6, hyy+huy*S*-2.4+hny*S*0.6);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.8, hxx+hux*S*-1.8+hnx*S*0, hyy+huy*S*-1.8+hny*S*0, hxx+hux*S*-2.4+hnx*S*0.6, hyy+huy*S*-2.4+hny*S*0.6, hxx+hux*S*-3.1+hnx*S*0.38, hyy+huy*S*-3.1+hny*S*0.38);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.8, hxx+hux*S*-1.8+hnx*S*0, hyy+huy*S*-1.8+hny*S*0, hxx+hux*S*-3.1+hnx*S*0.38, hyy+huy*S*-3.1+hny*S*0.38, hxx+hux*S*-3.4+hnx*S*0, hyy+huy*S*-3.4+hny*S*0);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.8, hxx+hux*S*-1.8+hnx*S*0, hyy+huy*S*-1.8+hny*S*0, hxx+hux*S*-3.4+hnx*S*0, hyy+huy*S*-3.4+hny*S*0, hxx+hux*S*-3.1+hnx*S*-0.38, hyy+huy*S*-3.1+hny*S*-0.38);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.8, hxx+hux*S*-1.8+hnx*S*0, hyy+huy*S*-1.8+hny*S*0, hxx+hux*S*-3.1+hnx*S*-0.38, hyy+huy*S*-3.1+hny*S*-0.38, hxx+hux*S*-2.4+hnx*S*-0.6, hyy+huy*S*-2.4+hny*S*-0.6);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.8, hxx+hux*S*-1.8+hnx*S*0, hyy+huy*S*-1.8+hny*S*0, hxx+hux*S*-2.4+hnx*S*-0.6, hyy+huy*S*-2.4+hny*S*-0.6, hxx+hux*S*-1.5+hnx*S*-0.62, hyy+huy*S*-1.5+hny*S*-0.62);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.8, hxx+hux*S*-1.8+hnx*S*0, hyy+huy*S*-1.8+hny*S*0, hxx+hux*S*-1.5+hnx*S*-0.62, hyy+huy*S*-1.5+hny*S*-0.62, hxx+hux*S*-0.7+hnx*S*-0.42, hyy+huy*S*-0.7+hny*S*-0.42);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.8, hxx+hux*S*-1.8+hnx*S*0, hyy+huy*S*-1.8+hny*S*0, hxx+hux*S*-0.7+hnx*S*-0.42, hyy+huy*S*-0.7+hny*S*-0.42, hxx+hux*S*-0.5+hnx*S*0, hyy+huy*S*-0.5+hny*S*0);
                    // The neon rim traces those same ten rim points in order around the body, one
                    // CxNeon per edge, and closes back at (-0.5, 0).
                    CxNeon(g,c1,alpha4*1,1.1,hxx+hux*S*-0.5+hnx*S*0, hyy+huy*S*-0.5+hny*S*0, hxx+hux*S*-0.7+hnx*S*0.42, hyy+huy*S*-0.7+hny*S*0.42); CxNeon(g,c1,alpha4*1,1.1,hxx+hux*S*-0.7+hnx*S*0.42, hyy+huy*S*-0.7+hny*S*0.42, hxx+hux*S*-1.5+hnx*S*0.62, hyy+huy*S*-1.5+hny*S*0.62);
                    CxNeon(g,c1,alpha4*1,1.1,hxx+hux*S*-1.5+hnx*S*0.62, hyy+huy*S*-1.5+hny*S*0.62, hxx+hux*S*-2.4+hnx*S*0.6, hyy+huy*S*-2.4+hny*S*0.6);
                    CxNeon(g,c1,alpha4*1,1.1,hxx+hux*S*-2.4+hnx*S*0.6, hyy+huy*S*-2.4+hny*S*0.6, hxx+hux*S*-3.1+hnx*S*0.38, hyy+huy*S*-3.1+hny*S*0.38);
                    CxNeon(g,c1,alpha4*1,1.1,hxx+hux*S*-3.1+hnx*S*0.38, hyy+huy*S*-3.1+hny*S*0.38, hxx+hux*S*-3.4+hnx*S*0, hyy+huy*S*-3.4+hny*S*0);
                    CxNeon(g,c1,alpha4*1,1.1,hxx+hux*S*-3.4+hnx*S*0, hyy+huy*S*-3.4+hny*S*0, hxx+hux*S*-3.1+hnx*S*-0.38, hyy+huy*S*-3.1+hny*S*-0.38);
                    CxNeon(g,c1,alpha4*1,1.1,hxx+hux*S*-3.1+hnx*S*-0.38, hyy+huy*S*-3.1+hny*S*-0.38, hxx+hux*S*-2.4+hnx*S*-0.6, hyy+huy*S*-2.4+hny*S*-0.6);
                    CxNeon(g,c1,alpha4*1,1.1,hxx+hux*S*-2.4+hnx*S*-0.6, hyy+huy*S*-2.4+hny*S*-0.6, hxx+hux*S*-1.5+hnx*S*-0.62, hyy+huy*S*-1.5+hny*S*-0.62);
                    CxNeon(g,c1,alpha4*1,1.1,hxx+hux*S*-1.5+hnx*S*-0.62, hyy+huy*S*-1.5+hny*S*-0.62, hxx+hux*S*-0.7+hnx*S*-0.42, hyy+huy*S*-0.7+hny*S*-0.42);
                    CxNeon(g,c1,alpha4*1,1.1,hxx+hux*S*-0.7+hnx*S*-0.42, hyy+huy*S*-0.7+hny*S*-0.42, hxx+hux*S*-0.5+hnx*S*0, hyy+huy*S*-0.5+hny*S*0);
                    // short stripes along both flanks
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-1+hnx*S*0.2, hyy+huy*S*-1+hny*S*0.2, hxx+hux*S*-1.3+hnx*S*0.45, hyy+huy*S*-1.3+hny*S*0.45);
                    // With the line above, ten stripe strokes form five mirrored pairs stepping
                    // 0.38 S back from u = -1 to -2.9. Each runs from 0.2 S to 0.45 S off the
                    // centreline while moving 0.3 S further back.
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-1+hnx*S*-0.2, hyy+huy*S*-1+hny*S*-0.2, hxx+hux*S*-1.3+hnx*S*-0.45, hyy+huy*S*-1.3+hny*S*-0.45);
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-1.38+hnx*S*0.2, hyy+huy*S*-1.38+hny*S*0.2, hxx+hux*S*-1.68+hnx*S*0.45, hyy+huy*S*-1.68+hny*S*0.45);
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-1.38+hnx*S*-0.2, hyy+huy*S*-1.38+hny*S*-0.2, hxx+hux*S*-1.68+hnx*S*-0.45, hyy+huy*S*-1.68+hny*S*-0.45);
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-1.76+hnx*S*0.2, hyy+huy*S*-1.76+hny*S*0.2, hxx+hux*S*-2.06+hnx*S*0.45, hyy+huy*S*-2.06+hny*S*0.45);
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-1.76+hnx*S*-0.2, hyy+huy*S*-1.76+hny*S*-0.2, hxx+hux*S*-2.06+hnx*S*-0.45, hyy+huy*S*-2.06+hny*S*-0.45);
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-2.14+hnx*S*0.2, hyy+huy*S*-2.14+hny*S*0.2, hxx+hux*S*-2.44+hnx*S*0.45, hyy+huy*S*-2.44+hny*S*0.45);
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-2.14+hnx*S*-0.2, hyy+huy*S*-2.14+hny*S*-0.2, hxx+hux*S*-2.44+hnx*S*-0.45, hyy+huy*S*-2.44+hny*S*-0.45);
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-2.52+hnx*S*0.2, hyy+huy*S*-2.52+hny*S*0.2, hxx+hux*S*-2.82+hnx*S*0.45, hyy+huy*S*-2.82+hny*S*0.45);
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-2.52+hnx*S*-0.2, hyy+huy*S*-2.52+hny*S*-0.2, hxx+hux*S*-2.82+hnx*S*-0.45, hyy+huy*S*-2.82+hny*S*-0.45);
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-2.9+hnx*S*0.2, hyy+huy*S*-2.9+hny*S*0.2, hxx+hux*S*-3.2+hnx*S*0.45, hyy+huy*S*-3.2+hny*S*0.45);
                    CxSeg(g,c1,alpha4*0.45,0.42, hxx+hux*S*-2.9+hnx*S*-0.2, hyy+huy*S*-2.9+hny*S*-0.2, hxx+hux*S*-3.2+hnx*S*-0.45, hyy+huy*S*-3.2+hny*S*-0.45);
                    // spiky tufts along both flanks
                    CxNeonTri(g,Mix(c1,Color.White,0.4),alpha4*0.8,0.55, hxx+hux*S*-0.45+hnx*S*0.5, hyy+huy*S*-0.45+hny*S*0.5, hxx+hux*S*-0.7+hnx*S*0.85, hyy+huy*S*-0.7+hny*S*0.85, hxx+hux*S*-0.75+hnx*S*0.45, hyy+huy*S*-0.75+hny*S*0.45);
                    // The tuft triangles come four per side, starting with the line above. Each is
                    // shifted 0.12 S back and 0.05 S outward from the one before, and its outer
                    // tip steps 0.08 S further out.
                    CxNeonTri(g,Mix(c1,Color.White,0.4),alpha4*0.8,0.55, hxx+hux*S*-0.57000000000000001+hnx*S*0.55, hyy+huy*S*-0.57000000000000001+hny*S*0.55, hxx+hux*S*-0.82+hnx*S*0.93, hyy+huy*S*-0.82+hny*S*0.93, hxx+hux*S*-0.87+hnx*S*0.5, hyy+huy*S*-0.87+hny*S*0.5);
                    CxNeonTri(g,Mix(c1,Color.White,0.4),alpha4*0.8,0.55, hxx+hux*S*-0.69+hnx*S*0.6, hyy+huy*S*-0.69+hny*S*0.6, hxx+hux*S*-0.94+hnx*S*1.01, hyy+huy*S*-0.94+hny*S*1.01, hxx+hux*S*-0.99+hnx*S*0.55, hyy+huy*S*-0.99+hny*S*0.55);
                    CxNeonTri(g,Mix(c1,Color.White,0.4),alpha4*0.8,0.55, hxx+hux*S*-0.81+hnx*S*0.65, hyy+huy*S*-0.81+hny*S*0.65, hxx+hux*S*-1.06+hnx*S*1.09, hyy+huy*S*-1.06+hny*S*1.09, hxx+hux*S*-1.11+hnx*S*0.60000000000000009, hyy+huy*S*-1.11+hny*S*0.60000000000000009);
                    CxNeonTri(g,Mix(c1,Color.White,0.4),alpha4*0.8,0.55, hxx+hux*S*-0.45+hnx*S*-0.5, hyy+huy*S*-0.45+hny*S*-0.5, hxx+hux*S*-0.7+hnx*S*-0.85, hyy+huy*S*-0.7+hny*S*-0.85, hxx+hux*S*-0.75+hnx*S*-0.45, hyy+huy*S*-0.75+hny*S*-0.45);
                    CxNeonTri(g,Mix(c1,Color.White,0.4),alpha4*0.8,0.55, hxx+hux*S*-0.57000000000000001+hnx*S*-0.55, hyy+huy*S*-0.57000000000000001+hny*S*-0.55, hxx+hux*S*-0.82+hnx*S*-0.93, hyy+huy*S*-0.82+hny*S*-0.93, hxx+hux*S*-0.87+hnx*S*-0.5, hyy+huy*S*-0.87+hny*S*-0.5);
                    CxNeonTri(g,Mix(c1,Color.White,0.4),alpha4*0.8,0.55, hxx+hux*S*-0.69+hnx*S*-0.6, hyy+huy*S*-0.69+hny*S*-0.6, hxx+hux*S*-0.94+hnx*S*-1.01, hyy+huy*S*-0.94+hny*S*-1.01, hxx+hux*S*-0.99+hnx*S*-0.55, hyy+huy*S*-0.99+hny*S*-0.55);
                    CxNeonTri(g,Mix(c1,Color.White,0.4),alpha4*0.8,0.55, hxx+hux*S*-0.81+hnx*S*-0.65, hyy+huy*S*-0.81+hny*S*-0.65, hxx+hux*S*-1.06+hnx*S*-1.09, hyy+huy*S*-1.06+hny*S*-1.09, hxx+hux*S*-1.11+hnx*S*-0.60000000000000009, hyy+huy*S*-1.11+hny*S*-0.60000000000000009);
                    // filled, outlined side panels
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*-0.15+hnx*S*0.3, hyy+huy*S*-0.15+hny*S*0.3, hxx+hux*S*-1.35+hnx*S*1.2, hyy+huy*S*-1.35+hny*S*1.2, hxx+hux*S*-0.65+hnx*S*0.12, hyy+huy*S*-0.65+hny*S*0.12);
                    // Each side panel is a dark triangle, then a smaller translucent c2 triangle
                    // inset inside it, a neon outline of the dark one, and two white streaks. The
                    // second panel mirrors the first by negating v.
                    CxTri(g,c2, alpha4*0.35, hxx+hux*S*-0.3+hnx*S*0.33, hyy+huy*S*-0.3+hny*S*0.33, hxx+hux*S*-1.15+hnx*S*1.0, hyy+huy*S*-1.15+hny*S*1.0, hxx+hux*S*-0.65+hnx*S*0.22, hyy+huy*S*-0.65+hny*S*0.22);
                    CxNeonTri(g,c1, alpha4,1,hxx+hux*S*-0.15+hnx*S*0.3, hyy+huy*S*-0.15+hny*S*0.3, hxx+hux*S*-1.35+hnx*S*1.2, hyy+huy*S*-1.35+hny*S*1.2, hxx+hux*S*-0.65+hnx*S*0.12, hyy+huy*S*-0.65+hny*S*0.12);
                    CxSeg(g,Color.White, alpha4*0.5,0.42, hxx+hux*S*-0.4+hnx*S*0.4, hyy+huy*S*-0.4+hny*S*0.4, hxx+hux*S*-1.0+hnx*S*0.85, hyy+huy*S*-1.0+hny*S*0.85);
                    CxSeg(g,Color.White, alpha4*0.5,0.42, hxx+hux*S*-0.5+hnx*S*0.3, hyy+huy*S*-0.5+hny*S*0.3, hxx+hux*S*-1.1+hnx*S*0.75, hyy+huy*S*-1.1+hny*S*0.75);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*-0.15+hnx*S*-0.3, hyy+huy*S*-0.15+hny*S*-0.3, hxx+hux*S*-1.35+hnx*S*-1.2, hyy+huy*S*-1.35+hny*S*-1.2, hxx+hux*S*-0.65+hnx*S*-0.12, hyy+huy*S*-0.65+hny*S*-0.12);
                    CxTri(g,c2, alpha4*0.35, hxx+hux*S*-0.3+hnx*S*-0.33, hyy+huy*S*-0.3+hny*S*-0.33, hxx+hux*S*-1.15+hnx*S*-1.0, hyy+huy*S*-1.15+hny*S*-1.0, hxx+hux*S*-0.65+hnx*S*-0.22, hyy+huy*S*-0.65+hny*S*-0.22);
                    CxNeonTri(g,c1, alpha4,1,hxx+hux*S*-0.15+hnx*S*-0.3, hyy+huy*S*-0.15+hny*S*-0.3, hxx+hux*S*-1.35+hnx*S*-1.2, hyy+huy*S*-1.35+hny*S*-1.2, hxx+hux*S*-0.65+hnx*S*-0.12, hyy+huy*S*-0.65+hny*S*-0.12);
                    CxSeg(g,Color.White, alpha4*0.5,0.42, hxx+hux*S*-0.4+hnx*S*-0.4, hyy+huy*S*-0.4+hny*S*-0.4, hxx+hux*S*-1.0+hnx*S*-0.85, hyy+huy*S*-1.0+hny*S*-0.85);
                    CxSeg(g,Color.White, alpha4*0.5,0.42, hxx+hux*S*-0.5+hnx*S*-0.3, hyy+huy*S*-0.5+hny*S*-0.3, hxx+hux*S*-1.1+hnx*S*-0.75, hyy+huy*S*-1.1+hny*S*-0.75);
                    // head: filled crown and wedge muzzle with a neon outline
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*0+hnx*S*0, hyy+huy*S*0+hny*S*0, hxx+hux*S*1.75+hnx*S*0, hyy+huy*S*1.75+hny*S*0, hxx+hux*S*1.00+hnx*S*0.18, hyy+huy*S*1.00+hny*S*0.18);
                    // With the line above, ten dark triangles fan from the head point (0,0) across
                    // a rim. The rim starts at the snout tip (1.75, 0) and passes (1.0, ±0.18),
                    // (0.45, ±0.62), (0, ±0.78) and (-0.45, ±0.55) to the back at (-0.7, 0), then
                    // returns to the tip.
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*0+hnx*S*0, hyy+huy*S*0+hny*S*0, hxx+hux*S*1.00+hnx*S*0.18, hyy+huy*S*1.00+hny*S*0.18, hxx+hux*S*0.45+hnx*S*0.62, hyy+huy*S*0.45+hny*S*0.62);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*0+hnx*S*0, hyy+huy*S*0+hny*S*0, hxx+hux*S*0.45+hnx*S*0.62, hyy+huy*S*0.45+hny*S*0.62, hxx+hux*S*0+hnx*S*0.78, hyy+huy*S*0+hny*S*0.78);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*0+hnx*S*0, hyy+huy*S*0+hny*S*0, hxx+hux*S*0+hnx*S*0.78, hyy+huy*S*0+hny*S*0.78, hxx+hux*S*-0.45+hnx*S*0.55, hyy+huy*S*-0.45+hny*S*0.55);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*0+hnx*S*0, hyy+huy*S*0+hny*S*0, hxx+hux*S*-0.45+hnx*S*0.55, hyy+huy*S*-0.45+hny*S*0.55, hxx+hux*S*-0.7+hnx*S*0, hyy+huy*S*-0.7+hny*S*0);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*0+hnx*S*0, hyy+huy*S*0+hny*S*0, hxx+hux*S*-0.7+hnx*S*0, hyy+huy*S*-0.7+hny*S*0, hxx+hux*S*-0.45+hnx*S*-0.55, hyy+huy*S*-0.45+hny*S*-0.55);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*0+hnx*S*0, hyy+huy*S*0+hny*S*0, hxx+hux*S*-0.45+hnx*S*-0.55, hyy+huy*S*-0.45+hny*S*-0.55, hxx+hux*S*0+hnx*S*-0.78, hyy+huy*S*0+hny*S*-0.78);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*0+hnx*S*0, hyy+huy*S*0+hny*S*0, hxx+hux*S*0+hnx*S*-0.78, hyy+huy*S*0+hny*S*-0.78, hxx+hux*S*0.45+hnx*S*-0.62, hyy+huy*S*0.45+hny*S*-0.62);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*0+hnx*S*0, hyy+huy*S*0+hny*S*0, hxx+hux*S*0.45+hnx*S*-0.62, hyy+huy*S*0.45+hny*S*-0.62, hxx+hux*S*1.00+hnx*S*-0.18, hyy+huy*S*1.00+hny*S*-0.18);
                    CxTri(g,Color.FromArgb(12,10,24), alpha4*0.85, hxx+hux*S*0+hnx*S*0, hyy+huy*S*0+hny*S*0, hxx+hux*S*1.00+hnx*S*-0.18, hyy+huy*S*1.00+hny*S*-0.18, hxx+hux*S*1.75+hnx*S*0, hyy+huy*S*1.75+hny*S*0);
                    // The neon outline follows the same ten rim points in the same order, so any
                    // vertex edit in the fill must be repeated here.
                    CxNeon(g,c1,alpha4*1,1.1, hxx+hux*S*1.75+hnx*S*0, hyy+huy*S*1.75+hny*S*0, hxx+hux*S*1.00+hnx*S*0.18, hyy+huy*S*1.00+hny*S*0.18); CxNeon(g,c1,alpha4*1,1.1, hxx+hux*S*1.00+hnx*S*0.18, hyy+huy*S*1.00+hny*S*0.18, hxx+hux*S*0.45+hnx*S*0.62, hyy+huy*S*0.45+hny*S*0.62);
                    CxNeon(g,c1,alpha4*1,1.1, hxx+hux*S*0.45+hnx*S*0.62, hyy+huy*S*0.45+hny*S*0.62, hxx+hux*S*0+hnx*S*0.78, hyy+huy*S*0+hny*S*0.78);
                    CxNeon(g,c1,alpha4*1,1.1, hxx+hux*S*0+hnx*S*0.78, hyy+huy*S*0+hny*S*0.78, hxx+hux*S*-0.45+hnx*S*0.55, hyy+huy*S*-0.45+hny*S*0.55);
                    CxNeon(g,c1,alpha4*1,1.1, hxx+hux*S*-0.45+hnx*S*0.55, hyy+huy*S*-0.45+hny*S*0.55, hxx+hux*S*-0.7+hnx*S*0, hyy+huy*S*-0.7+hny*S*0);
                    CxNeon(g,c1,alpha4*1,1.1, hxx+hux*S*-0.7+hnx*S*0, hyy+huy*S*-0.7+hny*S*0, hxx+hux*S*-0.45+hnx*S*-0.55, hyy+huy*S*-0.45+hny*S*-0.55);
                    CxNeon(g,c1,alpha4*1,1.1, hxx+hux*S*-0.45+hnx*S*-0.55, hyy+huy*S*-0.45+hny*S*-0.55, hxx+hux*S*0+hnx*S*-0.78, hyy+huy*S*0+hny*S*-0.78);
                    CxNeon(g,c1,alpha4*1,1.1, hxx+hux*S*0+hnx*S*-0.78, hyy+huy*S*0+hny*S*-0.78, hxx+hux*S*0.45+hnx*S*-0.62, hyy+huy*S*0.45+hny*S*-0.62);
                    CxNeon(g,c1,alpha4*1,1.1, hxx+hux*S*0.45+hnx*S*-0.62, hyy+huy*S*0.45+hny*S*-0.62, hxx+hux*S*1.00+hnx*S*-0.18, hyy+huy*S*1.00+hny*S*-0.18);
                    CxNeon(g,c1,alpha4*1,1.1, hxx+hux*S*1.00+hnx*S*-0.18, hyy+huy*S*1.00+hny*S*-0.18, hxx+hux*S*1.75+hnx*S*0, hyy+huy*S*1.75+hny*S*0);
                    // This block draws the +v side of the face through to the white whisker lines:
                    // a cheek tuft, the eye, red markings and whiskers. The block starting at the
                    // next CxNeonTri repeats it with v negated.
                    CxNeonTri(g,Mix(c1,Color.White,0.5),alpha4*0.9,0.65, hxx+hux*S*0+hnx*S*0.78, hyy+huy*S*0+hny*S*0.78, hxx+hux*S*-0.2+hnx*S*1.15, hyy+huy*S*-0.2+hny*S*1.15, hxx+hux*S*-0.4+hnx*S*0.6, hyy+huy*S*-0.4+hny*S*0.6);
                    // Each eye is a soft c2 glow and then an ellipse tilted 0.35 rad off the
                    // heading angle (Atan2 of the unit heading), with radii 0.24 S and 0.09 S.
                    CxDisc(g,c2,alpha4*0.3,hxx+hux*S*0.35+hnx*S*0.36, hyy+huy*S*0.35+hny*S*0.36,S*0.25); CxEllF(g,c2,alpha4,hxx+hux*S*0.35+hnx*S*0.36, hyy+huy*S*0.35+hny*S*0.36, Math.Atan2(huy,hux)+0.35, S*0.24, S*0.09);
                    // A narrow dark pupil ellipse is drawn at the same centre and tilt.
                    CxEllF(g,Color.FromArgb(12,10,24),alpha4,hxx+hux*S*0.35+hnx*S*0.36, hyy+huy*S*0.35+hny*S*0.36, Math.Atan2(huy,hux)+0.35, S*0.04, S*0.08);
                    // The shine sits slightly forward of and outward from the eye centre, sized
                    // 0.035 S plus a fixed 0.15.
                    CxDisc(g,Color.White,alpha4,hxx+hux*S*0.42+hnx*S*0.38, hyy+huy*S*0.42+hny*S*0.38,S*0.035+0.15);
                    // red face markings
                    CxNeon(g,Color.FromArgb(244,63,94),alpha4,0.65, hxx+hux*S*0.6+hnx*S*0.3, hyy+huy*S*0.6+hny*S*0.3, hxx+hux*S*0.1+hnx*S*0.62, hyy+huy*S*0.1+hny*S*0.62); CxNeon(g,Color.FromArgb(244,63,94),alpha4,0.65, hxx+hux*S*0.1+hnx*S*0.62, hyy+huy*S*0.1+hny*S*0.62, hxx+hux*S*-0.25+hnx*S*0.48, hyy+huy*S*-0.25+hny*S*0.48);
                    // The red markings are a two-segment stroke from the muzzle past the eye and a
                    // shorter, fainter stroke nearer the centreline.
                    CxNeon(g,Color.FromArgb(244,63,94),alpha4*0.8,0.5, hxx+hux*S*0.15+hnx*S*0.2, hyy+huy*S*0.15+hny*S*0.2, hxx+hux*S*-0.3+hnx*S*0.3, hyy+huy*S*-0.3+hny*S*0.3);
                    // Three white whiskers fan out from one root at (1.3, 0.12), each reaching
                    // further sideways and back than the last.
                    CxSeg(g,Color.White, alpha4*0.5,0.42, hxx+hux*S*1.3+hnx*S*0.12, hyy+huy*S*1.3+hny*S*0.12, hxx+hux*S*1.0+hnx*S*0.9, hyy+huy*S*1.0+hny*S*0.9);
                    CxSeg(g,Color.White, alpha4*0.5,0.42, hxx+hux*S*1.3+hnx*S*0.12, hyy+huy*S*1.3+hny*S*0.12, hxx+hux*S*0.88+hnx*S*1.1, hyy+huy*S*0.88+hny*S*1.1);
                    CxSeg(g,Color.White, alpha4*0.5,0.42, hxx+hux*S*1.3+hnx*S*0.12, hyy+huy*S*1.3+hny*S*0.12, hxx+hux*S*0.76+hnx*S*1.3, hyy+huy*S*0.76+hny*S*1.3);
                    // Mirror of the +v face block, with v negated and the eye tilt subtracted
                    // instead of added.
                    CxNeonTri(g,Mix(c1,Color.White,0.5),alpha4*0.9,0.65, hxx+hux*S*0+hnx*S*-0.78, hyy+huy*S*0+hny*S*-0.78, hxx+hux*S*-0.2+hnx*S*-1.15, hyy+huy*S*-0.2+hny*S*-1.15, hxx+hux*S*-0.4+hnx*S*-0.6, hyy+huy*S*-0.4+hny*S*-0.6);
                    CxDisc(g,c2,alpha4*0.3,hxx+hux*S*0.35+hnx*S*-0.36, hyy+huy*S*0.35+hny*S*-0.36,S*0.25); CxEllF(g,c2,alpha4,hxx+hux*S*0.35+hnx*S*-0.36, hyy+huy*S*0.35+hny*S*-0.36, Math.Atan2(huy,hux)-0.35, S*0.24, S*0.09);
                    CxEllF(g,Color.FromArgb(12,10,24),alpha4,hxx+hux*S*0.35+hnx*S*-0.36, hyy+huy*S*0.35+hny*S*-0.36, Math.Atan2(huy,hux)-0.35, S*0.04, S*0.08);
                    CxDisc(g,Color.White,alpha4,hxx+hux*S*0.42+hnx*S*-0.38, hyy+huy*S*0.42+hny*S*-0.38,S*0.035+0.15);
                    CxNeon(g,Color.FromArgb(244,63,94),alpha4,0.65, hxx+hux*S*0.6+hnx*S*-0.3, hyy+huy*S*0.6+hny*S*-0.3, hxx+hux*S*0.1+hnx*S*-0.62, hyy+huy*S*0.1+hny*S*-0.62); CxNeon(g,Color.FromArgb(244,63,94),alpha4,0.65, hxx+hux*S*0.1+hnx*S*-0.62, hyy+huy*S*0.1+hny*S*-0.62, hxx+hux*S*-0.25+hnx*S*-0.48, hyy+huy*S*-0.25+hny*S*-0.48);
                    CxNeon(g,Color.FromArgb(244,63,94),alpha4*0.8,0.5, hxx+hux*S*0.15+hnx*S*-0.2, hyy+huy*S*0.15+hny*S*-0.2, hxx+hux*S*-0.3+hnx*S*-0.3, hyy+huy*S*-0.3+hny*S*-0.3);
                    CxSeg(g,Color.White, alpha4*0.5,0.42, hxx+hux*S*1.3+hnx*S*-0.12, hyy+huy*S*1.3+hny*S*-0.12, hxx+hux*S*1.0+hnx*S*-0.9, hyy+huy*S*1.0+hny*S*-0.9);
                    CxSeg(g,Color.White, alpha4*0.5,0.42, hxx+hux*S*1.3+hnx*S*-0.12, hyy+huy*S*1.3+hny*S*-0.12, hxx+hux*S*0.88+hnx*S*-1.1, hyy+huy*S*0.88+hny*S*-1.1);
                    CxSeg(g,Color.White, alpha4*0.5,0.42, hxx+hux*S*1.3+hnx*S*-0.12, hyy+huy*S*1.3+hny*S*-0.12, hxx+hux*S*0.76+hnx*S*-1.3, hyy+huy*S*0.76+hny*S*-1.3);
                    // dark nose with white shine, pulsing gem behind the head
                    CxDisc(g,Color.FromArgb(12,10,24),alpha4,hxx+hux*S*1.68,hyy+huy*S*1.68,S*0.13); CxDisc(g,Color.White,alpha4*0.6,hxx+hux*S*1.7+hnx*S*0.04,hyy+huy*S*1.7+hny*S*0.04,S*0.04);
                    // A c2 neon polygon sits 0.1 S behind the head point and turns with the
                    // heading. The disc over it cycles its opacity between 0 and alpha4 about
                    // every 1047 ms (clock × 0.006).
                    CxNeonPoly(g,c2,alpha4,0.65,hxx+hux*S*-0.1,hyy+huy*S*-0.1,4,S*0.14,Math.Atan2(huy,hux));
                    CxDisc(g,c2,alpha4*(0.5+0.5*Math.Sin(clock*0.006)),hxx+hux*S*-0.1,hyy+huy*S*-0.1,S*0.3);
                    break; }
                // koi: tapering body stream with fins and sparkles, ripples once it has travelled, fish head at the front
                case "ckoi": {
                    // Uses the same arc, width and heading setup as the kitsune case, so both
                    // shapes scale identically with Width.
                    double arc=trArc[i-1], width=(Settings.Width*0.45+5)*1.55;
                    double dx=x2 - history[Math.Min(history.Count-1,i+4)].P.X, dy=y2 - history[Math.Min(history.Count-1,i+4)].P.Y;
                    double len=Math.Sqrt(dx*dx+dy*dy); if (len<1.5){dx=x2-x1;dy=y2-y1;len=Math.Sqrt(dx*dx+dy*dy);} len+=1e-3;
                    double ux=dx/len, uy=dy/len, nx=-uy, ny=ux, L=1-o;
                    // C is the body length in arc units, 4.4 × width, about 64.8 for width 14.7.
                    // The body is drawn for arc between 0.25 × width and C, and ripples take over
                    // from C on.
                    double C=width*4.4;
                    if (arc>width*0.25 && arc<C) { double lp=arc/C;
                        // ty is the body half-thickness along lp = arc / C. It is about 0.50 ×
                        // width at lp 0, reaches its maximum of 0.85 × width near lp 0.42, and
                        // shrinks to about 0.10 × width near the tail end. Max(0, …) matters
                        // because 3.1416 is slightly more than π, so near lp 1 the sine can dip
                        // below zero, and Pow of a negative base with exponent 0.75 returns NaN.
                        double ty=width*(0.12+0.88*Math.Pow(Math.Max(0,Math.Sin(3.1416*(0.14+0.86*lp))),0.75))*0.85;
                        // Body opacity is 30% stronger than the trail's o and capped at 1.
                        double alpha2=Math.Min(1,o*1.3);
                        // body stream
                        CxSeg(g,c1,alpha2*0.14,ty*2.8,x1,y1,x2,y2);
                        // With the line above, this draws a wide faint c1 halo and then the
                        // darkened body fill at 1.9 × ty.
                        CxSeg(g,Mix(c1,Color.FromArgb(12,10,24),0.6),alpha2*0.9,ty*1.9,x1,y1,x2,y2);
                        // scattered colored patches
                        if (Hh(Math.Floor(prev.N/3.0),7)>0.45) CxSeg(g,c2,alpha2*0.6,ty*1.2, x1+nx*ty*(Hh(Math.Floor(prev.N/3.0),9)-0.5)*0.8, y1+ny*ty*(Hh(Math.Floor(prev.N/3.0),9)-0.5)*0.8, x2+nx*ty*(Hh(Math.Floor(prev.N/3.0),9)-0.5)*0.8, y2+ny*ty*(Hh(Math.Floor(prev.N/3.0),9)-0.5)*0.8);
                        // neon edge lines
                        CxNeon(g,c1,alpha2,0.85,x1+nx*ty*0.95,y1+ny*ty*0.95,x2+nx*ty*0.95,y2+ny*ty*0.95);
                        // With the line above, two neon edge lines at ±0.95 ty bracket the body.
                        CxNeon(g,c1,alpha2,0.85,x1-nx*ty*0.95,y1-ny*ty*0.95,x2-nx*ty*0.95,y2-ny*ty*0.95);
                        // A faint white highlight runs at +0.4 ty, and the next line lays a c2
                        // spine along the centre.
                        CxSeg(g,Color.White,alpha2*0.3,0.42,x1+nx*ty*0.4,y1+ny*ty*0.4,x2+nx*ty*0.4,y2+ny*ty*0.4);
                        CxSeg(g,c2,alpha2*0.5,width*0.12,x1,y1,x2,y2);
                        // scale arcs across the body
                        if (prev.N%2==0) { double nrm=Math.Atan2(uy,ux); for (int n=-1;n<=1;n++) { double cx2=x2+nx*ty*0.55*n, cy2=y2+ny*ty*0.55*n;
                            CxCurve(g,Mix(c1,Color.White,0.35),alpha2*0.55,0.42,6,false,u=>cx2+Math.Cos(nrm+1.5708+u*3.1416)*ty*0.3,u=>cy2+Math.Sin(nrm+1.5708+u*3.1416)*ty*0.3); } }
                        // Every fifth point gets a twinkling white four-point star at a sideways
                        // offset set by sin(N × 2.3).
                        if (prev.N%5==0) CxStar4(g,Color.White,alpha2*(0.5+0.5*Math.Sin(clock*0.02+prev.N)),x2+nx*ty*Math.Sin(prev.N*2.3)*0.7,y2+ny*ty*Math.Sin(prev.N*2.3)*0.7,1.7,0.785);
                        // the fan: spreads where the body reaches its fin point
                        double trail=trArc[i];
                        // Fins spread only on the segment where trArc crosses 0.62 × C, with
                        // prev's arc at or below that value and pt's above it. Each side gets four
                        // rays fanning back from the body edge at ±ty.
                        double from=C*0.62;
                        // splay oscillates between 0.2 and 1, and the two sides are 2 rad apart in
                        // phase.
                        if (trail>from && arc<=from) { for (int side=-1;side<=1;side+=2) { double splay=0.6+0.4*Math.Sin(clock*0.008+side);
                            // Ray n leaves the reverse heading at 0.5 + n × 0.3 × splay rad toward
                            // its side, and each ray is 12% of width shorter than the last.
                            for (int n=0;n<4;n++) { double a=0.5+n*0.3*splay, px=-ux*Math.Cos(a)+nx*side*Math.Sin(a), py=-uy*Math.Cos(a)+ny*side*Math.Sin(a), len2=width*(1-n*0.12);
                                // Each ray is a broad faint stroke under a thin bright one.
                                CxSeg(g,c2,alpha2*0.25,width*0.25,x2+nx*ty*side,y2+ny*ty*side,x2+nx*ty*side+px*len2,y2+ny*ty*side+py*len2);
                                CxSeg(g,c2,alpha2*0.8,0.5,x2+nx*ty*side,y2+ny*ty*side,x2+nx*ty*side+px*len2,y2+ny*ty*side+py*len2);} }}
                    }
                    // gentle wavy ripples once the trail reaches past the body
                    if (arc>=C){
                        // beat grows from 0 as arc passes C and caps at 1.2 once arc - C reaches
                        // 8.4 × width. cover fades the ripples in over the first 0.8 × width.
                        double beat=Math.Min(1.2,(arc-C)/(width*7.0)), cover=Math.Min(1,(arc-C)/(width*0.8));
                        for (int n=0;n<3;n++) {
                            // Three strands at n - 1 = -1, 0 and +1 are spaced by width × (0.2 +
                            // 1.1 × beat) and sway by up to 0.6 × width × beat. a serves prev's
                            // end and aPrev serves pt's end, each phased by that point's own N.
                            double a=(n-1)*width*(0.2+1.1*beat)+Math.Sin(prev.N*0.3-clock*0.007+n)*width*0.6*beat;
                            double aPrev=(n-1)*width*(0.2+1.1*beat)+Math.Sin(pt.N*0.3-clock*0.007+n)*width*0.6*beat;
                            // Stroke height hh rises from 0.28 × width at beat 0 to about 0.56 ×
                            // width at beat 1.2.
                            double hh=width*(0.28+0.5*beat)*(1-beat*0.3);
                            double xa=x1+nx*aPrev, yaa=y1+ny*aPrev, xb=x2+nx*a, yb=y2+ny*a;
                            // Ripple colour moves from c1 to c2 as beat reaches 1.
                            Color ncw=Mix(c1,c2,Math.Min(1,beat));
                            // A wide faint stroke lies under a thin bright one, both scaled by
                            // cover.
                            CxSeg(g,ncw,o*cover*0.1,hh*1.6,xa,yaa,xb,yb);
                            CxSeg(g,ncw,o*cover*0.85,0.65,xa,yaa,xb,yb);
                            // On even N, a pair of short chevron strokes points back from the prev
                            // end.
                            if (prev.N%2==0) { CxSeg(g,Mix(ncw,Color.White,0.3),o*cover*0.4,0.42,xb,yb,xb-ux*hh*0.5+nx*hh*0.6,yb-uy*hh*0.5+ny*hh*0.6);
                                CxSeg(g,Mix(ncw,Color.White,0.3),o*cover*0.4,0.42,xb,yb,xb-ux*hh*0.5-nx*hh*0.6,yb-uy*hh*0.5-ny*hh*0.6); }
                        }
                        // rising bubble rings
                        if (prev.N%6==0) { double rise=L;
                            // Bubble rings appear on every sixth point. Each is placed sideways by
                            // sin(N × 1.9), drifts with clock, and moves toward smaller y by up to
                            // 2.2 × width as L rises. The radius grows from 0.15 × width with L.
                            CxRing(g,Color.White,o*0.6,0.5,x2+nx*Math.Sin(prev.N*1.9)*width*1.5+Math.Sin(clock*0.005+prev.N)*width*0.3,y2+ny*Math.Sin(prev.N*1.9)*width*1.5-rise*width*2.2,(0.5+rise*0.8)*width*0.3); }
                        // Every eleventh point adds a faint c2 ellipse aligned with the heading
                        // that widens as the segment fades.
                        if (prev.N%11==0) CxEllS(g,c2,o*0.4,0.55,x2,y2,Math.Atan2(uy,ux),width*(0.6+L*2.2),width*(0.3+L*1.0));
                    }
                    // As with the kitsune, the head is drawn only with the front segment unless
                    // noHead is set.
                    if (i!=1||noHead) break;
                    // koi head: fanned side fins, whiskers, outlined body, fin flashes and ringed eyes
                    var oh2=history[0].P;double ex=oh2.X,ey=oh2.Y;
                    // The heading runs from history[7], clamped for short lists, to the front
                    // point, and falls back to the front segment when the span is under 2.
                    double hdx=ex - history[Math.Min(history.Count-1,7)].P.X, hdy=ey - history[Math.Min(history.Count-1,7)].P.Y;
                    double hlen=Math.Sqrt(hdx*hdx+hdy*hdy); if (hlen<2){hdx=x2-x1;hdy=y2-y1;hlen=Math.Sqrt(hdx*hdx+hdy*hdy);} hlen+=1e-3;
                    double hux=hdx/hlen, huy=hdy/hlen, hnx=-huy, hny=hux;
                    // amp cycles from 0 to 1 about every 838 ms (clock × 0.0075) and drives the
                    // fin breathing.
                    double S=(Settings.Width*0.45+5)*1.55, amp=0.5+0.5*Math.Sin(clock*0.0075);
                    var oh3=history[0].P;double hxx=oh3.X,hyy=oh3.Y;
                    double alpha4=Math.Min(1,o*1.5);
                    // Handles side +1 and then side -1, drawing fin rays, a gill curve and a
                    // whisker for each.
                    for (int side=1;side>=-1;side-=2) {
                        // 5 fin rays per side, breathing with the pulse
                        for (int n=0;n<5;n++) { double a=0.55+n*(0.22+0.14*amp);
                            // Ray n leaves the reverse heading at a = 0.55 + n × (0.22 + 0.14 ×
                            // amp) rad toward this side, so the fan opens wider as amp rises.
                            double fx=-hux*Math.Cos(a)+hnx*side*Math.Sin(a), fy=-huy*Math.Cos(a)+hny*side*Math.Sin(a);
                            // Rays shorten by 0.12 S per index and stretch by up to 15% with amp.
                            double fl=S*(1.7-n*0.12)*(0.85+0.15*amp);
                            // All rays on a side root at one point 0.75 S behind the head and 0.48
                            // S to the side.
                            double bx=hxx+hux*S*-0.75+hnx*S*(side*0.48), by=hyy+huy*S*-0.75+hny*S*(side*0.48);
                            // A faint filled wedge spans the ray and a copy 0.25 rad further
                            // round, then come the ray line and a dot at its tip.
                            CxTri(g,c2,alpha4*0.12,bx,by,bx+fx*fl,by+fy*fl,bx+(-hux*Math.Cos(a+0.25)+hnx*side*Math.Sin(a+0.25))*fl*0.95,by+(-huy*Math.Cos(a+0.25)+hny*side*Math.Sin(a+0.25))*fl*0.95);
                            CxSeg(g,c2,alpha4*0.85,0.55,bx,by,bx+fx*fl,by+fy*fl);
                            CxDisc(g,c2,alpha4*0.7,bx+fx*fl,by+fy*fl,0.6); }
                        // The gill curve bows forward by up to 0.12 S while moving from 0.5 S to
                        // 0.2 S off the centreline.
                        CxCurve(g,Mix(c1,Color.White,0.4),alpha4*0.7,0.65,8,false,u=>hxx+hux*S*(-0.35+Math.Sin(u*3.1416)*0.12)+hnx*S*(side*(0.5-u*0.3)),u=>hyy+huy*S*(-0.35+Math.Sin(u*3.1416)*0.12)+hny*S*(side*(0.5-u*0.3)));
                        // wavy whisker
                        CxCurve(g,c2,alpha4*0.85,0.55,12,false,u=>hxx+hux*S*(0.85-u*2.6)+hnx*S*(side*(0.2+u*0.6+Math.Sin(u*5-clock*0.01)*0.22*u)),u=>hyy+huy*S*(0.85-u*2.6)+hny*S*(side*(0.2+u*0.6+Math.Sin(u*5-clock*0.01)*0.22*u)));
                        // With the line above, the whisker runs from 0.85 S ahead of the head to
                        // 1.75 S behind it, widening outward and waving more toward its free end.
                        // This disc marks its root.
                        CxDisc(g,c2,alpha4*0.8,hxx+hux*S*0.85+hnx*S*(side*0.2),hyy+huy*S*0.85+hny*S*(side*0.2),0.5);
                    }
                    // body outline: filled fan of triangles with a neon rim
                    double[] bu={1,0.75,0.35,-0.2,-0.6,-0.6,-0.2,0.35,0.75,1}, bv={0,0.32,0.56,0.62,0.6,-0.6,-0.62,-0.56,-0.32,0};
                    // bu and bv list ten rim points in the (u, v) frame, starting and ending at
                    // the snout (1, 0). Nine triangles fan from the head point over consecutive
                    // pairs, so the arrays must keep equal length and the loop bound must stay one
                    // less than that length.
                    for (int n=0;n<9;n++) CxTri(g,Mix(c1,Color.FromArgb(12,10,24),0.6),alpha4*0.9,hxx,hyy,hxx+hux*S*bu[n]+hnx*S*bv[n],hyy+huy*S*bu[n]+hny*S*bv[n],hxx+hux*S*bu[n+1]+hnx*S*bv[n+1],hyy+huy*S*bu[n+1]+hny*S*bv[n+1]);
                    // The neon rim runs along the same nine edges, including the flat tail edge
                    // between (-0.6, ±0.6).
                    for (int n=0;n<9;n++) CxNeon(g,c1,alpha4,1.1,hxx+hux*S*bu[n]+hnx*S*bv[n],hyy+huy*S*bu[n]+hny*S*bv[n],hxx+hux*S*bu[n+1]+hnx*S*bv[n+1],hyy+huy*S*bu[n+1]+hny*S*bv[n+1]);
                    // colored flashes on the back
                    CxTri(g,c2,alpha4*0.5,hxx+hux*S*0.1+hnx*S*0,hyy+huy*S*0.1+hny*S*0,hxx+hux*S*-0.5+hnx*S*0.45,hyy+huy*S*-0.5+hny*S*0.45,hxx+hux*S*-0.5+hnx*S*-0.1,hyy+huy*S*-0.5+hny*S*-0.1);
                    // With the line above, two translucent c2 triangles share a vertex 0.1 S ahead
                    // of the head and fan back over the upper body.
                    CxTri(g,c2,alpha4*0.5,hxx+hux*S*0.1+hnx*S*0,hyy+huy*S*0.1+hny*S*0,hxx+hux*S*-0.6+hnx*S*-0.4,hyy+huy*S*-0.6+hny*S*-0.4,hxx+hux*S*-0.3+hnx*S*0.1,hyy+huy*S*-0.3+hny*S*0.1);
                    // ringed eyes with a white shine
                    for (int side=1;side>=-1;side-=2) { double ex3=hxx+hux*S*0.3+hnx*S*(side*0.42), ey3=hyy+huy*S*0.3+hny*S*(side*0.42);
                        // Each eye gets a soft white glow, then a dark iris, a c2 ring just
                        // outside it, and a shine nudged forward and outward.
                        CxDisc(g,Color.White,alpha4*0.25,ex3,ey3,S*0.2);
                        CxDisc(g,Color.FromArgb(12,10,24),alpha4,ex3,ey3,S*0.12);
                        CxRing(g,c2,alpha4,0.5,ex3,ey3,S*0.13);
                        CxDisc(g,Color.White,alpha4,hxx+hux*S*0.33+hnx*S*(side*0.45),hyy+huy*S*0.33+hny*S*(side*0.45),S*0.04+0.15); }
                    // mouth
                    CxSeg(g,Color.FromArgb(12,10,24),alpha4,0.7,hxx+hux*S*0.9+hnx*S*0.18,hyy+huy*S*0.9+hny*S*0.18,hxx+hux*S*0.9+hnx*S*-0.18,hyy+huy*S*0.9+hny*S*-0.18);
                    // pulsing halo around the head
                    CxEllS(g,c2,alpha4*(0.5+0.5*Math.Sin(clock*0.004)),0.55,hxx+hux*S*-0.2+hnx*S*0,hyy+huy*S*-0.2+hny*S*0,Math.Atan2(huy,hux),S*1.8,S*1.1);
                    // Ends the koi case. The pulsing halo above cycles about every 1571 ms (clock
                    // × 0.004).
                    break; }
                }
            }
        }
    }
}
