/*
 * Selection state with Device and Modules inputs that reports the stored modules as its selection.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Sketches;
using Cyravex.Collections.Generic;

namespace Cyravex.Business.SelectionTool.States
{
	public class ModuleSelectedState : SelectionState
	{
		public ModuleSelectedState()
		{
			InputKeys.Add( "Device" );
			InputKeys.Add( "Modules" );
		}

		public Module Module
		{
			// Requires Modules to be set and non-empty, since First throws otherwise; setting
			// Module replaces the list.
			get => Modules.First();
			set => Modules = new List<Module> { value };
		}

		public IEnumerable<Module> Modules
		{
			get => KeyValues.GetKeyValue( "Modules" ) as IEnumerable<Module>;
			set => KeyValues.SetKeyValue( "Modules", value );
		}

		public override IEnumerable<IIdentifiable<string>> SelectedObjects => Modules;
	}
}
