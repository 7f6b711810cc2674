/*
 * WPF user control with no logic of its own: its elements, layout and bindings all come from the
 * matching XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.ViewModels;

namespace Desktop.Common.UI.Frontend.Views.Filter
{
    [SuppressMessage("Style", "IDE0060:Nicht verwendete Parameter entfernen", Justification = "Must match EventHandler.")]
    public partial class FilterEnumSelectView : UserControl
    {
        public FilterEnumSelectView()
        {
            // InitializeComponent is generated from the XAML and builds the declared elements, so
            // named elements stay null until it has run.
            InitializeComponent();
        }
    }
}
