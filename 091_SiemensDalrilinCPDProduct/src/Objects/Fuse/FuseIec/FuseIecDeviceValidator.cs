/*
 * Checks that IEC fuses and their fuse holders fit each other and fit the load feeder they sit in,
 * and reports each result to the status calculation service. OnChange runs in two passes. First,
 * for each changed IEC infeed it walks the fused load feeders below it and checks the holder
 * against both the feeder and the fuse. Second, it checks each created or changed fuse device
 * outside those infeeds on its own. Both passes first clear any pending "fuse holder removed in
 * migration" message once a holder is present. Results go under two status GUIDs, one for
 * holder-to-fuse and one for holder-to-feeder, as a warning or as Ok.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using PluginProduct = Cyravex.Plugin.Product;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec
{
    public class FuseIecDeviceValidator
    {
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
        private readonly CommonInterfaces.IGraphHelper m_GraphHelper;
        private readonly IFuseHolderCreator m_FuseHolderCreator;
        private readonly IIecFuseSelector m_IecFuseSelector;
        /// <summary>
        /// Receives every status this class produces, each keyed by the device and a status GUID.
        /// </summary>
        private readonly IStatusCalculationService m_StatusCalculationService;

        public FuseIecDeviceValidator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, CommonInterfaces.IGraphHelper graphHelper, IFuseHolderCreator fuseHolderCreator, IIecFuseSelector iecFuseSelector, IStatusCalculationService statusCalculationService)
        {
            m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
            m_GraphHelper = graphHelper;
            m_FuseHolderCreator = fuseHolderCreator;
            m_IecFuseSelector = iecFuseSelector;
            m_StatusCalculationService = statusCalculationService;
        }

        public void OnChange(IGraph graph, GraphChangeSet changes)
        {
            // Times the whole pass only so the duration can be written to the debug log at the
            // end.
            var watch = Stopwatch.StartNew();
            var changedInfeedGroups = m_GraphHelper.GetInfeedChanges<IEC>(changes);
            foreach (var infeedGroup in changedInfeedGroups)
            {
                CheckFuseDeviceInChangedLoadFeeder(infeedGroup, graph);
            }
            
            // If changes is null the whole expression is null and falls back to an empty list.
            // Union removes devices that are both created and changed. Devices whose group's
            // grandparent is a changed infeed are skipped because the loop above already checked
            // them.
            var changedFuseDevices = changes?.CreatedDevices
                .Union(changes?.DeviceChanges.Select(x => x.Device))
                .Where(x => FuseIecDeviceType.IsFuseIecDeviceType(x))
                .Where(d => !changedInfeedGroups.Contains(d.GetGroup()?.GetParent()?.GetParent())) ?? new List<IReadOnlyDevice>();
            foreach (var fuseDevice in changedFuseDevices)
            {
                CheckChangedFuseDevices(fuseDevice, graph);
            }
            watch.Stop();
            CPDLogger.Debug($"{nameof(FuseIecDeviceValidator)} took {watch.Elapsed}");
        }

        private void CheckChangedFuseDevices(IReadOnlyDevice fuseDevice, IGraph graph)
        {
            // The fuse itself is the article flagged as main module; accessories on the device are
            // not considered here.
            var deviceArticle = fuseDevice.GetArticles()
                .FirstOrDefault(a => Utility.IsTrueString(a.GetProperty(Constants.ArticleMainModuleKey)));
            // The holder is looked up in the accessory container by its AccessoryType property, so
            // a container without a holder article leaves fuseHolderMlfb null.
            var fuseHolderOrFuseAccessoryContainer = fuseDevice.GetArticleContainer(Constants.FuseHolderAccessoryContainerKey);
            var fuseHolderArticle = fuseHolderOrFuseAccessoryContainer?.GetArticles()
                .FirstOrDefault(a => a.GetProperty("AccessoryType") == AccessoryType.FuseHolder.ToString());
            var fuseMlfb = deviceArticle?.Mlfb;
            var fuseHolderMlfb = fuseHolderArticle?.Mlfb;
            
            // Runs before the fit checks so a migration message is dropped as soon as a holder is
            // present, whatever the fit result.
            CheckForMigrationMessages(fuseDevice, fuseHolderMlfb, graph);

            if (fuseMlfb is not null && fuseHolderMlfb is not null)
            {
                var fuseHolder =
                    m_FuseHolderCreator.GetAllFuseHolders().FirstOrDefault(x => x.Mlfb == fuseHolderArticle.Mlfb);
                var fuseDetails = m_IecFuseSelector.GetFuseDetails(deviceArticle.Mlfb);
                // A main article count of 1 is treated as single phase, and any other count as
                // multi-phase.
                var isSinglePhase = deviceArticle.Count == 1;
                // A holder MLFB that is not in the known holder list cannot be judged, so the
                // status is reported as Ok rather than as a warning.
                if (fuseHolder is null)
                {
                    m_StatusCalculationService.UpdateResult(fuseDevice, Constants.FuseHolderNotFittingFuseStatusGuid, DeviceStatusResult.Ok);
                }
                else
                {
                    CheckIfFuseHolderFitsFuse(fuseHolder, fuseDetails, fuseDevice, isSinglePhase);
                }
            }
            else if(fuseMlfb is not null || fuseHolderMlfb is not null)
            {
                m_StatusCalculationService.UpdateResult(fuseDevice, Constants.FuseHolderNotFittingFuseStatusGuid, DeviceStatusResult.Ok);
            }
            else
            {
                var warning = new DeviceStatusResult(
                    "MainSwitchNotValidWarningTitle",
                    "FuseNotConfigured",
                    CalculationResultType.Warning
                )
                {
                    NavigationCallback = (INavigationService navigationService) => navigationService.Navigate(fuseDevice)
                };
                m_StatusCalculationService.UpdateResult(fuseDevice, Constants.FuseHolderNotFittingFuseStatusGuid, warning);
            }
        }
        
        private void CheckFuseDeviceInChangedLoadFeeder(IReadOnlyGroup infeedGroup, IGraph graph)
        {
            // Only the first infeed of the group is used; its net voltage and IkMax feed the
            // checks below.
            var infeed = m_MainCircuitEnvironmentIec.GetInfeeds(infeedGroup).FirstOrDefault();

            var feeders = infeedGroup.GetGroups().Where(IEC.IsLoadFeederIecGroup);

            foreach (var group in feeders)
            {
                var feeder = m_MainCircuitEnvironmentIec.GetFeeders(group).FirstOrDefault();
                // Feeders that are not fused, or that have no short-circuit protection device,
                // have no fuse to check.
                if (feeder is null ||
                    feeder.ProtectionType != PluginProduct.LoadFeeder.ProtectionType.Fused ||
                    feeder.ShortCircuitProtectionDevice is null)
                {
                    continue;
                }
                
                // Only the first holder MLFB of the feeder group is taken, then matched against
                // the known holders.
                var fuseHolderMlfb = m_FuseHolderCreator.GetArticleMlfbs(@group).FirstOrDefault();
                var fuseHolder = m_FuseHolderCreator.GetAllFuseHolders().FirstOrDefault(x => x.Mlfb == fuseHolderMlfb);
                var fuseDevice = m_MainCircuitEnvironmentIec.GetFeederDevices(feeder.ControlDevicesGroup, FeederRole.ShortCircuitProtection).FirstOrDefault();

                CheckForMigrationMessages(fuseDevice, fuseHolderMlfb, graph);

                // Without a known holder both statuses are reported as Ok, so warnings from an
                // earlier holder do not remain.
                if (fuseHolder is null)
                {
                    m_StatusCalculationService.UpdateResult(fuseDevice, Constants.FuseHolderNotFittingLoadFeederStatusGuid, DeviceStatusResult.Ok);
                    m_StatusCalculationService.UpdateResult(fuseDevice, Constants.FuseHolderNotFittingFuseStatusGuid, DeviceStatusResult.Ok);
                    continue;
                }
                CheckIfFuseHolderFitsLoadFeeder(fuseHolder, feeder, infeed, fuseDevice);

                var articleMlfb = feeder.ShortCircuitProtectionDevice.OrderNumber;
                var fuseDetails = m_IecFuseSelector.GetFuseDetails(articleMlfb);
                var isSinglePhase = feeder.FuseDevice?.OrderCount == 1;
                // Unlike the device-only pass, the fuse fit here uses the infeed's minimum nominal
                // voltage instead of the fuse's supply voltage.
                CheckIfFuseHolderFitsFuse(fuseHolder, fuseDetails, fuseDevice, isSinglePhase, infeed.ElectricalNet.NominalVoltage.Minimum);
            }
        }

        /// <summary>
        /// Handles migration statuses stored as a serialized list in a device property. An entry
        /// for "fuse holder removed in migration" is resolved only when a holder MLFB is now
        /// present; other entries are left untouched.
        /// </summary>
        private void CheckForMigrationMessages(IReadOnlyDevice fuseDevice, string? fuseHolderMlfb,  IGraph graph)
        {
            var migrationStatusesString = fuseDevice.GetProperty(Constants.MigrationObjectStatuses);
            // A missing or empty property means no migration statuses, so nothing is read or
            // written.
            if (string.IsNullOrEmpty(migrationStatusesString))
            {
                return;
            }
            var statuses = Serializer.Instance.Deserialize<IEnumerable<PersistedProjectTreeStatus>>(migrationStatusesString);
            foreach (var status in statuses.EmptyIfNull())
            {
                if (status.Guid != Constants.FuseHolderAccessoryRemovedInMigration || fuseHolderMlfb is null)
                {
                    continue;
                }
                var fuseDeviceWriter = graph.GetWriter(fuseDevice);
                m_StatusCalculationService.UpdateResult(fuseDevice, status.Guid, DeviceStatusResult.Ok);
                // remove from property list and save the rest; if all message are removed then remove the property entirely
                var messages = statuses.ExceptItem(status).ToList();
                if (messages.Any())
                {
                    var serializedStatuses = Serializer.Instance.Serialize(messages);
                    fuseDeviceWriter.SetProperty(Constants.MigrationObjectStatuses, serializedStatuses);
                }
                else
                {
                    fuseDeviceWriter.RemoveProperty(Constants.MigrationObjectStatuses);
                }
            }
        }

        private void CheckIfFuseHolderFitsFuse(IFuseHolder fuseHolder, IFuseDetails fuse, IReadOnlyDevice fuseDevice, bool isSinglePhase, ValueWithUnit? voltage = null)
        {
            // Callers that pass no voltage, such as the device-only pass, fall back to the fuse's
            // own supply voltage.
            voltage ??= fuse.SupplyVoltage;
            // The holder decides the fit from the fuse details, phase count and voltage. A failure
            // gives a warning that navigates to the fuse device; otherwise Ok replaces the
            // previous result under the same GUID.
            if (!fuseHolder.FitsFuse(fuse, isSinglePhase, voltage))
            {
                var warning = new DeviceStatusResult(
                    "Attention",
                    "FuseHolderNotFittingFuseWarning",
                    CalculationResultType.Warning
                )
                {
                    NavigationCallback = (INavigationService navigationService) => navigationService.Navigate(fuseDevice)
                };
                m_StatusCalculationService.UpdateResult(fuseDevice, Constants.FuseHolderNotFittingFuseStatusGuid, warning);
                return;
            }

            m_StatusCalculationService.UpdateResult(fuseDevice, Constants.FuseHolderNotFittingFuseStatusGuid, DeviceStatusResult.Ok);
        }

        private void CheckIfFuseHolderFitsLoadFeeder(IFuseHolder fuseHolder, IFeederIec feeder, IInfeedIec infeed, IReadOnlyDevice fuseDevice)
        {
            // A null FuseDevice makes this false, so the holder is then judged as multi-pole.
            var isSinglePole = feeder.FuseDevice?.OrderCount == 1;
            // The holder is checked against the infeed's minimum nominal voltage and its maximum
            // short-circuit current IkMax.
            if (!fuseHolder.FitsLoadFeeder(infeed.ElectricalNet.NominalVoltage.Minimum, infeed.IkMax, isSinglePole))
            {
                var warning = new DeviceStatusResult(
                    "Attention",
                    "FuseHolderNotFittingLoadFeederWarning",
                    CalculationResultType.Warning
                )
                {
                    NavigationCallback = (INavigationService navigationService) => navigationService.Navigate(fuseDevice)
                };
                m_StatusCalculationService.UpdateResult(fuseDevice, Constants.FuseHolderNotFittingLoadFeederStatusGuid, warning);
                return;
            }
            
            m_StatusCalculationService.UpdateResult(fuseDevice, Constants.FuseHolderNotFittingLoadFeederStatusGuid, DeviceStatusResult.Ok);
        }
    }
}
