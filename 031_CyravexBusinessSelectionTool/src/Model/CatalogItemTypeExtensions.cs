namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// The item-type flags of <see cref="CatalogItem" /> for any <see cref="ICatalogItem" />, read from its
    /// <see cref="ICatalogItem.CatalogItemType" /> as CatalogItem reads them.
    /// </summary>
    public static class CatalogItemTypeExtensions
    {
        extension(ICatalogItem catalogItem)
        {
            public bool IsArticle => catalogItem.CatalogItemType == "Article";

            public bool IsDeviceType => catalogItem.CatalogItemType == "DeviceType";

            public bool IsDeviceFamily => catalogItem.CatalogItemType == "DeviceFamily";

            public bool IsGrouping => catalogItem.CatalogItemType == "Grouping";
        }
    }
}
