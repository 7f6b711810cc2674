/*
 * Describes a cell value for Excel output, either display text alone or display text with an
 * author and a comment. Every part is validated at construction, so an instance with HasComment
 * true always carries a non-empty author and comment.
 */
using System;

namespace Cyravex.IO.Excel.ValueObjects
{
    /// <summary>
    /// Represent a comment in an Excel file.
    /// </summary>
    public class CommentCell
    {
        internal CommentCell(string displayText)
        {
            // Empty text is rejected like null, both with ArgumentNullException; derived types use
            // this internal constructor for cells without a comment.
            if (string.IsNullOrEmpty(displayText))
            {
                throw new ArgumentNullException("displayText");
            }

            DisplayText = displayText;
            HasComment = false;
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        /// <param name="displayText">Value to be displayed in Excel</param>
        /// <param name="author">Comment author</param>
        /// <param name="comment">Comment content</param>
        public CommentCell(string displayText, string author, string comment) : this(displayText)
        {
            // A null or empty author or comment throws, so a half-filled comment is never stored.
            if (string.IsNullOrEmpty(author))
            {
                throw new ArgumentNullException("author");
            }

            if (string.IsNullOrEmpty(comment))
            {
                throw new ArgumentNullException("comment");
            }

            Author = author;
            Comment = comment;
            HasComment = true;
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        /// <param name="displayText">Value to be displayed in Excel</param>
        /// <param name="author">Comment author</param>
        /// <param name="comment">Comment content</param>
        public CommentCell(object displayText, string author, string comment) : this(displayText != null ? displayText.ToString() : null, author, comment)
        {
        }

        /// <summary>
        /// Comment author
        /// </summary>
        public string Author { get; private set; }

        /// <summary>
        /// Comment content
        /// </summary>
        public string Comment { get; private set; }

        /// <summary>
        /// Value to be displayed in Excel
        /// </summary>
        public string DisplayText { get; }

        /// <summary>
        /// True if a comment is available; false otherwise.
        /// </summary>
        public bool HasComment { get; }

        public int CommentHeight { get; }

        public int CommentWidth { get; }
    }
}
