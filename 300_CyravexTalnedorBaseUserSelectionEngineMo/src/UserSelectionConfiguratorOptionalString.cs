using Cyravex.Collections.Generic;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// A text option; AvailableValues lists the values to choose from, ConflictingValues those that clash with other selections.
/// </summary>
public class UserSelectionConfiguratorOptionalString : UserSelectionConfiguratorOptionalValue<string>
{
    public ScalarTypeList<string> AvailableValues
    {
        get => this[nameof(AvailableValues)] as ScalarTypeList<string> ?? new ScalarTypeList<string>();
        set => this[nameof(AvailableValues)] = value;
    }

    /// <summary>Whether an empty entry may be chosen (read by dynamically nullable combo boxes).</summary>
    public bool Nullable
    {
        get => GetBool(nameof(Nullable));
        set => this[nameof(Nullable)] = value;
    }

    public ScalarTypeList<string> ConflictingValues
    {
        get => this[nameof(ConflictingValues)] as ScalarTypeList<string> ?? new ScalarTypeList<string>();
        set => this[nameof(ConflictingValues)] = value;
    }
}
