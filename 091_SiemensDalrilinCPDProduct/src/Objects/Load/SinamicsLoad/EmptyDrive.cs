using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad
{
    /// <summary>
    /// Represents an empty drive device used as a dummy for navigation when no proper device can be detected.
    /// </summary>
    public class EmptyDrive : ILineSideDevice, INavigable
    {
        public EmptyDrive(IReadOnlyAccessor accessor)
        {
            Accessor = accessor;
        }

        /// <summary>
        /// Navigates to the device within the provided navigation service.
        /// </summary>
        /// <param name="navigationService">The navigation service used for navigation.</param>
        public void NavigateTo(INavigationService navigationService)
        {
            // Drive devices open in the device configurator; any other accessor uses the default
            // navigation target.
            if (Accessor is IReadOnlyDevice { DeviceType.DeviceTypeId: "Drives" })
            {
                navigationService?.Navigate(Accessor.Id, ProgramModule.DeviceConfigurator);
            }
            else
            {
                navigationService?.Navigate(Accessor.Id);
            }
        }

        #region ILineSideDevice

        /// <inheritdoc/>
        public string Id => Accessor.Id;

        /// <inheritdoc/>
        public string NameOfSeries { get; }

        /// <inheritdoc/>
        public IReadOnlyAccessor Accessor { get; }

        /// <inheritdoc/>
        public LineSideDeviceType LineSideDeviceType { get; }

        /// <inheritdoc/>
        public HasProtectionDeviceState HasProtectionDevices { get; }

        /// <inheritdoc/>
        public string Source { get; }

        /// <see cref="ILineSideDevice.RatedPower"/>
        public double RatedPower { get; }

        /// <see cref="ILineSideDevice.RatedCurrent"/>
        public double RatedCurrent { get; }

        /// <inheritdoc/>
        public double LineVoltage { get; }

        /// <inheritdoc/>
        public int Phases { get; }

        /// <inheritdoc/>
        public int LineFrequency { get; }

        /// <inheritdoc/>
        public int MaxInstallationAltitude { get; }

        /// <inheritdoc/>
        public int MaxAmbientTemperature { get; }

        /// <inheritdoc/>
        public LineSideInstallationLocation InstallationLocation { get; }

        /// <inheritdoc/>
        public LineSideSystemConfiguration SystemConfiguration { get; }

        /// <inheritdoc/>
        public string Mlfb { get; }

        /// <inheritdoc/>
        public int Position { get; }

        #endregion
    }
}
