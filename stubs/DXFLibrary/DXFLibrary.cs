// Stand-in for DXFLibrary (a DXF writer library that no package registry serves): writes a
// document of layers, lines and texts as AutoCAD R12 DXF text (group code / value pairs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace DXFLibrary
{
    public abstract class Element
    {
        internal abstract void Write(TextWriter w);

        internal static void Pair(TextWriter w, int code, object value)
        {
            w.WriteLine(code);
            w.WriteLine(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }

    public class Document
    {
        internal Tables tables;
        internal readonly List<Element> entities = new List<Element>();

        public void SetTables(Tables tables)
        {
            this.tables = tables;
        }

        public void add(Element entity)
        {
            entities.Add(entity);
        }
    }

    public class Tables
    {
        internal readonly List<Table> tables = new List<Table>();

        public void addTable(Table table)
        {
            tables.Add(table);
        }
    }

    public class Table : Element
    {
        private readonly string name;
        private readonly List<Element> entries = new List<Element>();

        public Table(string name)
        {
            this.name = name;
        }

        public void AddTableEntry(Element entry)
        {
            entries.Add(entry);
        }

        internal override void Write(TextWriter w)
        {
            Pair(w, 0, "TABLE");
            Pair(w, 2, name);
            Pair(w, 70, entries.Count);
            foreach (Element e in entries)
                e.Write(w);
            Pair(w, 0, "ENDTAB");
        }
    }

    public class Layer : Element
    {
        private readonly string name;
        private readonly int color;
        private readonly string lineType;

        public Layer(string name, int color, string lineType)
        {
            this.name = name;
            this.color = color;
            this.lineType = lineType;
        }

        internal override void Write(TextWriter w)
        {
            Pair(w, 0, "LAYER");
            Pair(w, 2, name);
            Pair(w, 70, 0);
            Pair(w, 62, color);
            Pair(w, 6, lineType);
        }
    }

    public class Line : Element
    {
        private readonly string layer;
        private readonly double x1, y1, x2, y2;

        public Line(string layer, double x1, double y1, double x2, double y2)
        {
            this.layer = layer;
            this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2;
        }

        internal override void Write(TextWriter w)
        {
            Pair(w, 0, "LINE");
            Pair(w, 8, layer);
            Pair(w, 10, x1); Pair(w, 20, y1); Pair(w, 30, 0.0);
            Pair(w, 11, x2); Pair(w, 21, y2); Pair(w, 31, 0.0);
        }
    }

    public class Text : Element
    {
        private readonly string text, layer;
        private readonly double x, y, height;

        public Text(string text, double x, double y, double height, string layer)
        {
            this.text = text;
            this.x = x; this.y = y; this.height = height;
            this.layer = layer;
        }

        internal override void Write(TextWriter w)
        {
            Pair(w, 0, "TEXT");
            Pair(w, 8, layer);
            Pair(w, 10, x); Pair(w, 20, y); Pair(w, 30, 0.0);
            Pair(w, 40, height);
            Pair(w, 1, Escape(text ?? ""));
        }

        // DXF text is one line of ASCII: other characters are written as \U+XXXX.
        private static string Escape(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s.Replace("\r", "").Replace("\n", " "))
                sb.Append(c < 128 ? c.ToString() : "\\U+" + ((int)c).ToString("X4"));
            return sb.ToString();
        }
    }

    public static class Writer
    {
        /// <summary>
        /// Writes the document to the stream, which stays open.
        /// </summary>
        public static void Write(Document doc, Stream s)
        {
            using (StreamWriter w = new StreamWriter(s, new UTF8Encoding(false), 4096, true))
            {
                if (doc.tables != null)
                {
                    Element.Pair(w, 0, "SECTION");
                    Element.Pair(w, 2, "TABLES");
                    foreach (Table t in doc.tables.tables)
                        t.Write(w);
                    Element.Pair(w, 0, "ENDSEC");
                }
                Element.Pair(w, 0, "SECTION");
                Element.Pair(w, 2, "ENTITIES");
                foreach (Element e in doc.entities)
                    e.Write(w);
                Element.Pair(w, 0, "ENDSEC");
                Element.Pair(w, 0, "EOF");
            }
        }
    }
}
