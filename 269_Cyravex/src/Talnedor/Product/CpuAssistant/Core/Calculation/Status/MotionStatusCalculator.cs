/*
 * Rates the CPU load status for motion control alone. StatusByRequirements runs three checks in
 * order: the motion clock cycle against the CPU's minimum, the motion features the device uses
 * against what the CPU supports, and the motion credits used against the maximum. The first result
 * that is not Okay is returned. Only when every check passes does StatusOverall compare the motion
 * load percentage with 45 % and 65 %. CPU capabilities are read as article properties for the
 * calculator's CpuMlfb through the product service, and the device's configured features come from
 * the motion control helper.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Status;

class MotionStatusCalculator : IStatusCalculator
{
  private readonly Device _device;
  private readonly ICpuLoadCalculator _loadCalculator;
  private readonly IProductService _productService;
  private readonly MotionControlService _helper;

  public MotionStatusCalculator(
    Device device,
    ICpuLoadCalculator loadCalculator,
    IProductService productService,
    MotionControlService helper)
  {
    _device = device;
    _loadCalculator = loadCalculator;
    _productService = productService;
    _helper = helper;
  }

  public ValueWithUnit LoadLimitCritical => 45.As(Unit.Percent);
  /// <summary>
  /// This exceeded limit is lower than the 80 % used for combined motion and failsafe load.
  /// </summary>
  public ValueWithUnit LoadLimitExceeded => 65.As(Unit.Percent);

  public CpuLoadStatus StatusOverall()
  {
    CpuLoadStatus statusBasedOnReq = StatusByRequirements();
    return statusBasedOnReq != CpuLoadStatus.Okay ? statusBasedOnReq : StatusByLoad();
  }

  public CpuLoadStatus StatusByLoad()
  {
    var load = _loadCalculator.MotionControlLoadPercentage();
    // Without a load value the status is Inconclusive rather than Okay.
    if (load.IsNull) return CpuLoadStatus.Inconclusive;
    // Both limits are inclusive, e.g. exactly 65 % is Warning and 65.1 % is CriticalLoadExceeded.
    return load switch
    {
      _ when load <= LoadLimitCritical => CpuLoadStatus.Okay,
      _ when load <= LoadLimitExceeded => CpuLoadStatus.Warning,
      _ => CpuLoadStatus.CriticalLoadExceeded
    };
  }

  public CpuLoadStatus StatusByRequirements()
  {
    // The order sets which failure is reported: a clock that is too short hides both feature and
    // credit problems.
    CpuLoadStatus statusBasedOnClock = StatusByMotionClockCycle();
    if(statusBasedOnClock != CpuLoadStatus.Okay)
      return statusBasedOnClock;
    
    var statusBasedOnMotionSupport = StatusByMotionSupport();
    if (statusBasedOnMotionSupport != CpuLoadStatus.Okay)
      return statusBasedOnMotionSupport;

    var statusBasedOnCredits = StatusByCreditSystem();
    return statusBasedOnCredits;
  }

  private CpuLoadStatus StatusByMotionClockCycle()
  {
    if (IsMotionCycleBelowMinimum())
      return CpuLoadStatus.CriticalMotionClockTooLow;

    return CpuLoadStatus.Okay;
  }

  private bool IsMotionCycleBelowMinimum()
  {
    var cpuMlfb = _loadCalculator.CpuMlfb;
    // With no article code, or with no motion cycle on the next check, the clock check passes
    // instead of failing.
    if(string.IsNullOrEmpty(cpuMlfb)) return false;
    var motionCycle = _loadCalculator.MotionControlCycleTime();
    if(motionCycle.IsNull) return false;
    var minMotionCycle = _productService.GetArticlePropertyValue(cpuMlfb, "MinMotionCycle");
    // Example: a minimum of 0.5 ms and a cycle of 0.25 ms gives true; a cycle equal to the minimum
    // passes.
    return minMotionCycle > motionCycle;
  }

  /// <summary>
  /// Both credit kinds map to the same status, so the order only decides whether the extended
  /// credits are queried at all.
  /// </summary>
  private CpuLoadStatus StatusByCreditSystem()
  {
    if (CreditsStandardExceeded())
      return CpuLoadStatus.CriticalCreditSystemExceeded;
    if (CreditsExtendedExceeded())
      return CpuLoadStatus.CriticalCreditSystemExceeded;
    return CpuLoadStatus.Okay;
  }

  private bool CreditsExtendedExceeded()
  {
    // Only strictly more than the maximum fails; using exactly the maximum is allowed.
    return _loadCalculator.MotionControlCreditsExtendedUsed() > _loadCalculator.MotionControlCreditsExtendedMax();
  }

  private bool CreditsStandardExceeded()
  {
    return _loadCalculator.MotionControlCreditsStandardUsed() > _loadCalculator.MotionControlCreditsStandardMax();
  }

  private CpuLoadStatus StatusByMotionSupport()
  {
    // A CPU that is not motion capable makes the whole requirement result Inconclusive, which
    // skips the remaining feature checks, the credit check and, in StatusOverall, the load check.
    if (!IsMotionCapableCpu())
      return CpuLoadStatus.Inconclusive;
    if(!HasSufficientMotionControlLevel())
      return CpuLoadStatus.CriticalUnsupportedCpu;
    // The remaining feature checks return at the first unsupported feature; five of them share
    // CriticalUnsupportedCpu, so the code does not tell which feature failed.
    if (HasUnsupportedCamDiscs())
      return CpuLoadStatus.CriticalUnsupportedCpu;
    if (HasUnsupportedUserDefinedKinematics())
      return CpuLoadStatus.CriticalUnsupportedCpu;
    if (HasUnsupportedAxesUpTo4D())
      return CpuLoadStatus.CriticalUnsupportedCpu;
    if (HasUnsupportedAxesMoreThan4D())
      return CpuLoadStatus.CriticalUnsupportedCpu;
    if (HasUnsupportedMotionInterpreter())
      return CpuLoadStatus.CriticalUnsupportedCpu;
    if (IsMultiCarrierSystemsSelectedButUnsupportedOrExceeded())
      return CpuLoadStatus.CriticalMultiCarrierSystemsUnsupported;
    if (IsSuperTrakSelectedButUnsupportedOrExceeded())
      return CpuLoadStatus.CriticalSuperTrakUnsupported;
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

  private bool HasUnsupportedCamDiscs()
  {
    var cam600Number = _helper.GetCamDisc600Number(_device);
    var cam6kNumber = _helper.GetCamDisc6KNumber(_device);
    // A count counts as selected whenever it is not exactly zero.
    bool cam600Selected = !cam600Number.Equals(0.As(Unit.Number));
    bool cam6kSelected = !cam6kNumber.Equals(0.As(Unit.Number));
    if (!cam600Selected && !cam6kSelected)
      return false;
    // A selected cam disc type is unsupported when the CPU's segment property for it equals zero,
    // e.g. three 600-point cam discs on a CPU whose Cam600Seg property is 0 give true.
    return (cam600Selected &&
            _productService.GetArticlePropertyValue(_loadCalculator.CpuMlfb, "MotionControlExtMcRessourcesCam600Seg")
              .Equals(0.As(Unit.Number)))
            || (cam6kSelected && _productService.GetArticlePropertyValue(_loadCalculator.CpuMlfb, "MotionControlExtMcRessourcesCam6KSeg")
              .Equals(0.As(Unit.Number)));
  }

  private bool HasUnsupportedMotionInterpreter()
  {
    // A CPU that cannot run the interpreter is fine as long as no interpreter is configured.
    return !IsMotionControlInterpreterCapableCpu() && HasMotionInterpreter();
  }

  private bool IsMotionControlInterpreterCapableCpu()
  {
    var articleCode = _loadCalculator.CpuMlfb;
    // An empty article code is treated as lacking the capability.
    if (string.IsNullOrEmpty(articleCode)) return false;
    return _productService.GetArticlePropertyValue(articleCode, "MotionControlMotionInterpreter").AsBool();
  }

  private bool HasMotionInterpreter()
  {
    return _helper.ConfiguredMotionInterpreters(_device) > 0;
  }

  private bool HasSufficientMotionControlLevel()
  {
    var mcLevel = _helper.SelectedMotionControlLevel(_device);
    // A device with no selected motion control level passes this check.
    return mcLevel == null 
           || _helper.HasArticleMatchingMotionControlCapability(_productService, _loadCalculator.CpuMlfb, mcLevel);
  }

  private bool HasUnsupportedAxesUpTo4D()
  {
    // The same pattern applies to every kinematics check: a failure needs both a missing CPU
    // capability and a configured feature.
    return !Is4DAxesCapable() && HasAxesUpTo4D();
  }

  private bool HasAxesUpTo4D()
  {
    return _helper.HasKinematicsUpTo4D(_device);
  }

  private bool Is4DAxesCapable()
  {
    var articleCode = _loadCalculator.CpuMlfb;
    if (string.IsNullOrEmpty(articleCode)) return false;
    return _productService.GetArticlePropertyValue(articleCode, "MotionControlKinematicsWithUpTo4InterpolatingAxes").AsBool();
  }

  private bool HasUnsupportedAxesMoreThan4D()
  {
    return !IsMoreThan4DAxesCapable() && HasAxesMoreThan4D();
  }

  private bool HasAxesMoreThan4D()
  {
    return _helper.HasKinematicsMoreThan4D(_device);
  }

  private bool IsMoreThan4DAxesCapable()
  {
    var articleCode = _loadCalculator.CpuMlfb;
    if (string.IsNullOrEmpty(articleCode)) return false;
    return _productService.GetArticlePropertyValue(articleCode, "MotionControlKinematicsWith5OrMoreInterpolatingAxes")
      .AsBool();
  }

  private bool HasUnsupportedUserDefinedKinematics()
  {
    return !IsUserDefinedKinematicsCapable() && HasUserDefinedKinematics();
  }

  private bool HasUserDefinedKinematics()
  {
    return _helper.HasAnyUserDefinedKinematicsValue(_device);
  }

  private bool IsUserDefinedKinematicsCapable()
  {
    var articleCode = _loadCalculator.CpuMlfb;
    if (string.IsNullOrEmpty(articleCode)) return false;
    return _productService.GetArticlePropertyValue(articleCode, "MotionControlUserDefinedKinematics").AsBool();
  }

  private bool IsMotionCapableCpu()
  {
    var articleCode = _loadCalculator.CpuMlfb;
    // The article must be both a CPU and a motion control CPU.
    return _helper.IsArticleCpu(_productService, articleCode)
           && _helper.IsMotionControlCpu(_productService, articleCode);
  }
}
