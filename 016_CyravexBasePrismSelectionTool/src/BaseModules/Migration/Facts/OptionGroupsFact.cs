/*
 * Keeps an ordered list of option groups and remembers one of them as the selected group. Groups
 * are added and removed one at a time, and null is rejected each time. A selection only succeeds
 * for a group that is currently in the list. Removing a group leaves SelectedOptionGroup as it
 * was, so the selection can still point to a group that is no longer listed.
 */
using System;
using System.Collections.Generic;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;

public class OptionGroupsFact : IFact
{
    private readonly List<OptionGroup> _optionGroups;

    public OptionGroupsFact()
    {
        _optionGroups = new List<OptionGroup>();
    }

    public IEnumerable<OptionGroup> OptionGroups => _optionGroups;

    public OptionGroup SelectedOptionGroup { get; private set; }

    public void AddOptionGroup(OptionGroup optionGroup)
    {
        ArgumentNullException.ThrowIfNull(optionGroup, nameof(optionGroup));

        _optionGroups.Add(optionGroup);
    }

    public void RemoveOptionGroup(OptionGroup optionGroup)
    {
        ArgumentNullException.ThrowIfNull(optionGroup, nameof(optionGroup));

        // Removes only the first equal entry; a group that is not in the list is ignored.
        _optionGroups.Remove(optionGroup);
    }

    public void SelectOptionGroup(OptionGroup optionGroup)
    {
        ArgumentNullException.ThrowIfNull(optionGroup, nameof(optionGroup));
        // Contains compares with the group's Equals, so an equal but different instance also
        // passes.
        if(!_optionGroups.Contains(optionGroup))
        {
            throw new ArgumentException("OptionGroup not in list of option groups");
        }

        SelectedOptionGroup = optionGroup;
    }
}
