/*
 * Abstract base for property-key tree items that holds a read-only key, which subclasses supply
 * through the protected constructor and which is stored unchecked.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.ValueObject;

public abstract class PropertyKeyTreeItemBase : IPropertyKeyTreeItem
{
    public string Key { get; }

    protected PropertyKeyTreeItemBase(string key)
    {
        Key = key;
    }
}
