using System;

namespace Desktop.Common.UI.Backend.Interfaces;

/// <summary>
/// One input of a controller as an input item view model shows it: the current value with its
/// availability, editability and validity, and the way back (Store) to write a value the user entered.
/// A controller refreshes an item it handed out with <see cref="Update"/>.
/// </summary>
public class SingleInputItem<T>
{
    private Action<T> _store;

    public SingleInputItem(T value, Action<T> store, bool isAvailable = true, bool isEditable = true,
                           bool isEnabled = true, bool isValid = true)
    {
        Value = value;
        _store = store;
        IsAvailable = isAvailable;
        IsEditable = isEditable;
        IsEnabled = isEnabled;
        IsValid = isValid;
    }

    public T Value { get; private set; }

    public bool IsAvailable { get; private set; }

    public bool IsEditable { get; private set; }

    public bool IsEnabled { get; private set; }

    public bool IsValid { get; private set; }

    /// <summary>
    /// Text that a view shows with the item (183's alien motor data copies it into the order number's tooltip).
    /// </summary>
    public string? Description { get; init; }

    /// <summary>
    /// Writes a value entered by the user to the controller's data; the item shows it after the
    /// controller's next <see cref="Update"/>.
    /// </summary>
    public void Store(T value)
    {
        _store?.Invoke(value);
    }

    /// <summary>
    /// Takes over value, state and write-back of a freshly built item, so view models holding this
    /// instance see the new data.
    /// </summary>
    public void Update(SingleInputItem<T> item)
    {
        Value = item.Value;
        _store = item._store;
        IsAvailable = item.IsAvailable;
        IsEditable = item.IsEditable;
        IsEnabled = item.IsEnabled;
        IsValid = item.IsValid;
    }
}
