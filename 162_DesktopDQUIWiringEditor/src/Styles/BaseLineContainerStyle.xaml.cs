using System.Windows;
using System.Windows.Controls;

namespace Desktop.DQ.UI.WiringEditor.Styles;

public partial class BaseLineContainerStyle : ResourceDictionary
{
}
