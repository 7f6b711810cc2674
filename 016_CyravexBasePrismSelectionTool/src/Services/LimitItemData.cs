/*
 * Adapts a property grid item for limit settings. The item is wrapped once in a notification
 * object at construction, and its fields are exposed read-only. Combo-box and data-grid variants
 * are recognized by the runtime type of that wrapper.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.Windows.Controls.PropertyGrid;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    public class LimitItemData : ILimitItemData
    {
        private readonly PropertyGridItemNotificationObject _propertyGridItem;

        public LimitItemData(PropertyGridItem propertyGridItem)
        {
            _propertyGridItem = PropertyGridItemNotificationObjectFactory.CreatePropertyGridItem(propertyGridItem);
        }

        public bool Expand => _propertyGridItem.Expand;

        public string Description => _propertyGridItem.Description;

        /// <summary>
        /// True only when the factory produced the combo-box wrapper; IsTable works the same way
        /// for the data-grid wrapper.
        /// </summary>
        public bool HasPossibleValues => _propertyGridItem is PropertyGridComboBoxItemNotificationObject;

        public bool IsTable => _propertyGridItem is PropertyGridDataGridItemNotificationObject;

        /// <summary>
        /// Yields an empty sequence, never null, for non-combo items. Each read builds a new lazy
        /// projection over the wrapper's values.
        /// </summary>
        public IEnumerable<KeyValuePair<string, object>> PossibleValues => HasPossibleValues
            ? ((PropertyGridComboBoxItemNotificationObject)_propertyGridItem).PossibleValues.Select(pv => new KeyValuePair<string, object>(pv.Key, pv.Value))
            : Enumerable.Empty<KeyValuePair<string, object>>();

        public string SettingName => _propertyGridItem.SettingName;

        public string Topic => _propertyGridItem.Topic;
    }
}
