/*
 * A WPF user control that gets its elements from the paired XAML, loaded in the constructor.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.Views
{
    public partial class EditFunctionView : UserControl
    {
        public EditFunctionView()
        {
            InitializeComponent();
        }
    }
}
