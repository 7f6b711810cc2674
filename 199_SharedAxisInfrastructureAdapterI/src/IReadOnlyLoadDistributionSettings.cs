/*
 * Declares read access to an axis's load distribution. It covers gantry settings with the
 * asymmetric payload distribution, group drive with motor count and maximum distribution, and
 * main-sub with moving-load distribution and tension torque, plus the combined settings objects.
 */
using Shared.Load.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Axis.Infrastructure.Adapter.Interfaces
{
  public interface IReadOnlyLoadDistributionSettings
  {
    string GetGantryGroupId();
    bool IsGantry();
    bool GetGroupDriveSelection();
    int GetNumberOfMotors();
    SZDouble GetMaxLoadDistribution();
    SZDouble GetLoadDistributionOfAsymmetricPayload();
    GantrySettings GetGantrySettings();

    string GetGroupName();
    bool IsFollowingOrSubAxis();
    bool IsMainSub();
    string GetMainSubGroupId();
    SZDouble GetLoadDistributionOfMovingLoad();
    SZDouble GetTensionTorque();
    MainSubSettings GetMainSubSettings();
    LoadDistribution GetLoadDistribution();
  }
}
