// Stands in for AutoCAD's drawing objects (blocks, model space and the entities drawn in them), kept in
// memory with their points, layer and colour so that what a program draws can be read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.Interop.Common
{
    public interface IAcadObject { }

    public class AcadObject : IAcadObject
    {
        private static long lastId;
        internal AcadDatabase Database;
        internal IList Container;

        public long ObjectID { get; private set; } = ++lastId;
        public object Document => Database;
        /// <summary>
        /// The name is built from the class name, so it matches AutoCAD for lines, circles, texts
        /// and block references but not for all types. For example, an aligned dimension gives
        /// AcDbDimAligned here but AcDbAlignedDimension in AutoCAD, and a layer gives AcDbLayer
        /// here but AcDbLayerTableRecord in AutoCAD. Restore relies on this form to find the class
        /// again.
        /// </summary>
        public string ObjectName => "AcDb" + GetType().Name.Substring(4);

        public void Delete() => Container.Remove(this);

        internal void NewId() => ObjectID = ++lastId;
    }

    public class AcadBlock : AcadNamedObject
    {
        internal readonly List<AcadEntity> Items = new List<AcadEntity>();

        public object Origin { get; set; } = new double[3];
        public int Count => Items.Count;
        public AcadEntity Item(object Index) => Items[Convert.ToInt32(Index)];

        public AcadLine AddLine(object StartPoint, object EndPoint) => Add(new AcadLine(), StartPoint, EndPoint);
        public AcadCircle AddCircle(object Center, double Radius) => Add(new AcadCircle { Radius = Radius }, Center);
        public AcadArc AddArc(object Center, double Radius, double StartAngle, double EndAngle) => Add(new AcadArc { Radius = Radius, StartAngle = StartAngle, EndAngle = EndAngle }, Center);
        public AcadPolyline AddPolyline(object VerticesList) => Add(new AcadPolyline(), VerticesList);
        public AcadMLine AddMLine(object VertexList) => Add(new AcadMLine(), VertexList);
        public AcadText AddText(string TextString, object InsertionPoint, double Height) => Add(new AcadText { TextString = TextString, Height = Height }, InsertionPoint);
        public AcadMText AddMText(object InsertionPoint, double Width, string Text) => Add(new AcadMText { TextString = Text, Width = Width }, InsertionPoint);
        public AcadDimAligned AddDimAligned(object ExtLine1Point, object ExtLine2Point, object TextPosition) => Add(new AcadDimAligned(), ExtLine1Point, ExtLine2Point, TextPosition);

        public AcadTable AddTable(object InsertionPoint, int NumRows, int NumColumns, double RowHeight, double ColWidth)
        {
            var table = Add(new AcadTable(), InsertionPoint);
            table.InsertRows(0, RowHeight, NumRows);
            table.SetColumns(NumColumns, ColWidth);
            return table;
        }

        /// <summary>Inserts a block the drawing holds, with one attribute per attribute definition.</summary>
        public AcadBlockReference InsertBlock(object InsertionPoint, string Name, double Xscale, double Yscale, double ZScale, double Rotation)
        {
            // Only a block already in the drawing is found. A drawing file path, which AutoCAD's
            // InsertBlock also accepts, throws here.
            var block = Database.Blocks.Item(Name);
            var reference = Add(new AcadBlockReference { Name = block.Name, Scales = new[] { Xscale, Yscale, ZScale, Rotation } }, InsertionPoint);
            reference.Attributes = block.Items.OfType<AcadAttribute>()
                .Select(a => new AcadAttributeReference { TagString = a.TagString, TextString = a.TextString, Layer = reference.Layer }).ToList();
            return reference;
        }

        internal T Add<T>(T entity, params object[] points) where T : AcadEntity
        {
            entity.Coords = points.SelectMany(p => (double[])p).ToArray();
            entity.Layer = Database.ActiveLayer.Name;
            return Put(entity);
        }

        internal T Put<T>(T entity) where T : AcadEntity
        {
            entity.Database = Database;
            entity.Owner = this;
            entity.Container = Items;
            Items.Add(entity);
            return entity;
        }

        /// <summary>Copies an entity in, with the layer and block definition it needs.</summary>
        internal AcadEntity CopyIn(AcadEntity source)
        {
            Database.Layers.Add(source.Layer);
            if (source is AcadBlockReference reference && source.Database != Database)
                Database.Blocks.CopyIn(source.Database.Blocks.Item(reference.Name));
            return Put(source.Clone());
        }

        /// <summary>Rebuilds an entity from a line of the text listing written by SaveAs.</summary>
        internal void Restore(string[] fields)
        {
            var type = Type.GetType(typeof(AcadEntity).Namespace + ".Acad" + fields[0].Substring(4), true);
            var entity = Put((AcadEntity)Activator.CreateInstance(type));
            entity.Layer = fields[1];
            entity.color = (ACAD_COLOR)int.Parse(fields[2]);
            entity.Coords = AcadDatabase.Numbers(fields[3]);
            entity.Read(fields.Skip(4).ToArray());
        }
    }

    public class AcadModelSpace : AcadBlock { }

    public class AcadEntity : AcadObject
    {
        internal AcadBlock Owner;
        /// <summary>The entity's points, x, y and z one after the other.</summary>
        internal double[] Coords = new double[0];

        public ACAD_COLOR color { get; set; } = ACAD_COLOR.acByLayer;
        public string Layer { get; set; } = "0";
        public string Linetype { get; set; } = "ByLayer";
        public double LinetypeScale { get; set; } = 1;
        public ACAD_LWEIGHT Lineweight { get; set; } = ACAD_LWEIGHT.acLnWtByLayer;
        public string Material { get; set; } = "ByLayer";
        public AcadAcCmColor TrueColor { get; set; } = new AcadAcCmColor();
        public string EntityName => ObjectName;

        /// <summary>
        /// Does nothing here, while AutoCAD regenerates the entity's display.
        /// </summary>
        public void Update() { }

        public void Move(object FromPoint, object ToPoint)
        {
            double[] from = (double[])FromPoint, to = (double[])ToPoint;
            Transform(p => new[] { p[0] + to[0] - from[0], p[1] + to[1] - from[1], p[2] + to[2] - from[2] });
        }

        /// <summary>
        /// Only the stored points turn about the Z axis. Arc angles and text rotation are left
        /// unchanged, unlike AutoCAD.
        /// </summary>
        public void Rotate(object BasePoint, double RotationAngle)
        {
            var b = (double[])BasePoint;
            double cos = Math.Cos(RotationAngle), sin = Math.Sin(RotationAngle);
            Transform(p => new[] { b[0] + (p[0] - b[0]) * cos - (p[1] - b[1]) * sin, b[1] + (p[0] - b[0]) * sin + (p[1] - b[1]) * cos, p[2] });
        }

        /// <summary>
        /// Only the stored points are scaled. Radius, text height and widths stay as they are,
        /// while AutoCAD scales the whole entity.
        /// </summary>
        public void ScaleEntity(object BasePoint, double ScaleFactor)
        {
            var b = (double[])BasePoint;
            Transform(p => new[] { b[0] + (p[0] - b[0]) * ScaleFactor, b[1] + (p[1] - b[1]) * ScaleFactor, b[2] + (p[2] - b[2]) * ScaleFactor });
        }

        /// <summary>Returns a copy reflected about the line through the two points.</summary>
        public object Mirror(object Point1, object Point2)
        {
            double[] a = (double[])Point1, b = (double[])Point2;
            double dx = b[0] - a[0], dy = b[1] - a[1], len = dx * dx + dy * dy;
            var copy = Copy();
            copy.Transform(p =>
            {
                var t = ((p[0] - a[0]) * dx + (p[1] - a[1]) * dy) / len;
                return new[] { 2 * (a[0] + t * dx) - p[0], 2 * (a[1] + t * dy) - p[1], p[2] };
            });
            return copy;
        }

        public AcadEntity Copy() => Owner.Put(Clone());

        public object ArrayPolar(int NumberOfObjects, double AngleToFill, object CenterPoint)
        {
            var step = Math.Abs(AngleToFill) >= 2 * Math.PI ? AngleToFill / NumberOfObjects : AngleToFill / (NumberOfObjects - 1);
            return Enumerable.Range(1, NumberOfObjects - 1).Select(i =>
            {
                var copy = Copy();
                copy.Rotate(CenterPoint, step * i);
                return (object)copy;
            }).ToArray();
        }

        public object ArrayRectangular(int NumberOfRows, int NumberOfColumns, int NumberOfLevels, double DistBetweenRows, double DistBetweenCols, double DistBetweenLevels)
        {
            var copies = new List<object>();
            for (int r = 0; r < NumberOfRows; r++)
                for (int c = 0; c < NumberOfColumns; c++)
                    for (int l = 0; l < NumberOfLevels; l++)
                    {
                        if (r + c + l == 0)
                            continue;
                        var copy = Copy();
                        copy.Move(new double[3], new[] { c * DistBetweenCols, r * DistBetweenRows, l * DistBetweenLevels });
                        copies.Add(copy);
                    }
            return copies.ToArray();
        }

        internal double[] Point(int index) => Coords.Skip(index * 3).Take(3).ToArray();

        internal void Transform(Func<double[], double[]> move)
        {
            for (int i = 0; i + 2 < Coords.Length; i += 3)
                Array.Copy(move(Point(i / 3)), 0, Coords, i, 3);
        }

        internal virtual AcadEntity Clone()
        {
            var copy = (AcadEntity)MemberwiseClone();
            copy.Coords = (double[])Coords.Clone();
            copy.NewId();
            return copy;
        }

        /// <summary>One line of the text listing: type, layer, colour, points, then what the type adds.</summary>
        public override string ToString() => string.Join("\t", new[] { ObjectName, Layer, ((int)color).ToString(), AcadDatabase.Text(Coords) }.Concat(Fields()));

        internal virtual IEnumerable<string> Fields() => new string[0];

        internal virtual void Read(string[] fields) { }
    }

    public class AcadLine : AcadEntity
    {
        public object StartPoint => Point(0);
        public object EndPoint => Point(1);
    }

    public class AcadCircle : AcadEntity
    {
        public object Center => Point(0);
        public double Radius { get; set; }
    }

    public class AcadArc : AcadCircle
    {
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
    }

    public class AcadPolyline : AcadEntity
    {
        public object Coordinates => Coords.Clone();
    }

    public class AcadMLine : AcadEntity
    {
        public double MLineScale { get; set; } = 1;
    }

    public class AcadText : AcadEntity
    {
        public object InsertionPoint => Point(0);
        public string TextString { get; set; }
        public double Height { get; set; }

        internal override IEnumerable<string> Fields() => new[] { TextString };
        internal override void Read(string[] fields) => TextString = fields[0];
    }

    public class AcadMText : AcadText
    {
        public double Width { get; set; }
    }

    /// <summary>An attribute definition in a block; each insert of the block gets an attribute from it.</summary>
    public class AcadAttribute : AcadEntity
    {
        public string TagString { get; set; }
        public string TextString { get; set; }

        internal override IEnumerable<string> Fields() => new[] { TagString, TextString };
        internal override void Read(string[] fields) { TagString = fields[0]; TextString = fields.Length > 1 ? fields[1] : ""; }
    }

    public class AcadAttributeReference : AcadAttribute { }

    public class AcadBlockReference : AcadEntity
    {
        internal List<AcadAttributeReference> Attributes = new List<AcadAttributeReference>();
        /// <summary>X, Y and Z scale and rotation.</summary>
        internal double[] Scales = { 1, 1, 1, 0 };

        public string Name { get; set; }
        public object InsertionPoint => Point(0);

        public object[] GetAttributes() => Attributes.ToArray();

        /// <summary>Puts copies of the block's entities, placed as the reference places them, beside it.</summary>
        public object Explode() => Database.Blocks.Item(Name).Items.Where(e => !(e is AcadAttribute)).Select(e =>
        {
            var part = Owner.CopyIn(e);
            // Only the X scale is used, for all axes, while AutoCAD applies the X, Y and Z factors
            // separately.
            part.ScaleEntity(Database.Blocks.Item(Name).Origin, Scales[0]);
            part.Rotate(Database.Blocks.Item(Name).Origin, Scales[3]);
            part.Move(Database.Blocks.Item(Name).Origin, InsertionPoint);
            return (object)part;
        }).ToArray();

        internal override AcadEntity Clone()
        {
            var copy = (AcadBlockReference)base.Clone();
            copy.Attributes = Attributes.Select(a => (AcadAttributeReference)a.Clone()).ToList();
            return copy;
        }

        internal override IEnumerable<string> Fields() => new[] { Name, AcadDatabase.Text(Scales), string.Join(";", Attributes.Select(a => a.TagString + "=" + a.TextString)) };

        internal override void Read(string[] fields)
        {
            Name = fields[0];
            Scales = AcadDatabase.Numbers(fields[1]);
            Attributes = fields[2].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Split(new[] { '=' }, 2))
                .Select(a => new AcadAttributeReference { TagString = a[0], TextString = a[1], Layer = Layer }).ToList();
        }
    }

    public class AcadDimAligned : AcadEntity
    {
        public double TextHeight { get; set; } = 2.5;
        public string TextStyle { get; set; } = "Standard";
        public AcDimLUnits UnitsFormat { get; set; } = AcDimLUnits.acDimLDecimal;
        public double ArrowheadSize { get; set; } = 2.5;
        public AcDimPrecision PrimaryUnitsPrecision { get; set; }
        public string StyleName { get; set; } = "Standard";
    }
}
