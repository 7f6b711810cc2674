namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads.Views;

/// <summary>
/// Interaction logic for ExportTasksButton.xaml
/// </summary>
public partial class ExportTasksButton
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ExportTasksButton"/> class.
    /// </summary>
    public ExportTasksButton()
    {
        // Builds the content declared in ExportTasksButton.xaml; without this call the control
        // stays unbuilt.
        InitializeComponent();
    }
}
