// Stand-in for ComponentOne's C1.WPF controls C1NumericBox, C1TreeView and C1TreeViewItem and the helpers
// PropertyChangedEventArgs<T> and C1TransformToVisual, written from their callers: plain WPF controls
// (a text box holding a number, a tree view) with the members the parts use.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF")]

namespace C1.WPF
{
    public class PropertyChangedEventArgs<T> : EventArgs
    {
        public T OldValue { get; set; }

        public T NewValue { get; set; }
    }

    /// <summary>A text box for a number: Value is shown with Format and read back when the text is edited.</summary>
    public class C1NumericBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double), typeof(C1NumericBox),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((C1NumericBox)d).ShowValue()));

        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(nameof(Format), typeof(string), typeof(C1NumericBox),
            new PropertyMetadata(string.Empty, (d, e) => ((C1NumericBox)d).ShowValue()));

        public C1NumericBox()
        {
            ShowValue();
        }

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public string Format
        {
            get => (string)GetValue(FormatProperty);
            set => SetValue(FormatProperty, value);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (double.TryParse(Text, NumberStyles.Any, CultureInfo.CurrentCulture, out var value) && value != Value)
            {
                Value = value;
            }
        }

        private void ShowValue() => Text = Value.ToString(Format, CultureInfo.CurrentCulture);
    }

    /// <summary>An items control of C1TreeViewItem; its items can be dragged and dropped onto each other
    /// through a C1DragDropManager, whose DragOver and DragDrop the tree hands on (the manager is the sender).</summary>
    public class C1TreeView : ItemsControl
    {
        private readonly C1DragDropManager _dragDropManager = new C1DragDropManager();

        public C1TreeView()
        {
            _dragDropManager.DragOver += (sender, e) => DragOver?.Invoke(sender, e);
            _dragDropManager.DragDrop += (sender, e) => DragDrop?.Invoke(sender, e);
        }

        public new event DragDropEventHandler DragOver;

        public event DragDropEventHandler DragDrop;

        internal void Register(C1TreeViewItem item)
        {
            item.Tree = this;
            _dragDropManager.RegisterDragSource(item, DragDropEffect.Move, System.Windows.Input.ModifierKeys.None);
            _dragDropManager.RegisterDropTarget(item, true);
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            Register((C1TreeViewItem)element);
        }

        /// <summary>The tree item under a point given relative to the window (the root visual).</summary>
        public C1TreeViewItem GetNode(Point point)
        {
            var root = PresentationSource.FromVisual(this)?.RootVisual;
            var local = root != null && root != this ? root.TransformToDescendant(this)?.Transform(point) ?? point : point;
            var hit = VisualTreeHelper.HitTest(this, local)?.VisualHit;
            while (hit != null && hit is not C1TreeViewItem)
            {
                hit = VisualTreeHelper.GetParent(hit);
            }
            return hit as C1TreeViewItem;
        }

        protected override DependencyObject GetContainerForItemOverride() => new C1TreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is C1TreeViewItem;
    }

    public class C1TreeViewItem : HeaderedItemsControl
    {
        internal C1TreeView Tree { get; set; }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            Tree?.Register((C1TreeViewItem)element);
        }

        protected override DependencyObject GetContainerForItemOverride() => new C1TreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is C1TreeViewItem;
    }

    public static class VisualTreeExtensions
    {
        public static GeneralTransform C1TransformToVisual(this UIElement element, Visual visual) => element.TransformToVisual(visual);
    }
}
