/*
 * Reads Pmd3RV device values from PMD by MLFB, turns missing enum values into None, and lists the
 * rated-current and IEC breaking-capacity steps available for the group.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public class DeviceData3RV : BaseDeviceData
	{
		public DeviceData3RV()
			: base(PmdProductGroup.Pmd3RV)
		{
		}

		/// <summary>
		/// Both voltage getters return 0 when PMD has no value for the MLFB.
		/// </summary>
		public int GetVoltage(string mlfb) => GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.Voltage);

		public int GetVoltageAC3(string mlfb) => GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.VoltageAC3);

		/// <summary>
		/// GetNamedEnumFromPmd leaves the seeded None untouched on failure, so None also marks an
		/// MLFB with no application value.
		/// </summary>
		public Application3RV GetApplication(string mlfb)
		{
			var applicaton3RV = Application3RV.None;
			if (!GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.Application, ref applicaton3RV))
			{
				applicaton3RV = Application3RV.None;
			}

			return applicaton3RV;
		}

		public double GetTripCurrentIi(string mlfb) => GetNamedDoubleFromPmd(ProductGroup, mlfb, PmdName.TripCurrentIi);

		public double GetOverloadCurrentMin(string mlfb) => GetNamedDoubleFromPmd(ProductGroup, mlfb, PmdName.OverloadCurrentMin);

		public double GetOverloadCurrentMax(string mlfb) => GetNamedDoubleFromPmd(ProductGroup, mlfb, PmdName.OverloadCurrentMax);

		public ConnectionTypeMainCircuit3VA GetConnectionTypeMain(string mlfb)
		{
			var connectionType = ConnectionTypeMainCircuit3VA.None;
			if (!GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.ConnectionTypeMainCircuit, ref connectionType))
			{
				connectionType = ConnectionTypeMainCircuit3VA.None;
			}

			return connectionType;
		}

		public DalrilinDeviceSize GetSize(string mlfb)
		{
			var size = DalrilinDeviceSize.none;
			if (!GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.Size, ref size))
			{
				size = DalrilinDeviceSize.none;
			}

			return size;
		}

		/// <summary>
		/// A separate overload, not an override of object.ToString; each field is its own PMD read,
		/// Icu follows the effective-voltage rules of GetBreakingCapacityIec and In follows the
		/// temperature mapping.
		/// </summary>
		public string ToString(string mlfb, int voltage, Poles poles, int temperature, bool useTemperatureDependendCurrent)
		{
			return $"Debug 3RV: {mlfb}, In={GetRatedCurrent(mlfb, temperature, useTemperatureDependendCurrent)}, " +
					$"OverloadRange={GetOverloadCurrentMin(mlfb)}-{GetOverloadCurrentMax(mlfb)}, " +
					$"Size={GetSize(mlfb)}, Poles={GetNumberOfPoles(mlfb)}, Icu={GetBreakingCapacityIec(mlfb, voltage, poles)}, " +
					$"Con={GetConnectionTypeMain(mlfb)}";
		}

		/// <summary>
		/// Rated-current steps in ascending order from 0.16 to 100.
		/// </summary>
		public static IList<double> AvailableRatedCurrents { get; } =
			new double[]
			{
				0.16,
				0.20,
				0.25,
				0.32,
				0.40,
				0.50,
				0.63,
				0.80,
				1.00,
				1.25,
				1.60,
				2.00,
				2.50,
				3.20,
				4.00,
				5.00,
				6.30,
				8.00,
				10.00,
				12.50,
				14.00,
				15.00,
				16.00,
				17.00,
				20.00,
				22.00,
				25.00,
				28.00,
				30.00,
				32.00,
				35.00,
				36.00,
				40.00,
				45.00,
				50.00,
				52.00,
				59.00,
				60.00,
				63.00,
				65.00,
				70.00,
				73.00,
				75.00,
				80.00,
				84.00,
				93.00,
				100.00
			};

		// IEC
		public static IList<int> AvailableBreakingCapacitiesAt240V { get; } = new[] { 25000, 50000, 65000, 100000 };

		public static IList<int> AvailableBreakingCapacitiesAt400V { get; } = new[] { 20000, 25000, 50000, 65000, 100000 };

		/// <summary>
		/// Like the 240 V and 400 V lists, these are ascending and end at 100000.
		/// </summary>
		public static IList<int> AvailableBreakingCapacitiesAt500V { get; } =
			new[] { 3000, 6000, 8000, 10000, 12000, 15000, 18000, 22000, 30000, 42000, 100000 };

		public static IList<int> AvailableBreakingCapacitiesAt690V { get; } =
			new[] { 2000, 3000, 4000, 5000, 6000, 7500, 8000, 10000, 12000, 100000 };
	}
}
