/*
 * Replaces the devices of an IEC feeder in the graph with those built from either a
 * device-selector result or an ET200SP hybrid starter filter result, then copies that result's
 * short-circuit rating and overload range onto the feeder. Both CreateDevices overloads validate
 * their arguments and clear the existing devices through DeleteDevices in either branch. They
 * rebuild only when a result is present, so a null result leaves the feeder with its devices
 * removed. The injected devices creator builds and removes the devices, while this class decides
 * the order of steps, which slot a hybrid starter goes into, and which connection-type warning
 * properties are set.
 */
using System.Linq;

using Cyravex.Plugin;
using Cyravex.Plugin.Product;
using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.feeder.Common
{
    /// <summary>
    /// The iec direct online device creation helper
    /// </summary>
    public class IecDirectOnlineDeviceCreationHelper
    {
        #region Fields

        /// <summary>
        /// The m_ feeder devices creator iec
        /// </summary>
        protected readonly IFeederDevicesCreatorIec m_FeederDevicesCreatorIec;

        /// <summary>
        /// The m_ services
        /// </summary>
        protected readonly ICpdServiceContainer m_Services;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IecDirectOnlineDeviceCreationHelper"/> class.
        /// </summary>
        /// <param name="services">The cpd service container.</param>
        /// <param name="feederDevicesCreatorIec">The feeder devices creator iec.</param>
        public IecDirectOnlineDeviceCreationHelper(ICpdServiceContainer services, IFeederDevicesCreatorIec feederDevicesCreatorIec)
        {
            m_Services = services;
            m_FeederDevicesCreatorIec = feederDevicesCreatorIec;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Creates the devices.
        /// </summary>
        /// <param name="deviceSelectorResult">The device selector result.</param>
        /// <param name="feeder">The feeder.</param>
        /// <param name="load">The load.</param>
        /// <param name="infeed">The infeed.</param>
        /// <param name="graph">The graph.</param>
        public virtual void CreateDevices(IecDeviceSelectorResult deviceSelectorResult, IFeederIec feeder, IElectricalLoadIec load, IInfeedIec infeed, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => load);
            ArgumentValidator.AssertNotNull(() => infeed);
            ArgumentValidator.AssertNotNull(() => graph);

            // A null selector result is how callers clear a feeder, and both branches run
            // DeleteDevices.
            if (deviceSelectorResult is not null)
            {
                // The old devices are removed before new ones are created, so the feeder never
                // holds both sets at once.
                DeleteDevices(feeder, graph);

                m_FeederDevicesCreatorIec.CreateDevices(feeder, infeed, deviceSelectorResult, graph);
                // Warnings are derived after creation from the switching device of the result that
                // was just applied.
                DetermineWarningsForFilters(deviceSelectorResult, feeder, graph);

                UpdateFeeder(deviceSelectorResult, feeder);
            }
            else
            {
                DeleteDevices(feeder, graph);
            }
        }

        /// <summary>
        /// Creates the devices.
        /// </summary>
        /// <param name="filterResult">The filter result.</param>
        /// <param name="nextAvailableSlot">The next available slot.</param>
        /// <param name="feeder">The feeder.</param>
        /// <param name="load">The load.</param>
        /// <param name="infeed">The infeed.</param>
        /// <param name="graph">The graph.</param>
        public virtual void CreateDevices(BaseET200SPStarterFilterResult filterResult, IReadOnlySlot nextAvailableSlot, IFeederIec feeder, IElectricalLoadIec load, IInfeedIec infeed, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => load);
            ArgumentValidator.AssertNotNull(() => infeed);
            ArgumentValidator.AssertNotNull(() => graph);

            if (filterResult is not null)
            {
                // The slot is resolved before the deletion runs, so the lookup reads the feeder
                // properties and station slots as they stand before any devices are removed.
                var slot = GetSelectedSlot(feeder, nextAvailableSlot);

                DeleteDevices(feeder, graph);

                // The hybrid path places the starter in the resolved slot and does not run the
                // connection-type warning check.
                m_FeederDevicesCreatorIec.CreateDevicesForHybridResult(feeder, infeed, filterResult, slot, graph);

                UpdateFeeder(filterResult, feeder);
            }
            else
            {
                DeleteDevices(feeder, graph);
            }
        }

        /// <summary>
        /// Deletes the devices.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="graph">The graph.</param>
        public void DeleteDevices(IFeederIec feeder, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);

            // A feeder whose switching technology is None keeps its calculation status untouched.
            // Otherwise the control-devices group is marked Failed whenever its devices are
            // cleared.
            if (feeder.SwitchingTechnology != FeederSwitchingTechnology.None)
            {
                m_Services.Backend.StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.Failed);
            }

            m_FeederDevicesCreatorIec.DeleteDevices(feeder, graph);
            RemoveAccessoriesDevice(feeder, graph);
        }

        /// <summary>
        /// Removes the accessories device.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="graph">The graph.</param>
        private static void RemoveAccessoriesDevice(IFeederIec feeder, IGraph graph)
        {
            // Only the first accessories device found in the load feeder group is removed. If the
            // group holds several, the rest stay in the graph.
            var accessoriesDevice = feeder.LoadFeederGroup.GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);
            if (accessoriesDevice is not null)
            {
                graph.Remove(accessoriesDevice);
            }
        }

        /// <summary>
        /// Updates the feeder.
        /// </summary>
        /// <param name="filterResult">The filter result.</param>
        /// <param name="feeder">The feeder.</param>
        private static void UpdateFeeder(BaseET200SPStarterFilterResult filterResult, IFeederIec feeder)
        {
            // Hybrid filter results carry no certificate or footnote data, so the info is cleared.
            // This way nothing from an earlier device-selector result remains on the feeder.
            feeder.AdditionalInfo = null;
            // The breaking capacity is the catalogue's kA number: the rating is stored in amperes,
            // and the initial configuration keeps the number as it is.
            feeder.LoadFeederShortCircuitCurrentRating = (filterResult.BreakingCapacity * 1000).As(Unit.Ampere);

            // The coordination type is fixed to type 1 for hybrid results. For example, a
            // BreakingCapacity of 50 gives a 50000 A feeder rating but 50 in this configuration.
            feeder.InitialFeederConfiguration = new InitialFeederConfiguration()
            {
                CoordinationType = CpdCoordinationType.CoordType1,
                OverloadRangeUpper = filterResult.OverloadCurrentMax,
                OverloadRangeLower = filterResult.OverloadCurrentMin,
                LoadFeederShortCircuitCurrentRating = filterResult.BreakingCapacity,
            };
        }

        /// <summary>
        /// Updates the feeder.
        /// </summary>
        /// <param name="iecResult">The iec result.</param>
        /// <param name="feeder">The feeder.</param>
        private static void UpdateFeeder(IecDeviceSelectorResult iecResult, IFeederIec feeder)
        {
            // Pickup3VA and SequenceNumber are formatted with the invariant culture, so the stored
            // strings do not depend on the user's locale.
            feeder.AdditionalInfo = new AdditionalFeederInfoModel()
            {
                CertificateNumber = iecResult.Feeder.NoCertificate,
                CommentDe = iecResult.Feeder.CommentDe,
                Footnote = iecResult.Feeder.FootNote,
                PickupOf3Va = iecResult.Feeder.Pickup3VA.ToString(System.Globalization.CultureInfo.InvariantCulture),
                SiosLink = iecResult.Feeder.SiosLink,
                SequenceNumber = iecResult.Feeder.SequenceNumber.ToString(System.Globalization.CultureInfo.InvariantCulture),
            };

            // Unlike the hybrid path, the catalogue rating is converted to amperes as it is, with
            // no factor of 1000. The same raw value also goes into the initial configuration.
            feeder.LoadFeederShortCircuitCurrentRating = iecResult.Feeder.ShortCircuitCurrentRating.As(Unit.Ampere);

            // The coordination type comes from the selected catalogue entry. The overload range
            // comes from the result's setting currents, not from the feeder data.
            feeder.InitialFeederConfiguration = new InitialFeederConfiguration()
            {
                CoordinationType = iecResult.Feeder.CoordinationType,
                OverloadRangeUpper = iecResult.OverloadSettingUpperCurrent,
                OverloadRangeLower = iecResult.OverloadSettingLowerCurrent,
                LoadFeederShortCircuitCurrentRating = iecResult.Feeder.ShortCircuitCurrentRating,
            };
        }

        /// <summary>
        /// Determines the warnings for filters.
        /// </summary>
        /// <param name="iecDeviceSelectorResult">The iec device selector result.</param>
        /// <param name="feeder">The feeder.</param>
        /// <param name="graph">The graph.</param>
        private static void DetermineWarningsForFilters(IDeviceSelectorResult iecDeviceSelectorResult, IFeederIec feeder, IGraph graph)
        {
            // With no SwitchingMlfb both connection types are null, so the final branch clears
            // both warning properties.
            var deviceConnectionType = iecDeviceSelectorResult.SwitchingMlfb?.ConnectionTypeControlCircuit;

            var connectionTypeMainCircuit = iecDeviceSelectorResult.SwitchingMlfb?.ConnectionTypeMainCircuit;
            // The control-circuit mismatch is checked first, and at most one of the two properties
            // gets a non-empty value. If both circuits differ from the feeder's connection type,
            // only the control-circuit difference is recorded.
            if (deviceConnectionType != null && deviceConnectionType != feeder.ConnectionType)
            {
                feeder.SetProperty(Constants.DifferentContactorConnectionTypeControlCircuitKey, deviceConnectionType.ToString(), graph);
                feeder.SetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey, string.Empty, graph);
            }
            else if (connectionTypeMainCircuit != null && connectionTypeMainCircuit != feeder.ConnectionType)
            {
                feeder.SetProperty(Constants.DifferentContactorConnectionTypeControlCircuitKey, string.Empty, graph);
                feeder.SetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey, connectionTypeMainCircuit.ToString(), graph);
            }
            else
            {
                // Writing empty strings, rather than skipping the writes, removes any warning left
                // by an earlier selection.
                feeder.SetProperty(Constants.DifferentContactorConnectionTypeControlCircuitKey, string.Empty, graph);
                feeder.SetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey, string.Empty, graph);
            }
        }

        /// <summary>
        /// Gets the selected slot.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="nextAvailableSlot">The next available slot.</param>
        /// <returns>The selected slot.</returns>
        private IReadOnlySlot GetSelectedSlot(IFeederIec feeder, IReadOnlySlot nextAvailableSlot)
        {
            // A stored hybrid starter article id means the feeder already had a starter placed.
            // Reusing its slot keeps the starter in the same position instead of moving it to the
            // next free one.
            var hybirdStarterArticleId = feeder.GetProperty(Constants.HybridStarterArticleId);
            if (hybirdStarterArticleId is not null)
            {
                var stationID = feeder.GetProperty(Constants.ET200SPStationIdKey);
                // The station is looked up by the id stored on the feeder. A missing id yields no
                // station and therefore no slots.
                var station = stationID is null ? null : m_Services.Backend.Graph.GetDevice(stationID);
                // Only the first rack of the station is searched. A missing station or rack gives
                // an empty sequence rather than null.
                var availableSlots = station?.GetArticles().OfType<IReadOnlyRack>().FirstOrDefault()?.GetSlots() ?? [];

                // This matches the slot whose plugged article has the same id as the stored hybrid
                // starter. Empty slots are skipped by the pattern.
                var slot = availableSlots.FirstOrDefault(slot => slot.GetPluggedArticle() is { } article && article.Id == hybirdStarterArticleId);
                if (slot is not null)
                {
                    return slot;
                }
            }

            // This is the fallback when there is no stored article id, no station or rack, or no
            // slot still holds that article.
            return nextAvailableSlot;
        }
    }

    #endregion Methods
}
