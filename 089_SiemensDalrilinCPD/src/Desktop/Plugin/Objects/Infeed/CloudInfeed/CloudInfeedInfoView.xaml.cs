/*
 * Code-behind for a WPF user control defined in XAML.
 */
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Infeed.CloudInfeed;

public partial class CloudInfeedInfoView : UserControl
{
    public CloudInfeedInfoView()
    {
        // Builds the XAML-declared content; named elements exist only afterwards.
        InitializeComponent();
    }
}
