/*
 * Event data for a changed key in a key/value container, with the old and new values as strings.
 * The preview variant adds a Cancel flag that a handler can set.
 */
using System;

namespace Cyravex.Windows.Controls.PropertyGrid;

public class PreviewPropertyChangedEventArgs : PropertyChangedEventArgs
{
    public PreviewPropertyChangedEventArgs(IKeyValueContainer<string, object> targetContainer, string propertyKey)
        : base(targetContainer, propertyKey)
    {
    }

    public bool Cancel { get; set; }
}

public class PropertyChangedEventArgs : EventArgs
{
    public PropertyChangedEventArgs(IKeyValueContainer<string, object> targetContainer, string propertyKey)
    {
        // Null and empty keys both throw ArgumentNullException; the container is not checked and
        // may be null.
        if (string.IsNullOrEmpty(propertyKey))
        {
            throw new ArgumentNullException(nameof(propertyKey));
        }

        TargetContainer = targetContainer;
        PropertyKey = propertyKey;
    }

    public string NewValue { get; set; }
    public string OldValue { get; set; }

    public string PropertyKey { get; }
    public IKeyValueContainer<string, object> TargetContainer { get; }
}
