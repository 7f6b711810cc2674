/*
 * Selects a short-circuit protection device for a feeder whose load is driven by a Sinamics
 * frequency converter. SelectDevices first finds the converter connected to the load and rejects
 * installations above the Sinamics altitude limit. It then derives the poles from the converter's
 * phase count: 1 gives One, 3 gives Three, and any other count, such as 2, gives
 * THREE_X_ONE_PHASE. It also derives the load air temperature and the single-pole short-circuit
 * current. These values, together with net, feeder and converter data, go into
 * SinamicsProtectionFilterInputArgs, which is handed to a filter chosen by the configured
 * protection device type. It returns null when there is no converter, the altitude is too high or
 * the device type has no filter; otherwise it returns whatever the filter returns.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.PmdDataLib.Common;
using BaseNetVoltage = Siemens.Dalrilin.CPD.DeviceSelection.BaseNetVoltage;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers
{
    /// <summary>
    /// SELECTION of protection device for feeder with Sinamics converter
    /// </summary>
    public class SinamicsIecDeviceSelectionHelper : IIecDeviceSelectionHelper<IFilterResult>
    {
        private readonly ICpdBackendServiceContainer m_BackendServiceContainer;
        private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;

        /// <summary>
        /// Constructor
        /// </summary>
        public SinamicsIecDeviceSelectionHelper(ICpdBackendServiceContainer backendServiceContainer, ISinamicsLoadHelper sinamicsLoadHelper)
        {
            m_BackendServiceContainer = backendServiceContainer;
            m_SinamicsLoadHelper = sinamicsLoadHelper;
        }
        
        /// <inheritdoc/>
        public IFilterResult? SelectDevices(IFeederIec feeder, IElectricalLoadIec load, IInfeedIec infeed, out DeviceFilterLog filterLog)
        {
            ArgumentValidator.AssertNotNull(feeder, nameof(feeder));
            ArgumentValidator.AssertNotNull(load, nameof(load));
            ArgumentValidator.AssertNotNull(infeed, nameof(infeed));

            var ci = m_BackendServiceContainer.CultureProvider.GetCurrentCulture();
            // A fresh log is created so that every early return still hands back a valid log. When
            // a filter runs, its own log replaces this one.
            filterLog = new DeviceFilterLog(PmdProductGroup.None, ci);

            var sinamicsLineSideDevice = m_SinamicsLoadHelper.GetConnectedFrequencyConverter(load.Device);
            if (sinamicsLineSideDevice == null)
            {
                return null;
            }

            //max installation altitude
            var maximumAltitude = infeed.MaximumInstallationAltitude.GetInt(Unit.Meter);
            // The limit comes from the Sinamics device data, while the failure reason cites the
            // IEC standard altitude as its reference value.
            if (maximumAltitude > DeviceDataSinamics.MaximumAltitude)
            {
                filterLog.FailureReasons.AddReason(ReasonNoResult.AltitudeNotSupportedByProductGroup, "", maximumAltitude.ToString(ci), IecConstants.MaximumInstallationAltitudeStandard);
                return null;
            }

            // poles
            var poles = sinamicsLineSideDevice.Phases == 1
                ? Poles.One
                : sinamicsLineSideDevice.Phases == 3
                    ? Poles.Three
                    : Poles.THREE_X_ONE_PHASE;
            // Loads inside the cabinet use the feeder's inside-cabinet temperature, and every
            // other location uses the load's own outside-cabinet temperature.
            var airTemperatureLoad = load.LoadLocation == LoadLocation.InsideCabinet
                ? feeder.AirTemperatureInsideCabinet.AsInt()
                : load.AirTemperatureOutsideCabinet.AsInt();

            double ik1FeedermaxUE = 0d;
            double ik1FeederminUE = 0d;
            // Computes the infeed short-circuit currents from the minimum nominal voltage and
            // IkMax. Both ref variables are filled in, but only the maximum single-pole value is
            // used below, as Ikmax1Pole.
            IkIec.CalculateIksAtInfeed(infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt), infeed.IkMax.GetInt(Unit.Ampere), ref ik1FeedermaxUE, ref ik1FeederminUE, out _, out _);
            // UL infeeds map to the UL508 standard and all others map to IEC. The switching device
            // type is fixed to None, so only the protection device is selected here.
            var args = new SinamicsProtectionFilterInputArgs
            {
                Voltage = new IecNetVoltage(infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt)),
                Ikmax3Pole = infeed.IkMax.GetDouble(Unit.Ampere),
                Ikmax1Pole = ik1FeedermaxUE,
                KindOfLoad = feeder.AssociatedLoad.UserDefinedLoad.KindOfLoad,
                ProtectionDeviceType = feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType,
                RatedCurrent = load.Current.GetDouble(Unit.Ampere),
                ConnectionType = feeder.ConnectionType,
                TemperatureInsidePanel = feeder.AirTemperatureInsideCabinet.AsInt(),
                Frequency = infeed.ElectricalNet.Frequency.GetInt(Unit.Hertz),
                ElectricalPower = load.Power.GetDouble(Unit.Watt),
                InstallationAltitude = infeed.MaximumInstallationAltitude.GetInt(Unit.Meter),
                Standard = infeed.Standard == Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard.UL ? NetStandard.UL508 : NetStandard.IEC,
                SwitchingDeviceType = SwitchingDeviceType.None,
                Poles = poles,
                SinamicsMlfb = load.SinamicsLoad.SinamicsType,
                SinamicsFrequency = sinamicsLineSideDevice.LineFrequency,
                SinamicsVoltage = (int)sinamicsLineSideDevice.LineVoltage,
                SinamicsAltitude = sinamicsLineSideDevice.MaxInstallationAltitude,
                SinamicsTemperature = sinamicsLineSideDevice.MaxAmbientTemperature,
                AirTemperatureLoad = airTemperatureLoad
            };
            IDeviceFilter? filter = null;
            // Only the 3RV, 3VA and 3NA types have a filter. Any other type leaves filter null,
            // and the method returns null with the fresh log, which holds no failure reason.
            switch (feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType)
            {
                case ShortCircuitProtectionDeviceType.CircuitBreaker_3RV:
                    filter = new IecSinamicsProtection3RVFilter(m_BackendServiceContainer);
                    break;
                case ShortCircuitProtectionDeviceType.MotorStarterProtector_3VA:
                    filter = new IecSinamicsProtection3VAFilter(m_BackendServiceContainer);
                    break;
                case ShortCircuitProtectionDeviceType.Fuse_3NA:
                    filter = new IecSinamicsProtection3NAFilter(m_BackendServiceContainer);
                    break;
            }

            IFilterResult? selection = null;
            if (filter != null)
            {
                selection = filter.SelectDeviceForContext(args, null, ci, out filterLog, out _);
            }
            return selection;
        }
    }
}
