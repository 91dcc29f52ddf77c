// Stand-in for the MindFusion diagramming library (MindFusion.Drawing), written from the program's calls.
using System;
using System.Drawing;
using System.Globalization;

namespace MindFusion.Drawing
{
    /// <summary>Base of the brushes an item can be filled with.</summary>
    public abstract class Brush
    {
        internal abstract Color FillColor { get; }
    }

    /// <summary>A single-colour brush, made from a Color or from "#AARRGGBB" / "#RRGGBB".</summary>
    public class SolidBrush : Brush
    {
        public SolidBrush(Color color) { Color = color; }
        public SolidBrush(string color) { Color = ColorText.Parse(color); }

        public Color Color { get; set; }
        internal override Color FillColor => Color;
    }

    /// <summary>
    /// A pen described by a slash-separated string such as "0/#FFAAAAAA/1/0/0//0/0/10/": the
    /// "#..." part is its colour and the number after it its width.
    /// </summary>
    public class Pen
    {
        public Pen(string description)
        {
            Color = Color.Black;
            Width = 0;
            string[] parts = (description ?? "").Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (!parts[i].StartsWith("#")) continue;
                Color = ColorText.Parse(parts[i]);
                float w;
                if (i + 1 < parts.Length && float.TryParse(parts[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out w))
                    Width = w;
                break;
            }
        }

        internal Color Color { get; }
        internal float Width { get; }
    }

    internal static class ColorText
    {
        internal static Color Parse(string text)
        {
            string hex = (text ?? "").Trim().TrimStart('#');
            uint v = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (hex.Length <= 6) v |= 0xFF000000;
            return Color.FromArgb(unchecked((int)v));
        }
    }
}
