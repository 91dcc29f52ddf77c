// Stand-in for the MindFusion diagramming library, written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Common;
using MindFusion.Diagramming.Commands;
using MindFusion.Diagramming.Layout;
using Brush = MindFusion.Drawing.Brush;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using Pen = MindFusion.Drawing.Pen;

namespace MindFusion.Diagramming
{
    /// <summary>
    /// The document: nodes, links, the selection, and the settings they are drawn with. Sizes
    /// and positions are in MeasureUnit (millimetres unless set). A DiagramView shows it and
    /// turns the user's mouse and key actions into the calls and events below.
    /// </summary>
    public class Diagram
    {
        private bool _showGrid;
        private float _gridX = 4, _gridY = 4;
        private Brush _backBrush = new SolidBrush(Color.White);
        private Brush _linkBrush = new SolidBrush(Color.White);
        private GraphicsUnit _unit = GraphicsUnit.Millimeter;
        private ShadowsStyle _shadows = ShadowsStyle.None;

        public Diagram()
        {
            Nodes = new DiagramItemCollection<DiagramNode>(this);
            Links = new DiagramItemCollection<DiagramLink>(this);
            Factory = new Factory(this);
        }

        public DiagramItemCollection<DiagramNode> Nodes { get; }
        public DiagramItemCollection<DiagramLink> Links { get; }
        public Selection Selection { get; } = new Selection();
        public Factory Factory { get; }
        public UndoManager UndoManager { get; } = new UndoManager();
        public RoutingOptions RoutingOptions { get; } = new RoutingOptions();
        public SelectionStyle SelectedItemHandlesStyle { get; } = new SelectionStyle();

        /// <summary>Head of the links that the user draws.</summary>
        public Shape LinkHeadShape { get; set; } = ArrowHeads.Arrow;
        /// <summary>Whether links the user draws become selected.</summary>
        public bool SelectAfterCreate { get; set; } = true;
        public bool AllowSplitLinks { get; set; }
        public bool LinkEndsMovable { get; set; } = true;
        public LinkCrossings LinkCrossings { get; set; }

        public bool ShowGrid { get => _showGrid; set { _showGrid = value; Repaint(); } }
        public float GridSizeX { get => _gridX; set { _gridX = value; Repaint(); } }
        public float GridSizeY { get => _gridY; set { _gridY = value; Repaint(); } }
        public Brush BackBrush { get => _backBrush; set { _backBrush = value; Repaint(); } }
        /// <summary>Fill of closed link heads.</summary>
        public Brush LinkBrush { get => _linkBrush; set { _linkBrush = value; Repaint(); } }
        public ShadowsStyle ShadowsStyle { get => _shadows; set { _shadows = value; Repaint(); } }
        /// <summary>The unit of all document coordinates.</summary>
        public GraphicsUnit MeasureUnit { get => _unit; set { _unit = value; Repaint(); } }

        public event NodeEventHandler NodeClicked, NodeDoubleClicked, NodeDeactivated, NodeModified;
        public event LinkEventHandler LinkClicked, LinkDoubleClicked, LinkDeactivated, LinkModified, LinkCreated;
        public event NodeValidationEventHandler NodeDeleting;
        public event LinkValidationEventHandler LinkDeleting;
        public event EventHandler SelectionChanged;

        /// <summary>Raised when something drawn has changed; views repaint.</summary>
        internal event EventHandler Invalidated;

        internal void Repaint() => Invalidated?.Invoke(this, EventArgs.Empty);

        /// <summary>Removes all items, without events.</summary>
        public void ClearAll()
        {
            foreach (DiagramItem item in Links.List.Cast<DiagramItem>().Concat(Nodes.List)) item.Parent = null;
            Links.List.Clear();
            Nodes.List.Clear();
            Selection.Clear();
            Repaint();
        }

