/*
 * Shared view-model logic for a panel that lists software which can be connected to the selected
 * device, where the user turns connections on and off by changing a selection. RefreshConnections
 * reads the selected device and rebuilds ExistingSoftwareViewModels from
 * SoftwareConnectionsHelper. It also seeds SelectedSoftwares with the entries that already have a
 * connection and subscribes to that collection's changes. Each later selection change is diffed
 * against the snapshot and sent as one CreateOrUpdateSoftwareDeviceCommand. Refresh also attaches
 * to the change-tracking manager, so that transactions involving connections trigger another
 * refresh, and Reset removes both hooks. Subclasses supply the selector type, the add-connection
 * text id and the visibility rule.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware.Core;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.SelectionTool.Controls.ContentControl;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.SelectionTool.Product.SoftwareConnections.Model;
using Cyravex.SelectionTool.Product.SoftwareConnections.View;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel.Master
{
    public abstract class BaseMasterViewModel : ModuleViewModelBase, IHideableModule, IObserver
    {
        /// <summary>
        /// These are text ids, not display text; each subclass returns one of them from
        /// AddConnectionTextId and passes it to the add-connection popup.
        /// </summary>
        protected const string AddAutomationConnection = "SoftwareConnections.AddConnection.Automation";
        protected const string AddEngineeringConnection = "SoftwareConnections.AddConnection.Engineering";
        protected const string AddFieldPgConnection = "SoftwareConnections.AddConnection.FieldPg";
        protected const string AddRuntimeConnection = "SoftwareConnections.AddConnection.Runtime";
        protected const string AddBraridexRemoteConnection = "SoftwareConnections.AddConnection.BraridexRemoteConnect";
        /// <summary>
        /// Default value of DescriptionTextId2. GeneralConnectionsViewModel overrides it with
        /// GeneralConnectionsDescription.
        /// </summary>
        protected const string Description2 = "SoftwareConnections.Description2";
        protected const string GeneralConnectionsDescription = "SoftwareConnections.Description2.GeneralConnections";
        /// <summary>
        /// Every candidate entry shown in the panel; it is replaced with a new collection on each
        /// refresh.
        /// </summary>
        private ObservableCollection<SoftwareConnectionViewModel> _existingSoftwareViewModels;
        /// <summary>
        /// Snapshot of the selection as it stood after the last RefreshConnections. It is
        /// reassigned only there, and OnSelectedSoftwaresChanged diffs the live selection against
        /// it.
        /// </summary>
        private ObservableCollection<SoftwareConnectionViewModel> _lastSelectedSoftwares;
        /// <summary>
        /// Live selection bound to the view; while OnSelectedSoftwaresChanged is subscribed, each
        /// change to it runs a business command.
        /// </summary>
        private ObservableCollection<SoftwareConnectionViewModel> _selectedSoftwares;
        /// <summary>
        /// Device selected at the last refresh. When it is null, both lists are emptied and no
        /// selection handler is attached.
        /// </summary>
        protected Device Device;

        protected BaseMasterViewModel(IPopupService popupService,
                                      string applicationModuleName,
                                      ISolutionGraph solutionGraph,
                                      IProductService productService,
                                      ILocaleAppComponent localeAppComponent,
                                      ITextAppComponent textAppComponent,
                                      IChangeTrackingService changeTrackingService)
            : base(applicationModuleName, null, null)
        {
            this.ApplicationModuleName = applicationModuleName;
            this.SolutionGraph = solutionGraph;
            this.ProductService = productService;
            this.LocaleAppComponent = localeAppComponent;
            this.TextAppComponent = textAppComponent;
            PopupService = popupService;
            ChangeTrackingService = changeTrackingService;

            // The command takes no parameter and always opens the add-connection popup for the
            // current selector type and device.
            this.AddConnectionCommand = new DelegateCommand(this.OnAddConnectionCommandExecute);
        }

        public DelegateCommand AddConnectionCommand { get; }

        public abstract string AddConnectionTextId { get; }

        protected string ApplicationModuleName { get; }

        public IChangeTrackingService ChangeTrackingService { get; }

        public virtual string DescriptionTextId2
        {
            get { return Description2; }
        }

        public ObservableCollection<SoftwareConnectionViewModel> ExistingSoftwareViewModels
        {
            get { return _existingSoftwareViewModels; }
            set
            {
                _existingSoftwareViewModels = value;
                RaisePropertyChanged(nameof(ExistingSoftwareViewModels));
            }
        }

        public string HeaderTextId
        {
            // The header text id is the selector type string itself, so subclasses with different
            // module names can still share a header.
            get { return this.SoftwareSelectorType; }
        }

        protected ILocaleAppComponent LocaleAppComponent { get; }

        protected IPopupService PopupService { get; }

        protected IProductService ProductService { get; }

        public ObservableCollection<SoftwareConnectionViewModel> SelectedSoftwares
        {
            get { return _selectedSoftwares; }
            set
            {
                _selectedSoftwares = value;
                RaisePropertyChanged(nameof(SelectedSoftwares));
            }
        }

        public GhostSelectionMode SelectionMode
        {
            // The selection mode is derived only from the selector type, through
            // SoftwareConnectionsHelper.
            get { return SoftwareConnectionsHelper.GetSelectionMode(SoftwareSelectorType); }
        }

        protected abstract string SoftwareSelectorType { get; }

        protected ISolutionGraph SolutionGraph { get; }

        protected ITextAppComponent TextAppComponent { get; }

        public override void Refresh()
        {
            // Order matters: the base refresh runs first, then the lists are rebuilt for the
            // current device, then the tracking hook is attached so that later connection changes
            // re-run this method.
            base.Refresh();
            RefreshConnections();
            ChangeTrackingService.Manager.Attach(this, ChangeTrackingFilter);
        }

        private static IEnumerable<IEnumerable<object>> ChangeTrackingFilter(object changedObjects, object args)
        {
            // Expects changes grouped per transaction as a sequence of sequences; any other shape
            // yields null.
            if (!(changedObjects is IEnumerable<IEnumerable<object>> changesOnTransactionLevel)) { return null; }

            var connections = new List<IEnumerable<object>>();
            foreach (var changes in changesOnTransactionLevel)
            {
                var changeList = changes.ToList();
                // A group is kept only when its first element is a Connection. For example, the
                // groups [Connection, Device] and [Article] reduce to just the first group.
                if (changeList[0] is Connection) { connections.Add(changeList); }
            }

            // Returns null rather than an empty list when no group qualifies.
            return connections.Any() ? new List<IEnumerable<object>>(connections) : null;
        }

        protected virtual void ExecuteBusinessCommand(IEnumerable<SoftwareConnectionViewModel> addedViewModels, IEnumerable<SoftwareConnectionViewModel> removedViewModels)
        {
            var command = new CreateOrUpdateSoftwareDeviceCommand();

            // The project is looked up once, as the parent of Device, and shared by every meta
            // info in the batch.
            var project = this.SolutionGraph.GetParent<Project>(Device);

            // Handle added connections
            foreach (var softwareViewModel in addedViewModels)
            {
                // The connection type depends on both this panel's selector type and the
                // software's device type id.
                var connectionType = SoftwareSelectorHelper.GetConnectionType(this.SoftwareSelectorType, softwareViewModel.SoftwareDevice.DeviceTypeId);
                var metaInfos = new SoftwareDeviceMetaInfos(project, Device, softwareViewModel.SoftwareDevice.DeviceTypeId, softwareViewModel.SoftwareDevice, SoftwareDeviceMetaInfos.Actions.Add, connectionType, softwareViewModel.Mlfb);
                command.SoftwareDeviceMetaInfos.Add(metaInfos);
            }

            // Handle removed connections
            foreach (var softwareViewModel in removedViewModels)
            {
                var connectionType = SoftwareSelectorHelper.GetConnectionType(this.SoftwareSelectorType, softwareViewModel.SoftwareDevice.DeviceTypeId);

                var metaInfos = new SoftwareDeviceMetaInfos(project, Device, softwareViewModel.SoftwareDevice.DeviceTypeId, softwareViewModel.SoftwareDevice, SoftwareDeviceMetaInfos.Actions.Remove, connectionType, softwareViewModel.Mlfb);

                command.SoftwareDeviceMetaInfos.Add(metaInfos);
            }

            // One Execute call applies all additions and removals of a single selection change
            // together, with no command parameter.
            command.Execute(null);
        }

        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // Notifications whose sender is not a List<IEnumerable<object>> are ignored; any other
            // notification triggers a full Refresh, which rebuilds the lists and attaches again.
            if (!(sender is List<IEnumerable<object>> _)) { return; }

            this.Refresh();
        }

        private void OnAddConnectionCommandExecute()
        {
            var viewModel = new CreateNewSoftwarePopupViewModel(this.SoftwareSelectorType, Device, AddConnectionTextId);

            // With no popup service, the command silently does nothing.
            PopupService?.ShowModal<CreateNewSoftwarePopupView>(viewModel);
        }

        private void OnSelectedSoftwaresChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The handler ignores the event args and compares the whole collections instead.
            // Example: a snapshot of {A, B} and a current selection of {B, C} gives added [C] and
            // removed [A].
            var addedItems = SelectedSoftwares.Where(item => !_lastSelectedSoftwares.Contains(item)).ToList();
            var removedItems = _lastSelectedSoftwares.Where(item => !SelectedSoftwares.Contains(item)).ToList();
            ExecuteBusinessCommand(addedItems, removedItems);
        }

        protected virtual void RefreshConnections()
        {
            Device = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>().GetSelectedDevice();
            // With no selected device, fresh empty collections are bound and no handler is
            // subscribed to the new SelectedSoftwares.
            if (Device == null)
            {
                ExistingSoftwareViewModels = new ObservableCollection<SoftwareConnectionViewModel>();
                SelectedSoftwares = new ObservableCollection<SoftwareConnectionViewModel>();
                return;
            }

            if (SelectedSoftwares != null)
            {
                // Unsubscribes from the old collection before it is replaced, so that edits to the
                // discarded instance no longer run commands.
                SelectedSoftwares.CollectionChanged -= OnSelectedSoftwaresChanged;
            }

            var existingSoftware = SoftwareConnectionsHelper.GetExistingSoftware(this.SolutionGraph, this.ProductService, this.SoftwareSelectorType, Device);

            var connections = new ObservableCollection<SoftwareConnectionViewModel>();
            foreach (var software in existingSoftware)
            {
                var viewModel = new SoftwareConnectionViewModel(PopupService, software, false, SolutionGraph, ProductService, TextAppComponent, LocaleAppComponent);
                connections.Add(viewModel);
            }

            ExistingSoftwareViewModels = new ObservableCollection<SoftwareConnectionViewModel>(connections);
            // Entries that already have a ConnectionToCurrentDevice form the snapshot of existing
            // connections.
            _lastSelectedSoftwares = new ObservableCollection<SoftwareConnectionViewModel>(ExistingSoftwareViewModels.Where(software => null != software.SoftwareConnection.ConnectionToCurrentDevice));
            // This is a separate copy of the snapshot, so user edits to SelectedSoftwares leave
            // _lastSelectedSoftwares unchanged for the diff.
            SelectedSoftwares = new ObservableCollection<SoftwareConnectionViewModel>(_lastSelectedSoftwares);
            // Subscribed only after the collection is filled, so only changes made after the
            // refresh reach the handler.
            SelectedSoftwares.CollectionChanged += OnSelectedSoftwaresChanged;
        }

        public override void Reset()
        {
            // Undoes both hooks set up by Refresh: the selection handler and the change-tracking
            // attachment.
            base.Reset();
            if (SelectedSoftwares != null)
            {
                SelectedSoftwares.CollectionChanged -= OnSelectedSoftwaresChanged;
            }

            ChangeTrackingService.Manager.Detach(this);
        }

        /// <summary>
        /// Subclasses decide from the selected business item whether the panel is shown.
        /// </summary>
        public abstract bool IsModuleVisible(Identifiable selectedBusinessItem);
    }
}
