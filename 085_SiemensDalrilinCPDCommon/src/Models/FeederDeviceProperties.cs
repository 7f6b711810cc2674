using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    /// <summary>
    /// Holds configuration data about a feeder device.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{DisplayName,nq} ({FeederDeviceType} - {OrderNumber})")]
    public class FeederDeviceProperties : ICpdFeederDeviceProperties
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeederDeviceProperties"/> class.
        /// </summary>
        /// <param name="device">The device data</param>
        /// <param name="article">The article contains mlfb and count</param>
        /// <param name="displayName">associated text defined in the device spread sheet</param>
        public FeederDeviceProperties(IReadOnlyDevice device, IReadOnlyArticle article, string displayName = null)
        {
            Device = device;
            Article = article;
            // An explicit display name wins over the device name. With no name and no device, the
            // display name stays null.
            DisplayName = displayName ?? device?.GetName();
            OrderNumber = article?.Mlfb;
            // A missing article gives count 0.
            OrderCount = article?.Count ?? 0;
        }

        /// <summary>
        /// Leaves Device and Article null, since both are get-only and only the public constructor
        /// assigns them; subclasses using this constructor get a DeviceSize of null.
        /// </summary>
        private protected FeederDeviceProperties()
        { }

        /// <summary>
        /// Display name of the device that will appear in the canvas.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// OrderNumber (MLFB) of the device.
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// Number of devices that are needed to serve the purpose. E.g. two contactors can be necessary to handle a big current.
        /// </summary>
        public int OrderCount { get; set; }

        /// <summary>
        /// Additional qualifier for the different devices to be able to translate <br/>
        /// the device names or choose the device images.
        /// </summary>
        public FeederDeviceType FeederDeviceType { get; set; }

        /// <summary>
        /// The device size is important to know because cabinet space is allocated based on the device size.
        /// </summary>
        public string DeviceSize => Device?.GetProperty(Constants.DeviceSize);

        /// <summary>
        /// Device manufacturer.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Read only device information that can be used to get more detailed information (via <see cref="IReadOnlyDevice.GetProperty(string)"/>) about the device.
        /// </summary>
        public IReadOnlyDevice Device { get; }

        /// <summary>
        /// Read only article information that contains the MLFB and the device count. The <see cref="IReadOnlyArticle.Count" /> is the same as OrderCount in this class.
        /// </summary>
        public IReadOnlyArticle Article { get; }

        /// <summary>
        /// Module id that is used to open the device in the navigator
        /// </summary>
        public string NavigationModuleId { get; set; }

        public void NavigateTo(INavigationService navigationService)
        {
            // Navigates to a specific module when one is set, otherwise to the device's default
            // view. A null service is ignored.
            if (!string.IsNullOrEmpty(NavigationModuleId))
            {
                navigationService?.Navigate(Device, NavigationModuleId);
            }
            else
            {
                navigationService?.Navigate(Device);
            }
        }
    }
}
