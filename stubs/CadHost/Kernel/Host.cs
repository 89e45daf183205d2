// Part of the stand-in for the CAD host (not a CAD system): the curve, text and region members
// of the entities, worked out with the plane geometry of Geometry.cs and Regions.cs.
using System;
using System.Collections.Generic;
using Teigha.DatabaseServices;
using Teigha.Geometry;

namespace CadHost.Kernel
{
    internal static class Host
    {
        static Teigha.Runtime.Exception Err(string code) => new Teigha.Runtime.Exception(code);

        public static P2 P(Point3d p) => new P2(p.X, p.Y);
        public static P2 P(Point2d p) => new P2(p.X, p.Y);
        public static Point2d P2d(P2 p) => new Point2d(p.X, p.Y);

        // ---- polylines in their own plane ----

        public static Path OcsPath(Polyline pl)
        {
            var p = new Path { Closed = pl._closed };
            for (int i = 0; i < pl._points.Count; i++) p.Add(P(pl._points[i]), pl._bulges[i]);
            return p;
        }

        public static void SetPath(Polyline pl, Path p)
        {
            pl.Write();
            pl._points = p.V.ConvertAll(P2d);
            pl._bulges = new List<double>(p.B);
            pl._closed = p.Closed;
        }

        static Point3d OcsToWorld(Polyline pl, P2 p) => new Point3d(p.X, p.Y, pl._elevation).TransformBy(pl.Ecs);

        /// <summary>Point on a circle of a plane (normal) at angle a.</summary>
        static Point3d OnCircle(Point3d c, Vector3d n, double r, double a)
        {
            Vector3d x = n.PlaneXAxis(), y = n.Unit().Cross(x);
            return c.Plus(x.Times(r * Math.Cos(a)).Plus(y.Times(r * Math.Sin(a))));
        }

        // ---- curves seen from above (world XY) ----

        /// <summary>A polyline seen from above: world XY vertices, bulges turned for a downward normal.</summary>
        public static Path WorldPath(Polyline pl)
        {
            var p = new Path { Closed = pl._closed };
            double sign = pl._normal.Z < 0 ? -1 : 1;
            for (int i = 0; i < pl._points.Count; i++) p.Add(P(pl.GetPoint3dAt(i)), sign * pl._bulges[i]);
            return p;
        }

        /// <summary>The pieces of a curve in world XY, for intersections and containment.</summary>
        public static List<Prim> WorldPrims(Entity e)
        {
            switch (e)
            {
                case Polyline pl:
                    return WorldPath(pl).Segments();
                case Line ln:
                    return new List<Prim> { Prim.Line(P(ln._start), P(ln._end)) };
                case Arc a:
                    {
                        P2 s = P(a.StartPoint), c = P(a._center);
                        return new List<Prim> { Prim.Arc(c, a._radius, Math.Atan2(s.Y - c.Y, s.X - c.X), Math.Sign(a._normal.Z) * TotalAngle(a)) };
                    }
                case Circle c:
                    return new List<Prim> { Prim.Circle(P(c._center), c._radius) };
                default:
                    throw Err("not applicable to this entity");
            }
        }

        /// <summary>Z of the plane an entity lies in, for the points it reports.</summary>
        static double PlaneZ(Entity e)
        {
            switch (e)
            {
                case Polyline pl: return pl._points.Count > 0 ? pl.GetPoint3dAt(0).Z : pl._elevation;
                case Line ln: return ln._start.Z;
                case Arc a: return a._center.Z;
                case Circle c: return c._center.Z;
                default: return 0;
            }
        }

        /// <summary>
        /// Intersections are found between the curves as seen from above and are reported at the Z
        /// of the first entity's plane. The host intersects the curves in space and takes an
        /// intersect mode, which this stub does not accept.
        /// </summary>
        public static void IntersectWith(Entity a, Entity b, Point3dCollection points)
        {
            var found = new List<P2>();
            Geo.Intersect(WorldPrims(a), WorldPrims(b), found);
            double z = PlaneZ(a);
            foreach (var p in found) points.Add(new Point3d(p.X, p.Y, z));
        }

        // ---- measures ----

        public static double TotalAngle(Arc a)
        {
            double t = Geo.Norm2Pi(a._endAngle - a._startAngle);
            return t <= 1e-15 ? Prim.TwoPi : t;
        }

        public static double Length(Curve c)
        {
            switch (c)
            {
                case Polyline pl: return OcsPath(pl).Length;
                case Line ln: return ln._start.DistanceTo(ln._end);
                case Arc a: return a._radius * TotalAngle(a);
                case Circle ci: return Prim.TwoPi * ci._radius;
                default: throw Err("not applicable to this entity");
            }
        }

