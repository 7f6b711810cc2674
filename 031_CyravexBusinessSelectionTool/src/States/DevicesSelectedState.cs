/*
 * Selection state that stores devices under the Devices key; Device reads the first of them, and
 * setting it replaces the list with a one-item list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;

namespace Cyravex.Business.SelectionTool.States
{
	public class DevicesSelectedState : SelectionState
	{
		public DevicesSelectedState()
		{
			InputKeys.Add( "Devices" );
		}

		public Device Device
		{
			get => Devices?.FirstOrDefault();
			set => Devices = new List<Device> { value };
		}

		public IEnumerable<Device> Devices
		{
			get => KeyValues.GetKeyValue( "Devices" ) as IEnumerable<Device>;
			set => KeyValues.SetKeyValue( "Devices", value );
		}

		public override object GetValue( object key )
		{
			if( key is string )
			{
				var keystring = (string) key;

				// Device has no stored entry of its own, so it is derived from Devices; non-string
				// keys yield null.
				if( "Device" == keystring )
				{
					return Device;
				}

				return KeyValues.GetKeyValue( keystring );
			}

			return null;
		}

		public override IEnumerable<IIdentifiable<string>> SelectedObjects => Devices;
	}
}
