/*
 * Draws cursor trails, click effects and replacement cursor artwork on a borderless topmost window
 * that spans the whole virtual screen. A background thread waits on DwmFlush and posts FrameTick
 * to the UI thread, with at most one post pending at a time. The WinForms timer also ticks, but it
 * calls FrameTick only while vsyncOk is false; its Enabled flag is what switches the whole loop on
 * and off. Each tick follows the foreground window, samples the pointer, and raises the window to
 * topmost at most eight times per second. Pointer samples go into a newest-first history that
 * TrimHistory cuts by age and count. Cursor artwork decoded from data-URL PNGs is either drawn by
 * the overlay, with the system pointer blanked, or handed to the system cursor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Full turn in radians, 2π.
        /// </summary>
        private const double TAU = 6.283185307179586;
        /// <summary>
        /// Every name sits between commas, including the first and last, so searching for a name
        /// wrapped in commas matches only a whole entry and never a fragment of a longer name.
        /// </summary>
        private const string CreatureTrails = ",chummer,cmoth,cdfly,cseadragon,dfire,dfrost,dstorm,dshadow,dfairy,dvenom,dvoid,dcrystal,dsolar,dcosmic,dholo,coaster,woodcoaster,bkraken,bviper,bturtle,baxo,bangler,bhydra,bbat,bworm,bowl,blion,awhale,asquid,ascorp,awraith,awasp,aseraph,atrilo,anaut,cphoenix,cmanta,cjelly,aztserpent,aztsun,azteagle,aztmoth,ccentipede,cmilli,aufo,aeye,dragon,serpent,jadeserpent,moonserpent,embernaga,tent_jelly,tent_sentinel,tent_neon,tent_octo,tent_brass,tent_chrome,tent_void,tent_code,tent_lava,tent_crystal,tent_circuit,tent_cyberjelly,";
        /// <summary>
        /// Newest sample first: RecordPoint inserts at index 0, and TrimHistory removes from the
        /// end.
        /// </summary>
        private readonly System.Collections.Generic.List<PointAge> history = new System.Collections.Generic.List<PointAge>();
        private readonly System.Collections.Generic.List<Ripple> ripples = new System.Collections.Generic.List<Ripple>();
        private readonly System.Collections.Generic.List<Particle> particles = new System.Collections.Generic.List<Particle>();
        private readonly System.Random sparkleRandom = new System.Random();
        /// <summary>
        /// Its Enabled flag is the run switch for the vsync thread and FrameTick. It drives frames
        /// itself only when vsyncOk is false.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private System.Threading.Timer topmostKeeper;
        private nint overlayHandle = IntPtr.Zero, ownerWindow = IntPtr.Zero, screenDc = IntPtr.Zero, memDc = IntPtr.Zero;
        private nint dib = IntPtr.Zero, dibBits = IntPtr.Zero, oldDib = IntPtr.Zero;
        private Bitmap frame;
        private Graphics canvas;
        private Bitmap CursorArtwork;
        private System.Drawing.Point CursorArtworkHotspot;
        private bool down;
        private int renderErrors;
        private int dibWidth, dibHeight;
        private readonly DateTime born = DateTime.UtcNow;
        private int effectRunning;
        private int keeperBusy;
        internal static bool TestMode;
        internal static Func<Point> TestPos;
        internal static Func<int, bool> TestBtn;
        internal static Action<string> TestLog;
        /// <summary>
        /// The P/Invoke declarations below use nint for handles. BeginEffect, EndEffect and
        /// ForceTopMost are the UI-thread entry points that use them.
        /// </summary>
        [DllImport("user32.dll")] private static extern short GetAsyncKeyState(int key);
        [DllImport("user32.dll")] private static extern nint GetDC(nint hwnd);
        [DllImport("user32.dll")] private static extern int ReleaseDC(nint hwnd, nint dc);
        /// <summary>
        /// UpdateLayeredWindow pushes a premultiplied-alpha bitmap from a memory DC onto the
        /// layered window; screenDc, memDc and the DIB fields above hold those handles.
        /// </summary>
        [DllImport("user32.dll", SetLastError=true)] private static extern bool UpdateLayeredWindow(nint hwnd, nint dstDC, ref POINT dst, ref SIZE size, nint srcDC, ref POINT src, int key, ref BLENDFUNCTION blend, int flags);
        [DllImport("user32.dll", SetLastError=true)] private static extern bool SetWindowPos(nint hwnd, nint after, int x, int y, int cx, int cy, uint flags);
        [DllImport("gdi32.dll", SetLastError=true)] private static extern nint CreateCompatibleDC(nint dc);
        [DllImport("gdi32.dll", SetLastError=true)] private static extern nint CreateDIBSection(nint dc, ref BITMAPINFOHEADER info, uint usage, out nint bits, nint section, uint offset);
        [DllImport("gdi32.dll", SetLastError=true)] private static extern nint SelectObject(nint dc, nint obj);
        [DllImport("gdi32.dll", SetLastError=true)] private static extern bool DeleteObject(nint obj);
        [DllImport("gdi32.dll", SetLastError=true)] private static extern bool DeleteDC(nint dc);
        [DllImport("user32.dll", SetLastError=true)] private static extern bool UpdateLayeredWindowIndirect(nint hwnd, ref UPDATELAYEREDWINDOWINFO info);
        /// <summary>
        /// Blocks until the desktop compositor finishes its next frame and returns 0 on success.
        /// The vsync thread uses this as its frame clock.
        /// </summary>
        [DllImport("dwmapi.dll")] private static extern int DwmFlush();
        /// <summary>
        /// Raises the system timer resolution to 1 ms so the Sleep calls on the vsync thread wake
        /// close to on time.
        /// </summary>
        [DllImport("winmm.dll")] private static extern int timeBeginPeriod(int ms);
        [DllImport("user32.dll")] private static extern nint WindowFromPoint(Point p);
        [DllImport("user32.dll")] private static extern bool GetLastInputInfo(ref LASTINPUTINFO info);
        [DllImport("user32.dll", EntryPoint="GetForegroundWindow")] private static extern nint GetForegroundWindow();
        [DllImport("user32.dll", EntryPoint="GetWindowRect")] private static extern bool GetWindowRect(nint h, out RECT r);
        [DllImport("user32.dll", EntryPoint="GetClassNameW", CharSet=CharSet.Unicode)] private static extern int GetClassName(nint h, StringBuilder s, int n);
        [DllImport("user32.dll", EntryPoint="GetWindowTextW", CharSet=CharSet.Unicode)] private static extern int GetWindowText(nint h, StringBuilder s, int n);
        [DllImport("user32.dll", EntryPoint="GetWindowThreadProcessId")] private static extern uint GetWindowThreadProcessId(nint h, out uint pid);
        [DllImport("user32.dll")] private static extern nint OpenInputDesktop(uint f, bool inherit, uint access);
        [DllImport("user32.dll")] private static extern bool CloseDesktop(nint h);
        [DllImport("user32.dll", CharSet=CharSet.Unicode)] private static extern bool GetUserObjectInformation(nint h, int idx, StringBuilder buf, uint len, out int need);
        [DllImport("user32.dll")] private static extern bool GetGUIThreadInfo(uint threadId, ref GuiThreadInfo info);
        public Config Settings;
        public System.Action ForegroundChanged;
        private Pen linePen;
        /// <summary>
        /// 0 or 1. The vsync thread sets it to 1 with CompareExchange before posting FrameTick, and
        /// FrameTick clears it first thing. This keeps slow UI frames from piling up queued
        /// callbacks.
        /// </summary>
        private int vsyncPending;
        private Thread vsyncThread;
        private MethodInvoker frameCb;
        /// <summary>
        /// Written on the vsync thread and read by the timer handler on the UI thread, so it is
        /// volatile.
        /// </summary>
        private volatile bool vsyncOk = true;
        private double dtMs = 16;
        private double fstep = 1;
        /// <summary>
        /// Wakes the vsync thread early from its idle wait once BeginEffect has started the timer.
        /// Without it the thread would notice the start only after its 2-second poll.
        /// </summary>
        private readonly AutoResetEvent vsyncWake = new AutoResetEvent(false);
        private long lastSampleT;
        private long lastFrameT;
        private long lastTopT;
        private long lastCurApply;
        /// <summary>
        /// Last raw pointer position, before any trail-back offset; recHas says whether it has been
        /// set yet. Both MoveHead and RecordPoint measure head direction against it.
        /// </summary>
        private Point recRaw;
        private bool recHas;
        private int topTick;
        private bool trailBackDone;
        /// <summary>
        /// Angle in degrees. MoveHead and RecordPoint subtract 135 from it to get the direction in
        /// which the trail anchor is pulled back from the pointer.
        /// </summary>
        private double planeAng;
        private int planeQ;
        private double hvx, hvy;
        private Point hvPrev;
        private bool hvInit;
        private int planeTick;
        private int artTotal;
        private readonly System.Collections.Generic.List<Bitmap> artFrames = new System.Collections.Generic.List<Bitmap>();
        private readonly System.Collections.Generic.List<int> artDelays = new System.Collections.Generic.List<int>();
        private int lastArtFrame = -1;
        private int cycleTick;
        private bool lastFrameBlank;
        private System.Drawing.Bitmap underArt;
        private bool cowHidden;
        private TentArmState[] tntArms;
        private double tntHy, tntClk, tntBk, tntDir, tntW, tntHpx, tntHpy, tntVx, tntVy;
        private double tntT;
        private long tntLast;
        private static readonly System.Collections.Generic.Dictionary<string, Color> tntCols
            = new System.Collections.Generic.Dictionary<string, Color>();
        /// <summary>
        /// Fixed 64-slot coordinate buffers; tntN holds how many are in use.
        /// </summary>
        private double[] tntTx = new double[64], tntTy = new double[64];
        private double tntHx = -999999;
        private double tntLn = 7;
        private double tntWd = 5;
        private string tntKind = "";
        private int tntN;
        private double tntSeg, tntZ, tntHang;
        public bool SharpCursor;
        private Bitmap hiArt;
        /// <summary>
        /// High-resolution art scale factor; SetCursorHi clamps it to 1..4.
        /// </summary>
        private int hiK = 1;
        private Bitmap sharpImg;
        private System.Drawing.Point sharpHot;
        private int sharpK = 1;
        private Bitmap dprArt;
        private double dprK = 1;
        /// <summary>
        /// Cache for DpiArt: the resampled bitmap, the source object it came from, and the scale it
        /// was made at.
        /// </summary>
        private Bitmap dpiArtBmp, dpiArtSrc;
        private double dpiArtScale;
        private Bitmap winArrowBmp;
        private System.Drawing.Point winArrowHot;
        /// <summary>
        /// Text built from colour, outline, size and pointer size; WinArrowArt rebuilds the arrow
        /// only when this text changes.
        /// </summary>
        private string winArrowKey;
        public bool OverPreview;
        /// <summary>
        /// Guards the swap and disposal of sharpImg in EmitCursor, so a bitmap is never replaced
        /// halfway through.
        /// </summary>
        private readonly object curLock = new object();
        private readonly System.Collections.Generic.Dictionary<Bitmap, Bitmap> mirCache = new System.Collections.Generic.Dictionary<Bitmap, Bitmap>();
        private bool faceMove, faceLeft;
        private int faceAcc;
        private Point faceLast;
        private bool faceHas;
        private string classicKey;
        private bool nativeShown;
        public bool Paused;
        private bool fsPaused;
        public bool AutoPauseFullscreen = true;
        private int fsTick;
        public bool SaverOn;
        public bool SaverClicks = true;
        public int SaverIdleSec = 120;
        private bool saverActive;
        private System.DateTime lastActivity = System.DateTime.UtcNow;
        private int saverForceAt;
        private Point saverFrozen;
        private Point saverPos;
        private Point lastSeenPos;
        private double saverT;
        private long saverStamp;
        private double saverClickIn = 80;
        public double LastClickClock = -1e9;
        public double BreathClock = -1e9;
        public Dictionary<string, object> SaverLook = null;
        public string SaverStyle = "dvd";
        public double SaverSpeed = 1.0;
        private Config saverRestore;
        private long spinAt, hueAt;
        private int fingerClicks;
        private long fingerFirst;
        private int dvdBx, dvdBy;
        /// <summary>
        /// Five colours; dvdColor indexes into this array.
        /// </summary>
        private static readonly Color[] DvdCols = new[] {
            Color.FromArgb(90, 155, 255), Color.FromArgb(255, 95, 150),
            Color.FromArgb(255, 159, 67), Color.FromArgb(52, 211, 145), Color.FromArgb(180, 110, 255)
        };
        private int dvdColor;
        private int dvdParty;
        private int dvdPartyIn;
        private double dvdLastX, dvdLastY;
        internal bool TrayMenuOpen;
        /// <summary>
        /// Process image names compared against the foreground window's process, with
        /// fsPidLast/fsPidName caching the last lookup.
        /// </summary>
        private static readonly string[] FsBrowsers = {
            "chrome.exe", "msedge.exe", "firefox.exe", "iexplore.exe", "opera.exe",
            "brave.exe", "vivaldi.exe", "maxthon.exe", "chromium.exe"
        };
        /// <summary>
        /// Lower-case words, so they suit comparison against lower-cased window titles.
        /// </summary>
        private static readonly string[] FsVideoWords = {
            "youtube", "netflix", "twitch", "prime video", "disney+", "crunchyroll",
            "vimeo", "picture in picture"
        };
        private uint fsPidLast;
        private string fsPidName = "";
        /// <summary>
        /// Process names with shPidLast/shPidName as a one-entry name cache, like the browser list
        /// above.
        /// </summary>
        private static readonly string[] ShellUi = {
            "SnippingTool.exe", "ScreenSketch.exe", "SnippingTaskbarFrameWindow.exe",
            "SnipAndSketch.exe", "GameBar.exe", "CaptureWindow.exe"
        };
        private uint shPidLast;
        private string shPidName = "";
        public double TravelPx, TravelIn;
        public long ClickCount;
        public bool PerMonitorScale = true;
        private System.Drawing.Point lastTravel;
        private bool haveTravel;
        private static readonly string[] BigBursts = { "bang", "radial", "radial2", "dots", "ring", "spark", "petal", "comet" };
        /// <summary>
        /// Starting value of DrawScale, the factor that MoveHead, RecordPoint and DpiArt multiply
        /// sizes and gaps by.
        /// </summary>
        private static readonly double PrimaryScale = 0.33;
        internal static double DrawScale = PrimaryScale;
        /// <summary>
        /// A width of -1 marks that no dirty rectangle has been recorded yet.
        /// </summary>
        private Rectangle prevDirty = new Rectangle(0, 0, -1, -1);
        /// <summary>
        /// Starts true so the first render repaints the whole surface rather than a dirty region.
        /// </summary>
        private bool forceFull = true;
        private bool ulwIndirectOk = true;
        /// <summary>
        /// int.MinValue cannot match any real window position, so the first position compare always
        /// differs.
        /// </summary>
        private int lastLeft = int.MinValue;
        private int lastTop = int.MinValue;
        private double frameMsEma = 16;
        public bool Light;
        public bool MainOnly;
        private int scaleTick;
        private int boundsCheck;

        public Overlay(Config c)
        {
            Settings = c;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.Black;
            // VirtualScreen covers every monitor and can start at negative coordinates, so one
            // window spans all displays.
            Bounds = SystemInformation.VirtualScreen;
            DoubleBuffered = true;
            // About 60 Hz, used as the fallback pace.
            timer.Interval = 16;
            // The timer only drives frames while compositor pacing is unavailable.
            timer.Tick += (s, e) => { if (!vsyncOk) FrameTick(); };
            // The delegate is cached once so each BeginInvoke from the vsync thread reuses it
            // instead of allocating a new one.
            frameCb = FrameTick;
        }

        private void StartVsync()
        {
            // Only one pacing thread is ever created; later calls return at once.
            if (vsyncThread != null) return;
            vsyncThread = new Thread(() =>
            {
                // The loop runs until the form is disposed. Being a background thread, it also
                // ends with the process.
                while (!IsDisposed)
                {
                    bool running = false;
                    // timer.Enabled is read off the UI thread. A failed read counts as stopped.
                    try { running = timer.Enabled; } catch { }
                    if (!running)
                    {
                        // Idles while the effect is off. BeginEffect's vsyncWake.Set ends the wait
                        // early; otherwise it rechecks every 2 seconds.
                        vsyncWake.WaitOne(2000);
                        continue;
                    }
                    int flushResult;
                    // Any exception is treated as a failed flush (-1), which sends the loop to the
                    // fallback delay below.
                    try { flushResult = DwmFlush(); } catch { flushResult = -1; }
                    // This is the only line in this code that writes vsyncOk, so the thread marks
                    // itself usable on every pass.
                    vsyncOk = true;
                    if (flushResult != 0)
                    {
                        // When the flush fails, the thread yields for 1/240 s instead of waiting
                        // on the compositor. With a 10 MHz Stopwatch that is 41,666 ticks, about
                        // 4.2 ms, so frames are never posted in a tight loop.
                        long until = System.Diagnostics.Stopwatch.GetTimestamp() + System.Diagnostics.Stopwatch.Frequency / 240;
                        while (System.Diagnostics.Stopwatch.GetTimestamp() < until) Thread.Sleep(0);
                    }
                    // Posts a frame only if none is already queued. If the UI thread is still
                    // busy, this vsync passes without a post.
                    if (Interlocked.CompareExchange(ref vsyncPending, 1, 0) == 0)
                    {
                        // BeginInvoke throws when the window handle is missing or gone. The flag
                        // is reset so a later pass can post again; if the form is disposed the
                        // loop ends, otherwise it backs off 16 ms.
                        try { BeginInvoke(frameCb); }
                        catch
                        {
                            Interlocked.Exchange(ref vsyncPending, 0);
                            if (IsDisposed) break;
                            Thread.Sleep(16);
                        }
                    }
                }
            });
            try { timeBeginPeriod(1); } catch { }
            vsyncThread.IsBackground = true;
            // Above-normal priority lets the thread resume promptly after each compositor flush.
            vsyncThread.Priority = ThreadPriority.AboveNormal;
            vsyncThread.Start();
        }

        private void FrameTick()
        {
            // Cleared before any work, so the vsync thread can queue the next frame while this one
            // runs.
            Interlocked.Exchange(ref vsyncPending, 0);
            // The timer may have been stopped after the frame was posted; a stopped effect ignores
            // the late callback.
            if (!timer.Enabled) return;
            long now = System.Diagnostics.Stopwatch.GetTimestamp();
            lastFrameT = now;
            FollowForegroundWindow();
            Sample();
            // Frequency/8 is 125 ms, so the topmost reassertion runs at most eight times per
            // second, not on every frame.
            if (now - lastTopT > System.Diagnostics.Stopwatch.Frequency / 8)
            {
                lastTopT = now;
                ForceTopMost();
            }
        }

        /// <summary>
        /// Multiplier for both the trail's age limit and its sample cap in TrimHistory. For
        /// example, "vines" keeps samples 3.5 times longer and up to 770 of them.
        /// </summary>
        private static double TrailMul(string t)
        {
            if (t == "sgolden" || t == "sflower" || t == "smetatron" || t == "syantra" ||
                t == "storus" || t == "snautilus" || t == "svesica" || t == "smerkaba" ||
                t == "schakra" || t == "sphyllo") return 2.2;
            if (t == "vines") return 3.5;
            if (t == "roses") return 2.6;
            if (t == "coaster" || t == "woodcoaster") return 4.0;
            return 1.0;
        }
        private static bool FlatTrail(string trail) {
            return trail == "line" || trail == "rainbow" || trail == "gradient";
        }
        /// <summary>
        /// Cuts the history by age, then by count. maxMs = (120 + Length*14) * TrailMul; Length 10
        /// gives 260 ms for a plain trail and 1040 ms for "coaster". For flat trails the age test
        /// looks at the second-oldest sample, so the oldest one survives until its neighbour also
        /// expires and the line keeps a segment reaching the age limit. The Count &gt; 1 guard
        /// keeps the newest sample regardless of age.
        /// </summary>
        private void TrimHistory(long now)
        {
            double mul = TrailMul(Settings.Trail);
            double maxMs = (120 + Settings.Length * 14) * mul;
            int keep = FlatTrail(Settings.Trail) ? 1 : 0;
            while (history.Count > 1
                && (now - history[history.Count - 1 - keep].Time) * 1000.0
                   / System.Diagnostics.Stopwatch.Frequency > maxMs)
                history.RemoveAt(history.Count - 1);
            while (history.Count > 220.0 * mul) history.RemoveAt(history.Count - 1);
        }

        private void FollowForegroundWindow()
        {
            // Raises ForegroundChanged only when the root window in front changes to one that is
            // neither this overlay nor the one already recorded.
            nint foreground = Native.GetForegroundWindow();
            if (foreground == IntPtr.Zero || foreground == this.Handle) return;

            // 2 is GA_ROOT, the top-level root of the foreground window. If it cannot be found,
            // the foreground handle itself is used.
            nint owner = Native.GetAncestor(foreground, 2u);
            if (owner == IntPtr.Zero) owner = foreground;
            if (owner == this.Handle || owner == ownerWindow) return;

            ownerWindow = owner;
            if (ForegroundChanged != null)
                ForegroundChanged();
        }

        public void ForceTopMost()
        {
            if (!Visible) Show();
            // These flags only change Z-order: no move, no resize, no activation, and the window
            // stays shown. Passing -1 (HWND_TOPMOST) puts the window in the topmost band.
            const uint swpNoMove = 0x0002, swpNoSize = 0x0001, swpNoActivate = 0x0010, swpShowWindow = 0x0040;
            if (!SetWindowPos(this.Handle, new IntPtr(-1), 0, 0, 0, 0, swpNoMove | swpNoSize | swpNoActivate | swpShowWindow))
                Log("Could not raise desktop effect: " + Marshal.GetLastWin32Error());
        }

        public void BeginEffect()
        {
            // Clears any fullscreen pause and resets its check counter, even when the effect is
            // already running.
            fsPaused = false;
            fsTick = 10;
            if (!timer.Enabled)
            {
                haveTravel = false;
                // The history is emptied before the first RecordPoint, so that point gets
                // StartsTrail = true.
                history.Clear();
                ripples.Clear();
                particles.Clear();
                RecordPoint(Cursor.Position);
                // The timer must start before vsyncWake is set. The woken thread checks
                // timer.Enabled, and would go back to its 2-second wait if the timer were not yet
                // running.
                timer.Start();
                vsyncWake.Set();     // release the vsync waiter so it paces the first frames
                StartVsync();
                StartTopmostKeeper();
            }
            RefreshFrame();
        }
        /// <summary>
        /// Stopping the timer also parks the vsync thread, which sees Enabled false on its next
        /// pass.
        /// </summary>
        public void EndEffect() { timer.Stop(); StopTopmostKeeper(); history.Clear(); ripples.Clear(); particles.Clear(); Invalidate(); }
        public void ClearTrail() { history.Clear(); ripples.Clear(); particles.Clear(); RefreshFrame(); }
        /// <summary>
        /// Nothing is rendered while the window is hidden.
        /// </summary>
        public void RefreshFrame() { if (Visible) Render(); }
        /// <summary>
        /// Moves the newest sample to the pointer without adding a sample or changing its
        /// timestamp, unlike RecordPoint. It needs at least one history entry. With trail-back, the
        /// anchor is pulled back by tb*Size*DrawScale*√2: for tb 1, Size 32 and DrawScale 0.33 that
        /// is about 14.9 px. At planeAng 135 the tangent is 0°, so the anchor sits about 15 px to
        /// the left of the pointer.
        /// </summary>
        private void MoveHead(Point p)
        {
            Point bound = p;
            double tb = TrailBack(Settings.Shape);
            if (tb > 0)
            {
                double tangent = (planeAng - 135) * Math.PI / 180;
                double pull = tb * Settings.Size * DrawScale * 1.414;
                bound = new Point((int)Math.Round(p.X - Math.Cos(tangent) * pull), (int)Math.Round(p.Y - Math.Sin(tangent) * pull));
            }
            PointAge latest = history[0];
            if (recHas)
            {
                double dx = p.X - recRaw.X;
                double dy = p.Y - recRaw.Y;
                double length = Math.Sqrt(dx * dx + dy * dy);
                // Only steps between 1.5 and 400 px change the head direction. Sub-pixel jitter
                // would make it flicker, and large jumps such as a move to another monitor do not
                // describe motion. The direction is measured from raw points, not from the offset
                // anchor.
                if (length > 1.5 && length < 400.0)
                {
                    headDirX = dx / length;
                    headDirY = dy / length;
                }
            }
            latest.P = bound;
            history[0] = latest;
            recRaw = p;
            recHas = true;
        }

        /// <summary>
        /// Adds a sample only when the pointer has moved. The new anchor is merged into history[0]
        /// while it stays within gapPx of history[1]. At DrawScale 0.33, gapPx is 4, so the head
        /// slides forward, with a fresh timestamp, until it is 4 px past the previous sample, and
        /// only then is a new sample inserted. A still pointer adds nothing, but trimming still
        /// runs, so the trail ages away.
        /// </summary>
        private void RecordPoint(Point p)
        {
            if (history.Count > 0 && recHas)
            {
                double dx = p.X - recRaw.X;
                double dy = p.Y - recRaw.Y;
                double length = Math.Sqrt(dx * dx + dy * dy);
                if (length > 1.5 && length < 400.0)
                {
                    headDirX = dx / length;
                    headDirY = dy / length;
                }
            }
            if (history.Count == 0 || !recHas || recRaw != p)
            {
                Point bound = p;
                double tb = TrailBack(Settings.Shape);
                if (tb > 0)
                {
                    double tangent = (planeAng - 135) * Math.PI / 180;
                    double pull = tb * Settings.Size * DrawScale * 1.414;
                    bound = new Point((int)Math.Round(p.X - Math.Cos(tangent) * pull), (int)Math.Round(p.Y - Math.Sin(tangent) * pull));
                }
                double gapPx = 4 * Math.Max(1.0, DrawScale);
                bool merged = false;
                if (history.Count >= 2)
                {
                    double dx = bound.X - history[1].P.X, dy = bound.Y - history[1].P.Y;
                    if (dx * dx + dy * dy < gapPx * gapPx)
                    {
                        PointAge latest = history[0];
                        latest.P = bound;
                        latest.Time = System.Diagnostics.Stopwatch.GetTimestamp();
                        history[0] = latest;
                        merged = true;
                    }
                }
                if (!merged)
                {
                    // KeepWhenThinned alternates between inserted samples, because each new one
                    // takes the opposite of the current head's flag. Merges leave flags alone, so
                    // thinning can drop every other sample.
                    history.Insert(0, new PointAge(bound)
                    {
                        StartsTrail = history.Count == 0,
                        KeepWhenThinned = history.Count == 0 || !history[0].KeepWhenThinned
                    });
                }
            }
            recRaw = p;
            recHas = true;
            TrimHistory(System.Diagnostics.Stopwatch.GetTimestamp());
        }

        /// <summary>
        /// Expects a data URL and decodes the base64 text after the first comma. Input without a
        /// comma gives null, and bad base64 throws to the caller. The result is redrawn into a new
        /// premultiplied bitmap, so the memory stream, which a GDI+ stream bitmap depends on, can
        /// be disposed. SourceCopy writes alpha as it is instead of blending it over the cleared
        /// background.
        /// </summary>
        private static Bitmap DecodePng(string data)
        {
            int comma = data.IndexOf(',');
            if (comma < 0) return null;
            byte[] raw = Convert.FromBase64String(data.Substring(comma + 1));
            using (var stream = new MemoryStream(raw))
            using (var decoded = new Bitmap(stream))
            {
                var premultiplied = new Bitmap(decoded.Width, decoded.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                using (var pg = Graphics.FromImage(premultiplied))
                {
                    pg.Clear(Color.Transparent);
                    pg.CompositingMode = CompositingMode.SourceCopy;
                    pg.DrawImage(decoded, 0, 0, decoded.Width, decoded.Height);
                }
                return premultiplied;
            }
        }
        public void SetCursorDpr(string data, double k)
        {
            try
            {
                // The new bitmap is stored before the old one is disposed, so the field never
                // holds a disposed image. A decode failure clears the art and resets the scale to
                // 1.
                Bitmap old = dprArt;
                dprArt = string.IsNullOrEmpty(data) ? null : DecodePng(data);
                dprK = k;
                if (old != null) old.Dispose();
            }
            catch { dprArt = null; dprK = 1; }
        }
        public void SetCursorHi(string data, int k)
        {
            try
            {
                Bitmap old = hiArt;
                hiArt = string.IsNullOrEmpty(data) ? null : DecodePng(data);
                // Clamps the factor into 1..4: 6 becomes 4, and 0 becomes 1.
                hiK = Math.Max(1, Math.Min(4, k));
                if (old != null) old.Dispose();
            }
            catch { hiArt = null; hiK = 1; }
        }

        /// <summary>
        /// The sharp path needs high-resolution art at a factor above 1 and a single-frame cursor
        /// with no underlay. Classic images, native or Windows-arrow mode, and the saver each turn
        /// it off.
        /// </summary>
        private bool SharpOn()
        {
            return !Settings.NativeCursor && !Settings.WinArrow && SharpCursor && hiArt != null && hiK > 1
                && underArt == null && artFrames.Count < 2 && Native.ClassicImages == null && !saverActive;
        }

        private bool MovingCursor()
        {
            return Settings.Spin != "off" || Settings.Motion != "off" || Settings.Pulse || Settings.CursorCycle
                || artFrames.Count > 1 || underArt != null;
        }

        private bool OverlayCursor()
        {
            // The overlay draws the pointer itself only when artwork exists and it is either a
            // sharp static image or animated.
            return !Settings.NativeCursor && !saverActive && CursorArtwork != null && (SharpOn() || MovingCursor());
        }

        // Either the overlay draws the artwork (the real pointer becomes a transparent one)
        // or the artwork is handed to the system cursor.
        private void EmitCursor(Bitmap img, Point hot, int k)
        {
            lock (curLock)
            {
                if (OverlayCursor() && (k > 1 || MovingCursor()))
                {
                    // The overlay keeps its own copy, so the caller may dispose img afterwards.
                    // The old copy is disposed only after the swap.
                    Bitmap copy = new Bitmap(img);
                    Bitmap previous = sharpImg;
                    sharpImg = copy;
                    sharpHot = hot;
                    sharpK = k;
                    if (previous != null) previous.Dispose();
                    // The system pointer is swapped for a 32x32 fully transparent image, so only
                    // the overlay's drawing is visible.
                    if (!Native.PointerHidden)
                    {
                        using (var blank = new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                        {
                            using (var bg = Graphics.FromImage(blank)) bg.Clear(Color.Transparent);
                            Native.SetSystemCursorImage(blank, new Point(0, 0), false);
                        }
                    }
                    // Animated art is redrawn on every frame anyway, so only static art needs this
                    // immediate repaint.
                    if (!MovingCursor()) RefreshFrame();
                    return;
                }
                // On the system-cursor path, any overlay copy is dropped and one frame is rendered
                // to erase it from the screen.
                Bitmap stale = sharpImg;
                sharpImg = null;
                if (stale != null)
                {
                    stale.Dispose();
                    RefreshFrame();
                }
                Native.SetSystemCursorImage(img, hot);
            }
        }

        private Bitmap WinArrowArt(out Point hot)
        {
            // The key includes every setting that changes the arrow's look. An unchanged key
            // returns the cached bitmap without reloading it.
            string key = Settings.CursorColor.ToArgb() + "|" + Settings.Outline + "|" + Settings.OutlineColor.ToArgb()
                + "|" + Settings.Size + "|" + ClassicCursorArt.WinPointerPx(Settings);
            if (winArrowBmp == null || key != winArrowKey)
            {
                Bitmap art = null;
                Point artHot = Point.Empty;
                // ARROW is the standard arrow cursor ID (IDC_ARROW). If loading fails, null is
                // returned and the previously cached bitmap is left as it was.
                try { art = ClassicCursorArt.FromWindows(Settings, ClassicCursorArt.ARROW, ClassicCursorArt.EdgeOf(Settings), out artHot); } catch { }
                if (art == null)
                {
                    hot = Point.Empty;
                    return null;
                }
                Bitmap old = winArrowBmp;
                winArrowBmp = art;
                winArrowHot = artHot;
                winArrowKey = key;
                if (old != null) old.Dispose();
            }
            hot = winArrowHot;
            return winArrowBmp;
        }

        // The high-resolution artwork resampled once to the scale it is drawn at.
        private Bitmap DpiArt(double ds)
        {
            // The cache hits only for the same source object and a scale within 0.001. Scaling
            // uses ds/hiK: 128 px art at hiK 4 drawn at ds 1.5 becomes 48 px, and each side is at
            // least 1 px. hiArt must be non-null.
            Bitmap source = hiArt;
            if (dpiArtBmp != null && dpiArtSrc == source && Math.Abs(dpiArtScale - ds) < 0.001) return dpiArtBmp;
            double factor = ds / hiK;
            var scaled = new Bitmap(Math.Max(1, (int)Math.Round(source.Width * factor)), Math.Max(1, (int)Math.Round(source.Height * factor)), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (var sg = Graphics.FromImage(scaled))
            {
                sg.Clear(Color.Transparent);
                sg.InterpolationMode = InterpolationMode.HighQualityBicubic;
                sg.PixelOffsetMode = PixelOffsetMode.HighQuality;
                sg.DrawImage(source, new Rectangle(0, 0, scaled.Width, scaled.Height));
            }
            Bitmap old = dpiArtBmp;
            dpiArtBmp = scaled;
            dpiArtSrc = source;
            dpiArtScale = ds;
            if (old != null) old.Dispose();
            return scaled;
        }

        /// <summary>
        /// True when the top-level window under the pointer belongs to this process. Test mode and
        /// any failure give false.
        /// </summary>
        private bool PointerOverUs()
        {
            if (TestMode) return false;
            try
            {
                nint window = WindowFromPoint(Cursor.Position);
                nint root = Native.GetAncestor(window, 2u);
                if (root != IntPtr.Zero) window = root;
                uint pid;
                GetWindowThreadProcessId(window, out pid);
                // GetCurrentProcess runs on every call and returns a new Process object each time.
                return (int)pid == System.Diagnostics.Process.GetCurrentProcess().Id;
            }
            catch { return false; }
        }

        private Point idleP;
        private long idleSinceT;
        private long idleDrawT;
        private const int BF = 320;
        /// <summary>
        /// Parallel arrays with room for BF = 320 entries; bfN counts how many are live.
        /// </summary>
        private double[] bfX = new double[BF], bfY = new double[BF], bfVx = new double[BF], bfVy = new double[BF];
        private double[] bfR = new double[BF], bfL = new double[BF], bfLife = new double[BF], bfPh = new double[BF];
        private int bfN;
        private readonly Random bfRnd = new Random();
        private long bfLast;
        private static readonly string[] WideTrails = { "hscan" };
        private bool lowDetail;
        private long lowSince;
        private double renderMsEma;
        private Pen piecePen;
        /// <summary>
        /// Each thread gets its own brush. The static is not initialised per thread, so it starts
        /// null on every thread that touches it.
        /// </summary>
        [ThreadStatic] private static SolidBrush fillBrush;
        private static readonly Color[] BULBS = { Color.FromArgb(1, 200, 0, 0), Color.FromArgb(1, 225, 170, 0), Color.FromArgb(1, 0, 125, 195), Color.FromArgb(1, 0, 158, 55), Color.FromArgb(1, 118, 0, 190) };
        private static readonly Color[] EGGS = { Color.FromArgb(110, 224, 90, 104), Color.FromArgb(110, 222, 145, 222), Color.FromArgb(110, 234, 214, 64), Color.FromArgb(110, 92, 201, 120), Color.FromArgb(110, 142, 188, 236), Color.FromArgb(110, 214, 142, 198), Color.FromArgb(110, 232, 170, 92), Color.FromArgb(110, 172, 148, 218), Color.FromArgb(110, 130, 205, 172), Color.FromArgb(110, 202, 202, 208) };
        private double autoMs;
        private bool rightDown;

        private static readonly int[][,] PIPS = DicePips.Faces;
        private bool noHead;
        private bool headPass;
        /// <summary>
        /// Head direction starts as a unit vector pointing right and keeps that value until the
        /// pointer first moves between 1.5 and 400 px.
        /// </summary>
        private double headDirX = 1.0, headDirY;
        private int csN = -1;
        private double csOff, csV;
        private long csT;
        private bool csFly;
        /// <summary>
        /// Ten x,y pairs that mirror each other across x = 0.
        /// </summary>
        private static readonly double[] HEARTPTS = { 0, -0.005, 0.4, -0.55, 0.8, -0.2, 0.8, 0.3, 0.4, 0.75, 0, 0.9, -0.4, 0.75, -0.8, 0.3, -0.8, -0.2, -0.4, -0.55 };
        /// <summary>
        /// Eight rows of eleven 0/1 characters; each row reads the same backwards.
        /// </summary>
        private static readonly string[] INVADER = { "00100000100", "00010001000", "00111111100", "01101110110", "11111111111", "10111111101", "10100000101", "00011011000" };
        private double[] fX, fY, fVX, fVY, fSP;
        private long fT0;
        /// <summary>
        /// Static, so all Overlay instances share one path.
        /// </summary>
        private static GraphicsPath heartShape;
        /// <summary>
        /// Trail name -> the DrawTrailList_N chunk whose code draws it. Keys are bare names, as
        /// DrawTrailList looks them up; names not listed (line, rainbow, dash, inf_*, ...) fall to chunk 0.
        /// </summary>
        private static readonly Dictionary<string, int> DrawTrailListChunk = new Dictionary<string, int>
        {
            { "starsaber", 1 }, { "halorings", 1 }, { "warpstars", 1 }, { "plasmaarc", 1 }, { "nebulacloud", 1 }, { "solarsystem", 1 }, { "lightningdash", 1 }, { "prismtrail", 1 }, { "slicetrail", 1 }, { "bladetrail", 1 }, { "aztserpent", 1 }, { "aztsun", 1 },
            { "azteagle", 2 },
            { "aztmoth", 3 },
            { "cphoenix", 4 },
            { "ckitsune", 5 }, { "ckoi", 5 },
            { "cmanta", 6 }, { "cjelly", 6 },
            { "cdfly", 7 },
            { "cmoth", 8 },
            { "cseadragon", 9 }, { "chummer", 9 }, { "ccentipede", 9 },
            { "cmilli", 10 }, { "awhale", 10 }, { "asquid", 10 },
            { "ascorp", 11 }, { "awraith", 11 }, { "awasp", 11 },
            { "aseraph", 12 }, { "aufo", 12 }, { "atrilo", 12 }, { "anaut", 12 }, { "aeye", 12 }, { "bkraken", 12 },
            { "bviper", 13 }, { "bturtle", 13 }, { "baxo", 13 },
            { "bangler", 14 }, { "bhydra", 14 }, { "bbat", 14 }, { "bworm", 14 },
            { "bowl", 15 }, { "blion", 15 },
            { "zbolt", 16 }, { "zcircr", 16 }, { "zgear", 16 }, { "zsnow", 16 }, { "zmobr", 16 }, { "zaurr", 16 }, { "zstar", 16 }, { "zhole", 16 }, { "zwormr", 16 }, { "zplasma", 16 }, { "zhex", 16 }, { "sgolden", 16 }, { "sflower", 16 }, { "smetatron", 16 }, { "syantra", 16 }, { "storus", 16 }, { "snautilus", 16 }, { "svesica", 16 }, { "smerkaba", 16 }, { "schakra", 16 }, { "sphyllo", 16 }, { "meteorstorm", 16 },
            { "dfire", 17 },
            { "dfrost", 18 },
            { "dstorm", 19 },
            { "dshadow", 20 },
            { "dfairy", 21 },
            { "dvenom", 22 },
            { "dvoid", 23 },
            { "dcrystal", 24 },
            { "dsolar", 25 },
            { "dcosmic", 26 },
            { "jadeserpent", 27 }, { "moonserpent", 27 }, { "embernaga", 27 },
            { "dholo", 28 }, { "globeorbit", 28 }, { "babysteps", 28 }, { "stroll", 28 }, { "compass", 28 }, { "blaze", 28 }, { "finishline", 28 },
            { "globes", 29 }, { "tiretracks", 29 }, { "mountains", 29 }, { "orbitring", 29 }, { "legend", 29 }, { "pixelsnake", 29 }, { "mazerunner", 29 }, { "echo", 29 }, { "dots", 29 }
        };
        private double[] mzD;
        private long mzStamp;
        private Point arcHead, arcTail;
        private double spAcc;
        private Point spLastP;
        private bool spHas;
        private double SnL, SnT, SnR, SnB;
        // Click effect name -> the ClickFx_N chunk that draws it; names not listed fall to chunk 0.
        private static readonly Dictionary<string, int> ClickFxChunk = new Dictionary<string, int>
        {
            { "shotblast", 1 }, { "rocketfire", 1 }, { "sniperfire", 1 }, { "laserpew", 1 }, { "synthsun", 1 }, { "neonheart", 1 }, { "shatter", 1 }, { "gridwarp", 1 }, { "photonburst", 1 }, { "tractorbeam", 1 }, { "hyperjump", 1 }, { "saberclash", 1 }, { "bigbang", 1 }, { "starbirth", 1 }, { "thunderclap", 1 }, { "flamethrower", 1 },
            { "uzi", 2 }, { "crossbow", 2 }, { "bowshot", 2 }, { "katanaslash", 2 }, { "crossslash", 2 }, { "katanathrow", 2 }, { "shurikenthrow", 2 }, { "frostnova", 2 }, { "shadowrift", 2 }, { "fairyburst", 2 }, { "venomburst", 2 }, { "runesigil", 2 }, { "grenade", 2 },
            { "prismburst", 3 }, { "phoenixrise", 3 }, { "foxfire", 3 }, { "koiripple", 3 }, { "bioglow", 3 }, { "sunstone", 3 },
            { "pyramidpulse", 4 }, { "ktess", 4 }, { "kknot35", 4 }, { "kspiro4", 4 }, { "kkal6", 4 }, { "kattr1", 4 }, { "kbolt", 4 }, { "kmand2", 4 }, { "kmand3", 4 }, { "kwave", 4 }, { "kgal2", 4 }, { "kworm2", 4 }, { "kfil2", 4 }, { "kgear", 4 }, { "ksnow", 4 }, { "kcirc2", 4 }, { "khole", 4 },
            { "kepi2", 5 }, { "kmob", 5 }, { "kaur", 5 }, { "khex2", 5 }, { "cflower", 5 }, { "cmetatron", 5 }, { "cyantra", 5 }, { "cgolden", 5 }, { "cphyllo", 5 }, { "ctorus", 5 }, { "cmerkaba", 5 }, { "cvesica", 5 }, { "clotus", 5 }, { "cseed", 5 }, { "meteorimpact", 5 }, { "cowabduct", 5 }, { "rocketlaunch", 5 }, { "bulletholes", 5 }, { "vinesprout", 5 }, { "cashburst", 5 },
            { "lavasplash", 6 }, { "wormhole", 6 }, { "blackhole", 6 }, { "galaxy", 6 }, { "supernova", 6 }, { "pulsar", 6 }, { "eclipse", 6 }, { "warp", 6 }, { "portal", 6 }, { "atom", 6 }, { "meteors", 6 }, { "hexwave", 6 }, { "trispin", 6 }, { "squares", 6 }, { "kaleido", 6 }, { "starline", 6 }, { "mandala", 6 }, { "target", 6 }, { "radar", 6 }, { "prism", 6 }, { "pixelblast", 6 }, { "flame", 6 }, { "snowflake", 6 }, { "splash", 6 }, { "bloom", 6 }, { "sunrays", 6 }, { "vortex", 6 }, { "notes", 6 }, { "coins", 6 }, { "pop", 6 }, { "glitch", 6 }
        };
        /// <summary>
        /// Separate list, so the main history is never reordered or cut while a thinned copy is
        /// used.
        /// </summary>
        private readonly System.Collections.Generic.List<PointAge> thinHist = new System.Collections.Generic.List<PointAge>();
        private double[] trArc = new double[0];
        private double[] arcD = new double[0];
        private int arcCount = -1;
        private nint frameBits = IntPtr.Zero;
        /// <summary>
        /// Static font and string format shared by every Overlay instance.
        /// </summary>
        static Font popFont;
        static StringFormat centerFormat;
    }
}
