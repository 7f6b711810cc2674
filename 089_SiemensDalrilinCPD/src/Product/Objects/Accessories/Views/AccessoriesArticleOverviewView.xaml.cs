/*
 * Code-behind for a WPF view whose constructor only builds its XAML-declared layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Views;

[ExcludeFromCodeCoverage]
public partial class AccessoriesArticleOverviewView
{
    public AccessoriesArticleOverviewView()
    {
        // Must run first, or the generated fields for named XAML elements stay null.
        this.InitializeComponent();
    }
}
