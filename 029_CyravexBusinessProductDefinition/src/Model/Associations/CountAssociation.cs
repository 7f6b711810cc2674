/*
 * Holds a count and a default count on an association, persists both in a fixed binary order, and
 * can reset the count from whether its source option value is user-selected. ResetToUserOrDefault
 * relies on the two private checks at the bottom, which inspect Source and, for an option value,
 * the article option reached through its edges.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Runtime.Serialization;
using Cyravex.Shared;

namespace Cyravex.Business.ProductDefinition.Model.Associations;

[DebuggerDisplay("CountAssociation, Count={Count}, Source(Id={Source.Id}, Name={Source.Name}, Type={Source.Type}), Target(Id={Target.Id}, Name={Target.Name}, Type={Target.Type})")]
public class CountAssociation : IdentifiableAssociation, ICount
{
    private int _count;

    private int _defaultCount;

    public CountAssociation(IDeserializationContext context)
        : base(context)
    {
        // Reads must follow the write order in Serialize: count first, then default count.
        _count = context.ReadInt();
        _defaultCount = context.ReadInt();
    }

    public CountAssociation()
    {
    }

    public CountAssociation(string typeName, bool initializeId)
        : base(typeName, initializeId)
    {
    }

    public int Count
    {
        get
        {
            return _count;
        }

        set
        {
            // With notifications off the field is assigned directly, bypassing SetPropertyValue.
            if (this.NotificationEnabled)
                this.SetPropertyValue("Count", value, ref _count);
            else
                _count = value;
        }
    }

    [PersistentAttribute]
    public int DefaultCount
    {
        get
        {
            return _defaultCount;
        }

        set
        {
            if (this.NotificationEnabled)
                this.SetPropertyValue("DefaultCount", value, ref _defaultCount);
            else
                _defaultCount = value;
        }
    }

    /// <summary>
    /// A selected source inside a single-selection article option sets the count to exactly 1. A
    /// selected source elsewhere keeps the count but raises it to at least 1, so 0 becomes 1 and 3
    /// stays 3. An unselected source falls back to DefaultCount.
    /// </summary>
    public void ResetToUserOrDefault()
    {
        var isSelected = IsUserSelected();
            
        if (IsPartOfSingleSelectionNoCountArticleList())
            Count = isSelected ? 1 : DefaultCount;
        else
            Count = isSelected ? Math.Max(1, Count) : DefaultCount;
    }

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);

        context.Write(_count);
        context.Write(_defaultCount);
    }

    private bool IsPartOfSingleSelectionNoCountArticleList()
    {
        // this has to be an option value
        if (Source is not OptionValue optionValue) {
            return false;
        }

        // Only the first edge whose source is an ArticleOption is considered; with none, the
        // method returns false.
        var parentOption = optionValue.Edges
            .Select(edge => edge.Source)
            .OfType<ArticleOption>()
            .FirstOrDefault();
        
        if (parentOption == null) {
            return false;
        }

        return parentOption.SelectionMode == SelectionModes.Single;
    }

    private bool IsUserSelected()
    {
        return Source is OptionValue { UserSelected: true };
    }
}
