/*
 * Copies the input's assignment entries into an array and returns them in the result, marking each
 * entry's compatibility with the control unit generation only when the EnableCU3203 toggle is on.
 * Execute returns an empty result for null or empty input. SetCuCompatibility reads the control
 * unit once and then asks the database adapter about each selected entry, setting the flag on the
 * entries the result wraps.
 */
using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainServices.Assignment;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using System.Threading;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.ApplicationServices.SS_Assignment;

public sealed class AssignmentServiceJob(
    IServiceInfrastructure serviceInfrastructure,
    IDBAdapterForControlElectronics dbAdapter,
    IFeatureToggleState featureToggleState)
    : ServiceJobExBase<AssignmentInput, AssignmentResult>(serviceInfrastructure)
{
    private readonly IDBAdapterForControlElectronics _dbAdapter = dbAdapter;
    private readonly IFeatureToggleState _featureToggleState = featureToggleState;

    public override AssignmentResult Execute(AssignmentInput? input, CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // Null input and an empty AssignmentInfos sequence both yield a default AssignmentResult,
        // so the control unit lookup is never made for them.
        if (input is null || !input.AssignmentInfos.Any())
        {
            return new AssignmentResult();
        }

        ControlUnitAssignmentInfo[] assignmentInfos = input.AssignmentInfos.ToArray();

        if (_featureToggleState.EnableCU3203)
        {
            SetCuCompatibility(assignmentInfos, input.ControlUnitInternalId);
        }

        return new AssignmentResult(assignmentInfos);
    }

    private void SetCuCompatibility(ControlUnitAssignmentInfo[] assignmentInfos, int cuInternalId)
    {
        var controlUnitData = _dbAdapter.GetControlUnitDataById(cuInternalId);
        // When the control unit id finds no data, the generation counts as Gen2, so axis entries
        // with a CUA are then skipped below.
        ControlUnitGeneration controlUnitGeneration = controlUnitData?.Generation ?? ControlUnitGeneration.Gen2;

        foreach (var axisAssignment in assignmentInfos)
        {
            // An entry is checked when it is not an axis assignment with HasCua set, or when the
            // unit is Gen3; for example, on a Gen2 unit an axis entry with HasCua true keeps
            // whatever IsCompatibleWithCuGeneration it already had.
            if (axisAssignment is not ControlUnitAxisAssignmentInfo { HasCua: true } ||
                controlUnitGeneration == ControlUnitGeneration.Gen3)
            {
                axisAssignment.IsCompatibleWithCuGeneration = _dbAdapter.IsSupportedCuConverterCombination(cuInternalId,
                    axisAssignment.OrderNumber, String.Empty);
            }
        }
    }
}
