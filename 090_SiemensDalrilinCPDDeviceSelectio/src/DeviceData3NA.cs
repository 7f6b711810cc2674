/*
 * Uses the Pmd3NA group with a finer rated-current mapping at low temperatures.
 */
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public class DeviceData3NA : BaseDeviceData
	{
		public DeviceData3NA()
			: base(PmdProductGroup.Pmd3NA)
		{
		}

		/// <summary>
		/// Steps at 20, 30 and 40 degrees: 35 gives RatedCurrentAt40C where the base would give
		/// RatedCurrent; above 40 the base mapping applies.
		/// </summary>
		public override PmdName GetPmdNameForRatedCurrent(int temperature, bool useTemperatureDependendCurrent)
		{
			if (useTemperatureDependendCurrent)
			{
				if (temperature <= 20)
				{
					return PmdName.RatedCurrent;
				}

				if (temperature <= 30)
				{
					return PmdName.RatedCurrentAt30C;
				}

				if (temperature <= 40)
				{
					return PmdName.RatedCurrentAt40C;
				}
				else
				{
					return base.GetPmdNameForRatedCurrent(temperature, useTemperatureDependendCurrent);
				}
			}
			else
			{
				return PmdName.RatedCurrent;
			}
		}
	}
}
