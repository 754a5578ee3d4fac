/*
 * Turns rows of text fields into HsSegmentInfo records, groups them by main direction, and
 * composes Persian boundary text for one group of segments. BuildListOfSegmentsInfo checks each
 * row with MainDirectionIsCorrect, DetailDirectionIsCorrect and the numeric parsers before it
 * builds a record. ListOfListOfsegments then splits the records into four lists ordered north,
 * east, south, west. CreateFarsiText takes one such list and asks
 * ListOfListOfSegmentsSeparatedBasedOnDetailDirections for segments whose detail direction differs
 * from their main one; when any exist, it inserts the clause that CreatePart2 builds from them.
 * TemporaryCheckingValidSystem shares no state with the other methods and compares one line read
 * from a fixed file path with four fixed strings.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace HsPolygonSegmentsDetail
{
    public static class HsUtility
    {

        /// <summary>
        /// Rows are read by position: 0 is the id, 1 the main direction, 2 the detail direction, 3
        /// the length and 4 the azimuth. A row that fails any check is skipped without notice, so
        /// the result can be shorter than the input, and an empty input yields an empty list. The
        /// &amp;&amp; chain stops at the first failure. A row with fewer than five entries whose
        /// earlier fields pass throws ArgumentOutOfRangeException when the missing index is read.
        /// Length and azimuth are parsed with the current culture's number format.
        /// </summary>
        public static List<HsSegmentInfo> BuildListOfSegmentsInfo(List<List<string>> segmentslikeCSV)
        {
            List<HsSegmentInfo> segments = new List<HsSegmentInfo>();

            for (int i = 0; i < segmentslikeCSV.Count; i++)
            {
                int id;
                string direction;
                string detail;
                double length;
                double azimuth;
                if (int.TryParse(segmentslikeCSV[i][0], out id) &&
                    MainDirectionIsCorrect(segmentslikeCSV[i][1], out direction) &&
                    DetailDirectionIsCorrect(segmentslikeCSV[i][2], out detail) &&
                    double.TryParse(segmentslikeCSV[i][3], out length) &&
                    double.TryParse(segmentslikeCSV[i][4], out azimuth))
                {
                    // HsSegmentInfo recomputes the integer labels from the checked strings, so
                    // records built here never carry the 111 fallback value.
                    HsSegmentInfo segInfo = new HsSegmentInfo(id, direction, detail, length, azimuth);
                    segments.Add(segInfo);
                }
            }
            return segments;
        }

        /// <summary>
        /// Trims the input, then requires an exact, case-sensitive match with one of the four
        /// English main-direction names. On success the trimmed text is returned through the out
        /// parameter; on failure the out value is the empty string. A null argument throws at Trim.
        /// </summary>
        public static bool MainDirectionIsCorrect(string direction, out string mainDirection)
        {
            bool result = true;
            direction = direction.Trim();
            mainDirection = "";

            if (direction == "North" ||
                direction == "East" ||
                direction == "South" ||
                direction == "West")
            {
                result = true;
                mainDirection = direction;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Same contract as MainDirectionIsCorrect, applied to the lower-case detail names
        /// northern, eastern, southern and western.
        /// </summary>
        public static bool DetailDirectionIsCorrect(string direction, out string detailDirection)
        {
            bool result = true;
            direction = direction.Trim();
            detailDirection = "";

            if (direction == "northern" ||
                direction == "eastern" ||
                direction == "southern" ||
                direction == "western"
                )
            {
                result = true;
                detailDirection = direction;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns exactly four lists, in the order north, east, south, west, keyed on IntMainLabel
        /// 0 to 3. Each list keeps the input order, and a record with any other label lands in none
        /// of them. Each of the four passes scans the whole input once.
        /// </summary>
        public static List<List<HsSegmentInfo>> ListOfListOfsegments(List<HsSegmentInfo> segments)
        {

            List<List<HsSegmentInfo>> listOfListOfsegments = new List<List<HsSegmentInfo>>();

            List<HsSegmentInfo> seg_northern = new List<HsSegmentInfo>();
            List<HsSegmentInfo> seg_eastern = new List<HsSegmentInfo>();
            List<HsSegmentInfo> seg_southern = new List<HsSegmentInfo>();
            List<HsSegmentInfo> seg_western = new List<HsSegmentInfo>();


            for (int i = 0; i < segments.Count; i++)
            {
                if (segments[i].IntMainLabel == 0) seg_northern.Add(segments[i]);
            }

            for (int i = 0; i < segments.Count; i++)
            {
                if (segments[i].IntMainLabel == 1) seg_eastern.Add(segments[i]);
            }

            for (int i = 0; i < segments.Count; i++)
            {
                if (segments[i].IntMainLabel == 2) seg_southern.Add(segments[i]);
            }

            for (int i = 0; i < segments.Count; i++)
            {
                if (segments[i].IntMainLabel == 3) seg_western.Add(segments[i]);
            }

            listOfListOfsegments.Add(seg_northern);
            listOfListOfsegments.Add(seg_eastern);
            listOfListOfsegments.Add(seg_southern);
            listOfListOfsegments.Add(seg_western);


            return listOfListOfsegments;
        }

        /// <summary>
        /// Builds text for one list of segments and numbers them by their position in the list, not
        /// by Id. An empty list returns the empty string, and a single segment gets one phrase with
        /// its length and no ordinal. For two or more, the text starts with the segment count. The
        /// clause from CreatePart2 follows only when some segment's detail direction differs from
        /// its main direction. One phrase per segment with its ordinal and length comes last.
        /// Lengths are formatted with the current culture.
        /// </summary>
        public static string CreateFarsiText(List<HsSegmentInfo> segments)
        {
            string result = "";
            if (segments.Count==1)
            {
                result = string.Format(" مرزیست بطول {0} متر به ملک مجاور " , segments[0].Length);
            }
            else if (segments.Count > 1)
            {
                List<List<(int index, HsSegmentInfo segment)>> result_ListOfListOfsegments = ListOfListOfSegmentsSeparatedBasedOnDetailDirections(segments);
                // All four lists being empty means every segment's detail direction agrees with
                // its main direction, so the direction clause is left out.
                if (result_ListOfListOfsegments[0].Count < 1 &&
                    result_ListOfListOfsegments[1].Count < 1 &&
                    result_ListOfListOfsegments[2].Count < 1 &&
                    result_ListOfListOfsegments[3].Count < 1)
                {
                    int segments_count = segments.Count;
                    string str_main_part1 = string.Format(" در {0} قسمت ", segments_count);
                    string str_main_part0 = "";
                    for (int i = 0; i < segments_count; i++)
                    {
                        string str_i = HsOrdinal.ProduceOrdinalFarsi(i + 1);
                        str_main_part0 = str_main_part0 + string.Format(" {0} مرزیست بطول {1} متر به ملک مجاور ", str_i, segments[i].Length);
                    }
                    result = str_main_part1 + str_main_part0;
                }
                else
                {
                    int segments_count = segments.Count;
                    string str_main_part1 = string.Format(" در {0} قسمت ", segments_count);
                    string str_main_part2 = CreatePart2(result_ListOfListOfsegments); 
                    string str_main_part0 = "";
                    for (int i = 0; i < segments_count; i++)
                    {
                        string str_i = HsOrdinal.ProduceOrdinalFarsi(i + 1);
                        str_main_part0 = str_main_part0 + string.Format(" {0} مرزیست بطول {1} متر به ملک مجاور ", str_i, segments[i].Length);
                    }
                    result = str_main_part1 + str_main_part2 + str_main_part0;
                }
            }
           
            return result;
        }

        /// <summary>
        /// Collects each segment whose detail direction disagrees with its main one, paired with
        /// its zero-based position i. IntDetailLabel minus 10 maps 10 to 13 onto the main labels 0
        /// to 3. For example, main 0 with detail 10 is dropped, while main 0 with detail 11 goes
        /// into the eastern list. The result always holds four lists in north, east, south, west
        /// order, any of which may be empty.
        /// </summary>
        public static List<List<(int index, HsSegmentInfo segment)>> ListOfListOfSegmentsSeparatedBasedOnDetailDirections(List<HsSegmentInfo> segments)
        {
            List<(int , HsSegmentInfo)> segments_northern = new List<(int, HsSegmentInfo)>();
            List<(int, HsSegmentInfo)> segments_eastern = new List<(int, HsSegmentInfo)>();
            List<(int, HsSegmentInfo)> segments_southern = new List<(int, HsSegmentInfo)>();
            List<(int, HsSegmentInfo)> segments_western = new List<(int, HsSegmentInfo)>();


            for (int i = 0; i < segments.Count; i++)
            {
                if (segments[i].IntMainLabel != segments[i].IntDetailLabel - 10)
                {
                    if ((segments[i].IntDetailLabel - 10) == 0)
                        segments_northern.Add((i, segments[i]));
                    else if ((segments[i].IntDetailLabel - 10) == 1)
                        segments_eastern.Add((i, segments[i]));
                    else if ((segments[i].IntDetailLabel - 10) == 2)
                        segments_southern.Add((i, segments[i]));
                    else if ((segments[i].IntDetailLabel - 10) == 3)
                        segments_western.Add((i, segments[i]));
                }
            }
            List<List<(int,HsSegmentInfo)>> listOfListOfsegments = new List<List<(int, HsSegmentInfo)>>
            {
                segments_northern , segments_eastern , segments_southern ,  segments_western
            };

            return listOfListOfsegments;
        }

        /// <summary>
        /// Expects the four-list shape from ListOfListOfSegmentsSeparatedBasedOnDetailDirections
        /// and appends one clause per non-empty list, in north, east, south, west order, after a
        /// fixed opening word. Stored indexes are zero-based, so each is shifted by one before
        /// HsOrdinal.ProduceOrdinalFarsi is called. If every list is empty, only the opening word
        /// is returned.
        /// </summary>
        public static string CreatePart2(List<List<(int index, HsSegmentInfo segment)>> segmentsSeparated)
        {

                string str_final_result = "که ";
                string str_northern_segments = "";
                string str_eastern_segments = "";
                string str_southern_segments = "";
                string str_western_segments = "";

                if (segmentsSeparated[0].Count >= 1)
                {
                    // One segment takes the singular noun and verb; several take the plural forms.
                    if (segmentsSeparated[0].Count == 1)
                    {
                        string northernPlace = HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[0][0].index + 1);
                        str_northern_segments = ' ' + "قسمت" + ' ' + northernPlace + ' ' + "آن شمالی است" + ' ';
                    }
                    else
                    {
                        string northernPlace = ' ' + "قسمتهای" + ' ' + HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[0][0].index + 1);
                        for (int i = 1; i < segmentsSeparated[0].Count; i++)
                        {
                            string ord = HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[0][i].index + 1);
                            // Joins ordinals as a Persian list: the Persian comma separates the
                            // items before the last, and the word for "and" comes before the last
                            // one. With indexes 0, 2 and 4, the ordinals for 1, 3 and 5 come out
                            // as "1، 3 و 5". With two items the loop runs once and uses only the
                            // "and".
                            if (segmentsSeparated[0].Count - 1 - i > 0)
                            {
                                northernPlace = northernPlace + "،" + ' ' + ord;
                            }
                            else
                            {
                                northernPlace = northernPlace + ' ' + "و" + ' ' + ord;
                            }
                        }
                        str_northern_segments = ' ' + northernPlace + ' ' + "آن شمالی هستند" + ' ';
                    }
                }
                // The eastern, southern and western blocks repeat the northern logic with their
                // own list index and adjective, so a change to the joining rules has to be made in
                // all four.
                if (segmentsSeparated[1].Count >= 1)
                {
                    if (segmentsSeparated[1].Count == 1)
                    {
                        string easternPlace = HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[1][0].index + 1);
                        str_eastern_segments = ' ' + "قسمت" + ' ' + easternPlace + ' ' + "آن شرقی است" + ' ';
                    }
                    else
                    {
                        string easternPlace = ' ' + "قسمتهای" + ' ' + HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[1][0].index + 1);
                        for (int i = 1; i < segmentsSeparated[1].Count; i++)
                        {
                            string ord = HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[1][i].index + 1);
                            if (segmentsSeparated[1].Count - 1 - i > 0)
                            {
                                easternPlace = easternPlace + "،" + ' ' + ord;
                            }
                            else
                            {
                                easternPlace = easternPlace + ' ' + "و" + ' ' + ord;
                            }
                                
                        }
                        str_eastern_segments = ' ' + easternPlace + ' ' + "آن شرقی هستند" + ' ';
                    }
                }
                if (segmentsSeparated[2].Count >= 1)
                {
                    if (segmentsSeparated[2].Count == 1)
                    {
                        string southernPlace = HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[2][0].index + 1);
                        str_southern_segments = ' ' + "قسمت" + ' ' + southernPlace + ' ' + "آن جنوبی است" + ' ';
                    }
                    else
                    {
                        string southernPlace = ' ' + "قسمتهای" + ' ' + HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[2][0].index + 1);
                        for (int i = 1; i < segmentsSeparated[2].Count; i++)
                        {
                            string ord = HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[2][i].index + 1);
                            if (segmentsSeparated[2].Count - 1 - i > 0)
                            {
                                southernPlace = southernPlace + "،" + ' ' + ord;
                            }
                            else
                            {
                                southernPlace = southernPlace + ' ' + "و" + ' ' + ord;
                            }
                                
                        }
                        str_southern_segments = ' ' + southernPlace + ' ' + "آن جنوبی هستند" + ' ';
                    }
                }
                if (segmentsSeparated[3].Count >= 1)
                {
                    if (segmentsSeparated[3].Count == 1)
                    {
                        string westernPlace = HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[3][0].index + 1);
                        str_western_segments = ' ' + "قسمت" + ' ' + westernPlace + ' ' + "آن غربی است" + ' ';
                    }
                    else
                    {
                        string westernPlace = ' ' + "قسمتهای" + ' ' + HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[3][0].index + 1);
                        for (int i = 1; i < segmentsSeparated[3].Count; i++)
                        {
                            string ord = HsOrdinal.ProduceOrdinalFarsi(segmentsSeparated[3][i].index + 1);
                            if (segmentsSeparated[3].Count - 1 - i > 0)
                            {
                                westernPlace = westernPlace + "،" + ' ' + ord;
                            }
                            else
                            {
                                westernPlace = westernPlace + ' ' + "و" + ' ' + ord;
                            }
                                
                        }
                        str_western_segments = ' ' + westernPlace + ' ' + "آن غربی هستند" + ' ';
                    }
                }

                str_final_result = str_final_result + str_northern_segments + str_eastern_segments + str_southern_segments + str_western_segments ;


           return str_final_result;
        }

        /// <summary>
        /// Returns true only when the folder C:\HSPrograms and the file HsPolygonSegmentsDetail.txt
        /// inside it both exist, and the file's first line equals one of the four fixed strings
        /// below exactly, case and whitespace included. A missing folder or file leaves key empty,
        /// which matches none of them, so the result is false. An empty file makes ReadLine return
        /// null, which also matches none.
        /// </summary>
        public static bool TemporaryCheckingValidSystem()
        {
            bool isOk = false;
            string allPath = @"C:\HSPrograms" + @"\" + @"HsPolygonSegmentsDetail" + ".txt";
            string key = "";
            if (Directory.Exists(@"C:\HSPrograms") && File.Exists(allPath))
            {
                // The file is opened read-only, and the reader is closed after one line; closing
                // it also closes the underlying stream.
                FileStream fileStream = new FileStream(allPath, FileMode.Open, System.IO.FileAccess.Read);
                StreamReader reader = new StreamReader(fileStream);
                key = reader.ReadLine();
                reader.Close();

            }

            string key1 = "HS0032964ADF6A46C1741745B8ADE7E45F2CE50F8ACACBA6DB0EB14AD4B6";
            string key2 = "HS003297FAFF6B66CB75673DB9CDFAE40F30E46F81D4C3A64B05B1CADDB7";
            string key3 = "HS0032960ADF6A16C3741748B89DE6E4DF29E4EF90C9CAA6DB20B22AD4B6";
            string key4 = "HS003295FAE16A56C1741744B88DE9E4DF2FE49F89CACDA6DB0EB23AD4B6";
            if (key == key1 || key == key2 || key == key3 || key == key4) 
                isOk = true;
            return isOk;
        }

    }
}
