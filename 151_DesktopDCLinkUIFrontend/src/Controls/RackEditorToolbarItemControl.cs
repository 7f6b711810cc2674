/*
 * Sealed, member-free control type; everything it shows is defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Desktop.DCLink.UI.Backend.Models;

namespace Desktop.DCLink.UI.Frontend.Controls;

public sealed class RackEditorToolbarItemControl : Control
{
}
