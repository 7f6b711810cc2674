/*
 * Produces a new consumer list in which the consumer group ids around one twin bridge are
 * rewritten for a given merge or split case. The constructor resolves the bridge's left and right
 * consumers and their positions once, and Create sends the case to a matching method through a
 * lookup table. Each method copies the list in order and replaces only consumers inside a computed
 * index range with record copies carrying another group id. CSM consumers decide which side's
 * group id survives a merge and which side is cut off in a split.
 */
using System.Collections.Immutable;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Shared.DCLink.DomainServices.DcLink24V._24vBridgeConsumerGroupHandlers;

public class Manager24VBridgeConsumerGroupsFactory : IManager24VBridgeConsumerGroupsFactory
{
    /// <summary>
    /// Maps every supported case to its builder; Create throws NotSupportedException for any case
    /// missing here.
    /// </summary>
    private readonly Dictionary<Bridge24vMergeSplitCase, Func<ImmutableArray<DcLink24VConsumer>>> _creators;
    private readonly ImmutableArray<DcLink24VConsumer> _consumers;
    private readonly TwinBridgeId _twinBridgeId;
    private readonly DcLink24VConsumer _leftConsumer;
    private readonly DcLink24VConsumer _rightConsumer;
    private readonly int _leftConsumerIndex;
    private readonly int _rightConsumerIndex;

    public Manager24VBridgeConsumerGroupsFactory(ImmutableArray<DcLink24VConsumer> consumers,
                                                 TwinBridgeId twinBridgeId)
    {
        // A default array is turned into an empty one, but the Single lookups below then throw, so
        // the consumers must contain both bridge consumers exactly once.
        _consumers = consumers.IsDefaultOrEmpty ? ImmutableArray<DcLink24VConsumer>.Empty : consumers;
        _twinBridgeId = twinBridgeId;
        _leftConsumer = _consumers.Single(x => x.Id == _twinBridgeId.LeftConsumerId);
        _rightConsumer = _consumers.Single(x => x.Id == _twinBridgeId.RightConsumerId);
        // The indices are cached because every case builds its ranges from these positions in the
        // original order.
        _leftConsumerIndex = GetIndexOfConsumer(_leftConsumer.Id);
        _rightConsumerIndex = GetIndexOfConsumer(_rightConsumer.Id);

        _creators = new Dictionary<Bridge24vMergeSplitCase, Func<ImmutableArray<DcLink24VConsumer>>>
        {
            { Bridge24vMergeSplitCase.MergeTwoFullGroups, MergeTwoFullGroups },
            { Bridge24vMergeSplitCase.MergeRightSoloGroup, MergeRightSoloGroup },
            { Bridge24vMergeSplitCase.MergeLeftSoloGroup, MergeLeftSoloGroup },
            { Bridge24vMergeSplitCase.MergeTwoSoloGroups, MergeTwoSoloGroups },
            { Bridge24vMergeSplitCase.SplitTwoFullGroups, SplitTwoFullGroups },
            { Bridge24vMergeSplitCase.SplitRightSoloGroup, SplitRightSoloGroup },
            { Bridge24vMergeSplitCase.SplitLeftSoloGroup, SplitLeftSoloGroup },
            { Bridge24vMergeSplitCase.SplitTwoSoloGroups, SplitTwoSoloGroups }
        };
    }

    public ImmutableArray<DcLink24VConsumer> Create(Bridge24vMergeSplitCase specialCase)
    {
        if (_creators.TryGetValue(specialCase, out var creator))
        {
            return creator();
        }

        throw new NotSupportedException($"The special case '{specialCase}' is not supported.");
    }

