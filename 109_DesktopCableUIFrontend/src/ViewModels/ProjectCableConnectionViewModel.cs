/*
 * Builds and tears down the per-axis cable-connection view models for the whole project.
 * Initialize wires a 20 ms dispatcher timer and the controller's change event. Each change
 * discards the current axis view models, fetches fresh per-axis controller tuples, and lets the
 * timer create one AxisCableConnectionViewModel per tick. IsPending stays true from the start of a
 * rebuild until a tick finds every tuple turned into a view model. Deinitialize undoes Initialize
 * and deinitializes each axis view model before clearing the list.
 */
using System.Collections.ObjectModel;
using System.Linq;

using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;

using Microsoft.Practices.Prism.Mvvm;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;


namespace Desktop.Cable.UI.Frontend.ViewModels
{
    public class ProjectCableConnectionViewModel : BindableBase, IViewModel
    {
        private ISizerPluginPopUpService PopupService { get; }
        public ISizerNavigationService NavigationService { get; }
        public ISizerNavigator SizerNavigator { get; }

        public ISizerModuleNameResolver ModuleNameResolver { get; }

        public ICableProductMigratorFactory CableProductMigratorFactory { get; }

        public IProject Project { get; }
        public IProjectCableConnectionController ProjectCableConnectionController { get; }

        /// <summary>
        /// Created in Initialize, so it is null before that.
        /// </summary>
        private CableOverviewToolbarViewModel _toolbarViewModel;

        public CableOverviewToolbarViewModel Toolbar
        {
            get => _toolbarViewModel;
            set => SetProperty(ref this._toolbarViewModel, value);
        }

        private readonly ISizerDesktopGlobalization _globalization;

        private bool _isPending;

        public bool IsPending
        {
            get => this._isPending;
            set => SetProperty(ref this._isPending, value);
        }

        public ObservableCollection<AxisCableConnectionViewModel> AxisCableConnectionViewModels { get; } =
            new ObservableCollection<AxisCableConnectionViewModel>();

        /// <summary>
        /// Creates the axis view models step by step on the dispatcher thread; its Tick handler and
        /// interval are set in Initialize.
        /// </summary>
        private readonly System.Windows.Threading.DispatcherTimer _dispatcherTimer =
            new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// One tuple per axis from the project controller: the axis, its connection controller, the
        /// power selection dialog controller and five signal selection dialog controllers. It is
        /// null before the first rebuild and while a rebuild is resetting.
        /// </summary>
        private (IAxis,
            IAxisCableConnectionController,
            IConnectionSelectionDialogController<PowerConnectionSelection>,
            IConnectionSelectionDialogController<SignalConnectionSelection>,
            IConnectionSelectionDialogController<SignalConnectionSelection>,
            IConnectionSelectionDialogController<SignalConnectionSelection>,
            IConnectionSelectionDialogController<SignalConnectionSelection>,
            IConnectionSelectionDialogController<SignalConnectionSelection>)[] _axisCableConnectionControllers;

        public ProjectCableConnectionViewModel(IProjectCableConnectionController projectCableConnectionController,
            IProject project,
            ISizerPluginPopUpService popupService, ISizerDesktopGlobalization globalization,
            ISizerNavigationService navigationService,
            ISizerNavigator sizerNavigator,
            ISizerModuleNameResolver moduleNameResolver, ICableProductMigratorFactory cableProductMigratorFactory)
        {
            ProjectCableConnectionController = projectCableConnectionController;
            this.Project = project;
            this.PopupService = popupService;
            NavigationService = navigationService;
            SizerNavigator = sizerNavigator;
            this.ModuleNameResolver = moduleNameResolver;
            CableProductMigratorFactory = cableProductMigratorFactory;
            this._globalization = globalization;
        }

        private void OnProjectCableConnectionChanged(object sender, System.EventArgs e)
        {
            this.UpdateProjectCableConnection();
        }

        private int _axisNumber;

