/*
 * Supplies electrical figures for a CSM device's network interface, all in amperes. Consumption
 * comes from the 24 V consumer-group service, fed by data collected for the CSM device. Supplied
 * current comes from the CSM data service, using installation altitude and order number taken from
 * the DC link group and the device. When the device cannot be reached, or the result is ambiguous,
 * a null-valued ampere quantity is returned rather than zero.
 */
using Desktop.DCLink.Infrastructure.Factories;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Shared.Common.ApplicationServices.Commons;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;
using Shared.DCLink.ApplicationServices.SS_GetCsmData;

namespace Desktop.DCLink.PlugIn.Types.CsmDevice;

internal sealed class CsmElectricalDataProvider : IElectricalDataProvider
{
    private readonly ISS_GetCsmData _csmDataService;
    private readonly ICsmDataProviderInputFactory _csmDataInputFactory;
    private readonly IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult> _consumerGroupService;
    private readonly ICsm24VConsumerGroupDataCollector _consumerGroupInputCollector;

    public CsmElectricalDataProvider(ISS_GetCsmData csmDataService, ICsmDataProviderInputFactory csmDataInputFactory, IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult> consumerGroupService, ICsm24VConsumerGroupDataCollector consumerGroupInputCollector)
    {
        _csmDataService = csmDataService;
        _csmDataInputFactory = csmDataInputFactory;
        _consumerGroupService = consumerGroupService;
        _consumerGroupInputCollector = consumerGroupInputCollector;
    }
        
    public ValueWithUnit GetCurrentConsumption(IReadOnlyNetworkInterface networkInterface)
    {
        // Article and parent container may both be null. Either one, or an empty device id, leads
        // to the null-valued result.
        var article = networkInterface.GetArticle();
        var csmDeviceId = article?.GetParentContainer()?.GetDevice().Id;
        if (string.IsNullOrEmpty(csmDeviceId))
            return CreateZeroValue();
            
        var consumerData = _consumerGroupInputCollector.Create(csmDeviceId);
        var input = new Get24VConsumerGroupsInput()
        {
            Consumers = consumerData.Consumers,
            MotorData = consumerData.MotorData,
            Smes = consumerData.Smes,
        };

        var result = _consumerGroupService.RequestSync(input);
        // Data collected for a single CSM device is expected to yield exactly one consumer group.
        // Zero or several groups produce the null-valued result.
        if (result.Consumers.Length != 1)
            return CreateZeroValue();

        // A consumer whose Consumption is null reports 0 A, unlike the missing-device paths, which
        // report a null value.
        return ValueWithUnit.Create(result.Consumers[0].Consumption ?? 0, Unit.Ampere);
    }

    /// <summary>
    /// The maximum is not computed separately; it equals the current consumption.
    /// </summary>
    public ValueWithUnit GetCurrentConsumptionMax(IReadOnlyNetworkInterface networkInterface)
    {
        return GetCurrentConsumption(networkInterface);
    }
        
    ValueWithUnit IElectricalDataProvider.GetSuppliedCurrent(IReadOnlyNetworkInterface networkInterface)
    {
        var csmDevice = networkInterface.GetArticle()?.GetParentContainer()?.GetDevice();
        // The DC link group is the parent of the CSM device's own group. If it, the device, the
        // article or the container is missing, the result is the null-valued quantity.
        var dcLinkGroup = csmDevice?.GetGroup()?.GetParent();

        if (csmDevice == null ||
            dcLinkGroup == null)
        {
            return CreateZeroValue();
        }
            
        var providerInput = _csmDataInputFactory.Create(dcLinkGroup.Id, csmDevice.Id);
        var input = new GetCsmDataInput(providerInput.InstallationAltitude, providerInput.OrderNumber);
            
        var result = _csmDataService.RequestSync(input);
        // The derated output current is reported from the service result without further
        // adjustment.
        return ValueWithUnit.Create(result.DeratedOutputCurrent, Unit.Ampere);
    }
        
    /// <summary>
    /// Despite its name, this returns a null-valued ampere quantity, not a numeric zero.
    /// </summary>
    private static ValueWithUnit CreateZeroValue()
    {
        return ValueWithUnit.CreateNull(Unit.Ampere);
    }
}
