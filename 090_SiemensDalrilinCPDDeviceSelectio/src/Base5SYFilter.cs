/*
 * Binds a device filter to the 5SY product group. MLFBs that have both a tripping curve file and a
 * let-through energy curve file for the comparer's Voltage and Poles sort ahead of the rest.
 * Remaining ties are broken by case-insensitive ordinal order.
 */
using System;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public abstract class Base5SYFilter : BaseDeviceFilter
	{
		protected readonly static DeviceData5SY m_DeviceData5SY = new DeviceData5SY();


		protected Base5SYFilter()
		{
			ProductGroup = PmdProductGroup.Pmd5SY;
			ResultComparer = new ResultComparer5SY();
		}

		protected class ResultComparer5SY : BaseDeviceFilterResultComparer
		{
			/// <summary>
			/// Stays 0 until a caller sets it; together with the inherited Poles it decides which
			/// curve files are looked up.
			/// </summary>
			public int Voltage { get; set; }

			// the etins to be located first in the list for results
			#region --- IComparable<T>.CompareTo ---

			public override int Compare(string x, string y)
			{
				if (x == null)
					throw new ArgumentNullException("x");
				if (y == null)
					throw new ArgumentNullException("y");

				var archiveProtXCurve = BaseDeviceData.GetTrippingCurveOtFileName(x, Voltage, Poles, false);
				var archiveWithPolesLetThroughXCurve = BaseDeviceData.GetLetThroughEnergyCurveFileName(x, Voltage, Poles, false);

				// Rank is 1 only when both file names are non-empty; a null or empty result from
				// either lookup gives rank 0.
				int rank1 = string.IsNullOrEmpty(archiveProtXCurve) || string.IsNullOrEmpty(archiveWithPolesLetThroughXCurve)
					? 0
					: 1;

				var archiveProtYCurve = BaseDeviceData.GetTrippingCurveOtFileName(y, Voltage, Poles, false);
				var archiveWithPolesLetThroughYCurve = BaseDeviceData.GetLetThroughEnergyCurveFileName(y, Voltage, Poles, false);

				int rank2 = string.IsNullOrEmpty(archiveProtYCurve) || string.IsNullOrEmpty(archiveWithPolesLetThroughYCurve)
					? 0
					: 1;

				int result = 0;

				// A higher rank for y returns 1, placing y ahead of x.
				if (rank2 > rank1)
					result = 1;
				else if (rank2 < rank1)
					result = -1;

				if (result == 0)
					result = base.Compare(x, y);

				return result;
			}
			#endregion
		}
	}
}
