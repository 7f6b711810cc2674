/*
 * WPF code-behind for a sample view; the constructor only loads its XAML-defined content.
 */
using Desktop.Common.UI.Controls.SizerTable;
using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Samples.SizerTable;

public partial class SizerTableSampleView : UserControl
{
    public SizerTableSampleView()
    {
        InitializeComponent();
    }
}