        /// <summary>Enclosed area: polylines closed back to their start, arcs to their chord.</summary>
        public static double Area(Curve c)
        {
            switch (c)
            {
                case Polyline pl: return Math.Abs(OcsPath(pl).SignedArea);
                case Line _: return 0;
                case Arc a: return Geo.ArcSegmentArea(a._radius, TotalAngle(a));
                case Circle ci: return Math.PI * ci._radius * ci._radius;
                default: throw Err("not applicable to this entity");
            }
        }

        public static Point3d PointAtDist(Curve c, double dist)
        {
            double len = Length(c);
            if (dist < -1e-9 * Math.Max(1, len) || dist > len * (1 + 1e-12) + 1e-9) throw Err("invalid input");
            dist = Math.Max(0, Math.Min(len, dist));
            switch (c)
            {
                case Polyline pl:
                    OcsPath(pl).PointAtDist(dist, out P2 p);
                    return OcsToWorld(pl, p);
                case Line ln:
                    return len == 0 ? ln._start : ln._start.Plus((ln._end - ln._start).Times(dist / len));
                case Arc a:
                    return OnCircle(a._center, a._normal, a._radius, a._startAngle + (a._radius > 0 ? dist / a._radius : 0));
                case Circle ci:
                    return OnCircle(ci._center, ci._normal, ci._radius, ci._radius > 0 ? dist / ci._radius : 0);
                default: throw Err("not applicable to this entity");
            }
        }

        /// <summary>Polyline: i + t on segment i; arc and circle: the angle; line: the distance from the start.</summary>
        public static Point3d PointAtParameter(Curve c, double param)
        {
            switch (c)
            {
                case Polyline pl:
                    if (!OcsPath(pl).PointAtParam(param, out P2 p)) throw Err("invalid input");
                    return OcsToWorld(pl, p);
                case Line ln:
                    return PointAtDist(ln, param);
                case Arc a:
                    return OnCircle(a._center, a._normal, a._radius, param);
                case Circle ci:
                    return OnCircle(ci._center, ci._normal, ci._radius, param);
                default: throw Err("not applicable to this entity");
            }
        }

        // ---- polyline segments ----

        public static SegmentType GetSegmentType(Polyline pl, int i)
        {
            int n = pl._points.Count;
            if (i < 0 || i >= n) throw Err("invalid index");
            if (n == 1) return SegmentType.Point;
            if (i == n - 1 && !pl._closed) return SegmentType.Empty;
            Prim s = OcsPath(pl).Segment(i);
            if (s.A.Dist(s.B) == 0) return SegmentType.Coincident;
            return s.IsArc ? SegmentType.Arc : SegmentType.Line;
        }

        public static CircularArc2d GetArcSegment2dAt(Polyline pl, int i)
        {
            if (GetSegmentType(pl, i) != SegmentType.Arc) throw Err("not applicable to this entity");
            Prim s = OcsPath(pl).Segment(i);
            return new CircularArc2d(P2d(s.C), s.R, s.Start, s.Start + Math.Abs(s.Sweep), s.Sweep < 0);
        }

        public static LineSegment2d GetLineSegment2dAt(Polyline pl, int i)
        {
            if (GetSegmentType(pl, i) != SegmentType.Line) throw Err("not applicable to this entity");
            return new LineSegment2d(pl._points[i], pl._points[(i + 1) % pl._points.Count]);
        }

        // ---- offset and join ----

        public static DBObjectCollection GetOffsetCurves(Curve c, double dist)
        {
            // Only polylines are offset here, and always into exactly one curve. The host also
            // offsets lines, arcs and circles, and can return several pieces.
            if (!(c is Polyline pl)) throw Err("not applicable to this entity");
            if (pl._points.Count < 2) throw Err("degenerate geometry");
            var res = new Polyline { _elevation = pl._elevation, _normal = pl._normal };
            res.SetPropertiesFrom(pl);
            SetPath(res, Geo.Offset(OcsPath(pl), dist));
            var coll = new DBObjectCollection();
            coll.Add(res);
            return coll;
        }

        public static void JoinEntity(Entity target, Entity other)
        {
            // Only two open polylines can be joined here, while the host's polyline join also
            // takes lines and arcs.
            if (!(target is Polyline pl) || !(other is Polyline o)) throw Err("not applicable to this entity");
            if (pl._closed || o._closed) throw Err("invalid input");
            Path joined = Geo.Join(OcsPath(pl), OcsPath(o), 1e-6);
            if (joined == null) throw Err("not connected");
            SetPath(pl, joined);
        }

        // ---- transform ----

