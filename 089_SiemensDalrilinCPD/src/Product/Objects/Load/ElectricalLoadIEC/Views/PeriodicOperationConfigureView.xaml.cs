/*
 * WPF code-behind with no logic of its own, kept out of code coverage as GUI code.
 */
using System.Diagnostics.CodeAnalysis;
namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Views;

/// <summary>
/// Interaction logic for PeriodicOperationConfigureView.xaml
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Only GUI code.")]
public partial class PeriodicOperationConfigureView
{
	#region Constructors

	public PeriodicOperationConfigureView()
	{
		// Builds the controls declared in the XAML markup.
		InitializeComponent();
	}

	#endregion
}
