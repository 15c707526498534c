/*
 * Returns the path segment that follows the first case-insensitive occurrence of find plus a
 * directory separator, or an empty string when there is no such occurrence.
 */
using System;
using System.IO;

namespace WeChatMultiFusion.Helper
{
    public class GetWxidHelper
    {
        public static string GetWxid(string path, string find)
        {
            var search = find;
            var searchWithSep = search + Path.DirectorySeparatorChar;
            var idx = path.IndexOf(searchWithSep, StringComparison.OrdinalIgnoreCase);
            if (idx >= 0)
            {
                var searchIndex = idx + searchWithSep.Length;
                // With the backslash separator, path C:\A\B\C and find "A" match at index 3,
                // leaving "B\C", so "B" is returned.
                var rest = path.Substring(searchIndex);
                var parts = rest.Split(Path.DirectorySeparatorChar);
                if (parts.Length > 0)
                {
                    return parts[0];
                }
            }
            return string.Empty;
        }
    }
}
