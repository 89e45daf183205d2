// Part of the stand-in for the CAD host (not a CAD system): plane geometry of lines, arcs,
// circles and polylines with bulges, used by the stand-in's curve members.
using System;
using System.Collections.Generic;

namespace CadHost.Kernel
{
    internal struct P2
    {
        public double X, Y;
        public P2(double x, double y) { X = x; Y = y; }
        public static P2 operator +(P2 a, P2 b) => new P2(a.X + b.X, a.Y + b.Y);
        public static P2 operator -(P2 a, P2 b) => new P2(a.X - b.X, a.Y - b.Y);
        public static P2 operator *(P2 a, double k) => new P2(a.X * k, a.Y * k);
        public double Dot(P2 o) => X * o.X + Y * o.Y;
        public double Cross(P2 o) => X * o.Y - Y * o.X;
        public double Len => Math.Sqrt(X * X + Y * Y);
        public double Dist(P2 o) => (this - o).Len;
        public P2 Left => new P2(-Y, X);
        public P2 Unit { get { double l = Len; return l > 0 ? new P2(X / l, Y / l) : this; } }
        public static P2 Polar(P2 c, double r, double a) => new P2(c.X + r * Math.Cos(a), c.Y + r * Math.Sin(a));
    }

    /// <summary>Axis-aligned box; Empty until a point is added.</summary>
    internal struct Box
    {
        public double MinX, MinY, MaxX, MaxY;
        public bool Valid;
        public void Add(P2 p)
        {
            if (!Valid) { MinX = MaxX = p.X; MinY = MaxY = p.Y; Valid = true; return; }
            MinX = Math.Min(MinX, p.X); MaxX = Math.Max(MaxX, p.X);
            MinY = Math.Min(MinY, p.Y); MaxY = Math.Max(MaxY, p.Y);
        }
        public void Add(Box b) { if (b.Valid) { Add(new P2(b.MinX, b.MinY)); Add(new P2(b.MaxX, b.MaxY)); } }
    }

    /// <summary>
    /// One piece of a curve: a straight segment A-B, or an arc of centre C and radius R from
    /// angle Start sweeping Sweep radians (positive counter-clockwise; 2π for a whole circle).
    /// </summary>
    internal sealed class Prim
    {
        public bool IsArc;
        public P2 A, B, C;
        public double R, Start, Sweep;

        public const double TwoPi = 2 * Math.PI;

        public static Prim Line(P2 a, P2 b) => new Prim { A = a, B = b };

        public static Prim Arc(P2 c, double r, double start, double sweep)
        {
            var p = new Prim { IsArc = true, C = c, R = r, Start = start, Sweep = sweep };
            p.A = P2.Polar(c, r, start);
            p.B = P2.Polar(c, r, start + sweep);
            return p;
        }

        /// <summary>Counter-clockwise arc from start to end angle (end &lt; start crosses 0).</summary>
        public static Prim ArcCcw(P2 c, double r, double startAngle, double endAngle)
        {
            double sw = Geo.Norm2Pi(endAngle - startAngle);
            if (sw <= 1e-15) sw = TwoPi;
            return Arc(c, r, startAngle, sw);
        }

        public static Prim Circle(P2 c, double r) => Arc(c, r, 0, TwoPi);

        /// <summary>Segment from a to b with bulge = tan(sweep/4); negative is clockwise.</summary>
        public static Prim FromBulge(P2 a, P2 b, double bulge)
        {
            double L = a.Dist(b);
            if (bulge == 0 || L == 0) return Line(a, b);
            P2 m = (a + b) * 0.5;
            P2 n = (b - a).Unit.Left;
            double h = L / 2 * (1 - bulge * bulge) / (2 * bulge);
            P2 c = m + n * h;
            double r = L * (1 + bulge * bulge) / (4 * Math.Abs(bulge));
            var p = new Prim { IsArc = true, C = c, R = r, Sweep = 4 * Math.Atan(bulge), A = a, B = b };
            p.Start = Math.Atan2(a.Y - c.Y, a.X - c.X);
            return p;
        }

        public double Bulge => IsArc ? Math.Tan(Sweep / 4) : 0;
        public bool IsFullCircle => IsArc && Math.Abs(Sweep) >= TwoPi - 1e-12;
        public double Length => IsArc ? R * Math.Abs(Sweep) : A.Dist(B);
        public double End => Start + Sweep;

