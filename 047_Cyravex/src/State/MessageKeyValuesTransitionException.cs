/*
 * Serializable exception that derives directly from Exception, not from
 * KeyValuesTransitionException, so a catch block for one type does not catch the other.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.State
{
	[Serializable]
	public class MessageKeyValuesTransitionException : Exception
	{
		public MessageKeyValuesTransitionException() { }
		public MessageKeyValuesTransitionException( string message ) : base( message ) { }
		public MessageKeyValuesTransitionException( string message, Exception inner ) : base( message, inner ) { }
		/// <summary>
		/// Deserialization constructor; it only forwards to the base constructor because there is
		/// no extra state to restore.
		/// </summary>
		protected MessageKeyValuesTransitionException(
		  System.Runtime.Serialization.SerializationInfo info,
		  System.Runtime.Serialization.StreamingContext context )
			: base( info, context ) { }
	}
}
