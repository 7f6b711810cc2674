using System;

namespace Cyravex.IO.Excel.ValueObjects
{
	/// <summary>
	/// Represents a <see cref="CommentColumn">comment column</see> with a hyperlink cell.
	/// </summary>
	/// <seealso cref="CommentColumn" />
	public class HyperlinkColumn : CommentColumn
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HyperlinkColumn"/> class.
		/// </summary>
		/// <param name="path">A hyperlink or path to a file.</param>
		/// <param name="displayText">The text which gets shown in the cell.</param>
		/// <param name="dataType">The <see cref="Type">type</see> of the values which should be contained by the column. 
		/// <c>null</c> to auto-detect from data. Default is <c>null</c>.</param>
		/// <exception cref="System.ArgumentNullException">
		/// path
		/// or
		/// displayText
		/// </exception>
		public HyperlinkColumn(string path, string displayText, Type dataType = null)
			: base(displayText, dataType)
		{
			// The base constructor has already run with displayText by the time these checks
			// execute, so the checks only decide whether construction completes. Empty strings are
			// rejected the same as null, both as ArgumentNullException.
			if (String.IsNullOrEmpty(path))
				throw new ArgumentNullException("path");

			if (String.IsNullOrEmpty(displayText))
				throw new ArgumentNullException("displayText");

			Path = path;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HyperlinkColumn"/> class.
		/// </summary>
		/// <param name="path">A hyperlink or path to a file.</param>
		/// <param name="displayText">The text which gets shown in the cell.</param>
		/// <param name="author">The author of the comment.</param>
		/// <param name="comment">The comment message.</param>
		/// <param name="dataType">The <see cref="Type">type</see> of the values which should be contained by the column. 
		/// <c>null</c> to auto-detect from data. Default is <c>null</c>.</param>
		/// <exception cref="System.ArgumentNullException">
		/// path
		/// or
		/// displayText
		/// </exception>
		public HyperlinkColumn(string path, string displayText, string author, string comment, Type dataType = null)
			: base(displayText, author, comment, dataType)
		{
			// Unlike the other constructor, displayText is not checked here, so an empty display
			// text is accepted when a comment is given.
			if (String.IsNullOrEmpty(path))
				throw new ArgumentNullException("path");

			Path = path;
		}

		/// <summary>
		/// Gets the path of the file.
		/// </summary>
		public string Path
		{
			// Path is set only in the constructors and is never null or empty after construction.
			get; private set;
		}
	}
}
