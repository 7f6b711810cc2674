/*
 * A DataColumn that also carries an optional header note: the display text becomes the column
 * name, and the author and the comment are validated together. The data type defaults to string
 * when none is given.
 */
using System;
using System.Data;

namespace Cyravex.IO.Excel.ValueObjects
{
    /// <summary>
    /// Represent a comment included datacolumn.
    /// </summary>
    public class CommentColumn : DataColumn
    {
        /// <summary>
        /// The base DataColumn is built before the body runs; the check then rejects a null or
        /// empty name.
        /// </summary>
        internal CommentColumn(string displayText, Type dataType = null) : base(displayText, dataType ?? typeof(string))
        {
            if (string.IsNullOrEmpty(displayText))
            {
                throw new ArgumentNullException("displayText");
            }

            DisplayText = displayText;
            HasComment = false;
        }

        public CommentColumn(string displayText, string author, string comment, Type dataType = null) : this(displayText, dataType)
        {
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
        /// A non-null object is turned into its ToString text, while null passes through and fails
        /// the name check.
        /// </summary>
        public CommentColumn(object displayText, string author, string comment, Type dataType = null) : this(displayText != null ? displayText.ToString() : null, author, comment, dataType)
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
    }
}
