/*
 * Static utilities: week-of-year and week-of-month extensions on DateTime built on one shared
 * GregorianCalendar, a holder for connection settings, and Helpers with numeric and date
 * conversion from loosely typed objects, string, list and byte-array splitting, SQL literal
 * escaping, file-name cleaning and readable byte sizes. The methods are independent except that
 * DateFromObject uses DoubleFromObject for short strings.
 */
using IO = System.IO;
using Net = System.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Compression;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Collections;
using System.Web;
using System.IO.Pipes;

namespace Telbevex.Base
{
    public static class DateTimeExtensions
    {

        static private System.Globalization.GregorianCalendar _gc = new System.Globalization.GregorianCalendar();

        /// <summary>
        /// Subtracts the week-of-year of the month's first day, so day 1 is always week 1; for a
        /// month starting on a Wednesday, days 1 to 4 are week 1 and Sunday the 5th starts week 2.
        /// </summary>
        public static int GetWeekOfMonth(this DateTime time)
        {
            DateTime first = new DateTime(time.Year, time.Month, 1);
            return time.GetWeekOfYear() - first.GetWeekOfYear() + 1;
        }

        public static int GetWeekOfYear(this DateTime time)
        {
            // With the FirstDay rule and Sunday start, week 1 is the week containing 1 January
            // even if it holds one day, and each Sunday starts a new week.
            return _gc.GetWeekOfYear(time, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
        }

        public static DayOfWeek GetDayOfWeek(this DateTime time)
        {
            return _gc.GetDayOfWeek(time);
        }
    }

    public class GenericParams
    {
        public string DatabaseName { get; set; } = "";
        public string Password { get; set; } = "";
        public string ServerName { get; set; } = "";
        public string UserName { get; set; } = "";
    }

    public static class Helpers
    {
        static readonly Regex _regex = new Regex("[^0-9.-]+"); //regex that matches disallowed text
        /// <summary>
        /// True when the text holds only digits, dots and minus signs, so malformed text such as
        /// "1-2.." and the empty string also pass.
        /// </summary>
        public static bool IsNumeric(string text)
        {
            return !_regex.IsMatch(text);
        }

        //returns DateTime? so we can handle dates that are null
        public static DateTime? DateFromObject(object o)
        {           
            // DateTime values pass through; doubles and short numeric strings count days from
            // 1/1/2001, so 10 or "10" give 11 January 2001; longs in tick range and strings of
            // eight or more characters are read as ticks and converted to local time.
            if (o != null && o is DateTime)
                return ((DateTime)o);

            if (o == null)
                return (null);

            try
            {

                double dbl;
                if (o is double)
                    dbl = (double)o;
                else if (o is long)
                {
                    long lng = (long)o;
                    // A long of 0 means no date; a long outside the tick range, such as -5, falls
                    // through to be read as a day count, giving five days before 1/1/2001.
                    if (lng == 0) return (null);
                    if (lng > (System.DateTime.MinValue).Ticks && lng < (System.DateTime.MaxValue).Ticks)
                        return (new DateTime(lng).ToLocalTime());
                    else
                        dbl = lng;
                }
                else if (o is string && (string)o != "" && (string)o != "0")
                {
                    var s = (string)o;
                    // Long strings must parse as whole tick counts or the result is null; shorter
                    // ones go through DoubleFromObject, so a non-numeric short string yields 0
                    // days, which is 1/1/2001 itself.
                    if (s.Length > 7)
                    {
                        Int64 lng = 0;
                        if (Int64.TryParse ( s, out lng))
                        {
                            if (lng > (System.DateTime.MinValue).Ticks && lng < (System.DateTime.MaxValue).Ticks)
                                return(new DateTime(lng).ToLocalTime());
                            else return (null);
                        }
                        return (null);
                    }
                    dbl = DoubleFromObject(o);                                       
                    return (DateTime.Parse("1/1/2001").AddDays(dbl));
                }
                else return (null);
                return (DateTime.Parse("1/1/2001").AddDays(dbl));
            }
            catch (Exception e)
            {
                // Any failure, such as AddDays overflowing for a huge day count, is rethrown with
                // the value and its type in the message.
                throw(new Exception($"Error processing date value {o.ToString()} of type {o.GetType().FullName}. {e.ToString()}")); 
            }
            return (null);
        }
        

        //returns 0. if the object is bad - this allows averaging etc even if there are nulls etc
        public static double DoubleFromObject(object o)
        {
            if (o == null) return (0);
            double d = 0.0;
            if (o is Double) return ((Double)o);
            if (o is int) return (Convert.ToDouble((int)o));
            if (o is long) return (Convert.ToDouble((long)o));
            if (o is float) return (Convert.ToDouble((float)o));
            if (o is decimal) return (Convert.ToDouble((decimal)o));
            if (o is string)
            {
                if (Double.TryParse((string)o, out d)) return (d);
                return (0);
            }
            return (0);
        }

        public static List<int> GetIntListFromString (string s)
        {
            if (s == null || s == "")
            {
                return (null);
            }
            // Splits on commas only; int.Parse throws on an empty or non-numeric piece, so "1,,2"
            // fails while "1, 2" parses because surrounding spaces are allowed.
            return (s.Split(',').Select(x => int.Parse(x)).ToList());
        }

