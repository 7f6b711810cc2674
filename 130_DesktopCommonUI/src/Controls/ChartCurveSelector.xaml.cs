/*
 * Keeps a set of chart curves in step with which of them are shown and with the axis ranges those
 * shown curves need. AvailableCurves is watched as a whole through its property callback and item
 * by item through its CollectionChanged event. Each change updates a min/max cache held by
 * ChartSeriesMinMaxHelper and then calls RedrawVisible. RedrawVisible rebuilds VisibleCurves, the
 * HasCurves, CanSelect and ShowCursor flags and the X and Y limits, then raises
 * OnVisibleCurvesChanged. Visibility set through CheckBox_Checked is remembered by series Id in
 * _previouslyVisibleCurves, which is never cleared here, so it is reapplied when AvailableCurves
 * is replaced.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Extensions;
using Desktop.Common.UI.Helpers;
using Cyravex.Base.Ui.Controls;

namespace Desktop.Common.UI.Controls
{
    public partial class ChartCurveSelector
    {
        public static readonly DependencyProperty AvailableCurvesProperty = DependencyProperty.Register(
            nameof(AvailableCurves), typeof(ObservableCollection<PointSeries>), typeof(ChartCurveSelector),
            new PropertyMetadata(null, AvailableCurvesChanged));

        public static readonly DependencyProperty VisibleCurvesProperty = DependencyProperty.Register(
            nameof(VisibleCurves), typeof(IList), typeof(ChartCurveSelector), new PropertyMetadata(null));

        public static readonly DependencyProperty XMinProperty = DependencyProperty.Register(
            nameof(XMin), typeof(double), typeof(ChartCurveSelector), new PropertyMetadata(0d));

        public static readonly DependencyProperty XMaxProperty = DependencyProperty.Register(
            nameof(XMax), typeof(double), typeof(ChartCurveSelector), new PropertyMetadata(0d));

        public static readonly DependencyProperty CanSelectProperty = DependencyProperty.Register(
            nameof(CanSelect), typeof(bool), typeof(ChartCurveSelector), new PropertyMetadata(false));

        public static readonly DependencyProperty HasCurvesProperty = DependencyProperty.Register(
            nameof(HasCurves), typeof(bool), typeof(ChartCurveSelector), new PropertyMetadata(false));

        public static readonly DependencyProperty PopupHorizontalOffsetProperty = DependencyProperty.Register(
            nameof(PopupHorizontalOffset), typeof(double), typeof(ChartCurveSelector), new PropertyMetadata(0d));

        /// <summary>
        /// The default dictionary is created once, at registration, so every instance that never
        /// sets YAxisLimits reads the same dictionary object. RedrawVisible always assigns a new or
        /// helper-owned dictionary rather than editing the current one.
        /// </summary>
        public static readonly DependencyProperty YAxisLimitsProperty = DependencyProperty.Register(
            nameof(YAxisLimits), typeof(Dictionary<string, AxisMinMaxPoints>), typeof(ChartCurveSelector),
            new PropertyMetadata(new Dictionary<string, AxisMinMaxPoints>()));

        /// <summary>
        /// The helper takes MinDistance when it builds cache entries, so changing it rebuilds the
        /// whole cache through MinDistanceChange.
        /// </summary>
        public static readonly DependencyProperty MinDistanceProperty = DependencyProperty.Register(
            nameof(MinDistance), typeof(double), typeof(ChartCurveSelector),
            new PropertyMetadata(0.5, MinDistanceChange));

        public static readonly DependencyProperty ShowCursorProperty = DependencyProperty.Register(
            nameof(ShowCursor), typeof(bool), typeof(ChartCurveSelector), new PropertyMetadata(true));

        /// <summary>
        /// Raised at the end of each RedrawVisible, after VisibleCurves, the flags and the axis
        /// limits have all been set.
        /// </summary>
        public event RoutedEventHandler OnVisibleCurvesChanged;

        private readonly ChartSeriesMinMaxHelper _seriesMinMaxCalculator;

        /// <summary>
        /// Ids recorded as visible. When non-empty, this list overrides each curve's own IsVisible
        /// on every redraw. It survives AvailableCurves being replaced, so a new collection's
        /// curves with matching Ids come back visible.
        /// </summary>
        private readonly List<string> _previouslyVisibleCurves;

        public double MinDistance
        {
            get { return (double)GetValue(MinDistanceProperty); }
            set
            {
                SetValue(MinDistanceProperty, value);
            }
        }

        public IList VisibleCurves
        {
            get { return (IList)GetValue(VisibleCurvesProperty); }
            set
            {
                SetValue(VisibleCurvesProperty, value);
            }
        }

        public ObservableCollection<PointSeries> AvailableCurves
        {
            get { return (ObservableCollection<PointSeries>)GetValue(AvailableCurvesProperty); }
            set
            {
                SetValue(AvailableCurvesProperty, value);
            }
        }

        public Dictionary<string, AxisMinMaxPoints> YAxisLimits
        {
            get { return (Dictionary<string, AxisMinMaxPoints>)GetValue(YAxisLimitsProperty); }
            set { SetValue(YAxisLimitsProperty, value); }
        }

        public double XMin
        {
            get { return (double)GetValue(XMinProperty); }
            set
            {
                SetValue(XMinProperty, value);
            }
        }

        public double XMax
        {
            get { return (double)GetValue(XMaxProperty); }
            set
            {
                SetValue(XMaxProperty, value);
            }
        }

        public double PopupHorizontalOffset
        {
            get { return (double)GetValue(PopupHorizontalOffsetProperty); }
            set { SetValue(PopupHorizontalOffsetProperty, value); }
        }

        public bool CanSelect
        {
            get { return (bool)GetValue(CanSelectProperty); }
            private set { SetValue(CanSelectProperty, value); }
        }

        public bool HasCurves
        {
            get { return (bool)GetValue(HasCurvesProperty); }
            private set { SetValue(HasCurvesProperty, value); }
        }

        public bool ShowCursor
        {
            get { return (bool)GetValue(ShowCursorProperty); }
            private set { SetValue(ShowCursorProperty, value); }
        }

        public ChartCurveSelector()
        {
            InitializeComponent();

            _seriesMinMaxCalculator = new ChartSeriesMinMaxHelper();
            _previouslyVisibleCurves = new List<string>();
        }

        /// <summary>
        /// Acts only when a collection is attached. Every available curve is recached with the new
        /// distance, not just the visible ones, and then the view is redrawn.
        /// </summary>
        private static void MinDistanceChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartCurveSelector curveSelector = d as ChartCurveSelector;

            if (curveSelector?.AvailableCurves != null)
            {
                curveSelector.UpdateMinMaxCache(curveSelector.AvailableCurves);
                curveSelector.RedrawVisible();
            }
        }

        /// <summary>
        /// Unhooks the old collection and clears derived state before hooking the new one, so later
        /// changes to a replaced collection no longer reach this control. A null new value leaves
        /// VisibleCurves null and CanSelect false.
        /// </summary>
        private static void AvailableCurvesChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            ChartCurveSelector curveSelector = d as ChartCurveSelector;

            if (e.OldValue != null)
            {
                ObservableCollection<PointSeries> observableCollection =
                    (ObservableCollection<PointSeries>)e.OldValue;

                if (curveSelector != null)
                {
                    curveSelector.RemoveVisibleCurves();

                    observableCollection.CollectionChanged -= curveSelector.CurvesChanged;
                }
            }

            if (e.NewValue != null)
            {
                ObservableCollection<PointSeries> curves = (ObservableCollection<PointSeries>)e.NewValue;

                if (curveSelector == null)
                    return;
                curves.CollectionChanged += curveSelector.CurvesChanged;
                // The cache must be filled before RedrawVisible, because limits are read only from
                // cached entries.
                curveSelector.UpdateMinMaxCache(curves);
                curveSelector.RedrawVisible();
            }
            else
                curveSelector?.RemoveVisibleCurves();
        }

        /// <summary>
        /// Resets derived state but leaves AvailableCurves and the remembered Ids alone. HasCurves
        /// uses a lifted comparison, so a null collection gives false rather than throwing.
        /// </summary>
        private void RemoveVisibleCurves()
        {
            _seriesMinMaxCalculator.Clear();

            VisibleCurves = null;
            CanSelect = false;
            HasCurves = AvailableCurves?.Count > 0;
        }

        /// <summary>
        /// Reapplies the remembered visibility, then derives everything bound from the result. It
        /// needs a non-null AvailableCurves. Every caller here reaches it only with a collection
        /// attached.
        /// </summary>
        private void RedrawVisible()
        {
            // Bindings see null first, then the new list.
            VisibleCurves = null;

            // With an empty Id list, each curve's IsVisible is left as it is. Example: the list
            // holds {"A"} and the curves are A and B, so A becomes visible, B hidden,
            // VisibleCurves is [A], and CanSelect is false.
            if (_previouslyVisibleCurves.Count > 0)
            {
                foreach (PointSeries pointSeries in AvailableCurves)
                {
                    if (!_previouslyVisibleCurves.Contains(pointSeries.Id))
                    {
                        pointSeries.IsVisible = false;
                    }
                    else
                    {
                        pointSeries.IsVisible = true;
                    }
                }
            }

            List<PointSeries> visibleCurves = AvailableCurves.Where(pointSeries => pointSeries.IsVisible).ToList();

            HasCurves = AvailableCurves.Count > 0;

            VisibleCurves = visibleCurves.ToList();

            // Selection is offered only when two or more curves are visible.
            CanSelect = VisibleCurves.Count > 1;

            // Pairs each visible curve with every cache entry and keeps the entry whose key equals
            // the curve's Id. This yields the cached min/max of visible curves only. A visible
            // curve with no cache entry contributes nothing.
            IEnumerable<SeriesMinMaxPoints> visibleCurvesMinMaxData =
                visibleCurves.SelectMany(pointSeries => _seriesMinMaxCalculator.MinMaxCacheForSeries,
                        (pointSeries, minMax) => new { pointSeries, minMax })
                    .Where(b => b.minMax.Key == b.pointSeries.Id)
                    .Select(b => b.minMax.Value);

            // If nothing is visible or nothing is cached, the Y limits become an empty dictionary
            // and X collapses to 0..0.
            if (visibleCurvesMinMaxData.Any())
            {
                UpdateAxisLimits(visibleCurvesMinMaxData);
            }
            else
            {
                YAxisLimits = new Dictionary<string, AxisMinMaxPoints>();
                XMax = 0;
                XMin = 0;
            }

            // The cursor shows only for a non-empty X range. The 0..0 case above gives false.
            ShowCursor = XMin < XMax;

            OnVisibleCurvesChanged?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Hands the visible entries to the helper, which computes the combined ranges, then copies
        /// its results into the bound properties.
        /// </summary>
        private void UpdateAxisLimits(IEnumerable<SeriesMinMaxPoints> visibleCurvesMinMaxData)
        {
            _seriesMinMaxCalculator.UpdateAxisLimits(visibleCurvesMinMaxData);

            YAxisLimits = _seriesMinMaxCalculator.YAxisLimits;
            XMax = _seriesMinMaxCalculator.XMax;
            XMin = _seriesMinMaxCalculator.XMin;
        }

        /// <summary>
        /// Keeps the cache matching the collection's contents before each redraw. Added items are
        /// cached, and removed items are dropped from it.
        /// </summary>
        private void CurvesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    UpdateMinMaxCache(e.NewItems);
                    RedrawVisible();
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveItems(e.OldItems);
                    RedrawVisible();
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset empties the cache and does not refill it, so the redraw that follows
                    // finds no entries and zeroes the axis limits.
                    RemoveVisibleCurves();
                    RedrawVisible();
                    break;
                case NotifyCollectionChangedAction.Replace:
                // For Move, the old and new items are the same series, so they are removed and
                // recached under the current MinDistance.
                case NotifyCollectionChangedAction.Move:
                    RemoveItems(e.OldItems);
                    UpdateMinMaxCache(e.NewItems);
                    RedrawVisible();
                    break;
            }

            // Recomputed from the list that RedrawVisible just set. A null list yields false.
            CanSelect = VisibleCurves?.Count > 1;
        }

        private void AddVisibleCurveNames(IList list)
        {
            foreach (PointSeries item in list)
            {
                if (!_previouslyVisibleCurves.Contains(item.Id))
                {
                    if (item.IsVisible)
                    {
                        _previouslyVisibleCurves.Add(item.Id);
                    }
                }
            }
        }

        private void RemoveItems(IList list)
        {
            _seriesMinMaxCalculator.RemoveItems(list);
        }

        private void UpdateMinMaxCache(IList items)
        {
            _seriesMinMaxCalculator.UpdateMinMaxCache(items, MinDistance);
        }

        #region Events

        /// <summary>
        /// Brings the remembered Ids in line with each curve's current IsVisible flag. Visible
        /// curves are added once and hidden ones removed. It does nothing until a redraw has
        /// produced a VisibleCurves list.
        /// </summary>
        private void UpdateVisibleCache()
        {
            if (VisibleCurves == null)
                return;

            foreach (PointSeries pointSeries in AvailableCurves)
            {
                if (pointSeries.IsVisible && !_previouslyVisibleCurves.Contains(pointSeries.Id))
                    _previouslyVisibleCurves.Add(pointSeries.Id);

                else if (!pointSeries.IsVisible && _previouslyVisibleCurves.Contains(pointSeries.Id))
                    _previouslyVisibleCurves.Remove(pointSeries.Id);
            }
        }

        /// <summary>
        /// The Ids are updated before redrawing. Otherwise, with a non-empty list, RedrawVisible
        /// would reapply the old Ids and undo the change just made.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            UpdateVisibleCache();
            RedrawVisible();
        }

        #endregion
    }
}
