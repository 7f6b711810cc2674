/*
 * Internal contract for a source that produces property grid items.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.PropertyGrid
{
    using System.Collections.Generic;
    using Cyravex.PropertyGrid;

    internal interface IPluginPropertyGrid
    {
        IEnumerable<PropertyGridItem> CreateItems();
    }
}
