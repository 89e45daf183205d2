// Stand-in for the CAD host program (not a CAD system): the geometry value types (points,
// vectors, matrices, planes, tolerances) with real maths, and the segment classes the
// polyline queries return.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Teigha.Geometry
{
    public struct Tolerance
    {
        public Tolerance(double equalVector, double equalPoint)
        {
            EqualVector = equalVector;
            EqualPoint = equalPoint;
        }

        public double EqualVector { get; }
        public double EqualPoint { get; }
        public static Tolerance Global => new Tolerance(1e-10, 1e-10);
    }

    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }

        public double X { get; }
        public double Y { get; }

        public Vector2d GetVectorTo(Point2d point) => point - this;
        public static Vector2d operator -(Point2d a, Point2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
        public static Point2d operator +(Point2d p, Vector2d v) => new Point2d(p.X + v.X, p.Y + v.Y);
        public override string ToString() => "(" + X + "," + Y + ")";
    }

    public struct Vector2d
    {
        public Vector2d(double x, double y) { X = x; Y = y; }

        public double X { get; }
        public double Y { get; }
        public double Length => Math.Sqrt(X * X + Y * Y);

        /// <summary>Angle from +X, counter-clockwise, in [0, 2π).</summary>
        public double Angle
        {
            get
            {
                double a = Math.Atan2(Y, X);
                return a < 0 ? a + 2 * Math.PI : a;
            }
        }

        public Vector2d RotateBy(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return new Vector2d(X * c - Y * s, X * s + Y * c);
        }

        public Vector2d GetNormal()
        {
            double l = Length;
            return l == 0 ? this : new Vector2d(X / l, Y / l);
        }

        public double DotProduct(Vector2d v) => X * v.X + Y * v.Y;
        public static Vector2d operator /(Vector2d v, double d) => new Vector2d(v.X / d, v.Y / d);
        public override string ToString() => "(" + X + "," + Y + ")";
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Point3d Origin => new Point3d(0, 0, 0);

        public double DistanceTo(Point3d p) => (p - this).Length;
        public bool IsEqualTo(Point3d p, Tolerance tol) => DistanceTo(p) <= tol.EqualPoint;
        public Point3d TransformBy(Matrix3d m) => m.Apply(this);

        /// <summary>Coordinates in the plane's own 2-D system.</summary>
        public Point2d Convert2d(Plane plane)
        {
            Vector3d d = this - plane.Origin;
            return new Point2d(d.Dot(plane.XAxis), d.Dot(plane.YAxis));
        }

        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        internal Point3d Plus(Vector3d v) => new Point3d(X + v.X, Y + v.Y, Z + v.Z);

        public override bool Equals(object obj) => obj is Point3d p && p.X == X && p.Y == Y && p.Z == Z;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => "(" + X + "," + Y + "," + Z + ")";
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);

        internal double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        internal double Dot(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        internal Vector3d Cross(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        internal Vector3d Unit() { double l = Length; return l == 0 ? this : new Vector3d(X / l, Y / l, Z / l); }
        internal Vector3d Times(double d) => new Vector3d(X * d, Y * d, Z * d);
        internal Vector3d Plus(Vector3d v) => new Vector3d(X + v.X, Y + v.Y, Z + v.Z);

        /// <summary>X axis of the plane with this normal (arbitrary-axis rule of the DXF format).</summary>
        internal Vector3d PlaneXAxis()
        {
            Vector3d n = Unit();
            Vector3d x = (Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64)
                ? new Vector3d(0, 1, 0).Cross(n) : new Vector3d(0, 0, 1).Cross(n);
            return x.Unit();
        }

        public static bool operator ==(Vector3d a, Vector3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Vector3d a, Vector3d b) => !(a == b);
        public override bool Equals(object obj) => obj is Vector3d v && v == this;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => "(" + X + "," + Y + "," + Z + ")";
    }

    /// <summary>Scale factors of a block reference.</summary>
    public struct Scale3d
    {
        internal Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        internal double X { get; }
        internal double Y { get; }
        internal double Z { get; }
    }

    /// <summary>4x4 affine transform; m * p applies m to p, and A * B applies B first.</summary>
    public struct Matrix3d
    {
        private readonly double[] _m; // row-major 4x4; null means identity

        internal Matrix3d(double[] m) { _m = m; }

        internal double this[int r, int c] => _m == null ? (r == c ? 1 : 0) : _m[r * 4 + c];
        internal static Matrix3d Identity => new Matrix3d(null);

        public static Matrix3d PlaneToWorld(Vector3d normal) => FromAxes(Point3d.Origin, normal);
        public static Matrix3d PlaneToWorld(Plane plane) => FromAxes(plane.Origin, plane.Normal);

        public static Matrix3d Displacement(Vector3d v) =>
            new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 });

        /// <summary>Counter-clockwise rotation by angle about axis through center.</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d u = axis.Unit();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = u.X, y = u.Y, z = u.Z;
            var r = new Matrix3d(new double[]
            {
                t * x * x + c, t * x * y - s * z, t * x * z + s * y, 0,
                t * x * y + s * z, t * y * y + c, t * y * z - s * x, 0,
                t * x * z - s * y, t * y * z + s * x, t * z * z + c, 0,
                0, 0, 0, 1
            });
            Vector3d o = center - Point3d.Origin;
            return Displacement(o) * r * Displacement(o.Times(-1));
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var m = new double[16];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a[r, k] * b[k, c];
                    m[r * 4 + c] = s;
                }
            return new Matrix3d(m);
        }

        public Matrix3d Inverse()
        {
            var a = new double[4, 8];
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++) a[r, c] = this[r, c];
                a[r, r + 4] = 1;
            }
            for (int col = 0; col < 4; col++)
            {
                int piv = col;
                for (int r = col + 1; r < 4; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[piv, col])) piv = r;
                if (Math.Abs(a[piv, col]) < 1e-300) throw new Teigha.Runtime.Exception("singular matrix");
                for (int c = 0; c < 8; c++) { double t = a[col, c]; a[col, c] = a[piv, c]; a[piv, c] = t; }
                double p = a[col, col];
                for (int c = 0; c < 8; c++) a[col, c] /= p;
                for (int r = 0; r < 4; r++)
                {
                    if (r == col) continue;
                    double f = a[r, col];
                    if (f != 0)
                        for (int c = 0; c < 8; c++) a[r, c] -= f * a[col, c];
                }
            }
            var m = new double[16];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++) m[r * 4 + c] = a[r, c + 4];
            return new Matrix3d(m);
        }

        internal Point3d Apply(Point3d p) => new Point3d(
            this[0, 0] * p.X + this[0, 1] * p.Y + this[0, 2] * p.Z + this[0, 3],
            this[1, 0] * p.X + this[1, 1] * p.Y + this[1, 2] * p.Z + this[1, 3],
            this[2, 0] * p.X + this[2, 1] * p.Y + this[2, 2] * p.Z + this[2, 3]);

        internal Vector3d Apply(Vector3d v) => new Vector3d(
            this[0, 0] * v.X + this[0, 1] * v.Y + this[0, 2] * v.Z,
            this[1, 0] * v.X + this[1, 1] * v.Y + this[1, 2] * v.Z,
            this[2, 0] * v.X + this[2, 1] * v.Y + this[2, 2] * v.Z);

        private static Matrix3d FromAxes(Point3d origin, Vector3d normal)
        {
            Vector3d z = normal.Unit(), x = normal.PlaneXAxis(), y = z.Cross(x).Unit();
            return new Matrix3d(new double[]
            {
                x.X, y.X, z.X, origin.X,
                x.Y, y.Y, z.Y, origin.Y,
                x.Z, y.Z, z.Z, origin.Z,
                0, 0, 0, 1
            });
        }
    }

    /// <summary>A plane: origin and normal, with the axes of the arbitrary-axis rule.</summary>
    public class Plane : IDisposable
    {
        public Plane() : this(Point3d.Origin, Vector3d.ZAxis) { }

        public Plane(Point3d origin, Vector3d normal)
        {
            Origin = origin;
            Normal = normal.Unit();
        }

        internal Point3d Origin { get; }
        internal Vector3d Normal { get; }
        internal Vector3d XAxis => Normal.PlaneXAxis();
        internal Vector3d YAxis => Normal.Cross(XAxis).Unit();

        /// <summary>
        /// Dispose frees nothing in this stub, unlike the library's Plane, which wraps a native
        /// geometry object that Dispose releases.
        /// </summary>
        public void Dispose() { }
    }

    public class Point3dCollection : IEnumerable
    {
        private readonly List<Point3d> _items = new List<Point3d>();

        public Point3dCollection() { }

        public int Add(Point3d value) { _items.Add(value); return _items.Count - 1; }
        public int Count => _items.Count;
        public Point3d this[int index] => _items[index];
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class Point2dCollection : IEnumerable
    {
        private readonly List<Point2d> _items = new List<Point2d>();

        public Point2dCollection() { }

        public int Add(Point2d value) { _items.Add(value); return _items.Count - 1; }
        public int Count => _items.Count;
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>Indices, as MPolygon.IsPointInsideMPolygon returns them.</summary>
    public class IntegerCollection
    {
        internal readonly List<int> Items = new List<int>();

        internal IntegerCollection() { }

        public int Count => Items.Count;
    }

    public class Interval
    {
        internal Interval(double lower, double upper) { LowerBound = lower; UpperBound = upper; }

        public double LowerBound { get; }
        public double UpperBound { get; }
    }

    /// <summary>
    /// Arc segment of a polyline in its plane. The parameter runs over [start, end] from the
    /// segment's first point to its last: it is the angle for a counter-clockwise arc, and
    /// start - (t - start) is the angle for a clockwise one.
    /// </summary>
    public class CircularArc2d
    {
        internal readonly Point2d _center;
        internal readonly double _radius, _startAngle, _endAngle;
        internal readonly bool _clockWise;

        internal CircularArc2d(Point2d center, double radius, double startAngle, double endAngle, bool clockWise)
        {
            _center = center; _radius = radius; _startAngle = startAngle; _endAngle = endAngle; _clockWise = clockWise;
        }

        public Point2d Center => _center;
        public double Radius => _radius;
        public bool IsClockWise => _clockWise;
        public Interval GetInterval() => new Interval(_startAngle, _endAngle);

        public Point2d EvaluatePoint(double param)
        {
            double a = _clockWise ? 2 * _startAngle - param : param;
            return new Point2d(_center.X + _radius * Math.Cos(a), _center.Y + _radius * Math.Sin(a));
        }
    }

    /// <summary>Line segment of a polyline in its plane; parameter 0 at the start, 1 at the end.</summary>
    public class LineSegment2d
    {
        internal readonly Point2d _start, _end;

        internal LineSegment2d(Point2d start, Point2d end) { _start = start; _end = end; }

        public Interval GetInterval() => new Interval(0, 1);
        public Point2d EvaluatePoint(double param) =>
            new Point2d(_start.X + (_end.X - _start.X) * param, _start.Y + (_end.Y - _start.Y) * param);
    }

    /// <summary>Unbounded line through two points.</summary>
    public class Line2d
    {
        internal readonly Point2d _p1, _p2;

        public Line2d(Point2d point1, Point2d point2) { _p1 = point1; _p2 = point2; }

        /// <summary>Unit vector from the first point to the second.</summary>
        public Vector2d Direction => (_p2 - _p1).GetNormal();
    }
}