        /// <summary>Point at fraction t (0..1) of the piece's length.</summary>
        public P2 At(double t) => IsArc ? P2.Polar(C, R, Start + Sweep * t) : A + (B - A) * t;

        public Prim Reversed() => IsArc ? new Prim { IsArc = true, C = C, R = R, Start = End, Sweep = -Sweep, A = B, B = A } : Line(B, A);

        /// <summary>Chord term of the shoelace sum plus the arc's circular segment (signed).</summary>
        public double AreaTerm
        {
            get
            {
                if (IsFullCircle) return Math.Sign(Sweep) * Math.PI * R * R;
                double t = A.Cross(B) / 2;
                if (IsArc) { double th = Math.Abs(Sweep); t += Math.Sign(Sweep) * R * R / 2 * (th - Math.Sin(th)); }
                return t;
            }
        }

        public Box Extents()
        {
            var b = new Box();
            b.Add(A); b.Add(B);
            if (IsArc)
                for (int k = 0; k < 4; k++)
                    if (ContainsAngle(k * Math.PI / 2, 0)) b.Add(P2.Polar(C, R, k * Math.PI / 2));
            return b;
        }

        /// <summary>True when the direction angle a lies within the arc's sweep (± tol radians).</summary>
        public bool ContainsAngle(double a, double tol)
        {
            if (IsFullCircle) return true;
            double d = Sweep >= 0 ? Geo.Norm2Pi(a - Start) : Geo.Norm2Pi(Start - a);
            double sw = Math.Abs(Sweep);
            return d <= sw + tol || d >= Prim.TwoPi - tol;
        }

        /// <summary>True when p lies on the piece (distance ≤ tol), ends included.</summary>
        public bool Contains(P2 p, double tol)
        {
            if (IsArc)
            {
                if (Math.Abs(p.Dist(C) - R) > tol) return false;
                return ContainsAngle(Math.Atan2(p.Y - C.Y, p.X - C.X), R > 0 ? tol / R : 0) || p.Dist(A) <= tol || p.Dist(B) <= tol;
            }
            P2 d = B - A;
            double l2 = d.Dot(d);
            if (l2 == 0) return p.Dist(A) <= tol;
            double t = (p - A).Dot(d) / l2;
            if (t < 0) return p.Dist(A) <= tol;
            if (t > 1) return p.Dist(B) <= tol;
            return Math.Abs((p - A).Cross(d)) / Math.Sqrt(l2) <= tol;
        }

        /// <summary>Moves the start to p (p on the supporting line or circle).</summary>
        public void SetStart(P2 p)
        {
            if (IsArc)
            {
                double a = Math.Atan2(p.Y - C.Y, p.X - C.X);
                Sweep -= Geo.WrapPi(a - Start);
                Start = a;
            }
            A = p;
        }

        /// <summary>Moves the end to p (p on the supporting line or circle).</summary>
        public void SetEnd(P2 p)
        {
            if (IsArc)
            {
                double a = Math.Atan2(p.Y - C.Y, p.X - C.X);
                Sweep += Geo.WrapPi(a - End);
            }
            B = p;
        }
    }

    /// <summary>A polyline: vertices, bulge of the segment leaving each vertex, closed flag.</summary>
    internal sealed class Path
    {
        public List<P2> V = new List<P2>();
        public List<double> B = new List<double>();
        public bool Closed;

        public Path() { }
        public Path(IEnumerable<P2> pts, bool closed) { foreach (var p in pts) { V.Add(p); B.Add(0); } Closed = closed; }

        public void Add(P2 p, double bulge) { V.Add(p); B.Add(bulge); }

        public int SegmentCount => V.Count < 2 ? 0 : (Closed ? V.Count : V.Count - 1);

        public Prim Segment(int i) => Prim.FromBulge(V[i], V[(i + 1) % V.Count], B[i]);

        public List<Prim> Segments()
        {
            var l = new List<Prim>();
            for (int i = 0; i < SegmentCount; i++) l.Add(Segment(i));
            return l;
        }

        public double Length { get { double s = 0; foreach (var p in Segments()) s += p.Length; return s; } }

        /// <summary>Signed area (counter-clockwise positive) of the path closed back to its start.</summary>
        public double SignedArea
        {
            get
            {
                if (V.Count < 2) return 0;
                double s = 0;
                foreach (var p in Segments()) s += p.AreaTerm;
                if (!Closed) s += V[V.Count - 1].Cross(V[0]) / 2;
                return s;
            }
        }

