using System;

namespace HsPolygonSegmentsDetail
{
    /// <summary>
    /// One row of segment data as read back from text. The labels arrive as English words and are
    /// turned into the same integer codes that HsSegment uses.
    /// </summary>
    public class HsSegmentInfo
    {
        public int Id { get; set; }
        public double Azimuth { get; set; }                           // Azimuth of segment
        public double Length { get; set; }                            // Length of segment
        public int IntMainLabel { get; set; }                         // Main Direction Label integer ---> 0, 1, 2, 3 (n, e, s, w)
        public int IntDetailLabel { get; set; }                       // Detail Direction Label integer ---> 10, 11, 12, 13 (north, east, south, west)
        public string strMainLabelEnglish { get; set; }                      // Main Direction Label string  ---> "North", "East", "South", "West"
        public string strDetailLabelEnglish { get; set; }                    // Detail Direction Label string ---> "northern", "eastern", "southern", "western"

        public HsSegmentInfo(
                                      int id
                                      , string str_mainLabel
                                      , string str_detailLabel
                                      , double length
                                      , double azimuth)
        {
            
            Id = id;
            strMainLabelEnglish = str_mainLabel;
            strDetailLabelEnglish = str_detailLabel;
            Length = length;
            Azimuth = azimuth;
            IntMainLabel = GetMainDirectionIntLabel(str_mainLabel);
            IntDetailLabel = GetDirectionIntLabel(str_detailLabel);
        }

        public int GetMainDirectionIntLabel(string strMainLabel)
        {
            // 111 is returned for any word other than the four main directions. It matches none of
            // the direction codes, so such a row is never grouped by direction.
            int intMainLabel = 111;
            // Surrounding whitespace is ignored, but the match is case-sensitive, and a null
            // argument throws.
            strMainLabel = strMainLabel.Trim();
            // translate main direction from text to integer
            if (strMainLabel == "North")
                intMainLabel = 0;
            else if (strMainLabel == "East")
                intMainLabel = 1;
            else if (strMainLabel == "South")
                intMainLabel = 2;
            else if (strMainLabel == "West")
                intMainLabel = 3;

            return intMainLabel;
        }

        public int GetDirectionIntLabel(string strDetailLabel)
        {

            // 111 marks an unknown detail word. Later code subtracts 10 from it to get 101, which
            // matches no direction bucket.
            int intDetailLabel = 111;
            strDetailLabel = strDetailLabel.Trim();
            // translate detail direction from text to integer
            if (strDetailLabel == "northern")
                intDetailLabel = 10;
            else if (strDetailLabel == "eastern")
                intDetailLabel = 11;
            else if (strDetailLabel == "southern")
                intDetailLabel = 12;
            else if (strDetailLabel == "western")
                intDetailLabel = 13;

            return intDetailLabel;
        }
    }
}
