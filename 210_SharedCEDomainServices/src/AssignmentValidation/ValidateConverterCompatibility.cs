using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation;

/// <summary>
/// Defines the <see cref="ValidateConverterCompatibility" />
/// </summary>
public sealed class ValidateConverterCompatibility : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
{
    private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics;
    private readonly IFeatureToggleState _featureToggleState;

    /// <summary>
    /// Initializes a new instance of the <see cref="ValidateConverterCompatibility" /> class.
    /// </summary>
    /// <param name="dbAdapterForControlElectronics">The dbAdapterForControlElectronics<see cref="IDBAdapterForControlElectronics" /></param>
    /// <param name="featureToggleState">The featureToggleState<see cref="IFeatureToggleState" /></param>
    public ValidateConverterCompatibility(
        IDBAdapterForControlElectronics dbAdapterForControlElectronics,
        IFeatureToggleState featureToggleState)
    {
        _dbAdapterForControlElectronics = dbAdapterForControlElectronics;
        _featureToggleState = featureToggleState;
    }

    /// <summary>
    /// The HandleRequest
    /// </summary>
    /// <param name="input">The input<see cref="AssignmentValidationPipeInput" /></param>
    /// <param name="prevResult">The prevResult<see cref="AssignmentValidationData" /></param>
    /// <returns>The result<see cref="AssignmentValidationData" /></returns>
    protected override AssignmentValidationData HandleRequest(AssignmentValidationPipeInput input, AssignmentValidationData prevResult)
    {
        // With the toggle off, this step leaves the flag as it was; this step also skips the
        // validity check the other steps make.
        if (prevResult == null || !_featureToggleState.EnableCU3203)
        {
            return prevResult;
        }

        // A line module that fails the check stops the method at once, and the axes are not
        // checked.
        if (input.AssignedLineModules.Any(x => !_dbAdapterForControlElectronics.IsSupportedCuConverterCombination(input.ControlUnitInternalId!.Value, x.OrderNumber, string.Empty)))
        {
            prevResult.Flags.IncompatibleConverterError = true;
            return prevResult;
        }

        // The generation is read once so that it is not looked up again for every axis.
        var cuGen = _dbAdapterForControlElectronics.GetControlUnitDataById(input.ControlUnitInternalId!.Value).Generation;
        // This assignment overwrites the flag, so a true value from an earlier step is cleared
        // when every axis passes.
        prevResult.Flags.IncompatibleConverterError = input.AssignedAxes.Any(axis =>
        {
            // If CU is not CU320-3, and axis is CUA, then we can't check compatibility
            if (axis.HasCua && cuGen != ControlUnitGeneration.Gen3)
            {
                // An axis with a CUA counts as compatible unless the generation is Generation3.
                return false;
            }

            return !_dbAdapterForControlElectronics.IsSupportedCuConverterCombination(
                input.ControlUnitInternalId!.Value,
                axis.MotorModuleOrderNumber,
                string.Empty);
        });
        return prevResult;
    }
}
