/*
 * Binds a device filter to the 3RV product group and sorts candidates by maximum overload current,
 * largest first. It also supplies a static check that a device's motor current reaches a required
 * minimum. That check takes the same arguments DoCompare in the base filter passes to a custom
 * filter delegate.
 */
using System;
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public abstract class Base3RVFilter : BaseDeviceFilter
	{
		protected readonly static DeviceData3RV m_DeviceData3RV = new DeviceData3RV();


		protected Base3RVFilter()
		{
			ProductGroup = PmdProductGroup.Pmd3RV;
			ResultComparer = new ResultComparer3RV();
		}

		protected static bool DoRatedCurrentFilter(string mlfb, PmdDescr pmdDescr,
			IList<object> customValues, PmdValue ratedCurrent, bool inPostFilter)
		{
			double motorCurrent = 0;
			// Needs at least two custom values: index 0 is unboxed as the minimum current (double)
			// and index 1 as an int, so other boxed types throw InvalidCastException.
			if (customValues == null || customValues.Count < 2)
				throw new ArgumentNullException("customValues");
			// During the post-filter pass every device passes unchecked.
			if (inPostFilter)
				return true;
			
			if (ratedCurrent != null && ratedCurrent.Type == PmdValueType.PmdDouble && ratedCurrent.DoubleValue > 0)
			{
				motorCurrent = ratedCurrent.DoubleValue;
			}
			else
			{
				// Without a positive double rated current, the star-delta running value times the
				// transformation ratio is used when index 1 is at most 60, e.g. 10 × 0.58 = 5.8.
				// If neither path yields a value, the current stays 0 and passes only a minimum of
				// 0 or less.
				PmdValue starDeltaRunning = PmdHelper.GetPmdValue(mlfb, PmdName.STAR_DELTA_RUNNING_Feeder);
				if (starDeltaRunning != null && starDeltaRunning.Type == PmdValueType.PmdDouble && starDeltaRunning.DoubleValue > 0 &&
					(int)customValues[1] <= 60) // use the star-delta value, if this is an option depending on the starting time
				{
					PmdValue driveRatedTransformationRatio = PmdHelper.GetPmdValue(mlfb, PmdName.DRIVE_RATED_TRANSFORMATION_RATIO);
					if (driveRatedTransformationRatio != null && driveRatedTransformationRatio.Type == PmdValueType.PmdDouble)
						motorCurrent = driveRatedTransformationRatio.DoubleValue * starDeltaRunning.DoubleValue;
				}
			}

			double minOverloadCurrent = (double)customValues[0];
			return motorCurrent >= minOverloadCurrent;
		}


		// the sorting of the resulting feeders
		public class ResultComparer3RV : BaseDeviceFilterResultComparer
		{
			#region --- IComparable<T>.CompareTo ---
			public override int Compare(string x, string y)
			{
				// we want to have descending order!
				if (x == null)
					throw new ArgumentNullException("x");
				if (y == null)
					throw new ArgumentNullException("y");

				// Larger maximum sorts first: 12 against 9 returns -1, so x precedes y. Equal
				// maxima fall back to case-insensitive ordinal order.
				double maxX = m_DeviceData3RV.GetOverloadCurrentMax(x);
				double maxY = m_DeviceData3RV.GetOverloadCurrentMax(y);

				int result = 0;

				if (maxY > maxX)
					result = 1;
				else if (maxY < maxX)
					result = -1;

				if (result == 0)
					result = base.Compare(x, y);

				return result;
			}
			#endregion
		}
	}
}
