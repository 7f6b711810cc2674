/*
 * Chooses devices for a direct-on-line feeder with classic controls. It checks the inputs, then
 * stops early when the installation is above the standard altitude limit or the load has no
 * operating mode. Otherwise it builds selection arguments from the feeder, load and infeed and
 * hands them to the injected IEC device selector. The current culture from the backend service
 * container is used for the altitude failure text and is also passed to the selector. On the early
 * exits the caller gets the filter log created here; on the full path it gets the log the selector
 * returns.
 */
using System.Globalization;

using Cyravex.Shared.Units;

using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.DeviceSelection.Interfaces;

using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers
{
    public class IecDirectOnlineClassicControlsDeviceSelectionHelper : IIecDeviceSelectionHelper<IReadOnlyList<IecDeviceSelectorResult>>
    {
        /// <summary>
        /// Read on each call only to get the current culture.
        /// </summary>
        private readonly ICpdBackendServiceContainer m_BackendServiceContainer;
        private readonly IIecDeviceSelector m_IecDeviceSelector;

        public IecDirectOnlineClassicControlsDeviceSelectionHelper(ICpdBackendServiceContainer backendServiceContainer,
                                                                   IIecDeviceSelector iecDeviceSelector)
        {
            m_BackendServiceContainer = backendServiceContainer;
            m_IecDeviceSelector = iecDeviceSelector;
        }
        
        public IReadOnlyList<IecDeviceSelectorResult> SelectDevices(IFeederIec feeder, IElectricalLoadIec load, IInfeedIec infeed, out DeviceFilterLog filterLog)
        {
            ArgumentValidator.AssertNotNull(feeder, nameof(feeder));
            ArgumentValidator.AssertNotNull(load, nameof(load));
            ArgumentValidator.AssertNotNull(infeed, nameof(infeed));
            
            CultureInfo cultureInfo = m_BackendServiceContainer.CultureProvider.GetCurrentCulture();

            // Created before any check so that the out parameter is assigned on every early
            // return; the selector call later overwrites it, so a reason added here reaches the
            // caller only when selection stops early.
            filterLog = new DeviceFilterLog(PmdDataLib.Common.PmdProductGroup.Pmd3RT, cultureInfo);

            int installationAltitude = infeed.MaximumInstallationAltitude.GetInt(Unit.Meter);
            // The comparison is strictly greater than, so an altitude equal to the standard limit
            // still goes on to selection.
            if (installationAltitude > IecConstants.MaximumInstallationAltitudeStandard)
            {
                // The altitude is logged as culture-formatted text next to the limit, and this
                // reason is all that explains the empty result.
                filterLog.FailureReasons.AddReason(ReasonNoResult.AltitudeNotSupportedByProductGroup, "", installationAltitude.ToString(cultureInfo),
                                                   IecConstants.MaximumInstallationAltitudeStandard);
                return Array.Empty<IecDeviceSelectorResult>();
            }

            // For Mechanical Motor OperatingMode is n/a and do not have any thing to dimension.
            if (load.OperatingMode == MotorOperatingMode.None)
            {
                // Unlike the altitude case, no reason is logged, so the caller gets an empty list
                // and a log to which nothing was added.
                return Array.Empty<IecDeviceSelectorResult>();
            }

            IecDeviceSelectorInputArgs args = GetArgs(feeder, load, infeed);
            // The second argument is null and the valid-parameter output is discarded; ToList
            // turns the returned sequence into a list before it is returned.
            IReadOnlyList<IecDeviceSelectorResult> result = m_IecDeviceSelector.SelectBestFeeder(args, null,out filterLog, out IecParametersToGetValidFeeder _, cultureInfo).ToList();
            
            return result;
        }

        private static IecDeviceSelectorInputArgs GetArgs(IFeederIec feeder, IElectricalLoadIec load, IInfeedIec infeed)
        {
            // Any coordination type other than CoordType2 is sent as CoordType1, and any control
            // supply voltage type other than AC is sent as DC. Both voltages use the minimum of
            // their ranges. A load without a current gives 0 A. The motor efficiency class is read
            // through feeder.AssociatedLoad, not the load argument.
            var args = new IecDeviceSelectorInputArgs
                       {
                           StartType = feeder.StartType,
                           MainCircuitVoltage = infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt),
                           Frequency = infeed.ElectricalNet.Frequency.GetInt(Unit.Hertz),
                           Power = load.Power.AsDouble(),
                           CoordinationType = feeder.CoordinationType == CpdCoordinationType.CoordType2 ? CpdCoordinationType.CoordType2 : CpdCoordinationType.CoordType1,
                           ShortCircuitCurrentRating = infeed.IkMax.GetInt(Unit.Ampere),
                           OverloadProtection = feeder.OverloadProtection,
                           ControlCircuitVoltage = feeder.ControlSupplyVoltage.Minimum.GetInt(Unit.Volt),
                           ControlCircuitVoltageType = feeder.ControlSupplyVoltage.VoltageType == VoltageType.Ac ? ControlSupplyVoltageType.AC : ControlSupplyVoltageType.DC,
                           ConnectionType = feeder.ConnectionType,
                           TemperatureInsidePanel = feeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade),
                           Current = load.Current?.GetDouble(Unit.Ampere) ?? default,
                           MotorEfficiencyClass = feeder.AssociatedLoad.MotorEfficiencyClass,
                           OverloadClass = feeder.OverloadClass,
                           ProtectionType = feeder.ProtectionType
                       };

            return args;
        }
    }
}
