/*
 * Draws the line-style cursor trails, and the serpent and naga variants, from a list of
 * timestamped points. Each pair of neighbouring entries is faded by age and filtered by a per-kind
 * pattern on the point counter `N`. The pair is then drawn as a glow and coloured segment, or as a
 * decorated body for the three serpent kinds. On the first pass through the loop, the `headPass`
 * flag decides whether an arrow-shaped head is drawn at the last entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Diagnostics;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        private void DrawTrailList_27(Graphics g, List<PointAge> history)
        {
            double step = TrailBack(Settings.Shape);
            string kind = Settings.Trail;
            // Particle kinds and `"none"` are drawn elsewhere, and at least two points are needed
            // to form a segment.
            if (kind == "none" || IsParticleTrail(kind) || history.Count < 2) return;

            // Point `Time` values are `Stopwatch` ticks, so ages are measured against this tick
            // stamp; `trailNow` drives the animation phases only.
            long stamp = Stopwatch.GetTimestamp();
            double trailNow = (DateTime.UtcNow - born).TotalMilliseconds;
            // Lifetime grows 14 ms per length unit; for example, Length 10 with a multiplier of 1
            // gives 260 ms.
            double life = (120.0 + Settings.Length * 14.0) * TrailMul(kind);
            double maxOpacity = Settings.TrailOpacity / 100.0;
            double glow = Settings.Glow / 100.0;
            float hue = Settings.TrailColor.GetHue();
            double easedSpeed = Settings.EffSpeed();
            Color ca = CycCol(Settings.TrailColor, trailNow);
            Color cb = CycCol(Settings.TrailColor2, trailNow);
            double rainbowHue = Settings.ColorSpeed / 100.0;
            // The loop walks pairs from the end of the list back to index 1, with `a` at `i` and
            // `b` just before it, so the first pass handles the last pair.
            for (int i = history.Count - 1; i > 0; i--)
        {
            PointAge a = history[i], b = history[i - 1];
            // With a 260 ms life, a point 130 ms old gets fade 0.5, so width is halved (never
            // below 0.6) and opacity is 0.6 of the maximum.
            double ageMs = (stamp - b.Time) * 1000.0 / Stopwatch.Frequency;
            double fade = 1.0 - ageMs / life;
            if (fade <= 0) continue;
            // Pattern kinds drop segments by the counter: dash hides alternate runs of three, echo
            // keeps every 4th, beads every 2nd, footprints and stitch every 3rd, morse only
            // residues 3 and 5 of 6.
            if (kind == "dash" && (b.N / 3) % 2 == 1) continue;
            if (kind == "echo" && b.N % 4 != 0) continue;
            if (kind == "beads" && b.N % 2 != 0) continue;
            if (kind == "footprints" && b.N % 3 != 0) continue;
            if (kind == "stitch" && b.N % 3 != 0) continue;
            if (kind == "morse" && (b.N % 6 != 3 && b.N % 6 != 5)) continue;

            double w = Math.Max(0.6, Settings.Width * fade);
            double op = maxOpacity * Math.Min(1.0, fade * 1.2);
            double x1 = a.P.X, y1 = a.P.Y, x0 = b.P.X, y0 = b.P.Y;
            Color col = ca;
            // Rainbow hue advances with time at ColorSpeed/600 per millisecond and shifts 5 per
            // counter step; gradient blends toward the second colour as the segment ages.
            if (kind == "rainbow") col = Hsl(trailNow * rainbowHue / 6.0 + b.N * 5, 0.9, 0.62);
            else if (kind == "gradient") col = Mix(ca, cb, 1.0 - fade);
            // The glow pass is wider and fainter and is drawn first, so the main stroke lies on
            // top of it; it is skipped for comet and in low-detail mode.
            if (glow > 0 && kind != "comet" && !lowDetail) Seg(g, col, op * glow * 0.4, w * 2.8 + 2, x1, y1, x0, y0);
            // Segments within radius `hr` of `history[0]` are not drawn, and `hardG` ramps them in
            // over the next 12 px. `hk` projects the offset onto the down-right diagonal, so with
            // Size 20 the radius runs from 8 px up to 17 px. The tangent is taken four entries
            // back and falls back to the segment itself when shorter than 1.5 px. Two rails sit
            // ±0.8·cam off a centre line that is swayed by a sine of arc distance and time. Even
            // counters add a half-circle scale, and odd counters add a pulsing gold spike.
            if (kind == "jadeserpent") { double hdx = history[0].P.X - x0, hdy = history[0].P.Y - y0, hurt = Math.Sqrt(hdx * hdx + hdy * hdy) + 0.001; double hk = Math.Max(0, -(hdx + hdy) / hurt * 0.7071); double hr = Settings.Size * (0.3 + 0.45 * hk) + 2; if (hurt > hr) { double hardG = Math.Min(1, (hurt - hr) / 12.0); double nvx = x0 - history[Math.Min(history.Count-1, i+4)].P.X, nvy = y0 - history[Math.Min(history.Count-1, i+4)].P.Y; double hnl = Math.Sqrt(nvx * nvx + nvy * nvy); if (hnl < 1.5) { nvx = x0 - x1; nvy = y0 - y1; hnl = Math.Sqrt(nvx * nvx + nvy * nvy); } hnl += 0.001; double tx=nvx/hnl, ty=nvy/hnl, nx=-ty, ny=tx; double cam = (Settings.Width * 0.6 + 4.2) * (0.2 + 0.9 * op) * (0.35 + 0.65 * hardG) * 0.8; double off = cam * 2.2 * 0.5 * (1.0 - op * 0.35); double ph0 = Math.Sin(-(ArcD(history, i) * 0.22 / 6.0 + trailNow * 0.008)) * off, ph1 = Math.Sin(-(ArcD(history, i - 1) * 0.22 / 6.0 + trailNow * 0.008)) * off; double l0x = x1 + nx * ph0, l0y = y1 + ny * ph0, l1x = x0 + nx * ph1, l1y = y0 + ny * ph1, px = op * hardG; Color jade = Mix(cb, ca, op); CxNeon(g, jade, px, 1.1, l0x + nx * cam * 0.8, l0y + ny * cam * 0.8, l1x + nx * cam * 0.8, l1y + ny * cam * 0.8); CxNeon(g, jade, px, 1.1, l0x - nx * cam * 0.8, l0y - ny * cam * 0.8, l1x - nx * cam * 0.8, l1y - ny * cam * 0.8); if (b.N % 2 == 0) { double sAng0 = Math.Atan2(ty, tx); CxCurve(g, Mix(jade, Color.White, 0.3), px * 0.85, 0.7, 6, false, u => l1x + Math.Cos(sAng0 + 1.5708 + u * 3.1416) * cam * 0.7, u => l1y + Math.Sin(sAng0 + 1.5708 + u * 3.1416) * cam * 0.7); } if (b.N % 2 == 1) { double eb = (Math.Sin(b.N * 0.5 + trailNow * 0.01) * 0.5 + 1); CxNeon(g, Color.FromArgb(250, 204, 21), px * 0.8, 0.7, l1x + nx * cam * 0.8, l1y + ny * cam * 0.8, l1x + nx * cam * (1.4 + eb) - tx * cam * 0.8, l1y + ny * cam * (1.4 + eb) - ty * cam * 0.8); } if (b.N % 8 == 4) {
                // Every 8th counter (residue 4) adds a small spiral out to 5 px, and residue 2 of
                // 4 adds a gold dot.
                double btx = l1x + nx * cam * 3.0, bty = l1y + ny * cam * 3.0; CxCurve(g, Color.FromArgb(167, 243, 208), px * 0.6, 0.7, 14, false, u => btx + Math.Cos(u * 9.0 + b.N) * u * 5.0, u => bty + Math.Sin(u * 9.0 + b.N) * u * 5.0); } if (b.N % 4 == 2) CxDisc(g, Color.FromArgb(250, 204, 21), px * 0.8, l1x, l1y, cam * 0.15 + 0.3); } }
            // Moon variant, using the same body math with a slightly narrower body and a longer
            // sway wavelength. Every 6th counter draws a faint disc that sinks up to 6 px and
            // grows up to double size as the segment fades.
            if (kind == "moonserpent"){ double hdx=history[0].P.X-x0, hdy=history[0].P.Y-y0, hurt=Math.Sqrt(hdx*hdx+hdy*hdy)+0.001; double hk=Math.Max(0,-(hdx+hdy)/hurt*0.7071); double hr=Settings.Size*(0.3+0.45*hk)+2; if(hurt>hr){double hardG=Math.Min(1,(hurt-hr)/12.0); double tx=x0-history[Math.Min(history.Count-1,i+4)].P.X, ty=y0-history[Math.Min(history.Count-1,i+4)].P.Y, tl=Math.Sqrt(tx*tx+ty*ty); if(tl<1.5){tx=x0-x1;ty=y0-y1;tl=Math.Sqrt(tx*tx+ty*ty);} tl+=0.001; double dx=tx/tl,dy=ty/tl,nx=-dy,ny=dx; double cam=(Settings.Width*0.6+4.2)*(0.2+0.9*op)*(0.35+0.65*hardG)*0.75; double off=cam*2.4*0.5*(1.0-op*0.35); double ph0=Math.Sin(-(ArcD(history,i)*0.2/6.0+trailNow*0.008))*off; double ph1=Math.Sin(-(ArcD(history,i-1)*0.2/6.0+trailNow*0.008))*off; double l0x=x1+nx*ph0,l0y=y1+ny*ph0,l1x=x0+nx*ph1,l1y=y0+ny*ph1; double px=op*hardG; Color moon=Mix(cb,ca,op); CxNeon(g,moon,px,1.1,l0x+nx*cam*0.8,l0y+ny*cam*0.8,l1x+nx*cam*0.8,l1y+ny*cam*0.8); CxNeon(g,moon,px,1.1,l0x-nx*cam*0.8,l0y-ny*cam*0.8,l1x-nx*cam*0.8,l1y-ny*cam*0.8); if(b.N%2==0){ double z=Math.Atan2(dy,dx); CxCurve(g,Mix(moon,Color.White,0.3),px*0.85,0.7,6,false,u=>l1x+Math.Cos(z+1.5708+u*3.1416)*cam*0.7,u=>l1y+Math.Sin(z+1.5708+u*3.1416)*cam*0.7); } if(b.N%2==1){double eb=(Math.Sin(b.N*0.5+trailNow*0.01)*0.5+1);CxNeon(g,Color.FromArgb(224,231,255),px*0.8,0.7,l1x+nx*cam*0.8,l1y+ny*cam*0.8,l1x+nx*cam*(1.4+eb)-dx*cam*0.8,l1y+ny*cam*(1.4+eb)-dy*cam*0.8);} if(b.N%6==0) CxDisc(g,Color.FromArgb(165,180,252),px*0.1,l1x,l1y+(1.0-op)*6.0,(4+Settings.Width*0.5)*(1+(1.0-op)));}}
            // Ember variant, with a wider body and a shorter sway wavelength. Every 6th counter
            // draws a flickering flame whose height grows as opacity falls. The flame is drawn as
            // a faint fill, then wide red, orange and thin outlines, then a pale core scaled to
            // 45% toward its base point.
            if (kind == "embernaga"){ double hdx=history[0].P.X-x0, hdy=history[0].P.Y-y0, hurt=Math.Sqrt(hdx*hdx+hdy*hdy)+0.001; double hk=Math.Max(0,-(hdx+hdy)/hurt*0.7071); double hr=Settings.Size*(0.3+0.45*hk)+2; if(hurt>hr){double hardG=Math.Min(1,(hurt-hr)/12.0); double tx=x0-history[Math.Min(history.Count-1,i+4)].P.X, ty=y0-history[Math.Min(history.Count-1,i+4)].P.Y, tl=Math.Sqrt(tx*tx+ty*ty); if(tl<1.5){tx=x0-x1;ty=y0-y1;tl=Math.Sqrt(tx*tx+ty*ty);} tl+=0.001; double dx=tx/tl,dy=ty/tl,nx=-dy,ny=dx; double cam=(Settings.Width*0.6+4.2)*(0.2+0.9*op)*(0.35+0.65*hardG)*0.85; double off=cam*2.0*0.5*(1.0-op*0.35); double ph0=Math.Sin(-(ArcD(history,i)*0.24/6.0+trailNow*0.008))*off; double ph1=Math.Sin(-(ArcD(history,i-1)*0.24/6.0+trailNow*0.008))*off; double l0x=x1+nx*ph0,l0y=y1+ny*ph0,l1x=x0+nx*ph1,l1y=y0+ny*ph1; double px=op*hardG; Color ember=Mix(cb,ca,op); CxNeon(g,ember,px,1.1,l0x+nx*cam*0.8,l0y+ny*cam*0.8,l1x+nx*cam*0.8,l1y+ny*cam*0.8); CxNeon(g,ember,px,1.1,l0x-nx*cam*0.8,l0y-ny*cam*0.8,l1x-nx*cam*0.8,l1y-ny*cam*0.8); if(b.N%2==0){ double z=Math.Atan2(dy,dx); CxCurve(g,Mix(ember,Color.White,0.3),px*0.85,0.7,6,false,u=>l1x+Math.Cos(z+1.5708+u*3.1416)*cam*0.7,u=>l1y+Math.Sin(z+1.5708+u*3.1416)*cam*0.7); } if(b.N%2==1){double eb=(Math.Sin(b.N*0.5+trailNow*0.01)*0.5+1);CxNeon(g,Color.FromArgb(254,215,170),px*0.8,0.7,l1x+nx*cam*0.8,l1y+ny*cam*0.8,l1x+nx*cam*(1.4+eb)-dx*cam*0.8,l1y+ny*cam*(1.4+eb)-dy*cam*0.8);} if(b.N%6==0){ double fh=(5+Settings.Width*0.5)*(0.5+(1.0-op)*1.4)*(0.85+0.15*Math.Sin(trailNow*0.02+b.N)); double fx=l1x+nx*cam*0.9+Math.Sin(b.N*1.7+trailNow*0.01)*2.0,fy=l1y+ny*cam*0.9; double wv=Math.Sin(trailNow*0.02+b.N); CxFCurve(g,Color.FromArgb(255,70,30),px*0.16,20,u=>fx+fh*0.36*Math.Sin(u*6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),1.4)+fh*0.08*wv*(1+Math.Cos(u*6.2832))/2,u=>fy-fh*1.4*(1+Math.Cos(u*6.2832))/2); CxCurve(g,Color.FromArgb(255,70,30),px*0.3,2.4,20,true,u=>fx+fh*0.36*Math.Sin(u*6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),1.4)+fh*0.08*wv*(1+Math.Cos(u*6.2832))/2,u=>fy-fh*1.4*(1+Math.Cos(u*6.2832))/2); CxCurve(g,Color.FromArgb(255,170,40),px*0.95,0.7,20,true,u=>fx+fh*0.36*Math.Sin(u*6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),1.4)+fh*0.08*wv*(1+Math.Cos(u*6.2832))/2,u=>fy-fh*1.4*(1+Math.Cos(u*6.2832))/2); CxCurve(g,Color.FromArgb(255,244,190),px*0.8,0.55,14,true,u=>fx+(fx+fh*0.36*Math.Sin(u*6.2832)*Math.Pow(Math.Max(0,Math.Sin(u*3.1416)),1.4)+fh*0.08*wv*(1+Math.Cos(u*6.2832))/2-fx)*0.45,u=>fy+(fy-fh*1.4*(1+Math.Cos(u*6.2832))/2-fy)*0.45);} }}
            // The head is drawn once, on the first pass, only when `headPass` is false; fading or
            // filtering of that first pair skips it too. Its tip sits at the last point and its
            // barbs extend away from the body. Brightness is min(1, 3·op), so it stays full until
            // op falls below 1/3. The ember head omits the 0.9 scale and is slightly larger.
            if (i == history.Count - 1 && !headPass){ double tx=x0-x1,ty=y0-y1,tl=Math.Sqrt(tx*tx+ty*ty)+0.001,dx=tx/tl,dy=ty/tl; if(kind=="jadeserpent"){ double he=(Settings.Width*0.5+4)*0.9, h0=Math.Min(1,op*3.0); double hbx=x1-dx*he*0.6,hby=y1-dy*he*0.6; CxNeonTri(g,cb,h0,0.95,x1,y1,hbx-dx*he*1.2-dy*he*1.1,hby-dy*he*1.2+dx*he*1.1,hbx-dx*he*0.4,hby-dy*he*0.4); CxNeonTri(g,cb,h0,0.95,x1,y1,hbx-dx*he*1.2+dy*he*1.1,hby-dy*he*1.2-dx*he*1.1,hbx-dx*he*0.4,hby-dy*he*0.4); CxTri(g,cb,h0*0.2,x1,y1,hbx-dx*he*1.2-dy*he*1.1,hby-dy*he*1.2+dx*he*1.1,hbx-dx*he*1.2+dy*he*1.1,hby-dy*he*1.2-dx*he*1.1);} if(kind=="moonserpent"){ double he=(Settings.Width*0.5+4)*0.9, h0=Math.Min(1,op*3.0); double hbx=x1-dx*he*0.6,hby=y1-dy*he*0.6; CxNeonTri(g,cb,h0,0.95,x1,y1,hbx-dx*he*1.2-dy*he*1.1,hby-dy*he*1.2+dx*he*1.1,hbx-dx*he*0.4,hby-dy*he*0.4); CxNeonTri(g,cb,h0,0.95,x1,y1,hbx-dx*he*1.2+dy*he*1.1,hby-dy*he*1.2-dx*he*1.1,hbx-dx*he*0.4,hby-dy*he*0.4); CxTri(g,cb,h0*0.2,x1,y1,hbx-dx*he*1.2-dy*he*1.1,hby-dy*he*1.2+dx*he*1.1,hbx-dx*he*1.2+dy*he*1.1,hby-dy*he*1.2-dx*he*1.1);} if(kind=="embernaga"){ double r=(Settings.Width*0.5+4), tj=Math.Min(1,op*3.0); double tbx=x1-dx*r*0.6,tby=y1-dy*r*0.6; CxNeonTri(g,cb,tj,0.95,x1,y1,tbx-dx*r*1.2-dy*r*1.1,tby-dy*r*1.2+dx*r*1.1,tbx-dx*r*0.4,tby-dy*r*0.4); CxNeonTri(g,cb,tj,0.95,x1,y1,tbx-dx*r*1.2+dy*r*1.1,tby-dy*r*1.2-dx*r*1.1,tbx-dx*r*0.4,tby-dy*r*0.4); CxTri(g,cb,tj*0.2,x1,y1,tbx-dx*r*1.2-dy*r*1.1,tby-dy*r*1.2+dx*r*1.1,tbx-dx*r*1.2+dy*r*1.1,tby-dy*r*1.2-dx*r*1.1);} } }
        }
    }
}
