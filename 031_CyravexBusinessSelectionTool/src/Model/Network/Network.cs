/*
 * Describes a network of a given type whose settings live in the base key-value store rather than
 * in fields. Typed getters read them back, and absent keys come back as null. New networks start
 * visible. Clone builds a network of the same type and copies the remaining properties over it.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model.Network
{
	[Serializable]
	[DebuggerDisplay("Id={Id}, NetworkType={NetworkType}, Name={Name}, NetworkingPositionY={NetworkingPositionY}, LogicalNetworkZ={LogicalNetworkZ}, NetworkingVisibility={NetworkingVisibility}")]
	public class Network : Identifiable
	{
		public Network(string networkType)
		{
			NetworkType = networkType;
			Type = "Network";
			NetworkingVisibility = true;
		}

		protected Network(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#region ICloneable members

		public override object Clone()
		{
			var clone = new Network(NetworkType);
			CopyPropertiesTo(clone);

			return clone;
		}

		#endregion ICloneable members

		#region Properties

		public double? NetworkingPositionY
		{
			get { return this.GetKeyValueAsDouble("NetworkingPositionY"); }
			set { this["NetworkingPositionY"] = value; }
		}

		public int? NetworkingPositionZ
		{
			get { return this.GetKeyValueAsInt("NetworkingPositionZ"); }
			set { this["NetworkingPositionZ"] = value; }
		}

		public bool NetworkingVisibility
		{
			// An absent key reads as false, so a network whose store lacks this key counts as
			// hidden, even though the constructor makes new networks visible.
			get { return this.GetKeyValueAsBoolean("NetworkingVisibility") ?? false; }
			set { this["NetworkingVisibility"] = value; }
		}

		public string NetworkType
		{
			get { return this["NetworkType"] as string; }
			set { this["NetworkType"] = value; }
		}

		#endregion Properties

		#region public methods

		/// <summary>
		/// Hides the base Update, so only calls through a Network-typed reference get this check.
		/// Anything that is not a Network throws ArgumentException before the call is delegated to
		/// the base.
		/// </summary>
		public new void Update(object obj)
		{
			var network = obj as Network;
			if (null == network) throw new ArgumentException("obj is not of type Network");

			base.Update(obj);
		}

		#endregion public methods
	}
}
