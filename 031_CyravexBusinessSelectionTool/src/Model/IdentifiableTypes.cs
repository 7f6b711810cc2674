namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Structure with constant identifiable type references
    /// </summary>
    public struct IdentifiableTypes
    {
        /// <summary>
        /// The type of a <see cref="Accessory"/>
        /// </summary>
        public const string Accessory = "Accessory";

        /// <summary>
        /// The type of an <see cref="Antenna"/>
        /// </summary>
        public const string Antenna = "Antenna";

        /// <summary>
        /// The type of an <see cref="Article"/>
        /// </summary>
        public const string Article = "Article";

        /// <summary>
        /// The type for an <see cref="ArticleContainer"/>
        /// </summary>
        public const string ArticleContainer = "ArticleContainer";

        /// <summary>
        /// The type of a <see cref="BooleanOption"/>
        /// </summary>
        public const string BooleanOption = "BooleanOption";

        /// <summary>
        /// The type of a <see cref="Cable"/>
        /// </summary>
        public const string Cable = "Cable";

        /// <summary>
        /// The type of a <see cref="Model.ConfigurationOption"/>
        /// </summary>
        public const string ConfigurationOption = "ConfigurationOption";

        /// <summary>
        /// The type of a <see cref="ConfigurationOptionContainer"/>
        /// </summary>
        public const string ConfigurationOptionContainer = "ConfigurationOptionContainer";

        /// <summary>
        /// The type of a <see cref="Connection"/>
        /// </summary>
        public const string Connection = "Connection";

        /// <summary>
        /// className of a connector
        /// </summary>
        public const string Connector = "Connector";

        /// <summary>
        /// The type of a <see cref="Device"/>
        /// </summary>
        public const string Device = "Device";

        /// <summary>
        /// The type for a <see cref="DeviceFamily"/>
        /// </summary>
        public const string DeviceFamily = "DeviceFamily";

        /// <summary>
        /// The type for a <see cref="Folder"/>
        /// </summary>
        public const string Folder = "Folder";

        /// <summary>
        /// The type for a <see cref="DeviceType"/>
        /// </summary>
        public const string DeviceType = "DeviceType";

        /// <summary>
        /// The type of a <see cref="ListOption"/>
        /// </summary>
        public const string ListOption = "ListOption";

        /// <summary>
        /// The type of a <see cref="LogicalConnection"/>
        /// </summary>
        public const string LogicalConnection = "LogicalConnection";

        /// <summary>
        /// The type of a <see cref="Model.Module"/>
        /// </summary>
        public const string Module = "Module";

        /// <summary>
        /// The type of a <see cref="Network"/>
        /// </summary>
        public const string Network = "Network";

        /// <summary>
        /// The type of a <see cref="Model.NetworkInterface"/>
        /// </summary>
        public const string NetworkInterface = "NetworkInterface";

        /// <summary>
        /// The type of a <see cref="NetworkPort"/>
        /// </summary>
        public const string NetworkPort = "NetworkPort";

        /// <summary>
        /// The type of an <see cref="OrderDelta"/>
        /// </summary>
        public const string OrderDelta = "OrderDelta";

        /// <summary>
        /// The type of a <see cref="PhysicalConnection"/>
        /// </summary>
        public const string PhysicalConnection = "PhysicalConnection";

        /// <summary>
        /// The type of a <see cref="Plug"/>
        /// </summary>
        public const string Plug = "Plug";

        /// <summary>
        /// The type of a <see cref="Port"/>
        /// </summary>
        public const string Port = "Port";

        /// <summary>
        /// The type of a <see cref="Model.Project"/>
        /// </summary>
        public const string Project = "Project";

        /// <summary>
        /// The type of a <see cref="Model.ExtensibleGroup"/>
        /// </summary>
        public const string ExtensibleGroup = "ExtensibleGroup";

        /// <summary>
        /// The type of a <see cref="Rack"/>
        /// </summary>
        public const string Rack = "Rack";

        /// <summary>
        /// The type of a <see cref="Rack35Mm"/>
        /// </summary>
        public const string Rack35Mm = "Rack_35mm";

        /// <summary>
        /// The type of a <see cref="RackEt200Pro"/>
        /// </summary>
        public const string RackEt200Pro = "Rack_ET200_Pro";

        /// <summary>
        /// The type of a <see cref="RackS7400"/>
        /// </summary>
        public const string RackS7400 = "Rack_S7_400";

        /// <summary>
        /// The type of a <see cref="Rack150Mm"/>
        /// </summary>
        public const string Rack150Mm = "Rack_150mm";

        /// <summary>
        /// The type of a <see cref="Rack122Mm"/>
        /// </summary>
        public const string Rack122Mm = "Rack_122mm";

        /// <summary>
        /// The type of a <see cref="RackEt200EcoPn"/>
        /// </summary>
        public const string RackEt200EcoPn = "Rack_ET200_EcoPN";

        /// <summary>
        /// The type of a <see cref="SearchOption"/>
        /// </summary>
        public const string SearchOption = "SearchOption";

        /// <summary>
        /// The type of a <see cref="SelectionCategory"/>
        /// </summary>
        public const string SelectionCategory = "SelectionCategory";

        /// <summary>
        /// The type of a <see cref="SelectionGroup"/>
        /// </summary>
        public const string SelectionGroup = "SelectionGroup";

        /// <summary>
        /// The type of a <see cref="Sketch"/>
        /// </summary>
        public const string Sketch = "Sketch";

        /// <summary>
        /// The type of a <see cref="SketchBox"/>
        /// </summary>
        public const string SketchBox = "SketchBox";

        /// <summary>
        /// The type of a <see cref="SketchContainer"/>
        /// </summary>
        public const string SketchContainer = "SketchContainer";

        /// <summary>
        /// The type of a <see cref="SketchDevice"/>
        /// </summary>
        public const string SketchDevice = "SketchDevice";

        /// <summary>
        /// The type of a <see cref="SketchItem"/>
        /// </summary>
        public const string SketchItem = "SketchItem";

        /// <summary>
        /// The type of a <see cref="SketchRack"/>
        /// </summary>
        public const string SketchRack = "SketchRack";

        /// <summary>
        /// The type of a <see cref="SketchPlaceholder"/>
        /// </summary>
        public const string SketchPlaceholder = "SketchPlaceholder";

        /// <summary>
        /// The type of a <see cref="Model.Slot"/>
        /// </summary>
        public const string Slot = "Slot";

        /// <summary>
        /// The type of a <see cref="Solution"/>
        /// </summary>
        public const string Solution = "Solution";

        /// <summary>
        /// The type of a <see cref="SpinnerOption"/>
        /// </summary>
        public const string SpinnerOption = "SpinnerOption";

        /// <summary>
        /// The type of a <see cref="WirelessLan"/>
        /// </summary>
        public const string WirelessLan = "WirelessLan";

        /// <summary>
        /// The type of a <see cref="CatalogItem"/>
        /// </summary>
        public const string CatalogItem = "CatalogItem";
    }
}
