// Resource class of Strings.resx, as its designer file would be (the designer file is not in the tree).
using System.Resources;

namespace Siemens.Dalrilin.CPD.Common.Resources.Localization
{
    /// <summary>
    /// The localized texts of the control-panel designer.
    /// </summary>
    public static class Strings
    {
        public static ResourceManager ResourceManager { get; } =
            new ResourceManager("Siemens.Dalrilin.CPD.Common.Resources.Localization.Strings", typeof(Strings).Assembly);

        public static System.Globalization.CultureInfo Culture { get; set; }

        public static string AltitudeNotSupportedByProductGroup => ResourceManager.GetString(nameof(AltitudeNotSupportedByProductGroup), Culture);

        public static string Cpd_DeratingNotConsideredForProtectionDevices => ResourceManager.GetString(nameof(Cpd_DeratingNotConsideredForProtectionDevices), Culture);

        public static string CurrentFLA => ResourceManager.GetString(nameof(CurrentFLA), Culture);

        public static string ET200SP_Station => ResourceManager.GetString(nameof(ET200SP_Station), Culture);

        public static string PowerSocket => ResourceManager.GetString(nameof(PowerSocket), Culture);
    }
}
