/*
 * Code-behind for a WPF user control with no behavior beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Common.Views
{
    /// <summary>
    /// Interaction logic for LoadTypeOptionView.xaml
    /// </summary>
    public partial class LoadTypeOptionView : UserControl
    {
        public LoadTypeOptionView()
        {
            this.InitializeComponent();
        }
    }
}
