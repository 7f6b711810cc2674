namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// A node grouping options (the root, a page, a list element); its children hang below it by aggregation edges.
/// </summary>
public class UserSelectionConfiguratorComposition : UserSelectionConfiguratorBusinessObject
{
    /// <summary>Id for UI automation; null lets the view fall back to the tree id.</summary>
    public string AutomationId
    {
        get => this[nameof(AutomationId)] as string;
        set => this[nameof(AutomationId)] = value;
    }

    /// <summary>Whether a rule found an error on this page; false until set.</summary>
    public bool HasError
    {
        get => GetBool(nameof(HasError));
        set => this[nameof(HasError)] = value;
    }
}
