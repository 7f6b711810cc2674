/*
 * String constants for the Dalrilin configurator: property keys, localization-style keys, "na"
 * placeholders for missing values and ranges, and known values for connection, classification,
 * starter, contactor and other device types. The nested structs serve only to group constants, and
 * the GetAll-style methods build fresh lists from those constants. Two compiled regular
 * expressions match semiconductor contactor part numbers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.Business.SelectionTool.Constants
{
    // ReSharper disable once InconsistentNaming
    public class DalrilinConstants
    {
        public const string Integrated = "DalrilinPlantConfigurator.OverloadProtection.Integrated";
        public const string SupportUrl = "https://support.industry.siemens.com/cs/ww/de/view/";

        public const string ControlSupplyVoltageKey = "ControlSupplyVoltage";

        public const string ControlSupplyVoltageAc50Hz = "ControlSupplyVoltageAc50Hz";
        public const string ControlSupplyVoltageDc = "ControlSupplyVoltageDc";

        /// <summary>
        /// These five are static fields rather than const, so an assignment anywhere would change
        /// them for every caller. The range forms are "na" joined by RangeDataSeparator: two parts
        /// for a range, three for a range plus a value.
        /// </summary>
        public static string NotAvailable = "na";
        public static string NotAvailableRange = "na;na";
        public static string NotAvailableRangeAndValue = "na;na;na";
        public static string RangeDelimiter = " .. ";
        public static char RangeDataSeparator = ';';

        public const string ConnectionType = "ConnectionType";

        /// <summary>
        /// These structs have no instance fields, so an instance carries no data; only their
        /// constants and static methods are meant to be used.
        /// </summary>
        public struct ConnectionTypes
        {
            public const string ScrewContacts = "Schraubanschluss";
            public const string SpringContacts = "Federzuganschluss";
            /// <summary>
            /// Each call builds a new list, so a caller can change its copy without affecting
            /// anyone else.
            /// </summary>
            public static List<string> GetAll() => new() { ScrewContacts, SpringContacts };
        }

        public struct ClassificationTypes
        {
            public const string Type1 = "GlobalSettings.CoordinationType.Type1";
            public const string Type2 = "GlobalSettings.CoordinationType.Type2";
            public const string Type1And2 = "GlobalSettings.CoordinationType.Type1And2";

            public static List<string> GetAll() => new() { Type1, Type2, Type1And2 };
        }

        public struct Regexes
        {
            /// <summary>
            /// Both patterns are anchored at both ends, and each "." matches any single character.
            /// For example, "3RF3400-00B…" matches this pattern, while "3RF3400-00D…" matches only
            /// the next one.
            /// </summary>
            public static readonly Regex SemiConductorContactorRegex = new(@"^3RF34..-..B.*$");
            public static readonly Regex SemiConductorTurningContactorRegex = new(@"^3RF34..-..D.*$");
        }

        public struct Starter
        {
            /// <summary>
            /// Für den direkten Anlauf eines Motors lautet die eindeutige ID i0 oder DOL.
            /// </summary>
            public const string DolStarter = "DOL";
            public const string DirectStarter = "TechnicalRequest.ControlFunction.DirectStarter";
            /// <summary>
            /// Für den Wiederanlauf eines direkten Anlaufs turningStarterId lautet die eindeutige ID i1 oder DolReversing.
            /// </summary>
            public const string ReversingStarter = "TechnicalRequest.ControlFunction.ReversingStarter";
            /// <summary>
            /// Für den Softanlauf eines Motors lauten die eindeutige ID i2 oder SoftStarter.
            /// </summary>
            public const string SoftStarter = "TechnicalRequest.ControlFunction.SoftStarter";
            public const string DirectStarterWithSolidStateReversingContactor = "TechnicalRequest.ControlFunction.DirectStarterWithSolidStateReversingContactor";
            public const string SolidStateReversingContactor = "TechnicalRequest.ControlFunction.SolidStateReversingContactor";
            /// <summary>
            /// Für StarDelta, auch STND, lautet die eindeutige ID i6.
            /// </summary>
            public const string StarDeltaStarter = "TechnicalRequest.ControlFunction.StarDeltaStarter";

            /// <summary>
            /// Six control-function keys; DolStarter is not among them.
            /// </summary>
            public static List<string> GetAll() => new() { DirectStarter, ReversingStarter, SoftStarter, StarDeltaStarter, DirectStarterWithSolidStateReversingContactor, SolidStateReversingContactor };

            /// <summary>
            /// Except also removes duplicates while keeping first-occurrence order, so the result
            /// is GetAll's order without SoftStarter, five entries.
            /// </summary>
            public static List<string> GetAllExceptSoftStarter() => GetAll().Except(new List<string> { SoftStarter }).ToList();

            /// <summary>
            /// The same order as GetAll minus StarDeltaStarter; SoftStarter stays in.
            /// </summary>
            public static List<string> GetUlStarters() => new() { DirectStarter, ReversingStarter, SoftStarter, DirectStarterWithSolidStateReversingContactor, SolidStateReversingContactor };
        }

        public struct ConstructionTypes
        {
            public const string C = "C";
            public const string F = "F";
            public const string E = "E";
        }

        public struct ContactorTypes
        {
            public const string PowerContactorValue = "Leistungsschütz";

            public const string CouplingContactorValue = "Koppelschütz";

            public const string ContactorValue = "Schütz";

            public const string ContactorTypePmdKey = "PMD_ABJ175_001_000";
        }

        public struct OverloadTypes
        {
            public const string Simocode = "SIMOCODE";
        }

        public struct ProtectionTypes
        {
            public const string Without = "DalrilinPlantConfigurator.ProtectionType.Without";
            public const string Protected = "DalrilinPlantConfigurator.ProtectionType.Protected";
        }

        public struct StandardCertifiedArticleTypes
        {
            public const string Switch = "Breaker";
            public const string Contactor = "Contactor";
            public const string LineAndDeltaContactor = "Line contactor & Delta contactor (1M&2M)";
            public const string WyeContactor = "Wye contactor 1S";
            public const string OverloadRelay = "Overload relay";
            public const string Limiter = "Limiter";
        }

        public struct StarterTypes
        {
            public const string Yd = "YD";
            public const string SoftStarter = "Soft";
            public const string Dol = "DOL";
        }

        public struct SupplyVoltages
        {
            public const string Ac = "AC";
        }
    }
}
