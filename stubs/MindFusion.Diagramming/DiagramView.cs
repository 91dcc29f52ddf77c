// Stand-in for the MindFusion diagramming library (MindFusion.Diagramming.WinForms), written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Common;

namespace MindFusion.Diagramming.WinForms
{
    /// <summary>
    /// A scrollable control that shows a Diagram and lets the user select, move, link and
    /// delete its items. Its own Control events (DragOver, DragDrop, ContextMenuStrip...) are
    /// left as they are.
    /// </summary>
    public class DiagramView : ScrollableControl
    {
        private enum Drag { None, Pending, Link, Move, Rubber }

        private const int DragThreshold = 3;
        private Diagram _diagram;
        private float _zoom = 100;

        private Drag _drag;
        private DiagramItem _downItem;
        private Point _downPoint;
        private bool _control;
        private PointF _lastDoc, _currentDoc;
        private List<DiagramNode> _moved;
        private DateTime _lastDownTime;
        private Point _lastDownPoint;

        public DiagramView()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            AutoScroll = true;
        }

        public Diagram Diagram
        {
            get { return _diagram; }
            set
            {
                if (_diagram != null) _diagram.Invalidated -= OnDiagramInvalidated;
                _diagram = value;
                if (_diagram != null) _diagram.Invalidated += OnDiagramInvalidated;
                OnDiagramInvalidated(this, EventArgs.Empty);
            }
        }

        public Behavior Behavior { get; set; } = Behavior.LinkCreation;
        public DelKeyAction DelKeyAction { get; set; } = DelKeyAction.DeleteSelectedItems;
        /// <summary>Cursor over a node where a drag would start a link.</summary>
        public Cursor AllowLinkCursor { get; set; } = Cursors.Hand;

        /// <summary>Zoom in percent; 100 shows the document 1:1.</summary>
        public float ZoomFactor
        {
            get { return _zoom; }
            set
            {
                _zoom = Math.Max(10, Math.Min(1000, value));
                OnDiagramInvalidated(this, EventArgs.Empty);
            }
        }

        public void ZoomIn() => ZoomFactor = _zoom * 1.25f;
        public void ZoomOut() => ZoomFactor = _zoom / 1.25f;

        /// <summary>Pixels per document unit at the current zoom.</summary>
        private float PixelScale => Units.PixelsPer(_diagram?.MeasureUnit ?? GraphicsUnit.Pixel) * _zoom / 100;

        public Point DocToClient(PointF point)
        {
            Point scroll = AutoScrollPosition;
            return new Point((int)Math.Round(point.X * PixelScale + scroll.X), (int)Math.Round(point.Y * PixelScale + scroll.Y));
        }

        public PointF ClientToDoc(Point point)
        {
            Point scroll = AutoScrollPosition;
            return new PointF((point.X - scroll.X) / PixelScale, (point.Y - scroll.Y) / PixelScale);
        }

        private void OnDiagramInvalidated(object sender, EventArgs e)
        {
            if (_diagram != null)
            {
                RectangleF extent = _diagram.Extent();
                AutoScrollMinSize = new Size((int)(extent.Right * PixelScale) + 50, (int)(extent.Bottom * PixelScale) + 50);
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_diagram == null)
            {
                e.Graphics.Clear(BackColor);
                return;
            }
            new Renderer(_diagram, PixelScale, AutoScrollPosition, _zoom / 100).Paint(e.Graphics, ClientRectangle, true);
            Point current = DocToClient(_currentDoc);
            if (_drag == Drag.Link)
            {
                Point from = DocToClient(Geometry.Center(((DiagramNode)_downItem).Bounds));
                using (var pen = new Pen(Color.Black) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                    e.Graphics.DrawLine(pen, from, current);
            }
            else if (_drag == Drag.Rubber)
            {
                using (var pen = new Pen(Color.Black) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                    e.Graphics.DrawRectangle(pen, RubberRectangle(_downPoint, current));
            }
        }

        private static Rectangle RubberRectangle(Point a, Point b)
            => Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));

        private bool LinkBehavior => Behavior == Behavior.LinkCreation || Behavior == Behavior.LinkShapes;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (_diagram == null) return;
            PointF doc = ClientToDoc(e.Location);
            DiagramItem hit = _diagram.HitTest(doc, 4 / PixelScale);
            if (e.Button == MouseButtons.Right)
            {
                if (hit != null) _diagram.RaiseClicked(hit, MouseButtons.Right, doc);
                return;
            }
            if (e.Button != MouseButtons.Left) return;

