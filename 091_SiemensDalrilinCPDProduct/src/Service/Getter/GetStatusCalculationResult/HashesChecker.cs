/*
 * Rechecks every affected load feeder after graph changes and updates three status results on its
 * control devices. For each feeder it recomputes hashes of the feeder, its load and its infeed and
 * compares each with the hash saved on the control devices group. A mismatch marks the devices as
 * not fitting that configuration; a match resets that status to Ok. The load check also fails for
 * directly switched motors whose simulation status is invalid. The time taken by each pass is
 * logged at debug level.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using System.Diagnostics;
using System.Linq;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder;
using CommonConstants = Siemens.Dalrilin.CPD.Common.Constants;

namespace Siemens.Dalrilin.CPD.Product.Service.Getter.GetStatusCalculationResult
{
    public class HashesChecker : IChangeTrackingListener
    {
        /// <summary>
        /// Source of the feeders, infeeds and loads for a given load feeder group.
        /// </summary>
        private readonly ICpdCommonMainCircuitEnvironment m_MainCircuitEnvironment;
        private readonly ICpdDataProvider m_CpdDataProvider;
        private readonly IStatusCalculationService m_StatusCalculationService;
        private readonly IGraphHelper m_GraphHelper;

        public HashesChecker(
            ICpdMainCircuitEnvironments mainCircuitEnvironment,
            IStatusCalculationService statusCalculationService,
            ICpdDataProvider cpdDataProvider,
            IGraphHelper graphHelper)
        {
            m_MainCircuitEnvironment = mainCircuitEnvironment;
            m_StatusCalculationService = statusCalculationService;
            m_CpdDataProvider = cpdDataProvider;
            m_GraphHelper = graphHelper;
        }

        /// <summary>
        /// Runs once per change set. Only the groups that the graph helper reports as affected are
        /// revisited, so other feeders keep their previous status.
        /// </summary>
        public void OnChange(GraphChangeSet changes)
        {
            var stopwatch = Stopwatch.StartNew();

            var loadFeederGroups = m_GraphHelper.GetAffectedLoadFeederGroups<AllStandards>(changes);
            foreach (var loadFeederGroup in loadFeederGroups)
            {
                ValidateFeeder(loadFeederGroup);
            }
            
            stopwatch.Stop();
            CPDLogger.Debug($"{nameof(HashesChecker)} took {stopwatch.Elapsed}");
        }

        /// <summary>
        /// Only the first feeder, infeed and load of the group are used. Without a feeder or
        /// control devices group nothing is updated, since the saved hashes live on that group.
        /// </summary>
        private void ValidateFeeder(IReadOnlyGroup loadFeederGroup)
        {
            var feeder = m_MainCircuitEnvironment.GetFeeders(loadFeederGroup).FirstOrDefault();
            var infeed = m_MainCircuitEnvironment.GetInfeeds(loadFeederGroup).FirstOrDefault();
            var load = m_MainCircuitEnvironment.GetElectricalLoads(loadFeederGroup).FirstOrDefault();
            var controlDevicesGroup = feeder?.ControlDevicesGroup;
            if (feeder is null || controlDevicesGroup is null)
            {
                return;
            }

            // The three checks are independent, each under its own status id, so one mismatch
            // neither hides nor resets the other results.
            var feederFitting = IsFeederHashFitting(feeder);
            if (feederFitting)
            {
                FeederStatusHelpers.UpdateControlDevicesResult(
                    m_StatusCalculationService,
                    feeder,
                    CommonConstants.DevicesNotFittingFeederConfigurationStatusGuid,
                    () => DeviceStatusResult.Ok);
            }
            else
            {
                FeederStatusHelpers.UpdateControlDevicesResult(
                    m_StatusCalculationService,
                    feeder,
                    CommonConstants.DevicesNotFittingFeederConfigurationStatusGuid,
                    DeviceStatusResult.GetFeederNotFittingStatusResult);
            }

            var loadCompatible = IsLoadValid(feeder, load);
            if (loadCompatible)
            {
                FeederStatusHelpers.UpdateControlDevicesResult(
                    m_StatusCalculationService,
                    feeder,
                    CommonConstants.DevicesNotFittingLoadConfigurationStatusGuid,
                    () => DeviceStatusResult.Ok);
            }
            else
            {
                FeederStatusHelpers.UpdateControlDevicesResult(
                    m_StatusCalculationService,
                    feeder,
                    CommonConstants.DevicesNotFittingLoadConfigurationStatusGuid,
                    DeviceStatusResult.GetLoadNotFittingStatusResult);
            }

            var infeedCompatible = IsInfeedHashFitting(feeder, infeed);
            if (infeedCompatible)
            {
                FeederStatusHelpers.UpdateControlDevicesResult(
                    m_StatusCalculationService,
                    feeder,
                    CommonConstants.DevicesNotFittingInfeedConfigurationStatusGuid,
                    () => DeviceStatusResult.Ok);
            }
            else
            {
                FeederStatusHelpers.UpdateControlDevicesResult(
                    m_StatusCalculationService,
                    feeder,
                    CommonConstants.DevicesNotFittingInfeedConfigurationStatusGuid,
                    DeviceStatusResult.GetInfeedNotFittingStatusResult);
            }
        }

        /// <summary>
        /// The hash check runs first, and because of short-circuiting the data provider is asked
        /// about the simulation status only for directly switched motors whose load hash fits.
        /// </summary>
        private bool IsLoadValid(ICpdFeeder feeder, ICpdElectricalLoad load)
        {
            if (!IsLoadHashFitting(feeder, load))
            {
                return false;
            }

            if (load.LoadType == CpdElectricalLoadType.MotorDirectlySwitched
                && m_CpdDataProvider.GetStsSimulationInvalidStatus(feeder.LoadFeederGroup))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares with the hash stored under the feeder config key; how the two values are judged
        /// equal is left to AreCurrentAndSavedHashEqual.
        /// </summary>
        private static bool IsFeederHashFitting(ICpdFeeder feeder)
        {
            var actualHash = HashCalculatorForDeviceSelection.Calculate(feeder);
            var savedHash = feeder.ControlDevicesGroup.GetProperty(CommonConstants.FeederConfigHashKey);
            var hashFitting = FeederStatusHelpers.AreCurrentAndSavedHashEqual(actualHash, savedHash);
            return hashFitting;
        }

        private static bool IsLoadHashFitting(ICpdFeeder feeder, ICpdElectricalLoad load)
        {
            // Whether the feeder uses hybrid switching is passed into the load hash calculation,
            // so the hash is computed from the load together with that flag.
            var actualHash = HashCalculatorForDeviceSelection.Calculate(load, feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid);
            var savedHash = feeder.ControlDevicesGroup.GetProperty(CommonConstants.LoadConfigHashKey);
            var hashFitting = FeederStatusHelpers.AreCurrentAndSavedHashEqual(actualHash, savedHash);
            return hashFitting;
        }

        private static bool IsInfeedHashFitting(ICpdFeeder feeder, ICpdInfeed infeed)
        {
            var actualHash = HashCalculatorForDeviceSelection.Calculate(infeed);
            var savedHash = feeder.ControlDevicesGroup.GetProperty(CommonConstants.InfeedConfigHashKey);
            var hashFitting = FeederStatusHelpers.AreCurrentAndSavedHashEqual(actualHash, savedHash);
            return hashFitting;
        }
    }
}