        public static string GetBytesReadable(long i)
        {
            // Get absolute value
            long absolute_i = (i < 0 ? -i : i);
            // Determine the suffix and readable value
            string suffix;
            double readable;
            // Each branch shifts by ten bits fewer than the unit's power of two, then divides by
            // 1024 to keep one fractional step: 3,145,728 becomes 3072 after the shift and 3 after
            // the division, giving "3 MB", and 1,536 gives "1.5 KB".
            if (absolute_i >= 0x1000000000000000) // Exabyte
            {
                suffix = "EB";
                readable = (i >> 50);
            }
            else if (absolute_i >= 0x4000000000000) // Petabyte
            {
                suffix = "PB";
                readable = (i >> 40);
            }
            else if (absolute_i >= 0x10000000000) // Terabyte
            {
                suffix = "TB";
                readable = (i >> 30);
            }
            else if (absolute_i >= 0x40000000) // Gigabyte
            {
                suffix = "GB";
                readable = (i >> 20);
            }
            else if (absolute_i >= 0x100000) // Megabyte
            {
                suffix = "MB";
                readable = (i >> 10);
            }
            else if (absolute_i >= 0x400) // Kilobyte
            {
                suffix = "KB";
                readable = i;
            }
            else
            {
                return i.ToString("0 B"); // Byte
            }
            // Divide by 1024 to get fractional value
            readable = (readable / 1024);
            // Return formatted number with suffix
            return readable.ToString("0.# ") + suffix;
        }



        public static string GetValidFileName(string f)
        {
            if (f == null)
                return ("Default");
            // Removes each character the platform forbids in file names, then trims; the result
            // can be empty and is returned as is.
            foreach (char invalidChar in IO.Path.GetInvalidFileNameChars())
                f = f.Replace(invalidChar.ToString(), string.Empty);
            return f.Trim();
        }


        public static string RemoveFromEnd(string s, string suffix)
        {
            if (s.EndsWith(suffix))
            {
                return s.Substring(0, s.Length - suffix.Length);
            }
            return s;
        }

        //Standard code that we use to ensure correct SQL outputs.  NOTE this does NOT put the commas round the string because that's not
        // always correct.   EG
        // select id,title from Activity where Title like '%peter' -- JOE
        // insert into ActivityInstance ( NAME ) VALUES ( ' jim' )
        //Ensure that we don't permit a string with '--' since this can lead to SQL injection
        public static string ReturnSQLString(string str, bool migrateDoubleDash = true)
        {
            // Quotes are doubled before dashes are handled so the quotes added by the replacement
            // stay single; "a--b" becomes a' + Replicate('-',2) + 'b, which rebuilds the dashes
            // only when the caller wraps the result in quotes.
            if (str == null || str.Length == 0)
            {
                return ("");
            }
            if (migrateDoubleDash == true)
            {
                str = str.Replace("'", "''");
                if (str.Contains("--"))
                {
                    str = str.Replace("--", "' + Replicate('-',2) + '");
                }
                return (str);
            }
            // With migrateDoubleDash false each "--" is deleted instead, so "a---b" becomes "a-b".
            str = str.Replace("'", "''");
            str = str.Replace("--", "");
            return (str);

        }

        

        public static IEnumerable<byte[]> Split(this byte[] value, int bufferLength)
        {
            // Rounds the chunk count up, so 10 bytes with bufferLength 4 yield chunks of 4, 4 and
            // 2; a bufferLength of 0 throws DivideByZeroException once enumeration starts.
            int countOfArray = value.Length / bufferLength;
            if (value.Length % bufferLength > 0)
                countOfArray++;
            for (int i = 0; i < countOfArray; i++)
            {
                yield return value.Skip(i * bufferLength).Take(bufferLength).ToArray();
            }
        }

        public static IEnumerable<List<T>> SplitList<T>(List<T> locations, int nSize = 30)
        {
            for (int i = 0; i < locations.Count; i += nSize)
            {
                // The last batch holds the remainder: 65 items in batches of 30 give 30, 30 and 5.
                yield return locations.GetRange(i, Math.Min(nSize, locations.Count - i));
            }
        }

        public static string[] SplitStringWithString(string input, string delim)
        {
            return (input.Split(new string[] { delim }, StringSplitOptions.None));
        }

        public static void AppendBytes(ref byte[] dst, byte[] src)
        {
            int iStart = dst.Length;
            // dst is passed by ref because Array.Resize replaces it with a larger array, and the
            // caller's variable must then point at the new one.
            Array.Resize(ref dst, dst.Length + src.Length);
            for (int i = 0; i < src.Length; i++)
            {
                dst[iStart] = src[i];
                iStart++;
            }
        }

        //Could have used a .Cast to do this but we need to strip the nulls
        public static List<int> ConvertNullableIntListToIntList (IEnumerable<int?> a)
        {
            if (a == null) return (null);
            return (a.Where(x => x.HasValue).Cast<int>().ToList());            
        }

        /// <summary>
        /// Produces "1,2,3,4;5,6,7,8" for two tuples; null gives null and an empty list gives an
        /// empty string.
        /// </summary>
        public static string ListTupleInt4ToString (List <Base.CompositeObjects.Tuples.Tuple4_IntIntIntInt> val)
        {
            if (val == null)
                return (null);
            if (val.Count == 0)
                return ("");

            List<string> s = new List<string>();

            foreach (Base.CompositeObjects.Tuples.Tuple4_IntIntIntInt tup in val)
            {
                s.Add(   $"{tup.Item1},{tup.Item2},{tup.Item3},{tup.Item4}"   );
            }
            return (String.Join(";",s));

        }

        public static int GetRandomNumber()
        {
            System.Random r = new System.Random();
            // Random.Next excludes the upper bound, so results range from 100000 to 9999998.
            int i = r.Next(100000, 9999999);
            return (i);

        }
    }

}
