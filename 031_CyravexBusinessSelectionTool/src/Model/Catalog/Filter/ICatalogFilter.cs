namespace Cyravex.Business.SelectionTool.Model.Catalog.Filter
{
    /// <summary>
    /// Interface für alle catalog filter
    /// </summary>
    public interface ICatalogFilter
    {
        /// <summary>
        /// The filter decides for a single node whether it stays visible.
        /// </summary>
        bool Filter(ICatalogNode item);
    }
}
