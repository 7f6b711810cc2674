/*
 * Holds the compile-time keys for the network component configurator. Language text ids are built
 * by joining the root name, a group prefix and a member name, so every text key starts with
 * "NetworkComponentConfigurator.". The structure-name groups are bare names that address pages,
 * units and items. Default values give 1 and 100 as the bounds for the factor and the Braridex
 * count. All values are consts, so they are inlined into callers at compile time, and changing one
 * means rebuilding every assembly that uses it.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core
{
    public struct Constants
    {
        public const string RootName = "NetworkComponentConfigurator";
        
        #region Popups
        /// <summary>
        /// Resolves to "NetworkComponentConfigurator.AntennaAccessoriesPopupName" because RootName
        /// is prefixed at compile time.
        /// </summary>
        public const string AntennaAccessoriesPopupName = RootName + ".AntennaAccessoriesPopupName";
        #endregion

        #region Default Data
        public struct DefaultValues
        {
            /// <summary>
            /// These constants only declare the 1 to 100 bounds and do not enforce them; any range
            /// check has to compare against them.
            /// </summary>
            public const int MinValueForFactor = 1;

            public const int MaxValueForFactor = 100;

            /// <summary>
            /// The same 1 to 100 range applies to the Braridex count.
            /// </summary>
            public const int MinValueFoBraridex = 1;

            public const int MaxValueFoBraridex = 100;
        }
        #endregion
        
        #region Languageconstants for items (texts are left out and provided by the language files)

        #region Types of connection

        /// <summary>
        /// Top-level aliases for the ConnectionType members below. ConnectionTypeProduct equals
        /// ConnectionType.Product, which is "NetworkComponentConfigurator.ConnectionType.Product".
        /// Wired has no alias at this level.
        /// </summary>
        public const string ConnectionTypeProduct = ConnectionType.Product;

        public const string ConnectionTypeServices = ConnectionType.Services;

        public const string ConnectionTypeMobile = ConnectionType.Mobile;

        public struct ConnectionType
        {
            /// <summary>
            /// The prefix is private, so only this struct's members build on it. For example,
            /// Mobile becomes "NetworkComponentConfigurator.ConnectionType.Mobile".
            /// </summary>
            private const string Prefix = RootName + ".ConnectionType.";

            public const string Product = Prefix + "Product";

            public const string Services = Prefix + "Services";

            public const string Mobile = Prefix + "Mobile";

            public const string Wired = Prefix + "Wired";
        }

        #endregion

        #region Type of data transmission

        public struct DataTransmission
        {
            /// <summary>
            /// Each transmission key is this prefix plus the member name. For example, Lte is
            /// "NetworkComponentConfigurator.DataTransmission.Lte".
            /// </summary>
            private const string Prefix = RootName + ".DataTransmission.";

            public const string Gsm = Prefix + "Gsm";

            public const string Umts = Prefix + "Umts";

            public const string Lte = Prefix + "Lte";

            public const string Adsl = Prefix + "Adsl";

            public const string Shdsl = Prefix + "Shdsl";

            public const string Ethernet = Prefix + "Ethernet";
        }

        #endregion

        #region Type of remote networks

        public struct RemoteNetworks
        {
            /// <summary>
            /// Gives "NetworkComponentConfigurator.RemoteNetworks.Scalance" and
            /// "NetworkComponentConfigurator.RemoteNetworks.Braridex".
            /// </summary>
            private const string Prefix = RootName + ".RemoteNetworks.";

            public const string Scalance = Prefix + "Scalance";

            public const string Braridex = Prefix + "Braridex";
        }

        #endregion   

        #endregion

        #region Structure Name
        /// <summary>
        /// Structure names carry no prefix. ConnectionType here has the value "RemoteNetworksType",
        /// not its member name, so lookups must use the constant rather than the identifier text.
        /// </summary>
        public struct SystemPage
        {
            public const string System = "System";

            public const string RemoteNetworks = "RemoteNetworks";

            public const string ConnectionType = "RemoteNetworksType";

            public const string BraridexProductUnits = "BraridexProductUnits";
        }

        public struct NetworksPage
        {
            public const string Networks = "Networks";

            public const string VpnExceeded = "VpnExceeded";

            public const string NetworksUnits = "NetworksUnits";
        }

        public struct NetworkUnit
        {
            public const string UnitName = "UnitName";

            public const string Connection = "Connection";

            public const string DataTransmission = "DataTransmission";

            public const string Device = "Device";

            /// <summary>
            /// "UnitFactor" is used again in BraridexConnectUnit and AntennaAccessoriesUnit, so the
            /// key only has meaning together with the unit it belongs to.
            /// </summary>
            public const string UnitFactor = "UnitFactor";

            public const string NeedBraridexPlatform = "NeedBraridexPlatform";

            public const string AntennaAccessories = "AntennaAccessories";

            public const string Accessories = "Accessories";
        }

        public struct BraridexConnectUnit
        {
            public const string UnitFactor = "UnitFactor";
            public const string UnitProducts = "UnitProducts";
        }

        public struct AccessoriesItem
        {
            public const string Ordered = "Ordered";
            public const string AccessoryMlfb = "AccessoryMlfb";
            public const string Enabled = "Enabled";
        }

        /// <summary>
        /// AccessoryMlfb has the same value here and in AccessoriesItem, so the key alone does not
        /// show which kind of item it was read from.
        /// </summary>
        public struct AntennaAccessoriesItem
        {
            public const string AccessoryMlfb = "AccessoryMlfb";
        }

        public struct AntennaAccessoriesUnit
        {
            public const string UnitFactor = "UnitFactor";
            public const string UnitMlfb = "UnitMlfb";
            public const string UnitAccessories = "UnitAccessories";
        }
        #endregion
    }
}
