/*
 * Holds the string keys used to find pages and options in the user-selection model. Each nested
 * class stands for one page: its Name constant is the page key, and its other constants are option
 * keys on that page. StructureHelper passes one Name together with one option key to every lookup.
 * The same option key can appear on several pages, so only the pair identifies an option. Lookups
 * use the constant values, not the member names, and some values differ from their members.
 */
namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core
{
    /// <summary>
    /// Contains only constants and nested static classes, so nothing here holds instance state.
    /// </summary>
    internal class StructureNames
    {
        internal const string MainCircuitConfigurator = "MainCircuitConfigurator";

        /// <summary>
        /// Keys for the IEC feeder page. StructureHelper reads all thirteen options listed here
        /// from it, TemperatureInside as an int and the others as strings.
        /// </summary>
        internal static class FeederDefaultsIec
        {
            public const string Name = "FeederDefaultsIec";
            public const string StartType = "StartType";
            public const string ProtectionType = "ProtectionType";
            public const string OverloadProtection = "OverloadProtection";
            public const string CoordinationType = "CoordinationType";
            public const string TripClass = "TripClass";
            public const string ControlCircuitVoltageType = "ControlCircuitVoltageType";
            public const string ControlCircuitVoltage = "ControlCircuitVoltage";
            public const string ConnectionType = "ConnectionType";
            public const string InstallationAltitude = "InstallationAltitude";
            public const string TemperatureInside = "TemperatureInside";
            public const string NoOfLoadsInDuct = "NoOfLoadsInDuct";
            public const string InstallationMethod = "InstallationMethod";
            public const string CableType = "CableType";
        }

        /// <summary>
        /// Keys for the UL feeder page. Several values repeat the IEC ones, such as "StartType",
        /// and only the page Name keeps them apart.
        /// </summary>
        internal static class FeederDefaultsUl
        {
            public const string Name = "FeederDefaultsUl";
            public const string StartType = "StartType";
            public const string ConstructionType = "ConstructionType";
            public const string OverloadProtection = "OverloadProtection";
            public const string CoordinationType = "CoordinationType";
            public const string ControlCircuitVoltageType = "ControlCircuitVoltageType";
            public const string ControlCircuitVoltage = "ControlCircuitVoltage";
            public const string ConnectionType = "ConnectionType";
            public const string InstallationAltitude = "InstallationAltitude";
            public const string TemperatureInside = "TemperatureInside";
            public const string NoOfLoadsInDuct = "NoOfLoadsInDuct";
            public const string MaximumTerminalTemperature = "MaximumTerminalTemperature";
        }

        /// <summary>
        /// This page has a single option, which GetMaxShortCircuitRatingOption reads as a double.
        /// </summary>
        internal static class GlobalSettings
        {
            public const string Name = "GlobalSettings";
            public const string MaxShortCircuitRating = "MaxShortCircuitRating";
        }

        /// <summary>
        /// This group has no Name constant, so its keys are not tied to a page here, and a caller
        /// must supply the page name separately, for example to SetValue. Its short-circuit key is
        /// "MaxShortCircuitRating", whereas the IEC and UL infeed pages use
        /// "MaximumShortCircuitRating".
        /// </summary>
        internal static class InfeedDefaults
        {
            public const string Standard = "Standard";
            public const string NominalVoltage = "NominalVoltage";
            public const string Frequency = "Frequency";
            public const string SystemConfiguration = "SystemConfiguration";
            public const string MaxShortCircuitRating = "MaxShortCircuitRating";
            public const string RatedDiversityFactor = "RatedDiversityFactor";
        }

        internal static class InfeedDefaultsIec
        {
            public const string Name = "InfeedDefaultsIec";
            public const string SystemConfiguration = "SystemConfiguration";
            public const string NominalVoltage = "NominalVoltage";
            public const string Frequency = "Frequency";
            public const string MaximumShortCircuitRating = "MaximumShortCircuitRating";
        }

        internal static class InfeedDefaultsUl
        {
            public const string Name = "InfeedDefaultsUl";
            public const string SystemConfiguration = "SystemConfiguration";
            public const string NominalVoltage = "NominalVoltage";
            public const string Frequency = "Frequency";
            public const string MaximumShortCircuitRating = "MaximumShortCircuitRating";
        }

        /// <summary>
        /// Several values on the LoadDefaults page carry prefixes that their member names lack.
        /// UtilizationCategory holds "IecUtilizationCategory" and NoOfLoadsInDuct holds
        /// "LoadNoOfLoadsInDuct", so a lookup must use the constant rather than a name built from
        /// the member.
        /// </summary>
        internal static class LoadDefaults
        {
            public const string Name = "LoadDefaults";
            public const string UtilizationCategory = "IecUtilizationCategory";
            public const string CableLength = "CableLength";
            public const string NoOfLoadsInDuct = "LoadNoOfLoadsInDuct";
            public const string InstallationMethod = "LoadInstallationMethod";
            public const string Isolation = "LoadIsolation";
            public const string MinimumCrossSection = "MinimumCrossSection";
            public const string AmbientAirTemperatureOutside = "AmbientAirTemperatureOutside";
        }

        internal static class LoadDefaultsIec
        {
            public const string Name = "LoadDefaultsIec";
            public const string UtilizationCategory = "UtilizationCategory";
            public const string CableLength = "CableLength";
            public const string MinimumCrossSection = "MinimumCrossSection";
            public const string TemperatureOutside = "TemperatureOutside";
            /// <summary>
            /// This holds the same value as LoadDefaults.NoOfLoadsInDuct, while LoadDefaultsUl uses
            /// "NoOfLoadsInDuct". Pairing it with this page's Name keeps the lookup distinct.
            /// </summary>
            public const string NoOfLoadsInDuct = "LoadNoOfLoadsInDuct";
            public const string InstallationMethod = "InstallationMethod";
            public const string CableType = "CableType";
        }

        internal static class LoadDefaultsUl
        {
            public const string Name = "LoadDefaultsUl";
            public const string CableLength = "CableLength";
            public const string MinimumCrossSection = "MinimumCrossSection";
            public const string TemperatureOutside = "TemperatureOutside";
            public const string NoOfLoadsInDuct = "NoOfLoadsInDuct";
            public const string MaximumTerminalTemperature = "MaximumTerminalTemperature";
        }

        /// <summary>
        /// Keys for the LoadFeederDefaults page. NoOfLoadsInDuct, InstallationMethod and Isolation
        /// carry a "LoadFeeder" prefix in their values, which makes them different strings from the
        /// matching options on LoadDefaults.
        /// </summary>
        internal static class LoadFeederDefaults
        {
            public const string Name = "LoadFeederDefaults";
            public const string StartType = "StartType";
            public const string FusedProtection = "FusedProtection";
            public const string OverloadProtection = "OverloadProtection";
            public const string CoordinationType = "CoordinationType";
            public const string Class = "Class";
            public const string ControlCircuitVoltage = "ControlCiruitVoltage";
            public const string ControlCircuitVoltageType = "ControlCircuitVoltageType";
            public const string ConnectionType = "ConnectionType";
            public const string AmbientAirTemperatureInside = "AmbientAirTemperatureInside";
            public const string NoOfLoadsInDuct = "LoadFeederNoOfLoadsInDuct";
            public const string InstallationMethod = "LoadFeederInstallationMethod";
            public const string Isolation = "LoadFeederIsolation";
            public const string InstallationAltitude = "InstallationAltitude";
        }
    }
}
