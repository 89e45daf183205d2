/*
 * Helpers for a BricsCAD drawing: picking and converting ACI colours, plane geometry, highlighting
 * entities, moving the current view, and attaching, reading and removing extended data under a
 * registered application name. Every zoom entry point ends in one of the two Zoom overloads: the
 * corner version fits a box to the view and the centre version recentres or rescales it. SetXData
 * registers the application name through AddRegApp before writing, and GetObjectsByXDataValue
 * calls GetXData once per candidate entity. Methods that need a drawing take it from GetCurrentDoc
 * and do nothing, or return a null or -1 result, when it is null. Teigha exceptions are shown in a
 * message box and swallowed, so callers only see default results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.Windows.Forms;

using Teigha.Runtime;
using Bricscad.ApplicationServices;
using Bricscad.EditorInput;
using Bricscad.Windows;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.Colors;




namespace Parcels.classes
{
    public static partial class AcFunctions
    {
        /// <summary>
        /// Opens the BricsCAD colour dialog preset to InitialColor as an ACI index. It returns the
        /// chosen index on OK, and InitialColor when the dialog is cancelled or a Teigha exception
        /// occurs.
        /// </summary>
        public static short GetAciColor(short InitialColor)
        {
            try {

                Bricscad.Windows.ColorDialog objColor = new Bricscad.Windows.ColorDialog();
                objColor.Color = Teigha.Colors.Color.FromColorIndex(ColorMethod.ByAci, InitialColor);
                if (objColor.ShowDialog() == DialogResult.OK)
                {
                    Teigha.Colors.Color myColor = objColor.Color;
                    return myColor.ColorIndex;
                }
                else {
                    return InitialColor;
                }

            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return InitialColor;
            }
            
        }
        /// <summary>
        /// Converts an ACI index to an opaque System.Drawing.Color from the RGB values the Teigha
        /// colour reports; FromArgb with three arguments sets alpha to 255.
        /// </summary>
        public static System.Drawing.Color GetSysColorFromACI(short ACIColor)
        {
            Teigha.Colors.Color objColor = Teigha.Colors.Color.FromColorIndex(ColorMethod.ByAci, ACIColor);
            return System.Drawing.Color.FromArgb(objColor.ColorValue.R, objColor.ColorValue.G, objColor.ColorValue.B);
        }

        #region Geometrical Functions
        /// <summary>
        /// Averages each coordinate separately, so (0,0,0) and (4,2,6) give (2,1,3).
        /// </summary>
        public static Point3d MidPoint(Point3d pt1, Point3d pt2)
        {
            return new Point3d((pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2, (pt1.Z + pt2.Z) / 2);
        }
        /// <summary>
        /// Returns the angle in radians of the vector from pt1 to pt2, measured from the positive X
        /// axis; (0,0) to (0,1) gives π/2.
        /// </summary>
        public static double AngleFromXAxis(Point2d pt1, Point2d pt2)
        {
            return pt1.GetVectorTo(pt2).Angle;
        }

        /// <summary>
        /// Projects both points onto the world XY plane and reuses the 2D overload, so any
        /// difference in Z has no effect on the angle.
        /// </summary>
        public static double AngleFromXAxis(Point3d pt1, Point3d pt2)
        {
            Plane pl = new Plane(Point3d.Origin, Vector3d.ZAxis);
            return AngleFromXAxis(pt1.Convert2d(pl), pt2.Convert2d(pl));
        }
        /// <summary>
        /// Moves dist along direction ang in radians: pt (1,1), ang 0 and dist 2 give (3,1).
        /// </summary>
        public static Point2d PolarPoint2D(Point2d pt, double ang, double dist)
        {
            return new Point2d(pt.X + dist * Math.Cos(ang), pt.Y + dist * Math.Sin(ang));
        }
        /// <summary>
        /// Same as PolarPoint2D but copies Z unchanged, so only X and Y move.
        /// </summary>
        public static Point3d PolarPoint3D(Point3d pt, double ang, double dist)
        {
            return new Point3d(pt.X + dist * Math.Cos(ang), pt.Y + dist * Math.Sin(ang),pt.Z);
        }

        public static double GetDistance(Point3d pt1,Point3d pt2)
        {
            return pt1.DistanceTo(pt2);
        }
        /// <summary>
        /// Asks the user for a distance. It returns -1 both when there is no document and when the
        /// prompt ends with any status other than OK, so callers cannot tell those cases apart.
        /// </summary>
        public static double GetDistance(string prompt)
        {

            Bricscad.ApplicationServices.Document doc = GetCurrentDoc();
            if (doc == null) return -1;
            PromptDoubleResult distanceBetweenTwoPoints = doc.Editor.GetDistance(prompt);
            if (distanceBetweenTwoPoints.Status == PromptStatus.OK)
            {
                return distanceBetweenTwoPoints.Value;
            }
            return -1;
        }
        #endregion

        # region Graphic functions
        /// <summary>
        /// Selects every entity with an unfiltered SelectAll and unhighlights each one. The objects
        /// are opened only for read and the transaction is never committed; it ends with the using
        /// block.
        /// </summary>
        public static void ClearHighLights()
        {
            try
            {

                Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
                if (doc == null) return;
                Database db = doc.Database;
                Editor ed = doc.Editor;
                try
                {
                    using (Teigha.DatabaseServices.Transaction myT = db.TransactionManager.StartTransaction())
                    {

                        // If the selection is empty or cancelled, the status is not OK and nothing
                        // is changed.
                        PromptSelectionResult TypeSel = ed.SelectAll();
                        if (TypeSel.Status == PromptStatus.OK)
                        {
                            SelectionSet selectionSet = TypeSel.Value;
                            ObjectId[] objIds = selectionSet.GetObjectIds();
                            foreach (ObjectId objId in objIds)
                            {
                                // Ids that do not resolve to an Entity give null through the as
                                // cast and are skipped.
                                Teigha.DatabaseServices.Entity ent = myT.GetObject(objId, OpenMode.ForRead) as Teigha.DatabaseServices.Entity;
                                if (ent != null)
                                {
                                    ent.Unhighlight();
                                }
                            }
                        }
                    }
                }
                catch (Teigha.Runtime.Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ;
            }

        }
        /// <summary>
        /// Turns highlighting on or off for the given ids, depending on HighLightOn. Ids that are
        /// not entities are skipped. As in ClearHighLights, the objects are opened for read and
        /// nothing is committed.
        /// </summary>
        public static void HighLightEntities(bool HighLightOn, ObjectIdCollection objIds)
        {
            try
            {
                Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
                if (doc == null) return;
                Database db = doc.Database;
                try
                {
                    using (Teigha.DatabaseServices.Transaction myT = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId objId in objIds)
                        {
                            Teigha.DatabaseServices.Entity ent = myT.GetObject(objId, OpenMode.ForRead) as Teigha.DatabaseServices.Entity;
                            if (ent != null)
                            {
                                if (HighLightOn) ent.Highlight(); else ent.Unhighlight();
                            }
                        }
                    }
                }
                catch (Teigha.Runtime.Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ;
            }
        }
        /// <summary>
        /// An empty collection, or a failed GetBoundObjects, leaves the view unchanged; otherwise
        /// the view is fitted to the combined box of all the objects.
        /// </summary>
        public static void ZoomToObjects(ObjectIdCollection objs)
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return;
            if (objs.Count == 0)
            {
                return;
            }
            Point3d lowerCorner;
            Point3d upperCorner;
            if (GetBoundObjects(objs, out lowerCorner, out upperCorner))
            {
                Zoom(lowerCorner, upperCorner);
            }
        }
        /// <summary>
        /// Computes the union of the GeometricExtents of every entity in objs. On success it
        /// returns true with the union's corners; otherwise it returns false and both out points
        /// stay at (0,0,0). For example, boxes (0,0)-(2,1) and (1,-3)-(5,0) give (0,-3)-(5,1).
        /// </summary>
        public static bool GetBoundObjects(ObjectIdCollection objs, out Point3d lowerCorner, out Point3d upperCorner)
        {
            lowerCorner = new Point3d();
            upperCorner = new Point3d();

            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return false;

            if (objs.Count == 0)
            {
                return false;
            }
            double minX = 0.0, minY = 0.0, minZ = 0.0;
            double maxX = 0.0, maxY = 0.0, maxZ = 0.0;




            Database db = doc.Database;


            try
            {
                using (Teigha.DatabaseServices.Transaction myT = db.TransactionManager.StartTransaction())
                {

                    // Stays false until the first entity seeds min and max. This keeps the 0.0
                    // starting values out of the union; otherwise a drawing lying entirely at
                    // positive coordinates would wrongly stretch back to the origin.
                    bool first = false;

                    foreach (ObjectId objId in objs)
                    {
                        // Null ids are skipped, and opening with openErased false leaves erased
                        // objects out of the union.
                        if (objId != ObjectId.Null)
                        {
                            Teigha.DatabaseServices.Entity ent = myT.GetObject(objId, OpenMode.ForRead, false) as Teigha.DatabaseServices.Entity;
                            if (ent != null)
                            {
                                Teigha.DatabaseServices.Extents3d boundEx = ent.GeometricExtents;
                                if (!first)
                                {
                                    minX = boundEx.MinPoint.X;
                                    minY = boundEx.MinPoint.Y;
                                    minZ = boundEx.MinPoint.Z;


                                    maxX = boundEx.MaxPoint.X;
                                    maxY = boundEx.MaxPoint.Y;
                                    maxZ = boundEx.MaxPoint.Z;
                                    first = true;
                                }
                                else
                                {
                                    if (boundEx.MinPoint.X < minX)
                                    {
                                        minX = boundEx.MinPoint.X;
                                    }
                                    if (boundEx.MinPoint.Y < minY)
                                    {
                                        minY = boundEx.MinPoint.Y;
                                    }
                                    if (boundEx.MinPoint.Z < minZ)
                                    {
                                        minZ = boundEx.MinPoint.Z;
                                    }
                                    if (boundEx.MaxPoint.X > maxX)
                                    {
                                        maxX = boundEx.MaxPoint.X;
                                    }
                                    if (boundEx.MaxPoint.Y > maxY)
                                    {
                                        maxY = boundEx.MaxPoint.Y;
                                    }
                                    if (boundEx.MaxPoint.Z > maxZ)
                                    {
                                        maxZ = boundEx.MaxPoint.Z;
                                    }

                                }

                            }
                        }

                    }
                    // No entity gave a box: there is nothing to bound.
                    if (!first) return false;


                }

                // Reached only after at least one entity supplied a box, so these corners are
                // never the 0.0 defaults.
                lowerCorner = new Point3d(minX, minY, minZ);
                upperCorner = new Point3d(maxX, maxY, maxZ);
                return true;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }



        }
        /// <summary>
        /// Fits the view to the box spanned by pMin and pMax. It works in display coordinates, so
        /// the box is measured as it appears on screen under the current view direction, target and
        /// twist.
        /// </summary>
        public static void Zoom(Point3d pMin, Point3d pMax)
        // The coordinates of the extents of what you want to zoom in on.
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return;

            Database db = doc.Database;
            try
            {
                using (Teigha.DatabaseServices.Transaction myT = db.TransactionManager.StartTransaction())
                {
                    using (ViewTableRecord view = doc.Editor.GetCurrentView())
                    {
                        // This creates a matrix that transforms coordinates to the current view orientation
                        Matrix3d matWCS2DCS;
                        // The three steps build a display-to-world matrix: the plane for the view
                        // direction, then a move to the target, then the twist. Its inverse, taken
                        // further down, maps world points into display coordinates.
                        matWCS2DCS = Matrix3d.PlaneToWorld(view.ViewDirection);
                        matWCS2DCS = Matrix3d.Displacement(view.Target - Point3d.Origin) * matWCS2DCS;
                        matWCS2DCS = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * matWCS2DCS;
                        // Temporary line object to make use of getting bounding box info.

                        var line = new Teigha.DatabaseServices.Line(pMin, pMax);

                        // A temporary Line supplies an Extents3d whose min and max are sorted, so
                        // the two points may be passed in either order.
                        Extents3d ext = new Extents3d(line.Bounds.Value.MinPoint, line.Bounds.Value.MaxPoint);
                        line.Dispose();

                        // Calculate the ratio between the width and height of the current view.
                        double viewRatio = view.Width / view.Height;
                        // This transforms the extents of the supplied vector limits according to the current orientation.
                        matWCS2DCS = matWCS2DCS.Inverse();
                        // After the transform, the X and Y spans of ext are the width and height
                        // the box occupies on screen.
                        ext.TransformBy(matWCS2DCS);
                        // Calculate the new width and height of the current view.
                        double width = ext.MaxPoint.X - ext.MinPoint.X;
                        // If the box is wider than the view's aspect ratio, the height is raised
                        // so that the width fits. For example, a 200 by 100 view has ratio 2, so a
                        // box 300 wide and 100 high gets height 150.
                        double height = ext.MaxPoint.Y - ext.MinPoint.Y;
                        // Get the center of the view.
                        Point2d center = new Point2d((ext.MaxPoint.X + ext.MinPoint.X) * 0.5,
                            (ext.MaxPoint.Y + ext.MinPoint.Y) * 0.5);
                        // Check to see if the new width fits in current window, if not zoom to height 
                        // and let AutoCAD> manage the width factor proportionally.
                        if (width > (height * viewRatio)) height = width / viewRatio;
                        // Set the center of the view.
                        view.CenterPoint = center;
                        // if we have got something to zoom to, set the height and width of our view. 
                        // Changing these without having anything to show, gives unpleasent results.
                        view.Height = height;
                        view.Width = width;
                        // The edited view record only takes effect on screen when SetCurrentView
                        // is called.
                        doc.Editor.SetCurrentView(view);
                    }
                    myT.Commit();
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


        }
        /// <summary>
        /// A dFactor of 0 only recentres the view on pCenter, a world point converted to display
        /// coordinates. Any other dFactor multiplies the current width and height by dFactor and
        /// uses pCenter's X and Y directly as display coordinates. For example, a 100 by 50 view
        /// with factor 2 becomes 200 by 100, showing more of the drawing.
        /// </summary>
        public static void Zoom(Point3d pCenter, double dFactor)
        // This will basically do a zoom with factor, but not really commit suicide like the
        // ZOOM command.
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return;

            Database db = doc.Database;
            try
            {
                using (Teigha.DatabaseServices.Transaction myT = db.TransactionManager.StartTransaction())
                {
                    using (ViewTableRecord view = doc.Editor.GetCurrentView())
                    {
                        // This creates a matrix that transforms coordinates to the current view orientation
                        Matrix3d matWCS2DCS;
                        matWCS2DCS = Matrix3d.PlaneToWorld(view.ViewDirection);
                        matWCS2DCS = Matrix3d.Displacement(view.Target - Point3d.Origin) * matWCS2DCS;
                        matWCS2DCS = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * matWCS2DCS;
                        // Calculate the ratio between the width and height of the current view.
                        double viewRatio = view.Width / view.Height;
                        matWCS2DCS = matWCS2DCS.Inverse();
                        double width = view.Width;
                        double height = view.Height;
                        // Only the recentre case converts the point. With a nonzero factor the
                        // caller must pass a centre that is already in display coordinates, as
                        // ZoomToScale does.
                        if (dFactor == 0)
                        {
                            pCenter = pCenter.TransformBy(matWCS2DCS);
                        }
                        // Get the center of the view.
                        Point2d center = new Point2d(pCenter.X, pCenter.Y);
                        // Check to see if the new width fits in current window, if not zoom to height 
                        // and let AutoCAD manage the width factor proportionally.
                        if (width > (height * viewRatio)) height = width / viewRatio;
                        // The size is left alone when dFactor is 0, so a plain recentre keeps the
                        // current magnification.
                        if (dFactor != 0)
                        {
                            view.Height = height * dFactor;
                            view.Width = width * dFactor;
                        }

                        // Set the center of the view.

                        view.CenterPoint = center;

                        doc.Editor.SetCurrentView(view);
                    }
                    myT.Commit();
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }



        }
        /// <summary>
        /// Keeps the current view centre, which is already in display coordinates, and passes
        /// 1/scale as the factor. A scale of 2 gives factor 0.5, which halves the width and height
        /// and doubles the magnification.
        /// </summary>
        public static void ZoomToScale(double scale)
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return;

            using (ViewTableRecord view = doc.Editor.GetCurrentView())
            {
                // Z is set to 0 because only X and Y are used as the new centre when the factor is
                // nonzero.
                Point3d pCenter = new Point3d(view.CenterPoint.X, view.CenterPoint.Y, 0);

                Zoom(pCenter, 1 / scale);
            }
        }
        /// <summary>
        /// Fits the view to the Extmin and Extmax values stored in the database header. Zoom
        /// handles its own Teigha exceptions, so this catch only sees ones raised before Zoom, such
        /// as when reading the header.
        /// </summary>
        public static void ZoomToExtens()
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return;

            Database db = doc.Database;
            try
            {
                Zoom(db.Extmin, db.Extmax);
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }



        }
        /// <summary>
        /// The drawing limits are 2D, so Z is fixed at 0 for both corners before the box is fitted.
        /// </summary>
        public static void ZoomToLimits()
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return;

            Database db = doc.Database;
            try
            {

                Point3d pMin = new Point3d(db.Limmin.X, db.Limmin.Y, 0);
                Point3d pMax = new Point3d(db.Limmax.X, db.Limmax.Y, 0);

                Zoom(pMin, pMax);
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }



        }
        /// <summary>
        /// Builds a square box from two points at 225° and 45° from center. For radius 10 around
        /// the origin the corners are about (-7.07,-7.07) and (7.07,7.07), so the box is about
        /// 14.14 on a side.
        /// </summary>
        public static void ZoomToCenterAndRadius(Point3d center, double radius)
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return;

            Point3d pt1 = AcFunctions.PolarPoint3D(center, Math.PI * 1.25, radius);
            Point3d pt2 = AcFunctions.PolarPoint3D(center, Math.PI * 0.25, radius);
            Zoom(pt1, pt2);
        }
        #endregion

        #region XData procedures
        /// <summary>
        /// Returns the objectIds of the entities stamped with extended data application name and one of 
        /// extended data elements contain text corresponding to the selected theme and one of 
        /// extended data elements contain text corresponding to parcel 'id'.
        /// </summary>
        /// <param name="IdList"></param>
        /// <param name="themeId"></param>
        /// <returns></returns>
        public static ObjectIdCollection GetObjectsByXDataValue(List<Int32>  IdList, Int32 themeId)
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            // No document gives null; a selection that finds nothing gives an empty collection.
            if (doc == null) return null;

            Editor ed = doc.Editor;
            
            ObjectIdCollection objIdRes = new ObjectIdCollection();  
            
            try
            {
                TypedValue[] filterlist = new TypedValue[1];

                // Filtering on the registered application name limits the candidates to entities
                // that carry extended data for AppModule.AppName.
                filterlist.SetValue(new TypedValue((int)DxfCode.ExtendedDataRegAppName, AppModule.AppName), 0);

                SelectionFilter filter = new SelectionFilter(filterlist);
                PromptSelectionResult result = ed.SelectAll(filter);
                if (result.Status == Bricscad.EditorInput.PromptStatus.OK)
                {

                    SelectionSet selectionSet = result.Value;
                    ObjectId[] objIds = selectionSet.GetObjectIds();

                    foreach (ObjectId objId in objIds)
                    {
                        // The list from GetXData starts with the application name item, code 1001.
                        // That item is not an ASCII string (code 1000), so the loop below ignores
                        // it.
                        List<TypedValue> xData = GetXData(AppModule.AppName, objId);
                        if (xData == null) continue;

                        bool bId = false;
                        bool bTheme = false;
                        foreach (TypedValue xDataItem in xData)
                        {
                            // Items are expected in the form KEY=value. A string that splits into
                            // anything other than exactly two parts on '=' is ignored.
                            if (xDataItem.TypeCode == (Int16)DxfCode.ExtendedDataAsciiString)
                            {
                                if (xDataItem.Value.ToString().Contains("ID"))
                                {

                                    string[] parts = xDataItem.Value.ToString().Split(new char[] { '=' });
                                    if (parts.Length == 2)
                                    {
                                        if (parts[0] == "ID")
                                        {
                                            double Id1;
                                            // The value must parse as a number. It is then
                                            // compared as text with each id, so "ID=42" matches 42
                                            // but "ID=042" does not.
                                            if (double.TryParse(parts[1], out Id1))
                                            {
                                                foreach (Int32 Id2 in IdList)
                                                {
                                                    if (Id2.ToString().Equals(parts[1],StringComparison.CurrentCultureIgnoreCase)) 
                                                    {
                                                        bId = true;
                                                        // This break only leaves the IdList loop; scanning
                                                        // of the remaining data items continues.
                                                        break;
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A theme item is examined only when the string does not
                                    // contain "ID", because this branch is the else of the ID
                                    // test.
                                    if (xDataItem.Value.ToString().Contains("THEME"))
                                    {

                                        string[] parts = xDataItem.Value.ToString().Split(new char[] { '=' });
                                        if (parts.Length == 2)
                                        {
                                            if (parts[0] == "THEME")
                                            {
                                                // The theme value must equal themeId's decimal text
                                                // exactly.
                                                if (parts[1].Equals(themeId.ToString()))
                                                {
                                                    bTheme = true;
                                                    // This break leaves the data item loop, so an ID
                                                    // item stored after the matching THEME item is never
                                                    // read, and the entity is left out.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Both an ID match and a theme match are required for the entity to be
                        // added.
                        if (bId & bTheme)
                        {
                             objIdRes.Add(objId);
                        }
                      }
                }
                return objIdRes;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;

            }

        }
        /// <summary>
        /// Adds regAppName to the registered application table if it is not there yet; XData can
        /// only be written under a registered name. The document lock surrounds the write, and the
        /// finally block releases it on every path, including the early return.
        /// </summary>
        public static void AddRegApp(string regAppName)
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return;

            Database db = doc.Database;
            DocumentLock docLock = doc.LockDocument();
            try
            {

                using (Teigha.DatabaseServices.Transaction myT = db.TransactionManager.StartTransaction())
                {
                    RegAppTable acRegAppTbl;
                    // The table is opened for read and upgraded only when the name is missing.
                    // When the name already exists, the transaction ends without a commit and
                    // nothing changes.
                    acRegAppTbl = myT.GetObject(db.RegAppTableId, OpenMode.ForRead, false) as RegAppTable;
                    if (acRegAppTbl == null) return;
                    if (!acRegAppTbl.Has(regAppName))
                    {
                        acRegAppTbl.UpgradeOpen();
                        RegAppTableRecord acRegAppTblRec = new RegAppTableRecord() { Name = regAppName };
                        acRegAppTbl.Add(acRegAppTblRec);
                        myT.AddNewlyCreatedDBObject(acRegAppTblRec, true);
                        myT.Commit();
                    }
                }



            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                docLock.Dispose();
            }
        }

        /// <summary>
        /// Replaces, on each entity, the extended data stored under AppName with the application
        /// name item followed by xDataValues in order. AddRegApp runs first so that the name is
        /// registered before any XData refers to it.
        /// </summary>
        public static void SetXData(string AppName, ObjectIdCollection entityIds, List<TypedValue> xDataValues)
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return;

            Database db = doc.Database;
            DocumentLock docLock = doc.LockDocument();
            try
            {
                AddRegApp(AppName);
                using (Teigha.DatabaseServices.Transaction myT = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId entityId in entityIds)
                    {
                        Teigha.DatabaseServices.Entity dbObj = myT.GetObject(entityId, OpenMode.ForWrite, false) as Teigha.DatabaseServices.Entity;
                        // An id that is not an entity ends the method before Commit, so no entity
                        // in this call receives the data.
                        if (dbObj == null) return;
                        ResultBuffer rb = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, AppName));
                        foreach (TypedValue xDataValue in xDataValues)
                        {
                            rb.Add(xDataValue);
                        }
                        // Assigning a buffer that starts with an application name replaces that
                        // application's section only; data stored by other applications stays.
                        dbObj.XData = rb;
                        rb.Dispose();
                    }
                    myT.Commit();
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                docLock.Dispose();
            }
        }

        /// <summary>
        /// Returns a copy of the entity's extended data for AppName, including the leading
        /// application name item, in a list that stays valid after the buffer is disposed. It
        /// returns null when there is no document, the id is not an entity, no data exists for the
        /// name, or a Teigha exception occurs.
        /// </summary>
        public static List<TypedValue> GetXData(string AppName, ObjectId entityId)
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return null;

            Database db = doc.Database;

            try
            {
                List<TypedValue> mRes = new List<TypedValue>();
                using (Teigha.DatabaseServices.Transaction myT = db.TransactionManager.StartTransaction())
                {
                    // Opening with openErased and forceOpenOnLockedLayer both true lets erased
                    // objects and objects on locked layers be read as well.
                    Teigha.DatabaseServices.Entity dbObj = myT.GetObject(entityId, OpenMode.ForRead, true, true) as Teigha.DatabaseServices.Entity;
                    if (dbObj == null) return null;
                    ResultBuffer rb = dbObj.GetXDataForApplication(AppName);
                    if (rb == null) return null;
                    foreach (TypedValue val in rb)
                    {
                        mRes.Add(val);
                    }
                    rb.Dispose();

                }
                return mRes;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;

            }

        }

        /// <summary>
        /// Strips AppName's extended data from each entity. The entity is upgraded to write only
        /// when data is present, and then a buffer holding just the application name is assigned,
        /// which clears that application's section.
        /// </summary>
        public static void RemoveXData(string AppName, ObjectIdCollection entityIds)
        {
            Bricscad.ApplicationServices.Document doc = AcFunctions.GetCurrentDoc();
            if (doc == null) return;

            Database db = doc.Database;
            DocumentLock docLock = doc.LockDocument();
            try
            {
                using (Teigha.DatabaseServices.Transaction myT = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId entityId in entityIds)
                    {
                        Teigha.DatabaseServices.Entity dbObj = myT.GetObject(entityId, OpenMode.ForRead, false) as Teigha.DatabaseServices.Entity;
                        // A non-entity id ends the method before Commit, so removals already made
                        // in this loop are not kept.
                        if (dbObj == null) return;
                        ResultBuffer rb = dbObj.GetXDataForApplication(AppName);
                        if (rb != null)
                        {
                            dbObj.UpgradeOpen();
                            using (ResultBuffer rbApp = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, AppName)))
                                dbObj.XData = rbApp;
                            rb.Dispose();
                        }
                    }
                    myT.Commit();
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                docLock.Dispose();
            }

        }

        #endregion
    }
}
