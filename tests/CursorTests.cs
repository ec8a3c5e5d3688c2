using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using CursorStudioComplete;
using Xunit;

/// <summary>
/// Puts the real (X) pointer somewhere for a test and back where it was afterwards: the overlay
/// harness starts its trail at the real pointer.
/// </summary>
sealed class PointerAt : IDisposable
{
    readonly Point was = System.Windows.Forms.Cursor.Position;
    internal PointerAt(int x, int y) { Move(x, y); }
    internal void Move(int x, int y) { System.Windows.Forms.Cursor.Position = new Point(x, y); }
    public void Dispose() { System.Windows.Forms.Cursor.Position = was; }
}

/// <summary>
/// The pointer itself: the look's artwork as the system cursor, moving artwork drawn by the overlay
/// over a hidden pointer, and the user's pointer given back on stop and, after the app has died,
/// by the watchdog. The system cursors are read back as Windows reports them (LoadCursor,
/// GetIconInfo, GetDIBits); in the stand-in they are the session's, so another process's changes
/// show too.
/// </summary>
[Collection("ui")]
public class CursorTests
{
    const uint Arrow = 32512, IBeam = 32513;

    [StructLayout(LayoutKind.Sequential)]
    struct ICONINFO { public bool fIcon; public int xHotspot, yHotspot; public IntPtr hbmMask, hbmColor; }
    [StructLayout(LayoutKind.Sequential)]
    struct BITMAPINFOHEADER
    {
        public uint biSize; public int biWidth, biHeight; public ushort biPlanes, biBitCount;
        public uint biCompression, biSizeImage; public int biXPelsPerMeter, biYPelsPerMeter; public uint biClrUsed, biClrImportant;
    }
    [DllImport("user32.dll", EntryPoint = "LoadCursorA")] static extern IntPtr LoadCursor(IntPtr inst, IntPtr id);
    [DllImport("user32.dll")] static extern bool GetIconInfo(IntPtr cursor, out ICONINFO info);
    // gdi32 of the stand-in by its own name: for an assembly without a dllmap, Mono sends gdi32.dll
    // to libgdiplus.
    [DllImport("libwin32stub.so")] static extern int GetDIBits(IntPtr dc, IntPtr bmp, uint start, uint lines, int[] bits, ref BITMAPINFOHEADER bi, uint usage);
    [DllImport("libwin32stub.so")] static extern bool DeleteObject(IntPtr obj);

