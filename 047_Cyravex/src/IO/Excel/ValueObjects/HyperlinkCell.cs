/*
 * A comment cell that also holds a link target path, required non-empty in both constructors; the
 * four-argument form adds an author note through the base.
 */
using System;

namespace Cyravex.IO.Excel.ValueObjects
{
    public class HyperlinkCell : CommentCell
    {
        /// <summary>
        /// The base constructor already rejects empty display text before this body runs.
        /// </summary>
        public HyperlinkCell(string path, string displayText) : base(displayText)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            if (string.IsNullOrEmpty(displayText))
            {
                throw new ArgumentNullException("displayText");
            }

            Path = path;
        }
        public HyperlinkCell(string path, string displayText, string author, string comment) : base(displayText, author, comment)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            Path = path;
        }

        public string Path { get; }
    }
}
