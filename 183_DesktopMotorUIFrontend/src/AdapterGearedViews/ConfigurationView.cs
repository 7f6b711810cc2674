/*
 * NavigatableView subclass whose constructor only runs InitializeComponent from its partial
 * counterpart.
 */
using Desktop.Common.UI.Frontend;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViews;

public partial class ConfigurationView : NavigatableView
{
    public ConfigurationView()
    {
        InitializeComponent();
    }
}
