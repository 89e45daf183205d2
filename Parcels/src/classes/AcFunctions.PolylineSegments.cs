using Teigha.Geometry;
using Teigha.DatabaseServices;
using Bricscad.ApplicationServices;
using System;
using System.Collections.Generic;

namespace Parcels.classes
{

    /// <summary>
    /// Some usefull functions to interact int the case of POLYLINE
    /// </summary>
    public static partial class AcFunctions
    {

        /// <summary>
        /// Convert vertex parameter (X,Y,Bulge) to stardard segment entity with StartPoint, EndPoint, Bulge, Radius and center point
        /// </summary>
        /// <param name="vertex">Point2d point</param>
        /// <param name="nextPoint">Point2d point</param>
        /// <param name="bulge">Double</param>
        public static Arc GetArcFromBulge(Point2d vertex, Point2d nextPoint, double bulge)
        {
            // Split arc defined by two vertices and bulge into two vertices
            // Used code from http://afralisp.net/archive/lisp/Bulges1.htm
            Point2d pt1 = vertex;
            Point2d pt2 = nextPoint;

            Point2d ptMiddle = pt1 + (pt2 - pt1) / 2.0;
            // Bulge is the tangent of a quarter of the included angle, so a zero bulge makes this
            // distance infinite. Callers should pass straight segments another way.
            double dist = (pt2 - pt1).Length * (1.0 - bulge * bulge) / (4.0 * bulge); // ' Distance de ptMiddle au centre, à gauche de pt1->pt2 si positive
            Vector2d v1 = pt2 - pt1;
            double lineAngle = v1.Angle;
            // Sweep is 4·atan(bulge), negative for a clockwise bulge. For example, bulge 1 gives
            // 4·π/4 = π, a half circle. Bulge 0.5 gives about 1.855 rad.
            double sweepAngle = Math.Atan(bulge) * 4.0;
            Point2d centerPt = ptMiddle + new Vector2d(0.0, dist).RotateBy(lineAngle);
            // The centre is placed at Z = 0 in the world XY plane, whatever the source elevation.
            Point3d centerOfArc = new Point3d(centerPt.X, centerPt.Y, 0.0);
            double radius = (pt2 - pt1).Length * (1.0 + bulge * bulge) / (4.0 * Math.Abs(bulge));
            // The Arc runs counterclockwise from vertex to nextPoint for a positive bulge. A
            // negative bulge sweeps clockwise, so its Arc runs from nextPoint back to vertex.
            double startAngle = (pt1 - centerPt).Angle;
            return bulge > 0 ? new Arc(centerOfArc, radius, startAngle, startAngle + sweepAngle) : new Arc(centerOfArc, radius, startAngle + sweepAngle, startAngle);
        }

