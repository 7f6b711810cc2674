namespace Cyravex.SelectionTool.Program.MainMenuBar;

/// <summary>
/// Interaction logic for ToolBarView.xaml
/// </summary>
public partial class ToolBarView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ToolBarView" /> class.
    /// </summary>
    public ToolBarView()
    {
        // Creates LoginButton, UpdateButton and Support from markup; code touching them must run
        // after this.
        this.InitializeComponent();
    }
}
