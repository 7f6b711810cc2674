/*
 * Code-behind for the TextOptionView control; constructing it loads its XAML layout and does
 * nothing else.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Views
{
    /// <summary>
    /// Interaction logic for TextOptionView.xaml
    /// </summary>
    public partial class TextOptionView : UserControl
    {
        public TextOptionView()
        {
            InitializeComponent();
        }
    }
}
