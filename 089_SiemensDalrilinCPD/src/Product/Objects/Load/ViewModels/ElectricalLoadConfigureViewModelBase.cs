using Helpers = Siemens.Dalrilin.CPD.Common.Helpers;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup;
using Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules;

// ReSharper disable once CheckNamespace
namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels
{
    /// <summary>
    /// Base view model for device configuration views, that require a selected load type and therefore a specific configuration view model
    /// </summary>
    /// <remarks>
    /// This class acts as a parent class comparable to a page tab <see cref="ConfigPageViewModel"/>, so that another view model
    /// <see cref="ActiveConfigurator"/> can be selected by the user instead of the tabs.
    /// </remarks>
    public class ElectricalLoadConfigureViewModelBase : ConfigPageViewModel, IElectricalLoadConfigureViewModel
    {
        private readonly IGraphHelper m_GraphHelper;

        protected readonly IReadOnlyGroup m_LoadFeederGroup;

        private string m_AssociatedFeederDisplayName;

        private ILoadConfigViewModel m_ActiveConfigurator;

        protected readonly ICpdServiceContainer m_Services;

        protected DelegateCommand m_NavigateToAssociatedFeederCommand;

        protected Helpers.Disabler m_SavingDisabler = new Helpers.Disabler();

        /// <summary>
        /// Services must be non-null here; the base call above already dereferences them, so a null
        /// container fails there before this assertion runs.
        /// </summary>
        public ElectricalLoadConfigureViewModelBase(IReadOnlyDevice device, ICpdServiceContainer services, IParamterizedCpdPluginCommand saveCommand, IGraphHelper graphHelper)
            : base(services.Backend.CultureProvider.GetCurrentCulture(), services.Backend.SessionStorage)
        {
            ArgumentValidator.AssertNotNull(() => services);

            Device = device;
            m_Services = services;
            // The group is read once and cached, and OnChange compares against its Id without a
            // null check. So a null device leaves this null and makes OnChange throw on any change
            // that is not an undo or redo.
            m_LoadFeederGroup = Device?.GetGroup();
            SaveCommand = saveCommand;
            m_GraphHelper = graphHelper;

            // This runs last so that Device, services, the group and the graph helper are all
            // assigned before any initialization logic sees them.
            Initialize();
        }

        /// <summary>
        /// The view model that is currently displayed by the configure view
        /// </summary>
        public ILoadConfigViewModel ActiveConfigurator
        {
            get => m_ActiveConfigurator;
            set => SetAndNotify(ref m_ActiveConfigurator, value);
        }

        public IReadOnlyDevice Device { get; }

        public string ShortCircuitCurrent { get; set; }
        public string MaximumInstallationAltitude { get; set; }

        public IParamterizedCpdPluginCommand SaveCommand { get; }

        /// <summary>
        /// Gets or sets text for UI-element that allows navigation to associated <see cref="T:Cyravex.Plugin.Product.LoadFeeder.FeederType" /> device.
        /// </summary>
        /// <remarks>
        /// If the user clicks on the element with the text defined in this property then his UI selection will change from the <see cref="T:Cyravex.Plugin.Product.LoadFeeder.LoadFeeder" /> to the configured <see cref="T:Cyravex.Plugin.Product.LoadFeeder.FeederType" />.
        /// </remarks>
        public string AssociatedFeederDisplayName
        {
            get => m_AssociatedFeederDisplayName;

            set
            {
                m_AssociatedFeederDisplayName = value;
                OnPropertyChanged(nameof(AssociatedFeederDisplayName));
            }
        }

        /// <summary>
        /// The command is created lazily and kept, so Update can raise CanExecuteChanged on the
        /// same instance the view is bound to. Before the first get, Update has nothing to notify.
        /// </summary>
        public ICommand NavigateToAssociatedFeederCommand => m_NavigateToAssociatedFeederCommand
            ?? (m_NavigateToAssociatedFeederCommand = new DelegateCommand(NavigateToAssociatedFeeder, CanNavigateToAssociatedFeeder));

        /// <summary>
        /// A new command is returned on every get, so these commands keep no state between
        /// bindings.
        /// </summary>
        public ICommand NavigateToInfeedCommand => new DelegateCommand(NavigateToInfeed);

        public ICommand NavigateToMainCircuitCommand => new DelegateCommand(NavigateToMainCircuit);

        public ICommand UnloadedCommand => new DelegateCommand(OnUnloaded);

        /// <summary>
        /// Gets or sets the variable indicating whether the infeed settings expander should be expanded.
        /// </summary>
        public bool ExpandInfeedSettings
        {
            // Expansion state is stored per device in session storage and defaults to expanded
            // when no value has been stored.
            get => GetBooleanSessionKey(Constants.ExpandInfeedSettings, true, Device);

            set => SetBooleanSessionKey(Constants.ExpandInfeedSettings, value, Device);
        }

        /// <inheritdoc />
        public virtual void OnChange(GraphChangeSet changes)
        {
            ArgumentValidator.AssertNotNull(() => changes);

            // Undo and redo get a full refresh instead of the finer checks below. A removed device
            // is excluded because refreshing a device that no longer exists would be pointless.
            if (m_GraphHelper.IsUndoOrRedo(changes) && !m_GraphHelper.WasDeviceRemoved(Device, changes))
            {
                Update();
                return;
            }

            // Feeder changes are detected through child groups of the load feeder group that were
            // changed, created or removed. Removed groups are matched through their recorded
            // ParentGroup because they can no longer be asked for a parent.
            var loadGroupChanged = changes.GroupChanges
                .Any(r => r.Group.GetParent()?.Id == m_LoadFeederGroup.Id);
            var loadGroupCreated = changes.CreatedGroups
                .Any(g => g.GetParent()?.Id == m_LoadFeederGroup.Id);
            var loadGroupRemoved = changes.RemovedGroups
                .Any(r => r.ParentGroup?.Id == m_LoadFeederGroup.Id);
            if (loadGroupChanged || loadGroupCreated || loadGroupRemoved)
            {
                OnFeederChanged();
            }
        }

        public virtual void Update()
        {
            Refresh();
            // After a refresh, the validation state may have changed, so the navigate button must
            // re-check whether it is enabled.
            m_NavigateToAssociatedFeederCommand?.RaiseCanExecuteChanged();
        }

        public virtual void OnFeederChanged()
        {
        }

        internal virtual void OnUnloaded()
        {
        }

        protected virtual void NavigateToAssociatedFeeder()
        {
        }

        protected virtual bool CanNavigateToAssociatedFeeder()
        {
            // Navigation is blocked while this page or the active configurator has validation
            // errors. A configurator that is not validatable never blocks.
            return !HasErrors && (!(ActiveConfigurator is ValidatableViewModelBase activeEvm) || !activeEvm.HasErrors);
        }

        protected virtual void NavigateToInfeed()
        {
        }

        protected virtual void NavigateToMainCircuit()
        {
            // If the services or the navigation service are null, navigation is silently skipped.
            var navigationService = m_Services?.Platform.NavigationService;
            navigationService?.Navigate(MainCircuitModule.ReferenceInstance);
        }
    }
}
