namespace Cyravex.SelectionTool.Program.MainMenuBar;

/// <summary>
/// Interaction logic for MenuBarView.xaml
/// </summary>
public partial class MenuBarView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MenuBarView" /> class.
    /// </summary>
    public MenuBarView()
    {
        // Builds the view from its markup; members declared there are null until this call
        // returns.
        this.InitializeComponent();
    }
}
