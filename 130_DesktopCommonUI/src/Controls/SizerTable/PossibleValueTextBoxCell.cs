/*
 * A text box cell whose template button opens a context menu of possible values. Picking a value
 * copies its Significance and Value into the cell and sends a focus-lost notice to the enclosing
 * SizerTable's data context. Selection is enabled only while PossibleValues holds at least one
 * item.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Practices.Prism.Commands;

using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Extensions;

namespace Desktop.Common.UI.Controls.SizerTable {
    /// <summary>
    /// Eine TextBox, die einen Wert entweder mit Einheit anzeigt oder zur Auswahl bereit stellt, wenn sie editier wird.
    /// </summary>
    public class PossibleValueTextBoxCell : TextBoxCell {
        public static readonly DependencyProperty PossibleValuesProperty = DependencyProperty.Register(nameof(PossibleValues), typeof(IEnumerable<PossibleValue>), typeof(PossibleValueTextBoxCell),
            new PropertyMetadata(null, PossibleValuesChanged));

        public static readonly DependencyProperty IsPossibleValueSelectEnabledProperty = DependencyProperty.Register(nameof(IsPossibleValueSelectEnabled), typeof(bool), 
            typeof(PossibleValueTextBoxCell), new PropertyMetadata(false));

        static PossibleValueTextBoxCell() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PossibleValueTextBoxCell), new FrameworkPropertyMetadata(typeof(PossibleValueTextBoxCell)));
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The template must contain a Button named PART_PossibleValueTriggerButton, because
            // the code below uses it without a null check.
            var possibleValueTriggerButton = GetTemplateChild("PART_PossibleValueTriggerButton") as Button;
            possibleValueTriggerButton.Click += this.TriggerButton_Click;
            // MenuItemClickCommand is created only here, so it stays null until the template has
            // been applied.
            MenuItemClickCommand = new DelegateCommand<PossibleValue>(this.OnMenuItemClickExecute);

            if (possibleValueTriggerButton.ContextMenu != null) {
                // Setting Tag gives the context menu a reference to this cell, since a context
                // menu lives outside the cell's visual tree.
                possibleValueTriggerButton.ContextMenu.Tag = this;
            }
        }

        private void TriggerButton_Click(object sender, RoutedEventArgs e) {
            if (sender is Button possibleValueTriggerButton) {
                possibleValueTriggerButton.ContextMenu.IsOpen = true;
            }
        }

        public ICommand MenuItemClickCommand { get; set; }

        public IEnumerable<PossibleValue> PossibleValues {
            get { return (IEnumerable<PossibleValue>)GetValue(PossibleValuesProperty); }
            set { SetValue(PossibleValuesProperty, value); }
        }

        private static void PossibleValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is PossibleValueTextBoxCell possibleValueTextBoxCell) {
                // A null or empty sequence gives false; a list with two values gives true.
                possibleValueTextBoxCell.IsPossibleValueSelectEnabled = e.NewValue is IEnumerable<PossibleValue> collection && collection.Any();
            }
        }

        private void OnMenuItemClickExecute(PossibleValue obj) {
            // A null pick is ignored. Significance is set before Value, and then the focus-lost
            // notice is sent with index -1 when the DataContext has no index.
            if (obj != null) {
                this.Significance = obj.Significance;
                this.Value = obj.Value;
                var focusable = this.FindVisualParent<SizerTable>()?.DataContext as ISizerFocusableComposition;
                var index = (DataContext as ISizerIndexableComposition)?.Index ?? -1;
                focusable?.OnFocusLost(new Tuple<int, string>(index, this?.PropertyName));
            }
        }

        public bool IsPossibleValueSelectEnabled {
            get { return (bool)GetValue(IsPossibleValueSelectEnabledProperty); }
            set { SetValue(IsPossibleValueSelectEnabledProperty, value); }
        }

    }
}
