using Shared.Cable.DomainModel;

namespace Desktop.Cable.UI.Frontend.Views;

public partial class ForcedVentilationConnectionView : System.Windows.Controls.UserControl
{
    /// <summary>
    /// Fixed to power: this view only ever shows the fan cable's (forced ventilation) supply connection.
    /// </summary>
    public CableConnectionType CableConnectionTypePower { get;} = CableConnectionType.Power;

    public ForcedVentilationConnectionView()
    {
        InitializeComponent();
    }
}
