/*
 * Result page control whose constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Views;

public partial class ResultPageView : UserControl
{
    public ResultPageView()
    {
        InitializeComponent();
    }
}
