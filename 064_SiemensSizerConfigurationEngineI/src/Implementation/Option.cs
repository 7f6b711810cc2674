/*
 * Describes one selectable option, with ids and names, its possible values, the selected value, a
 * render type, visibility, read-only state and a help link, all fixed at construction. Clone
 * rebuilds the value list and the selection through their own Clone and reuses the strings and
 * Uri. Equals first rejects any reference field that is null on one side only, then compares every
 * field, the value list element by element.
 */
namespace Siemens.Sizer.ConfigurationEngineInterface.Implementation;

public sealed class Option : IOption
{
    /// <summary>
    /// Every parameter is optional; omitted ones give nulls, a Combobox render type, and false for
    /// Visible and ReadOnly.
    /// </summary>
    public Option(string? optionId = null, string? groupName = null, string? optionName = null,
        IReadOnlyList<IOptionValue?>? optionValueList = null, IOptionValue? selected = null,
        RenderTypes renderType = RenderTypes.Combobox, Uri? helpPageUri = null, bool visible = false,
        bool readOnly = false)
    {
        this.OptionId = optionId;
        this.GroupName = groupName;
        this.OptionName = optionName;
        this.OptionValueList = optionValueList;
        this.Selected = selected;
        this.RenderType = renderType;
        this.Visible = visible;
        this.ReadOnly = readOnly;
        this.HelpPageUri = helpPageUri;
    }

    public string? OptionId { get; }
    public string? GroupName { get; }
    public string? OptionName { get; }

    public IReadOnlyList<IOptionValue?>? OptionValueList { get; }
    public IOptionValue? Selected { get; }
    public RenderTypes RenderType { get; }
    public bool Visible { get; }
    public bool ReadOnly { get; }
    public Uri? HelpPageUri { get; }

    public IOption Clone()
    {
        // A null list stays null instead of becoming empty, so the clone keeps the same
        // null-or-not shape that Equals checks.
        var optionValues = this.OptionValueList is null
            ? null
            : new List<IOptionValue?>(this.OptionValueList.Select(s => s?.Clone()));
        return new Option(this.OptionId, this.GroupName, this.OptionName, optionValues, Selected?.Clone(),
            this.RenderType, this.HelpPageUri, this.Visible, this.ReadOnly);
    }

    public override bool Equals(object? obj)
    {
        // Only another Option matches through object equality; any other IOption type returns
        // false here.
        return obj is Option option && this.Equals(option);
    }

    public bool Equals(IOption? other)
    {
        if (other is null)
            return false;

        // These one-sided null checks run first so that the ?? true fall-backs in the final
        // expression only apply when both sides are null.
        if ((this.OptionId is null && other.OptionId is not null) || (this.OptionId is not null && other.OptionId is null))
            return false;
        
        if ((this.GroupName is null && other.GroupName is not null) || (this.GroupName is not null && other.GroupName is null))
            return false;
        
        if ((this.OptionName is null && other.OptionName is not null) || (this.OptionName is not null && other.OptionName is null))
            return false;
        
        if ((this.OptionValueList is null && other.OptionValueList is not null) ||
            (this.OptionValueList is not null && other.OptionValueList is null))
            return false;
        
        if ((this.Selected is null && other.Selected is not null) || (this.Selected is not null && other.Selected is null))
            return false;
        
        if ((this.HelpPageUri is null && other.HelpPageUri is not null) ||
            (this.HelpPageUri is not null && other.HelpPageUri is null))
            return false;
        
        // Strings compare ordinally, the Uri and selection use their own Equals, and the value
        // lists must have the same length with pairwise equal entries in order.
        return (this.OptionId?.Equals(other.OptionId) ?? true) &&
               (this.GroupName?.Equals(other.GroupName) ?? true) &&
               (this.OptionName?.Equals(other.OptionName) ?? true) &&
               (this.Selected?.Equals(other.Selected) ?? true) &&
               this.Visible.Equals(other.Visible) &&
               this.ReadOnly.Equals(other.ReadOnly) &&
               (this.OptionValueList?.SequenceEqual(other.OptionValueList, new OptionValueListEqualityComparer()) ??
                true) &&
               this.RenderType.Equals(other.RenderType) &&
               (this.HelpPageUri?.Equals(other.HelpPageUri) ?? true);
    }

    /// <summary>
    /// Visible, ReadOnly and RenderType are left out of the hash; equal options still hash alike
    /// because those fields only narrow equality.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            var hash = 1937112770;
            hash = hash * -1521134295 + (this.OptionId?.GetHashCode() ?? 0);
            hash = hash * -1521134295 + (this.GroupName?.GetHashCode() ?? 0);
            hash = hash * -1521134295 + (this.OptionName?.GetHashCode() ?? 0);
            hash = hash * -1521134295 + (this.OptionValueList?.Aggregate(0, (val, item) => item?.GetHashCode() ?? 0) ?? 0);
            hash = hash * -1521134295 + (this.Selected?.GetHashCode() ?? 0);
            hash = hash * -1521134295 + (this.HelpPageUri?.GetHashCode() ?? 0);
            return hash;
        }
    }

    private class OptionValueListEqualityComparer : IEqualityComparer<IOptionValue?>
    {
        /// <summary>
        /// Two null entries count as equal, a null against a non-null as unequal, and otherwise the
        /// left entry's Equals decides.
        /// </summary>
        public bool Equals(IOptionValue? x, IOptionValue? y)
        {
            return (x is null && y is null) || (x is not null && y is not null && x.Equals(y));
        }

        public int GetHashCode(IOptionValue? obj)
        {
            return obj.GetHashCode();
        }

       
    }
}
