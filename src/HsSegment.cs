using System;

namespace HsPolygonSegmentsDetail
{
    /// <summary>
    /// One side of a parcel boundary. Every derived field is computed once in the constructor from
    /// the two points and the main label, so changing Start or End afterwards leaves Azimuth,
    /// Length and the labels as they were.
    /// </summary>
    public class HsSegment
    {
        public int Id { get; set; }                                   // Id of segment   (>= 1) 
        public HsPoint Start { get; set; }                            // Start Point of segment
        public HsPoint End { get; set; }                              // End Point of segment
        public double Azimuth { get; set; }                           // Azimuth of segment
        public double Length { get; set; }                            // Length of segment
        public int IntMainLabel { get; set; }                         // Main Direction Label integer ---> 0, 1, 2, 3 (n, e, s, w)
        public int IntDetailLabel { get; set; }                       // Detail Direction Label integer ---> 10, 11, 12, 13 (north, east, south, west)
        public string strMainLabel { get; set; }                      // Main Direction Label string  ---> "North", "East", "South", "West"
        public string strDetailLabel { get; set; }                    // Detail Direction Label string ---> "northern", "eastern", "southern", "western"

        public HsSegment(
                                        HsPoint start
                                      , HsPoint end
                                      , int intMainLabel)
        {
            Start = start;
            End = end;
            Azimuth = GetAzimuth(start, end);
            Length = GetLength(start, end);
            IntMainLabel = intMainLabel;
            IntDetailLabel = GetDirectionIntLabel(Azimuth);
            strMainLabel = GetMainDirectionStrLabel(intMainLabel);
            strDetailLabel = GetDetailDirectionStrLabel(Azimuth);
        }


        /// <summary>
        /// Azimuth calculation
        /// North (0°), East (90°), South (180°), West (270°).
        /// </summary>
        /// <param name="a">The start point.</param>
        /// <param name="b">The end point.</param>
        /// <returns>The azimuth in degrees.</returns>
        public double GetAzimuth(HsPoint a, HsPoint b)
        {
            // 1. calculate dx & dy
            double dx = b.X - a.X;
            // The difference is taken as end minus start, so reversing the points turns the
            // azimuth by 180 degrees.
            double dy = b.Y - a.Y;

            // 2. calculate the angle from the X axis (East)
            double angleRad = Math.Atan2(dy, dx);

            // 3. convert to North-based (0° = North, clockwise)
            double azimuthRad = (Math.PI / 2) - angleRad;

            // Normalize 0–2π
            if (azimuthRad < 0) azimuthRad += 2 * Math.PI;

            // Convert to degrees
            double azimuthDeg = azimuthRad * 180.0 / Math.PI;
            return azimuthDeg;
        }

        /// <summary>
        /// Calculation of the length of the desired segment
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public double GetLength(HsPoint a, HsPoint b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            // This is the Euclidean distance in drawing units. For example, dx = 3 and dy = 4 give
            // a length of 5.
            double length = Math.Sqrt(dx * dx + dy * dy);
            return length;
        }

        /// <summary>
        /// For azimuth create detail label strings as int numbers 
        /// </summary>
        /// <param name="azimuth">a segment azimuth value</param>
        /// <returns>Returns: an int that stores the detail label of a proper direction of segment.
        /// 10 = north, 11 = east, 12 = south, 13 = west </returns>
        public int GetDirectionIntLabel(double azimuth)
        {
            int intDirection = 0;
            // Lower bounds are inclusive and upper bounds exclusive. 45 to 135 gives 10, 135 to
            // 225 gives 11, 225 to 315 gives 12, and everything else, including 315 to 360 and 0
            // to 45, gives 13.
            if (azimuth >= 45 && azimuth < 135)
                intDirection = 10; // "northern"
            else if (azimuth >= 135 && azimuth < 225)
                intDirection = 11;  // "eastern";
            else if (azimuth >= 225 && azimuth < 315)
                intDirection = 12;  // "southern";
            else
                intDirection = 13;  // "western";

            return intDirection;
        }

        /// <summary>
        /// For main direction create main label strings as string names 
        /// </summary>
        /// <param name="intMainLabel">a segment main label integer value</param>
        /// <returns>Returns: a string that store the main label of a proper direction of segment.
        ///  North= 0,East = 1,South= 2,West = 3 </returns>
        public string GetMainDirectionStrLabel(int intMainLabel)
        {
            string proper_direction = "";
            // Any label outside 0 to 3 leaves the result as an empty string.
            if (intMainLabel == 0)
                proper_direction = "شمالآ";                   // "north is northern"
            else if (intMainLabel == 1)
                proper_direction = "شرقا";               // "east is eastern"
            else if (intMainLabel == 2)
                proper_direction = "جنوبا";                  // "south is southern"
            else if (intMainLabel == 3)
                proper_direction = "غربا";                    // "west is western"

            return proper_direction;
        }

        /// <summary>
        /// For azimuth create detail label strings as string  names 
        /// </summary>
        /// <param name="azimuth">a segment azimuth value</param>
        /// <returns>Returns: a string that store the detail label of a proper direction of segment.
        /// north = northern, east= eastern, south = southern, west = western </returns>
        public string GetDetailDirectionStrLabel(double azimuth)
        {
            string proper_direction;
            // Uses the same azimuth bands as GetDirectionIntLabel, so the string and the integer
            // detail labels always agree.
            if (azimuth >= 45 && azimuth < 135)
                proper_direction = "شمالی"; // "northern";
            else if (azimuth >= 135 && azimuth < 225)
                proper_direction = "شرقی";  // "eastern";
            else if (azimuth >= 225 && azimuth < 315)
                proper_direction = "جنوبی";  // "southern";
            else
                proper_direction = "غربی";  // "western";

            return proper_direction;
        }
    }
}
