// Stand-in for the MindFusion diagramming library (MindFusion.Diagramming.Commands), written from the program's calls.
using System.Collections.Generic;
using System.Drawing;

namespace MindFusion.Diagramming.Commands
{
    /// <summary>
    /// Records a change made to an item's properties: Execute stores the item's text, font, fill
    /// and bounds in its diagram's undo history (when undo is enabled) and redraws the item.
    /// </summary>
    public class ChangeItemCmd
    {
        private readonly DiagramItem _item;

        public ChangeItemCmd(DiagramItem item, string title)
        {
            _item = item;
            Title = title;
        }

        internal string Title { get; }
        internal string Text { get; private set; }
        internal Font Font { get; private set; }
        internal MindFusion.Drawing.Brush Brush { get; private set; }
        internal RectangleF Bounds { get; private set; }

        public void Execute()
        {
            Text = _item.Text;
            Font = _item.Font;
            var node = _item as DiagramNode;
            if (node != null)
            {
                Brush = node.Brush;
                Bounds = node.Bounds;
            }
            Diagram diagram = _item.Parent;
            if (diagram == null) return;
            if (diagram.UndoManager.UndoEnabled) diagram.UndoManager.History.Add(this);
            diagram.Repaint();
        }
    }

    /// <summary>The undo settings of a diagram.</summary>
    public class UndoManager
    {
        internal UndoManager() { }

        public bool UndoEnabled { get; set; }
        public CommandHistory History { get; } = new CommandHistory();
    }

    /// <summary>Executed commands, oldest first; the oldest are dropped beyond Capacity.</summary>
    public class CommandHistory
    {
        private readonly List<ChangeItemCmd> _commands = new List<ChangeItemCmd>();
        private int _capacity = 20;

        internal CommandHistory() { }

        public int Capacity
        {
            get { return _capacity; }
            set { _capacity = System.Math.Max(0, value); Trim(); }
        }

        internal IList<ChangeItemCmd> Commands => _commands.AsReadOnly();

        internal void Add(ChangeItemCmd command)
        {
            _commands.Add(command);
            Trim();
        }

        private void Trim()
        {
            if (_commands.Count > _capacity) _commands.RemoveRange(0, _commands.Count - _capacity);
        }
    }
}
