using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Cyravex.Graph
{
	/// <summary>
	/// Represents an edge connecting two <see cref="INode"/>s.
	/// </summary>
    [Serializable]
	[DebuggerDisplay("Type={Type}, Source(Id={Source.Id}, Name={Source.Name}, Type={Source.Type}), Target(Id={Target.Id}, Name={Target.Name}, Type={Target.Type})")]
    public class Edge : Edge<INode>, IEdge
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Edge"/> class assigning a new identifier.
		/// </summary>
	    public Edge()
	    {			
	    }

		/// <summary>
		/// Initializes a new instance of the <see cref="Edge" /> class assigning a new identifier if <paramref name="initializeId"/> is true.
		/// </summary>
		/// <param name="initializeId">if set to <c>true</c> [initialize identifier].</param>
	    public Edge(bool initializeId) 
			: base(initializeId)
	    {
		    
	    }

		/// <summary>
		/// Initializes a new instance of the <see cref="Edge" /> class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		/// <exception cref="System.ArgumentNullException">info</exception>
		protected Edge(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>
		/// A clone of this instance.
		/// </returns>
		public override object Clone()
		{
			// The parameterless constructor assigns a new identifier, so the clone gets its own
			// Id. CopyPropertiesTo then carries over the remaining state.
			var clone = new Edge();
			CopyPropertiesTo(clone);

			return clone;
		}

		/// <summary>
		/// Updates this instance to the state of the given <paramref name="obj" />.
		/// </summary>
		/// <param name="obj">The data of the object to asume.</param>
		/// <exception cref="System.ArgumentException">obj</exception>
		public new void Update(object obj)
		{
			// Any IEdge is accepted, not only Edge. The exception text names Edge only.
			var up = obj as IEdge;
			if (up == null)
				throw new System.ArgumentException("obj is not of type Edge");

			// Base state is updated first, then Source and Target are replaced, so both node
			// references end up pointing to the same nodes as obj.
			base.Update(obj);

			Source = up.Source;
			Target = up.Target;
		}
    }
}
