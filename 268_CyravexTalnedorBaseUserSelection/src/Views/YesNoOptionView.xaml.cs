/*
 * Code-behind for a WPF user control whose constructor does no more than load its XAML layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Views
{
    /// <summary>
    /// Interaction logic for YesNoOptionView.xaml
    /// </summary>
    public partial class YesNoOptionView : UserControl
    {
        public YesNoOptionView()
        {
            InitializeComponent();
        }
    }
}
