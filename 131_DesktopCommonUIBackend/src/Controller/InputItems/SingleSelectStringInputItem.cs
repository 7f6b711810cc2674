using System;
using System.Collections.Generic;

namespace Desktop.Common.UI.Backend.Controller.InputItems;

/// <summary>
/// An input that is chosen from a list of strings; the selected value is read through the given
/// delegate (null while no valid value is stored), Write stores a choice.
/// </summary>
public class SingleSelectStringInputItem
{
    private Func<string> _read;
    private Action<string> _write;

    public SingleSelectStringInputItem(bool isAvailable, List<string> valueList, Func<string> read, Action<string> write)
    {
        IsAvailable = isAvailable;
        ValueList = valueList ?? new List<string>();
        _read = read;
        _write = write;
    }

    public bool IsAvailable { get; private set; }

    public List<string> ValueList { get; private set; }

    public string SelectedValue => _read?.Invoke();

    public void Write(string value)
    {
        _write?.Invoke(value);
    }

    public void Update(SingleSelectStringInputItem item)
    {
        IsAvailable = item.IsAvailable;
        ValueList = item.ValueList;
        _read = item._read;
        _write = item._write;
    }
}
