/*
 * Declares a serializable exception with no state of its own, whose every constructor, including
 * the protected serialization one, forwards to the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Reflection
{
	[Serializable]
	public class AssemblyException : Exception
	{
		public AssemblyException()
		{
		}

		public AssemblyException(string message)
			: base(message)
		{
		}

		public AssemblyException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected AssemblyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
