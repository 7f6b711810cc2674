// PriceWithIconControl: the price area of a configurator header (269's IPC configurator view places it by name);
// it shows whatever price content its view model gives it as Content.
namespace Cyravex.Base.Windows.SelectionTool.Controls.ContentControl;

public class PriceWithIconControl : System.Windows.Controls.ContentControl
{
}
