// Resource class of Strings.resx, as its designer file would be (the designer file is not in the tree).
using System.Resources;

namespace Siemens.Dalrilin.CPD.Common.Resources.Localization
{
    /// <summary>
    /// The localized texts of the control-panel designer.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// The base name must match the embedded resource's full name in this assembly; if the
        /// .resx moves or its namespace changes, every lookup below throws
        /// MissingManifestResourceException at first use.
        /// </summary>
        public static ResourceManager ResourceManager { get; } =
            new ResourceManager("Siemens.Dalrilin.CPD.Common.Resources.Localization.Strings", typeof(Strings).Assembly);

        /// <summary>
        /// Null by default, in which case ResourceManager uses the current UI culture; setting it
        /// forces one language for every text below.
        /// </summary>
        public static System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property looks its text up on every read, keyed by its own name through nameof;
        /// renaming a property without renaming the resource key gives null, since GetString
        /// returns null for an absent key.
        /// </summary>
        public static string AltitudeNotSupportedByProductGroup => ResourceManager.GetString(nameof(AltitudeNotSupportedByProductGroup), Culture);

        public static string Cpd_DeratingNotConsideredForProtectionDevices => ResourceManager.GetString(nameof(Cpd_DeratingNotConsideredForProtectionDevices), Culture);

        public static string CurrentFLA => ResourceManager.GetString(nameof(CurrentFLA), Culture);

        public static string ET200SP_Station => ResourceManager.GetString(nameof(ET200SP_Station), Culture);

        public static string PowerSocket => ResourceManager.GetString(nameof(PowerSocket), Culture);
    

        // Texts of the single-line diagram (092).
        public static string Ik1min => ResourceManager.GetString(nameof(Ik1min), Culture);

        /// <summary>
        /// The short-circuit and voltage labels follow the same pattern; their wording comes
        /// entirely from the resource file.
        /// </summary>
        public static string Ik1max => ResourceManager.GetString(nameof(Ik1max), Culture);

        public static string Ik3max => ResourceManager.GetString(nameof(Ik3max), Culture);

        public static string Ikmin => ResourceManager.GetString(nameof(Ikmin), Culture);

        public static string Ikmax => ResourceManager.GetString(nameof(Ikmax), Culture);

        public static string Un => ResourceManager.GetString(nameof(Un), Culture);

        public static string InfeedCopied => ResourceManager.GetString(nameof(InfeedCopied), Culture);

        /// <summary>
        /// Warning and Information are plain captions read the same way, so a culture change takes
        /// effect on the next read.
        /// </summary>
        public static string Warning => ResourceManager.GetString(nameof(Warning), Culture);

        public static string Information => ResourceManager.GetString(nameof(Information), Culture);

        public static string FeederReconfigurationWarningMessage => ResourceManager.GetString(nameof(FeederReconfigurationWarningMessage), Culture);

        // Texts of the add-feeder dialog and the power-supply selection (089).
        public static string AvailableET200SPStarters => ResourceManager.GetString(nameof(AvailableET200SPStarters), Culture);

        public static string AvailableSitops => ResourceManager.GetString(nameof(AvailableSitops), Culture);

        public static string AvailableFrequencyConverters => ResourceManager.GetString(nameof(AvailableFrequencyConverters), Culture);

        /// <summary>
        /// Adding a text means adding its key to Strings.resx and one property of this form with
        /// the identical name.
        /// </summary>
        public static string Slot => ResourceManager.GetString(nameof(Slot), Culture);

        public static string ET200Selection_LoadGroupName => ResourceManager.GetString(nameof(ET200Selection_LoadGroupName), Culture);

        public static string PowerSupplySelection_CreateNewPowerSupply => ResourceManager.GetString(nameof(PowerSupplySelection_CreateNewPowerSupply), Culture);

        public static string PowerSupplyDeviceType => ResourceManager.GetString(nameof(PowerSupplyDeviceType), Culture);

        public static string SelectSitopToConfigureRequest => ResourceManager.GetString(nameof(SelectSitopToConfigureRequest), Culture);
    }
}
