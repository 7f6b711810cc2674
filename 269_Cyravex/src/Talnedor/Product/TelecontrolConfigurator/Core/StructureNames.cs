/*
 * Structure names for a telecontrol configurator, grouped by page and item. Values are plain
 * strings, not dot-joined paths, and each page group names itself through a Main constant.
 */
namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core;
public struct StructureNames
{
    public const string RootName = "TelecontrolConfigurator";

    public struct NetworksPage
    {
        public const string Main = "Networks";

        public const string NetworksUnits = "NetworksUnits";
    }

    public struct NetworkComponents
    {
        public const string Main = "NetworkComponents";

        public const string NetworkComponentAntennaItems = "NetworkComponentAntennaItems";
    }

    /// <summary>
    /// Item-level groups such as this one have no Main constant and list only field names.
    /// </summary>
    public struct AntennaItem
    {
        public const string AntennaMlfb = "AntennaMlfb";

        public const string AntennaFactor = "AntennaFactor";

        public const string Accessories = "Accessories";
    }

    public struct AntennaAccessoriesItem
    {
        public const string AccessoryMlfb = "AccessoryMlfb";
    }

    public struct AntennaComponent
    {
        public const string Component = "Component";

        public const string Antennas = "Antennas";

        public const string AntennasVisibility = "AntennasVisibility";
    }

    /// <summary>
    /// Inside StructureNames, this nested struct hides the System namespace, so code there must
    /// write global::System to reach it.
    /// </summary>
    public struct System
    {
        public const string Main = "System";

        public const string Controller = "Controller";

        public const string AntennaCableProcessor = "AntennaCableProcessor";

        public const string Protocol = "Protocol";

        public const string NetworkType = "NetworkType";

        /// <summary>
        /// The field name is plural but the value is CompactRtuOption in the singular, so code that
        /// matches on the value must use the singular form.
        /// </summary>
        public const string CompactRtuOptions = "CompactRtuOption";

        public const string TelecontrolComponent = "TelecontrolComponent";

        public const string RtuType = "RtuType";

        public const string BusAdapter = "BusAdapter";

        public const string NetworkComponent = "NetworkComponent";

        public const string RailwayApplication = "RailwayApplication";
    }

    public struct Result
    {
        public const string Main = "Result";
    }
}
