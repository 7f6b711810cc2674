/*
 * Maps a line module type, construction and frame size to one performance value. It uses a
 * booksize table shared with combi and a chassis table keyed by type plus frame sizes, and
 * anything unmatched yields Undefined.
 */
namespace Shared.CE.DomainModel.Performances;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

public sealed class LineModulePerformanceProvider
{
	private readonly Dictionary<LineModule, Performance> _booksizeValues;

	private readonly Dictionary<ChassisKey, Performance> _chassisValues;

	public LineModulePerformanceProvider()
	{
		_booksizeValues = new()
		{
			{ LineModule.Active, PerformanceConstants.Low_250},
			{LineModule.Smart, PerformanceConstants.Low_250},
		};

		_chassisValues = new()
		{
			// Performance Level (2) LM<480V
			{
				new(LineModule.Active,
				new("F", "G")),
				PerformanceConstants.Low_250
			},
			{
				new(LineModule.Active,
				new("H", "J")),
				PerformanceConstants.XLow_400
			},

			// Performance Level (2) > 480V
			{
				new(LineModule.Smart,
				new("F", "G")),
				PerformanceConstants.Low_250
			},
			{
				new(LineModule.Smart,
				new("H", "J")),
				PerformanceConstants.XLow_400
			},
		};
	}

	public Performance GetAvailable(LineModule type, TypeOfConstruction construction, string frameSize)
	{
		// Combi reuses the booksize table, where Active and Smart both give Low_250.
		if (construction.IsBooksize() || construction.IsCombi())
		{
			return _booksizeValues.GetValueOrDefault(type, PerformanceConstants.Undefined);
		}
		else if (construction.IsChassis())
		{
			// Frame F or G gives Low_250 and H or J gives XLow_400 for either type, and no supply
			// voltage enters this lookup.
			return _chassisValues.GetValueOrDefault(new(type, new(frameSize)), PerformanceConstants.Undefined);
		}

		return PerformanceConstants.Undefined;
	}

	private sealed record ChassisKey(LineModule LineModuleType, FrameSizeCollection<CollectionOverlapComparer> FrameSizes);
}
