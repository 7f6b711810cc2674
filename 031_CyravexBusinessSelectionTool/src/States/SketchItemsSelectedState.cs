/*
 * Selection state that stores sketch items under the SketchItems key and reports them as its
 * selection, with SketchItem as a single-item view.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Sketches;
using Cyravex.Collections.Generic;
using Cyravex.State;

namespace Cyravex.Business.SelectionTool.States
{
	public class SketchItemsSelectedState : SelectionState
	{
		public SketchItemsSelectedState()
		{
			InputKeys.Add( "SketchItems" );
		}

		public override IEnumerable<IIdentifiable<string>> SelectedObjects
		{
			get
			{
				return SketchItems;
			}
		}

		public override object GetValue( object key )
		{
			// String keys are read from KeyValues, except SketchItems, which returns the single
			// SketchItem; other keys give null.
			if( key is string )
			{
				var keystring = (string) key;

				if( "SketchItems" == keystring )
				{
					return SketchItem;
				}

				return KeyValues.GetKeyValue( keystring );
			}

			return null;
		}

		public SketchItem SketchItem
		{
			// Null when unset or empty; setting it replaces the list with one item.
			get => SketchItems?.FirstOrDefault();
			set => SketchItems = new List<SketchItem> { value };
		}

		public IEnumerable<SketchItem> SketchItems
		{
			get => KeyValues.GetKeyValue( "SketchItems" ) as IEnumerable<SketchItem>;
			set => KeyValues.SetKeyValue( "SketchItems", value );
		}
	}
}
