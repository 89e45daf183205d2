// Stand-in for the CAD host program (not a CAD system): reading and writing an ASCII DXF subset:
// layers (name, colour, on/frozen/locked), registered applications, and the entities LINE, ARC,
// CIRCLE, LWPOLYLINE, POINT, TEXT, MTEXT and INSERT with handle, layer, colour, linetype and
// XData (1001/1000). Other entities are skipped on read and left out on write.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Teigha.Colors;
using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
    public sealed partial class Database
    {
        /// <summary>
        /// Splits a DXF file into pairs of group code and value, then walks the records that begin
        /// at each code 0 and sends each one to a table reader or an entity reader, depending on
        /// the current section. It adds layers, linetypes and application names to the existing
        /// tables and places entities in model or paper space, keeping the handles stored in the
        /// file. Writing runs the other way: a TABLES section is built from the linetype, layer and
        /// application tables, and an ENTITIES section from the database's entities, with numbers
        /// rounded to the given precision.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Reads the drawing's layers and entities into this database (model or paper space).</summary>
        public void DxfIn(string fileName, string logFileName)
        {
            // Only the TABLES and ENTITIES sections are read here, and HEADER, BLOCKS and OBJECTS
            // are passed over. Teigha's DxfIn loads the whole drawing.
            if (!File.Exists(fileName)) throw new Teigha.Runtime.Exception("file not found");
            string[] lines = File.ReadAllLines(fileName);
            var pairs = new List<KeyValuePair<int, string>>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                if (!int.TryParse(lines[i].Trim(), NumberStyles.Integer, Inv, out int code))
                    throw new Teigha.Runtime.Exception("bad DXF group code");
                pairs.Add(new KeyValuePair<int, string>(code, lines[i + 1].TrimEnd('\r')));
            }

            // New records take handles above every handle in the file, so that entities keep theirs.
            foreach (var p in pairs)
                if (p.Key == 5 && long.TryParse(p.Value.Trim(), NumberStyles.HexNumber, Inv, out long fileHandle))
                    _nextHandle = Math.Max(_nextHandle, fileHandle + 1);

            string section = null;
            for (int i = 0; i < pairs.Count;)
            {
                if (pairs[i].Key != 0) { i++; continue; }
                string kind = pairs[i].Value.Trim();
                int end = i + 1;
                while (end < pairs.Count && pairs[end].Key != 0) end++;
                List<KeyValuePair<int, string>> rec = pairs.GetRange(i + 1, end - i - 1);
                i = end;
                if (kind == "SECTION") { section = rec.FirstOrDefault(p => p.Key == 2).Value?.Trim(); continue; }
                if (kind == "ENDSEC") { section = null; continue; }
                if (kind == "EOF") break;
                if (section == "TABLES") ReadTableEntry(kind, rec);
                else if (section == "ENTITIES") ReadEntity(kind, rec);
            }
        }

        private void ReadTableEntry(string kind, List<KeyValuePair<int, string>> rec)
        {
            string name = Str(rec, 2, null);
            if (name == null) return;
            switch (kind)
            {
                case "LAYER":
                    var layer = FindRecord(LayerTableId, name) as LayerTableRecord;
                    if (layer == null)
                    {
                        layer = new LayerTableRecord { Name = name };
                        ((SymbolTable)LayerTableId.Target).Add(layer);
                    }
                    int color = (int)Num(rec, 62, 7);
                    int flags = (int)Num(rec, 70, 0);
                    layer._color = Color.FromColorIndex(ColorMethod.ByAci, (short)Math.Min(255, Math.Max(1, Math.Abs(color))));
                    layer._off = color < 0;
                    layer._frozen = (flags & 1) != 0;
                    layer._locked = (flags & 4) != 0;
                    string lt = Str(rec, 6, null);
                    if (lt != null && FindRecord(LinetypeTableId, lt) is SymbolTableRecord ltRec) layer._linetypeId = ltRec.ObjectId;
                    break;
                case "LTYPE":
                    if (FindRecord(LinetypeTableId, name) == null)
                        ((SymbolTable)LinetypeTableId.Target).Add(new LinetypeTableRecord { Name = name });
                    break;
                case "APPID":
                    RegisterApp(name);
                    break;
            }
        }

        private void RegisterApp(string name)
        {
            if (FindRecord(RegAppTableId, name) == null)
                ((SymbolTable)RegAppTableId.Target).Add(new RegAppTableRecord { Name = name });
        }

        private void ReadEntity(string kind, List<KeyValuePair<int, string>> rec)
        {
            // Entity codes come before the first 1001; XData after it.
            int x = rec.FindIndex(p => p.Key == 1001);
            List<KeyValuePair<int, string>> own = x < 0 ? rec : rec.GetRange(0, x);
            Point3d P(int c) => new Point3d(Num(own, c, 0), Num(own, c + 10, 0), Num(own, c + 20, 0));
            Vector3d normal = new Vector3d(Num(own, 210, 0), Num(own, 220, 0), Num(own, 230, 1));
            double Rad(int c) => Num(own, c, 0) * Math.PI / 180;
            Entity ent;
            switch (kind)
            {
                case "LINE":
                    ent = new Line(P(10), P(11));
                    break;
                case "CIRCLE":
                    ent = new Circle { _center = P(10), _radius = Num(own, 40, 0), _normal = normal };
                    break;
                case "ARC":
                    ent = new Arc(P(10), normal, Num(own, 40, 0), Rad(50), Rad(51));
                    break;
                case "POINT":
                    ent = new DBPoint(P(10));
                    break;
                case "LWPOLYLINE":
                    var pl = new Polyline { _closed = ((int)Num(own, 70, 0) & 1) != 0, _elevation = Num(own, 38, 0), _normal = normal };
                    foreach (var p in own)
                    {
                        double v = p.Key == 10 || p.Key == 20 || p.Key == 42 ? double.Parse(p.Value.Trim(), Inv) : 0;
                        int n = pl._points.Count - 1;
                        if (p.Key == 10) { pl._points.Add(new Point2d(v, 0)); pl._bulges.Add(0); }
                        else if (p.Key == 20 && n >= 0) pl._points[n] = new Point2d(pl._points[n].X, v);
                        else if (p.Key == 42 && n >= 0) pl._bulges[n] = v;
                    }
                    ent = pl;
                    break;
                case "TEXT":
                    var txt = new DBText
                    {
                        _position = P(10), _height = Num(own, 40, 0.2), _text = Str(own, 1, ""), _rotation = Rad(50),
                        _justify = TextJustify((int)Num(own, 72, 0), (int)Num(own, 73, 0))
                    };
                    txt._alignmentPoint = own.Any(p => p.Key == 11) ? P(11) : txt._position;
                    txt._styleId = FindRecord(TextStyleTableId, Str(own, 7, "Standard"))?.ObjectId ?? ObjectId.Null;
                    ent = txt;
                    break;
                case "MTEXT":
                    var mt = new MText
                    {
                        _location = P(10), _textHeight = Num(own, 40, 0.2), _width = Num(own, 41, 0),
                        _attachment = (AttachmentPoint)Math.Max(1, Math.Min(9, (int)Num(own, 71, 1))),
                        _contents = string.Concat(own.Where(p => p.Key == 3).Select(p => p.Value)) + Str(own, 1, ""),
                        _rotation = own.Any(p => p.Key == 11) ? Math.Atan2(Num(own, 21, 0), Num(own, 11, 1)) : Rad(50)
                    };
                    mt._styleId = FindRecord(TextStyleTableId, Str(own, 7, "Standard"))?.ObjectId ?? ObjectId.Null;
                    ent = mt;
                    break;
                case "INSERT":
                    ent = new BlockReference
                    {
                        _position = P(10), _blockName = Str(own, 2, ""), _rotation = Rad(50),
                        _scale = new Scale3d(Num(own, 41, 1), Num(own, 42, 1), Num(own, 43, 1))
                    };
                    break;
                default:
                    return;
            }

            string layerName = Str(own, 8, "0");
            if (!(FindRecord(LayerTableId, layerName) is SymbolTableRecord layer))
            {
                layer = new LayerTableRecord { Name = layerName };
                ((SymbolTable)LayerTableId.Target).Add(layer);
            }
            ent._layer = layer.Name;
            int color = (int)Num(own, 62, 256);
            if (color >= 0 && color <= 256) ent._color = Color.FromColorIndex(ColorMethod.ByAci, (short)color);
            ent._linetype = Str(own, 6, "ByLayer");

            if (x >= 0)
            {
                string app = null;
                foreach (var p in rec.Skip(x))
                {
                    if (p.Key == 1001)
                    {
                        app = p.Value.Trim();
                        RegisterApp(app);
                        ent._xdata[app] = new List<TypedValue>();
                    }
                    else if (p.Key == 1000 && app != null)
                        ent._xdata[app].Add(new TypedValue(1000, p.Value));
                }
                foreach (string empty in ent._xdata.Where(kv => kv.Value.Count == 0).Select(kv => kv.Key).ToList())
                    ent._xdata.Remove(empty);
            }

            long handle = long.TryParse(Str(own, 5, "0").Trim(), NumberStyles.HexNumber, Inv, out long h) ? h : 0;
            var space = (BlockTableRecord)FindRecord(BlockTableId, Num(own, 67, 0) == 1 ? BlockTableRecord.PaperSpace : BlockTableRecord.ModelSpace);
            Add(ent, space.ObjectId, handle);
        }

        private static AttachmentPoint TextJustify(int h, int v)
        {
            if (h == 3) return AttachmentPoint.BaseAlign;
            if (h == 4) return AttachmentPoint.BaseMid;
            if (h == 5) return AttachmentPoint.BaseFit;
            h = Math.Max(0, Math.Min(2, h));
            if (v <= 0 || v > 3) return AttachmentPoint.BaseLeft + h;
            return (AttachmentPoint)((3 - v) * 3 + 1 + h); // 3 top, 2 middle, 1 bottom
        }

        private static void TextCodes(AttachmentPoint a, out int h, out int v)
        {
            int n = (int)a;
            if (n >= 1 && n <= 9) { h = (n - 1) % 3; v = 3 - (n - 1) / 3; return; }
            v = 0;
            h = n - (int)AttachmentPoint.BaseLeft; // BaseLeft 0 ... BaseFit 5
        }

        private static string Str(List<KeyValuePair<int, string>> rec, int code, string fallback)
        {
            foreach (var p in rec) if (p.Key == code) return p.Value;
            return fallback;
        }

        private static double Num(List<KeyValuePair<int, string>> rec, int code, double fallback)
        {
            string s = Str(rec, code, null);
            return s != null && double.TryParse(s.Trim(), NumberStyles.Float, Inv, out double d) ? d : fallback;
        }

        /// <summary>Writes the layers, applications and the entities of the subset; precision = decimals.</summary>
        public void DxfOut(string fileName, int precision, bool saveThumbnail)
        {
            // The saveThumbnail argument is ignored in this stub, and only TABLES and ENTITIES are
            // written, with no HEADER, BLOCKS or OBJECTS section. Teigha's DxfOut writes a
            // complete DXF file.
            string fmt = precision >= 16 || precision < 0 ? "R" : "0." + new string('#', precision);
            var w = new StringWriter(Inv) { NewLine = "\r\n" };
            void G(int code, object value)
            {
                w.WriteLine(code.ToString().PadLeft(3));
                w.WriteLine(value is double d ? d.ToString(fmt, Inv) : Convert.ToString(value, Inv));
            }
            void P(int code, Point3d p) { G(code, p.X); G(code + 10, p.Y); G(code + 20, p.Z); }
            void N(Vector3d n) { if (n != Vector3d.ZAxis) { G(210, n.X); G(220, n.Y); G(230, n.Z); } }
            double Deg(double a) => a * 180 / Math.PI;

            G(0, "SECTION"); G(2, "TABLES");
            var tables = new[] { (LinetypeTableId, "LTYPE"), (LayerTableId, "LAYER"), (RegAppTableId, "APPID") };
            foreach (var (tableId, name) in tables)
            {
                var recs = ((SymbolTable)tableId.Target).Cast<ObjectId>().Select(id => (SymbolTableRecord)id.Target).ToList();
                G(0, "TABLE"); G(2, name); G(70, recs.Count);
                foreach (SymbolTableRecord r in recs)
                {
                    G(0, name); G(5, r.ObjectId.Handle.ToString()); G(2, r.Name);
                    if (r is LayerTableRecord l)
                    {
                        G(70, (l._frozen ? 1 : 0) | (l._locked ? 4 : 0));
                        G(62, l._off ? -l._color.ColorIndex : l._color.ColorIndex);
                        G(6, (l._linetypeId.Target as SymbolTableRecord)?.Name ?? "Continuous");
                    }
                    else G(70, 0);
                    if (r is LinetypeTableRecord) { G(3, ""); G(72, 65); G(73, 0); G(40, 0.0); }
                }
                G(0, "ENDTAB");
            }
            G(0, "ENDSEC");

            G(0, "SECTION"); G(2, "ENTITIES");
            foreach (Entity e in Entities)
            {
                switch (e)
                {
                    case Line _: case Arc _: case Circle _: case Polyline _: case DBPoint _:
                    case DBText _: case MText _: case BlockReference _:
                        break;
                    default:
                        continue;
                }
                G(0, e.DxfName); G(5, e.ObjectId.Handle.ToString()); G(100, "AcDbEntity");
                if (e._ownerId != ModelSpaceId) G(67, 1);
                G(8, e._layer);
                if (!string.Equals(e._linetype, "ByLayer", StringComparison.OrdinalIgnoreCase)) G(6, e._linetype);
                if (e._color.ColorIndex != 256) G(62, e._color.ColorIndex);
                switch (e)
                {
                    case Line l:
                        G(100, "AcDbLine"); P(10, l._start); P(11, l._end);
                        break;
                    case Arc a:
                        G(100, "AcDbCircle"); P(10, a._center); G(40, a._radius); N(a._normal);
                        G(100, "AcDbArc"); G(50, Deg(a._startAngle)); G(51, Deg(a._endAngle));
                        break;
                    case Circle c:
                        G(100, "AcDbCircle"); P(10, c._center); G(40, c._radius); N(c._normal);
                        break;
                    case Polyline pl:
                        G(100, "AcDbPolyline"); G(90, pl._points.Count); G(70, pl._closed ? 1 : 0);
                        if (pl._elevation != 0) G(38, pl._elevation);
                        for (int i = 0; i < pl._points.Count; i++)
                        {
                            G(10, pl._points[i].X); G(20, pl._points[i].Y);
                            if (pl._bulges[i] != 0) G(42, pl._bulges[i]);
                        }
                        N(pl._normal);
                        break;
                    case DBPoint pt:
                        G(100, "AcDbPoint"); P(10, pt._position);
                        break;
                    case DBText t:
                        TextCodes(t._justify, out int h, out int v);
                        G(100, "AcDbText"); P(10, t._position); G(40, t._height); G(1, t._text);
                        if (t._rotation != 0) G(50, Deg(t._rotation));
                        G(7, (t._styleId.Target as SymbolTableRecord)?.Name ?? "Standard");
                        if (h != 0) G(72, h);
                        if (t._justify != AttachmentPoint.BaseLeft) P(11, t._alignmentPoint);
                        G(100, "AcDbText");
                        if (v != 0) G(73, v);
                        break;
                    case MText m:
                        G(100, "AcDbMText"); P(10, m._location); G(40, m._textHeight); G(41, m._width); G(71, (int)m._attachment);
                        string s = m._contents;
                        for (; s.Length > 250; s = s.Substring(250)) G(3, s.Substring(0, 250));
                        G(1, s);
                        G(7, (m._styleId.Target as SymbolTableRecord)?.Name ?? "Standard");
                        if (m._rotation != 0) G(50, Deg(m._rotation));
                        break;
                    case BlockReference b:
                        G(100, "AcDbBlockReference"); G(2, b._blockName); P(10, b._position);
                        if (b._scale.X != 1) G(41, b._scale.X);
                        if (b._scale.Y != 1) G(42, b._scale.Y);
                        if (b._scale.Z != 1) G(43, b._scale.Z);
                        if (b._rotation != 0) G(50, Deg(b._rotation));
                        break;
                }
                foreach (var app in e._xdata)
                {
                    G(1001, app.Key);
                    foreach (TypedValue tv in app.Value)
                        if (tv.TypeCode == 1000) G(1000, Convert.ToString(tv.Value, Inv));
                }
            }
            G(0, "ENDSEC");
            G(0, "EOF");
            File.WriteAllText(fileName, w.ToString());
        }
    }
}
