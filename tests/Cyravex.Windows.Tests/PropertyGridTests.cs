/*
 * Checks the property grid models. PropertyGridItemFactory turns a KeyValueContainer of settings
 * into a combo-box model item, and PropertyGridItemNotificationObjectFactory wraps that model as a
 * row. The row carries the setting name and possible values, raises PropertyChanged for
 * CurrentValue edits, and refuses possible values it does not own. The model reorders its entries
 * by moving the same objects.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.PropertyGrid;
using Cyravex.Windows.Controls.PropertyGrid;
using Xunit;

namespace Cyravex.Windows.Tests;

/// <summary>
/// The rows of the property grid (052) made from the model items of 047, as the device property views make them.
/// </summary>
public class PropertyGridTests
{
    private static KeyValueContainer<string, object> ComboBoxSettings()
    {
        var container = new KeyValueContainer<string, object>();
        // The value-type entry is what makes both factories produce the combo-box kinds asserted
        // below.
        container.AddProperty(PropertyGridItem.ValueValueType, PropertyGridItem.ValueTypeComboBox);
        container.AddProperty(PropertyGridItem.ValueSettingName, "Voltage");
        container.AddProperty(PropertyGridItem.ValueDefaultValue, "24V");
        // Display text maps to value; the row exposes the values "12V" and "24V" in this order.
        container.AddProperty(PropertyGridComboBoxItem.ValuePossibleValues,
            new Dictionary<string, object> { { "12 V", "12V" }, { "24 V", "24V" } });
        return container;
    }

    [Fact]
    public void ComboBoxRowCarriesTheModelValuesAndReportsEdits()
    {
        var model = PropertyGridItemFactory.CreatePropertyGridItem(ComboBoxSettings());
        // Set before the row is wrapped, so only the row edit below is recorded as a change.
        model.CurrentValue = "1";

        var row = PropertyGridItemNotificationObjectFactory.CreatePropertyGridItem(model);
        var changed = new List<string>();
        row.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        row.CurrentValue = "0";

        var comboBox = Assert.IsType<PropertyGridComboBoxItemNotificationObject>(row);
        Assert.Equal("Voltage", comboBox.SettingName);
        Assert.Equal(new[] { "12V", "24V" }, System.Linq.Enumerable.Select(comboBox.PossibleValues, p => p.Value));
        // The single edit gives exactly one notification, named CurrentValue.
        Assert.Equal(new[] { nameof(PropertyGridItemNotificationObject.CurrentValue) }, changed);
    }

    [Fact]
    public void ModelComboBoxKeepsItsEntriesWhenMoved()
    {
        IPropertyGridComboBoxItem model = (PropertyGridComboBoxItem)PropertyGridItemFactory.CreatePropertyGridItem(ComboBoxSettings());
        var first = model.PossibleValuesEnumerable[0];

        // Moving index 0 to 1 swaps the two entries: "24V" comes first, and the "12V" object is
        // the same instance, now at index 1.
        model.MovePossibleValue(0, 1);

        Assert.Same(first, model.PossibleValuesEnumerable[1]);
        Assert.Equal("24V", model.PossibleValuesEnumerable[0].Value);
    }

    [Fact]
    public void RowRefusesPossibleValuesItDoesNotOwn()
    {
        var row = (PropertyGridComboBoxItemNotificationObject)PropertyGridItemNotificationObjectFactory.CreatePropertyGridItem(
            PropertyGridItemFactory.CreatePropertyGridItem(ComboBoxSettings()));

        // An item made outside the model is rejected with ArgumentException.
        Assert.Throws<System.ArgumentException>(() => row.AddPossibleValue(new PossibleValueItem("48 V", "48V")));
    }
}
