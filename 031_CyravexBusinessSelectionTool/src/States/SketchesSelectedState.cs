/*
 * Selection state that stores sketches under the Sketches key and reports them as its selection,
 * with Sketch as a single-sketch view.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Sketches;
using Cyravex.Collections.Generic;
using Cyravex.State;

namespace Cyravex.Business.SelectionTool.States
{
	public class SketchesSelectedState : SelectionState
	{
		public SketchesSelectedState()
		{
			InputKeys.Add( "Sketches" );
		}

		public override object GetValue( object key )
		{
			// String keys are read from KeyValues, except Sketches, which returns the single
			// Sketch; other keys give null.
			if( key is string )
			{
				var keystring = (string) key;

				if( "Sketches" == keystring )
				{
					return Sketch;
				}

				return KeyValues.GetKeyValue( keystring );
			}

			return null;
		}

		public Sketch Sketch
		{
			// Null when unset or empty; setting replaces the list.
			get => Sketches?.FirstOrDefault();
			set => Sketches = new List<Sketch> { value };
		}

		public IEnumerable<Sketch> Sketches
		{
			get => KeyValues.GetKeyValue( "Sketches" ) as IEnumerable<Sketch>;
			set => KeyValues.SetKeyValue( "Sketches", value );
		}

		public override IEnumerable<IIdentifiable<string>> SelectedObjects => Sketches;
	}
}
