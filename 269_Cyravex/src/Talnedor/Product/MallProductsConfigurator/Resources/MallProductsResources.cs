// MallProductsResources: the external configurators' base HTML pages, read from this assembly's embedded resources.
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Cyravex.Logging;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Resources
{
    /// <summary>
    /// One page per property; the page is the embedded resource whose manifest name ends with
    /// "MallProductsConfigurator.Resources.&lt;name&gt;.html" (name = property name without a leading '_').
    /// A page that is not embedded reads as an empty page.
    /// </summary>
    internal static class MallProductsResources
    {
        /// <summary>
        /// Every getter reads its resource anew on each access, with nothing cached. Each read
        /// costs a scan of the manifest names and a full stream read.
        /// </summary>
        public static string AirCircuitBreaker3WA => Page();
        public static string AirCircuitBreaker3WAFirst => Page();
        public static string Dalrilin3SK => Page();
        public static string Dalrilin3SKFirst => Page();
        public static string DalrilinActHtml => Page();
        public static string DalrilinActHtmlFirst => Page();
        public static string ExistingDriveHtml => Page();
        public static string NewDriveFromKmatHtml => Page();
        public static string MotorStarter3RM1 => Page();
        public static string MotorStarter3RM1First => Page();
        public static string OpenPowerSwitches3Wl => Page();
        public static string OpenPowerSwitches3WlFirst => Page();
        public static string PowerdistributionHtml => Page();
        public static string PowerdistributionHtmlFirst => Page();
        public static string SwitchConnector3Kf => Page();
        public static string SwitchConnector3KfFirst => Page();
        /// <summary>
        /// Page strips the leading underscores before building the suffix. So _3LDConfigurator
        /// looks for a resource ending in
        /// "MallProductsConfigurator.Resources.3LDConfigurator.html".
        /// </summary>
        public static string _3LDConfigurator => Page();
        public static string _3LDConfiguratorFirst => Page();
        public static string _3NP1FuseSwitch => Page();
        public static string _3NP1FuseSwitchFirst => Page();
        public static string _7KMPACHtml => Page();
        public static string _7KMPACHtmlFirst => Page();

        /// <summary>
        /// CallerMemberName fills property with the calling getter's name. For example,
        /// AirCircuitBreaker3WA gives the suffix
        /// "MallProductsConfigurator.Resources.AirCircuitBreaker3WA.html".
        /// </summary>
        private static string Page([CallerMemberName] string property = null)
        {
            var assembly = typeof(MallProductsResources).Assembly;
            var suffix = "MallProductsConfigurator.Resources." + property.TrimStart('_') + ".html";
            // Matching by suffix accepts any namespace prefix in front of the name. If several
            // manifest names end alike, the first in manifest order wins.
            var resourceName = assembly.GetManifestResourceNames().FirstOrDefault(name => name.EndsWith(suffix));
            // A page that is not found is logged as a warning and returned as an empty string;
            // nothing throws here.
            if (resourceName == null)
            {
                GLog.Warning($"Configurator page '{suffix}' is not embedded in {assembly.GetName().Name}.");
                return string.Empty;
            }

            // Both stream and reader are disposed when the method returns. StreamReader decodes as
            // UTF-8 unless a byte order mark says otherwise.
            using var stream = assembly.GetManifestResourceStream(resourceName);
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }
    }
}
