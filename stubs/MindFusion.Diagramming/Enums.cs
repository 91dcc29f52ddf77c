// Stand-in for the MindFusion diagramming library, written from the program's calls.
namespace MindFusion.Diagramming
{
    /// <summary>How an anchor point is marked on a selected node.</summary>
    public enum MarkStyle { Rectangle, Star5 }

    /// <summary>What a mouse drag that starts on an unselected node does in a DiagramView.</summary>
    public enum Behavior
    {
        /// <summary>Moves the node.</summary>
        Modify,
        /// <summary>Draws a link to the node where the drag ends.</summary>
        LinkCreation,
        /// <summary>Same as LinkCreation.</summary>
        LinkShapes
    }

    /// <summary>What the Delete key does in a DiagramView.</summary>
    public enum DelKeyAction { None, DeleteSelectedItems, DeleteSelection }

    /// <summary>How crossing links are drawn (kept; crossings are drawn plainly).</summary>
    public enum LinkCrossings { Draw, Arcs, JumpOver }

    /// <summary>Whether nodes cast a shadow.</summary>
    public enum ShadowsStyle { None, NoShadow, OneLevel }

    /// <summary>How a selected node is marked: with eight squares, or with its frame only.</summary>
    public enum HandlesStyle { SquareHandles, InvisibleMove }

    /// <summary>Where link text goes: level at the middle, or along the link.</summary>
    public enum LinkTextStyle { Center, AlignAlways }
}
