// Stand-in for the MindFusion diagramming library, written from the program's calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MindFusion.Diagramming
{
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public delegate void LinkEventHandler(object sender, LinkEventArgs e);
    public delegate void NodeValidationEventHandler(object sender, NodeValidationEventArgs e);
    public delegate void LinkValidationEventHandler(object sender, LinkValidationEventArgs e);

    /// <summary>A node event; MousePosition is in document units.</summary>
    public class NodeEventArgs : EventArgs
    {
        internal NodeEventArgs(DiagramNode node, MouseButtons button, PointF position)
        {
            Node = node;
            MouseButton = button;
            MousePosition = position;
        }

        public DiagramNode Node { get; }
        public MouseButtons MouseButton { get; }
        public PointF MousePosition { get; }
    }

    /// <summary>A link event; MousePosition is in document units.</summary>
    public class LinkEventArgs : EventArgs
    {
        internal LinkEventArgs(DiagramLink link, MouseButtons button, PointF position)
        {
            Link = link;
            MouseButton = button;
            MousePosition = position;
        }

        public DiagramLink Link { get; }
        public MouseButtons MouseButton { get; }
        public PointF MousePosition { get; }
    }

    /// <summary>Raised before a node is deleted by the user.</summary>
    public class NodeValidationEventArgs : EventArgs
    {
        internal NodeValidationEventArgs(DiagramNode node) { Node = node; }
        public DiagramNode Node { get; }
    }

    /// <summary>Raised before a link is deleted by the user.</summary>
    public class LinkValidationEventArgs : EventArgs
    {
        internal LinkValidationEventArgs(DiagramLink link) { Link = link; }
        public DiagramLink Link { get; }
    }
}
