/*
 * Represents an antenna article identified by the mlfb string and tagged with its own type name.
 * It clones itself through the solution factory and always reports a plug connector.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model.Network
{
	[Serializable]
	public class Antenna : Article, IConnector
	{
		public Antenna(string mlfb)
			: base(mlfb)
		{
			Type = nameof(Antenna);
		}

		protected Antenna(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#region ICloneable implementation

		public override object Clone()
		{
			var clone = SolutionFactory.CreateAntenna(Mlfb);
			CopyPropertiesTo(clone);

			return clone;
		}

		#endregion

		#region IConnector implementation

		public ConnectorTypes ConnectorType => ConnectorTypes.Plug;

		#endregion
	}
}
