/*
 * Defines an exception type that adds no members, passing message and optional inner exception
 * straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
	[Serializable]
	public class SolutionGraphException : Exception
	{
		public SolutionGraphException() { }
		public SolutionGraphException(string message) : base(message) { }
		public SolutionGraphException(string message, Exception inner) : base(message, inner) { }
		/// <summary>
		/// Restores the exception from serialized data, pairing with the Serializable attribute.
		/// </summary>
		protected SolutionGraphException(
		  SerializationInfo info,
		  StreamingContext context) : base(info, context) { }
	}
}
