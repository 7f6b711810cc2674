/*
 * WPF code-behind whose only logic clears a combo box's selection each time its drop-down opens.
 */
using System;
using System.Windows.Controls;
namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Views;
/// <summary>
/// Interaction logic for DirectOnlineLoadIecConfigView.xaml
/// </summary>
public partial class DirectOnlineLoadIecConfigView
{
	public DirectOnlineLoadIecConfigView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Index -1 leaves no item selected while the list is open.
	/// </summary>
	private void CurrentCombo_DropDownOpened(object sender, EventArgs e)
	{
		(sender as ComboBox).SelectedIndex = -1;
	}
}
