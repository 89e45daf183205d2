/*
 * Clips the line and arc segments of one polyline against a closed polyline outline and keeps only
 * the pieces that lie inside it. It also offers two small geometry helpers. SegmentsInPolygon
 * splits the polyline with GetSegmentsFromPolyline and draws a temporary copy of each segment with
 * AddLine or AddArc. It intersects that copy with the outline and then picks the stretches to keep
 * between the segment's ends and its crossings, testing the ends with IsPointInside. Crossings on
 * a line are ordered by SortPointsByDistance, and crossings on an arc by their angle about the
 * centre. Every kept stretch is drawn as a new entity on the settings' temporary layer in colour
 * index 7 and read back as an AcEntity, while GetIntersections and PointInLine answer simpler
 * questions about two entities or one straight segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static Parcels.classes.AppModule;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using ClsSQLiteDB;
using Bricscad.ApplicationServices;
using Teigha.Runtime;
using Teigha.Colors;
using Newtonsoft.Json;

namespace Parcels.classes
{
    public static partial class AcFunctions
    {
        /// <summary>
        /// Returns the parts of the segments of polyline PlineId that lie inside closed polyline
        /// PolygonId, as AcEntity records of newly drawn lines and arcs. It returns null when there
        /// is no current document, when either id is not a Polyline, when the polyline yields no
        /// segments, or when any step throws. It returns an empty list when segments exist but none
        /// is kept. The code treats the stretches between successive crossings as alternating
        /// between inside and outside, and uses IsPointInside on the segment ends to tell which
        /// stretch is which.
        /// </summary>
        public static List<AcEntity> SegmentsInPolygon(ObjectId PlineId, ObjectId PolygonId)
        {
            // Without an open document there is no database to read, so the method gives up before
            // any transaction is started.
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }
            Database db = doc.Database;
            // Collects every kept piece across all segments; this is the list returned on success.
            List<AcEntity> segments = new List<AcEntity>();
            try
            {
                // All reads of the outline, the polyline and the temporary copies happen in this
                // one transaction, which is committed only after every segment has been handled.
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // The outline must be a Polyline, since IntersectWith is called on it below;
                    // any other entity type gives null.
                    Polyline polyline = tr.GetObject(PolygonId, OpenMode.ForRead) as Polyline;
                    if (polyline == null)
                    {
                        return null;
                    }
                    // This object is opened only to check that PlineId names a Polyline; the
                    // segments themselves come from GetSegmentsFromPolyline, which is given the
                    // same id.
                    Polyline someLine = tr.GetObject(PlineId, OpenMode.ForRead) as Polyline;
                    if (someLine == null)
                    {
                        return null;
                    }
                    // Each AcEntity here describes one segment. EntityName tells a LINE from an
                    // ARC, and the record carries the points, centre, radius and angles that the
                    // branches below read.
                    List<AcEntity> plEnt = GetSegmentsFromPolyline(PlineId);
                    if (plEnt == null || plEnt.Count == 0)
                    {
                        return null;
                    }
                    // These holders are reassigned for every segment, so crossings and sorted
                    // points never carry over from one segment to the next.
                    Point3dCollection iPts = new Point3dCollection();
                    List<Point3d> spts = new List<Point3d>();
                    AcEntity nApline = new AcEntity();
                    ObjectId NewLineId = ObjectId.Null;
                    // Segments whose EntityName is neither LINE nor ARC fall through both branches
                    // and add nothing.
                    foreach (AcEntity ent in plEnt)
                    {
                        if (ent.EntityName == "LINE")
                        {
                            nApline = new AcEntity();
                            // A temporary Line with the segment's end points is drawn so that it
                            // can be intersected with the outline as a real entity; it is then
                            // opened in this transaction by its id.
                            NewLineId = AcFunctions.AddLine(ent.StartPoint, ent.EndPoint, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                            if (NewLineId != ObjectId.Null)
                            {
                                iPts = new Point3dCollection();
                                Line nLine = tr.GetObject(NewLineId, OpenMode.ForRead) as Line;
                                spts = new List<Point3d>();
                                if (nLine != null)
                                {
                                    // With OnBothOperands, only points lying on both the outline
                                    // and this segment count, so crossings on the line's extension
                                    // are ignored. The points come back in no stated order, which
                                    // is why they are sorted before use.
                                    polyline.IntersectWith(nLine, Intersect.OnBothOperands, iPts, IntPtr.Zero, IntPtr.Zero);
                                    // No crossings means the segment lies wholly on one side of
                                    // the outline. It is kept only when both ends test inside, and
                                    // it is then drawn again as a fresh line with the same ends.
                                    if (iPts.Count == 0)
                                    {
                                        if (IsPointInside(PolygonId, nLine.StartPoint, true) && IsPointInside(PolygonId, nLine.EndPoint, true))
                                        {
                                            var cobjId = AcFunctions.AddLine(nLine.StartPoint, nLine.EndPoint, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                            if (cobjId != ObjectId.Null)
                                            {
                                                // Only a non-null id is read back into an AcEntity
                                                // and added, so a failed AddLine skips that piece
                                                // without an error; the same pattern holds for every
                                                // piece below.
                                                nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                segments.Add(nApline);
                                            }
                                        }
                                    }
                                    else if (iPts.Count == 1)
                                    {
                                        // One crossing: the piece from the end that tests inside
                                        // up to the crossing is kept, with the start tested first.
                                        // When neither end tests inside, nothing is added.
                                        if (IsPointInside(PolygonId, nLine.StartPoint, true))
                                        {
                                            var cobjId = AcFunctions.AddLine(nLine.StartPoint, iPts[0], true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                            if (cobjId != ObjectId.Null)
                                            {
                                                nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                segments.Add(nApline);
                                            }
                                        }
                                        else if (IsPointInside(PolygonId, nLine.EndPoint, true))
                                        {
                                            var cobjId = AcFunctions.AddLine(iPts[0], nLine.EndPoint, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                            if (cobjId != ObjectId.Null)
                                            {
                                                nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                segments.Add(nApline);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Crossings are ordered by distance from the line's start,
                                        // which on a straight segment is their order along it. For
                                        // start (0,0), end (10,0) and crossings at (7,0) and
                                        // (2,0), the order is (2,0) then (7,0).
                                        spts = SortPointsByDistance(nLine.StartPoint, iPts);
                                        // With exactly two crossings, the code expects the segment
                                        // to run inside, out, inside (both ends inside) or
                                        // outside, in, outside (both ends outside).
                                        if (iPts.Count == 2)
                                        {
                                            if (IsPointInside(PolygonId, nLine.StartPoint, true) && IsPointInside(PolygonId, nLine.EndPoint, true))
                                            {
                                                if (spts.Count > 0)
                                                {
                                                    // First kept piece: from the start to the nearer
                                                    // crossing.
                                                    var cobjId = AcFunctions.AddLine(nLine.StartPoint, spts.First(), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                    if (cobjId != ObjectId.Null)
                                                    {
                                                        nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                        segments.Add(nApline);
                                                    }
                                                    // Second kept piece: from the farther crossing to
                                                    // the end, skipping the stretch between the two
                                                    // crossings, which lies outside.
                                                    cobjId = AcFunctions.AddLine(spts.Last(), nLine.EndPoint, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                    if (cobjId != ObjectId.Null)
                                                    {
                                                        nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                        segments.Add(nApline);
                                                    }
                                                }
                                            }
                                            else if (!IsPointInside(PolygonId, nLine.StartPoint, true) && !IsPointInside(PolygonId, nLine.EndPoint, true))
                                            {
                                                // Both ends outside: only the stretch between the
                                                // two crossings is inside, so it is the one piece
                                                // kept.
                                                var cobjId = AcFunctions.AddLine(spts.First(), spts.Last(), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                if (cobjId != ObjectId.Null)
                                                {
                                                    nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                    segments.Add(nApline);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // More than two crossings. ipl holds the start of the
                                            // piece being built, lspt holds its end, and ins tells
                                            // whether a piece is open and still needs closing. i
                                            // counts crossings in sorted order, so even and odd
                                            // positions separate entries from exits.
                                            int i = 0;
                                            Point3d ipl;
                                            Point3d lspt;
                                            ipl = new Point3d();
                                            lspt = new Point3d();
                                            bool ins = false;
                                            // Both ends outside: crossings are paired in order,
                                            // with the even-indexed one opening a piece and the
                                            // next one closing it. With sorted crossings a, b, c,
                                            // d this adds a–b and c–d. With an odd count, the last
                                            // crossing opens a piece that is never closed and adds
                                            // nothing.
                                            if (!IsPointInside(PolygonId, nLine.StartPoint, true) && !IsPointInside(PolygonId, nLine.EndPoint, true))
                                            {
                                                foreach (Point3d pt in spts)
                                                {
                                                    // Because ins is set true at the top of every pass,
                                                    // the odd-index branch always runs, so ins does not
                                                    // change which pairs are drawn here.
                                                    ins = true;
                                                    if (i % 2 == 0)
                                                    {
                                                        ipl = pt;
                                                        ins = true;
                                                    }
                                                    else if (ins == true)
                                                    {
                                                        lspt = pt;
                                                        ins = false;
                                                        var cobjId = AcFunctions.AddLine(ipl, lspt, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                        if (cobjId != ObjectId.Null)
                                                        {
                                                            nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                            segments.Add(nApline);
                                                        }
                                                    }
                                                    i++;
                                                }
                                            }
                                            else if (IsPointInside(PolygonId, nLine.StartPoint, true) && IsPointInside(PolygonId, nLine.EndPoint, true))
                                            {
                                                ins = true;
                                                ipl = nLine.StartPoint;
                                                i = 0;
                                                foreach (Point3d pt in spts)
                                                {
                                                    if (i % 2 == 0)
                                                    {
                                                        lspt = pt;
                                                        ins = false;
                                                        var cobjId = AcFunctions.AddLine(ipl, lspt, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                        if (cobjId != ObjectId.Null)
                                                        {
                                                            nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                            segments.Add(nApline);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ipl = pt;
                                                        ins = true;
                                                    }
                                                    i++;
                                                }
                                                // ins is still true only when the last crossing had
                                                // an odd index, meaning a piece is open; it is
                                                // closed at the line's end point.
                                                if (ins == true)
                                                {
                                                    lspt = nLine.EndPoint;
                                                    var cobjId = AcFunctions.AddLine(ipl, lspt, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                    if (cobjId != ObjectId.Null)
                                                    {
                                                        nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                        segments.Add(nApline);
                                                    }
                                                    ins = false;
                                                }
                                            }
                                            else if (!IsPointInside(PolygonId, nLine.StartPoint, true) && IsPointInside(PolygonId, nLine.EndPoint, true))
                                            {
                                                ins = true;
                                                foreach (Point3d pt in spts)
                                                {

                                                    ins = true;
                                                    if (i % 2 == 0)
                                                    {
                                                        ipl = pt;
                                                        ins = true;
                                                    }
                                                    else if (ins == true)
                                                    {
                                                        lspt = pt;
                                                        var cobjId = AcFunctions.AddLine(ipl, lspt, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                        if (cobjId != ObjectId.Null)
                                                        {
                                                            nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                            segments.Add(nApline);
                                                        }
                                                        ins = false;
                                                    }
                                                    i++;
                                                }
                                                // After the loop, ins is true exactly when the
                                                // number of crossings is odd, because an even index
                                                // leaves it true and an odd index sets it false.
                                                // With an even count, no trailing piece is drawn.
                                                if (ins == true)
                                                {
                                                    lspt = nLine.EndPoint;
                                                    var cobjId = AcFunctions.AddLine(ipl, lspt, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                    if (cobjId != ObjectId.Null)
                                                    {
                                                        nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                        segments.Add(nApline);
                                                    }
                                                }
                                            }
                                            else if (IsPointInside(PolygonId, nLine.StartPoint, true) && !IsPointInside(PolygonId, nLine.EndPoint, true))
                                            {
                                                ins = true;
                                                ipl = nLine.StartPoint;
                                                // i is reset here even though it is still 0, so the
                                                // even/odd pairing starts with the first sorted
                                                // crossing.
                                                i = 0;
                                                foreach (Point3d pt in spts)
                                                {
                                                    if (i % 2 == 0)
                                                    {
                                                        lspt = pt;
                                                        ins = false;
                                                        var cobjId = AcFunctions.AddLine(ipl, lspt, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                        if (cobjId != ObjectId.Null)
                                                        {
                                                            nApline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                            segments.Add(nApline);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ipl = pt;
                                                        ins = true;
                                                    }
                                                    i++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (ent.EntityName == "ARC")
                        {
                            // Arcs follow the same case split as lines, but each piece is drawn
                            // with AddArc on the segment's centre and radius. Each cut point is
                            // turned into an angle about the centre with AngleFromXAxis.
                            nApline = new AcEntity();
                            NewLineId = AcFunctions.AddArc(ent.Center, ent.Radius, ent.StartAngle, ent.EndAngle, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                            if (NewLineId != ObjectId.Null)
                            {
                                iPts = new Point3dCollection();
                                // The temporary arc is opened so the outline can be intersected
                                // with it and so its StartPoint, EndPoint, angles and TotalAngle
                                // are at hand.
                                Arc nArc = tr.GetObject(NewLineId, OpenMode.ForRead) as Arc;
                                spts = new List<Point3d>();
                                if (nArc != null)
                                {
                                    // Only crossings on the arc itself are collected, not those on
                                    // the rest of its circle.
                                    polyline.IntersectWith(nArc, Intersect.OnBothOperands, iPts, IntPtr.Zero, IntPtr.Zero);
                                    // An arc that crosses the outline nowhere and has both ends
                                    // inside is copied whole; one with crossings is cut below.
                                    if (iPts.Count == 0 && IsPointInside(PolygonId, nArc.StartPoint, true) && IsPointInside(PolygonId, nArc.EndPoint, true))
                                    {
                                        // The kept arc repeats the temporary arc's centre, radius
                                        // and angles.
                                        ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, nArc.StartAngle, nArc.EndAngle, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                        if (cobjId != ObjectId.Null)
                                        {
                                            AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                            segments.Add(apline);
                                        }
                                    }
                                    else if (iPts.Count == 1)
                                    {
                                        // One crossing: the end that tests inside is joined to the
                                        // crossing along the arc, the start tested first. If
                                        // neither end tests inside, nothing is kept.
                                        if (IsPointInside(PolygonId, nArc.StartPoint, true))
                                        {
                                            ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, nArc.StartAngle, AngleFromXAxis(nArc.Center, iPts[0]), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                            if (cobjId != ObjectId.Null)
                                            {
                                                AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                segments.Add(apline);
                                            }
                                        }
                                        else if (IsPointInside(PolygonId, nArc.EndPoint, true))
                                        {
                                            ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, AngleFromXAxis(nArc.Center, iPts[0]), nArc.EndAngle, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                            if (cobjId != ObjectId.Null)
                                            {
                                                AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                segments.Add(apline);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Crossings are ordered by their angle about the centre,
                                        // counterclockwise as the arc runs, counted from the point
                                        // of the circle opposite the arc's middle, so the order
                                        // follows the arc whatever its sweep and a crossing at
                                        // either end stays at that end.
                                        spts = iPts.Cast<Point3d>().OrderBy(pt => (AngleFromXAxis(nArc.Center, pt) - nArc.StartAngle + 3 * Math.PI - nArc.TotalAngle / 2) % (2 * Math.PI)).ToList();
                                        // For an arc with start angle 0 and a total angle of π/2,
                                        // the sort key is 0.75π at the start point, π at the arc's
                                        // middle (angle π/4) and 1.25π at the end point. Points
                                        // further along the arc therefore get rising keys, centred
                                        // on π.
                                        if (iPts.Count == 2)
                                        {
                                            if (IsPointInside(PolygonId, nArc.StartPoint, true) && IsPointInside(PolygonId, nArc.EndPoint, true))
                                            {
                                                if (spts.Count > 0)
                                                {
                                                    // Keeps the arc from the start angle to the first
                                                    // crossing, then from the last crossing to the end
                                                    // angle. The stretch between the two crossings is
                                                    // left out.
                                                    ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, nArc.StartAngle, AngleFromXAxis(nArc.Center, spts.First()), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                    if (cobjId != ObjectId.Null)
                                                    {
                                                        AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                        segments.Add(apline);
                                                    }
                                                    cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, AngleFromXAxis(nArc.Center, spts.Last()), nArc.EndAngle, true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                    if (cobjId != ObjectId.Null)
                                                    {
                                                        AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                        segments.Add(apline);
                                                    }
                                                }
                                            }
                                            else if (!IsPointInside(PolygonId, nArc.StartPoint, true) && !IsPointInside(PolygonId, nArc.EndPoint, true))
                                            {
                                                // Both ends outside: the single kept arc runs
                                                // between the angles of the first and last
                                                // crossings.
                                                ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, AngleFromXAxis(nArc.Center, spts.First()), AngleFromXAxis(nArc.Center, spts.Last()), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                if (cobjId != ObjectId.Null)
                                                {
                                                    AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                    segments.Add(apline);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // More than two crossings on an arc are handled as for
                                            // lines. ipl and lspt are the ends of the open piece,
                                            // and each drawn arc runs between their angles about
                                            // the centre.
                                            int i = 0;
                                            Point3d ipl;
                                            Point3d lspt;
                                            ipl = new Point3d();
                                            lspt = new Point3d();
                                            bool ins = false;
                                            // Crossings are paired in angular order, with an even
                                            // index opening a piece and the next odd index closing
                                            // it; with a, b, c, d this gives arcs a–b and c–d.
                                            if (!IsPointInside(PolygonId, nArc.StartPoint, true) && !IsPointInside(PolygonId, nArc.EndPoint, true))
                                            {
                                                foreach (Point3d pt in spts)
                                                {
                                                    ins = true;
                                                    if (i % 2 == 0)
                                                    {
                                                        ipl = pt;
                                                        ins = true;
                                                    }
                                                    else if (ins == true)
                                                    {
                                                        lspt = pt;
                                                        ins = false;
                                                        ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, AngleFromXAxis(nArc.Center, ipl), AngleFromXAxis(nArc.Center, lspt), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                        if (cobjId != ObjectId.Null)
                                                        {
                                                            AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                            segments.Add(apline);
                                                        }
                                                    }
                                                    i++;
                                                }
                                            }
                                            else if (IsPointInside(PolygonId, nArc.StartPoint, true) && IsPointInside(PolygonId, nArc.EndPoint, true))
                                            {
                                                ins = true;
                                                ipl = nArc.StartPoint;
                                                i = 0;
                                                foreach (Point3d pt in spts)
                                                {
                                                    if (i % 2 == 0)
                                                    {
                                                        lspt = pt;
                                                        ins = false;
                                                        ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, AngleFromXAxis(nArc.Center, ipl), AngleFromXAxis(nArc.Center, lspt), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                        if (cobjId != ObjectId.Null)
                                                        {
                                                            AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                            segments.Add(apline);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ipl = pt;
                                                        ins = true;
                                                    }
                                                    i++;
                                                }
                                                // Closes the open piece at the arc's end point when
                                                // the last crossing had an odd index.
                                                if (ins == true)
                                                {
                                                    lspt = nArc.EndPoint;
                                                    ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, AngleFromXAxis(nArc.Center, ipl), AngleFromXAxis(nArc.Center, lspt), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                    if (cobjId != ObjectId.Null)
                                                    {
                                                        AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                        segments.Add(apline);
                                                    }
                                                    ins = false;
                                                }
                                            }
                                            else if (!IsPointInside(PolygonId, nArc.StartPoint, true) && IsPointInside(PolygonId, nArc.EndPoint, true))
                                            {
                                                ins = true;
                                                foreach (Point3d pt in spts)
                                                {

                                                    ins = true;
                                                    if (i % 2 == 0)
                                                    {
                                                        ipl = pt;
                                                        ins = true;
                                                    }
                                                    else if (ins == true)
                                                    {
                                                        lspt = pt;
                                                        ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, AngleFromXAxis(nArc.Center, ipl), AngleFromXAxis(nArc.Center, lspt), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                        if (cobjId != ObjectId.Null)
                                                        {
                                                            AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                            segments.Add(apline);
                                                        }
                                                        ins = false;
                                                    }
                                                    i++;
                                                }
                                                // Reached with ins true only when the number of
                                                // crossings is odd.
                                                if (ins == true)
                                                {
                                                    lspt = nArc.EndPoint;
                                                    ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, AngleFromXAxis(nArc.Center, ipl), AngleFromXAxis(nArc.Center, lspt), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                    if (cobjId != ObjectId.Null)
                                                    {
                                                        AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                        segments.Add(apline);
                                                    }
                                                }
                                            }
                                            else if (IsPointInside(PolygonId, nArc.StartPoint, true) && !IsPointInside(PolygonId, nArc.EndPoint, true))
                                            {
                                                ins = true;
                                                ipl = nArc.StartPoint;
                                                i = 0;
                                                foreach (Point3d pt in spts)
                                                {
                                                    if (i % 2 == 0)
                                                    {
                                                        lspt = pt;
                                                        ins = false;

                                                        ObjectId cobjId = AcFunctions.AddArc(nArc.Center, nArc.Radius, AngleFromXAxis(nArc.Center, ipl), AngleFromXAxis(nArc.Center, lspt), true, AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, 7));
                                                        if (cobjId != ObjectId.Null)
                                                        {
                                                            AcEntity apline = AcFunctions.GetEntityFromObjectId(cobjId);
                                                            segments.Add(apline);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ipl = pt;
                                                        ins = true;
                                                    }
                                                    i++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Ends the transaction after all segments; the kept pieces have already been
                    // read into AcEntity records.
                    tr.Commit();
                }
                // The list may be empty when no piece of any segment was kept.
                return segments;
            }
            catch (System.Exception ex)
            {
                // Any exception during clipping is shown in a message box and turned into a null
                // result, which callers cannot tell apart from the other null cases.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
        /// <summary>
        /// Returns the points ordered by straight-line distance from RefPoint, nearest first. For
        /// RefPoint (0,0,0) and points (3,4,0) and (1,0,0), the distances are 5 and 1, giving
        /// (1,0,0) then (3,4,0). An empty collection gives an empty list.
        /// </summary>
        public static List<Point3d> SortPointsByDistance(Point3d RefPoint, Point3dCollection points)
        {
            List<PointDistance> pointDistances = new List<PointDistance>();

            foreach (Point3d point in points)
            {
                double distance = RefPoint.DistanceTo(point);
                pointDistances.Add(new PointDistance
                {
                    Point = point,
                    Distance = distance
                });
            }

            // List.Sort is not stable, so points at equal distances may come out in either order.
            pointDistances.Sort((pd1, pd2) => pd1.Distance.CompareTo(pd2.Distance));

            // Only the points are returned; the distances are dropped.
            return pointDistances.Select(pd => pd.Point).ToList();
        }
        /// <summary>
        /// Returns the points where testObject and hostObject meet, counting only points on both
        /// entities as drawn. It returns null when there is no document, when either id does not
        /// open as an Entity, when the two do not meet, or when an exception is raised. Callers
        /// must therefore check for null rather than for an empty collection.
        /// </summary>
        public static Point3dCollection GetIntersections(ObjectId testObject, ObjectId hostObject)
        {
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }
            Database db = doc.Database;
            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // Passing false for openErased refuses erased objects. The as cast turns any
                    // non-entity object into null, which leads to the null result below.
                    Entity testEntity = tr.GetObject(testObject, OpenMode.ForRead, false) as Entity;
                    Entity hostEntity = tr.GetObject(hostObject, OpenMode.ForRead, false) as Entity;
                    if (testEntity != null && hostEntity != null)
                    {
                        Point3dCollection intersectionPoints = new Point3dCollection();
                        testEntity.IntersectWith
                            (hostEntity, Intersect.OnBothOperands, intersectionPoints, IntPtr.Zero, IntPtr.Zero);

                        // A collection with no points is never returned; no meeting points gives
                        // null.
                        if (intersectionPoints != null && intersectionPoints.Count > 0)
                        {
                            return intersectionPoints;
                        }
                    }
                    // The transaction is disposed without Commit, which aborts it; only reads took
                    // place, so nothing is lost.
                    return null;
                }
            }
            catch (System.Exception ex)
            {
                // Errors are reported the same way as in SegmentsInPolygon: a message box, then
                // null.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Tests whether pt lies on the straight segment from StartPoint to EndPoint, end points
        /// included. A point is on the segment exactly when its distances to the two ends add up to
        /// the segment's length. For StartPoint (0,0,0) and EndPoint (10,0,0), pt (4,0,0) gives 4 +
        /// 6 = 10 and passes, while pt (4,3,0) gives 5 + about 6.708 = 11.708 and fails.
        /// </summary>
        public static bool PointInLine(Point3d pt, Point3d StartPoint, Point3d EndPoint)
        {
            // This is the allowed difference, in drawing units, between the two lengths. A point
            // slightly off the segment still counts as on it when the detour it adds stays within
            // this amount.
            double tolerance = 0.0001;
            double d1 = EndPoint.DistanceTo(StartPoint);
            double d2 = StartPoint.DistanceTo(pt);
            double d3 = d2 + EndPoint.DistanceTo(pt);
            // When StartPoint equals EndPoint, d1 is 0, and the test passes only for points within
            // half the tolerance of that point.
            return Math.Abs(d1 - d3) <= tolerance;
        }
    }
}
