/*
 * Code-behind for a WPF user control; its constructor only loads the layout defined in XAML
 * markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Views
{
    /// <summary>
    /// Interaction logic for DoubleOptionView.xaml
    /// </summary>
    public partial class DoubleOptionView : UserControl
    {
        public DoubleOptionView()
        {
            InitializeComponent();
        }
    }
}
