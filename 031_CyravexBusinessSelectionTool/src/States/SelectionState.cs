/*
 * Base for states exposing selected objects; IsSingleSelection enumerates them and is true only
 * for exactly one.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.State;

namespace Cyravex.Business.SelectionTool.States
{
	public abstract class SelectionState : InputKeyValuesState
	{
		public bool IsSingleSelection => 1 == SelectedObjects.Count();

		public abstract IEnumerable<IIdentifiable<string>> SelectedObjects { get; }
	}
}
