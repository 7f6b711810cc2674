/*
 * Selects short-circuit protection devices for a feeder whose load and protection limits are
 * defined by the user. SelectDevices checks the altitude and the configured maximum rated current,
 * then computes the single-pole short-circuit current at the infeed. It builds
 * FeederDeviceFilterInputArgs from the infeed, load and user configuration and delegates the
 * choice to UserLoadFilterHelper. Unlike the Sinamics helper, its early rejections return an empty
 * list rather than null.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.PmdDataLib.Common;
using BaseNetVoltage = Siemens.Dalrilin.CPD.DeviceSelection.BaseNetVoltage;


namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers
{
    /// <summary>
    /// SELECTION of protection device for user defined feeder
    /// </summary>
    public class UserDefinedIecDeviceSelectionHelper : IIecDeviceSelectionHelper<IReadOnlyList<IDeviceFilterResult>>
    {
        private readonly ICpdBackendServiceContainer m_BackendServiceContainer;

        /// <summary>
        /// Constructor
        /// </summary>
        public UserDefinedIecDeviceSelectionHelper(ICpdBackendServiceContainer backendServiceContainer)
        {
            m_BackendServiceContainer = backendServiceContainer;
        }

        /// <inheritdoc/>
        public IReadOnlyList<IDeviceFilterResult> SelectDevices(IFeederIec feeder, IElectricalLoadIec load, IInfeedIec infeed, out DeviceFilterLog filterLog)
        { 
            ArgumentValidator.AssertNotNull(feeder, nameof(feeder));
            ArgumentValidator.AssertNotNull(load, nameof(load));
            ArgumentValidator.AssertNotNull(infeed, nameof(infeed));

            var ci = m_BackendServiceContainer.CultureProvider.GetCurrentCulture();
            filterLog = new DeviceFilterLog(PmdProductGroup.None, ci);

            // max installation altitude
            var maximumAltitude = infeed.MaximumInstallationAltitude.GetInt(Unit.Meter);
            // Altitude is compared here with the IEC standard limit itself. Exceeding it records
            // the reason in the log and returns an empty list.
            if (maximumAltitude > IecConstants.MaximumInstallationAltitudeStandard)
            {
                filterLog.FailureReasons.AddReason(ReasonNoResult.AltitudeNotSupportedByProductGroup, "", maximumAltitude.ToString(ci), IecConstants.MaximumInstallationAltitudeStandard);
                return Array.Empty<IDeviceFilterResult>();
            }

            // A zero maximum rated current returns an empty list at once, and unlike the altitude
            // case no failure reason is logged.
            if (feeder.UserDefinedConfig.MaxRatedCurrentOfShortCircuitProtectionDevice.IsZero())
            {
                return Array.Empty<IDeviceFilterResult>();
            }

            double ik1FeedermaxUE = 0d;
            double ik1FeederminUE = 0d;
            // Only the maximum single-pole current filled in here is passed on; the minimum and
            // the two discarded outputs go unused.
            IkIec.CalculateIksAtInfeed(infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt), infeed.IkMax.GetInt(Unit.Ampere), ref ik1FeedermaxUE, ref ik1FeederminUE, out _, out _);
            // RatedCurrent is the user-set maximum rated current of the protection device rather
            // than the load current, and the poles come from the associated load.
            var args = new FeederDeviceFilterInputArgs
            {
                Voltage = new IecNetVoltage(infeed.ElectricalNet.NominalVoltage.Minimum.AsInt()),
                Ikmax3Pole = infeed.IkMax.GetDouble(Unit.Ampere),
                Ikmax1Pole = ik1FeedermaxUE,
                Poles = feeder.AssociatedLoad.Pole,
                KindOfLoad = feeder.AssociatedLoad.UserDefinedLoad.KindOfLoad,
                ProtectionDeviceType = feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType,
                RatedCurrent = feeder.UserDefinedConfig.MaxRatedCurrentOfShortCircuitProtectionDevice,
                ConnectionType = feeder.ConnectionType,
                TemperatureInsidePanel = feeder.AirTemperatureInsideCabinet.AsInt(),
                TrippingClass = feeder.UserDefinedConfig.TrippingClass
            };

            // The helper's out log replaces the one created above, and TestDetector.IsUnitTest is
            // passed through to it.
            return UserLoadFilterHelper.SelectProtectionDevice(args, m_BackendServiceContainer, out filterLog, TestDetector.IsUnitTest);
        }
    }
}
