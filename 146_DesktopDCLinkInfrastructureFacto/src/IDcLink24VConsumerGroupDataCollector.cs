using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.DcLink24V;

namespace Desktop.DCLink.Infrastructure.Factories;

/// <summary>
/// Collects the 24 V consumers of a DC link, of all its consumer groups or of the group of one arrangement item.
/// </summary>
public interface IDcLink24VConsumerGroupDataCollector
{
    ConsumersData Create(string dcLinkId);

    ConsumersData Create(string dcLinkId, ArrangementItem item, string consumerGroupId);
}
