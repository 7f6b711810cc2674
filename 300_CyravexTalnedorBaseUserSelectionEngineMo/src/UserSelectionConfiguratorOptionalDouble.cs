/*
 * Keeps each limit and flag as a named entry in the option's property store; every getter reads
 * its entry back and falls back to a default when the entry is missing or holds another type.
 */
namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// A decimal option limited to MinValue..MaxValue and shown with DecimalPlaces digits; zero counts as
/// an answer only where IsNullValueAllowed.
/// </summary>
public class UserSelectionConfiguratorOptionalDouble : UserSelectionConfiguratorOptionalValue<double>
{
    public UserSelectionConfiguratorOptionalDouble()
    {
        MinValue = double.MinValue;
        MaxValue = double.MaxValue;
        IsNullValueAllowed = true;
    }

    public double MinValue
    {
        // Only a stored double counts here; a boxed int 5 written through the indexer fails the
        // pattern and reads as double.MinValue.
        get => this[nameof(MinValue)] is double value ? value : double.MinValue;
        set => this[nameof(MinValue)] = value;
    }

    public double MaxValue
    {
        get => this[nameof(MaxValue)] is double value ? value : double.MaxValue;
        set => this[nameof(MaxValue)] = value;
    }

    public int DecimalPlaces
    {
        // Unset means no decimal places.
        get => this[nameof(DecimalPlaces)] is int value ? value : 0;
        set => this[nameof(DecimalPlaces)] = value;
    }

    public bool IsNullValueAllowed
    {
        get => GetBool(nameof(IsNullValueAllowed));
        set => this[nameof(IsNullValueAllowed)] = value;
    }
}
