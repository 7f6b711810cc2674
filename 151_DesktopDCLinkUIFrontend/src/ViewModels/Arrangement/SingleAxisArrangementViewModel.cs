/*
 * Drives the view of a single-axis DC link arrangement. One controller strategy is shared by an
 * arrangement controller and by a controller state machine wrapped around the arrangement service.
 * The controller's events are then turned into bindable state. State changes rebuild the rack item
 * list from the first row, and validation events set the busy and error indicators. Limit changes
 * refresh the dimension specification view model, whose maxima in turn feed the mounting
 * suitability refresh. Initialize must run before Deinitialize, because the controller, state
 * machine and dimension view model are only created during Initialize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.Arrangement;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.DCLink.DomainServices.Helpers;
using Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.SS_GetCapacitorModule;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement
{
    public class SingleAxisArrangementViewModel : BindableBase, IViewModel, IDisposable
    {
        private readonly ICsmTemporaryIdProvider _csmTemporaryIdProvider;
        private readonly IChangeObserver _changeObserver;
        protected readonly IProject _project;
        protected readonly ISS_GetDcLinkArrangement _getDcLinkArrangementService;
        protected readonly ISizerGlobalization _sizerGlobalization;
        private readonly IFeatureToggleState _featureToggle;

        protected readonly Siemens.Sizer.UnitHandling.Interfaces.IUnitConverter _unitConverter = UnitConverterFactory.MakeUnitConverter();
        protected readonly IArrangementInputCollector _inputCollector;
        protected readonly RackItemViewModelFactory _rackItemViewModelFactory;
        /// <summary>
        /// _controller, _getArrangementStateMachine and _dimensionSpecificationViewModel stay null
        /// until CreateStrategyAndController runs from Initialize.
        /// </summary>
        protected IArrangementController _controller;
        protected ControllerStateMachine<ISS_GetDcLinkArrangement, GetDcLinkArrangementInput, GetDcLinkArrangementResult>
            _getArrangementStateMachine;
        private BindingList<RackItemViewModel> _itemViewModels;
        private MountingSuitabilityViewModel _mountingSuitabilityViewModel;
        protected SingleAxisDimensionSpecificationViewModel _dimensionSpecificationViewModel;
        private bool _isErrorIconVisible;
        private bool _busyIndicatorIsVisible;
        private bool _componentsIsVisible;

        /// <summary>
        /// Read only when the strategy and controller are built, so setting DeviceId after
        /// Initialize doesn't reach them.
        /// </summary>
        public string DeviceId { get; set; }

        public BindingList<RackItemViewModel> ItemViewModels
        {
            get => _itemViewModels;
            private set => SetProperty(ref _itemViewModels, value);
        }

        protected ISizerLogger Logger { get; }

        public MountingSuitabilityViewModel MountingSuitabilityViewModel
        {
            get => _mountingSuitabilityViewModel;
            set => SetProperty(ref _mountingSuitabilityViewModel, value);
        }

        public SingleAxisDimensionSpecificationViewModel DimensionSpecificationViewModel
        {
            get => _dimensionSpecificationViewModel;
            set => SetProperty(ref _dimensionSpecificationViewModel, value);
        }

        public bool IsErrorIconVisible
        {
            get => _isErrorIconVisible;
            set => SetProperty(ref _isErrorIconVisible, value);
        }

        public bool BusyIndicatorIsVisible
        {
            get => _busyIndicatorIsVisible;
            set => SetProperty(ref _busyIndicatorIsVisible, value);
        }

        public bool ComponentsIsVisible
        {
            get => _componentsIsVisible;
            set => SetProperty(ref _componentsIsVisible, value);
        }

        public SingleAxisArrangementViewModel(IChangeObserver changeObserver, IProject project,
            string deviceId, ISS_GetDcLinkArrangement getDcLinkArrangementService,
            ISizerDesktopGlobalization globalization, ISizerLogger logger, ICsmTemporaryIdProvider csmTemporaryIdProvider,
            IFeatureToggleState featureToggle, IArrangementInputCollector inputCollector)
        {
            _featureToggle = featureToggle;
            _csmTemporaryIdProvider = csmTemporaryIdProvider;
            _changeObserver = changeObserver;
            _project = project;
            _getDcLinkArrangementService = getDcLinkArrangementService;
            _sizerGlobalization = globalization;
            _inputCollector = inputCollector;
            _mountingSuitabilityViewModel = new MountingSuitabilityViewModel(globalization);
            _rackItemViewModelFactory = new RackItemViewModelFactory(globalization);

            DeviceId = deviceId;
            ItemViewModels = new BindingList<RackItemViewModel>();
            Logger = logger;
        }

        /// <summary>
        /// Builds a single strategy instance and passes it to both the state machine and the
        /// controller, so both work on the same device and input collector. The dimension view
        /// model is created here rather than in the constructor because it needs the new
        /// controller. A derived class can override this to supply its own strategy and controller.
        /// </summary>
        protected virtual void CreateStrategyAndController()
        {
            var strategy = new GetSingleAxisArrangementControllerStrategy(_changeObserver, _project, DeviceId, _inputCollector);
            _getArrangementStateMachine = new ControllerStateMachine<ISS_GetDcLinkArrangement,
                GetDcLinkArrangementInput, GetDcLinkArrangementResult>(_getDcLinkArrangementService, strategy, Logger);
            _controller = new ArrangementController(_changeObserver, _project, DeviceId, strategy, _csmTemporaryIdProvider, _featureToggle, null);
            _dimensionSpecificationViewModel = new SingleAxisDimensionSpecificationViewModel(_sizerGlobalization, _controller);
        }

        /// <summary>
        /// Order matters: CreateStrategyAndController must run before the dimension view model is
        /// initialized and before any handler is attached, since it creates both objects.
        /// </summary>
        public virtual void Initialize()
        {
            _mountingSuitabilityViewModel.Initialize();
            CreateStrategyAndController();
            _dimensionSpecificationViewModel.Initialize();

            // Handlers are attached before the controller's own Initialize, so any of these events
            // raised while it initializes already reaches this view model.
            _controller.ArrangementStateChanged += OnArrangementStateChanged;
            _controller.ArrangementValidationStateChanged += RefreshMountingSuitability;
            _controller.ArrangementValidationResultChanged += OnArrangementValidationResultChanged;
            _controller.LimitsChanged += RefreshDimensionSpecification;
            ((IController)_controller).Initialize();

            _getArrangementStateMachine.Initialize();
        }

        /// <summary>
        /// Undoes Initialize in the same order. Called without a prior Initialize, _controller is
        /// null and the unsubscription throws.
        /// </summary>
        public virtual void Deinitialize()
        {
            _mountingSuitabilityViewModel.Deinitialize();
            _dimensionSpecificationViewModel.Deinitialize();

            _controller.ArrangementStateChanged -= OnArrangementStateChanged;
            _controller.ArrangementValidationStateChanged -= RefreshMountingSuitability;
            _controller.ArrangementValidationResultChanged -= OnArrangementValidationResultChanged;
            _controller.LimitsChanged -= RefreshDimensionSpecification;
            ((IController)_controller).Deinitialize();

            // The null check covers a Dispose that has already released and cleared the state
            // machine.
            _getArrangementStateMachine?.Deinitialize();
        }

        /// <summary>
        /// The busy indicator follows the pending flag, and the error icon shows only once
        /// validation is finished. Pending gives busy=true and error=false; not pending with an
        /// invalid DC link gives busy=false and error=true; not pending and valid gives both false.
        /// </summary>
        protected virtual void OnArrangementValidationResultChanged(object sender, EventArgs e)
        {
            BusyIndicatorIsVisible = _controller.ValidationIsPending;
            IsErrorIconVisible = !_controller.ValidationIsPending && !_controller.IsDcLinkValid;
        }

        /// <summary>
        /// The maxima come from the dimension view model, which RefreshDimensionSpecification keeps
        /// in step with the controller on LimitsChanged. Null maxima are passed on unchanged.
        /// </summary>
        internal void RefreshMountingSuitability(object sender, EventArgs e)
        {
            MountingSuitabilityViewModel.Refresh(_controller.ArrangementValidationIsPending,
                                                 _controller.ArrangementDimensionValidationResult,
                                                 _dimensionSpecificationViewModel.MaxWidth,
                                                 _dimensionSpecificationViewModel.MaxHeight,
                                                 _dimensionSpecificationViewModel.MaxDepth);
        }

        internal void RefreshDimensionSpecification(object sender, EventArgs e)
        {
            DimensionSpecificationViewModel.RefreshLimits();
        }

        /// <summary>
        /// Only the first row of the controller state is shown. An empty state yields an empty list
        /// and hides the components area.
        /// </summary>
        protected virtual void OnArrangementStateChanged(object sender, EventArgs e)
        {
            var rackItemViewModels = Enumerable.Empty<RackItemViewModel>();
            if (_controller.State.Items.Count > 0)
            {
                var row = _controller.State.Items[0];
                // Select is deferred. The factory runs for each item when AddRange enumerates it
                // below, with row index 0 and the item's position in the row.
                rackItemViewModels = row.Select((item, index) =>
                {
                    var isItemEditable = row.Count >= index;
                    return _rackItemViewModelFactory.CreateItemViewModel(item, 0, index, isItemEditable);
                });
            }
            var newItems = new List<RackItemViewModel>();
            newItems.AddRange(rackItemViewModels);
            // The whole list is replaced instead of edited in place, so bindings see a single
            // ItemViewModels change.
            ItemViewModels = new BindingList<RackItemViewModel>(newItems);
            ComponentsIsVisible = _controller.State.Items.Count > 0;
            // Indicators are recomputed because a new state may arrive without a separate
            // validation event.
            OnArrangementValidationResultChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only the state machine is released. Clearing the field makes a second Dispose do nothing
        /// and lets Deinitialize skip it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _getArrangementStateMachine != null)
            {
                _getArrangementStateMachine.Dispose();
                _getArrangementStateMachine = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
