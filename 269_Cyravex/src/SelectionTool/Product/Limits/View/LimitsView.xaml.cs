/*
 * User control code-behind whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.Limits.View;

public partial class LimitsView: UserControl
{
    public LimitsView()
    {
        InitializeComponent();
    }
}