    /// <summary>
    /// Merges the left consumer's group with the right consumer's group by relabelling the span
    /// from the first member of the left group to the last member of the right group. For example,
    /// A,B in g1 and C,D in g2 with B and C bridged give indices 0 to 3, all relabelled g1.
    /// </summary>
    private ImmutableArray<DcLink24VConsumer> MergeTwoFullGroups()
    {
        var resultList = new List<DcLink24VConsumer>();

        var firstConsumerOfLeftGroup = GetFirstConsumerOfGroup(_leftConsumer.ConsumerGroupId);
        var lastConsumerOfRightGroup = GetLastConsumerOfGroup(_rightConsumer.ConsumerGroupId);

        var startIndex = GetIndexOfConsumer(firstConsumerOfLeftGroup.Id);
        var endIndex = GetIndexOfConsumer(lastConsumerOfRightGroup.Id);

        var exceptionalIndex = -1;
        var mergedGroupId = _leftConsumer.ConsumerGroupId;

        // A CSM at the right group's end makes the right group's id the merged id, unless the left
        // group also starts with a CSM. In that case the end consumer is left out and keeps its
        // own group, while the rest take the left group's id.
        if (lastConsumerOfRightGroup.IsCsm())
        {
            if (firstConsumerOfLeftGroup.IsCsm())
            {
                exceptionalIndex = endIndex;
            }
            else
            {
                mergedGroupId = _rightConsumer.ConsumerGroupId;
            }
        }

        // Consumers outside the span are copied unchanged, so the order and length of the list
        // stay the same.
        for (var i = 0; i < _consumers.Length; i++)
        {
            if (i < startIndex || i > endIndex || i == exceptionalIndex)
            {
                resultList.Add(_consumers[i]);
            }
            else
            {
                resultList.Add(_consumers[i] with { ConsumerGroupId = mergedGroupId });
            }
        }

        return ImmutableArray.ToImmutableArray(resultList);
    }

    /// <summary>
    /// Pulls the right consumer into the left group: the span runs from the first member of the
    /// left group to the right consumer.
    /// </summary>
    private ImmutableArray<DcLink24VConsumer> MergeRightSoloGroup()
    {
        var resultList = new List<DcLink24VConsumer>();

        var firstConsumerOfLeftGroup = GetFirstConsumerOfGroup(_leftConsumer.ConsumerGroupId);

        var startIndex = GetIndexOfConsumer(firstConsumerOfLeftGroup.Id);
        var endIndex = _rightConsumerIndex;
        var exceptionalIndex = -1;
        var mergedGroupId = _leftConsumer.ConsumerGroupId;

        // If the right consumer is a CSM, the whole span takes its group id instead. When the left
        // group also starts with a CSM, that first consumer is excluded and keeps its own group.
        if (_rightConsumer.IsCsm())
        {
            mergedGroupId = _rightConsumer.ConsumerGroupId;
            if (firstConsumerOfLeftGroup.IsCsm())
            {
                exceptionalIndex = startIndex;
            }
        }

        for (var i = 0; i < _consumers.Length; i++)
        {
            if (i < startIndex || i > endIndex || i == exceptionalIndex)
            {
                resultList.Add(_consumers[i]);
            }
            else
            {
                resultList.Add(_consumers[i] with { ConsumerGroupId = mergedGroupId });
            }
        }

        return ImmutableArray.ToImmutableArray(resultList);
    }

    /// <summary>
    /// Mirrors the right solo case: the span runs from the left consumer to the last member of the
    /// right group and is relabelled with the right group's id by default.
    /// </summary>
    private ImmutableArray<DcLink24VConsumer> MergeLeftSoloGroup()
    {
        var resultList = new List<DcLink24VConsumer>();

        var lastConsumerOfRightGroup = GetLastConsumerOfGroup(_rightConsumer.ConsumerGroupId);

        var startIndex = GetIndexOfConsumer(_twinBridgeId.LeftConsumerId);
        var endIndex = GetIndexOfConsumer(lastConsumerOfRightGroup.Id);
        var exceptionalIndex = -1;
        var mergedGroupId = _rightConsumer.ConsumerGroupId;

        // A CSM on the left makes the left group's id win, and a CSM at the right group's end is
        // then excluded from the span.
        if (_leftConsumer.IsCsm())
        {
            mergedGroupId = _leftConsumer.ConsumerGroupId;
            if (lastConsumerOfRightGroup.IsCsm())
            {
                exceptionalIndex = endIndex;
            }
        }

        for (var i = 0; i < _consumers.Length; i++)
        {
            if (i < startIndex || i > endIndex || i == exceptionalIndex)
            {
                resultList.Add(_consumers[i]);
            }
            else
            {
                resultList.Add(_consumers[i] with { ConsumerGroupId = mergedGroupId });
            }
        }

        return ImmutableArray.ToImmutableArray(resultList);
    }

