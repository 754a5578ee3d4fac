/*
 * Writes five text fragments into a right-to-left HTML page, one paragraph each, and saves the
 * page as UTF-8 at the given path, replacing any existing file.
 */
using System;
using System.Text;
using System.IO;

namespace HsPolygonSegmentsDetail
{
    public static class HsWordFileCreator
    {
        /// <summary>
        /// text0 is written as given. text1 to text4 each follow a fixed Persian direction word, in
        /// north, east, south, west order. None of the strings is HTML-escaped, so any markup
        /// characters in them become part of the page.
        /// </summary>
        public static void CreateWordFile(string filePath, string text0, string text1, string text2, string text3, string text4)
        {
            StringBuilder html = new StringBuilder();
            html.AppendLine("<html>");
            // The declared charset matches the UTF-8 encoding passed to File.WriteAllText, which
            // keeps the Persian text readable.
            html.AppendLine("<head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /></head>");
            html.AppendLine("<body style='font-family:Tahoma; font-size:12pt; direction:rtl; text-align:right;'>");
            html.AppendLine($"<p>{text0}</p>");
            html.AppendLine($"<p>شمالا{text1}</p>");
            html.AppendLine($"<p>شرقا{text2}</p>");
            html.AppendLine($"<p>جنوبا{text3}</p>");
            html.AppendLine($"<p>غربا{text4}</p>");
            html.AppendLine("</body>");
            html.AppendLine("</html>");

            File.WriteAllText(filePath, html.ToString(), Encoding.UTF8);
        }
    }
}
