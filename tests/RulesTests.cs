/*
 * Tests the command's helpers apart from any drawing: the Farsi deed text for a side's segments,
 * the signed polygon area and the split of a clockwise ring into four sides. It also checks
 * segment length, azimuth and labels, the older CSV writer and the fixed-key licence check. The
 * two file tests call Fresh first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static HsPolygonSegmentsDetail.Tests.TestHost;

namespace HsPolygonSegmentsDetail.Tests
{
    public class RulesTests
    {
        [Fact]
        public void DeedTextNamesTheSidesThatFaceAnotherWay()
        {
            // Four parts of the north side, the last three with detail direction eastern. The text
            // counts four parts and names the second to fourth as eastern.
            var north = new List<HsSegmentInfo>
            {
                new HsSegmentInfo(1, "North", "northern", 5, 90),
                new HsSegmentInfo(2, "North", "eastern", 4, 170),
                new HsSegmentInfo(3, "North", "eastern", 3, 170),
                new HsSegmentInfo(4, "North", "eastern", 2, 170)
            };
            string text = HsUtility.CreateFarsiText(north);
            Assert.StartsWith(" در 4 قسمت که ", text);
            Assert.Contains("قسمتهای دوم، سوم و چهارم آن شرقی هستند", text);
            Assert.Contains(" اول مرزیست بطول 5 متر به ملک مجاور ", text);

            // Two parts that both face north give no clause about parts facing another way. One
            // part gives only the border sentence, with no part count.
            Assert.DoesNotContain("که", HsUtility.CreateFarsiText(new List<HsSegmentInfo> { north[0], north[0] }));
            Assert.Equal(" مرزیست بطول 5 متر به ملک مجاور ", HsUtility.CreateFarsiText(north.Take(1).ToList()));
        }

        [Fact]
        public void GeometryRules()
        {
            var square = new List<HsPoint> { new(0, 0), new(1, 0), new(1, 1), new(0, 1) };
            // The area is signed: counter-clockwise order gives +1 and the reversed order gives
            // −1.
            Assert.Equal(1.0, HsCompute.PolygonArea(square));
            square.Reverse();
            Assert.Equal(-1.0, HsCompute.PolygonArea(square));

            // Clockwise from the north-west corner, with a midpoint on every side.
            var ring = new List<HsPoint> { new(0, 2), new(1, 2), new(2, 2), new(2, 1), new(2, 0), new(1, 0), new(0, 0), new(0, 1) };
            // The corner arguments are NE, SE and SW, and the ring starts at NW. Each side keeps
            // both end corners, so neighbouring sides share a point and the west side wraps back
            // to ring[0].
            var sides = HsCompute.CreateListOfPointListsOfFourDirection(ring, new(2, 2), new(2, 0), new(0, 0));
            Assert.Equal(new[] { ring[0], ring[1], ring[2] }, sides[0]);
            Assert.Equal(new[] { ring[2], ring[3], ring[4] }, sides[1]);
            Assert.Equal(new[] { ring[4], ring[5], ring[6] }, sides[2]);
            Assert.Equal(new[] { ring[6], ring[7], ring[0] }, sides[3]);

            var segment = new HsSegment(new(0, 0), new(3, 4), 0);
            Assert.Equal(5.0, segment.Length);
            // The azimuth atan2(3,4) ≈ 36.87° is measured clockwise from north; the integer label
            // changes exactly at 45.
            Assert.Equal(36.869898, segment.Azimuth, 6);
            Assert.Equal(13, segment.GetDirectionIntLabel(44.999));
            Assert.Equal(10, segment.GetDirectionIntLabel(45));
            Assert.Equal(11, segment.GetDirectionIntLabel(135));
            Assert.Equal("شرقی", segment.GetDetailDirectionStrLabel(135));
            Assert.Equal("جنوبا", segment.GetMainDirectionStrLabel(2));
        }

        [Fact]
        public void OldCsvWriterWritesOneFiveFieldRowPerSegment()
        {
            Fresh();
            Directory.CreateDirectory(@"C:\HSPrograms\Export");
            // Going by the expected rows, the third argument 3 gives the west labels and 0 gives
            // the north ones.
            var segments = new List<HsSegment> { new(new(0, 0), new(0, 10), 3), new(new(0, 10), new(10, 10), 0) };

            HsCompute.SaveSegmentsDetails(segments);

            string[] lines = File.ReadAllLines(@"C:\HSPrograms\Export\SegmentsDetails.csv");
            // Two lines precede one row per segment, with fields joined by commas and no spaces.
            Assert.Equal(4, lines.Length);
            Assert.Equal("1,غربا,غربی,10.00,0.000000", lines[2]);
            Assert.Equal("2,شمالآ,شمالی,10.00,90.000000", lines[3]);
        }

        [Fact]
        public void FixedKeyCheckRefusesAMissingOrWrongKey()
        {
            Fresh();
            Assert.False(HsUtility.TemporaryCheckingValidSystem());
            Directory.CreateDirectory(@"C:\HSPrograms");
            File.WriteAllText(LicenceFile, "HS0032-not-a-key\n");
            Assert.False(HsUtility.TemporaryCheckingValidSystem());
        }
    }
}
