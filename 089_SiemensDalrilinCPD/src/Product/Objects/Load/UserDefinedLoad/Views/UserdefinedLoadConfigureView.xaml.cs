/*
 * Code-behind for a WPF user control whose layout and bindings are defined entirely in its XAML;
 * the constructor only loads that markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.UserDefinedLoad.Views
{
    [ExcludeFromCodeCoverage]
    public partial class UserdefinedLoadConfigureView : UserControl
    {
        public UserdefinedLoadConfigureView()
        {
            // Loads the XAML-defined content, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
