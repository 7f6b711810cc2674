using System.Collections.Generic;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.ApplicationServices.Common;

namespace Shared.Converter.ApplicationServices.LineModule.Combi.Common;

/// <summary>
/// Extension class for <see cref="AxisValidationInputForDetails"/>
/// </summary>
public static class AxisValidationInputExtensions
{
    /// <summary>
    /// Clones the instance and replaces the new <see cref="CombiMotorModuleDetailsInput"/> on cloned object.
    /// </summary>
    /// <param name="input">The <see cref="AxisValidationInputForDetails"/>.</param>
    /// <param name="newInternalMotorModulesInput">The new <see cref="CombiMotorModuleDetailsInput"/>.</param>
    /// <returns>Cloned <see cref="AxisValidationInputForDetails"/>.</returns>
    public static AxisValidationInputForDetails CloneWithNewInternalMotorModules(
        this AxisValidationInputForDetails input,
        Dictionary<CombiSlotId, CombiMotorModuleDetailsInput> newInternalMotorModulesInput)
    {
        if (input == null)
            return null;

        // Only the internal axes are replaced; expansion axes and the pulse frequency limit are
        // shared with the source by reference, not cloned.
        return new AxisValidationInputForDetails(newInternalMotorModulesInput, input.ExpansionAxes, input.CpuPulseFrequencyLimitForConverter);
    }
}
