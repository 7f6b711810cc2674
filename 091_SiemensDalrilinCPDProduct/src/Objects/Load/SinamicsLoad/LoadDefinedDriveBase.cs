/*
 * Base for drive devices described by an electrical load, not by a catalogue entry. A derived
 * class calls ConnectToLoadBase to copy the net frequency, minimum nominal voltage, altitude,
 * ambient temperature, electrical standard and system configuration from the infeed, feeder and
 * load. It also sets Phases and RatedPower itself. LineVoltage is worked out on each read from the
 * stored infeed voltage and Phases. RatedCurrent, InstallationLocation and Position have no setter
 * and are not set in the constructor, so they keep their default values.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad
{
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Helpers;

    using Cyravex.Plugin;
    using Cyravex.Shared.Units;

    using Siemens.CPD.LineSideDevices;

    public abstract class LoadDefinedDriveBase : ILineSideDevice, INavigable
    {
        /// <summary>
        /// The minimum nominal voltage of the infeed's net in volts, as set by ConnectToLoadBase;
        /// it stays zero until that call.
        /// </summary>
        protected int m_InfeedVoltage;

        protected LoadDefinedDriveBase(IReadOnlyDevice device)
        {
            device.AssertNotNull();
            Id = device.Id;
            Device = device;
        }

        public abstract string Mlfb { get; }

        public abstract string Source { get; }

        public IReadOnlyDevice Device { get; }

        public IReadOnlyAccessor Accessor => Device;

        public LineSideDeviceType LineSideDeviceType { get; } = LineSideDeviceType.Unknown;

        public LineSideElectricalStandard ElectricalStandard { get; private set; }

        public HasProtectionDeviceState HasProtectionDevices { get; protected set; } = HasProtectionDeviceState.Yes;

        public string Id { get; }

        public LineSideInstallationLocation InstallationLocation { get; }

        public int LineFrequency { get; private set; }

        public double LineVoltage => GetVoltage();

        public int MaxAmbientTemperature { get; private set; }

        public int MaxInstallationAltitude { get; private set; }

        public string NameOfSeries { get; private set; }

        public int Phases { get; protected set; }

        public double RatedCurrent { get; }

        public double RatedPower { get; protected set; }

        public LineSideSystemConfiguration SystemConfiguration { get; private set; }

        /// <summary>
        /// Unlike EmptyDrive, a null navigation service throws here, and it always navigates by Id
        /// without choosing a program module.
        /// </summary>
        public virtual void NavigateTo(INavigationService navigationService)
        {
            ArgumentNullException.ThrowIfNull(navigationService, nameof(navigationService));

            if (Accessor != null)
            {
                navigationService.Navigate(Accessor.Id);
            }
        }

        public int Position { get; }

        /// <summary>
        /// For a single-phase drive the line-to-line infeed voltage becomes a phase voltage,
        /// truncated to whole volts. For example, 400 V / √3 ≈ 230.9 gives 230. For any other phase
        /// count the infeed voltage is returned unchanged.
        /// </summary>
        private double GetVoltage()
        {
            if (Phases == 1)
            {
                return (int)(m_InfeedVoltage / Math.Sqrt(3));
            }
            return m_InfeedVoltage;
        }

        /// <summary>Connects to load.</summary>
        /// <param name="electricalLoad">The electrical load.</param>
        /// <param name="infeed">The infeed.</param>
        /// <param name="feeder">The feeder.</param>
        protected virtual void ConnectToLoadBase(ICpdElectricalLoad electricalLoad, ICpdInfeed infeed, ICpdFeeder feeder)
        {
            electricalLoad.AssertNotNull();
            infeed.AssertNotNull();
            feeder.AssertNotNull();

            LineFrequency = infeed.ElectricalNet.Frequency.GetInt(Unit.Hertz);
            m_InfeedVoltage = infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt);
            MaxInstallationAltitude = infeed.MaximumInstallationAltitude.GetInt(Unit.Meter);
            // A load placed outside the cabinet uses its own outside air temperature, and any
            // other location uses the feeder's inside-cabinet temperature.
            MaxAmbientTemperature = electricalLoad.LoadLocation == LoadLocation.OutsideCabinet
                ? electricalLoad.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade)
                : feeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
            // Any standard other than IEC or UL maps to None.
            ElectricalStandard = infeed.Standard switch
            {
                Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard.IEC => LineSideElectricalStandard.IEC,
                Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard.UL => LineSideElectricalStandard.UL508,
                _ => LineSideElectricalStandard.None
            };

            // The net's configuration string must match exactly. "GroundedWye" maps to
            // SolidlyGroundedWye, and any other string maps to None.
            SystemConfiguration = infeed.ElectricalNet.SystemConfiguration switch
            {
                "TN_C" => LineSideSystemConfiguration.TN_C,
                "TN_S" => LineSideSystemConfiguration.TN_S,
                "IT" => LineSideSystemConfiguration.IT,
                "TT" => LineSideSystemConfiguration.TT,
                "CornerGroundedDelta" => LineSideSystemConfiguration.CornerGroundedDelta,
                "UngroundedWye" => LineSideSystemConfiguration.UngroundedWye,
                "GroundedWye" => LineSideSystemConfiguration.SolidlyGroundedWye,
                "UngroundedDelta" => LineSideSystemConfiguration.UngroundedDelta,
                _ => LineSideSystemConfiguration.None
            };

            NameOfSeries = electricalLoad.SinamicsLoad?.NameOfSeries;
        }
    }
}
