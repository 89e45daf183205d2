/*
 * Wraps BricsCAD command-line prompts, on-screen selection and polyline offsetting for the rest of
 * the program. Every helper first calls GetCurrentDoc. That call shows an error box and returns
 * null when no drawing is open, and each helper then returns its own "nothing" value. The prompt
 * helpers build an options object, call the active document's Editor, and map the prompt status to
 * a result. The mixed helpers return object, so a caller tells a keyword (string) from a number or
 * point (boxed value) by its runtime type, and null means cancel or no input. The selection
 * helpers turn picked or filtered ObjectIds into AcEntity lists through GetEntityFromObjectId.
 * AddOffsetPolyline edits model space inside a document lock and a transaction.
 */
using System;
using System.Windows.Forms;
using Bricscad.ApplicationServices;
using Bricscad.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.Runtime;

namespace Parcels.classes
{
    public static partial class AcFunctions
    {
        /// <summary>
        /// determines if there are opened drawings
        /// </summary>
        public static int DwgCount()
        {
            // The number of documents open in the application; zero means no drawing is open,
            // which is the case GetCurrentDoc guards against.
            return Bricscad.ApplicationServices.Application.DocumentManager.Count;
        }

        /// <summary>
        /// Gets the active document
        /// </summary>
        /// <returns>active document</returns>
        public static Document GetCurrentDoc()
        {
            //  Get a reference to the BricsCAD document object and database
            if (DwgCount() == 0)
            {
                // The box is modal and appears on every call made while no drawing is open, so
                // each prompt helper that runs in that state shows it once before returning. The
                // text is fetched through AppModule.Translate with a key and an English fallback.
                MessageBox.Show(AppModule.Translate("NO_DRAWINGS_OPENED", "There is no drawing open."), @"Error", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                // Callers treat null as "no drawing" and must check for it before touching the
                // document.
                return null;
            }

            // The document that currently has focus; commands that switch documents change what
            // later calls return.
            return Bricscad.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
        }

        /// <summary>
        /// Gets a string from user
        /// </summary>
        /// <param name="prompt">message for user</param>
        /// <param name="DefaultValue">defualt value for input space</param>
        /// <param name="UseDefaultValue">Specifies whether to use the default value</param>
        /// <param name="AllowSpaces">Specifies whether the string can contain spaces</param>
        /// <returns>The information entered by the user. It returns an empty string if the information is not valid or if the user has not introduced any information.
        /// If it returns null, the operation has been cancelled
        /// </returns>
        public static string GetStringFromUser(string prompt, bool AllowSpaces, bool UseDefaultValue,
                                               string DefaultValue)
        {
            // Null here means no drawing. Any prompt status other than OK (Escape, for example)
            // also gives null below, so callers cannot tell the two apart.
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }

            // Declare options specifying how user should be prompted     
            var pStrOpts = new PromptStringOptions(prompt)
                           {
                               AllowSpaces = AllowSpaces,
                               DefaultValue = DefaultValue,
                               UseDefaultValue = UseDefaultValue
                           };
            // Blocks until the user answers. With AllowSpaces false a space ends the input the
            // same way Enter does, so only a single word can be entered.
            PromptResult pStr = doc.Editor.GetString(pStrOpts);        
            // Return of value input by user
            if (pStr.Status == PromptStatus.OK)
            {
                // StringResult is whatever the user typed, and it may be empty if they only
                // pressed Enter. With UseDefaultValue set, Enter gives DefaultValue instead.
                return pStr.StringResult;
            }
            return null;
        }

        /// <summary>
        /// The point is returned as a boxed Point3d so that null can mean no point (cancelled, or
        /// Enter).
        /// </summary>
        public static object GetPointObj(string prompt, bool LimitsChecked, bool UseBasePoint, Point3d BasePoint)
        {
            // Null has three meanings here: no drawing, a non-OK prompt status, or a caught Teigha
            // exception. On success the caller must unbox the result as Point3d.
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }
            try
            {
                // AllowNone lets the user finish the prompt with Enter, which produces a non-OK
                // status and therefore null. Typed text is accepted by the prompt but is not
                // returned to the caller either.
                var pPtOpts = new PromptPointOptions(prompt) { AllowArbitraryInput = true, AllowNone = true };
                if (UseBasePoint)
                {
                    pPtOpts.UseBasePoint = true;
                    // With a base point the editor draws a rubber-band line from BasePoint to the
                    // cursor while the user picks.
                    pPtOpts.BasePoint = BasePoint;
                }
                else
                {
                    UseBasePoint = false;
                }
                // When true, points outside the drawing limits are refused by the prompt.
                pPtOpts.LimitsChecked = LimitsChecked;
                // Only an OK status yields a point. Every other status, including Enter and typed
                // text, falls through to null.
                PromptPointResult pPtRes = doc.Editor.GetPoint(pPtOpts);
                // Return of value input by user
                return pPtRes.Status.Equals(PromptStatus.OK) ? (object)pPtRes.Value : null;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // Only Teigha runtime exceptions are reported in a message box; any other
                // exception type reaches the caller.
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Gets an option from user
        /// </summary>
        /// <param name="prompt">message for user</param>
        /// <param name="ListOptions">keywords list</param>
        /// <param name="DefaultValue">defualt value for input space</param>
        /// <returns>The string with the value chosen by the user. If cancelled, returns null</returns>
        public static string GetStringOptions(string prompt, string ListOptions, string DefaultValue)
        {
            // Returns the chosen keyword, or null for no drawing, cancel or Enter.
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }
            // Declare options specifying how user should be prompted            
            var pKeyOpts = new PromptKeywordOptions(prompt , ListOptions)
                               {
                                   AllowArbitraryInput = false,
                                   AllowNone = true
                               };
            // DefaultValue becomes the keyword offered as the default in the prompt; it should be
            // one of the keywords in ListOptions.
            pKeyOpts.Keywords.Default = DefaultValue;
            // AllowArbitraryInput is false, so only listed keywords end the prompt with OK.
            // AllowNone lets Enter end it with a non-OK status, which gives null.
            PromptResult pKeyRes = doc.Editor.GetKeywords(pKeyOpts);
            // Return of value input by user
            if (pKeyRes.Status == PromptStatus.OK)
            {
                return pKeyRes.StringResult;
            }
            return null;
        }

