// Stands in for AutoCAD, the host program the VALVAFENCAD helpers drive over COM (AutoCAD.Application.NN):
// the application, its open documents and the ObjectDBX server, kept in memory. Not AutoCAD: it draws
// nothing on screen and reads and writes its own text listing instead of DWG files.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Interop
{
    public class AcadApplication
    {
        public AcadApplication Application => this;
        public bool Visible { get; set; }
        public AcadDocuments Documents { get; } = new AcadDocuments();
        public int Width { get; set; }
        public int Height { get; set; }
        public int WindowLeft { get; set; }
        public int WindowTop { get; set; }

        public void Quit() => Documents.Close();

        /// <summary>Only the view changes; the drawing stays as it is.</summary>
        public void ZoomExtents() { }

        /// <summary>Serves the ObjectDBX database (ObjectDBX.AxDbDocument.NN) and nothing else.</summary>
        public object GetInterfaceObject(string ProgID)
        {
            if (ProgID == null || !ProgID.StartsWith("ObjectDBX.AxDbDocument."))
                throw new ArgumentException("Problem in loading application: " + ProgID);
            return new AxDbDocumentClass();
        }
    }

    public class AcadDocuments : IAcadDocuments
    {
        private readonly List<AcadDocument> documents = new List<AcadDocument>();

        public int Count => documents.Count;
        public AcadDocument Item(object Index) => documents[Convert.ToInt32(Index)];
        public IEnumerator GetEnumerator() => documents.ToArray().GetEnumerator();

        /// <summary>A new drawing holds layer 0 and model space only.</summary>
        public AcadDocument Add(object TemplateName = null)
        {
            var doc = new AcadDocument { Documents = documents };
            documents.Add(doc);
            return doc;
        }

        public AcadDocument Open(string Name, object ReadOnly = null, object Password = null)
        {
            var doc = Add();
            doc.Read(Name);
            return doc;
        }

        public void Close() => documents.Clear();
    }

    public class AcadDocument : AcadDatabase, IAcadDocument
    {
        internal List<AcadDocument> Documents;

        public AcadDocument()
        {
            SelectionSets = new AcadSelectionSets { Database = this };
            ActiveSelectionSet = new AcadSelectionSet { Database = this };
        }

        public AcadUCSs UserCoordinateSystems { get; } = new AcadUCSs();
        public AcadDimStyle ActiveDimStyle { get; set; } = new AcadDimStyle { Name = "Standard" };
        public AcadTextStyle ActiveTextStyle { get; set; } = new AcadTextStyle { Name = "Standard" };
        public AcadSelectionSets SelectionSets { get; }
        public AcadSelectionSet ActiveSelectionSet { get; }

        public void SaveAs(string FullFileName, object SaveAsType = null, object vSecurityParams = null) => Write(FullFileName);

        public void Close(object SaveChanges = null, object FileName = null) => Documents.Remove(this);
    }
}
