// StringStreamExtensions: a text as a readable stream, for an export that hands its content on as a stream (missing
// from the first commit; the order export uses it).
using System.IO;
using System.Text;

namespace Cyravex
{
    public static class StringStreamExtensions
    {
        /// <summary>The text in UTF-8, in a stream positioned at its start.</summary>
        public static Stream ToStream(this string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text ?? string.Empty), false);
        }
    }
}
