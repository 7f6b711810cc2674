/*
 * Automatically adds, removes and checks the accessory devices of load feeders when the graph
 * changes. OnChange is the entry point. On calculation-driven changes it builds accessories for
 * newly calculated feeders. It then rebuilds accessories for other feeders whose main control
 * device articles changed. On every call it refreshes the conflict status of the affected feeders.
 * All accessory articles of a feeder sit under one accessories device, and that device also
 * carries the Ok or conflict status shown to the user.
 */
using System.Diagnostics;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public abstract class AutoAccessoriesCreatorBase<TStandard> where TStandard : IStandard, new()
    {
        protected readonly IGraphHelper m_GraphHelper;
        protected readonly IStatusCalculationService m_StatusCalculationService;
        protected readonly INameService m_NameService;
        protected readonly ICpdStatistics m_Statistics;

        protected readonly IAccessoryCreator m_LinkModuleCreator;
        protected readonly IAccessoryCreator m_WiringKitCreator;
        protected readonly IAccessoryCreator m_StandaloneSupportCreator;
        protected readonly IAccessoryCreator m_MountingKitCreator;
        private readonly IAccessoryCreator m_TerminalBlockCretor;
        private readonly IAccessoryCreator m_BusBarAdapterCreator;
        private readonly IFuseHolderCreator m_FuseHolderCreator;

        /// <summary>
        /// Builds a new array on every read. It holds the six creators that ReCreateAccessories and
        /// CheckForAccessoriesConflict loop over. The fuse holder creator is not among them.
        /// </summary>
        private IEnumerable<IAccessoryCreator> m_AllAccessoryCreators => new[]
        {
            m_LinkModuleCreator,
            m_WiringKitCreator,
            m_StandaloneSupportCreator,
            m_MountingKitCreator,
            m_TerminalBlockCretor,
            m_BusBarAdapterCreator
        };

        protected AutoAccessoriesCreatorBase(IGraphHelper graphHelper,
            IStatusCalculationService statusCalculationService, INameService nameService, ICpdStatistics statistics,
            IAccessoriesCreators accessoriesCreators)
        {
            // Only the creator bundle is asserted; statistics may be null, which is why it is used
            // with the null-conditional operator.
            ArgumentValidator.AssertNotNull(() => accessoriesCreators);
            m_GraphHelper = graphHelper;
            m_StatusCalculationService = statusCalculationService;
            m_NameService = nameService;
            m_Statistics = statistics;
            m_LinkModuleCreator = accessoriesCreators.LinkModuleCreator;
            m_WiringKitCreator = accessoriesCreators.WiringKitCreator;
            m_StandaloneSupportCreator = accessoriesCreators.StandaloneSupportCreator;
            m_MountingKitCreator = accessoriesCreators.MountingKitCreator;
            m_TerminalBlockCretor = accessoriesCreators.TerminalBlockCreator;
            m_BusBarAdapterCreator = accessoriesCreators.BusBarAdapterCreator;
            m_FuseHolderCreator = accessoriesCreators.FuseHolderCreator;
        }

        /// <summary>
        /// Base rule: every feeder supports accessories; a derived class overrides this to restrict
        /// it.
        /// </summary>
        protected virtual bool DoesFeederSupportAccessories(IReadOnlyGroup loadFeederGroup)
        {
            return true;
        }

        public void OnChange(IGraph graph, GraphChangeSet changes)
        {
            var stopwatch = Stopwatch.StartNew();
            // called on
            // - initialize
            // - empty changeset
            // - open project without modifications
            // - close project without saving
            if (changes != null && changes.ChangeReason != GraphChangeReason.UserAction)
            {
                // Creation runs only for calculation-driven changes; a null changeset or any other
                // reason skips straight to the conflict check.
                if ((changes?.ChangeReason == GraphChangeReason.Change))
                {
                    var createdFeeders = m_GraphHelper.GetLoadFeedersCreatedThroughCalculate<TStandard>(changes);
                    foreach (var loadFeeder in createdFeeders)
                    {
                        CreateAccessories(loadFeeder, graph);
                    }

                    // Runs after creation, so that the feeders just calculated can be excluded
                    // from rebuilding.
                    TryToReCreateAccessoriesIfControlDeviceMainArticleWasChanged3(graph, changes, createdFeeders);
                }
            }

            // always check for possible conflict, really dependant on changes
            var feedersToTestForConflict = GetLoadFeederGroupsToTestForConflict(changes);
            // Runs on every call, whatever the change reason.
            foreach (var loadFeeder in feedersToTestForConflict)
            {
                CheckForAccessoriesConflict(loadFeeder, graph);
            }

            stopwatch.Stop();

            CPDLogger.Debug(
                $"{nameof(AutoAccessoriesCreatorBase<TStandard>)} took {stopwatch.Elapsed}");
        }

        private void CreateAccessories(IReadOnlyExtensibleGroup loadFeederGroup, IGraph graph)
        {
            // A feeder that no longer qualifies loses its whole accessories device, together with
            // any articles under it.
            if (!DoesFeederSupportAccessories(loadFeederGroup))
            {
                RemoveAccessoriesDeviceIfExisting(loadFeederGroup, graph);
                return;
            }

            var feeder = GetFeederCommon(loadFeederGroup);
            AccessoryCreationResult[] createdAccessories;
            // Power socket feeders get only a fuse holder. No accessories device is looked up or
            // created on this path, so no status symbol is set.
            if (feeder.LoadType == CpdElectricalLoadType.PowerSocket)
            {
                var fuseStandaloneCreation = m_FuseHolderCreator.CreateAccessories(feeder, graph);
                createdAccessories = new[] { fuseStandaloneCreation };
            }
            else
            {
                createdAccessories = CreateAccessoriesForDirectOnlineFeeder(loadFeederGroup, feeder, graph);
            }

            // Records the order numbers of every article created by every creator, flattened
            // across all results.
            m_Statistics?.RecordAutoCreatedAccessories(createdAccessories.SelectMany(result => result.CreatedArticles)
                .Select(article => article.Mlfb));
        }

        private AccessoryCreationResult[] CreateAccessoriesForDirectOnlineFeeder(
            IReadOnlyExtensibleGroup loadFeederGroup, IFeederCommon feeder, IGraph graph)
        {
            // Creates the device first, so that the status symbol at the end has somewhere to
            // attach; with no device, nothing is created and an empty result is returned.
            var accessoriesDevice = GetOrCreateAccessoriesDevice(loadFeederGroup, graph);
            if (accessoriesDevice == null)
            {
                return Array.Empty<AccessoryCreationResult>();
            }

            var newLinkModuleCreationResult = new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
            var newStandaloneSupportCreationResult = new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
            var wiringKitCreationResult = new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);          
            // Fuse holder, terminal block and mounting kit are always attempted; the other
            // accessories depend on the mounting kit's outcome.
            var newFuseHolderCreationResult = m_FuseHolderCreator.CreateAccessories(feeder, graph);
            var newTerminalBlockCreationResult = m_TerminalBlockCretor.CreateAccessories(feeder, graph);
            var newMountingKitCreationResult = m_MountingKitCreator.CreateAccessories(feeder, graph);
            // Only the exact AccessoryCreated status counts here, so a mounting kit created with a
            // possible conflict is treated as not created and the wiring kit is deleted.
            if (newMountingKitCreationResult.Status == AccessoryCreationStatus.AccessoryCreated)
            {
                wiringKitCreationResult = m_WiringKitCreator.CreateAccessories(feeder, graph);
                // A link module is kept when a wiring kit was created, or when the wiring kit
                // creator reports compatibility with link modules; otherwise any existing link
                // module is removed.
                if (wiringKitCreationResult.Status == AccessoryCreationStatus.AccessoryCreated 
                    || m_WiringKitCreator.AreAccessoriesCompatibleWith(feeder, AccessoryType.LinkModule))
                {
                    newLinkModuleCreationResult = m_LinkModuleCreator.CreateAccessories(feeder, graph);
                }
                else
                {
                    m_LinkModuleCreator.DeleteAccessories(feeder, graph);
                }
            }
            else
            {
                m_WiringKitCreator.DeleteAccessories(feeder, graph);
            }

            // Standalone support is the fallback when the mounting kit and link module pair is
            // incomplete. Example: the mounting kit is created, no wiring kit is created and the
            // link module is not compatible, so the link module is deleted and standalone support
            // is created.
            if (newLinkModuleCreationResult.Status != AccessoryCreationStatus.AccessoryCreated 
                || newMountingKitCreationResult.Status != AccessoryCreationStatus.AccessoryCreated)
            {
                newStandaloneSupportCreationResult = m_StandaloneSupportCreator.CreateAccessories(feeder, graph);
            }
            else
            {
                m_StandaloneSupportCreator.DeleteAccessories(feeder, graph);
            }

            // Holds six results in a fixed order: mounting kit, link module, wiring kit,
            // standalone support, terminal block, fuse holder. Results that were never attempted
            // stay NothingCreated.
            var createdAccessories = new[] { newMountingKitCreationResult, newLinkModuleCreationResult, wiringKitCreationResult, 
            newStandaloneSupportCreationResult, newTerminalBlockCreationResult, newFuseHolderCreationResult };
            // One possible conflict in any result is enough to show the warning instead of the Ok
            // symbol.
            if (createdAccessories.Any(result =>
                    result.Status == AccessoryCreationStatus.AccessoryCreatedWithPossibleConflict))
            {
                ShowPossibleConflictWarning(accessoriesDevice);
                return createdAccessories;
            }

            ShowOkSymbolForAccessoriesDevice(accessoriesDevice);

            return createdAccessories;
        }

        private void TryToReCreateAccessoriesIfControlDeviceMainArticleWasChanged3(IGraph graph, GraphChangeSet changes, IEnumerable<IReadOnlyExtensibleGroup> calculatedLoadFeeders)
        { 
            var loadFeedersWithDevicesThatHaveChangedArticles = m_GraphHelper.GetLoadFeedersWithDevicesThatHaveCreatedMainControlDeviceArticles<TStandard>(changes);
            // Feeders already handled by calculation in this change are removed, so that they are
            // not built twice.
            var notChangedFeeders = loadFeedersWithDevicesThatHaveChangedArticles.Keys.Select(x => x).Except(calculatedLoadFeeders);
                
            foreach (var notChangedFeeder in notChangedFeeders)
            {
                var changedDevices = loadFeedersWithDevicesThatHaveChangedArticles[notChangedFeeder];
                ReCreateAccessories(notChangedFeeder, changedDevices, graph);
            }
        }

        private void ReCreateAccessories(IReadOnlyGroup loadFeederGroup, 
            IEnumerable<IReadOnlyDevice> devices, IGraph graph)
        {
            var feeder = GetFeederCommon(loadFeederGroup);
            
            // Only creators that already placed articles on this group and are connected to one of
            // the changed devices run again; accessories never added before are not introduced
            // here.
            foreach (var accessoryCreator in m_AllAccessoryCreators.ExceptItem(m_FuseHolderCreator))
            {
                if (devices.Any(device => accessoryCreator.IsDeviceConnectedToAccessory(feeder, device, graph)) 
                    && accessoryCreator.GetArticles(loadFeederGroup).Any())
                {
                    accessoryCreator.CreateAccessories(feeder, graph);
                }    
            }
        }

        private void CheckForAccessoriesConflict(IReadOnlyGroup loadFeederGroup, IGraph graph)
        {
            // A feeder without an accessories device has no status to update.
            var accessoriesDevice = GetAccessoriesDevice(loadFeederGroup);
            if (accessoriesDevice == null)
            {
                return;
            }

            var feeder = GetFeederCommon(loadFeederGroup);
            // Stops at the first creator that reports a conflict.
            if (m_AllAccessoryCreators.Any(creator => creator.HasAccessoriesConflict(feeder, graph)))
            {
                ShowPossibleConflictWarning(accessoriesDevice);
                return;
            }
            
            ShowOkSymbolForAccessoriesDevice(accessoriesDevice);
        }

        protected abstract IFeederCommon GetFeederCommon(IReadOnlyGroup loadFeederGroup);

        private IReadOnlyDevice GetOrCreateAccessoriesDevice(IReadOnlyExtensibleGroup loadFeederGroup, IGraph graph)
        {
            var accessoriesDevice = GetAccessoriesDevice(loadFeederGroup);
            if (accessoriesDevice == null)
            {
                var loadFeeder = graph.GetWriter(loadFeederGroup);
                // The device name is derived by the name service from the feeder and the fixed
                // base name.
                var accessoriesDeviceName = m_NameService.CreateName(loadFeeder, "Cpd_Accessories");
                accessoriesDevice =
                    loadFeeder.CreateDevice(CpdDeviceTypes.Accessories, accessoriesDeviceName);
            }

            return accessoriesDevice;
        }

        private static IReadOnlyDevice GetAccessoriesDevice(IReadOnlyGroup loadFeederGroup)
        {
            // Returns null when the group holds no device of the accessories type; callers branch
            // on that.
            return loadFeederGroup.GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);
        }

        private static void RemoveAccessoriesDeviceIfExisting(IReadOnlyGroup loadFeederGroup, IGraph graph)
        {
            var accessoriesDevice = GetAccessoriesDevice(loadFeederGroup);
            if (accessoriesDevice != null)
            {
                graph.Remove(accessoriesDevice);
            }
        }

        private IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeederGroupsToTestForConflict(GraphChangeSet changes)
        {
            var loadFeederChangesWithArticleChanges = m_GraphHelper.GetLoadFeederChanges<TStandard>(changes);
            var loadFeedersWithArticlesChanged = m_GraphHelper.GetLoadFeedersWithArticlesChanges<TStandard>(changes);

            // Distinct stops a feeder that appears in both lists from being checked twice.
            return loadFeederChangesWithArticleChanges.Concat(loadFeedersWithArticlesChanged).Distinct();
        }

        private void ShowPossibleConflictWarning(IReadOnlyDevice accessoriesDevice)
        {
            // The strings are resource keys, not display text; the result is Info level and lets
            // the user navigate to the accessories device.
            var statusResult = new DeviceStatusResult(
                "AccessoriesConflictInfoTitle", "AccessoriesConflictInfoMessage", "AccessoriesConflictInfoSuggestion", CalculationResultType.Info)
            {
                NavigationCallback = navigationService => navigationService.Navigate(accessoriesDevice)
            };
            // The status is keyed by the device type id parsed as a Guid, which throws if that id
            // is not Guid-formatted.
            m_StatusCalculationService.UpdateResult(accessoriesDevice, new Guid(accessoriesDevice.DeviceType.DeviceTypeId), statusResult);
        }

        private void ShowOkSymbolForAccessoriesDevice(IReadOnlyDevice accessoriesDevice)
        {
            // Uses the same device and key as the warning, so the Ok result goes where a conflict
            // result would go.
            m_StatusCalculationService.UpdateResult(accessoriesDevice, new Guid(accessoriesDevice.DeviceType.DeviceTypeId), DeviceStatusResult.Ok);
        }
    }
}
