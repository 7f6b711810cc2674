using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model.Ocs
{
	/// <summary>
	/// Orders OCS pattern tuples by openers, then closers, then switchers; null comes first.
	/// </summary>
	public class OcsTupleComparer : IComparer<OcsPatternTuple>
	{
		public static readonly OcsTupleComparer Default = new OcsTupleComparer();

		public int Compare(OcsPatternTuple x, OcsPatternTuple y)
		{
			if (ReferenceEquals(x, y))
			{
				return 0;
			}

			if (x is null)
			{
				return -1;
			}

			if (y is null)
			{
				return 1;
			}

			var result = x.Openers.CompareTo(y.Openers);
			if (result == 0)
			{
				result = x.Closers.CompareTo(y.Closers);
			}

			return result != 0 ? result : x.Switchers.CompareTo(y.Switchers);
		}
	}
}