            Size near = SystemInformation.DoubleClickSize;
            bool doubleClick = (DateTime.Now - _lastDownTime).TotalMilliseconds <= SystemInformation.DoubleClickTime &&
                               Math.Abs(e.X - _lastDownPoint.X) <= near.Width && Math.Abs(e.Y - _lastDownPoint.Y) <= near.Height;
            _lastDownTime = doubleClick ? DateTime.MinValue : DateTime.Now;
            _lastDownPoint = e.Location;
            if (doubleClick)
            {
                _drag = Drag.None;
                if (hit != null) _diagram.RaiseDoubleClicked(hit, MouseButtons.Left, doc);
                return;
            }

            _drag = Drag.Pending;
            _downItem = hit;
            _downPoint = e.Location;
            _lastDoc = _currentDoc = doc;
            _control = (ModifierKeys & Keys.Control) != 0;
            if (hit == null && !_control) _diagram.UserClearSelection();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_diagram == null) return;
            PointF doc = ClientToDoc(e.Location);
            if (_drag == Drag.Pending && (Math.Abs(e.X - _downPoint.X) > DragThreshold || Math.Abs(e.Y - _downPoint.Y) > DragThreshold))
                StartDrag();
            switch (_drag)
            {
                case Drag.Move:
                    MoveSelection(doc.X - _lastDoc.X, doc.Y - _lastDoc.Y);
                    _lastDoc = doc;
                    break;
                case Drag.Link:
                case Drag.Rubber:
                    _currentDoc = doc;
                    Invalidate();
                    break;
                case Drag.None:
                    DiagramNode node = _diagram.NodeAt(doc);
                    Cursor = node != null && LinkBehavior && !node.Selected ? AllowLinkCursor : Cursors.Default;
                    break;
            }
        }

        private void StartDrag()
        {
            var node = _downItem as DiagramNode;
            if (node != null)
            {
                if (LinkBehavior && !node.Selected) _drag = Drag.Link;
                else
                {
                    if (!node.Selected) _diagram.UserSelectOnly(node);
                    _moved = _diagram.Selection.Nodes.ToList();
                    _drag = Drag.Move;
                }
            }
            else _drag = _downItem == null ? Drag.Rubber : Drag.None;
        }

        /// <summary>Moves the selected nodes, keeping them at or right/below the document origin.</summary>
        private void MoveSelection(float dx, float dy)
        {
            if (_moved.Count == 0) return;
            dx = Math.Max(dx, -_moved.Min(n => n.Bounds.X));
            dy = Math.Max(dy, -_moved.Min(n => n.Bounds.Y));
            foreach (DiagramNode n in _moved)
            {
                RectangleF b = n.Bounds;
                b.Offset(dx, dy);
                n.Bounds = b;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_diagram == null || e.Button != MouseButtons.Left) return;
            PointF doc = ClientToDoc(e.Location);
            Drag drag = _drag;
            _drag = Drag.None;
            switch (drag)
            {
                case Drag.Pending:
                    if (_downItem != null && _downItem.Parent == _diagram) _diagram.UserClick(_downItem, _control, doc);
                    break;
                case Drag.Link:
                    DiagramNode target = _diagram.NodeAt(doc);
                    Invalidate();
                    if (target != null && _downItem.Parent == _diagram) _diagram.UserCreateLink((DiagramNode)_downItem, target, doc);
                    break;
                case Drag.Move:
                    _diagram.UserMoved(_moved, doc);
                    OnDiagramInvalidated(this, EventArgs.Empty);
                    break;
                case Drag.Rubber:
                    PointF a = ClientToDoc(_downPoint);
                    _diagram.UserSelectIn(RectangleF.FromLTRB(Math.Min(a.X, doc.X), Math.Min(a.Y, doc.Y),
                                                              Math.Max(a.X, doc.X), Math.Max(a.Y, doc.Y)));
                    break;
            }
            _downItem = null;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && DelKeyAction != DelKeyAction.None && _diagram != null)
                _diagram.UserDeleteSelection();
        }
    }
}
