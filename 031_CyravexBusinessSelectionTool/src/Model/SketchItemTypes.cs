/*
 * Returns the four sketch item type names in a new list built on each call, so a caller's changes
 * do not persist.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model
{
	public struct SketchItemTypes
	{
		public static IEnumerable<string> GetAllSketchItemTypes()
		{
            return new List<string>() 
			{			
				"SketchBox",
				"SketchRack",
				"SketchPlaceholder",
				"SketchDevice"
			};
		}
	}
}
