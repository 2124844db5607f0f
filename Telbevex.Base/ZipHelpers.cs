/*
 * Decompresses zip archives held in memory with SharpZipLib, reading only the first entry.
 * UnzipToFile writes that entry to a file, and Unzip returns it as bytes. Data is copied through a
 * 4096-byte buffer.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Telbevex.Base
{
    public static class ZipHelpers
    {
        public static void UnzipToFile(byte[] zipped, string fullFileName)
        {
            byte[] buffer = new byte[4096];
            var zipStream = new ZipInputStream(new MemoryStream(zipped));
            zipStream.GetNextEntry();
            using (FileStream output = File.Create(fullFileName))
            {
                // File.Create makes the target file or overwrites an existing one.
                StreamUtils.Copy(zipStream, output, buffer);
            }
        }

        public static byte[] Unzip(byte[] zipped)
        {
            var input = new MemoryStream(zipped);
            var output = new MemoryStream();
            byte[] buffer = new byte[4096];
            byte[] result;
            int count = 0;

            var zipStream = new ZipInputStream(input);
            zipStream.GetNextEntry();
            // Reads until Read returns 0 at the end of the entry. A read or write failure is
            // rethrown as a plain Exception whose message carries the original message.
            while (true)
            {
                try
                {
                    count = zipStream.Read(buffer, 0, buffer.Length);
                }
                catch (Exception ex)
                {
                    throw new Exception("Error decompressing stream. " + ex.Message);
                }

                if (count <= 0)
                    break;

                try
                {
                    output.Write(buffer, 0, count);
                }
                catch (Exception ex)
                {
                    throw new Exception("Error decompressing stream. " + ex.Message);
                }
            }

            zipStream.Close();
            zipStream.Dispose();
            input.Close();
            input.Dispose();

            // The bytes are taken with ToArray before the output stream is closed.
            result = output.ToArray();
            output.Close();
            output.Dispose();
            return result;
        }
    }
}
