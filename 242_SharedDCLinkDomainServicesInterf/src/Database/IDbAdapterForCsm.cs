/*
 * Declares CSM data lookups: by order number, which may return null, or a non-null default.
 */
using Shared.DCLink.DomainModel;

namespace Shared.DCLink.DomainServices.Interfaces.Database;

public interface IDbAdapterForCsm
{

    CsmData? GetCsmData(string orderNumber);

    CsmData GetDefaultCsmData();
}
