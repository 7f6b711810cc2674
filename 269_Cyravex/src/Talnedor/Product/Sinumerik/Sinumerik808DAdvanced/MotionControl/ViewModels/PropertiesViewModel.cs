/*
 * Backs the motion control properties panel. The four option view models stay null until
 * UpdatedExternally creates fresh ones from the factory. Update only raises a change notification
 * for all properties. The axis texts and flags read the filter model live on each access.
 * HasSelectedPpu has a side effect: when a PPU is selected, it reloads the basic axis count for
 * that PPU and raises a change for BasicAxisCountText. That text therefore reflects the current
 * PPU only after HasSelectedPpu has been read.
 */
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Structure.Options;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Rules;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.ViewModels
{
    internal class PropertiesViewModel : SinumerikViewModelBase
    {
        private readonly ILocalizationService _localizationService;
        private readonly IUpdateHandler _updateHandler;
        private readonly ISinumerik808DataProvider _sinumerikDataProvider;
        private readonly ISinumerikPopupService _sinumerikPopupService;
        private readonly ViewModelFactory _viewModelFactory;
        /// <summary>
        /// Holds 0 until HasSelectedPpu is read with a PPU selected, and keeps its last value when
        /// the PPU is later cleared.
        /// </summary>
        private int _basicAxisCount;

        public EnumOptionViewModel<ApplicationArea> ApplicationArea { get; private set; }

        /// <summary>
        /// The description is built from the number of externally connected axes, not from
        /// RequiredAxes.
        /// </summary>
        public ProgramText AssignedAxesDescription => _localizationService.GetAssignedMainAxesDescription(AssignedMainAxesCount);

        public int AssignedMainAxesCount => _updateHandler.GetFilterModel808DA().ExternallyConnectedAxes;

        public string BasicAxisCountText => _localizationService.GetBasicAxisCountText(_basicAxisCount);

        /// <summary>
        /// True when at least one external axis exists, the same condition that disables the
        /// required axes option.
        /// </summary>
        public bool HasConnectedAxes => AssignedMainAxesCount > 0;

        public bool HasSelectedPpu
        {
            get
            {
                var model = _updateHandler.GetFilterModel808DA();
                var result = model.SelectedPpu != null;
                if (result)
                {
                    // The property getter writes state and raises a notification, so each binding
                    // read refreshes the basic axis count.
                    _basicAxisCount = _sinumerikDataProvider.BasicAxisCount(model.SelectedPpu);
                    OnPropertyChanged("BasicAxisCountText");
                }
                return result;

            }
        }

        public EnumOptionViewModel<Layout> Layout { get; private set; }

        public EnumOptionViewModel<MountingPosition> MountingPosition { get; private set; }

        public ICommand ReadMoreCommand { get; }

        public IntegerOptionViewModel RequiredAxes { get; private set; }

        public PropertiesViewModel(ILocalizationService localizationService, ISinumerik808DataProvider sinumerikDataProvider, ISinumerikPopupService sinumerikPopupService, ViewModelFactory viewModelFactory, IUpdateHandler updateHandler)
        {
            _localizationService = localizationService;
            _sinumerikDataProvider = sinumerikDataProvider;
            _sinumerikPopupService = sinumerikPopupService;
            _viewModelFactory = viewModelFactory;
            _updateHandler = updateHandler;

            // Read more opens the motion control disclaimer popup.
            ReadMoreCommand = new SynchronousDelegateCommand<object>(ReadMoreCommandExecute);
        }

        private void ReadMoreCommandExecute(object obj)
        {
            _sinumerikPopupService.ShowMotionControlDisclaimer();
        }

        public override void Update(IUpdateHandler updateHandler)
        {
            // Refreshes bindings only and keeps the existing option view models.
            OnPropertyChanged(null);
        }

        public override void UpdatedExternally(IUpdateHandler updateHandler)
        {
            // Each external update replaces the option view models with new instances, so bindings
            // to earlier instances no longer follow the model.
            ApplicationArea = _viewModelFactory.ApplicationArea();
            Layout = _viewModelFactory.Layout();
            MountingPosition = _viewModelFactory.MountingPosition();
            RequiredAxes = _viewModelFactory.RequiredAxes();

            OnPropertyChanged(null);
        }
    }
}
