using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CursorStudioComplete
{
    internal sealed partial class Overlay : Form
    {
        /// <summary>
        /// Chunk 15: the trails bowl and blion. They have no art of their own (missing art), so this
        /// placeholder draws them as chunk 0's plain line.
        /// </summary>
        private void DrawTrailList_15(Graphics g, List<PointAge> history) { DrawTrailList_0(g, history); }
    }
}
