/*
 * Drives the polygon-segments command through the TestHost command line. Each test clears the
 * C:\HSPrograms files, opens a fresh drawing, puts the parcel outline in model space and feeds its
 * typed answers to Run. It then checks the output, the entities, the layer or the export files.
 * The first test enters through the licence-checked HsPolygonSegmentsDetail; the others call
 * RunLicensedCommand directly.
 */
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using static HsPolygonSegmentsDetail.Tests.TestHost;

namespace HsPolygonSegmentsDetail.Tests
{
    public class CommandTests
    {
        // A six-vertex parcel drawn counter-clockwise from its south-east corner, with one extra
        // vertex on the north side and one on the south side.
        private static readonly (double, double)[] parcel = { (10, 0), (10, 10), (5, 12), (0, 10), (0, 0), (5, -2) };
        /// <summary>
        /// Answers to the four corner prompts: north-west, north-east, south-east, south-west. Each
        /// is a vertex of the parcel, given in clockwise order.
        /// </summary>
        private static readonly string[] cornersClockwise = { "0,10", "10,10", "10,0", "0,0" };

        [Fact]
        public void WithoutLicenceTheCommandStoresTheTypedCodeAndDrawsNothing()
        {
            Database db = Fresh();
            AddOutline(db, parcel);
            var command = new PolygonSegmentsCommand();

            string output = Run(command.HsPolygonSegmentsDetail, "not-a-licence");
            Assert.Contains("Request Code:  HS0032Segments", output);
            Assert.Equal("not-a-licence", File.ReadAllLines(LicenceFile)[0]);

            // An empty answer on the second run is refused too, and the outline stays the only
            // entity.
            output = Run(command.HsPolygonSegmentsDetail, "");
            Assert.Contains("You don't have correct Licence Code", output);
            Assert.IsType<Polyline>(Assert.Single(Entities(db)));
        }

        [Fact]
        public void LicensedCommandDrawsTheSidesAndWritesBothReports()
        {
            Database db = Fresh();
            AddOutline(db, parcel);

            Run(new PolygonSegmentsCommand().RunLicensedCommand, cornersClockwise);

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                var layer = (LayerTableRecord)tr.GetObject(layers["HS Segments Details"], OpenMode.ForRead);
                Assert.Equal(82, layer.Color.ColorIndex);
            }
            // Model space enumerates in append order, so skipping one drops the outline that
            // AddOutline put first.
            var drawn = Entities(db).Skip(1).ToList();
            Assert.All(drawn, e => Assert.Equal("HS Segments Details", e.Layer));
            // One circle and one corner label per corner; one line and one numbered label per
            // side.
            Assert.Equal(4, drawn.OfType<Circle>().Count());
            Assert.Equal(6, drawn.OfType<Line>().Count());
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "NW", "NE", "SE", "SW" }, drawn.OfType<DBText>().Select(t => t.TextString));

            string csv = File.ReadAllText(@"C:\HSPrograms\Export\SegmentsDetails.csv");
            // The 10×10 square plus two triangles of base 10 and height 2 gives 100 + 10 + 10 =
            // 120, written with no decimals; the perimeter is 2×10 + 4×5.385 ≈ 41.54.
            Assert.Contains("Area = 120\n", csv);
            Assert.Contains("Perimeter = 41.54", csv);
            // Side 1 runs from the north-west corner (0,10) to (5,12), so its length is √(5²+2²) ≈
            // 5.39. Its bearing, clockwise from north, is atan2(5,2) ≈ 68.1986°. Numbering goes on
            // clockwise, so side 3 heads due south (180) and side 6 due north (0).
            Assert.Contains("1, North, northern, 5.39, 68.198591", csv);
            Assert.Contains("2, North, northern, 5.39, 111.801409", csv);
            Assert.Contains("3, East, eastern, 10.00, 180.000000", csv);
            Assert.Contains("4, South, southern, 5.39, 248.198591", csv);
            Assert.Contains("5, South, southern, 5.39, 291.801409", csv);
            Assert.Contains("6, West, western, 10.00, 0.000000", csv);

            string doc = File.ReadAllText(@"C:\HSPrograms\Export\SegmentsDetails.doc");
            Assert.Contains("حدود ملک با مساحت 120.00 مترمربع", doc);
            Assert.Contains("<p>شمالا در 2 قسمت ", doc);
        }

        [Fact]
        public void CommandStopsWithoutDrawingOnBadCornersOrSelection()
        {
            // Starts from a fresh drawing holding the given number of outlines. It expects the
            // message and an unchanged entity count, so nothing was drawn.
            void Expect(string message, int outlines, params string[] corners)
            {
                Database db = Fresh();
                for (int i = 0; i < outlines; i++) AddOutline(db, parcel);
                Assert.Contains(message, Run(new PolygonSegmentsCommand().RunLicensedCommand, corners));
                Assert.Equal(outlines, Entities(db).Count);
            }

            Expect("points are not in clock wise order", 1, "0,10", "0,0", "10,0", "10,10");
            Expect("point 1 and point 2 are equal", 1, "0,10", "0,10", "10,0", "0,0");
            Expect("point 2 is not a vertex of the polyline", 1, "0,10", "10,11", "10,0", "0,0");
            // An empty fourth answer is not a point, so the run stops at the fourth prompt.
            Expect("Specify fourth point", 1, "0,10", "10,10", "10,0", "");
            Expect("Number of objects selected: 2", 2, cornersClockwise);
            Expect("Number of objects selected: 0", 0, cornersClockwise);
        }
    }
}
