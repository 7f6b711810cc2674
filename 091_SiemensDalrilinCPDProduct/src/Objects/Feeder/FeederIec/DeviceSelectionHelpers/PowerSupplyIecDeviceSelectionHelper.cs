/*
 * Finds short-circuit protection for a power-supply feeder. After the shared input and altitude
 * checks, it takes the rated current from the selected power-supply device and derives the
 * single-pole short-circuit current at the infeed. Filter arguments come from the feeder's
 * user-defined configuration and the load. The configured protection device type then picks one of
 * two filters, which receives the backend services and the unit-test flag before selecting. A type
 * with no matching filter yields an empty list.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using System.Globalization;

using Cyravex.Shared.Units;

using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers
{
    public class PowerSupplyIecDeviceSelectionHelper : IIecDeviceSelectionHelper<IReadOnlyList<IDeviceFilterResult>>
    {
        private readonly ICpdBackendServiceContainer m_BackendServiceContainer;

        public PowerSupplyIecDeviceSelectionHelper(ICpdBackendServiceContainer backendServiceContainer)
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
            if (installationAltitude > IecConstants.MaximumInstallationAltitudeStandard)
            {
                filterLog.FailureReasons.AddReason(ReasonNoResult.AltitudeNotSupportedByProductGroup, "", installationAltitude.ToString(cultureInfo),
                                                   IecConstants.MaximumInstallationAltitudeStandard);
                return Array.Empty<IDeviceFilterResult>();
            }

            // Stays 0 when no power-supply device is selected or the device reports no main
            // circuit current; otherwise the nullable current is cast to double.
            double ratedCurrent = 0d;

            if (feeder.AssociatedLoad.PowerSupply.SelectedSitopDevice?.MainCircuitCurrent != null)
            {
                ratedCurrent = (double) feeder.AssociatedLoad.PowerSupply.SelectedSitopDevice.MainCircuitCurrent;
            }

            // Both start at zero and are filled by reference; only the first value reaches the
            // arguments, as the single-pole current.
            double odrv1P = 0;
            double odrv2P = 0;
            IkIec.CalculateIksAtInfeed(infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt), infeed.IkMax.GetInt(Unit.Ampere), ref odrv1P, ref odrv2P, out double _, out double _, null);

            // The article number is null when no device is selected. Poles come from the load
            // argument, and kind of load comes from the feeder's user-defined load.
            var args = new SitopProtectionFilterInputArgs
                       {
                           Voltage = new IecNetVoltage(infeed.ElectricalNet.NominalVoltage.Minimum.AsInt()),
                           Ikmax3Pole = infeed.IkMax.GetDouble(Unit.Ampere),
                           Ikmax1Pole = odrv1P,
                           Poles = load.Pole,
                           KindOfLoad = feeder.AssociatedLoad.UserDefinedLoad.KindOfLoad,
                           ProtectionDeviceType = feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType,
                           RatedCurrent = ratedCurrent,
                           ConnectionType = feeder.ConnectionType,
                           TemperatureInsidePanel = feeder.AirTemperatureInsideCabinet.AsInt(),
                           SitopMlfb = load.PowerSupply.SelectedSitopDevice?.ArticleNumber
                       };

            BaseDeviceFilter deviceFilter = null;
            // The circuit-breaker type and None share the first filter, and the gG fuse type gets
            // the second; any other type leaves the filter null.
            switch (feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType)
            {
               
                // Currently Supported Device Type
                case ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23:
                case ShortCircuitProtectionDeviceType.None:
                    deviceFilter = new IecSitopProtection3RVFilter();
                    break;

                case ShortCircuitProtectionDeviceType.Fuse_gG:
                    deviceFilter = new IecSitopProtection5SYFilter();
                    break;
                
            }


            var deviceResult = new List<IDeviceFilterResult>();

            // With no filter, filterLog stays the local log with no reason added, so the caller
            // gets an empty list with nothing in the log to explain it.
            if (deviceFilter != null)
            {
                deviceFilter.Services = m_BackendServiceContainer;
                deviceFilter.DoUnitTest = TestDetector.IsUnitTest;
                // Replaces filterLog with the filter's log and copies the results into a new list.
                deviceResult = deviceFilter.SelectDevice(args, cultureInfo, out filterLog).ToList();
            }

            return deviceResult;
        }
    }
}
