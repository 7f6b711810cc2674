/*
 * Code-behind for a WPF window that loads its XAML content in the constructor.
 */
using System.Windows;

namespace Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.View;

public partial class InfoWaitingPopUpView : Window
{
    public InfoWaitingPopUpView()
    {
        InitializeComponent();
    }
}
