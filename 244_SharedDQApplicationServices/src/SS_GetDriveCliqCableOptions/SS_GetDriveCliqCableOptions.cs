/*
 * Turns a DriveCliq cable order number into its option set: connectors at both ends, 24V cores,
 * trailability and length. The cable record is looked up by order number. For fixed-length cables,
 * the length comes from the record. For other cables, the length must be parsed from the order
 * number by DriveCliqLengthConfigurator. An empty order number, an unknown cable, or a failed
 * parse returns a default-constructed result.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces.Database;
using System.Threading;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;

public class SS_GetDriveCliqCableOptions :
    ServiceBase<GetDriveCliqCableOptionsInput, GetDriveCliqCableOptionsResult>,
    ISS_GetDriveCliqCableOptions
{
    /// <summary>
    /// Not readonly, and the lookup goes through ?. so a null adapter acts like an unknown order
    /// number.
    /// </summary>
    private IDBAdapterForDriveCliq _dbAdapterForDriveCliq;

    public SS_GetDriveCliqCableOptions(IServiceInfrastructure serviceInfrastructure, IDBAdapterForDriveCliq dbAdapterForDriveCliq)
        : base(serviceInfrastructure, TaskPriority.Low, 5u)
    {
        _dbAdapterForDriveCliq = dbAdapterForDriveCliq;
    }
    protected override GetDriveCliqCableOptionsResult JobFunction(GetDriveCliqCableOptionsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // A null or empty order number stops before any database access.
        if (string.IsNullOrEmpty(input.OrderNumber))
        {
            return new GetDriveCliqCableOptionsResult();
        }

        cancelToken.ThrowIfCancellationRequested();

        var driveCliqCable = _dbAdapterForDriveCliq?.GetDriveCliqCableByOrderNumber(input.OrderNumber);
        if (driveCliqCable == null)
        {
            return new GetDriveCliqCableOptionsResult();
        }

        // With a fixed length step, the order number is not parsed. A missing FixedLength gives a
        // length of 0.
        if (driveCliqCable.LengthStep == DriveCliqLengthStep.Fixed)
        {
            return new GetDriveCliqCableOptionsResult(
                        articleType: DriveCliqArticleType.Cable,
                        motorEnd: driveCliqCable.MotorEndConnector,
                        moduleEnd: driveCliqCable.ModuleEndConnector,
                        has24VCores: driveCliqCable.Has24VCore,
                        isTrailable: driveCliqCable.IsTrailable,
                        length: driveCliqCable.FixedLength?.Value ?? 0);
        }

        // Try to Parse the length from OrderNumber 
        if (new DriveCliqLengthConfigurator().TryParse(input.OrderNumber, out double parsedLength))
        {
            // The connector, core and trailability values come from the database record, as in the
            // fixed branch; only the length comes from the order number.
            return new GetDriveCliqCableOptionsResult(
                        articleType: DriveCliqArticleType.Cable,
                        motorEnd: driveCliqCable.MotorEndConnector,
                        moduleEnd: driveCliqCable.ModuleEndConnector,
                        has24VCores: driveCliqCable.Has24VCore,
                        isTrailable: driveCliqCable.IsTrailable,
                        length: parsedLength);
        }

        // The cable exists but no length could be parsed, so the caller gets the same empty result
        // as for an unknown cable.
        return new GetDriveCliqCableOptionsResult();
    }
}
