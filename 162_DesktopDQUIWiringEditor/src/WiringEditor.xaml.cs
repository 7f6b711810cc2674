/*
 * A WPF user control that shows endpoint devices and draws connections between their ports on a
 * canvas. Endpoints and connections arrive through dependency properties. An endpoint change or a
 * base-line count change queues a background dispatcher pass that collects the rendered
 * EndpointDeviceControl children, raises EndpointControlsChanged, rebuilds every UI connection and
 * refreshes diagnostics. Loaded attaches input handlers on the control, the main window and
 * EventClassHandlingManager, and creates interactive wiring when it is enabled; Unloaded detaches
 * them and drops wiring and diagnostics. Mouse, wheel and key input goes to interactive wiring
 * first, then falls back to selection, zoom, deletion and the host's configure command.
 */
using Desktop.Common.UI.Extensions;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Desktop.DQ.UI.WiringEditor.Connections;
using Desktop.DQ.UI.WiringEditor.Connections.BaseLines;
using Desktop.DQ.UI.WiringEditor.Controls;
using Desktop.DQ.UI.WiringEditor.Diagnostics;
using Desktop.DQ.UI.WiringEditor.Helpers;
using Desktop.DQ.UI.WiringEditor.Interactivity;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons.DriveCliq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace Desktop.DQ.UI.WiringEditor
{
    /// <summary>
    /// The wiring editor.
    /// </summary>
    public partial class WiringEditor : UserControl
    {
        /// <summary>
        /// A change rebuilds the editor only when the new value is non-null. Setting it to null
        /// leaves the current endpoint controls and connections in place.
        /// </summary>
        public static readonly DependencyProperty EndpointsSourceProperty =
            DependencyProperty.Register(nameof(EndpointsSource), typeof(IEnumerable), typeof(WiringEditor), new PropertyMetadata(OnEndpointsSourceChanged));

        /// <summary>
        /// The callback rebuilds connections only when the control is loaded and the new value is
        /// non-null. A value set before load is drawn by the update pass that OnLoaded queues.
        /// </summary>
        public static readonly DependencyProperty ConnectionsSourceProperty =
            DependencyProperty.Register(nameof(ConnectionsSource), typeof(IEnumerable), typeof(WiringEditor), new PropertyMetadata(OnConnectionsSourceChanged));

        /// <summary>
        /// The callback highlights the canvas connection whose Id matches. A value that is not a
        /// ConnectionViewModel passes a null Id.
        /// </summary>
        public static readonly DependencyProperty SelectedConnectionProperty =
            DependencyProperty.Register(nameof(SelectedConnection), typeof(object), typeof(WiringEditor), new PropertyMetadata(OnSelectedConnectionChanged));

        /// <summary>
        /// Marked NotDataBindable, so it cannot be a binding target. It has no change callback and
        /// is read only in OnLoaded, so a new value takes effect at the next load.
        /// </summary>
        public static readonly DependencyProperty EnableInteractiveWiringProperty =
            DependencyProperty.Register(nameof(EnableInteractiveWiring), typeof(bool), typeof(WiringEditor), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.NotDataBindable));

        /// <summary>
        /// Mirrors InteractiveWiring.StateChanged through OnInteractiveWiringStateChanged.
        /// </summary>
        public static readonly DependencyProperty IsInteractiveWiringInProgressProperty =
            DependencyProperty.Register(nameof(IsInteractiveWiringInProgress), typeof(bool), typeof(WiringEditor), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The callback creates diagnostics when the value turns true and tears them down when it
        /// turns false.
        /// </summary>
        public static readonly DependencyProperty EnableDiagnosticsProperty =
            DependencyProperty.Register(nameof(EnableDiagnostics), typeof(bool), typeof(WiringEditor), new PropertyMetadata(false, OnEnableDiagnosticsChanged));

        /// <summary>
        /// Starts at 1.0. It divides mouse positions into content coordinates in
        /// OnPreviewMouseMove, and OnFitToScreen multiplies it.
        /// </summary>
        public static readonly DependencyProperty ZoomLevelProperty =
            DependencyProperty.Register(nameof(ZoomLevel), typeof(double), typeof(WiringEditor), new PropertyMetadata(1.0));

        public static readonly DependencyProperty FitToScreenCommandProperty =
            DependencyProperty.Register(nameof(FitToScreenCommand), typeof(ICommand), typeof(WiringEditor));

        /// <summary>
        /// Uses direct routing, so only handlers on this editor receive it. It is raised in every
        /// update pass, right after _endpointControls is refreshed.
        /// </summary>
        public static readonly RoutedEvent EndpointControlsChangedEvent =
            EventManager.RegisterRoutedEvent(nameof(EndpointControlsChanged), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(WiringEditor));

        public static readonly DependencyProperty EnableToolbarProperty =
            DependencyProperty.Register(nameof(EnableToolbar), typeof(bool), typeof(WiringEditor), new PropertyMetadata(true));

        /// <summary>
        /// Passed to InteractiveWiring when the control loads. A command assigned later reaches
        /// wiring only after the next load.
        /// </summary>
        public static readonly DependencyProperty CreateConnectionCommandProperty =
            DependencyProperty.Register(nameof(CreateConnectionCommand), typeof(ICommand), typeof(WiringEditor));

        /// <summary>
        /// Executed with the selected connection's Id when Delete is pressed, and only if
        /// CanExecute allows it.
        /// </summary>
        public static readonly DependencyProperty DeleteConnectionCommandProperty =
            DependencyProperty.Register(nameof(DeleteConnectionCommand), typeof(ICommand), typeof(WiringEditor));

        /// <summary>
        /// Executed with a connection's Id when that connection is double-clicked, and only if
        /// CanExecute allows it.
        /// </summary>
        public static readonly DependencyProperty ConfigureConnectionCommandProperty =
            DependencyProperty.Register(nameof(ConfigureConnectionCommand), typeof(ICommand), typeof(WiringEditor));

        /// <summary>
        /// A snapshot of the EndpointDeviceControl visual children. It is replaced in each update
        /// pass and cleared at unload. GetUIEndpoint and diagnostics read it, so before the first
        /// pass both find nothing.
        /// </summary>
        private List<EndpointDeviceControl> _endpointControls;
        /// <summary>
        /// Non-null only between load and unload, and only when EnableInteractiveWiring was true at
        /// load. Every input handler checks it for null before using it.
        /// </summary>
        private InteractiveWiring _interactiveWiring;
        /// <summary>
        /// Non-null while EnableDiagnostics is true and the control is loaded.
        /// </summary>
        private WiringEditorDiagnostics _diagnostics;

        /// <summary>
        /// Gets or sets the endpoint source.
        /// </summary>
        public IEnumerable EndpointsSource
        {
            get => (IEnumerable)GetValue(EndpointsSourceProperty);
            set => SetValue(EndpointsSourceProperty, value);
        }

        /// <summary>
        /// Gets or sets the connections source.
        /// </summary>
        public IEnumerable ConnectionsSource
        {
            get => (IEnumerable)GetValue(ConnectionsSourceProperty);
            set => SetValue(ConnectionsSourceProperty, value);
        }

        public object SelectedConnection
        {
            get => GetValue(SelectedConnectionProperty);
            set => SetValue(SelectedConnectionProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether interactive wiring is active.
        /// </summary>
        public bool EnableInteractiveWiring
        {
            get => (bool)GetValue(EnableInteractiveWiringProperty);
            set => SetValue(EnableInteractiveWiringProperty, value);
        }

        /// <summary>
        /// Gets a value indicating whether interactive wiring is in progress.
        /// </summary>
        public bool IsInteractiveWiringInProgress
        {
            get => (bool)GetValue(IsInteractiveWiringInProgressProperty);
            private set => SetValue(IsInteractiveWiringInProgressProperty, value);
        }

        /// <summary>
        /// Gets a value indicating whether diagnostics can be set.
        /// </summary>
        public bool IsDiagnosticsAvailable
        {
            get;
        }

        /// <summary>
        /// Gets or sets a value indicating whether diagnostics are active.
        /// </summary>
        public bool EnableDiagnostics
        {
            get => (bool)GetValue(EnableDiagnosticsProperty);
            set => SetValue(EnableDiagnosticsProperty, value);
        }

        public double ZoomLevel
        {
            get => (double)GetValue(ZoomLevelProperty);
            set => SetValue(ZoomLevelProperty, value);
        }

        public ICommand FitToScreenCommand
        {
            get => (ICommand)GetValue(FitToScreenCommandProperty);
            set => SetValue(FitToScreenCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the toolbar is active.
        /// </summary>
        public bool EnableToolbar
        {
            get => (bool)GetValue(EnableToolbarProperty);
            set => SetValue(EnableToolbarProperty, value);
        }

        /// <summary>
        /// Handlers are stored in the routed-event system under EndpointControlsChangedEvent rather
        /// than in a delegate field.
        /// </summary>
        public event RoutedEventHandler EndpointControlsChanged
        {
            add => AddHandler(EndpointControlsChangedEvent, value);
            remove => RemoveHandler(EndpointControlsChangedEvent, value);
        }

        public ICommand CreateConnectionCommand
        {
            get => (ICommand)GetValue(CreateConnectionCommandProperty);
            set => SetValue(CreateConnectionCommandProperty, value);
        }

        public ICommand DeleteConnectionCommand
        {
            get => (ICommand)GetValue(DeleteConnectionCommandProperty);
            set => SetValue(DeleteConnectionCommandProperty, value);
        }

        public ICommand ConfigureConnectionCommand
        {
            get => (ICommand)GetValue(ConfigureConnectionCommandProperty);
            set => SetValue(ConfigureConnectionCommandProperty, value);
        }

        /// <summary>
        /// Created once in the constructor from the top and bottom base-line containers. It is
        /// shared with each diagnostics instance.
        /// </summary>
        internal BaseLineManager BaseLineManager
        {
            get;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WiringEditor"/> class.
        /// </summary>
        public WiringEditor()
        {
            // Must run first, because it assigns the PART_ fields used on the next line.
            InitializeComponent();

            BaseLineManager = new BaseLineManager(this.PART_TopBaseLineContainer, this.PART_BottomBaseLineContainer);

            _endpointControls = new List<EndpointDeviceControl>();
            // Set as a local value here, so toolbar controls can bind to it.
            FitToScreenCommand = new DelegateCommand(OnFitToScreen);

            // Handlers are attached per load rather than here, so a control that is loaded and
            // unloaded again does not keep window or static subscriptions while it is off screen.
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.PreviewKeyDown += OnPreviewKeyDown;
            this.PreviewMouseMove += OnPreviewMouseMove;
            this.PreviewMouseWheel += OnPreviewMouseWheel;
            this.PreviewMouseDoubleClick += OnPreviewMouseDoubleClick;
            // A base-line count change queues an update that keeps the existing base lines
            // (resetBaseLines false).
            BaseLineManager.BaseLineCountChanged += OnBaseLineCountChanged;

            // Guards hosts that have no WPF Application object. In that case no window-level
            // button-up handlers are attached.
            if (System.Windows.Application.Current != null)
            {
                // Button-up is taken from the main window, so a release outside the editor still
                // reaches OnPreviewMouseLeftButtonUp, which can then cancel wiring.
                System.Windows.Application.Current.MainWindow.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
                System.Windows.Application.Current.MainWindow.PreviewMouseRightButtonUp += OnPreviewMouseRightButtonUp;
            }

            // These are static events. The unsubscribe in OnUnloaded is what keeps them from
            // holding this editor alive.
            EventClassHandlingManager.UIConnectionPreviewMouseMove += OnPreviewMouseMove;
            EventClassHandlingManager.PortControlPreviewMouseMove += OnPreviewMouseMove;

            // Diagnostics dropped at unload are set up again while the property stays on.
            if (this.EnableDiagnostics && _diagnostics == null)
            {
                _diagnostics = new WiringEditorDiagnostics(this.BaseLineManager, this.PART_DiagnosticsCanvas);
            }

            // The pass runs later at background priority, so interactive wiring created just below
            // already exists when connections are rebuilt.
            UpdateAsync(resetBaseLines: true);

            if (this.EnableInteractiveWiring)
            {
                _interactiveWiring = new InteractiveWiring(this.PART_UIConnectionCanvas, this.CreateConnectionCommand);
                _interactiveWiring.StateChanged += OnInteractiveWiringStateChanged;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // This mirrors every subscription made in OnLoaded; keep both lists in step.
            this.PreviewKeyDown -= OnPreviewKeyDown;
            this.PreviewMouseMove -= OnPreviewMouseMove;
            this.PreviewMouseWheel -= OnPreviewMouseWheel;
            this.PreviewMouseDoubleClick -= OnPreviewMouseDoubleClick;
            BaseLineManager.BaseLineCountChanged -= OnBaseLineCountChanged;

            if (System.Windows.Application.Current != null)
            {
                System.Windows.Application.Current.MainWindow.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
                System.Windows.Application.Current.MainWindow.PreviewMouseRightButtonUp -= OnPreviewMouseRightButtonUp;
            }

            EventClassHandlingManager.UIConnectionPreviewMouseMove -= OnPreviewMouseMove;
            EventClassHandlingManager.PortControlPreviewMouseMove -= OnPreviewMouseMove;

            // Wiring is cancelled before the field is cleared, so a wiring in progress is ended
            // rather than left behind.
            _endpointControls.Clear();
            if (_interactiveWiring != null)
            {
                _interactiveWiring.StateChanged -= OnInteractiveWiringStateChanged;
                _interactiveWiring?.CancelWiring();
                _interactiveWiring = null;
            }
            _diagnostics?.Deinitialize(false);
            _diagnostics = null;
        }

        private static void OnEndpointsSourceChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // A null value is ignored.
            if (e.NewValue != null)
            {
                var wiringEditor = (WiringEditor)depObj;
                wiringEditor.UpdateAsync(resetBaseLines: true);
            }
        }

        private static void OnConnectionsSourceChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var wiringEditor = (WiringEditor)depObj;
            // Before load, _endpointControls is still empty and no connection could be attached.
            // OnLoaded's pass covers that case.
            if (wiringEditor.IsLoaded && e.NewValue != null)
            {
                wiringEditor.UpdateUIConnections(resetBaseLines: true);
            }
        }

        private static void OnSelectedConnectionChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var connection = e.NewValue as ConnectionViewModel;
            var wiringEditor = (WiringEditor)depObj;

            wiringEditor.PART_UIConnectionCanvas.SelectUIConnection(connection?.Id);
        }

        private void OnBaseLineCountChanged(object sender, EventArgs e)
        {
            UpdateAsync(resetBaseLines: false);
        }

        private void UpdateAsync(bool resetBaseLines)
        {
            // Background priority places this after pending layout and render work, so the
            // endpoint controls generated for EndpointsSource are in the visual tree when they are
            // searched.
            this.Dispatcher.InvokeAsync(() =>
            {
                _endpointControls = this.PART_Endpoints.FindVisualChildren<EndpointDeviceControl>().ToList();
                // Raised before connections are rebuilt, so handlers see the new endpoint list
                // first.
                this.RaiseEvent(new RoutedEventArgs(EndpointControlsChangedEvent));

                UpdateUIConnections(resetBaseLines);
                _diagnostics?.Update(_endpointControls);
            }, DispatcherPriority.Background);
        }

        private void UpdateUIConnections(bool resetBaseLines)
        {
            // Existing connections are deleted before the early return below, so an empty source
            // still leaves the canvas cleared.
            PART_UIConnectionCanvas.DeleteAllUIConnections(resetBaseLines);

            if (!_endpointControls.Any() || ConnectionsSource == null)
            {
                return;
            }

            // Cast throws InvalidCastException if any item is not a ConnectionViewModel.
            foreach (var connection in ConnectionsSource.Cast<ConnectionViewModel>())
            {
                // GetUIEndpoint returns null when the device or port is not found, and that null
                // is passed to CreateUIConnection as it is.
                var endpointUIModuleEnd = this.GetUIEndpoint(connection.ModuleEnd?.Id, connection.ModuleEndPort);
                var endpointUIMotorEnd = this.GetUIEndpoint(connection.MotorEnd?.Id, connection.MotorEndPort);

                PART_UIConnectionCanvas.CreateUIConnection(connection, endpointUIModuleEnd, endpointUIMotorEnd);
            }
        }

        private static void OnEnableDiagnosticsChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var wiringEditor = (WiringEditor)depObj;
            // Turning diagnostics on builds a fresh instance and feeds it the current endpoint
            // controls right away, rather than waiting for the next update pass.
            if ((bool)e.NewValue)
            {
                wiringEditor._diagnostics = new WiringEditorDiagnostics(wiringEditor.BaseLineManager, wiringEditor.PART_DiagnosticsCanvas);
                wiringEditor._diagnostics.Update(wiringEditor._endpointControls);
            }
            else
            {
                wiringEditor._diagnostics?.Deinitialize(true);
                wiringEditor._diagnostics = null;
            }
        }

        private void OnFitToScreen()
        {
            // The parent view's height sets the vertical target. Without a NavigatableView
            // ancestor, the zoom is left unchanged.
            var parentView = this.FindVisualParent<NavigatableView>();
            if(parentView is null)
            {
                return;
            }

            var zoomFactorX = this.PART_ScrollViewer.ActualWidth / this.PART_ScrollViewer.ExtentWidth;
            // Worked example: a 1000-high parent gives 600, and a 500-high extent gives a Y factor
            // of 1.2. An 800-wide viewport over a 1600-wide extent gives an X factor of 0.5. The
            // smaller one, 0.5, scales the current zoom.
            var zoomFactorY = (parentView.ActualHeight * 0.6) / this.PART_ScrollViewer.ExtentHeight;
            var scaleFactor = Math.Min(zoomFactorX, zoomFactorY);

            // The factor is relative, so it scales the current zoom rather than replacing it.
            this.ZoomLevel *= scaleFactor;
        }

        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only the Control key by itself counts. With Ctrl+Shift, for example, the wheel is
            // left to the scroll viewer.
            if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Delta > 0)
                {
                    this.PART_Toolbar.PART_ZoomControl.IncreaseZoomLevelCommand.Execute(null);
                }
                else if (e.Delta < 0)
                {
                    this.PART_Toolbar.PART_ZoomControl.DecreaseZoomLevelCommand.Execute(null);
                }

                // Marked handled so the scroll viewer does not also scroll on the same wheel step.
                e.Handled = true;
            }
        }

        private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs args)
        {
            // Every left-button release in the main window arrives here. A release outside the
            // scroll viewer cancels wiring and leaves the selection untouched.
            if (HasClickedOutSideOfControlArea(args))
            {
                _interactiveWiring?.CancelWiring();
                return;
            }

            // If wiring consumed the click, the selection is cleared. Otherwise the clicked
            // UIConnection is selected, or the selection is cleared when the source is not a
            // UIConnection.
            if (_interactiveWiring?.TryHandleMouseLeftButtonUp(args.OriginalSource) == true)
            {
                this.OnUIConnectionSelected(null);
            }
            else
            {
                this.OnUIConnectionSelected(args.OriginalSource as UIConnection);
            }
        }

        private void OnPreviewMouseRightButtonUp(object sender, MouseButtonEventArgs args)
        {
            _interactiveWiring?.TryHandleMouseRightButtonUp();
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs args)
        {
            if (_interactiveWiring != null)
            {
                // The viewport position plus the scroll offset, divided by zoom, gives unscaled
                // content coordinates. For example, X 100 with offset 300 at zoom 2 gives 200.
                var mousePosition = args.GetPosition(PART_ScrollViewer);
                var scrollViewerMousePositionX = (mousePosition.X + PART_ScrollViewer.ContentHorizontalOffset) / ZoomLevel;
                var scrollViewerMousePositionY = (mousePosition.Y + PART_ScrollViewer.ContentVerticalOffset) / ZoomLevel;
                var scrollViewerMousePosition = new Point(scrollViewerMousePositionX, scrollViewerMousePositionY);
                _interactiveWiring.TryHandleMouseMove(args.OriginalSource, scrollViewerMousePosition);
            }
        }

        private void OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs args)
        {
            // The walk up the visual tree lets a double-click on any child visual of a connection
            // count as a click on that connection.
            var uiConnection = (args.OriginalSource as DependencyObject)?.FindVisualParent<UIConnection>();
            if (uiConnection != null && this.ConfigureConnectionCommand.CanExecute(uiConnection.Id))
            {
                this.ConfigureConnectionCommand.Execute(uiConnection.Id);
            }
        }

        private void OnPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs args)
        {
            // Interactive wiring sees each key first. A key it handles never reaches the Delete
            // logic.
            if(_interactiveWiring?.TryHandleKeyDown(args.Key) == true)
            {
                return;
            }

            if (args.Key == Key.Delete)
            {
                // After a successful delete, the selection is cleared so no highlight points at
                // the removed connection.
                if (this.PART_UIConnectionCanvas.SelectedUIConnection != null && DeleteConnectionCommand.CanExecute(this.PART_UIConnectionCanvas.SelectedUIConnection.Id))
                {
                    DeleteConnectionCommand.Execute(this.PART_UIConnectionCanvas.SelectedUIConnection.Id);
                    OnUIConnectionSelected(null);
                }
            }
        }

        /// <summary>
        /// Sets the property directly through SetValue, so bindings see the wiring state as it
        /// changes.
        /// </summary>
        private void OnInteractiveWiringStateChanged(object sender, bool isWiringInProgress) => this.SetValue(IsInteractiveWiringInProgressProperty, isWiringInProgress);

        private void OnUIConnectionSelected(UIConnection uiConnection)
        {
            PART_UIConnectionCanvas.SelectUIConnection(uiConnection?.Id);

            // Maps the canvas Id back to its view model. FirstOrDefault yields null when no
            // connection in the source has that Id.
            this.SelectedConnection = uiConnection != null ? this.ConnectionsSource.Cast<ConnectionViewModel>().FirstOrDefault(c => c.Id == uiConnection.Id) : null;
        }

        internal UIEndpoint GetUIEndpoint(string id, Port port)
        {
            // Returns null when no control has the Id, or when the matching control does not
            // expose the requested port.
            var endpointDeviceControl = this._endpointControls.FirstOrDefault(x => x.Id == id);
            if (endpointDeviceControl?.TryGetPort(port, out var portContainerControl, out var portControl) == true)
            {
                return new UIEndpoint(endpointDeviceControl, portContainerControl, portControl);
            }

            return null;
        }

        private bool HasClickedOutSideOfControlArea(MouseButtonEventArgs args)
        {
            // The rectangle starts at the scroll viewer's origin, matching positions taken
            // relative to it, so any point beyond its actual size counts as outside.
            var controlRect = new Rect(0.0, 0.0, PART_ScrollViewer.ActualWidth, PART_ScrollViewer.ActualHeight);
            return !controlRect.Contains(args.GetPosition(PART_ScrollViewer));
        }

        private void EndpointFilter(object sender, FilterEventArgs e)
        {
            // Accepts only top-level endpoints. Items of other types keep the Accepted value they
            // arrived with, which defaults to true.
            if (e.Item is EndpointViewModel endpointVM)
            {
                e.Accepted = endpointVM.Visualization == Desktop.DQ.UI.Frontend.Commons.Enums.Visualization.TopLevel;
            }
        }
    }
}
