/*
 * Member-free control type; its appearance comes entirely from XAML styling.
 */
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Controls;

namespace Desktop.DCLink.UI.Frontend.Controls;

public class RackEditorToolbarControl : System.Windows.Controls.Control
{
}
