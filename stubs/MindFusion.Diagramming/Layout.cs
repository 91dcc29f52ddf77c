// Stand-in for the MindFusion diagramming library (MindFusion.Diagramming.Layout), written from the program's calls.
namespace MindFusion.Diagramming.Layout
{
    /// <summary>Link routing settings. They are kept; links are drawn straight.</summary>
    public class RoutingOptions
    {
        public float GridSize { get; set; } = 4f;
        public float NodeVicinitySize { get; set; } = 20f;
    }
}
