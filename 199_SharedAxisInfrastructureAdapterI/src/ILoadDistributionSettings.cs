/*
 * Declares writes to an axis's load distribution on top of its read-only view. Each selection
 * setter takes its flag together with its values: gantry takes the asymmetric payload
 * distribution, group drive the motor count and maximum distribution, and main-sub the moving-load
 * distribution and tension torque.
 */
using Siemens.Sizer.Significance;

namespace Shared.Axis.Infrastructure.Adapter.Interfaces
{
  public interface ILoadDistributionSettings : IReadOnlyLoadDistributionSettings
  {
    void SetGantrySelection(bool isGantrySelected, SZDouble loadDistributionOfAsymmetricPayload);
    void SetGroupDriveSelection(bool isGroupDriveSelected, int numberOfMotors, SZDouble maxLoadDistribution);
    /// <summary>
    /// Changing the motor count also requires the maximum load distribution.
    /// </summary>
    void SetNumberOfMotors(int numberOfMotors, SZDouble maxLoadDistribution);
    void SetMaxLoadDistribution(SZDouble maxLoadDistribution);
    void SetLoadDistributionOfAsymmetricPayload(SZDouble loadDistributionOfAsymmetricPayload);
    void SetMainSubSelection(bool isMainSubSelected, SZDouble loadDistributionOfMovingLoad, SZDouble tensionTorque);
    void SetLoadDistributionOfMovingLoad(SZDouble loadDistributionOfMovingLoad);
    void SetTensionTorque(SZDouble tensionTorque);
  }
}