        public Box Extents()
        {
            var b = new Box();
            foreach (var p in V) b.Add(p);
            foreach (var s in Segments()) b.Add(s.Extents());
            return b;
        }

        /// <summary>Point at arc length dist from the start; false when dist is off the path.</summary>
        public bool PointAtDist(double dist, out P2 pt)
        {
            pt = V.Count > 0 ? V[0] : default;
            double total = Length, tol = 1e-9 * Math.Max(1, total);
            if (V.Count == 0 || dist < -tol || dist > total + tol) return false;
            foreach (var s in Segments())
            {
                double l = s.Length;
                if (dist <= l) { pt = s.At(l > 0 ? Math.Max(0, dist) / l : 0); return true; }
                dist -= l;
            }
            pt = Closed ? V[0] : V[V.Count - 1];
            return true;
        }

        /// <summary>Point at parameter i + t (t in 0..1 along segment i); false off the path.</summary>
        public bool PointAtParam(double param, out P2 pt)
        {
            pt = default;
            int n = SegmentCount;
            if (V.Count == 0 || param < -1e-9 || param > n + 1e-9) return false;
            if (n == 0) { pt = V[0]; return true; }
            int i = Math.Min((int)Math.Floor(Math.Max(param, 0)), n - 1);
            pt = Segment(i).At(Math.Max(0, Math.Min(1, param - i)));
            return true;
        }

        public Path Reversed()
        {
            var r = new Path { Closed = Closed };
            int n = V.Count;
            for (int k = 0; k < n; k++)
            {
                int src = n - 1 - k;
                // The reversed segment leaving vertex src runs back over the segment src-1 -> src.
                double b = src > 0 ? -B[src - 1] : (Closed ? -B[n - 1] : 0);
                r.Add(V[src], b);
            }
            return r;
        }

        /// <summary>Winding-number test: true when p is inside the closed path (arcs included).</summary>
        public bool Contains(P2 p)
        {
            if (V.Count < 2) return false;
            double sum = 0;
            int arcWind = 0;
            int n = V.Count;
            for (int i = 0; i < n; i++)
            {
                Prim s = Prim.FromBulge(V[i], V[(i + 1) % n], i < n - 1 || Closed ? B[i] : 0);
                P2 a = s.A - p, b = s.B - p;
                sum += Math.Atan2(a.Cross(b), a.Dot(b));
                if (s.IsArc)
                {
                    // p between chord and arc: the loop arc + chord back winds once around it.
                    bool inDisk = p.Dist(s.C) < s.R;
                    double side = (s.B - s.A).Cross(p - s.A);
                    if (inDisk && (s.Sweep > 0 ? side < 0 : side > 0)) arcWind += Math.Sign(s.Sweep);
                }
            }
            int w = (int)Math.Round(sum / Prim.TwoPi) + arcWind;
            return w != 0;
        }

        public Path Clone()
        {
            var r = new Path { Closed = Closed };
            r.V.AddRange(V); r.B.AddRange(B);
            return r;
        }

        public static Path FromPrims(IList<Prim> prims)
        {
            var r = new Path();
            if (prims.Count == 0) return r;
            foreach (var s in prims) r.Add(s.A, s.Bulge);
            r.Add(prims[prims.Count - 1].B, 0);
            return r;
        }
    }

    internal static class Geo
    {
        public const double Tol = 1e-7;

        public static double Norm2Pi(double a)
        {
            a %= Prim.TwoPi;
            if (a < 0) a += Prim.TwoPi;
            return a;
        }

        public static double WrapPi(double a)
        {
            a = Norm2Pi(a);
            return a > Math.PI ? a - Prim.TwoPi : a;
        }

        /// <summary>Area between an arc and its chord.</summary>
        public static double ArcSegmentArea(double r, double sweep)
        {
            double th = Math.Abs(sweep);
            return r * r / 2 * (th - Math.Sin(th));
        }

