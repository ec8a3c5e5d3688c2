/*
 * Holds ten milestone tiers for trail and click achievements as parallel arrays indexed 0–9: step
 * thresholds, names, icons and reward strings. Load overwrites icons and rewards from lists
 * supplied by the page, decoding each icon through Png and disposing the bitmap it replaces, while
 * Tier maps an index to its tier color. All arrays are shared static state, so a Load changes what
 * every reader sees.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace CursorStudioComplete
{
    internal static class Achievements
    {
        /// <summary>
        /// Decodes base64 image text, keeping only what follows the first comma so a data-URI
        /// header is dropped, or the whole string when there is no comma. Empty input or any decode
        /// failure yields null. The copy is needed because a GDI+ bitmap read from a stream depends
        /// on that stream staying open.
        /// </summary>
        internal static System.Drawing.Bitmap Png(string data)
        {
            try
            {
                if (string.IsNullOrEmpty(data)) return null;
                int comma = data.IndexOf(',');
                byte[] bytes = Convert.FromBase64String(comma >= 0 ? data.Substring(comma + 1) : data);
                using (MemoryStream ms = new MemoryStream(bytes))
                using (Bitmap im = new Bitmap(ms))
                    return new Bitmap(im); // detach from the stream
            }
            catch { return null; }
        }

        // icons (data: URIs) and rewards from the page, replacing the current ones.
        internal static void Load(IList tr, IList ck, IList trr, IList ckr)
        {
            // The loop is capped at the ten array slots, so extra list entries are ignored, a
            // shorter list leaves later slots as they were, and a null list skips that array.
            for (int i = 0; i < 10; i++)
            {
                // The old bitmap is disposed only after the new one is stored. A failed decode
                // stores null, which clears that slot.
                if (tr != null && i < tr.Count) { var b = TrailIcons[i]; TrailIcons[i] = Png(Convert.ToString(tr[i])); if (b != null) b.Dispose(); }
                if (ck != null && i < ck.Count) { var b = ClickIcons[i]; ClickIcons[i] = Png(Convert.ToString(ck[i])); if (b != null) b.Dispose(); }
                if (trr != null && i < trr.Count) TrailReward[i] = Convert.ToString(trr[i]);
                if (ckr != null && i < ckr.Count) ClickReward[i] = Convert.ToString(ckr[i]);
            }
        }

        // Milestone colors by tier: bronze -> silver -> gold -> top tier.
        internal static Color Tier(int i)
        {
            // Index 9 is top tier, 6–8 gold, 3–5 silver and 0–2 bronze.
            if (i >= 9) return Color.FromArgb(125, 235, 255);  // #7DEBFF
            if (i >= 6) return Color.FromArgb(255, 200, 60);   // gold
            if (i >= 3) return Color.FromArgb(205, 214, 228);  // silver
            return Color.FromArgb(214, 140, 70);               // bronze
        }

        /// <summary>
        /// Thresholds line up by index with TrailNames and ClickNames.
        /// </summary>
        internal static readonly long[] Steps = { 100, 250, 500, 1000, 5000, 10000, 50000, 100000, 500000, 1000000 };
        internal static readonly string[] TrailNames = { "First Steps", "Out for a Stroll", "Wanderer", "Trailblazer", "Marathoner", "Globetrotter", "Road Warrior", "Mountain Mover", "Orbit Runner", "Legend of the Trail" };
        internal static readonly string[] ClickNames = { "Tap Tap", "Clicker", "Button Masher", "Click Storm", "Rapid Fire", "Machine Gun", "Click Lord", "Unstoppable", "Click Titan", "Click Legend" };
        internal static Bitmap[] TrailIcons = new Bitmap[10];
        internal static Bitmap[] ClickIcons = new Bitmap[10];
        internal static string[] TrailReward = new string[10];
        internal static string[] ClickReward = new string[10];
    }
}
