/*
 * Binds a device filter to the 5SU product group. Candidates are sorted by their first three
 * characters in descending order, falling back to case-insensitive ordinal order when those match.
 */
using System;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public abstract class Base5SUFilter : BaseDeviceFilter
	{
		protected readonly static DeviceData5SU m_DeviceData5SU = new DeviceData5SU();


		protected Base5SUFilter()
		{
			ProductGroup = PmdProductGroup.Pmd5SU;
			ResultComparer = new ResultComparer5SU();
		}

		protected class ResultComparer5SU : BaseDeviceFilterResultComparer
		{
			public override int Compare(string x, string y)
			{
				if (x == null)
					throw new ArgumentNullException("x");
				if (y == null)
					throw new ArgumentNullException("y");

				/* compare the first 3 digits (2 - VERY SMALL, 3 - SMALL, 4 - LARGE). otherwise just compare by base compare */
				int groupCompare = string.Compare(y.Substring(0, 3), x.Substring(0, 3), StringComparison.OrdinalIgnoreCase);
				// y is compared before x, so the higher prefix sorts first; any string shorter
				// than three characters makes Substring throw ArgumentOutOfRangeException.
				if (groupCompare == 0)
					groupCompare = base.Compare(x, y);

				return groupCompare;
			}
		}
	}
}
