using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Cyravex.Graph
{
	/// <summary>
	/// Represents errors in factory methods from <see cref="AbstractGraphFactory{TGraph,TNode,TEdge}"/>.
	/// </summary>
	public class FactoryException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FactoryException"/> class 
		/// with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public FactoryException(string message)
			: base(message)
		{
		}
	}
}
