/*
 * WPF user control code-behind whose visual content is declared in its paired XAML.
 */
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroup.Views;

[ExcludeFromCodeCoverage]
public partial class LoadgroupInvalidMessageView : UserControl
{
    public LoadgroupInvalidMessageView()
    {
        // Builds the XAML-declared elements; named elements are null until this runs.
        InitializeComponent();
    }
}
