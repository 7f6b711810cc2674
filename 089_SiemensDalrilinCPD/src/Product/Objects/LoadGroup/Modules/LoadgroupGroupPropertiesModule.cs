/*
 * Supplies the properties page for a load group. It reports a localized title and is shown only
 * for a non-null group. OnShow builds a fresh view model from the injected services and binds it
 * to the group. OnChange refreshes that view model on graph changes, and OnHide disposes it. Calls
 * are expected in the order OnShow, then any number of OnChange calls, then OnHide for the same
 * view model instance.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup.ViewModels;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroup.Modules
{
    public class LoadgroupGroupPropertiesModule : LoadgroupGroupPropertiesModuleBase
    {
        private readonly IStatusCalculationService m_StatusCalculationService;
        private readonly IInfeedIecHelper m_InfeedIecHelper;
        private readonly IHybridStarterHelper m_HybridStarterHelper;
        private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
        private readonly IPluginPopupService m_PopupService;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private readonly ITextProvider m_TextProvider;

        /// <summary>
        /// The shared instance is built through the private parameterless constructor, so none of
        /// the injected service fields are set on it.
        /// </summary>
        public static LoadgroupGroupPropertiesModule ReferenceInstance { get; } = new LoadgroupGroupPropertiesModule();

        public LoadgroupGroupPropertiesModule(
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

        private LoadgroupGroupPropertiesModule()
        { }

        public override string GetTitle(System.Globalization.CultureInfo culture)
        {
            // Reads the "Cpd_Properties" text through the static TextProvider for the culture
            // passed in, not through the injected text provider.
            return TextProvider.GetText("Cpd_Properties", culture);
        }

        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            // Any non-null group makes the page visible; the group's contents are not inspected.
            return group != null;
        }

        /// <summary>
        /// Every change set triggers a full refresh, whatever it contains. View models that do not
        /// derive from ViewModelBase are left untouched.
        /// </summary>
        public override void OnChange(System.ComponentModel.INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
            (viewModel as ViewModelBase)?.Refresh();
        }

        /// <summary>
        /// Releases the view model created in OnShow if it implements IDisposable; otherwise
        /// nothing happens.
        /// </summary>
        public override void OnHide(System.ComponentModel.INotifyPropertyChanged viewModel)
        {
            (viewModel as IDisposable)?.Dispose();
        }

        public override System.ComponentModel.INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            // Each show creates a new view model that shares the module's service instances. It is
            // not cached between shows.
            var vm = new LoadgroupInvalidMessageViewModel(
                m_StatusCalculationService, m_InfeedIecHelper, m_HybridStarterHelper,
                m_MainCircuitEnvironments, m_PopupService, m_PluginCommandFactory, m_TextProvider);
            // Initialize must run before the view model is returned, so it is bound to the group
            // before the page uses it.
            vm.Initialize(group);
            return vm;
        }
    }
}
