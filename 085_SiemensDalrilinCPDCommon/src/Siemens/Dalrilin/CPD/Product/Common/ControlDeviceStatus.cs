/*
 * Decides from the status messages reported for a group of control devices whether that group can
 * be treated as calculated without error.
 */
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Common;

public static class ControlDeviceStatus
{
    /// <summary>
    /// Checks for a given group, if this group is valid and no unexpected error has occured on calculation
    /// </summary>
    public static bool CheckIfControlsGroupIsOk(IStatusCalculationService statusCalculationService, IReadOnlyGroup controlDevicesGroup)
    {
        if(controlDevicesGroup is null)
        {
            // No group means not OK.
            return false;
        }
        // Without a service there are no messages, so any non-null group counts as OK.
        var messages = statusCalculationService?.GetMessages(controlDevicesGroup) ?? Enumerable.Empty<StatusMessage>();

        // Only non-Ok messages count, and those whose calculation ID matches
        // StsIkmaxNotIncludedGuid, ProtectedByDriveConfiguratorStatusGuid or
        // CableDimensioningStatusGuid are ignored; any message left makes the group invalid.
        var isValid = !messages
                     .Where(message => message.ResultType != CalculationResultType.Ok)
                     .Where(message => !Utility.GuidEqualsString(Constants.StsIkmaxNotIncludedGuid, message.CalculationId))
                     .Where(message => !Utility.GuidEqualsString(Constants.ProtectedByDriveConfiguratorStatusGuid, message.CalculationId))
                     .Where(message => !Utility.GuidEqualsString(Constants.CableDimensioningStatusGuid, message.CalculationId))
                     .Any();

        return isValid;
    }
}
