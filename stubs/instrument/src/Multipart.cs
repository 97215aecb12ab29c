// Stand-in for the instrument's upload handling, written for this project: reads the one file of
// a multipart/form-data request body.
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace InstrumentStandIn
{
    public static class Multipart
    {
        /// <summary>
        /// Finds the first part with a file name. Part header lines may end in CRLF or LF alone;
        /// the file's bytes run from the blank line after the headers to the CRLF before the next
        /// boundary.
        /// </summary>
        public static bool TryReadFile(string contentType, byte[] body, out string fileName, out byte[] content)
        {
            fileName = null;
            content = null;
            var boundaryMatch = Regex.Match(contentType ?? string.Empty, "boundary=\"?([^\";]+)\"?");
            if (!boundaryMatch.Success)
            {
                return false;
            }

            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundaryMatch.Groups[1].Value);
            int partStart = IndexOf(body, delimiter, 0);
            while (partStart >= 0)
            {
                int headerStart = partStart + delimiter.Length;
                int next = IndexOf(body, delimiter, headerStart);
                if (next < 0)
                {
                    return false;
                }

                int headerEnd = IndexOf(body, new byte[] { (byte)'\n', (byte)'\r', (byte)'\n' }, headerStart);
                int dataStart = headerEnd + 3;
                int lfOnly = IndexOf(body, new byte[] { (byte)'\n', (byte)'\n' }, headerStart);
                if (lfOnly >= 0 && (headerEnd < 0 || lfOnly < headerEnd))
                {
                    headerEnd = lfOnly;
                    dataStart = lfOnly + 2;
                }

                if (headerEnd >= 0 && headerEnd < next)
                {
                    string headers = Encoding.UTF8.GetString(body, headerStart, headerEnd - headerStart);
                    var nameMatch = Regex.Match(headers, "filename=\"([^\"]*)\"");
                    if (nameMatch.Success)
                    {
                        int dataEnd = next;
                        if (dataEnd >= 2 && body[dataEnd - 2] == '\r' && body[dataEnd - 1] == '\n')
                        {
                            dataEnd -= 2;
                        }
                        else if (dataEnd >= 1 && body[dataEnd - 1] == '\n')
                        {
                            dataEnd -= 1;
                        }

                        fileName = nameMatch.Groups[1].Value;
                        content = body.Skip(dataStart).Take(Math.Max(0, dataEnd - dataStart)).ToArray();
                        return true;
                    }
                }

                partStart = next;
            }

            return false;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int start)
        {
            for (int i = Math.Max(0, start); i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }

                if (j == pattern.Length)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
