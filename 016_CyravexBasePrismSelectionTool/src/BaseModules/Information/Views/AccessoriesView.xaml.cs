/*
 * WPF user control whose code-behind adds nothing beyond loading its XAML markup, so all layout
 * and bindings live in that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Cyravex.Business.SelectionTool;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Views
{
    /// <summary>
    /// Interaktionslogik für AccessoriesView.xaml
    /// </summary>
    public partial class AccessoriesView
      : UserControl
    {
        public AccessoriesView()
        {
            // Builds the controls declared in the XAML; without this call the control shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
