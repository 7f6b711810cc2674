/*
 * Looks up one DriveCliq accessory by type and returns its order number. JobFunction returns an
 * empty entry list when the input is null, the adapter is null, or the requested article type is
 * not Accessories. Otherwise it reads every accessory from the adapter and keeps the first whose
 * Type equals the requested AccessoryType. Cancellation is checked once, just before that read.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;

public class SS_GetDriveCliqAccessory :
    ServiceBase<GetDriveCliqAccessoryInput, GetDriveCliqAccessoryResult>,
    ISS_GetDriveCliqAccessory
{
    /// <summary>
    /// Can be null, because the constructor does not check it; JobFunction treats a null adapter as
    /// a request with no result.
    /// </summary>
    private readonly IDBAdapterForDriveCliq _driveCliqDbAdapter;

    public SS_GetDriveCliqAccessory(
        IDBAdapterForDriveCliq driveCliqDbAdapter,
        IServiceInfrastructure serviceInfrastructure
    ) : base(serviceInfrastructure, TaskPriority.Low, 5u)
    {
        _driveCliqDbAdapter = driveCliqDbAdapter;
    }

    protected override GetDriveCliqAccessoryResult JobFunction(GetDriveCliqAccessoryInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Every early exit returns an empty list rather than null, so callers can always iterate
        // the entries.
        if (input is null || _driveCliqDbAdapter is null || input.ArticleType != DriveCliqArticleType.Accessories)
        {
            return new GetDriveCliqAccessoryResult(new List<DriveCliqConfiguratorResult>());
        }

        cancelToken.ThrowIfCancellationRequested();

        // If several accessories share a type, the first match wins and the rest are ignored.
        var accessory = _driveCliqDbAdapter
                            .GetDriveCliqAccessories()
                            .FirstOrDefault(x => x.Type.Equals(input.AccessoryType));

        if (accessory is null)
        {
            return new GetDriveCliqAccessoryResult(new List<DriveCliqConfiguratorResult>());
        }

        // A found accessory always yields exactly one entry.
        var allowedEntries = new List<DriveCliqConfiguratorResult>()
        {
            new DriveCliqConfiguratorResult(accessory.OrderNumber)
        };
        return new GetDriveCliqAccessoryResult(allowedEntries);
    }
}
