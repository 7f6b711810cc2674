/*
 * Module-level view model for the potential distribution screen. Refresh reads the current
 * SelectionState and picks a device from it. It then attaches itself to change tracking, sets the
 * model's main device and zoom, and rebuilds one rack view model for each rack of that device.
 * Each change-tracking notification reaches ObserverSubjectUpdated, which runs Refresh again.
 * Reset detaches from change tracking and disposes the racks.
 */
namespace Cyravex.SelectionTool.Product.PotentialDistribution.ViewModel
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Base.Locale;
    using Base.Services;
    using Base.Windows.Prism;
    using static Cyravex.Business.GlobalConstants;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.States;
    using ComponentModel;
    using DesignPatterns;
    using Cyravex.SelectionTool.Product.PotentialDistribution.Model;
    using Transaction;
    using Windows.Clipboard;

    public class PotentialDistributionViewModel : ModuleViewModelBase,
                                                  IObserver
    {
        #region public

        /// <summary>
        /// Shared key: the module uses it for navigation registration and for all three
        /// subscription filters.
        /// </summary>
        public const string ApplikationModuleName = "PotentialDistribution";

        #endregion
        #region private

        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IStatisticsService _statisticsService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IClipboard _clipboard;

        #endregion
        #region internal

        private readonly PotentialDistributionModel _potentialDistributionModel;
        /// <summary>
        /// Created lazily by the PotentialDistributionRack getter; Reset sets it back to null.
        /// </summary>
        private ObservableCollection<PotentialDistributionRackViewModel> _potentialDistributionRack;

        #endregion


        public PotentialDistributionViewModel(IChangeTrackingService changeTrackingService,
                                              IStatisticsService statisticsService,
                                              ILocaleAppComponent localeAppComponent,
                                              IClipboard clipboard
        )
            : base(ApplikationModuleName, null, null)
        {
            _changeTrackingService = changeTrackingService;
            _statisticsService = statisticsService;
            _localeAppComponent = localeAppComponent;
            _clipboard = clipboard;
            // The model is owned here and shared by reference with every rack and slot view model
            // built from it.
            _potentialDistributionModel = new PotentialDistributionModel();
        }

        public PotentialDistributionModel PotentialDistributionModel => _potentialDistributionModel;

        public ObservableCollection<PotentialDistributionRackViewModel> PotentialDistributionRack =>
                 _potentialDistributionRack ??= new ObservableCollection<PotentialDistributionRackViewModel>();

        /// <summary>
        /// Old racks are disposed before the collection is cleared, so their slot view models
        /// release their content before new ones are created.
        /// </summary>
        private void CreatePotentialDistributionRacks()
        {
            foreach (var potentialDistributionRack in PotentialDistributionRack)
            {
                potentialDistributionRack.Dispose();
            }

            PotentialDistributionRack.Clear();

            foreach (var rack in _potentialDistributionModel.SolutionGraph.GetRacks(_potentialDistributionModel.MainDevice))
            {
                PotentialDistributionRack.Add(new PotentialDistributionRackViewModel(rack, _potentialDistributionModel, _clipboard));
            }

            RaisePropertyChanged(nameof(PotentialDistributionRack));
        }

        #region implements IObserver

        /// <summary>
        /// Passes the subject through only when it is a sequence of sequences; any other subject
        /// yields null.
        /// </summary>
        public IEnumerable<IEnumerable<object>> NotificationFilter(object subject, object args)
        {
            return subject as IEnumerable<IEnumerable<object>>;
        }

        #endregion

        #region public override

        public override void Refresh()
        {
            // Any state other than SelectionState counts as an error and throws, rather than
            // leaving the view unchanged.
            var stateSelection = _potentialDistributionModel.StateMachineClientBusiness.GetCurrentState() as SelectionState;
            if (null == stateSelection)
            {
                throw new System.NullReferenceException("currentState");
            }

            // A selected device is used first. Otherwise the parent device of the first selected
            // object is used, when any object is selected.
            var device = stateSelection.SelectedObjects.OfType<Device>().FirstOrDefault() ??
                         (stateSelection.SelectedObjects.Any()
                              ? _potentialDistributionModel.SolutionGraph.GetParent<Device>(stateSelection.SelectedObjects.First())
                              : null);

            // Falls back to the device of DevicesSelectedState; if that state is missing too, the
            // method returns before attaching or rebuilding, so the previous racks stay as they
            // were.
            if (null == device)
            {
                var deviceInModuleSelectedState = _potentialDistributionModel.StateMachineClientBusiness.GetState<DevicesSelectedState>();
                if (null == deviceInModuleSelectedState)
                {
                    return;
                }

                device = deviceInModuleSelectedState.Device;
            }

            // Attachment happens only after a device is found; Reset undoes it with Detach.
            _changeTrackingService.Manager.Attach(this, NotificationFilter);

            _potentialDistributionModel.MainDevice = device;
            // The zoom is set for the new device before the racks are built.
            _potentialDistributionModel.SetDefaultSliderZoom(device);

            CreatePotentialDistributionRacks();

            // Recorded on every refresh, including refreshes caused by change notifications.
            _statisticsService.RecordAsync(StatisticsEventIds.TabOpened_PotentialDistribution,
                                               null,
                                               _localeAppComponent.CurrentCulture.Name);
        }

        public override void Reset()
        {
            // The null-conditional skips detaching when no change tracking service was injected.
            _changeTrackingService?.Manager.Detach(this);

            // The getter creates the collection if needed, so the Clear call below never runs on
            // null.
            foreach (var rack in PotentialDistributionRack)
            {
                rack.Dispose();
            }

            _potentialDistributionRack.Clear();
            _potentialDistributionRack = null;
        }

        /// <summary>
        /// Every change notification rebuilds all racks and slots through a full Refresh.
        /// </summary>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            Refresh();
        }

        #endregion
    }
}
