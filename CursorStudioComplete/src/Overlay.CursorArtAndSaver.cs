using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        // WM_MOUSEACTIVATE answer: do not activate the window, and do not eat the click.
        private const int MA_NOACTIVATE = 3;

        /// <summary>
        /// True while the screensaver runs on settings of its own (its look, or the dvd colours);
        /// the user's settings wait in saverRestore until it stops.
        /// </summary>
        internal bool SaverSwapped { get { return saverRestore != null; } }

        internal void SetFaceMove(bool on)
        {
            faceMove = on;
            // Turned off, the art faces the way it was drawn again.
            if (!on) { faceLeft = false; faceHas = false; faceAcc = 0; }
        }

        internal void SetCursorUnder(string data)
        {
            try
            {
                // Same pattern as SetCursorHi: the field points at the replacement before the old
                // bitmap is disposed. Null or empty removes the under-image.
                Bitmap old = underArt;
                underArt = string.IsNullOrEmpty(data) ? null : DecodePng(data);
                if (old != null) old.Dispose();
            }
            catch { underArt = null; }
        }

        /// <summary>
        /// The page's cursor art: one PNG data URL with its hotspot, plus, for an animated cursor,
        /// the frames (data URLs) and how long each one shows, in milliseconds.
        /// </summary>
        internal void SetCursorArtwork(string data, int hotX, int hotY, IList frames, IList delays)
        {
            Bitmap art = null;
            var newFrames = new List<Bitmap>();
            var newDelays = new List<int>();
            try
            {
                art = string.IsNullOrEmpty(data) ? null : DecodePng(data);
                if (frames != null)
                    for (int i = 0; i < frames.Count; i++)
                    {
                        Bitmap f = DecodePng(Convert.ToString(frames[i]));
                        if (f == null) continue;
                        newFrames.Add(f);
                        // A frame without a delay shows for 100 ms.
                        newDelays.Add(delays != null && i < delays.Count ? Math.Max(1, Convert.ToInt32(delays[i])) : 100);
                    }
            }
            catch
            {
                // Artwork that does not decode leaves the previous artwork in place.
                if (art != null) art.Dispose();
                foreach (Bitmap b in newFrames) b.Dispose();
                return;
            }
            lock (curLock)
            {
                Bitmap old = CursorArtwork;
                CursorArtwork = art;
                CursorArtworkHotspot = new Point(hotX, hotY);
                if (old != null) old.Dispose();
                foreach (Bitmap b in artFrames) b.Dispose();
                artFrames.Clear();
                artFrames.AddRange(newFrames);
                artDelays.Clear();
                artDelays.AddRange(newDelays);
                int total = 0;
                foreach (int d in newDelays) total += d;
                artTotal = total;
                lastArtFrame = -1;
                // The hi-res and per-DPI art arrive just before this call, so every cached mirror
                // image is out of date now.
                ClearMirrors();
            }
        }

        /// <summary>
        /// Index of the animation frame showing now, or -1 when the art is not animated. The
        /// frames loop over artTotal milliseconds.
        /// </summary>
        private int CurrentArtFrame()
        {
            if (artFrames.Count < 2 || artTotal <= 0) return -1;
            long ms = (long)(DateTime.UtcNow - born).TotalMilliseconds % artTotal;
            for (int i = 0; i < artDelays.Count; i++)
            {
                if (ms < artDelays[i]) return i;
                ms -= artDelays[i];
            }
            return artDelays.Count - 1;
        }

        /// <summary>
        /// Rebuilds the pointer image from the look and hands it on: the user's own cursors, the
        /// tinted Windows arrow or the page's artwork (animated frame, under-image, hi-res or
        /// per-DPI variant, mirrored to face the way it moves, turned to a plane's heading,
        /// pressed, hue-cycled), and the classic cursor set beside it.
        /// </summary>
        internal void ApplySystemCursor()
        {
            lastCurApply = Stopwatch.GetTimestamp();
            // While paused for a full-screen app, a menu or a secure desktop, the user's own
            // cursors stay (Sample restored them, and applies the look again on resume).
            if (fsPaused) return;
            Config s = Settings;
            // The saver flies the art itself, and the cow abduction hides the pointer for its
            // abduct phase: the real pointer becomes a transparent one.
            if (saverActive || cowHidden) { HidePointer(); return; }
            if (s.NativeCursor || (!s.WinArrow && CursorArtwork == null))
            {
                // The look asks for the normal Windows pointer (or there is no art yet).
                DropSharp();
                if (!nativeShown || Native.ClassicImages != null)
                {
                    ForgetClassic();
                    Native.RestoreSystemCursors();
                    classicKey = null;
                    nativeShown = true;
                }
                return;
            }
            nativeShown = false;
            ApplyClassic(s);

            double ds = Math.Max(1.0, DrawScale);
            Bitmap img;
            Point hot;
            int k = 1;
            bool owned = false;
            if (s.WinArrow)
            {
                img = WinArrowArt(out hot);
                if (img == null) return;
                lastArtFrame = CurrentArtFrame();
            }
            else
            {
                int fi = CurrentArtFrame();
                lastArtFrame = fi;
                double f;
                if (fi >= 0 && fi < artFrames.Count) { img = artFrames[fi]; f = 1; }
                else if (SharpOn()) { img = hiArt; f = hiK; k = hiK; }
                else if (dprArt != null && Math.Abs(dprK - ds) < 0.01) { img = dprArt; f = dprK; }
                else if (hiArt != null) { img = DpiArt(ds); f = ds; }
                else { img = CursorArtwork; f = 1; }
                hot = new Point((int)Math.Round(CursorArtworkHotspot.X * f), (int)Math.Round(CursorArtworkHotspot.Y * f));
                // Art made for 100 % is resampled to the display scale.
                if (f == 1 && k == 1 && ds > 1.01)
                {
                    img = ScaledArt(img, ds);
                    owned = true;
                    f = ds;
                    hot = new Point((int)Math.Round(CursorArtworkHotspot.X * ds), (int)Math.Round(CursorArtworkHotspot.Y * ds));
                }
                Bitmap under = underArt;
                if (under != null)
                {
                    // The under-image shares the art's top-left corner and is drawn beneath it.
                    Bitmap both = UnderArt(under, img, f);
                    if (owned) img.Dispose();
                    img = both;
                    owned = true;
                }
                if (faceMove && faceLeft)
                {
                    // Facing left: the art mirrored, with its hotspot.
                    if (owned) img.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    else img = MirroredArt(img);
                    hot = new Point(img.Width - 1 - hot.X, hot.Y);
                }
                if (TrailBack(s.Shape) > 0 && planeQ != 0)
                {
                    // Planes turn to their heading, in the 3° steps Sample quantizes to.
                    Bitmap turned = TurnedArt(img, ref hot, planeQ);
                    if (owned) img.Dispose();
                    img = turned;
                    owned = true;
                }
            }
            if (s.Press && down)
            {
                // Held button: the art shrinks a little about its hotspot.
                Bitmap pressed = PressedArt(img, hot);
                if (owned) img.Dispose();
                img = pressed;
                owned = true;
            }
            if (s.CursorCycle)
            {
                Bitmap cycled = HueArt(img, CycleDeg(s));
                if (owned) img.Dispose();
                img = cycled;
                owned = true;
            }
            try { EmitCursor(img, hot, k); }
            finally { if (owned) img.Dispose(); }
        }

        /// <summary>
        /// Hue turn of cycling cursor colours, at the rate CycCol uses for the trail (ColorSpeed /
        /// 900 degrees per millisecond).
        /// </summary>
        private double CycleDeg(Config s)
        {
            return (DateTime.UtcNow - born).TotalMilliseconds * s.ColorSpeed / 900.0 % 360;
        }

        private static Color HueTurn(Color c, double deg)
        {
            return Color.FromArgb(c.A, Hsl(c.GetHue() + deg, c.GetSaturation(), c.GetBrightness()));
        }

        /// <summary>
        /// Classic cursors: builds the set for every standard cursor but the arrow when its key
        /// changes, and hands it to Native, which installs it beside the arrow art on the next
        /// SetSystemCursorImage.
        /// </summary>
        private void ApplyClassic(Config s)
        {
            string key = ClassicCursorArt.Key(s);
            if (key == null)
            {
                // Classic cursors off: every cursor takes the art again.
                if (Native.ClassicImages != null)
                {
                    ForgetClassic();
                    Native.ClassicImages = null;
                    Native.ClassicHots = null;
                }
                classicKey = null;
                return;
            }
            if (key == classicKey && Native.ClassicImages != null) return;
            Dictionary<uint, Point> hots;
            Dictionary<uint, Bitmap> map = ClassicCursorArt.Build(s.CursorCycle ? CycledLook(s) : s, out hots);
            ForgetClassic();
            Native.ClassicImages = map;
            Native.ClassicHots = hots;
            classicKey = key;
        }

        /// <summary>
        /// Redraws the busy cursors (WAIT, APPSTART) with the current ring angle.
        /// </summary>
        private void SpinClassic(Config s)
        {
            Dictionary<uint, Bitmap> map = Native.ClassicImages;
            Dictionary<uint, Point> hots = Native.ClassicHots;
            if (map == null || hots == null) return;
            Config look = s.CursorCycle ? CycledLook(s) : s;
            foreach (uint id in new[] { ClassicCursorArt.WAIT, ClassicCursorArt.APPSTART })
            {
                Point h;
                Bitmap b = ClassicCursorArt.BuildOne(look, id, out h);
                Bitmap old;
                if (map.TryGetValue(id, out old) && old != null) old.Dispose();
                map[id] = b;
                hots[id] = h;
            }
        }

        private static void ForgetClassic()
        {
            Dictionary<uint, Bitmap> old = Native.ClassicImages;
            if (old != null) foreach (Bitmap b in old.Values) if (b != null) b.Dispose();
        }

        /// <summary>
        /// A copy of the look with its cursor colours turned to the cycle's current hue.
        /// </summary>
        private Config CycledLook(Config s)
        {
            Config c = s.Clone();
            double deg = CycleDeg(s);
            c.CursorColor = HueTurn(s.CursorColor, deg);
            c.CursorColor2 = HueTurn(s.CursorColor2, deg);
            return c;
        }

        private void DropSharp()
        {
            lock (curLock)
            {
                Bitmap stale = sharpImg;
                sharpImg = null;
                if (stale != null)
                {
                    stale.Dispose();
                    RefreshFrame();
                }
            }
        }

        private void HidePointer()
        {
            DropSharp();
            nativeShown = false;
            if (Native.PointerHidden) return;
            using (var blank = new Bitmap(32, 32, PixelFormat.Format32bppArgb))
            {
                using (var bg = Graphics.FromImage(blank)) bg.Clear(Color.Transparent);
                Native.SetSystemCursorImage(blank, new Point(0, 0), false);
            }
        }

        private Bitmap MirroredArt(Bitmap src)
        {
            Bitmap m;
            if (mirCache.TryGetValue(src, out m)) return m;
            // Per-DPI art is rebuilt when the scale changes, so old entries are let go now and
            // then.
            if (mirCache.Count > artFrames.Count + 4) ClearMirrors();
            m = new Bitmap(src);
            m.RotateFlip(RotateFlipType.RotateNoneFlipX);
            mirCache[src] = m;
            return m;
        }

        private void ClearMirrors()
        {
            foreach (Bitmap b in mirCache.Values) b.Dispose();
            mirCache.Clear();
        }

        private static Bitmap NewArt(int w, int h, out Graphics g)
        {
            var b = new Bitmap(Math.Max(1, w), Math.Max(1, h), PixelFormat.Format32bppArgb);
            g = Graphics.FromImage(b);
            g.Clear(Color.Transparent);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            return b;
        }

        private static Bitmap ScaledArt(Bitmap src, double f)
        {
            Graphics g;
            Bitmap b = NewArt((int)Math.Round(src.Width * f), (int)Math.Round(src.Height * f), out g);
            using (g) g.DrawImage(src, new Rectangle(0, 0, b.Width, b.Height));
            return b;
        }

        private static Bitmap UnderArt(Bitmap under, Bitmap art, double f)
        {
            int uw = (int)Math.Round(under.Width * f), uh = (int)Math.Round(under.Height * f);
            Graphics g;
            Bitmap b = NewArt(Math.Max(uw, art.Width), Math.Max(uh, art.Height), out g);
            using (g)
            {
                g.DrawImage(under, new Rectangle(0, 0, uw, uh));
                g.DrawImage(art, new Rectangle(0, 0, art.Width, art.Height));
            }
            return b;
        }

        private static Bitmap TurnedArt(Bitmap src, ref Point hot, double deg)
        {
            // Turned about the art's centre on a square that holds every angle; the hotspot turns
            // with it.
            int d = (int)Math.Ceiling(Math.Sqrt((double)src.Width * src.Width + (double)src.Height * src.Height));
            float c = d / 2f;
            Graphics g;
            Bitmap b = NewArt(d, d, out g);
            using (g)
            {
                g.TranslateTransform(c, c);
                g.RotateTransform((float)deg);
                g.TranslateTransform(-src.Width / 2f, -src.Height / 2f);
                g.DrawImage(src, new Rectangle(0, 0, src.Width, src.Height));
            }
            double r = deg * Math.PI / 180, x = hot.X - src.Width / 2.0, y = hot.Y - src.Height / 2.0;
            hot = new Point((int)Math.Round(c + x * Math.Cos(r) - y * Math.Sin(r)), (int)Math.Round(c + x * Math.Sin(r) + y * Math.Cos(r)));
            return b;
        }

        private static Bitmap PressedArt(Bitmap src, Point hot)
        {
            Graphics g;
            Bitmap b = NewArt(src.Width, src.Height, out g);
            using (g)
            {
                g.TranslateTransform(hot.X, hot.Y);
                g.ScaleTransform(0.86f, 0.86f);
                g.TranslateTransform(-hot.X, -hot.Y);
                g.DrawImage(src, new Rectangle(0, 0, src.Width, src.Height));
            }
            return b;
        }

        private static Bitmap HueArt(Bitmap src, double deg)
        {
            // Hue rotation about the luminance axis (the feColorMatrix hueRotate matrix), worked
            // out per pixel and clamped to 0..255.
            double r = deg * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            const double lr = 0.213, lg = 0.715, lb = 0.072;
            double rr = lr + c * (1 - lr) - s * lr, rg = lg - c * lg - s * lg, rb = lb - c * lb + s * (1 - lb);
            double gr = lr - c * lr + s * 0.143, gg = lg + c * (1 - lg) + s * 0.140, gb = lb - c * lb - s * 0.283;
            double br = lr - c * lr - s * (1 - lr), bg = lg - c * lg + s * lg, bb = lb + c * (1 - lb) + s * lb;
            var b = new Bitmap(src.Width, src.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.Transparent);
                g.CompositingMode = CompositingMode.SourceCopy;
                g.DrawImage(src, new Rectangle(0, 0, src.Width, src.Height));
            }
            Rectangle all = new Rectangle(0, 0, b.Width, b.Height);
            BitmapData d = b.LockBits(all, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                // Rows of BGRA bytes, not premultiplied.
                byte[] row = new byte[b.Width * 4];
                for (int y = 0; y < b.Height; y++)
                {
                    IntPtr line = IntPtr.Add(d.Scan0, y * d.Stride);
                    Marshal.Copy(line, row, 0, row.Length);
                    for (int x = 0; x < row.Length; x += 4)
                    {
                        double B = row[x], G = row[x + 1], R = row[x + 2];
                        row[x] = (byte)Cl(br * R + bg * G + bb * B);
                        row[x + 1] = (byte)Cl(gr * R + gg * G + gb * B);
                        row[x + 2] = (byte)Cl(rr * R + rg * G + rb * B);
                    }
                    Marshal.Copy(row, 0, line, row.Length);
                }
            }
            finally { b.UnlockBits(d); }
            return b;
        }

        /// <summary>
        /// The art the overlay paints in place of the (transparent) system pointer, at the pointer,
        /// sharpK times smaller than the bitmap. Once the pointer is the user's again (stop, quit,
        /// crash), the art is not painted beside it.
        /// </summary>
        private void DrawSharpCursor(Graphics g)
        {
            lock (curLock)
            {
                Bitmap img = sharpImg;
                if (img == null || Paused || fsPaused || !Native.PointerHidden || !OverlayCursor()) return;
                Point p = CurPos();
                int k = Math.Max(1, sharpK);
                GraphicsState gs = g.Save();
                try
                {
                    g.ResetTransform();
                    g.TranslateTransform(-Left, -Top);
                    g.CompositingMode = CompositingMode.SourceOver;
                    if (k > 1)
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        g.DrawImage(img, new RectangleF(p.X - sharpHot.X / (float)k, p.Y - sharpHot.Y / (float)k, img.Width / (float)k, img.Height / (float)k));
                    }
                    else
                    {
                        // One bitmap pixel per screen pixel.
                        g.InterpolationMode = InterpolationMode.NearestNeighbor;
                        g.PixelOffsetMode = PixelOffsetMode.Half;
                        g.DrawImage(img, new Rectangle(p.X - sharpHot.X, p.Y - sharpHot.Y, img.Width, img.Height));
                    }
                }
                finally { g.Restore(gs); }
            }
        }

        /// <summary>
        /// Where the head is drawn: the saver's flying point while it runs, else the pointer.
        /// </summary>
        private Point PointerPos()
        {
            return saverActive ? saverPos : CurPos();
        }

        /// <summary>
        /// Turns the art to face the way the pointer travels. A turn needs 8 px of horizontal
        /// travel against the facing; travel along it starts the count again.
        /// </summary>
        private void FaceTrack(Point p)
        {
            if (!faceMove) return;
            if (!faceHas) { faceLast = p; faceHas = true; faceAcc = 0; return; }
            int dx = p.X - faceLast.X;
            faceLast = p;
            if (dx == 0) return;
            if ((dx < 0) == faceLeft) { faceAcc = 0; return; }
            faceAcc += Math.Abs(dx);
            if (faceAcc >= 8)
            {
                faceAcc = 0;
                faceLeft = !faceLeft;
                ApplySystemCursor();
            }
        }

        /// <summary>
        /// Milliseconds since the last keyboard or mouse input anywhere in the session.
        /// </summary>
        private int LastInputMs()
        {
            LASTINPUTINFO info = new LASTINPUTINFO();
            info.Size = (uint)Marshal.SizeOf(typeof(LASTINPUTINFO));
            // Unknown counts as long ago: the saver then goes by pointer and buttons alone.
            if (!GetLastInputInfo(ref info)) return int.MaxValue;
            // Both are the same millisecond tick count, so the unsigned difference survives its
            // 49-day wrap.
            uint ms = unchecked((uint)Environment.TickCount - info.Time);
            return ms > int.MaxValue ? int.MaxValue : (int)ms;
        }

        /// <summary>
        /// Screensaver preview: Sample starts it a second from now, once the click that asked for
        /// it is over (any input in the last 350 ms would stop it again at once).
        /// </summary>
        internal void SaverNow()
        {
            int at = Environment.TickCount + 1000;
            // 0 means no preview is pending.
            saverForceAt = at == 0 ? 1 : at;
        }

        private void StartSaver(Point p)
        {
            saverForceAt = 0;
            saverFrozen = p;
            saverT = 0;
            saverStamp = Stopwatch.GetTimestamp();
            saverClickIn = 80;
            dvdParty = 0;
            dvdPartyIn = 0;
            dvdBx = dvdBy = 0;
            // The saver's own look stands in for the user's settings until it stops.
            if (SaverLook != null && saverRestore == null)
            {
                Config look = Settings.Clone();
                look.Update(SaverLook);
                saverRestore = Settings;
                Settings = look;
            }
            saverActive = true;
            saverPos = SaverPath();
            dvdLastX = saverPos.X;
            dvdLastY = saverPos.Y;
            // The trail starts afresh on the saver's path instead of reaching back to the pointer.
            history.Clear();
            ApplySystemCursor();
        }

        private void StopSaver()
        {
            saverActive = false;
            saverForceAt = 0;
            dvdParty = 0;
            if (saverRestore != null)
            {
                Settings = saverRestore;
                saverRestore = null;
            }
            // Sample only counts activity while the saver is off; without this the saver would
            // start again two seconds later.
            lastActivity = DateTime.UtcNow;
            history.Clear();
            ApplySystemCursor();
        }

        /// <summary>
        /// The dvd saver: each bounce off a screen edge changes the colour, and a hit into a
        /// corner sets off a party of clicks.
        /// </summary>
        private void DvdBounce()
        {
            double x = saverPos.X, y = saverPos.Y;
            int sx = Math.Sign(x - dvdLastX), sy = Math.Sign(y - dvdLastY);
            dvdLastX = x;
            dvdLastY = y;
            bool hitX = sx != 0 && dvdBx != 0 && sx != dvdBx, hitY = sy != 0 && dvdBy != 0 && sy != dvdBy;
            if (sx != 0) dvdBx = sx;
            if (sy != 0) dvdBy = sy;
            if (!hitX && !hitY) return;
            dvdColor = (dvdColor + 1) % DvdCols.Length;
            // The colour goes into the saver's own copy of the settings, never the user's.
            if (saverRestore == null)
            {
                saverRestore = Settings;
                Settings = Settings.Clone();
            }
            Settings.TrailColor = DvdCols[dvdColor];
            Settings.ClickColor = DvdCols[dvdColor];
            // The dvd path spans .03-.97 of the width and .04-.96 of the height; a bounce within
            // 3 % of the other axis' end counts as a corner.
            Rectangle r = Screen.FromPoint(saverFrozen).Bounds;
            double fx = (x - r.Left) / Math.Max(1, r.Width), fy = (y - r.Top) / Math.Max(1, r.Height);
            bool nearX = fx < 0.06 || fx > 0.94, nearY = fy < 0.07 || fy > 0.93;
            if (dvdParty == 0 && ((hitX && hitY) || (hitX && nearY) || (hitY && nearX)))
            {
                dvdParty = 6;
                dvdPartyIn = 0;
            }
        }

        /// <summary>
        /// Classic cursor extras, run every sample: the raised-finger hand toggled by six quick
        /// clicks, the busy rings turning, and cycling colours.
        /// </summary>
        private void ClassicExtras(bool pressEdge)
        {
            Config s = Settings;
            // Nothing to do while the classic set is not showing (off, or every cursor blank).
            if (!s.ClassicCursors || s.NativeCursor || saverActive || fsPaused || Native.ClassicImages == null || Native.PointerHidden)
            {
                fingerClicks = 0;
                return;
            }
            long now = Stopwatch.GetTimestamp();
            if (pressEdge)
            {
                // A burst is six presses within two seconds of its first.
                if (fingerClicks == 0 || now - fingerFirst > Stopwatch.Frequency * 2) { fingerClicks = 0; fingerFirst = now; }
                if (++fingerClicks >= 6)
                {
                    fingerClicks = 0;
                    ClassicCursorArt.Finger = !ClassicCursorArt.Finger;
                    // The finger is part of the classic key, so this rebuilds the set.
                    ApplySystemCursor();
                    return;
                }
            }
            bool again = false;
            // The busy rings turn 30° every 100 ms.
            if (now - spinAt >= Stopwatch.Frequency / 10)
            {
                spinAt = now;
                ClassicCursorArt.SpinDeg = (ClassicCursorArt.SpinDeg + 30) % 360;
                SpinClassic(s);
                again = true;
            }
            // Cycling colours rebuild the whole set, at most every 300 ms.
            if (s.CursorCycle && now - hueAt >= Stopwatch.Frequency * 3 / 10)
            {
                hueAt = now;
                classicKey = null;
                again = true;
            }
            if (again) ApplySystemCursor();
        }
    }
}
