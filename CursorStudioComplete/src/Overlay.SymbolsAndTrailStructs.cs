/*
 * Draws small vector symbols, writes diagnostic log lines and defines the compact data types the
 * overlay form keeps for trail points, ripples and arm animation. DrawSpecial looks up a shape by
 * its string name and draws it centred on (x, y), scaled to the size s, filling solid parts with
 * the brush and stroking outlines with the pen. Log sends each message to the TestLog hook when
 * one is set and otherwise appends it to a file. PointAge records when and in what order each
 * point was created, using a counter shared by all instances.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace CursorStudioComplete {
    internal sealed partial class Overlay : Form {
        /// <summary>
        /// Every coordinate is x or y plus a fraction of s, so a symbol scales with s and stays
        /// centred on (x, y), mostly within about half of s in each direction. With s = 40, for
        /// example, the bolt's top point sits at y - 20 and its bottom at y + 20.
        /// </summary>
        private static void DrawSpecial(Graphics g, Brush b, Pen p, float x, float y, float s, string type) {
            // u is one twenty-fourth of s, so with s = 24 each u is one pixel. The bolt tip and
            // every spiral control point are built from multiples of u; the spiral's furthest
            // point, 11u below the centre, stays near 0.46 of s.
            float u = s / 24f;
            // Names are compared exactly, so case matters. "cloud" and "rain" share one branch,
            // with rain adding three slanted strokes under the cloud. Any name not matched,
            // including null, falls through to an eight-ray star whose rays run from 0.18 s to 0.5
            // s out from the centre. Shapes built from a GraphicsPath are created in a using
            // block, so each path is disposed once it is drawn.
            if (type == "bolt") { Polygon(g, b, new PointF(x+u,y-s/2), new PointF(x-s*.34f,y), new PointF(x-s*.04f,y), new PointF(x-s*.12f,y+s/2), new PointF(x+s*.36f,y-s*.12f), new PointF(x+s*.06f,y-s*.12f)); }
            else if (type == "flame") { Polygon(g, b, new PointF(x,y-s/2), new PointF(x+s*.32f,y-s*.1f), new PointF(x+s*.24f,y+s*.32f), new PointF(x,y+s/2), new PointF(x-s*.28f,y+s*.27f), new PointF(x-s*.25f,y-s*.05f), new PointF(x-s*.08f,y+s*.12f)); }
            else if (type == "droplet") { using (GraphicsPath path = new GraphicsPath()) { path.AddBezier(x,y-s/2,x+s*.12f,y-s*.24f,x+s*.48f,y+s*.08f,x+s*.42f,y+s*.25f); path.AddArc(x-s*.42f,y-s*.2f,s*.84f,s*.84f,0,180); path.CloseFigure(); g.FillPath(b,path); } }
            else if (type == "leaf") { using (GraphicsPath path = new GraphicsPath()) { path.AddBezier(x-s*.42f,y+s*.36f,x-s*.5f,y-s*.2f,x+s*.05f,y-s*.55f,x+s*.42f,y-s*.4f); path.AddBezier(x+s*.42f,y-s*.4f,x+s*.52f,y,x+s*.08f,y+s*.48f,x-s*.42f,y+s*.36f); g.DrawPath(p,path); } g.DrawLine(p,x-s*.34f,y+s*.3f,x+s*.33f,y-s*.34f); }
            else if (type == "spiral") { using (GraphicsPath path = new GraphicsPath()) { path.AddBezier(new PointF(x,y),new PointF(x+u,y-2*u),new PointF(x+3*u,y-u),new PointF(x+3*u,y+u)); path.AddBezier(new PointF(x+3*u,y+u),new PointF(x+3*u,y+3*u),new PointF(x-u,y+5*u),new PointF(x-3*u,y+3*u)); path.AddBezier(new PointF(x-3*u,y+3*u),new PointF(x-6*u,y),new PointF(x-4*u,y-5*u),new PointF(x,y-6*u)); path.AddBezier(new PointF(x,y-6*u),new PointF(x+6*u,y-7*u),new PointF(x+9*u,y-2*u),new PointF(x+8*u,y+3*u)); path.AddBezier(new PointF(x+8*u,y+3*u),new PointF(x+7*u,y+9*u),new PointF(x,y+11*u),new PointF(x-5*u,y+8*u)); path.AddBezier(new PointF(x-5*u,y+8*u),new PointF(x-11*u,y+4*u),new PointF(x-10*u,y-5*u),new PointF(x-4*u,y-8*u)); g.DrawPath(p,path); } }
            else if (type == "moon") { using (GraphicsPath path = new GraphicsPath()) { path.AddBezier(x+s*.32f,y-s*.42f,x-s*.08f,y-s*.5f,x-s*.36f,y-s*.17f,x-s*.28f,y+s*.12f); path.AddBezier(x-s*.28f,y+s*.12f,x-s*.15f,y+s*.45f,x+s*.2f,y+s*.48f,x+s*.4f,y+s*.2f); path.AddBezier(x+s*.4f,y+s*.2f,x+s*.04f,y+s*.28f,x-s*.05f,y-s*.04f,x+s*.32f,y-s*.42f); path.CloseFigure(); g.FillPath(b,path); } }
            else if (type == "smiley") { g.DrawEllipse(p,x-s*.43f,y-s*.43f,s*.86f,s*.86f); g.FillEllipse(b,x-s*.22f,y-s*.16f,s*.07f,s*.07f); g.FillEllipse(b,x+s*.15f,y-s*.16f,s*.07f,s*.07f); g.DrawArc(p,x-s*.22f,y-s*.08f,s*.44f,s*.34f,15,150); }
            else if (type == "snowflake") { for (int k=0;k<6;k++) { double a=k*Math.PI/3; float dx=(float)Math.Cos(a), dy=(float)Math.Sin(a); g.DrawLine(p,x-dx*s*.43f,y-dy*s*.43f,x+dx*s*.43f,y+dy*s*.43f); for (int side=-1;side<=1;side+=2) { float sx=x+dx*s*.27f*side, sy=y+dy*s*.27f*side; double aa=a+Math.PI/3; g.DrawLine(p,sx,sy,sx-(float)Math.Cos(aa)*s*.14f,sy-(float)Math.Sin(aa)*s*.14f); aa=a-Math.PI/3; g.DrawLine(p,sx,sy,sx-(float)Math.Cos(aa)*s*.14f,sy-(float)Math.Sin(aa)*s*.14f);} } }
            else if (type == "paw") { g.FillEllipse(b,x-s*.28f,y+s*.02f,s*.56f,s*.4f); g.FillEllipse(b,x-s*.4f,y-s*.28f,s*.22f,s*.22f); g.FillEllipse(b,x-s*.14f,y-s*.43f,s*.22f,s*.22f); g.FillEllipse(b,x+s*.14f,y-s*.43f,s*.22f,s*.22f); g.FillEllipse(b,x+s*.28f,y-s*.28f,s*.22f,s*.22f); }
            else if (type == "sun") { g.FillEllipse(b,x-s*.2f,y-s*.2f,s*.4f,s*.4f); for (int k=0;k<8;k++){double a=k*Math.PI/4; g.DrawLine(p,x+(float)Math.Cos(a)*s*.3f,y+(float)Math.Sin(a)*s*.3f,x+(float)Math.Cos(a)*s*.48f,y+(float)Math.Sin(a)*s*.48f);} }
            else if (type == "cloud" || type == "rain") { g.FillEllipse(b,x-s*.4f,y-s*.04f,s*.8f,s*.38f); g.FillEllipse(b,x-s*.22f,y-s*.28f,s*.42f,s*.47f); g.FillEllipse(b,x-s*.02f,y-s*.38f,s*.48f,s*.56f); if(type=="rain") for(int k=-1;k<=1;k++) g.DrawLine(p,x+k*s*.22f,y+s*.28f,x+k*s*.34f,y+s*.47f); }
            else if (type == "flower") { for(int k=0;k<5;k++){double a=-Math.PI/2+k*2*Math.PI/5; g.FillEllipse(b,x+(float)Math.Cos(a)*s*.23f-s*.14f,y+(float)Math.Sin(a)*s*.23f-s*.14f,s*.28f,s*.28f);} g.FillEllipse(b,x-s*.1f,y-s*.1f,s*.2f,s*.2f); }
            else if (type == "crown") { Polygon(g,b,new PointF(x-s*.43f,y-s*.3f),new PointF(x-s*.22f,y-s*.04f),new PointF(x,y-s*.42f),new PointF(x+s*.22f,y-s*.04f),new PointF(x+s*.43f,y-s*.3f),new PointF(x+s*.36f,y+s*.35f),new PointF(x-s*.36f,y+s*.35f)); }
            else if (type == "rocket") { Polygon(g,b,new PointF(x,y-s*.48f),new PointF(x+s*.23f,y-s*.15f),new PointF(x+s*.22f,y+s*.25f),new PointF(x-s*.22f,y+s*.25f),new PointF(x-s*.23f,y-s*.15f)); g.FillEllipse(Brushes.White,x-s*.07f,y-s*.17f,s*.14f,s*.14f); g.DrawLine(p,x-s*.22f,y+s*.12f,x-s*.4f,y+s*.38f); g.DrawLine(p,x+s*.22f,y+s*.12f,x+s*.4f,y+s*.38f); g.DrawLine(p,x-s*.12f,y+s*.28f,x,y+s*.48f); g.DrawLine(p,x+s*.12f,y+s*.28f,x,y+s*.48f); }
            else if (type == "eye") { using(GraphicsPath path=new GraphicsPath()){ path.AddBezier(x-s*.45f,y,x-s*.2f,y-s*.35f,x+s*.2f,y-s*.35f,x+s*.45f,y); path.AddBezier(x+s*.45f,y,x+s*.2f,y+s*.35f,x-s*.2f,y+s*.35f,x-s*.45f,y); g.DrawPath(p,path);} g.FillEllipse(b,x-s*.12f,y-s*.12f,s*.24f,s*.24f); }
            else if (type == "note") { g.DrawLine(p,x+s*.12f,y-s*.4f,x+s*.12f,y+s*.22f); g.DrawLine(p,x+s*.12f,y-s*.4f,x+s*.42f,y-s*.48f); g.DrawLine(p,x+s*.42f,y-s*.48f,x+s*.42f,y+s*.08f); g.FillEllipse(b,x-s*.35f,y+s*.13f,s*.42f,s*.31f); g.FillEllipse(b,x+s*.08f,y+s*.02f,s*.42f,s*.31f); }
            else if (type == "tree") { Polygon(g,b,new PointF(x,y-s*.48f),new PointF(x+s*.31f,y-s*.05f),new PointF(x+s*.15f,y-s*.05f),new PointF(x+s*.42f,y+s*.28f),new PointF(x-s*.42f,y+s*.28f),new PointF(x-s*.15f,y-s*.05f),new PointF(x-s*.31f,y-s*.05f)); g.FillRectangle(b,x-s*.07f,y+s*.25f,s*.14f,s*.23f); }
            else if (type == "mountain") { Polygon(g,b,new PointF(x-s*.47f,y+s*.38f),new PointF(x-s*.15f,y-s*.35f),new PointF(x+s*.03f,y+s*.03f),new PointF(x+s*.21f,y-s*.18f),new PointF(x+s*.48f,y+s*.38f)); }
            else if (type == "gem") { Polygon(g,b,new PointF(x-s*.3f,y-s*.4f),new PointF(x+s*.3f,y-s*.4f),new PointF(x+s*.48f,y-s*.05f),new PointF(x,y+s*.45f),new PointF(x-s*.48f,y-s*.05f)); g.DrawLine(p,x-s*.48f,y-s*.05f,x+s*.48f,y-s*.05f); g.DrawLine(p,x-s*.18f,y-s*.4f,x,y+s*.45f); g.DrawLine(p,x+s*.18f,y-s*.4f,x,y+s*.45f); }
            else if (type == "bulb") { g.DrawEllipse(p,x-s*.3f,y-s*.44f,s*.6f,s*.66f); g.DrawLine(p,x-s*.2f,y+s*.15f,x-s*.12f,y+s*.32f); g.DrawLine(p,x+s*.2f,y+s*.15f,x+s*.12f,y+s*.32f); g.DrawLine(p,x-s*.13f,y+s*.34f,x+s*.13f,y+s*.34f); g.DrawLine(p,x-s*.1f,y+s*.43f,x+s*.1f,y+s*.43f); }
            else for(int k=0;k<8;k++){double a=k*Math.PI/4; g.DrawLine(p,x+(float)Math.Cos(a)*s*.18f,y+(float)Math.Sin(a)*s*.18f,x+(float)Math.Cos(a)*s*.5f,y+(float)Math.Sin(a)*s*.5f);}
        }

        /// <summary>
        /// When TestLog is set, the message goes only to it and nothing is written to disk.
        /// Otherwise the line gets a millisecond-precision local time prefix and is appended to
        /// desktop.log in a CursorStudio folder under the user's local application data. The empty
        /// catch swallows any write failure, including a missing folder, so logging never throws to
        /// its caller.
        /// </summary>
        private static void Log(string m) { if (TestLog!=null) TestLog(m); else try { File.AppendAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"CursorStudio","desktop.log"), DateTime.Now.ToString("HH:mm:ss.fff")+" "+m+Environment.NewLine); } catch {} }
        /// <summary>
        /// One trail sample: a screen point together with the moment it was captured and its
        /// creation order.
        /// </summary>
        private struct PointAge {
            /// <summary>
            /// Shared by every PointAge, so N keeps increasing across all trails for the life of
            /// the process.
            /// </summary>
            static int counter;
            /// <summary>
            /// Time is in Stopwatch ticks, so an age in seconds is a difference of two Time values
            /// divided by Stopwatch.Frequency. The pre-increment makes the first sample's N equal
            /// 1, and both flags start false.
            /// </summary>
            public PointAge(Point p) { P = p; Time = Stopwatch.GetTimestamp(); N = ++counter; KeepWhenThinned = StartsTrail = false; }
            public Point P; public long Time; public int N; public bool KeepWhenThinned, StartsTrail;
        }
        /// <summary>
        /// A ripple starts with Age zero at point P. Type and Seed are stored exactly as given.
        /// </summary>
        private struct Ripple { public Ripple(Point p,string type,float seed){ P=p; Age=0; Type=type; Seed=seed; } public Point P; public double Age; public string Type; public float Seed; }
        /// <summary>
        /// Two 32-bit integers in declaration order; C# structs use sequential layout by default.
        /// </summary>
        struct POINT { public int X; public int Y; public POINT(int x,int y){X=x;Y=y;} }
        /// <summary>
        /// Width and height as two 32-bit integers, also in sequential layout.
        /// </summary>
        struct SIZE { public int W; public int H; public SIZE(int w,int h){W=w;H=h;} }
        /// <summary>
        /// A class rather than a struct, so changes made through one reference are seen by every
        /// holder of that instance. The four arrays stay null until something assigns them.
        /// </summary>
        sealed class TentArmState { public double ph,ph2,ph3,fq,fq2,amp,lag,tw,root; public double[] x,y,prevX,prevY; }
    }
}
