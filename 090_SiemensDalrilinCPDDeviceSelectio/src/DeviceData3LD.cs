/*
 * Fixes the product group to Pmd3LD and holds that group's rated-current steps and IEC and UL
 * limits.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public class DeviceData3LD : BaseDeviceData
	{
		public static IList<double> AvailableRatedCurrentsIecAc23 { get; } =
			new double[] { 16, 20, 22, 43, 70, 80, 132, 224 };

		public static IList<double> AvailableRatedCurrentsUl { get; } =
			new double[] { 30, 60, 100, 125, 150, };

		/// <summary>
		/// Maximum ambient temperature, up to which the load feeder should be able to operate.
		/// </summary>
		public static readonly int MaximumAmbientTemperature = 55;

		public static readonly int MaximumVoltageIec = 400;
		public static readonly int MaximumVoltageUl = 480;

		/// <summary>
		/// Takes the last list entry as the maximum (224 and 150), so the lists must stay
		/// ascending; static initializers run in text order, so the lists must be declared above
		/// these fields.
		/// </summary>
		public static readonly double MaximumRatedCurrentIec = AvailableRatedCurrentsIecAc23[AvailableRatedCurrentsIecAc23.Count - 1];
		public static readonly double MaximumRatedCurrentUl = AvailableRatedCurrentsUl[AvailableRatedCurrentsUl.Count - 1];

		public static readonly int MaximumShortCircuitCurrentIec = 50000;
		public static readonly int MaximumShortCircuitCurrentUl = 65000;

		public DeviceData3LD()
			: base(PmdProductGroup.Pmd3LD)
		{
		}
	}
}
