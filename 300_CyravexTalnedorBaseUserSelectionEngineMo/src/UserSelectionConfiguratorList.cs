namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// A list of equally built elements; Count follows the number of its <see cref="UserSelectionConfiguratorListElement"/> children.
/// </summary>
public class UserSelectionConfiguratorList : UserSelectionConfiguratorBusinessObject
{
    public int Count
    {
        get => this[nameof(Count)] is int count ? count : 0;
        set => this[nameof(Count)] = value;
    }
}
