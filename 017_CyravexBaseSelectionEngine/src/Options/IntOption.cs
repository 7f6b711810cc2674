// IntOption: a whole-number option of a selection page, e.g. an article's proposed order quantity (missing from the
// first commit).
using System.Globalization;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;

namespace Cyravex.Base.SelectionEngine.Options;

public class IntOption : DisplayOption, IPersistableOption, IValueOption<int>
{
    private int _value;

    public IntOption(int value = 0, string textId = "") : base(textId)
    {
        _value = value;
    }

    public int Value
    {
        get => _value;
        set => SetField(ref _value, value);
    }

    public string GetState() => Value.ToString(CultureInfo.InvariantCulture);

    public void SetState(string state)
    {
        if (int.TryParse(state, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)) Value = value;
    }
}
