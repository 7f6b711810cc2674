// Stand-in for ComponentOne's C1.WPF.C1Chart.C1Chart with its ChartView, Axis, AxisScrollBar and the mouse
// actions TranslateAction and ScaleAction, written from their callers: a plain control holding the view (axes)
// and data; pressing the mouse button of an action (Shift for scaling) enters it (ActionEnter), dragging pans or
// zooms the X axis (Value, Scale within MinScale..1), releasing leaves it (ActionLeave). No drawing.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF.C1Chart")]

namespace C1.WPF.C1Chart
{
    public enum ChartType
    {
        Line,
        Gantt
    }

    public class C1Chart : Control
    {
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register(nameof(ChartType), typeof(ChartType), typeof(C1Chart));

        private int _updateLevel;
        private ChartAction _activeAction;
        private Point _lastPosition;

        public event EventHandler ActionEnter;

        public event EventHandler ActionLeave;

        public ChartType ChartType
        {
            get => (ChartType)GetValue(ChartTypeProperty);
            set => SetValue(ChartTypeProperty, value);
        }

        public ChartView View { get; set; } = new ChartView();

        public ChartData Data { get; set; } = new ChartData();

        public Collection<ChartAction> Actions { get; } = new Collection<ChartAction>();

        public IEnumerable<Brush> CustomPalette { get; set; }

        public void BeginUpdate() => _updateLevel++;

        public void EndUpdate()
        {
            if (_updateLevel > 0 && --_updateLevel == 0)
            {
                InvalidateVisual();
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            _activeAction = Actions.FirstOrDefault(a => a.MouseButton == e.ChangedButton && a.Modifiers == Keyboard.Modifiers);
            if (_activeAction != null)
            {
                _lastPosition = e.GetPosition(this);
                CaptureMouse();
                ActionEnter?.Invoke(_activeAction, EventArgs.Empty);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_activeAction == null || ActualWidth <= 0 || View?.AxisX == null)
            {
                return;
            }
            var position = e.GetPosition(this);
            var delta = (position.X - _lastPosition.X) / ActualWidth;
            _lastPosition = position;
            var axis = View.AxisX;
            if (_activeAction is ScaleAction)
            {
                axis.Scale = Math.Clamp(axis.Scale * (1 - delta), axis.MinScale, 1.0);
            }
            else if (_activeAction is TranslateAction)
            {
                axis.Value = Math.Clamp(axis.Value - delta * axis.Scale, 0.0, 1.0);
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (_activeAction != null)
            {
                var action = _activeAction;
                _activeAction = null;
                ReleaseMouseCapture();
                ActionLeave?.Invoke(action, EventArgs.Empty);
            }
        }
    }

    public abstract class ChartAction : DependencyObject
    {
        public MouseButton MouseButton { get; set; } = MouseButton.Left;

        public ModifierKeys Modifiers { get; set; }
    }

    public class TranslateAction : ChartAction
    {
    }

    public class ScaleAction : ChartAction
    {
        public ScaleAction()
        {
            Modifiers = ModifierKeys.Shift;
        }
    }

    public class ChartView : DependencyObject
    {
        public Axis AxisX { get; set; } = new Axis();

        public Axis AxisY { get; set; } = new Axis();
    }

    /// <summary>An axis: its range (Min, Max, MajorUnit) and the visible part of it (Scale, from MinScale to 1, at position Value from 0 to 1).</summary>
    public class Axis : FrameworkElement
    {
        public double Min { get; set; } = double.NaN;

        public double Max { get; set; } = double.NaN;

        public double MajorUnit { get; set; } = double.NaN;

        public double MinScale { get; set; } = 1e-5;

        public double Scale { get; set; } = 1.0;

        public double Value { get; set; } = 0.5;

        public AxisScrollBar ScrollBar { get; set; }
    }

    public class AxisScrollBar : ScrollBar
    {
    }
}
