// Stand-in for the MindFusion diagramming library, written from the program's calls.
using System;
using System.Drawing;
using Brush = MindFusion.Drawing.Brush;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using Pen = MindFusion.Drawing.Pen;

namespace MindFusion.Diagramming
{
    /// <summary>Something on a diagram: a node or a link.</summary>
    public abstract class DiagramItem
    {
        internal static readonly Font DefaultFont = new Font(FontFamily.GenericSansSerif, 9f, GraphicsUnit.Point);

        private string _text = "";
        private Font _font = DefaultFont;

        /// <summary>The diagram the item is on, or null once it has been removed.</summary>
        internal Diagram Parent { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value ?? ""; Changed(); }
        }

        public Font Font
        {
            get { return _font; }
            set { _font = value; Changed(); }
        }

        /// <summary>Adds the item to, or takes it from, its diagram's selection.</summary>
        public bool Selected
        {
            get { return Parent != null && Parent.Selection.Contains(this); }
            set { Parent?.SetSelected(this, value); }
        }

        internal void Changed() => Parent?.Repaint();
    }

    /// <summary>A node: a box on the diagram that links join.</summary>
    public abstract class DiagramNode : DiagramItem
    {
        private RectangleF _bounds;
        private Brush _brush = new SolidBrush(Color.FromArgb(255, 220, 230, 250));
        private bool _visible = true;

        internal DiagramNode(RectangleF bounds) { _bounds = bounds; }

        /// <summary>Position and size in document units.</summary>
        public RectangleF Bounds
        {
            get { return _bounds; }
            internal set { _bounds = value; Changed(); }
        }

        public Brush Brush
        {
            get { return _brush; }
            set { _brush = value; Changed(); }
        }

        /// <summary>A hidden node is neither drawn nor hit by the mouse; its links still show.</summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Changed(); }
        }
    }

    /// <summary>A node drawn as a Shape, filled with its brush, with an optional image and text.</summary>
    public class ShapeNode : DiagramNode
    {
        private Shape _shape;
        private Image _image;
        private AnchorPattern _anchorPattern;
        private HandlesStyle _handlesStyle;

        internal ShapeNode(RectangleF bounds, Shape shape) : base(bounds) { _shape = shape; }

        public Shape Shape
        {
            get { return _shape; }
            set { _shape = value; Changed(); }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; Changed(); }
        }

        /// <summary>Layout of the text inside the bounds; centred both ways unless changed.</summary>
        public StringFormat TextFormat { get; } = new StringFormat
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center
        };

        public AnchorPattern AnchorPattern
        {
            get { return _anchorPattern; }
            set { _anchorPattern = value; Changed(); }
        }

        public HandlesStyle HandlesStyle
        {
            get { return _handlesStyle; }
            set { _handlesStyle = value; Changed(); }
        }
    }

    /// <summary>A straight link from one node's edge to another's, with a head at the destination.</summary>
    public class DiagramLink : DiagramItem
    {
        private Shape _headShape;
        private LinkTextStyle _textStyle;

        internal DiagramLink(DiagramNode origin, DiagramNode destination, Shape head)
        {
            if (origin == null) throw new ArgumentNullException(nameof(origin));
            if (destination == null) throw new ArgumentNullException(nameof(destination));
            Origin = origin;
            Destination = destination;
            _headShape = head;
        }

        public DiagramNode Origin { get; }
        public DiagramNode Destination { get; }

        public Shape HeadShape
        {
            get { return _headShape; }
            set { _headShape = value; Changed(); }
        }

        public LinkTextStyle TextStyle
        {
            get { return _textStyle; }
            set { _textStyle = value; Changed(); }
        }
    }
}
