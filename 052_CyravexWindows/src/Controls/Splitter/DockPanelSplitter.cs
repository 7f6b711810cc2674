using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cyravex.Windows.Controls.Splitter;

/// <summary>
///     <para>
///         Represents a control that enables splitting dockable control having
///         AttachedProperty LastChildFill on DockPanel and one dockable
///         control.
///     </para>
///     <para>
///         The thickness of the Thumb grippers which are displayed when user
///         moves the mouse over this control can be changed using
///         <see cref="SplitterThickness" /> dependency property.
///     </para>
/// </summary>
public class DockPanelSplitter : Control
{
    /// <summary>
    /// Default SplitterThickness; it becomes the splitter's Height when docked Top or Bottom, and
    /// its Width when docked Left or Right.
    /// </summary>
    private const double SplitterThicknessValue = 3;
    /// <summary>
    /// Content space added to the measured expander header to get the smallest expanded size
    /// (header 25 gives 55); also the top drag boundary in OnPreviewMouseMove.
    /// </summary>
    private const double MinFrameworkElementHeight = 30;

    public static readonly DependencyProperty SplitterThicknessProperty =
        DependencyProperty.Register("SplitterThickness", typeof(double), typeof(DockPanelSplitter), new UIPropertyMetadata(SplitterThicknessValue, OnSplitterThicknessChanged));

    public static readonly DependencyProperty ResizeWithParentProperty =
        DependencyProperty.Register("ResizeWithParent", typeof(bool), typeof(DockPanelSplitter), new UIPropertyMetadata(true));

    /// <summary>
    /// Counts Collapsed events until the header size is measured; OnExpanderSizeChanged treats
    /// exactly 1 as the first collapse of an expander that started expanded.
    /// </summary>
    private int _collapsCounter;
    private Point _dragStart;
    private bool _existExpanderHeaderSize;
    private double _expanderHeaderHeight;
    private double _expanderHeaderWidth;
    /// <summary>
    /// IsExpanded as found in InitExpander; OnExpanderSizeChanged restores it once the header has
    /// been measured.
    /// </summary>
    private bool _initStauts;
    private double _lastExpandedHeight;
    private double _lastExpandedWidth;
    private double _minExpanderHeight;
    private double _minExpanderWidth;
    private double _parentElementHeight;
    private double _parentElementWidth;
    /// <summary>
    /// Set when the expander starts collapsed, so the first SizeChanged measures the header without
    /// waiting for a Collapsed event.
    /// </summary>
    private bool _startWithFalse;
    private FrameworkElement _targetElement;
    private double _targetElementHeight;
    private double _targetElementWidth;
    private Expander _usingExpander;