        /// <summary>Points where the supporting lines/circles of a and b meet.</summary>
        static List<P2> SupportIntersections(Prim a, Prim b, out bool overlap)
        {
            overlap = false;
            var res = new List<P2>();
            if (!a.IsArc && !b.IsArc)
            {
                P2 d1 = a.B - a.A, d2 = b.B - b.A;
                double den = d1.Cross(d2);
                double scale = d1.Len * d2.Len;
                if (scale == 0) return res;
                if (Math.Abs(den) <= 1e-12 * scale)
                {
                    // Parallel: collinear when b's start lies on a's line.
                    if (Math.Abs(d1.Cross(b.A - a.A)) / d1.Len <= Tol) overlap = true;
                    return res;
                }
                double t = (b.A - a.A).Cross(d2) / den;
                res.Add(a.A + d1 * t);
                return res;
            }
            if (a.IsArc && b.IsArc)
            {
                double d = a.C.Dist(b.C);
                if (d <= Tol && Math.Abs(a.R - b.R) <= Tol) { overlap = true; return res; }
                if (d == 0) return res;
                double x = (d * d + a.R * a.R - b.R * b.R) / (2 * d);
                double h2 = a.R * a.R - x * x;
                if (h2 < -2 * Tol * Math.Max(a.R, 1)) return res;
                double h = h2 > 0 ? Math.Sqrt(h2) : 0;
                P2 u = (b.C - a.C) * (1 / d);
                P2 m = a.C + u * x;
                res.Add(m + u.Left * h);
                if (h > 0) res.Add(m - u.Left * h);
                return res;
            }
            Prim ln = a.IsArc ? b : a, ar = a.IsArc ? a : b;
            P2 dd = ln.B - ln.A;
            double l = dd.Len;
            if (l == 0) return res;
            P2 u2 = dd * (1 / l);
            double tc = (ar.C - ln.A).Dot(u2);
            P2 foot = ln.A + u2 * tc;
            double dist = foot.Dist(ar.C);
            double k2 = ar.R * ar.R - dist * dist;
            if (k2 < -2 * Tol * Math.Max(ar.R, 1)) return res;
            double k = k2 > 0 ? Math.Sqrt(k2) : 0;
            res.Add(foot - u2 * k);
            if (k > 0) res.Add(foot + u2 * k);
            return res;
        }

        static void AddUnique(List<P2> pts, P2 p)
        {
            foreach (var q in pts) if (q.Dist(p) <= 1e-6) return;
            pts.Add(p);
        }

        /// <summary>Appends to pts the points lying on both pieces (not on their extensions).</summary>
        public static void Intersect(Prim a, Prim b, List<P2> pts)
        {
            var cand = SupportIntersections(a, b, out bool overlap);
            if (overlap)
            {
                // Collinear or co-circular pieces: the ends of each lying on the other.
                cand.Clear();
                cand.Add(a.A); cand.Add(a.B); cand.Add(b.A); cand.Add(b.B);
            }
            foreach (var p in cand)
                if (a.Contains(p, Tol) && b.Contains(p, Tol)) AddUnique(pts, p);
        }

        public static void Intersect(IList<Prim> a, IList<Prim> b, List<P2> pts)
        {
            foreach (var x in a) foreach (var y in b) Intersect(x, y, pts);
        }

        /// <summary>
        /// Offset of a path by signed distance d (positive to the left of the direction of
        /// travel). Lines are shifted, arcs keep their centre and change radius, and neighbours
        /// are trimmed or extended to their meeting point; vertex order is kept.
        /// </summary>
        public static Path Offset(Path p, double d)
        {
            var src = new List<Prim>();
            foreach (var s in p.Segments()) if (s.Length > 1e-12) src.Add(s);
            var off = new List<Prim>();
            foreach (var s in src)
            {
                if (!s.IsArc)
                {
                    P2 n = (s.B - s.A).Unit.Left * d;
                    off.Add(Prim.Line(s.A + n, s.B + n));
                }
                else
                {
                    double r = s.R - Math.Sign(s.Sweep) * d;
                    off.Add(r >= 0 ? Prim.Arc(s.C, r, s.Start, s.Sweep) : Prim.Arc(s.C, -r, s.Start + Math.PI, s.Sweep));
                }
            }
            var outp = new List<Prim>();
            for (int i = 0; i < off.Count; i++)
            {
                if (outp.Count > 0) Connect(outp, off[i], src[i].A);
                outp.Add(off[i]);
            }
            if (!p.Closed || outp.Count < 2) return Path.FromPrims(outp);
            Connect(outp, outp[0], src[0].A);
            var res = new Path { Closed = true };
            foreach (var s in outp) res.Add(s.A, s.Bulge);
            return res;
        }

