/*
 * Computes one pipeline stage's utilization for a set of axes and adds it to the previous result.
 * Double motor modules without a connected axis are appended a second time, so they count twice in
 * both parts of the sum. The first part sums per-control-mode values from AxisDataProvider. The
 * second adds a fixed surcharge when a weighted axis count exceeds a limit. Null propagates
 * through the lifted arithmetic, and a null result marks handling as completed.
 */
using Shared.CE.DomainModel.Utilization;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Siemens.Sizer.Significance;

namespace Shared.CE.DomainServices.Utilization;

public sealed class CalculateAxisUtilization : PipeBase<IEnumerable<ExtendedAxisPropertyContainer>, double?>
{
	private const int MultiplierFour = 4;

	private const int MultiplierTwo = 2;

	private readonly AxisDataProvider _provider;

	private readonly bool _hasParallelLineModuleAssigned;

	public CalculateAxisUtilization(AxisDataProvider axidDataProvider)
		: this(axidDataProvider, hasParallelLineModuleAssigned: false)
	{
	}

	public CalculateAxisUtilization(AxisDataProvider axidDataProvider, bool hasParallelLineModuleAssigned)
	{
		_provider = axidDataProvider;
		_hasParallelLineModuleAssigned = hasParallelLineModuleAssigned;
	}

	protected override bool IsHandlingCompleted(double? result)
	{
		return !result.HasValue;
	}

	protected override double? HandleRequest(IEnumerable<ExtendedAxisPropertyContainer> input, double? prevResult)
	{
		ExtendedAxisPropertyContainer[] unconnectedDoubleMotorModules = (from x in input
			where x.IsDoubleMotorModule && string.IsNullOrEmpty(x.ConnectedAxisId)
			select x).ToArray();
		// With lifted addition, a null prevResult or a null normal utilization makes the total
		// null, which is returned at once without the weighted-sum surcharge.
		prevResult = prevResult + CalculateNormalUtilization(input.Concat(unconnectedDoubleMotorModules));
		if (!prevResult.HasValue)
		{
			return prevResult;
		}
		return prevResult + CalculateAdditionalUtilizationBasedOnWeightedSumOfAxes(input.Concat(unconnectedDoubleMotorModules));
	}

	private double? CalculateNormalUtilization(IEnumerable<ExtendedAxisPropertyContainer> axisContainer)
	{
		double? utilization = 0.0;
		// Each control mode is handled separately: its axes are mapped to OrdinalData from the
		// provider and sorted by First, largest first, so nulls from y?.First sort last.
		foreach (KeyValuePair<ControlMode, IOrderedEnumerable<OrdinalData>> item in axisContainer
			.GroupBy((ExtendedAxisPropertyContainer x) => x.ControlMode)
			.ToDictionary((IGrouping<ControlMode, ExtendedAxisPropertyContainer> x) => x.Key, (IGrouping<ControlMode, ExtendedAxisPropertyContainer> x) => x
				.Select((ExtendedAxisPropertyContainer y) => _provider.GetAxisUtilization(y.ControlMode, y.Performance?.Level ?? PerformanceLevel.Undefined, y.TypeOfConstruction, y.StandardSupplySystem, y.FrameSize, y.IsExpansion))
				.OrderByDescending((OrdinalData y) => y?.First)))
		{
			// The axis with the highest value counts at its First figure, and every other axis of
			// that mode counts at its Nth figure. For example, two servo axes with First 10 and 8
			// and Nth 5 and 3 add 10 + 3 = 13.
			utilization = utilization + item.Value.First()?.First;
			if (!utilization.HasValue)
			{
				break;
			}
			utilization = utilization + item.Value.Skip(1).NullableSum((OrdinalData? x) => x?.Nth);
			if (!utilization.HasValue)
			{
				break;
			}
		}
		// The result is null when any step yielded null, since null times the factor stays null.
		return utilization * _provider.UtilizationFactor;
	}

