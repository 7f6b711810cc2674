/*
 * Supplies the list of catalog information entries.
 */
using System.Collections.Generic;
using Cyravex.Base.ValueObjects.CatalogInfos;

namespace Cyravex.Base.Services;

public interface ICatalogInfosService
{
    IEnumerable<CatalogInfoData> GetCatalogInfos();
}
