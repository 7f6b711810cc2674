/*
 * Picks the property grid item class that matches the "ValueType" string stored in a key/value
 * container and passes the container on to that class's constructor, which reads the rest of the
 * item's settings. Several value types share one class, and any unlisted value type ends in an
 * exception instead of a fallback item.
 */
namespace Cyravex.PropertyGrid
{
    public static class PropertyGridItemFactory
    {
        public static PropertyGridItem CreatePropertyGridItem(IKeyValueContainer<string, object> keyValueContainer)
        {
            // ToString on the stored value gives the text to match, and the string switch compares
            // it case-sensitively.
            var valueType = keyValueContainer["ValueType"].ToString();

            switch (valueType)
            {
                case "CheckBox":
                case "TextBox":
                case "Text":
                    return new PropertyGridItem(keyValueContainer);

                case "ComboBox":
                    return new PropertyGridComboBoxItem(keyValueContainer);

                case "DataGrid":
                    return new PropertyGridDataGridItem(keyValueContainer);

                // List boxes reuse the combo box item, so they get the same PossibleValues
                // handling.
                case "ListBox":
                    return new PropertyGridComboBoxItem(keyValueContainer);

                case "NumericUpDown":
                case "NumericUpDownText":
                    return new PropertyGridNumericUpDownItem(keyValueContainer);

                case "TextWithHyperLink":
                    return new PropertyGridTextWithHyperLinkItem(keyValueContainer);

                case "Header":
                case "MultiHeader":
                    return new PropertyGridHeader(keyValueContainer);

                case "RepeatedProperty":
                    return new PropertyGridRepeatedPropertyItem(keyValueContainer);

                case "PlainText":
                    return new PropertyGridPlainText(keyValueContainer);

                // For example, "Slider" throws with the message "unknown valueType: Slider".
                default:
                    throw new PropertyGridItemException("unknown valueType: " + valueType);
            }
        }

    }
}
