// Part of the stand-in for the CAD host (not a CAD system): plane regions, held as
// NetTopologySuite polygons built from closed paths with their arcs densified finely.
using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;

namespace CadHost.Kernel
{
    internal static class Regions
    {
        static readonly GeometryFactory F = new GeometryFactory();

        // Chords of the densified arcs stay within 1e-6·radius of the arc.
        static readonly double Step = 2 * Math.Acos(1 - 1e-6);

        public static Geometry Empty => F.CreatePolygon();

        static Coordinate C(P2 p) => new Coordinate(p.X, p.Y);

        /// <summary>Ring points of a closed path, arcs densified.</summary>
        static List<Coordinate> Ring(IEnumerable<Prim> segs)
        {
            var l = new List<Coordinate>();
            foreach (var s in segs)
            {
                l.Add(C(s.A));
                if (s.IsArc)
                {
                    // Points are taken counter-clockwise from the arc's counter-clockwise start, so
                    // an arc shared by two loops (run both ways) gives the same points in both.
                    int n = Math.Max(1, (int)Math.Ceiling(Math.Abs(s.Sweep) / Step));
                    double a0 = s.Sweep > 0 ? s.Start : Math.Atan2(s.B.Y - s.C.Y, s.B.X - s.C.X), sw = Math.Abs(s.Sweep);
                    var mid = new List<Coordinate>();
                    for (int k = 1; k < n; k++) mid.Add(C(P2.Polar(s.C, s.R, a0 + sw * k / n)));
                    if (s.Sweep < 0) mid.Reverse();
                    l.AddRange(mid);
                }
            }
            if (l.Count > 0) l.Add(l[0].Copy());
            return l;
        }

        static Geometry Valid(Geometry g) => g.IsValid ? g : GeometryFixer.Fix(g);

        /// <summary>Region of the area a path encloses, closed back to its start.</summary>
        public static Geometry FromPath(Path p)
        {
            var segs = p.Segments();
            if (!p.Closed && p.V.Count > 1 && p.V[p.V.Count - 1].Dist(p.V[0]) > 0) segs.Add(Prim.Line(p.V[p.V.Count - 1], p.V[0]));
            return FromPrims(segs);
        }

        public static Geometry FromPrims(IEnumerable<Prim> segs)
        {
            var r = Ring(segs);
            if (r.Count < 4) return Empty;
            return Valid(F.CreatePolygon(r.ToArray()));
        }

        public static Geometry FromCircle(P2 c, double r) => FromPrims(new[] { Prim.Circle(c, r) });

        /// <summary>op: 0 union, 1 intersection, 2 difference (a minus b).</summary>
        public static Geometry Boolean(Geometry a, Geometry b, int op)
        {
            Geometry g = op == 0 ? a.Union(b) : op == 1 ? a.Intersection(b) : a.Difference(b);
            return Polygons(g);
        }

        /// <summary>Keeps only the areal part of an overlay result.</summary>
        static Geometry Polygons(Geometry g)
        {
            var l = new List<Polygon>();
            Collect(g, l);
            if (l.Count == 0) return Empty;
            return l.Count == 1 ? (Geometry)l[0] : F.CreateMultiPolygon(l.ToArray());
        }

        static void Collect(Geometry g, List<Polygon> l)
        {
            // Faces thinner than the point tolerance (slivers of rounding along shared edges) are left out.
            if (g is Polygon p) { if (!p.IsEmpty && 2 * p.Area / p.Length > Geo.Tol) l.Add(p); return; }
            for (int i = 0; i < g.NumGeometries; i++)
            {
                var s = g.GetGeometryN(i);
                if (s != g) Collect(s, l);
            }
        }

        /// <summary>The faces of a region, one polygon each.</summary>
        public static List<Geometry> Faces(Geometry g)
        {
            var l = new List<Polygon>();
            Collect(g, l);
            return l.ConvertAll(p => (Geometry)p);
        }

        /// <summary>Boundary loops (outer ring first, then the holes) of every face, as closed paths of lines.</summary>
        public static List<Path> Loops(Geometry g)
        {
            var res = new List<Path>();
            var l = new List<Polygon>();
            Collect(g, l);
            foreach (var p in l)
            {
                res.Add(Loop(p.ExteriorRing));
                for (int i = 0; i < p.NumInteriorRings; i++) res.Add(Loop(p.GetInteriorRingN(i)));
            }
            return res;
        }

        static Path Loop(LineString ring)
        {
            var pts = new List<P2>();
            var cs = ring.Coordinates;
            for (int i = 0; i < cs.Length - 1; i++)
            {
                var p = new P2(cs[i].X, cs[i].Y);
                if (pts.Count > 0 && pts[pts.Count - 1].Dist(p) == 0) continue;
                pts.Add(p);
            }
            // Drop vertices that lie on the straight line through their neighbours.
            bool changed = true;
            while (changed && pts.Count > 3)
            {
                changed = false;
                for (int i = 0; i < pts.Count && pts.Count > 3; i++)
                {
                    P2 a = pts[(i + pts.Count - 1) % pts.Count], b = pts[i], c = pts[(i + 1) % pts.Count];
                    double l = a.Dist(c);
                    if (l > 0 && Math.Abs((c - a).Cross(b - a)) / l <= 1e-9 * Math.Max(1, l) && (b - a).Dot(c - b) >= 0)
                    {
                        pts.RemoveAt(i); i--; changed = true;
                    }
                }
            }
            return new Path(pts, true);
        }

        public static Geometry Map(Geometry g, Func<P2, P2> f)
        {
            var r = g.Copy();
            r.Apply(new MapFilter(f));
            r.GeometryChanged();
            return r;
        }

        sealed class MapFilter : ICoordinateSequenceFilter
        {
            readonly Func<P2, P2> f;
            public MapFilter(Func<P2, P2> f) { this.f = f; }
            public bool Done => false;
            public bool GeometryChanged => true;
            public void Filter(CoordinateSequence seq, int i)
            {
                var p = f(new P2(seq.GetX(i), seq.GetY(i)));
                seq.SetX(i, p.X); seq.SetY(i, p.Y);
            }
        }

        public static Box Extents(Geometry g)
        {
            var b = new Box();
            if (g.IsEmpty) return b;
            var e = g.EnvelopeInternal;
            b.Add(new P2(e.MinX, e.MinY)); b.Add(new P2(e.MaxX, e.MaxY));
            return b;
        }
    }
}
