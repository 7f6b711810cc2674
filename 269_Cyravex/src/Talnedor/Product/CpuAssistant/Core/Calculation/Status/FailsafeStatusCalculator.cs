/*
 * Determines a failsafe load status for a CPU by first checking the static requirements of the CPU
 * article and the device's motion configuration. Only when all of these pass does it compare the
 * failsafe load percentage against fixed limits of 90 % and 100 %. The requirement checks run in a
 * fixed order and return the first failing status, so an unsupported CPU outranks safe kinematics,
 * which outranks SuperTrak, which outranks multi-carrier problems. All load figures and CPU flags
 * come from the injected ICpuLoadCalculator and are read at call time.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Status;

internal class FailsafeStatusCalculator : IStatusCalculator
{
	private readonly Device _device;
	private readonly ICpuLoadCalculator _loadCalculator;
	private readonly IProductService _productService;
	private readonly MotionControlDeviceAnalyzer _motionControlDeviceAnalyzer;

	public FailsafeStatusCalculator(Device device, ICpuLoadCalculator loadCalculator,
		IProductService productService)
	{
		_device = device;
		_loadCalculator = loadCalculator;
		_productService = productService;
		_motionControlDeviceAnalyzer = new MotionControlDeviceAnalyzer();
	}

	public ValueWithUnit LoadLimitCritical => ValueWithUnit.Create(90, Unit.Percent);

	public ValueWithUnit LoadLimitExceeded => ValueWithUnit.Create(100, Unit.Percent);

	public CpuLoadStatus StatusOverall()
	{
		var staticLoadStatus = StatusByRequirements();
		if (staticLoadStatus != CpuLoadStatus.Okay)
			return staticLoadStatus;

		return StatusByLoad();
	}

	public CpuLoadStatus StatusByLoad()
	{
		// Both boundaries are inclusive: 90 % is Okay, 95 % and 100 % are Warning, and 100.1 % is
		// CriticalLoadExceeded.
		if (_loadCalculator.FailsafeLoadPercentage() <= LoadLimitCritical)
			return CpuLoadStatus.Okay;

		if (_loadCalculator.FailsafeLoadPercentage() <= LoadLimitExceeded)
			return CpuLoadStatus.Warning;

		return CpuLoadStatus.CriticalLoadExceeded;
	}

	public CpuLoadStatus StatusByRequirements()
	{
		// The CPU is unsupported when its order number is not a CPU article, or when motion is
		// enabled on the device but the CPU is not a motion control CPU; an empty CpuMlfb goes
		// through the same checks.
		if (!_motionControlDeviceAnalyzer.IsArticleCpu(_productService, _loadCalculator.CpuMlfb) ||
		    (_motionControlDeviceAnalyzer.IsMotionEnabled(_device)
		     && !_motionControlDeviceAnalyzer.IsMotionControlCpu(_productService, _loadCalculator.CpuMlfb)))
		{
			return CpuLoadStatus.CriticalUnsupportedCpu;
		}

		// A CPU that passes the motion checks is still rejected unless its article is marked
		// failsafe.
		if (!CpuIsFailsafeCpu())
		{
			return CpuLoadStatus.CriticalUnsupportedCpu;
		}

		if (IsSafeKinematicsEnabledButUnsupported())
		{
			return CpuLoadStatus.CriticalSafeKinematicsUnsupported;
		}

		if (IsSuperTrakSelectedButUnsupportedOrExceeded())
		{
			return CpuLoadStatus.CriticalSuperTrakUnsupported;
		}

		if (IsMultiCarrierSystemsSelectedButUnsupportedOrExceeded())
		{
			return CpuLoadStatus.CriticalMultiCarrierSystemsUnsupported;
		}

		return CpuLoadStatus.Okay;
	}

	private bool IsMultiCarrierSystemsSelectedButUnsupportedOrExceeded()
	{
		return _loadCalculator.MultiCarrierSystemsUnsupportedOrExceeded;
	}

	private bool IsSuperTrakSelectedButUnsupportedOrExceeded()
	{
		return _loadCalculator.SuperTrakUnsupportedOrExceeded;
	}

	private bool IsSafeKinematicsEnabledButUnsupported()
	{
		// This fails only when safe kinematics is enabled on a CPU without that capability; a
		// disabled feature, or an enabled one on a capable CPU, passes.
		return _loadCalculator.SafeKinematicsEnabled && !_loadCalculator.SafeKinematicsCapable;
	}

	private bool CpuIsFailsafeCpu()
	{
		// The CPU's IsFailsafe article property, read as a boolean.
		return _productService.GetArticlePropertyValue(_loadCalculator.CpuMlfb, "IsFailsafe").AsBool();
	}
}
