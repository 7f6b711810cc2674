using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.RampUp;

namespace Shared.Common.DomainServices.Interfaces;

/// <summary>
/// Gives the powers due to ramp up / ramp down that the DC link power calculation adds.
/// </summary>
public interface IRampUpPowerCalculator : ICloneable<IRampUpPowerCalculator>
{
    RampUpPowerResult CalculateRampUp();
}
