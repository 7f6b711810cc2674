using System;
using System.Collections.ObjectModel;
using System.Windows;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Mvvm;
using Desktop.Load.UI.Backend.LoadCharacteristic;
using Cyravex.Base.Ui.Controls;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels
{
    /// <summary>
    /// Die ViewModel-Klasse für die Kurven der Lastkennlinie.
    /// </summary>
    public class LoadCharacteristicCurveViewModel : ValidatableBase
    {
        #region Felder

        /// <summary>
        /// Der Controller für die Lastkennlinie.
        /// </summary>
        private readonly LoadCharacteristicCurvesControllerStrategy _loadCharacteristicCurvesControllerStrategy;

        /// <summary>
        /// Der Zustandsautomat für das Erstellen der Lastkennlinie.
        /// </summary>
        private readonly ControllerStateMachine<ISS_CreateLoadCharacteristicCurves, CreateLoadCharacteristicCurvesInput, CreateLoadCharacteristicCurvesResult>
            _createCurvesControllerStateMachine;

        /// <summary>
        /// Gibt an, ob die Kurven erstellt werden
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// Die Lastkennlinie.
        /// </summary>
        private ObservableCollection<PointSeries> _curves;

        /// <summary>
        /// Die Sichtbarkeit der Kurven
        /// </summary>
        private Visibility _curveVisibility;

        /// <summary>
        /// Gibt an, ob die Lastkennlinie angezeigt werden kann.
        /// </summary>
        private bool _isValid;

        /// <summary>
        /// Gibt die Sichtbarkeit des Fehlertextes an.
        /// </summary>
        private Visibility _errorTextVisibility;

        #endregion

        #region Constructor and destructor

        /// <summary>
        /// Initialisiert die ViewModel-Klasse für die Lastkennlinie.
        /// </summary>
        /// <param name="axis">Die im Kontext dargestellte Achse.</param>
        /// <param name="changeObserver">Der ChangeObserver.</param>
        /// <param name="createLoadCharacteristicCurvesService">Der Service für das Erstellen der Lastkennlinie.</param>
        /// <param name="logger"> Der Logger.</param>
        public LoadCharacteristicCurveViewModel(
            IAxis axis,
            IChangeObserver changeObserver,
            ISS_CreateLoadCharacteristicCurves createLoadCharacteristicCurvesService,
            ISizerLogger logger)
        {
            // The strategy is created here and owned by this view model; its events drive all
            // state below.
            _loadCharacteristicCurvesControllerStrategy =
                new LoadCharacteristicCurvesControllerStrategy(axis, changeObserver);

            // The error hint starts hidden until a first result arrives.
            _errorTextVisibility = Visibility.Hidden;

            _createCurvesControllerStateMachine = new ControllerStateMachine<ISS_CreateLoadCharacteristicCurves, CreateLoadCharacteristicCurvesInput, CreateLoadCharacteristicCurvesResult>(
                createLoadCharacteristicCurvesService,
                _loadCharacteristicCurvesControllerStrategy,
                logger);

            // Handlers are subscribed for the object's lifetime; Deinitialize does not unsubscribe
            // them.
            _loadCharacteristicCurvesControllerStrategy.CurvesChanged += OnCurvesChanged;
            _loadCharacteristicCurvesControllerStrategy.StateChanged += OnStateChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Ruft ab oder legt fest, ob die Kurven gerade erstellt werden.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        /// <summary>
        /// Gibt oder setzt die Kurven.
        /// </summary>
        public ObservableCollection<PointSeries> Curves
        {
            get { return _curves; }
            set { SetProperty(ref _curves, value); }
        }

        /// <summary>
        /// Gibt oder setzt die Sichtbarkeit der Kurven.
        /// </summary>
        public Visibility CurveVisibility
        {
            get
            {
                return _curveVisibility;
            }
            set
            {
                SetProperty(ref _curveVisibility, value);
            }
        }

        /// <summary>
        /// Gibt oder setzt die Sichtbarkeit des Fehlerlabels.
        /// </summary>
        public Visibility ErrorTextVisibility
        {
            get { return _errorTextVisibility; }
            set { SetProperty(ref _errorTextVisibility, value); }
        }

        /// <summary>
        /// Ruft ab oder legt fest, ob die Kurve angezeigt werden kann.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            set { SetProperty(ref _isValid, value); }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Initialisiert die ViewModel-Klasse.
        /// </summary>
        public void Initialize()
        {
            _createCurvesControllerStateMachine.Initialize();
        }

        /// <summary>
        /// Deintialisiert die gesamte ViewModel-Klasse.
        /// </summary>
        public void Deinitialize()
        {
            _createCurvesControllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Eventhandler für die Zustandsänderung der Strategie.
        /// </summary>
        /// <param name="sender">Der Auslöser der Änderung.</param>
        /// <param name="eventArgs">Die Änderungsargumente.</param>
        private void OnStateChanged(object sender, EventArgs eventArgs)
        {
            // Only the two calculation states mark the view as busy; ReadData and every other
            // state count as idle.
            switch (_loadCharacteristicCurvesControllerStrategy.State)
            {
                case SearchServiceState.ServiceIsRunning:
                case SearchServiceState.Pending:
                    IsBusy = true;
                    break;
                case SearchServiceState.ServiceSucceeded:
                    IsBusy = false;
                    break;
                default:
                    IsBusy = false;
                    break;
            }

            // Bei der Berechnung wird das Handling nur gemacht, wenn die Berechnung beendet ist
            if (!IsBusy)
            {
                OnCurvesChanged(sender, eventArgs);
            }
        }

        /// <summary>
        /// Eventhandler für die Änderung der Lastkennlinie in der Strategie.
        /// </summary>
        /// <param name="sender">Der Auslöser der Änderung.</param>
        /// <param name="e">Die Änderungsargumente.</param>
        private void OnCurvesChanged(object sender, EventArgs e)
        {
            // While a calculation runs, the stale chart and error hint are cleared so old results
            // are never shown next to a pending one.
            if (_isBusy)
            {
                CurveVisibility = Visibility.Hidden;
                ErrorTextVisibility = Visibility.Hidden;
                Curves = null;
                return;
            }

            // Validity is read before the series are built, because the error hint depends on
            // both.
            IsValid = _loadCharacteristicCurvesControllerStrategy.IsValid;

            // Null curve data gives an empty series list, which hides the chart.
            var newSeries = LoadCharacteristicCurveFactory.CreateSeries(_loadCharacteristicCurvesControllerStrategy.Curves?.CurveDataSeriesCollection);

            // A new collection replaces the old one instead of being updated in place, so bindings
            // receive a single change notification.
            Curves = new ObservableCollection<PointSeries>(newSeries);

            CurveVisibility = newSeries.Count > 0 ? Visibility.Visible : Visibility.Hidden;

            // The error hint shows whenever the load characteristic is invalid, with or without
            // curves.
            ErrorTextVisibility = !IsValid ? Visibility.Visible : Visibility.Hidden;
        }

        #endregion
    }
}