        /// <summary>
        /// The result is a string when a keyword was chosen, a boxed int when a number was entered,
        /// and null otherwise. Callers test the type, for example with "is string", before casting.
        /// For example, ListKeyWords "Yes,No" with separator ',' registers the two keywords Yes and
        /// No.
        /// </summary>
        public static object GetIntegerOrKeywordFromUser(string prompt, string ListKeyWords,
                                                         char separator,
                                                         string DefaultValue,
                                                         bool AllowZero, bool AllowNegative, bool AllowNone)
        {
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }     
            // Declare options specifying how user should be prompted
            var pIntOpts = new PromptIntegerOptions(prompt)
                               {
                                   AllowZero = AllowZero,
                                   AllowNegative = AllowNegative,
                                   AllowNone = AllowNone
                               };
            // Keywords, and with them the default, are registered only when the list has visible
            // text. A blank list ignores DefaultValue and leaves a plain integer prompt.
            if (!string.IsNullOrWhiteSpace(ListKeyWords))
            {
                // Entries are used exactly as Split returns them, with no trimming. "A, B"
                // therefore registers "A" and " B".
                string[] keys = ListKeyWords.Split(separator);
                foreach (string stdKey in keys)
                {
                    pIntOpts.Keywords.Add(stdKey);
                }
                // The default is set after the loop so it can name any of the keywords just added.
                pIntOpts.Keywords.Default = DefaultValue;
            }
            // AllowZero and AllowNegative are enforced by the editor, which re-prompts until it
            // gets an acceptable value, so a returned number already satisfies them.
            PromptIntegerResult pIntRes = doc.Editor.GetInteger(pIntOpts);
            // Keyword is tested before OK because a keyword answer carries its text in
            // StringResult, not in Value.
            if (pIntRes.Status == PromptStatus.Keyword)
            {
                return pIntRes.StringResult;
            }
            if (pIntRes.Status.Equals(PromptStatus.OK))
            {
                // Boxed as int; unbox with (int), not with another numeric type.
                return pIntRes.Value;
            }
            // Reached on cancel, on Enter when AllowNone is true, and on any other status.
            return null;
        }

        /// <summary>
        /// Follows the same path as the integer helper, but the number comes back as a boxed
        /// double.
        /// </summary>
        public static object GetDoubleOrKeywordFromUser(string prompt, string ListKeyWords, 
                                                        char separator,
                                                        string DefaultValue,
                                                        bool AllowZero, bool AllowNegative, bool AllowNone)
        {
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }
            // Declare options specifying how user should be prompted
            var pDblOpts = new PromptDoubleOptions(prompt)
                               {
                                   AllowZero = AllowZero,
                                   AllowNegative = AllowNegative,
                                   AllowNone = AllowNone
                               };
            // Without keywords, DefaultValue is not used at all.
            if (!string.IsNullOrWhiteSpace(ListKeyWords))
            {
                string[] keys = ListKeyWords.Split(separator);
                foreach (string stdKey in keys)
                {
                    pDblOpts.Keywords.Add(stdKey);
                }
                pDblOpts.Keywords.Default = DefaultValue;
            }            
            // The editor checks AllowZero and AllowNegative itself before returning OK.
            PromptDoubleResult pDblRes = doc.Editor.GetDouble(pDblOpts);
            // A keyword is returned as its string so callers can branch on it before reading any
            // number.
            if (pDblRes.Status == PromptStatus.Keyword)
            {
                return pDblRes.StringResult;
            }

