/*
 * Picks the performance options an axis can use from its control mode and hardware build.
 * GetAvailable routes by construction kind to one of five tables filled once in the constructor.
 * These are combi or expansion, booksize, blocksize, or one of two chassis tables chosen by supply
 * voltage, where frame size also keys the lookup. GetDefault takes the first entry of that list,
 * so each list's order sets the default. Unmatched combinations yield an empty list and, for the
 * default, Undefined.
 */
namespace Shared.CE.DomainModel.Performances;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

public sealed class AxisPerformanceProvider
{
	private readonly Dictionary<ControlMode, Performance[]> _booksizeValues;
	private readonly Dictionary<ControlMode, Performance[]> _blocksizeValues;
	private readonly Dictionary<ControlMode, Performance[]> _combiValues;

	/// <summary>
	/// Chassis tables key on control mode plus a set of frame sizes, so one entry serves several
	/// frames.
	/// </summary>
	private readonly Dictionary<ChassisKey, Performance[]> _chassisValuesUntil480V;
	private readonly Dictionary<ChassisKey, Performance[]> _chassisValuesAbove480V;

	public AxisPerformanceProvider()
	{
		_booksizeValues = new()
		{
			{ControlMode.Servo, [PerformanceConstants.High_62_5_62_5, PerformanceConstants.Medium_125_125, PerformanceConstants.XLow_250_250]},
			{ControlMode.Vector_FW64, [PerformanceConstants.Medium_250_1000, PerformanceConstants.XLow_400_1600, PerformanceConstants.XLow_500_2000]},
			{ControlMode.Vector, [PerformanceConstants.Medium_250_1000, PerformanceConstants.XLow_400_1600, PerformanceConstants.XLow_500_2000]},
			{ControlMode.V_f, [PerformanceConstants.Medium_250_1000, PerformanceConstants.XLow_400_1600, PerformanceConstants.XLow_500_2000, PerformanceConstants.XxLow_500_4000]}
		};

		_blocksizeValues = new()
		{
			{ControlMode.Servo, [PerformanceConstants.High_62_5_62_5, PerformanceConstants.Medium_125_125, PerformanceConstants.XLow_250_250]},
			{ControlMode.Vector_FW64, [PerformanceConstants.XLow_500_2000]},
			{ControlMode.Vector, [PerformanceConstants.XLow_500_2000]},
			{ControlMode.V_f, [PerformanceConstants.XLow_500_2000, PerformanceConstants.XxLow_500_4000]}
		};

		_combiValues = new()
		{
			{ControlMode.Servo, [PerformanceConstants.Medium_125_125]},
			{ControlMode.Vector_FW64, [PerformanceConstants.Medium_125_125]},
			{ControlMode.Vector, [PerformanceConstants.Medium_125_125]},
			{ControlMode.V_f, [PerformanceConstants.Medium_125_125]}
		};

		_chassisValuesUntil480V = new()
		{
			// Performance Level (2) < 480V
			{
				new(ControlMode.Servo,
				new("F", "G", "H", "J")),
				[PerformanceConstants.Medium_125_125, PerformanceConstants.XLow_250_250]
			},

			// Performance Level (0) < 480V
			{
				new(ControlMode.Vector_FW64,
				new("F", "G")),
				[PerformanceConstants.Medium_250_1000, PerformanceConstants.XLow_400_1600, PerformanceConstants.XLow_500_2000]
			},
			{
				new(ControlMode.Vector_FW64,
				new("H", "J")),
				[PerformanceConstants.XLow_400_1600, PerformanceConstants.XLow_500_2000]
			},

			// Performance Level (1) < 480V
			{
				new(ControlMode.Vector,
				new("F", "G")),
				[PerformanceConstants.Medium_250_1000, PerformanceConstants.XLow_400_1600, PerformanceConstants.XLow_500_2000]
			},
			{
				new(ControlMode.Vector,
				new("H", "J")),
				[PerformanceConstants.XLow_400_1600, PerformanceConstants.XLow_500_2000]
			},

			// Performance Level (O) < 480V
			{
				new(ControlMode.V_f,
				new("F", "G")),
				[PerformanceConstants.Medium_250_1000, PerformanceConstants.XLow_400_1600, PerformanceConstants.XLow_500_2000, PerformanceConstants.XxLow_500_4000]
			},
			{
				new(ControlMode.V_f,
				new("H", "J")),
				[PerformanceConstants.XLow_400_1600, PerformanceConstants.XLow_500_2000, PerformanceConstants.XxLow_500_4000]
			}
		};

		_chassisValuesAbove480V = new()
		{
			// Performance Level (2) > 480V
			{
				new(ControlMode.Servo,
				new("F", "G", "H", "J")),
				[PerformanceConstants.XLow_250_250]
			},

			// Performance Level (0) > 480V
			{
				new(ControlMode.Vector_FW64,
				new("F", "G", "H", "J")),
				[PerformanceConstants.XLow_400_1600, PerformanceConstants.Expert_500_2000]
			},

			// Performance Level (1) > 480V
			{
				new(ControlMode.Vector,
				new("F", "G", "H", "J")),
				[PerformanceConstants.XLow_400_1600, PerformanceConstants.Expert_500_2000]
			},

			// Performance Level (O) > 480V
			{
				new(ControlMode.V_f,
				new("F", "G", "H", "J")),
				[PerformanceConstants.XLow_400_1600, PerformanceConstants.XxLow_500_4000, PerformanceConstants.Expert_500_2000]
			}
		};
	}

