using System.Collections.Generic;

namespace Cyravex.PropertyGrid
{
    /// <summary>
    /// A property grid item whose value is one of several possible values (combo box, list box,
    /// radio buttons; see <see cref="PropertyGridComboBoxItem"/>).
    /// </summary>
    public abstract class PropertyGridItemMultiValue : PropertyGridItem
    {
        protected PropertyGridItemMultiValue(IKeyValueContainer<string, object> keyValueContainer)
            : base(keyValueContainer)
        {
        }

        /// <summary>
        /// Set the Possible Values for ComboBox.
        /// </summary>
        public IEnumerable<PossibleValueItem> PossibleValues { get; set; }
    }
}
