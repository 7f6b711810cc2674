using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.Business.SelectionTool;
using Cyravex.Base.Business.SelectionTool.Infrastructure;
using Cyravex.Base.Business.SelectionTool.ProcessControlSystem;
using Cyravex.Base.Business.SelectionTool.ProcessControlSystem.Specific;
using Cyravex.Base.Prism.SelectionTool.ViewModels.ProductDefinition.Configuration.Attributes;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.Views;

/// <summary>
///     Interaction logic for PopupConfiguratorView.xaml
/// </summary>
public partial class PopupConfiguratorView : UserControl
{
    public PopupConfiguratorView()
    {
        // InitializeComponent assigns the Placeholder StackPanel field from x:Name; code that
        // touches Placeholder must run after this call.
        InitializeComponent();
    }
}
