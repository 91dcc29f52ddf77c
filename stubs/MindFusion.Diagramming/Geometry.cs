// Stand-in for the MindFusion diagramming library, written from the program's calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MindFusion.Diagramming
{
    /// <summary>Where links run, in document units.</summary>
    internal static class Geometry
    {
        internal static PointF Center(RectangleF r) => new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);

        /// <summary>
        /// The points a link passes through: from the origin's outline to the destination's on
        /// the line between their centres; a link from a node to itself is a loop at its top-right.
        /// </summary>
        internal static PointF[] LinkPoints(DiagramLink link)
        {
            RectangleF a = link.Origin.Bounds, b = link.Destination.Bounds;
            if (link.Origin == link.Destination)
            {
                float d = Math.Min(a.Width, a.Height) * 0.6f;
                using (var path = new GraphicsPath())
                {
                    path.AddBezier(new PointF(a.Left + a.Width * 0.7f, a.Top), new PointF(a.Left + a.Width * 0.7f, a.Top - d),
                                   new PointF(a.Right + d, a.Top + a.Height * 0.3f), new PointF(a.Right, a.Top + a.Height * 0.3f));
                    path.Flatten(null, 0.1f);
                    return path.PathPoints;
                }
            }
            PointF ca = Center(a), cb = Center(b);
            return new[] { Exit(link.Origin, ca, cb), Exit(link.Destination, cb, ca) };
        }

        /// <summary>The last point where the segment from inside a node to a point leaves its outline.</summary>
        private static PointF Exit(DiagramNode node, PointF from, PointF to)
        {
            var shape = node is ShapeNode ? ((ShapeNode)node).Shape ?? Shape.Default : Shape.Default;
            float best = -1;
            using (GraphicsPath path = shape.Outline(node.Bounds) ?? Shape.Default.Outline(node.Bounds))
            {
                path.Flatten(null, 0.05f);
                PointF[] pts = path.PathPoints;
                byte[] types = path.PathTypes;
                int start = 0;
                for (int i = 0; i < pts.Length; i++)
                {
                    bool last = i == pts.Length - 1 || (types[i + 1] & 0x7) == 0; // next point starts a figure
                    PointF p = pts[i], q = last ? pts[start] : pts[i + 1];
                    float t = Intersect(from, to, p, q);
                    if (t > best) best = t;
                    if (last) start = i + 1;
                }
            }
            if (best < 0) return from;
            return new PointF(from.X + (to.X - from.X) * best, from.Y + (to.Y - from.Y) * best);
        }

        /// <summary>Where segment a-b crosses segment p-q, as a fraction of a-b, or -1.</summary>
        private static float Intersect(PointF a, PointF b, PointF p, PointF q)
        {
            float rx = b.X - a.X, ry = b.Y - a.Y, sx = q.X - p.X, sy = q.Y - p.Y;
            float den = rx * sy - ry * sx;
            if (Math.Abs(den) < 1e-9f) return -1;
            float t = ((p.X - a.X) * sy - (p.Y - a.Y) * sx) / den;
            float u = ((p.X - a.X) * ry - (p.Y - a.Y) * rx) / den;
            return t >= 0 && t <= 1 && u >= 0 && u <= 1 ? t : -1;
        }

        /// <summary>The shortest distance from a point to a polyline.</summary>
        internal static float Distance(PointF p, PointF[] line)
        {
            float best = float.MaxValue;
            for (int i = 0; i + 1 < line.Length; i++)
            {
                PointF a = line[i], b = line[i + 1];
                float dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
                float t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
                float ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
                best = Math.Min(best, (float)Math.Sqrt(ex * ex + ey * ey));
            }
            return best;
        }

        /// <summary>The point halfway along a polyline, and the direction of the segment it lies on.</summary>
        internal static PointF Middle(PointF[] line, out float angle)
        {
            float total = 0;
            for (int i = 0; i + 1 < line.Length; i++) total += Length(line[i], line[i + 1]);
            float half = total / 2;
            for (int i = 0; i + 1 < line.Length; i++)
            {
                float len = Length(line[i], line[i + 1]);
                PointF a = line[i], b = line[i + 1];
                if (half <= len || i + 2 == line.Length)
                {
                    angle = (float)(Math.Atan2(b.Y - a.Y, b.X - a.X) * 180 / Math.PI);
                    float t = len == 0 ? 0 : half / len;
                    return new PointF(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
                }
                half -= len;
            }
            angle = 0;
            return line[0];
        }

        private static float Length(PointF a, PointF b) => (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
    }
}
