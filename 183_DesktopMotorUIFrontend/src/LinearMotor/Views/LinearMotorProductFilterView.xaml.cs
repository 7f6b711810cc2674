/*
 * Code-behind for the linear motor product filter control, holding handlers that the XAML wires to
 * its text and combo boxes. Pressing Enter in either kind of box pushes the box's Text binding to
 * its source straight away. A combo box also has its current text written back to itself on Enter
 * and on losing focus. These handlers never set Handled, so the key and focus events keep routing
 * after them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Desktop.Motor.UI.Frontend.LinearMotor.Views
{
    /// <summary>
    /// Code behind for linear motor filter view.
    /// </summary>
    public partial class LinearMotorProductFilterView : UserControl
    {
        /// <summary>
        /// CTOR
        /// </summary>
        public LinearMotorProductFilterView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Commits the bound text on Enter, so the source gets the typed value without waiting for
        /// its normal update trigger.
        /// </summary>
        private void TextBox_KeyEnterUpdate(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                TextBox tBox = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;

                // This is null when Text has no binding, and then Enter does nothing.
                BindingExpression binding = BindingOperations.GetBindingExpression(tBox, prop);
                if (binding != null)
                    binding.UpdateSource();
            }
        }

        /// <summary>
        /// Writes the combo box's current text back through its Text property, then runs this
        /// view's own OnLostFocus with the combo box's event args.
        /// </summary>
        private void ComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cBox = (ComboBox)sender;

            string temptext = cBox.Text;
            cBox.Text = temptext;

            base.OnLostFocus(e);
        }

        private void ComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // On Enter the text is written back first, then the Text binding is pushed to its
            // source.
            if (e.Key == Key.Enter)
            {
                ComboBox cBox = (ComboBox)sender;
                DependencyProperty prop = ComboBox.TextProperty;

                string temptext = cBox.Text;
                cBox.Text = temptext;

                BindingExpression binding = BindingOperations.GetBindingExpression(cBox, prop);
                if (binding != null)
                    binding.UpdateSource();
            }
            else
            {
                // Only keys other than Enter reach this view's own OnPreviewKeyDown; Enter skips
                // it.
                base.OnPreviewKeyDown(e);
            }
        }

    }
}
