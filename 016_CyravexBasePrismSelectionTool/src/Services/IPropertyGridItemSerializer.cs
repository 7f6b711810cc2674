/*
 * Reads property grid items from a resource named by a relative path.
 */
namespace Cyravex.Base.Prism.SelectionTool.Services
{
    using System.Collections.Generic;
    using Cyravex.PropertyGrid;

    public interface IPropertyGridItemSerializer
    {
        IEnumerable<PropertyGridItem> DeserializePropertyGridItems(string relativePath);
    }
}
