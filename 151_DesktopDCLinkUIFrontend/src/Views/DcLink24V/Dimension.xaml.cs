/*
 * Code-behind for a zoomable dimension view. It exposes a fit-to-screen command and a zoom level
 * as dependency properties so XAML can bind to them. Fit-to-screen scales the current zoom by how
 * much the named content scroll viewer's visible area is smaller or larger than its content. Ctrl
 * plus the mouse wheel is routed to the increase and decrease commands of the first ZoomControl
 * found among the visual children.
 */
using Desktop.Common.UI.Controls;
using Desktop.Common.UI.Extensions;
namespace Desktop.DCLink.UI.Frontend.Views.DcLink24V
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Practices.Prism.Commands;

    /// <summary>
    /// Interaction logic for Dimension.xaml
    /// </summary>
    public partial class Dimension : UserControl
    {
        public static readonly DependencyProperty FitToScreenCommandProperty =
            DependencyProperty.Register(nameof(FitToScreenCommand), typeof(ICommand), typeof(Dimension));

        /// <summary>
        /// Defaults to 1.0, which means no scaling until something sets it.
        /// </summary>
        public static readonly DependencyProperty ZoomLevelProperty =
            DependencyProperty.Register(nameof(ZoomLevel), typeof(double), typeof(Dimension),
                new PropertyMetadata(1.0));

        public Dimension()
        {
            InitializeComponent();

            this.FitToScreenCommand = new DelegateCommand(this.OnFitToScreen);
            // PreviewMouseWheel is the tunnelling event, so this handler sees the wheel before
            // child controls such as the scroll viewer.
            this.PreviewMouseWheel += this.OnPreviewMouseWheel;
        }

        public ICommand FitToScreenCommand
        {
            get
            {
                return (ICommand)this.GetValue(FitToScreenCommandProperty);
            }

            set
            {
                this.SetValue(FitToScreenCommandProperty, value);
            }
        }

        public double ZoomLevel
        {
            get
            {
                return (double)this.GetValue(ZoomLevelProperty);
            }

            set
            {
                this.SetValue(ZoomLevelProperty, value);
            }
        }

        private void OnFitToScreen()
        {
            // Returns silently when no scroll viewer with that name is in the visual tree.
            var scrollViewer = this.FindVisualChildren<ScrollViewer>().FirstOrDefault(x => x.Name == "PART_ContentScrollViewer");
            if (scrollViewer == null)
            {
                return;
            }

            // Taking the smaller ratio makes the content fit in both directions. For example, a
            // 800x600 viewport over a 1600x900 extent gives ratios of 0.5 and 0.667, so a zoom of
            // 1.0 becomes 0.5.
            var zoomLevel = Math.Min(scrollViewer.ActualWidth / scrollViewer.ExtentWidth, scrollViewer.ActualHeight / scrollViewer.ExtentHeight);
            this.ZoomLevel *= zoomLevel;
        }

        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only Ctrl on its own counts; Ctrl+Shift and other combinations fall through to
            // normal scrolling.
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            var zoomControl = this.FindVisualChildren<ZoomControl>().FirstOrDefault();
            if (zoomControl == null)
            {
                return;
            }

            // A Delta of zero runs no command but still marks the event handled.
            if (e.Delta > 0)
            {
                zoomControl.IncreaseZoomLevelCommand.Execute(null);
            }
            else if (e.Delta < 0)
            {
                zoomControl.DecreaseZoomLevelCommand.Execute(null);
            }

            // Marking the event handled keeps the wheel from also scrolling the content.
            e.Handled = true;
        }
    }
}
