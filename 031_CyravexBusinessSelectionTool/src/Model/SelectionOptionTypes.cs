/*
 * Returns the four selection option type names in a new list built on each call.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model
{
	public struct SelectionOptionTypes
	{
		public static IEnumerable<string> GetAllOptionTypes()
		{
			return new List<string>()
				{
					"SearchOption", "BooleanOption", "SpinnerOption", "ListOption"
				};
		}
	}
}
