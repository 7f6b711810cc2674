namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// One element (row) of a <see cref="UserSelectionConfiguratorList"/>; Sorting is its position, its name is that number.
/// </summary>
public class UserSelectionConfiguratorListElement : UserSelectionConfiguratorComposition
{
    public UserSelectionConfiguratorListElement()
    {
    }

    public UserSelectionConfiguratorListElement(int sorting)
    {
        Sorting = sorting;
    }

    public int Sorting
    {
        get => this[nameof(Sorting)] is int sorting ? sorting : 0;
        set => this[nameof(Sorting)] = value;
    }
}
