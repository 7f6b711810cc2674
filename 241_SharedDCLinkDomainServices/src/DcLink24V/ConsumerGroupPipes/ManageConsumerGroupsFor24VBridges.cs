/*
 * Acts as a pipeline step that reshapes consumer groups around one twin bridge, named by a left
 * and a right consumer ID. It ignores input and works only on prevResult. It checks whether the
 * left consumer shares a group with the item before it and whether the right one shares a group
 * with the item after it. Those two flags and the merge or split mode pick one of eight cases, and
 * a factory turns prevResult and that case into the new consumer list.
 */
using System.Collections.Immutable;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V._24vBridgeConsumerGroupHandlers;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;

public sealed class ManageConsumerGroupsFor24VBridges
    : PipeBase<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>
{
    private readonly TwinBridgeId _twinBridgeId;
    private readonly bool _isMerge;

    public ManageConsumerGroupsFor24VBridges(TwinBridgeId twinBridgeId, bool isMerge)
    {
        _twinBridgeId = twinBridgeId;
        _isMerge = isMerge;
    }

    protected override ImmutableArray<DcLink24VConsumer> HandleRequest(ImmutableArray<DcLink24VConsumer> input,
        ImmutableArray<DcLink24VConsumer> prevResult)
    {
        // The case is decided on prevResult, the same list the factory receives, so the
        // classification and the rebuild always see the same grouping.
        var bridgeCase = DetermineBridge24vMergeSplitCase(prevResult);

        var factory = new Manager24VBridgeConsumerGroupsFactory(prevResult, _twinBridgeId);
        return factory.Create(bridgeCase);
    }

    /// <summary>
    /// For example, take consumers [A(g1), B(g1), C(g2)] with left and right both B. The left
    /// consumer matches its predecessor (g1 == g1) but the right does not match its successor (g1
    /// != g2), so a split yields SplitRightSoloGroup.
    /// </summary>
    internal Bridge24vMergeSplitCase DetermineBridge24vMergeSplitCase(ImmutableArray<DcLink24VConsumer> consumers)
    {
        var leftIsInGroupWithPrevious = IsInAGroupWithThePreviousItem(_twinBridgeId.LeftConsumerId, consumers);
        var rightIsInGroupWithFollowing =
            IsInAGroupWithTheFollowingItem(_twinBridgeId.RightConsumerId, consumers);

        if (_isMerge)
        {
            return DetermineCaseForMerging(leftIsInGroupWithPrevious, rightIsInGroupWithFollowing);
        }

        return DetermineCaseForSplitting(leftIsInGroupWithPrevious, rightIsInGroupWithFollowing);
    }

    private static Bridge24vMergeSplitCase DetermineCaseForSplitting(bool leftIsInGroupWithPrevious,
        bool rightIsInGroupWithFollowing)
    {
        // The left flag picks the pair of outcomes and the right flag picks within that pair. Only
        // when both flags are false is the result the TwoSoloGroups case.
        if (leftIsInGroupWithPrevious)
        {
            return rightIsInGroupWithFollowing
                ? Bridge24vMergeSplitCase.SplitTwoFullGroups
                : Bridge24vMergeSplitCase.SplitRightSoloGroup;
        }

        return rightIsInGroupWithFollowing
            ? Bridge24vMergeSplitCase.SplitLeftSoloGroup
            : Bridge24vMergeSplitCase.SplitTwoSoloGroups;
    }

    private static Bridge24vMergeSplitCase DetermineCaseForMerging(bool leftIsInGroupWithPrevious,
        bool rightIsInGroupWithFollowing)
    {
        if (leftIsInGroupWithPrevious)
        {
            return rightIsInGroupWithFollowing
                ? Bridge24vMergeSplitCase.MergeTwoFullGroups
                : Bridge24vMergeSplitCase.MergeRightSoloGroup;
        }

        return rightIsInGroupWithFollowing
            ? Bridge24vMergeSplitCase.MergeLeftSoloGroup
            : Bridge24vMergeSplitCase.MergeTwoSoloGroups;
    }

    /// <summary>
    /// Returns false when the ID is absent, when the only match sits at index 0, or when the
    /// matching consumer has an empty group ID. Two consumers that both have empty group IDs
    /// therefore never count as grouped.
    /// </summary>
    private static bool IsInAGroupWithThePreviousItem(string currentConsumerId,
        ImmutableArray<DcLink24VConsumer> consumers)
    {
        for (int i = 0; i < consumers.Length; i++)
        {
            // The i > 0 check keeps the i - 1 index in range. The loop stops at the first index
            // that satisfies all three conditions.
            if (consumers[i].Id == currentConsumerId && i > 0 && !string.IsNullOrEmpty(consumers[i].ConsumerGroupId))
            {
                return consumers[i].ConsumerGroupId == consumers[i - 1].ConsumerGroupId;
            }
        }

        return false;
    }

    private static bool IsInAGroupWithTheFollowingItem(string currentConsumerId,
        ImmutableArray<DcLink24VConsumer> consumers)
    {
        for (int i = 0; i < consumers.Length; i++)
        {
            // Mirrors the previous-item check: i < Length - 1 keeps i + 1 in range, so the last
            // consumer is never grouped with a following item.
            if (consumers[i].Id == currentConsumerId && i < consumers.Length - 1 && !string.IsNullOrEmpty(consumers[i].ConsumerGroupId))
            {
                return consumers[i].ConsumerGroupId == consumers[i + 1].ConsumerGroupId;
            }
        }

        return false;
    }
}
