/*
 * The constructor just loads the markup content; the class holds no fields or handlers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class MotorStarterView : UserControl
{
    public MotorStarterView()
    {
        InitializeComponent();
    }
}
