namespace Cyravex.Business.SelectionTool.Services.Editions
{
	using System;

	/// <summary>
	/// Represents errors that occur during edition execution.
	/// </summary>
	[Serializable]
	public class EditionException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EditionException" /> class.
		/// </summary>
		public EditionException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EditionException" /> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public EditionException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EditionException" /> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="inner">The exception that is the cause of the current exception, or a null reference (Nothing
		/// in Visual Basic) if no inner exception is specified.</param>
		public EditionException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