	private double? CalculateAdditionalUtilizationBasedOnWeightedSumOfAxes(IEnumerable<ExtendedAxisPropertyContainer> axisContainer)
	{
		Dictionary<PerformanceLevel, int> nonSynchronizedAxes = CreateAxisDictionary(axisContainer, ControlMode.Servo);
		Dictionary<PerformanceLevel, int> selfSynchronizedAxes = CreateAxisDictionary(axisContainer, [ControlMode.Vector, ControlMode.Vector_FW64]);
		Dictionary<PerformanceLevel, int> externallySynchronizedAxes = CreateAxisDictionary(axisContainer, ControlMode.V_f);
		double weightedSum = 0.0;
		// Servo at High and Vector/Vector_FW64 at Medium weigh 4. Servo at any other level, Vector
		// at Low and V_f at Medium weigh 2. V_f at Low or Undefined weighs 1. Other combinations
		// add nothing. For example, three High servo axes and one Low V_f axis give 4*3 + 1 = 13
		// before the factor.
		weightedSum += 4.0 * ((double)GetAxisCountByPerformance(nonSynchronizedAxes, PerformanceLevel.High) + (double)GetAxisCountByPerformance(selfSynchronizedAxes, PerformanceLevel.Medium));
		weightedSum += 2.0 * ((double)GetAxisCountByExcludedPerformance(nonSynchronizedAxes, PerformanceLevel.High) + (double)GetAxisCountByPerformance(selfSynchronizedAxes, PerformanceLevel.Low) + (double)GetAxisCountByPerformance(externallySynchronizedAxes, PerformanceLevel.Medium));
		weightedSum += (double)GetAxisCountByPerformance(externallySynchronizedAxes, PerformanceLevel.Low) + (double)GetAxisCountByPerformance(externallySynchronizedAxes, PerformanceLevel.Undefined);
		weightedSum *= _provider.UtilizationFactor;
		return GetAdditionalUtilizationValue(weightedSum);
	}

	private double GetAdditionalUtilizationValue(double weightedSum)
	{
		// The surcharge is all-or-nothing: it is WeightedSumOfAxesLimitExceededUtilization once
		// Compare.Double.IsGreater finds the sum above the chosen limit, and 0 otherwise.
		int b = (_hasParallelLineModuleAssigned ? AxisDataProvider.WeightedSumOfAxesInCaseOfParallelLineModuleLimit : AxisDataProvider.WeightedSumOfAxesLimit);
		if (!Compare.Double.IsGreater(weightedSum, b))
		{
			return 0.0;
		}
		return AxisDataProvider.WeightedSumOfAxesLimitExceededUtilization;
	}

	private Dictionary<PerformanceLevel, int> CreateAxisDictionary(IEnumerable<ExtendedAxisPropertyContainer> axisContainer, ControlMode controlMode)
	{
		return (from x in axisContainer.Where((ExtendedAxisPropertyContainer x) => x.ControlMode == controlMode)
			group x by x.Performance.Level).ToDictionary((IGrouping<PerformanceLevel, ExtendedAxisPropertyContainer> x) => x.Key, (IGrouping<PerformanceLevel, ExtendedAxisPropertyContainer> x) => x.Count());
	}

	private Dictionary<PerformanceLevel, int> CreateAxisDictionary(IEnumerable<ExtendedAxisPropertyContainer> axisContainer, IList<ControlMode> controlModes)
	{
		return (from x in axisContainer.Where((ExtendedAxisPropertyContainer x) => controlModes.Contains(x.ControlMode))
			group x by x.Performance.Level).ToDictionary((IGrouping<PerformanceLevel, ExtendedAxisPropertyContainer> x) => x.Key, (IGrouping<PerformanceLevel, ExtendedAxisPropertyContainer> x) => x.Count());
	}

	private int GetAxisCountByPerformance(IDictionary<PerformanceLevel, int> dict, PerformanceLevel key)
	{
		// A performance level with no axes has no key, so it counts as 0.
		if (!dict.TryGetValue(key, out var value))
		{
			return 0;
		}
		return value;
	}

	private int GetAxisCountByExcludedPerformance(IDictionary<PerformanceLevel, int> dict, PerformanceLevel key)
	{
		// Sums the counts of every level except key, for example Servo axes at Medium, Low and
		// Undefined when key is High.
		return dict.Where((KeyValuePair<PerformanceLevel, int> x) => x.Key != key).Sum((KeyValuePair<PerformanceLevel, int> x) => x.Value);
	}
}
