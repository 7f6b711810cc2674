/*
 * Links a network interface (the association source) to a network (the target) and exposes both
 * ends as typed views. Clone asks the factory for a new connection with the same two ends, then
 * copies the remaining properties.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model.Network
{
	[Serializable]
	public class LogicalConnection : IdentifiableAssociation
	{
		public LogicalConnection()
		{
			Type = nameof(LogicalConnection);
		}

		public LogicalConnection(NetworkInterface networkInterface, Network network)
			: this()
		{
			Source = networkInterface;
			Target = network;
		}

		protected LogicalConnection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public Network Network
		{
			get { return Target as Network; }
			set
			{
				// Null is rejected, so the target cannot be cleared through this setter. The
				// getter still yields null when Target holds something other than a Network.
				if (null == value) throw new ArgumentOutOfRangeException(nameof(value));
				Target = value;
			}
		}

		public NetworkInterface NetworkInterface => Source as NetworkInterface;

		#region ICloneable implementation

		public override object Clone()
		{
			var clone = SolutionFactory.CreateLogicalConnection(NetworkInterface, Network);
			CopyPropertiesTo(clone);

			return clone;
		}

		#endregion ICloneable implementation
	}
}
