/*
 * Gathers the identifier strings and numeric bounds of a remote networks configurator as
 * compile-time constants in a static class. The nested structs hold no instance state and only
 * group related constants. Several of them build each value from a private prefix joined with
 * nameof of the member, so renaming a member also changes the stored string.
 */
namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.Constants
{
    public static class RemoteNetworksConstants
    {
        #region General Constants

        public const string DefaultProjectNameId = "RemoteNetworksConfigurator.ProjectNameId";
        public const string WaitingPopupTitle = "RemoteNetworksConfigurator.WaitingPopup.Title";
        public const string WaitingPopupText = "RemoteNetworksConfigurator.WaitingPopup.Text";
        /// <summary>
        /// These three values equal ConnectionType.Product, Services and Mobile below, so either
        /// form compares equal; ConnectionType also has Wired, which has no top-level counterpart.
        /// </summary>
        public const string ConnectionTypeProduct = "RemoteNetworksConfigurator.ConnectionType.Product";
        public const string ConnectionTypeServices = "RemoteNetworksConfigurator.ConnectionType.Services";
        public const string ConnectionTypeMobile = "RemoteNetworksConfigurator.ConnectionType.Mobile";

        public const string BraridexRemotePopupName = "RemoteNetworksConfigurator.BraridexRemotePopupName";
        public const string AntennaAccessoriesPopupName = "RemoteNetworksConfigurator.AntennaAccessoriesPopupName";

        #endregion

        #region Structured Constants

        public struct ConnectionType
        {
            /// <summary>
            /// Joined at compile time, so Product becomes
            /// "RemoteNetworksConfigurator.ConnectionType.Product"; the prefix already ends in a
            /// dot, so no separator is added.
            /// </summary>
            private const string Prefix = "RemoteNetworksConfigurator.ConnectionType.";

            public const string Product = Prefix + nameof(Product);
            public const string Services = Prefix + nameof(Services);
            public const string Mobile = Prefix + nameof(Mobile);
            public const string Wired = Prefix + nameof(Wired);
        }

        public struct DataTransmission
        {
            private const string Prefix = "RemoteNetworksConfigurator.DataTransmission.";

            public const string Gsm = Prefix + nameof(Gsm);
            public const string Umts = Prefix + nameof(Umts);
            public const string Lte = Prefix + nameof(Lte);
            public const string Adsl = Prefix + nameof(Adsl);
            public const string Shdsl = Prefix + nameof(Shdsl);
            public const string Ethernet = Prefix + nameof(Ethernet);
        }

        /// <summary>
        /// Two independent pairs of bounds that hold the same range, 1 to 100, so changing one pair
        /// leaves the other as it is.
        /// </summary>
        public struct DefaultValues
        {
            public const int MinValueForFactor = 1;
            public const int MaxValueForFactor = 100;

            public const int MinValueFoBraridex = 1;
            public const int MaxValueFoBraridex = 100;
        }

        public struct ErrorMessages
        {
            public const string CalculationError = "RemoteNetworksConfigurator.CalculationError";
            /// <summary>
            /// Unlike its two neighbours, this key carries an extra NetworksPage segment.
            /// </summary>
            public const string VpnExceeded = "RemoteNetworksConfigurator.NetworksPage.VpnExceeded";
            public const string NoDevices = "RemoteNetworksConfigurator.NoDevices";
        }

        public struct RemoteNetworks
        {
            private const string Prefix = "RemoteNetworksConfigurator.RemoteNetworks.";

            public const string Scalance = Prefix + nameof(Scalance);
            public const string Braridex = Prefix + nameof(Braridex);
        }

        #endregion
    }
}
