using System.Windows.Controls;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.Views;

/// <summary>
/// Interaction logic for ObjectsEditorView.xaml
/// </summary>
public partial class ObjectsEditorView : UserControl
{
    public ObjectsEditorView()
    {
        // Builds the controls declared in the XAML; named elements are null until this call
        // returns.
        InitializeComponent();
    }
}
