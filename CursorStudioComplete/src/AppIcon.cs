using System.Drawing;
using System.IO;
using System.Reflection;

namespace CursorStudioComplete
{
    // The embedded icon at the requested size, or the system application icon as a fallback.
    internal static class AppIcon
    {
        internal static Icon Load(Size size)
        {
            try
            {
                using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("CursorStudio.ico"))
                    if (s != null) return new Icon(s, size);
            }
            catch { }
            // A clone, so disposing the returned icon leaves the shared system icon intact.
            return (Icon)SystemIcons.Application.Clone();
        }
    }
}
