namespace Cyravex.SelectionTool.Program.MainMenuBar;

/// <summary>
/// Interaction logic for MainMenuBarView.xaml
/// </summary>
public partial class MainMenuBarView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MainMenuBarView" /> class.
    /// </summary>
    public MainMenuBarView()
    {
        // Loads the markup-declared content; the constructor only calls this, so any setup added
        // here must follow it to see loaded elements.
        this.InitializeComponent();
    }
}
