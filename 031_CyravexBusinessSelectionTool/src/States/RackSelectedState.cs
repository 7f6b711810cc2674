/*
 * Selection state taking Project, Devices and Racks inputs that reports the stored racks as its
 * selection.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Sketches;
using Cyravex.Collections.Generic;

namespace Cyravex.Business.SelectionTool.States
{
	public class RackSelectedState : SelectionState
	{
		public RackSelectedState()
		{
			InputKeys.Add( "Project" );
			InputKeys.Add( "Devices" );
			InputKeys.Add( "Racks" );
		}

		public Rack Rack
		{
			// Yields null when Racks is unset, not a rack sequence, or empty; setting Rack
			// replaces Racks with a one-item list.
			get => Racks?.FirstOrDefault();
			set => Racks = new List<Rack> { value };
		}

		public IEnumerable<Rack> Racks
		{
			get => KeyValues.GetKeyValue( "Racks" ) as IEnumerable<Rack>;
			set => KeyValues.SetKeyValue( "Racks", value );
		}

		public override IEnumerable<IIdentifiable<string>> SelectedObjects => Racks;
	}
}