    /// <summary>
    /// Only the two bridged consumers change. They share the left consumer's group if it is a CSM,
    /// otherwise the right consumer's group if that is a CSM, otherwise a fresh GUID.
    /// </summary>
    private ImmutableArray<DcLink24VConsumer> MergeTwoSoloGroups()
    {
        var resultList = new List<DcLink24VConsumer>();

        if (_leftConsumer.IsCsm())
        {
            var combinedId = _leftConsumer.ConsumerGroupId;
            for (var i = 0; i < _consumers.Length; i++)
            {
                if (_twinBridgeId.LeftConsumerId == _consumers[i].Id ||
                    _twinBridgeId.RightConsumerId == _consumers[i].Id)
                {
                    resultList.Add(_consumers[i] with { ConsumerGroupId = combinedId });
                }
                else
                {
                    resultList.Add(_consumers[i]);
                }
            }
        }
        else
        {
            var combinedId = _rightConsumer.IsCsm()
                                 ? _rightConsumer.ConsumerGroupId
                                 : GenerateGroupId();

            for (var i = 0; i < _consumers.Length; i++)
            {
                if (_twinBridgeId.LeftConsumerId == _consumers[i].Id ||
                    _twinBridgeId.RightConsumerId == _consumers[i].Id)
                {
                    resultList.Add(_consumers[i] with { ConsumerGroupId = combinedId });
                }
                else
                {
                    resultList.Add(_consumers[i]);
                }
            }
        }

        return ImmutableArray.ToImmutableArray(resultList);
    }

    /// <summary>
    /// Splits one group at the bridge by giving one side a new GUID while the other side keeps the
    /// old id. For example, a group over indices 0 to 5, bridged between 2 and 3, whose last member
    /// is not a CSM gives indices 3 to 5 the new id.
    /// </summary>
    private ImmutableArray<DcLink24VConsumer> SplitTwoFullGroups()
    {
        var resultList = new List<DcLink24VConsumer>();

        var firstConsumerOfLeftGroup = GetFirstConsumerOfGroup(_leftConsumer.ConsumerGroupId);
        var lastConsumerOfLeftGroup = GetLastConsumerOfGroup(_leftConsumer.ConsumerGroupId);

        var startIndex = GetIndexOfConsumer(firstConsumerOfLeftGroup.Id);
        var endIndex = _rightConsumerIndex;

        var newGroupId = GenerateGroupId();
        var isLeftEdgeRightGroup = true;
        // When the group ends with a CSM, the right side keeps the old id and the left side, from
        // the group's first member to the left consumer, is relabelled instead.
        if (lastConsumerOfLeftGroup.IsCsm())
        {
            isLeftEdgeRightGroup = false;
        }

        var firstIndex = isLeftEdgeRightGroup ? endIndex : startIndex;
        var lastIndex = isLeftEdgeRightGroup
                            ? GetIndexOfConsumer(lastConsumerOfLeftGroup.Id)
                            : _leftConsumerIndex;

        for (var i = 0; i < _consumers.Length; i++)
        {
            if (i >= firstIndex && i <= lastIndex)
            {
                var updated = _consumers[i] with { ConsumerGroupId = newGroupId };
                resultList.Add(updated);
            }
            else
            {
                resultList.Add(_consumers[i]); // unchanged
            }
        }

        return ImmutableArray.ToImmutableArray(resultList);
    }

    private ImmutableArray<DcLink24VConsumer> SplitRightSoloGroup()
    {
        var resultList = new List<DcLink24VConsumer>();

        var firstConsumerOfLeftGroup = GetFirstConsumerOfGroup(_leftConsumer.ConsumerGroupId);

        var startIndex = GetIndexOfConsumer(firstConsumerOfLeftGroup.Id);
        var endIndex = _rightConsumerIndex;

        var newGroupId = string.Empty;
        var isRightLastOfLeftGroup = true;
        // A CSM on the right keeps the old id, and the left part, from the group's first member to
        // the left consumer, gets a new GUID. Otherwise only the right consumer is relabelled,
        // with a new GUID if it has a terminal adapter and an empty id if not.
        if (_rightConsumer.IsCsm())
        {
            newGroupId = GenerateGroupId();
            isRightLastOfLeftGroup = false;
        }
        else
        {
            newGroupId = _rightConsumer.HasTerminalAdapter()
                             ? GenerateGroupId()
                             : string.Empty;
        }

        var firstIndex = isRightLastOfLeftGroup ? endIndex : startIndex;
        var lastIndex = isRightLastOfLeftGroup ? endIndex : _leftConsumerIndex;

        for (var i = 0; i < _consumers.Length; i++)
        {
            // inside the split chunk
            if (i >= firstIndex && i <= lastIndex)
            {
                var updated = _consumers[i] with { ConsumerGroupId = newGroupId };
                resultList.Add(updated);
            }
            else
            {
                resultList.Add(_consumers[i]); // unchanged
            }
        }

        return ImmutableArray.ToImmutableArray(resultList);
    }

