/*
 * Creates, edits and erases drawing entities in the active document's database, and computes where
 * a label can go inside a polyline. Each public method resolves the active document with
 * GetCurrentDoc, locks it if it will write, and opens a transaction. It commits only after every
 * step has succeeded. The Add methods put a new line, polyline, circle or arc in model or paper
 * space and return its ObjectId, or ObjectId.Null when input is rejected or a Teigha exception is
 * caught and shown in a message box. Layer, color, linetype and lineweight are applied the same
 * way in every builder. CalculeEdges and ToPoint3D are pure helpers that touch no database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bricscad.ApplicationServices;
using Bricscad.EditorInput;
using Teigha.Colors;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.Runtime;
using Application = Bricscad.ApplicationServices.Application;
using Color = Teigha.Colors.Color;
using Point3d = Teigha.Geometry.Point3d;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace Parcels.classes
{
    public static partial class AcFunctions
    {
        #region Modify

        /// <summary>
        /// Edited entities
        /// </summary>
        /// <param name="EntityIds"></param>
        /// <param name="NewLayerName"></param>
        /// <param name="NewEntityColor"></param>
        /// <param name="NewEntityLType"></param>
        /// <param name="NewEntityWeight"></param>
        public static void EditEntities(ObjectIdCollection EntityIds,
                                          string? NewLayerName = null, Color? NewEntityColor = null,
                                          string? NewEntityLType = null, bool ApplyLineWeight = false,
                                          LineWeight NewEntityWeight = LineWeight.ByLayer)
        {
            // Applies the given properties to every entity in EntityIds inside one transaction, so
            // a Teigha exception part way aborts all changes, including those to entities already
            // handled. If no document is active, the method returns without doing anything.
            Document doc = GetCurrentDoc();
            if (doc == null) { return; }

            Database db = doc.Database;

            using (Bricscad.ApplicationServices.DocumentLock docLk = doc.LockDocument())
            {
                try
                {
                    using (Transaction t = db.TransactionManager.StartTransaction())
                    {
                        // Ids that do not open as an Entity are skipped. Each entity is opened for
                        // read and then upgraded, so only real entities are opened for write.
                        foreach (ObjectId entIt in EntityIds)
                        {
                            // Get entity by its ObjectId
                            Entity? tmpEnt = t.GetObject(entIt, OpenMode.ForRead) as Entity;

                            if (tmpEnt == null) { continue; }

                            // Open the entity in write mode
                            tmpEnt.UpgradeOpen();

                            // Change layer
                            if (!string.IsNullOrWhiteSpace(NewLayerName))
                            {
                                // Null, empty or whitespace-only names leave the layer unchanged.
                                // The same rule holds for the linetype below.
                                tmpEnt.Layer = NewLayerName;
                            }

                            // Change linetype
                            if (!string.IsNullOrWhiteSpace(NewEntityLType))
                            {
                                tmpEnt.Linetype = NewEntityLType;
                            }

                            // Change color
                            if (NewEntityColor != null)
                            {
                                tmpEnt.Color = NewEntityColor;
                            }

                            // Change lineweight
                            if (ApplyLineWeight)
                            {
                                // LineWeight is a non-nullable enum, so its default ByLayer cannot
                                // mean "leave as is". The separate ApplyLineWeight flag decides
                                // whether the weight is written at all.
                                tmpEnt.LineWeight = NewEntityWeight;
                            }
                        }

                        // Commit the changes and dispose of the transaction
                        t.Commit();
                    }

                    // Returning here skips the catch. The DocumentLock is still released by its
                    // using block.
                    return;
                }
                catch (Teigha.Runtime.Exception ex)
                {
                    // Only Teigha runtime exceptions are reported to the user. Any other exception
                    // type propagates to the caller.
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Wraps a single id in a collection and delegates to RemoveEntities. A null id is ignored
        /// without opening a transaction.
        /// </summary>
        public static void RemoveEntity(ObjectId entityId)
        {
            if (entityId != ObjectId.Null)
            {
                ObjectIdCollection idCl = new ObjectIdCollection();
                idCl.Add(entityId);
                RemoveEntities(idCl);
            }
        }

        /// <summary>
        /// Verify if entity is erased
        /// </summary>
        /// <param name="objId"></param>
        /// <returns></returns>
        public static bool? EntityIsErased(ObjectId objId)
        {
            // Get the current document and start a transaction.
            Document? doc = GetCurrentDoc();
            // Returns true or false from the entity's IsErased flag. It returns null when there is
            // no document, the id is null, the object is not an Entity, or any exception occurs.
            // No lock is taken because nothing is written, and the transaction is never committed.
            if (doc == null) { return null; }

            if (objId == ObjectId.Null) { return null; }

            Database? db = doc.Database;
            
            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // Get the entity object; an erased one is opened too, so it can be told apart
                    Entity? ent = tr.GetObject(objId, OpenMode.ForRead, true) as Entity;

                    // Return if entity exist
                    if (ent != null)
                    {
                        // This return leaves through the using block, so the read-only transaction
                        // is disposed without a commit.
                        return ent.IsErased;
                    }
                }
            }
            catch (System.Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Delete entities from autocad
        /// </summary>
        /// <param name="entityIds"></param>
        public static void RemoveEntities(ObjectIdCollection entityIds)
        {
            // Get the current document
            Document? doc = GetCurrentDoc();
            // Erases every not-yet-erased entity in entityIds under one lock and one transaction.
            // A Teigha exception before Commit aborts the whole batch, so no entity in it is
            // erased.
            if (doc == null) { return; }

            Database db = doc.Database;

            try
            {
                using (DocumentLock docLk = doc.LockDocument())
                {
                    using (Transaction t = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId entIt in entityIds)
                        {
                            // Open item in write mode
                            Entity? tmpEnt = t.GetObject(entIt, OpenMode.ForWrite) as Entity;

                            // Verify object exists
                            if (tmpEnt == null) { continue; }

                            // Verify object is not erased
                            if (!tmpEnt.IsErased)
                            {
                                // Erase(true) marks the entity as erased inside this transaction.
                                // The erase only takes effect when Commit runs below.
                                tmpEnt.Erase(true);
                            }
                        }

                        // Commit the changes and dispose of the transaction
                        t.Commit();
                    }
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", 
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Lineweight

        /// <summary>
        /// Active lineweight visible as lineweight
        /// </summary>
        /// <param name="visible"></param>
        public static void SetLineWeightVisible(bool visible)
        {
            //set lineweight visible in current document
            // Get the current document
            Document? doc = GetCurrentDoc();
            // Sets the database's LineWeightDisplay flag directly, with no lock or transaction,
            // and does nothing if no document is active.
            if (doc == null) { return; }

            Database db = doc.Database;
            db.LineWeightDisplay = visible;
        }

        #endregion

        #region Create Entity


        /// <summary>
        /// Add line to current space
        /// </summary>
        /// <param name="StartPoint"></param>
        /// <param name="EndPoint"></param>
        /// <param name="InModelSpace"></param>
        /// <param name="LayerName"></param>
        /// <param name="EntityColor"></param>
        /// <param name="EntityLType"></param>
        /// <param name="LineWeight"></param>
        /// <returns></returns>
        public static ObjectId AddLine(Point3d StartPoint, Point3d EndPoint, bool InModelSpace = true,
                                       string? LayerName = null, Color? EntityColor = null, 
                                       string? EntityLType = null, LineWeight LineWeight = LineWeight.LineWeight000)
        {
            // start/end points are the same, do nothing
            if (StartPoint.IsEqualTo(EndPoint, new Tolerance(1.0e-5, 1.0e-5)))
            {
                // Rejects zero-length lines. Both tolerances are 1e-5, so a start of (0,0,0) and
                // an end of (0.000001,0,0) count as equal and give ObjectId.Null.
                return ObjectId.Null;
            }

            // Get the current document and database, and start a transaction
            Document? doc = GetCurrentDoc();
            if (doc == null) { return ObjectId.Null; }

            Database db = doc.Database;
            ObjectId objId = ObjectId.Null;

            try
            {
                // The document is locked before the transaction starts and is released after it is
                // disposed. The return of objId happens inside both blocks, after Commit.
                using (Bricscad.ApplicationServices.DocumentLock docLk = doc.LockDocument())
                {
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        // Open the Block table record for read
                        BlockTable? bt = tr.GetObject(db.BlockTableId,
                                                                  OpenMode.ForRead) as BlockTable;
                        // Select modelspace or paperspace
                        BlockTableRecord? btr = InModelSpace
                            ? tr.GetObject(bt[BlockTableRecord.ModelSpace],
                                                       OpenMode.ForWrite) as BlockTableRecord
                            : tr.GetObject(bt[BlockTableRecord.PaperSpace],
                                                       OpenMode.ForWrite) as BlockTableRecord;

                        // SetDatabaseDefaults runs first, so the properties set after it override
                        // the database's current layer, color and linetype.
                        using (Line acLine = new Line(StartPoint, EndPoint))
                        {
                            acLine.SetDatabaseDefaults();

                            // Set Layer ByLayer, ByBlock or specific
                            if (!string.IsNullOrEmpty(LayerName))
                            {
                                // A layer name is applied only if ExistLayer returns a non-null
                                // id. For an unknown name, the line keeps the layer it got from
                                // SetDatabaseDefaults instead of failing.
                                if (ExistLayer(LayerName) != ObjectId.Null)
                                {
                                    acLine.Layer = LayerName;
                                }
                            }

                            // Color ByLayer, ByBlock or specific
                            if (EntityColor != null)
                            {
                                acLine.Color = EntityColor;
                            }

                            // LineType ByLayer, ByBlock or specific
                            if (EntityLType != null)
                            {
                                // The linetype is checked only against null, unlike the layer, so
                                // an empty string is still assigned.
                                acLine.Linetype = EntityLType;
                            }

                            // Line Weight ByBlock, ByLayer or specific
                            acLine.LineWeight = LineWeight;

                            // AppendEntity gives the line its ObjectId, so the id is read right
                            // after it. AddNewlyCreatedDBObject then makes the transaction own the
                            // new object.
                            btr.AppendEntity(acLine);
                            objId = acLine.ObjectId;
                            tr.AddNewlyCreatedDBObject(acLine, true);
                        }

                        tr.Commit();
                    }

                    return objId;
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // When a Teigha exception is caught, the using blocks have already disposed the
                // uncommitted transaction, so no line is added.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", 
                                                     System.Windows.Forms.MessageBoxButtons.OK, 
                                                     System.Windows.Forms.MessageBoxIcon.Error);

                return ObjectId.Null;
            }
        }

        #endregion

        #region Labels

        /// <summary>
        /// Calcule the point for insert the label into polyline
        /// </summary>
        /// <param name="plineId"></param>
        /// <returns></returns>
        public static Point3d? GetLabelPoint(ObjectId plineId)
        {
            // Finds a label point for a polyline. It starts from the point MidPoint derives from
            // the polyline's bounding-box corners, and casts a unit-length probe from there toward
            // the edge whose line passes closest. It returns the first point where the probe meets
            // the polyline, or the start point itself if there is none.
            Document? doc = GetCurrentDoc();
            if (doc == null) {return null;}

            Database db = doc.Database;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Polyline? pl = tr.GetObject(plineId, OpenMode.ForRead) as Polyline;
                    if (pl is null) { return null; }

                    // The bounding-box corners are taken in 3D, and the result is projected onto
                    // the default Plane to get a 2D start point. A polyline without Bounds throws
                    // here, and the catch below turns that into a message box and a null result.
                    Point2d centroid = MidPoint(pl.Bounds.Value.MinPoint, pl.Bounds.Value.MaxPoint).Convert2d(new Plane());
                    Vector2d[] normals = new Vector2d[pl.NumberOfVertices];
                    // normals[i] belongs to the edge from vertex i to vertex i+1. The last index
                    // wraps to vertex 0, so the polyline is treated as closed even if it is not.
                    for (int i = 0; i < pl.NumberOfVertices; i++)
                    {
                        if (i < pl.NumberOfVertices - 1)
                        {
                            Vector2d e = pl.GetPoint2dAt(i) - pl.GetPoint2dAt(i + 1);
                            // Each edge vector is rotated a quarter turn and normalised, which
                            // gives a unit normal to the edge. For a square
                            // (0,0),(10,0),(10,10),(0,10), edge 0 gives e=(-10,0), which rotates
                            // to (0,-10) and normalises to (0,-1).
                            Vector2d p = e.RotateBy(Math.PI / 2.0);
                            normals[i] = p.GetNormal();
                        }
                        else
                        {
                            Vector2d e = pl.GetPoint2dAt(i) - pl.GetPoint2dAt(0);
                            Vector2d p = e.RotateBy(Math.PI / 2.0);
                            normals[i] = p.GetNormal();
                        }
                    }

                    Vector2d Mn = new Vector2d();
                    double cutoffDist = double.MaxValue;

                    for (int i = 0; i < pl.NumberOfVertices; i++)
                    {
                        Vector2d L = (pl.GetPoint2dAt(i) - centroid);

                        // |L·normals[i]| is the perpendicular distance from the start point to the
                        // infinite line through edge i. In the square, L=(-5,-5) from centroid
                        // (5,5), and dotting it with (0,-1) gives 5.
                        double dn = Math.Abs(L.DotProduct(normals[i]));
                        // The comparison is strict, so on ties the first edge wins. In the square
                        // all four distances are 5, so Mn stays (0,-1).
                        if (dn < cutoffDist)
                        {
                            cutoffDist = dn;
                            Mn = normals[i];
                        }
                    }

                    Point2d c1 = centroid;
                    // c2 is exactly one unit from c1 along Mn, because Mn is a unit normal. The
                    // probe is therefore a segment one drawing unit long, not a ray.
                    Point2d c2 = (c1 + Mn);

                    Point3dCollection intersections = new Point3dCollection();
                    using (Line probe = new Line(ToPoint3D(c1), ToPoint3D(c2)))
                        pl.IntersectWith(probe, Intersect.OnBothOperands,
                                        intersections, IntPtr.Zero, IntPtr.Zero);

                    if (intersections.Count > 0)
                    {
                        return intersections[0];
                    }
                    else
                    {
                        // With no intersection the start point is returned at Z=0. For the square
                        // this is (5,5,0).
                        return ToPoint3D(centroid);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);

                return null;
            }
        }

        /// <summary>
        /// Convert a Point2d to Point3d
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static Point3d ToPoint3D(Point2d point)
        {
            // Drops into the XY plane with Z fixed at 0.
            return new Point3d(point.X, point.Y, 0);
        }

        /// <summary>
        /// Create autocad entities from list of vertex
        /// </summary>
        /// <param name="lstVertex"></param>
        /// <returns></returns>
        public static List<AcEntity> CalculeEdges (List <Point3d> lstVertex)
        {
            // Builds a closed ring of "LINE" records from consecutive vertices. No database is
            // touched, and fewer than two vertices return null rather than an empty list.
            List<AcEntity>? listOfEntities = new List<AcEntity>();

            if (lstVertex.Count < 2)
            {
                return null;
            }

            AcEntity entity;

            // For n vertices this loop creates n-1 segments, each from vertex i to vertex i+1.
            for (int i = 0 ; i <= lstVertex.Count - 2 ; i++)
	        {
                entity = new AcEntity();
                entity.EntityName = "LINE";
                entity.StartPoint = lstVertex[i];
                entity.EndPoint = lstVertex[i + 1];

                listOfEntities.Add(entity);
	        }

            AcEntity lastEntity = listOfEntities.Last();
            AcEntity firstEntity = listOfEntities.First();

            //if is not closed
            if (!lastEntity.EndPoint.Equals(firstEntity.StartPoint))
            {
                entity = new AcEntity();
                entity.EntityName = "LINE";
                entity.StartPoint = lastEntity.EndPoint;
                entity.EndPoint = firstEntity.StartPoint;
                listOfEntities.Add(entity);
            }

            return listOfEntities;
        }


        /// <summary>
        /// Add polyline to current space
        /// </summary>
        /// <param name="vertexList"></param>
        /// <param name="bulges"></param>
        /// <param name="closed"></param>
        /// <param name="InModelSpace"></param>
        /// <param name="LayerName"></param>
        /// <param name="EntityColor"></param>
        /// <param name="EntityLType"></param>
        /// <param name="LineWeight"></param>
        /// <returns></returns>
        public static ObjectId AddPolyline(Point3dCollection vertexList,
                                            List<double> bulges, bool closed,
                                            bool InModelSpace = true, string? LayerName = null,
                                            Color? EntityColor = null, string? EntityLType = null, 
                                            LineWeight LineWeight = LineWeight.LineWeight000)
        {
            // Check for the number of vertices
            if (vertexList.Count < 2)
            {
                // At least two vertices are required. Every vertex also needs a bulge at the same
                // index, so bulges must have at least vertexList.Count entries or indexing it
                // throws.
                return ObjectId.Null;
            }

            // Get the current document and database, and start a transaction
            Document? doc = GetCurrentDoc();
            if (doc == null) { return ObjectId.Null; }

            Database db = doc.Database;

            try
            {
                using (Bricscad.ApplicationServices.DocumentLock docLk = doc.LockDocument())
                {
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        // Open the Block table record for read
                        BlockTable? bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                        // Select modelspace or paperspace
                        BlockTableRecord? btr = InModelSpace
                            ? tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord
                            : tr.GetObject(bt[BlockTableRecord.PaperSpace], OpenMode.ForWrite) as BlockTableRecord;

                        Polyline? pline = new Polyline();
                        pline.SetDatabaseDefaults();

                        int i = 0;
                        foreach (Point3d pt in vertexList)
                        {
                            Plane plane = new Plane(Point3d.Origin, Vector3d.ZAxis);
                            pline.AddVertexAt(i, pt.Convert2d(plane), bulges[i], 0, 0);
                            i += 1;
                        }

                        // Set Layer ByLayer, ByBlock or specific
                        if (!string.IsNullOrEmpty(LayerName))
                        {
                            if (ExistLayer(LayerName) != ObjectId.Null)
                            {
                                pline.Layer = LayerName;
                            }
                        }

                        // Color ByLayer, ByBlock or specific
                        if (EntityColor != null)
                        {
                            pline.Color = EntityColor;
                        }

                        // LineType ByLayer, ByBlock or specific
                        if (EntityLType != null)
                        {
                            pline.Linetype = EntityLType;
                        }

                        // Line Weight ByBlock, ByLayer or specific
                        pline.LineWeight = LineWeight;

                        // Closed is set after all vertices exist. When true, the bulge of the last
                        // vertex shapes the closing segment back to vertex 0.
                        pline.Closed = closed;
                        btr.AppendEntity(pline);
                        ObjectId objId = pline.ObjectId;
                        tr.AddNewlyCreatedDBObject(pline, true);
                        // Commit runs before the id is returned. If anything throws earlier, the
                        // polyline never reaches the drawing.
                        tr.Commit();

                        return objId;
                    }
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error);
                
                return ObjectId.Null;
            }
        }

        /// <summary>
        /// Add polyline to current space
        /// </summary>
        /// <param name="vertexList"></param>
        /// <param name="bulges"></param>
        /// <param name="closed"></param>
        /// <param name="InModelSpace"></param>
        /// <param name="LayerName"></param>
        /// <param name="EntityColor"></param>
        /// <param name="EntityLType"></param>
        /// <param name="LineWeight"></param>
        /// <returns></returns>
        public static ObjectId AddPolyline(Point2dCollection vertexList,
                                            List<double> bulges, bool closed,
                                            bool InModelSpace = true, string? LayerName = null,
                                            Color? EntityColor = null, string? EntityLType = null, 
                                            LineWeight LineWeight = LineWeight.LineWeight000)
        {
            // Check for the number of vertices
            if (vertexList.Count < 2)
            {
                // Same contract as the 3D overload: at least two vertices, and a bulge for each
                // one.
                return ObjectId.Null;
            }

            // Get the current document and database, and start a transaction
            Document? doc = GetCurrentDoc();
            if (doc == null) { return ObjectId.Null; }

            Database db = doc.Database;

            try
            {
                using (Bricscad.ApplicationServices.DocumentLock docLk = doc.LockDocument())
                {
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        // Open the Block table record for read
                        BlockTable? bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                        // Select modelspace or paperspace
                        BlockTableRecord? btr = InModelSpace
                            ? tr.GetObject(bt[BlockTableRecord.ModelSpace],
                                                      OpenMode.ForWrite) as BlockTableRecord
                            : tr.GetObject(bt[BlockTableRecord.PaperSpace],
                                                      OpenMode.ForWrite) as BlockTableRecord;

                        // The current space is opened only as a check, and null is returned if it
                        // is not a BlockTableRecord. The polyline itself is appended to the model
                        // or paper space record chosen by InModelSpace.
                        BlockTableRecord curSpace = tr.GetObject(db.CurrentSpaceId,
                                                                OpenMode.ForWrite) as BlockTableRecord;

                        if (curSpace == null)
                        {
                            // This return comes before anything is appended. The transaction is
                            // disposed without a commit and the drawing is unchanged.
                            return ObjectId.Null;
                        }

                        Polyline? pline = new Polyline();
                        pline.SetDatabaseDefaults();

                        int i = 0;
                        foreach (Point2d pt in vertexList)
                        {
                            // Points are used as given, with no projection. Vertex i gets
                            // bulges[i] and zero widths.
                            pline.AddVertexAt(i, pt, bulges[i], 0, 0);
                            i += 1;
                        }

                        // Set Layer ByLayer, ByBlock or specific
                        if (!string.IsNullOrEmpty(LayerName))
                        {
                            if (ExistLayer(LayerName) != ObjectId.Null)
                            {
                                pline.Layer = LayerName;
                            }
                        }

                        // Color ByLayer, ByBlock or specific
                        if (EntityColor != null)
                        {
                            pline.Color = EntityColor;
                        }

                        // LineType ByLayer, ByBlock or specific
                        if (EntityLType != null)
                        {
                            pline.Linetype = EntityLType;
                        }

                        // Line Weight ByBlock, ByLayer or specific
                        pline.LineWeight = LineWeight;

                        pline.Closed = closed;
                        btr.AppendEntity(pline);
                        ObjectId objId = pline.ObjectId;
                        tr.AddNewlyCreatedDBObject(pline, true);
                        tr.Commit();

                        return objId;
                    }
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", 
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error);

                return ObjectId.Null;
            }
        }

        /// <summary>
        /// Add Circle to current space
        /// </summary>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="InModelSpace"></param>
        /// <param name="LayerName"></param>
        /// <param name="EntityColor"></param>
        /// <param name="EntityLType"></param>
        /// <param name="LineWeight"></param>
        /// <returns></returns>
        public static ObjectId AddCircle(Point3d center, double radius, bool InModelSpace = true,
                                        string? LayerName = null, Color? EntityColor = null,
                                        string? EntityLType = null, LineWeight LineWeight = LineWeight.LineWeight000)
        { 
            // A zero or negative radius is rejected before any document access, giving
            // ObjectId.Null.
            if (radius <= 0)
            {
                return ObjectId.Null;
            }

            // Get the current document and database, and start a transaction
            Document? doc = GetCurrentDoc();
            if (doc == null) { return ObjectId.Null;}

            Database db = doc.Database;

            try
            {
                using (Bricscad.ApplicationServices.DocumentLock docLk = doc.LockDocument())
                {
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        // Open the Block table record for read
                        BlockTable? bt = tr.GetObject(db.BlockTableId, 
                                                                OpenMode.ForRead) as BlockTable;

                        // Open the Block table record Model space for write
                        BlockTableRecord? btr = InModelSpace 
                                                    ?  tr.GetObject(bt[BlockTableRecord.ModelSpace], 
                                                                    OpenMode.ForWrite) as BlockTableRecord
                                                    :  tr.GetObject(bt[BlockTableRecord.PaperSpace], 
                                                                    OpenMode.ForWrite) as BlockTableRecord;


                        Circle? acCirc = new Circle();
                        acCirc.SetDatabaseDefaults();
                        // Center and Radius are set after SetDatabaseDefaults. Layer, color,
                        // linetype and lineweight then follow the same rules as in AddLine.
                        acCirc.Center = center;
                        acCirc.Radius = radius;

                        // Set Layer ByLayer, ByBlock or specific
                        if (!string.IsNullOrEmpty(LayerName))
                        {
                            if (ExistLayer(LayerName) != ObjectId.Null)
                            {
                                acCirc.Layer = LayerName;
                            }
                        }

                        // Color ByLayer, ByBlock or specific
                        if (EntityColor != null)
                        {
                            acCirc.Color = EntityColor;
                        }

                        // LineType ByLayer, ByBlock or specific
                        if (EntityLType != null)
                        {
                            acCirc.Linetype = EntityLType;
                        }

                        // Line Weight ByBlock, ByLayer or specific
                        acCirc.LineWeight = LineWeight;

                        // The id is taken after AppendEntity, which assigns it, and it is returned
                        // only after the commit.
                        btr.AppendEntity(acCirc);
                        ObjectId objId = acCirc.ObjectId;
                        tr.AddNewlyCreatedDBObject(acCirc, true);
                        tr.Commit();

                        return objId;
                    }
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error);

                return ObjectId.Null;
            }
        }

        /// <summary>
        /// Add arc to current space
        /// </summary>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="StartAngle"></param>
        /// <param name="EndAngle"></param>
        /// <param name="InModelSpace"></param>
        /// <param name="LayerName"></param>
        /// <param name="EntityColor"></param>
        /// <param name="EntityLType"></param>
        /// <param name="LineWeight"></param>
        /// <returns></returns>
        public static ObjectId AddArc(Point3d center, double radius, double StartAngle,
                                      double EndAngle, bool InModelSpace = true,
                                      string? LayerName = null, Color? EntityColor = null,
                                      string? EntityLType = null, LineWeight LineWeight = LineWeight.LineWeight000)
        {
            // Rejects a zero or negative radius, and below that, start and end angles that are
            // exactly equal. Near-equal angles still pass.
            if (radius <= 0)
            {
                return ObjectId.Null;
            }

            if (StartAngle == EndAngle)
            {
                return ObjectId.Null;
            }

            // Get the current document and database, and start a transaction
            Document? doc = GetCurrentDoc();
            if (doc == null) { return ObjectId.Null; }

            Database db = doc.Database;

            try
            {
                using (Bricscad.ApplicationServices.DocumentLock docLk = doc.LockDocument())
                {
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        // Open the Block table record for read
                        BlockTable? bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                        // Open the Block table record Model space for write
                        BlockTableRecord? btr = InModelSpace
                            ? tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord
                            : tr.GetObject(bt[BlockTableRecord.PaperSpace], OpenMode.ForWrite) as BlockTableRecord;

                        Arc? arc = new Arc();
                        arc.SetDatabaseDefaults();
                        arc.Center = center;
                        arc.Radius = radius;
                        // Angles are in radians, and the arc runs counterclockwise from StartAngle
                        // to EndAngle. So 0 and Math.PI/2 give a quarter arc from the +X to the +Y
                        // direction around the center.
                        arc.StartAngle = StartAngle;
                        arc.EndAngle = EndAngle;

                        // Set Layer ByLayer, ByBlock or specific
                        if (!string.IsNullOrEmpty(LayerName))
                        {
                            if (ExistLayer(LayerName) != ObjectId.Null)
                            {
                                arc.Layer = LayerName;
                            }
                        }

                        // Color ByLayer, ByBlock or specific
                        if (EntityColor != null)
                        {
                            arc.Color = EntityColor;
                        }

                        // LineType ByLayer, ByBlock or specific
                        if (EntityLType != null)
                        {
                            arc.Linetype = EntityLType;
                        }

                        // Line Weight ByBlock, ByLayer or specific
                        arc.LineWeight = LineWeight;

                        // The arc goes into the space chosen by InModelSpace. Its id is read after
                        // the append and returned after the commit.
                        btr.AppendEntity(arc);
                        ObjectId objId = arc.ObjectId;
                        tr.AddNewlyCreatedDBObject(arc, true);
                        tr.Commit();

                        return objId;
                    }
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // A Teigha exception here leaves the transaction uncommitted, so no arc is added,
                // and the caller gets ObjectId.Null.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error);

                return ObjectId.Null;
            }
        }

        #endregion
    }
}
