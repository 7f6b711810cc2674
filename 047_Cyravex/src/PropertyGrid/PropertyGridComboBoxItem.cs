/*
 * Builds a multi-value property grid item whose choices come from the container's "PossibleValues"
 * entry, turning each key/value pair of that dictionary into one PossibleValueItem, or leaving the
 * choices null when no such dictionary is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.PropertyGrid
{
    public partial class PropertyGridComboBoxItem : PropertyGridItemMultiValue
    {
        public const string ValuePossibleValues = "PossibleValues";

        public PropertyGridComboBoxItem(IKeyValueContainer<string, object> keyValueContainer)
            : base(keyValueContainer)
        {
            // The as cast gives null when the entry holds any type other than Dictionary<string,
            // object>.
            var possibleValues = keyValueContainer[ValuePossibleValues] as Dictionary<string, Object>;
            if (possibleValues == null)
            {
                PossibleValues = null;
                return;
            }

            this.PossibleValues = possibleValues.Select(p => new PossibleValueItem(p.Key, p.Value));
        }

        // PossibleValues: see PropertyGridItemMultiValue.
    }
}
