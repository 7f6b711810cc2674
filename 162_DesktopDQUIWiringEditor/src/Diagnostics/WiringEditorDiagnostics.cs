/*
 * Draws a debugging overlay for the wiring editor on a separate canvas and annotates the editor's
 * controls with their geometry. Update clears the canvas and undoes earlier changes, then adds
 * horizontal lines at each baseline, vertical guide lines left of top-level devices, tooltips with
 * positions and sizes on devices, port containers and ports, and recoloured device headers. Before
 * a tooltip or background is overwritten, its current value is handed to a PropertyStore, which
 * Update and Deinitialize use to restore it. Connection tooltips are built on hover through static
 * mouse events that the constructor subscribes to and Deinitialize unsubscribes from.
 */
using Desktop.Common.UI.Extensions;
using Desktop.DQ.UI.Frontend.Commons.Enums;
using Desktop.DQ.UI.WiringEditor.Connections;
using Desktop.DQ.UI.WiringEditor.Connections.BaseLines;
using Desktop.DQ.UI.WiringEditor.Controls;
using Desktop.DQ.UI.WiringEditor.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Desktop.DQ.UI.WiringEditor.Diagnostics
{
    public sealed class WiringEditorDiagnostics
    {
        private readonly BaseLineManager _baseLineManager;
        private readonly Canvas _diagnosticCanvas;
        /// <summary>
        /// Keeps the values this class replaced across Update calls until they are restored.
        /// </summary>
        private readonly PropertyStore _propertyStore;

        public WiringEditorDiagnostics(BaseLineManager baseLineManager, Canvas diagnosticCanvas)
        {
            _baseLineManager = baseLineManager;
            _diagnosticCanvas = diagnosticCanvas;
            _propertyStore = new PropertyStore();

            // These events are static, so they keep this instance reachable and its handlers
            // running until Deinitialize removes them.
            EventClassHandlingManager.UIConnectionMouseEnter += OnUIConnectionMouseEnter;
            EventClassHandlingManager.UIConnectionMouseLeave += OnUIConnectionMouseLeave;
        }

        /// <summary>
        /// Lines are always removed and the handlers detached. With restoreProperties false, the
        /// diagnostic tooltips and header colours stay on the controls.
        /// </summary>
        public void Deinitialize(bool restoreProperties)
        {
            RemoveDiagnosticLines();

            EventClassHandlingManager.UIConnectionMouseEnter -= OnUIConnectionMouseEnter;
            EventClassHandlingManager.UIConnectionMouseLeave -= OnUIConnectionMouseLeave;

            if (restoreProperties)
            {
                _propertyStore.RestoreAll();
            }
        }

        /// <summary>
        /// Restoring first returns the controls to their stored tooltips and colours before new
        /// ones are stored and set. Line lengths use the canvas's current ActualWidth and
        /// ActualHeight, so this call belongs after layout, and the lines do not follow later
        /// resizes until the next call.
        /// </summary>
        public void Update(IEnumerable<EndpointDeviceControl> endpointControls)
        {
            RemoveDiagnosticLines();

            _propertyStore.RestoreAll();

            AddDiagnosticLines(endpointControls);
            SetEndpointToolTips(endpointControls);
            SetEndpointColors(endpointControls);
        }

        private void AddDiagnosticLines(IEnumerable<EndpointDeviceControl> endpointControls)
        {
            AddDiagnosticLinesToTopBaseLinesArea();
            AddDiagnosticLinesToBottomBaseLinesArea();
            AddDiagnosticLinesNextToEndpointDevices(endpointControls);
        }

        private void RemoveDiagnosticLines()
        {
            _diagnosticCanvas.Children.Clear();
        }

        private void AddDiagnosticLinesToTopBaseLinesArea()
        {
            foreach (var baseLine in _baseLineManager.TopBaseLines)
            {
                _diagnosticCanvas.Children.Add(CreateDiagnosticLineForBaseLine(baseLine));
            }
        }

        private void AddDiagnosticLinesToBottomBaseLinesArea()
        {
            foreach (var baseLine in _baseLineManager.BottomBaseLines)
            {
                _diagnosticCanvas.Children.Add(CreateDiagnosticLineForBaseLine(baseLine));
            }
        }

        private void AddDiagnosticLinesNextToEndpointDevices(IEnumerable<EndpointDeviceControl> endpointControls)
        {
            // Only top-level devices get the side lines and header colours.
            foreach (var endpointControl in endpointControls.Where(x => x.Visualization == Visualization.TopLevel))
            {
                // Draws eight lines spaced 4 units apart. For a device with Left 100 they sit at X
                // 96, 92 and so on down to 68, each running from Y 15 to the bottom of the canvas.
                for (var i = 1; i <= 8; i++)
                {
                    var X = endpointControl.Left - i * 4;

                    var line = new Line()
                    {
                        X1 = X,
                        Y1 = 15,
                        X2 = X,
                        Y2 = _diagnosticCanvas.ActualHeight,
                        Stroke = Constants.DiagnosticLineColor,
                        StrokeThickness = 2,
                    };
                         
                    SetToolTip(line, $"ElementLine X: {X:F1}");
                    _diagnosticCanvas.Children.Add(line);
                }
            }
        }

        /// <summary>
        /// The line spans the full canvas width at the baseline's Y, and its tooltip shows that Y
        /// to one decimal.
        /// </summary>
        private Line CreateDiagnosticLineForBaseLine(BaseLine baseLine)
        {
            var diagnosticLine = new Line
            {
                X1 = 0,
                Y1 = baseLine.Y,
                X2 = _diagnosticCanvas.ActualWidth,
                Y2 = baseLine.Y,
                Stroke = Constants.DiagnosticLineColor,
                StrokeThickness = 2
            };

            SetToolTip(diagnosticLine, $"BaseLine Y: {baseLine.Y:F1}");

            return diagnosticLine;
        }

        private void SetEndpointToolTips(IEnumerable<EndpointDeviceControl> endpointControls)
        {
            foreach (var endpointControl in endpointControls)
            {
                SetToolTip(endpointControl, CreateTooltip(endpointControl));

                // Port containers are found by walking the device's visual tree, so only
                // containers already present in that tree get tooltips.
                SetPortContainerToolTips(endpointControl.FindVisualChildren<PortContainerControl>());
            }
        }

        private void SetPortContainerToolTips(IEnumerable<PortContainerControl> portContainers)
        {
            foreach (var portContainer in portContainers)
            {
                SetToolTip(portContainer, CreateTooltip(portContainer));

                SetPortToolTips(portContainer.FindVisualChildren<PortControl>());
            }
        }

        private void SetPortToolTips(IEnumerable<PortControl> ports)
        {
            foreach (var port in ports)
            {
                // The tooltip goes on the port's first Grid descendant rather than on the
                // PortControl itself, and ports without a Grid are skipped.
                var element = port.FindVisualChild<Grid>();
                if (element != null)
                {
                    SetToolTip(element, CreateTooltip(port));
                }
            }
        }

        /// <summary>
        /// Builds a multi-line text with the control's type name and bounds, each number to one
        /// decimal. For ports it adds the left, right and bottom docking points of an endpoint
        /// built from that port.
        /// </summary>
        private static string CreateTooltip(WiringEditorControlBase wiringControl)
        {
            var sb = new StringBuilder();

            sb.AppendLine($"{wiringControl.GetType().Name}");
            sb.AppendLine($"Left: {wiringControl.Left:F1}");
            sb.AppendLine($"Top: {wiringControl.Top:F1}");
            sb.AppendLine($"Right: {wiringControl.Right:F1}");
            sb.AppendLine($"Bottom: {wiringControl.Bottom:F1}");
            sb.AppendLine($"ActualWidth: {wiringControl.ActualWidth:F1}");
            sb.Append($"ActualHeight: {wiringControl.ActualHeight:F1}");

            if (wiringControl is PortControl portControl)
            {
                var endpoint = UIEndpoint.CreateFromPort(portControl);

                // The leading line break is needed because the ActualHeight line was appended
                // without one.
                sb.AppendLine($"\r\nLeftDockingPoint: {endpoint.GetDockingPoint(Dock.Left):F1}");
                sb.AppendLine($"RightDockingPoint: {endpoint.GetDockingPoint(Dock.Right):F1}");
                sb.Append($"BottomDockingPoint: {endpoint.GetDockingPoint(Dock.Bottom):F1}");
            }

            return sb.ToString();
        }

        /// <summary>
        /// The text is rebuilt on every hover, so it lists the connection's current polyline
        /// points, one per line.
        /// </summary>
        private void OnUIConnectionMouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is not UIConnection connection)
            {
                return;
            }

            var sb = new StringBuilder();

            sb.Append($"UIConnection");

            foreach (var point in connection.PolylinePoints)
            {
                sb.Append($"\r\n{point:F1}");
            }

            SetToolTip(connection, sb.ToString());
        }

        private void OnUIConnectionMouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is not UIConnection connection)
            {
                return;
            }

            // Leaving the connection hands it back to the property store, undoing the tooltip set
            // on enter.
            _propertyStore.Restore(connection);
        }

        private void SetToolTip(FrameworkElement element, string text)
        {
            // nameof(element) is the literal "element", so the label is "element.ToolTip" for
            // every control.
            _propertyStore.StoreProperty(element, element.ToolTip, $"{nameof(element)}.{nameof(element.ToolTip)}");

            element.ToolTip = new ToolTip() { Content = text };
        }

        private void SetEndpointColors(IEnumerable<EndpointDeviceControl> endpointControls)
        {
            foreach (var endpointControl in endpointControls.Where(x => x.Visualization == Visualization.TopLevel))
            {
                // The header is looked up by name in the device's control template, and devices
                // whose header is not a Panel are skipped.
                if (endpointControl.Template.FindName("PART_Header", endpointControl) is not Panel header)
                {
                    continue;
                }

                // Both the header background and each text block's background are stored before
                // being replaced with wheat and white.
                _propertyStore.StoreProperty(header, header.Background, $"{nameof(header)}.{nameof(header.Background)}");

                header.Background = System.Windows.Media.Brushes.Wheat;

                foreach (var textBlock in header.FindVisualChildren<TextBlock>())
                {
                    _propertyStore.StoreProperty(textBlock, textBlock.Background, $"headerText.{nameof(textBlock.Background)}");

                    textBlock.Background = System.Windows.Media.Brushes.White;
                }
            }
        }
    }
}
