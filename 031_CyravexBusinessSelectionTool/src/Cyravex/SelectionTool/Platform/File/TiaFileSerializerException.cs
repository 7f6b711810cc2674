using System;
using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.File
{
	/// <summary>
	/// Thrown if serialization or deserialization fails.
	/// </summary>
	[Serializable]
	public class TiaFileSerializerException : Exception
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="TiaFileSerializerException" /> class.
		/// </summary>
		public TiaFileSerializerException()
			: base()
		{}

		/// <summary>
		///   Initializes a new instance of the <see cref="TiaFileSerializerException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public TiaFileSerializerException(String message)
			: base(message)
		{}

		/// <summary>
		///   Initializes a new instance of the <see cref="TiaFileSerializerException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="inner">The inner.</param>
		public TiaFileSerializerException(String message, Exception inner)
			: base(message, inner)
		{}

		/// <summary>
		///   Initializes a new instance of the <see cref="TiaFileSerializerException" /> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized
		///   object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual
		///   information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info" />
		///   parameter is null.
		/// </exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">The class
		///   name is null or <see cref="P:System.Exception.HResult" /> is zero (0).
		/// </exception>
		protected TiaFileSerializerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
	}
}
