/*
 * WPF user control with no code beyond InitializeComponent loading its XAML on construction.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Limits.Views
{
   public partial class EditableNumericCellView : UserControl
   {
      public EditableNumericCellView()
      {
         InitializeComponent();
      }
   }
}
