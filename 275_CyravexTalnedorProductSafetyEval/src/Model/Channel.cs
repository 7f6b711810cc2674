/*
 * Models a safety channel as an ordered list of group slots, where a slot may be null as a
 * placeholder. Each change builds a new list and assigns it through the private Groups setter. The
 * setter passes the channel's stored root and service down to every group, so groups added later
 * share the channel's context. Safety values are requested from the service that SetContext
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public class Channel : SafetyValuesModelBase
{
    private Root? _root;
    private ISafetyValuesService? _service;

    /// <summary>
    /// Holds null entries as empty slots; AllFilled reports whether every slot is filled.
    /// </summary>
    private IReadOnlyList<Group?> _groups = new List<Group?>();

    public Channel()
    {
        Id = Guid.NewGuid();
    }

    public IReadOnlyList<Group?> Groups
    {
        get => _groups;
        private set
        {
            // Every mutator assigns a freshly built list, so this reference check only skips
            // reassigning the same instance.
            if (Equals(_groups, value))
                return;

            _groups = value;
            SetContext(_root!, _service!);
        }
    }

    public override ISafetyValuesBase GetSafetyValues()
    {
        // Returns null until SetContext has supplied a service.
        return _service?.GetSafetyValues(this);
    }

    /// <summary>
    /// Stays NaN until a value is assigned.
    /// </summary>
    public double T2 { get; set; } = double.NaN;

    public FrequencyTimeSpan T2Frequency { get; set; }

    public bool ContainsGroup(Func<Group?, bool> comparisonFunc)
    {
        return Groups.Any(comparisonFunc);
    }

    public bool AllFilled()
    {
        return Groups.All(g => g != null);
    }

    public void AddToGroups(Group group)
    {
        // Concat of a single group relies on a Cyravex.Collections extension; the result is
        // always a new list.
        Groups = Groups.Concat(group).ToList();
    }

    public void AddToGroups(IEnumerable<Group> groups)
    {
        Groups = Groups.Concat(groups).ToList();
    }

    /// <summary>
    /// An index past the end appends instead of padding. For example, with 2 groups and index 5 the
    /// group lands at position 2. A negative index reaches the list indexer and throws.
    /// </summary>
    public void SetGroup(Group group, int index)
    {
        if (index > Groups.Count - 1)
        {
            AddToGroups(group);
            return;
        }

        var newGroups = Groups.ToList();
        newGroups[index] = group;
        Groups = newGroups;
    }

    /// <summary>
    /// Out-of-range indices above the end are ignored. With setToNull the slot is kept and emptied,
    /// so later indices do not shift.
    /// </summary>
    public void RemoveFromGroups(int index, bool setToNull = false)
    {
        if (index > Groups.Count - 1)
            return;

        var newGroups = Groups.ToList();

        if (setToNull)
            newGroups[index] = null!;
        else newGroups.RemoveAt(index);

        Groups = newGroups;
    }

    /// <summary>
    /// Only the first matching entry is emptied or removed.
    /// </summary>
    public bool RemoveFromGroups(Group group, bool setToNull = false)
    {
        if (!Groups.Contains(group))
            return false;

        var newGroups = Groups.ToList();
        
        if (setToNull)
        {
            var index = newGroups.IndexOf(group);

            if (index != -1)
                newGroups[index] = null!;
        }
        else newGroups.Remove(group);

        Groups = newGroups;

        return true;
    }

    /// <summary>
    /// The clone gets a new Id from the constructor and clones each filled group, keeping null
    /// slots. It has no root or service until SetContext is called on it.
    /// </summary>
    public Channel Clone()
    {
        return new Channel
        {
            Groups = Groups.Select(x => x?.Clone()).Cast<Group>()
                .ToList(),
            T2 = T2,
            T2Frequency = T2Frequency
        };
    }

    public void SetContext(Root root, ISafetyValuesService service)
    {
        _root = root;
        _service = service;

        foreach (var group in Groups)
        {
            group?.SetContext(root, service);
        }
    }

    public override void Accept(IModelBaseVisitor visitor)
    {
        visitor.Visit(this);
    }
}
