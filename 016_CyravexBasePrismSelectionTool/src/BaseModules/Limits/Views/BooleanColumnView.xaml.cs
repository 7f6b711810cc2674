/*
 * WPF user control whose constructor only builds its content from the paired XAML markup.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Limits.Views
{
   public partial class EditableBooleanCellView : UserControl
   {
      public EditableBooleanCellView()
      {
         InitializeComponent();
      }
   }
}
