/*
 * Turns a requirements model into the UI requirements view for a line module. A null model, an
 * error, unavailable requirements or a model of another type all yield RequirementsModelUI.Empty.
 * Otherwise it builds one list with the continuous and maximum motoring power rows, a second list
 * with the matching regenerative rows, and an empty third list.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.Common.Models;
using Desktop.Converter.UI.Backend.LineModule.Models;
using Desktop.Converter.UI.Frontend.Common.Models;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainServices.Interfaces.LineModule;

namespace Desktop.Converter.UI.Frontend.LineModule.Models;

/// <summary>
///     Responsible for generating the requirements models of line modules
/// </summary>
public class LineModuleRequirementFactory : BaseRequirementFactory
{
    /// <inheritdoc />
    public override RequirementsModelUI GetRequirementsData(BaseRequirementsModel requirementsModel)
    {
        // A null model counts as not pending.
        var isPending = requirementsModel?.Pending ?? false;
        // All three conditions must hold: the model exists, no error occurred, and requirements
        // are flagged available.
        var requirementsAvailable = requirementsModel != null && !requirementsModel.ErrorOccurred &&
                                    requirementsModel.RequirementsAvailable;
        var converterRequirements = RequirementsModelUI.Empty;

        if (requirementsModel is LineModuleRequirementsModel lineModuleRequirementsModel && requirementsAvailable)
        {
            // requirementsAvailable is always true inside this branch, so each power value is
            // formatted as available.
            NumericOutputValue continuousPower =
                GetPowerValue(lineModuleRequirementsModel.LineModuleRequirements.ContinuousPower, requirementsAvailable);
            NumericOutputValue maxPower =
                GetPowerValue(lineModuleRequirementsModel.LineModuleRequirements.MaxPower, requirementsAvailable);

            NumericOutputValue regenerativeContinuousPower =
                GetPowerValue(lineModuleRequirementsModel.LineModuleRequirements.RegenerativeContinuousPower,
                    requirementsAvailable);
            NumericOutputValue regenerativeMaxPower =
                GetPowerValue(lineModuleRequirementsModel.LineModuleRequirements.RegenerativeMaxPower,
                    requirementsAvailable);

            // Each row carries the same pending flag as the model.
            var powerRequirements =
                new List<DetailModel>
                {
                    new("ID_ApplicationRequirementsForLineModuleContinuousPower", continuousPower, isPending),
                    new("ID_ApplicationRequirementsForLineModuleMaximumPower", maxPower, isPending)
                };
            
            var regenerativePowerRequirements =
                    new List<DetailModel>
                    {
                        new("ID_ApplicationRequirementsForLineModuleContinuousRegenerativePower", regenerativeContinuousPower, isPending),
                        new("ID_ApplicationRequirementsForLineModuleMaximumRegenerativePower", regenerativeMaxPower, isPending)
                    };
            
            // The third list is always empty for line modules.
            converterRequirements = new RequirementsModelUI(powerRequirements, regenerativePowerRequirements, new List<DetailModel>());
        }

        return converterRequirements;
    }
}
