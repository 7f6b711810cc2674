namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads.Views;

/// <summary>
///     Interaction logic for ExportTasksView.xaml
/// </summary>
public partial class ExportTasksView
{
    public ExportTasksView()
    {
        // Loads ExportTasksView.xaml into this instance; without it nothing declared there
        // appears.
        InitializeComponent();
    }
}
