// Stand-in for the CAD host program (not a CAD system): symbol tables (blocks, layers,
// linetypes, registered applications, text styles) with their records, views and draw order.
using System;
using System.Collections;
using System.Collections.Generic;
using Teigha.Colors;
using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
    /// <summary>A table of named records; names compare case-insensitively; foreach yields record ids.</summary>
    public abstract class SymbolTable : DBObject, IEnumerable
    {
        internal List<ObjectId> _records = new List<ObjectId>();

        internal SymbolTableRecord FindRecord(string name)
        {
            foreach (ObjectId id in _records)
                if (id.Target is SymbolTableRecord rec && !rec.IsErased
                    && string.Equals(rec.Name, name, StringComparison.OrdinalIgnoreCase))
                    return rec;
            return null;
        }

        public bool Has(string name) => name != null && FindRecord(name) != null;

        public ObjectId this[string name] =>
            (name == null ? null : FindRecord(name))?.ObjectId ?? throw new Teigha.Runtime.Exception("key not found");

        public ObjectId Add(SymbolTableRecord record)
        {
            if (_db == null) throw new Teigha.Runtime.Exception("not in a drawing");
            if (string.IsNullOrWhiteSpace(record.Name)) throw new Teigha.Runtime.Exception("invalid input");
            if (Has(record.Name)) throw new Teigha.Runtime.Exception("duplicate record name");
            _db.NoteWrite(this);
            ObjectId id = _db.Add(record, ObjectId);
            record.OnAdded();
            _records.Add(id);
            return id;
        }

        public override ObjectId GetField(string propertyName) => this[propertyName];

        public IEnumerator GetEnumerator()
        {
            var ids = new List<ObjectId>();
            foreach (ObjectId id in _records)
                if (id.Target is DBObject o && !o.IsErased) ids.Add(id);
            return ids.GetEnumerator();
        }
    }

    public sealed class BlockTable : SymbolTable { internal BlockTable() { } }
    public sealed class LayerTable : SymbolTable { internal LayerTable() { } }
    public sealed class LinetypeTable : SymbolTable { internal LinetypeTable() { } }
    public sealed class RegAppTable : SymbolTable { internal RegAppTable() { } }
    public sealed class TextStyleTable : SymbolTable { internal TextStyleTable() { } }

    public abstract class SymbolTableRecord : DBObject
    {
        internal string _name = "";

        public string Name
        {
            get => _name;
            set
            {
                _db?.NoteWrite(this);
                _name = value;
            }
        }

        internal virtual void OnAdded() { }

        /// <summary>A record still in use (default, current or referenced) cannot be erased.</summary>
        internal override void CheckErase()
        {
            if (_db.IsReferenced(this)) throw new Teigha.Runtime.Exception("cannot be erased");
        }
    }

    /// <summary>A block; only model and paper space exist. Entities are owned by it.</summary>
    public sealed class BlockTableRecord : SymbolTableRecord
    {
        internal ObjectId _drawOrderId;

        internal BlockTableRecord() { }

        public static string ModelSpace => "*Model_Space";
        public static string PaperSpace => "*Paper_Space";

        public ObjectId DrawOrderTableId => _drawOrderId;

        public ObjectId AppendEntity(Entity entity)
        {
            if (_db == null) throw new Teigha.Runtime.Exception("not in a drawing");
            return _db.Add(entity, ObjectId);
        }

        internal override void OnAdded() => _drawOrderId = _db.Add(new DrawOrderTable(), ObjectId);
    }

    public sealed class LayerTableRecord : SymbolTableRecord
    {
        internal Color _color = Color.FromColorIndex(ColorMethod.ByAci, 7);
        internal bool _frozen, _locked, _off;
        internal ObjectId _linetypeId;

        public LayerTableRecord() { }

        public Color Color { get => _color; set { _db?.NoteWrite(this); _color = value; } }
        public bool IsFrozen { get => _frozen; set { _db?.NoteWrite(this); _frozen = value; } }
        public bool IsLocked { get => _locked; set { _db?.NoteWrite(this); _locked = value; } }
        public bool IsOff { get => _off; set { _db?.NoteWrite(this); _off = value; } }
        public ObjectId LinetypeObjectId { get => _linetypeId; set { _db?.NoteWrite(this); _linetypeId = value; } }

        internal override void OnAdded()
        {
            if (_linetypeId == ObjectId.Null)
                _linetypeId = _db.FindRecord(_db.LinetypeTableId, "Continuous")?.ObjectId ?? ObjectId.Null;
        }
    }

    internal sealed class LinetypeTableRecord : SymbolTableRecord { internal LinetypeTableRecord() { } }

    public sealed class RegAppTableRecord : SymbolTableRecord { public RegAppTableRecord() { } }

    internal sealed class TextStyleTableRecord : SymbolTableRecord { internal TextStyleTableRecord() { } }

    /// <summary>A view of the drawing (as Editor.GetCurrentView gives it): plan view, no twist.</summary>
    public sealed class ViewTableRecord : SymbolTableRecord
    {
        internal ViewTableRecord() { }

        /// <summary>
        /// In this stub these three are fixed to a plan view and have no public setter, unlike the
        /// host's ViewTableRecord, which lets callers set the direction, target and twist.
        /// </summary>
        public Vector3d ViewDirection { get; internal set; } = Vector3d.ZAxis;
        public Point3d Target { get; internal set; } = Point3d.Origin;
        public double ViewTwist { get; internal set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Point2d CenterPoint { get; set; }
    }

    /// <summary>Drawing order of a space's entities (first drawn first); it has no other effect here.</summary>
    public sealed class DrawOrderTable : DBObject
    {
        internal List<ObjectId> _order = new List<ObjectId>();

        internal DrawOrderTable() { }

        /// <summary>
        /// In this stub, draw order only reorders the ids in the list and changes nothing that is
        /// displayed, unlike the host, which redraws the entities in the new order.
        /// </summary>
        public void MoveToBottom(ObjectIdCollection objectIds)
        {
            _db?.NoteWrite(this);
            var ids = new List<ObjectId>();
            foreach (ObjectId id in objectIds) ids.Add(id);
            _order.RemoveAll(ids.Contains);
            _order.InsertRange(0, ids);
        }

        public void MoveToTop(ObjectIdCollection objectIds)
        {
            _db?.NoteWrite(this);
            var ids = new List<ObjectId>();
            foreach (ObjectId id in objectIds) ids.Add(id);
            _order.RemoveAll(ids.Contains);
            _order.AddRange(ids);
        }
    }
}
