/*
 * Deletes the selected area, function, group or two-channel group from its parent as the visitor
 * walks the model, then selects the parent or the first remaining area through the explorer. The
 * constructor unwraps the selected view model into target fields, and each Visit override only
 * acts on the kind of child its visited parent can hold. After a removal, safety values stored for
 * the deleted single groups are dropped through a Persistence instance. This happens only for
 * groups whose use case has device-type parameters, whose article is in the graph and is not an
 * other-device article, and which no group left under the explorer's root still matches.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Visitors;

/// <summary>
///     Visitor zum Löschen von Root, Area, Function, Group oder TwoChannelGroup.
/// </summary>
class DeleteVisitor : ModelBaseVisitor
{
    private readonly ISafetyEvaluationExplorer _explorer;
    private readonly Area _selectedArea;
    private readonly Function _selectedFunction;
    private readonly Group _selectedGroup;
    private readonly TwoChannelGroup _selectedTwoChannel;
    private readonly IReadOnlyGraph _graph;

    public DeleteVisitor(ISafetyEvaluationExplorer explorer, IReadOnlyGraph graph, ViewModelBase selected)
    {
        _explorer = explorer;
        _graph = graph;
        _selectedArea = (selected as AreaViewModel)?.Area;
        _selectedFunction = (selected as FunctionViewModel)?.Function;
        _selectedGroup = (selected as GroupViewModel)?.Group;
        _selectedTwoChannel = (selected as TwoChannelViewModel)?.Group;
    }

    public override void Visit(Root root)
    {
        // Only an area selection is deleted at root level, and the removal must succeed before
        // cleanup runs, so a selection that this root does not hold changes nothing.
        if (_selectedArea == null)
        {
            return;
        }

        if (!root.Areas.Remove(_selectedArea))
        {
            return;
        }
        // Cleanup runs after the removal because it collects the groups still under the explorer's
        // root; while the area is still present, its own groups would count as existing and keep
        // their values.
        RemoveObsoleteSafetyValues(_selectedArea);

        var area = root.Areas.FirstOrDefault();

        if (area != null)
        {
            _explorer.Select(area);
        }
        else
        {
            // The cast picks the Area overload of Select for the null argument when no area is
            // left.
            _explorer.Select((Area)null);
        }
    }

    public override void Visit(Area area)
    {
        if (_selectedFunction == null)
        {
            return;
        }

        // The cleanup below runs even when this area does not hold the function; it only deletes
        // values for groups no longer found under the explorer's root.
        if (area.Functions.Remove(_selectedFunction))
        {
            _explorer.Select(area);
        }
        RemoveObsoleteSafetyValues(_selectedFunction);
    }

    public override void Visit(Function function)
    {
        // A single group is tried against all three group lists, and each list it is removed from
        // selects the function again; the return keeps the two-channel branch from running.
        if (_selectedGroup != null)
        {
            if (function.DetectionGroups.Remove(_selectedGroup))
            {
                _explorer.Select(function);
            }

            if (function.EvaluationGroups.Remove(_selectedGroup))
            {
                _explorer.Select(function);
            }

            if (function.ReactionGroups.Remove(_selectedGroup))
            {
                _explorer.Select(function);
            }

            RemoveObsoleteSafetyValues(_selectedGroup);

            return;
        }

        // The same three-list removal for a two-channel selection; cleanup then covers the single
        // groups in both of its channels.
        if (_selectedTwoChannel != null)
        {
            if (function.DetectionGroups.Remove(_selectedTwoChannel))
            {
                _explorer.Select(function);
            }

            if (function.EvaluationGroups.Remove(_selectedTwoChannel))
            {
                _explorer.Select(function);
            }

            if (function.ReactionGroups.Remove(_selectedTwoChannel))
            {
                _explorer.Select(function);
            }

            RemoveObsoleteSafetyValues(_selectedTwoChannel);
        }
    }

    public override void Visit(TwoChannelGroup twoChannelGroup)
    {
        // A single group nested in a channel is removed here; the top channel is checked first,
        // and the return means a group found there is not also removed from the bottom channel.
        if (_selectedGroup == null)
        {
            return;
        }

        if (twoChannelGroup.TopChannel.Groups.Contains(_selectedGroup))
        {
            SetSelectedGroupToNullInChannel(twoChannelGroup, x => x.TopChannel);
            return;
        }

        if (twoChannelGroup.BottomChannel.Groups.Contains(_selectedGroup))
        {
            SetSelectedGroupToNullInChannel(twoChannelGroup, x => x.BottomChannel);
        }
    }

    /// <summary>
    /// The selector lets one method serve both channels: for example, x =&gt; x.BottomChannel
    /// removes the group from the bottom channel, reselects the two-channel group and then cleans
    /// up the removed group's values.
    /// </summary>
    private void SetSelectedGroupToNullInChannel(TwoChannelGroup twoChannelGroup,
        Func<TwoChannelGroup, Channel> selectChannelFunc)
    {
        selectChannelFunc(twoChannelGroup)
            .RemoveFromGroups(_selectedGroup, true);

        _explorer.Select(twoChannelGroup);
        RemoveObsoleteSafetyValues(_selectedGroup);
    }

    /// <summary>
    ///     Removes all SafetyValues that are not related to any function within this project.
    /// </summary>
    /// <param name="area">Area to search for removed safety values</param>
    private void RemoveObsoleteSafetyValues(Area area)
    {
        // Each single group, including members of two-channel channels, goes through the GroupBase
        // overload, which rebuilds the list of existing groups on every call.
        foreach (var group in GetSingleGroups(area))
        {
            RemoveObsoleteSafetyValues(group);
        }
    }

    /// <summary>
    ///     Removes all SafetyValues that are not related to any function within this project.
    /// </summary>
    /// <param name="function">Function to search for removed safety values</param>
    private void RemoveObsoleteSafetyValues(Function function)
    {
        foreach (var group in GetSingleGroups(function))
        {
            RemoveObsoleteSafetyValues(group);
        }
    }

    /// <summary>
    ///     Removes all SafetyValues that are not related to any other group that uses the same use case and device.
    /// </summary>
    private void RemoveObsoleteSafetyValues(GroupBase groupBase)
    {
        // Snapshot of every single group still in the project, with two-channel groups flattened
        // into their channel members; the deleted element must already be detached for its groups
        // to be absent here.
        var existingSingleGroups = _explorer.Root.Areas
            .SelectMany(a => a.Functions)
            .SelectMany(f => f.AllGroups)
            .SelectMany(GetSingleGroups)
            .ToList();

        var persistence = new Persistence();

        // Other GroupBase subtypes match neither case and leave the stored values untouched.
        switch (groupBase)
        {
            case Group single:
                CheckAndRemove(single, existingSingleGroups, persistence);
                break;

            case TwoChannelGroup two:
                var singles = GetSingleGroups(two);
                foreach (var single in singles)
                {
                    CheckAndRemove(single, existingSingleGroups, persistence);
                }

                break;
        }
    }

    private void CheckAndRemove(Group toRemove, IEnumerable<Group> existingGroups, IPersistence persistence)
    {
        // The checks short-circuit in this order, so IsDeviceTypeOneTwoOrThree guarantees UseCase
        // is non-null before ExistsInGroups reads its Identifier.
        if (IsDeviceTypeOneTwoOrThree(toRemove) && IsAbleToRemoveSafetyValues(toRemove, _graph) && !ExistsInGroups(existingGroups, toRemove))
        {
            persistence.RemoveSafetyValues(toRemove);
        }
    }

    private static bool IsAbleToRemoveSafetyValues(Group group, IReadOnlyGraph graph)
    {
        // An article missing from the graph returns false, so its values are kept; the same
        // applies to articles the adapter classifies as other devices.
        var article = graph.GetArticle(group.ArticleId);
        if (article is null)
        {
            return false;
        }
        
        return !OtherDeviceAdapter.IsOtherDevice(article.GetDevice());
    }
    
    private static bool IsDeviceTypeOneTwoOrThree(Group removedGroup)
    {
        var useCase = removedGroup.UseCase;

        // True when at least one of the three device-type parameter sets is present; a null use
        // case yields false.
        return useCase?.DeviceType1Parameters != null ||
               useCase?.DeviceType2Parameters != null ||
               useCase?.DeviceType3Parameters != null;
    }

    private static bool ExistsInGroups(IEnumerable<Group> groups, Group removedGroup)
    {
        // Example: a removed group with article A and use case identifier U keeps its values if
        // any remaining group also has article A and a non-null use case with identifier U; a
        // group with article A and a different identifier does not count.
        return groups.Any(g => g.ArticleId == removedGroup.ArticleId && g.UseCase != null && g.UseCase.Identifier == removedGroup.UseCase.Identifier);
    }

    private static IEnumerable<Group> GetSingleGroups(GroupBase groupBase)
    {
        // Yields a plain group as itself, or the non-null members of both channels of a
        // two-channel group, top channel first; any other GroupBase yields nothing.
        switch (groupBase)
        {
            case Group group:
                yield return group;
                break;

            case TwoChannelGroup twoChannelGroup:
            {
                foreach (var group in twoChannelGroup.TopChannel.Groups)
                {
                    if (group is not null)
                    {
                        yield return group;
                    }
                }

                foreach (var group in twoChannelGroup.BottomChannel.Groups)
                {
                    if (group is not null)
                    {
                        yield return group;
                    }
                }

                break;
            }
        }
    }

    private static IEnumerable<Group> GetSingleGroups(Function function)
    {
        return function.AllGroups
            .SelectMany(GetSingleGroups);
    }
    
    private static IEnumerable<Group> GetSingleGroups(Area area)
    {
        // Walks every function of the area, so deleting an area checks the single groups of all
        // its functions.
        return area.Functions
            .SelectMany(GetSingleGroups);
    }
};
