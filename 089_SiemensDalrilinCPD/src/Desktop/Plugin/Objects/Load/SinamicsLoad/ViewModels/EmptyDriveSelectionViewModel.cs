/*
 * A placeholder view model used when the selected frequency converter is an EmptyDrive. Its
 * read-only values are never assigned and keep their defaults, and nothing in the class raises
 * VfdChanged. Its only behaviour is navigating to the converter.
 */
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels;

internal class EmptyDriveSelectionViewModel : ValidatableViewModelBase, IVfdSelectionViewModel
{
	private DelegateCommand? m_NavigateToFrequencyConverterCommand;

	private readonly INavigationService m_NavigationService;

	public event EventHandler? VfdChanged;

	public ICommand NavigateToFrequencyConverterCommand => m_NavigateToFrequencyConverterCommand ?? (m_NavigateToFrequencyConverterCommand = new DelegateCommand(NavigateToFrequencyConverter));

	public ILineSideDevice SelectedFrequencyConverter { get; }

	public CultureInfo CurrentCulture { get; }

	public Phase SelectedPhase { get; }

	public bool IsSinglePhase { get; }

	/// <summary>
	/// Never assigned, so it stays at 0.0, like LineSideCurrentVFD.
	/// </summary>
	public double RatedPowerVFD { get; }

	public double LineSideCurrentVFD { get; }

	public SinamicsTableEntry? SelectedSpecificEntry { get; set; }

	public EmptyDriveSelectionViewModel(EmptyDrive selectedFrequencyConverter, INavigationService navigationService, CultureInfo currentCulture)
	{
		SelectedFrequencyConverter = selectedFrequencyConverter;
		m_NavigationService = navigationService;
		CurrentCulture = currentCulture;
	}

	private void NavigateToFrequencyConverter()
	{
		// If the converter does not implement INavigable, the cast throws InvalidCastException,
		// which is a SystemException; it is logged here instead of escaping the command.
		try
		{
			((INavigable)SelectedFrequencyConverter)?.NavigateTo(m_NavigationService);
		}
		catch (SystemException ex)
		{
			CPDLogger.Error(ex, "Could not navigate to frequency converter");
		}
	}
}
