using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;

namespace Desktop.DQ.UI.Frontend.Commons.Extensions;

/// <summary>
/// Represents an extension class that contains methods for working with endpoints of Drive-CLiQ.
/// </summary>
public static class DriveCliqEndpointExtensions
{
    /// <summary>
    /// Determines whether the specified DriveCliqEndpoint object has the safety.
    /// </summary>
    /// <param name="endpoint">The DriveCliqEndpoint object.</param>
    /// <returns>true if the DriveCliqEndpoint object has safety; otherwise, false.</returns>
    public static bool HasSafety(this DriveCliqEndpoint endpoint)
    {
        // Only motor modules and frequency converters carry axes with a safety category; every
        // other device, and null, reports no safety.
        if(endpoint is null || !endpoint.EndpointDevice.IsMotorModuleOrFrequencyConverter())
        {
            return false;
        }

        var axes = endpoint.GetAxes();
        if(axes == null)
        {
            return false;
        }

        // One axis with any category other than None is enough; an empty axis list gives false.
        return axes.Any(x => x.SafetyCategory != SafetyCategory.None);
    }
}
