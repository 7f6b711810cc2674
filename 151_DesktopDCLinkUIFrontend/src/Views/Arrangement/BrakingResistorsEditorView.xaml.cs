using System.Windows.Controls;

namespace Desktop.DCLink.UI.Frontend.Views.Arrangement;

/// <summary>
/// Interaction logic for BrakingResistorsEditorView.xaml
/// </summary>
public partial class BrakingResistorsEditorView : UserControl
{
    public BrakingResistorsEditorView()
    {
        // Creates the editor's children from the XAML; nothing exists beforehand.
        InitializeComponent();
    }
}
