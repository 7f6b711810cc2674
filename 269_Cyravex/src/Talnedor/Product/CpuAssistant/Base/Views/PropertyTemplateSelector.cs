/*
 * Chooses the WPF data template for a property grid row from the item's ValueType string, mapping
 * each of five known strings to one settable template property. Items that are not
 * PropertyGridItemNotificationObject are rejected with ArgumentException before the switch.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Windows.Controls.PropertyGrid;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views
{
    internal class PropertyTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PropertyComboBoxTemplate { get; set; }

        public DataTemplate PropertyNumericUpDownDataTemplate { get; set; }

        public DataTemplate PropertyNumericUpDownTextDataTemplate { get; set; }

        public DataTemplate PropertyHyperLinkDataTemplate { get; set; }

        public DataTemplate PropertyCheckBoxDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var value = item as PropertyGridItemNotificationObject;
            if (value == null)
                throw new ArgumentException("The parameter 'item' does not have the correct value.");

            // Matching is exact and case-sensitive, so a ValueType such as "checkbox", or a null
            // ValueType, falls through to the default branch.
            switch (value.ValueType)
            {
                case "ComboBox":                   
                    return PropertyComboBoxTemplate;
                case "NumericUpDown":
                    return PropertyNumericUpDownDataTemplate;                
                case "NumericUpDownText":
                    return PropertyNumericUpDownTextDataTemplate;                
                case "TextWithHyperLink":
                    return PropertyHyperLinkDataTemplate;                
                case "CheckBox":
                    return PropertyCheckBoxDataTemplate;
                // An unknown type throws instead of returning null, so a new ValueType needs both
                // a case here and a template property set on this selector.
                default:
                    throw new ArgumentOutOfRangeException(nameof(value.ValueType), value.ValueType, $"Unsupported properties type (value:'{value.ValueType}')");
            }
        }
    }
}
