/*
 * Shared base for the load-cycle page view models. It holds the controller, the visibility flags
 * and the chart series. The load-cycle and discretized series are cached separately, so either one
 * can be rebuilt while the other is kept, and CreateCurves merges both into the bound Curves
 * collection. Initialize subscribes the derived class's handler to controller changes before
 * initializing the controller and the gear-ratio view model, and Deinitialize reverses this.
 * Derived constructors must assign GearRatioViewModel, because both methods use it without a null
 * check.
 */
using Cyravex.Base.Ui.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Desktop.Load.UI.Backend.LoadCycle;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Load.UI.Frontend.MechanicalSystems;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Load.UI.Frontend.LoadCycle.ViewModels
{
    public abstract class LoadCycleViewModelBase : NavigatableViewModelBase
    {
        #region Fields
        /// <summary>
        /// Assigned once in the constructor. Derived classes cast it to their concrete controller
        /// type.
        /// </summary>
        protected readonly ILoadCycleBaseController _controller;

        private bool _busyVisible;
        private bool _curveVisible;
        private bool _errorVisible;
        private ObservableCollection<PointSeries> _curves;
        private double _gearboxRatio;

        /// <summary>
        /// The last built series for each curve. CreateCurves combines them on every redraw.
        /// </summary>
        protected IList<PointSeries> _loadCyclePoints;
        protected IList<PointSeries> _discretizedPoints;

        private TransmissionViewModel _gearRatioViewModel;
        #endregion

        public TransmissionViewModel GearRatioViewModel
        {
            get => _gearRatioViewModel;
            set => SetProperty(ref _gearRatioViewModel, value);
        }

        #region Constructor

        /// <summary>
        /// Both caches start as empty curves, so the first redraw has valid series on both sides.
        /// </summary>
        protected LoadCycleViewModelBase(IAxis axis, ILoadCycleBaseController controller, ISizerNavigator navigator, SizerModule module) : base(axis, navigator, module)
        {
            _controller = controller;

            _discretizedPoints = CurvesFactory.CreateEmptyDiscretizedLoadCurve();
            _loadCyclePoints = CurvesFactory.CreateEmptyLoadCycleCurve();
        }

        protected abstract void _controller_ControllerChanged(object sender, string propertyName);
        #endregion

        #region Methods

        /// <summary>
        /// While a service is running, the chart is hidden and the busy indicator is shown. Any
        /// other state hides the indicator and shows the chart only when Curves is non-null and has
        /// at least one series.
        /// </summary>
        protected virtual void SetProgressState(SearchServiceState state)
        {
            var isInProgress = state == SearchServiceState.ServiceIsRunning;
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                if (isInProgress)
                {
                    CurveVisible = false;
                    BusyVisible = true;
                }
                else
                {
                    CurveVisible = Curves?.Count > 0;
                    BusyVisible = false;
                }
            });
        }

        /// <summary>
        /// When ErrorVisible is true, the load-cycle series is reset to an empty list, so only the
        /// discretized series is drawn.
        /// </summary>
        protected void CreateLoadCycleCurve(LoadCycleData loadCycle, double gearbox)
        {
            _loadCyclePoints = new List<PointSeries>();
            if (ErrorVisible == false)
            {

                // A load cycle without a Load is treated as having no segments.
                if (loadCycle?.Load?.LoadSegments.Count > 0)
                {
                    IList<PointSeries> pointlist = CurvesFactory.CreateLoadCycleCurve(loadCycle, false, gearbox);
                    _loadCyclePoints = pointlist;
                }
                else
                {
                    _loadCyclePoints = CurvesFactory.CreateEmptyLoadCycleCurve();
                }
            }

            // Both the load-cycle and the discretized series reach the chart through CreateCurves.
            CreateCurves(_loadCyclePoints, _discretizedPoints);
        }

        /// <summary>
        /// A non-null load replaces the cached series. The chart is redrawn and marked succeeded
        /// only when the first series has points; otherwise the new series appear at the next
        /// redraw. A null load resets the cache to an empty curve and redraws at once.
        /// </summary>
        protected void CreateDiscretizedLoadCurve(DiscretizedLoad discretized)
        {
            if (discretized != null)
            {
                IList<PointSeries> pointlist = CurvesFactory.CreateDiscretizedLoadCurve(discretized);
                _discretizedPoints = pointlist;

                if (_discretizedPoints != null && _discretizedPoints.Count > 0 && _discretizedPoints[0].Points.Any())
                {
                    CreateCurves(_loadCyclePoints, _discretizedPoints);
                    SetProgressState(SearchServiceState.ServiceSucceeded);
                }
            }
            else
            {
                _discretizedPoints = CurvesFactory.CreateEmptyDiscretizedLoadCurve();
                CreateCurves(_loadCyclePoints, _discretizedPoints);
            }
        }

        /// <summary>
        /// Treats a discretized load with zero sections like a missing one. The import view never
        /// calls CreateLoadCycleCurve, so the load-cycle series stays at the empty curve set up in
        /// the constructor.
        /// </summary>
        protected void CreateCuvesForImport()
        {
            if (_controller.DiscretizedLoad != null && _controller.DiscretizedLoad.NumberOfSections > 0)
            {
                _discretizedPoints = CurvesFactory.CreateDiscretizedLoadCurve(_controller.DiscretizedLoad);
            }
            else
            {
                _discretizedPoints = CurvesFactory.CreateEmptyDiscretizedLoadCurve();
            }
            CreateCurves(_loadCyclePoints, _discretizedPoints);
        }

        private void CreateCurves(IList<PointSeries> loadCycle, IList<PointSeries> discretized)
        {
            var series = new List<PointSeries>();

            if (loadCycle != null && loadCycle.Count > 0)
            {
                series.AddRange(loadCycle);
            }

            // A non-empty discretized list is assumed to hold at least two series, which are bound
            // to the chart's Y0 and Y1 axes.
            if (discretized != null && discretized.Count > 0)
            {
                var disc = discretized;
                disc[0].AssociatedAxis = "Y0";
                disc[1].AssociatedAxis = "Y1";

                series.AddRange([.. disc]);
            }

            if (series.Count > 0)
            {
                Curves = new ObservableCollection<PointSeries>(series);
            }
            else
            {
                // With no series at all, Curves becomes null, so SetProgressState keeps the chart
                // hidden.
                Curves = null;
            }
        }
        #endregion

        #region Properties

        public bool CurveVisible
        {
            get
            {
                return _curveVisible;
            }

            set
            {
                SetProperty(ref _curveVisible, value);
            }
        }

        public bool BusyVisible
        {
            get
            {
                return _busyVisible;
            }

            set
            {
                SetProperty(ref _busyVisible, value);
            }
        }

        public ObservableCollection<PointSeries> Curves
        {
            get
            {
                return _curves;
            }

            set
            {
                SetProperty(ref _curves, value);
            }
        }

        public double GearBoxRatio
        {
            get
            {
                return _gearboxRatio;
            }

            set
            {
                SetProperty(ref _gearboxRatio, value);
            }
        }

        public bool ErrorVisible
        {
            get => _errorVisible;
            set => SetProperty(ref _errorVisible, value);
        }

        #endregion

        #region Methods

        public override void Deinitialize()
        {
            // The handler is detached before the controller is deinitialized, so changes raised
            // during teardown no longer reach the view model.
            _controller.ControllerDataChanged -= _controller_ControllerChanged;
            _gearRatioViewModel.Deinitialize();
            _controller.Deinitialize();
        }

        public override void Initialize()
        {
            // Subscribing before the controller's Initialize lets any change it raises during
            // initialization reach the handler.
            _controller.ControllerDataChanged += _controller_ControllerChanged;
            _controller.Initialize();

            _gearRatioViewModel.Initialize();
        }
        #endregion
    }
}