        public static void TransformBy(Entity e, Matrix3d m)
        {
            switch (e)
            {
                case Polyline pl:
                    {
                        var world = new List<Point3d>();
                        for (int i = 0; i < pl._points.Count; i++) world.Add(pl.GetPoint3dAt(i).TransformBy(m));
                        Vector3d n = m.Apply(pl._normal).Unit();
                        double det = m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
                                   - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
                                   + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
                        pl.Write();
                        pl._normal = n;
                        Matrix3d toOcs = Matrix3d.PlaneToWorld(n).Inverse();
                        pl._points = world.ConvertAll(w => { Point3d q = w.TransformBy(toOcs); return new Point2d(q.X, q.Y); });
                        if (world.Count > 0) pl._elevation = world[0].TransformBy(toOcs).Z;
                        if (det < 0) pl._bulges = pl._bulges.ConvertAll(b => -b);
                        break;
                    }
                case Line ln:
                    ln.Write();
                    ln._start = ln._start.TransformBy(m);
                    ln._end = ln._end.TransformBy(m);
                    break;
                default:
                    // Entities other than polylines and lines throw here, where the host also
                    // transforms circles, arcs, text and other entities.
                    throw Err("not applicable to this entity");
            }
        }

        // ---- extents ----

        static Extents3d Ext(Box b, double z) => new Extents3d(new Point3d(b.MinX, b.MinY, z), new Point3d(b.MaxX, b.MaxY, z));

        /// <summary>Box of an arc of a plane: its extents in plane coordinates, mapped to the world.</summary>
        static Extents3d PlaneArcExt(Point3d c, Vector3d n, Prim local)
        {
            Box b = local.Extents();
            var ext = new Extents3d(new Point3d(b.MinX, b.MinY, 0), new Point3d(b.MaxX, b.MaxY, 0));
            ext.TransformBy(Matrix3d.Displacement(c - Point3d.Origin) * Matrix3d.PlaneToWorld(n));
            return ext;
        }

        /// <summary>World box of an entity, or null when it has none.</summary>
        public static Extents3d? Extents(Entity e)
        {
            switch (e)
            {
                case Polyline pl:
                    {
                        if (pl._points.Count == 0) return null;
                        Box b = OcsPath(pl).Extents();
                        var ext = Ext(b, pl._elevation);
                        ext.TransformBy(pl.Ecs);
                        return ext;
                    }
                case Line ln:
                    return new Extents3d(new Point3d(Math.Min(ln._start.X, ln._end.X), Math.Min(ln._start.Y, ln._end.Y), Math.Min(ln._start.Z, ln._end.Z)),
                                         new Point3d(Math.Max(ln._start.X, ln._end.X), Math.Max(ln._start.Y, ln._end.Y), Math.Max(ln._start.Z, ln._end.Z)));
                case Arc a:
                    return PlaneArcExt(a._center, a._normal, Prim.Arc(new P2(0, 0), a._radius, a._startAngle, TotalAngle(a)));
                case Circle ci:
                    return PlaneArcExt(ci._center, ci._normal, Prim.Circle(new P2(0, 0), ci._radius));
                case DBPoint pt:
                    return new Extents3d(pt._position, pt._position);
                case BlockReference br:
                    // A block reference gets a box of just its insertion point, where the host's
                    // box covers the entities inside the block.
                    return new Extents3d(br._position, br._position);
                case DBText t:
                    return TextExtents(t);
                case MText mt:
                    return MTextExtents(mt);
                case Region r:
                    return r._geom.IsEmpty ? (Extents3d?)null : Ext(Regions.Extents(r._geom), 0);
                case Solid so:
                    {
                        var b = new Box();
                        foreach (var p in so._points) b.Add(P(p));
                        return Ext(b, so._points[0].Z);
                    }
                case Hatch h:
                    {
                        Extents3d? all = null;
                        foreach (var loop in h._loops)
                            foreach (ObjectId id in loop.Value)
                                if (id.Target is Entity le && Extents(le) is Extents3d x)
                                    all = all == null ? x : new Extents3d(
                                        new Point3d(Math.Min(all.Value.MinPoint.X, x.MinPoint.X), Math.Min(all.Value.MinPoint.Y, x.MinPoint.Y), Math.Min(all.Value.MinPoint.Z, x.MinPoint.Z)),
                                        new Point3d(Math.Max(all.Value.MaxPoint.X, x.MaxPoint.X), Math.Max(all.Value.MaxPoint.Y, x.MaxPoint.Y), Math.Max(all.Value.MaxPoint.Z, x.MaxPoint.Z)));
                        return all;
                    }
                default:
                    return null;
            }
        }

        // Width of a character as a share of the text height (an average of common fonts).
        const double CharWidth = 0.8;

