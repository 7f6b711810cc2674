using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Modules
{
    /// <summary>
    /// Represents a module for accessories device properties.
    /// </summary>
    public class AccessoriesDevicePropertiesModule : AccessoriesDevicePropertiesModuleBase
    {
        /// <summary>
        /// Gets a reference instance of the AccessoriesDevicePropertiesModule.
        /// </summary>
        public static AccessoriesDevicePropertiesModule ReferenceInstance => new AccessoriesDevicePropertiesModule();

        /// <summary>
        /// Gets the title of the AccessoriesDevicePropertiesModule.
        /// </summary>
        /// <param name="culture">The culture information.</param>
        /// <returns>The title of the AccessoriesDevicePropertiesModule.</returns>
        public override string GetTitle(CultureInfo culture)
        {
            // The title comes from the "Cpd_Properties" text in the requested culture.
            return TextProvider.GetText("Cpd_Properties", culture);
        }

        /// <summary>
        /// Determines whether the module is visible for the specified device.
        /// </summary>
        /// <param name="device">The device to check.</param>
        /// <returns>True if the module is visible for the specified device; otherwise, false.</returns>
        public override bool IsVisible(IReadOnlyDevice device)
        {
            // This tab is hidden while no device is selected, unlike the overview and configure
            // tabs, which are always shown.
            return device != null;
        }

        /// <summary>
        /// Called when the module is shown.
        /// </summary>
        /// <param name="device">The device to show the module for.</param>
        /// <returns>The view model of the module.</returns>
        public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            return null;
        }
    }
}
