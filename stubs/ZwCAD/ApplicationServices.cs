// The ZWCAD stand-in: the application, its documents and system variables.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZwSoft.ZwCAD.ApplicationServices
{
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class DocumentCollectionEventArgs : EventArgs
    {
        readonly Document document;
        internal DocumentCollectionEventArgs(Document document) { this.document = document; }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; internal set; }
        public event DocumentCollectionEventHandler DocumentCreated;

        internal Document Add(string name)
        {
            MdiActiveDocument = new Document(new Database(name));
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(MdiActiveDocument));
            return MdiActiveDocument;
        }
    }

    public sealed class DocumentLock : IDisposable
    {
        /// <summary>
        /// Does nothing; in ZWCAD, disposing the lock that LockDocument returns releases the
        /// document lock.
        /// </summary>
        public void Dispose() { }
    }

    public class Document
    {
        public Database Database { get; }
        public Editor Editor { get; }
        public ZwSoft.ZwCAD.Windows.Window Window { get; }

        internal Document(Database database)
        {
            Database = database;
            Editor = new Editor(database);
            Window = new ZwSoft.ZwCAD.Windows.Window(this);
        }

        public DocumentLock LockDocument() => new DocumentLock();

        /// <summary>Queues the text as command-line input, taken before the next typed input.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand) => ZwCADHost.Host.Send(command);
    }

    public static class Application
    {
        internal static readonly Dictionary<string, object> Variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public static DocumentCollection DocumentManager { get; internal set; }

        public static object GetSystemVariable(string name)
        {
            if (string.Equals(name, "INSUNITS", StringComparison.OrdinalIgnoreCase)) return (short)DocumentManager.MdiActiveDocument.Database.Insunits;
            // Only names set earlier through SetSystemVariable are known here, so a real system
            // variable that was never set throws eInvalidInput, unlike ZWCAD, which returns its
            // value.
            return Variables.TryGetValue(name, out var v) ? v : throw new ZwSoft.ZwCAD.Runtime.Exception("eInvalidInput");
        }

        public static void SetSystemVariable(string name, object value)
        {
            if (string.Equals(name, "INSUNITS", StringComparison.OrdinalIgnoreCase)) DocumentManager.MdiActiveDocument.Database.Insunits = (UnitsValue)Convert.ToInt32(value);
            else Variables[name] = value;
        }

        public static DialogResult ShowModalDialog(Form formToShow)
        {
            ZwCADHost.Host.Print("Dialog: " + formToShow.GetType().Name);
            if (ZwCADHost.Host.DialogShown != null) formToShow.Shown += (s, e) => ZwCADHost.Host.DialogShown(formToShow);
            return formToShow.ShowDialog();
        }

        /// <summary>
        /// Only prints; ZWCAD shows a message box.
        /// </summary>
        public static void ShowAlertDialog(string message) => ZwCADHost.Host.Print("Alert: " + message);
    }
}
