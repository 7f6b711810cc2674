/*
 * Selection state that takes Device and Accessory inputs and reports the stored accessory as its
 * selection.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;

namespace Cyravex.Business.SelectionTool.States
{
	public class AccessorySelectedState : SelectionState
	{
		public AccessorySelectedState()
		{
			InputKeys.Add( "Device" );
			InputKeys.Add( "Accessory" );
		}

		public Accessory Accessory
		{
			get => KeyValues.GetKeyValue( "Accessory" ) as Accessory;
			set => KeyValues.SetKeyValue( "Accessory", value );
		}

		public override IEnumerable<IIdentifiable<string>> SelectedObjects
		{
			get
			{
				// Always yields exactly one item, null when no accessory is stored, so
				// IsSingleSelection is true.
				yield return Accessory;
			}
		}
	}
}
