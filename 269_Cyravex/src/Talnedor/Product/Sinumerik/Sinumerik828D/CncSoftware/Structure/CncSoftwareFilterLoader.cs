/*
 * Reads the 828D CncSoftwareFilter entries from their JSON through the static GenericJsonLoader on
 * every call. BasicDeviceTypeHelper creates it directly for its Max* lookups.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.Structure;

internal class CncSoftwareFilterLoader : ICncSoftwareFilterLoader
{
    public IEnumerable<CncSoftwareFilter> LoadItems()
    {
        return GenericJsonLoader.LoadItems<CncSoftwareFilter>("Cyravex.Tst.Product.Sinumerik.Sinumerik828D.CncSoftware.Structure.CncSoftwareFilters.json");
    }
}
