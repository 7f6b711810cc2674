/*
 * WPF user control defined wholly by its XAML; the constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Views.Filter
{
    public partial class FilterEnumRangeView : UserControl
    {
        public FilterEnumRangeView()
        {
            InitializeComponent();
        }
    }
}
