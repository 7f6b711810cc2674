/*
 * Wraps a combo-box property definition for the WPF grid and copies each source possible value
 * into an observable collection, so list changes reach the bound UI. CurrentValue holds the
 * selected position as a string index, set by Reset and by
 * PropertyGrid.InitPropertyItemsForComboBox. The interface methods add, remove or reorder entries
 * in that live collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyravex.Windows.Controls.PropertyGrid;

public class PropertyGridComboBoxItemNotificationObject : PropertyGridItemNotificationObject, Cyravex.PropertyGrid.IPropertyGridComboBoxItem
{
    #region Public Fields

    /// <summary>
    /// Equals the name of the PossibleValues property.
    /// </summary>
    public const string ValuePossibleValues = "PossibleValues";

    #endregion Public Fields

    #region Public Constructors

    public PropertyGridComboBoxItemNotificationObject(Cyravex.PropertyGrid.PropertyGridComboBoxItem propertyGridItem) : base(propertyGridItem)
    {
        PossibleValues = new ObservableCollection<PossibleValueItemNotificationObject>(propertyGridItem.PossibleValues.Select(p => new PossibleValueItemNotificationObject(p.Key, p.Value)));
    }

    #endregion Public Constructors

    #region Public Properties

    public ObservableCollection<PossibleValueItemNotificationObject> PossibleValues { get; }

    #endregion Public Properties

    #region Protected Methods

    /// <summary>
    /// Only resettable items change. CurrentValue becomes the index of the first entry whose Value
    /// equals DefaultValue, e.g. values "Low","High" with default "High" give "1". With no match
    /// CurrentValue is left as it was, whereas InitPropertyItemsForComboBox writes "-1" in that
    /// case.
    /// </summary>
    protected override void Reset()
    {
        if (!IsResettable)
        {
            return;
        }

        var defaultValue = DefaultValue;

        var propertyValue = PossibleValues.FirstOrDefault(t => t.Value.Equals(defaultValue));
        if (propertyValue == null)
        {
            return;
        }

        var idx = PossibleValues.IndexOf(propertyValue);
        CurrentValue = idx.ToString();
    }

    #endregion Protected Methods

    #region Private Methods

    /// <inheritdoc />
    public IReadOnlyList<Cyravex.PropertyGrid.IPossibleValueItem> PossibleValuesEnumerable => PossibleValues;

    /// <inheritdoc />
    public void RemovePossibleValue(Cyravex.PropertyGrid.IPossibleValueItem possibleValue)
    {
        // Other IPossibleValueItem implementations are rejected with ArgumentException, since the
        // collection holds only this type.
        if (possibleValue is PossibleValueItemNotificationObject possibleValueItemNotificationObject)
        {
            PossibleValues.Remove(possibleValueItemNotificationObject);
        }
        else
        {
            throw new ArgumentException(
                $@"Only possible values of type ""{nameof(PossibleValueItemNotificationObject)}"" are supported.",
                nameof(possibleValue));
        }
    }

    /// <inheritdoc />
    public void AddPossibleValue(Cyravex.PropertyGrid.IPossibleValueItem possibleValue)
    {
        if (possibleValue is PossibleValueItemNotificationObject possibleValueItemNotificationObject)
        {
            PossibleValues.Add(possibleValueItemNotificationObject);
        }
        else
        {
            throw new ArgumentException(
                $@"Only possible values of type ""{nameof(PossibleValueItemNotificationObject)}"" are supported.",
                nameof(possibleValue));
        }
    }

    /// <inheritdoc />
    public void MovePossibleValue(int oldIndex, int newIndex)
    {
        // ObservableCollection.Move raises a single Move notification; an index outside the
        // collection throws.
        PossibleValues.Move(oldIndex, newIndex);
    }

    #endregion Private Methods
}
