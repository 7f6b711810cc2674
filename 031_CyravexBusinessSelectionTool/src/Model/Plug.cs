using System;
using Cyravex.Graph;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
	/// <summary>
	/// A plug is both an article and a connector; its ConnectorType is always Plug.
	/// </summary>
	[Serializable]
	public class Plug : Article, IConnector
	{
		#region Constructors

		/// <summary>
		/// Creates a new connection point of the supplied type
		/// </summary>
		/// <param name="mlfb">the MLFB for the plug</param>
		public Plug(string mlfb)
			: base(mlfb)
		{
			Type = "Plug";
		}

		/// <summary>
		/// The constructor is used for deserialization
		/// </summary>
		protected Plug(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		/// <see cref="IGraphNode.Clone"/>
		public override object Clone()
		{
			// Built through SolutionFactory from the MLFB; CopyPropertiesTo then copies the other
			// properties.
			var p = SolutionFactory.CreatePlug(Mlfb);
			CopyPropertiesTo(p);
			return p;
		}

		#endregion
		#region Interfaces

		#region IConnector
		/// <see cref="IConnector.ConnectorType"/>
		public ConnectorTypes ConnectorType { get { return ConnectorTypes.Plug; } }
		#endregion IConnector

		#endregion Interfaces
	}
}
