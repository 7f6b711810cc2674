/*
 * Code-behind for a view derived from PopupControl instead of UserControl; its constructor only
 * loads the XAML markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Views
{
    /// <summary>
    /// Interaktionslogik für InformationView.xaml
    /// </summary>
    public partial class InformationView
      : PopupControl
    {
        public InformationView()
        {
            this.InitializeComponent();
        }

    }
}
