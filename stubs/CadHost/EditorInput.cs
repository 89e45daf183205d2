// Stand-in for the CAD host program (not a CAD system): the editor. Messages go to standard
// output as they are; prompts print their message and read one line from Console.In (a point
// as x,y[,z], an entity as its hex handle, a selection as handles or ALL).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Bricscad.ApplicationServices;
using Teigha.DatabaseServices;
using Teigha.Geometry;

namespace Bricscad.EditorInput
{
    public enum PromptStatus
    {
        None,
        OK,
        Cancel,
        Error,
        Keyword
    }

    public sealed class Editor
    {
        private readonly Document _doc;
        /// <summary>
        /// The view is only these stored values, starting as 400 by 300 about the origin; no
        /// display exists here, so it does not follow zooms or pans the way the host's current view
        /// does.
        /// </summary>
        private Point2d _viewCenter = new Point2d(0, 0);
        private double _viewWidth = 400, _viewHeight = 300;

        internal Editor(Document doc) { _doc = doc; }

        private Database Db => _doc.Database;

        /// <summary>Prints the message as it is (no formatting).</summary>
        public void WriteMessage(string message)
        {
            Console.Out.Write(message);
            Console.Out.Flush();
        }

        /// <summary>Prints the prompt and reads one answer line; null at the end of the input.</summary>
        private string Ask(string message)
        {
            WriteMessage(message);
            string line = Console.In.ReadLine();
            if (line != null && Console.IsInputRedirected) Console.Out.WriteLine(line);
            return line;
        }

        /// <summary>Enter gives the default when one is set; without AllowSpaces a space ends the answer.</summary>
        public PromptResult GetString(PromptStringOptions options)
        {
            string line = Ask(options.Message);
            if (line == null) return new PromptResult(PromptStatus.Cancel, null);
            if (!options.AllowSpaces)
            {
                line = line.TrimStart();
                int space = line.IndexOf(' ');
                if (space >= 0) line = line.Substring(0, space);
            }
            if (line.Length == 0 && options.UseDefaultValue) line = options.DefaultValue ?? "";
            return new PromptResult(PromptStatus.OK, line);
        }

