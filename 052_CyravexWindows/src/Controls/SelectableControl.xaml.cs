/*
 * Marks the control as selected when the left mouse button is released over it, while leaving
 * mouse-down and mouse-up events unhandled so enclosing elements still receive them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Windows.Controls
{
    public partial class SelectableControl : UserControl
    {
        public SelectableControl()
        {
            this.InitializeComponent();
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        /// <summary>
        /// Handled is reset after the base call so the event keeps bubbling to parent elements,
        /// even if base handling marked it.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            e.Handled = false;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            e.Handled = false;
        }

        /// <summary>
        /// Base is not called here, and nothing in this class sets IsSelected back to false.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            this.IsSelected = true;
            e.Handled = false;
        }

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected",
                typeof(bool),
                typeof(SelectableControl),
                new UIPropertyMetadata(default(bool))
            );
    }
}
