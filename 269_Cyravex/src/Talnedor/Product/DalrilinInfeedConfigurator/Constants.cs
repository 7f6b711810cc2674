/*
 * Holds shared constants for the infeed configurator: a lookup from connection-type and size pairs
 * to cable connector article numbers, the four pair keys themselves, and text resource ids. The
 * dictionary is keyed by the Tuple instances exposed in ConnectionTypeSizeCombinations, and
 * because Tuple compares by value, an equal, newly created pair also finds its entry.
 */
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator
{
    #region DI
    internal struct Constants
    {
        /// <summary>
        /// Returns the connection type and size as key and the corresponding cable connector mlfb as value.
        /// </summary>
        public static readonly IReadOnlyDictionary<Tuple<string, string>, string> CableConnectorMlfbs = new Dictionary<Tuple<string, string>, string>
        {
            {ConnectionTypeSizeCombinations.ScrewS00, "3RV2917-5CA00"},
            {ConnectionTypeSizeCombinations.ScrewS0, "3RV1927-5AA00"},
            {ConnectionTypeSizeCombinations.SpringS00, "3RV2917-5AA00"},
            {ConnectionTypeSizeCombinations.SpringS0, "3RV2927-5AA00"},
        };

        public struct ConnectionTypeSizeCombinations
        {
            /// <summary>
            /// The first item is the connection type text and the second is the size. Lookups must
            /// use these exact, case-sensitive strings.
            /// </summary>
            public static readonly Tuple<string, string> ScrewS00 = Tuple.Create("Schraubanschluss", "S00");
            public static readonly Tuple<string, string> ScrewS0 = Tuple.Create("Schraubanschluss", "S0");
            public static readonly Tuple<string, string> SpringS00 = Tuple.Create("Federzuganschluss", "S00");
            public static readonly Tuple<string, string> SpringS0 = Tuple.Create("Federzuganschluss", "S0");

            /// <summary>
            /// Retrurns all Combinations of Size and ConnectionType.
            /// </summary>
            public static IEnumerable<Tuple<string, string>> GetAll()
            {
                // Yields the four pairs in a fixed order, and each of them is a key in
                // CableConnectorMlfbs.
                yield return ScrewS00;
                yield return ScrewS0;
                yield return SpringS00;
                yield return SpringS0;
            }
        }

        public struct TextIds
        {
            /// <summary>
            /// Every id below begins with this prefix followed by a dot.
            /// </summary>
            public const string Prefix = "DalrilinInfeedConfigurator";

            /// <summary>
            /// Group headers that DeviceWrapperConfigurationItemProvider uses for the busbar group
            /// and the accessory group.
            /// </summary>
            public const string ConfigurationBusBar = "DalrilinInfeedConfigurator.Configuration.BusBar";
            public const string ConfigurationAccessory = "DalrilinInfeedConfigurator.Configuration.Accessory";

            public const string InfeedSideLeft = "DalrilinInfeedConfigurator.InfeedSystem.InfeedSide.Left";
            public const string InfeedSideRight = "DalrilinInfeedConfigurator.InfeedSystem.InfeedSide.Right";

            public const string BroadExtensionConnectorDescription = "DalrilinInfeedConfigurator.Accessories.BroadExtensionConnector.Description";
        }
    }
    #endregion
}