        /// <summary>A point typed as x,y[,z]; Enter gives None when allowed.</summary>
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            // UseBasePoint, BasePoint and LimitsChecked have no effect in this stub. In the host,
            // LimitsChecked rejects points outside the drawing limits.
            while (true)
            {
                string line = Ask(options.Message);
                if (line == null) return new PromptPointResult(PromptStatus.Cancel, default(Point3d));
                line = line.Trim();
                if (line.Length == 0)
                {
                    if (options.AllowNone) return new PromptPointResult(PromptStatus.None, default(Point3d));
                    continue;
                }
                string[] parts = line.Split(',');
                var v = new double[3];
                if ((parts.Length == 2 || parts.Length == 3)
                    && Enumerable.Range(0, parts.Length).All(i => double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])))
                    return new PromptPointResult(PromptStatus.OK, new Point3d(v[0], v[1], v[2]));
                WriteMessage("\nInvalid point.");
            }
        }

        /// <summary>An entity given by its handle; a wrong class prints the reject message and asks again.</summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                string line = Ask(options.Message);
                if (line == null) return new PromptEntityResult(PromptStatus.Cancel, ObjectId.Null);
                line = line.Trim();
                if (line.Length == 0)
                {
                    if (options.AllowNone) return new PromptEntityResult(PromptStatus.None, ObjectId.Null);
                    continue;
                }
                Entity ent = FindEntity(line);
                if (ent == null)
                    WriteMessage("\nNothing selected.");
                else if (options.Allowed.Count > 0 && !options.Allowed.Any(a => a.Value ? ent.GetType() == a.Key : a.Key.IsInstanceOfType(ent)))
                    WriteMessage(options.RejectMessage);
                else if (!options.AllowObjectOnLockedLayer && ent.IsOnLockedLayer)
                    WriteMessage("\nThe object is on a locked layer.");
                else
                    return new PromptEntityResult(PromptStatus.OK, ent.ObjectId);
            }
        }

        /// <summary>Handles separated by spaces, or ALL; an empty answer cancels, nothing found is an Error.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            string line = Ask(options.MessageForAdding ?? "\nSelect entities: ");
            if (line == null || line.Trim().Length == 0) return new PromptSelectionResult(PromptStatus.Cancel, null);
            var found = new List<Entity>();
            foreach (string token in line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (token.Equals("ALL", StringComparison.OrdinalIgnoreCase))
                {
                    found.AddRange(Db.Entities);
                    continue;
                }
                Entity ent = FindEntity(token);
                if (ent == null) WriteMessage("\n" + token + ": not found.");
                else found.Add(ent);
            }
            IEnumerable<Entity> ents = found;
            if (options.RejectObjectsOnLockedLayers) ents = ents.Where(e => !e.IsOnLockedLayer);
            if (options.RejectObjectsFromNonCurrentSpace) ents = ents.Where(e => e._ownerId == Db.CurrentSpaceId);
            if (!options.AllowDuplicates) ents = ents.Distinct();
            return Result(ents);
        }

        public PromptSelectionResult SelectAll() => Result(Db.Entities);

        /// <summary>Entities matching every code: 0 DXF names, 8 layers, 1001 XData application (comma lists, any case).</summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter) => Result(Db.Entities.Where(e => filter.Matches(e)));

        private static PromptSelectionResult Result(IEnumerable<Entity> ents)
        {
            ObjectId[] ids = ents.Select(e => e.ObjectId).ToArray();
            return ids.Length == 0
                ? new PromptSelectionResult(PromptStatus.Error, null)
                : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }

        /// <summary>The entity in a space with that hex handle, not erased; null otherwise.</summary>
        private Entity FindEntity(string handle)
        {
            long h;
            try { h = Convert.ToInt64(handle, 16); }
            catch (FormatException) { return null; }
            catch (OverflowException) { return null; }
            return Db.Find(h) is Entity ent && !ent.IsErased && ent._ownerId.Target is BlockTableRecord ? ent : null;
        }

        /// <summary>The plan view: centre, width and height.</summary>
        public ViewTableRecord GetCurrentView() =>
            new ViewTableRecord { CenterPoint = _viewCenter, Width = _viewWidth, Height = _viewHeight };

        /// <summary>Keeps the centre, and the size when it is positive.</summary>
        public void SetCurrentView(ViewTableRecord value)
        {
            _viewCenter = value.CenterPoint;
            if (value.Width > 0 && value.Height > 0)
            {
                _viewWidth = value.Width;
                _viewHeight = value.Height;
            }
        }

        /// <summary>
        /// GetKeywords, GetInteger, GetDouble, GetAngle, both GetDistance overloads and GetCorner
        /// throw NotSupportedException in this stub. The host editor prompts for the value and
        /// returns it.
        /// </summary>
        public PromptResult GetKeywords(PromptKeywordOptions options) => throw new NotSupportedException("Editor.GetKeywords");
        public PromptIntegerResult GetInteger(PromptIntegerOptions options) => throw new NotSupportedException("Editor.GetInteger");
        public PromptDoubleResult GetDouble(PromptDoubleOptions options) => throw new NotSupportedException("Editor.GetDouble");
        public PromptDoubleResult GetAngle(PromptAngleOptions options) => throw new NotSupportedException("Editor.GetAngle");
        public PromptDoubleResult GetDistance(PromptDistanceOptions options) => throw new NotSupportedException("Editor.GetDistance");
        public PromptDoubleResult GetDistance(string prompt) => throw new NotSupportedException("Editor.GetDistance");
        public PromptPointResult GetCorner(PromptCornerOptions options) => throw new NotSupportedException("Editor.GetCorner");
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult)
        {
            Status = status;
            StringResult = stringResult;
        }

        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value) : base(status, null) { Value = value; }
        public Point3d Value { get; }
    }

    public class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, double value) : base(status, null) { Value = value; }
        public double Value { get; }
    }

    public class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus status, int value) : base(status, null) { Value = value; }
        public int Value { get; }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId id) : base(status, null) { ObjectId = id; }
        public ObjectId ObjectId { get; }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value)
        {
            Status = status;
            Value = value;
        }

        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class SelectionSet
    {
        private readonly ObjectId[] _ids;

        internal SelectionSet(ObjectId[] ids) { _ids = ids; }

        public int Count => _ids.Length;
        public ObjectId[] GetObjectIds() => (ObjectId[])_ids.Clone();
    }

    public class SelectionFilter
    {
        private readonly TypedValue[] _values;

        public SelectionFilter(TypedValue[] value) { _values = value ?? new TypedValue[0]; }

        internal bool Matches(Entity ent)
        {
            foreach (TypedValue tv in _values)
            {
                string[] names = Convert.ToString(tv.Value).Split(',').Select(s => s.Trim()).ToArray();
                bool any(string s) => names.Any(n => string.Equals(n, s, StringComparison.OrdinalIgnoreCase));
                // Only codes 0, 8 and 1001 are understood. Each is compared as whole
                // comma-separated names, ignoring case, with no wildcards or grouping operators,
                // and any other code makes every entity fail. Host selection filters accept
                // wildcard patterns and many more codes.
                switch (tv.TypeCode)
                {
                    case (short)DxfCode.Start:
                        if (!any(ent.DxfName)) return false;
                        break;
                    case (short)DxfCode.LayerName:
                        if (!any(ent.Layer)) return false;
                        break;
                    case (short)DxfCode.ExtendedDataRegAppName:
                        if (!names.Any(n => ent._xdata.ContainsKey(n))) return false;
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }
    }

    public sealed class KeywordCollection
    {
        internal readonly List<string> Items = new List<string>();

        internal KeywordCollection() { }

        public void Add(string globalName) => Items.Add(globalName);
        public string Default { get; set; }
    }

    /// <summary>What the prompts share: message, Enter allowed, free text allowed, keywords.</summary>
    public abstract class PromptOptions
    {
        internal PromptOptions(string message) { Message = message ?? ""; }

        internal string Message { get; }
        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
    }

    public class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public bool AllowSpaces { get; set; }
        public string DefaultValue { get; set; }
        public bool UseDefaultValue { get; set; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
        public bool UseBasePoint { get; set; }
        public Point3d BasePoint { get; set; }
        public bool LimitsChecked { get; set; }
    }

    public class PromptKeywordOptions : PromptOptions
    {
        /// <summary>
        /// This stub ignores globalKeywords and never parses keywords out of the message. The host
        /// class fills Keywords from the bracketed keyword list in the message.
        /// </summary>
        public PromptKeywordOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords) { }
    }

    public class PromptIntegerOptions : PromptOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        public bool AllowZero { get; set; }
        public bool AllowNegative { get; set; }
    }

    public class PromptDoubleOptions : PromptOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
        public bool AllowZero { get; set; }
        public bool AllowNegative { get; set; }
    }

    public class PromptAngleOptions : PromptOptions
    {
        public PromptAngleOptions(string message) : base(message) { }
        public bool AllowZero { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class PromptDistanceOptions : PromptOptions
    {
        public PromptDistanceOptions(string message) : base(message) { }
        public bool AllowZero { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class PromptCornerOptions : PromptOptions
    {
        public PromptCornerOptions(string message, Point3d basePoint) : base(message) { BasePoint = basePoint; }
        public Point3d BasePoint { get; set; }
    }

    /// <summary>Pick one entity; AddAllowedClass needs the reject message set first.</summary>
    public class PromptEntityOptions : PromptOptions
    {
        internal readonly List<KeyValuePair<Type, bool>> Allowed = new List<KeyValuePair<Type, bool>>();
        internal string RejectMessage;

        public PromptEntityOptions(string message) : base(message) { }
        public bool AllowObjectOnLockedLayer { get; set; }
        public void SetRejectMessage(string message) => RejectMessage = message;

        public void AddAllowedClass(Type type, bool exactMatch)
        {
            if (RejectMessage == null) throw new Teigha.Runtime.Exception("not applicable to this entity");
            Allowed.Add(new KeyValuePair<Type, bool>(type, exactMatch));
        }
    }

    public class PromptSelectionOptions
    {
        public PromptSelectionOptions() { }
        public bool AllowDuplicates { get; set; }
        public bool AllowSubSelections { get; set; }
        public string MessageForAdding { get; set; }
        public bool RejectObjectsOnLockedLayers { get; set; }
        public bool RejectObjectsFromNonCurrentSpace { get; set; }
    }
}
