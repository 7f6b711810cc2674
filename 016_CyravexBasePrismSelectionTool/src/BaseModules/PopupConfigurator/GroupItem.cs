/*
 * Configuration tree node that names a group by an id the caller chooses and holds the group's
 * child items.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;

public class GroupItem : IConfigurationItem
{
    public GroupItem(string nameId, IEnumerable<IConfigurationItem> subItems)
    {
        NameId = nameId;
        Children = subItems;
    }

    public string NameId { get; }

    public IEnumerable<IConfigurationItem> Children { get; }
}
