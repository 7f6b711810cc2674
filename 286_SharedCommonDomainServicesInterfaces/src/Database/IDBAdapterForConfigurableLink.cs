using Shared.Common.DomainModel.Commons.Help;

namespace Shared.Common.DomainServices.Interfaces.Database;

/// <summary>
/// Driven port for the configurable help links: the link row of a series and (optionally) one product of it; null if none.
/// </summary>
public interface IDBAdapterForConfigurableLink
{
    ConfigurableLinkData GetConfigurableLinkData(int seriesId, int? productId);
}
