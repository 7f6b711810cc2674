/*
 * WPF user control code-behind; its constructor only loads the paired XAML markup.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.Views
{
   public partial class IoLinkListView : UserControl
   {
      public IoLinkListView()
      {
         InitializeComponent();
      }
   }
}
