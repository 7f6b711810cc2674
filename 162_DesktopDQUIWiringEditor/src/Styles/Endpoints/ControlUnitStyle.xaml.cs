using System.Windows;

namespace Desktop.DQ.UI.WiringEditor.Styles.Endpoints;

public partial class ControlUnitStyle : ResourceDictionary
{
}
