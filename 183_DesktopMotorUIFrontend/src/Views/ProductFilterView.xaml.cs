/*
 * Code-behind for a filter panel whose key and focus handlers copy text box and combo box text
 * into the bound source properties when Return is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Desktop.Motor.UI.Frontend.Views;

/// <summary>
///     Interaction logic for ProductFilterView.xaml
/// </summary>
/// <seealso cref="UserControl" />
/// <seealso cref="IComponentConnector" />
public partial class ProductFilterView : UserControl
{
    public ProductFilterView()
    {
        this.InitializeComponent();
    }

    #region methods

    private void TextBox_KeyEnterUpdate(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            var target = (TextBox)sender;
            var prop = TextBox.TextProperty;

            // GetBindingExpression gives null when Text is not data-bound, so Return then changes
            // nothing.
            var binding = BindingOperations.GetBindingExpression(target, prop);
            binding?.UpdateSource();
        }
    }

    private void ComboBox_LostFocus(object sender, RoutedEventArgs e)
    {
        var comboBox = (ComboBox)sender;
        var itemText = comboBox.Text;
        comboBox.Text = itemText;

        // Runs the view's own OnLostFocus with the combo box's event arguments.
        OnLostFocus(e);
    }

    private void ComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            var target = (ComboBox)sender;
            var prop = ComboBox.TextProperty;
            var itemText = target.Text;
            target.Text = itemText;

            BindingExpression? binding = BindingOperations.GetBindingExpression(target, prop);
            if (binding != null)
            {
                binding.UpdateSource();
            }
        }
        else
        {
            // Only keys other than Return reach the view's OnPreviewKeyDown; Return is not marked
            // handled here, so routing continues.
            base.OnPreviewKeyDown(e);
        }
    }

    #endregion
}
