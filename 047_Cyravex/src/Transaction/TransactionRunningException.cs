namespace Cyravex.Transaction {
	using System;

	/// <summary>
	/// This exception is thrown, when trying to close the
	/// undo/redo system while some transactions
	/// are still running.
	/// </summary>
	[Serializable]
	public class TransactionRunningException : Exception {

		/// <summary>
		/// Initializes a new instance of the TransactionRunningExceptionClass.
		/// </summary>
		public TransactionRunningException() : base() {
		}

		/// <summary>
		/// Initializes a new instance of the TransactionRunningExceptionClass
		/// with a specified error message.
		/// </summary>
		/// <param name="message">
		/// The message that describes the error.
		/// </param>
		public TransactionRunningException(string message) : base(message) {
		}

		/// <summary>
		/// Initializes a new instance of the TransactionRunningExceptionClass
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
		public TransactionRunningException(string message, Exception inner) : base(message, inner) {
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
		protected TransactionRunningException(
			 System.Runtime.Serialization.SerializationInfo info,
			 System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
		}
	}
}
