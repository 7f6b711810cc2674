/*
 * Code-behind with no logic: the constructor just instantiates the XAML-declared element tree.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class ContactorView : UserControl
{
    public ContactorView()
    {
        InitializeComponent();
    }
}
