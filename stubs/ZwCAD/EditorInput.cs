// The ZWCAD stand-in: the editor, its prompts (answered from the host's command line) and selections.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZwSoft.ZwCAD.EditorInput
{
    public enum PromptStatus { None = 5000, OK = 5100, Error = -5001, Cancel = -5002 }

    public abstract class PromptOptions
    {
        public string Message { get; set; }
        protected PromptOptions(string message) { Message = message; }
    }

    public class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
    }

    public class PromptEntityOptions : PromptOptions
    {
        internal string RejectMessage;
        internal readonly List<(Type type, bool exact)> Allowed = new List<(Type, bool)>();
        public PromptEntityOptions(string message) : base(message) { }
        public void SetRejectMessage(string message) { RejectMessage = message; }
        public void AddAllowedClass(Type type, bool exactMatch) { Allowed.Add((type, exactMatch)); }
    }

    public class PromptResult
    {
        public PromptStatus Status { get; internal set; }
        public string StringResult { get; internal set; } = "";
    }

    public class PromptEntityResult : PromptResult
    {
        public ObjectId ObjectId { get; internal set; }
    }

    public class SelectionFilter
    {
        internal readonly TypedValue[] Values;
        public SelectionFilter(TypedValue[] value) { Values = value; }
    }

    public class SelectionSet
    {
        readonly ObjectId[] ids;
        internal SelectionSet(ObjectId[] ids) { this.ids = ids; }
        public ObjectId[] GetObjectIds() => ids;
    }

    public class PromptSelectionResult
    {
        public PromptStatus Status { get; internal set; }
        public SelectionSet Value { get; internal set; }
    }

    public class Editor
    {
        readonly Database db;
        internal Editor(Database db) { this.db = db; }

        public ObjectId ActiveViewportId => db.ActiveViewport.ObjectId;

        public void WriteMessage(string message) => ZwCADHost.Host.Write(message);

        /// <summary>
        /// Empty body; ZWCAD updates the tiled viewports from the database here.
        /// </summary>
        public void UpdateTiledViewportsFromDatabase() { }

        public void SetCurrentView(ViewTableRecord value)
        {
            db.CurrentView = value.Name;
            db.Note("Current view: " + value.Name);
        }

        /// <summary>Takes the next input as the string; an empty input or *Cancel* cancels.</summary>
        public PromptResult GetString(PromptStringOptions options)
        {
            var input = ZwCADHost.Host.Prompt(options.Message);
            return Cancelled(input) ? new PromptResult { Status = PromptStatus.Cancel } : new PromptResult { Status = PromptStatus.OK, StringResult = input };
        }

        /// <summary>Takes an entity's handle; refuses unknown handles and classes the options do not allow.</summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                var input = ZwCADHost.Host.Prompt(options.Message);
                if (Cancelled(input)) return new PromptEntityResult { Status = PromptStatus.Cancel };
                // Input is read as a hex handle rather than a pick, and the result carries no
                // PickedPoint, which ZWCAD's PromptEntityResult gives.
                var obj = long.TryParse(input, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var h) ? db.Find(h) as Entity : null;
                if (obj == null)
                    ZwCADHost.Host.Print("*Invalid selection*");
                else if (options.Allowed.Count > 0 && !options.Allowed.Any(a => a.exact ? obj.GetType() == a.type : a.type.IsInstanceOfType(obj)))
                    ZwCADHost.Host.Write(options.RejectMessage + "\n");
                else
                    return new PromptEntityResult { Status = PromptStatus.OK, ObjectId = obj.ObjectId };
            }
        }

        /// <summary>Model space entities whose DXF type name is among those the filter's Start values name.</summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            // Only the filter's Start (entity type) entries are used and layer or other codes are
            // ignored, whereas ZWCAD applies every filter entry.
            var types = filter.Values.Where(v => v.TypeCode == (short)DxfCode.Start).SelectMany(v => ((string)v.Value).Split(',')).ToList();
            var ids = db.ModelSpace.Cast<ObjectId>()
                .Where(id => types.Count == 0 || types.Any(t => string.Equals(t.Trim(), id.Object.DxfName, StringComparison.OrdinalIgnoreCase))).ToArray();
            return ids.Length == 0 ? new PromptSelectionResult { Status = PromptStatus.Error } : new PromptSelectionResult { Status = PromptStatus.OK, Value = new SelectionSet(ids) };
        }

        static bool Cancelled(string input) => string.IsNullOrEmpty(input) || input == "*Cancel*";
    }
}
