/*
 * Picks a topology generator from the control unit's device: S120_CU320_2, Integrated and NX get a
 * SinamicsS120Generator, while SMC10, SMC20, SMC30, SMC40, SME120 and SME125 get a
 * SingleAxisGenerator. Any other device yields null, and a new generator is created on each call.
 * Every generator receives the same date-time provider, arranger factory and hub creator factory.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.DQ.DomainServices.TopologyGeneration.SingleAxis;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.TopologyGeneration;

public sealed class TopologyGeneratorFactory : ITopologyGeneratorFactory
{
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IEndpointArrangerFactory _arrangerFactory;
    private readonly IHubCreatorFactory _hubCreatorFactory;

    public TopologyGeneratorFactory(IDateTimeProvider dateTimeProvider,
        IEndpointArrangerFactory arrangerFactory, IHubCreatorFactory hubCreatorFactory)
    {
        _dateTimeProvider = dateTimeProvider;
        _arrangerFactory = arrangerFactory;
        _hubCreatorFactory = hubCreatorFactory;
    }

    public ITopologyGenerator Create(DriveCliqEndpoint controlUnit)
    {
        // ReSharper disable once SwitchExpressionHandlesSomeKnownEnumValuesWithExceptionInDefault
        return (controlUnit?.EndpointDevice ?? EndpointDevice.None) switch
        {
            EndpointDevice.S120_CU320_2
                or EndpointDevice.Integrated
                or EndpointDevice.NX
                => new SinamicsS120Generator(_dateTimeProvider, _arrangerFactory, _hubCreatorFactory),
            EndpointDevice.SMC30
                or EndpointDevice.SMC20
                or EndpointDevice.SMC10
                or EndpointDevice.SMC40
                or EndpointDevice.SME120
                or EndpointDevice.SME125
                => new SingleAxisGenerator(_dateTimeProvider, _arrangerFactory, _hubCreatorFactory),
            _ => null
        };
    }
}
