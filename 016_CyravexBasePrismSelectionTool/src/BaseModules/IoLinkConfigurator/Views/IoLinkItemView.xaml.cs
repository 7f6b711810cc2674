/*
 * Code-behind for a WPF user control that only loads its paired XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.Views
{
   public partial class IoLinkItemView : UserControl
   {
      public IoLinkItemView()
      {
         InitializeComponent();
      }
   }
}
