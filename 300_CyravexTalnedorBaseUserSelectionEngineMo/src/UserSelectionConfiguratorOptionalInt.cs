/*
 * Integer option whose bounds are stored in the base indexer under their property names, starting
 * as the full int range.
 */
namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// A whole-number option limited to MinValue..MaxValue.
/// </summary>
public class UserSelectionConfiguratorOptionalInt : UserSelectionConfiguratorOptionalValue<int>
{
    public UserSelectionConfiguratorOptionalInt()
    {
        MinValue = int.MinValue;
        MaxValue = int.MaxValue;
    }

    public int MinValue
    {
        // Falls back to int.MinValue whenever the indexer holds no int under this key, for example
        // null or a value of another type; MaxValue falls back to int.MaxValue the same way.
        get => this[nameof(MinValue)] is int value ? value : int.MinValue;
        set => this[nameof(MinValue)] = value;
    }

    public int MaxValue
    {
        get => this[nameof(MaxValue)] is int value ? value : int.MaxValue;
        set => this[nameof(MaxValue)] = value;
    }
}
