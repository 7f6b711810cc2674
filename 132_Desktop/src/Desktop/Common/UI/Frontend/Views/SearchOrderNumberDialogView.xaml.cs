/*
 * WPF user control with no logic of its own; its content and bindings are declared in its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.ViewModels;

namespace Desktop.Common.UI.Frontend.Views;

public partial class SearchOrderNumberDialogView : UserControl
{
    public SearchOrderNumberDialogView()
    {
        InitializeComponent();
    }
}
