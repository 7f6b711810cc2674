/*
 * Models a cable article whose length is stored in the base article's proposed order quantity and
 * whose medium name is the article name. It adds two change-notifying values for the networking
 * view: vertical position and visibility. GetObjectData writes both after the base data, and the
 * serialization constructor reads them back. Clone rebuilds the cable through the factory and then
 * copies properties onto it.
 */
using System;
using Cyravex;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Network
{
	[Serializable]
	public class Cable : Article, ITransmissionMedium
	{
		public Cable(string mlfb, int length)
			: base(mlfb)
		{
			Type = nameof(Cable);
			Length = length;
			// New cables start visible in the networking view; the deserialization constructor
			// restores the saved value instead.
			NetworkingVisibility = true;
		}

		protected Cable(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			// Scanning the entries instead of calling GetValue lets saved data that lacks these
			// names still load; a missing entry leaves the position null and the visibility false.
			foreach (System.Runtime.Serialization.SerializationEntry entry in info)
			{
				if (entry.Name == "NetworkingPositionY")
					_networkingPositionY = (double?)entry.Value;
				else if (entry.Name == "NetworkingVisibility")
					_networkingVisibility = (bool)entry.Value;
			}
		}

		#region ICloneable implementation

		public override object Clone()
		{
			var clone = SolutionFactory.CreateCable(Mlfb, Length);
			CopyPropertiesTo(clone);

			return clone;
		}

		/// <summary>
		/// Adds a null check before the base serialization and stores the networking position and
		/// visibility after it.
		/// </summary>
		protected override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
				throw new ArgumentNullException(nameof(info));

			base.GetObjectData(info, context);
			info.AddValue("NetworkingPositionY", NetworkingPositionY);
			info.AddValue("NetworkingVisibility", NetworkingVisibility);
		}

		#endregion

		#region ITransmissionMedium members

		/// <summary>
		/// Reads and writes ProposedOrderQuantity, so a cable of length 5 proposes an order
		/// quantity of 5.
		/// </summary>
		public int Length
		{
			get { return ProposedOrderQuantity; }
			set { ProposedOrderQuantity = value; }
		}

		public string MediumName
		{
			get { return Name; }
			set { Name = value; }
		}

		private double? _networkingPositionY;
		[Persistent]
		public double? NetworkingPositionY
		{
			get { return _networkingPositionY; }
			set
			{
				var oldValue = _networkingPositionY;
				_networkingPositionY = value;

				NotifyPropertyChanged(() => NetworkingPositionY, oldValue);
			}
		}

		private bool _networkingVisibility;
		[Persistent]
		public bool NetworkingVisibility
		{
			get { return _networkingVisibility; }
			set
			{
				var oldValue = _networkingVisibility;
				_networkingVisibility = value;

				NotifyPropertyChanged(() => NetworkingVisibility, oldValue);
			}
		}

		/// <summary>
		/// Hides the base Update rather than overriding it, so this type check only runs when the
		/// call goes through a Cable-typed reference. A non-Cable argument throws ArgumentException
		/// before the call is delegated to the base.
		/// </summary>
		public new void Update(object obj)
		{
			var accessory = obj as Cable;
			if (null == accessory) throw new ArgumentException("obj is not of type Accessory");

			base.Update(obj);
		}

		#endregion ITransmissionMedium members
	}
}
