/*
 * Holds the configurator's shared id strings and the article-number tables that link network types
 * to network components. Further tables link network components, communication processors and
 * compact RTUs to the antennas allowed with them. The tables are static readonly fields filled
 * once, in textual order, when the class is first touched, so each one can only use arrays
 * declared above it. Callers look up an article number or network type id and get back the allowed
 * article numbers. Error and warning keys are grouped in nested structs.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants;

public static class Constants
{
    /// <summary>
    /// Prefix that the id strings in these files start with, for example
    /// TelecontrolConfigurator.NetworkType.Wlan.
    /// </summary>
    public const string TelecontrolConfiguratorPrefix = "TelecontrolConfigurator";

    // Short names of the network type and protocol ids that the controller tables use; the ids
    // themselves are kept in TelecontrolConstants.
    public const string NETWORK_TYPE_IP_WIRELESS_COMMUNICATION = TelecontrolConstants.NetworkType.IpWirelessCommunication;
    public const string NETWORK_TYPE_IP_DSL = TelecontrolConstants.NetworkType.IpDsl;
    public const string NETWORK_TYPE_SHDSL = TelecontrolConstants.NetworkType.Shdsl;
    public const string NETWORK_TYPE_INDUSTRIAL_ETHERNET = TelecontrolConstants.NetworkType.IndustrialEthernet;
    public const string NETWORK_TYPE_WLAN = TelecontrolConstants.NetworkType.Wlan;
    public const string NETWORK_TYPE_SERIAL_WIRELESS_COMUNICATION = TelecontrolConstants.NetworkType.SerialWirelessCommunication;
    public const string NETWORK_TYPE_SERIAL = TelecontrolConstants.NetworkType.Serial;
    public const string NETWORK_TYPE_OTHER = TelecontrolConstants.NetworkType.OtherNetworkTypes;
    public const string PROTOCOL_IXVONO3 = TelecontrolConstants.Protocol.Ixvono3;
    public const string PROTOCOL_IEC60870 = TelecontrolConstants.Protocol.Iec60870;
    public const string PROTOCOL_IEC60870_5_101 = TelecontrolConstants.Protocol.Iec60870_5_101;
    public const string PROTOCOL_TELECONTROL_BASIC = TelecontrolConstants.Protocol.TelecontrolBasic;
    public const string PROTOCOL_ST7 = TelecontrolConstants.Protocol.St7;

    /// <summary>
    /// Das an unterster Stelle im Baum liegende Element.
    /// </summary>
    public const string RootProjectNameId = "TelecontrolConfigurator.RootProjectNameId";

    /// <summary>
    /// GetAll is read once, at type initialization, and the field keeps the sequence it returned at
    /// that point.
    /// </summary>
    public static readonly IEnumerable<string> IpWirelessNetworkComponents =
        Cyravex.Business.SelectionTool.Model.Mlfbs.Telecontrol.IpWirelessNetworkComponents.GetAll;

    public static readonly IEnumerable<string> IpDslNetworkComponents =
        Cyravex.Business.SelectionTool.Model.Mlfbs.Telecontrol.IpDslNetworkComponents.GetAll;

    /// <summary>
    /// Single-entry array; the same article number is the only Shdsl component in
    /// CompactRtuConstants.
    /// </summary>
    public static readonly string[] ShdslNetworkComponents =
    [
        "6GK5826-2AB00-2AB2"
    ];

    /// <summary>
    /// Empty arrays, so the DedicatedLine and TelephoneNetwork types still get a key in the table
    /// below but map to no components.
    /// </summary>
    private static readonly string[] DedicatedLineNetworkComponents =
    [];

    private static readonly string[] TelephoneNetworkNetworkComponents =
    [];

    public static readonly string[] SerialWirelessCommunicationNetworkComponents =
    [
        "6NH9720-3AA01-0XX0" // Mobile wireless Modem 720 International Edition.;
    ];

    /// <summary>
    /// Each of the ten network type ids has a key, so an id spelled exactly like one of them always
    /// finds a sequence, possibly an empty one. Keys compare ordinally and case-sensitively under
    /// the default string comparer. The fields used as values must be declared above this one,
    /// because a field declared below would still be null when this initializer runs.
    /// </summary>
    public static readonly Dictionary<string, IEnumerable<string>> NetworkTypeToNetworkComponents = new()
    {
        { "TelecontrolConfigurator.NetworkType.IpWirelessCommunication", IpWirelessNetworkComponents },
        { "TelecontrolConfigurator.NetworkType.IpDsl", IpDslNetworkComponents },
        { "TelecontrolConfigurator.NetworkType.Shdsl", ShdslNetworkComponents },
        { "TelecontrolConfigurator.NetworkType.IndustrialEthernet", [] },
        { "TelecontrolConfigurator.NetworkType.Wlan", [] },
        { "TelecontrolConfigurator.NetworkType.DedicatedLine", DedicatedLineNetworkComponents },
        { "TelecontrolConfigurator.NetworkType.Wireless", [] },
        { "TelecontrolConfigurator.NetworkType.TelephoneNetwork", TelephoneNetworkNetworkComponents },
        { "TelecontrolConfigurator.NetworkType.SerialWirelessCommunication", SerialWirelessCommunicationNetworkComponents },
        { "TelecontrolConfigurator.NetworkType.OtherNetworkTypes", [] }
    };

    /// <summary>
    /// Antenna sets shared by the modems in the table below. One article number can sit in several
    /// sets; 6GK5897-4ME00-0AA0, for example, appears in all six arrays from here through
    /// ModemAntennas.
    /// </summary>
    private static readonly string[] NetworkComponentAllAntennas =
    [
        "6GK5896-4MA00-0AA3", // Dipol 2x4dBi Niedriges Profil
        "6GK5896-4ME00-0AA0", // 4x4dBi Magnetrohrantenne
        "6GK5896-6MH00-0AA0",
        "6NH9860-1AA00",      // Doppelpolarisationsantenne
        "6NH9870-1AA00",      // Corner-Reflektor Antenne Cross Pol
        "6GK5897-4ME00-0AA0"
    ];

    private static readonly string[] NetworkComponentAntennasForScalanceM8764Nam =
    [
        "6GK5896-4MA00-0AA3",
        "6GK5896-4ME00-0AA0",
        "6GK5897-4ME00-0AA0"
    ];

    private static readonly string[] NetworkComponentAntennasForScalanceM8531 =
    [
        "6GK5897-4MA00-0AA3",
        "6GK5897-4ME00-0AA0"
    ];

    /// <summary>
    /// Same entries as NetworkComponentAllAntennas without 6NH9870-1AA00.
    /// </summary>
    private static readonly string[] NetworkComponentFilteredAntennas =
    [
        "6GK5896-4MA00-0AA3", // Dipol 2x4dBi Niedriges Profil
        "6GK5896-4ME00-0AA0", // 4x4dBi Magnetrohrantenne
        "6GK5896-6MH00-0AA0",
        "6NH9860-1AA00", // Doppelpolarisationsantenne
        "6GK5897-4ME00-0AA0"
    ];

    private static readonly string[] NetworkComponentAntennas5G =
    [
        "6GK5897-4MC00-0AA0",
        "6GK5897-4ME00-0AA0",
        "6GK5795-6MN10-0AA6",
        "6GK5795-4MX00-0AA0"
    ];

    private static readonly string[] ModemAntennas =
    [
        "6GK5897-4MA00-0AA3",
        "6GK5897-4ME00-0AA0",
        "6GK5896-4MA00-0AA3",
        "6GK5896-4ME00-0AA0",
        "6NH9860-1AA00",
        "6GK5896-6MH00-0AA0",
        "6NH9870-1AA00"
    ];

    /// <summary>
    /// Maps a modem or router article number to its allowed antennas. Several keys share one array
    /// instance, so their values are the same object, not copies. A duplicate key in this
    /// initializer would throw while the type initializes, and every later access to Constants
    /// would then fail.
    /// </summary>
    public static readonly Dictionary<string, IEnumerable<string>> NetworkComponentToAntenna =
        new()
        {
            { "6GK5856-2EA00-3DA1", NetworkComponentAntennas5G }, // SCALANCE M876-4EU
            { "6GK5874-2AA00-2AA2", NetworkComponentAllAntennas }, // SCALANCE M874-2
            { "6GK5876-3AA02-2EA2", NetworkComponentFilteredAntennas }, // SCALANCE M876-3EUG
            { "6GK5874-3AA00-2AA2", NetworkComponentFilteredAntennas }, // SCALANCE M874-3
            { "6GK5876-3AA02-2BA2", NetworkComponentFilteredAntennas }, // SCALANCE M876-3
            { "6GK5876-4AA10-2BA2", NetworkComponentFilteredAntennas }, // SCALANCE M876-4
            { "6GK5876-4AA00-2BA2", NetworkComponentFilteredAntennas }, // SCALANCE M876-4
            { "6GK5876-4AA00-2DA2", NetworkComponentAntennasForScalanceM8764Nam }, // SCALANCE M876-4
            { "6GK5853-2EA00-2DA1", NetworkComponentAntennasForScalanceM8531 }, // SCALANCE M85-3 NAM
            { "6NH9720-3AA01-0XX0", ModemAntennas } // Mobile wireless Modem 720 International Edition
        };

    private static readonly string[] ProcessorAntennasForCp12427 =
    [
        "6NH9860-1AA00", // Doppelpolarisationsantenne
        "6NH9870-1AA00" // Corner-Reflektor Antenne Cross Pol
    ];

    private static readonly string[] ProcessorFilteredAntennas =
    [
        "6GK5896-4ME00-0AA0" // 4x4dBi Magnetrohrantenne
    ];

    /// <summary>
    /// Keyed by communication processor article number. Three keys share the one-antenna
    /// ProcessorFilteredAntennas list, and only the fourth gets ProcessorAntennasForCp12427.
    /// </summary>
    public static readonly Dictionary<string, IEnumerable<string>> CommunicationProcessorsToAntenna =
        new()
        {
            { "6GK7243-8RX30-0XE0", ProcessorFilteredAntennas }, // CP1243-8 IRC
            { "6GK7243-7KX30-0XE0", ProcessorFilteredAntennas }, // CP1243-7 LTE EU
            { "6GK7243-7SX30-0XE0", ProcessorFilteredAntennas }, // CP1243-7 LTE US
            { "6GK7242-7KX31-0XE0", ProcessorAntennasForCp12427 }, // CP1242-7 v.31 LTE EU
        };

    private static readonly string[] CompactRtuAllAntennas =
    [
        "6GK5896-4ME00-0AA0", // 4x4dBi Magnetrohrantenne
        "6NH9860-1AA00", // Doppelpolarisationsantenne
        "6NH9870-1AA00", // Corner-Reflektor Antenne Cross Pol
        "6GK5895-6ML00-0AA0" // Flachdachantenne Breitband (single 4 x 4 dBi)
    ];

    
    /// <summary>
    /// Only one compact RTU article number has an antenna list: the one that RtuTypeToNetworkType
    /// in CompactRtuConstants maps to no network types.
    /// </summary>
    public static readonly Dictionary<string, IEnumerable<string>> CompactRtusToAntenna =
        new()
        {
            { "6NH3112-5BB00-0XX0", CompactRtuAllAntennas } // CompactRTU 3000C
        };
    
    /// <summary>
    /// Error keys are compile-time constants built by joining ErrorMessagePrefix and the name,
    /// giving the form TelecontrolConfigurator.ErrorMessage.Name. The device creators add them to
    /// ResultCalculator.ErrorMessages.
    /// </summary>
    public struct ErrorMessages
    {
        private const string ErrorMessagePrefix = "TelecontrolConfigurator.ErrorMessage.";

        public const string NoBusAdapterOptionAvailable = ErrorMessagePrefix + "NoBusAdapterOptionAvailable";
        public const string CalculationError = ErrorMessagePrefix + "CalculationError";
        public const string NoControllerAvailable = ErrorMessagePrefix + "NoControllerAvailable";
        public const string NoProtocolAvailable = ErrorMessagePrefix + "NoProtocolAvailable";
        public const string NoNetworkTypeAvailable = ErrorMessagePrefix + "NoNetworkTypeAvailable";
        public const string NoNetworkComponentForCp = ErrorMessagePrefix + "NoNetworkComponentForCp";
        /// <summary>
        /// Written as a full literal, but it has the same form as the prefixed keys above.
        /// </summary>
        public const string NoRtuOptionAvailable = "TelecontrolConfigurator.ErrorMessage.NoRtuOptionAvailable";
    }

    public struct WarningMessages
    {
        /// <summary>
        /// Uses the Telecontrol.Warning prefix, not TelecontrolConfiguratorPrefix.
        /// </summary>
        public const string Et200SpCpu = "Telecontrol.Warning.Et200SpCpu";
    }
}
