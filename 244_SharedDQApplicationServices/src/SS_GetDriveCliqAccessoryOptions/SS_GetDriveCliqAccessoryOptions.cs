/*
 * Looks up a DRIVE-CLiQ accessory by order number through a database adapter and returns the
 * accessory's Type in the result. A null or empty order number, a missing adapter, or an unknown
 * accessory each give a result holding null.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DQ.DomainServices.Interfaces.Database;
using System.Threading;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;

public class SS_GetDriveCliqAccessoryOptions :
    ServiceBase<GetDriveCliqAccessoryOptionsInput, GetDriveCliqAccessoryOptionsResult>,
    ISS_GetDriveCliqAccessoryOptions
{
    private const int MaxRequestTableSize = 5;
    /// <summary>
    /// The adapter may be null; the null-conditional call below then treats the lookup as not
    /// found.
    /// </summary>
    private IDBAdapterForDriveCliq _dbAdapterForDriveCliq;

    public SS_GetDriveCliqAccessoryOptions(
        IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForDriveCliq dbAdapterForDriveCliq)
        : base(
            serviceInfrastructure,
            TaskPriority.Normal,
            MaxRequestTableSize)
    {
        _dbAdapterForDriveCliq = dbAdapterForDriveCliq;
    }

    protected override GetDriveCliqAccessoryOptionsResult JobFunction(
        GetDriveCliqAccessoryOptionsInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // Null or empty order numbers return before any database query is made.
        if (string.IsNullOrEmpty(input.OrderNumber))
        {
            return new GetDriveCliqAccessoryOptionsResult(null);
        }
        var driveCliqAccessory = _dbAdapterForDriveCliq?.GetDriveCliqAccessory(input.OrderNumber);

        if (driveCliqAccessory == null)
        {
            return new GetDriveCliqAccessoryOptionsResult(null);
        }
        return new GetDriveCliqAccessoryOptionsResult(driveCliqAccessory.Type);
    }
}