    static DockPanelSplitter()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(DockPanelSplitter), new FrameworkPropertyMetadata(typeof(DockPanelSplitter)));
        BackgroundProperty.OverrideMetadata(typeof(DockPanelSplitter), new FrameworkPropertyMetadata(Brushes.Transparent));
        // With no explicit DockPanel.Dock the splitter is vertical (Left), and a later Dock change
        // re-applies the size.
        DockPanel.DockProperty.OverrideMetadata(typeof(DockPanelSplitter), new FrameworkPropertyMetadata(Dock.Left, OnDockingChanged));
    }

    #region DependencyProperties

    public DockPanelSplitter()
    {
        // In the designer no Loaded/Unloaded handlers are attached, so there is no parent tracking
        // or expander collapse there.
        if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
        {
            SetSplitterSize();
        }
        else
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            SetSplitterSize();
        }
    }

    public bool ResizeWithParent
    {
        get => (bool)GetValue(ResizeWithParentProperty);
        set => SetValue(ResizeWithParentProperty, value);
    }

    public double SplitterThickness
    {
        get => (double)GetValue(SplitterThicknessProperty);
        set => SetValue(SplitterThicknessProperty, value);
    }

    #endregion

    #region Sizing

    #region Sizing Infrastrucutre

    /// <summary>
    ///     Set the splitter size depending on the splitter orientation
    /// </summary>
    private void SetSplitterSize()
    {
        // Thickness goes across the drag direction; the other dimension is NaN (Auto) so the
        // splitter stretches along the DockPanel edge.
        if (IsHorizontalDocked)
        {
            Height = SplitterThickness;
            Width = Double.NaN;
        }
        else
        {
            Height = Double.NaN;
            Width = SplitterThickness;
        }
    }

    #endregion

    #region Dock

    /// <summary>
    ///     Determines whether the splitter is horizontal or not, according to the DockPanel.Dock attached property's value.
    /// </summary>
    public bool IsHorizontalDocked
    {
        get
        {
            var dockValue = DockPanel.GetDock(this);
            return dockValue == Dock.Top || dockValue == Dock.Bottom;
        }
    }

    /// <summary>
    ///     Determines whether the splitter is vertical or not according to the DockPanel.Dock attached property's value.
    /// </summary>
    public bool IsVerticalDocked => !IsHorizontalDocked;

    #endregion


    /// <summary>
    ///     Sets the height of TargetElement.
    /// </summary>
    /// <param name="height">The new height of the target element.</param>
    private void SetHeight(double height)
    {
        // Clamp order is MinHeight, MaxHeight, panel space (Top dock only), then the header floor,
        // so the header floor wins when an expander is used.
        var panel = Parent as Panel;

        var dockValue = DockPanel.GetDock(this);
        // The target's position on the DockPanel    
        var topLeftTarget = _targetElement.TransformToAncestor(panel) as MatrixTransform;
        if (height < _targetElement.MinHeight)
        {
            height = _targetElement.MinHeight;
        }

        if (height > _targetElement.MaxHeight)
        {
            height = _targetElement.MaxHeight;
        }

        // Space left below the target's top edge, e.g. panel 600 high, target at Y 100, thickness
        // 3 gives 497.
        var maxHeight = panel.ActualHeight - topLeftTarget!.Matrix.OffsetY - SplitterThickness;
        if (dockValue == Dock.Top && height > maxHeight)
        {
            height = maxHeight; // The element can't be bigger than the panel
        }

        // If using expander for stoping fitToSize and fitToHeaderSize at the same time
        if (_usingExpander != null && height <= _expanderHeaderHeight)
        {
            _targetElement.Height = _expanderHeaderHeight;
        }
        else
        {
            _targetElement.Height = height;
        }
    }

    /// <summary>
    ///     Set height and modify delta so that the target element can't be larger than the host element(the DockPanel).
    /// </summary>
    /// <param name="delta">The height to add to the target element's height.</param>
    /// <param name="docking"> The docking of the splitter </param>
    /// <returns>The real delta added to target element's height.</returns>
    private double SetHeight(double delta, Dock docking)
    {
        // Dragging down grows a Top-docked target but shrinks a Bottom-docked one, so the sign
        // flips. _targetElementHeight accumulates the requested, unclamped height; the returned
        // value is the sign-adjusted delta, not the change after clamping.
        if (docking == Dock.Bottom)
        {
            delta = -delta;
        }

        _targetElementHeight += delta;
        SetHeight(_targetElementHeight);
        return delta;
    }

    /// <summary>
    ///     This method is invoked when the value of SplitterThickness changes.
    /// </summary>
    /// <param name="sender">
    ///     The instance on which SplitterThickness has been changed.
    /// </param>
    /// <param name="e">
    ///     The <see cref="DependencyPropertyChangedEventArgs" /> instance containing
    ///     the event data.
    /// </param>
    private static void OnSplitterThicknessChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        ((DockPanelSplitter)sender).SetSplitterSize();
    }

    /// <summary>
    ///     This method is invoked when the value of Docking changes.
    /// </summary>
    /// <param name="sender">
    ///     The instance on which Docking has been changed.
    /// </param>
    /// <param name="e">
    ///     The <see cref="DependencyPropertyChangedEventArgs" /> instance containing
    ///     the event data.
    /// </param>
    private static void OnDockingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        ((DockPanelSplitter)sender).SetSplitterSize();
    }

    /// <summary>
    ///     Sets the width of TargetElement.
    /// </summary>
    /// <param name="width">The new width of the target element.</param>
    private void SetWidth(double width)
    {
        var panel = (Panel)Parent;

        var dockValue = DockPanel.GetDock(this);
        // The target's position on the DockPanel    
        var topLeftTarget = _targetElement.TransformToAncestor(panel) as MatrixTransform;
        if (width < _targetElement.MinWidth)
        {
            width = _targetElement.MinWidth;
        }

        if (width > _targetElement.MaxWidth)
        {
            width = _targetElement.MaxWidth;
        }

        var maxWidth = panel.ActualWidth - topLeftTarget!.Matrix.OffsetX - SplitterThickness;
        if (dockValue == Dock.Left && width > maxWidth)
        {
            width = maxWidth; // The element can't be bigger than the panel
        }

        // If using expander for stoping fitToSize and fitToHeaderSize at the same time
        if (_usingExpander != null && width <= _expanderHeaderWidth)
        {
            _targetElement.Width = _expanderHeaderWidth;
        }
        else
        {
            _targetElement.Width = width;
        }
    }

    /// <summary>
    ///     Set width and modify delta so that the target element can't be larger than the host element(the DockPanel).
    /// </summary>
    /// <param name="delta">The width to add to the target element's width.</param>
    /// <param name="docking"> The docking of the splitter </param>
    /// <returns>The real delta added to target element's width.</returns>
    private double SetWidth(double delta, Dock docking)
    {
        // Dragging right grows a Left-docked target but shrinks a Right-docked one; the
        // accumulated width is likewise unclamped.
        if (docking == Dock.Right)
        {
            delta = -delta;
        }

        _targetElementWidth += delta;
        SetWidth(_targetElementWidth);

        return delta;
    }

    #endregion

    #region Events

    /// <summary>
    ///     Set the event handlers.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (Parent is Panel panel)
        {
            // The current parent size is the baseline for the proportional resize in
            // OnParentSizeChanged.
            panel.SizeChanged += OnParentSizeChanged;
            _parentElementWidth = panel.ActualWidth;
            _parentElementHeight = panel.ActualHeight;
            SetTargetElement();
            HasParentExpander(panel);
            if (_usingExpander != null && !_existExpanderHeaderSize)
            {
                // Collapsing lets OnExpanderSizeChanged measure the header size, after which it
                // restores the initial IsExpanded value.
                _usingExpander.IsExpanded = false;
            }
        }
    }

    /// <summary>
    ///     Removes the event handlers.
    /// </summary>
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (Parent != null)
        {
            ((Panel)Parent).SizeChanged -= OnParentSizeChanged;
        }
    }

    protected override void OnPreviewMouseMove(System.Windows.Input.MouseEventArgs e)
    {
        // The mouse can cross the parent boundaries if it's too fast.
        // To fix this there is a 10 pixel border around the parent (this border can be changed to match your needs).
        if (e.GetPosition((IInputElement)Parent).Y - 10 < MinFrameworkElementHeight)
        {
            ReleaseMouseCapture();
        }

        // While dragging, the expander collapses once shrunk to its header size and expands again
        // as soon as it is larger.
        if (_usingExpander != null)
        {
            if (IsHorizontalDocked)
            {
                if (_usingExpander.ActualHeight <= _expanderHeaderHeight)
                {
                    _usingExpander.IsExpanded = false;
                }
                else if (!_usingExpander.IsExpanded)
                {
                    _usingExpander.IsExpanded = true;
                }
            }
            else if (_usingExpander.ActualWidth <= _expanderHeaderWidth)
            {
                _usingExpander.IsExpanded = false;
            }
            else if (!_usingExpander.IsExpanded)
            {
                _usingExpander.IsExpanded = true;
            }
        }

        base.OnPreviewMouseMove(e);
    }

    protected override void OnMouseDown(MouseButtonEventArgs e)
    {
        if (IsEnabled)
        {
            if (!IsMouseCaptured)
            {
                _dragStart = e.GetPosition((IInputElement)Parent);
                SetTargetElement();
                // Without an element before the splitter there is no capture, so later moves are
                // ignored.
                if (_targetElement != null)
                {
                    // Start from the rendered size because Width and Height may be NaN (Auto).
                    _targetElementWidth = _targetElement.ActualWidth;
                    _targetElementHeight = _targetElement.ActualHeight;
                    CaptureMouse();
                }
            }

            base.OnMouseDown(e);
        }
    }

    protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
    {
        base.OnMouseEnter(e);
        if (IsEnabled)
        {
            Cursor = IsHorizontalDocked ? Cursors.SizeNS : Cursors.SizeWE;
        }
    }

    protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
    {
        if (IsMouseCaptured)
        {
            var relativePosition = e.GetPosition((IInputElement)Parent);
            var deltaPosition = new Point(relativePosition.X - _dragStart.X, relativePosition.Y - _dragStart.Y);
            var dockValue = DockPanel.GetDock(this);
            // Depending on the splitter orientation, calculates corresponding width or height difference
            if (IsHorizontalDocked)
            {
                deltaPosition.Y = SetHeight(deltaPosition.Y, dockValue);
            }
            else
            {
                deltaPosition.X = SetWidth(deltaPosition.X, dockValue);
            }

            // If docking is right or bottom, DockPanel handles new sizes by itself for right and bottom edge
            // otherwise it updates the _dragStart position
            if (dockValue == Dock.Right || dockValue == Dock.Bottom)
            {
                _dragStart = e.GetPosition((IInputElement)Parent);
            }
            else
            {
                _dragStart = new Point(_dragStart.X + deltaPosition.X, _dragStart.Y + deltaPosition.Y);
            }
        }

        base.OnMouseMove(e);
    }

    protected override void OnMouseUp(MouseButtonEventArgs e)
    {
        if (IsMouseCaptured)
        {
            ReleaseMouseCapture();
        }

        base.OnMouseUp(e);
    }

    /// <summary>
    ///     Handles the <see cref="FrameworkElement.SizeChanged" /> event of the Parent element.
    /// </summary>
    private void OnParentSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (ResizeWithParent == false)
        {
            return;
        }

        if (Parent is DockPanel dockPanel)
        {
            // Scales the target by the parent's growth, e.g. parent width 800 to 1000 turns target
            // width 200 into 250. A zero baseline gives an infinite factor and that dimension is
            // skipped; a NaN (Auto) size stays NaN.
            var widthFactor = dockPanel.ActualWidth / _parentElementWidth;
            var heightFactor = dockPanel.ActualHeight / _parentElementHeight;
            if (!Double.IsInfinity(widthFactor))
            {
                SetWidth(_targetElement.Width * widthFactor);
            }

            if (!Double.IsInfinity(heightFactor))
            {
                SetHeight(_targetElement.Height * heightFactor);
            }

            // The baseline moves on, so each event scales relative to the previous parent size.
            _parentElementWidth = dockPanel.ActualWidth;
            _parentElementHeight = dockPanel.ActualHeight;
        }
    }

    #endregion

    #region Expander

    /// <summary>
    ///     Called on init to find the expander in the splitter children.
    /// </summary>
    /// <param name="parent">DependencyObject that should be a panel.</param>
    private void HasParentExpander(DependencyObject parent)
    {
        // Only the first Expander among the parent's children is used, since InitExpander ignores
        // later ones; it need not be the target element.
        if (parent is Panel panel)
        {
            foreach (var child in panel.Children)
            {
                if (child is Expander)
                {
                    InitExpander(child as Expander);
                }
            }
        }
    }

    /// <summary>
    ///     Either sets _usingExpander to the given expander or do nothing if it's already set or the val is null
    /// </summary>
    private void InitExpander(Expander expander)
    {
        if (_usingExpander == null && expander != null)
        {
            _usingExpander = expander;
            _initStauts = _usingExpander.IsExpanded;

            if (!_initStauts)
            {
                _startWithFalse = true;
            }

            // These handlers are removed again in OnExpanderUnloaded.
            _usingExpander.Unloaded += OnExpanderUnloaded;
            _usingExpander.SizeChanged += OnExpanderSizeChanged;
            _usingExpander.Expanded += OnExpanderExpanded;
            _usingExpander.Collapsed += OnExpanderCollapsed;
        }
    }

    /// <summary>
    ///     Always called when expander get collapses in the beginning, when size is 0 or 180 the event get called.
    /// </summary>
    private void OnExpanderCollapsed(object sender, RoutedEventArgs e)
    {
        if (sender is not Expander expander)
        {
            return;
        }
        //If not existsExpanderHeaderSize then count
        if (!_existExpanderHeaderSize)
        {
            _collapsCounter++;
        }

        if (IsHorizontalDocked)
        {
            // Keeps the expanded size for OnExpanderExpanded, then resets to Auto so the collapsed
            // expander shrinks to its header.
            _lastExpandedHeight = expander.ActualHeight;
            expander.Height = Double.NaN;
        }
        else
        {
            _lastExpandedWidth = expander.ActualWidth;
            expander.Width = Double.NaN;
        }
    }

    /// <summary>
    ///     Gets called when the expander get expanded, as third step of the init process, after collapsed and sizehanged.
    /// </summary>
    private void OnExpanderExpanded(object sender, RoutedEventArgs e)
    {
        if (sender is not Expander expander)
        {
            return;
        }

        if (IsHorizontalDocked)
        {
            // Restores the last size, but never below header size + MinFrameworkElementHeight.
            expander.Height = _lastExpandedHeight < _minExpanderHeight ? _minExpanderHeight : _lastExpandedHeight;
        }
        else
        {
            expander.Width = _lastExpandedWidth < _minExpanderWidth ? _minExpanderWidth : _lastExpandedWidth;
        }
    }

    /// <summary>
    ///     This event always gets called secound, between Collapsed and Expanded when the init process starts.
    ///     When Expander_startet with false it skippes the process.
    ///     When Init process is over it skippes the process.
    /// </summary>
    private void OnExpanderSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (sender is Expander expander)
        {
            // Checks if expander did not start with true and is another Expander.Size_Changed event
            if (_collapsCounter == 1 || _startWithFalse)
            {
                // Is it the first init run?
                if (IsHorizontalDocked)
                {
                    // Measured only while still 0; at this point the expander is collapsed, so its
                    // actual size is the header size.
                    if (Math.Abs(0 - _expanderHeaderHeight) < double.Epsilon)
                    {
                        _expanderHeaderHeight = expander.ActualHeight;
                        _minExpanderHeight = _expanderHeaderHeight + MinFrameworkElementHeight;
                    }
                }
                else
                {
                    if (Math.Abs(0 - _expanderHeaderWidth) < double.Epsilon)
                    {
                        _expanderHeaderWidth = expander.ActualWidth;
                        _minExpanderWidth = _expanderHeaderWidth + MinFrameworkElementHeight;
                    }
                }

                _collapsCounter = 0;
                _existExpanderHeaderSize = true;
                _startWithFalse = false;
                // Ends the init sequence and returns the expander to the state it started in.
                _usingExpander.IsExpanded = _initStauts;
            }
        }

        // Runs on every size change: an explicit size never drops below the header size. A NaN
        // (Auto) size compares false and is left as it is.
        if (IsHorizontalDocked)
        {
            if (_usingExpander.Height <= _expanderHeaderHeight)
            {
                _usingExpander.Height = _expanderHeaderHeight;
            }

            if (_usingExpander.IsExpanded)
            {
                _lastExpandedHeight = _usingExpander.Height;
            }
        }
        else
        {
            if (_usingExpander.Width <= _expanderHeaderWidth)
            {
                _usingExpander.Width = _expanderHeaderWidth;
            }

            if (_usingExpander.IsExpanded)
            {
                _lastExpandedWidth = _usingExpander.ActualWidth;
            }
        }
    }

    /// <summary>
    ///     Handles the case when the expander itself or one of its predecessors is unloaded.
    /// </summary>
    private void OnExpanderUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is Expander)
        {
            _usingExpander.Unloaded -= OnExpanderUnloaded;
            _usingExpander.SizeChanged -= OnExpanderSizeChanged;
            _usingExpander.Expanded -= OnExpanderExpanded;
            _usingExpander.Collapsed -= OnExpanderCollapsed;
            _usingExpander = null;
        }
    }

    #endregion

    #region Helper Methods

    /// <summary>
    ///     Searches the TargetElement in the parent's children.
    ///     The target element is the element that lies before the splitter.
    /// </summary>
    private void SetTargetElement()
    {
        // The target is the child just before the splitter in Children. If the splitter is the
        // first child, the target stays as it was; the cast throws if that child is not a
        // FrameworkElement.
        if (Parent is Panel panel)
        {
            var splitterIndex = panel.Children.IndexOf(this);
            if (splitterIndex > 0)
            {
                _targetElement = (FrameworkElement)panel.Children[splitterIndex - 1];
            }
        }
    }

    #endregion

    #region Initialize

    /// <summary>
    ///     Raises the <see cref="FrameworkElement.Initialized" /> event. This method is invoked whenever
    ///     <see cref="FrameworkElement.IsInitialized" />
    ///     is set to true internally.
    /// </summary>
    /// <param name="e">The <see cref="RoutedEventArgs" /> that contains the event data.</param>
    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);
        // Runs before Loaded, so the expander is registered before OnLoaded collapses it.
        HasParentExpander(Parent);
    }

    #endregion
}
