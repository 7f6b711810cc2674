using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Windows.Controls.PropertyGrid;

/// <summary>
/// What a <see cref="PropertyGrid"/> shows: the rows and the container their values are read from and written to.
/// </summary>
public class PropertyGridKeyValueContainerNotificationObject : NotificationObject
{
    private IKeyValueContainer<string, object> _keyValueContainer;
    private IList<PropertyGridItemNotificationObject> _propertyGridItems = new List<PropertyGridItemNotificationObject>();

    public IKeyValueContainer<string, object> KeyValueContainer
    {
        get => _keyValueContainer;
        set
        {
            _keyValueContainer = value;
            OnPropertyChanged(nameof(KeyValueContainer));
        }
    }

    /// <summary>
    /// gets or sets the rows; the sequence given is read once (null: no rows).
    /// </summary>
    public IEnumerable<PropertyGridItemNotificationObject> PropertyGridItems
    {
        get => _propertyGridItems;
        set
        {
            _propertyGridItems = value?.ToList() ?? new List<PropertyGridItemNotificationObject>();
            OnPropertyChanged(nameof(PropertyGridItems));
        }
    }

    /// <summary>
    /// Takes the item out of the grid.
    /// </summary>
    public void RemovePropertyGridItem(PropertyGridItemNotificationObject propertyGridItem)
    {
        if (_propertyGridItems.Remove(propertyGridItem))
        {
            OnPropertyChanged(nameof(PropertyGridItems));
        }
    }
}
