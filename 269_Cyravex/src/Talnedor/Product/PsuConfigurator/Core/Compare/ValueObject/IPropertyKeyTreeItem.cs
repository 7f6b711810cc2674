/*
 * Anything in a property key tree that exposes a string Key.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.ValueObject
{
    public interface IPropertyKeyTreeItem
    {
        string Key { get; }
    }
}