            // Return of value input by user
            if (pDblRes.Status.Equals(PromptStatus.OK))
            {
                // Boxed double; a caller that unboxes it as int would throw.
                return pDblRes.Value;
            }
            return null;
        }

        /// <summary>
        /// Angle variant of the same pattern: a keyword string, a boxed double angle in radians, or
        /// null.
        /// </summary>
        public static object GetAngleOrKeywordFromUser(string prompt, string ListKeyWords,
                                                       char separator, string DefaultValue,
                                                       bool AllowZero, bool AllowNone,
                                                       bool UseBasePoint, Point3d BasePoint)
        {
            // Null here means no drawing; the same null also covers cancel below.
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }        
            // Declare options specifying how user should be prompted     
            var pAngOpts = new PromptAngleOptions(prompt)
                               {
                                   AllowZero = AllowZero,
                                   AllowNone = AllowNone,
                                   BasePoint = BasePoint,
                                   UseBasePoint = UseBasePoint
                               };
            // Keywords and the default are skipped entirely when the list is blank.
            if (!string.IsNullOrWhiteSpace(ListKeyWords))
            {
                string[] keys = ListKeyWords.Split(separator);
                foreach (string stdKey in keys)
                {
                    pAngOpts.Keywords.Add(stdKey);
                }
                pAngOpts.Keywords.Default = DefaultValue;
            }
            // The editor returns the angle in radians, whether the user typed it or picked it.
            PromptDoubleResult pAngRes = doc.Editor.GetAngle(pAngOpts);
            // Keyword answers come back as text and are checked first.
            if (pAngRes.Status == PromptStatus.Keyword)
            {
                return pAngRes.StringResult;
            }
            
            // Return of value input by user
            if (pAngRes.Status.Equals(PromptStatus.OK))
            {
                // Boxed double in radians.
                return pAngRes.Value;
            }
            return null;
        }

        /// <summary>
        /// Distance variant: the user types a distance or picks points, and gets back a keyword
        /// string, a boxed double distance, or null.
        /// </summary>
        public static object GetDistanceOrKeywordFromUser(string prompt, string ListKeyWords, char separator,
                                                    string DefaultValue, bool AllowArbitraryImput,
                                                    bool AllowZero, bool AllowNone, 
                                                    bool UseBasePoint, Point3d BasePoint)
        {
            // Null here means no drawing; later nulls mean cancel or no input.
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }     
            // Declare options specifying how user should be prompted
            var pDistOpts = new PromptDistanceOptions(prompt)
                                {
                                    AllowZero = AllowZero,
                                    AllowNone = AllowNone,
                                    BasePoint = BasePoint,
                                    UseBasePoint = UseBasePoint,
                                    AllowArbitraryInput = AllowArbitraryImput
                                };
            // A blank keyword list leaves a plain distance prompt and ignores DefaultValue.
            if (!string.IsNullOrWhiteSpace(ListKeyWords))
            {
                string[] keys = ListKeyWords.Split(separator);
                foreach (string stdKey in keys)
                {
                    pDistOpts.Keywords.Add(stdKey);
                }
                pDistOpts.Keywords.Default = DefaultValue;
            }
            // AllowZero is enforced by the editor before it returns OK.
            PromptDoubleResult pDistRes = doc.Editor.GetDistance(pDistOpts);
            // Keyword text is returned before the numeric case is checked.
            if (pDistRes.Status == PromptStatus.Keyword)
            {
                return pDistRes.StringResult;
            }

            // Return of value input by user
            if (pDistRes.Status.Equals(PromptStatus.OK))
            {
                // Boxed double; it is never negative because it is a distance.
                return pDistRes.Value;
            }
            return null;
        }

        /// <summary>
        /// Corner variant: the user picks the opposite corner of a rectangle anchored at BasePoint,
        /// and the result is a keyword string, a boxed Point3d, or null.
        /// </summary>
        public static object GetCornerOrKeywordFromUser(string prompt, string ListKeyWords, char separator,
                                                    string DefaultValue, bool AllowArbitraryImput,
                                                    bool AllowNone, Point3d BasePoint)
        {
            // Null here means no drawing.
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }     
            // Declare options specifying how user should be prompted
            var pCornerOpts = new PromptCornerOptions(prompt, BasePoint)
                                  {
                                      AllowNone = AllowNone,
                                      BasePoint = BasePoint,
                                      AllowArbitraryInput = AllowArbitraryImput
                                  };
            // Keywords and the default are only registered for a non-blank list.
            if (!string.IsNullOrWhiteSpace(ListKeyWords))
            {
                string[] keys = ListKeyWords.Split(separator);
                foreach (string stdKey in keys)
                {
                    pCornerOpts.Keywords.Add(stdKey);
                }
                pCornerOpts.Keywords.Default = DefaultValue;
            }
            // Request point
            PromptPointResult pCornerRes = doc.Editor.GetCorner(pCornerOpts);
            // Keyword text is returned ahead of the point.
            if (pCornerRes.Status == PromptStatus.Keyword)
            {
                return pCornerRes.StringResult;
            }

            // Return of value input by user
            if (pCornerRes.Status.Equals(PromptStatus.OK))
            {
                // Boxed Point3d of the picked opposite corner, not of BasePoint.
                return pCornerRes.Value;
            }
            return null;
        }

        /// <summary>
        /// Writes text to the command line. With no drawing open nothing is written, although
        /// GetCurrentDoc still shows its error box. For example, msg "Done" with both flags true
        /// writes newline + "Done" + newline.
        /// </summary>
        public static void PrompMsg(string msg, bool StartNewLine = false, bool EndNewLine = false)
        {
            // A null document simply skips writing; it is not an error for the caller.
            Document doc = GetCurrentDoc();
            if (doc != null)
            {
                // WriteMessage adds no line breaks of its own, so these flags are the only way to
                // put text on a fresh line.
                if (StartNewLine)
                {
                    msg = Environment.NewLine + msg;
                }
                if (EndNewLine)
                {
                    msg += Environment.NewLine;
                }
                // The text is written as is, with no translation or formatting.
                doc.Editor.WriteMessage(msg);
            }
        }

        /// <summary>
        /// allows the user to select an entity
        /// </summary>
        /// <param name="prompt">message for user</param>
        /// <param name="RejectMessage">Message if the object type isn't allowed</param>
        /// <param name="AllowedType">Allowed object type</param>
        /// <returns>ObjectId</returns>
        public static ObjectId GetEntity(string prompt, string RejectMessage, Type AllowedType = null, bool InLockedLayer = false)
        {
            //  Get a reference to the BricsCAD document object and database
            Document doc = GetCurrentDoc();
            // ObjectId.Null stands for "nothing picked" in every failure path, so callers only
            // need to test IsNull.
            if (doc == null)
            {
                return ObjectId.Null;
            }            
            // The editor is cached once and used for the prompt below.
            Editor ed = doc.Editor;
            try
            {
                // Prompt user to select entity
                var entOpts = new PromptEntityOptions(prompt) {AllowNone = true, AllowObjectOnLockedLayer = InLockedLayer};
                // The reject message is set before AddAllowedClass because the editor requires one
                // to exist when a class filter is added.
                entOpts.SetRejectMessage(RejectMessage);
                if (AllowedType != null)
                {
                    // The true argument demands an exact type match, so subclasses of AllowedType
                    // are refused with RejectMessage.
                    entOpts.AddAllowedClass(AllowedType, true);
                }
                // The prompt repeats on a refused pick and only returns on a valid pick, Enter or
                // cancel.
                PromptEntityResult entRes = ed.GetEntity(entOpts);

                // Take no action if user cancels prompt
                if (entRes.Status != PromptStatus.OK)
                {
                    // Cancel and Enter both end here and give the same result.
                    return ObjectId.Null;
                }
                // This is only the id; the caller opens the object in its own transaction.
                return entRes.ObjectId;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // Only Teigha runtime exceptions are shown; other exceptions reach the caller.
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                return ObjectId.Null;
            }
        }

        /// <summary>
        /// allows selecting on screen the objects whose ID you will get
        /// </summary>
        public static ObjectIdCollection GetInScreen(string prompt, bool AllowDuplicates, bool RejectPaperspaceViewport,
                                        bool AllowSubSelections = true, bool InLockedLayer = false)
        {
            // Returns null for no drawing, cancel, an empty selection or a Teigha error, so
            // callers cannot tell these apart and only get a collection when it holds at least one
            // id.
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }
            try
            {
                Editor ed = doc.Editor;
                // The locked-layer flag is inverted: InLockedLayer true means locked objects are
                // accepted. RejectPaperspaceViewport is mapped onto rejecting objects outside the
                // current space.
                var pSelOpts = new PromptSelectionOptions()
                                   {
                                       AllowDuplicates = AllowDuplicates,
                                       AllowSubSelections = AllowSubSelections,
                                       MessageForAdding = prompt,
                                       RejectObjectsOnLockedLayers = !InLockedLayer,
                                       RejectObjectsFromNonCurrentSpace = RejectPaperspaceViewport,
                                   };
                // Blocks while the user picks; MessageForAdding is the prompt shown while adding
                // objects.
                PromptSelectionResult res = ed.GetSelection(pSelOpts);
                if (res.Status == PromptStatus.OK)
                {
                    SelectionSet sset = res.Value;
                    // An OK status with an empty set is turned into null, the same result as a
                    // cancel.
                    if (sset.Count > 0)
                    {
                        // The ids are copied into a new ObjectIdCollection that the caller owns.
                        return new ObjectIdCollection(sset.GetObjectIds());
                    }
                    return null;
                }
                return null;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // Only Teigha exceptions are shown; after the message the caller sees the same
                // null as a cancel.
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// selects entities manually
        /// </summary>
        /// <param name="prompt">Message</param>
        /// <param name="selectionParams">Row of parameters</param>
        /// <returns>
        /// Returns a list of entities
        /// Returns null if not selected any entity
        /// </returns>
        public static System.Collections.Generic.List<AcEntity> SelectObjectsManually(string prompt, SelectionParams selectionParams)
        {  
            // There is no document check here, because GetInScreen does it and returns null.
            // GetInScreen is called with duplicates off, other-space objects rejected,
            // sub-selections on and locked layers allowed.
            try
            {
                // Process new selection
                var ents = new System.Collections.Generic.List<AcEntity>();
                // selection
                ObjectIdCollection scSet = GetInScreen(prompt, false, true, AllowSubSelections:true, InLockedLayer: true);
                // Null means the user picked nothing or cancelled, and leads to the null at the
                // end.
                if (scSet != null)
                {
                    if (scSet.Count > 0)
                    {        
                        // Each picked id is converted and then kept or dropped according to
                        // GeomType and the layer list.
                        foreach (ObjectId id in scSet)                           
                        {
                            //Get entity from id                                
                            AcEntity ent = GetEntityFromObjectId(id);
                            // Ids that GetEntityFromObjectId cannot turn into an AcEntity are
                            // skipped silently.
                            if (ent != null)
                            {
                                // GeomType 1 keeps linear shapes, 2 keeps closed areas and 3 keeps
                                // point-like objects. Any other value matches no case, so the list
                                // comes back empty.
                                switch (selectionParams.GeomType)
                                {
                                    case 1://lines
                                        // only accepted if polyline open or line
                                        if (ent.EntityName == "POLYLINE")
                                        {
                                            // Only open polylines count as lines; closed ones are
                                            // dropped in this mode.
                                            if (!(ent.PlineIsClosed))
                                            {
                                                // An empty LayerNames list means every layer is
                                                // accepted.
                                                if (selectionParams.LayerNames.Count == 0)
                                                {
                                                    ents.Add(ent);
                                                }
                                                else
                                                {
                                                    bool LayerFound = false;
                                                    foreach (var LayerName in selectionParams.LayerNames)
                                                    {
                                                        // The invariant, case-insensitive compare means
                                                        // "Parcels" matches an entity on layer "PARCELS".
                                                        if (LayerName.Equals(ent.Layer, StringComparison.InvariantCultureIgnoreCase))
                                                        {
                                                            LayerFound = true;                                                        
                                                            break;
                                                        }
                                                    }
                                                    // The entity is added at most once, even when
                                                    // several list entries match its layer.
                                                    if(LayerFound)
                                                    {
                                                        ents.Add(ent);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Lines and arcs are kept with no open or closed test,
                                            // since they cannot be closed.
                                            if (ent.EntityName == "LINE" || ent.EntityName == "ARC")
                                            {
                                                if (selectionParams.LayerNames.Count == 0)
                                                {
                                                    ents.Add(ent);
                                                }
                                                else
                                                {
                                                    bool LayerFound = false;
                                                    foreach (var LayerName in selectionParams.LayerNames)
                                                    {
                                                        if (LayerName.Equals(ent.Layer, StringComparison.InvariantCultureIgnoreCase))
                                                        {
                                                            LayerFound = true;
                                                            break;
                                                        }
                                                    }
                                                    if (LayerFound)
                                                    {
                                                        ents.Add(ent);
                                                    }                                                   
                                                }                                                
                                            }                                            
                                        }
                                        break;
                                    case 2://polygon
                                        // In polygon mode only entities named POLYGON whose
                                        // PlineIsClosed is true are kept; circles are handled in
                                        // the else branch.
                                        if (ent.EntityName == "POLYGON")
                                        {
                                            // Open POLYGON entities are dropped without any
                                            // message.
                                            if (ent.PlineIsClosed)
                                            {
                                                if (selectionParams.LayerNames.Count == 0)
                                                {
                                                    ents.Add(ent);
                                                }
                                                else
                                                {
                                                    bool LayerFound = false;
                                                    foreach (var LayerName in selectionParams.LayerNames)
                                                    {
                                                        if (LayerName.Equals(ent.Layer, StringComparison.InvariantCultureIgnoreCase))
                                                        {
                                                            LayerFound = true;
                                                            break;
                                                        }
                                                    }
                                                    if (LayerFound)
                                                    {
                                                        ents.Add(ent);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Circles count as polygons in this mode and need no
                                            // closed check.
                                            if (ent.EntityName == "CIRCLE")
                                            {
                                                // The same layer rule applies: an empty list means
                                                // any layer.
                                                if (selectionParams.LayerNames.Count == 0)
                                                {
                                                    ents.Add(ent);
                                                }
                                                else
                                                {
                                                    bool LayerFound = false;
                                                    foreach (var LayerName in selectionParams.LayerNames)
                                                    {
                                                        // The layer compare is case-insensitive, as in the
                                                        // other modes.
                                                        if (LayerName.Equals(ent.Layer, StringComparison.InvariantCultureIgnoreCase))
                                                        {
                                                            LayerFound = true;
                                                            break;
                                                        }
                                                    }
                                                    if (LayerFound)
                                                    {
                                                        ents.Add(ent);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case 3://points
                                        // Point mode accepts block references, single-line text,
                                        // multiline text and point entities.
                                        if (ent.EntityName == "INSERT" || ent.EntityName == "TEXT" ||
                                            ent.EntityName == "MTEXT" || ent.EntityName == "POINT" )
                                        {
                                            // An empty layer list accepts all four types on any
                                            // layer.
                                            if (selectionParams.LayerNames.Count == 0)
                                            {
                                                ents.Add(ent);
                                            }
                                            else
                                            {
                                                bool LayerFound = false;
                                                foreach (var LayerName in selectionParams.LayerNames)
                                                {
                                                    // The same case-insensitive layer match as above.
                                                    if (LayerName.Equals(ent.Layer, StringComparison.InvariantCultureIgnoreCase))
                                                    {
                                                        LayerFound = true;
                                                        break;
                                                    }
                                                }
                                                if (LayerFound)
                                                {
                                                    ents.Add(ent);
                                                }
                                            }
                                        }
                                        break;
                                }                                
                            }                            
                        }
                    }
                    // The list can be empty when the user picked objects but none passed the type
                    // and layer tests.
                    return ents;
                }
                return null;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // Only Teigha exceptions are caught; the message box is shown and null is returned
                // as for no selection.
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// selects entities by type and layer
        /// </summary>
        /// <param name="selectionParams">Row of parameters</param>
        /// <returns>
        /// Returns a list of entities
        /// Returns null if not selected any entity
        /// </returns>
        public static System.Collections.Generic.List<AcEntity> SelectObjectsByTypeAndLayer(SelectionParams selectionParams)
        {
            // Selects from the whole drawing with no picking by the user. Null means no drawing,
            // nothing found or an error.
            Document doc = GetCurrentDoc();
            if (doc == null)
            {
                return null;
            }            
            // The editor is used for SelectAll, which needs no user input.
            Editor ed = doc.Editor;       
            // The list is created before the try, but every failure path below still returns null
            // rather than this list.
            var ents = new System.Collections.Generic.List<AcEntity>();
            try
            {
                //Get Types and Layers to select
                string cadTypes = selectionParams.CadTypes();                
                // The two strings become filter values: CadTypes for DXF group 0 (entity type) and
                // CadLayers for group 8 (layer name). A null or empty layer string drops the layer
                // condition.
                string cadLayers = selectionParams.CadLayers();

                // Preparing filter by types and, if given, layers
                TypedValue[] typedValues  = string.IsNullOrEmpty(cadLayers) 
                                            ? new[] {                                                        
                                                        new TypedValue((int)DxfCode.Start, cadTypes),                                                                                                         
                                                   } 
                                            : new[] {          
                                                        new TypedValue((int)DxfCode.LayerName, cadLayers),
                                                        new TypedValue((int)DxfCode.Start, cadTypes),                                                                                                         
                                                    };                                                                        
                // Conditions in one filter are combined with AND, so an entity must match both the
                // type and the layer when both are given.
                var sFilter = new SelectionFilter(typedValues);
                // When nothing matches, the status is not OK and the method returns null instead
                // of an empty list.
                PromptSelectionResult res = ed.SelectAll(sFilter);

                // Take no action if user cancels prompt
                if (res.Status == PromptStatus.OK)
                {
                    // From here on the result is a list, possibly empty after the filtering below.
                    SelectionSet sset = res.Value;
                    // Pass entity name to processing function
                    ObjectId[] idArray = sset.GetObjectIds();
                    // Each id is converted and then kept or dropped by the open or closed rule
                    // below.
                    for (int i = 0; i < idArray.Length; ++i)
                    {
                        //Get entity from id                                
                        AcEntity ent = GetEntityFromObjectId(idArray[i]);
                        // Ids that cannot be converted are skipped.
                        if (ent != null)
                        {
                            // The open or closed test applies only to POLYLINE and POLYGON
                            // entities. With GeomType 1 only open ones are kept, with 2 only
                            // closed ones, and with any other value none are kept.
                            if (ent.EntityName == "POLYLINE" || ent.EntityName == "POLYGON")
                            {
                                if (selectionParams.GeomType == 1) //lines
                                {
                                    if (!(ent.PlineIsClosed))
                                    {
                                        ents.Add(ent);
                                    }
                                }

                                else if (selectionParams.GeomType == 2) //polygons
                                {
                                    if (ent.PlineIsClosed)
                                    {
                                        ents.Add(ent);
                                    }
                                }
                            }                            
                            else
                            {
                                // Every other entity type is kept unchanged, because the DXF
                                // filter has already chosen its type and layer.
                                ents.Add(ent);
                            }
                        }
                    }
                    // An empty list is possible when every match was dropped by the open or closed
                    // rule.
                    return ents;
                }
                return null;
            }
            catch (System.Exception ex)
            {
                // System.Exception is caught here, so unlike the other helpers every error type
                // becomes a message box and null.
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Offset Polyline and adds
        /// </summary>
        /// <param name="PlineId">polyline Id</param>
        /// <param name="dist">distance</param>
        /// <param name="doubleSide">if true add at both sides</param>
        /// <param name="ErrMsg">error message</param>
        /// <param name="closed">Returns a single polyline closed</param>
        /// <param name="ExtendDist">Lengthens each dart so that it exceeds the given distance, so the parts of the lines that stick out can then be trimmed</param>
        /// <returns>list of CAD objects Id</returns>
        public static Teigha.DatabaseServices.ObjectIdCollection AddOffsetPolyline(Teigha.DatabaseServices.ObjectId PlineId, double dist, bool doubleSide, out string ErrMsg, bool closed = false, double ExtendDist = 0)
        {
            // The out parameter is cleared first. Null with an empty ErrMsg then means no drawing,
            // and null with text means a validation or runtime error.
            ErrMsg = "";
            Document doc = GetCurrentDoc();
            // Without a drawing there is nothing to lock, so this returns before the lock is
            // taken.
            if (doc == null)
            {
                return null;
            }
            // The database of the active document receives the new offset curves.
            Database db = doc.Database;
            //  Lock the document during the modification operation
            var DocLock = doc.LockDocument();
            // Receives the ids that are handed back to the caller; what it holds depends on
            // doubleSide and closed.
            var ids = new Teigha.DatabaseServices.ObjectIdCollection();
            // Only a positive ExtendDist counts as extending when the end bulges are reset further
            // down.
            var DoExtend = ExtendDist > 0;
            try
            {
                // If 0 dist the add the same polyline
                if (dist <= 0)
                {
                    // A zero or negative distance makes no offset; the original id alone is
                    // returned, and the finally block still releases the lock.
                    ids.Add(PlineId);
                    return ids;
                }
                // Process of offsetting and adding polyline
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // Casting into a polyline
                    var selEntity = (tr.GetObject(PlineId, OpenMode.ForRead) as Teigha.DatabaseServices.Entity);
                    // Returning inside the using disposes the transaction without a commit, so
                    // nothing is written.
                    if (selEntity == null)
                    {
                        ErrMsg = AppModule.Translate("INVALID_ENTITY", "No valid entity was obtained for the polyline identifier" );
                        return null;
                    }
                    // Create a test to see if the entity is a polyline
                    if (!selEntity.GetType().Equals(typeof(Teigha.DatabaseServices.Polyline)))
                    {
                        // The exact type test rejects subclasses and every other kind of curve, so
                        // only lightweight Polyline objects are offset.
                        ErrMsg = AppModule.Translate("INVALID_POLYLINE", "The received entity is not a polyline" );
                        return null;
                    }
                    var pPoly = selEntity as Teigha.DatabaseServices.Polyline;
                    // On this path ErrMsg gets its own translated message, like the other early
                    // returns.
                    if (pPoly == null)
                    {
                        ErrMsg = AppModule.Translate("NO_CONVERT_TO_POLYLINE", "The received entity could not become a polyline" );
                        return null;
                    }

                    Teigha.DatabaseServices.Polyline Poly2;
                    // Without extension the original polyline, open only for read, is the base for
                    // the offsets; GetOffsetCurves creates new curves and leaves it unchanged.
                    if (ExtendDist == 0)
                    {
                        Poly2 = pPoly;
                    }
                    else
                    {
                        // A new in-memory polyline that is never added to the database; it only
                        // serves as the base for the offsets.
                        Poly2 = new Teigha.DatabaseServices.Polyline();
                        // Two extra vertices, one before the first and one after the last. A
                        // 3-vertex polyline becomes 5: new start, original 0, 1, 2, new end.
                        var NumVert = pPoly.NumberOfVertices + 2;
                        // These reads need at least two vertices; with exactly two, the first and
                        // penultimate and the second and last are the same points.
                        var FirstPoint = pPoly.GetPoint3dAt(0);
                        var SecondPoint = pPoly.GetPoint3dAt(1);
                        var PenultimatePoint = pPoly.GetPoint3dAt(pPoly.NumberOfVertices - 2);
                        var LastPoint = pPoly.GetPoint3dAt(pPoly.NumberOfVertices - 1);
                        // The argument order mirrors between the two ends: (second, first) at the
                        // start and (penultimate, last) at the end. PolarPoint3D then places each
                        // new point ExtendDist away from the outer vertex.
                        var Fristangle = AngleFromXAxis(SecondPoint, FirstPoint);
                        var Lastangle = AngleFromXAxis(PenultimatePoint, LastPoint);
                        // A bulge changes sign when its segment is read in the opposite direction,
                        // and the first segment is read backward from vertex 0 here, so its bulge
                        // is negated. The bulge at NumberOfVertices - 2 belongs to the last
                        // segment.
                        var FirstBulge = pPoly.GetBulgeAt(0) * -1;
                        var LastBulge = pPoly.GetBulgeAt(pPoly.NumberOfVertices - 2);
                        Point3d NewFirstPoint;
                        double ExtendAngle;
                        // A straight end segment is extended along its own direction.
                        if (FirstBulge == 0)
                        {
                            NewFirstPoint = PolarPoint3D(FirstPoint, Fristangle, ExtendDist);
                        }
                        else
                        {
                            // An arc leaves its end at half its included angle away from the
                            // chord. Since bulge = tan(angle/4), 2·atan(bulge) gives that half
                            // angle. For example, bulge 1 is a semicircle, 2·atan(1) = 90°, and
                            // the extension leaves at a right angle to the chord.
                            ExtendAngle = Fristangle + (Math.Atan(FirstBulge) * 2); //(Angle Between IP - Bulge IP * 2)
                            NewFirstPoint = PolarPoint3D(FirstPoint, ExtendAngle, ExtendDist);
                        }
                        Point3d NewlastPoint;
                        if (LastBulge == 0)
                        {
                            // A straight last segment is extended along the line from the
                            // penultimate vertex to the last.
                            NewlastPoint = PolarPoint3D(LastPoint, Lastangle, ExtendDist);
                        }
                        else
                        {
                            // The same tangent correction is applied at the end, without negation,
                            // because the last segment is read forward.
                            ExtendAngle = Lastangle + (Math.Atan(LastBulge) * 2);//(Angle Between IP - Bulge IP * 2)
                            NewlastPoint = PolarPoint3D(LastPoint, ExtendAngle, ExtendDist);
                        }
                        
                        // Builds the extended copy: index 0 and the final index are the new end
                        // points, and each index in between copies original vertex i - 1 with its
                        // bulge.
                        for (int i = 0; i < NumVert; i++)
                        {
                            Point2d pnt2d;
                            double bulge;
                            if (i == 0)
                            {
                                // The added start segment, from the new first point to original
                                // vertex 0, is kept straight by bulge 0.
                                pnt2d = new Point2d(NewFirstPoint.X, NewFirstPoint.Y);
                                bulge = 0;
                            }
                            else if (i == NumVert - 1)
                            {
                                pnt2d = new Point2d(NewlastPoint.X, NewlastPoint.Y);
                                bulge = 0;
                            }
                            else
                            {
                                // A vertex's bulge shapes the segment that starts at it, so each
                                // copied vertex keeps its original segment shape. The original
                                // last vertex still carries its old bulge at this point.
                                pnt2d = pPoly.GetPoint2dAt(i - 1);
                                bulge = pPoly.GetBulgeAt(i - 1);
                            }
                            // Widths are 0 at both ends of every vertex, so the copy has no width.
                            Poly2.AddVertexAt(i, pnt2d, bulge, 0, 0);
                        }
                    }
                    if (DoExtend)
                    {
                        // Straightens the added end segment, which started at the original last
                        // vertex and had inherited that vertex's bulge, and also clears the bulge
                        // of the final vertex.
                        Poly2.SetBulgeAt(Poly2.NumberOfVertices - 2, 0);
                        Poly2.SetBulgeAt(Poly2.NumberOfVertices - 1, 0);
                    }

                    // The new curves always go to model space, whatever space the source polyline
                    // is in.
                    Teigha.DatabaseServices.BlockTable pBlkTbl = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as Teigha.DatabaseServices.BlockTable;
                    Teigha.DatabaseServices.BlockTableRecord pBlkTblRec =
                        tr.GetObject(pBlkTbl[Teigha.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as Teigha.DatabaseServices.BlockTableRecord;                        
                    // Offsetting polylines
                    if (doubleSide)
                    {
                        // Each side gets half the distance, so the two offsets are dist apart. For
                        // example, dist 10 gives offsets at +5 and -5.
                        var linesListSide1 = Poly2.GetOffsetCurves(dist / 2);
                        var linesListSide2 = Poly2.GetOffsetCurves(dist * -1 / 2);
                        // If GetOffsetCurves returns several pieces, each is added, but only the
                        // id of the last piece appended on each side is kept.
                        Teigha.DatabaseServices.ObjectId PlineIdS1 = Teigha.DatabaseServices.ObjectId.Null; 
                        Teigha.DatabaseServices.ObjectId PlineIdS2 = Teigha.DatabaseServices.ObjectId.Null; 
                        foreach (Teigha.DatabaseServices.Entity ent in linesListSide1)
                        {
                            PlineIdS1 = pBlkTblRec.AppendEntity(ent);
                            // Registers each new curve with the transaction so that the commit
                            // keeps it and an abort discards it.
                            tr.AddNewlyCreatedDBObject(ent, true);
                        }
                        foreach (Teigha.DatabaseServices.Entity ent in linesListSide2)
                        {
                            PlineIdS2 = pBlkTblRec.AppendEntity(ent);
                            tr.AddNewlyCreatedDBObject(ent, true);
                        }

                        // Open output returns the two offset ids only; the source polyline is not
                        // included here, unlike the single-side case.
                        if (!closed)
                        {
                            ids.Add(PlineIdS1);
                            ids.Add(PlineIdS2);
                        }
                        else
                        {
                            //Close Polylines
                            var PolyS1 = tr.GetObject(PlineIdS1, OpenMode.ForRead) as Teigha.DatabaseServices.Polyline;
                            // The side-1 offset is reopened for write because its vertices and
                            // closed flag change below.
                            PolyS1.UpgradeOpen();
                            if (!DoExtend)
                            {
                                // Without extension, the bulge of the last vertex is cleared so
                                // the cap segment added next is straight. With extension, the base
                                // ends were already straightened.
                                PolyS1.SetBulgeAt(PolyS1.NumberOfVertices - 1, 0);
                            }
                            var PolyS2 = tr.GetObject(PlineIdS2, OpenMode.ForRead) as Teigha.DatabaseServices.Polyline;
                            // The end point of the side-2 offset is appended to side 1, drawing a
                            // straight cap across the two ends. PolyS1 then ends where PolyS2
                            // ends, which JoinEntity needs to append it.
                            var TmpPoint = PolyS2.GetPoint2dAt(PolyS2.NumberOfVertices - 1);
                            PolyS1.AddVertexAt(PolyS1.NumberOfVertices, TmpPoint, 0, 0, 0);                                
                            // Side 2 is merged into side 1, and setting Closed then adds the
                            // segment across the two start ends, giving a single outline.
                            PolyS1.JoinEntity(PolyS2);
                            // Close
                            PolyS1.Closed = true;
                            PolyS2.UpgradeOpen();
                            // Side 2 is erased because its geometry now lives in side 1; only the
                            // joined polyline's id is returned.
                            PolyS2.Erase();
                            ids.Add(PolyS1.ObjectId);
                        }
                    }
                    else
                    {
                        // A single side uses the full distance, on the side given by its sign and
                        // the polyline's direction.
                        Teigha.DatabaseServices.ObjectId PlineIdS1 = Teigha.DatabaseServices.ObjectId.Null;
                        // The offset is taken from the extended copy when there is one, so the
                        // offset also runs past the original ends.
                        var linesListSide1 = Poly2.GetOffsetCurves(dist);
                        foreach (Teigha.DatabaseServices.Entity ent in linesListSide1)
                        {
                            // As on the double side, only the id of the last piece appended is
                            // kept.
                            PlineIdS1 = pBlkTblRec.AppendEntity(ent);
                            tr.AddNewlyCreatedDBObject(ent, true);
                        }
                        if (!closed)
                        {
                            // Open output returns the source polyline's id followed by the
                            // offset's id.
                            ids.Add(PlineId);
                            ids.Add(PlineIdS1);
                        }
                        else
                        {
                            // The closed variant edits the source polyline itself, not the
                            // extended copy. It is reopened for write, joined to the offset and
                            // closed.
                            var Poly1 = tr.GetObject(PlineId, OpenMode.ForRead) as Teigha.DatabaseServices.Polyline;
                            var PolyS1 = tr.GetObject(PlineIdS1, OpenMode.ForRead) as Teigha.DatabaseServices.Polyline;
                            Poly1.UpgradeOpen();
                            // The offset's end point becomes a new last vertex of the source, a
                            // straight segment that meets the offset so JoinEntity can attach it.
                            var TmpPoint = PolyS1.GetPoint2dAt(PolyS1.NumberOfVertices - 1);
                            Poly1.AddVertexAt(Poly1.NumberOfVertices, TmpPoint, 0, 0, 0);
                            //Unir Plineas
                            Poly1.JoinEntity(PolyS1);
                            //Cerrar
                            Poly1.Closed = true;
                            // The offset is erased after its geometry has been joined into the
                            // source.
                            PolyS1.UpgradeOpen();
                            PolyS1.Erase();
                            // The returned id is the source polyline's own id, now holding the
                            // closed outline.
                            ids.Add(Poly1.ObjectId);
                        }
                    }
                    // The extended copy was only the base for the offsets and is not in the
                    // database, so it is disposed here.
                    if (Poly2 != pPoly) Poly2.Dispose();
                    // Nothing reaches the drawing until this commit. An exception before it
                    // disposes the transaction uncommitted, which discards every change.
                    tr.Commit();
                }
                return ids;
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // Teigha errors come back as text in ErrMsg with a null result; other exception
                // types still propagate after the finally block runs.
                ErrMsg = ex.Message;
                return null;
            }
            finally
            {
                // The document lock is released on every path, including the early return for a
                // zero distance and the error returns.
                DocLock.Dispose();
            }
        }
    }
}
