using System.Windows;

namespace Desktop.DQ.UI.WiringEditor.Styles;

public partial class PortStyle : ResourceDictionary
{
}
