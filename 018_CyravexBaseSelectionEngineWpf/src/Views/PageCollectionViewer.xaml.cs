/*
 * User control whose constructor only loads its markup through InitializeComponent; the class adds
 * no behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Cyravex.Base.SelectionEngine.Wpf.Views
{
    public partial class PageCollectionViewer : UserControl, IComponentConnector
    {
        public PageCollectionViewer()
        {
            InitializeComponent();
        }
    }
}
