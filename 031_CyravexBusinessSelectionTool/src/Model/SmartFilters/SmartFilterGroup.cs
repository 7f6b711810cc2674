namespace Cyravex.Business.SelectionTool.Model.SmartFilters
{
    public class SmartFilterGroup
    {
        public SmartFilterGroup(string name, string filterType, string catalogPath, string catalogPosition)
        {
            Name = name;
            FilterType = filterType;
            CatalogPath = catalogPath;
            CatalogPosition = catalogPosition;
        }

        public string CatalogPath { get; set; }

        public string CatalogPosition { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null until a caller assigns it.
        /// </summary>
        public System.Collections.Generic.List<SmartFilterCategory> FilterCategories { get; set; }

        /// <summary>
        /// The categories in their groups; <see cref="FilterCategories"/> holds them flat. Null until a caller assigns it.
        /// </summary>
        public System.Collections.Generic.List<SmartFilterCategoryGroup> FilterCategoryGroups { get; set; }

        public string FilterType { get; set; }

        public string Name { get; set; }
    }
}