    /// <summary>The system cursor with that id as Windows reports it: its image and hotspot.</summary>
    internal static Bitmap SystemCursor(uint id, out Point hot)
    {
        ICONINFO ii;
        Assert.True(GetIconInfo(LoadCursor(IntPtr.Zero, new IntPtr(id)), out ii));
        try
        {
            Assert.NotEqual(IntPtr.Zero, ii.hbmColor);
            hot = new Point(ii.xHotspot, ii.yHotspot);
            var bi = new BITMAPINFOHEADER { biSize = (uint)Marshal.SizeOf(typeof(BITMAPINFOHEADER)) };
            GetDIBits(IntPtr.Zero, ii.hbmColor, 0, 0, null, ref bi, 0);
            int w = bi.biWidth, h = Math.Abs(bi.biHeight);
            bi = new BITMAPINFOHEADER { biSize = bi.biSize, biWidth = w, biHeight = -h, biPlanes = 1, biBitCount = 32 };
            var px = new int[w * h];
            Assert.Equal(h, GetDIBits(IntPtr.Zero, ii.hbmColor, 0, (uint)h, px, ref bi, 0));
            var b = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++) b.SetPixel(x, y, Color.FromArgb(px[y * w + x]));
            return b;
        }
        finally { DeleteObject(ii.hbmMask); DeleteObject(ii.hbmColor); }
    }

    /// <summary>Pixels of the image near the colour (each channel within 40).</summary>
    internal static int Near(Bitmap b, Color c)
    {
        int n = 0;
        for (int y = 0; y < b.Height; y++)
            for (int x = 0; x < b.Width; x++)
            {
                Color p = b.GetPixel(x, y);
                if (p.A > 200 && Math.Abs(p.R - c.R) < 40 && Math.Abs(p.G - c.G) < 40 && Math.Abs(p.B - c.B) < 40) n++;
            }
        return n;
    }

    static int Opaque(Bitmap b)
    {
        int n = 0;
        for (int y = 0; y < b.Height; y++)
            for (int x = 0; x < b.Width; x++) if (b.GetPixel(x, y).A > 0) n++;
        return n;
    }

    /// <summary>The stand-in's default arrow: black edge, white fill, hotspot at its tip.</summary>
    static void AssertPlainPointer()
    {
        Point hot;
        using (Bitmap b = SystemCursor(Arrow, out hot))
        {
            Assert.Equal(Point.Empty, hot);
            Assert.True(Near(b, Color.White) > 40 && Near(b, Color.Black) > 20, "the arrow is the user's again");
        }
    }

    internal static string Png(int w, int h, Color c)
    {
        using (var b = new Bitmap(w, h, PixelFormat.Format32bppArgb))
        using (var ms = new MemoryStream())
        {
            using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
            b.Save(ms, ImageFormat.Png);
            return "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
        }
    }

    static Config Look()
    {
        var c = new Config();
        c.Update(new Dictionary<string, object> { { "trail", "none" }, { "nativeCursor", false } });
        return c;
    }

    [Fact]
    public void PageArtworkBecomesTheSystemPointer()
    {
        using (var h = new StudioHarness())
        {
            h.Eval("studio.set('pointerKind', 'arrow'); studio.set('cursorColor', '#20e020')");
            h.Eval("document.getElementById('effect').click()");
            h.Until(() => h.Get<bool>("active"), 10000, "effect on");
            Point hot = Point.Empty;
            int green = 0;
            h.Until(() => { using (Bitmap b = SystemCursor(Arrow, out hot)) green = Near(b, Color.FromArgb(32, 224, 32)); return green > 30; }, 10000, "the page's arrow as the system arrow");
            // The page draws its arrow 2 px in from the corner of the canvas.
            Assert.Equal(new Point(2, 2), hot);
            Assert.False(Native.PointerHidden);
            using (Bitmap b = SystemCursor(IBeam, out hot)) Assert.True(Near(b, Color.FromArgb(32, 224, 32)) > 30, "every cursor takes the art");
            h.Eval("document.getElementById('reset').click()");
        }
    }

    [Fact]
    public void AnimatedArtworkIsDrawnByTheOverlayOverAHiddenPointer()
    {
        using (var h = new OverlayHarness(Look()))
        {
            h.Overlay.SetCursorArtwork(Png(16, 16, Color.Red), 0, 0,
                new List<object> { Png(16, 16, Color.Red), Png(16, 16, Color.Blue) }, new List<object> { 150, 150 });
            h.Overlay.ApplySystemCursor();
            // Mono places each new window a little further in: the pointer goes over the overlay.
            h.Pos = new Point(h.Overlay.Left + 100, h.Overlay.Top + 100);
            Assert.True(Native.PointerHidden);
            Point hot;
            foreach (uint id in new[] { Arrow, IBeam })
                using (Bitmap b = SystemCursor(id, out hot)) Assert.Equal(0, Opaque(b));
            // Both frames come round at the pointer within a loop of the animation.
            bool red = false, blue = false;
            for (int i = 0; i < 30 && !(red && blue); i++)
            {
                h.Tick();
                Color c = h.Frame.GetPixel(108, 108);
                red |= c.A > 200 && c.R > 200 && c.B < 50;
                blue |= c.A > 200 && c.B > 200 && c.R < 50;
            }
            Assert.True(red && blue, "the overlay shows each frame at the pointer");
        }
    }

    [Fact]
    public void StopGivesThePointerBack()
    {
        using (new PointerAt(1200, 760))
        using (var h = new StudioHarness())
        {
            // Cycling colours make the art move: the overlay paints it at the pointer.
            h.Eval("studio.set('pointerKind', 'arrow'); studio.set('cursorCycle', true)");
            h.Eval("document.getElementById('effect').click()");
            h.Until(() => h.Get<bool>("active") && Native.PointerHidden, 10000, "the art drawn by the overlay");
            Func<int> painted = () =>
            {
                var f = h.Get<Bitmap>("frame", h.Overlay);
                int n = 0;
                for (int y = 755; y < 790; y++) for (int x = 1195; x < 1230; x++) if (f.GetPixel(x - h.Overlay.Left, y - h.Overlay.Top).A > 0) n++;
                return n;
            };
            h.Until(() => painted() > 30, 5000, "the art at the pointer");
            h.Eval("document.getElementById('effect').click()");
            h.Until(() => !h.Get<bool>("active"), 10000, "effect off");
            h.Until(() => painted() == 0, 3000, "the art gone from the overlay");
            Assert.False(Native.PointerHidden);
            AssertPlainPointer();
            h.Eval("document.getElementById('reset').click()");
        }
    }

    static int Watchdogs(int pid)
    {
        int n = 0;
        foreach (string dir in Directory.GetDirectories("/proc"))
        {
            string cmd;
            try { cmd = File.ReadAllText(Path.Combine(dir, "cmdline")); } catch { continue; }
            if (cmd.Contains("--cursor-restore-watchdog\0" + pid + "\0")) n++;
        }
        return n;
    }

    [Fact]
    public void WatchdogPutsThePointerBackAfterTheAppHasDied()
    {
        // The app's first replacement starts the watchdog for its own process, and only once.
        using (var h = new OverlayHarness(Look()))
        {
            h.Overlay.SetCursorArtwork(Png(12, 12, Color.Orange), 1, 1, null, null);
            for (int i = 0; i < 3; i++) { h.Overlay.ApplySystemCursor(); h.Tick(); }
        }
        // A watchdog that does not wait for this process would be gone by now.
        Thread.Sleep(1000);
        Assert.Equal(1, Watchdogs(Process.GetCurrentProcess().Id));

        // Program.Main's watchdog: it waits while the app lives, and puts the scheme back when the
        // app ends without doing so itself.
        using (Process app = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false }))
        using (Process dog = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(Native).Assembly.Location + "\" --cursor-restore-watchdog " + app.Id) { UseShellExecute = false }))
        {
            using (var h = new OverlayHarness(Look()))
            {
                h.Overlay.SetCursorArtwork(Png(12, 12, Color.Orange), 1, 1, null, null);
                h.Overlay.ApplySystemCursor();
            }
            Thread.Sleep(1500);
            Assert.False(dog.HasExited, "the watchdog waits for the app");
            Point hot;
            using (Bitmap b = SystemCursor(Arrow, out hot)) Assert.True(Near(b, Color.Orange) > 100);
            app.Kill();
            Assert.True(dog.WaitForExit(10000), "the watchdog ends after the app");
            AssertPlainPointer();
        }
    }
}
