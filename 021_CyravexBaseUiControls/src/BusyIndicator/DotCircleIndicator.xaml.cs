/*
 * Draws a ring of dots from the Ellipse children and animates them while the enclosing
 * BusyIndicator is busy. On Loaded, the first four ellipses are placed on a circle as wide as the
 * control's Height and shaded with falling opacity, then the indicator hooks IsBusyChanged and
 * applies the current state. While busy, the run storyboard restarts itself on each Completed;
 * when not busy or on Unloaded, it is stopped and its Completed handler removed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Cyravex.Windows;

namespace Cyravex.Base.Ui.Controls.BusyIndicator
{
    /// <summary>
    ///     Interaction logic for DotCircleIndicator.xaml
    /// </summary>
    public partial class DotCircleIndicator
    {
        /// <summary>
        /// Resource key read with FindResource on first use; if no Storyboard is found,
        /// OnIsBusyChanged throws.
        /// </summary>
        public const string RunDotCircleIndicator = "Storyboard_DotCircleIndicator_Run";
        public const string DotColor = "DotColor";
        private const int VisibleDotCount = 4;
        private Storyboard _indicatorRunStoryBoard;

        public DotCircleIndicator()
        {
            InitializeComponent();
            Loaded += OnDotCircleIndicatorLoaded;
            Unloaded += OnDotCircleIndicatorUnloaded;
        }

        private void DefineDotCircles()
        {
            var allCircles = Children.OfType<Ellipse>().ToList();
            // Integer division over all ellipses, not only the visible ones: with 8 ellipses each
            // step is 45 degrees.
            var stepDegrees = 360 / allCircles.Count;
            var halfCircleHeight = Height / 2;

            // Expects at least four Ellipse children, since allCircles is indexed directly.
            for (var i = 0; i < VisibleDotCount; i++)
            {
                var ellipse = allCircles[i];
                // Subtracting 90 degrees puts the first dot at the top: Height 40 gives radius 20,
                // and i = 0 yields x = 20, y = 0 before centring by half the ellipse size.
                var radians = Math.PI / 180 * (stepDegrees * i - 90);

                var x = halfCircleHeight * Math.Cos(radians) + halfCircleHeight;
                ellipse.SetValue(LeftProperty, x - ellipse.Width / 2);

                var y = halfCircleHeight * Math.Sin(radians) + halfCircleHeight;
                ellipse.SetValue(TopProperty, y - ellipse.Height / 2);

                ellipse.Visibility = Visibility.Visible;

                if (Resources[DotColor] is RadialGradientBrush fill)
                {
                    // Opacity 1, 0.75, 0.5 and 0.25 for i = 0 to 3, set on the DotColor brush
                    // resource before it is assigned.
                    fill.Opacity = 1 - .25 * i;
                    ellipse.Fill = fill;
                }
            }
        }

        private void OnDotCircleIndicatorLoaded(object sender, RoutedEventArgs args)
        {
            DefineDotCircles();
            RegistBusyIndicatorActions();
        }

        private void OnDotCircleIndicatorUnloaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing here means only the first unload runs this handler.
            Unloaded -= OnDotCircleIndicatorUnloaded;

            if (_indicatorRunStoryBoard != null)
            {
                _indicatorRunStoryBoard.Completed -= OnRestartStoryBoard;
                _indicatorRunStoryBoard.Stop(this);
                // Clearing the field makes the next OnIsBusyChanged look the storyboard up again.
                _indicatorRunStoryBoard = null;
            }
        }

        private void OnIsBusyChanged(BusyIndicator busyIndicator)
        {
            if (busyIndicator == null)
                return;

            if (_indicatorRunStoryBoard == null)
            {
                _indicatorRunStoryBoard = FindResource(RunDotCircleIndicator) as Storyboard;

                if (_indicatorRunStoryBoard == null)
                    throw new Exception("No storyboard with name 'Storyboard_DotCircleIndicator_Run' found at DotCircleIndicator");
            }

            if (busyIndicator.IsBusy)
            {
                // Removing before adding keeps a single Completed subscription however often
                // IsBusy turns true.
                _indicatorRunStoryBoard.Completed -= OnRestartStoryBoard;
                _indicatorRunStoryBoard.Completed += OnRestartStoryBoard;
                // Starts the first run at once; each later run starts from Completed.
                OnRestartStoryBoard(null, null);
            }
            else
            {
                _indicatorRunStoryBoard.Completed -= OnRestartStoryBoard;
                _indicatorRunStoryBoard.Stop(this);
            }
        }

        private void OnRestartStoryBoard(object sender, EventArgs args)
        {
            // Beginning with isControllable true is what lets Stop(this) halt the storyboard
            // later.
            _indicatorRunStoryBoard.Begin(this, true);
        }

        private void RegistBusyIndicatorActions()
        {
            var busyIndicator = this.TryFindParent<BusyIndicator>();

            if (busyIndicator == null)
                return;

            // Calls OnIsBusyChanged once right after hooking the event, so a busy state set before
            // loading starts the animation.
            busyIndicator.RegistControlEvent(BusyIndicator.IsBusyChangedEvent, () => OnIsBusyChanged(busyIndicator), true);
            OnIsBusyChanged(busyIndicator);
        }
    }
}