        /// <summary>A picture of the items (no grid, no selection marks), 1:1 from the document origin.</summary>
        public Bitmap CreateImage()
        {
            float scale = Units.PixelsPer(MeasureUnit);
            RectangleF extent = Extent();
            var bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(extent.Right * scale) + 2),
                                    Math.Max(1, (int)Math.Ceiling(extent.Bottom * scale) + 2));
            using (Graphics g = Graphics.FromImage(bitmap))
                new Renderer(this, scale, PointF.Empty, 1f).Paint(g, new Rectangle(Point.Empty, bitmap.Size), false);
            return bitmap;
        }

        // ---- items ----

        internal void AddItem(DiagramItem item)
        {
            item.Parent = this;
            if (item is DiagramNode) Nodes.List.Add((DiagramNode)item);
            else Links.List.Add((DiagramLink)item);
            Repaint();
        }

        internal void RemoveItem(DiagramItem item)
        {
            if (item == null || item.Parent != this) return;
            bool selectionChanged = Selection.Remove(item);
            item.Parent = null;
            var node = item as DiagramNode;
            if (node != null)
            {
                Nodes.List.Remove(node);
                foreach (DiagramLink link in LinksOf(node).ToList())
                {
                    selectionChanged |= Selection.Remove(link);
                    link.Parent = null;
                    Links.List.Remove(link);
                }
            }
            else Links.List.Remove((DiagramLink)item);
            if (selectionChanged) OnSelectionChanged();
            Repaint();
        }

        internal IEnumerable<DiagramLink> LinksOf(DiagramNode node)
            => Links.List.Where(l => l.Origin == node || l.Destination == node);

        /// <summary>The box holding every item, from the document origin on.</summary>
        internal RectangleF Extent()
        {
            float right = 0, bottom = 0;
            foreach (DiagramNode n in Nodes.List)
            {
                right = Math.Max(right, n.Bounds.Right);
                bottom = Math.Max(bottom, n.Bounds.Bottom);
            }
            return new RectangleF(0, 0, right, bottom);
        }

        /// <summary>The topmost item at a point; links are tried first, within a tolerance.</summary>
        internal DiagramItem HitTest(PointF p, float tolerance)
        {
            for (int i = Links.Count - 1; i >= 0; i--)
                if (Geometry.Distance(p, Geometry.LinkPoints(Links[i])) <= tolerance) return Links[i];
            return NodeAt(p);
        }

        internal DiagramNode NodeAt(PointF p)
        {
            for (int i = Nodes.Count - 1; i >= 0; i--)
                if (Nodes[i].Visible && Nodes[i].Bounds.Contains(p)) return Nodes[i];
            return null;
        }

        // ---- selection ----

        internal void SetSelected(DiagramItem item, bool selected)
        {
            if (selected ? Selection.Add(item) : Selection.Remove(item))
            {
                OnSelectionChanged();
                Repaint();
            }
        }

        private void OnSelectionChanged() => SelectionChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Takes items off the selection as the user does: each one gets its Deactivated event.</summary>
        private bool Deactivate(IEnumerable<DiagramItem> items)
        {
            bool changed = false;
            foreach (DiagramItem item in items.ToList())
            {
                if (!Selection.Remove(item)) continue;
                changed = true;
                if (item is DiagramNode) NodeDeactivated?.Invoke(this, new NodeEventArgs((DiagramNode)item, MouseButtons.Left, PointF.Empty));
                else LinkDeactivated?.Invoke(this, new LinkEventArgs((DiagramLink)item, MouseButtons.Left, PointF.Empty));
            }
            return changed;
        }

        // ---- what the user does in a view ----

        /// <summary>A click on empty canvas: the selection is cleared.</summary>
        internal void UserClearSelection()
        {
            if (Deactivate(Selection.Items)) { OnSelectionChanged(); Repaint(); }
        }

        /// <summary>
        /// A left click on an item selects it (Ctrl: adds it or takes it away); the items that
        /// lose the selection are deactivated first, then the Clicked event follows.
        /// </summary>
        internal void UserClick(DiagramItem item, bool control, PointF position)
        {
            bool changed;
            if (control && item.Selected) changed = Deactivate(new[] { item });
            else
            {
                changed = !control && Deactivate(Selection.Items.Where(i => i != item));
                changed |= Selection.Add(item);
            }
            if (changed) { OnSelectionChanged(); Repaint(); }
            RaiseClicked(item, MouseButtons.Left, position);
        }

        internal void RaiseClicked(DiagramItem item, MouseButtons button, PointF position)
        {
            if (item is DiagramNode) NodeClicked?.Invoke(this, new NodeEventArgs((DiagramNode)item, button, position));
            else LinkClicked?.Invoke(this, new LinkEventArgs((DiagramLink)item, button, position));
        }

        internal void RaiseDoubleClicked(DiagramItem item, MouseButtons button, PointF position)
        {
            if (item is DiagramNode) NodeDoubleClicked?.Invoke(this, new NodeEventArgs((DiagramNode)item, button, position));
            else LinkDoubleClicked?.Invoke(this, new LinkEventArgs((DiagramLink)item, button, position));
        }

        /// <summary>Makes an item the only selected one, deactivating the others.</summary>
        internal void UserSelectOnly(DiagramItem item)
        {
            bool changed = Deactivate(Selection.Items.Where(i => i != item));
            changed |= Selection.Add(item);
            if (changed) { OnSelectionChanged(); Repaint(); }
        }

        /// <summary>A rubber-band drag: selects the items lying inside the rectangle.</summary>
        internal void UserSelectIn(RectangleF rect)
        {
            bool changed = false;
            foreach (DiagramNode n in Nodes.List)
                if (n.Visible && rect.Contains(n.Bounds)) changed |= Selection.Add(n);
            foreach (DiagramLink l in Links.List)
                if (Geometry.LinkPoints(l).All(rect.Contains)) changed |= Selection.Add(l);
            if (changed) OnSelectionChanged();
            Repaint();
        }

        /// <summary>A drag from one node to another: adds a link and raises LinkCreated.</summary>
        internal void UserCreateLink(DiagramNode origin, DiagramNode destination, PointF position)
        {
            DiagramLink link = Factory.CreateDiagramLink(origin, destination);
            link.HeadShape = LinkHeadShape;
            LinkCreated?.Invoke(this, new LinkEventArgs(link, MouseButtons.Left, position));
            if (SelectAfterCreate && link.Parent == this) UserSelectOnly(link);
        }

        /// <summary>The end of a drag that moved nodes.</summary>
        internal void UserMoved(IList<DiagramNode> nodes, PointF position)
        {
            foreach (DiagramNode n in nodes)
                NodeModified?.Invoke(this, new NodeEventArgs(n, MouseButtons.Left, position));
            foreach (DiagramLink l in Links.List.Where(l => nodes.Contains(l.Origin) || nodes.Contains(l.Destination)).ToList())
                LinkModified?.Invoke(this, new LinkEventArgs(l, MouseButtons.Left, position));
        }

        /// <summary>The Delete key: each selected item gets its Deleting event and is then removed.</summary>
        internal void UserDeleteSelection()
        {
            foreach (DiagramItem item in Selection.Items)
            {
                if (item.Parent != this) continue; // went with a node deleted before it
                if (item is DiagramNode) NodeDeleting?.Invoke(this, new NodeValidationEventArgs((DiagramNode)item));
                else LinkDeleting?.Invoke(this, new LinkValidationEventArgs((DiagramLink)item));
                RemoveItem(item);
            }
        }
    }

    /// <summary>Creates items and adds them to its diagram.</summary>
    public class Factory
    {
        private readonly Diagram _diagram;

        internal Factory(Diagram diagram) { _diagram = diagram; }

        public ShapeNode CreateShapeNode(RectangleF bounds, Shape shape)
        {
            var node = new ShapeNode(bounds, shape);
            _diagram.AddItem(node);
            return node;
        }

        public ShapeNode CreateShapeNode(float x, float y, float width, float height)
            => CreateShapeNode(new RectangleF(x, y, width, height), Shape.Default);

        public ShapeNode CreateShapeNode(PointF position, SizeF size)
            => CreateShapeNode(new RectangleF(position, size), Shape.Default);

        /// <summary>Joins two nodes; throws when either is null.</summary>
        public DiagramLink CreateDiagramLink(DiagramNode origin, DiagramNode destination)
        {
            var link = new DiagramLink(origin, destination, ArrowHeads.Arrow);
            _diagram.AddItem(link);
            return link;
        }
    }

    /// <summary>How selected items are marked: a dashed frame and small handle squares.</summary>
    public class SelectionStyle
    {
        internal SelectionStyle() { }

        public Pen DashPen { get; set; } = new Pen("0/#FF808080/0/");
        public Brush HandleBrush { get; set; } = new SolidBrush(Color.White);
    }
}
