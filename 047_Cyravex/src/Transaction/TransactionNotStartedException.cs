namespace Cyravex.Transaction {
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// This exception is thrown, when a non existing transaction
	/// is called. For example ending or discarding
	/// a not yet started transaction.
	/// </summary>
	[Serializable]
	public class TransactionNotStartedException : Exception {

		/// <summary>
		/// Initializes a new instance of the TransactionNotStartedException class.
		/// </summary>
		public TransactionNotStartedException() : base() {
		}

		/// <summary>
		/// Initializes a new instance of the TransactionNotStartedException
		/// class with a specified error message.
		/// </summary>
		/// <param name="message">
		/// The message that describes the error.
		/// </param>
		public TransactionNotStartedException(string message) : base(message) {
		}

		/// <summary>
		/// Initializes a new instance of the TransactionNotStartedException class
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
		public TransactionNotStartedException(string message, Exception inner) : base(message, inner) {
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
		protected TransactionNotStartedException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}
}
