// Stand-in for the CAD host program (not a CAD system): the entity classes with their own state
// (layer, colour, vertices, text, ...). The curve, text and region geometry is worked out in
// Kernel/ (Host.cs).
using System;
using System.Collections.Generic;
using System.Text;
using CadHost.Kernel;
using Bricscad.ApplicationServices;
using Teigha.Colors;
using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
    public enum LineWeight
    {
        ByLayer = -1,
        LineWeight000 = 0
    }

    public enum Intersect
    {
        OnBothOperands
    }

    public enum SegmentType
    {
        Line,
        Arc,
        Coincident,
        Point,
        Empty
    }

    public enum BooleanOperationType
    {
        BoolUnite,
        BoolIntersect,
        BoolSubtract
    }

    public enum HatchStyle
    {
        Normal
    }

    public enum HatchPatternType
    {
        UserDefined,
        PreDefined,
        CustomDefined
    }

    [Flags]
    public enum HatchLoopTypes
    {
        Outermost = 1
    }

    /// <summary>Text justification: 1-9 as MTEXT attaches, the Base* ones for single-line text.</summary>
    public enum AttachmentPoint
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
        BottomRight = 9,
        BaseLeft = 10,
        BaseCenter = 11,
        BaseRight = 12,
        BaseAlign = 13,
        BaseMid = 14,
        BaseFit = 15
    }

    /// <summary>An object drawn in a space: layer, colour, linetype, line weight.</summary>
    public abstract class Entity : DBObject
    {
        internal string _layer = "0";
        internal Color _color = Color.FromColorIndex(ColorMethod.ByAci, 256);
        internal string _linetype = "ByLayer";
        internal LineWeight _lineWeight = LineWeight.ByLayer;
        internal Transparency _transparency;
        internal bool _highlighted;

        /// <summary>The DXF name the selection filters match (code 0).</summary>
        internal abstract string DxfName { get; }

        /// <summary>Its own database, or the active document's for an entity not yet added.</summary>
        internal Database ContextDb => _db ?? Application.DocumentManager.MdiActiveDocument?.Database;

        internal bool IsOnLockedLayer =>
            _db != null && (_db.FindRecord(_db.LayerTableId, _layer) as LayerTableRecord)?.IsLocked == true;

        /// <summary>The layer must exist in the drawing.</summary>
        public string Layer
        {
            get => _layer;
            set
            {
                Database db = ContextDb;
                string name = value;
                if (db != null)
                    name = (db.FindRecord(db.LayerTableId, value ?? "") ?? throw new Teigha.Runtime.Exception("key not found")).Name;
                Write();
                _layer = name;
            }
        }

        public Color Color { get => _color; set { Write(); _color = value ?? throw new Teigha.Runtime.Exception("null argument"); } }
        public string Linetype { get => _linetype; set { Write(); _linetype = value; } }
        public LineWeight LineWeight { get => _lineWeight; set { Write(); _lineWeight = value; } }
        public Transparency Transparency { get => _transparency; set { Write(); _transparency = value; } }

        /// <summary>Current layer, ByLayer colour, linetype and weight of the active drawing.</summary>
        public void SetDatabaseDefaults()
        {
            Database db = ContextDb;
            if (db == null) return;
            Write();
            _layer = ((SymbolTableRecord)db.Clayer.Target).Name;
            _color = Color.FromColorIndex(ColorMethod.ByAci, 256);
            _linetype = "ByLayer";
            _lineWeight = LineWeight.ByLayer;
            OnDefaults(db);
        }

        internal virtual void OnDefaults(Database db) { }

        public void SetPropertiesFrom(Entity entity)
        {
            Write();
            _layer = entity._layer;
            _color = entity._color;
            _linetype = entity._linetype;
            _lineWeight = entity._lineWeight;
            _transparency = entity._transparency;
        }

        /// <summary>
        /// Highlight and Unhighlight only set a flag here; the host also redraws the entity as
        /// highlighted or normal.
        /// </summary>
        public void Highlight() => _highlighted = true;
        public void Unhighlight() => _highlighted = false;

        public virtual Matrix3d Ecs => Matrix3d.Identity;

        /// <summary>World box; an entity without extents throws.</summary>
        public virtual Extents3d GeometricExtents => Host.Extents(this) ?? throw new Teigha.Runtime.Exception("no extents");
        /// <summary>World box, or null when the entity has none.</summary>
        public virtual Extents3d? Bounds => Host.Extents(this);

        /// <summary>Appends the points lying on both entities (lines, arcs, circles, polylines).</summary>
        public virtual void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points,
                                          IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
            => Host.IntersectWith(this, entityPointer, points);

        public virtual void TransformBy(Matrix3d transform) => Host.TransformBy(this, transform);
        public virtual void Explode(DBObjectCollection entitySet) => Host.Explode(this, entitySet);
        public virtual void JoinEntity(Entity secondaryEntity) => Host.JoinEntity(this, secondaryEntity);
    }

    public abstract class Curve : Entity
    {
        public virtual Point3d StartPoint => throw new Teigha.Runtime.Exception("not applicable to this entity");
        public virtual Point3d EndPoint => throw new Teigha.Runtime.Exception("not applicable to this entity");
        public bool Closed => IsClosed;
        internal virtual bool IsClosed => false;
        public virtual double Area => Host.Area(this);
        public virtual Point3d GetPointAtParameter(double value) => Host.PointAtParameter(this, value);
        public virtual Point3d GetPointAtDist(double value) => Host.PointAtDist(this, value);
        /// <summary>New curves at signed distance (positive to the left of the direction of travel).</summary>
        public virtual DBObjectCollection GetOffsetCurves(double offsetDist) => Host.GetOffsetCurves(this, offsetDist);

        /// <summary>Point at angle a on a circle in the plane of normal (radius r about c).</summary>
        internal static Point3d OnCircle(Point3d c, Vector3d normal, double r, double a)
        {
            Vector3d x = normal.PlaneXAxis(), y = normal.Unit().Cross(x);
            return c.Plus(x.Times(r * Math.Cos(a)).Plus(y.Times(r * Math.Sin(a))));
        }

        internal static double NormalizeAngle(double a)
        {
            a %= 2 * Math.PI;
            return a < 0 ? a + 2 * Math.PI : a;
        }
    }

    /// <summary>
    /// Lightweight polyline: 2-D vertices in its plane (normal, elevation); the bulge of vertex i
    /// (tan of a quarter of the arc's angle) belongs to the segment leaving it.
    /// </summary>
    public class Polyline : Curve
    {
        internal List<Point2d> _points = new List<Point2d>();
        internal List<double> _bulges = new List<double>();
        internal bool _closed;
        internal double _elevation;
        internal Vector3d _normal = Vector3d.ZAxis;

        public Polyline() { }

        internal override string DxfName => "LWPOLYLINE";

        public int NumberOfVertices => _points.Count;

        private void Check(int index)
        {
            if (index < 0 || index >= _points.Count) throw new Teigha.Runtime.Exception("invalid index");
        }

        public Point2d GetPoint2dAt(int index) { Check(index); return _points[index]; }

        public Point3d GetPoint3dAt(int index)
        {
            Check(index);
            return new Point3d(_points[index].X, _points[index].Y, _elevation).TransformBy(Ecs);
        }

        public double GetBulgeAt(int index) { Check(index); return _bulges[index]; }

        public void SetBulgeAt(int index, double bulge)
        {
            Check(index);
            Write();
            _bulges[index] = bulge;
        }

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            // startWidth and endWidth are dropped, so this stub keeps no segment widths. The host
            // polyline stores a start and end width for each vertex.
            if (index < 0 || index > _points.Count) throw new Teigha.Runtime.Exception("invalid index");
            Write();
            _points.Insert(index, pt);
            _bulges.Insert(index, bulge);
        }

        /// <summary>Closed adds the segment from the last vertex back to the first (with the last bulge).</summary>
        public new bool Closed { get => _closed; set { Write(); _closed = value; } }
        internal override bool IsClosed => _closed;

        public double Elevation => _elevation;
        public Vector3d Normal => _normal;
        public override Matrix3d Ecs => Matrix3d.PlaneToWorld(_normal);

        public override Point3d StartPoint =>
            _points.Count > 0 ? GetPoint3dAt(0) : throw new Teigha.Runtime.Exception("degenerate geometry");

        public override Point3d EndPoint => _closed ? StartPoint : _points.Count > 0
            ? GetPoint3dAt(_points.Count - 1) : throw new Teigha.Runtime.Exception("degenerate geometry");

        public double Length => Host.Length(this);
        public SegmentType GetSegmentType(int index) => Host.GetSegmentType(this, index);
        public CircularArc2d GetArcSegment2dAt(int index) => Host.GetArcSegment2dAt(this, index);
        public LineSegment2d GetLineSegment2dAt(int index) => Host.GetLineSegment2dAt(this, index);
    }

    public class Line : Curve
    {
        internal Point3d _start, _end;

        public Line() { }
        public Line(Point3d pointer1, Point3d pointer2) { _start = pointer1; _end = pointer2; }

        internal override string DxfName => "LINE";
        public override Point3d StartPoint => _start;
        public override Point3d EndPoint => _end;
        public double Length => Host.Length(this);
        /// <summary>Direction of End - Start from +X, in [0, 2π).</summary>
        public double Angle => NormalizeAngle(Math.Atan2(_end.Y - _start.Y, _end.X - _start.X));
    }

    /// <summary>Counter-clockwise about its normal from StartAngle to EndAngle (radians).</summary>
    public class Arc : Curve
    {
        internal Point3d _center;
        internal double _radius, _startAngle, _endAngle;
        internal Vector3d _normal = Vector3d.ZAxis;

        public Arc() { }

        public Arc(Point3d center, double radius, double startAngle, double endAngle)
            : this(center, Vector3d.ZAxis, radius, startAngle, endAngle) { }

        public Arc(Point3d center, Vector3d normal, double radius, double startAngle, double endAngle)
        {
            _center = center;
            _normal = normal.Unit();
            _radius = radius;
            _startAngle = NormalizeAngle(startAngle);
            _endAngle = NormalizeAngle(endAngle);
        }

        internal override string DxfName => "ARC";
        public Point3d Center { get => _center; set { Write(); _center = value; } }
        public double Radius { get => _radius; set { Write(); _radius = value; } }
        public double StartAngle { get => _startAngle; set { Write(); _startAngle = NormalizeAngle(value); } }
        public double EndAngle { get => _endAngle; set { Write(); _endAngle = NormalizeAngle(value); } }
        public Vector3d Normal => _normal;
        public override Matrix3d Ecs => Matrix3d.PlaneToWorld(_normal);
        public override Point3d StartPoint => OnCircle(_center, _normal, _radius, _startAngle);
        public override Point3d EndPoint => OnCircle(_center, _normal, _radius, _endAngle);
        /// <summary>EndAngle - StartAngle in (0, 2π].</summary>
        public double TotalAngle => Host.TotalAngle(this);
        public double Length => Host.Length(this);
    }

    public class Circle : Curve
    {
        internal Point3d _center;
        internal double _radius;
        internal Vector3d _normal = Vector3d.ZAxis;

        public Circle() { }

        internal override string DxfName => "CIRCLE";
        public Point3d Center { get => _center; set { Write(); _center = value; } }
        public double Radius { get => _radius; set { Write(); _radius = value; } }
        public override Matrix3d Ecs => Matrix3d.PlaneToWorld(_normal);
        internal override bool IsClosed => true;
        public override Point3d StartPoint => OnCircle(_center, _normal, _radius, 0);
        public override Point3d EndPoint => StartPoint;
        public double Circumference => Host.Length(this);
    }

    /// <summary>
    /// Ellipse and Spline here expose no geometry properties of their own, such as centre, axes or
    /// fit points, unlike the host classes.
    /// </summary>
    public class Ellipse : Curve
    {
        internal Point3d _center;
        internal Vector3d _normal, _majorAxis;
        internal double _radiusRatio, _startAngle, _endAngle;

        public Ellipse(Point3d center, Vector3d unitNormal, Vector3d majorAxis, double radiusRatio, double startAngle, double endAngle)
        {
            _center = center; _normal = unitNormal; _majorAxis = majorAxis;
            _radiusRatio = radiusRatio; _startAngle = startAngle; _endAngle = endAngle;
        }

        internal override string DxfName => "ELLIPSE";
    }

    public class Spline : Curve
    {
        internal List<Point3d> _fitPoints = new List<Point3d>();
        internal Vector3d _startTangent, _endTangent;
        internal int _order;
        internal double _fitTolerance;

        public Spline(Point3dCollection fitPoints, Vector3d startTangent, Vector3d endTangent, int order, double fitTolerance)
        {
            foreach (Point3d p in fitPoints) _fitPoints.Add(p);
            _startTangent = startTangent; _endTangent = endTangent; _order = order; _fitTolerance = fitTolerance;
        }

        internal override string DxfName => "SPLINE";
    }

    public class Xline : Curve
    {
        internal Point3d _basePoint, _secondPoint;

        public Xline() { }

        internal override string DxfName => "XLINE";
        public Point3d BasePoint { get => _basePoint; set { Write(); _basePoint = value; } }
        public Point3d SecondPoint { get => _secondPoint; set { Write(); _secondPoint = value; } }
    }

    public class Ray : Curve
    {
        internal Point3d _basePoint, _secondPoint;

        public Ray() { }

        internal override string DxfName => "RAY";
        public Point3d BasePoint { get => _basePoint; set { Write(); _basePoint = value; } }
        public Point3d SecondPoint { get => _secondPoint; set { Write(); _secondPoint = value; } }
    }

    public class DBPoint : Entity
    {
        internal Point3d _position;

        public DBPoint(Point3d position) { _position = position; }

        internal override string DxfName => "POINT";
        public Point3d Position { get => _position; set { Write(); _position = value; } }
    }

    /// <summary>Single-line text. Position is the insertion point; AlignmentPoint places justified text.</summary>
    public class DBText : Entity
    {
        internal Point3d _position, _alignmentPoint;
        internal string _text = "";
        internal double _height = 0.2, _rotation;
        internal AttachmentPoint _justify = AttachmentPoint.BaseLeft;
        internal ObjectId _styleId;

        public DBText() { }

        internal override string DxfName => "TEXT";
        public Point3d Position { get => _position; set { Write(); _position = value; } }
        public string TextString { get => _text; set { Write(); _text = value ?? ""; } }
        public double Height { get => _height; set { Write(); _height = value; } }
        public double Rotation { get => _rotation; set { Write(); _rotation = value; } }
        public AttachmentPoint Justify { get => _justify; set { Write(); _justify = value; } }
        public Point3d AlignmentPoint { get => _alignmentPoint; set { Write(); _alignmentPoint = value; } }
        public ObjectId TextStyleId { get => _styleId; set { Write(); _styleId = value; } }

        internal override void OnDefaults(Database db) => _styleId = db.FindRecord(db.TextStyleTableId, "Standard")?.ObjectId ?? ObjectId.Null;
    }

    /// <summary>Paragraph text: Contents holds the format codes, Text the plain text.</summary>
    public class MText : Entity
    {
        internal Point3d _location;
        internal string _contents = "";
        internal double _height, _textHeight = 0.2, _rotation, _width;
        internal AttachmentPoint _attachment = AttachmentPoint.TopLeft;
        internal bool _backgroundFill;
        internal Color _backgroundFillColor;
        internal ObjectId _styleId;

        public MText() { }

        internal override string DxfName => "MTEXT";
        public Point3d Location { get => _location; set { Write(); _location = value; } }
        public string Contents { get => _contents; set { Write(); _contents = value ?? ""; } }
        public string Text => PlainText(_contents);
        public double Height { get => _height; set { Write(); _height = value; } }
        public double TextHeight { get => _textHeight; set { Write(); _textHeight = value; } }
        public AttachmentPoint Attachment { get => _attachment; set { Write(); _attachment = value; } }
        public double Rotation { get => _rotation; set { Write(); _rotation = value; } }
        public bool BackgroundFill { get => _backgroundFill; set { Write(); _backgroundFill = value; } }
        public Color BackgroundFillColor { get => _backgroundFillColor; set { Write(); _backgroundFillColor = value; } }
        public ObjectId TextStyleId { get => _styleId; set { Write(); _styleId = value; } }

        internal override void OnDefaults(Database db) => _styleId = db.FindRecord(db.TextStyleTableId, "Standard")?.ObjectId ?? ObjectId.Null;

        /// <summary>Contents without format codes: \P is a line break, \~ a space, {} and \X...; are dropped.</summary>
        internal static string PlainText(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '{' || c == '}') continue;
                if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
                char k = s[++i];
                switch (k)
                {
                    case 'P': sb.Append("\r\n"); break;
                    case '~': sb.Append(' '); break;
                    case '\\': case '{': case '}': sb.Append(k); break;
                    case 'L': case 'l': case 'O': case 'o': case 'K': case 'k': break;
                    case 'S':
                        int end = s.IndexOf(';', i);
                        if (end < 0) end = s.Length;
                        sb.Append(s.Substring(i + 1, end - i - 1).Replace('^', '/').Replace('#', '/'));
                        i = end;
                        break;
                    default:
                        int semi = s.IndexOf(';', i);
                        i = semi < 0 ? s.Length : semi;
                        break;
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>Insertion of a block by name (the stand-in keeps no block definitions).</summary>
    public class BlockReference : Entity
    {
        internal Point3d _position;
        internal string _blockName = "";
        internal double _rotation;
        internal Scale3d _scale = new Scale3d(1, 1, 1);

        /// <summary>
        /// The constructor is internal and the properties are read-only here, so callers cannot
        /// create, move, rotate or scale a block reference. The host class has a public constructor
        /// taking a position and a block id, and settable properties.
        /// </summary>
        internal BlockReference() { }

        internal override string DxfName => "INSERT";
        public Point3d Position => _position;
        public string BlockName => _blockName;
        public double Rotation => _rotation;
        public Scale3d ScaleFactors => _scale;
    }

    /// <summary>Plane area in world XY, held as polygons (arcs densified finely).</summary>
    public class Region : Entity
    {
        internal NetTopologySuite.Geometries.Geometry _geom = Regions.Empty;

        internal Region() { }

        internal override string DxfName => "REGION";
        /// <summary>One region for each closed curve (closed polyline, circle).</summary>
        public static DBObjectCollection CreateFromCurves(DBObjectCollection curveSegments) => Host.CreateFromCurves(curveSegments);
        /// <summary>This becomes the union, intersection or difference; the other is left empty.</summary>
        public void BooleanOperation(BooleanOperationType operation, Region otherRegion) => Host.BooleanOperation(this, operation, otherRegion);
        public double Area => _geom.Area;
        public double Perimeter => _geom.Length;
        public Vector3d Normal => Vector3d.ZAxis;
    }

    public class Solid : Entity
    {
        internal Point3d[] _points = new Point3d[4];

        public Solid() { }

        internal override string DxfName => "SOLID";

        public void SetPointAt(short index, Point3d value)
        {
            if (index < 0 || index > 3) throw new Teigha.Runtime.Exception("invalid index");
            Write();
            _points[index] = value;
        }
    }

    /// <summary>A fill bounded by loops of other entities; the fill itself is display only.</summary>
    public class Hatch : Entity
    {
        internal HatchPatternType _patternType = HatchPatternType.PreDefined;
        internal string _patternName = "SOLID";
        internal HatchStyle _style;
        internal Point2d _origin;
        internal double _patternAngle, _patternScale = 1, _patternSpace = 1;
        internal bool _patternDouble, _associative;
        internal List<KeyValuePair<HatchLoopTypes, ObjectId[]>> _loops = new List<KeyValuePair<HatchLoopTypes, ObjectId[]>>();

        public Hatch() { }

        internal override string DxfName => "HATCH";

        public void SetHatchPattern(HatchPatternType patType, string patName)
        {
            Write();
            _patternType = patType;
            _patternName = patName;
        }

        public HatchStyle HatchStyle { get => _style; set { Write(); _style = value; } }
        public Point2d Origin { get => _origin; set { Write(); _origin = value; } }
        public double PatternAngle { get => _patternAngle; set { Write(); _patternAngle = value; } }
        public double PatternScale { get => _patternScale; set { Write(); _patternScale = value; } }
        public bool PatternDouble { get => _patternDouble; set { Write(); _patternDouble = value; } }
        public double PatternSpace { get => _patternSpace; set { Write(); _patternSpace = value; } }
        public bool Associative { get => _associative; set { Write(); _associative = value; } }

        public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection dbObjIds)
        {
            var ids = new ObjectId[dbObjIds.Count];
            for (int i = 0; i < ids.Length; i++) ids[i] = dbObjIds[i];
            Write();
            _loops.Add(new KeyValuePair<HatchLoopTypes, ObjectId[]>(loopType, ids));
        }

        /// <summary>Computes the fill lines for display; there is no display here.</summary>
        public void EvaluateHatch(bool underEstimateNumLines) { }
    }

    /// <summary>Polygon with loops, used for the point-in-polygon test.</summary>
    public class MPolygon : Entity
    {
        internal List<Path> _loops = new List<Path>();

        public MPolygon() { }

        internal override string DxfName => "MPOLYGON";

        /// <summary>The polyline, closed, becomes a loop.</summary>
        public void AppendLoopFromBoundary(Polyline plBoundary, bool excludeCrossing, double tol)
        {
            // excludeCrossing and tol are ignored in this stub; the host method uses them when it
            // builds the loop.
            Write();
            _loops.Add(Host.Loop(plBoundary));
        }

        /// <summary>Indices of the loops that hold the point (seen from above).</summary>
        public IntegerCollection IsPointInsideMPolygon(Point3d worldPoint, double tol)
        {
            // tol is ignored: a loop counts only when its path's Contains test is true, with no
            // tolerance band around the boundary as the host's tol gives.
            var res = new IntegerCollection();
            for (int i = 0; i < _loops.Count; i++)
                if (_loops[i].Contains(Host.P(worldPoint))) res.Items.Add(i);
            return res;
        }
    }
}
