/*
 * Reports Irrelevant for every status query and returns 100 % for both load limits, holding no
 * state or dependencies.
 */
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Status;

internal class IrrelevantStatusCalculator : IStatusCalculator
{
	/// <summary>
	/// Both limits are equal, which leaves no range between critical and exceeded.
	/// </summary>
	public ValueWithUnit LoadLimitCritical => ValueWithUnit.Create(100, Unit.Percent);

	public ValueWithUnit LoadLimitExceeded => ValueWithUnit.Create(100, Unit.Percent);

	public CpuLoadStatus StatusOverall()
	{
		return CpuLoadStatus.Irrelevant;
	}

	public CpuLoadStatus StatusByLoad()
	{
		return CpuLoadStatus.Irrelevant;
	}

	public CpuLoadStatus StatusByRequirements()
	{
		return CpuLoadStatus.Irrelevant;
	}
}
