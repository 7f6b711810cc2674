using System.Windows.Controls;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.Views;

/// <summary>
/// Interaction logic for GeneralInertiaEditorView.xaml
/// </summary>
public partial class GeneralInertiaEditorView : UserControl
{
    public GeneralInertiaEditorView()
    {
        // Builds the controls declared in the XAML; named elements are null until this call
        // returns.
        InitializeComponent();
    }
}
