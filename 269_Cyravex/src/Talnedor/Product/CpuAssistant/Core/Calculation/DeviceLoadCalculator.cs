/*
 * Forwards every load query for a device to a CPU-specific load calculator from the factory,
 * keeping that calculator matched to the CPU module currently plugged into the device's racks. The
 * CPU order number is looked up again from the solution graph on each access. The private accessor
 * compares it with the order number of the cached calculator and asks the factory for a new one
 * only when they differ. Callers therefore need not notify this class when the CPU is swapped,
 * because the next query picks up the change. State held by the cached calculator is not carried
 * over by this class when the calculator is replaced.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation;

/// <summary>
/// Load calculator to calculate the load of the currently used CPU type. Implements a delegation to the actual CPU load
/// calculator based on the CPU type.
/// </summary>
internal class DeviceLoadCalculator : ICpuLoadCalculator
{
	private readonly ICpuLoadCalculatorFactory _cpuLoadCalculatorFactory;
	private readonly Device _device;
	private readonly IProductService _productService;
	private readonly ISolutionGraph _solutionGraph;
	/// <summary>
	/// Cached delegate, replaced inside CpuLoadCalculator() whenever its CpuMlfb no longer equals
	/// the device's current CPU order number.
	/// </summary>
	private ICpuLoadCalculator _currentCpuLoadCalculator;

	public DeviceLoadCalculator(Device device, ICpuLoadCalculatorFactory cpuLoadCalculatorFactory,
		IProductService productService, ISolutionGraph solutionGraph)
	{
		_device = device;
		_cpuLoadCalculatorFactory = cpuLoadCalculatorFactory;
		_productService = productService;
		_solutionGraph = solutionGraph;

		// Created in the constructor so CpuLoadCalculator() always has a calculator to compare
		// against; if no CPU is plugged in yet, the factory receives the empty string here.
		_currentCpuLoadCalculator = _cpuLoadCalculatorFactory.CreateLoadCalculator(CpuMlfb, _device, _solutionGraph);
	}

	private ICpuLoadCalculator CpuLoadCalculator()
	{
		// Comparison is by order number only, so replacing a CPU with another module of the same
		// order number keeps the existing calculator and its state. Example: swapping CPU A for
		// CPU B makes CpuMlfb return B, the check fails against A, and the factory builds a
		// calculator for B.
		if (CpuMlfb != _currentCpuLoadCalculator.CpuMlfb)
			_currentCpuLoadCalculator = _cpuLoadCalculatorFactory.CreateLoadCalculator(CpuMlfb, _device, _solutionGraph);
		return _currentCpuLoadCalculator;
	}

	/// <summary>
	/// Takes the first module in the plugged racks that the product service places in the "Cpu"
	/// article group; with no such module the result is the empty string, never null. It is
	/// evaluated on every access, so each delegating member walks the racks once, and a second time
	/// when the calculator is replaced.
	/// </summary>
	public string CpuMlfb => _device.GetArticlesAllPluggedInRacks<Module>(_solutionGraph)
		.FirstOrDefault(module => _productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))?.Mlfb
		?? string.Empty;

	/// <summary>
	/// Both limits come from the delegate, so they change with the CPU type.
	/// </summary>
	public ValueWithUnit LoadLimitCritical => CpuLoadCalculator().LoadLimitCritical;
	public ValueWithUnit LoadLimitExceeded => CpuLoadCalculator().LoadLimitExceeded;

	public ValueWithUnit CommunicationRuntime()
	{
		return CpuLoadCalculator().CommunicationRuntime();
	}

	public IEnumerable<TechnologyConfiguration> MotionControlCreditsStandardPerTechnology()
	{
		return CpuLoadCalculator().MotionControlCreditsStandardPerTechnology();
	}

	public IEnumerable<TechnologyConfiguration> MotionControlCreditsExtendedPerTechnology()
	{
		return CpuLoadCalculator().MotionControlCreditsExtendedPerTechnology();
	}

	public ValueWithUnit CommunicationCycleTime()
	{
		return CpuLoadCalculator().CommunicationCycleTime();
	}

	public ValueWithUnit CommunicationLoadPercentage()
	{
		return CpuLoadCalculator().CommunicationLoadPercentage();
	}

	public ValueWithUnit FailsafeRuntime()
	{
		return CpuLoadCalculator().FailsafeRuntime();
	}

	/// <summary>
	/// Each result is produced by whichever calculator matches the CPU at call time; this class
	/// adds no caching of results.
	/// </summary>
	public LoadCalculatorTaskWrapper<ValueWithUnit> FailsafeExtendedRuntime()
	{
		return CpuLoadCalculator().FailsafeExtendedRuntime();
	}

	public ValueWithUnit FailsafeReactionTimeMax()
	{
		return CpuLoadCalculator().FailsafeReactionTimeMax();
	}

	public LoadCalculatorTaskWrapper<ValueWithUnit> FailsafeExtendedReactionTimeMax()
	{
		return CpuLoadCalculator().FailsafeExtendedReactionTimeMax();
	}

	public ValueWithUnit FailsafeCycleTime()
	{
		return CpuLoadCalculator().FailsafeCycleTime();
	}

	public ValueWithUnit FailsafeLoadPercentage()
	{
		return CpuLoadCalculator().FailsafeLoadPercentage();
	}

	public ValueWithUnit MainObAsFactor()
	{
		return CpuLoadCalculator().MainObAsFactor();
	}

	public ValueWithUnit MainObRuntime()
	{
		return CpuLoadCalculator().MainObRuntime();
	}

	public ValueWithUnit MainObBaseRuntime()
	{
		return CpuLoadCalculator().MainObBaseRuntime();
	}

	public ValueWithUnit MainObAdditionalPlcRuntime()
	{
		return CpuLoadCalculator().MainObAdditionalPlcRuntime();
	}

	public ValueWithUnit MotionControlLoadPercentage()
	{
		return CpuLoadCalculator().MotionControlLoadPercentage();
	}

	public ValueWithUnit MotionControlRuntime()
	{
		return CpuLoadCalculator().MotionControlRuntime();
	}
	/// <summary>
	/// These flags are read live from the calculator for the current CPU; status calculators that
	/// hold an ICpuLoadCalculator read them through this interface.
	/// </summary>
	public bool SafeKinematicsCapable => CpuLoadCalculator().SafeKinematicsCapable;
	public bool SafeKinematicsEnabled => CpuLoadCalculator().SafeKinematicsEnabled;
	public bool MultiCarrierSystemsUnsupportedOrExceeded => CpuLoadCalculator().MultiCarrierSystemsUnsupportedOrExceeded;
	public bool SuperTrakUnsupportedOrExceeded => CpuLoadCalculator().SuperTrakUnsupportedOrExceeded;

	/// <summary>
	/// The setter writes to the current delegate only; if the CPU changes afterwards, the
	/// replacement calculator is created without this value, so it has to be set again.
	/// </summary>
	public ValueWithUnit SafeKinematicsAdditionalRuntime
	{
		get => CpuLoadCalculator().SafeKinematicsAdditionalRuntime;
		set => CpuLoadCalculator().SafeKinematicsAdditionalRuntime = value;
	}

	public ValueWithUnit SafeKinematicsDefaultAdditionalRuntime => CpuLoadCalculator().SafeKinematicsDefaultAdditionalRuntime;

	public LoadCalculatorTaskWrapper<ValueWithUnit> MainObExtendedRuntime()
	{
		return CpuLoadCalculator().MainObExtendedRuntime();
	}

	public LoadCalculatorTaskWrapper<ValueWithUnit> MainObExtensionPercentage()
	{
		return CpuLoadCalculator().MainObExtensionPercentage();
	}

	public ValueWithUnit MotionControlCycleTime()
	{
		return CpuLoadCalculator().MotionControlCycleTime();
	}

	public ValueWithUnit MotionControlCreditsStandardUsed()
	{
		return CpuLoadCalculator().MotionControlCreditsStandardUsed();
	}

	public ValueWithUnit MotionControlCreditsStandardMax()
	{
		return CpuLoadCalculator().MotionControlCreditsStandardMax();
	}

	public ValueWithUnit MotionControlCreditsExtendedUsed()
	{
		return CpuLoadCalculator().MotionControlCreditsExtendedUsed();
	}

	public ValueWithUnit MotionControlCreditsExtendedMax()
	{
		return CpuLoadCalculator().MotionControlCreditsExtendedMax();
	}

	/// <summary>
	/// The delegate's task is returned without awaiting it, so the calculator is chosen when this
	/// method is called, not when the task completes.
	/// </summary>
	public Task<ISchedule> LoadSchedule()
	{
		return CpuLoadCalculator().LoadSchedule();
	}

	public CpuLoads LoadPercentages()
	{
		return CpuLoadCalculator().LoadPercentages();
	}

	public CpuLoadStatus LoadStatus()
	{
		return CpuLoadCalculator().LoadStatus();
	}
}
