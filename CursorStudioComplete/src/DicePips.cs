namespace CursorStudioComplete
{
    internal static class DicePips
    {
        /// <summary>
        /// The six die faces, 1 to 6 pips. Each face is one row per pip holding its x and y offset
        /// from the face centre in units of -1, 0 or 1; the dice particle scales them by its size.
        /// </summary>
        public static readonly int[][,] Faces =
        {
            new int[,] { { 0, 0 } },
            new int[,] { { -1, -1 }, { 1, 1 } },
            new int[,] { { -1, -1 }, { 0, 0 }, { 1, 1 } },
            new int[,] { { -1, -1 }, { 1, -1 }, { -1, 1 }, { 1, 1 } },
            new int[,] { { -1, -1 }, { 1, -1 }, { 0, 0 }, { -1, 1 }, { 1, 1 } },
            new int[,] { { -1, -1 }, { 1, -1 }, { -1, 0 }, { 1, 0 }, { -1, 1 }, { 1, 1 } }
        };
    }
}
