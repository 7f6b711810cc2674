/*
 * The constructor builds the markup-declared visual tree and adds no logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class CircuitBreakerView : UserControl
{
    public CircuitBreakerView()
    {
        InitializeComponent();
    }
}
