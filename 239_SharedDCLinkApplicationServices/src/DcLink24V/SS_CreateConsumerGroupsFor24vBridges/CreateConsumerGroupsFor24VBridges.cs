/*
 * Regroups consumers around 24 V bridges by passing them through three pipeline stages. The middle
 * stage is configured with the twin bridge id and merge flag from the input. A null input yields
 * an empty group array. For a non-null input, an empty pipeline result throws, so such a caller
 * never gets an empty array back.
 */
using System.Collections.Immutable;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges;

public sealed class CreateConsumerGroupsFor24VBridges : ServiceJobExBase<CreateConsumerGroupsFor24VBridgesInput, CreateConsumerGroupsFor24VBridgesResult>
{
    public CreateConsumerGroupsFor24VBridges(IServiceInfrastructure serviceInfrastructure)
        : base(serviceInfrastructure) { }

    public override CreateConsumerGroupsFor24VBridgesResult Execute(
        CreateConsumerGroupsFor24VBridgesInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        if (input is null)
        {
            return new CreateConsumerGroupsFor24VBridgesResult { ConsumerGroups = ImmutableArray<DcLink24VConsumer>.Empty };
        }

        var consumers = new Pipeline<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>()
            .SetInitialForResult(ImmutableArray<DcLink24VConsumer>.Empty)
            .Pipes(
                new RemoveClearancesAndSplitters(),
                new ManageConsumerGroupsFor24VBridges(input.TwinBridgeId, input.IsMerge),
                new CreateConsumerGroups())
            .GetResultFor(input.Consumers);

        // Any zero-length result, whatever its cause among the stages, aborts the job here with an
        // InvalidOperationException.
        if (consumers.Length == 0)
        {
            throw new InvalidOperationException("Consumer group generation failed");
        }

        return new CreateConsumerGroupsFor24VBridgesResult { ConsumerGroups = consumers };
    }
}
