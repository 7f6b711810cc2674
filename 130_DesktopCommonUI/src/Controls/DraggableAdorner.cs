// Adorner that shows a picture of a dragged element; written for 117's consumer-group drag and drop (the class was missing).
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Desktop.Common.UI.Controls
{
    /// <summary>
    /// Shows a picture of the adorned element (painted with a visual brush of it) in its adorner layer; the
    /// caller moves it by arranging it at a position of the layer.
    /// </summary>
    public class DraggableAdorner : Adorner
    {
        private readonly Rectangle _picture;

        public DraggableAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            _picture = new Rectangle
            {
                Width = adornedElement.RenderSize.Width,
                Height = adornedElement.RenderSize.Height,
                Fill = new VisualBrush(adornedElement) { Opacity = 0.7 },
                IsHitTestVisible = false
            };
            IsHitTestVisible = false;
            AddVisualChild(_picture);
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index) => _picture;

        // The position comes from the Rect that the caller arranges the adorner in, not from the adorned element.
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform) => Transform.Identity;

        protected override Size MeasureOverride(Size constraint)
        {
            _picture.Measure(constraint);
            return _picture.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _picture.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
