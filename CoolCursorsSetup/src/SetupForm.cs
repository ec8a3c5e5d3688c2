/*
 * Runs a setup or uninstall wizard in one fixed-size window. A custom-painted banner shows
 * drifting sparks, a looping frame animation and step dots. Below it, a page panel whose controls
 * are rebuilt by each page method. A single 16 ms UI timer drives all motion through shared fields
 * (phase, shownProgress, checkAnim) and repaints only the regions that change. Install and
 * uninstall work runs on a background thread that reports back through BeginInvoke and then
 * switches to the done or failure page. In uninstall mode, closing the window starts a hidden cmd
 * that deletes the files that were still locked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace CoolCursorsSetup
{
    // The installer window: gradient banner, custom-drawn controls, animated progress and check.
    internal sealed class SetupForm : Form
    {
        /// <summary>
        /// Layout size in unscaled units; drawing multiplies by Theme.S and control bounds go
        /// through Theme.P, so these numbers never hold pixels directly.
        /// </summary>
        private const int W = 720, H = 520, BannerH = 150;
        /// <summary>
        /// Shared install settings: the custom page writes the toggles into it, Installer.Run reads
        /// it, and the done page reads Desktop, Pin, PinWorked, Startup and Launch back from it.
        /// </summary>
        private readonly Options opt = Installer.Defaults();
        private readonly bool uninstall;
        private readonly string uninstallDir;
        /// <summary>
        /// The area under the banner; every page method clears and refills its Controls, and
        /// PaintPage draws the progress bar and check onto it.
        /// </summary>
        private readonly Panel page = new DbPanel();
        /// <summary>
        /// phase grows by 0.016 per tick as an animation clock; progress is the reported target in
        /// 0..1, and shownProgress eases toward it for display.
        /// </summary>
        private float phase, progress, shownProgress;
        /// <summary>
        /// Wizard position 0 to 3, matching the four step-dot labels; 2 also turns on the progress
        /// bar in PaintPage.
        /// </summary>
        private int step;
        private float checkAnim = -1f; // -1 until the done page
        /// <summary>
        /// Paths Installer.Uninstall could not remove; OnFormClosed turns them into delete
        /// commands. A trailing backslash marks a directory.
        /// </summary>
        private System.Collections.Generic.List<string> leftovers = new System.Collections.Generic.List<string>();
        private readonly System.Windows.Forms.Timer anim = new System.Windows.Forms.Timer { Interval = 16 };
        /// <summary>
        /// Each spark is {x, y, twinkle offset 0..1, speed 0.3..1.7} in unscaled banner
        /// coordinates.
        /// </summary>
        private readonly List<float[]> sparks = new List<float[]>();
        private readonly Random rnd = new Random();
        /// <summary>
        /// Parallel to dragonPos: entry i holds the encoded image bytes of frame i, or null when
        /// the file gave that frame zero length.
        /// </summary>
        private readonly List<byte[]> dragonPng = new List<byte[]>();
        private readonly List<Point> dragonPos = new List<Point>();
        /// <summary>
        /// Reference width and height of the animation; the header of the embedded file overwrites
        /// these defaults, and OnPaint scales by W / dragonW.
        /// </summary>
        private int dragonW = 1080, dragonH = 225;
        private Bitmap dragonBmp;
        /// <summary>
        /// Index of the frame currently decoded into dragonBmp, or -1 before any; OnPaint also uses
        /// it to look up the frame's offset.
        /// </summary>
        private int dragonIdx = -1;
        private readonly System.Diagnostics.Stopwatch dragonClock = new System.Diagnostics.Stopwatch();

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(IntPtr h, int attr, ref int v, int size);
        [DllImport("winmm.dll")]
        private static extern int timeBeginPeriod(int ms);

        /// <summary>
        /// Picks the frame for the current time at 60 frames per second and decodes it only when
        /// the index changes, keeping one bitmap cached.
        /// </summary>
        private Bitmap DragonFrame()
        {
            int n = dragonPng.Count;
            if (n == 0) return null;
            // The cycle is n frames plus 60 empty slots, so each loop ends with about one second
            // of nothing drawn. Example with n = 120 at 2500 ms: 2500*60/1000 = 150, 150 % 180 =
            // 150, which is at least 120, so null is returned.
            int idx = (int)(dragonClock.ElapsedMilliseconds * 60 / 1000 % (n + 60));
            if (idx >= n) return null; // a blink
            if (dragonPng[idx] == null) return null;
            // The new bitmap is built before the old one is disposed. A decode failure leaves
            // dragonBmp null but still records the index, so that frame is not decoded again until
            // the index moves on.
            if (idx != dragonIdx)
            {
                Bitmap old = dragonBmp;
                dragonBmp = null;
                // The bitmap is copied out of the stream-backed image so it stays valid after the
                // MemoryStream and image are disposed.
                try { using (var ms = new MemoryStream(dragonPng[idx])) using (Image img = Image.FromStream(ms)) dragonBmp = new Bitmap(img); }
                catch { }
                dragonIdx = idx;
                if (old != null) old.Dispose();
            }
            return dragonBmp;
        }

        /// <summary>
        /// Sets up the window, loads the embedded icon and animation, seeds the sparks, starts the
        /// timer and shows the first page. When uninstall is true, dir is the installed folder that
        /// will be removed.
        /// </summary>
        public SetupForm(bool uninstall, string dir)
        {
            this.uninstall = uninstall;
            this.uninstallDir = dir;
            Text = uninstall ? "Uninstall Cool Cursors" : "Cool Cursors Setup";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            AutoScaleMode = AutoScaleMode.None;
            // AutoScaleMode is off and the client size is scaled by hand through Theme.P, so the
            // fixed layout below scales the same way everywhere.
            ClientSize = new Size(Theme.P(W), Theme.P(H));
            BackColor = Theme.Bg;
            ForeColor = Theme.Fg;
            Font = Theme.F("Segoe UI", 10);
            DoubleBuffered = true;
            try
            {
                using (Stream st = Assembly.GetExecutingAssembly().GetManifestResourceStream("setup.ico"))
                    if (st != null) Icon = new Icon(st);
            }
            catch { }

            // The dragon, decoded from the embedded file and looped on a timer.
            try
            {
                using (Stream st = Assembly.GetExecutingAssembly().GetManifestResourceStream("dragon.bin"))
                    if (st != null)
                    {
                        // Layout: three Int32 values (frame count, width, height), then for each
                        // frame an x, a y, a byte length and that many bytes.
                        using (BinaryReader br = new BinaryReader(st))
                        {
                            int n = br.ReadInt32();
                            dragonW = br.ReadInt32();
                            dragonH = br.ReadInt32();
                            for (int i = 0; i < n; i++)
                            {
                                int x = br.ReadInt32(), y = br.ReadInt32();
                                int len = br.ReadInt32();
                                dragonPos.Add(new Point(x, y));
                                // A zero length stores null so indices stay aligned with
                                // dragonPos; DragonFrame returns null for such frames.
                                dragonPng.Add(len > 0 ? br.ReadBytes(len) : null);
                            }
                        }
                    }
            }
            catch { dragonPng.Clear(); }

            // A 1 ms timer resolution for the animation.
            try { timeBeginPeriod(1); } catch { }
            // DragonFrame derives the frame index from this clock, so the loop runs at the same
            // speed whatever the timer's real tick rate.
            dragonClock.Start();

            // The page sits directly under the banner, so page-relative y values in PaintPage and
            // the page methods start at the banner's bottom edge.
            page.SetBounds(0, Theme.P(BannerH), Theme.P(W), Theme.P(H - BannerH));
            page.BackColor = Theme.Bg;
            Controls.Add(page);
            page.Paint += PaintPage;

            for (int i = 0; i < 26; i++)
                sparks.Add(new float[] { (float)rnd.NextDouble() * W, (float)rnd.NextDouble() * BannerH,
                                         (float)rnd.NextDouble(), 0.3f + (float)rnd.NextDouble() * 1.4f });

            // At 16 ms per tick, phase advances about one unit per second. shownProgress closes
            // 12% of the remaining gap each tick: from 0 toward 0.5 it shows 0.06, then about
            // 0.113.
            anim.Tick += delegate
            {
                phase += 0.016f;
                shownProgress += (progress - shownProgress) * 0.12f;
                // checkAnim goes from 0 to 1 in 0.03 steps, about 34 ticks; the page only repaints
                // while it is still growing.
                if (checkAnim >= 0 && checkAnim < 1f) { checkAnim += 0.03f; if (checkAnim > 1f) checkAnim = 1f; page.Invalidate(); }
                // During work only the page strip from y 120 to 210 is repainted, covering the bar
                // at 150 and the percent text at 172.
                if (step == 2) page.Invalidate(new Rectangle(0, Theme.P(120), Theme.P(W), Theme.P(90)));
                // The banner is repainted on every tick because sparks and animation frames move
                // continuously.
                Invalidate(new Rectangle(0, 0, Theme.P(W), Theme.P(BannerH)));
            };
            anim.Start();

            if (uninstall) UninstallPage(); else WelcomePage();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Asks the window manager to set a window attribute once the handle exists; failure
            // leaves the default frame.
            try { int dark = 1; DwmSetWindowAttribute(Handle, 20, ref dark, 4); } catch { }
        }

        /// <summary>
        /// Paints the banner in unscaled coordinates: gradient background, sparks, the current
        /// animation frame, title, subtitle and, for setup only, the step dots.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // After this, all coordinates in this method are unscaled layout units.
            g.ScaleTransform(Theme.S, Theme.S);

            Rectangle band = new Rectangle(0, 0, W, BannerH);
            using (LinearGradientBrush bg = new LinearGradientBrush(band,
                Color.FromArgb(48, 16, 96), Color.FromArgb(8, 54, 92), 0f))
            {
                // A three-stop blend keeps the middle from going muddy.
                ColorBlend cb = new ColorBlend();
                cb.Colors = new Color[] { Color.FromArgb(52, 14, 98), Color.FromArgb(78, 18, 92), Color.FromArgb(10, 58, 96) };
                cb.Positions = new float[] { 0f, 0.45f, 1f };
                bg.InterpolationColors = cb;
                g.FillRectangle(bg, band);
            }
            foreach (float[] s in sparks)
            {
                // Brightness swings between 0 and 1 with a per-spark offset and speed, giving
                // alpha 40 to 190.
                float twink = (float)(0.5 + 0.5 * Math.Sin(phase * 3f * s[3] + s[2] * 9f));
                // Sparks drift right at 12 units per second times their speed and wrap around at
                // the banner width.
                float x = (float)((s[0] + phase * 12f * s[3]) % W);
                using (SolidBrush sb = new SolidBrush(Color.FromArgb((int)(40 + 150 * twink), 255, 255, 255)))
                    g.FillEllipse(sb, x, s[1], 1.6f * s[3] + 0.6f, 1.6f * s[3] + 0.6f);
            }
            // The dragon, scaled to the full banner width.
            Bitmap frame = DragonFrame();
            // dragonIdx is valid here because DragonFrame has just set it for the returned frame.
            if (frame != null)
            {
                // Scales both frame offset and size. With the default width 1080, s is about
                // 0.667, so a frame at x 540 is drawn at x 360.
                float s = (float)W / dragonW;
                Point p = dragonPos[dragonIdx];
                InterpolationMode oldInterp = g.InterpolationMode;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(frame, new RectangleF(p.X * s, p.Y * s,
                    frame.Width * s, frame.Height * s));
                // Interpolation and pixel offset are restored so the text and dots drawn next are
                // not affected.
                g.InterpolationMode = oldInterp;
                g.PixelOffsetMode = PixelOffsetMode.Default;
            }

            // The gradient runs downward at 90 degrees, from white at the top of the title to a
            // pale violet.
            using (Font title = Theme.F1("Segoe UI Black", 25))
            using (LinearGradientBrush tb = new LinearGradientBrush(new Rectangle(30, 26, 300, 50),
                Color.White, Color.FromArgb(216, 200, 255), 90f))
                g.DrawString("Cool Cursors", title, tb, 26f, 24f);
            using (Font sub = Theme.F1("Segoe UI", 10))
            using (SolidBrush sb = new SolidBrush(Color.FromArgb(215, 205, 245)))
                g.DrawString(uninstall ? "Remove the app from this PC" : "Trails and Mouse Effects",
                    sub, sb, 31f, 72f);

            // Step dots, like the app's own pages.
            if (!uninstall)
            {
                string[] labels = { "Welcome", "Options", "Install", "Done" };
                for (int i = 0; i < 4; i++)
                {
                    float x = 32 + i * 74f, y = BannerH - 38;
                    // Current step is white, earlier steps use Theme.A3 and later ones are dim.
                    bool cur = (i == step || (i == 2 && step == 2));
                    bool past = (i < step);
                    // Each dot after the first gets a connector from the previous dot, bright once
                    // that step is reached.
                    if (i > 0)
                        using (Pen ln = new Pen(Color.FromArgb(past || cur ? 200 : 70, 255, 255, 255), 2f))
                            g.DrawLine(ln, x - 64, y + 5, x - 4, y + 5);
                    using (SolidBrush sb = new SolidBrush(cur ? Color.White : (past ? Theme.A3 : Color.FromArgb(70, 255, 255, 255))))
                        g.FillEllipse(sb, x - 5, y, 10, 10);
                    using (Font f = Theme.F1("Segoe UI", 8))
                    using (SolidBrush sb = new SolidBrush(cur ? Color.White : Color.FromArgb(150, 255, 255, 255)))
                        g.DrawString(labels[i], f, sb, x - 18, y + 13);
                }
            }
        }

        /// <summary>
        /// Draws a white outlined pointer shape with its tip at (x, y), in the caller's
        /// coordinates.
        /// </summary>
        private static void DrawArrow(Graphics g, float x, float y)
        {
            PointF[] pts = { new PointF(x, y), new PointF(x, y + 22), new PointF(x + 6f, y + 16), new PointF(x + 10f, y + 25),
                              new PointF(x + 13.5f, y + 23.5f), new PointF(x + 9.5f, y + 15), new PointF(x + 17, y + 15) };
            using (SolidBrush b = new SolidBrush(Color.White)) g.FillPolygon(b, pts);
            using (Pen p = new Pen(Color.FromArgb(30, 20, 60), 1.4f)) g.DrawPolygon(p, pts);
        }

        /// <summary>
        /// Paints the page's own graphics: the progress bar while step is 2 and the done check
        /// whenever checkAnim is at least 0.
        /// </summary>
        private void PaintPage(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.ScaleTransform(Theme.S, Theme.S);

            if (step == 2)
            {
                RectangleF track = new RectangleF(40, 150, 640, 14);
                using (GraphicsPath p = Theme.Round(track, 7f))
                using (SolidBrush b = new SolidBrush(Theme.Card))
                    g.FillPath(b, p);
                // The fill keeps at least the track height of 14 so its rounded ends of radius 7
                // stay a pill shape at 0%.
                float fw = Math.Max(14f, 640 * shownProgress);
                RectangleF fill = new RectangleF(40, 150, fw, 14);
                using (GraphicsPath p = Theme.Round(fill, 7f))
                {
                    // The gradient spans the whole track rather than the fill, so colours stay in
                    // place as the bar grows.
                    using (LinearGradientBrush b = new LinearGradientBrush(new RectangleF(40, 150, 640, 14), Theme.A1, Theme.A3, 0f))
                        g.FillPath(b, p);
                    // A band of light sweeping along the filled part.
                    float sweep = 40 + (phase * 260f % (fw + 120)) - 60;
                    using (LinearGradientBrush b = new LinearGradientBrush(new RectangleF(sweep - 40, 150, 80, 14),
                        Color.FromArgb(0, 255, 255, 255), Color.FromArgb(0, 255, 255, 255), 0f))
                    {
                        ColorBlend cb = new ColorBlend();
                        cb.Colors = new Color[] { Color.FromArgb(0, 255, 255, 255), Color.FromArgb(110, 255, 255, 255), Color.FromArgb(0, 255, 255, 255) };
                        cb.Positions = new float[] { 0f, 0.5f, 1f };
                        b.InterpolationColors = cb;
                        // Clipping to the fill path keeps the band inside the rounded filled part;
                        // the old clip is restored afterwards.
                        Region oldClip = g.Clip;
                        g.SetClip(p);
                        g.FillRectangle(b, sweep - 40, 150, 80, 14);
                        g.Clip = oldClip;
                    }
                }
                // Uses the eased value, so the percentage counts up smoothly rather than jumping
                // with each report.
                Theme.Text(g, ((int)Math.Round(shownProgress * 100)) + "%", "Segoe UI Semibold", 10,
                    new RectangleF(600, 172, 80, 20), Theme.Dim, TextFormatFlags.Right);
            }

            // The done page's check: a soft halo, a growing disc, then the tick drawn in two strokes.
            if (checkAnim >= 0)
            {
                float cx = 72, cy = 64, r = 28;
                float t = checkAnim;
                // Cubic ease-out: fast at first and slowing toward 1; at t = 0.5 it is already
                // 0.875.
                float ease = 1f - (1f - t) * (1f - t) * (1f - t);
                // The halo grows 8 units past the disc and fades in up to alpha 60.
                using (SolidBrush b = new SolidBrush(Color.FromArgb((int)(60 * ease), Theme.A3)))
                    g.FillEllipse(b, cx - r - 8 * ease, cy - r - 8 * ease, (r + 8 * ease) * 2, (r + 8 * ease) * 2);
                using (LinearGradientBrush b = new LinearGradientBrush(new RectangleF(cx - r, cy - r, r * 2, r * 2), Theme.A1, Theme.A3, 45f))
                    g.FillEllipse(b, cx - r * ease, cy - r * ease, r * 2 * ease, r * 2 * ease);
                // The tick waits until 35% of the animation, then maps the rest to ct from 0 to 1.
                float ct = Math.Max(0f, (t - 0.35f) / 0.65f);
                if (ct > 0)
                {
                    using (Pen p = new Pen(Color.White, 5f) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
                    {
                        PointF a = new PointF(cx - 12, cy + 1), c = new PointF(cx - 3, cy + 10), d = new PointF(cx + 13, cy - 9);
                        // The first stroke uses the first half of ct and the second stroke the
                        // second half. At t = 0.675, ct is 0.5, so f1 is 1 and f2 is 0: the short
                        // stroke is complete and the long one is about to begin.
                        float f1 = Math.Min(1f, ct * 2f), f2 = Math.Max(0f, ct * 2f - 1f);
                        g.DrawLine(p, a, new PointF(a.X + (c.X - a.X) * f1, a.Y + (c.Y - a.Y) * f1));
                        if (f2 > 0) g.DrawLine(p, c, new PointF(c.X + (d.X - c.X) * f2, c.Y + (d.Y - c.Y) * f2));
                    }
                }
            }
        }

        /// <summary>
        /// Creates a pill button in unscaled layout units and adds it to the page; the caller wires
        /// Click.
        /// </summary>
        private Pill Btn(string text, bool primary, int x, int y, int w, int h)
        {
            Pill b = new Pill { Text = text, Primary = primary };
            b.SetBounds(Theme.P(x), Theme.P(y), Theme.P(w), Theme.P(h));
            page.Controls.Add(b);
            return b;
        }

        /// <summary>
        /// Adds a fixed-size transparent label to the page, in semibold when bold is set.
        /// </summary>
        private Label Lbl(string text, int x, int y, int w, int h, Color c, float size, bool bold = false)
        {
            Label l = new Label { Text = text, ForeColor = c, Font = Theme.F(bold ? "Segoe UI Semibold" : "Segoe UI", size),
                                  AutoSize = false, BackColor = Color.Transparent };
            l.SetBounds(Theme.P(x), Theme.P(y), Theme.P(w), Theme.P(h));
            page.Controls.Add(l);
            return l;
        }

        private Toggle Tog(string text, string hint, bool on, int x, int y, int w)
        {
            Toggle t = new Toggle(text, hint, on);
            // A toggle with a hint line gets 52 units of height instead of 40 to fit the second
            // line.
            t.SetBounds(Theme.P(x), Theme.P(y), Theme.P(w), Theme.P(hint == null ? 40 : 52));
            page.Controls.Add(t);
            return t;
        }

        /// <summary>
        /// Empties the page and stops the check so the next page starts from a blank state; both
        /// the page and the banner are repainted so the step dots update.
        /// </summary>
        private void Clear()
        {
            page.Controls.Clear();
            checkAnim = -1f;
            page.Invalidate();
            Invalidate();
        }

        // ---- pages ----

        private void Feature(int x, int y, string icon, string title, string text)
        {
            // Each card is its own double-buffered panel that paints a rounded card with an icon,
            // title and wrapped text.
            Panel card = new DbPanel { BackColor = Theme.Bg };
            card.SetBounds(Theme.P(x), Theme.P(y), Theme.P(204), Theme.P(84));
            card.Paint += delegate(object s, PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.ScaleTransform(Theme.S, Theme.S);
                // The half-unit inset keeps the 1-unit outline inside the panel edges.
                using (GraphicsPath p = Theme.Round(new RectangleF(0.5f, 0.5f, 203f, 83f), 14f))
                {
                    using (SolidBrush b = new SolidBrush(Theme.Card)) g.FillPath(b, p);
                    using (Pen pen = new Pen(Theme.Line)) g.DrawPath(pen, p);
                }
                Theme.Text(g, icon, "Segoe UI Emoji", 16, new RectangleF(8, 8, 40, 32), Theme.Fg, TextFormatFlags.Default);
                Theme.Text(g, title, "Segoe UI Semibold", 10, new RectangleF(48, 12, 150, 22), Theme.Fg, TextFormatFlags.Default);
                Theme.Text(g, text, "Segoe UI", 8.5f, new RectangleF(12, 42, 184, 38), Theme.Dim, TextFormatFlags.WordBreak);
            };
            page.Controls.Add(card);
        }

        /// <summary>
        /// First page in setup mode. When an installed folder is found, it offers update and
        /// uninstall; otherwise it offers a quick install.
        /// </summary>
        private void WelcomePage()
        {
            Clear();
            step = 0;
            Feature(40, 22, "✨", "9 million+ combos", "Mix 260+ cursors, 240+ trails and 140+ click effects.");
            Feature(258, 22, "🎮", "Arcade and medals", "Earn coins, medals and Epic Weapons as you go.");
            Feature(476, 22, "🌙", "Screensaver", "Your look flies around while the PC is idle.");
            string have = Program.InstalledFolder();
            // A non-null folder means an existing install, so the main button says update, and
            // Installer.Run goes over it with the same options.
            Pill go = Btn(have != null ? "Update / reinstall" : "Quick install", true, 40, 132, 640, 56);
            if (have != null)
            {
                Pill remove = Btn("Uninstall", false, 360, 222, 180, 44);
                remove.Click += delegate
                {
                    // Uninstall belongs to the installed copy, so the temp one runs it.
                    try
                    {
                        // Starts this same executable in uninstall mode with the found folder as a
                        // quoted argument, then closes this window whether or not the start
                        // worked.
                        Process.Start(new ProcessStartInfo(Application.ExecutablePath,
                            "--uninstall --from-temp \"" + have + "\"") { UseShellExecute = false });
                    }
                    catch (Exception ex) { Program.Log("Could not start uninstall: " + ex.Message); }
                    Close();
                };
            }
            Lbl("Just for you, no admin needed. Adds a desktop shortcut and a Start menu entry, then opens the app.",
                52, 192, 620, 20, Theme.Dim, 8.5f);
            Pill custom = Btn("Custom install", false, 40, 222, 300, 44);
            Pill cancel = Btn("Cancel", false, 560, 222, 120, 44);
            Lbl("Folder, shortcuts, taskbar pin, start with Windows, screensaver and more",
                52, 270, 400, 20, Theme.Dim, 8.5f);
            Lbl("Version " + Program.Version + "  ·  By installing you agree to the Cool Cursors License Agreement.",
                40, 300, 640, 18, Theme.Dim, 8f);
            go.Click += delegate { Install(); };
            custom.Click += delegate { CustomPage(); };
            cancel.Click += delegate { Close(); };
        }

        /// <summary>
        /// Shows the options page, prefilled from opt; opt is written only when Install is pressed
        /// with a valid path, so Back discards the changes.
        /// </summary>
        private void CustomPage()
        {
            Clear();
            step = 1;
            Lbl("Install to", 40, 14, 200, 18, Theme.Dim, 9f);
            TextBox path = new TextBox { Text = opt.Folder, BackColor = Theme.Card, ForeColor = Theme.Fg, BorderStyle = BorderStyle.FixedSingle,
                                         Font = Theme.F("Segoe UI", 10) };
            path.SetBounds(Theme.P(40), Theme.P(34), Theme.P(520), Theme.P(26));
            page.Controls.Add(path);
            Pill browse = Btn("Browse", false, 570, 30, 110, 34);
            browse.Click += delegate
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    dlg.Description = "Choose where to install Cool Cursors";
                    // An empty SelectedPath is used when the typed folder does not exist yet.
                    dlg.SelectedPath = Directory.Exists(path.Text) ? path.Text : "";
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        path.Text = dlg.SelectedPath.EndsWith("Cool Cursors") ? dlg.SelectedPath
                            : Path.Combine(dlg.SelectedPath, "Cool Cursors");
                }
            };

            int wid = 314, left = 40, right = 366;
            Toggle desk = Tog("Desktop shortcut", null, opt.Desktop, left, 76, wid);
            Toggle start = Tog("Start menu shortcut", null, opt.StartMenu, left, 122, wid);
            Toggle pin = Tog("Pin to taskbar", "Windows 11 may ask you to pin it yourself", opt.Pin, left, 168, wid);
            Toggle launch = Tog("Open Cool Cursors when done", null, opt.Launch, left, 226, wid);
            Toggle boot = Tog("Start with Windows", "Opens quietly in the tray when you sign in", opt.Startup, right, 76, wid);
            Toggle fx = Tog("Turn effects on at launch", null, opt.EffectOn, right, 134, wid);
            Toggle saver = Tog("Cursor screensaver", "Plays your look when the mouse sits idle", opt.Saver, right, 180, wid);
            Toggle tray = Tog("Keep running in the tray", null, opt.Tray, left, 272, wid);
            Pill back = Btn("Back", false, 366, 300, 120, 44);
            Pill go = Btn("Install", true, 500, 296, 180, 50);
            back.Click += delegate { WelcomePage(); };
            go.Click += delegate
            {
                string p = path.Text.Trim();
                // Requires at least four characters and a rooted path; "C:\" is only three
                // characters and is rejected, as is any relative path.
                if (p.Length < 4 || !Path.IsPathRooted(p))
                {
                    MessageBox.Show(this, "Please choose a full folder path, like C:\\Apps\\Cool Cursors.", Text);
                    return;
                }
                opt.Folder = p;
                opt.Desktop = desk.On; opt.StartMenu = start.On; opt.Pin = pin.On; opt.Launch = launch.On;
                opt.Startup = boot.On; opt.EffectOn = fx.On; opt.Saver = saver.On;
                // Popups is always off from this page; it has no toggle.
                opt.Popups = false;
                opt.Tray = tray.On;
                Install();
            };
        }

        /// <summary>
        /// Turns the page into the progress view for step 2 and hides the title-bar close box while
        /// work runs; the finishing callbacks turn it back on.
        /// </summary>
        private void Working(string title)
        {
            Clear();
            step = 2;
            progress = shownProgress = 0f;
            Lbl(title, 40, 60, 640, 34, Theme.Fg, 16f, true);
            // statusLabel has to exist before any Report call, since Report writes to it.
            statusLabel = Lbl("", 40, 100, 640, 22, Theme.Dim, 10f);
            ControlBox = false;
        }

        private Label statusLabel;

        /// <summary>
        /// Called on the worker thread. The label and progress are updated on the UI thread through
        /// BeginInvoke, and the sleep slows only the worker.
        /// </summary>
        private void Report(int pct, string msg)
        {
            BeginInvoke((MethodInvoker)delegate
            {
                statusLabel.Text = msg;
                progress = pct / 100f;
            });
            // A brief pause gives each step a visible beat instead of a blink.
            Thread.Sleep(140);
        }

        /// <summary>
        /// Runs Installer.Run on a background STA thread with Report as its progress callback, then
        /// returns to the UI thread to show the done or failure page.
        /// </summary>
        private void Install()
        {
            Working("Installing Cool Cursors...");
            Exception err = null;
            Thread th = new Thread(delegate ()
            {
                // Any exception is kept in err so the UI thread shows it on the failure page
                // instead of letting the thread crash.
                try { Installer.Run(opt, Report); }
                catch (Exception ex) { err = ex; }
                // The short pause lets the bar ease close to its final value before the page
                // changes.
                Thread.Sleep(300);
                BeginInvoke((MethodInvoker)delegate
                {
                    ControlBox = true;
                    if (err != null) Failed(err); else DonePage();
                });
            });
            // As a background thread it does not keep the process alive if the window is closed.
            th.IsBackground = true;
            th.SetApartmentState(System.Threading.ApartmentState.STA);
            th.Start();
        }

        /// <summary>
        /// Shows the exception message; step stays 2 so the banner dots still highlight Install.
        /// </summary>
        private void Failed(Exception ex)
        {
            Clear();
            step = 2;
            Lbl("Setup couldn't finish", 40, 40, 640, 34, Theme.Fg, 16f, true);
            Lbl(ex.Message + "\n\nClose Cool Cursors if it's open and try again.", 40, 84, 640, 140, Theme.Dim, 10f);
            Pill close = Btn("Close", true, 500, 296, 180, 50);
            close.Click += delegate { Close(); };
        }

        private void DonePage()
        {
            Clear();
            step = 3;
            checkAnim = 0f;
            Lbl("You're all set!", 118, 40, 560, 36, Theme.Fg, 18f, true);
            Lbl("Cool Cursors is installed.", 120, 76, 560, 22, Theme.Dim, 10.5f);
            string tip = "•  Find it in the Start menu" + (opt.Desktop ? " or on your desktop" : "") + ".";
            // The manual pin hint appears only when pinning was asked for and the installer
            // reports it did not work.
            if (opt.Pin && !opt.PinWorked)
                tip += "\n•  To pin it: open the app, right-click its taskbar icon, then Pin to taskbar.";
            if (opt.Startup) tip += "\n•  It starts with Windows and waits in the tray.";
            tip += "\n•  To remove it later: Settings > Apps > Installed apps > Cool Cursors.";
            Lbl(tip, 40, 128, 640, 110, Theme.Fg, 10f);
            Pill open = Btn(opt.Launch ? "Open Cool Cursors" : "Finish", true, 470, 296, 210, 50);
            // Launches the installed exe from the chosen folder when Launch was on; a failed start
            // is ignored and the window still closes.
            open.Click += delegate
            {
                if (opt.Launch)
                {
                    try { Process.Start(new ProcessStartInfo(Path.Combine(opt.Folder, Program.AppExe))
                    { WorkingDirectory = opt.Folder }); }
                    catch { }
                }
                Close();
            };
        }

        /// <summary>
        /// First page in uninstall mode: confirms the removal and offers to delete the saved user
        /// data too.
        /// </summary>
        private void UninstallPage()
        {
            Clear();
            step = 0;
            Lbl("Remove Cool Cursors?", 40, 24, 640, 34, Theme.Fg, 16f, true);
            Lbl("This closes the app, puts your normal Windows cursors back and removes the app, its shortcuts and its Start with Windows entry.",
                40, 64, 640, 44, Theme.Dim, 10f);
            Toggle wipe = Tog("Also delete my saved looks, coins and settings",
                "Leave this off to keep them if you reinstall later", false, 40, 120, 640);
            Pill keep = Btn("Keep it", false, 366, 296, 120, 50);
            Pill go = Btn("Uninstall", true, 500, 296, 180, 50);
            keep.Click += delegate { Close(); };
            go.Click += delegate
            {
                // The toggle's state is read before Working replaces the page's controls.
                bool deleteData = wipe.On;
                Working("Uninstalling...");
                Thread th = new Thread(delegate ()
                {
                    // An exception leaves leftovers as it was, and the removed page is shown
                    // anyway.
                    try { leftovers = Installer.Uninstall(uninstallDir, deleteData, Report); } catch { }
                    Thread.Sleep(300);
                    BeginInvoke((MethodInvoker)delegate
                    {
                        ControlBox = true;
                        Clear();
                        step = 3;
                        checkAnim = 0f;
                        Lbl("Cool Cursors has been removed", 118, 40, 560, 36, Theme.Fg, 16f, true);
                        Lbl(deleteData ? "Your saved data was deleted too." : "Your saved looks and coins were kept in case you reinstall.",
                            120, 78, 560, 22, Theme.Dim, 10.5f);
                        // Only mentions deferred deletion when some paths could not be removed;
                        // OnFormClosed handles them.
                        if (leftovers.Count > 0)
                            Lbl("A few files were still in use. They'll be removed as soon as this window closes.",
                                40, 130, 640, 40, Theme.Dim, 9.5f);
                        Pill close = Btn("Close", true, 500, 296, 180, 50);
                        close.Click += delegate { Close(); };
                    });
                });
                th.IsBackground = true;
                th.SetApartmentState(System.Threading.ApartmentState.STA);
                th.Start();
            };
        }

        /// <summary>
        /// In uninstall mode, builds one hidden cmd line that waits a moment, deletes leftover
        /// files and folders, removes the install folder if it is empty, and deletes a temp copy of
        /// this executable.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (!uninstall) return;
            // Whatever was locked finishes once we are out of the way, then the folder.
            string cmd = "/c ping 127.0.0.1 -n 3 >nul";
            foreach (string lf in leftovers)
            {
                // A path with a quote would break the quoting, so it is skipped. Example:
                // leftovers C:\X\a.dll and C:\X\sub\ become & del /f /q "C:\X\a.dll" & rmdir /s /q
                // "C:\X\sub".
                if (lf.IndexOf('"') >= 0) continue;
                cmd += lf.EndsWith("\\") ? " & rmdir /s /q \"" + lf.TrimEnd('\\') + "\""
                                         : " & del /f /q \"" + lf + "\"";
            }
            // Plain rmdir without /s removes the folder only if it is empty by then.
            if (uninstallDir != null && uninstallDir.IndexOf('"') < 0) cmd += " & rmdir \"" + uninstallDir + "\"";
            // A copy running from TEMP (when uninstall was started from the setup) is removed
            // last, since the process on top of it exits a moment later anyway.
            if (Application.ExecutablePath.StartsWith(System.IO.Path.GetTempPath(), StringComparison.OrdinalIgnoreCase))
                cmd += " & del /f /q \"" + Application.ExecutablePath + "\"";
            try
            {
                Process.Start(new ProcessStartInfo("cmd.exe", cmd) { CreateNoWindow = true, UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden });
            }
            catch { }
        }

        /// <summary>
        /// A panel with double buffering and a full repaint on resize, used for the page and the
        /// feature cards to avoid flicker from the timer repaints.
        /// </summary>
        private sealed class DbPanel : Panel
        {
            public DbPanel() { DoubleBuffered = true; SetStyle(ControlStyles.ResizeRedraw, true); }
        }
    }
}