	/// <summary>
	/// Servo on booksize returns Medium_125_125 before any lookup, although the booksize Servo list
	/// starts with High_62_5_62_5. Otherwise the first available entry wins; for example,
	/// Vector_FW64 on a chassis H frame at or below 480V gives XLow_400_1600. An empty list gives
	/// Undefined.
	/// </summary>
	public Performance GetDefault(ControlMode controlMode, StandardSupplySystem supply, TypeOfConstruction construction, string frameSize, bool isExpansion)
	{
		if (controlMode == ControlMode.Servo && construction.IsBooksize())
		{
			return PerformanceConstants.Medium_125_125; // Standard = medium-medium (dc control Booksize)
		}

		var available = GetAvailable(controlMode, supply, construction, frameSize, isExpansion);

		if (available.Any())
			return available[0];
		else
			return PerformanceConstants.Undefined;
	}

	public Performance[] GetAvailable(ControlMode controlMode, StandardSupplySystem supply, TypeOfConstruction construction, string frameSize, bool isExpansion)
	{
		// Checked first, so an expansion uses the combi table whatever its construction, and every
		// control mode there offers only Medium_125_125.
		if (construction.IsCombi() || isExpansion)
		{
			// Unknown control modes fall back to an empty array. Known ones return the table's own
			// array, so callers must not modify it.
			return _combiValues.GetValueOrDefault(controlMode, []);
		}
		if (construction.IsBooksize())
		{
			return _booksizeValues.GetValueOrDefault(controlMode, []);
		}
		else if (construction.IsBlocksize())
		{
			return _blocksizeValues.GetValueOrDefault(controlMode, []);
		}
		else if (construction.IsChassis())
		{
			// Servo, for example, drops from two options to XLow_250_250 alone above 480V.
			var select = supply.IsAbove_480V() ? _chassisValuesAbove480V : _chassisValuesUntil480V;
			// The probe key carries only the requested frame size, so matching the multi-size keys
			// depends on the equality that FrameSizeCollection with CollectionOverlapComparer
			// defines. No match gives an empty array.
			return select.GetValueOrDefault(new(controlMode, new(frameSize)), []);
		}

		return [];
	}

	/// <summary>
	/// A record, so dictionary lookups compare both members by value.
	/// </summary>
	private sealed record ChassisKey(ControlMode ControlMode, FrameSizeCollection<CollectionOverlapComparer> FrameSizes);
}
