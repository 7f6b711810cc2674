/*
 * Picks protective devices for a power-socket feeder. It runs the same input and altitude checks
 * as the other IEC helpers, then derives the single-pole short-circuit current at the infeed.
 * Filter arguments are filled from the infeed and the feeder's power socket configuration. A
 * power-socket device filter that uses the backend services then makes the selection, and its log
 * replaces the local one unless the altitude check ends the call first.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using System.Globalization;

using Cyravex.Shared.Units;

using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.DeviceSelection;

using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers
{
    public class PowerSocketIecDeviceSelectionHelper : IIecDeviceSelectionHelper<IReadOnlyList<IDeviceFilterResult>>
    {
        private readonly ICpdBackendServiceContainer m_BackendServiceContainer;

        public PowerSocketIecDeviceSelectionHelper(ICpdBackendServiceContainer backendServiceContainer)
        {
            m_BackendServiceContainer = backendServiceContainer;
        }
        
        public IReadOnlyList<IDeviceFilterResult> SelectDevices(IFeederIec feeder, IElectricalLoadIec load, IInfeedIec infeed, out DeviceFilterLog filterLog)
        {
            ArgumentValidator.AssertNotNull(feeder, nameof(feeder));
            ArgumentValidator.AssertNotNull(load, nameof(load));
            ArgumentValidator.AssertNotNull(infeed, nameof(infeed));
            
            CultureInfo cultureInfo = m_BackendServiceContainer.CultureProvider.GetCurrentCulture();

            filterLog = new DeviceFilterLog(PmdDataLib.Common.PmdProductGroup.Pmd3RT, cultureInfo);

            int installationAltitude = infeed.MaximumInstallationAltitude.GetInt(Unit.Meter);
            // An altitude equal to the limit passes; above it, the reason is logged and an empty
            // list is returned without calling the filter.
            if (installationAltitude > IecConstants.MaximumInstallationAltitudeStandard)
            {
                filterLog.FailureReasons.AddReason(ReasonNoResult.AltitudeNotSupportedByProductGroup, "", installationAltitude.ToString(cultureInfo),
                                                   IecConstants.MaximumInstallationAltitudeStandard);
                return Array.Empty<IDeviceFilterResult>();
            }

            // Both start at zero and are filled by reference; only the first, the single-pole
            // value, is passed on as Ikmax1Pole.
            double odrv1P = 0;
            double odrv2P = 0;
            // Takes the minimum nominal voltage in volts and the maximum three-pole current in
            // amperes; the two trailing outputs are discarded and the last argument is null.
            IkIec.CalculateIksAtInfeed(infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt), infeed.IkMax.GetInt(Unit.Ampere), ref odrv1P, ref odrv2P, out double _, out double _, null);
            ICpdFeederPowerSocketConfig powerSocketConfig = feeder.PowerSocketConfig;
            // Kind of load is fixed to AC22a and poles to three plus neutral for every socket
            // feeder. An infeed standard of UL selects UL508; any other standard selects IEC.
            PowerSocketFilterInputArgs args = new()
            {
                Voltage = new IecNetVoltage(infeed.ElectricalNet.NominalVoltage.Minimum.AsInt()),
                Ikmax3Pole = infeed.IkMax.GetDouble(Unit.Ampere),
                Ikmax1Pole = odrv1P,
                KindOfLoad = KindOfLoad.AC22a,
                Poles = Poles.ThreePlusNeutral,
                ProtectionDeviceType = powerSocketConfig.ShortCircuitProtectionDeviceType,
                RatedCurrent = powerSocketConfig.RatedCurrentRcbo,
                ConnectionType = feeder.ConnectionType,
                TemperatureInsidePanel = feeder.AirTemperatureInsideCabinet.AsInt(),
                TrippingClass = powerSocketConfig.TrippingClass,
                ResidualCurrentTypeRcbo = powerSocketConfig.ResidualCurrentType,
                Standard = infeed.Standard == ElectricalStandard.UL ? NetStandard.UL508 : NetStandard.IEC
            };

            // DoUnitTest is copied from TestDetector, so the filter is told whether it runs under
            // a unit test.
            IecPowerSocket5SUFilter filter = new()
                                             {
                                                 Services = m_BackendServiceContainer,
                                                 DoUnitTest = TestDetector.IsUnitTest
                                             };

            // The out argument replaces filterLog with the filter's own log, discarding the one
            // created above.
            List<IDeviceFilterResult> results = filter.SelectDevice(args, cultureInfo, out filterLog).ToList();
            return results;
        }
    }
}
