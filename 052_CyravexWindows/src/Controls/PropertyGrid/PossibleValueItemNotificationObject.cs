/*
 * An IPossibleValueItem holding a key and value that are set once in the constructor, because both
 * setters are private.
 */
using Cyravex.PropertyGrid;

namespace Cyravex.Windows.Controls.PropertyGrid;

public class PossibleValueItemNotificationObject : NotificationObject, IPossibleValueItem
{
    public PossibleValueItemNotificationObject(string key, object value)
    {
        Value = value;
        Key = key;
    }

    public string Key { get; private set; }
    public object Value { get; private set; }
}
