/*
 * Declares database lookups for DC link parts by order number. Converter data also needs short
 * options and a series id, and capacitor modules have both a default and an order-number overload.
 */
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Shared.DCLink.DomainServices.Interfaces.Database;

public interface IDBAdapterForDcLink
{
    DcLinkData? GetDcLinkDataForConverter(string orderNumber, string shortOptions, int seriesId);

    DcLinkAccessoryData? GetDcLinkAccessoryData(string orderNumber);

    CapacitorModuleData GetCapacitorModule();

    CapacitorModuleData GetCapacitorModule(string orderNumber);
}
