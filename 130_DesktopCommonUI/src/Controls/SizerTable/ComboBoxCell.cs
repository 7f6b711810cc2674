/*
 * Drop-down cell of the sizer table that reports a changed selection to the table's controller as
 * a focus-lost event. The cell holds its choices as key/value pairs, plus the selected item, a
 * tooltip id and a validity value for the template to bind. When SelectedItem changes, the
 * callback resolves the row index from the data context and finds the enclosing SizerTable in the
 * visual tree. It then hands the pair of row index and PropertyName to the table's
 * ISizerFocusableComposition data context.
 */
using Desktop.Common.UI.Extensions;

using Shared.Common.DomainModel.Commons;

using System;
using System.Collections.Generic;
using System.Windows;

namespace Desktop.Common.UI.Controls.SizerTable
{
    public class ComboBoxCell : SizerTableCellBase
    {
        /// <summary>
        /// Separate from UIElement.Visibility; the selection callback checks Visibility, not this
        /// property.
        /// </summary>
        public static readonly DependencyProperty ControlVisibilityProperty = DependencyProperty.Register(
                                                       nameof(ControlVisibility),
                                                       typeof(Visibility),
                                                       typeof(ComboBoxCell),
                                                       new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty TooltipIdProperty = DependencyProperty.Register(
                                                         nameof(TooltipId),
                                                         typeof(string),
                                                         typeof(ComboBoxCell),
                                                         new PropertyMetadata(string.Empty));

        /// <summary>
        /// Registered under a literal name matching the property. Each choice pairs an object key
        /// with a string, and the default is null, so the template sees no items until a list is
        /// set.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceListProperty = DependencyProperty.Register(
                                             "ItemsSourceList",
                                              typeof(List<SerializableKeyValuePair<object, string>>),
                                              typeof(ComboBoxCell),
                                              new PropertyMetadata(null));

        /// <summary>
        /// No default value is given, so SelectedItem starts as null and the first assignment
        /// arrives with a null old value.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
                nameof(SelectedItem),
                typeof(object),
                typeof(ComboBoxCell),
                new PropertyMetadata(SelectedItemChanged));

        /// <summary>
        /// Typed as object with a null default, so any value the template binds to can be stored
        /// here.
        /// </summary>
        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register(
                                               "IsValid",
                                                typeof(object),
                                                typeof(ComboBoxCell),
                                                new PropertyMetadata(null));

        static ComboBoxCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboBoxCell), new FrameworkPropertyMetadata(typeof(ComboBoxCell)));
        }

        public Visibility ControlVisibility
        {
            get => (Visibility)GetValue(ControlVisibilityProperty);
            set => SetValue(ControlVisibilityProperty, value);
        }

        public string TooltipId
        {
            get => (string)GetValue(TooltipIdProperty);
            set => SetValue(TooltipIdProperty, value);
        }

        public List<SerializableKeyValuePair<object, string>> ItemsSourceList
        {
            get => (List<SerializableKeyValuePair<object, string>>)GetValue(ItemsSourceListProperty);
            set => SetValue(ItemsSourceListProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public object IsValid
        {
            get => GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        private static void SelectedItemChanged(
                            DependencyObject d,
                            DependencyPropertyChangedEventArgs e)
        {
            var caller = d as ComboBoxCell;
            // Skips collapsed cells and any change away from null, such as the first selection
            // after load; only a switch from one item to another reaches the controller.
            if (((caller != null) && (caller.Visibility == Visibility.Collapsed)) || (e.OldValue is null))
            {
                return;
            }

            var row = caller.DataContext as ISizerIndexableComposition;
            // Falls back to -1 when the data context carries no index.
            var rowIndex = row?.Index ?? -1;

            var parent = d.FindVisualParent<SizerTable>();

            if (parent?.DataContext is ISizerFocusableComposition controller)
            {
                controller.OnFocusLost(new Tuple<int, string>(rowIndex, caller.PropertyName));
            }
        }
    }
}
