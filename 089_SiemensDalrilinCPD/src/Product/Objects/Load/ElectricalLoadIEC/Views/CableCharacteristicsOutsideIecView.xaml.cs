/*
 * WPF code-behind with no logic of its own; the class is kept out of code coverage as GUI code.
 */
using System.Diagnostics.CodeAnalysis;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels;
namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Views;

/// <summary>
/// Interaction logic for CableCharacteristicsOutsideIecView.xaml
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Only GUI code.")]
public partial class CableCharacteristicsOutsideIecView
{
	#region Constructors

	public CableCharacteristicsOutsideIecView()
	{
		// Builds the controls declared in the XAML markup.
		InitializeComponent();
	}

	#endregion
}