        public static List<AcEntity> GetSegmentsFromPolyline(ObjectId PlineId)
        {
            Document doc = GetCurrentDoc();
            // Null means there is no active document. An id that is not a Polyline gives an empty
            // list instead.
            if (doc == null) return null;
            var curDb = doc.Database;

            try
            {
                var ListOfSegments = new List<AcEntity>();

                // Get Polyline and check if it's different of NULL
                using (Transaction tr = curDb.TransactionManager.StartTransaction())
                {
                    if (tr.GetObject(PlineId, OpenMode.ForRead) is Polyline line)
                    {
                        // By principle First entity have same as start point so no grab coordinates
                        // Entity name can be ARC  or LINE
                        // A closed polyline also gives its closing segment, from the last vertex back to the first
                        for (int i = line.Closed ? line.NumberOfVertices : line.NumberOfVertices - 1, j = 0; j < i; j++)
                        {
                            Point3d pt = line.GetPoint3dAt(j);

                            double b = line.GetBulgeAt(j);

                            // Coincident, Point and Empty segment types match no case below and
                            // add nothing to the list.
                            SegmentType type = line.GetSegmentType(j);

                            var startAngle = 0.0;
                            var endAngle = 0.0;

                            Point2d ptS;
                            Point2d ptE;
                            Point2d ptC;

                            switch (type)
                            {
                                //Curve arc segment
                                case SegmentType.Arc:
                                    CircularArc2d _CircularArc2d = line.GetArcSegment2dAt(j);

                                    // For an arc the interval bounds are angle parameters. They
                                    // are turned into points here rather than used as the start
                                    // and end angles.
                                    Interval _Interval = _CircularArc2d.GetInterval();
                                    startAngle = _Interval.LowerBound;
                                    endAngle = _Interval.UpperBound;

                                    ptS = _CircularArc2d.EvaluatePoint(startAngle);
                                    ptE = _CircularArc2d.EvaluatePoint(endAngle);

                                    ptC = _CircularArc2d.Center;

                                    var startArcAngle = new Line2d(ptC, ptS).Direction.Angle;
                                    var endArcAngle = new Line2d(ptC, ptE).Direction.Angle;

                                    Point3d centerPt3dArc = new Point3d(ptC.X, ptC.Y, line.Elevation);
                                    // The 2D points are in the polyline's OCS. They are moved to
                                    // world coordinates only when the plane is not the world XY
                                    // plane.
                                    if (line.Normal != Vector3d.ZAxis)
                                    {
                                        Matrix3d ocs = line.Ecs;
                                        centerPt3dArc = centerPt3dArc.TransformBy(ocs);
                                    }

                                    Arc _Arc;
                                    // An Arc entity always runs counterclockwise about its normal,
                                    // so a clockwise segment swaps its angles. Its StartPoint and
                                    // EndPoint can then be reversed against vertex order, while
                                    // ArcBulge keeps the original sign.
                                    if (_CircularArc2d.IsClockWise)
                                    {
                                        _Arc = new Arc(centerPt3dArc, line.Normal, _CircularArc2d.Radius, endArcAngle, startArcAngle);
                                    }
                                    else
                                    {
                                        _Arc = new Arc(centerPt3dArc, line.Normal, _CircularArc2d.Radius, startArcAngle, endArcAngle);
                                    }

                                    var NewArc = new AcEntity
                                    {
                                        StartPoint = _Arc.StartPoint,
                                        EndPoint = _Arc.EndPoint,
                                        EntityName = "ARC",
                                        StartAngle = _Arc.StartAngle,
                                        EndAngle = _Arc.EndAngle,
                                        Center = _Arc.Center,
                                        Lenght = _Arc.Length,
                                        Radius = _Arc.Radius,
                                        ArcBulge = b// Get bulge value here because rebuild arc cause inversion and negative bulge
                                    };

                                    ListOfSegments.Add(NewArc);
                                    // The Arc is only read for its properties and never added to
                                    // the database, so it is disposed here.
                                    _Arc.Dispose();
                                    break;

                                //Curve linear segment
                                case SegmentType.Line:
                                    LineSegment2d _LineSegment2d = line.GetLineSegment2dAt(j);

                                    Interval _IntervalLine = _LineSegment2d.GetInterval();
                                    startAngle = _IntervalLine.LowerBound;
                                    endAngle = _IntervalLine.UpperBound;

                                    ptS = _LineSegment2d.EvaluatePoint(startAngle);
                                    ptE = _LineSegment2d.EvaluatePoint(endAngle);

                                    Point3d p0 = new Point3d(ptS.X, ptS.Y, line.Elevation);
                                    Point3d p1 = new Point3d(ptE.X, ptE.Y, line.Elevation);
                                    if (line.Normal != Vector3d.ZAxis)
                                    {
                                        Matrix3d ocs = line.Ecs;
                                        p0 = p0.TransformBy(ocs);
                                        p1 = p1.TransformBy(ocs);
                                    }
                                    Line _Line = new Line(p0, p1);
                                    // Line entries fill only the points and name. Angle, centre,
                                    // radius, length and bulge keep their defaults.
                                    var NewLine = new AcEntity
                                    {
                                        StartPoint = p0,
                                        EndPoint = p1,
                                        EntityName = "LINE",
                                    };
                                    ListOfSegments.Add(NewLine);
                                    _Line.Dispose();
                                    break;
                            }
                        }
                    }
                }

                return ListOfSegments;
            }
            catch (Exception ex)
            {
                // On any failure the user sees the message and the caller gets null, never a
                // partial list.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }
        }

    }

}
