// StringOption, InfoOption, SubHeaderOption: text options of a selection page (a value, an info text, a sub header);
// missing from the first commit.
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;

namespace Cyravex.Base.SelectionEngine.Options.Text;

public class StringOption : DisplayOption, IPersistableOption, IValueOption<string>
{
    private string _value;

    public StringOption(string value = "", string textId = "") : base(textId)
    {
        _value = value;
    }

    public string Value
    {
        get => _value;
        set => SetField(ref _value, value);
    }

    public string GetState() => Value;

    public void SetState(string state) => Value = state;
}

/// <summary>An information text shown on a page.</summary>
public class InfoOption : StringOption
{
    public InfoOption(string text) : base(text)
    {
    }
}

/// <summary>A sub header that groups the options below it.</summary>
public class SubHeaderOption : StringOption
{
    public SubHeaderOption(string text) : base(text)
    {
    }
}
