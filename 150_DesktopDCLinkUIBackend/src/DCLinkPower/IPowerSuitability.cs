/*
 * Exposes DC link power suitability values, their validation, and a flag for showing a busy
 * indicator.
 */
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.UI.Backend.DCLinkPower
{
    public interface IPowerSuitability
    {
        CalculatedPowerValues DcLinkPowerSuitabilityValues { get; }
        CalculatedPowerValuesValidation DcLinkPowerSuitabilityValuesValidation { get; }
        bool DcLinkPowerSuitabilityBusyIndicatorVisible { get; }
    }
}
