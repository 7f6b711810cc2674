namespace Cyravex.PropertyGrid
{
    /// <summary>
    /// A property shown as a group of radio buttons (ValueType "RadioButton"): one choice among its possible values,
    /// read from the same container entries as a combo box.
    /// </summary>
    public class PropertyGridRadioButtonItem : PropertyGridComboBoxItem
    {
        public PropertyGridRadioButtonItem(IKeyValueContainer<string, object> keyValueContainer)
            : base(keyValueContainer)
        {
        }
    }
}
