/*
 * Builds an immutable array of 24V consumers for a given merge or split case.
 */
using Shared.DCLink.DomainModel.DcLink24V;
using System.Collections.Immutable;

namespace Shared.DCLink.DomainServices.DcLink24V._24vBridgeConsumerGroupHandlers;
public interface IManager24VBridgeConsumerGroupsFactory
{
    ImmutableArray<DcLink24VConsumer> Create(Bridge24vMergeSplitCase specialCase);
}