        /// <summary>
        /// Meets the last piece of outp with cur (the offsets of two pieces meeting at vertex
        /// vtx): both are trimmed or extended to their meeting point, or bridged along their end
        /// tangents when they do not meet. Bridges are appended to outp.
        /// </summary>
        static void Connect(List<Prim> outp, Prim cur, P2 vtx)
        {
            Prim prev = outp[outp.Count - 1];
            if (prev.B.Dist(cur.A) <= Tol) { cur.SetStart(prev.B); return; }
            var cand = SupportIntersections(prev, cur, out bool overlap);
            double best = double.MaxValue; P2 bp = default;
            if (!overlap)
                foreach (var c in cand)
                {
                    double dv = c.Dist(vtx);
                    if (dv < best && KeepsDirection(prev, c, true) && KeepsDirection(cur, c, false)) { best = dv; bp = c; }
                }
            if (best < double.MaxValue)
            {
                prev.SetEnd(bp);
                cur.SetStart(bp);
                return;
            }
            P2 t1 = Tangent(prev, false), t2 = Tangent(cur, true);
            double den = t1.Cross(t2);
            double s1 = den != 0 ? (cur.A - prev.B).Cross(t2) / den : -1;
            double s2 = den != 0 ? (cur.A - prev.B).Cross(t1) / den : 1;
            if (s1 > 0 && s2 < 0) outp.Add(Prim.Line(prev.B, prev.B + t1 * s1));
            outp.Add(Prim.Line(outp[outp.Count - 1].B, cur.A));
        }

        /// <summary>Unit tangent in the direction of travel at the start (or end) of a piece.</summary>
        static P2 Tangent(Prim p, bool atStart)
        {
            if (!p.IsArc) return (p.B - p.A).Unit;
            P2 radial = ((atStart ? p.A : p.B) - p.C).Unit;
            return p.Sweep > 0 ? radial.Left : radial.Left * -1;
        }

        /// <summary>True when moving the end (or start) of p to x keeps p running the same way.</summary>
        static bool KeepsDirection(Prim p, P2 x, bool atEnd)
        {
            if (!p.IsArc) return atEnd ? (x - p.A).Dot(p.B - p.A) > 0 : (p.B - x).Dot(p.B - p.A) > 0;
            double a = Math.Atan2(x.Y - p.C.Y, x.X - p.C.X);
            double delta = atEnd ? WrapPi(a - p.End) : WrapPi(a - p.Start);
            double sw = atEnd ? p.Sweep + delta : p.Sweep - delta;
            return Math.Abs(delta) < Math.PI / 2 && Math.Sign(sw) == Math.Sign(p.Sweep);
        }

        /// <summary>
        /// Joins b to a when they share an end point (within tol): the result runs through a
        /// and then b (b reversed when needed). Null when they do not touch.
        /// </summary>
        public static Path Join(Path a, Path b, double tol)
        {
            if (a.V.Count == 0 || b.V.Count == 0) return null;
            P2 aS = a.V[0], aE = a.V[a.V.Count - 1], bS = b.V[0], bE = b.V[b.V.Count - 1];
            Path first, second;
            if (aE.Dist(bS) <= tol) { first = a; second = b; }
            else if (aE.Dist(bE) <= tol) { first = a; second = b.Reversed(); }
            else if (aS.Dist(bE) <= tol) { first = b; second = a; }
            else if (aS.Dist(bS) <= tol) { first = b.Reversed(); second = a; }
            else return null;
            var r = new Path { Closed = a.Closed };
            for (int i = 0; i < first.V.Count; i++) r.Add(first.V[i], first.B[i]);
            r.B[r.B.Count - 1] = second.B[0];
            for (int i = 1; i < second.V.Count; i++) r.Add(second.V[i], second.B[i]);
            r.B[r.B.Count - 1] = 0;
            return r;
        }

        /// <summary>
        /// Box of a single-line text: anchor point, height, width, rotation, and the fractions fx
        /// (0 left, 0.5 centre, 1 right) and fy (0 base, 0.5 middle, 1 top) of the box that lie
        /// before the anchor.
        /// </summary>
        public static Box TextBox(P2 anchor, double height, double width, double rotation, double fx, double fy)
        {
            var b = new Box();
            double c = Math.Cos(rotation), s = Math.Sin(rotation);
            foreach (double x in new[] { -fx * width, (1 - fx) * width })
                foreach (double y in new[] { -fy * height, (1 - fy) * height })
                    b.Add(new P2(anchor.X + x * c - y * s, anchor.Y + x * s + y * c));
            return b;
        }
    }
}
