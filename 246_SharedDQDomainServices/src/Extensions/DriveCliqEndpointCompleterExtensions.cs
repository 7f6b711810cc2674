/*
 * Completes a partial DRIVE-CLiQ endpoint by trying each completer that supports it, in ascending
 * Priority order, and stopping at the first successful fill. When none succeeds, full is set to
 * null and false is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Commons;

namespace Shared.DQ.DomainServices.Extensions;

public static class DriveCliqEndpointCompleterExtensions
{
    public static bool TryFillEndpoint(this IEnumerable<IDriveCliqEndpointCompleter> completers, DriveCliqEndpoint partial, out DriveCliqEndpoint full)
    {
        foreach (var completer in completers.Where(completer => completer.Supports(partial)).OrderBy(completer => completer.Priority))
        {
            if (completer.TryFill(partial, out full))
                return true;
        }

        full = null;
        return false;
    }
}
