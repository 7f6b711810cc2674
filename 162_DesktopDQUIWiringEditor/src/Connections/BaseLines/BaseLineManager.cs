/*
 * Provides one entry point to the top and bottom base line containers. Creation calls are routed
 * to one container, while deletions are sent to both. Count-change events from either container
 * are forwarded as a single BaseLineCountChanged raised by the manager. The constructor subscribes
 * to both containers, and Deinitialize removes those subscriptions.
 */
using System.Collections.Generic;
using System.Windows;
using Desktop.DQ.UI.WiringEditor.Controls;

namespace Desktop.DQ.UI.WiringEditor.Connections.BaseLines
{
    public sealed class BaseLineManager
    {
        private readonly BaseLineContainerControl _topBaseLineContainer;
        private readonly BaseLineContainerControl _bottomBaseLineContainer;

        public IEnumerable<BaseLine> TopBaseLines => _topBaseLineContainer.BaseLines;
        public IEnumerable<BaseLine> BottomBaseLines => _bottomBaseLineContainer.BaseLines;

        public event System.EventHandler? BaseLineCountChanged;

        public BaseLineManager(BaseLineContainerControl topBaseLineContainer,
            BaseLineContainerControl bottomBaseLineContainer)
        {
            _topBaseLineContainer = topBaseLineContainer;
            _topBaseLineContainer.BaseLineCountChanged += OnBaseLineCountChanged;
            _bottomBaseLineContainer = bottomBaseLineContainer;
            _bottomBaseLineContainer.BaseLineCountChanged += OnBaseLineCountChanged;
        }

        /// <summary>
        /// Call when the manager is no longer used; until then both containers hold references to
        /// it through the subscribed handler.
        /// </summary>
        public void Deinitialize()
        {
            _topBaseLineContainer.BaseLineCountChanged -= OnBaseLineCountChanged;
            _bottomBaseLineContainer.BaseLineCountChanged -= OnBaseLineCountChanged;
        }

        public BaseLineSegment CreateTopBaseLineSegment(double x1, double x2)
        {
            return _topBaseLineContainer.CreateBaseLineSegment(x1, x2);
        }

        public BaseLineSegment CreateBottomBaseLineSegment(double x1, double x2)
        {
            return _bottomBaseLineContainer.CreateBaseLineSegment(x1, x2);
        }

        /// <summary>
        /// The same points go to both containers, and each removes whichever of its own segments
        /// match them.
        /// </summary>
        public void DeleteBaseLineSegmentByPoints(IEnumerable<Point> points)
        {
            _topBaseLineContainer.DeleteBaseLineSegmentByPoints(points);
            _bottomBaseLineContainer.DeleteBaseLineSegmentByPoints(points);
        }

        /// <summary>
        /// The resetBaseLines flag is passed unchanged to both containers, which decide what
        /// resetting means.
        /// </summary>
        public void DeleteAllBaseLineSegments(bool resetBaseLines)
        {
            _topBaseLineContainer.DeleteAllBaseLineSegments(resetBaseLines);
            _bottomBaseLineContainer.DeleteAllBaseLineSegments(resetBaseLines);
        }

        /// <summary>
        /// The routed event arguments are dropped, and listeners receive the manager as sender with
        /// EventArgs.Empty.
        /// </summary>
        private void OnBaseLineCountChanged(object sender, RoutedEventArgs e)
        {
            BaseLineCountChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
