// Stand-in for a Jira server, for the outlook2jira add-in's tests and manual tries. It is not Jira itself.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Jira
{
    /// <summary>
    /// Reads the files out of a multipart/form-data body. Works on bytes, so binary files stay intact.
    /// </summary>
    public static class Multipart
    {
        /// <summary>
        /// The boundary from a Content-Type header, quoted or not; null if there is none.
        /// </summary>
        public static string Boundary(string contentType)
        {
            var match = Regex.Match(contentType ?? "", "boundary=(\"([^\"]*)\"|[^;\\s]+)", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                return null;
            }
            return match.Groups[2].Success ? match.Groups[2].Value : match.Groups[1].Value;
        }

        /// <summary>
        /// The parts named partName that carry a filename, as (file name, content) pairs.
        /// </summary>
        public static List<KeyValuePair<string, byte[]>> Files(byte[] body, string boundary, string partName)
        {
            var files = new List<KeyValuePair<string, byte[]>>();
            var delimiter = Encoding.ASCII.GetBytes("--" + boundary);
            var headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            int start = IndexOf(body, delimiter, 0);
            while (start >= 0)
            {
                int partStart = start + delimiter.Length;
                int next = IndexOf(body, delimiter, partStart);
                if (next < 0)
                {
                    break; // the closing delimiter "--boundary--" has no part after it
                }
                int headersEnd = IndexOf(body, headerEnd, partStart);
                if (headersEnd >= 0 && headersEnd < next)
                {
                    string headers = Encoding.UTF8.GetString(body, partStart, headersEnd - partStart);
                    int contentStart = headersEnd + headerEnd.Length;
                    int contentEnd = next - 2; // the CRLF before the next delimiter belongs to it
                    var name = Regex.Match(headers, "[;\\s]name=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                    var fileName = Regex.Match(headers, "filename=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                    if (name.Success && name.Groups[1].Value == partName && fileName.Success && contentEnd >= contentStart)
                    {
                        var content = new byte[contentEnd - contentStart];
                        Array.Copy(body, contentStart, content, 0, content.Length);
                        files.Add(new KeyValuePair<string, byte[]>(fileName.Groups[1].Value, content));
                    }
                }
                start = next;
            }
            return files;
        }

        private static int IndexOf(byte[] haystack, byte[] needle, int from)
        {
            for (int i = from; i <= haystack.Length - needle.Length; i++)
            {
                int j = 0;
                while (j < needle.Length && haystack[i + j] == needle[j])
                {
                    j++;
                }
                if (j == needle.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
