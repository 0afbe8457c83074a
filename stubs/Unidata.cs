// Stand-in for the maker's multi-value helper library, which is not available.
// Written from the way this project's code calls it.
using System;

namespace HIPAAUtilities
{
    /// <summary>The multi-value marks and the Pick FIELD() function.</summary>
    public static class Unidata
    {
        /// <summary>Sub-value mark, char 252.</summary>
        public const string SVM = "\u00FC";

        /// <summary>Text mark, char 251.</summary>
        public const string TM = "\u00FB";

        /// <summary>
        /// Like Pick FIELD(): the occurrence-th (1-based) part of source split on delimiter, or ""
        /// when there is no such part. An occurrence below 1 is read as 1.
        /// </summary>
        public static string Field(string source, string delimiter, int occurrence)
        {
            if (string.IsNullOrEmpty(source))
            {
                return "";
            }
            if (occurrence < 1)
            {
                occurrence = 1;
            }
            if (string.IsNullOrEmpty(delimiter))
            {
                return occurrence == 1 ? source : "";
            }

            string[] parts = source.Split(new[] { delimiter }, StringSplitOptions.None);
            return occurrence <= parts.Length ? parts[occurrence - 1] : "";
        }
    }
}
