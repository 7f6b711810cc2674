/*
 * Code-behind for a view whose XAML markup supplies its layout and base type.
 */
using System.Windows;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProcessControlSystemCDT.Views;

/// <summary>
///     Interaktionslogik für CdtPopUpView.xaml
/// </summary>
public partial class CdtPopUpView
{
    public CdtPopUpView()
    {
        InitializeComponent();
    }
}