    private ImmutableArray<DcLink24VConsumer> SplitLeftSoloGroup()
    {
        var resultList = new List<DcLink24VConsumer>();

        var lastConsumerOfLeftGroup = GetLastConsumerOfGroup(_leftConsumer.ConsumerGroupId);

        var startIndex = _leftConsumerIndex;
        var endIndex = _rightConsumerIndex;

        var newGroupId = string.Empty;
        var isLeftFirstOfRightGroup = false;
        // A CSM on the left keeps the old id, and the span from the right consumer to the group's
        // last member gets a new GUID. Otherwise only the left consumer is relabelled, with a new
        // GUID when it has a terminal adapter and an empty id when not.
        if (_leftConsumer.IsCsm())
        {
            newGroupId = GenerateGroupId();
            isLeftFirstOfRightGroup = true;
        }
        else
        {
            newGroupId = _leftConsumer.HasTerminalAdapter()
                             ? GenerateGroupId()
                             : string.Empty;
        }

        var firstIndex = isLeftFirstOfRightGroup ? endIndex : startIndex;
        var lastIndex = isLeftFirstOfRightGroup ? GetIndexOfConsumer(lastConsumerOfLeftGroup.Id) : startIndex;

        for (var i = 0; i < _consumers.Length; i++)
        {
            // inside the split chunk
            if (i >= firstIndex && i <= lastIndex)
            {
                var updated = _consumers[i] with { ConsumerGroupId = newGroupId };
                resultList.Add(updated);
            }
            else
            {
                resultList.Add(_consumers[i]); // unchanged
            }
        }

        return ImmutableArray.ToImmutableArray(resultList);
    }

    /// <summary>
    /// Relabels at most the two bridged consumers, each one on its own.
    /// </summary>
    private ImmutableArray<DcLink24VConsumer> SplitTwoSoloGroups()
    {
        var resultList = new List<DcLink24VConsumer>();

        var newGroupId = string.Empty;
        var shouldLeftConsumerGetNewGroupId = true;
        var shouldRightConsumerGetNewGroupId = true;

        // A CSM keeps its current id. Because of the else branch, when both consumers are CSMs
        // only the left one is kept and the right one is still relabelled.
        if (_leftConsumer.IsCsm())
        {
            shouldLeftConsumerGetNewGroupId = false;
        }
        else if (_rightConsumer.IsCsm())
        {
            shouldRightConsumerGetNewGroupId = false;
        }

        for (var i = 0; i < _consumers.Length; i++)
        {
            // Each relabelled consumer with a terminal adapter gets its own GUID, so the two end
            // up with different ids; without an adapter the id is empty.
            if (i == _leftConsumerIndex && shouldLeftConsumerGetNewGroupId)
            {
                newGroupId = _leftConsumer.HasTerminalAdapter()
                                 ? GenerateGroupId()
                                 : string.Empty;
                var updated = _consumers[i] with { ConsumerGroupId = newGroupId };
                resultList.Add(updated);
            }
            else if (i == _rightConsumerIndex && shouldRightConsumerGetNewGroupId)
            {
                newGroupId = _rightConsumer.HasTerminalAdapter()
                                 ? GenerateGroupId()
                                 : string.Empty;
                var updated = _consumers[i] with { ConsumerGroupId = newGroupId };
                resultList.Add(updated);
            }
            else
            {
                resultList.Add(_consumers[i]);
            }
        }

        return ImmutableArray.ToImmutableArray(resultList);
    }

    /// <summary>
    /// Linear search by id that returns -1 when the id is absent; positions refer to the original
    /// list, which the builders never reorder.
    /// </summary>
    private int GetIndexOfConsumer(string consumerId)
    {
        for (var i = 0; i < _consumers.Length; i++)
        {
            if (_consumers[i].Id == consumerId)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// First and Last throw InvalidOperationException when no consumer carries the group id, so
    /// every group looked up must have at least one member.
    /// </summary>
    private DcLink24VConsumer GetFirstConsumerOfGroup(string articleContainerId)
    {
        return _consumers.First(c => c.ConsumerGroupId == articleContainerId);
    }

    private DcLink24VConsumer GetLastConsumerOfGroup(string articleContainerId)
    {
        return _consumers.Last(c => c.ConsumerGroupId == articleContainerId);
    }

    /// <summary>
    /// Each call returns a new GUID string, so every relabelled part gets a distinct id.
    /// </summary>
    private static string GenerateGroupId()
    {
        var newGroupId = Guid.NewGuid().ToString();
        return newGroupId;
    }
}
