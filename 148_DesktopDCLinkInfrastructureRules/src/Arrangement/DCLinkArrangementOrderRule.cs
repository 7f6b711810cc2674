/*
 * Keeps the arrangement of DC link groups consistent after graph edits. When decides from the
 * change set whether any relevant edit happened, such as removed line modules, axes or clearances,
 * changed double motor module connections, braking modules or capacitor modules. Then walks every
 * DC link group and asks the arrangement adapter to repair that group. A combi line module or a
 * changed parallel line module count discards the whole arrangement instead. Otherwise each group
 * gets targeted fixes, a general repair and splitter cleanup. A DC link without axis connections
 * has its stored clearances and arrangement articles emptied.
 */
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types.CsmDevice;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Desktop.DCLink.Infrastructure.Rules.Arrangement
{
    public class DCLinkArrangementOrderRule : IGraphManipulationRule
    {
        /// <summary>
        /// Article number used to recognise capacitor module articles when articles are added or
        /// removed.
        /// </summary>
        private static readonly string _capacitorModuleMlfb = "6SL3100-1CE14-0AA0";
        private readonly IDcLinkArrangementAdapter _dcLinkArrangementAdapter;
        public string Name => nameof(DCLinkArrangementOrderRule);

        public DCLinkArrangementOrderRule(IDcLinkArrangementAdapter dcLinkArrangementAdapter)
        {
            _dcLinkArrangementAdapter = dcLinkArrangementAdapter;
        }

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                return false;
            }

            // Any single matching edit is enough to run Then, and Then re-checks the finer
            // conditions for each DC link on its own.
            return changeSet.IsDeviceRemoved(LineModuleDeviceType.SizerDeviceTypeId)
                   || changeSet.IsDeviceRemoved(CsmDeviceType.SizerDeviceTypeId)
                   || changeSet.IsExtensibleGroupRemoved<AxisGroupType>()
                   || changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.DcLinkAxisConnection)
                   || changeSet.AreDevicePropertiesChanged(LineModuleDeviceType.SizerDeviceTypeId, ["OrdNmb_Basetype"])
                   || changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.DoubleMotorModuleConnection)
                   || changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.DoubleMotorModuleConnection)
                   || IsClearanceRemoved(changeSet)
                   || BrakingModuleIdChanged(changeSet)
                   || IsParallelLineModuleCountChanged(changeSet)
                   || CapacitorModuleCreatedOrRemoved(changeSet);
        }

        private static bool CapacitorModuleCreatedOrRemoved(GraphChangeSet changeSet)
        {

            // Container creation during project loading is ignored, so opening a project does not
            // trigger arrangement repairs.
            if (changeSet.IsProjectLoading())
            {
                return false;
            }
            // Adding capacitor module is valid even if only new article is added to the container
            bool isCapacitorModuleAdded = changeSet.CreatedArticles.Any(article => article.Mlfb == _capacitorModuleMlfb);
            // Removed articles are wrapped, so the article number is read through the Article
            // property here, while created articles expose it directly.
            bool isCapacitorModuleRemoved = changeSet.RemovedArticles.Any(article => article.Article.Mlfb == _capacitorModuleMlfb);

            return (changeSet.AreArticleContainersCreated("CapacitorModule") ||
                    changeSet.AreArticleContainersRemoved("CapacitorModule")) ||
                   isCapacitorModuleAdded ||
                   isCapacitorModuleRemoved;
        }

        /// <summary>
        /// Uses the same project-loading guard as the capacitor check, so a loaded project's
        /// parallel line module containers do not count as a change.
        /// </summary>
        private static bool IsParallelLineModuleCountChanged(GraphChangeSet changeSet)
        {
            if (changeSet.IsProjectLoading())
            {
                return false;
            }

            return changeSet.AreArticleContainersCreated("AdditionalPrimaryContainer") || changeSet.AreArticleContainersRemoved("AdditionalPrimaryContainer");
        }

        private static bool IsClearanceRemoved(GraphChangeSet changeSet)
        {
            // Both conditions must hold in the same change set, so a clearance edit that keeps the
            // arrangement container does not fire the rule.
            return changeSet.AreGroupPropertiesChanged(["DcLinkClearances"])
                   && changeSet.AreArticleContainersRemoved("DcLinkArrangement");
        }

        private static bool IsParallelLineModuleCountChangedUnderDcLink(GraphChangeSet changeSet, IReadOnlyGraph graph, string dcLinkId)
        {
            // Collects the ids of line module devices that gained or lost an additional primary
            // container, which is how a parallel line module is added or removed.
            HashSet<string> mactchedDeviceIdSet = [.. GraphChangeSetHelper.WereArticleContainersCreatedOrRemovedInDevice(Guids4Plugin.LineModuleDeviceTypeId.ToString(), "AdditionalPrimaryContainer", changeSet)];

            IReadOnlyGroup? dcLink = graph.GetGroup(dcLinkId);
            if (dcLink == null)
            {
                return false;
            }

            // Narrows that change to this DC link by checking whether any of its devices is in the
            // collected set, so other DC links are left alone.
            return dcLink.GetDevices().Any(s => mactchedDeviceIdSet.Contains(s.Id));
        }

        public void Then(IGraph graph, GraphChangeSet changeSet)
        {
            // The groups are copied to an array first because the loop body changes the graph
            // while iterating.
            foreach (IExtensibleGroup dcLink in graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()).ToArray())
            {
                bool parallelLineModuleCountChanged = IsParallelLineModuleCountChangedUnderDcLink(changeSet, graph, dcLink.Id);
                bool combiAdded = IsCombiCreated(dcLink, changeSet);
                if (combiAdded || parallelLineModuleCountChanged)
                {
                    // A combi line module or a new parallel line module count makes the existing
                    // layout unusable, so all arrangement articles and the stored order are
                    // dropped rather than repaired.
                    DcLinkArrangementAdapter.RemoveAllArrangementArticles(dcLink);
                    _dcLinkArrangementAdapter.RemoveArrangementOrder(dcLink);
                    if (combiAdded)
                    {
                        dcLink.DeleteBool("Is24VResetNecessary");
                    }
                    // This return leaves Then entirely, so DC links after this one in the loop are
                    // not processed in this call.
                    return;
                }

                // The braking and capacitor checks look at the whole change set rather than this
                // DC link, so every DC link gets these fixes when any such change occurred.
                if (BrakingModuleIdChanged(changeSet))
                {
                    _dcLinkArrangementAdapter.FixBrakingModuleWhenSelectionChanged(dcLink);
                }

                if (CapacitorModuleCreatedOrRemoved(changeSet))
                {
                    _dcLinkArrangementAdapter.FixCapacitorModuleWhenSelectionChanged(dcLink);
                }

                // A value is returned only when the changed double motor module belongs to an axis
                // connected to this DC link.
                IReadOnlyDevice? changedMotorModule = GetChangedMotorModuleForDcLink(graph, changeSet, dcLink);

                if (changedMotorModule != null)
                {
                    _dcLinkArrangementAdapter.FixMotorModulesWhenDMMConnectionChanged(dcLink, graph, changedMotorModule);
                }

                // These two repairs run for every DC link on every firing, whatever change
                // triggered the rule.
                _dcLinkArrangementAdapter.FixLineModulesWhenBaseTypeDeleted(dcLink);
                _dcLinkArrangementAdapter.FixArrangementIfItHasIssues(dcLink);

                if (CanRemoveSplitter(dcLink))
                {
                    RemoveSplitter(dcLink);
                }

                // A DC link with no connected axes cannot keep an arrangement, so its clearance
                // lists are reset and its arrangement articles removed.
                if (!dcLink.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).Any())
                {
                    var arrangementContainer = dcLink.GetContainers().FirstOrDefault(ac => ac.ContainerType == "DcLinkArrangement");
                    if (arrangementContainer != null)
                    {
                        dcLink.StoreListJson("DcLinkClearances", Array.Empty<Clearance>());
                        dcLink.StoreListJson("DcLinkClearanceOrder", Array.Empty<ArrangementOrderData>());
                        arrangementContainer.Remove(arrangementContainer.GetArticles().ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Example: 6 adapter articles and 2 adapter clearances give 6 - 2 * 2 = 2 spare adapters,
        /// so a splitter pair exists. It is removable only if the stored order is non-empty and
        /// every entry sits in row 0.
        /// </summary>
        private bool CanRemoveSplitter(IExtensibleGroup dclink)
        {
            var arrangementContainer = dclink.GetContainers().FirstOrDefault(ac => ac.ContainerType == "DcLinkArrangement");

            // Without an arrangement container the count is 0, and 0 minus an even number can
            // never equal 2, so the result is false.
            int adaptersDeviceCount = (arrangementContainer?.GetArticles().Count(IsArticleAdapter)) ?? 0;

            // Each adapter clearance accounts for two adapter articles, hence the factor of two
            // below.
            int clearanceOrderCount = dclink.RestoreListJson<Clearance>("DcLinkClearances").Count(c => c.Type == ClearanceType.Adapter);

            if (adaptersDeviceCount - (clearanceOrderCount * 2) == 2 && _dcLinkArrangementAdapter.GetArrangementOrder(dclink).Count != 0)
            {
                return _dcLinkArrangementAdapter.GetArrangementOrder(dclink).Max(x => x.Row) == 0;
            }

            return false;
        }

        /// <summary>
        /// First cannot fail here because this is only called after CanRemoveSplitter returned
        /// true, which needs the container to hold adapter articles.
        /// </summary>
        private void RemoveSplitter(IExtensibleGroup dcLink)
        {
            var arrangementContainer = dcLink.GetContainers().First(x => x.ContainerType == "DcLinkArrangement");

            // Any two adapter articles serve as the splitter, so the first two found are removed.
            IReadOnlyArticle[] splitterDevice = arrangementContainer.GetArticles().Where(IsArticleAdapter).Take(2).ToArray();

            arrangementContainer.Remove(splitterDevice);
        }

        private bool IsArticleAdapter(IReadOnlyArticle article)
        {
            return article.Mlfb == ClearanceType.Adapter.GetMlfb();
        }

        /// <summary>
        /// Matches a changed BrakingModuleId property or a braking module container created or
        /// removed. Unlike the capacitor check, it also fires during project loading.
        /// </summary>
        private bool BrakingModuleIdChanged(GraphChangeSet changeSet)
        {
            if (changeSet.ArticleContainerChanges.Any(x => x.PropertyName.Equals("BrakingModuleId")))
            {
                return true;
            }

            if (changeSet.CreatedArticleContainers.Any(x => x.ContainerType == "BrakingModule"))
            {
                return true;
            }

            if (changeSet.RemovedArticleContainers.Any(x => x.ArticleContainer.ContainerType == "BrakingModule"))
            {
                return true;
            }

            return false;
        }

        private IReadOnlyDevice? GetChangedMotorModuleForDcLink(IGraph graph, GraphChangeSet changeSet, IExtensibleGroup dcLink)
        {
            // Only the first created or removed double motor module connection is considered, even
            // if the change set holds several.
            var doubleMotorModuleConnection = changeSet.CreatedLogicalConnections.Concat(changeSet.RemovedLogicalConnections)
                .FirstOrDefault(x => x.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection);
            if (doubleMotorModuleConnection == null)
            {
                return null;
            }

            // The connection's source is taken as the motor module, and its group gives the axis
            // to match against this DC link's axis connections.
            var motorModule = graph.GetDevice(doubleMotorModuleConnection.Source.Id);
            string? axisId = motorModule?.GetGroup().Id;

            if (string.IsNullOrEmpty(axisId))
            {
                return null;
            }

            if (!dcLink.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).Any(x => x.Target.Id == axisId))
            {
                return null;
            }

            return motorModule;
        }

        private static bool IsCombiCreated(IExtensibleGroup dcLink, GraphChangeSet changeSet)
        {
            // Collects line modules whose TypeOfConstruction property changed in this change set.
            var changedLineModules = GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(LineModuleDeviceType.SizerDeviceTypeId.ToString(), new HashSet<string> { "TypeOfConstruction" }, changeSet.DeviceChanges);

            // Only the first changed line module inside this DC link is checked; others in the
            // same group are ignored.
            var changedLineModule = dcLink.GetDevices().FirstOrDefault(x => changedLineModules.Contains(x.Id));
            if (changedLineModule == null)
            {
                return false;
            }

            var typeOfConstruction = changedLineModule.RestoreEnum<Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction>("TypeOfConstruction");

            // A change to any other construction type returns false, so only a switch to Combi
            // triggers the arrangement reset.
            return typeOfConstruction == Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction.Combi;
        }
    }
}
