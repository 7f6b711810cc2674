/*
 * Lists string keys for general article and option properties under this namespace version, each a
 * public const.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_12VersionObjects
{
    public static class CommonGraphPropertyNames
    {
        /// <summary>
        /// The value is Article, not TypeArticle.
        /// </summary>
        public const string TypeArticle = "Article";
        public const string Type = "Type";
        public const string DeviceTypeId = "DeviceTypeId";
        public const string GroupTypeId = "GroupTypeId";
        public const string Name = "Name";
        public const string NavigationSorting = "NavigationSorting";
        public const string ManufacturerName = "ManufacturerName";
        public const string CreationTime = "CreationTime";
        public const string OptionCount = "OptionCount";
        public const string OptionName = "OptionName";
        public const string OptionEntry = "OptionEntry";
        /// <summary>
        /// These two values begin with a lowercase is, unlike their identifiers, so exact-case
        /// matching must use the stored text.
        /// </summary>
        public const string IsPrimaryArticle = "isPrimaryArticle";
        public const string IsGearboxArticle = "isGearboxArticle";
        public const string EndpointDevice = "EndpointDevice";
        public const string EndpointName = "EndpointName";
    }
}
