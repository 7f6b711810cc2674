/*
 * Carries line-module requirement state for the UI: the base availability, pending, error and
 * base-type flags, plus optional power requirements built from DC-link power values.
 */
using Desktop.Converter.UI.Backend.Common.Models;
using Shared.Converter.DomainServices.Interfaces.LineModule;

namespace Desktop.Converter.UI.Backend.LineModule.Models;

public class LineModuleRequirementsModel : BaseRequirementsModel
{
    public LineModuleRequirementsUI LineModuleRequirements { get; }

    public LineModuleRequirementsModel(bool requirementsAvailable, bool pending, bool errorOccurred, bool baseTypeSelected = false, LineModuleRequirementsUI lineModuleRequirements = null)
        : base(requirementsAvailable, pending, errorOccurred, baseTypeSelected)
    {
        LineModuleRequirements = lineModuleRequirements;
    }
}

public class LineModuleRequirementsUI : PowerRequirementsOnDcLink
{
    /// <summary>
    /// Copies the four continuous and maximum powers, motoring and regenerative, from the source; a
    /// null source throws.
    /// </summary>
    public LineModuleRequirementsUI(PowerRequirementsOnDcLink requirementsOnDcLink)
        : base(requirementsOnDcLink.ContinuousPower, requirementsOnDcLink.MaxPower, requirementsOnDcLink.RegenerativeContinuousPower, requirementsOnDcLink.RegenerativeMaxPower)
    {
    }
}
