/*
 * Parses text replies that describe files into FileElement objects. FileListParser turns a listing
 * of name={size,time} entries into a list, CurFilesParse pulls two names out of an "a=/log/...,
 * b=/log/..." reply, and GetFileElement builds one element whose size and time FileAttributeParse
 * fills from a "{size,time}" string. An element whose name equals the recA argument gets IsRecA
 * and Port 'a', and one equal to recB gets IsRecB and Port 'b'. Times are digits separated by the
 * letters Y, M, D, h, m and s.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO.Compression;
using BraleTra.ServiceTypes;
using System.Globalization;

namespace BraleTra.Core.Files
{
    class FileUtils
    {
       
        public static List<FileElement> FileListParser(string data, string recA, string recB)
        {
            List<FileElement> result = new List<FileElement>();
            // Input of seven characters or fewer yields an empty list; otherwise the first six
            // characters are dropped before matching.
            if(data.Length > 7)
            {
                data = data.Substring(6);

                // Since . excludes newlines, each match stays within one line, and the greedy
                // groups split it at its last "={" and the comma after it; "a.txt = {120,
                // 5Y3M2D1h0m9s}" gives name "a.txt", size 120 and time "5Y3M2D1h0m9s".
                Regex regex = new Regex(@"(.+)={(.+),(.+)}");
                Regex timeParseRegex = new Regex(@"(.+)Y(.+)M(.+)D(.+)h(.+)m(.+)s");
                Match match = regex.Match(data);
                while(match.Success)
                {
                    string name = match.Groups[1].Value.Trim();
                    int size = Int32.Parse(match.Groups[2].Value.Trim(), CultureInfo.InvariantCulture);
                    string timeString = match.Groups[3].Value.Trim();
                    Match timeMatch = timeParseRegex.Match(timeString);
                    // An entry whose time text fails the pattern is skipped, but a non-numeric
                    // size or an out-of-range date part throws from Int32.Parse or the DateTime
                    // constructor.
                    if(timeMatch.Success)
                    {
                        DateTime time = new DateTime(Int32.Parse(timeMatch.Groups[1].Value, CultureInfo.InvariantCulture), 
                            Int32.Parse(timeMatch.Groups[2].Value, CultureInfo.InvariantCulture), 
                            Int32.Parse(timeMatch.Groups[3].Value, CultureInfo.InvariantCulture), 
                            Int32.Parse(timeMatch.Groups[4].Value, CultureInfo.InvariantCulture), 
                            Int32.Parse(timeMatch.Groups[5].Value, CultureInfo.InvariantCulture), 
                            Int32.Parse(timeMatch.Groups[6].Value, CultureInfo.InvariantCulture));

                        FileElement newElement = new FileElement() { Name = name, Size = size, Modified = time, IsRecA = (name == recA), IsRecB = (name == recB) };
                        // A name equal to both recA and recB gets Port 'a'; a name equal to
                        // neither keeps the default Port.
                        if (newElement.IsRecA)
                        {
                            newElement.Port = 'a';
                        }
                        else if(newElement.IsRecB)
                        {
                            newElement.Port = 'b';
                        }
                        result.Add(newElement);
                    }
                    match = match.NextMatch();
                }

                
            }
            return result;
            

        }

        public static string[] CurFilesParse(string outValue)
        {
            if(String.IsNullOrEmpty(outValue))
            {
                throw new ArgumentException("outValue");
            }

            string[] result = new string[2] { String.Empty, String.Empty };

            // Text before the first '{' is discarded; without any '{', IndexOf returns -1 and
            // Substring throws.
            outValue = outValue.Substring(outValue.IndexOf('{'));
            outValue = outValue.Trim('{', '}', ' ');
            // Position matters: the a-name is read only from the first comma item and the b-name
            // only from the second. "x {a=/log/r1.bin, b=/log/r2.bin}" gives "r1.bin" and
            // "r2.bin", and a slot whose pattern fails stays empty.
            List<string> items = outValue.Split(',').ToList();
            if(items.Count > 0)
            {
                Regex recARegex = new Regex("a=/log/(.+)");
                Match recAMatch = recARegex.Match(items[0]);
                if(recAMatch.Success)
                {
                    result[0] = recAMatch.Groups[1].Value;
                }
            }

            if (items.Count > 1)
            {
                Regex recBRegex = new Regex("b=/log/(.+)");
                Match recBMatch = recBRegex.Match(items[1]);
                if (recBMatch.Success)
                {
                    result[1] = recBMatch.Groups[1].Value;
                }
            }
            return result;
        }



        public static FileElement GetFileElement(string fileName, string outValue, string recA, string recB)
        {
            // Flags and Port follow the same rules as in FileListParser, with recA taking
            // precedence.
            FileElement result = new FileElement() { Name = fileName, IsRecA = (fileName == recA), IsRecB = (fileName == recB) };
            if (result.IsRecA)
            {
                result.Port = 'a';
            }
            else if (result.IsRecB)
            {
                result.Port = 'b';
            }
            FileAttributeParse(outValue, result);
            
            return result;
        }

        public static void FileAttributeParse(string outValue, FileElement fileElement)
        {
            if(String.IsNullOrEmpty(outValue))
            {
                throw new ArgumentException("outValue");
            }

            if(fileElement == null)
            {
                throw new ArgumentException("fileElement");
            }
            
            outValue = outValue.Trim('{', '}', ' ');
            Regex regex = new Regex("(.+),(.+)Y(.+)M(.+)D(.+)h(.+)m(.+)s");
            Match match = regex.Match(outValue);

            // On no match the element is returned with Size and Modified untouched.
            if(!match.Success || match.Groups.Count < 8)
            {
                return;
            }

            // The greedy first group ends at the comma just before the time, so "{ 512,
            // 1Y2M3D4h5m6s }" gives size 512 and year " 1", which Int32.Parse accepts with its
            // surrounding space.
            int size = Int32.Parse(match.Groups[1].Value.Trim(',',' '), CultureInfo.InvariantCulture);
            fileElement.Size = size;
            // Stays the default DateTime if construction below fails.
            DateTime dateTime = new DateTime();
            
            int year = Int32.Parse(match.Groups[2].Value,CultureInfo.InvariantCulture);
            int month = Int32.Parse(match.Groups[3].Value,CultureInfo.InvariantCulture);
            // Out-of-range parts reset month and day to 1 and hour, minute and second to 0, but
            // the bounds admit 24 and 60 and day 31 in every month; day 31 with month 2 makes the
            // constructor throw, the error is logged, and Modified becomes the default DateTime.
            if(month > 12 || month < 1)
            {
                month = 1;
            }
            int day = Int32.Parse(match.Groups[4].Value,CultureInfo.InvariantCulture);
            if(day < 1 || day > 31)
            {
                day = 1;
            }

            int hour = Int32.Parse(match.Groups[5].Value, CultureInfo.InvariantCulture);
            if(hour < 0 || hour > 24)
            {
                hour = 0;
            }

            int minute = Int32.Parse(match.Groups[6].Value, CultureInfo.InvariantCulture);
            if(minute < 0 || minute > 60)
            {
                minute = 0;
            }

            int second = Int32.Parse(match.Groups[7].Value, CultureInfo.InvariantCulture);
            if(second < 0 || second > 60)
            {
                second = 0;
            }
            
            try
            {
                dateTime = new DateTime(year, month, day, hour, minute, second);
            }
            catch(Exception ex)
            {
                Log.Write(ex);
            }
            fileElement.Modified = dateTime;
        }
    }
}
