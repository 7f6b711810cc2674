/*
 * Combines the motion and failsafe status calculators for devices that use both features. The
 * overall status is the combined requirement status whenever it is not Okay; only an Okay result
 * falls through to a load check. That check adds the motion, failsafe and communication load
 * percentages and compares the sum with 45 % and 80 %.
 */
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Status;

class MotionAndFailsafeStatusCalculator : IStatusCalculator
{
  private readonly ICpuLoadCalculator _loadCalculator;
  private readonly MotionStatusCalculator _motionStatusCalculator;
  private readonly FailsafeStatusCalculator _failsafeStatusCalculator;

  public MotionAndFailsafeStatusCalculator(
    ICpuLoadCalculator loadCalculator,
    MotionStatusCalculator motionStatusCalculator,
    FailsafeStatusCalculator failsafeStatusCalculator)
  {
    _loadCalculator = loadCalculator;
    _motionStatusCalculator = motionStatusCalculator;
    _failsafeStatusCalculator = failsafeStatusCalculator;
  }

  public ValueWithUnit LoadLimitCritical => 45.As(Unit.Percent);
  public ValueWithUnit LoadLimitExceeded => 80.As(Unit.Percent);

  public CpuLoadStatus StatusOverall()
  {
    CpuLoadStatus statusBasedOnReq = StatusByRequirements();
    // Any requirement problem, Inconclusive included, is reported without looking at the load.
    return statusBasedOnReq != CpuLoadStatus.Okay ? statusBasedOnReq : StatusByLoad();
  }


  public CpuLoadStatus StatusByLoad()
  {
    // Example: 20 % + 15 % + 12 % = 47 %, which is above 45 % and at most 80 %, so the result is
    // Warning.
    var load = _loadCalculator.MotionControlLoadPercentage()
      + _loadCalculator.FailsafeLoadPercentage()
      + _loadCalculator.CommunicationLoadPercentage();
    // Both limits are inclusive: exactly 45 % is Okay and exactly 80 % is Warning.
    return load switch
    {
      _ when load <= LoadLimitCritical => CpuLoadStatus.Okay,
      _ when load <= LoadLimitExceeded => CpuLoadStatus.Warning,
      _ => CpuLoadStatus.CriticalLoadExceeded
    };
  }

  public CpuLoadStatus StatusByRequirements()
  {
    CpuLoadStatus motionStatusBasedOnReq = _motionStatusCalculator.StatusByRequirements();
    CpuLoadStatus failsafeStatusBasedOnReq = _failsafeStatusCalculator.StatusByRequirements();
    // Codes at or above Critical (the requirement failures) outrank the rest, so the higher of the two codes is returned.
    if ((int)motionStatusBasedOnReq >= (int)CpuLoadStatus.Critical || (int)failsafeStatusBasedOnReq >= (int)CpuLoadStatus.Critical)
      return (int)motionStatusBasedOnReq < (int)failsafeStatusBasedOnReq ? failsafeStatusBasedOnReq : motionStatusBasedOnReq;
    // With no critical result on either side, one Okay side is enough to make the combined result
    // Okay.
    if (motionStatusBasedOnReq == CpuLoadStatus.Okay || failsafeStatusBasedOnReq == CpuLoadStatus.Okay)
      return CpuLoadStatus.Okay;
    // Inconclusive is returned only when neither side could decide.
    if (motionStatusBasedOnReq == CpuLoadStatus.Inconclusive && failsafeStatusBasedOnReq == CpuLoadStatus.Inconclusive)
      return CpuLoadStatus.Inconclusive;
    // For any other mix, the side with the higher status code wins.
    return (int)motionStatusBasedOnReq < (int)failsafeStatusBasedOnReq ? failsafeStatusBasedOnReq : motionStatusBasedOnReq;
  }
}
