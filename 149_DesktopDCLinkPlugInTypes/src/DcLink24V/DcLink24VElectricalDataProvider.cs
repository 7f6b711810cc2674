/*
 * Reports the 24 V current consumption of one consumer group inside a DC link group. It collects
 * consumer, motor and SME data for the whole DC link group and runs the consumer-group service. It
 * then picks out the entry whose ConsumerGroupId matches the interface article's parent container.
 * The maximum consumption is the same value.
 */
using Desktop.DCLink.Infrastructure.Factories;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Shared.Common.ApplicationServices.Commons;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;

namespace Desktop.DCLink.PlugIn.Types.DcLink24V;

internal sealed partial class DcLink24VElectricalDataProvider : IElectricalDataProvider
{
    private readonly IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult> _consumerGroupsService;
    private readonly IDcLink24VConsumerGroupDataCollector _inputFactory;

    public DcLink24VElectricalDataProvider(IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult> consumerGroupsService, IDcLink24VConsumerGroupDataCollector inputFactory)
    {
        _consumerGroupsService = consumerGroupsService;
        _inputFactory = inputFactory;
    }

    public ValueWithUnit GetCurrentConsumption(IReadOnlyNetworkInterface networkInterface)
    {
        // Article, container, device and group are dereferenced without null checks, so the
        // interface must already be attached within a DC link group.
        var article = networkInterface.GetArticle();
        var container = article.GetParentContainer();
        // The group holding the article's device is used directly as the DC link group; no parent
        // lookup is done here.
        var dcLinkGroup = article.GetDevice().GetGroup();

        var consumersData = _inputFactory.Create(dcLinkGroup.Id);
        
        var input = new Get24VConsumerGroupsInput
        {
            Consumers = consumersData.Consumers,
            MotorData = consumersData.MotorData,
            Smes = consumersData.Smes
        };
            
        var result = _consumerGroupsService.RequestSync(input);
        // Results cover every consumer group in the DC link group. Only the one whose id equals
        // the article's parent container id is reported.
        var consumer = result.Consumers.FirstOrDefault(x => x.ConsumerGroupId == container.Id);

        // Both a missing consumer group and one with no consumption give a null-valued ampere
        // quantity instead of zero.
        if (consumer?.Consumption is null)
        {
            return ValueWithUnit.CreateNull(Unit.Ampere);
        }
        return ValueWithUnit.Create(consumer.Consumption.Value, Unit.Ampere);
    }

    public ValueWithUnit GetCurrentConsumptionMax(IReadOnlyNetworkInterface networkInterface)
    {
        return GetCurrentConsumption(networkInterface);
    }
}
