/*
 * WPF user control code-behind whose constructor just builds the control tree from its XAML
 * markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Views
{
    /// <summary>
    /// Interaction logic for NumberOptionView.xaml
    /// </summary>
    public partial class NumberOptionView : UserControl
    {
        public NumberOptionView()
        {
            InitializeComponent();
        }
    }
}
