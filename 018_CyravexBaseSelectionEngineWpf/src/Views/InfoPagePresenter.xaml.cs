/*
 * User control whose constructor only loads its markup through InitializeComponent; it adds no
 * other logic.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Cyravex.Base.SelectionEngine.Wpf.Views
{
    public partial class InfoPagePresenter : UserControl, IComponentConnector
    {
        public InfoPagePresenter()
        {
            InitializeComponent();
        }
    }
}
