/*
 * The constructor instantiates the markup-declared visuals; the class has no fields, handlers or
 * other members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class WarningView : UserControl
{
    public WarningView()
    {
        InitializeComponent();
    }
}
