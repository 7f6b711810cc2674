namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// An option the user can answer or leave open.
/// </summary>
public abstract class UserSelectionConfiguratorOptionalValueBase : UserSelectionConfiguratorBusinessObject
{
    public string Header
    {
        get => this[nameof(Header)] as string;
        set => this[nameof(Header)] = value;
    }

    public string Description
    {
        get => this[nameof(Description)] as string;
        set => this[nameof(Description)] = value;
    }

    /// <summary>A required option counts as valid only once it has a value.</summary>
    public bool IsRequired
    {
        get => GetBool(nameof(IsRequired));
        set => this[nameof(IsRequired)] = value;
    }

    public bool ReadOnly
    {
        get => GetBool(nameof(ReadOnly));
        set => this[nameof(ReadOnly)] = value;
    }

    public abstract bool HasValue { get; }

    public abstract void ClearValue();
}
