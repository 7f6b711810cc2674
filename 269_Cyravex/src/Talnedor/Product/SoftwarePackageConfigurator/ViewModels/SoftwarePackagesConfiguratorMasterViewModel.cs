/*
 * Drives the software package configurator module for the device chosen in the state machine.
 * Refresh resolves that device, sets the header, and attaches this object to change tracking. It
 * then builds both the package list and the groupings from the IpcSoftwarePackages catalog, while
 * Reset clears both lists and detaches. While attached, tracked changes are filtered down to
 * device records. A change to the current device reloads only the package list and keeps the
 * groupings from the last Refresh.
 */
namespace Cyravex.Talnedor.Product.SoftwarePackageConfigurator.ViewModels
{
    using System;
    using System.Collections.Specialized;
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Base.Locale;
    using Cyravex.Base.SelectionEngine;
    using Cyravex.Base.Windows.Prism;
    using Cyravex.Base.Windows.Prism.Dialogs;
    using Business.SelectionTool.Model;
    using Business.SelectionTool.Services;
    using Business.SelectionTool.States;
    using Collections;
    using ComponentModel;
    using CpuAssistant.Core;
    using DesignPatterns;
    using State;
    using Text;
    using Transaction;
    using Windows.Prism;
    using Windows.Prism.Popup;

    internal class SoftwarePackagesConfiguratorMasterViewModel : ModuleViewModelBase, IObserver
    {
        private readonly ITstServiceWrapper _serviceWrapper;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IStateMachineClientBusiness _stateMachineClient;
        private readonly IChangeTrackingService _changeTrackingService;
        private Device _device;
        private readonly IProductService _productService;
        private readonly ITextProvider<string> _textProvider;

        /// <summary>
        /// One name serves as the module name, the catalog key, and the device type that tells
        /// package articles apart from other articles on a device.
        /// </summary>
        internal const string ApplikationModuleName = "IpcSoftwarePackages";

        public FastObservableCollection<SoftwarePackageViewModel> SoftwarePackages { get; set; } = new FastObservableCollection<SoftwarePackageViewModel>();

        public FastObservableCollection<GroupingViewModel> Groupings { get; set; } = new FastObservableCollection<GroupingViewModel>();

        public string HeaderText { get; set; } = string.Empty;

        public SoftwarePackagesConfiguratorMasterViewModel(
                                                                ITstServiceWrapper serviceWrapper,
                                                                IDialogService dialogService,
                                                                IPopupService popupService,
                                                                IStateMachineClientBusiness stateMachineClient,
                                                                IChangeTrackingService changeTrackingService)
            : base(ApplikationModuleName, serviceWrapper.ProgramTextProvider, stateMachineClient)
        {
            _serviceWrapper = serviceWrapper;
            _dialogService = dialogService;
            _popupService = popupService;
            _stateMachineClient = stateMachineClient;
            _changeTrackingService = changeTrackingService;
            _productService = serviceWrapper.ProductService;
            _textProvider = serviceWrapper.ProgramTextProvider;
        }

        public override void Refresh()
        {
            base.Refresh();

            // The device may be null. The header then keeps its previous text, and the package
            // rows get a null device, which leaves them unselected and unable to plug.
            _device = GetSelectedDevice();
            SetHeaderText();

            // Tracking is attached before the first load. Reset is the only place here that
            // detaches it.
            EnableChangeTracking();
            LoadCatalog(true);
        }

        public override void Reset()
        {
            base.Reset();
            SoftwarePackages.Clear();
            Groupings.Clear();
            DisableChangeTracking();
        }

        private void LoadCatalog(bool initialize = false)
        {
            var catalog = _productService.GetCatalog(ApplikationModuleName);
            // With no catalog, both lists stay as they were.
            if (catalog == null)
            {
                return;
            }

            // Only children of the catalog root that are groupings are used, so packages placed
            // directly under the root are not listed.
            var groupings = catalog.GetChildren(_serviceWrapper.SolutionGraph, _device, null, catalog.Root).Where(c => c.IsGrouping).ToList();

            // A package that sits under several groupings is listed once, because Distinct runs on
            // the catalog items before the view models are made.
            var softwarePackages = groupings.SelectMany(g => catalog.GetChildren(_serviceWrapper.SolutionGraph, _device, null, g)).Distinct().Select(p => new SoftwarePackageViewModel(p, _device, _serviceWrapper.SolutionGraph, _dialogService, _popupService, _serviceWrapper.ProductService, _serviceWrapper.LocaleAppComponent, _textProvider)).ToList();

            // Events are suppressed during Clear and AddRange, and a single PropertyChanged for
            // the whole collection follows instead.
            using (SoftwarePackages.SuppressEvents())
            {
                SoftwarePackages.Clear();
                SoftwarePackages.AddRange(softwarePackages);
            }

            OnPropertyChanged(nameof(SoftwarePackages));

            if (initialize)
            {
                // Groupings are rebuilt only on Refresh. A reload from change tracking keeps the
                // existing ones.
                LoadGroupings(softwarePackages, groupings, catalog);
            }
        }

