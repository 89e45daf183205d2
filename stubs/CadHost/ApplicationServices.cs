// Stand-in for the CAD host program (not a CAD system): the document manager with its active
// drawing. The example host and the tests create the document with Add (empty) or Open (DXF).
using System;
using System.Collections.Generic;
using System.IO;
using Bricscad.EditorInput;
using Teigha.DatabaseServices;

namespace Bricscad.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }

    /// <summary>The open documents; the last one added or opened is the active one.</summary>
    public sealed class DocumentCollection
    {
        private readonly List<Document> _documents = new List<Document>();

        internal DocumentCollection() { }

        public int Count => _documents.Count;
        public Document MdiActiveDocument { get; private set; }

        /// <summary>A new empty drawing (the template is not read: it gets the default tables).</summary>
        public Document Add(string templateFileName) => Activate(new Document(new Database(), "Drawing" + (_documents.Count + 1)));

        /// <summary>Opens a DXF drawing.</summary>
        public Document Open(string fileName)
        {
            if (!File.Exists(fileName)) throw new Teigha.Runtime.Exception("file not found");
            var db = new Database();
            db.DxfIn(fileName, null);
            return Activate(new Document(db, fileName));
        }

        private Document Activate(Document doc)
        {
            _documents.Add(doc);
            MdiActiveDocument = doc;
            return doc;
        }
    }

    public sealed class Document
    {
        private int _locks;

        internal Document(Database db, string name)
        {
            Database = db;
            Name = name;
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        internal string Name { get; }

        /// <summary>Re-entrant: each lock released by its own Dispose.</summary>
        public DocumentLock LockDocument()
        {
            _locks++;
            return new DocumentLock(() => _locks--);
        }
    }

    public sealed class DocumentLock : IDisposable
    {
        private Action _release;

        internal DocumentLock(Action release) { _release = release; }

        public void Dispose()
        {
            _release?.Invoke();
            _release = null;
        }
    }
}
