// Stand-in for the MindFusion diagramming library, written from the program's calls.
using System.Collections.Generic;
using System.Drawing;

namespace MindFusion.Diagramming
{
    /// <summary>A point on a node, in percent of its bounds (0,0 top-left, 100,100 bottom-right).</summary>
    public class AnchorPoint
    {
        public AnchorPoint(float x, float y, bool allowIncoming, bool allowOutgoing, MarkStyle markStyle, Color color)
        {
            X = x;
            Y = y;
            MarkStyle = markStyle;
            Color = color;
        }

        internal float X { get; }
        internal float Y { get; }
        public MarkStyle MarkStyle { get; set; }
        public Color Color { get; set; }
    }

    /// <summary>The anchor points of a node; their marks are drawn on a selected node.</summary>
    public class AnchorPattern
    {
        private readonly List<AnchorPoint> _points;

        public AnchorPattern(params AnchorPoint[] points)
        {
            _points = new List<AnchorPoint>(points ?? new AnchorPoint[0]);
        }

        public IList<AnchorPoint> Points => _points;

        /// <summary>Decision pattern: the middles of the four sides.</summary>
        public static AnchorPattern Decision2In2Out { get; } = new AnchorPattern(
            new AnchorPoint(50, 0, true, false, MarkStyle.Rectangle, Color.Red),
            new AnchorPoint(0, 50, true, false, MarkStyle.Rectangle, Color.Red),
            new AnchorPoint(100, 50, false, true, MarkStyle.Rectangle, Color.Red),
            new AnchorPoint(50, 100, false, true, MarkStyle.Rectangle, Color.Red));
    }
}
