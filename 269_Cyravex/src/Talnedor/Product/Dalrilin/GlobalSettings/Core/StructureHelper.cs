/*
 * Gives typed access to single options in a user-selection model graph. Each getter fixes one page
 * name and one option name from StructureNames and passes them, with the graph, to
 * UserSelectionStructureHelper. The reader it calls (GetIntOnPage, GetStringOnPage or
 * GetDoubleOnPage) sets the wrapper type the caller gets back. Getters are grouped by page:
 * LoadFeederDefaults and LoadDefaults, GlobalSettings, and the IEC and UL infeed, load and feeder
 * defaults. Writes go through the two SetValue overloads, which take the page and option names
 * from the caller. The class keeps no state, and every call works only on the graph passed to it.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core
{
    internal static class StructureHelper
    {
        /// <summary>
        /// Reads the inside ambient temperature as an int option from the LoadFeederDefaults page.
        /// The outside temperature below comes from the LoadDefaults page instead, so the two
        /// temperatures sit on different pages, and each getter must keep its own page name.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetAmbientAirTemperatureInsideOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.LoadFeederDefaults.Name, StructureNames.LoadFeederDefaults.AmbientAirTemperatureInside);
        }

        public static UserSelectionConfiguratorOptionalInt GetAmbientAirTemperatureOutsideOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.LoadDefaults.Name, StructureNames.LoadDefaults.AmbientAirTemperatureOutside);
        }

        /// <summary>
        /// Reads cable length as an int from the LoadDefaults page. The IEC and UL pages have their
        /// own CableLength options, read by GetLoadDefaultsIecCableLengthOption and
        /// GetLoadDefaultsUlCableLengthOption, and each getter sees only the page it names.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetCableLengthOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.LoadDefaults.Name, StructureNames.LoadDefaults.CableLength);
        }

        /// <summary>
        /// Control circuit voltage and its type are both read as strings. A voltage level therefore
        /// reaches the caller as text, and the caller must parse it for any numeric use.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetControlCircuitVoltageOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadFeederDefaults.Name, StructureNames.LoadFeederDefaults.ControlCircuitVoltage);
        }

        public static UserSelectionConfiguratorOptionalString GetControlCircuitVoltageTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadFeederDefaults.Name, StructureNames.LoadFeederDefaults.ControlCircuitVoltageType);
        }

        /// <summary>
        /// LoadFeederDefaults and LoadDefaults each hold an installation method and a loads-in-duct
        /// count. These getters pass page-specific keys, such as "LoadFeederInstallationMethod"
        /// versus "LoadInstallationMethod", so the two pages' options stay distinct even though the
        /// getters look alike.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsInstallationMethodOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadFeederDefaults.Name, StructureNames.LoadFeederDefaults.InstallationMethod);
        }

        /// <summary>
        /// The number of loads in a duct is read here as a string option, while the UL getters read
        /// the same quantity as an int. The return type depends on the page, so callers can't
        /// assume one type across pages.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsNoOfLoadsInDuctOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadFeederDefaults.Name, StructureNames.LoadFeederDefaults.NoOfLoadsInDuct);
        }

        public static UserSelectionConfiguratorOptionalString GetLoadDefaultsInstallationMethodOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadDefaults.Name, StructureNames.LoadDefaults.InstallationMethod);
        }

        public static UserSelectionConfiguratorOptionalString GetLoadDefaultsNoOfLoadsInDuctOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadDefaults.Name, StructureNames.LoadDefaults.NoOfLoadsInDuct);
        }

        /// <summary>
        /// This is the only getter on the GlobalSettings page. It reads the short-circuit rating as
        /// a double through GetDoubleOnPage. The class has SetValue overloads only for string and
        /// int options, so double options such as this one can be read here but not written.
        /// </summary>
        public static UserSelectionConfiguratorOptionalDouble GetMaxShortCircuitRatingOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, StructureNames.GlobalSettings.Name, StructureNames.GlobalSettings.MaxShortCircuitRating);
        }
        /// <summary>
        /// The IEC infeed defaults are system configuration, nominal voltage and frequency, all
        /// string options on the InfeedDefaultsIec page. The maximum short-circuit rating two
        /// getters down is read as a double.
        /// </summary>
        internal static UserSelectionConfiguratorOptionalString GetInfeedDefaultsIecSystemConfigurationOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.InfeedDefaultsIec.Name, StructureNames.InfeedDefaultsIec.SystemConfiguration);
        }

        internal static UserSelectionConfiguratorOptionalString GetInfeedDefaultsIecNominalVoltageOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.InfeedDefaultsIec.Name, StructureNames.InfeedDefaultsIec.NominalVoltage);
        }

        internal static UserSelectionConfiguratorOptionalString GetInfeedDefaultsIecFrequencyOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.InfeedDefaultsIec.Name, StructureNames.InfeedDefaultsIec.Frequency);
        }

        internal static UserSelectionConfiguratorOptionalDouble GetInfeedDefaultsIecMaximumShortCircuitRatingOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, StructureNames.InfeedDefaultsIec.Name, StructureNames.InfeedDefaultsIec.MaximumShortCircuitRating);
        }

        /// <summary>
        /// IEC load defaults come from the LoadDefaultsIec page. Cable length and outside
        /// temperature are read as ints, and the other options as strings.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetLoadDefaultsIecUtilizationCategoryOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadDefaultsIec.Name, StructureNames.LoadDefaultsIec.UtilizationCategory);
        }

        internal static UserSelectionConfiguratorOptionalInt GetLoadDefaultsIecCableLengthOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.LoadDefaultsIec.Name, StructureNames.LoadDefaultsIec.CableLength);
        }

        public static UserSelectionConfiguratorOptionalString GetLoadDefaultsIecMinimumCrossSectionOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadDefaultsIec.Name, StructureNames.LoadDefaultsIec.MinimumCrossSection);
        }

        internal static UserSelectionConfiguratorOptionalInt GetLoadDefaultsIecTemperatureOutsideOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.LoadDefaultsIec.Name, StructureNames.LoadDefaultsIec.TemperatureOutside);
        }

        /// <summary>
        /// The key passed here is "LoadNoOfLoadsInDuct", the same value used on the LoadDefaults
        /// page, while LoadDefaultsUl uses "NoOfLoadsInDuct". The page name passed alongside it
        /// keeps the two lookups apart.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetLoadDefaultsIecNoOfLoadsInDuctOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadDefaultsIec.Name, StructureNames.LoadDefaultsIec.NoOfLoadsInDuct);
        }

        public static UserSelectionConfiguratorOptionalString GetLoadDefaultsIecInstallationMethodOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadDefaultsIec.Name, StructureNames.LoadDefaultsIec.InstallationMethod);
        }

        public static UserSelectionConfiguratorOptionalString GetLoadDefaultsIecCableTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadDefaultsIec.Name, StructureNames.LoadDefaultsIec.CableType);
        }

        /// <summary>
        /// IEC feeder defaults come from the FeederDefaultsIec page. Only TemperatureInside is read
        /// as an int; every other option here, InstallationAltitude included, is read as a string.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecStartTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.StartType);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecProtectionTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.ProtectionType);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecOverloadProtectionOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.OverloadProtection);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecCoordinationTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.CoordinationType);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecTripClassOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.TripClass);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecControlCircuitVoltageTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.ControlCircuitVoltageType);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecControlCircuitVoltageOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.ControlCircuitVoltage);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecConnectionTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.ConnectionType);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecInstallationAltitudeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.InstallationAltitude);
        }

        /// <summary>
        /// Inside temperature for IEC feeders is an int, like the outside temperature on the IEC
        /// load page and the inside temperature on LoadFeederDefaults.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetFeederDefaultsIecTemperatureInsideOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.TemperatureInside);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecNoOfLoadsInDuctOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.NoOfLoadsInDuct);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecInstallationMethodOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.InstallationMethod);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsIecCableTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsIec.Name, StructureNames.FeederDefaultsIec.CableType);
        }
        /// <summary>
        /// UL infeed defaults use the same four option names as the IEC set, looked up under the
        /// InfeedDefaultsUl page. As on the IEC side, the short-circuit rating is a double and the
        /// rest are strings.
        /// </summary>
        internal static UserSelectionConfiguratorOptionalString GetInfeedDefaultsUlSystemConfigurationOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.InfeedDefaultsUl.Name, StructureNames.InfeedDefaultsUl.SystemConfiguration);
        }

        internal static UserSelectionConfiguratorOptionalString GetInfeedDefaultsUlNominalVoltageOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.InfeedDefaultsUl.Name, StructureNames.InfeedDefaultsUl.NominalVoltage);
        }

        internal static UserSelectionConfiguratorOptionalString GetInfeedDefaultsUlFrequencyOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.InfeedDefaultsUl.Name, StructureNames.InfeedDefaultsUl.Frequency);
        }

        public static UserSelectionConfiguratorOptionalDouble GetInfeedDefaultsUlMaximumShortCircuitRatingOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, StructureNames.InfeedDefaultsUl.Name, StructureNames.InfeedDefaultsUl.MaximumShortCircuitRating);
        }

        /// <summary>
        /// On the UL load page, cable length, outside temperature and loads in duct are ints.
        /// Minimum cross-section and maximum terminal temperature are strings.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetLoadDefaultsUlCableLengthOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.LoadDefaultsUl.Name, StructureNames.LoadDefaultsUl.CableLength);
        }

        public static UserSelectionConfiguratorOptionalString GetLoadDefaultsUlMinimumCrossSectionOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadDefaultsUl.Name, StructureNames.LoadDefaultsUl.MinimumCrossSection);
        }

        public static UserSelectionConfiguratorOptionalInt GetLoadDefaultsUlTemperatureOutsideOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.LoadDefaultsUl.Name, StructureNames.LoadDefaultsUl.TemperatureOutside);
        }

        /// <summary>
        /// On the UL pages the loads-in-duct count is an int option, unlike on the IEC pages.
        /// Writing it through SetValue therefore needs the int overload, because the string
        /// overload changes only options held as UserSelectionConfiguratorOptionalString.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetLoadDefaultsUlNoOfLoadsInDuctOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.LoadDefaultsUl.Name, StructureNames.LoadDefaultsUl.NoOfLoadsInDuct);
        }

        public static UserSelectionConfiguratorOptionalString GetLoadDefaultsUlMaximumTerminalTemperatureOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.LoadDefaultsUl.Name, StructureNames.LoadDefaultsUl.MaximumTerminalTemperature);
        }

        /// <summary>
        /// UL feeder defaults differ from the IEC ones. They have ConstructionType in place of
        /// ProtectionType, lack TripClass, InstallationMethod and CableType, and add a
        /// MaximumTerminalTemperature string; TemperatureInside and NoOfLoadsInDuct are ints.
        /// </summary>
        internal static UserSelectionConfiguratorOptionalString GetFeederDefaultsUlStartTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.StartType);
        }

        internal static UserSelectionConfiguratorOptionalString GetFeederDefaultsUlConstructionTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.ConstructionType);
        }

        internal static UserSelectionConfiguratorOptionalString GetFeederDefaultsUlOverloadProtectionOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.OverloadProtection);
        }

        internal static UserSelectionConfiguratorOptionalString GetFeederDefaultsUlCoordinationTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.CoordinationType);
        }

        internal static UserSelectionConfiguratorOptionalString GetFeederDefaultsUlControlCircuitVoltageTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.ControlCircuitVoltageType);
        }

        internal static UserSelectionConfiguratorOptionalString GetFeederDefaultsUlControlCircuitVoltageOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.ControlCircuitVoltage);
        }

        internal static UserSelectionConfiguratorOptionalString GetFeederDefaultsUlConnectionTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.ConnectionType);
        }

        internal static UserSelectionConfiguratorOptionalString GetFeederDefaultsUlInstallationAltitudeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.InstallationAltitude);
        }

        public static UserSelectionConfiguratorOptionalInt GetFeederDefaultsUlTemperatureInsideOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.TemperatureInside);
        }

        public static UserSelectionConfiguratorOptionalInt GetFeederDefaultsUlNoOfLoadsInDuctOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.NoOfLoadsInDuct);
        }

        public static UserSelectionConfiguratorOptionalString GetFeederDefaultsUlMaximumTerminalTemperatureOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, StructureNames.FeederDefaultsUl.Name, StructureNames.FeederDefaultsUl.MaximumTerminalTemperature);
        }

        /// <summary>
        /// Writes a string option found by page and option name. Unlike the getters, the caller
        /// passes the names, so these should come from StructureNames to match the getters' keys.
        /// For example, SetValue(model, StructureNames.FeederDefaultsIec.Name,
        /// StructureNames.FeederDefaultsIec.StartType, value) uses the same pair as
        /// GetFeederDefaultsIecStartTypeOption.
        /// </summary>
        public static void SetValue(IGraph model, string pageName, string optionName, string value)
        {
            // The as cast yields null both when no option comes back and when the option has
            // another type, such as an int option. The code that follows can't tell these two
            // cases apart.
            var option = UserSelectionStructureHelper.GetOptionOnPage(model, pageName, optionName) as UserSelectionConfiguratorOptionalString;

            // When the option is null, the write is skipped without an exception or a return value
            // to report it. A misspelled name or the wrong overload therefore leaves the model
            // unchanged.
            if (option != null)
            {
                option.Value = value;
            }
        }

        /// <summary>
        /// This is the int counterpart of the string overload. It does the same lookup but writes
        /// only a UserSelectionConfiguratorOptionalInt, so a string option under the same names is
        /// left untouched.
        /// </summary>
        public static void SetValue(IGraph model, string pageName, string optionName, int value)
        {
            var option = UserSelectionStructureHelper.GetOptionOnPage(model, pageName, optionName) as UserSelectionConfiguratorOptionalInt;

            if (option != null)
            {
                option.Value = value;
            }
        }
    }
}
