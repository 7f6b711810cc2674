namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// A node grouping options (the root, a page, a list element); its children hang below it by aggregation edges.
/// </summary>
public class UserSelectionConfiguratorComposition : UserSelectionConfiguratorBusinessObject
{
}
