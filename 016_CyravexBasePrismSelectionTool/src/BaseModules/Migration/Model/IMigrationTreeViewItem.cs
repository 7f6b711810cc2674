/*
 * Describes one node of a migration tree view. It links to its parent and children, and carries a
 * name, an id, a device type and the device, checked and expanded flags.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    using System.Collections.Generic;

    public interface IMigrationTreeViewItem
    {
        List<IMigrationTreeViewItem> Children { get; set; }
        IMigrationTreeViewItem Parent { get; set; }
        string DeviceTypeName { get; set; }
        string Id { get; set; }
        bool IsExpanded { get; set; }
        bool IsChecked { get; set; }
        bool IsDevice { get; set; }
        string Name { get; set; }

    }
}