        private void LoadGroupings(IEnumerable<SoftwarePackageViewModel> packages, IEnumerable<ICatalogItem> groupingCatalogItems, ICatalog catalog)
        {
            // This is lazy: the grouping view models are created when AddRange enumerates it
            // inside the suppressed block, each with its own catalog children.
            var groupings = groupingCatalogItems.Select(g => new GroupingViewModel(g.Id, catalog.GetChildren(_serviceWrapper.SolutionGraph, _device, null, g), _productService, _serviceWrapper.LocaleAppComponent));

            using (Groupings.SuppressEvents())
            {
                Groupings.Clear();

                // The All grouping always comes first and holds every distinct package from the
                // catalog's groupings.
                Groupings.Add(new DefaultGroupingViewModel("PortView.DEVTYP.All", packages.Select(p => p.CatalogItem), _productService, _serviceWrapper.LocaleAppComponent, _textProvider));

                Groupings.AddRange(groupings);
            }

            OnPropertyChanged(nameof(Groupings));
        }

        private Device GetSelectedDevice()
        {
            // The current state wins. Otherwise a stored DevicesSelectedState is used only if its
            // device still exists in the solution graph.
            if (_stateMachineClient.GetCurrentState() is DevicesSelectedState currentDevicesSelectedState)
            {
                return currentDevicesSelectedState.Device;
            }

            var stateDevice = _stateMachineClient.GetState<DevicesSelectedState>();
            if (stateDevice is not null && _serviceWrapper.SolutionGraph.ExistsIdentifiable(stateDevice.Device))
            {
                return stateDevice.Device;
            }

            return null;
        }

        private void SetHeaderText()
        {
            if (_device == null)
            {
                return;
            }

            HeaderText = string.Format(_textProvider.GetText("SoftwarePackagesConfigurator.Catalog.Header"), _device.Name);
            OnPropertyChanged(nameof(HeaderText));
        }

        private void EnableChangeTracking()
        {
            _changeTrackingService.Manager.Attach(this, FilterChangeTracking);
        }

        private void DisableChangeTracking()
        {
            _changeTrackingService.Manager.Detach(this);
        }

        private static IEnumerable<IEnumerable<object>> FilterChangeTracking(object subject, object args)
        {
            // Anything other than a sequence of recorded entries yields nothing to report.
            if (subject is not IEnumerable<IEnumerable<object>> recorders)
            {
                return Enumerable.Empty<IEnumerable<object>>();
            }

            // Each entry is a list whose first item is the changed object. Only entries whose
            // first item is a Device are passed on, as the List that ObserverSubjectUpdated checks
            // for.
            return recorders.Select(objects => objects.ToList())
                            .Where(objects => objects[0] is Device).Cast<IEnumerable<object>>().ToList();
        }

        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // Accepts only the List form that FilterChangeTracking produces.
            if (sender is not List<IEnumerable<object>> trackedObjects )
            {
                return;
            }

            var recordedObjects = trackedObjects.Select(objects => objects.ToList()).ToList();

            var changesToDevice = ChangesToTrackedDevice(recordedObjects).ToList();

            if (changesToDevice.Any() == false)
            {
                return;
            }

            // Reloads without initialize, so selections are read again from the device but the
            // groupings stay.
            LoadCatalog();
        }

        private IEnumerable<AssistantChangedNotification<Device>> ChangesToTrackedDevice(IEnumerable<IList<object>> recordedObjects)
        {
            var changedObjects = new List<AssistantChangedNotification<Device>>();

            foreach (var recordedObject in recordedObjects)
            {
                if (recordedObject[0] is not Device device)
                {
                    continue;
                }

                // The second item of a record names the kind of change.
                var changedObject = ToAssistantChangedNotification(device, recordedObject[1]);
                if (changedObject is not null)
                {
                    changedObjects.Add(changedObject);
                }
            }

            // Only notifications about the device this view shows count. Changes to other devices
            // are dropped.
            return changedObjects.Where(s => s.ChangedObject == _device);
        }

        internal static AssistantChangedNotification<Device> ToAssistantChangedNotification(Device device, object recObj)
        {
            AssistantChangedNotification<Device> changedAction = new AssistantChangedNotification<Device>(device);

            // First tries the record's text as a collection change name, for example an Add action
            // whose ToString is "Add". Failing that, an ObjectChangedEventArgs contributes its
            // Action name. For any other object null is passed, parsing fails and the method
            // returns null, which ChangesToTrackedDevice skips.
            if (Enum.TryParse<NotifyCollectionChangedAction>(recObj.ToString(), out var notifyCollectionChangedAction))
            {
                changedAction.SetChangedObject(notifyCollectionChangedAction);
            }
            else if (Enum.TryParse<ObjectChangedAction>(recObj is ObjectChangedEventArgs ? (recObj as ObjectChangedEventArgs)?.Action.ToString() : null, out var objectChangedAction))
            {
                changedAction.SetChangedObject(objectChangedAction);
            }
            else
            {
                changedAction = null;
            }

            return changedAction;
        }
    }
}
