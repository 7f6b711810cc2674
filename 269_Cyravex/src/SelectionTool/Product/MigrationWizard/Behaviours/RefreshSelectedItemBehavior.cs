/*
 * An attached bool property that, whenever its value changes on a HeaderComboBox, clears and
 * restores the box's DataContext. This makes every binding on the box re-evaluate, which refreshes
 * the shown selection.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Windows.Controls.ComboBoxs;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Behaviours
{
    public class RefreshSelectedItemBehavior
    {
        public static readonly DependencyProperty ShouldUpdate = DependencyProperty.RegisterAttached(
            "ShouldUpdate",
            typeof(bool),
            typeof(RefreshSelectedItemBehavior),
            new UIPropertyMetadata(false, OnShouldUpdateChanged));

        public static bool GetShouldUpdate(DependencyObject obj, HeaderComboBox value) {
            return (bool) obj.GetValue(ShouldUpdate);
        }

        private static void OnShouldUpdateChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e) {
            var comboBox = depObj as HeaderComboBox;
            if (comboBox == null) return;
            var curDataContext = comboBox.DataContext;
            // Setting null and then the saved context forces the bindings to detach and reattach;
            // assigning the same object alone would not raise a change.
            comboBox.DataContext = null;
            comboBox.DataContext = curDataContext;
        }

        public static void SetShouldUpdate(DependencyObject obj, bool value) {
            obj.SetValue(ShouldUpdate, value);
        }
    }
}
