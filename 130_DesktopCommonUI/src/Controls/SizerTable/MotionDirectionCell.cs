/*
 * A table cell that holds a checked flag, a validity flag and a motion direction as dependency
 * properties. Whenever the checked flag changes, it sends a focus-lost notice to the data context
 * of the enclosing SizerTable, carrying the row index and this cell's property name.
 */
using Desktop.Common.UI.Extensions;
using System;
using System.Windows;

namespace Desktop.Common.UI.Controls.SizerTable
{
    public class MotionDirectionCell : SizerTableCellBase
    {
        /// <summary>
        /// Registering the change callback here means every change to IsChecked, from a binding or
        /// from code, triggers the focus-lost notice below.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(MotionDirectionCell), new PropertyMetadata(false, OnIsCheckedChanged));

        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register(
            "IsValid", typeof(bool), typeof(MotionDirectionCell), new PropertyMetadata(true));

        public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register(
            "Direction", typeof(MotionDirectionCellDirection), typeof(MotionDirectionCell), new PropertyMetadata(MotionDirectionCellDirection.LinearDown));

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public MotionDirectionCellDirection Direction
        {
            get { return (MotionDirectionCellDirection)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var cell = d as MotionDirectionCell;
            // The index falls back to -1 when the cell's DataContext does not expose an index, so
            // the notice is still sent.
            var index = (cell.DataContext as ISizerIndexableComposition)?.Index ?? -1;
            (d?.FindVisualParent<SizerTable>()?.DataContext as ISizerFocusableComposition)?.OnFocusLost(new Tuple<int, string>(index, cell.PropertyName));

        }

        static MotionDirectionCell()
        {
            // Points the default style key at this type, so the control takes its look from a
            // style keyed on MotionDirectionCell.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MotionDirectionCell), new FrameworkPropertyMetadata(typeof(MotionDirectionCell)));
        }
    }
}
