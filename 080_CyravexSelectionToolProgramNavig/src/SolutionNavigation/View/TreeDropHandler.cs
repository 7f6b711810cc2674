using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using C1.WPF;
using Cyravex.Collections;
using Cyravex.DragAndDrop;
using Cyravex.Windows;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Extensions.ComponentOne.DragAndDrop;
using Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DropHandlers;
using Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.ValueObjects;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.View
{
    /// <summary>
    /// Handler for dropping which is built especially for trees.
    /// It uses special functionality from the dropped controls and also handles the
    /// effect properties from the control events
    /// </summary>
    /// <seealso cref="Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DropHandlers.DropHandler{System.Windows.FrameworkElement}" />
    internal class TreeDropHandler : DropHandler<FrameworkElement>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeDropHandler"/> class.
        /// </summary>
        /// <param name="associatedObject">The associated object.</param>
        public TreeDropHandler(FrameworkElement associatedObject)
            : base(associatedObject)
        {
        }

        #endregion

        #region Constants

        /// <summary>
        /// Upper bound in pixels for how close the mouse must be to a drop indicator to enable it;
        /// also capped at a third of the control height.
        /// </summary>
        private const double MinDistance = 8;

        #endregion

        #region Public Methods

        /// <summary>
        /// Called when [drag over].
        /// </summary>
        /// <param name="args">The <see cref="C1.WPF.DragDropEventArgs"/> instance containing the event data.</param>
        public override void OnDragOver(DragDropEventArgs args)
        {
            var mousePosition = args.GetPosition(this.AssociatedObject);
            // Runs before the sender and receiver checks so the indicator follows the mouse even
            // when the drop will be refused.
            this.ActivateDropIndicator(mousePosition);
            if (!(args.DragSource is FrameworkElement dragSourceElement))
            {
                return;
            }

            if (!(dragSourceElement.DataContext is IDataSender dataSender))
            {
                return;
            }

            if (!dataSender.HasData)
            {
                return;
            }

            if (!(args.DropTarget is FrameworkElement dropTargetElement))
            {
                return;
            }

            if (!(dropTargetElement.DataContext is IDataReceiver dataReceiver))
            {
                return;
            }

            // Must run after ActivateDropIndicator, because the insert position and target are
            // read from whichever indicator is enabled now.
            var data = this.CalculateReceiverData<TreeViewItem>(args, dataSender.Data);

            // Copy is the only positive effect offered; None tells the drag source the drop is
            // refused.
            args.Effect = dataReceiver.CanReceiveData(data) ? DragDropEffect.Copy : DragDropEffect.None;
        }

        #endregion

        #region Methods

        protected void ActivateDropIndicator(Point realtiveMousePosition)
        {
            // Indicators with position None are left out and never enabled here, so a plain drop
            // onto an item yields no insert position.
            var nonTopLevelDropIndicators = this.GetDropIndicators(indicator => indicator.Position != DropIndicatorPositions.None).ToList();

            // All candidates are cleared first so that at most one indicator is enabled after this
            // call.
            this.DisableDropIndicators(nonTopLevelDropIndicators);

            DropIndicator finalIndictator = null;
            var finalIndicatorDistance = double.PositiveInfinity;

            foreach (var indicator in nonTopLevelDropIndicators)
            {
                var distance = GetDistanceOnMouse(indicator, this.AssociatedObject, realtiveMousePosition);

                // Example: with a 12 pixel high control the limit is min(8, 3.96) = 3.96, so only
                // indicators within about 4 pixels count.
                if (distance < Math.Min(MinDistance, this.AssociatedObject.ActualHeight * 0.33))
                {
                    if (distance < finalIndicatorDistance)
                    {
                        //Case: The current item is nearer to the mouse position than the previously enabled drop indicator
                        finalIndictator = indicator;
                        finalIndicatorDistance = distance;
                    }
                }
            }

            // If no indicator is near enough, none stays enabled and the drop falls back to hit
            // testing.
            if (finalIndictator != null)
            {
                finalIndictator.IsEnabled = true;
            }
        }

        /// <summary>
        /// A null predicate means every indicator in the visual subtree is returned.
        /// </summary>
        protected IEnumerable<DropIndicator> GetDropIndicators(Func<DropIndicator, bool> predicate = null)
        {
            if (predicate == null)
            {
                predicate = indicator => true;
            }

            var dropIndicators = this.AssociatedObject.FindChildren<DropIndicator>();

            var filteredDropIndicators = dropIndicators.Where(indicator => predicate(indicator));

            return filteredDropIndicators;
        }

        protected void DisableDropIndicators(IEnumerable<DropIndicator> dropIndicators)
        {
            dropIndicators.ForEach(item => item.IsEnabled = false);
        }

        private static double GetDistanceOnMouse(FrameworkElement element, UIElement relativTo, Point mousePosition)
        {
            // Measures to the segment from the element's top-left to its bottom-right corner in
            // the associated object's coordinates, not to its bounding box.
            var offSet = element.TranslatePoint(new Point(), relativTo);

            var endPoint = new Point(offSet.X + element.ActualWidth, offSet.Y + element.ActualHeight);

            var lineSegment2D = new LineSegment2D(offSet, endPoint);

            var distance = lineSegment2D.DistanceTo(mousePosition);

            return distance;
        }

        #endregion

        /// <summary>
        /// Called when [drag leave].
        /// </summary>
        /// <param name="args">The <see cref="C1.WPF.DragDropEventArgs"/> instance containing the event data.</param>
        public override void OnDragLeave(DragDropEventArgs args)
        {
            // Clears every indicator, including those with position None, so none stays lit after
            // the pointer leaves.
            this.GetDropIndicators().ForEach(indicator => indicator.IsEnabled = false);
        }

        #region Methods

        protected virtual ReceiverData CalculateReceiverData<TControl>(DragDropEventArgs args, object senderData) where TControl : Control
        {
            // Relies on ActivateDropIndicator having enabled at most one indicator; the first
            // enabled one decides the position.
            var dropIndicator = this.GetDropIndicators(indicator => indicator.IsEnabled).FirstOrDefault();

            var insertPosition = InsertPositions.Undefined;

            //Check if the drop indicator is activated,
            //this indicates that the mouse position relative to the dropped target is known.
            //(Means: check if the mouse is drag is reaching the border of an element)
            if (dropIndicator != null)
            {
                insertPosition = DragAndDropHelper.GetInsertPosition(dropIndicator);
            }

            var relativeMousePosition = args.GetPosition(this.AssociatedObject);

            //Otherwise we check, if the mouse drag is on an element. (not on a border)
            object dataContext;
            if (dropIndicator != null)
            {
                // With an indicator, the target is the control of type TControl that owns the
                // indicator rather than whatever lies under the mouse.
                dataContext = dropIndicator.TryFindParent<TControl>()?.DataContext;
            }
            else
            {
                // Without an indicator the visual under the mouse decides; the data context is
                // null when no TControl ancestor exists.
                dataContext = VisualTreeHelper.HitTest(this.AssociatedObject, relativeMousePosition).VisualHit.TryFindParent<TControl>()?.DataContext;
            }

            // The mouse position is passed along relative to the associated object, not to the
            // target item.
            return new ReceiverData(dataContext, insertPosition, (relativeMousePosition.X, relativeMousePosition.Y), senderData);
        }

        #endregion

        /// <summary>
        /// Called when [drop completed].
        /// </summary>
        /// <param name="args">The <see cref="C1.WPF.DragDropEventArgs"/> instance containing the event data.</param>
        public override void OnDropCompleted(DragDropEventArgs args)
        {
            // Repeats the drag-over checks, since the drop is delivered even when the receiver is
            // not asked again first.
            if (!(args.DragSource is FrameworkElement dragSourceElement))
            {
                return;
            }

            if (!(dragSourceElement.DataContext is IDataSender dataSender))
            {
                return;
            }

            if (!dataSender.HasData)
            {
                return;
            }

            if (!(args.DropTarget is FrameworkElement dropTargetElement))
            {
                return;
            }

            if (!(dropTargetElement.DataContext is IDataReceiver dataReceiver))
            {
                return;
            }

            // Recomputed at drop time from the indicator still enabled from the last drag-over.
            var data = this.CalculateReceiverData<TreeViewItem>(args, dataSender.Data);
            dataReceiver.ReceiveData(data);
        }
    }
}
