// Resource class of Properties/Resources.resx, as its designer file would be (the designer file is not in the tree).
using System.Globalization;
using System.Resources;

namespace Siemens.Dalrilin.CPD.Common.Properties
{
    /// <summary>
    /// The texts of this assembly's own resources.
    /// </summary>
    internal static class Resources
    {
        internal static ResourceManager ResourceManager { get; } =
            new ResourceManager("Siemens.Dalrilin.CPD.Common.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string InvalidConfigurationWarningTitle => ResourceManager.GetString(nameof(InvalidConfigurationWarningTitle), Culture);
    }
}
