namespace Cyravex.Undo
{
	using System;

	/// <summary>
	/// Holds information about an exception when using the undo/redo system.
	/// </summary>
	[Serializable]
	public class UndoRedoManagerException : Exception {

		/// <summary>
		/// Initialises a new instance of the UndoRedoManagerException class.
		/// </summary>
		public UndoRedoManagerException() : base() {
		}

		/// <summary>
		/// Initialises a new instance of the UndoRedoManagerException
		/// class with a specified error message.
		/// </summary>
		/// <param name="message">
		/// The message that describes the error.
		/// </param>
		public UndoRedoManagerException(string message) : base(message) {
		}

		/// <summary>
		/// Initialises a new instance of the UndoRedoManagerException class
		/// with a specified error message and a reference to the inner exception
		/// that is the cause of this exception.
		/// </summary>
		/// <param name="message">
		/// The message that describes the error.
		/// </param>
		/// <param name="inner">
		/// The exception that is the cause of the
		/// current exception.
		/// </param>
		public UndoRedoManagerException(string message, Exception inner) : base(message, inner) {
		}

		/// <summary>
		/// Called on serialization of the exception.
		/// </summary>
		/// <param name="info">
		/// Object, holding all the relevant exception information.
		/// </param>
		/// <param name="context">
		/// Context information on the context of info.
		/// </param>
		protected UndoRedoManagerException(
			 System.Runtime.Serialization.SerializationInfo info,
			 System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
		}
	}
}
