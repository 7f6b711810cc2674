/*
 * Structure element keys of the remote networks configurator, grouped per page and per unit kind.
 * Most values come from nameof on the constant itself, so each equals its own name; for example,
 * NetworkUnit.Device is "Device". Equal strings occur in several groups, such as "UnitFactor" in
 * three structs and "AccessoryMlfb" in two, so a key alone does not show which group it came from.
 */
namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core
{
    public struct StructureNames
    {
        public const string RootName = "RemoteNetworksConfigurator";

        /// <summary>
        /// OldKeys.DataTransmission has the same value as NetworkUnit.DataTransmission, while
        /// OldKeys.ConnectionType differs from SystemPage.ConnectionType.
        /// </summary>
        public struct OldKeys
        {
            public const string DataTransmission = "DataTransmission";
            public const string ConnectionType = "ConnectionType";
        }

        public struct SystemPage
        {
            /// <summary>
            /// nameof(System) resolves to this constant's name, so the value is "System".
            /// </summary>
            public const string System = nameof(System);
            public const string RemoteNetworks = nameof(RemoteNetworks);
            /// <summary>
            /// Besides RootName, this is the only value that differs from its constant name; the
            /// key is "RemoteNetworksType".
            /// </summary>
            public const string ConnectionType = "RemoteNetworksType";

            public const string BraridexProductUnits = nameof(BraridexProductUnits);
        }

        public struct ResultPage
        {
            public const string Result = nameof(Result);
        }

        public struct NetworksPage
        {
            public const string Networks = nameof(Networks);
            public const string VpnExceeded = nameof(VpnExceeded);
            public const string NetworksUnits = nameof(NetworksUnits);
        }
        
        public struct AccessoriesItem
        {
            public const string Ordered = nameof(Ordered);
            public const string AccessoryMlfb = nameof(AccessoryMlfb);
            public const string Enabled = nameof(Enabled);
        }
        
        public struct NetworkUnit
        {
            public const string UnitName = nameof(UnitName);
            public const string Connection = nameof(Connection);
            public const string DataTransmission = nameof(DataTransmission);
            public const string Device = nameof(Device);
            public const string UnitFactor = nameof(UnitFactor);
            public const string NeedBraridexPlatform = nameof(NeedBraridexPlatform);
            public const string AntennaAccessories = nameof(AntennaAccessories);
            public const string Accessories = nameof(Accessories);
        }

        public struct AntennaAccessoriesUnit
        {
            public const string UnitFactor = nameof(UnitFactor);
            public const string UnitMlfb = nameof(UnitMlfb);
            public const string UnitAccessories = nameof(UnitAccessories);
        }

        public struct AntennaAccessoriesItem
        {
            public const string AccessoryMlfb = nameof(AccessoryMlfb);
        }

        public struct BraridexConnectUnit
        {
            public const string UnitFactor = nameof(UnitFactor);
            public const string UnitProducts = nameof(UnitProducts);
        }
    }
}
