/*
 * Saves property values of WPF elements and writes them back later, either for one element or for
 * all of them. StoreProperty takes the property name from the caller's argument expression and
 * groups the saved values by element. The restore methods then set those values by reflection and
 * drop the element's entries, so each saved value is restored at most once.
 */
using System.Windows;

namespace Desktop.DQ.UI.WiringEditor.Diagnostics;

/// <summary>
/// Use this class to save and re-set element properties.
/// </summary>
public sealed class PropertyStore
{
    private readonly Dictionary<FrameworkElement, ISet<StoredProperty>> _store;

    public PropertyStore()
    {
        _store = [];
    }

    public void StoreProperty(FrameworkElement element, object? propertyValue, [System.Runtime.CompilerServices.CallerArgumentExpression(nameof(propertyValue))] string? expr = null)
    {
        // For StoreProperty(button, button.Opacity) the expression is "button.Opacity", which
        // gives "Opacity". A bare variable gives its own name instead.
        var propertyName = expr?.Split('.').Last();

        if (string.IsNullOrEmpty(propertyName))
        {
            return;
        }

        var existing = _store.GetValueOrDefault(element) ?? new HashSet<StoredProperty>();
        existing.Add(new(propertyName, propertyValue));

        // TryAdd only inserts a new set; an existing set has already been updated in place above.
        _store.TryAdd(element, existing);
    }

    public void RestoreAll()
    {
        foreach (var (element, properties) in _store)
        {
            foreach (var property in properties)
            {
                property.Restore(element);
            }
        }

        _store.Clear();
    }

    public void Restore(FrameworkElement element)
    {
        var props = _store.GetValueOrDefault(element);

        if (props is not null)
        {
            foreach (var prop in props)
            {
                prop.Restore(element);
            }

            _store.Remove(element);
        }
    }

    private sealed class StoredProperty
    {
        private readonly string _name;
        private readonly object? _value;

        public StoredProperty(string name, object? value)
        {
            _name = name;
            _value = value;
        }

        public void Restore(FrameworkElement element)
        {
            // If no public property matches the name, the element is left unchanged.
            element.GetType().GetProperty(_name)?.SetValue(element, _value);
        }
    }
}
