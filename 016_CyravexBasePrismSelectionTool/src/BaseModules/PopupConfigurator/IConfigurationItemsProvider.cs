/*
 * Supplies the top-level configuration items for a device; children hang below each item.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator
{
    using System.Collections.Generic;
    using Business.SelectionTool.Model;

    public interface IConfigurationItemsProvider
    {
        IEnumerable<IConfigurationItem> GetConfigurationItems(Device device);
    }
}
