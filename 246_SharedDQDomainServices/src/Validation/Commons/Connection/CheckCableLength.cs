/*
 * Pipeline step that flags a connection's cable as too short. It compares the length that
 * DriveCliqCableHelper derives from the connection and the DriveCLiQ database adapter against the
 * connection's recommended length.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Shared.DQ.DomainServices.Validation.Commons.Connection;
public sealed class CheckCableLength : PipeBase<ConnectionValidationPipeInput, ConnectionValidationPipeResult>
{
    private readonly IDBAdapterForDriveCliq _driveCliqDbAdapter;

    public CheckCableLength(IDBAdapterForDriveCliq driveCliqDbAdapter)
    {
        _driveCliqDbAdapter = driveCliqDbAdapter;
    }

    protected override ConnectionValidationPipeResult HandleRequest(ConnectionValidationPipeInput input, ConnectionValidationPipeResult prevResult)
    {
        // Only Basic configurations that have a recommended length are measured. Every other case
        // returns prevResult untouched.
        if (input?.Connection?.RecommendedCableLength is null ||
            input.Connection.CableConnectorsConfiguration.CableConfigurationOption != DomainModel.Enums.CableConfigurationOptions.Basic)
        {
            return prevResult;
        }

        // This step only ever sets ShortCable and never clears it, so a true value from an earlier
        // step survives a cable that is long enough.
        if (DriveCliqCableHelper.GetCableLengthOfConnection(input.Connection, _driveCliqDbAdapter).IsLesserThan(
                input.Connection.RecommendedCableLength.Value))
        {
            prevResult.Flags.ShortCable = true;
        }

        return prevResult;
    }
}
