/*
 * User control code-behind that loads its XAML and passes a preview mouse press to the view
 * model's ReadMoreCommand.
 */
using Cyravex.Windows.Prism.Popup.Controls;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.ViewModels;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Views;

public partial class PropertiesView : UserControl
{
    public PropertiesView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The direct cast needs DataContext to be a MotionControlPropertiesViewModel. The command runs
    /// with a null parameter, and the event is not marked handled.
    /// </summary>
    void ReadMore_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        ((MotionControlPropertiesViewModel)DataContext).ReadMoreCommand.Execute(null);
    }
}
