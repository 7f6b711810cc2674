/*
 * Selection state taking Project, Devices and Slots inputs that reports the stored slots as its
 * selection and also keeps a single device under its own Device key.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;

namespace Cyravex.Business.SelectionTool.States
{
	public class SlotsSelectedState : SelectionState
	{
		public SlotsSelectedState()
		{
			InputKeys.Add( "Project" );
			InputKeys.Add( "Devices" );
			InputKeys.Add( "Slots" );
		}

		public Device Device
		{
			get => KeyValues.GetKeyValue( "Device" ) as Device;
			set => KeyValues.SetKeyValue( "Device", value );
		}

		public Slot Slot
		{
			// Throws when Slots is unset or empty, since First has no fallback.
			get => Slots.First();
			set => Slots = new List<Slot> { value };
		}

		public IEnumerable<Slot> Slots
		{
			get => KeyValues.GetKeyValue( "Slots" ) as IEnumerable<Slot>;
			set => KeyValues.SetKeyValue( "Slots", value );
		}

		public override IEnumerable<IIdentifiable<string>> SelectedObjects => Slots;
	}
}
