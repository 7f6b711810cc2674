/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.Views;

public partial class MallLoginView : UserControl
{
    public MallLoginView()
    {
        InitializeComponent();
    }
}
