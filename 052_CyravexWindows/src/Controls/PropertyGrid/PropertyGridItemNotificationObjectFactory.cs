/*
 * Wraps a property grid model item in the row object that matches its runtime type. A switch on
 * type patterns picks the combo box, data grid, header or numeric up down row, and any other item
 * gets the plain base row.
 */
using Cyravex.PropertyGrid;

namespace Cyravex.Windows.Controls.PropertyGrid;

/// <summary>
/// Makes the row object of the property grid for a model item, by the model item's type.
/// </summary>
public static class PropertyGridItemNotificationObjectFactory
{
    public static PropertyGridItemNotificationObject CreatePropertyGridItem(Cyravex.PropertyGrid.PropertyGridItem propertyGridItem)
    {
        // Cases are tested from the top down, so a subclass of one of these types gets that type's
        // row. An item that fits no case, null included, falls to the default.
        switch (propertyGridItem)
        {
            case PropertyGridComboBoxItem comboBoxItem:
                return new PropertyGridComboBoxItemNotificationObject(comboBoxItem);
            case PropertyGridDataGridItem dataGridItem:
                return new PropertyGridDataGridItemNotificationObject(dataGridItem);
            case PropertyGridHeader header:
                return new PropertyGridHeaderNotificationObject(header);
            case PropertyGridNumericUpDownItem numericUpDownItem:
                return new PropertyGridNumericUpDownItemNotificationObject(numericUpDownItem);
            default:
                return new PropertyGridItemNotificationObject(propertyGridItem);
        }
    }
}
