using System.Collections.Generic;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// An option holding one value of type T; without a value Value reads default(T).
/// </summary>
public abstract class UserSelectionConfiguratorOptionalValue<T> : UserSelectionConfiguratorOptionalValueBase
{
    protected const string ValueKey = "Value";

    public virtual T Value
    {
        get => this[ValueKey] is T value ? value : default;
        set => this[ValueKey] = value;
    }

    public override bool HasValue => this[ValueKey] is T;

    public override void ClearValue()
    {
        if (ContainsKey(ValueKey))
        {
            RemoveProperty(ValueKey);
        }
    }

    /// <summary>The value, or <paramref name="defaultValue"/> when the option has none.</summary>
    public T GetValueOrDefault(T defaultValue = default)
    {
        return HasValue ? Value : defaultValue;
    }

    /// <summary>True when the option is shown and answered.</summary>
    public bool IsVisibleAndHasValue()
    {
        return Visible && HasValue;
    }

    /// <summary>True when the option has a value equal to the given one.</summary>
    public bool ValueIsEqualTo(T value)
    {
        return HasValue && EqualityComparer<T>.Default.Equals(Value, value);
    }
}
