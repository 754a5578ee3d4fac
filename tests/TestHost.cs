using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

// The stand-in Editor reads standard input and writes standard output, and the command writes
// into the working folder, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HsPolygonSegmentsDetail.Tests
{
    /// <summary>Does the host's part for the tests: a fresh drawing, its outline, the command line.</summary>
    internal static class TestHost
    {
        public const string LicenceFile = @"C:\HSPrograms\HsPolygonSegmentsDetail.txt";

        /// <summary>A fresh active drawing and no C:\HSPrograms files in the working folder.</summary>
        public static Database Fresh()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            foreach (string path in Directory.GetFileSystemEntries(".", @"C:\HSPrograms*"))
            {
                if (Directory.Exists(path)) Directory.Delete(path, true); else File.Delete(path);
            }
            return Application.DocumentManager.Add("").Database;
        }

        public static void AddOutline(Database db, params (double X, double Y)[] vertices)
        {
            using Transaction tr = db.TransactionManager.StartTransaction();
            var outline = new Polyline();
            for (int i = 0; i < vertices.Length; i++)
            {
                outline.AddVertexAt(i, new Point2d(vertices[i].X, vertices[i].Y), 0, 0, 0);
            }
            ModelSpace(db, tr).AppendEntity(outline);
            tr.Commit();
        }

        public static List<Entity> Entities(Database db)
        {
            using Transaction tr = db.TransactionManager.StartTransaction();
            return ModelSpace(db, tr).Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
        }

        private static BlockTableRecord ModelSpace(Database db, Transaction tr)
        {
            var blkTbl = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
            return (BlockTableRecord)tr.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
        }

        /// <summary>Runs a command with <paramref name="typed"/> as the user's answers; returns what it wrote.</summary>
        public static string Run(Action command, params string[] typed)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            var output = new StringWriter();
            Console.SetIn(new StringReader(string.Join("\n", typed) + "\n"));
            Console.SetOut(output);
            try
            {
                command();
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }
    }
}