        /// <summary>
        /// Single-line text: base-left text stands on Position; any other justification puts the
        /// named point of the box (left/centre/right, base/bottom/middle/top) on AlignmentPoint.
        /// </summary>
        static Extents3d? TextExtents(DBText t)
        {
            if (t._text.Length == 0) return null;
            // The width is estimated as a fixed share of the height per character, where the host
            // measures the glyphs of the text style's font.
            double w = t._text.Length * t._height * CharWidth;
            double fx = 0, fy = 0;
            Point3d anchor = t._alignmentPoint;
            switch (t._justify)
            {
                case AttachmentPoint.BaseLeft: anchor = t._position; break;
                case AttachmentPoint.BaseAlign:
                case AttachmentPoint.BaseFit:
                    anchor = t._position;
                    w = t._position.DistanceTo(t._alignmentPoint);
                    break;
                case AttachmentPoint.BaseMid: fx = 0.5; fy = 0.5; break;
                default: Justification(t._justify, out fx, out fy); break;
            }
            return Ext(Geo.TextBox(P(anchor), t._height, w, t._rotation, fx, fy), anchor.Z);
        }

        /// <summary>Paragraph text: the attachment point of the box lies on Location.</summary>
        static Extents3d? MTextExtents(MText mt)
        {
            string[] lines = mt.Text.Split(new[] { "\r\n" }, StringSplitOptions.None);
            int longest = 0;
            foreach (var l in lines) longest = Math.Max(longest, l.Length);
            if (longest == 0) return null;
            // Height and width are estimated from the line count and the longest line with a fixed
            // spacing, not measured from the font as the host does.
            double h = mt._textHeight * (1 + (lines.Length - 1) * 5.0 / 3.0);
            double w = mt._width > 0 ? mt._width : longest * mt._textHeight * CharWidth;
            Justification(mt._attachment, out double fx, out double fy);
            return Ext(Geo.TextBox(P(mt._location), h, w, mt._rotation, fx, fy), mt._location.Z);
        }

        static void Justification(AttachmentPoint a, out double fx, out double fy)
        {
            int k = (int)a;
            if (k >= 10) { fx = (k - 10) * 0.5; fy = 0; return; }
            fx = ((k - 1) % 3) * 0.5;
            fy = k <= 3 ? 1 : k <= 6 ? 0.5 : 0;
        }

        // ---- regions ----

        /// <summary>One region for every closed curve of the collection (closed polylines, circles).</summary>
        public static DBObjectCollection CreateFromCurves(DBObjectCollection curves)
        {
            var res = new DBObjectCollection();
            // Only single closed polylines and circles make regions here. The host also builds
            // regions from lines, arcs and other curves that join end to end into closed loops.
            foreach (DBObject o in curves)
            {
                NetTopologySuite.Geometries.Geometry g = null;
                if (o is Polyline pl && pl._points.Count > 1)
                {
                    Path wp = WorldPath(pl);
                    if (pl._closed || wp.V[0].Dist(wp.V[wp.V.Count - 1]) <= 1e-10) g = Regions.FromPath(wp);
                }
                else if (o is Circle c && c._radius > 0) g = Regions.FromCircle(P(c._center), c._radius);
                if (g == null || g.IsEmpty) continue;
                var r = new Region { _geom = g };
                r.SetPropertiesFrom((Entity)o);
                res.Add(r);
            }
            if (res.Count == 0) throw Err("invalid input");
            return res;
        }

        public static void BooleanOperation(Region a, BooleanOperationType op, Region b)
        {
            int k = op == BooleanOperationType.BoolUnite ? 0 : op == BooleanOperationType.BoolIntersect ? 1 : 2;
            var g = Regions.Boolean(a._geom, b._geom, k);
            a.Write();
            b.Write();
            a._geom = g;
            b._geom = Regions.Empty;
        }

        /// <summary>Several faces give one region each; one face gives the lines of its loops.</summary>
        public static void Explode(Entity e, DBObjectCollection set)
        {
            if (!(e is Region r)) throw Err("not applicable to this entity");
            var faces = Regions.Faces(r._geom);
            if (faces.Count > 1)
            {
                foreach (var f in faces)
                {
                    var sub = new Region { _geom = f };
                    sub.SetPropertiesFrom(r);
                    set.Add(sub);
                }
                return;
            }
            foreach (var loop in Regions.Loops(r._geom))
                foreach (var s in loop.Segments())
                {
                    // Edges come out only as lines, and curved edges come out as many short lines,
                    // where the host's explode gives arcs for curved edges.
                    var ln = new Line(new Point3d(s.A.X, s.A.Y, 0), new Point3d(s.B.X, s.B.Y, 0));
                    ln.SetPropertiesFrom(r);
                    set.Add(ln);
                }
        }

        // ---- point in polygon ----

        public static Path Loop(Polyline pl)
        {
            Path p = WorldPath(pl);
            p.Closed = true;
            return p;
        }
    }
}
