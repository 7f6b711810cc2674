/*
 * Shows whether a load group carries the error status for invalid load groups, and offers a
 * command that creates IEC feeders for 3RK motor starters that have none. Initialize must run
 * before anything else: it stores the group, registers this object as a status listener and
 * computes the flag. OnStatusChanged and Refresh recompute the flag from the status service, and
 * Dispose unregisters the listener. CreateMissingFeeders walks from the group's first load feeder
 * child to its first feeder and that feeder's load group, then finds the infeed ancestor group. It
 * creates all missing feeders in one plugin command and shows a hint if any were made.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using System.Linq;
using System.Windows.Input;

// ReSharper disable once CheckNamespace
namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroup.ViewModels
{
    /// <summary>
    /// <see cref="IStatusMessageViewModel" /> for messages about motor starters of a load group that have no feeders.
    /// </summary>
    public class LoadgroupInvalidMessageViewModel : ViewModelBase, IStatusUpdateListener
    {
        private readonly IStatusCalculationService m_StatusCalculationService;

        private readonly IInfeedIecHelper m_InfeedIecHelper;
        private readonly IHybridStarterHelper m_HybridStarterHelper;
        private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
        private readonly IPluginPopupService m_PopupService;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private readonly ITextProvider m_TextProvider;

        /// <summary>
        /// Stays null until Initialize; OnStatusChanged and CreateMissingFeeders both read it.
        /// </summary>
        private IReadOnlyExtensibleGroup m_Group;
        private DelegateCommand m_CreateMissingFeedersCommand;

        private bool m_AreFeedersMissingInLoadgroup;

        /// <summary>
        /// Gets or sets whether feeders are missing in the load group
        /// </summary>
        public bool AreFeedersMissingInLoadgroup
        {
            get => m_AreFeedersMissingInLoadgroup;
            set => SetAndNotify(ref m_AreFeedersMissingInLoadgroup, value);
        }

        /// <summary>
        /// Gets the command that creates feeders to motor starter
        /// </summary>
        public ICommand CreateMissingFeedersCommand => m_CreateMissingFeedersCommand ?? (m_CreateMissingFeedersCommand = new DelegateCommand(CreateMissingFeeders));



        /// <summary>
        /// Only stores the services; listener registration waits until Initialize, when a group is
        /// known.
        /// </summary>
        public LoadgroupInvalidMessageViewModel(
            IStatusCalculationService statusCalculationService,
            IInfeedIecHelper infeedIecHelper,
            IHybridStarterHelper hybridStarterHelper,
            ICpdMainCircuitEnvironments mainCircuitEnvironments,
            IPluginPopupService popupService,
            IPluginCommandFactory pluginCommandFactory,
            ITextProvider textProvider)
        {
            m_StatusCalculationService = statusCalculationService;

            m_InfeedIecHelper = infeedIecHelper;
            m_HybridStarterHelper = hybridStarterHelper;
            m_MainCircuitEnvironments = mainCircuitEnvironments;
            m_PopupService = popupService;
            m_PluginCommandFactory = pluginCommandFactory;
            m_TextProvider = textProvider;
        }


        /// <summary>
        ///     Initializes the viewmodel for the given <paramref name="group" />.
        /// </summary>
        /// <param name="group"></param>
        public void Initialize(IReadOnlyExtensibleGroup group)
        {
            m_Group = group;
            m_StatusCalculationService.RegisterListener(this);
            // The flag is computed once right away rather than waiting for the next status
            // notification.
            OnStatusChanged();
        }

        /// <inheritdoc />
        public override void Refresh()
        {
            OnStatusChanged();

            base.Refresh();
        }

        /// <inheritdoc />
        public virtual void OnStatusChanged()
        {
            var statuses = m_StatusCalculationService.GetMessagesDirect(m_Group);

            // The flag is true only when a status has the LoadGroupNotValidStatusGuid id and an
            // Error result. A non-error status with that id, or no statuses at all, yields false.
            AreFeedersMissingInLoadgroup = statuses.Any(status => Utility.GuidEqualsString(Constants.LoadGroupNotValidStatusGuid, status.CalculationId)
                                                               && status.ResultType == CalculationResultType.Error);
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The listener is removed only on explicit disposal (disposing true), after the base
            // cleanup has run.
            if (disposing)
            {
                m_StatusCalculationService.UnregisterListener(this);
            }
        }

        private void CreateMissingFeeders()
        {
            // Each lookup in this chain takes the first match and returns silently on null, so if
            // any link is missing nothing is created and no message appears.
            var infeedGroup = m_Group.GetChildrensOfType<LoadFeederExtensibleGroupTypeBase>().FirstOrDefault();
            if (infeedGroup == null)
            {
                return;
            }

            var feeder = m_MainCircuitEnvironments.GetFeeders(infeedGroup).FirstOrDefault();
            if (feeder == null)
            {
                return;
            }

            var loadgroup = m_HybridStarterHelper.GetLoadGroup(feeder);
            if (loadgroup == null)
            {
                return;
            }

            var infeedMainFeederGroup = m_Group.GetAncestorOfGroupType<InfeedExtensibleGroupTypeBase>();
            if (infeedMainFeederGroup == null)
            {
                return;
            }

            // This query is deferred, so it is evaluated inside the command lambda below. It keeps
            // plugged articles that are 3RK motor starters and for which the helper finds no
            // feeder.
            var startersWithoutFeeders = loadgroup.Slots.SelectWhereNotNull(slot => slot.GetPluggedArticle())
                .Where(article => article.Is3RKMotorStarter())
                .Where(article => null == m_HybridStarterHelper.GetFeederFromHybridStarter(article));

            // Inside the command, each starter gets a writer from graph.GetWriter and a new IEC
            // feeder under the infeed ancestor group. ToList forces every creation to happen
            // within this one command, and Any on the returned result decides whether the hint is
            // shown.
            if (m_PluginCommandFactory.Execute(graph => startersWithoutFeeders.Select(graph.GetWriter)
                .Select(loadableArticle => m_HybridStarterHelper.CreateIecFeederForHybridStarterArticle(loadableArticle, infeedMainFeederGroup, "Loadgroup add missing feeders", m_InfeedIecHelper, graph))
                .ToList(), "LoadFeederCreated").Any())
            {
                // This informational hint appears only when at least one feeder was created.
                m_PopupService.ShowMessageBox(new MessageBoxDefinition()
                {
                    Icon = MessageBoxIcons.Information,
                    FooterButtons = MessageBoxFooterButtons.Ok,
                    Message = m_TextProvider.GetText("CreateFeederFromExistingDevicesAfterCreationHint"),
                    Title = m_TextProvider.GetText("Hint")
                });
            }
        }
    }
}
