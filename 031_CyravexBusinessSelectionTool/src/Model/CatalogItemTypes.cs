using System.Collections.Generic;
namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Allowed references for ICatalogItems. This type is used an a column in the catalog to identify which objects are loaded in different rows.
    /// </summary>
    public struct CatalogItemTypes
    {
        /// <summary>
        /// Used as reference to a configurator item
        /// </summary>
        public const string Configurator = "Configurator";

        /// <summary>
        /// Use as reference to a configurator item and is defined for nested configurators
        /// </summary>
        public const string ConfiguratorItem = "ConfiguratorItem";

        /// <summary>
        /// Marks the CatalogItem as Folder that otherwise wouldn't have any visual content at all.
        /// </summary>
        public const string Folder = "Folder";

        /// <summary>
        /// Marks the CatalogItem as a grouping.
        /// </summary>
        public const string Grouping = "Grouping";

        /// <summary>
        /// Marks the CatalogItem as a filter.
        /// </summary>
        public const string Filter = "Filter";

        /// <summary>
        /// Marks the CatalogItem as such representing an article hence a piece of hardware
        /// that can be bought and used as device or accessory in a solution.
        /// </summary>
        public const string Article = "Article";

        /// <summary>
        /// Marks the CatalogItem as such representing a device type hence a concept for a device
        /// that can be used in conjunction with a device family to create an instance of a device.
        /// </summary>
        public const string DeviceType = "DeviceType";

        /// <summary>
        /// Marks the CatalogItem as such representing a group type of an ExtensibleGroup.
        /// </summary>
        public const string ExtensibleGroup = "ExtensibleGroup";

        /// <summary>
        /// Marks the CatalogItem as such representing a command (button) in the selection tool
        /// which can be defined in OptionsHelper.
        /// </summary>
        public const string Command = "Command";

        /// <summary>
        /// Marks the CatalogItem as such representing a device family hence a concept for a device type with instances of variant_devices
        /// that can be used to create an instance of a device (<see cref="Model.DeviceFamily" />).
        /// </summary>
        public const string DeviceFamily = "DeviceFamily";

        /// <summary>
        /// Marks the catalog item as wiki item, double click opens the filled link
        /// </summary>
        public const string CatalogInfo = "CatalogInfo";

        /// <summary>
        /// Marks the catalog item as wiki item, contain a link for CatalogInfo
        /// </summary>
        public const string CatalogInfoDetail = "CatalogInfoDetail";

        /// <summary>
        /// This reference marks all catalog items which do have no defined reference and proves for a stable ui.
        /// </summary>
        public const string Other = "Other";


        /// <summary>
        /// This marks the catalogItem as Header item (no interaction is possible)
        /// </summary>
        public const string Header = "Header";

        /// <summary>
        /// List of device families
        /// </summary>
        public const string DeviceFamilies = "DeviceFamilies";

        /// <summary>
        /// A <see cref="CatalogItemTypes"/> which represent an instance of a device.
        /// </summary>
        public const string Device = "Device";

        /// <summary>
        /// Used for groups whose name should derive from the <see cref="ICatalogItem.Description"/> instead
        /// of the ICatalogItem.Text.
        /// </summary>
        public const string Item = "Item";
    }
}
