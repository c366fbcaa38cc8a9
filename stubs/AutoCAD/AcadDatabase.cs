// Stands in for AutoCAD's drawing database and ObjectDBX (ObjectDBX.AxDbDocument.NN): block, layer,
// linetype, UCS and selection-set tables in memory. SaveAs writes, and Open reads, a tab-separated text
// listing of layers, blocks and entities (not DWG).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Autodesk.AutoCAD.Interop.Common
{
    public interface IAcadDatabase { }

    public class AcadDatabase : IAcadDatabase
    {
        public AcadDatabase()
        {
            Blocks = new AcadBlocks { Database = this };
            Layers = new AcadLayers { Database = this };
            Linetypes = new AcadLineTypes { Database = this };
            // Only *Model_Space is created here, while a new AutoCAD drawing's block table also
            // holds *Paper_Space, so block counts and loops over Blocks differ from AutoCAD.
            ModelSpace = Blocks.Add<AcadModelSpace>(new AcadModelSpace(), "*Model_Space");
            ActiveLayer = Layers.Add("0");
            foreach (var name in new[] { "ByBlock", "ByLayer", "Continuous" })
                Linetypes.Add(new AcadLineType(), name);
        }

        public AcadModelSpace ModelSpace { get; }
        public AcadBlocks Blocks { get; }
        public AcadLayers Layers { get; }
        public AcadLineTypes Linetypes { get; }
        public AcadLayer ActiveLayer { get; set; }

        internal void Write(string file)
        {
            var lines = Layers.List.Select(l => "LAYER\t" + l.Name).ToList();
            foreach (var block in Blocks.List)
            {
                lines.Add("BLOCK\t" + block.Name + "\t" + Text((double[])block.Origin));
                lines.AddRange(block.Items.Select(e => e.ToString()));
                lines.Add("END");
            }
            File.WriteAllLines(file, lines);
        }

        internal void Read(string file)
        {
            AcadBlock block = ModelSpace;
            foreach (var fields in File.ReadLines(file).Select(l => l.Split('\t')))
            {
                if (fields[0] == "LAYER") Layers.Add(fields[1]);
                else if (fields[0] == "BLOCK") block = Blocks.Add(Numbers(fields[2]), fields[1]);
                else if (fields[0] == "END") block = ModelSpace;
                else if (fields[0] != "") block.Restore(fields);
            }
        }

        internal static string Text(IEnumerable<double> numbers) => string.Join(",", numbers.Select(n => n.ToString("R", CultureInfo.InvariantCulture)));
        internal static double[] Numbers(string text) => text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
    }

    public interface AxDbDocument : IAxDbDocument { }

    public class AxDbDocumentClass : AcadDatabase, AxDbDocument
    {
        /// <summary>
        /// Copies block definitions into a block table (Owner is AcadBlocks) or entities into a block;
        /// a block whose name the target already holds is kept as it is there.
        /// </summary>
        public object CopyObjects(object Objects, object Owner, ref object IdPairs)
        {
            var copies = new List<object>();
            foreach (AcadObject item in (IEnumerable)Objects)
                copies.Add(Owner is AcadBlocks blocks ? (object)blocks.CopyIn((AcadBlock)item) : ((AcadBlock)Owner).CopyIn((AcadEntity)item));
            return copies.ToArray();
        }

        public void Open(string FileName, object Password = null) => Read(FileName);

        public void SaveAs(string FileName, object vSecurityParams = null) => Write(FileName);
    }

    public class AcadNamedObject : AcadObject
    {
        private string name;

        /// <summary>Names are unique in their table, whatever their case.</summary>
        public string Name
        {
            get { return name; }
            set
            {
                if (Container != null && Container.Cast<AcadNamedObject>().Any(o => o != this && Same(o.Name, value)))
                    throw new ArgumentException("Duplicate record name: " + value);
                name = value;
            }
        }

        internal static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }

    public class AcadCollection<T> : IEnumerable where T : AcadNamedObject
    {
        internal readonly List<T> List = new List<T>();
        internal AcadDatabase Database;

        public int Count => List.Count;

        public T Item(object Index)
        {
            if (!(Index is string name))
                return List[Convert.ToInt32(Index)];
            // A name that isn't in the table throws ArgumentException here, while AutoCAD's COM
            // collection raises a COMException for a missing key.
            return List.FirstOrDefault(o => AcadNamedObject.Same(o.Name, name)) ?? throw new ArgumentException("Key not found: " + name);
        }

        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();

        /// <summary>Adding a name the table holds returns the record already there.</summary>
        internal TItem Add<TItem>(TItem item, string name) where TItem : T
        {
            var old = List.FirstOrDefault(o => AcadNamedObject.Same(o.Name, name));
            if (old != null)
                return (TItem)old;
            item.Name = name;
            item.Database = Database;
            item.Container = List;
            List.Add(item);
            return item;
        }
    }

    public class AcadBlocks : AcadCollection<AcadBlock>
    {
        public AcadBlock Add(object InsertionPoint, string Name) => Add<AcadBlock>(new AcadBlock { Origin = InsertionPoint }, Name);

        internal AcadBlock CopyIn(AcadBlock source)
        {
            if (List.Any(b => AcadNamedObject.Same(b.Name, source.Name)))
                return Item(source.Name);
            var block = Add(source.Origin, source.Name);
            foreach (var entity in source.Items)
                block.CopyIn(entity);
            return block;
        }
    }

    public class AcadLayers : AcadCollection<AcadLayer>
    {
        public AcadLayer Add(string Name) => Add(new AcadLayer(), Name);
    }

    public class AcadLayer : AcadNamedObject
    {
        public string Linetype { get; set; } = "Continuous";
        /// <summary>
        /// These layer defaults differ from AutoCAD, where a new layer gets the Default lineweight
        /// and colour 7, and a layer colour is never ByLayer.
        /// </summary>
        public ACAD_LWEIGHT Lineweight { get; set; } = ACAD_LWEIGHT.acLnWtByLayer;
        public AcadAcCmColor TrueColor { get; set; } = new AcadAcCmColor();
        public string Material { get; set; } = "Global";
    }

    public class AcadLineTypes : AcadCollection<AcadLineType>
    {
        /// <summary>Loads a linetype defined in a .lin file ("*NAME,description" line).</summary>
        public void Load(string Name, string FileName)
        {
            if (List.Any(l => AcadNamedObject.Same(l.Name, Name)))
                throw new ArgumentException("Duplicate record name: " + Name);
            if (!File.Exists(FileName) || !File.ReadLines(FileName).Any(l => l.StartsWith("*" + Name + ",", StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("Linetype " + Name + " not found in " + FileName);
            Add(new AcadLineType(), Name);
        }
    }

    public class AcadLineType : AcadNamedObject { }

    public class AcadTextStyle : AcadNamedObject
    {
        public string Typeface { get; private set; }

        /// <summary>
        /// Only the typeface is kept. The bold, italic, charset and pitch arguments are dropped,
        /// while AutoCAD records them on the style.
        /// </summary>
        public void SetFont(string Typeface, bool Bold, bool Italic, int Charset, int PitchAndFamily) => this.Typeface = Typeface;
    }

    public class AcadDimStyle : AcadNamedObject { }

    public class AcadUCSs : AcadCollection<AcadUCS> { }

    public class AcadUCS : AcadNamedObject { }

    public class AcadSelectionSets : AcadCollection<AcadSelectionSet>
    {
        /// <summary>
        /// Adding a name that is already in use returns the existing set here, while AutoCAD raises
        /// a duplicate-name error.
        /// </summary>
        public AcadSelectionSet Add(string Name) => Add(new AcadSelectionSet(), Name);
    }

    public class AcadSelectionSet : AcadNamedObject
    {
        private readonly List<AcadEntity> items = new List<AcadEntity>();

        public int Count => items.Count;
        public AcadEntity Item(object Index) => items[Convert.ToInt32(Index)];
        public void Clear() => items.Clear();

        /// <summary>Selects the model-space entities that have a point at Point; filters are not applied.</summary>
        public void SelectAtPoint(object Point, object FilterType = null, object FilterData = null)
        {
            var p = (double[])Point;
            items.AddRange(Database.ModelSpace.Items.Where(e => Enumerable.Range(0, e.Coords.Length / 3).Any(i => e.Point(i).SequenceEqual(p))));
        }
    }

    public class AcadAcCmColor
    {
        public AcColor ColorIndex { get; set; } = AcColor.acByLayer;
    }

    public enum ACAD_COLOR { acByLayer = 256 }

    public enum AcColor { acByLayer = 256 }

    public enum ACAD_LWEIGHT { acLnWtByLayer = -1 }

    public enum AcCellAlignment { acMiddleCenter = 5 }

    public enum AcDimPrecision { acDimPrecisionZero = 0 }
}
