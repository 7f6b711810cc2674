/*
 * Code-behind for a WPF user control whose layout and bindings live in its XAML markup.
 */
using JetBrains.Annotations;

using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb.Views;

/// <summary>
/// Interaction logic for LoadGroupCbConfiguratorView.xaml
/// </summary>
[PublicAPI]
[ExcludeFromCodeCoverage]
public partial class LoadGroupCbConfiguratorView : UserControl
{
    public LoadGroupCbConfiguratorView()
    {
        // Builds the XAML-defined content; without this call the control would stay empty.
        InitializeComponent();
    }
}
