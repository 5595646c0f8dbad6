// The ZWCAD stand-in: database objects, entities, symbol tables, dictionaries and raster images.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    /// <summary>
    /// Only three group codes are defined here, where ZWCAD's DxfCode has a member for each group
    /// code.
    /// </summary>
    public enum DxfCode { Start = 0, ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001 }

    public struct TypedValue
    {
        /// <summary>
        /// TypeCode and Value are internal in this stub, so plug-in code cannot read a TypedValue
        /// back, while ZWCAD makes both public.
        /// </summary>
        internal short TypeCode { get; }
        internal object Value { get; }
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public override string ToString() => TypeCode + ":" + Value;
    }

    public class ResultBuffer : IEnumerable
    {
        readonly List<TypedValue> values = new List<TypedValue>();
        public void Add(TypedValue value) => values.Add(value);
        internal TypedValue[] AsArray() => values.ToArray();
        public IEnumerator GetEnumerator() => values.GetEnumerator();
    }

    public abstract class DBObject : IDisposable
    {
        internal Database Database;
        internal long Handle;
        internal bool IsErased { get; set; }
        public ObjectId ObjectId => Database == null ? ObjectId.Null : new ObjectId(this);
        /// <summary>
        /// Setting XData stores the buffer as given, with no check that its application name is
        /// registered in the RegAppTable; ZWCAD throws in that case.
        /// </summary>
        public ResultBuffer XData { get; set; }
        internal string HandleText => Handle.ToString("X");

        /// <summary>
        /// UpgradeOpen does nothing because this stub keeps no open mode: any object can be changed
        /// however it was opened, whereas ZWCAD throws when an object opened for read is written
        /// to.
        /// </summary>
        public void UpgradeOpen() { }
        public void Dispose() { }

        public void Erase()
        {
            if (Database == null) throw new ZwSoft.ZwCAD.Runtime.Exception("eNotInDatabase");
            IsErased = true;
            if (Describe() != null) Database.Note("Erased " + DxfName + " " + HandleText);
        }

        internal virtual string DxfName => GetType().Name.ToUpperInvariant();
        /// <summary>What sets the object apart; null for objects whose changes are not printed.</summary>
        internal virtual string Describe() => null;
        internal string Line() => DxfName + " " + HandleText + ": " + Describe();
    }

    public abstract class Entity : DBObject
    {
        public string Layer { get; set; }
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);

        /// <summary>The plane of a planar entity.</summary>
        public virtual Plane GetPlane() => throw new ZwSoft.ZwCAD.Runtime.Exception("eNotApplicable");

        internal abstract string Geometry();
        internal override string Describe()
        {
            var s = Geometry() + ", layer " + Layer + ", color " + Color;
            if (XData != null) s += ", xdata " + string.Join(";", XData.AsArray().Select(v => v.ToString()));
            return s;
        }
    }

    public class Line : Entity
    {
        internal Point3d StartPoint { get; set; }
        internal Point3d EndPoint { get; set; }
        public Line(Point3d startPoint, Point3d endPoint) { StartPoint = startPoint; EndPoint = endPoint; }
        internal override string Geometry() => StartPoint + " to " + EndPoint;
    }

    public class DBPoint : Entity
    {
        public Point3d Position { get; set; }
        public DBPoint(Point3d position) { Position = position; }
        internal override string DxfName => "POINT";
        internal override string Geometry() => "at " + Position;
    }

    /// <summary>A 3DFACE; only the host's 3DFACE command makes one.</summary>
    public class Face : Entity
    {
        internal readonly Point3d[] Vertices;
        /// <summary>
        /// ZWCAD's Face has public constructors; this one is internal.
        /// </summary>
        internal Face(Point3d[] vertices) { Vertices = vertices; }
        internal override string DxfName => "3DFACE";
        internal override string Geometry() => string.Join(" ", Vertices.Select(v => v.ToString()));
        public override Plane GetPlane() => new Plane(Vertices[0], (Vertices[1] - Vertices[0]).CrossProduct(Vertices[2] - Vertices[0]));
    }

    public class Section : Entity
    {
        public string Name { get; set; }
        internal override string DxfName => "SECTIONOBJECT";
        internal override string Geometry() => "name " + Name;
    }

    public class BlockReference : Entity
    {
        internal Point3d Position { get; set; }
        internal ObjectId BlockTableRecord { get; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
        public BlockReference(Point3d position, ObjectId blockTableRecord) { Position = position; BlockTableRecord = blockTableRecord; }
        internal override string DxfName => "INSERT";
        internal override string Geometry() => "block " + ((BlockTableRecord)BlockTableRecord.Object).Name + " at " + Position + ", scale " + ScaleFactors;
    }

    public class RasterImage : Entity
    {
        RasterImageDef def;
        public ObjectId ImageDefId { get; set; }
        public CoordinateSystem3d Orientation { get; set; }
        public void AssociateRasterDef(RasterImageDef imageDef) { def = imageDef; }
        internal override string DxfName => "IMAGE";
        internal override string Geometry() =>
            "file " + (ImageDefId.Object as RasterImageDef ?? def)?.SourceFileName + ", at " + Orientation.Origin + ", width " + Orientation.Xaxis + ", height " + Orientation.Yaxis;
    }

    public class RasterImageDef : DBObject
    {
        public string SourceFileName { get; set; }

        /// <summary>Loads the image file, which has to exist.</summary>
        public void Load()
        {
            // Only the file's existence is checked and nothing is read, whereas ZWCAD's Load reads
            // the image into memory.
            if (!File.Exists(SourceFileName)) throw new ZwSoft.ZwCAD.Runtime.Exception("eFileNotFound");
        }

        public static ObjectId GetImageDictionary(Database database) => database.ImageDictionary?.ObjectId ?? ObjectId.Null;

        public static ObjectId CreateImageDictionary(Database database)
        {
            if (database.ImageDictionary == null)
            {
                database.ImageDictionary = new DBDictionary { Name = "ACAD_IMAGE_DICT" };
                database.Register(database.ImageDictionary);
            }
            return database.ImageDictionary.ObjectId;
        }

        internal override string DxfName => "IMAGEDEF";
        internal override string Describe() => "file " + SourceFileName;
    }

    public class DBDictionary : DBObject
    {
        readonly Dictionary<string, DBObject> entries = new Dictionary<string, DBObject>(StringComparer.OrdinalIgnoreCase);
        internal string Name;
        public bool Contains(string entryName) => entries.ContainsKey(entryName);
        public ObjectId GetAt(string entryName) =>
            entries.TryGetValue(entryName, out var o) ? o.ObjectId : throw new ZwSoft.ZwCAD.Runtime.Exception("eKeyNotFound");

        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            entries[searchKey] = newValue;
            return Database.Register(newValue);
        }

        public void Remove(ObjectId objId)
        {
            foreach (var key in entries.Where(e => e.Value == objId.Object).Select(e => e.Key).ToList())
                entries.Remove(key);
        }

        internal override string DxfName => "DICTIONARY";
        internal override string Describe() => Name;
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
        internal override string Describe() => Name;
    }

    public abstract class SymbolTable : DBObject, IEnumerable
    {
        readonly List<SymbolTableRecord> records = new List<SymbolTableRecord>();
        SymbolTableRecord Find(string name) => records.FirstOrDefault(r => !r.IsErased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
        public bool Has(string name) => Find(name) != null;
        public ObjectId this[string name] => Find(name)?.ObjectId ?? throw new ZwSoft.ZwCAD.Runtime.Exception("eKeyNotFound");

        public ObjectId Add(SymbolTableRecord record)
        {
            if (Has(record.Name)) throw new ZwSoft.ZwCAD.Runtime.Exception("eDuplicateRecordName");
            records.Add(record);
            return Database.Register(record);
        }

        public IEnumerator GetEnumerator() => records.Where(r => !r.IsErased).Select(r => r.ObjectId).ToList().GetEnumerator();
    }

    public class BlockTable : SymbolTable { }
    public class LayerTable : SymbolTable { }
    public class LinetypeTable : SymbolTable { }
    public class UcsTable : SymbolTable { }
    public class ViewTable : SymbolTable { }
    public class RegAppTable : SymbolTable { }
    public class ViewportTable : SymbolTable { }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";
        readonly List<Entity> entities = new List<Entity>();
        public UnitsValue Units { get; set; }
        internal string PathName { get; set; }
        internal bool IsFromExternalReference => PathName != null;
        internal Database XrefDatabase;
        internal XrefStatus XrefStatus;

        /// <summary>Adds the entity to the block; an entity with no layer goes on the current layer.</summary>
        public ObjectId AppendEntity(Entity entity)
        {
            if (entity.Layer == null) entity.Layer = Database.LayerName(Database.Clayer);
            var id = Database.Register(entity);
            entities.Add(entity);
            return id;
        }

        public IEnumerator GetEnumerator() => entities.Where(e => !e.IsErased).Select(e => e.ObjectId).ToList().GetEnumerator();
        internal override string DxfName => IsFromExternalReference ? "XREF" : "BLOCK_RECORD";
        internal override string Describe() => IsFromExternalReference ? "name " + Name + ", file " + PathName : Name;
    }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public bool IsLocked { get; set; }
        internal override string DxfName => "LAYER";
        internal override string Describe() => "name " + Name + ", color " + Color + (IsLocked ? ", locked" : "");
    }

    public class LinetypeTableRecord : SymbolTableRecord
    {
        public string AsciiDescription { get; set; }
        internal override string DxfName => "LTYPE";
    }

    public class UcsTableRecord : SymbolTableRecord
    {
        public Point3d Origin { get; set; }
        public Vector3d XAxis { get; set; } = new Vector3d(1, 0, 0);
        public Vector3d YAxis { get; set; } = new Vector3d(0, 1, 0);
        internal override string DxfName => "UCS";
        internal override string Describe() => "name " + Name + ", origin " + Origin + ", x-axis " + XAxis + ", y-axis " + YAxis;
    }

    public class ViewTableRecord : SymbolTableRecord
    {
        internal override string DxfName => "VIEW";
    }

    public class RegAppTableRecord : SymbolTableRecord
    {
        internal override string DxfName => "APPID";
    }

    public class ViewportTableRecord : SymbolTableRecord
    {
        public bool IconAtOrigin { get; set; }
        public bool IconEnabled { get; set; }
        internal override string DxfName => "VPORT";
        internal override string Describe() => Name + ", icon " + (IconEnabled ? "on" : "off") + (IconAtOrigin ? " at origin" : "");
    }
}
