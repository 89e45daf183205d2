/*
 * Wraps layer-table and entity operations on the active BricsCAD drawing in static helpers that
 * show errors in a message box instead of throwing them. Each method gets the current document
 * through GetCurrentDoc and returns a neutral value (false, null, ObjectId.Null, string.Empty, -1
 * or nothing) when there is none. Each method works in its own transaction, so calls share no
 * state beyond the drawing database and can be made in any order. A transaction that is disposed
 * without Commit is rolled back, so read-only methods and branches that find nothing leave the
 * drawing untouched. Three methods (SetObjLayer, ResetLayer, EditEntity) hold a document lock for
 * their whole run and release it in finally.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bricscad.ApplicationServices;
using Bricscad.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Colors;
using Teigha.Runtime;

namespace Parcels.classes
{
    public static partial class AcFunctions
    {
        /// <summary>
        /// Moves one entity onto a layer that already exists. The change happens only when the
        /// layer table has the name, the id is valid and the object opens as an Entity. False comes
        /// only from a missing document or a caught exception, so true alone does not prove the
        /// entity moved.
        /// </summary>
        public static bool SetObjLayer(string LayerName, ObjectId ObjId, out string ErrMsg)
        {
            ErrMsg = string.Empty;

            Document doc = GetCurrentDoc();

            if (doc == null)
                return false;

            Database db = doc.Database;
            // The lock is released in the finally block on every path, including the return from
            // the catch.
            DocumentLock dl = doc.LockDocument();

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    if ((tr.GetObject(db.LayerTableId, OpenMode.ForRead, false, true) is LayerTable oLayers) && null != oLayers)
                    {
                        if (oLayers.Has(LayerName))
                        {
                            if (ObjId.IsValid)
                            {
                                if ((tr.GetObject(ObjId, OpenMode.ForWrite) is Entity ent) && null != ent)
                                {
                                    ent.Layer = LayerName;
                                    // Commit sits inside the innermost branch, so any failed check
                                    // leaves the transaction to roll back when the using block
                                    // disposes it.
                                    tr.Commit();
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                dl.Dispose();
            }
        }

        /// <summary>
        /// Returns every layer name in the order the layer table enumerates them. Null means no
        /// document or a caught error, which lets callers tell failure apart from a list. The
        /// method is read-only, so the transaction is never committed.
        /// </summary>
        public static List<string> GetListLayers()
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return null;

            Database db = doc.Database;
            List<string> items = new List<string>();

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    LayerTable oLayers = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                    // Enumerating a LayerTable yields ObjectIds, and each one is opened read-only
                    // just to read its Name.
                    foreach (ObjectId oId in oLayers)
                    {
                        LayerTableRecord oLayer = tr.GetObject(oId, OpenMode.ForRead) as LayerTableRecord;
                        items.Add(oLayer.Name);
                    }
                }
                return items;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
        }

        /// <summary>
        /// Looks a layer up by name and returns its record id. ObjectId.Null stands for an absent
        /// name, no open document or a caught error, so callers test the result with IsNull.
        /// </summary>
        public static ObjectId ExistLayer(string LayerName)
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return ObjectId.Null;

            Database db = doc.Database;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    if ((tr.GetObject(db.LayerTableId, OpenMode.ForRead, false) is LayerTable oLayers) && null != oLayers)
                    {
                        if (oLayers.Has(LayerName))
                        {
                            // The indexer turns the name into an id. Passing false for openErased
                            // keeps an erased record from opening, so an erased match falls
                            // through to ObjectId.Null.
                            if (oLayers[LayerName].GetObject(OpenMode.ForRead, false, true) is LayerTableRecord lay && null != lay)
                            {
                                return lay.ObjectId;
                            }
                        }
                    }

                    return ObjectId.Null;
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return ObjectId.Null;
            }
        }

        /// <summary>
        /// Returns the id of the named layer, creating the layer first when the table lacks the
        /// name. An existing layer comes back unchanged, so LayerColor is applied only to a layer
        /// created here. A null color keeps the new record's default.
        /// </summary>
        public static ObjectId CreateLayer(string LayerName, Color LayerColor = null)
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return ObjectId.Null;

            Database db = doc.Database;
            ObjectId oId = ObjectId.Null;

            try 
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    LayerTable oLayers = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                    if (!oLayers.Has(LayerName))
                    {
                        using (LayerTableRecord oLayer = new LayerTableRecord())
                        {
                            oLayer.Name = LayerName;

                            if (LayerColor != null)
                            {
                                oLayer.Color = LayerColor;
                            }

                            // Append the new layer to the layer table
                            tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                            // The ForWrite open just above upgrades the layer table so that Add
                            // can modify it. The new record only has a usable ObjectId after Add,
                            // which is why oId is read afterwards.
                            oLayers.Add(oLayer);
                            oId = oLayer.ObjectId;

                            // Registering the new record with the transaction makes Commit keep it
                            // and a rollback discard it.
                            tr.AddNewlyCreatedDBObject(oLayer, true);
                        }

                        // Commit the changes
                        tr.Commit();
                    }
                    else
                    {
                        // the layer exists
                        foreach (ObjectId o in oLayers)
                        {
                            // For an existing layer, names are compared trimmed and upper-cased,
                            // so a request for "parcels" matches a record named "Parcels".
                            // Continue does not leave the loop, so the last matching record wins.
                            // Nothing is written on this path, and the transaction ends
                            // uncommitted.
                            if (tr.GetObject(o, OpenMode.ForRead, false, true) is LayerTableRecord oLayer && null != oLayer)
                            {
                                if (oLayer.Name.Trim().ToUpper() == LayerName.Trim().ToUpper())
                                {
                                    oId = o;
                                    continue;
                                }
                            }
                        }
                    }
                }
                return oId;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return ObjectId.Null;
            }
        }

        /// <summary>
        /// Makes the named layer current after thawing, unlocking and turning it on, because a
        /// frozen layer cannot be current. Nothing is committed when the name is absent or the
        /// layer is already current.
        /// </summary>
        public static void SetCurrentLayer(string LayerName)
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return;

            Database db = doc.Database;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    LayerTable oLayers = tr.GetObject(db.LayerTableId, OpenMode.ForWrite, false, true) as LayerTable;
                    if (null == oLayers)
                        return;

                    // Find the layer table record that corresponds to the specified layer name
                    if (oLayers.Has(LayerName))
                    {
                        foreach (ObjectId oId in oLayers)
                        {
                            // Each record is opened for write while it is scanned, but only the
                            // record whose trimmed, upper-cased name matches is modified.
                            if (tr.GetObject(oId, OpenMode.ForWrite, false, true) is LayerTableRecord oLayer && null != oLayer)
                            {
                                if (oLayer.Name.Trim().ToUpper() == LayerName.Trim().ToUpper())
                                {
                                    if (oLayer.ObjectId != db.Clayer)
                                    {
                                        oLayer.IsFrozen = false;
                                        oLayer.IsLocked = false;
                                        oLayer.IsOff = false;
                                        
                                        // Set the current layer to the found layer record
                                        db.Clayer = oLayer.ObjectId;

                                        // Commit the changes
                                        tr.Commit();
                                        // Break stops the scan after the first match that was
                                        // changed. A match that is already current does not break,
                                        // so the scan goes on through the remaining records.
                                        break; ;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Reads the current-layer id straight from the database. No transaction is needed because
        /// only the id is read, not the record.
        /// </summary>
        public static ObjectId GetCurrentLayerId()
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return ObjectId.Null;

            return doc.Database.Clayer;
        }

        /// <summary>
        /// Opens the record behind the database's current-layer id to read its name. string.Empty
        /// covers no document, an id that doesn't open as a layer record, and a caught error.
        /// </summary>
        public static string GetCurrentLayerName()
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return string.Empty;

            Database db = doc.Database;

            try 
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // Open the current layer record
                    if (tr.GetObject(db.Clayer, OpenMode.ForRead, false, true) is LayerTableRecord oLayer && null != oLayer)
                    {
                        return oLayer.Name;
                    }

                    return string.Empty;
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return string.Empty;
            }
        }

        /// <summary>
        /// Applies the off, frozen and locked flags to a named layer. Frozen and locked are skipped
        /// while the layer is current. For example, SetLayerStatus("0", true, true, true) on a
        /// current layer "0" only turns it off.
        /// </summary>
        public static void SetLayerStatus(string LayerName, bool isOff, bool isFrozen, bool isLocked)
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return;

            Database db = doc.Database;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    LayerTable oLayers = tr.GetObject(db.LayerTableId, OpenMode.ForRead, false, true) as LayerTable;
                    if (null == oLayers)
                        return;

                    if (tr.GetObject(oLayers[LayerName], OpenMode.ForWrite, false, true) is LayerTableRecord layer && null != layer)
                    {
                        if (db.Clayer != oLayers[LayerName])
                        {
                            layer.IsFrozen = isFrozen;
                            layer.IsLocked = isLocked;
                        }

                        // The off flag is applied whether or not the layer is current.
                        layer.IsOff = isOff;

                        // Commit the changes
                        tr.Commit();
                    }
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Fills the four ref flags from the named layer and returns true. On false the flags keep
        /// the caller's values, so callers should initialise them and check the result before using
        /// them.
        /// </summary>
        public static bool GetLayerStatus(string LayerName, ref bool IsCurrent, ref bool isOff, ref bool isFrozen, ref bool isLocked)
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return false;

            Database db = doc.Database;

            try 
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    LayerTable oLayers = tr.GetObject(db.LayerTableId, OpenMode.ForRead, false, true) as LayerTable;
                    if (null == oLayers)
                        return false;

                    if (tr.GetObject(oLayers[LayerName], OpenMode.ForWrite, false, true) is LayerTableRecord layer && null != layer)
                    {
                        // IsCurrent is true only when this record's id equals the database's
                        // current-layer id.
                        IsCurrent = db.Clayer == oLayers[LayerName];
                        isFrozen = layer.IsFrozen;
                        isOff = layer.IsOff;
                        isLocked = layer.IsLocked;
                        return true;
                    }

                    return false;
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Replaces a layer's Color with whatever the given Color object holds, such as an ACI
        /// index or a true color. Nothing happens when the name is absent.
        /// </summary>
        public static void SetLayerColor(string LayerName, Color color)
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return;

            Database db = doc.Database;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    LayerTable oLayers = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                    if (null == oLayers)
                        return;

                    if (oLayers.Has(LayerName))
                    {
                        LayerTableRecord layer = tr.GetObject(oLayers[LayerName], OpenMode.ForWrite) as LayerTableRecord;
                        layer.Color = color;

                        tr.Commit();
                    }
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Assigns a linetype to a layer only when both the layer and the linetype are already in
        /// their tables. A linetype that isn't in the drawing's linetype table leaves the layer
        /// unchanged, and no message is shown.
        /// </summary>
        public static void SetLayerLType(string LayerName, string LTypeName)
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return;

            Database db = doc.Database;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    LayerTable oLayers = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                    if (null == oLayers)
                        return;

                    if (oLayers.Has(LayerName))
                    {
                        LinetypeTable oLTypes = tr.GetObject(db.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;

                        if (null != oLTypes)
                        {
                            if (oLTypes.Has(LTypeName))
                            {
                                if (tr.GetObject(oLayers[LayerName], OpenMode.ForWrite) is LayerTableRecord layer && null != layer)
                                {
                                    // The linetype table's indexer turns the name into the record
                                    // id that LinetypeObjectId expects.
                                    layer.LinetypeObjectId = oLTypes[LTypeName];

                                    tr.Commit();
                                }
                            }
                        }
                    }
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Erases every entity on the named layer but keeps the layer record. RemoveLayer can then
        /// delete the layer once nothing references it.
        /// </summary>
        public static void ResetLayer(string LayerName)
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return;

            Database db = doc.Database;
            Editor ed = doc.Editor;
            DocumentLock dl = doc.LockDocument();

            try
            {
                // Filtering by layer name
                TypedValue[] ftrLayer = new TypedValue[1] { new TypedValue((int)DxfCode.LayerName, LayerName) };
                // The filter matches DXF group 8, the layer name, against LayerName. SelectAll
                // then searches the whole drawing without prompting the user.
                SelectionFilter flt = new SelectionFilter(ftrLayer);

                // Get the entire drawing
                PromptSelectionResult psr = ed.SelectAll(flt);
                // Any status other than OK, including the one SelectAll gives when nothing
                // matches, skips the erase step.
                if (psr.Status == PromptStatus.OK)
                {
                    SelectionSet ss = psr.Value;
                    ObjectId[] ids = ss.GetObjectIds();

                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        try
                        {
                            bool bCommit = false;

                            for (int nCnt = 0; nCnt < ids.Length; ++nCnt)
                            {
                                // Passing true as the last argument lets entities on a locked
                                // layer be opened for write, and the second argument skips
                                // already-erased ones.
                                if (tr.GetObject(ids[nCnt], OpenMode.ForWrite, false, true) is Entity ent && null != ent)
                                {
                                    if (!ent.IsErased)
                                    {
                                        ent.Erase();
                                        bCommit = true;
                                    }
                                }
                            }

                            // bCommit stays false when nothing was erased, so that transaction
                            // rolls back instead of committing.
                            if (bCommit)
                            {
                                tr.Commit();
                            }
                        }
                        catch (Teigha.Runtime.Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            // The explicit Abort rolls back any erasures made before the failure.
                            // The finally block still releases the document lock after this
                            // return.
                            tr.Abort();
                            return;
                        }
                    }
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                dl.Dispose();
            }        
        }

        /// <summary>
        /// Deletes a layer only when the database reports that it can be purged. Returns true only
        /// after both the erase and the commit succeed.
        /// </summary>
        public static bool RemoveLayer(string LayerName)
        {
            // base layer cannot be removed
            if (LayerName == "0")
                return false;

            Document doc = GetCurrentDoc();

            if (doc == null)
                return false;

            Database db = doc.Database;

            try 
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    LayerTable oLayers = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                    if (oLayers.Has(LayerName))
                    {
                        ObjectIdCollection ids = new ObjectIdCollection() { oLayers[LayerName] };
                        // Purge removes from the collection every id that is still referenced, for
                        // example by a layer holding entities or the current layer. An empty
                        // collection afterwards means the layer is in use.
                        db.Purge(ids);

                        if (ids.Count > 0)
                        {
                            LayerTableRecord oLayer = tr.GetObject(ids[0], OpenMode.ForWrite) as LayerTableRecord;

                            try 
                            {
                                // Erase(true) marks the record erased, and the commit that follows
                                // makes the removal permanent.
                                oLayer.Erase(true);
                                tr.Commit();
                                return true;
                            }
                            catch(Teigha.Runtime.Exception ex)
                            {
                                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return false;
                            }
                        }
                        else
                        {
                            // Reached when Purge rejected the layer. The warning appends the layer
                            // name to the text returned by AppModule.Translate.
                            MessageBox.Show(AppModule.Translate("IMPOSSIBLE_PURGE_LAYER", "Impossible purge layer") + " " + LayerName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    // Reached when the name is absent or the purge was refused.
                    return false;
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Counts the entities on a layer with the same filtered SelectAll that ResetLayer uses. -1
        /// covers no document, a non-OK selection and a caught error. An empty match does not give
        /// an OK status, so an empty layer also yields -1 rather than 0.
        /// </summary>
        public static int CountObjectsFromLayer(string LayerName)
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return -1;

            Editor ed = doc.Editor;

            try 
            {
                // Filtering by layer name
                TypedValue[] ftrLayer = new TypedValue[1] { new TypedValue((int)DxfCode.LayerName, LayerName) };
                SelectionFilter flt = new SelectionFilter(ftrLayer);

                // Get the entire drawing
                PromptSelectionResult psr = ed.SelectAll(flt);
                if (psr.Status == PromptStatus.OK)
                {
                    SelectionSet ss = psr.Value;
                    ObjectId[] ids = ss.GetObjectIds();

                    // The count is the number of ids in the selection set.
                    return ids.Length;
                }

                return -1;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return -1;
            }
        }

        /// <summary>
        /// Sets a layer's color by AutoCAD Color Index; for example, ACIColor 1 gives red. Unlike
        /// the other methods, the catch takes any System.Exception, so non-Teigha errors are also
        /// shown instead of propagating.
        /// </summary>
        public static void ChangeLayerColor(string LayerName, short ACIColor)
        {
            Document doc = GetCurrentDoc();
            
            if (doc == null)
                return;

            Database db = doc.Database;

            try
            {
                LayerTableRecord layer = null;

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    LayerTable oLayers = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                    if (oLayers.Has(LayerName))
                    {
                        layer = tr.GetObject(oLayers[LayerName], OpenMode.ForWrite) as LayerTableRecord;

                        // Specify a new ColorIndex for the layer record:
                        layer.Color = Color.FromColorIndex(ColorMethod.ByAci, ACIColor);
                    }

                    // Commit the changes
                    tr.Commit();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Changes selected properties of one entity, applying each optional argument only when it
        /// is given: names that aren't blank and a color that isn't null. Line weight is applied
        /// only when ApplyLineWeight is true, because its default, ByLayer, is itself a valid value
        /// to set.
        /// </summary>
        public static void EditEntity(ObjectId EntityId, string NewLayerName = null, Color NewEntityColor = null, string NewEntityLType = null, bool ApplyLineWeight = false, LineWeight NewEntityWeight = LineWeight.ByLayer)
        {
            Document doc = GetCurrentDoc();

            if (doc == null)
                return;

            Database db = doc.Database;
            DocumentLock dl = doc.LockDocument();
            
            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Entity ent = tr.GetObject(EntityId, OpenMode.ForRead) as Entity;
                    if (null == ent)
                        return;

                    // The entity is opened for read and then switched to write with UpgradeOpen
                    // before any property is changed.
                    ent.UpgradeOpen();

                    if (!string.IsNullOrWhiteSpace(NewLayerName))
                    {
                        // No layer record is created here, so a new layer name should be made with
                        // CreateLayer before it is assigned.
                        ent.Layer = NewLayerName;
                    }

                    if (!string.IsNullOrWhiteSpace(NewEntityLType))
                    {
                        ent.Linetype = NewEntityLType;
                    }

                    if (NewEntityColor != null)
                    {
                        ent.Color = NewEntityColor;
                    }

                    if (ApplyLineWeight)
                    {
                        ent.LineWeight = NewEntityWeight;
                    }

                    // The commit runs even when no optional argument was given, in which case the
                    // entity stays as it was.
                    tr.Commit();
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                dl.Dispose();
            }            
        }
    }
}
