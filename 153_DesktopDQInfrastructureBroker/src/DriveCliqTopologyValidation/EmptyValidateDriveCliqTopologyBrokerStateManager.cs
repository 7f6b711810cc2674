/*
 * Keeps no result and no state for a DRIVE-CLiQ topology validation. Every setter and delete call
 * does nothing, GetResult returns null, and GetState reports Failed.
 */
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;

namespace Desktop.DQ.Infrastructure.Broker.DriveCliqTopologyValidation;

internal sealed class EmptyValidateDriveCliqTopologyBrokerStateManager : IBrokerStateManager<ValidateDriveCliqTopologyResult>
{
    public void DeleteResult()
    {
    }

    public void DeleteState()
    {
    }

    public ValidateDriveCliqTopologyResult? GetResult()
    {
        return null;
    }

    public ValidationState GetState()
    {
        // Failed is returned whatever was set before, because SetState discards its argument.
        return ValidationState.Failed;
    }

    public void SetResult(ValidateDriveCliqTopologyResult result)
    {
    }

    public void SetState(ValidationState validationState)
    {
    }
}
