/*
 * Displays a precalculated graphic at the fixed size its view model reports. When TotalWidth and
 * TotalHeight are both numbers, measure returns that size, and arrange places the template's root
 * panel and its children at the origin with it, whatever space the parent offers. The control
 * keeps a PropertyChanged subscription on the current view model so that size changes invalidate
 * measure. The subscription moves with DataContext changes, is dropped on Unloaded and restored on
 * Loaded.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views
{
    /// <summary>
    /// Custom control to display a <see cref="PreCalculatedGraphicViewModel"/>.
    /// The advantage of using a custom control in contrast to using the ControlTemplate of PreCalcGraphicViewModel is the ability to control
    /// the arrangement behavior while having a defined style (in contrast to a plain UserControl).
    /// </summary>
    public class PreCalculatedGraphicsControl : Control
    {
        private const string RootContainerName = "rootContainer";
        private PreCalculatedGraphicViewModel _currentDataContext;

        static PreCalculatedGraphicsControl()
        {
            // Makes WPF look up the default style by this type, and with it the template that has
            // to contain the rootContainer panel.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PreCalculatedGraphicsControl), new FrameworkPropertyMetadata(typeof(PreCalculatedGraphicsControl)));
        }

        public PreCalculatedGraphicsControl()
        {
            DataContextChanged += (s, e) => AttachToDataContext(e.NewValue);
            Loaded += (sender, args) =>
            {
                // Loaded restores the subscription that Unloaded removed and re-measures, because
                // the size may have changed while the control was not listening. Removing before
                // adding keeps a single subscription when Loaded fires without a preceding
                // Unloaded.
                if (_currentDataContext != null)
                {
                    _currentDataContext.PropertyChanged -= DataContext_PropertyChanged;
                    _currentDataContext.PropertyChanged += DataContext_PropertyChanged;
                    InvalidateMeasure();
                }
            };
            Unloaded += (sender, args) =>
            {
                if (_currentDataContext != null)
                {
                    _currentDataContext.PropertyChanged -= DataContext_PropertyChanged;
                }
            };

            // Picks up a DataContext that is already set when the constructor runs, since
            // DataContextChanged reports only later changes.
            AttachToDataContext(DataContext);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // The DataContext is read directly here rather than the cached _currentDataContext.
            if (DataContext is PreCalculatedGraphicViewModel preCalcGraphic && !double.IsNaN(preCalcGraphic.TotalWidth) && !double.IsNaN(preCalcGraphic.TotalHeight))
            {
                var actualSize = new Size(preCalcGraphic.TotalWidth, preCalcGraphic.TotalHeight);
                var finalRect = new Rect(new Point(), actualSize);
                var rootContainer = (Panel)Template.FindName(RootContainerName, this);

                // Each FrameworkElement child, and then the panel, is arranged in the same
                // rectangle starting at (0,0). For a 400x300 graphic each one gets
                // Rect(0,0,400,300), so all children overlap the full graphic area.
                foreach (var rootItem in rootContainer.Children.OfType<FrameworkElement>())
                {
                    TryArrange(rootItem, finalRect);
                }

                TryArrange(rootContainer, finalRect);
                // Returning the graphic's size instead of arrangeBounds makes the rendered size
                // follow the view model even when the parent offers more or less space.
                return actualSize;
            }

            // Without a usable size the control falls back to the base arrangement.
            return base.ArrangeOverride(arrangeBounds);
        }

        private void AttachToDataContext(object dataContext)
        {
            // With no previous view model the comparison baseline is 0x0.
            var prevSize = new Size();
            if (_currentDataContext != null)
            {
                _currentDataContext.PropertyChanged -= DataContext_PropertyChanged;
                prevSize = new Size(_currentDataContext.TotalWidth, _currentDataContext.TotalHeight);
            }

            _currentDataContext = dataContext as PreCalculatedGraphicViewModel;
            if (_currentDataContext != null)
            {
                _currentDataContext.PropertyChanged += DataContext_PropertyChanged;
                // Measure is invalidated only when a dimension moves by more than 0.1. Going from
                // 200x100 to 200.05x100 does nothing, while going to 300x100 invalidates. A NaN
                // dimension makes both comparisons false, so it never triggers invalidation here.
                if (Math.Abs(prevSize.Width - _currentDataContext.TotalWidth) > 0.1 || Math.Abs(prevSize.Height - _currentDataContext.TotalHeight) > 0.1)
                {
                    InvalidateMeasure();
                }
            }
        }

        /// <summary>
        /// Invalidates measure in case the size of the underlying <see cref="PreCalculatedGraphicViewModel"/> changes.
        /// </summary>
        private void DataContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored. The invalidated measure is followed by a new
            // arrange pass, which picks up the new size.
            if (e.PropertyName == nameof(PreCalculatedGraphicViewModel.TotalHeight) || e.PropertyName == nameof(PreCalculatedGraphicViewModel.TotalWidth))
            {
                InvalidateMeasure();
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (DataContext is PreCalculatedGraphicViewModel preCalcGraphic && !double.IsNaN(preCalcGraphic.TotalWidth) && !double.IsNaN(preCalcGraphic.TotalHeight))
            {
                return new Size(preCalcGraphic.TotalWidth, preCalcGraphic.TotalHeight);
            }

            // When the size is unknown and a dimension is unbounded, such as inside a ScrollViewer
            // or a StackPanel, the control claims a fixed 100x100.
            if (double.IsInfinity(constraint.Height) || double.IsInfinity(constraint.Width))
            {
                return new Size(100, 100);
            }

            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// An InvalidOperationException from Arrange is swallowed, so one failing element does not
        /// stop the remaining children or the root panel from being arranged.
        /// </summary>
        private void TryArrange(FrameworkElement element, Rect rect)
        {
            try
            {
                element.Arrange(rect);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
