/*
 * String helpers for substring by end index, prefix tests at an offset and a regex split that
 * drops trailing empty parts, plus conversions between strings and sbyte arrays. Byte conversions
 * pass the sbyte[] as byte[] through an Array cast. They use UTF-8 unless an Encoding or an
 * encoding name is given, and the overloads delegate to a few core methods that do the actual
 * encoding or decoding.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace ConversionHelpers
{
    internal static class StringHelper
    {
        /// <summary>
        /// end is an exclusive index, so the length is end minus start; for example ("abcdef", 1,
        /// 4) gives "bcd".
        /// </summary>
        public static string SubstringSpecial(this string self, int start, int end)
        {
            return self.Substring(start, end - start);
        }

        public static bool StartsWith(this string self, string prefix, int toffset)
        {
            // Ordinal search from toffset; it is true only when the first match found begins
            // exactly at toffset, so a match further on gives false.
            return self.IndexOf(prefix, toffset, StringComparison.Ordinal) == toffset;
        }

        public static string[] Split(this string self, string regexDelimiter, bool trimTrailingEmptyStrings)
        {
            string[] splitArray = Regex.Split(self, regexDelimiter);
            // Trailing empty parts are trimmed only when asked and only when the split produced
            // more than one part.
            if (trimTrailingEmptyStrings && splitArray.Length > 1)
            {
                // Walks back to the last non-empty part; "a,b,," split on "," gives a, b, empty,
                // empty and shrinks to a, b, while an array of only empty parts is left as is.
                for (int i = splitArray.Length; i > 0; i--)
                {
                    if (splitArray[i - 1].Length > 0)
                    {
                        // The last part is already non-empty, so nothing needs trimming.
                        if (i >= splitArray.Length)
                        {
                            break;
                        }
                        Array.Resize(ref splitArray, i);
                        break;
                    }
                }
            }
            return splitArray;
        }

        public static string NewString(sbyte[] bytes)
        {
            return NewString(bytes, 0, bytes.Length);
        }

        public static string NewString(sbyte[] bytes, int index, int count)
        {
            // The cast through Array lets the sbyte[] be handed to the decoder as byte[] without
            // building a second array.
            return Encoding.UTF8.GetString((byte[])(Array)bytes, index, count);
        }

        public static string NewString(sbyte[] bytes, string encoding)
        {
            return NewString(bytes, 0, bytes.Length, encoding);
        }

        public static string NewString(sbyte[] bytes, int index, int count, string encoding)
        {
            return NewString(bytes, index, count, Encoding.GetEncoding(encoding));
        }

        public static string NewString(sbyte[] bytes, Encoding encoding)
        {
            return NewString(bytes, 0, bytes.Length, encoding);
        }

        public static string NewString(sbyte[] bytes, int index, int count, Encoding encoding)
        {
            return encoding.GetString((byte[])(Array)bytes, index, count);
        }

        public static sbyte[] GetBytes(this string self)
        {
            return GetSBytesForEncoding(Encoding.UTF8, self);
        }

        public static sbyte[] GetBytes(this string self, Encoding encoding)
        {
            return GetSBytesForEncoding(encoding, self);
        }

        public static sbyte[] GetBytes(this string self, string encoding)
        {
            return GetSBytesForEncoding(Encoding.GetEncoding(encoding), self);
        }

        private static sbyte[] GetSBytesForEncoding(Encoding encoding, string s)
        {
            // Sizes the result exactly with GetByteCount so the encoder fills the whole array with
            // no slack.
            sbyte[] sbytes = new sbyte[encoding.GetByteCount(s)];
            encoding.GetBytes(s, 0, s.Length, (byte[])(Array)sbytes, 0);
            return sbytes;
        }
    }
}
