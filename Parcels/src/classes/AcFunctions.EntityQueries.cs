/*
 * Reads entities of the active BricsCAD drawing by ObjectId, answers containment questions about
 * them, and copies their data into AcEntity records. Each method that reads the drawing first gets
 * the current document and opens objects for read in a short transaction disposed by its using
 * block; nothing is written. The containment checks reduce a text, block reference or second
 * polyline to one or more points and pass them to IsPointInside, which builds a temporary MPolygon
 * from the boundary polyline and asks it whether each point lies inside. GetEntityFromObjectId
 * picks one branch by runtime type, fills the matching AcEntity fields, scales length and area by
 * the open project's ScaleFactor, and reads the app's XData for an id and a label. Teigha runtime
 * exceptions are shown in an error message box and turned into the same false or null result that
 * a missing document gives.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Bricscad.ApplicationServices;
using Bricscad.EditorInput;

using Teigha;
using Teigha.DatabaseServices;
using Teigha.Runtime;
using Teigha.Geometry;
using Teigha.GraphicsInterface;

using Point2d = Teigha.Geometry.Point2d;
using Point3d = Teigha.Geometry.Point3d;
using Vector3d = Teigha.Geometry.Vector3d;
using Polyline = Teigha.DatabaseServices.Polyline;

using System.Windows.Forms;
using System.Drawing;


namespace Parcels.classes
{
    public static partial class AcFunctions
    {
        //checks if the polyline is closed
        public static Boolean PlineIsClosed(ObjectId plineId)
        {

            // With no current document the result is false, the same answer as for an open
            // polyline or a non-polyline entity, so a caller cannot tell these cases apart.
            Document doc = GetCurrentDoc();
            if (doc == null)
                return false;

            Database acCurDb = doc.Database;

            try
            {
                // Start the transaction
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // Passing false for openErased means an erased object is not opened. Any
                    // entity that is not a Polyline becomes null through the cast and so reports
                    // false.
                    Entity plobj = acTrans.GetObject(plineId, OpenMode.ForRead, false) as Entity;
                    Polyline pline = plobj as Polyline;
                    if (pline != null)
                    {
                        // The value is returned from inside the using block, so the read-only
                        // transaction is disposed before the caller receives it; no commit is
                        // needed because nothing was changed.
                        return pline.Closed;
                    }
                    else { return false; }

                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // Only Teigha runtime exceptions are caught here; the message is shown to the user
                // and the method answers false.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Check if a polygon is inside polyline
        /// </summary>
        /// <param name="PlineId"></param>
        /// <param name="PolygonPoints"></param>
        /// <param name="ExcludeBoundary"></param>
        /// <returns></returns>
        public static bool IsPolygonInside(ObjectId PlineId, Point3dCollection PolygonPoints, bool ExcludeBoundary = false)
        {
            // Every point must pass on its own, and the loop stops at the first point found
            // outside. Each IsPointInside call opens its own transaction and builds its own
            // MPolygon, so the cost grows with the number of points. An empty collection never
            // enters the loop and so gives true. Only the points themselves are tested, not the
            // edges that join them.
            foreach (Point3d pt in PolygonPoints)
            {
                if (!IsPointInside(PlineId, pt, ExcludeBoundary))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Check if a point is inside polyline
        /// </summary>
        /// <param name="PlineId"></param>
        /// <param name="point"></param>
        /// <param name="ExcludeBoundary"></param>
        /// <returns></returns>
        public static Boolean IsPointInside(ObjectId PlineId, Point3d point, Boolean ExcludeBoundary = false)
        {
            Document doc;      
            Boolean isInside;

            // Without an active document no polyline can be read, so the point is treated as
            // outside.
            doc = GetCurrentDoc();
            if (doc == null)
                return false;

            Database acCurDb = doc.Database;

            try
            {
                //Start a transaction
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // The fourth argument opens the polyline even when its layer is locked. Any
                    // entity that is not a Polyline yields null and the answer is false.
                    Polyline pline = acTrans.GetObject(PlineId, OpenMode.ForRead, false, true) as Polyline;
                    if (pline is null)
                    {
                        return false;
                    }

                    // When the boundary is excluded, each segment is checked before the area test,
                    // and a point that PointInLine reports on any segment makes the result false.
                    // For a closed polyline with 4 vertices the segments are 0-1, 1-2, 2-3 and the
                    // closing 3-0. Only the two vertex points are passed, so any bulge on the
                    // segment is not given to PointInLine.
                    if (ExcludeBoundary)
                    {
                        //Get a number of vertex
                        for (int i = 0; i < pline.NumberOfVertices; i++)
                        {
                            // For every vertex but the last, the segment runs to the next vertex.
                            if (i < pline.NumberOfVertices - 1)
                            {
                                if (PointInLine(point, pline.GetPoint3dAt(i), pline.GetPoint3dAt(i + 1)))
                                { return false; }
                            }
                            else
                            {
                                // The last vertex has a segment back to vertex 0 only when the
                                // polyline is closed; an open polyline ends here with no extra
                                // check.
                                if (pline.Closed)
                                {
                                    if (PointInLine(point, pline.GetPoint3dAt(i), pline.GetPoint3dAt(0)))
                                    { return false; }
                                }

                            }

                        }
                    }

                    //Set the global tolerance for the subsequent MPolygon method.
                    double tolerance = Tolerance.Global.EqualPoint;

                    // The MPolygon is a temporary object that is never added to the database; the
                    // using block disposes it after the single test.
                    using (MPolygon mPolygon = new MPolygon())
                    {
                        // The polyline becomes the only loop of the MPolygon, built with the same
                        // global point tolerance that the inside test uses below.
                        mPolygon.AppendLoopFromBoundary(pline, true, tolerance);

                        // IsPointInsideMPolygon returns the indices of the loops that contain the
                        // point. With one loop appended the count is 0 or 1, so a count of exactly
                        // 1 means inside.
                        isInside = mPolygon.IsPointInsideMPolygon(point, tolerance).Count == 1;
                    }

                }

                // isInside is assigned only on the path through the MPolygon test, which is the
                // only way to reach this return.
                return isInside;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // A Teigha runtime failure while reading the polyline or building the MPolygon is
                // shown to the user and counted as outside.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        //Return true or false if a polyline in polyline
        public static Boolean PlineInPline(ObjectId PlineId1, ObjectId PlineId2)
        {
            Document doc;
            doc = GetCurrentDoc();
            // No document means no test can be made, and the answer is false.
            if (doc == null)
                return false;

            Database acCurDb = doc.Database;
            try
            {
                //Start a transaction
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // The first id is the container and must be a Polyline; otherwise the answer
                    // is false.
                    Polyline pline1 = acTrans.GetObject(PlineId1, OpenMode.ForRead, false, true) as Polyline;
                    if (pline1 is null)
                        return false;

                    // The second id is the polyline being tested; it is opened here only to read
                    // its vertices.
                    Polyline pline2 = acTrans.GetObject(PlineId2, OpenMode.ForRead, false, true) as Polyline;
                    if (pline2 is null)
                        return false;

                    //Get a number of vertex
                    int nOfPln2Vertex = pline2.NumberOfVertices;

                    // Only the vertices of the second polyline are tested against the first, with
                    // the boundary counted as inside. A square whose four corners all lie inside
                    // the first polyline returns true, and a polyline with no vertices also
                    // returns true because the loop never runs.
                    for (int i = 0; i < nOfPln2Vertex; i++)
                    {
                        // IsPointInside reopens the first polyline in its own transaction for
                        // every vertex while this transaction is still open.
                        if (!IsPointInside(PlineId1, pline2.GetPoint3dAt(i), false))
                        {
                            return false;
                        }
                    }
                }
                // Reached only when every vertex passed the test.
                return true;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // A Teigha runtime failure is shown to the user and counted as not contained.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        //Return true or false if a block refrence in polyline
        public static Boolean BlockRefInPline(ObjectId PlineId, ObjectId BlockRefId)
        {
            Document doc;
            doc = GetCurrentDoc();
            // No document, no test: the result is false.
            if (doc == null)
                return false;

            Database acCurDb = doc.Database;

            try
            {
                //Start a transaction
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // The polyline is opened here only to confirm that the id is a Polyline;
                    // IsPointInside opens it again for the actual test.
                    Polyline pline = acTrans.GetObject(PlineId, OpenMode.ForRead, false, true) as Polyline;
                    if (pline is null){ return false;}

                    // An id that is not a block reference gives false instead of raising an error.
                    BlockReference blockref = acTrans.GetObject(BlockRefId, OpenMode.ForRead, false, true) as BlockReference;
                    if (blockref is null) { return false; }

                    // Only the insertion point decides the answer, so a block whose geometry
                    // reaches past the boundary still counts as inside when its insertion point
                    // does, with the boundary itself counted as inside.
                    return IsPointInside(PlineId, blockref.Position, false);

                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // A Teigha runtime failure is shown to the user and treated as not inside.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        //Return true or false if a mtext in polyline
        public static Boolean MTextInPline(ObjectId PlineId, ObjectId MTextId)
        {

            Document doc;
            doc = GetCurrentDoc();
            // No document, no test: the result is false.
            if (doc == null)
                return false;

            Database acCurDb = doc.Database;

            try
            {
                //Start a transaction
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // The polyline is checked for its type here; IsPointInside reads it again in
                    // its own transaction.
                    Polyline pline = acTrans.GetObject(PlineId, OpenMode.ForRead, false, true) as Polyline;
                    if (pline is null) { return false; }

                    // An id that is not multiline text gives false.
                    MText mtext = acTrans.GetObject(MTextId, OpenMode.ForRead, false, true) as MText;
                    if (mtext is null) { return false; }

                    //Get the boundries of the text
                    Extents3d textextents = mtext.GeometricExtents;
                    //Get the 2d bounding box of the text block
                    Point3d p1 = textextents.MinPoint;
                    // GeometricExtents is an axis-aligned box around the text, so a box from
                    // (0,0,0) to (4,2,0) gives a test point of (2,1,0).
                    Point3d p2 = textextents.MaxPoint;
                    //Get the middle point of the block
                    Point3d midpt = MidPoint(p1, p2);

                    // Only the box centre is tested, with the boundary counted as inside, so text
                    // that spills past the polyline still counts when its centre lies inside.
                    return IsPointInside(PlineId, midpt, false);
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // A Teigha runtime failure, including one raised while reading the extents, is
                // shown and treated as not inside.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        //Return true or false if a text in polyline
        public static Boolean TextInPline(ObjectId PlineId, ObjectId TextId)
        {
            Document doc;
            doc = GetCurrentDoc();
            // No document, no test: the result is false.
            if (doc == null)
                return false;

            Database acCurDb = doc.Database;

            try
            {
                //Start a transaction 
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // The polyline is checked for its type here; IsPointInside reads it again in
                    // its own transaction.
                    Polyline pline = acTrans.GetObject(PlineId, OpenMode.ForRead, false, true) as Polyline;
                    if (pline is null) { return false; }

                    // Only single-line text is accepted here; multiline text has its own method
                    // above.
                    DBText dbtext = acTrans.GetObject(TextId, OpenMode.ForRead, false, true) as DBText;
                    if (dbtext is null) { return false; }

                    //Get the boundries of the text
                    Extents3d textextents = dbtext.GeometricExtents;
                    //Get the 2d bounding box of the text block
                    Point3d p1 = textextents.MinPoint;
                    // The same extents-centre rule as for multiline text: a box from (0,0,0) to
                    // (4,2,0) gives (2,1,0).
                    Point3d p2 = textextents.MaxPoint;
                    //Get the middle point of the block
                    Point3d midpt = MidPoint(p1, p2);

                    // The boundary counts as inside, so a centre lying exactly on the polyline
                    // passes.
                    return IsPointInside(PlineId, midpt, false);
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // A Teigha runtime failure is shown to the user and treated as not inside.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        //Return a polyline vertex and bulges
        public static bool GetVertexFromPolyline(ObjectId objId, out List<Point3d> plVertex, out List<double> bulges)
        {
            // Both out parameters are assigned before any return, so the caller always receives
            // two lists, which are empty on the early false returns.
            bulges = new List<double>();
            List<Point3d> pltVertexs = new List<Point3d>();
            // plVertex and pltVertexs refer to the same list object, so the points added in the
            // loop below reach the caller through the out parameter.
            plVertex = pltVertexs;

            Document doc;
            doc = GetCurrentDoc();
            // No document means no vertices can be read; the result is false with both lists
            // empty.
            if (doc == null)
            {
                return false;
            }

            Database acCurDb = doc.Database;

            try
            {
                //Start a transaction
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // The fourth argument opens the entity even when its layer is locked.
                    Entity plobj = acTrans.GetObject(objId, OpenMode.ForRead, false, true) as Entity;
                    if (plobj is null)
                    {
                        return false;
                    }

                    // The type is compared exactly, so only a Teigha Polyline itself is accepted
                    // and any derived type returns false.
                    if (plobj.GetType() != typeof(Teigha.DatabaseServices.Polyline)) { return false; }

                    Polyline pline = plobj as Polyline;
                    if (pline is null)
                    {
                        return false;
                    }

                    // Get the vertexes coordinates
                    for (int i = 0; i < pline.NumberOfVertices; i++)
                    {
                        // Bulge i belongs to the segment that starts at vertex i, and both lists
                        // grow together so their indices stay aligned. A bulge of 0 is a straight
                        // segment and 1 is a half circle.
                        bulges.Add(pline.GetBulgeAt(i));
                        pltVertexs.Add(pline.GetPoint3dAt(i));
                    }
                }
                // True means the lists hold one entry per vertex, in vertex order.
                return true;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // If a failure happens partway through the loop, the lists keep the vertices
                // already read while the method returns false.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        //Handle to objectId
        public static ObjectId HandleToObjectId(string StrHandle)
        {
            Document doc;
            doc = GetCurrentDoc();
            // Without an active document the result is ObjectId.Null.
            if (doc == null)
            {
                return ObjectId.Null;
            }
            Database acCurDb = doc.Database;

            try
            {
                // hex string to long
                long IntValue = Convert.ToInt64(StrHandle, 16);
                // The handle is parsed as base-16 text, so "1A" becomes 26. Text that is not
                // hexadecimal makes Convert throw a FormatException, which is not a Teigha
                // exception and so is not caught by this method.
                Handle handle = new Handle(IntValue);
                // The first argument, false, asks for an existing object only and does not create
                // one; a Teigha runtime failure inside the lookup is caught below.
                return acCurDb.GetObjectId(false, handle, 0);
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // On a Teigha runtime failure the user sees the message and the caller receives
                // ObjectId.Null.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ObjectId.Null;
            }
        }

        //Return the entity
        public static AcEntity GetEntityFromObjectId(ObjectId objectId)
        {
         
            Document doc;

            doc = GetCurrentDoc();
            // Without an active document the result is null, the same as for an entity type this
            // method does not handle.
            if (doc == null)
            {
                return null;
            }

            Database acCurDb = doc.Database;

            try
            { 
                // The record is created before the type is known and is returned only from a
                // branch that matches.
                AcEntity acEntity = new AcEntity();

                // Start a transaction
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {

                    // The three-argument overload is used here, so the entity is opened for read
                    // without the locked-layer flag that the other methods pass.
                    Entity entity = acTrans.GetObject(objectId, OpenMode.ForRead, false) as Entity;
                    if (entity is null)
                    {
                        return null;
                    }
                    //Get the polyline


                    Teigha.DatabaseServices.Polyline pline = entity as Teigha.DatabaseServices.Polyline;
                    // Polylines are checked first. MidPoint is the point halfway along the path:
                    // for a length of 10 it lies 5 units from the first vertex, and for a closed
                    // polyline the closing segment is part of that length.
                    if (pline != null)
                    {
                        //Get a polyline lenght
                        double plLenght = pline.Length;
                        // Half of the length
                        double plMiddle = plLenght / 2.0;
                        // Get Mid Point
                        acEntity.MidPoint = pline.GetPointAtDist(plMiddle);

                        // A closed polyline is recorded as POLYGON with GeomType 4 and an open one
                        // as POLYLINE with GeomType 1.
                        if (pline.Closed)
                        {
                            acEntity.EntityName = "POLYGON";

                            //Get the label point
                            Nullable<Point3d> pointLabel = GetLabelPoint(entity.ObjectId);
                            // The label point is set only when GetLabelPoint returns a value;
                            // otherwise LabelPoint keeps whatever the new AcEntity started with.
                            if(pointLabel != null)
                            {
                                acEntity.LabelPoint = (Point3d)pointLabel;
                            }

                            acEntity.GeomType = 4;
                        }
                        else
                        {
                            acEntity.EntityName = "POLYLINE";
                            // An open polyline uses its path midpoint as its label point.
                            acEntity.LabelPoint = acEntity.MidPoint;
                            acEntity.GeomType = 1;
                        }

                        acEntity.ObjectId = objectId;
                        List<Point3d> pltVertexs = new List<Point3d>();
                        List<double> pltbulges = new List<double>();
                        
                        //get params
                        acEntity.PlineIsClosed = pline.Closed;

                        // When a project is open, length is multiplied by its ScaleFactor and
                        // area by its square; without one they stay in drawing units. With area
                        // 200 and ScaleFactor 2 the stored area is 800.
                        if(AppModule.CurrentPlgProject != null)
                        {
                            acEntity.Area = pline.Area * Math.Pow(AppModule.CurrentPlgProject.ScaleFactor, 2);
                            acEntity.Lenght = pline.Length * AppModule.CurrentPlgProject.ScaleFactor;
                        }
                        else
                        {
                            acEntity.Area = pline.Area;
                            acEntity.Lenght = pline.Length;
                        }
                        
                        acEntity.Layer = pline.Layer;
                        // TextString stays empty unless an XData LABEL entry is found below.
                        acEntity.TextString = "";
                        // XData values are read as "KEY=value" text: an entry starting "ID=" gives
                        // the id when its value is a whole number, and a LABEL entry gives all the
                        // text after its first '=', replacing the empty TextString set just above.
                        List<Teigha.DatabaseServices.TypedValue> typedvalues = GetXData(AppModule.AppName, objectId);
                        // A null XData list skips the loop. The entries are read in order, so a
                        // later ID or LABEL entry overwrites an earlier one. The ID test comes
                        // first, so a value that starts with "ID=" is never read as a label.
                        if (typedvalues != null)
                        {
                            foreach (Teigha.DatabaseServices.TypedValue tv in typedvalues)
                            {
                                if (tv.Value.ToString().StartsWith("ID="))
                                {
                                    //Get Id from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' });
                                    // The value is split on every '=', so "ID=42" gives 42, while
                                    // "ID=abc" fails to parse and leaves DatabaseId unchanged.
                                    if (int.TryParse(a[1], out int xId)) acEntity.DatabaseId = xId;
                                }
                                else if (tv.Value.ToString().Contains("LABEL"))
                                {
                                    //Get label from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' }, 2);
                                    // The split is limited to two parts, so "LABEL=Lot=3" keeps
                                    // "Lot=3" whole.
                                    acEntity.TextString = a[1];
                                }
                            }
                        }

                        //Get Vertexes and bulges
                        if (GetVertexFromPolyline(objectId, out pltVertexs, out pltbulges))
                        {
                            // GetVertexFromPolyline reopens the polyline in its own transaction.
                            // If it fails, control falls through to the type checks below, none of
                            // which match a polyline, and the method ends by returning null.
                            acEntity.Vertex = pltVertexs;
                            acEntity.Bulges = pltbulges;
                            return acEntity;
                        }
                    }
                    //Text
                    Teigha.DatabaseServices.DBText dbText = entity as Teigha.DatabaseServices.DBText;
                    // Single-line text is recorded as TEXT with GeomType 7, with both the
                    // insertion point and the label point taken from its position.
                    if (dbText != null)
                    {
                        acEntity.EntityName = "TEXT";
                        acEntity.ObjectId = objectId;
                        acEntity.InsertionPoint = dbText.Position;
                        acEntity.TextString = dbText.TextString;
                        acEntity.Layer = dbText.Layer;
                        acEntity.LabelPoint = dbText.Position;
                        acEntity.GeomType = 7;
                        // The XData is parsed as in the polyline branch, so a LABEL entry replaces
                        // the text string read from the entity just above.
                        List<Teigha.DatabaseServices.TypedValue> typedvalues = GetXData(AppModule.AppName, objectId);
                        if (typedvalues != null)
                        {
                            foreach (Teigha.DatabaseServices.TypedValue tv in typedvalues)
                            {
                                if (tv.Value.ToString().StartsWith("ID="))
                                {
                                    //Get Id from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' });
                                    if (int.TryParse(a[1], out int xId)) acEntity.DatabaseId = xId;
                                }
                                else if (tv.Value.ToString().Contains("LABEL"))
                                {
                                    //Get label from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' }, 2);
                                    acEntity.TextString = a[1];
                                }
                            }
                        }
                        return acEntity;
                    }

                    //Mtext
                    Teigha.DatabaseServices.MText mText = entity as Teigha.DatabaseServices.MText;
                    // Multiline text is recorded as MTEXT with GeomType 8. It uses the Text
                    // property, the plain text without formatting codes, and its location as both
                    // insertion and label point.
                    if (mText != null)
                    {
                        acEntity.EntityName = "MTEXT";
                        acEntity.ObjectId = objectId;
                        acEntity.InsertionPoint = mText.Location;
                        acEntity.TextString = mText.Text;
                        acEntity.Layer = mText.Layer;
                        acEntity.LabelPoint = mText.Location;
                        acEntity.GeomType = 8;
                        // The XData is parsed as in the polyline branch, and a LABEL entry
                        // replaces the text string taken from the entity.
                        List<Teigha.DatabaseServices.TypedValue> typedvalues = GetXData(AppModule.AppName, objectId);
                        if (typedvalues != null)
                        {
                            foreach (Teigha.DatabaseServices.TypedValue tv in typedvalues)
                            {
                                if (tv.Value.ToString().StartsWith("ID="))
                                {
                                    //Get Id from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' });
                                    if (int.TryParse(a[1], out int xId)) acEntity.DatabaseId = xId;
                                }
                                else if (tv.Value.ToString().Contains("LABEL"))
                                {
                                    //Get label from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' }, 2);
                                    acEntity.TextString = a[1];
                                }
                            }
                        }
                        return acEntity;
                    }

                    //Region
                    Teigha.DatabaseServices.Region region = entity as Teigha.DatabaseServices.Region;
                    // A region is recorded as REGION with GeomType 10, and its area and perimeter
                    // are scaled by the same rule as a polyline's area and length.
                    if (region != null)
                    {
                        acEntity.EntityName = "REGION";
                        acEntity.ObjectId = objectId;

                        if (AppModule.CurrentPlgProject != null)
                        {
                            acEntity.Area = region.Area * Math.Pow(AppModule.CurrentPlgProject.ScaleFactor, 2);
                            acEntity.Lenght = region.Perimeter * AppModule.CurrentPlgProject.ScaleFactor;
                        }
                        else
                        {
                            acEntity.Area = region.Area;
                            acEntity.Lenght = region.Perimeter;
                        }

                        acEntity.Layer = region.Layer;
                        // The label point is the centre of the region's bounding box; the box is
                        // read through Bounds.Value.
                        acEntity.LabelPoint = MidPoint(region.Bounds.Value.MinPoint, region.Bounds.Value.MaxPoint);
                        acEntity.GeomType = 10;
                        acEntity.TextString = "";
                        // The XData is parsed as in the polyline branch; with no LABEL entry
                        // TextString stays empty.
                        List<Teigha.DatabaseServices.TypedValue> typedvalues = GetXData(AppModule.AppName, objectId);
                        if (typedvalues != null)
                        {
                            foreach (Teigha.DatabaseServices.TypedValue tv in typedvalues)
                            {
                                if (tv.Value.ToString().StartsWith("ID="))
                                {
                                    //Get Id from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' });
                                    if (int.TryParse(a[1], out int xId)) acEntity.DatabaseId = xId;
                                }
                                else if (tv.Value.ToString().Contains("LABEL"))
                                {
                                    //Get label from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' }, 2);
                                    acEntity.TextString = a[1];
                                }
                            }
                        }
                        return acEntity;
                    }
                    
                    //Line
                    Teigha.DatabaseServices.Line line = entity as Teigha.DatabaseServices.Line;
                    // A line is recorded as LINE with GeomType 2. Its two endpoints are appended
                    // to the record's Vertex list and each gets a bulge of 0, so the lists read
                    // like a straight two-vertex polyline.
                    if(line != null)
                    {
                        acEntity.EntityName = "LINE";
                        acEntity.ObjectId = objectId;
                        acEntity.StartPoint = line.StartPoint;
                        acEntity.EndPoint = line.EndPoint;

                        acEntity.Vertex.Add(line.StartPoint);
                        acEntity.Vertex.Add(line.EndPoint);

                        acEntity.Bulges.Add(0.0);
                        acEntity.Bulges.Add(0.0);

                        if (AppModule.CurrentPlgProject != null)
                        {
                            // Only the length is scaled for a line; no area is set in this branch.
                            acEntity.Lenght = line.Length * AppModule.CurrentPlgProject.ScaleFactor;
                        }
                        else
                        {
                            acEntity.Lenght = line.Length;
                        }

                        // Angle is the direction of the line in radians, measured in its plane.
                        acEntity.Angle = line.Angle;
                        acEntity.Layer = line.Layer;
                        acEntity.MidPoint = MidPoint(line.StartPoint, line.EndPoint);
                        // The label point is the midpoint of the two endpoints, the same as
                        // MidPoint.
                        acEntity.LabelPoint = MidPoint(line.StartPoint, line.EndPoint);
                        acEntity.GeomType = 2;
                        acEntity.TextString = "";
                        // The XData is parsed as in the polyline branch.
                        List<Teigha.DatabaseServices.TypedValue> typedvalues = GetXData(AppModule.AppName, objectId);
                        if (typedvalues != null)
                        {
                            foreach (Teigha.DatabaseServices.TypedValue tv in typedvalues)
                            {
                                if (tv.Value.ToString().StartsWith("ID="))
                                {
                                    //Get Id from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' });
                                    if (int.TryParse(a[1], out int xId)) acEntity.DatabaseId = xId;
                                }
                                else if (tv.Value.ToString().Contains("LABEL"))
                                {
                                    //Get label from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' }, 2);
                                    acEntity.TextString = a[1];
                                }
                            }
                        }
                        return acEntity;
                    }

                    //Circle
                    Teigha.DatabaseServices.Circle circle = entity as Teigha.DatabaseServices.Circle;
                    // A circle is recorded as CIRCLE with GeomType 5, and its area and
                    // circumference are scaled by the same rule as a polyline's area and length.
                    if (circle != null)
                    {
                        acEntity.EntityName = "CIRCLE";
                        acEntity.ObjectId = objectId;
                        acEntity.Center = circle.Center;
                        acEntity.Radius = circle.Radius;

                        if (AppModule.CurrentPlgProject != null)
                        {
                            acEntity.Area = circle.Area * Math.Pow(AppModule.CurrentPlgProject.ScaleFactor, 2);
                            acEntity.Lenght = circle.Circumference * AppModule.CurrentPlgProject.ScaleFactor;
                        }
                        else
                        {
                            acEntity.Area = circle.Area;
                            acEntity.Lenght = circle.Circumference;
                        }

                        acEntity.Layer = circle.Layer;
                        // The two vertices are opposite points on the circle, taken at angles 0
                        // and π from the centre.
                        acEntity.Vertex.Add(PolarPoint3D(circle.Center, 0, circle.Radius));
                        acEntity.Vertex.Add(PolarPoint3D(circle.Center, Math.PI, circle.Radius));
                        acEntity.StartPoint = PolarPoint3D(circle.Center, 0, circle.Radius);
                        acEntity.EndPoint = PolarPoint3D(circle.Center, Math.PI, circle.Radius);

                        // A bulge is the tangent of a quarter of the included angle, so
                        // tan(180°/4) = 1 makes each vertex start a half circle, and the two
                        // halves together trace the whole circle.
                        acEntity.Bulges.Add(1.0);
                        acEntity.Bulges.Add(1.0);

                        // The centre is the label point.
                        acEntity.LabelPoint = circle.Center;
                        acEntity.GeomType = 5;
                        acEntity.TextString = "";
                        // The XData is parsed as in the polyline branch.
                        List<Teigha.DatabaseServices.TypedValue> typedvalues = GetXData(AppModule.AppName, objectId);
                        if (typedvalues != null)
                        {
                            foreach (Teigha.DatabaseServices.TypedValue tv in typedvalues)
                            {
                                if (tv.Value.ToString().StartsWith("ID="))
                                {
                                    //Get Id from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' });
                                    if (int.TryParse(a[1], out int xId)) acEntity.DatabaseId = xId;
                                }
                                else if (tv.Value.ToString().Contains("LABEL"))
                                {
                                    //Get label from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' }, 2);
                                    acEntity.TextString = a[1];
                                }
                            }
                        }
                        return acEntity;
                    }

                    //Arc
                    Teigha.DatabaseServices.Arc arc = entity as Teigha.DatabaseServices.Arc;
                    // An arc is recorded as ARC with GeomType 3, keeping its centre, radius,
                    // angles and endpoints.
                    if (arc != null)
                    {
                        acEntity.EntityName = "ARC";
                        acEntity.ObjectId = objectId;
                        acEntity.Center = arc.Center;
                        acEntity.Radius = arc.Radius;
                        acEntity.StartAngle = arc.StartAngle;
                        acEntity.EndAngle = arc.EndAngle;
                        acEntity.StartPoint = arc.StartPoint;
                        acEntity.EndPoint = arc.EndPoint;

                        //Scale
                        if (AppModule.CurrentPlgProject != null)
                        {
                            acEntity.Area = arc.Area * Math.Pow(AppModule.CurrentPlgProject.ScaleFactor, 2);
                            acEntity.Lenght = arc.Length * AppModule.CurrentPlgProject.ScaleFactor;
                        }
                        else
                        {
                            acEntity.Area = arc.Area;
                            acEntity.Lenght = arc.Length;
                        }

                        acEntity.Layer = arc.Layer;

                        // The Curve reference is passed to BulgeFromCurve and used to evaluate the
                        // arc's midpoint.
                        Curve myArc = arc;
                        if (myArc != null)
                        {
                            // BulgeFromCurve gets the curve and whether it runs clockwise, which
                            // an arc does when its normal points toward -Z.
                            acEntity.ArcBulge = BulgeFromCurve(myArc, (arc.Normal.Z < 0));
                        }
                        else
                        {
                            acEntity.ArcBulge = Math.Tan(arc.TotalAngle / 4);
                        }

                        acEntity.Vertex.Add(arc.StartPoint);
                        acEntity.Vertex.Add(arc.EndPoint);

                        // The arc's bulge goes on the start vertex because it describes the
                        // segment running to the end vertex; the end vertex starts no segment, so
                        // its bulge is 0.
                        acEntity.Bulges.Add(acEntity.ArcBulge);
                        acEntity.Bulges.Add(0.0);

                        // For an arc the curve parameter is the angle in radians, so StartAngle
                        // π/6 with TotalAngle π/3 evaluates at π/3, halfway through the sweep.
                        Point3d midpt = myArc.GetPointAtParameter(arc.StartAngle + (arc.TotalAngle / 2));
                        acEntity.MidPoint = midpt;
                        acEntity.LabelPoint = midpt;
                        acEntity.GeomType = 3;
                        acEntity.TextString = "";

                        // The XData is parsed as in the polyline branch.
                        List<Teigha.DatabaseServices.TypedValue> typedvalues = GetXData(AppModule.AppName, objectId);
                        if(typedvalues != null)
                        {
                            foreach (Teigha.DatabaseServices.TypedValue tv in typedvalues)
                            {
                                if (tv.Value.ToString().StartsWith("ID="))
                                {
                                    //Get Id from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' });
                                    if (int.TryParse(a[1], out int xId)) acEntity.DatabaseId = xId;
                                }
                                else if (tv.Value.ToString().Contains("LABEL"))
                                {
                                    //Get label from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' }, 2);
                                    acEntity.TextString = a[1];
                                }
                            }
                        }

                        return acEntity;
                    }

                    //BlockReference
                    Teigha.DatabaseServices.BlockReference blkRef = entity as Teigha.DatabaseServices.BlockReference;
                    // A block reference is recorded as INSERT with GeomType 6, keeping its block
                    // name, rotation, position and per-axis scale factors.
                    if (blkRef != null)
                    {
                        acEntity.EntityName = "INSERT";
                        acEntity.ObjectId = objectId;
                        acEntity.BlockName = blkRef.BlockName;
                        acEntity.Rotation = blkRef.Rotation;
                        acEntity.InsertionPoint = blkRef.Position;
                        acEntity.Scale = blkRef.ScaleFactors;
                        acEntity.Layer = blkRef.Layer;
                        // The insertion point is used as the label point.
                        acEntity.LabelPoint = blkRef.Position;
                        acEntity.GeomType = 6;
                        acEntity.TextString = "";
                        // The XData is parsed as in the polyline branch.
                        List<Teigha.DatabaseServices.TypedValue> typedvalues = GetXData(AppModule.AppName, objectId);
                        if (typedvalues != null)
                        {
                            foreach (Teigha.DatabaseServices.TypedValue tv in typedvalues)
                            {
                                if (tv.Value.ToString().StartsWith("ID="))
                                {
                                    //Get Id from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' });
                                    if (int.TryParse(a[1], out int xId)) acEntity.DatabaseId = xId;
                                }
                                else if (tv.Value.ToString().Contains("LABEL"))
                                {
                                    //Get label from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' }, 2);
                                    acEntity.TextString = a[1];
                                }
                            }
                        }
                        return acEntity;
                    }

                    // A point entity is recorded as POINT with GeomType 9, with its position
                    // serving as both insertion and label point.
                    Teigha.DatabaseServices.DBPoint dbPoint = entity as Teigha.DatabaseServices.DBPoint;
                    if (dbPoint != null)
                    {
                        acEntity.EntityName = "POINT";
                        acEntity.ObjectId = objectId;
                        acEntity.InsertionPoint = dbPoint.Position;
                        acEntity.Layer = dbPoint.Layer;
                        acEntity.LabelPoint = dbPoint.Position;
                        acEntity.GeomType = 9;
                        acEntity.TextString = "";
                        // The XData is parsed as in the polyline branch.
                        List<Teigha.DatabaseServices.TypedValue> typedvalues = GetXData(AppModule.AppName, objectId);
                        if (typedvalues != null)
                        {
                            foreach (Teigha.DatabaseServices.TypedValue tv in typedvalues)
                            {
                                if (tv.Value.ToString().StartsWith("ID="))
                                {
                                    //Get Id from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' });
                                    if (int.TryParse(a[1], out int xId)) acEntity.DatabaseId = xId;
                                }
                                else if (tv.Value.ToString().Contains("LABEL"))
                                {
                                    //Get label from extended data
                                    string[] a = tv.Value.ToString().Split(new char[] { '=' }, 2);
                                    acEntity.TextString = a[1];
                                }
                            }
                        }
                        return acEntity;
                    }
                }

                // Any other entity type ends here with null, as does a polyline whose vertices
                // could not be read.
                return null;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // A Teigha runtime failure inside any branch is shown to the user and turned into
                // a null result.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        //Checks if the it is numeric
        public static Boolean IsNumeric(string s)
        {
            // The parsed number is discarded; only success matters. Null or empty text returns
            // false. Parsing uses the current culture with group separators allowed, so in a
            // culture whose group separator is ',' the text "1,5" also returns true.
            return double.TryParse(s, out double num);
        }

    }
}
