// Stand-in for the MindFusion diagramming library (MindFusion.Common), written from the program's calls.
using System.Drawing;

namespace MindFusion.Common
{
    /// <summary>Converts document measure units to screen pixels (96 pixels per inch).</summary>
    internal static class Units
    {
        internal const float Dpi = 96f;

        internal static float PixelsPer(GraphicsUnit unit)
        {
            switch (unit)
            {
                case GraphicsUnit.Millimeter: return Dpi / 25.4f;
                case GraphicsUnit.Inch: return Dpi;
                case GraphicsUnit.Point: return Dpi / 72f;
                case GraphicsUnit.Document: return Dpi / 300f;
                default: return 1f; // Pixel, Display, World
            }
        }
    }
}
