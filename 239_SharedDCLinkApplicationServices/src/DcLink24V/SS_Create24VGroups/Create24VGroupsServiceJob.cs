/*
 * Builds 24 V consumer groups by passing the caller's consumers through a fixed pipeline and
 * returning the pipeline's result. The four stages are registered in the listed order, so
 * reordering them can change the groups produced.
 */
using System.Collections.Immutable;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups;

public sealed class Create24VGroupsServiceJob : ServiceJobExBase<Create24VGroupsInput, Create24VGroupsResult>
{
    public Create24VGroupsServiceJob(IServiceInfrastructure serviceInfrastructure)
        : base(serviceInfrastructure) { }

    public override Create24VGroupsResult Execute(
        Create24VGroupsInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // The pipeline gets an empty array as its initial result. input.Consumers is supplied only
        // at GetResultFor, after every stage is registered.
        var consumers = new Pipeline<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>()
            .SetInitialForResult(ImmutableArray<DcLink24VConsumer>.Empty)
            .Pipes(
                new RemoveTerminalAdapters(),
                new GenerateConsumerGroupsIds(),
                new CreateConsumerGroups(),
                new SetTerminalAdapters())
            .GetResultFor(input.Consumers);

        return new Create24VGroupsResult { ConsumerGroups = consumers };
    }
}
