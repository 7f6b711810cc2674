/*
 * Returns grouped property items for the object identified by the given id.
 */
using Desktop.Common.UI.Frontend.Models;

namespace Desktop.Common.UI.Frontend;

public interface IPropertiesItemProvider
{
    IEnumerable<GroupPropertiesItem> GetPropertiesItems(string id);
}
