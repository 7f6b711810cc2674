using System;
using System.Collections.Generic;

namespace Desktop.Common.UI.Backend.Controller.InputItems;

/// <summary>
/// An input that is chosen from a list of values (e.g. enum members). The selected value is read
/// through the given delegate, so it is null while no valid value is stored; Write stores a choice.
/// </summary>
public class SingleSelectInputItem<T> where T : struct
{
    private Func<T?> _read;
    private Action<T> _write;

    public SingleSelectInputItem(bool isAvailable, List<T> valueList, Func<T?> read, Action<T> write)
    {
        IsAvailable = isAvailable;
        ValueList = valueList ?? new List<T>();
        _read = read;
        _write = write;
    }

    public bool IsAvailable { get; private set; }

    public List<T> ValueList { get; private set; }

    public T? SelectedValue => _read?.Invoke();

    public void Write(T value)
    {
        _write?.Invoke(value);
    }

    public void Update(SingleSelectInputItem<T> item)
    {
        IsAvailable = item.IsAvailable;
        ValueList = item.ValueList;
        _read = item._read;
        _write = item._write;
    }
}
