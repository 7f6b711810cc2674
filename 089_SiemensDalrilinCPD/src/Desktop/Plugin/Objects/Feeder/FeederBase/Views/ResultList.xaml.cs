/*
 * Code-behind for a WPF user control; its constructor loads the XAML-defined layout through the
 * generated InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederBase.Views
{
    [ExcludeFromCodeCoverage]
    public partial class ResultList : UserControl
    {
        public ResultList()
        {
            this.InitializeComponent();
        }
    }
}
