// Does the CAD host's part, and no more: puts one closed polyline, whose vertices are the
// arguments (x,y each), into the active drawing, runs the command as the host does when the user
// types HsPolygonSegmentsDetail, then lists what model space holds. The command's prompts are
// answered on standard input, the host's command line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using HsPolygonSegmentsDetail;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

Database db = Application.DocumentManager.MdiActiveDocument.Database;
using (Transaction tr = db.TransactionManager.StartTransaction())
{
    var blkTbl = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
    var modelSpace = (BlockTableRecord)tr.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
    var outline = new Polyline();
    for (int i = 0; i < args.Length; i++)
    {
        double[] xy = args[i].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        outline.AddVertexAt(i, new Point2d(xy[0], xy[1]), 0, 0, 0);
    }
    outline.Closed = true;
    modelSpace.AppendEntity(outline);
    tr.AddNewlyCreatedDBObject(outline, true);
    tr.Commit();
}

// The host finds the command by its CommandMethod name in the loaded plug-in.
MethodInfo command = typeof(PolygonSegmentsCommand).Assembly.GetTypes()
    .SelectMany(t => t.GetMethods())
    .Single(m => m.GetCustomAttribute<CommandMethodAttribute>()?.GlobalName == "HsPolygonSegmentsDetail");
command.Invoke(Activator.CreateInstance(command.DeclaringType), null);
Console.WriteLine();

using (Transaction tr = db.TransactionManager.StartTransaction())
{
    var blkTbl = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
    var modelSpace = (BlockTableRecord)tr.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForRead);
    Console.WriteLine("Model space:");
    foreach (ObjectId id in modelSpace)
    {
        var entity = (Entity)tr.GetObject(id, OpenMode.ForRead);
        string shape = entity switch
        {
            Polyline p => string.Join(" ", Enumerable.Range(0, p.NumberOfVertices).Select(i => Show(p.GetPoint2dAt(i).X, p.GetPoint2dAt(i).Y))),
            Circle c => $"{Show(c.Center.X, c.Center.Y)} radius {c.Radius:F3}",
            Line l => $"{Show(l.StartPoint.X, l.StartPoint.Y)} {Show(l.EndPoint.X, l.EndPoint.Y)}",
            DBText t => $"\"{t.TextString}\" at {Show(t.Position.X, t.Position.Y)} height {t.Height:F3}",
            _ => ""
        };
        Console.WriteLine($"  {entity.GetType().Name,-8} layer {entity.Layer,-20} colour {entity.ColorIndex,3}  {shape}");
    }
    tr.Commit();
}

static string Show(double x, double y) => FormattableString.Invariant($"({x:F3},{y:F3})");
