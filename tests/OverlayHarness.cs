using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CursorStudioComplete;

/// <summary>
/// Drives the overlay's own frame loop (FrameTick: Sample, then Render) in test mode, with the
/// pointer and buttons fed by the test, and reads the frame it drew.
/// </summary>
sealed class OverlayHarness : IDisposable
{
    internal readonly Overlay Overlay;
    internal Point Pos = new Point(200, 200);
    internal bool Left, Right;
    static readonly MethodInfo frameTick = typeof(Overlay).GetMethod("FrameTick", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly FieldInfo frameField = typeof(Overlay).GetField("frame", BindingFlags.Instance | BindingFlags.NonPublic);

    internal OverlayHarness(Config c)
    {
        Overlay.TestMode = true;
        Overlay.TestPos = () => Pos;
        Overlay.TestBtn = k => k == 1 ? Left : k == 2 && Right;
        Overlay.TestLog = m => { };
        Overlay = new Overlay(c);
        Overlay.BeginEffect();
        // Mono cascades a form's place when its handle is made; put it at the origin, so frames of
        // two runs line up, and drop the point seeded at the real pointer.
        Overlay.Bounds = new Rectangle(0, 0, 640, 480);
        Overlay.ClearTrail();
    }

    internal void Tick(int n = 1)
    {
        for (int i = 0; i < n; i++)
        {
            frameTick.Invoke(Overlay, null);
            Application.DoEvents();
            System.Threading.Thread.Sleep(16);
        }
    }

    /// <summary>Moves the pointer in steps from where it is to (x, y), one frame a step.</summary>
    internal void MoveTo(int x, int y, int steps = 12)
    {
        Point a = Pos;
        for (int i = 1; i <= steps; i++)
        {
            Pos = new Point(a.X + (x - a.X) * i / steps, a.Y + (y - a.Y) * i / steps);
            Tick();
        }
    }

    internal void Click()
    {
        Left = true; Tick(); Left = false; Tick();
    }

    internal Bitmap Frame { get { return (Bitmap)frameField.GetValue(Overlay); } }

    /// <summary>Pixels with any alpha inside r (screen coordinates).</summary>
    internal int Painted(Rectangle r)
    {
        Bitmap f = Frame;
        r.Offset(-Overlay.Left, -Overlay.Top);
        int n = 0;
        for (int y = Math.Max(0, r.Top); y < Math.Min(f.Height, r.Bottom); y++)
            for (int x = Math.Max(0, r.Left); x < Math.Min(f.Width, r.Right); x++)
                if (f.GetPixel(x, y).A > 0) n++;
        return n;
    }

    /// <summary>A copy of the frame's alpha, to compare two drawings.</summary>
    internal byte[] Alpha()
    {
        Bitmap f = Frame;
        var a = new byte[f.Width * f.Height];
        for (int y = 0; y < f.Height; y++)
            for (int x = 0; x < f.Width; x++)
                a[y * f.Width + x] = f.GetPixel(x, y).A;
        return a;
    }

    public void Dispose()
    {
        Overlay.EndEffect();
        Overlay.Dispose();
        Overlay.TestMode = false;
        Overlay.TestPos = null;
        Overlay.TestBtn = null;
        Overlay.TestLog = null;
    }
}
