// Stand-in for the MindFusion diagramming library, written from the program's calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MindFusion.Diagramming
{
    /// <summary>
    /// Paints a diagram in device pixels: device = document * scale + offset. Fonts, head sizes
    /// and shadows grow with zoom.
    /// </summary>
    internal sealed class Renderer
    {
        private const float HeadWidth = 10f, HandleSize = 5f;
        private readonly Diagram _d;
        private readonly float _scale, _zoom;
        private readonly PointF _offset;

        internal Renderer(Diagram diagram, float scale, PointF offset, float zoom)
        {
            _d = diagram;
            _scale = scale;
            _offset = offset;
            _zoom = zoom;
        }

        private PointF Dev(PointF p) => new PointF(p.X * _scale + _offset.X, p.Y * _scale + _offset.Y);
        private RectangleF Dev(RectangleF r) => new RectangleF(Dev(r.Location), new SizeF(r.Width * _scale, r.Height * _scale));

        private PointF[] Dev(PointF[] pts)
        {
            var result = new PointF[pts.Length];
            for (int i = 0; i < pts.Length; i++) result[i] = Dev(pts[i]);
            return result;
        }

        /// <summary>Background, then (for a view) the grid, nodes, links, and (for a view) selection marks.</summary>
        internal void Paint(Graphics g, Rectangle area, bool view)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var back = new SolidBrush(_d.BackBrush?.FillColor ?? Color.White))
                g.FillRectangle(back, area);
            if (view && _d.ShowGrid) PaintGrid(g, area);
            foreach (DiagramNode node in _d.Nodes)
                if (node.Visible) PaintNode(g, node);
            foreach (DiagramLink link in _d.Links) PaintLink(g, link);
            if (!view) return;
            foreach (DiagramItem item in _d.Selection.Items)
            {
                if (item is ShapeNode) MarkNode(g, (ShapeNode)item);
                else if (item is DiagramLink) MarkLink(g, (DiagramLink)item);
            }
        }

        private void PaintGrid(Graphics g, Rectangle area)
        {
            float sx = _d.GridSizeX * _scale, sy = _d.GridSizeY * _scale;
            if (sx <= 0 || sy <= 0) return;
            while (sx < 6) sx *= 2;
            while (sy < 6) sy *= 2;
            using (var pen = new Pen(Color.FromArgb(220, 220, 225)))
            {
                for (float x = _offset.X % sx; x < area.Right; x += sx) g.DrawLine(pen, x, area.Top, x, area.Bottom);
                for (float y = _offset.Y % sy; y < area.Bottom; y += sy) g.DrawLine(pen, area.Left, y, area.Right, y);
            }
        }

        private Font Zoomed(Font font)
        {
            font = font ?? DiagramItem.DefaultFont;
            return new Font(font.FontFamily, Math.Max(1f, font.SizeInPoints * _zoom), font.Style, GraphicsUnit.Point);
        }

        private void PaintNode(Graphics g, DiagramNode node)
        {
            RectangleF r = Dev(node.Bounds);
            var shapeNode = node as ShapeNode;
            Shape shape = shapeNode?.Shape ?? Shape.Default;
            using (GraphicsPath outline = shape.Outline(r))
            using (GraphicsPath decoration = shape.Decoration(r))
            using (var pen = new Pen(Color.Black, 1f))
            {
                if (outline != null)
                {
                    if (_d.ShadowsStyle == ShadowsStyle.OneLevel)
                        using (var shadow = (GraphicsPath)outline.Clone())
                        using (var brush = new SolidBrush(Color.FromArgb(70, 0, 0, 0)))
                        {
                            shadow.Transform(new Matrix(1, 0, 0, 1, 3 * _zoom, 3 * _zoom));
                            g.FillPath(brush, shadow);
                        }
                    using (var fill = new SolidBrush(node.Brush?.FillColor ?? Color.White))
                        g.FillPath(fill, outline);
                    g.DrawPath(pen, outline);
                }
                if (decoration != null) g.DrawPath(pen, decoration);
            }
            if (shapeNode == null) return;
            if (shapeNode.Image != null) DrawImage(g, shapeNode.Image, r);
            if (shapeNode.Text.Length > 0)
                using (Font font = Zoomed(node.Font))
                    g.DrawString(shapeNode.Text, font, Brushes.Black, r, shapeNode.TextFormat);
        }

        private static void DrawImage(Graphics g, Image image, RectangleF r)
        {
            float k = Math.Min(r.Width / image.Width, r.Height / image.Height);
            float w = image.Width * k, h = image.Height * k;
            g.DrawImage(image, r.X + (r.Width - w) / 2, r.Y + (r.Height - h) / 2, w, h);
        }

        private void PaintLink(Graphics g, DiagramLink link)
        {
            PointF[] pts = Dev(Geometry.LinkPoints(link));
            using (var pen = new Pen(Color.Black, 1f))
            {
                g.DrawLines(pen, pts);
                PaintHead(g, pen, link.HeadShape, pts[pts.Length - 2], pts[pts.Length - 1]);
            }
            if (link.Text.Length == 0) return;
            float angle;
            PointF mid = Geometry.Middle(pts, out angle);
            var state = g.Save();
            g.TranslateTransform(mid.X, mid.Y);
            if (link.TextStyle == LinkTextStyle.AlignAlways)
            {
                if (angle > 90 || angle < -90) angle += 180;
                g.RotateTransform(angle);
            }
            using (Font font = Zoomed(link.Font))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far })
                g.DrawString(link.Text, font, Brushes.Black, 0, -2 * _zoom, format);
            g.Restore(state);
        }

        /// <summary>The head box lies behind the tip, along the direction from 'from' to 'tip'.</summary>
        private void PaintHead(Graphics g, Pen pen, Shape head, PointF from, PointF tip)
        {
            if (head == null) return;
            float w = HeadWidth * _zoom, len = w * head.Length;
            var box = new RectangleF(-len, -w / 2, len, w);
            using (var m = new Matrix())
            using (GraphicsPath outline = head.Outline(box))
            using (GraphicsPath decoration = head.Decoration(box))
            {
                m.Translate(tip.X, tip.Y);
                m.Rotate((float)(Math.Atan2(tip.Y - from.Y, tip.X - from.X) * 180 / Math.PI));
                if (outline != null)
                {
                    outline.Transform(m);
                    using (var fill = new SolidBrush(_d.LinkBrush?.FillColor ?? Color.White))
                        g.FillPath(fill, outline);
                    g.DrawPath(pen, outline);
                }
                if (decoration != null)
                {
                    decoration.Transform(m);
                    g.DrawPath(pen, decoration);
                }
            }
        }

        private void MarkNode(Graphics g, ShapeNode node)
        {
            if (!node.Visible) return;
            RectangleF r = Dev(node.Bounds);
            SelectionStyle style = _d.SelectedItemHandlesStyle;
            using (var dash = new Pen(style.DashPen?.Color ?? Color.Gray, Math.Max(1f, style.DashPen?.Width ?? 1f)) { DashStyle = DashStyle.Dash })
                g.DrawRectangle(dash, r.X - 2, r.Y - 2, r.Width + 4, r.Height + 4);
            if (node.HandlesStyle != HandlesStyle.InvisibleMove)
                for (int i = 0; i < 9; i++)
                    if (i != 4) Handle(g, new PointF(r.X + r.Width * (i % 3) / 2, r.Y + r.Height * (i / 3) / 2));
            if (node.AnchorPattern == null) return;
            foreach (AnchorPoint a in node.AnchorPattern.Points)
            {
                PointF p = Shape.Pt(r, a.X, a.Y);
                using (var pen = new Pen(a.Color, 1f))
                {
                    if (a.MarkStyle == MarkStyle.Star5) g.DrawPolygon(pen, Star(p, 4));
                    else g.DrawRectangle(pen, p.X - 2, p.Y - 2, 4, 4);
                }
            }
        }

        private static PointF[] Star(PointF c, float r)
        {
            var pts = new PointF[10];
            for (int i = 0; i < 10; i++)
            {
                double a = -Math.PI / 2 + i * Math.PI / 5;
                float k = i % 2 == 0 ? r : r * 0.4f;
                pts[i] = new PointF(c.X + k * (float)Math.Cos(a), c.Y + k * (float)Math.Sin(a));
            }
            return pts;
        }

        private void MarkLink(Graphics g, DiagramLink link)
        {
            PointF[] pts = Dev(Geometry.LinkPoints(link));
            float angle;
            Handle(g, pts[0]);
            Handle(g, Geometry.Middle(pts, out angle));
            Handle(g, pts[pts.Length - 1]);
        }

        private void Handle(Graphics g, PointF p)
        {
            using (var fill = new SolidBrush(_d.SelectedItemHandlesStyle.HandleBrush?.FillColor ?? Color.White))
            {
                var r = new RectangleF(p.X - HandleSize / 2, p.Y - HandleSize / 2, HandleSize, HandleSize);
                g.FillRectangle(fill, r);
                g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
            }
        }
    }
}
