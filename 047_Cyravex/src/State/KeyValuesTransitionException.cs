/*
 * Serializable exception deriving directly from Exception, carrying only a message and an optional
 * inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.State
{
	[Serializable]
	public class KeyValuesTransitionException : Exception
	{
		public KeyValuesTransitionException() { }
		public KeyValuesTransitionException( string message ) : base( message ) { }
		public KeyValuesTransitionException( string message, Exception inner ) : base( message, inner ) { }
		/// <summary>
		/// Deserialization constructor; it just passes the data to the base class, since the type
		/// adds no fields of its own.
		/// </summary>
		protected KeyValuesTransitionException(
		  System.Runtime.Serialization.SerializationInfo info,
		  System.Runtime.Serialization.StreamingContext context )
			: base( info, context ) { }
	}
}
