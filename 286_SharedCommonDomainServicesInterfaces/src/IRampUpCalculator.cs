using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.RampUp;

namespace Shared.Common.DomainServices.Interfaces;

/// <summary>
/// Calculates the ramp up / ramp down of the drive of an axis (times, powers and curves).
/// </summary>
public interface IRampUpCalculator : ICloneable<IRampUpCalculator>
{
    RampUpResult CalculateRampUp(CancellationToken cancelToken);

    /// <summary>
    /// The peak powers of the ramps (null when the ramp time exceeds its limit) and whether it does.
    /// </summary>
    (double? maxRampUp, double? maxRampDown, double? maxInfeedRampUp, double? maxInfeedRampDown,
        bool rampUpDownTimeExceedsLimit) CalculateRampUpPowerData();
}
