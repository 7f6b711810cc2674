using Shared.Cable.DomainModel;

namespace Desktop.Cable.UI.Frontend.Views;

public partial class ForcedVentilationConnectionView : System.Windows.Controls.UserControl
{
    /// <summary>
    /// Fixed to forced ventilation; this view only ever shows the fan cable's connection.
    /// </summary>
    public CableConnectionType CableConnectionTypePower { get;} = CableConnectionType.ForcedVentilation;

    public ForcedVentilationConnectionView()
    {
        InitializeComponent();
    }
}
