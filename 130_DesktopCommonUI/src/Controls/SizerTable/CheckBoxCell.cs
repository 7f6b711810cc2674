/*
 * Reports a checkbox cell's toggle to the table's controller. When IsChecked changes, the callback
 * takes the row index from the cell's data context and walks up the visual tree to the enclosing
 * SizerTable. If the cell is shown and the table's data context is an ISizerFocusableComposition,
 * it calls OnFocusLost with the row index and the cell's PropertyName, the same path ComboBoxCell
 * uses for selection changes.
 */
using Desktop.Common.UI.Extensions;

using System;
using System.Windows;

namespace Desktop.Common.UI.Controls.SizerTable
{
    public class CheckBoxCell : SizerTableCellBase
    {
        /// <summary>
        /// Only the value Visible lets a check change reach the controller; Hidden or Collapsed
        /// cells stay silent.
        /// </summary>
        public static readonly DependencyProperty ControlVisibilityProperty = DependencyProperty.Register(
                                                               nameof(ControlVisibility),
                                                               typeof(Visibility),
                                                               typeof(CheckBoxCell),
                                                               new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
                                                                       nameof(IsChecked),
                                                                       typeof(bool),
                                                                       typeof(CheckBoxCell),
                                                                       new PropertyMetadata(false, OnCheckedChanged));

        /// <summary>
        /// Points the default style key at this type, so the theme style keyed by CheckBoxCell
        /// supplies the template.
        /// </summary>
        static CheckBoxCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckBoxCell), new FrameworkPropertyMetadata(typeof(CheckBoxCell)));
        }

        public Visibility ControlVisibility
        {
            get => (Visibility)GetValue(ControlVisibilityProperty);
            set { SetValue(ControlVisibilityProperty, value); }
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set { SetValue(IsCheckedProperty, value); }
        }

        private static void OnCheckedChanged(
                            DependencyObject d,
                            DependencyPropertyChangedEventArgs e)
        {
            var caller = d as CheckBoxCell;
            var row = caller?.DataContext as ISizerIndexableComposition;
            // A data context without an index yields -1, so the controller still hears of the
            // change but with no row.
            var rowIndex = row?.Index ?? -1;

            var parent = d.FindVisualParent<SizerTable>();
            if ((caller != null) && (caller.ControlVisibility == Visibility.Visible) && (parent?.DataContext is ISizerFocusableComposition controller))
            {
                controller.OnFocusLost(new Tuple<int, string>(rowIndex, caller?.PropertyName));
            }
        }
    }
}
