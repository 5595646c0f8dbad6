// The ZWCAD stand-in: the in-memory drawing (database, object ids, transactions, xrefs); every change prints one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }

    public enum UnitsValue
    {
        Undefined = 0, Inches, Feet, Miles, Millimeters, Centimeters, Meters, Kilometers, MicroInches, Mils, Yards,
        Angstroms, Nanometers, Microns, Decimeters, Dekameters, Hectometers, Gigameters, Astronomical, LightYears, Parsecs, USSurveyFeet
    }

    public enum XrefStatus { NotAnXref = 0, Resolved = 1, Unloaded = 2, Unreferenced = 3, FileNotFound = 4, Unresolved = 5 }

    public struct ObjectId
    {
        internal readonly DBObject Object;
        internal ObjectId(DBObject obj) { Object = obj; }
        public static readonly ObjectId Null = new ObjectId(null);
        public bool IsNull => Object == null;
        public bool IsValid => Object != null;
        public static bool operator ==(ObjectId a, ObjectId b) => ReferenceEquals(a.Object, b.Object);
        public static bool operator !=(ObjectId a, ObjectId b) => !ReferenceEquals(a.Object, b.Object);
        public override bool Equals(object obj) => obj is ObjectId id && id == this;
        public override int GetHashCode() => Object == null ? 0 : Object.GetHashCode();
        public override string ToString() => "(" + (Object == null ? "0" : Object.HandleText) + ")";
    }

    public static class HostApplicationServices
    {
        /// <summary>
        /// Read-only here and always the active document's database; ZWCAD's WorkingDatabase can
        /// also be set.
        /// </summary>
        public static Database WorkingDatabase => Application.DocumentManager.MdiActiveDocument.Database;
    }

    public class Database
    {
        long nextHandle = 0x10;
        internal readonly Dictionary<long, DBObject> Objects = new Dictionary<long, DBObject>();
        internal readonly List<Transaction> Open = new List<Transaction>();
        readonly BlockTable blocks;
        readonly LayerTable layers;
        internal readonly ViewportTableRecord ActiveViewport;
        internal readonly RegAppTable RegApps;
        internal DBDictionary ImageDictionary;
        ObjectId clayer;
        UnitsValue insunits;
        bool quiet;

        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId => blocks.ObjectId;
        public ObjectId LayerTableId => layers.ObjectId;
        public ObjectId LinetypeTableId { get; }
        public ObjectId UcsTableId { get; }
        public ObjectId ViewTableId { get; }
        public ObjectId RegAppTableId => RegApps.ObjectId;
        public ObjectId CurrentSpaceId => blocks[BlockTableRecord.ModelSpace];
        public string Filename { get; internal set; }
        internal string CurrentView;

        /// <summary>A new drawing: layer 0, three line types, model space, one active viewport, empty tables.</summary>
        internal Database(string filename)
        {
            quiet = true;
            Filename = filename;
            TransactionManager = new TransactionManager(this);
            blocks = Add(new BlockTable());
            layers = Add(new LayerTable());
            var linetypes = Add(new LinetypeTable());
            LinetypeTableId = linetypes.ObjectId;
            UcsTableId = Add(new UcsTable()).ObjectId;
            ViewTableId = Add(new ViewTable()).ObjectId;
            RegApps = Add(new RegAppTable());
            var vports = Add(new ViewportTable());
            blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            clayer = layers.Add(new LayerTableRecord { Name = "0" });
            foreach (var lt in new[] { "ByBlock", "ByLayer", "Continuous" })
                linetypes.Add(new LinetypeTableRecord { Name = lt, AsciiDescription = lt == "Continuous" ? "Solid line" : "" });
            ActiveViewport = new ViewportTableRecord { Name = "*Active" };
            vports.Add(ActiveViewport);
            quiet = false;
        }

        T Add<T>(T table) where T : DBObject { Register(table); return table; }

        /// <summary>Gives the object a handle; it is printed as added when its transaction ends (at once without one).</summary>
        internal ObjectId Register(DBObject obj)
        {
            if (obj.Database != null) return obj.ObjectId;
            if (obj is Entity e && e.XData != null)
            {
                var app = e.XData.AsArray().FirstOrDefault();
                if (app.TypeCode != (short)DxfCode.ExtendedDataRegAppName || !RegApps.Has(app.Value as string))
                    throw new ZwSoft.ZwCAD.Runtime.Exception("eRegappIdNotFound");
            }
            obj.Database = this;
            obj.Handle = nextHandle++;
            Objects[obj.Handle] = obj;
            if (Open.Count > 0) Open[Open.Count - 1].Added(obj);
            else if (!quiet && obj.Describe() != null) ZwCADHost.Host.Print("Added " + obj.Line());
            return obj.ObjectId;
        }

        /// <summary>A change that is no object state: printed when the open transaction ends, at once without one.</summary>
        internal void Note(string line)
        {
            if (Open.Count > 0) Open[Open.Count - 1].Notes.Add(line);
            else ZwCADHost.Host.Print(line);
        }

        internal DBObject Find(long handle) => Objects.TryGetValue(handle, out var o) && !o.IsErased ? o : null;

        public ObjectId Clayer
        {
            get => clayer;
            set
            {
                if (value == clayer) return;
                clayer = value;
                Note("Current layer: " + ((LayerTableRecord)value.Object).Name);
            }
        }

        public UnitsValue Insunits
        {
            get => insunits;
            set { insunits = value; ZwCADHost.Host.Print("INSUNITS: " + value); }
        }

        internal BlockTableRecord ModelSpace => (BlockTableRecord)blocks[BlockTableRecord.ModelSpace].Object;
        internal string LayerName(ObjectId id) => ((LayerTableRecord)id.Object).Name;

        /// <summary>Adds an xref block record for an existing drawing file.</summary>
        public ObjectId AttachXref(string fileName, string blockName)
        {
            if (!File.Exists(fileName)) throw new ZwSoft.ZwCAD.Runtime.Exception("eFileNotFound");
            // The attached drawing is not read: the xref gets a fresh default database named after
            // the file, unlike ZWCAD, which loads the file's contents.
            var btr = new BlockTableRecord { Name = blockName, PathName = fileName, XrefDatabase = new Database(Path.GetFullPath(fileName)), XrefStatus = XrefStatus.Unresolved };
            return blocks.Add(btr);
        }

        public void ResolveXrefs(bool useThreadEngine, bool doNewOnly)
        {
            // Both arguments are ignored and resolving only checks that the file exists, whereas
            // ZWCAD loads the xref drawing.
            foreach (var btr in Xrefs)
                btr.XrefStatus = File.Exists(btr.PathName) ? XrefStatus.Resolved : XrefStatus.FileNotFound;
        }

        public XrefGraph GetHostDwgXrefGraph(bool includeGhosts)
        {
            // includeGhosts is ignored and the graph has one level, so nested xrefs are not listed
            // as ZWCAD lists them.
            var root = new XrefGraphNode(this, ObjectId.Null, XrefStatus.NotAnXref);
            foreach (var btr in Xrefs)
                root.Outs.Add(new XrefGraphNode(btr.XrefDatabase, btr.ObjectId, btr.XrefStatus));
            return new XrefGraph(root);
        }

        /// <summary>Removes the xref block record and every reference to it.</summary>
        public void DetachXref(ObjectId xrefId)
        {
            var btr = (BlockTableRecord)xrefId.Object;
            foreach (var b in Objects.Values.OfType<BlockReference>().Where(r => !r.IsErased && r.BlockTableRecord == xrefId).ToList())
                b.Erase();
            btr.IsErased = true;
            Note("Detached " + btr.Line());
        }

        IEnumerable<BlockTableRecord> Xrefs => Objects.Values.OfType<BlockTableRecord>().Where(b => !b.IsErased && b.IsFromExternalReference);
    }

    public class TransactionManager
    {
        readonly Database db;
        internal TransactionManager(Database db) { this.db = db; }
        public Transaction StartTransaction()
        {
            var tr = new Transaction(db);
            db.Open.Add(tr);
            return tr;
        }
    }

    /// <summary>Opens objects by id; when it ends, the objects it added or opened are printed as added or changed.</summary>
    public class Transaction : IDisposable
    {
        readonly Database db;
        readonly List<DBObject> added = new List<DBObject>();
        readonly Dictionary<DBObject, string> opened = new Dictionary<DBObject, string>();
        internal readonly List<string> Notes = new List<string>();
        bool ended;
        internal Transaction(Database db) { this.db = db; }

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);

        /// <summary>
        /// The mode argument is ignored; ZWCAD opens the object for read or write by it and refuses
        /// writes to objects opened ForRead.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.IsNull) throw new ZwSoft.ZwCAD.Runtime.Exception("eNullObjectId");
            var obj = id.Object;
            if (obj.IsErased && !openErased) throw new ZwSoft.ZwCAD.Runtime.Exception("eWasErased");
            if (!added.Contains(obj) && !opened.ContainsKey(obj)) opened[obj] = obj.Describe();
            return obj;
        }

        internal void Added(DBObject obj) { if (!added.Contains(obj)) added.Add(obj); }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            // Only checks that the object already has a database, and the add flag is ignored; in
            // ZWCAD this call is what adds the new object to the transaction.
            if (obj.Database == null) throw new ZwSoft.ZwCAD.Runtime.Exception("eNotInDatabase");
        }

        public void Commit() => End();
        /// <summary>
        /// Disposing without Commit ends the transaction just as Commit does and keeps every
        /// change, whereas ZWCAD aborts an uncommitted transaction on Dispose and rolls its changes
        /// back.
        /// </summary>
        public void Dispose() => End();

        void End()
        {
            if (ended) return;
            ended = true;
            db.Open.Remove(this);
            foreach (var o in added)
                if (!o.IsErased && o.Describe() != null) ZwCADHost.Host.Print("Added " + o.Line());
            foreach (var o in opened)
                if (!o.Key.IsErased && o.Key.Describe() != o.Value) ZwCADHost.Host.Print("Changed " + o.Key.Line());
            foreach (var n in Notes) ZwCADHost.Host.Print(n);
        }
    }

    public class GraphNode
    {
        internal readonly List<GraphNode> Outs = new List<GraphNode>();
        public int NumOut => Outs.Count;
        public GraphNode Out(int index) => Outs[index];
    }

    public class XrefGraphNode : GraphNode
    {
        public Database Database { get; }
        public ObjectId BlockTableRecordId { get; }
        public XrefStatus XrefStatus { get; }
        internal XrefGraphNode(Database db, ObjectId id, XrefStatus status) { Database = db; BlockTableRecordId = id; XrefStatus = status; }
    }

    public class XrefGraph
    {
        public GraphNode RootNode { get; }
        internal XrefGraph(GraphNode root) { RootNode = root; }
    }
}
