/*
 * Adorner that hosts the editing ComboBox for an EditComboBox inside a Canvas, its only visual
 * child. The ComboBox's SelectedValue is bound two-way to the adorned element's Text, so the shown
 * text follows the choice. UpdateVisibilty in the base class switches it between full and zero
 * size. While visible, each arrange pass compares the selected value with the last one seen and
 * reports changes to the owning EditComboBox, and each layout update refocuses the ComboBox.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Windows.Controls.GroupSortGridView.GridViewControls.CustomEditCells.EditComboBox
{
    public class EditComboBoxAdorner : EditControlAdorner
    {
        /// <summary>
        /// Width added beyond the adorned element's desired width when measuring.
        /// </summary>
        private const double ExtraWidth = 30d;
        private readonly ComboBox _comboBox;
        private readonly EditComboBox _editComboBox;
        private readonly VisualCollection _visualChildren;
        private Canvas _canvas;
        /// <summary>
        /// Last selected value reported to the EditComboBox, starting from its Value at
        /// construction.
        /// </summary>
        private object _currentValue;

        public EditComboBoxAdorner(UIElement adornedElement, UIElement adorningElement, EditComboBox editComboBox)
            : base(adornedElement)
        {
            // The adorning element must be a ComboBox; anything else leaves _comboBox null and the
            // subscriptions below throw.
            _comboBox = adorningElement as ComboBox;
            _editComboBox = editComboBox;

            _comboBox.DropDownClosed += ComboBoxDropDownClosed;
            _comboBox.DropDownOpened += ComboBoxDropDownOpened;

            _visualChildren = new VisualCollection(this);

            BuildComboBox();
        }

        public override IEnumerable ValueList
        {
            get { return valueList; }
            set
            {
                if (valueList == value) return;
                valueList = value;
                // Items are pushed into the ComboBox only when a different list instance arrives.
                _comboBox.ItemsSource = valueList;
            }
        }

        protected override int VisualChildrenCount
        {
            get { return _visualChildren.Count; }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (_isVisible)
            {
                // Change detection runs in arrange, so a new selection is reported on the next
                // layout pass after it is made.
                _comboBox.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
                CheckIfValueChanged();
            }
            else
            {
                _comboBox.Arrange(new Rect(0, 0, 0, 0));
            }
            return finalSize;
        }

        private void BuildComboBox()
        {
            _canvas = new Canvas();

            _canvas.Children.Add(_comboBox);
            _visualChildren.Add(_canvas);

            // Source is the adorned element and path Text; PropertyChanged pushes every selection
            // into the text at once.
            var b = new Binding("Text")
                        {
                            Mode = BindingMode.TwoWay,
                            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                            Source = AdornedElement
                        };

            _comboBox.SetBinding(Selector.SelectedValueProperty, b);

            _comboBox.LayoutUpdated += OnComboBoxLayoutUpdated;


            _currentValue = _editComboBox.Value;
        }


        private void CheckIfValueChanged()
        {
            // The object != operator compares references, so a different instance counts as a
            // change even with equal contents.
            if (_currentValue != _comboBox.SelectedValue)
            {
                _currentValue = _comboBox.SelectedValue;
                _editComboBox.ValueChanged(_currentValue);
            }
        }

        private void ComboBoxDropDownClosed(object sender, EventArgs e)
        {
            _isDropDownOpen = false;
        }

        private void ComboBoxDropDownOpened(object sender, EventArgs e)
        {
            _isDropDownOpen = true;
        }

        private DependencyObject GetDependencyObjectFromVisualTree(DependencyObject startObject, Type type)
        {
            var parent = startObject;
            while (parent != null)
            {
                if (type.IsInstanceOfType(parent)) break;

                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Disabling the hidden ComboBox keeps it from taking input while it is arranged at
            // zero size.
            _comboBox.IsEnabled = _isVisible;

            if (!_isVisible)
                return new Size(0d, 0d);

            AdornedElement.Measure(constraint);
            _comboBox.Measure(constraint);

            // An adorned element measuring 70 wide gives 100; height follows the ComboBox.
            return new Size(AdornedElement.DesiredSize.Width + ExtraWidth, _comboBox.DesiredSize.Height);
        }

        private void OnComboBoxLayoutUpdated(object sender, EventArgs e)
        {
            if (!_isVisible) return;

            // Restores the item source if it is found null while visible.
            if (_comboBox.ItemsSource == null)
            {
                _comboBox.ItemsSource = valueList;
            }

            // Runs on every layout update while visible, keeping focus on the ComboBox so its
            // KeyDown handler receives Enter and F2.
            _comboBox.Focus();
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // A right or middle button press over the editor leaves edit mode.
            if (e.RightButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                _editComboBox.IsEditing = false;
            }
        }

        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);

            // Forces a redraw after any button release over the editor.
            InvalidateVisual();
        }
    }
}