        /// <summary>
        /// Builds at most one axis view model per tick, so the dispatcher can handle other work
        /// between steps. The current count of the list is the index of the next tuple: with three
        /// tuples, ticks one to three add view models 0, 1 and 2, and the fourth tick finds the
        /// counts equal and ends pending. The timer keeps running, and later ticks return at the
        /// same check.
        /// </summary>
        private void OnTimer(object sender, System.EventArgs e)
        {
            if (this._axisCableConnectionControllers is null)
            {
                this.IsPending = false;
                return;
            }

            if (this._axisCableConnectionControllers.Length == this.AxisCableConnectionViewModels.Count)
            {
                this.IsPending = false;
                return;
            }

            var item = this._axisCableConnectionControllers[this.AxisCableConnectionViewModels.Count];
            var axis = item.Item1;
            IAxisCableConnectionController axisCableConnectionController = item.Item2;
            IConnectionSelectionDialogController<PowerConnectionSelection>
                powerCableConnectionSelectionDialogController = item.Item3;
            IConnectionSelectionDialogController<SignalConnectionSelection>
                signalCableConnectionSelectionDialogControllerCu1 = item.Item4;
            IConnectionSelectionDialogController<SignalConnectionSelection>
                signalCableConnectionSelectionDialogControllerCu2 = item.Item5;
            IConnectionSelectionDialogController<SignalConnectionSelection>
                signalCableConnectionSelectionDialogControllerCu3 = item.Item6;
            IConnectionSelectionDialogController<SignalConnectionSelection>
                signalCableConnectionSelectionDialogControllerCu4 = item.Item7;
            // A value tuple of eight elements keeps its eighth in Rest, so Rest.Item1 is the fifth
            // signal controller.
            IConnectionSelectionDialogController<SignalConnectionSelection>
                signalCableConnectionSelectionDialogControllerCu5 = item.Rest.Item1;
            // The desktop globalization is cast to ISizerGlobalization for the axis view model;
            // the cast throws if the instance does not implement that interface.
            AxisCableConnectionViewModel viewModel = new AxisCableConnectionViewModel(
                axisCableConnectionController,
                powerCableConnectionSelectionDialogController,
                signalCableConnectionSelectionDialogControllerCu1,
                signalCableConnectionSelectionDialogControllerCu2,
                signalCableConnectionSelectionDialogControllerCu3,
                signalCableConnectionSelectionDialogControllerCu4,
                signalCableConnectionSelectionDialogControllerCu5,
                (ISizerGlobalization)this._globalization,
                PopupService,
                NavigationService,
                SizerNavigator,
                ModuleNameResolver,
                this.Project,
                axis, CableProductMigratorFactory);
            AxisCableConnectionViewModels.Add(viewModel);
            // Initialize runs only after the view model is already in the bound collection.
            viewModel.Initialize();
            this._axisNumber++;
        }

        /// <summary>
        /// The timer is stopped and the tuple array cleared before the old view models are
        /// deinitialized and removed, so no tick can add to a list that is being emptied. The timer
        /// restarts before the new tuples are fetched; a tick that still finds the array null ends
        /// pending and returns, and a later tick picks up the new array.
        /// </summary>
        private void UpdateProjectCableConnection()
        {
            this.IsPending = true;
            this._dispatcherTimer.Stop();
            this._axisCableConnectionControllers = null;
            DeinitializeAxisCableConnectionViewModels();
            AxisCableConnectionViewModels.Clear();
            this._axisNumber = 0;
            this._dispatcherTimer.Start();
            this._axisCableConnectionControllers = ProjectCableConnectionController.CreateAxisCableConnectionControllers()
                .ToArray();
        }

        /// <summary>
        /// Lets each axis view model release its own setup before the list drops it.
        /// </summary>
        private void DeinitializeAxisCableConnectionViewModels()
        {
            foreach (AxisCableConnectionViewModel axisCableConnectionViewModel in AxisCableConnectionViewModels)
            {
                axisCableConnectionViewModel.Deinitialize();
            }
        }

        public void Initialize()
        {
            // Tick and the change handler are attached here, so nothing is rebuilt before
            // Initialize. Deinitialize detaches both.
            this._dispatcherTimer.Tick += OnTimer;
            this._dispatcherTimer.Interval = new System.TimeSpan(0, 0, 0, 0, 20);
            Toolbar = new CableOverviewToolbarViewModel(PopupService, this._globalization, Project);
            this.ProjectCableConnectionController.ProjectCableConnectionChanged += OnProjectCableConnectionChanged;
            ProjectCableConnectionController.Initialize();
        }

        /// <summary>
        /// The change event is unhooked first so no rebuild can start during teardown. The timer is
        /// then stopped and detached, and only after that are the axis view models deinitialized
        /// and removed.
        /// </summary>
        public void Deinitialize()
        {
            this.ProjectCableConnectionController.ProjectCableConnectionChanged -= OnProjectCableConnectionChanged;
            ProjectCableConnectionController.Deinitialize();
            this._dispatcherTimer.Stop();
            this._dispatcherTimer.Tick -= OnTimer;
            DeinitializeAxisCableConnectionViewModels();
            AxisCableConnectionViewModels.Clear();
        }
    }
}
