// Stand-in for the CAD host's managed API (the host program can't be had here): the drawing
// database, its geometry and colours. A drawing is an in-memory database with a layer table and
// a model space. Transactions hand out the objects themselves; there is no undo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.Geometry
{
    public readonly struct Point2d
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public readonly struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }
}

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByAci
    }

    public class Color
    {
        public short ColorIndex { get; private set; }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            return new Color { ColorIndex = colorIndex };
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite
    }

    public enum DxfCode
    {
        Start = 0
    }

    /// <summary>Points at one object of a drawing.</summary>
    public readonly struct ObjectId
    {
        internal ObjectId(DBObject target)
        {
            Target = target;
        }

        internal DBObject Target { get; }
    }

    public readonly struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = typeCode;
            Value = value;
        }

        public int TypeCode { get; }
        public object Value { get; }
    }

    public class Database
    {
        private readonly LayerTable layers = new LayerTable();
        private readonly BlockTable blocks = new BlockTable();

        public Database()
        {
            blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
        }

        public TransactionManager TransactionManager { get; } = new TransactionManager();
        public ObjectId LayerTableId => new ObjectId(layers);
        public ObjectId BlockTableId => new ObjectId(blocks);

        internal BlockTableRecord ModelSpace => (BlockTableRecord)blocks[BlockTableRecord.ModelSpace].Target;
    }

    public class TransactionManager
    {
        public Transaction StartTransaction()
        {
            return new Transaction();
        }
    }

    public class Transaction : IDisposable
    {
        /// <summary>
        /// The open mode is ignored, so an object opened ForRead can be changed; AutoCAD throws
        /// when an object opened for read is modified.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return id.Target;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
        }

        /// <summary>
        /// Commit and Dispose do nothing, so changes stand without Commit. In AutoCAD, disposing an
        /// uncommitted transaction aborts its changes.
        /// </summary>
        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    public abstract class DBObject
    {
        public void UpgradeOpen()
        {
        }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    /// <summary>Records by name; names compare without regard to case, as in the host.</summary>
    public abstract class SymbolTable : DBObject
    {
        private readonly Dictionary<string, SymbolTableRecord> records = new Dictionary<string, SymbolTableRecord>(StringComparer.OrdinalIgnoreCase);

        public bool Has(string name)
        {
            return records.ContainsKey(name);
        }

        public ObjectId Add(SymbolTableRecord record)
        {
            records.Add(record.Name, record);
            return new ObjectId(record);
        }

        public ObjectId this[string name] => new ObjectId(records[name]);
    }

    public class LayerTable : SymbolTable
    {
    }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; }
    }

    public class BlockTable : SymbolTable
    {
    }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";

        private readonly List<Entity> entities = new List<Entity>();

        public ObjectId AppendEntity(Entity entity)
        {
            entities.Add(entity);
            return new ObjectId(entity);
        }

        public IEnumerator<ObjectId> GetEnumerator()
        {
            return entities.Select(entity => new ObjectId(entity)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public abstract class Entity : DBObject
    {
        /// <summary>The DXF name that a selection filter's DxfCode.Start value is matched against.</summary>
        internal abstract string DxfName { get; }

        public string Layer { get; set; } = "0";

        /// <summary>256 is ByLayer.</summary>
        public int ColorIndex { get; set; } = 256;

        /// <summary>
        /// Fixed values here; AutoCAD takes them from the database's current settings, such as the
        /// current layer.
        /// </summary>
        public void SetDatabaseDefaults()
        {
            Layer = "0";
            ColorIndex = 256;
        }
    }

    public class Polyline : Entity
    {
        private readonly List<Point2d> vertices = new List<Point2d>();

        internal override string DxfName => "LWPOLYLINE";

        public bool Closed { get; set; }
        public int NumberOfVertices => vertices.Count;

        /// <summary>
        /// Bulge and widths are ignored here; AutoCAD stores them with the vertex.
        /// </summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            vertices.Insert(index, pt);
        }

        public Point2d GetPoint2dAt(int index)
        {
            return vertices[index];
        }
    }

    public class Circle : Entity
    {
        internal override string DxfName => "CIRCLE";

        public Point3d Center { get; set; }
        public double Radius { get; set; }
    }

    public class Line : Entity
    {
        public Line(Point3d pointer1, Point3d pointer2)
        {
            StartPoint = pointer1;
            EndPoint = pointer2;
        }

        internal override string DxfName => "LINE";

        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
    }

    public class DBText : Entity
    {
        internal override string DxfName => "TEXT";

        public string TextString { get; set; }
        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public double Height { get; set; }
    }
}
