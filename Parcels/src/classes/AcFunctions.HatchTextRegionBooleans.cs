/*
 * Builds drawing entities in the current BricsCAD document and combines them: regions made from
 * curves, region intersection and union, hatches bounded by existing objects, construction lines,
 * rays, and single-line and multi-line text. Every method fetches the document through
 * GetCurrentDoc and returns ObjectId.Null when there is none. It then locks the document, does its
 * work inside one transaction, commits, and releases the lock in a finally block. Teigha runtime
 * exceptions are shown to the user in an error message box and reported to the caller as
 * ObjectId.Null, so callers test the returned id rather than catch. Layer names pass through
 * ExistLayer, so a layer that does not exist leaves the entity on its database default layer.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;

using System.Drawing;

using acaddoc = Bricscad.ApplicationServices.Document;
using acadApp = Bricscad.ApplicationServices.Application;
using acadDb = Teigha.DatabaseServices;
using acadGe = Teigha.Geometry;
using acadRt = Teigha.Runtime;
using acadBrx = Bricscad.Runtime;
using acadColor = Teigha.Colors;
using acadWnd = Bricscad.Windows;
using System.Reflection;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Forms.VisualStyles;

namespace Parcels.classes {
  // Public wrapper functions for commonly used bricscad commands
  public static partial class AcFunctions {

    #region Region
    /// <summary>
    /// CreateRegion, creates a region entity(s) based on objectIds passed
    /// </summary>
    public static acadDb.ObjectId CreateRegion(acadDb.ObjectIdCollection objCols) {
      // Returns ObjectId.Null at once when no document is current, before any lock or transaction
      // is taken.
      Bricscad.ApplicationServices.Document doc = classes.AcFunctions.GetCurrentDoc();
      if (doc == null) return acadDb.ObjectId.Null;
      acadDb.Database db = doc.Database;
      // The lock is held from here until the finally block, so every exit path releases it,
      // including the early returns and the caught exception.
      Bricscad.ApplicationServices.DocumentLock acc_doc_lock = doc.LockDocument();
      acadDb.ObjectId rgnId = acadDb.ObjectId.Null;
      try {
        // Leaving this using block without Commit aborts the transaction, so a failure part way
        // through adds nothing to the drawing.
        using (Teigha.DatabaseServices.Transaction ts = db.TransactionManager.StartTransaction()) {
          acadDb.BlockTable bt = (acadDb.BlockTable)ts.GetObject(db.BlockTableId, acadDb.OpenMode.ForRead);
          // The new region always goes to model space; this method has no paper space option.
          acadDb.BlockTableRecord btr = (acadDb.BlockTableRecord)ts.GetObject(bt[acadDb.BlockTableRecord.ModelSpace], acadDb.OpenMode.ForWrite);
          acadDb.DBObjectCollection objects = new acadDb.DBObjectCollection();
          // Each id is opened for read, with the openErased argument set to false. The curves are
          // only read to build the region and are left in the drawing.
          foreach (acadDb.ObjectId selObjId in objCols) {
            objects.Add(ts.GetObject(selObjId, acadDb.OpenMode.ForRead, false));
          }
          // CreateFromCurves can return one region per closed loop it finds. Only the first region
          // is added to the drawing; any others are never appended.
          acadDb.DBObjectCollection regions = acadDb.Region.CreateFromCurves(objects);
          acadDb.Region rgn = (acadDb.Region)regions[0];
          // Colour index 256 is ByLayer, so the region takes the colour of the layer it lands on.
          rgn.Color = acadColor.Color.FromColorIndex(acadColor.ColorMethod.ByAci, 256);
          btr.AppendEntity(rgn);
          // The ObjectId is read after AppendEntity, because the id is assigned when the entity is
          // appended to the block table record.
          rgnId = rgn.ObjectId;
          ts.AddNewlyCreatedDBObject(rgn, true);
          ts.Commit();
        }
        return rgnId;
      } catch (acadRt.Exception ex) {
        // otherwise it is other kind of error
        System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
        // Only Teigha runtime exceptions reach this handler. The user sees the message text and
        // the caller gets Null.
        return acadDb.ObjectId.Null;
      } finally {
        // Disposing the lock hands the document back. The transaction has already been disposed by
        // its using block.
        acc_doc_lock.Dispose();
      }
    }

    /// <summary>
    /// RegionIntersection. does the intersection boolean operation between two region entities based on the objectId
    /// </summary>
    public static acadDb.ObjectId RegionIntersect(acadDb.ObjectId rgId1, acadDb.ObjectId rgId2) {
      // RegionIntersect changes the first region in place and returns its id, so the result keeps
      // the first region's identity, layer and colour.
      Bricscad.ApplicationServices.Document doc = classes.AcFunctions.GetCurrentDoc();
      if (doc == null) return acadDb.ObjectId.Null;
      acadDb.Database db = doc.Database;
      Bricscad.ApplicationServices.DocumentLock acc_doc_lock = doc.LockDocument();
      try {
        using (acadDb.Transaction ts = db.TransactionManager.StartTransaction()) {
          // The region is opened for write because BooleanOperation rewrites its geometry. The as
          // cast yields null for any entity that is not a region.
          acadDb.Region reg1 = ts.GetObject(rgId1, acadDb.OpenMode.ForWrite) as acadDb.Region;
          // On a non-region id a message is shown and the method returns. The transaction is then
          // disposed without Commit, so neither object changes.
          if (reg1 == null) {
            System.Windows.Forms.MessageBox.Show("First objectId is not region", "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            return acadDb.ObjectId.Null;
          }
          double area = reg1.Area;
          acadDb.Region reg2 = ts.GetObject(rgId2, acadDb.OpenMode.ForWrite) as acadDb.Region;
          if (reg2 == null) {
            System.Windows.Forms.MessageBox.Show("Second objectId is not region", "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            return acadDb.ObjectId.Null;
          }
          double area2 = reg2.Area;
          // After this call reg1 holds only the area common to both regions.
          reg1.BooleanOperation(Teigha.DatabaseServices.BooleanOperationType.BoolIntersect, reg2);
          double area1 = reg1.Area;
          // An empty result means the regions did not overlap. For example, two unit squares
          // placed side by side give area 0, the transaction is not committed, and both regions
          // stay as they were.
          if (area1 > 0) {
            ts.Commit();
            // Commit happens before the return, so the caller gets the id of a region that is
            // already saved in its new shape.
            return reg1.ObjectId;
          }
          return acadDb.ObjectId.Null;
        }
      } catch (acadRt.Exception ex) {
        // otherwise it is other kind of error
        System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
        // Returns Null for a runtime failure in the boolean step as well as in opening either
        // object.
        return acadDb.ObjectId.Null;
      } finally {
        acc_doc_lock.Dispose();
      }
    }

    // RegionUnion, do the union operation on region entities based on the objectId passed
    /// <summary>
    /// RegionUnion. does the Union boolean operation between two region entities based on the objectId
    /// </summary>
    public static acadDb.ObjectId RegionUnion(acadDb.ObjectId rgId1, acadDb.ObjectId rgId2) {
      // RegionUnion follows the same path as RegionIntersect, with BoolUnite as the operation. The
      // merged outline is written into the first region and its id is returned.
      Bricscad.ApplicationServices.Document doc = classes.AcFunctions.GetCurrentDoc();
      if (doc == null) return acadDb.ObjectId.Null;
      acadDb.Database db = doc.Database;
      Bricscad.ApplicationServices.DocumentLock acc_doc_lock = doc.LockDocument();
      try {
        using (acadDb.Transaction ts = db.TransactionManager.StartTransaction()) {
          // Both ids are opened for write, so both must refer to regions the current transaction
          // can modify.
          acadDb.Region reg1 = ts.GetObject(rgId1, acadDb.OpenMode.ForWrite) as acadDb.Region;
          if (reg1 == null) {
            System.Windows.Forms.MessageBox.Show("First objectId is not region", "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            return acadDb.ObjectId.Null;
          }
          double area = reg1.Area;
          acadDb.Region reg2 = ts.GetObject(rgId2, acadDb.OpenMode.ForWrite) as acadDb.Region;
          if (reg2 == null) {
            System.Windows.Forms.MessageBox.Show("Second objectId is not region", "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            return acadDb.ObjectId.Null;
          }
          double area2 = reg2.Area;
          // For example, two overlapping unit squares that share half their width give one region
          // of area 1.5, and reg1 now holds that outline.
          reg1.BooleanOperation(Teigha.DatabaseServices.BooleanOperationType.BoolUnite, reg2);
          double area1 = reg1.Area;
          // A result with zero area is treated as failure. The transaction is then dropped,
          // leaving both regions unchanged, and the caller gets Null.
          if (area1 > 0) {
            ts.Commit();
            return reg1.ObjectId;
          }
          return acadDb.ObjectId.Null;
        }
      } catch (acadRt.Exception ex) {
        // otherwise it is other kind of error
        System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
        return acadDb.ObjectId.Null;
      } finally {
        acc_doc_lock.Dispose();
      }
    }
    #endregion Region

    #region Hatch
    /// <summary>
    /// AddHatch, creates hatch entity based on objectsId passed
    /// </summary>
    public static acadDb.ObjectId AddHatch(acadDb.ObjectIdCollection ObjectIds, acadDb.HatchStyle hatchStyle, acadDb.HatchPatternType hatchPatternType, string hatchPatternName,
      bool patternDouble = false, acadDb.HatchLoopTypes hatchLoopTypes = acadDb.HatchLoopTypes.Outermost, int transparency = 0, bool associative = true,
      double angle = 0, double scale = 1, double interval = 1, object hatchOrigin = null,
      bool SendBack = true, bool InModelSpace = true, string LayerName = null, acadColor.Color EntityColor = null, string EntityLType = null, acadDb.LineWeight LineWeight = acadDb.LineWeight.LineWeight000) {
      // A null or empty boundary list returns Null before the document is touched, so no lock or
      // transaction is taken.
      if (ObjectIds == null || ObjectIds.Count == 0)
        return acadDb.ObjectId.Null;
      Bricscad.ApplicationServices.Document doc = classes.AcFunctions.GetCurrentDoc();
      if (doc == null) return acadDb.ObjectId.Null;
      acadDb.Database db = doc.Database;
      Bricscad.ApplicationServices.DocumentLock acc_doc_lock = doc.LockDocument();
      // A default-constructed ObjectId equals ObjectId.Null, so retId stays Null until the hatch
      // has been appended.
      acadDb.ObjectId retId = new acadDb.ObjectId();
      try {
        using (acadDb.Transaction ts = db.TransactionManager.StartTransaction()) {
          acadDb.BlockTable bt = ts.GetObject(db.BlockTableId, acadDb.OpenMode.ForRead) as acadDb.BlockTable;
          acadDb.BlockTableRecord btr;
          // InModelSpace picks the owner block: model space when true, paper space when false. The
          // same owner's draw order table is used further down.
          if (InModelSpace)
            btr = ts.GetObject(bt[acadDb.BlockTableRecord.ModelSpace], acadDb.OpenMode.ForWrite) as acadDb.BlockTableRecord;

          else
            btr = ts.GetObject(bt[acadDb.BlockTableRecord.PaperSpace], acadDb.OpenMode.ForWrite) as acadDb.BlockTableRecord;
          acadDb.Hatch hatch = new acadDb.Hatch();
          hatch.SetDatabaseDefaults();
          // The pattern is set before the style and pattern properties. In the user-defined case
          // below it is replaced by "_USER".
          hatch.SetHatchPattern(hatchPatternType, hatchPatternName);
          hatch.HatchStyle = hatchStyle;
          // hatchOrigin is taken as object and applied only when it is a boxed Point2d. Any other
          // type is ignored and the default origin stays.
          if (hatchOrigin != null) {
            if (hatchOrigin.GetType() == typeof(acadGe.Point2d)) {
              hatch.Origin = (acadGe.Point2d)hatchOrigin;
            }
          }
          // The pattern type decides which numeric arguments are used. Custom patterns take angle
          // and scale. Predefined patterns take them unless the pattern is SOLID. User-defined
          // patterns take angle, spacing from interval, and the double flag, and ignore scale.
          switch (hatchPatternType) {
            case acadDb.HatchPatternType.CustomDefined:
              hatch.PatternAngle = angle;
              hatch.PatternScale = scale;
              break;

            case acadDb.HatchPatternType.PreDefined:
              if (hatchPatternName != "SOLID") {
                hatch.PatternAngle = angle;
                hatch.PatternScale = scale;
              }
              break;

            case acadDb.HatchPatternType.UserDefined:
              hatch.SetHatchPattern(hatchPatternType, "_USER");
              hatch.PatternDouble = patternDouble;
              hatch.PatternAngle = angle;
              hatch.PatternSpace = interval;
              break;
          }
          // Converts a transparency percentage into an alpha byte with integer arithmetic: 0 gives
          // 255 (opaque), 50 gives 12750/100 = 127, and 100 gives 0. Values outside 0 to 100 fall
          // outside a byte, and Convert.ToByte then throws an OverflowException, which this
          // method's handler does not catch.
          byte nTransparence = Convert.ToByte((255 * (100 - transparency)) / 100);
          hatch.Transparency = new acadColor.Transparency(nTransparence);
          // The layer is applied only when ExistLayer finds it. Otherwise the hatch keeps the
          // layer given by SetDatabaseDefaults.
          if (!string.IsNullOrEmpty(LayerName)) {
            if (ExistLayer(LayerName) != acadDb.ObjectId.Null) {
              hatch.Layer = LayerName;
            }
          }
          if (EntityColor != null) {
            hatch.Color = EntityColor;
          }
          if (EntityLType != null) {
            hatch.Linetype = EntityLType;
          }
          hatch.LineWeight = LineWeight;
          hatch.SetHatchPattern(hatchPatternType, hatchPatternName);
          // The hatch is added to the database and to the transaction before Associative is set
          // and the loops are appended. This is the order used for associative hatches, whose
          // loops refer to boundary objects by their ids.
          btr.AppendEntity(hatch);
          ts.AddNewlyCreatedDBObject(hatch, true);
          hatch.Associative = associative;
          // Each boundary id becomes its own loop of the same loop type. Three closed polylines,
          // for example, give three separate loops rather than one combined loop.
          foreach (acadDb.ObjectId objId in ObjectIds) {
            acadDb.ObjectIdCollection objIds = new acadDb.ObjectIdCollection() { objId };
            hatch.AppendLoop(hatchLoopTypes, objIds);
          }
          // EvaluateHatch computes the fill from the loops just appended, so it has to come after
          // the last AppendLoop.
          hatch.EvaluateHatch(true);
          retId = hatch.ObjectId;
          // The draw order table belongs to the space the hatch was added to. The hatch is moved
          // to the bottom so its boundaries and nearby entities draw over it, or to the top when
          // SendBack is false.
          acadDb.DrawOrderTable drawOrderTable = ts.GetObject(btr.DrawOrderTableId, acadDb.OpenMode.ForWrite) as acadDb.DrawOrderTable;
          if (drawOrderTable != null) {
            acadDb.ObjectIdCollection objIds = new acadDb.ObjectIdCollection() { hatch.ObjectId };
            if (SendBack)
              drawOrderTable.MoveToBottom(objIds);
            else
              drawOrderTable.MoveToTop(objIds);
          }
          // Everything above, including the draw order change, is saved in this single commit, so
          // a failure anywhere leaves no partial hatch.
          ts.Commit();
        }
        return retId;
      } catch (acadRt.Exception ex) {
        // otherwise it is other kind of error
        System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
        return acadDb.ObjectId.Null;
      } finally {
        acc_doc_lock.Dispose();
      }
    }
    #endregion Hatch

    #region Entities
    // create Xline entity
    /// <summary>
    /// AddXline, create Xline entity based on the points
    /// </summary>
    public static acadDb.ObjectId AddXline(
      acadGe.Point3d BasePoint, acadGe.Point3d SecondPoint,
      bool InModelSpace = true,
      string LayerName = null, acadColor.Color EntityColor = null, string EntityLType = null,
      acadDb.LineWeight LineWeight = acadDb.LineWeight.LineWeight000) {
      // AddXline creates a construction line that runs infinitely in both directions through
      // BasePoint, and returns its id or Null.
      Bricscad.ApplicationServices.Document doc = classes.AcFunctions.GetCurrentDoc();
      if (doc == null) return acadDb.ObjectId.Null;
      acadDb.Database db = doc.Database;
      Bricscad.ApplicationServices.DocumentLock acc_doc_lock = doc.LockDocument();
      // The default ObjectId is Null until the new line has been appended.
      acadDb.ObjectId xlineId = new acadDb.ObjectId();
      try {
        using (Teigha.DatabaseServices.Transaction ts = db.TransactionManager.StartTransaction()) {
          acadDb.BlockTable bt = ts.GetObject(db.BlockTableId, acadDb.OpenMode.ForRead) as acadDb.BlockTable;
          acadDb.BlockTableRecord btr;
          if (InModelSpace)
            btr = ts.GetObject(bt[acadDb.BlockTableRecord.ModelSpace], acadDb.OpenMode.ForWrite) as acadDb.BlockTableRecord;

          else
            btr = ts.GetObject(bt[acadDb.BlockTableRecord.PaperSpace], acadDb.OpenMode.ForWrite) as acadDb.BlockTableRecord;

          acadDb.Xline xLine = new acadDb.Xline();
          // SetDatabaseDefaults runs first, so the layer, colour and linetype assignments below
          // override the defaults only where arguments were given.
          xLine.SetDatabaseDefaults();
          xLine.BasePoint = BasePoint;
          // SecondPoint is a point on the line, and together with BasePoint it fixes the line's
          // direction.
          xLine.SecondPoint = SecondPoint;
          // Null or empty layer names, and names ExistLayer cannot find, leave the default layer
          // in place.
          if (!string.IsNullOrEmpty(LayerName)) {
            if (ExistLayer(LayerName) != acadDb.ObjectId.Null) {
              xLine.Layer = LayerName;
            }
          }
          if (EntityColor != null) {
            xLine.Color = EntityColor;
          }
          // The linetype name is assigned directly, with no lookup in the linetype table.
          if (EntityLType != null) {
            xLine.Linetype = EntityLType;
          }
          // LineWeight is always assigned, so the default argument LineWeight000 replaces the
          // database default.
          xLine.LineWeight = LineWeight;
          btr.AppendEntity(xLine);
          ts.AddNewlyCreatedDBObject(xLine, true);
          xlineId = xLine.ObjectId;
          ts.Commit();
        }
        return xlineId;
      } catch (acadRt.Exception ex) {
        // otherwise it is other kind of error
        System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
        return acadDb.ObjectId.Null;
      } finally {
        acc_doc_lock.Dispose();
      }
    }

    // create Ray entity
    /// <summary>
    /// AddRay, creates ray entity based on the points passed
    /// </summary>
    public static acadDb.ObjectId AddRay(
      acadGe.Point3d BasePoint, acadGe.Point3d SecondPoint,
      bool InModelSpace = true,
      string LayerName = null, acadColor.Color EntityColor = null, string EntityLType = null,
      acadDb.LineWeight LineWeight = acadDb.LineWeight.LineWeight000) {
      // AddRay builds a semi-infinite line with the same steps and arguments as AddXline, and
      // returns its id or Null.
      Bricscad.ApplicationServices.Document doc = classes.AcFunctions.GetCurrentDoc();
      if (doc == null) return acadDb.ObjectId.Null;
      acadDb.Database db = doc.Database;
      Bricscad.ApplicationServices.DocumentLock acc_doc_lock = doc.LockDocument();
      acadDb.ObjectId rayId = new acadDb.ObjectId();
      try {
        using (Teigha.DatabaseServices.Transaction ts = db.TransactionManager.StartTransaction()) {
          acadDb.BlockTable bt = ts.GetObject(db.BlockTableId, acadDb.OpenMode.ForRead) as acadDb.BlockTable;
          acadDb.BlockTableRecord btr;
          if (InModelSpace)
            btr = ts.GetObject(bt[acadDb.BlockTableRecord.ModelSpace], acadDb.OpenMode.ForWrite) as acadDb.BlockTableRecord;
          else
            btr = ts.GetObject(bt[acadDb.BlockTableRecord.PaperSpace], acadDb.OpenMode.ForWrite) as acadDb.BlockTableRecord;


          // A ray starts at BasePoint and runs without end past SecondPoint; it does not extend
          // behind BasePoint.
          acadDb.Ray ray = new acadDb.Ray();
          ray.SetDatabaseDefaults();
          ray.BasePoint = BasePoint;
          ray.SecondPoint = SecondPoint;
          if (!string.IsNullOrEmpty(LayerName)) {
            if (ExistLayer(LayerName) != acadDb.ObjectId.Null) {
              ray.Layer = LayerName;
            }
          }
          if (EntityColor != null) {
            ray.Color = EntityColor;
          }
          if (EntityLType != null) {
            ray.Linetype = EntityLType;
          }
          ray.LineWeight = LineWeight;
          btr.AppendEntity(ray);

          ts.AddNewlyCreatedDBObject(ray, true);
          rayId = ray.ObjectId;
          ts.Commit();
        }
        return rayId;
      } catch (acadRt.Exception ex) {
        // otherwise it is other kind of error
        System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
        return acadDb.ObjectId.Null;
      } finally {
        acc_doc_lock.Dispose();
      }
    }

    // create text entity
    // https://forums.autodesk.com/t5/net/problem-to-insert-text-in-the-set-alignment-point/td-p/5451667/page/2
    /// <summary>
    /// AddDbText, creates dbtext entity based on point and justify prop passed
    /// </summary>
    public static acadDb.ObjectId AddDbText(
      string text, acadGe.Point3d position, double height, double rotation,
      acadDb.AttachmentPoint justify,
      string StyleName = null,
      bool InModelSpace = true,
      string LayerName = null, acadColor.Color EntityColor = null, string EntityLType = null,
      acadDb.LineWeight LineWeight = acadDb.LineWeight.LineWeight000) {
      // AddDbText creates single-line text at position with the given height, rotation,
      // justification and optional style, and returns the new id or Null.
      Bricscad.ApplicationServices.Document doc = classes.AcFunctions.GetCurrentDoc();
      if (doc == null) return acadDb.ObjectId.Null;
      acadDb.Database db = doc.Database;
      Bricscad.ApplicationServices.DocumentLock acc_doc_lock = doc.LockDocument();
      acadDb.ObjectId txtId = acadDb.ObjectId.Null;
      try {
        using (Teigha.DatabaseServices.Transaction ts = db.TransactionManager.StartTransaction()) {
          acadDb.BlockTable bt = ts.GetObject(db.BlockTableId, acadDb.OpenMode.ForRead) as acadDb.BlockTable;
          acadDb.BlockTableRecord btr;
          if (InModelSpace)
            btr = ts.GetObject(bt[acadDb.BlockTableRecord.ModelSpace], acadDb.OpenMode.ForWrite) as acadDb.BlockTableRecord;
          else
            btr = ts.GetObject(bt[acadDb.BlockTableRecord.PaperSpace], acadDb.OpenMode.ForWrite) as acadDb.BlockTableRecord;

          acadDb.DBText txt = new acadDb.DBText();
          txt.SetDatabaseDefaults();
          txt.TextString = text;
          txt.Position = position;
          txt.Height = height;
          txt.Rotation = rotation;
          // Justify is set before AlignmentPoint, and both points receive the same position. This
          // places the text at position whether or not the justification is the default left
          // baseline.
          txt.Justify = justify;
          txt.AlignmentPoint = position;
          // A null, empty or whitespace style name skips the lookup. A name the table does not
          // have also leaves the default style from SetDatabaseDefaults.
          if (!string.IsNullOrWhiteSpace(StyleName)) {
            // The text style table is opened for read only, since it is only queried.
            acadDb.TextStyleTable tst = ts.GetObject(doc.Database.TextStyleTableId, acadDb.OpenMode.ForRead) as acadDb.TextStyleTable;
            if (tst.Has(StyleName)) {
              // The style id comes from tst.GetField(StyleName) and is used only after Has
              // confirmed that the name exists.
              txt.TextStyleId = tst.GetField(StyleName);
            }
          }
          if (!string.IsNullOrEmpty(LayerName)) {
            if (ExistLayer(LayerName) != acadDb.ObjectId.Null) {
              txt.Layer = LayerName;
            }
          }
          if (EntityColor != null) {
            txt.Color = EntityColor;
          }
          if (EntityLType != null) {
            txt.Linetype = EntityLType;
          }
          txt.LineWeight = LineWeight;
          // The text is appended to the chosen space before AddNewlyCreatedDBObject, the same
          // order used by the other creators in this class.
          btr.AppendEntity(txt);
          ts.AddNewlyCreatedDBObject(txt, true);
          txtId = txt.ObjectId;
          ts.Commit();
        }
        return txtId;
      } catch (acadRt.Exception ex) {
        // otherwise it is other kind of error
        System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
        return acadDb.ObjectId.Null;
      } finally {
        acc_doc_lock.Dispose();
      }
    }

    /// <summary>
    /// AddMText, creates mtext entity based on point, textheight, justify
    /// rotation passed
    /// </summary>
    public static acadDb.ObjectId AddMText(
      string TextString, acadGe.Point3d InsertionPoint,
      double TextHeight = 0.25, acadDb.AttachmentPoint justify = acadDb.AttachmentPoint.MiddleCenter,
      double Rotation = 0, string StyleName = null,
      acadColor.Color BackFillColor = null, // specify to use background fill
      bool InModelSpace = true,
      string LayerName = null, acadColor.Color EntityColor = null, string EntityLType = null,
      acadDb.LineWeight LineWeight = acadDb.LineWeight.LineWeight000) {
      // AddMText creates multi-line text anchored at InsertionPoint by the attachment point
      // justify, with an optional background fill, and returns the id or Null.
      Bricscad.ApplicationServices.Document doc = classes.AcFunctions.GetCurrentDoc();
      if (doc == null) return acadDb.ObjectId.Null;
      acadDb.Database db = doc.Database;
      Bricscad.ApplicationServices.DocumentLock acc_doc_lock = doc.LockDocument();
      acadDb.ObjectId mTextId = acadDb.ObjectId.Null;
      try {
        using (Teigha.DatabaseServices.Transaction ts = db.TransactionManager.StartTransaction()) {
          acadDb.BlockTable bt = ts.GetObject(db.BlockTableId, acadDb.OpenMode.ForRead) as acadDb.BlockTable;
          acadDb.BlockTableRecord btr;
          if (InModelSpace)
            btr = ts.GetObject(bt[acadDb.BlockTableRecord.ModelSpace], acadDb.OpenMode.ForWrite) as acadDb.BlockTableRecord;

          else
            btr = ts.GetObject(bt[acadDb.BlockTableRecord.PaperSpace], acadDb.OpenMode.ForWrite) as acadDb.BlockTableRecord;

          acadDb.MText mText = new acadDb.MText();
          mText.SetDatabaseDefaults();
          mText.Location = InsertionPoint;
          // Height and TextHeight both receive the same TextHeight argument, which defaults to
          // 0.25.
          mText.Height = TextHeight;
          mText.TextHeight = TextHeight;
          mText.Attachment = justify;
          mText.Rotation = Rotation;
          mText.Contents = TextString;
          // A non-null BackFillColor turns the background fill on in that colour. A null one turns
          // the fill off explicitly rather than keeping the default.
          if (BackFillColor != null) {
            mText.BackgroundFill = true;
            mText.BackgroundFillColor = BackFillColor;
          }
          else {
            mText.BackgroundFill = false; // set to false for non-opaque background
          }
          // The style lookup works as in AddDbText: blank or unknown names keep the default text
          // style.
          if (!string.IsNullOrWhiteSpace(StyleName)) {
            acadDb.TextStyleTable tst = ts.GetObject(doc.Database.TextStyleTableId, acadDb.OpenMode.ForRead) as acadDb.TextStyleTable;
            if (tst.Has(StyleName)) {
              mText.TextStyleId = tst.GetField(StyleName);
            }
          }
          if (!string.IsNullOrEmpty(LayerName)) {
            if (ExistLayer(LayerName) != acadDb.ObjectId.Null) {
              mText.Layer = LayerName;
            }
          }
          if (EntityColor != null) {
            mText.Color = EntityColor;
          }
          if (EntityLType != null) {
            mText.Linetype = EntityLType;
          }
          // As with the other creators, an unspecified LineWeight argument writes LineWeight000 to
          // the entity.
          mText.LineWeight = LineWeight;
          btr.AppendEntity(mText);
          ts.AddNewlyCreatedDBObject(mText, true);
          mTextId = mText.ObjectId;
          ts.Commit();
        }
        return mTextId;
      } catch (acadRt.Exception ex) {
        // otherwise it is other kind of error
        System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
        return acadDb.ObjectId.Null;
      } finally {
        acc_doc_lock.Dispose();
      }
    }


    /// <summary>
    /// Lists three region boolean operations by name.
    /// </summary>
    public enum BooleanOps {
      Union,
      Substraction,
      Intersection
    }
    #endregion Entities


  }
}
