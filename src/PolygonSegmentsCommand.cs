/*
 * An AutoCAD command that checks a machine-bound licence code, then reads one selected lightweight
 * polyline and four corner vertices the user picks, splits its boundary into north, east, south
 * and west runs, and draws, lists and exports every edge. HsPassword builds the request and
 * licence codes into static fields, which HsPolygonSegmentsDetail compares with a text file.
 * RunLicensedCommand then uses HsCompute to orient the ring clockwise, start it at the NW corner,
 * slice it at the other corners and turn each slice into HsSegment edges. The edges go to the
 * drawing on their own layer, to a CSV file and, through HsUtility and HsWordFileCreator, to a
 * .doc file with Persian text.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Text;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace HsPolygonSegmentsDetail
{
    /// <summary>
    /// Holds the AutoCAD command entry point and the work done once the licence matches.
    /// </summary>
    public class PolygonSegmentsCommand
    {
        /// <summary>
        /// Registers the method so AutoCAD runs it when the user types this command name.
        /// </summary>
        [CommandMethod("HsPolygonSegmentsDetail")]
        public void HsPolygonSegmentsDetail()
        {
            // The order matters: ProduceLicenseCode reads the requestCode field that
            // GetRequestCode fills.
            HsPassword.GetRequestCode();
            HsPassword.ProduceLicenseCode();

            if (!Directory.Exists(@"C:\HSPrograms"))
            {
                Directory.CreateDirectory(@"C:\HSPrograms");
            }
            // OpenOrCreate creates an empty file on first run, so ReadLine returns null, which
            // never equals the "HS"-prefixed licence code, and the user is prompted.
            FileStream file = new FileStream(@"C:\HSPrograms\HsPolygonSegmentsDetail.txt", FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader reader = new StreamReader(file);
            string userLic = reader.ReadLine();
            reader.Close();

            // Ordinal string comparison, so the stored code must match exactly, including its
            // upper case letters.
            if (userLic == HsPassword.licenseCode)
            {
            
                RunLicensedCommand();
            }
            else
            {
                Document doc1 = Application.DocumentManager.MdiActiveDocument;
                doc1.Editor.WriteMessage("\n  -----------  You don't have correct Licence Code in C:\\HSPrograms\\HsPolygonSegmentsDetail.txt  -----------  ");
                doc1.Editor.WriteMessage("\n  ---------------- Please submit Request Code to www.Zendania.example for getting Licence Code ----------------  ");
                doc1.Editor.WriteMessage("\n  Request Code:  " + HsPassword.requestCode);     
                // Whatever the user types is stored and the command ends; it is checked only on
                // the next run of the command.
                PromptResult userCode = doc1.Editor.GetString("\n  Enter Licence Code: ");
                // FileMode.Create truncates the file, so a new entry replaces any earlier one.
                FileStream Kfile = new FileStream(@"C:\HSPrograms\HsPolygonSegmentsDetail.txt", FileMode.Create, FileAccess.Write);
                StreamWriter Kwriter = new StreamWriter(Kfile);
                Kwriter.Write(userCode.StringResult);
                Kwriter.Close();
                return;
            }

        }

        /// <summary>
        /// The part of the command that runs behind the licence check.
        /// </summary>
        internal void RunLicensedCommand()
        {
            // Stays 0 if no polygon is processed; it is written to the CSV and the Persian
            // heading.
            double polyArea = 0.0;

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Every circle, line and text this command draws is put on this layer.
            string layerName = "HS Segments Details";
            List<HsSegment> segments = new List<HsSegment>();
            List<HsPoint> lineCornerPoints = new List<HsPoint>();
            double TotalLen = 0.0;
            // Captured here and written back before the label transaction commits.
            var oldstyle = Application.GetSystemVariable("TEXTSTYLE");

            // Separate transaction so the layer exists and is committed before entities refer to
            // it by name.
            using (Transaction lt = db.TransactionManager.StartTransaction())
            {
                LayerTable lyrTbl = lt.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                // The table is opened for read and upgraded to write only when the layer has to be
                // added.
                if (!lyrTbl.Has(layerName))
                {
                    var lyrTblRec = new LayerTableRecord();
                    lyrTblRec.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 82);
                    lyrTblRec.Name = layerName;
                    lyrTbl.UpgradeOpen();
                    lyrTbl.Add(lyrTblRec);
                    lt.AddNewlyCreatedDBObject(lyrTblRec, true);
                }
                lt.Commit();
            }

            // The selection prompt, the geometry work and the drawn circles and lines all happen
            // in this transaction; any early return disposes it without Commit, so nothing in it
            // is kept.
            using (Transaction myT = db.TransactionManager.StartTransaction())
            {
                var typedValue = new TypedValue[1];
                // DXF group 0 filter limits the pick to lightweight polylines, which is why the
                // later cast to Polyline is expected to succeed.
                typedValue.SetValue(new TypedValue((int)DxfCode.Start, "LWPOLYLINE"), 0);
                var filter = new SelectionFilter(typedValue);
                var selRes = ed.GetSelection(filter);
                switch (selRes.Status)
                {
                    case PromptStatus.OK:
                        SelectionSet ss = selRes.Value;
                        // An OK selection holds at least one object, so this accepts exactly one
                        // polyline; two or more go to the else branch.
                        if (ss.Count <= 1)
                        {
                            BlockTable blkTbl = myT.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord blkTblRecord = myT.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            foreach (SelectedObject selObj in ss)
                            {
                                if (selObj != null)
                                {
                                    Polyline poly = myT.GetObject(selObj.ObjectId, OpenMode.ForRead) as Polyline;
                                    List<HsPoint> polypoints = new List<HsPoint>();
                                    // Only 2D vertex positions are read; bulges, widths and
                                    // elevation are not used.
                                    int numStations = poly.NumberOfVertices;
                                    for (int i = 0; i < numStations; i++)
                                    {
                                        double x = poly.GetPoint2dAt(i).X;
                                        double y = poly.GetPoint2dAt(i).Y;
                                        HsPoint hsPoint = new HsPoint(x, y);
                                        polypoints.Add(hsPoint);
                                    }
                                    // The absolute shoelace value is the area in drawing units
                                    // squared.
                                    polyArea = Math.Abs(HsCompute.PolygonArea(polypoints));
                                    // A positive signed area means counter-clockwise in AutoCAD's
                                    // y-up axes; reversing makes the ring clockwise to match the
                                    // NW, NE, SE, SW pick order. Example: (0,0),(1,0),(1,1),(0,1)
                                    // gives +1 and is reversed.
                                    if (HsCompute.PolygonArea(polypoints) > 0)
                                    {
                                        polypoints.Reverse();
                                    }
                                    // A closing vertex that repeats the first one is dropped so
                                    // the ring holds each corner once and the wrap-around in later
                                    // steps does not produce a zero-length edge.
                                    if (polypoints[0].Equals(polypoints[polypoints.Count - 1]))
                                    {
                                        polypoints.RemoveAt(polypoints.Count - 1);
                                    }
                                    lineCornerPoints = new List<HsPoint>();
                                    // Prompts run in the fixed order NW, NE, SE, SW; later code
                                    // relies on index 0 to 3 meaning these corners.
                                    for (int i = 0; i < 4; i++)
                                    {

                                        var dirPointOptions = new PromptPointOptions("");
                                        if (i == 0)
                                        {
                                            dirPointOptions.Message = "\nSpecify first point (North West):";

                                        }
                                        else if (i == 1)
                                        {
                                            dirPointOptions.Message = "\nSpecify second point (North East):";

                                        }
                                        else if (i == 2)
                                        {
                                            dirPointOptions.Message = "\nSpecify third point (South East):";

                                        }
                                        else if (i == 3)
                                        {
                                            dirPointOptions.Message = "\nSpecify fourth point (South West):";

                                        }
                                        // A cancelled pick ends the command before anything
                                        // is drawn.
                                        var dirPointResult = ed.GetPoint(dirPointOptions);
                                        if (dirPointResult.Status != PromptStatus.OK)
                                        {
                                            return;
                                        }
                                        double x = dirPointResult.Value.X;
                                        double y = dirPointResult.Value.Y;
                                        HsPoint p = new HsPoint(x, y);
                                        lineCornerPoints.Add(p);
                                    }
                                    // The four picks must have a negative or zero signed area,
                                    // i.e. run clockwise like the polygon ring.
                                    if (HsCompute.PolygonArea(lineCornerPoints) > 0)
                                    {
                                        ed.WriteMessage("\n ----------------------------------");
                                        ed.WriteMessage("\n points are not in clock wise order");
                                        ed.WriteMessage("\n ----------------------------------");
                                        return;
                                    }
                                    // Checks all six pairs of corners on the HsPoint grid; the
                                    // first equal pair found is reported with 1-based numbers.
                                    for (int i = 0; i < 4; i++)
                                    {
                                        for (int j = i + 1; j < 4; j++)
                                        {
                                            if (lineCornerPoints[i].Equals(lineCornerPoints[j]))
                                            {
                                                ed.WriteMessage("\n --------------------------------------");
                                                ed.WriteMessage($"\n point {i + 1} and point {j + 1} are equal");
                                                ed.WriteMessage("\n --------------------------------------");
                                                return;
                                            }
                                        }
                                    }
                                    // The split below needs each corner to coincide with a
                                    // polyline vertex, within the HsPoint grid.
                                    for (int i = 0; i < 4; i++)
                                    {
                                        if (!polypoints.Contains(lineCornerPoints[i]))
                                        {
                                            ed.WriteMessage("\n --------------------------------------");
                                            ed.WriteMessage($"\n point {i + 1} is not a vertex of the polyline");
                                            ed.WriteMessage("\n --------------------------------------");
                                            return;
                                        }
                                    }

                                    // Echoes the accepted corners with three decimals.
                                    for (int i = 0; i < lineCornerPoints.Count; i++)
                                    {
                                        string s = "";
                                        if (i == 0)
                                        {
                                            s = "North West";
                                        }
                                        else if (i == 1)
                                        {
                                            s = "North East";
                                        }
                                        else if (i == 2)
                                        {
                                            s = "South East";
                                        }
                                        else if (i == 3)
                                        {
                                            s = "South West";
                                        }

                                        ed.WriteMessage($"\n Point {s}:   X = {lineCornerPoints[i].X:F3}   Y = {lineCornerPoints[i].Y:F3}");
                                    }
                                    ed.WriteMessage("\n-----------------------------------------------------");
                                    // Starting the ring at the NW corner makes the North side
                                    // begin at index 0. Each corner is a vertex, checked above.
                                    List<HsPoint> polypointsFromNorthWest = HsCompute.RotatePolygonStartToUserIntroducedPoint(polypoints, lineCornerPoints[0]);

                                    for (int i = 0; i < polypointsFromNorthWest.Count; i++)
                                    {
                                        ed.WriteMessage($"\n Point {i + 1}:   X = {polypointsFromNorthWest[i].X:F3}   Y = {polypointsFromNorthWest[i].Y:F3}");
                                    }
                                    ed.WriteMessage("\n-----------------------------------------------------");

                                    // The four slices (N, E, S, W) become edges whose main label
                                    // is the slice index 0 to 3, numbered in one sequence across
                                    // the slices.
                                    segments = HsCompute.CreateSegments(HsCompute.CreateListOfPointListsOfFourDirection(polypointsFromNorthWest,
                                        lineCornerPoints[1], lineCornerPoints[2], lineCornerPoints[3]));

                                    // The console list uses the same 1-based numbers as the labels
                                    // drawn and the CSV rows.
                                    for (int i = 0; i < segments.Count; i++)
                                    {
                                        ed.WriteMessage($"\n Segment {i + 1}:   Main Direction = {segments[i].strMainLabel}   Direction = {segments[i].strDetailLabel}   Length = {segments[i].Length:F2}   Azimuth = {segments[i].Azimuth:F6}");
                                    }
                                    ed.WriteMessage("\n-----------------------------------------------------");
                                }
                            }
                            // Perimeter of the polygon; it sets the size of all drawn symbols so
                            // they scale with the parcel. Example: a 260-unit perimeter gives
                            // corner circles of radius 2 and segment numbers 260/180 ≈ 1.44 high.
                            TotalLen = 0.0;
                            for (int i = 0; i < segments.Count; i++)
                            {
                                TotalLen = TotalLen + segments[i].Length;
                            }

                            // One marker circle per picked corner.
                            for (int i = 0; i < lineCornerPoints.Count; i++)
                            {
                                var cirCorner = new Circle();
                                cirCorner.SetDatabaseDefaults();
                                cirCorner.Center = new Point3d(lineCornerPoints[i].X, lineCornerPoints[i].Y, 0);
                                cirCorner.Radius = TotalLen / 130.0;
                                cirCorner.Layer = layerName;
                                cirCorner.ColorIndex = 240;
                                blkTblRecord.AppendEntity(cirCorner);
                                myT.AddNewlyCreatedDBObject(cirCorner, true);
                            }

                            // Each edge is redrawn as a separate Line on top of the polyline.
                            for (int i = 0; i < segments.Count; i++)
                            {
                                double x1 = segments[i].Start.X;
                                double y1 = segments[i].Start.Y;
                                double x2 = segments[i].End.X;
                                double y2 = segments[i].End.Y;
                                var myLine = new Line(new Point3d(x1, y1, 0), new Point3d(x2, y2, 0));
                                myLine.SetDatabaseDefaults();

                                myLine.Layer = layerName;
                                blkTblRecord.AppendEntity(myLine);
                                myT.AddNewlyCreatedDBObject(myLine, true);
                            }

                            // Commits the circles and lines; the text labels follow in a second
                            // transaction.
                            myT.Commit();

                        }
                        else
                        {
                            // More than one polyline was picked; the message shows how many and
                            // nothing is drawn.
                            ed.WriteMessage($"\n Number of objects selected: {ss.Count}");
                            return;
                        }
                        break;
                    // Any status other than OK, including a cancelled selection, lands here.
                    default:
                        ed.WriteMessage("\n Number of objects selected: 0");
                        return;
                }
            }

            // Second transaction for the number labels and the corner names.
            using (Transaction myT = db.TransactionManager.StartTransaction())
            {

                BlockTable blkTbl = myT.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord blkTblRecord = myT.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                for (int i = 0; i < segments.Count; i++)
                {
                    var txt = new DBText();

                    txt.TextString = (i + 1).ToString();
                    // Each segment number sits at its edge midpoint, unrotated.
                    double x = (segments[i].Start.X + segments[i].End.X) / 2.0;
                    double y = (segments[i].Start.Y + segments[i].End.Y) / 2.0;
                    txt.Position = new Point3d(x, y, 0);
                    txt.Rotation = 0;
                    txt.Layer = layerName;
                    txt.ColorIndex = 142;
                    txt.Height = TotalLen / 180.0;

                    blkTblRecord.AppendEntity(txt);
                    myT.AddNewlyCreatedDBObject(txt, true);

                }
                //NW=1 NE=2 SE=3 SW=4
                var nw = new DBText();
                nw.TextString = "NW";
                // NW and NE names are shifted left and up by TotalLen/100 so they sit above the
                // corner circle; with a perimeter of 260 that is 2.6 units each way.
                nw.Position = new Point3d((lineCornerPoints[0].X) - (TotalLen / 100.0), (lineCornerPoints[0].Y) + (TotalLen / 100.0), 0);
                nw.Rotation = 0;

                nw.Layer = layerName;
                nw.ColorIndex = 240;
                nw.Height = TotalLen / 130.0;
                blkTblRecord.AppendEntity(nw);
                myT.AddNewlyCreatedDBObject(nw, true);

                var ne = new DBText();
                ne.TextString = "NE";
                ne.Position = new Point3d((lineCornerPoints[1].X) - (TotalLen / 100.0), (lineCornerPoints[1].Y) + (TotalLen / 100.0), 0);
                ne.Rotation = 0;

                ne.Layer = layerName;
                ne.ColorIndex = 240;
                ne.Height = TotalLen / 130.0;
                blkTblRecord.AppendEntity(ne);
                myT.AddNewlyCreatedDBObject(ne, true);

                var se = new DBText();
                se.TextString = "SE";
                // SE and SW names are moved down by TotalLen/50 instead, so the text, drawn up
                // from its insertion point, ends below the corner.
                se.Position = new Point3d((lineCornerPoints[2].X) - (TotalLen / 100.0), (lineCornerPoints[2].Y) - (TotalLen / 50.0), 0);
                se.Rotation = 0;

                se.Layer = layerName;
                se.ColorIndex = 240;
                se.Height = TotalLen / 130.0;
                blkTblRecord.AppendEntity(se);
                myT.AddNewlyCreatedDBObject(se, true);

                var sw = new DBText();
                sw.TextString = "SW";
                sw.Position = new Point3d((lineCornerPoints[3].X) - (TotalLen / 100.0), (lineCornerPoints[3].Y) - (TotalLen / 50.0), 0);
                sw.Rotation = 0;

                sw.Layer = layerName;
                sw.ColorIndex = 240;
                sw.Height = TotalLen / 130.0;
                blkTblRecord.AppendEntity(sw);
                myT.AddNewlyCreatedDBObject(sw, true);

                Application.SetSystemVariable("TEXTSTYLE", oldstyle.ToString());
                ed.WriteMessage("\n  ----------------  HsPolygonSegmentsDetail Version 3.0  ----------------  ");
                ed.WriteMessage("\n  -----------------  Developed by Tallatia Zendania  -----------------  ");
                ed.WriteMessage("\n  -------------------------  www.Zendania.example  ------------------------ ");


                myT.Commit();
            }






            // Export folder for the CSV and .doc outputs; created if absent.
            string folderPath = @"C:\HSPrograms\Export";
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // Area and perimeter go in the CSV header lines.
            HsCompute.SaveSegmentsDetailsEnglish(segments, polyArea, TotalLen);


            // Segments are turned into CSV-like string rows, then into HsSegmentInfo objects, then
            // into a list of lists read at indices 0 to 3 below, so it must hold at least four
            // lists.
            List<List<HsSegmentInfo>> directionSegments = HsUtility.ListOfListOfsegments(HsUtility.BuildListOfSegmentsInfo(HsCompute.CreateArrayOfSegmentsInfoLikeCsvFile(segments)));

            // Persian heading that embeds the polygon area with two decimals.
            string s1 = string.Format("حدود ملک با مساحت {0:F2} مترمربع", polyArea);
            string s2 = HsUtility.CreateFarsiText(directionSegments[0]);
            string s3 = HsUtility.CreateFarsiText(directionSegments[1]);
            string s4 = HsUtility.CreateFarsiText(directionSegments[2]);
            string s5 = HsUtility.CreateFarsiText(directionSegments[3]);

            // The heading and four direction texts go to one .doc file, replacing any earlier one
            // at that path.
            HsWordFileCreator.CreateWordFile(@"C:\HSPrograms\Export\SegmentsDetails.doc", s1, s2, s3, s4, s5);
            ed.WriteMessage("\nFiles saved in C:\\HSPrograms\\Export");
        }

    }
    /// <summary>
    /// Stateless geometry, slicing and export helpers used by the command.
    /// </summary>
    public static class HsCompute

    {
        /// <summary>
        /// Shoelace formula: half the sum of cross products of consecutive vertices, wrapping the
        /// last back to the first. Positive for counter-clockwise rings, negative for clockwise; an
        /// empty or one-point list gives 0.
        /// </summary>
        public static double PolygonArea(List<HsPoint> points)
        {
            double sum = 0.0;
            for (int i = 0; i < points.Count; i++)
            {
                var p1 = points[i];
                var p2 = points[(i + 1) % points.Count];
                sum += p1.X * p2.Y - p2.X * p1.Y;
            }
            return sum / 2.0;
        }

        /// <summary>
        /// Returns the ring starting at the first vertex equal to firstPoint, keeping the cyclic
        /// order. Example: [A,B,C,D] with C gives [C,D,A,B]. If no vertex matches, index stays 0
        /// and a copy in the same order is returned; an empty list is returned as is.
        /// </summary>
        public static List<HsPoint> RotatePolygonStartToUserIntroducedPoint(List<HsPoint> points, HsPoint firstPoint)
        {
            int n = points.Count;
            if (n == 0) return points;

            int index = 0;
            for (int i = 0; i < n; i++)
            {
                if (points[i].Equals(firstPoint))
                {
                    index = i;
                    break;
                }
            }

            var result = new List<HsPoint>(n);
            for (int j = 0; j < n; j++)
            {
                result.Add(points[(index + j) % n]);
            }
            return result;
        }


        /// <summary>
        /// Cuts a ring that already starts at NW into four runs that share their end vertices.
        /// Example with six vertices, NE at 2, SE at 3 and SW at 5: North [0,1,2], East [2,3],
        /// South [3,4,5], West [5,0]; that is six edges, one per ring edge. The runs come out right
        /// only when 0 &lt; j1 &lt; j2 &lt; j3.
        /// </summary>
        public static List<List<HsPoint>> CreateListOfPointListsOfFourDirection(List<HsPoint> points,
            HsPoint ne, HsPoint se, HsPoint sw)
        {
            int j1 = 0;
            int j2 = 0;
            int j3 = 0;


            // The loop does not break, so a corner matching several vertices keeps the last index;
            // an unmatched corner leaves its index at 0.
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].Equals(ne))
                {
                    j1 = i;
                }

                else if (points[i].Equals(se))
                {
                    j2 = i;
                }
                else if (points[i].Equals(sw))
                {
                    j3 = i;
                }
            }

            List<HsPoint> NorthList = new List<HsPoint>();
            for (int i = 0; i <= j1; i++)
            {
                NorthList.Add(points[i]);
            }

            List<HsPoint> EastList = new List<HsPoint>();
            for (int i = j1; i <= j2; i++)
            {
                EastList.Add(points[i]);
            }

            List<HsPoint> SouthList = new List<HsPoint>();
            for (int i = j2; i <= j3; i++)
            {
                SouthList.Add(points[i]);
            }

            List<HsPoint> WesternList = new List<HsPoint>();
            for (int i = j3; i < points.Count; i++)
            {
                WesternList.Add(points[i]);
            }
            // The western run closes back to the NW start vertex.
            WesternList.Add(points[0]);

            var listOfListOfPoints = new List<List<HsPoint>>();
            listOfListOfPoints.Add(NorthList);
            listOfListOfPoints.Add(EastList);
            listOfListOfPoints.Add(SouthList);
            listOfListOfPoints.Add(WesternList);
            return listOfListOfPoints;

        }

        /// <summary>
        /// Turns each run of n points into n-1 edges between neighbours; the run's position in the
        /// outer list becomes the edge's main label. A run with fewer than two points yields no
        /// edges.
        /// </summary>
        public static List<HsSegment> CreateSegments(List<List<HsPoint>> ListOfListOfpoints)
        {
            var segments = new List<HsSegment>();

            for (int i = 0; i < ListOfListOfpoints.Count; i++)
            {
                for (int j = 0; j < ListOfListOfpoints[i].Count - 1; j++)
                {
                    var sg = new HsSegment(ListOfListOfpoints[i][j], ListOfListOfpoints[i][j + 1], i);
                    segments.Add(sg);
                }
            }

            return segments;
        }

        /// <summary>
        /// Each row holds the five fields once, in the header's order, separated by commas.
        /// SaveSegmentsDetailsEnglish writes the same file path in the normal flow.
        /// </summary>
        public static void SaveSegmentsDetails(List<HsSegment> segments)
        {
            using (StreamWriter writer = new StreamWriter(@"C:\HSPrograms\Export\SegmentsDetails.csv"))
            {
                // The leading newline leaves a blank first line in the file.
                string header = "\n Segment, Main Direction,  Direction, Length, Azimuth";
                writer.Write(header);
                writer.WriteLine();
                for (int i = 0; i < segments.Count; i++)
                {
                    // Fields are joined by bare commas, with length to two and azimuth to six
                    // decimals.
                    writer.Write($"{i + 1},{segments[i].strMainLabel},{segments[i].strDetailLabel},{segments[i].Length:F2},{segments[i].Azimuth:F6}");
                    writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// Builds one row of five strings per segment: 1-based number, main direction word, detail
        /// direction word, length (F2) and azimuth (F6).
        /// </summary>
        public static List<List<string>> CreateArrayOfSegmentsInfoLikeCsvFile(List<HsSegment> segments)
        {
            List<List<string>> allSegmentsDetail = new List<List<string>>();
            for (int i = 0; i < segments.Count; i++)
            {
                List<string> segmentDetail = new List<string>();
                string s1 = "";
                // Main labels 0 to 3 map to North, East, South, West; any other value leaves an
                // empty string.
                if (segments[i].IntMainLabel == 0)
                {
                    s1 = "North";
                }
                else if (segments[i].IntMainLabel == 1)
                {
                    s1 = "East";
                }
                else if (segments[i].IntMainLabel == 2)
                {
                    s1 = "South";
                }
                else if (segments[i].IntMainLabel == 3)
                {
                    s1 = "West";
                }

                string s2 = "";
                // Detail labels use codes 10 to 13 for northern, eastern, southern, western; other
                // values leave the field empty.
                if (segments[i].IntDetailLabel == 10)
                {
                    s2 = "northern";
                }
                else if (segments[i].IntDetailLabel == 11)
                {
                    s2 = "eastern";
                }
                else if (segments[i].IntDetailLabel == 12)
                {
                    s2 = "southern";
                }
                else if (segments[i].IntDetailLabel == 13)
                {
                    s2 = "western";
                }

                segmentDetail.Add($"{i + 1}");
                segmentDetail.Add(s1);
                segmentDetail.Add(s2);
                segmentDetail.Add($"{segments[i].Length:F2}");
                segmentDetail.Add($"{segments[i].Azimuth:F6}");

                allSegmentsDetail.Add(segmentDetail);
            }
            return allSegmentsDetail;
        }

        /// <summary>
        /// Writes the area and perimeter unformatted, a header preceded by a blank line, then one
        /// row per segment with the same direction words as CreateArrayOfSegmentsInfoLikeCsvFile.
        /// Opening the writer by path replaces any existing file.
        /// </summary>
        public static void SaveSegmentsDetailsEnglish(List<HsSegment> segments, double area, double perimeter)
        {
            using (StreamWriter writer = new StreamWriter(@"C:\HSPrograms\Export\SegmentsDetails.csv"))
            {
                string line0 = $"Area = {area}";
                writer.WriteLine(line0);
                string line0a = $"Perimeter = {perimeter}";
                writer.WriteLine(line0a);
                string header = "\n Segment, Main Direction,  Direction, Length, Azimuth";
                writer.WriteLine(header);
                for (int i = 0; i < segments.Count; i++)
                {
                    string directionMain = "";
                    if (segments[i].IntMainLabel == 0)
                    {
                        directionMain = "North";
                    }
                    else if (segments[i].IntMainLabel == 1)
                    {
                        directionMain = "East";
                    }
                    else if (segments[i].IntMainLabel == 2)
                    {
                        directionMain = "South";
                    }
                    else if (segments[i].IntMainLabel == 3)
                    {
                        directionMain = "West";
                    }
                    string directionDetail = "";
                    if (segments[i].IntDetailLabel == 10)
                    {
                        directionDetail = "northern";
                    }
                    else if (segments[i].IntDetailLabel == 11)
                    {
                        directionDetail = "eastern";
                    }
                    else if (segments[i].IntDetailLabel == 12)
                    {
                        directionDetail = "southern";
                    }
                    else if (segments[i].IntDetailLabel == 13)
                    {
                        directionDetail = "western";
                    }


                    // Fields are separated by a comma and a space, and each row ends in a space.
                    writer.WriteLine($"{i + 1}, {directionMain}, {directionDetail}, {segments[i].Length:F2}, {segments[i].Azimuth:F6} ");

                }
            }
        }
    }
    /// <summary>
    /// Maps 1 to 50 to Persian ordinal words.
    /// </summary>
    public static class HsOrdinal
    {
        public static string ProduceOrdinalFarsi(int n)
        {
            string s = "";

            switch (n)
            {
                case 1: s = "اول"; break;
                case 2: s = "دوم"; break;
                case 3: s = "سوم"; break;
                case 4: s = "چهارم"; break;
                case 5: s = "پنجم"; break;
                case 6: s = "ششم"; break;
                case 7: s = "هفتم"; break;
                case 8: s = "هشتم"; break;
                case 9: s = "نهم"; break;
                case 10: s = "دهم"; break;
                case 11: s = "یازدهم"; break;
                case 12: s = "دوازدهم"; break;
                case 13: s = "سیزدهم"; break;
                case 14: s = "چهاردهم"; break;
                case 15: s = "پانزدهم"; break;
                case 16: s = "شانزدهم"; break;
                case 17: s = "هفدهم"; break;
                case 18: s = "هجدهم"; break;
                case 19: s = "نوزدهم"; break;
                case 20: s = "بیستم"; break;
                case 21: s = "بیست و یکم"; break;
                case 22: s = "بیست و دوم"; break;
                case 23: s = "بیست و سوم"; break;
                case 24: s = "بیست و چهارم"; break;
                case 25: s = "بیست و پنجم"; break;
                case 26: s = "بیست و ششم"; break;
                case 27: s = "بیست و هفتم"; break;
                case 28: s = "بیست و هشتم"; break;
                case 29: s = "بیست و نهم"; break;
                case 30: s = "سی ام"; break;
                case 31: s = "سی و یکم"; break;
                case 32: s = "سی و دوم"; break;
                case 33: s = "سی و سوم"; break;
                case 34: s = "سی و چهارم"; break;
                case 35: s = "سی و پنجم"; break;
                case 36: s = "سی و ششم"; break;
                case 37: s = "سی و هفتم"; break;
                case 38: s = "سی و هشتم"; break;
                case 39: s = "سی و نهم"; break;
                case 40: s = "چهلم"; break;
                case 41: s = "چهل و یکم"; break;
                case 42: s = "چهل و دوم"; break;
                case 43: s = "چهل و سوم"; break;
                case 44: s = "چهل و چهارم"; break;
                case 45: s = "چهل و پنجم"; break;
                case 46: s = "چهل و ششم"; break;
                case 47: s = "چهل و هفتم"; break;
                case 48: s = "چهل و هشتم"; break;
                case 49: s = "چهل و نهم"; break;
                case 50: s = "پنجاهم"; break;
                // Numbers outside 1 to 50 fall back to their plain digits.
                default:
                    s = $"{n}";
                    break;
            }

            return s;
        }

    }



    /// <summary>
    /// Builds a request code from machine hardware and derives the matching licence code; both are
    /// kept in static fields shared with the command.
    /// </summary>
    public static class HsPassword
    {
        public static string requestCode;
        public static string licenseCode;
        /// <summary>
        /// Queries WMI for the processor ID and baseboard serial number; with several results the
        /// last one wins. The trimmed values are joined behind a fixed prefix.
        /// </summary>
        public static void GetRequestCode()
        {
            string cpuInfo = "";
            ManagementObjectSearcher mos = new ManagementObjectSearcher("select * from Win32_processor");
            foreach (ManagementObject mo in mos.Get())
            {
                cpuInfo = mo.GetPropertyValue("processorId").ToString();
            }

            string motherBoard = "";
            ManagementObjectSearcher mos2 = new ManagementObjectSearcher("select * from Win32_BaseBoard");
            foreach (ManagementObject mo in mos2.Get())
            {
                motherBoard = mo.GetPropertyValue("SerialNumber").ToString();
            }

            string requestCode0 = cpuInfo.ToString().Trim() + motherBoard.ToString().Trim();
            requestCode = "HS0032Segments" + requestCode0;
        }

        /// <summary>
        /// Derives the licence code from requestCode, so GetRequestCode must have run first.
        /// </summary>
        public static void ProduceLicenseCode()
        {
            string text = requestCode;
            // Each character's ASCII byte value is used as a number below.
            int textLenght = Encoding.ASCII.GetByteCount(text);
            decimal[] digits = new decimal[textLenght];
            for (int i = 0; i < textLenght; i++)
            {
                digits[i] = Convert.ToDecimal(Encoding.ASCII.GetBytes(text)[i]);
            }

            char[] arMessage = text.ToCharArray();
            string prime0;
            int prime;
            try
            {
                // Characters 2 to 5 of the request code come from its fixed prefix and are read as
                // an integer multiplier; with that prefix they are "0032", giving 32. A
                // non-numeric value throws and is rethrown.
                prime0 = arMessage[2].ToString() + arMessage[3].ToString() + arMessage[4].ToString() + arMessage[5].ToString();
                prime = Convert.ToInt32(prime0);
            }
            catch (Exception)
            {

                throw;
            }

            int[] numArray2 = new int[textLenght];

            string[] items = new string[textLenght];

            for (int i = 0; i < textLenght; i++)
            {
                // Mixes each byte with its mirror byte at the other end and with its position.
                // Example with multiplier 32, length 30, byte 72 at i=0 and mirror byte 48: 2304 +
                // 30 + 0 + 48 = 2382.
                numArray2[i] = prime * Convert.ToInt32(digits[i]) + (i + textLenght) + (i * prime) + Convert.ToInt32(digits[textLenght - 1 - i]);
                if (numArray2[i] > 4095)
                {
                    // Values above 4095 drop by 4000 until they fit, e.g. 4500 becomes 500.
                    while (numArray2[i] > 4095)
                    {
                        numArray2[i] -= 4000;
                    }
                }
                // Each value is written as hexadecimal without padding, e.g. 2382 becomes "94e".
                items[i] = Convert.ToString(Convert.ToInt32(numArray2[i]), 0x10);
            }
            var builder = new StringBuilder();
            builder.Append("HS");
            builder.Append(prime0);
            for (int i = 0; i < textLenght; i++)
            {
                builder.Append(items[i]);
            }
            string ss = builder.ToString();
            string sss = ss.Trim();
            // The code is "HS", the four prefix digits, then the hex pieces, cut to at most 60
            // characters.
            if (sss.Length > 60)
            {
                sss = sss.Substring(0, 60);
            }
            // Upper-cased, so the stored licence text must use upper case to match.
            sss = sss.ToUpper();

            licenseCode = sss;
        }

    }
}
