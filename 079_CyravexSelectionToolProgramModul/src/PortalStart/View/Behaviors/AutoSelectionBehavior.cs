/*
 * Cycles the selection of a WPF Selector on a DispatcherTimer, moving to the next item and
 * wrapping back to the first. On Loaded it selects the first item and starts the timer. Each tick
 * advances the selection only while Run is true, then restarts the timer. A selection change the
 * behavior did not make restarts the countdown, and the _autoSelection flag keeps the behavior's
 * own changes from doing so. Unloaded detaches the selection and unload handlers and stops the
 * timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart.View.Behaviors
{
  internal class AutoSelectionBehavior : Behavior<Selector>
  {
    /// <summary>
    /// Setting Run to true restarts the timer only when Interval is positive. Setting it to false
    /// leaves the timer running; later ticks then skip the selection step.
    /// </summary>
    public static readonly DependencyProperty RunProperty = DependencyProperty.Register("Run", typeof(bool), typeof(AutoSelectionBehavior), new PropertyMetadata(false, OnRunPropertyChanged));

    public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register("Interval", typeof(double), typeof(AutoSelectionBehavior), new PropertyMetadata(0.0));

    /// <summary>
    /// True only while a tick is changing the selection, so OnSelectionChanged can tell that change
    /// apart from one made by the user.
    /// </summary>
    private bool _autoSelection;

    private DispatcherTimer _selectionTimer;

    public double Interval
    {
      get => (double)GetValue(IntervalProperty);

      set => SetValue(IntervalProperty, value);
    }

    public bool Run
    {
      get => (bool)GetValue(RunProperty);

      set => SetValue(RunProperty, value);
    }

    private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs args)
    {
      // Removed on first load, so the initial selection and timer start happen once per attach.
      AssociatedObject.Loaded -= OnAssociatedObjectLoaded;
      // With a non-empty list, -1 is below Count - 1, so index 0 is selected.
      SelectNextElement(AssociatedObject, -1);
      RestartTimer(Interval);
    }

    private void OnAssociatedObjectUnloaded(object sender, RoutedEventArgs args)
    {
      AssociatedObject.SelectionChanged -= OnSelectionChanged;
      AssociatedObject.Unloaded -= OnAssociatedObjectUnloaded;
      _selectionTimer.Stop();
    }

    protected override void OnAttached()
    {
      base.OnAttached();
      AssociatedObject.Loaded += OnAssociatedObjectLoaded;
      AssociatedObject.Unloaded += OnAssociatedObjectUnloaded;
      AssociatedObject.SelectionChanged += OnSelectionChanged;
    }

    private void OnIntervalEnd(object sender, EventArgs args)
    {
      if (Run)
      {
        _autoSelection = true;
        SelectNextElement(AssociatedObject, AssociatedObject.SelectedIndex);
        _autoSelection = false;
      }

      // Restarted on every tick, even when Run is false, so the timer keeps ticking.
      RestartTimer(Interval);
    }

    private static void OnRunPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
    {
      if (depObject is not AutoSelectionBehavior behavior)
      {
        return;
      }

      bool run = Convert.ToBoolean(args.NewValue);
      if (!run)
      {
        return;
      }

      if (behavior.Interval <= 0)
      {
        return;
      }

      behavior.RestartTimer(behavior.Interval);
    }

    private void OnSelectionChanged(object sender, SelectionChangedEventArgs args)
    {
      if (_autoSelection)
      {
        return;
      }

      RestartTimer(Interval);
    }

    private void RestartTimer(double interval)
    {
      if (null != _selectionTimer)
      {
        // Detaching from the old timer before creating a new one leaves a single OnIntervalEnd
        // subscription.
        _selectionTimer.Tick -= OnIntervalEnd;
        _selectionTimer.Stop();
      }

      // With zero or one item, the tick uses a fixed 0.1 seconds whatever Interval is.
      if (AssociatedObject.Items.Count <= 1)
      {
        interval = 0.1; // zero value is not valid
      }

      _selectionTimer = new DispatcherTimer
      {
        Interval = TimeSpan.FromSeconds(interval)
      };
      _selectionTimer.Tick += OnIntervalEnd;
      _selectionTimer.Start();
    }

    private static void SelectNextElement(Selector selector, int currentSelectionIndex)
    {
      if (null == selector)
      {
        return;
      }

      // With 3 items, index 1 becomes 2; index 2 fails 2 < 2 and wraps to 0.
      if (currentSelectionIndex < selector.Items.Count - 1)
      {
        selector.SelectedIndex = currentSelectionIndex + 1;
      }
      else
      {
        selector.SelectedIndex = 0;
      }
    }
  }
}
