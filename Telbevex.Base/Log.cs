/*
 * Appends to or overwrites a text file, opening and closing a StreamWriter on every call; a Log
 * instance fixes the file name once and supplies its IncludeDateAndTime flag, which starts false,
 * while the static WriteUnsafe takes every setting as an argument.
 */
using System;
using System.IO;

namespace Telbevex.Base
{
    public class Log
    {
        public string Filename { get; }
        public bool IncludeDateAndTime { get; set; }

        public Log(string filename)
        {
            if (filename == null || filename.Length == 0)
            {
                throw (new ArgumentException("Filename must be supplied."));
            }
            Filename = filename;
        }

        public void Write(string message, bool append = true, bool appendAsLine = true)
        {
            WriteUnsafe(Filename, message, append, IncludeDateAndTime, appendAsLine);
        }

        public static void WriteUnsafe(string filename, string message, bool append = true, bool includeDataAndTime = true, bool appendAsLine = true)
        {
            if (filename == null || filename.Length == 0)
            {
                throw (new ArgumentException("Filename must be supplied."));
            }

            StreamWriter sw = null;
            string s = "";
            // Exceptions while opening or writing are swallowed, so a failed write returns
            // silently; the finally block still closes the writer.
            try
            {
                sw = new StreamWriter(filename, append);
                // The timestamp prefix is added only for a non-empty message, so an empty message
                // writes a blank line when appendAsLine is set.
                if (message != null && message.Length > 0)
                {
                    if (includeDataAndTime)
                        s = "/* " + DateTime.Now.ToString() + " */";
                    s += message;
                }

                if (appendAsLine)
                    sw.WriteLine(s);
                else
                    sw.Write(s);
            }
            catch (Exception) { }
            finally
            {
                if (sw != null) sw.Close();
            }



        }

    }
}
