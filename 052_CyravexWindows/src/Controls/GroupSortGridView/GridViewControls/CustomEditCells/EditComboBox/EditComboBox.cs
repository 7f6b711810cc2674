/*
 * Cell editor that shows a TextBlock from the template and, while IsEditing is true, a ComboBox
 * laid over it in an EditComboBoxAdorner. Editing starts on a left-button release within the cell
 * once the containing ListViewItem is selected. It ends on Enter or F2 in the ComboBox, on
 * resizing of the templated parent or enclosing ItemsControl, on wheel input, or on scrolling with
 * the left button held. A selection made in the ComboBox comes back through ValueChanged and is
 * written by reflection to the row's data object.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Cyravex.Windows.Controls.GroupSortGridView.GridViewControls.CustomEditCells.EditComboBox
{
    public class EditComboBox : EditControl
    {
        #region Fields...

        /// <summary>
        /// Name of the property on the row's data object that a chosen value is written to, matched
        /// ignoring case.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberBindingNameProperty = DependencyProperty.Register(
            "DisplayMemberBindingName", typeof(string), typeof(EditComboBox),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Items offered in the ComboBox; copied to the adorner on each mouse enter.
        /// </summary>
        public static readonly DependencyProperty ValueListProperty = DependencyProperty.Register(
            "ValueList", typeof(IEnumerable), typeof(EditComboBox),
            new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(EditComboBox),
            new FrameworkPropertyMetadata(null));

        public static DependencyProperty IsEditingProperty = DependencyProperty.Register(
            "IsEditing", typeof(bool), typeof(EditComboBox),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Set on mouse enter over an already selected row, so a single click then starts editing.
        /// </summary>
        bool _canBeEdit;

        FrameworkElement _comboBox;
        /// <summary>
        /// Set by a click on a selected row, so a second click without leaving the cell starts
        /// editing; both flags clear on mouse leave.
        /// </summary>
        bool _isMouseWithinScope;

        System.Windows.Controls.ItemsControl _itemsControl;

        System.Windows.Controls.TextBlock _textBlock;

        #endregion

        static EditComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EditComboBox),
                new FrameworkPropertyMetadata(typeof(EditComboBox)));
        }

        #region Public Properties

        public override string DisplayMemberBindingName
        {
            get { return GetValue(DisplayMemberBindingNameProperty).ToString(); }
            set { SetValue(DisplayMemberBindingNameProperty, value); }
        }

        public override bool IsEditing
        {
            get { return (bool)GetValue(IsEditingProperty); }
            set
            {
                SetValue(IsEditingProperty, value);
                // Showing or hiding the editor is done only through the adorner, which re-measures
                // to full or zero size; the adorner exists only after OnApplyTemplate.
                _adorner.UpdateVisibilty(value);
            }
        }

        public override object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public IEnumerable ValueList
        {
            get { return (IEnumerable)GetValue(ValueListProperty); }
            set { SetValue(ValueListProperty, value); }
        }

        #endregion

        #region Events handlers

        private void AdornerSetDropDown(bool isDropDownOpen)
        {
            _isDropDownOpen = isDropDownOpen;
        }

        private void HookItemsControlEvents()
        {
            // Nearest ItemsControl among this control and its visual ancestors, or null when there
            // is none.
            _itemsControl =
                GetDependencyObjectFromVisualTree(this, typeof(System.Windows.Controls.ItemsControl)) as
                System.Windows.Controls.ItemsControl;
            if (_itemsControl != null)
            {
                _itemsControl.SizeChanged += OnCouldSwitchToNormalMode;
                _itemsControl.AddHandler(ScrollViewer.ScrollChangedEvent, new RoutedEventHandler(OnScrollViewerChanged));
                // Registered with handledEventsToo, so a wheel event already handled by a
                // ScrollViewer still ends editing.
                _itemsControl.AddHandler(MouseWheelEvent, new RoutedEventHandler(OnCouldSwitchToNormalMode),
                                         true);
            }
        }

        private void HookTemplateParentResizeEvent()
        {
            var templateParentAsFrameworkElement = TemplatedParent as FrameworkElement;
            if (templateParentAsFrameworkElement != null)
            {
                templateParentAsFrameworkElement.SizeChanged += OnCouldSwitchToNormalMode;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _textBlock = GetTemplateChild("PART_TextBlockPart") as System.Windows.Controls.TextBlock;
            // The ComboBox is created in code, not taken from the template, and lives only in the
            // adorner's visual tree.
            _comboBox = new ComboBox();

            _adorner = new EditComboBoxAdorner(_textBlock, _comboBox, this);
            // The adorner goes into the layer found for the template's TextBlock, so it draws over
            // that TextBlock.
            AdornerLayer.GetAdornerLayer(_textBlock).Add(_adorner);

            _comboBox.KeyDown += OnTextBoxKeyDown;

            HookTemplateParentResizeEvent();
            HookItemsControlEvents();

            // Row container used by IsParentSelected and UpdateListViewItem; stays null when the
            // control is not inside a ListViewItem.
            _listViewItem = GetDependencyObjectFromVisualTree(this, typeof(ListViewItem)) as ListViewItem;
        }

        private void OnCouldSwitchToNormalMode(object sender, RoutedEventArgs e)
        {
            IsEditing = false;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            // The adorner's setter ignores a list it already holds, so repeated entries do not
            // reset the ComboBox items.
            _adorner.ValueList = ValueList;

            if (!IsEditing && IsParentSelected)
            {
                _canBeEdit = true;
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            _isMouseWithinScope = false;
            _canBeEdit = false;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            // Right and middle releases never start editing.
            if (e.ChangedButton == MouseButton.Right || e.ChangedButton == MouseButton.Middle) return;

            if (!IsEditing)
            {
                if (!e.Handled)
                {
                    // A release already handled by another element does not start editing, but can
                    // still arm _isMouseWithinScope below.
                    if (_canBeEdit || _isMouseWithinScope)
                    {
                        IsEditing = true;
                    }
                }

                if (IsParentSelected)
                {
                    _isMouseWithinScope = true;
                }
            }
        }

        private void OnScrollViewerChanged(object sender, RoutedEventArgs args)
        {
            // Scrolling ends editing only while the left button is down.
            if (IsEditing && Mouse.PrimaryDevice.LeftButton == MouseButtonState.Pressed)
            {
                IsEditing = false;
            }
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (IsEditing)
            {
                // Enter and F2 both leave edit mode and clear _canBeEdit.
                if (e.Key == Key.Enter || e.Key == Key.F2)
                {
                    IsEditing = false;
                    _canBeEdit = false;
                }
            }
        }

        /// <summary>
        /// Called by the adorner when the ComboBox's selected value differs from the last one seen.
        /// </summary>
        public void ValueChanged(object newValue)
        {
            UpdateListViewItem(newValue);
        }

        #endregion
    }
}
