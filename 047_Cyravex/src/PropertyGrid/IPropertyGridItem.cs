using System.Collections.Generic;

namespace Cyravex.PropertyGrid
{
    /// <summary>
    /// A property grid row as the grid's users see it, whether the model item or its notification object.
    /// </summary>
    public interface IPropertyGridItem
    {
        string SettingName { get; }

        string ValueType { get; }

        /// <summary>
        /// gets or sets the current value; for a combo box the index of the selected possible value
        /// </summary>
        string CurrentValue { get; set; }

        string DefaultValue { get; }
    }

    /// <summary>
    /// one entry of a drop down box
    /// </summary>
    public interface IPossibleValueItem
    {
        string Key { get; }

        object Value { get; }
    }

    /// <summary>
    /// a drop down row; its <see cref="IPropertyGridItem.CurrentValue"/> is the index into the possible values
    /// </summary>
    public interface IPropertyGridComboBoxItem : IPropertyGridItem
    {
        IReadOnlyList<IPossibleValueItem> PossibleValuesEnumerable { get; }

        void AddPossibleValue(IPossibleValueItem possibleValue);

        void RemovePossibleValue(IPossibleValueItem possibleValue);

        void MovePossibleValue(int oldIndex, int newIndex);
    }

    /// <summary>
    /// a header row with up to two additional headers
    /// </summary>
    public interface IPropertyGridHeader : IPropertyGridItem
    {
        string AdditionalHeader1 { get; }

        string AdditionalHeader2 { get; }

        bool IsAdditionalHeader1Visible { get; }

        bool IsAdditionalHeader2Visible { get; }
    }

    /// <summary>
    /// a numeric up down row with its limits (as text) and footer
    /// </summary>
    public interface IPropertyGridNumericUpDownItem : IPropertyGridItem
    {
        string Min { get; set; }

        string Max { get; set; }

        string Footer { get; set; }
    }
}
