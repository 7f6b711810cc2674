/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML.
 */
namespace Desktop.Converter.UI.Frontend.Common.Views 
{

    /// <summary>
    /// Interaktionslogik für CommonDefineSimpleLoadView.xaml
    /// </summary>
    public partial class CommonDefineSimpleLoadView : System.Windows.Controls.UserControl
    {
        public CommonDefineSimpleLoadView()
        {
            InitializeComponent();
        }

    }
}
