/*
 * WPF code-behind, kept out of coverage as GUI code, whose only logic clears a combo box's
 * selection when its drop-down opens.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels;
namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Views;

/// <summary>
/// Interaction logic for ElectricalLoadIecConfigureView.xaml
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Only GUI code.")]
public partial class ElectricalLoadIecConfigureView
{
	#region Constructors

	public ElectricalLoadIecConfigureView()
	{
		// Builds the controls declared in the XAML markup.
		InitializeComponent();
	}

	#endregion

	/// <summary>
	/// Setting SelectedIndex to -1 means no item is selected as the list opens.
	/// </summary>
	private void CurrentCombo_DropDownOpened(object sender, EventArgs e)
	{
		(sender as ComboBox).SelectedIndex = -1;
	}
}
