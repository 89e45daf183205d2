// Stand-in for the CAD host program (not a CAD system): the drawing database with objects by
// id and handle, nested transactions with undo, XData, and the small value types around them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite
    }

    /// <summary>DXF group codes used in filters and XData.</summary>
    public enum DxfCode
    {
        Start = 0,
        LayerName = 8,
        ExtendedDataAsciiString = 1000,
        ExtendedDataRegAppName = 1001
    }

    public struct Handle
    {
        private readonly long _value;

        public Handle(long value) { _value = value; }

        internal long Value => _value;
        public override string ToString() => _value.ToString("X");
    }

    /// <summary>Identity of an object in a database: the database and the object's handle.</summary>
    public struct ObjectId : IEquatable<ObjectId>
    {
        internal readonly Database _db;
        internal readonly long _handle;

        internal ObjectId(Database db, long handle) { _db = db; _handle = handle; }

        public static ObjectId Null => default(ObjectId);
        public Handle Handle => new Handle(_handle);
        public bool IsValid => _db != null && _db.Find(_handle) != null;
        internal DBObject Target => _db?.Find(_handle);

        /// <summary>Opens the object through the database's top transaction.</summary>
        public DBObject GetObject(OpenMode mode) => GetObject(mode, false, false);

        public DBObject GetObject(OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            Transaction tr = _db?.TransactionManager.Top;
            if (tr == null) throw new Teigha.Runtime.Exception(_db == null ? "null object id" : "no active transaction");
            return tr.GetObject(this, mode, openErased, forceOpenOnLockedLayer);
        }

        public bool Equals(ObjectId other) => _db == other._db && _handle == other._handle;
        public override bool Equals(object obj) => obj is ObjectId id && Equals(id);
        public override int GetHashCode() => _handle.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
        public override string ToString() => _db == null ? "(0)" : "(" + _handle.ToString("X") + ")";
    }

    public class ObjectIdCollection : IEnumerable
    {
        private readonly List<ObjectId> _items = new List<ObjectId>();

        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] ids) { _items.AddRange(ids); }

        public int Add(ObjectId value) { _items.Add(value); return _items.Count - 1; }
        internal void RemoveAt(int index) => _items.RemoveAt(index);
        public int Count => _items.Count;
        public ObjectId this[int index] => _items[index];
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>Objects in a list; enumeration runs over a copy, so removing while iterating is safe.</summary>
    public class DBObjectCollection : IEnumerable
    {
        private readonly List<DBObject> _items = new List<DBObject>();

        public DBObjectCollection() { }

        public int Add(DBObject value) { _items.Add(value); return _items.Count - 1; }
        public void Remove(DBObject value) => _items.Remove(value);
        public int Count => _items.Count;
        public DBObject this[int index] => _items[index];
        public IEnumerator GetEnumerator() => _items.ToArray().GetEnumerator();
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }
        public object Value { get; }
        public override string ToString() => "(" + TypeCode + "," + Value + ")";
    }

    public class ResultBuffer : IEnumerable, IDisposable
    {
        private readonly List<TypedValue> _items = new List<TypedValue>();

        public ResultBuffer(params TypedValue[] values) { _items.AddRange(values); }

        public void Add(TypedValue value) => _items.Add(value);
        internal List<TypedValue> Items => _items;
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
        /// <summary>
        /// Dispose does nothing in this stub; the library's ResultBuffer frees its native buffer.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>Axis-aligned box.</summary>
    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }

        /// <summary>Replaces the box with the box of its 8 transformed corners.</summary>
        public void TransformBy(Matrix3d m)
        {
            double[] lo = { double.MaxValue, double.MaxValue, double.MaxValue };
            double[] hi = { double.MinValue, double.MinValue, double.MinValue };
            for (int i = 0; i < 8; i++)
            {
                var c = new Point3d((i & 1) == 0 ? MinPoint.X : MaxPoint.X,
                                    (i & 2) == 0 ? MinPoint.Y : MaxPoint.Y,
                                    (i & 4) == 0 ? MinPoint.Z : MaxPoint.Z).TransformBy(m);
                double[] v = { c.X, c.Y, c.Z };
                for (int k = 0; k < 3; k++) { lo[k] = Math.Min(lo[k], v[k]); hi[k] = Math.Max(hi[k], v[k]); }
            }
            MinPoint = new Point3d(lo[0], lo[1], lo[2]);
            MaxPoint = new Point3d(hi[0], hi[1], hi[2]);
        }
    }

    /// <summary>
    /// A drawing: objects by handle, the symbol tables and their default records. It is created
    /// by DocumentCollection.Add/Open; Dispose does nothing.
    /// </summary>
    public sealed partial class Database : IDisposable
    {
        private readonly SortedDictionary<long, DBObject> _objects = new SortedDictionary<long, DBObject>();
        private long _nextHandle = 1;

        internal Database()
        {
            TransactionManager = new TransactionManager(this);
            BlockTableId = Add(new BlockTable(), ObjectId.Null);
            LayerTableId = Add(new LayerTable(), ObjectId.Null);
            LinetypeTableId = Add(new LinetypeTable(), ObjectId.Null);
            RegAppTableId = Add(new RegAppTable(), ObjectId.Null);
            TextStyleTableId = Add(new TextStyleTable(), ObjectId.Null);
            var blocks = (SymbolTable)BlockTableId.Target;
            ModelSpaceId = blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            blocks.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            var linetypes = (SymbolTable)LinetypeTableId.Target;
            foreach (string name in new[] { "ByBlock", "ByLayer", "Continuous" })
                linetypes.Add(new LinetypeTableRecord { Name = name });
            Clayer = ((SymbolTable)LayerTableId.Target).Add(new LayerTableRecord { Name = "0" });
            ((SymbolTable)TextStyleTableId.Target).Add(new TextStyleTableRecord { Name = "Standard" });
        }

        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public ObjectId LinetypeTableId { get; }
        public ObjectId RegAppTableId { get; }
        public ObjectId TextStyleTableId { get; }
        internal ObjectId ModelSpaceId { get; }
        /// <summary>
        /// This stub always gives model space, whereas the library gives the paper space block
        /// while a layout is current.
        /// </summary>
        public ObjectId CurrentSpaceId => ModelSpaceId;
        public bool LineWeightDisplay { get; set; }
        public Point2d Limmin { get; set; } = new Point2d(0, 0);
        public Point2d Limmax { get; set; } = new Point2d(420, 297);
        /// <summary>
        /// Both Extmin and Extmax throw in this stub, whereas the library returns the drawing
        /// extents stored in the header.
        /// </summary>
        public Point3d Extmin => throw new NotSupportedException("Database.Extmin");
        public Point3d Extmax => throw new NotSupportedException("Database.Extmax");

        private ObjectId _clayer;

        /// <summary>Current layer.</summary>
        public ObjectId Clayer
        {
            get => _clayer;
            set
            {
                if (!(value.Target is LayerTableRecord) || value._db != this)
                    throw new Teigha.Runtime.Exception("invalid input");
                _clayer = value;
            }
        }

        /// <summary>The object with that handle, or ObjectId.Null.</summary>
        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            return Find(objHandle.Value) != null ? new ObjectId(this, objHandle.Value) : ObjectId.Null;
        }

        /// <summary>Removes from ids every id still referenced by the drawing.</summary>
        public void Purge(ObjectIdCollection ids)
        {
            for (int i = ids.Count - 1; i >= 0; i--)
                if (!(ids[i].Target is SymbolTableRecord rec) || IsReferenced(rec))
                    ids.RemoveAt(i);
        }

        public void Dispose() { }

        // ---- object store ----

        internal DBObject Find(long handle) => _objects.TryGetValue(handle, out DBObject o) ? o : null;

        internal IEnumerable<DBObject> Objects => _objects.Values;

        /// <summary>Entities of model and paper space, not erased, in handle order.</summary>
        internal IEnumerable<Entity> Entities =>
            _objects.Values.OfType<Entity>().Where(e => !e.IsErased && e._ownerId.Target is BlockTableRecord);

        /// <summary>Puts a new object in the database under owner; the top transaction undoes it on abort.</summary>
        internal ObjectId Add(DBObject obj, ObjectId owner, long wantedHandle = 0)
        {
            if (obj._db != null) throw new Teigha.Runtime.Exception("already in a drawing");
            long h = wantedHandle > 0 && !_objects.ContainsKey(wantedHandle) ? wantedHandle : _nextHandle;
            _nextHandle = Math.Max(_nextHandle, h + 1);
            obj._db = this;
            obj._handle = h;
            obj._ownerId = owner;
            _objects.Add(h, obj);
            TransactionManager.Top?.NoteAppended(obj);
            return obj.ObjectId;
        }

        internal void Remove(DBObject obj)
        {
            _objects.Remove(obj._handle);
            obj._db = null;
            obj._handle = 0;
            obj._ownerId = ObjectId.Null;
        }

        /// <summary>Called before an object changes: the top transaction keeps its state for undo.</summary>
        internal void NoteWrite(DBObject obj) => TransactionManager.Top?.NoteWrite(obj);

        internal SymbolTableRecord FindRecord(ObjectId tableId, string name) =>
            ((SymbolTable)tableId.Target).FindRecord(name);

        /// <summary>Default records, the current layer, and records some object refers to.</summary>
        internal bool IsReferenced(SymbolTableRecord rec)
        {
            string name = rec.Name;
            bool same(string s) => string.Equals(s, name, StringComparison.OrdinalIgnoreCase);
            switch (rec)
            {
                case LayerTableRecord _:
                    return name == "0" || rec.ObjectId == _clayer || Entities.Any(e => same(e._layer));
                case LinetypeTableRecord _:
                    return same("ByBlock") || same("ByLayer") || same("Continuous")
                        || Entities.Any(e => same(e._linetype))
                        || Objects.OfType<LayerTableRecord>().Any(l => !l.IsErased && l._linetypeId == rec.ObjectId);
                case TextStyleTableRecord _:
                    return same("Standard") || Entities.Any(e => (e as DBText)?._styleId == rec.ObjectId || (e as MText)?._styleId == rec.ObjectId);
                case RegAppTableRecord _:
                    return Objects.Any(o => !o.IsErased && o._xdata.ContainsKey(name));
                default:
                    return true;
            }
        }
    }

    /// <summary>Starts transactions; they nest, the innermost being the top one.</summary>
    public sealed class TransactionManager
    {
        private readonly Database _db;
        internal readonly List<Transaction> Stack = new List<Transaction>();

        internal TransactionManager(Database db) { _db = db; }

        internal Transaction Top => Stack.Count == 0 ? null : Stack[Stack.Count - 1];

        public Transaction StartTransaction()
        {
            var tr = new Transaction(_db, Top);
            Stack.Add(tr);
            return tr;
        }
    }

    /// <summary>
    /// Commit makes the changes permanent, or hands them to the enclosing transaction; Abort, or
    /// Dispose without Commit, puts back the objects' state and removes the appended objects.
    /// </summary>
    public sealed class Transaction : IDisposable
    {
        private readonly Database _db;
        private readonly Transaction _parent;
        private readonly Dictionary<DBObject, object[]> _saved = new Dictionary<DBObject, object[]>();
        private readonly List<DBObject> _savedOrder = new List<DBObject>();
        private readonly HashSet<DBObject> _appended = new HashSet<DBObject>();
        private readonly List<DBObject> _appendedOrder = new List<DBObject>();
        private bool _ended;

        internal Transaction(Database db, Transaction parent) { _db = db; _parent = parent; }

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false, false);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => GetObject(id, mode, openErased, false);

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            if (_ended) throw new Teigha.Runtime.Exception("transaction ended");
            if (id._db == null) throw new Teigha.Runtime.Exception("null object id");
            DBObject obj = id.Target;
            if (obj == null) throw new Teigha.Runtime.Exception("object not found");
            if (obj.IsErased && !openErased) throw new Teigha.Runtime.Exception("object was erased");
            if (mode == OpenMode.ForWrite)
            {
                if (!forceOpenOnLockedLayer && obj is Entity ent && ent.IsOnLockedLayer)
                    throw new Teigha.Runtime.Exception("on a locked layer");
                NoteWrite(obj);
            }
            return obj;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (obj._db == null) throw new Teigha.Runtime.Exception("not in a drawing");
            if (add) NoteAppended(obj);
        }

        public void Commit()
        {
            End();
            if (_parent == null) return;
            foreach (DBObject o in _savedOrder)
                if (!_parent._appended.Contains(o) && !_parent._saved.ContainsKey(o))
                {
                    _parent._saved.Add(o, _saved[o]);
                    _parent._savedOrder.Add(o);
                }
            foreach (DBObject o in _appendedOrder)
                _parent.NoteAppended(o);
        }

        public void Abort()
        {
            End();
            for (int i = _savedOrder.Count - 1; i >= 0; i--)
                Snapshot.Restore(_savedOrder[i], _saved[_savedOrder[i]]);
            for (int i = _appendedOrder.Count - 1; i >= 0; i--)
                if (_appendedOrder[i]._db == _db)
                    _db.Remove(_appendedOrder[i]);
        }

        public void Dispose()
        {
            if (!_ended) Abort();
        }

        /// <summary>Ends this transaction; any inner one left open is aborted first.</summary>
        private void End()
        {
            if (_ended) throw new Teigha.Runtime.Exception("no active transaction");
            List<Transaction> stack = _db.TransactionManager.Stack;
            while (stack.Count > 0 && stack[stack.Count - 1] != this)
                stack[stack.Count - 1].Abort();
            stack.Remove(this);
            _ended = true;
        }

        internal void NoteWrite(DBObject obj)
        {
            if (obj._db != _db || _appended.Contains(obj) || _saved.ContainsKey(obj)) return;
            _saved.Add(obj, Snapshot.Take(obj));
            _savedOrder.Add(obj);
        }

        internal void NoteAppended(DBObject obj)
        {
            if (_appended.Add(obj)) _appendedOrder.Add(obj);
        }
    }

    /// <summary>
    /// Copies of an object's fields for undo. Lists, dictionaries and arrays are copied one level
    /// deep; any other reference held in a field must not be changed in place.
    /// </summary>
    internal static class Snapshot
    {
        private static readonly Dictionary<Type, FieldInfo[]> Fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly string[] Identity = { nameof(DBObject._db), nameof(DBObject._handle), nameof(DBObject._ownerId) };

        internal static object[] Take(DBObject obj) => FieldsOf(obj.GetType()).Select(f => Copy(f.GetValue(obj))).ToArray();

        internal static void Restore(DBObject obj, object[] values)
        {
            FieldInfo[] fields = FieldsOf(obj.GetType());
            for (int i = 0; i < fields.Length; i++)
                fields[i].SetValue(obj, values[i]);
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            lock (Fields)
            {
                if (!Fields.TryGetValue(type, out FieldInfo[] list))
                {
                    var all = new List<FieldInfo>();
                    for (Type t = type; t != typeof(object); t = t.BaseType)
                        all.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                                      .Where(f => !f.IsInitOnly && !(t == typeof(DBObject) && Identity.Contains(f.Name))));
                    Fields[type] = list = all.ToArray();
                }
                return list;
            }
        }

        private static object Copy(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case Array a:
                    return a.Clone();
                case IDictionary d:
                    var copy = (IDictionary)Activator.CreateInstance(value.GetType(),
                        value.GetType().GetProperty("Comparer")?.GetValue(value));
                    foreach (DictionaryEntry e in d) copy.Add(e.Key, e.Value);
                    return copy;
                case IList l when value.GetType().IsGenericType:
                    return Activator.CreateInstance(value.GetType(), l);
                default:
                    return value;
            }
        }
    }

    /// <summary>Base of everything stored in a database.</summary>
    public abstract class DBObject : IDisposable
    {
        internal Database _db;
        internal long _handle;
        internal ObjectId _ownerId;
        internal bool _erased;
        internal Dictionary<string, List<TypedValue>> _xdata = new Dictionary<string, List<TypedValue>>(StringComparer.OrdinalIgnoreCase);

        public ObjectId ObjectId => _db == null ? ObjectId.Null : new ObjectId(_db, _handle);
        public bool IsErased => _erased;

        /// <summary>Read-open to write-open; keeps the state for undo (nothing more when already write-open).</summary>
        public void UpgradeOpen() => _db?.NoteWrite(this);

        /// <summary>Called by every setter before the state changes (undo).</summary>
        internal void Write() => _db?.NoteWrite(this);

        public void Erase() => Erase(true);

        public void Erase(bool erasing)
        {
            if (_db == null) throw new Teigha.Runtime.Exception("not in a drawing");
            if (erasing && !_erased) CheckErase();
            _db.NoteWrite(this);
            _erased = erasing;
        }

        internal virtual void CheckErase() { }

        /// <summary>
        /// Setting stores each application's group (1001 followed by its items): it replaces what
        /// the object held for that application, and a group with no items removes it.
        /// </summary>
        public ResultBuffer XData
        {
            get
            {
                var rb = new ResultBuffer();
                foreach (var app in _xdata)
                {
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, app.Key));
                    foreach (TypedValue tv in app.Value) rb.Add(tv);
                }
                return rb;
            }
            set
            {
                var groups = new List<KeyValuePair<string, List<TypedValue>>>();
                foreach (TypedValue tv in value.Items)
                {
                    if (tv.TypeCode == (short)DxfCode.ExtendedDataRegAppName)
                        groups.Add(new KeyValuePair<string, List<TypedValue>>(Convert.ToString(tv.Value), new List<TypedValue>()));
                    else if (groups.Count == 0)
                        throw new Teigha.Runtime.Exception("bad DXF sequence");
                    else
                        groups[groups.Count - 1].Value.Add(tv);
                }
                Database db = _db ?? Bricscad.ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Database;
                foreach (var g in groups)
                    if (db != null && db.FindRecord(db.RegAppTableId, g.Key) == null)
                        throw new Teigha.Runtime.Exception("application not registered");
                _db?.NoteWrite(this);
                var xdata = new Dictionary<string, List<TypedValue>>(_xdata, StringComparer.OrdinalIgnoreCase);
                foreach (var g in groups)
                {
                    if (g.Value.Count == 0) xdata.Remove(g.Key);
                    else xdata[g.Key] = g.Value;
                }
                _xdata = xdata;
            }
        }

        /// <summary>(1001, app) then the items stored for it, or null when there are none.</summary>
        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            if (!_xdata.TryGetValue(applicationName, out List<TypedValue> items)) return null;
            var rb = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, applicationName));
            foreach (TypedValue tv in items) rb.Add(tv);
            return rb;
        }

        /// <summary>On a symbol table: the id of the record with that name.</summary>
        public virtual ObjectId GetField(string propertyName) => ObjectId.Null;

        /// <summary>
        /// Dispose does nothing in this stub, whereas the library deletes an object that was never
        /// added to a database when it is disposed.
        /// </summary>
        public void Dispose() { }
    }
}
