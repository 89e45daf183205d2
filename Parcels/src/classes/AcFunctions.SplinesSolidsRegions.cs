/*
 * Creates spline, ellipse, point, 2D solid and region entities in the current drawing, combines
 * regions with Boolean operations, and turns regions back into closed polylines. Each creating
 * method follows one sequence. It gets the current document, locks it, and opens the model or
 * paper space record for write inside a transaction. It then builds the entity, applies database
 * defaults and the optional style values, appends and registers the entity, commits, and releases
 * the lock in a finally block. Errors are shown in a message box and returned as ObjectId.Null,
 * null or false. GetPlinesFromRegion relies on PolylineFromRegion, which explodes a region and
 * chains its boundary curves end to end, using BulgeFromCurve to keep arcs as polyline bulges.
 */
using System;
using Bricscad.ApplicationServices;
using Bricscad.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Geometry;

using Teigha.Colors;
using Teigha.Runtime;
using Document = Bricscad.ApplicationServices.Document;
using SelectionFilter = Bricscad.EditorInput.SelectionFilter;
using Transaction = Teigha.DatabaseServices.Transaction;
using ArgumentException = System.ArgumentException;
using Exception = System.Exception;
using Point3d = Teigha.Geometry.Point3d;
using System.Windows.Forms;

namespace Parcels.classes
{
    public static partial class AcFunctions
    {
        /// <summary>
        /// Builds a fit-point spline from ptCol with the given end tangents, order and fit
        /// tolerance, and returns its new id. It returns ObjectId.Null when there is no current
        /// document or a Teigha runtime exception is raised.
        /// </summary>
        public static ObjectId AddSpLine(Point3dCollection ptCol, Vector3d startTangent, Vector3d endTangent,
            int order, double fitTolerance, bool InModelSpace = true, string LayerName = null,
            Color EntityColor = null, string EntityLType = null, LineWeight LineWeight = LineWeight.LineWeight000)
        {
            Document doc = GetCurrentDoc();
            // No document means nothing to lock, so it returns before the lock is taken.
            if (doc == null) return ObjectId.Null;
            Database db = doc.Database;

            // The lock is taken outside the try, and the finally block below releases it on every
            // path, including returns from inside the transaction and caught exceptions.
            DocumentLock docLock = doc.LockDocument();

            try
            {
                using (Transaction acTrans = db.TransactionManager.StartTransaction())
                {
                    BlockTable acBlkTbl = acTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord acBlkTblRec;
                    // InModelSpace false puts the entity in the paper space record instead of
                    // model space.
                    if (InModelSpace)
                        acBlkTblRec =
                            acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as
                                BlockTableRecord;
                    else
                        acBlkTblRec =
                            acTrans.GetObject(acBlkTbl[BlockTableRecord.PaperSpace], OpenMode.ForWrite) as
                                BlockTableRecord;

                    Spline acSpline = new Spline(ptCol, startTangent, endTangent, order, fitTolerance);
                    // Defaults are applied before the optional values, so an explicit layer,
                    // color, linetype or weight overrides the database's current settings; in the
                    // reverse order they would be overwritten.
                    acSpline.SetDatabaseDefaults();

                    if (!String.IsNullOrEmpty(LayerName))
                    {
                        // A layer name that ExistLayer does not find is ignored, and the spline
                        // stays on the default layer instead of failing.
                        if (ExistLayer(LayerName) != ObjectId.Null)
                            acSpline.Layer = LayerName;
                    }

                    if (EntityColor != null)
                    {
                        acSpline.Color = EntityColor;
                    }

                    // Unlike the layer, the linetype name is only checked for null, not for
                    // existence.
                    if (EntityLType != null)
                    {
                        acSpline.Linetype = EntityLType;
                    }

                    // Line weight is always assigned, so the default LineWeight000 replaces the
                    // database's current weight rather than leaving it as it was.
                    acSpline.LineWeight = LineWeight;

                    // Add the new object to the block table record and the transaction
                    acBlkTblRec.AppendEntity(acSpline);
                    // The id is read after AppendEntity because appending is what gives the spline
                    // its database id.
                    ObjectId spLineID = acSpline.ObjectId;
                    // Registering the new object ties it to the transaction, so it is kept on
                    // commit and dropped if the transaction is disposed uncommitted.
                    acTrans.AddNewlyCreatedDBObject(acSpline, true);
                    acTrans.Commit();

                    return spLineID;
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // Only Teigha runtime exceptions are caught here; the transaction is disposed
                // without commit, so no spline is left behind, and any other exception type
                // propagates after the lock is released.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ObjectId.Null;
            }
            finally
            {
                docLock.Dispose();
            }
        }

        /// <summary>
        /// Creates an ellipse or elliptical arc from center, normal, major axis vector,
        /// minor-to-major radiusRatio and the start and end parameter angles, and returns its id or
        /// ObjectId.Null.
        /// </summary>
        public static ObjectId AddEllipse(Point3d center, Vector3d normal, Vector3d majorAxis, double radiusRatio,
            double startAngle, double endAngle, bool InModelSpace = true, string LayerName = null,
            Color EntityColor = null, string EntityLType = null, LineWeight LineWeight = LineWeight.LineWeight000)
        {
            // Equal angles are rejected before the document is touched; for example startAngle 0
            // and endAngle 0 returns ObjectId.Null, so a full ellipse needs a sweep such as 0 to
            // 2π.
            if (startAngle == endAngle) return ObjectId.Null;

            Document doc = GetCurrentDoc();
            if (doc == null) return ObjectId.Null;
            Database db = doc.Database;

            DocumentLock docLock = doc.LockDocument();

            try
            {
                using (Transaction acTrans = db.TransactionManager.StartTransaction())
                {
                    BlockTable acBlkTbl = acTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord acBlkTblRec;
                    if (InModelSpace)
                        acBlkTblRec =
                            acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as
                                BlockTableRecord;
                    else
                        acBlkTblRec =
                            acTrans.GetObject(acBlkTbl[BlockTableRecord.PaperSpace], OpenMode.ForWrite) as
                                BlockTableRecord;

                    // Ellipse argument errors from the constructor surface as Teigha runtime
                    // exceptions and end in the catch below.
                    Ellipse acEllipse = new Ellipse(center, normal, majorAxis, radiusRatio, startAngle, endAngle);
                    acEllipse.SetDatabaseDefaults();

                    if (!String.IsNullOrEmpty(LayerName))
                    {
                        if (ExistLayer(LayerName) != ObjectId.Null)
                            acEllipse.Layer = LayerName;
                    }

                    if (EntityColor != null)
                    {
                        acEllipse.Color = EntityColor;
                    }

                    if (EntityLType != null)
                    {
                        acEllipse.Linetype = EntityLType;
                    }

                    acEllipse.LineWeight = LineWeight;

                    // Add the new object to the block table record and the transaction
                    acBlkTblRec.AppendEntity(acEllipse);
                    // Read after appending, when the ellipse has a database id.
                    ObjectId elipseID = acEllipse.ObjectId;
                    acTrans.AddNewlyCreatedDBObject(acEllipse, true);
                    acTrans.Commit();

                    return elipseID;
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ObjectId.Null;
            }
            finally
            {
                docLock.Dispose();
            }
        }

        /// <summary>
        /// Adds a single point entity at position and returns its id, or ObjectId.Null on missing
        /// document or error.
        /// </summary>
        public static ObjectId AddPoint(Point3d position, bool InModelSpace = true, string LayerName = null,
            Color EntityColor = null, string EntityLType = null, LineWeight LineWeight = LineWeight.LineWeight000)
        {
            Document doc = GetCurrentDoc();
            if (doc == null) return ObjectId.Null;
            Database db = doc.Database;

            DocumentLock docLock = doc.LockDocument();

            try
            {
                using (Transaction acTrans = db.TransactionManager.StartTransaction())
                {
                    BlockTable acBlkTbl = acTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord acBlkTblRec;
                    if (InModelSpace)
                        acBlkTblRec =
                            acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as
                                BlockTableRecord;
                    else
                        acBlkTblRec =
                            acTrans.GetObject(acBlkTbl[BlockTableRecord.PaperSpace], OpenMode.ForWrite) as
                                BlockTableRecord;

                    // The point takes the same layer, color, linetype and weight handling as the
                    // other entities.
                    DBPoint acPoint = new DBPoint(position);
                    acPoint.SetDatabaseDefaults();

                    if (!String.IsNullOrEmpty(LayerName))
                    {
                        if (ExistLayer(LayerName) != ObjectId.Null)
                            acPoint.Layer = LayerName;
                    }

                    if (EntityColor != null)
                    {
                        acPoint.Color = EntityColor;
                    }

                    if (EntityLType != null)
                    {
                        acPoint.Linetype = EntityLType;
                    }

                    acPoint.LineWeight = LineWeight;

                    // Add the new object to the block table record and the transaction
                    acBlkTblRec.AppendEntity(acPoint);
                    ObjectId pointID = acPoint.ObjectId;
                    acTrans.AddNewlyCreatedDBObject(acPoint, true);
                    acTrans.Commit();

                    return pointID;
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ObjectId.Null;
            }
            finally
            {
                docLock.Dispose();
            }
        }

        /// <summary>
        /// Creates a 2D solid from exactly four corner points and returns its id or ObjectId.Null.
        /// </summary>
        public static ObjectId Add2DSolid(Point3dCollection points, bool InModelSpace = true, string LayerName = null,
            Color EntityColor = null, string EntityLType = null, LineWeight LineWeight = LineWeight.LineWeight000)
        {
            // Any count other than four returns ObjectId.Null before the document is locked; three
            // points are not accepted.
            if (points.Count != 4) return ObjectId.Null;

            Document doc = GetCurrentDoc();
            if (doc == null) return ObjectId.Null;
            Database db = doc.Database;

            DocumentLock docLock = doc.LockDocument();

            try
            {
                using (Transaction acTrans = db.TransactionManager.StartTransaction())
                {
                    BlockTable acBlkTbl = acTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord acBlkTblRec;
                    if (InModelSpace)
                        acBlkTblRec =
                            acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as
                                BlockTableRecord;
                    else
                        acBlkTblRec =
                            acTrans.GetObject(acBlkTbl[BlockTableRecord.PaperSpace], OpenMode.ForWrite) as
                                BlockTableRecord;

                    Solid acSolid = new Solid();

                    // The index is a short because SetPointAt takes a short vertex index; corners
                    // are stored in the order given, 0 to 3, so callers must supply them in the
                    // order the solid expects.
                    for (short i = 0; i < points.Count; i++)
                    {
                        acSolid.SetPointAt(i, points[i]);
                    }

                    // Here defaults are applied after the corners are set but still before the
                    // optional style values, which keep precedence.
                    acSolid.SetDatabaseDefaults();

                    if (!String.IsNullOrEmpty(LayerName))
                    {
                        if (ExistLayer(LayerName) != ObjectId.Null)
                            acSolid.Layer = LayerName;
                    }

                    if (EntityColor != null)
                    {
                        acSolid.Color = EntityColor;
                    }

                    if (EntityLType != null)
                    {
                        acSolid.Linetype = EntityLType;
                    }

                    acSolid.LineWeight = LineWeight;

                    // Add the new object to the block table record and the transaction
                    acBlkTblRec.AppendEntity(acSolid);
                    ObjectId solidID = acSolid.ObjectId;
                    acTrans.AddNewlyCreatedDBObject(acSolid, true);
                    acTrans.Commit();

                    return solidID;
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ObjectId.Null;
            }
            finally
            {
                docLock.Dispose();
            }
        }
        
        /// <summary>
        /// Builds regions from the curves in EntityIds, adds them to the chosen space, and returns
        /// their ids. It returns null for an empty input, a missing document or a Teigha runtime
        /// exception, and an empty collection when no region could be formed.
        /// </summary>
        public static ObjectIdCollection AddRegion(ObjectIdCollection EntityIds, bool InModelSpace = true, string LayerName = null,
            Color EntityColor = null, string EntityLType = null, LineWeight LineWeight = LineWeight.LineWeight000)
        {
            // An empty input gives null, not an empty collection, so callers must check both.
            if (EntityIds.Count == 0) return null;

            Document doc = GetCurrentDoc();
            if (doc == null) return null;
            Database db = doc.Database;

            DocumentLock docLock = doc.LockDocument();
            // Created before the try so the same collection is returned whether or not any region
            // was produced.
            ObjectIdCollection regionIds = new ObjectIdCollection();

            try
            {
                using (Transaction acTrans = db.TransactionManager.StartTransaction())
                {
                    BlockTable acBlkTbl = acTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord acBlkTblRec;
                    if (InModelSpace)
                        acBlkTblRec =
                            acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as
                                BlockTableRecord;
                    else
                        acBlkTblRec =
                            acTrans.GetObject(acBlkTbl[BlockTableRecord.PaperSpace], OpenMode.ForWrite) as
                                BlockTableRecord;

                    DBObjectCollection DBobjColl = new DBObjectCollection();

                    foreach (ObjectId objId in EntityIds)
                    {
                        // ObjectId.GetObject opens through the top transaction, which is acTrans
                        // here; ids that are not entities are skipped.
                        Entity ent = objId.GetObject(OpenMode.ForRead) as Entity;
                        if (ent != null)
                        {
                            DBobjColl.Add(ent);
                        }
                    }

                    DBObjectCollection regionColl = new DBObjectCollection();
                    // The empty collection created on the previous line is replaced by the result
                    // of CreateFromCurves, which forms regions from closed loops; the source
                    // curves stay in the drawing.
                    regionColl =  Region.CreateFromCurves(DBobjColl);
                    // Commit happens only when at least one region came back; otherwise the
                    // transaction is disposed uncommitted and the empty regionIds is returned.
                    if (regionColl.Count > 0) // if there is any region created
                    {
                        foreach (DBObject dbObj in regionColl)
                        {
                            Entity ent = dbObj as Entity;
                            if (ent != null)
                            {
                                ent.SetDatabaseDefaults();

                                if (!String.IsNullOrEmpty(LayerName))
                                {
                                    if (ExistLayer(LayerName) != ObjectId.Null)
                                        ent.Layer = LayerName;
                                }

                                if (EntityColor != null)
                                {
                                    ent.Color = EntityColor;
                                }

                                if (EntityLType != null)
                                {
                                    ent.Linetype = EntityLType;
                                }

                                ent.LineWeight = LineWeight;
                                acBlkTblRec.AppendEntity(ent);

                                acTrans.AddNewlyCreatedDBObject(ent, true);
                                // The id is taken after AppendEntity and registration, when it is
                                // valid.
                                regionIds.Add(ent.ObjectId);
                            }
                        }
                        acTrans.Commit();
                    }
                }
                return regionIds;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                docLock.Dispose();
            }
        }
        
        /// <summary>
        /// Combines each region in OtherRegionIds, in order, into the region RegionId with the
        /// chosen operation, changing that region in place and erasing the others. It returns true
        /// after commit, false for no document, no other ids, a first id that is not a region, or
        /// an error.
        /// </summary>
        public static bool CreateBooleanRegion(ObjectId RegionId, ObjectIdCollection OtherRegionIds,
            BooleanOps operation)
        {
            Document doc = GetCurrentDoc();
            if (doc == null) return false;
            Database db = doc.Database;

            DocumentLock docLock = doc.LockDocument();

            try
            {
                // The check sits inside the try so the finally still releases the lock on this
                // early return.
                if (OtherRegionIds.Count == 0) return false;

                using (Transaction acTrans = db.TransactionManager.StartTransaction())
                {
                    // Opened for write through the top transaction, because the Boolean operation
                    // changes this region.
                    Region mainRegion = RegionId.GetObject(OpenMode.ForWrite) as Region;

                    // Returning here disposes the transaction without commit; nothing has been
                    // changed yet.
                    if (mainRegion == null) return false;
                    foreach (ObjectId objId in OtherRegionIds)
                    {
                        Region intersRegion = objId.GetObject(OpenMode.ForWrite) as Region;
                        // Ids that are not regions are skipped and left in the drawing untouched.
                        if (intersRegion == null) continue;

                        // Operations chain: with Substraction and others B then C, the result is
                        // (A − B) − C, so the order of OtherRegionIds matters for subtraction.
                        switch (operation)
                        {
                            case BooleanOps.Union:
                                mainRegion.BooleanOperation(BooleanOperationType.BoolUnite, intersRegion);
                                break;
                            case BooleanOps.Substraction:
                                mainRegion.BooleanOperation(BooleanOperationType.BoolSubtract, intersRegion);
                                break;
                            case BooleanOps.Intersection:
                                mainRegion.BooleanOperation(BooleanOperationType.BoolIntersect, intersRegion);
                                break;
                        }   
                        // The operation leaves the other region empty, so it is erased.
                        intersRegion.Erase();
                    }

                    acTrans.Commit();
                }
                return true;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                docLock.Dispose();
            }
        }

        /// <summary>
        /// Returns the polyline bulge for an arc, the tangent of a quarter of its included angle,
        /// negated when clockwise is true. Any other curve gives 0, a straight segment.
        /// </summary>
        public static double BulgeFromCurve(Curve cv, bool clockwise)
        {
            double bulge = 0.0;
            if (cv is Arc arc)
            {
                double tstart;
                // 8 * Atan(1) is 2π; when the start angle is above the end angle the arc passes
                // through angle 0, so the start is moved back a full turn to make the sweep
                // positive. Example: start 350°, end 10° gives tstart −10°, sweep 20°, bulge
                // tan(5°) ≈ 0.0875.
                if (arc.StartAngle > arc.EndAngle)                
                    tstart = arc.StartAngle - 8 * Math.Atan(1);                
                else                    
                    tstart = arc.StartAngle;
                
                // A half circle, start 0 and end π, gives tan(π/4) = 1.
                bulge = Math.Tan((arc.EndAngle - tstart) / 4);
                if (clockwise)
                    bulge = -bulge;
            }
            return bulge;
        }

        /// <summary>
        /// Converts a region's outlines into closed polylines in model space; an outline that is
        /// already a closed curve (a circle or an ellipse) is added as it is. It returns their ids,
        /// an empty collection if RegId is not a region, or null on error. All exception types are
        /// caught here.
        /// </summary>
        public static ObjectIdCollection GetPlinesFromRegion(ObjectId RegId)
        {
            Document doc = GetCurrentDoc();
            // Without a document it returns null before creating the result collection.
            if (doc == null) return null;
            ObjectIdCollection regIDs = new ObjectIdCollection();
            Database db = doc.Database;

            DocumentLock docLock = doc.LockDocument();

            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    // Direct casts here throw on a mismatch, which the broad catch below turns
                    // into a null result.
                    BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                    BlockTableRecord btr =
                        (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead);

                    // A non-region id yields null here, so nothing is added and the empty
                    // collection is returned after the commit.
                    Region reg = trans.GetObject(RegId, OpenMode.ForRead) as Region;
                    if (reg != null)
                    {
                        // The returned entities are new and not yet in the database; they are
                        // added to model space whatever space the region lives in, and the region
                        // itself is kept.
                        DBObjectCollection curveColl = PolylineFromRegion(reg);
                        // Model space is opened for read first and upgraded only when there is
                        // something to append.
                        btr.UpgradeOpen();
                        foreach (Entity ent in curveColl) //The segments must be joined in a Polyline
                        {
                            if (ent is Polyline pl)
                                pl.Closed = true; //Always closed; to open ==> change Closed property
                            btr.AppendEntity(ent);
                            // The id is read after AppendEntity, when it has been assigned.
                            regIDs.Add(ent.ObjectId);
                            trans.AddNewlyCreatedDBObject(ent, true);
                        }
                    }
                    // Commits even when nothing was added, which ends the transaction normally.
                    trans.Commit();
                }
                return regIDs;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                docLock.Dispose();
            }
        }

        /// <summary>
        /// Explodes reg into its boundary items and returns new, non-database entities for the
        /// caller to append or dispose. Closed curves are passed through as they are, open curves
        /// are chained into polylines by matching end points within AppModule.AppTolerance, and
        /// regions among the exploded items are converted recursively.
        /// </summary>
        public static DBObjectCollection PolylineFromRegion(Region reg)
        {
            DBObjectCollection outColl = new DBObjectCollection();
            DBObjectCollection regColl = new DBObjectCollection();

            // The region is only exploded into regColl; the region itself is not changed.
            reg.Explode(regColl);

            // This Plane helps to convert 3d points to 2d and vice-versa
            Plane plane = new Plane(new Point3d(0.0, 0.0, 0.0), reg.Normal);

            using (plane)
            {
                // Each outer pass moves closed curves to the output and builds at most one
                // polyline from the first open curve found.
                bool isExit = false;
                while (!isExit && regColl.Count > 0) //Make closed Plines
                {
                    int openCount = 0;
                    // lpOpen counts items that are not curves; the chaining never removes them, so
                    // chaining ends once only they remain.
                    int lpOpen = 0;
                    int index = -1;
                    for (int i = 0; i < regColl.Count; i++)
                    {
                        Curve curve = regColl[i] as Curve;
                        if (curve == null) //Not a curve
                        {
                            lpOpen++;
                            continue;
                        }

                        // A closed curve such as a circle goes to the output unchanged; i is
                        // stepped back because Remove shifts the later items down.
                        if (curve.Closed)
                        {
                            outColl.Add(curve);
                            regColl.Remove(curve);
                            i--;
                            continue;
                        }

                        openCount++;
                        // Only the first open curve found starts the polyline on this pass.
                        if (index == -1) index = i;
                    }

                    if (index >= 0)
                    {
                        Curve startCurve = (Curve)regColl[index];
                        Polyline pLine = new Polyline();

                        // The polyline takes the region's layer, color and other entity
                        // properties.
                        pLine.SetPropertiesFrom(reg);

                        // The first curve is taken in its own direction, start to end, so its
                        // bulge is negated only for an arc with a negative normal Z, as below.
                        pLine.AddVertexAt(pLine.NumberOfVertices, startCurve.StartPoint.Convert2d(plane),
                            BulgeFromCurve(startCurve, startCurve is Arc startArc && startArc.Normal.Z < 0), 0.0, 0.0);
                        // The end vertex gets bulge 0 for now; when the next curve is matched, its
                        // bulge is set on this vertex.
                        pLine.AddVertexAt(pLine.NumberOfVertices, startCurve.EndPoint.Convert2d(plane), 0.0, 0.0, 0.0);

                        regColl.Remove(startCurve);

                        Point3d lastPt = startCurve.EndPoint;
                        // lastPt holds a copy of the end point, so the curve can be disposed once
                        // it is removed from regColl.
                        startCurve.Dispose();
                        // currCount starts one above the count so the loop runs at least once; it
                        // stops when a pass attaches nothing or only non-curve items remain.
                        // Example: a three-line loop goes 2, then 1, then 0 curves left and stops.
                        int currCount = regColl.Count + 1;
                        while (regColl.Count > lpOpen && regColl.Count < currCount)
                        {
                            currCount = regColl.Count;
                            // The loop breaks right after removing a curve, so the collection is
                            // never enumerated after it has been changed.
                            foreach (DBObject ent in regColl)
                            {
                                Curve cv = ent as Curve;
                                if (cv == null) continue;

                                // A curve can join at either end; if its start matches, it is
                                // walked forwards.
                                if (cv.StartPoint.IsEqualTo(lastPt, AppModule.AppTolerance) ||
                                    cv.EndPoint.IsEqualTo(lastPt, AppModule.AppTolerance))
                                {
                                    double mycase = 0.0;

                                    Arc acArc = cv as Arc;

                                    if (acArc != null)
                                    {
                                        // A value of 1.0 selects a negative, clockwise bulge.
                                        mycase = acArc.Normal.Z < 0 ? 1.0 : 0.0;
                                    }

                                    // A curve matched at its end point is walked backwards, so the
                                    // bulge is negated once more: for a reversed arc with a
                                    // negative normal the two negations cancel.
                                    if (cv.EndPoint.IsEqualTo(lastPt, AppModule.AppTolerance))
                                    {
                                        mycase = 1.0 - mycase;
                                    }

                                    // For a line, BulgeFromCurve returns 0 whatever mycase holds.
                                    double blg = BulgeFromCurve(cv, mycase == 1);

                                    // The bulge goes on the last vertex, which starts the segment
                                    // to the vertex about to be added; a zero bulge leaves it
                                    // straight.
                                    if (blg != 0.0)
                                    {
                                        pLine.SetBulgeAt(pLine.NumberOfVertices - 1, blg);
                                    }

                                    // lastPt moves to the far end of the attached curve, which
                                    // becomes the next point to match.
                                    if (cv.StartPoint.IsEqualTo(lastPt, AppModule.AppTolerance))
                                        lastPt = cv.EndPoint;
                                    else
                                        lastPt = cv.StartPoint;

                                    pLine.AddVertexAt(pLine.NumberOfVertices, lastPt.Convert2d(plane), 0.0, 0.0, 0.0);

                                    regColl.Remove(cv);
                                    cv.Dispose();
                                    break;
                                }
                            }
                        }

                        // The vertices were built in the plane's 2D coordinates, so the polyline
                        // is mapped back onto the plane perpendicular to the region's normal.
                        pLine.TransformBy(Matrix3d.PlaneToWorld(plane));
                        outColl.Add(pLine);

                        // Only non-curve items remain, so no further polylines can be chained.
                        if (regColl.Count == lpOpen)
                        {
                            isExit = true;
                        }
                    }

                    // Non-curve items left after chaining are handled here; only regions among
                    // them are converted.
                    if (lpOpen > 0 && regColl.Count > 0)
                    {
                        for (int i = 0; i < regColl.Count; i++)
                        {
                            Region reg2 = regColl[i] as Region;
                            if (reg2 == null) continue;

                            // Recursion explodes the nested region and gives its own closed curves
                            // and polylines.
                            DBObjectCollection colPl = PolylineFromRegion(reg2);
                            foreach (DBObject newEnt in colPl)
                            {
                                outColl.Add(newEnt);
                            }

                            // The region was removed at index i, so i is stepped back and the next
                            // element is not skipped.
                            regColl.Remove(reg2);
                            i--;
                            // Disposed after conversion because it is a non-database object from
                            // the explode.
                            reg2.Dispose();
                        }
                    }

                    // An empty list ends the outer loop; otherwise another pass starts on the
                    // remaining open curves.
                    if (regColl.Count == 0)
                    {
                        isExit = true;
                    }
                }
            } //Dispose Plane

            // The output holds only objects not in the database; ownership passes to the caller.
            return outColl;
        }

        /// <summary>
        /// Wraps the single id in a one-element collection and returns whatever CreateRegion gives
        /// for it.
        /// </summary>
        public static ObjectId PolylineToRegion(ObjectId plineID)
        {
            ObjectIdCollection myCol = new ObjectIdCollection { plineID };
            return CreateRegion(myCol);
        }

    }
}
