using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace CursorStudioComplete
{
    /// <summary>
    /// The app's own Win32 calls: system cursors, display scale, foreground window and a few
    /// process settings.
    /// </summary>
    internal static class Native
    {
        /// <summary>
        /// The standard system cursor ids (OCR_NORMAL, OCR_IBEAM, …) that SetSystemCursorImage
        /// replaces. They are the same numbers as ClassicCursorArt's IDC_ ids.
        /// </summary>
        internal static readonly uint[] CursorIds = {
            ClassicCursorArt.ARROW, ClassicCursorArt.IBEAM, ClassicCursorArt.WAIT, ClassicCursorArt.CROSS, ClassicCursorArt.UP,
            ClassicCursorArt.NWSE, ClassicCursorArt.NESW, ClassicCursorArt.WE, ClassicCursorArt.NS, ClassicCursorArt.ALL,
            ClassicCursorArt.NO, ClassicCursorArt.HAND, ClassicCursorArt.APPSTART, 32651 };

        /// <summary>
        /// True while the system pointer is the transparent one (the overlay paints the art).
        /// </summary>
        public static bool PointerHidden;

        /// <summary>
        /// The classic cursor images by cursor id (from ClassicCursorArt.Build), non-null while
        /// classic cursors are applied. SetSystemCursorImage gives these ids their classic image
        /// instead of the art; ClassicHots holds their hotspots.
        /// </summary>
        public static Dictionary<uint, Bitmap> ClassicImages;
        public static Dictionary<uint, Point> ClassicHots;

        private static bool watchdogStarted;

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoW", SetLastError = true)]
        private static extern bool SystemParametersInfo(uint action, uint param, IntPtr pv, uint winIni);
        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromPoint(Point p, uint flags);
        [DllImport("shcore.dll")]
        private static extern int GetDpiForMonitor(IntPtr monitor, int type, out uint dpiX, out uint dpiY);
        [DllImport("user32.dll")]
        public static extern nint GetForegroundWindow();
        [DllImport("user32.dll")]
        public static extern nint GetAncestor(nint hwnd, uint flags);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr CreateIconIndirect(ref ICONINFO info);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr CopyIcon(IntPtr icon);
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr icon);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetSystemCursor(IntPtr cursor, uint id);
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateDIBSection(IntPtr dc, ref BITMAPINFOHEADER info, uint usage, out IntPtr bits, IntPtr section, uint offset);
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateBitmap(int w, int h, uint planes, uint bpp, byte[] bits);
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr obj);
        [DllImport("user32.dll")]
        private static extern bool SetProcessDpiAwarenessContext(IntPtr context);
        [DllImport("shcore.dll")]
        private static extern int SetProcessDpiAwareness(int value);
        [DllImport("kernel32.dll", EntryPoint = "SetDllDirectoryW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool SetDllDirectory(string path);
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageW", CharSet = CharSet.Unicode)]
        public static extern int RegisterWindowMessage(string name);
        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(out Point p);
        [DllImport("user32.dll")]
        private static extern bool SetCursorPos(int x, int y);
        [DllImport("user32.dll")]
        public static extern IntPtr SetCursor(IntPtr cursor);

        [StructLayout(LayoutKind.Sequential)]
        private struct ICONINFO
        {
            public bool fIcon;
            public int xHotspot, yHotspot;
            public IntPtr hbmMask, hbmColor;
        }
        [StructLayout(LayoutKind.Sequential)]
        private struct BITMAPINFOHEADER
        {
            public uint biSize;
            public int biWidth, biHeight;
            public ushort biPlanes, biBitCount;
            public uint biCompression, biSizeImage;
            public int biXPelsPerMeter, biYPelsPerMeter;
            public uint biClrUsed, biClrImportant;
        }

        /// <summary>
        /// Puts back the user's cursor scheme and forgets the replaced state.
        /// </summary>
        public static void RestoreSystemCursors()
        {
            ReloadCursorScheme();
            PointerHidden = false;
            ClassicImages = null;
            ClassicHots = null;
        }

        /// <summary>
        /// SPI_SETCURSORS (0x57) reloads the system cursors from the registry scheme.
        /// </summary>
        public static void ReloadCursorScheme()
        {
            SystemParametersInfo(0x57, 0, IntPtr.Zero, 0);
        }

        /// <summary>
        /// Display scale at the point: 1.0 is 100 % (96 dpi).
        /// </summary>
        public static double ScaleAt(Point p)
        {
            uint dx, dy;
            try
            {
                // 2 is MONITOR_DEFAULTTONEAREST, 0 MDT_EFFECTIVE_DPI.
                if (GetDpiForMonitor(MonitorFromPoint(p, 2), 0, out dx, out dy) == 0 && dx > 0) return dx / 96.0;
            }
            catch { }
            return 1.0;
        }

        /// <summary>
        /// Pixels per inch of the monitor at the point: its physical density (MDT_RAW_DPI), else
        /// its effective dpi, else 96.
        /// </summary>
        public static double PpiAt(Point p)
        {
            uint dx, dy;
            try
            {
                IntPtr m = MonitorFromPoint(p, 2);
                if (GetDpiForMonitor(m, 2, out dx, out dy) == 0 && dx > 0) return dx;
                if (GetDpiForMonitor(m, 0, out dx, out dy) == 0 && dx > 0) return dx;
            }
            catch { }
            return 96;
        }

        /// <summary>
        /// Per-monitor DPI awareness (v2), or per-monitor through shcore on systems without it.
        /// </summary>
        public static void UsePerMonitorDpi()
        {
            try { if (SetProcessDpiAwarenessContext(new IntPtr(-4))) return; }
            catch (EntryPointNotFoundException) { }
            try { SetProcessDpiAwareness(2); } catch { }
        }

        /// <summary>
        /// Moves the pointer to where it is, so Windows asks for the cursor again and shows the
        /// current one at once.
        /// </summary>
        public static void RefreshCursor()
        {
            Point p;
            if (GetCursorPos(out p)) SetCursorPos(p.X, p.Y);
        }

        /// <summary>
        /// Makes img, with its hotspot, the system cursor for every standard cursor id. Ids with a
        /// classic image (ClassicImages) get that one. visible false installs a fully transparent
        /// cursor for every id, the classic ones too (the overlay then paints the art wherever the
        /// pointer is, so a classic cursor would show beside it), and marks the pointer hidden. The
        /// first call starts the watchdog that restores the cursors if this process dies.
        /// </summary>
        public static void SetSystemCursorImage(Bitmap img, Point hot, bool visible = true)
        {
            StartWatchdog();
            IntPtr art = visible ? CreateCursor(img, hot) : IntPtr.Zero;
            IntPtr blank = IntPtr.Zero;
            if (!visible)
                using (var b = new Bitmap(Math.Max(1, img.Width), Math.Max(1, img.Height), PixelFormat.Format32bppArgb))
                    blank = CreateCursor(b, Point.Empty);
            try
            {
                foreach (uint id in CursorIds)
                {
                    Bitmap classic;
                    IntPtr h;
                    if (!visible) h = CopyIcon(blank);
                    else if (ClassicImages != null && ClassicImages.TryGetValue(id, out classic) && classic != null)
                    {
                        Point ch;
                        if (ClassicHots == null || !ClassicHots.TryGetValue(id, out ch)) ch = Point.Empty;
                        h = CreateCursor(classic, ch);
                    }
                    else h = CopyIcon(art);
                    // SetSystemCursor takes the handle over and destroys it, so each id gets its
                    // own copy.
                    if (h != IntPtr.Zero && !SetSystemCursor(h, id)) DestroyIcon(h);
                }
            }
            finally
            {
                if (art != IntPtr.Zero) DestroyIcon(art);
                if (blank != IntPtr.Zero) DestroyIcon(blank);
            }
            PointerHidden = !visible;
        }

        /// <summary>
        /// A cursor from a bitmap: a 32 bpp top-down colour DIB with the alpha channel, and a
        /// monochrome mask set where the alpha is 0. Windows goes by the alpha, unless it is 0 all
        /// over (the transparent cursor): then by the mask, which leaves the screen as it is.
        /// </summary>
        private static IntPtr CreateCursor(Bitmap img, Point hot)
        {
            int w = img.Width, h = img.Height;
            var bi = new BITMAPINFOHEADER { biSize = (uint)Marshal.SizeOf(typeof(BITMAPINFOHEADER)), biWidth = w, biHeight = -h, biPlanes = 1, biBitCount = 32 };
            IntPtr bits;
            IntPtr color = CreateDIBSection(IntPtr.Zero, ref bi, 0, out bits, IntPtr.Zero, 0);
            // Mask rows are whole 16-bit words.
            int maskStride = (w + 15) / 16 * 2;
            byte[] maskBits = new byte[maskStride * h];
            IntPtr mask = IntPtr.Zero;
            try
            {
                if (color == IntPtr.Zero || bits == IntPtr.Zero) return IntPtr.Zero;
                BitmapData d = img.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    byte[] row = new byte[w * 4];
                    for (int y = 0; y < h; y++)
                    {
                        Marshal.Copy(IntPtr.Add(d.Scan0, y * d.Stride), row, 0, row.Length);
                        Marshal.Copy(row, 0, IntPtr.Add(bits, y * w * 4), row.Length);
                        for (int x = 0; x < w; x++)
                            if (row[x * 4 + 3] == 0) maskBits[y * maskStride + x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
                finally { img.UnlockBits(d); }
                mask = CreateBitmap(w, h, 1, 1, maskBits);
                if (mask == IntPtr.Zero) return IntPtr.Zero;
                var ii = new ICONINFO { fIcon = false, xHotspot = hot.X, yHotspot = hot.Y, hbmMask = mask, hbmColor = color };
                return CreateIconIndirect(ref ii);
            }
            finally
            {
                if (color != IntPtr.Zero) DeleteObject(color);
                if (mask != IntPtr.Zero) DeleteObject(mask);
            }
        }

        /// <summary>
        /// Starts this program again as "--cursor-restore-watchdog &lt;pid&gt;" (Program.Main), once:
        /// it waits for this process to exit and then reloads the cursor scheme, so a crash never
        /// leaves the replaced cursors behind. Under Mono a managed exe is started through mono.
        /// </summary>
        private static void StartWatchdog()
        {
            if (watchdogStarted) return;
            watchdogStarted = true;
            try
            {
                // This program's own exe (the same as Application.ExecutablePath when the app runs
                // by itself; under a test host it is still the app).
                string exe = typeof(Native).Assembly.Location;
                string args = "--cursor-restore-watchdog " + Process.GetCurrentProcess().Id;
                ProcessStartInfo si = Type.GetType("Mono.Runtime") != null
                    ? new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
                    : new ProcessStartInfo(exe, args);
                si.UseShellExecute = false;
                si.CreateNoWindow = true;
                Process.Start(si);
            }
            catch { }
        }
    }
}
