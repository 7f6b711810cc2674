/*
 * A WPF user control that exposes a bindable list of gear view models as a dependency property, so
 * a parent view can pass gear data into the editor's markup.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Desktop.Load.UI.Frontend.MechanicalSystems;

namespace Desktop.Load.UI.Frontend.LoadCycle.Views;

/// <summary>
/// TransmissionEditor.xaml の相互作用ロジック
/// </summary>
public partial class TransmissionEditor : UserControl
{
    /// <summary>
    /// The default is null, so GearModels stays null until a binding or caller assigns a list.
    /// </summary>
    public static readonly DependencyProperty GearModelsProperty =
        DependencyProperty.Register(nameof(GearModels), typeof(BindingList<GearViewModel>), typeof(TransmissionEditor), new PropertyMetadata(null));

    public TransmissionEditor()
    {
        InitializeComponent();
    }

    public BindingList<GearViewModel> GearModels
    {
        get => (BindingList<GearViewModel>)GetValue(GearModelsProperty);
        // WPF bindings write through SetValue directly, so logic added to this setter would be
        // skipped.
        set => SetValue(GearModelsProperty, value);
    }
}
