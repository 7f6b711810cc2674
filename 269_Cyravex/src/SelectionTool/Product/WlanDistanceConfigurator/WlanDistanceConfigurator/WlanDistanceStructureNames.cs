/*
 * Names the pages and fields of the WLAN distance configurator structure, with one nested struct
 * per page and RootName as the top-level name. Page and field names are plain literals without a
 * shared prefix. WlanParticipants gives the two participants the ids "0" and "1" and links each to
 * its device and antenna page name in both directions. AntennaPage.GetAllCableOptionNames returns
 * the six cable field names as one group.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.WlanDistanceConfigurator;

/// <summary>
/// Holds only nested types and static members, so instances carry no data.
/// </summary>
public struct WlanDistanceStructureNames
{
    public const string RootName = "WlanDistanceConfigurator";

    public struct AntennaPage
    {
        public const string Mlfb = "AntennaMlfb";
        public const string NameAntenna1 = "AntennaPage1";
        public const string NameAntenna2 = "AntennaPage2";
        public const string AntennaAmount = "AntennaAmount";
        public const string PanelFeedthrough = "PanelFeedthrough";
        public const string LightningProtection = "LightningProtection";
        public const string CableAccessPointToAntenna = "CableAccessPointToAntenna";
        public const string CableAccessPointToPanelFeedthrough = "CableAccessPointToPanelFeedthrough";
        public const string CableAccessPointToLightningProtection = "CableAccessPointToLightningProtection";
        public const string CablePanelFeedthroughToAntenna = "CablePanelFeedthroughToAntenna";
        public const string CablePanelFeedthroughToLightningProtection = "CablePanelFeedthroughToLightningProtection";
        public const string CableLightningProtectionToAntenna = "CableLightningProtectionToAntenna";

        /// <summary>
        /// Returns a new list on every call, so a caller may change it without affecting other
        /// callers. It holds the six Cable names in declaration order and leaves out Mlfb, the page
        /// names, AntennaAmount, PanelFeedthrough and LightningProtection.
        /// </summary>
        public static IEnumerable<string> GetAllCableOptionNames()
        {
            return new List<string>
                   {
                       CableAccessPointToAntenna,
                       CableAccessPointToPanelFeedthrough,
                       CableAccessPointToLightningProtection,
                       CablePanelFeedthroughToAntenna,
                       CablePanelFeedthroughToLightningProtection,
                       CableLightningProtectionToAntenna
                   };
        }
    }

    public struct WlanParticipants
    {
        /// <summary>
        /// Participant ids are strings, not numbers: the first participant is "0" and the second is
        /// "1".
        /// </summary>
        public const string WlanParticipant1 = "0";
        public const string WlanParticipant2 = "1";

        /// <summary>
        /// One dictionary serves both directions: "DevicePage2" maps to "1" and "1" maps back to
        /// "DevicePage2". This works only while no page name equals an id. A duplicate key makes
        /// the collection initializer throw during static initialization, and the type then fails
        /// to load.
        /// </summary>
        public static IReadOnlyDictionary<string, string> ParticipantDevicePageNameAndIdMapping { get; } = new Dictionary<string, string>
                                                                                                           {
                                                                                                               { DevicePage.NameParticipant1, WlanParticipant1 },
                                                                                                               { WlanParticipant1, DevicePage.NameParticipant1 },
                                                                                                               { DevicePage.NameParticipant2, WlanParticipant2 },
                                                                                                               { WlanParticipant2, DevicePage.NameParticipant2 }
                                                                                                           };

        /// <summary>
        /// Uses the same two-way layout for antenna pages: "AntennaPage1" gives "0" and "0" gives
        /// "AntennaPage1". The id keys also appear in the device mapping, but they live in a
        /// separate dictionary, so the two do not conflict.
        /// </summary>
        public static IReadOnlyDictionary<string, string> ParticipantAntennaPageNameAndIdMapping { get; } = new Dictionary<string, string>
                                                                                                             {
                                                                                                                 { AntennaPage.NameAntenna1, WlanParticipant1 },
                                                                                                                 { WlanParticipant1, AntennaPage.NameAntenna1 },
                                                                                                                 { AntennaPage.NameAntenna2, WlanParticipant2 },
                                                                                                                 { WlanParticipant2, AntennaPage.NameAntenna2 }
                                                                                                             };
    }

    /// <summary>
    /// Each page struct with a Name sets it to the struct's own name, here "ArticleSelectionPage".
    /// DevicePage and AntennaPage instead name one page per participant.
    /// </summary>
    public struct ArticleSelectionPage
    {
        public const string Name = "ArticleSelectionPage";
    }

    public struct DevicePage
    {
        /// <summary>
        /// The two participant page names below are keys and values in
        /// WlanParticipants.ParticipantDevicePageNameAndIdMapping, so changing them changes that
        /// mapping.
        /// </summary>
        public const string Mlfb = "DeviceMlfb";
        public const string NameParticipant1 = "DevicePage1";
        public const string NameParticipant2 = "DevicePage2";
        public const string TransmitPowerAttenuation = "TransmitPowerAttenuation";
        public const string SignalStrength = "SignalStrength";
        public const string Streams = "Streams";
    }

    public struct GraphicsPage
    {
        /// <summary>
        /// Has a single page Name rather than one per participant. The two Assume fields are
        /// distinct keys, one of them tied to the second participant by its name.
        /// </summary>
        public const string Name = "GraphicsPage";
        public const string AssumeCurrentConfiguration = "AssumeCurrentConfiguration";
        public const string AssumeCurrentConfigurationFromParticipantTwo = "AssumeCurrentConfigurationFromParticipantTwo";
    }

    public struct ResultPage
    {
        public const string Name = "ResultPage";
    }

    public struct SettingsPage
    {
        public const string Name = "SettingsPage";
        /// <summary>
        /// Country and InternalCountryIso are separate field names, so each can hold its own value
        /// on the settings page.
        /// </summary>
        public const string Country = "Country";
        public const string InternalCountryIso = "InternalCountryIso";
        public const string IeeeStandard = "IeeeStandard";
        public const string WlanChannel = "WlanChannel";
        public const string ProfiNet = "ProfiNet";
        public const string ChannelWidth = "ChannelWidth";
        public const string GuardIntervall = "GuardIntervall";
    }

    public struct SummaryPage
    {
        public const string Name = "SummaryPage";
    }

    public struct WlanStretchPage
    {
        /// <summary>
        /// Name is "WlanStretchPage", matching the struct; the remaining members are field names on
        /// that page.
        /// </summary>
        public const string DataRate = "DataRate";
        public const string Name = "WlanStretchPage";
        public const string AntennaDistance = "AntennaDistance";
        public const string RadiusFresnelZone = "RadiusFresnelZone";
        public const string FreeSpaceLoss = "FreeSpaceLoss";
    }
}
