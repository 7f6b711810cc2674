/*
 * WPF user control code-behind whose constructor only builds its XAML-declared content; the class
 * is excluded from code coverage measurement.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.SLD.Views
{
    [ExcludeFromCodeCoverage]
    public partial class CustomIconView : UserControl
    {
        public CustomIconView()
        {
            InitializeComponent();
        }
    }
}
