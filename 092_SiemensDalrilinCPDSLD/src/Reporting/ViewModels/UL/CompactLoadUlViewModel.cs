/*
 * Fills the property text lines for one UL load in the compact diagram, or creates a warning for
 * it. The display name is always added first, and a "P = " line follows only for a positive power.
 * A load that validated as Ok gets FLA, FLC and possibly Un lines. Any other status, or a null
 * load, gets a WarningViewModel whose localized texts are null when no service is given.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.UL;

/// <summary>
/// 	Compact Load Ul ViewModel class
/// </summary>
internal class CompactLoadUlViewModel : LoadViewModelBase
{
	#region Properties

	/// <summary>
	/// 	Electrical Load Ul
	/// </summary>
	public IElectricalLoadUl? ElectricalLoad { get; set; }

	#endregion // Properties

	/// <summary>
	/// 		Compact Load Ul ViewModel Constructor
	/// </summary>
	/// <param name="left"></param>
	/// <param name="top"></param>
	/// <param name="electricalLoad"></param>
	/// <param name="cpdService"></param>
	/// <param name="showProperties"></param>
	/// <param name="loadFeederName"></param>
	/// <param name="cableDimensioningResult"></param>
	/// <param name="loadStatus"></param>
	public CompactLoadUlViewModel(double left, double top, IElectricalLoadUl? electricalLoad, ICpdService? cpdService,
								  LoadStatus loadStatus, CableDimensioningSavingResultUl? cableDimensioningResult,
								  bool showProperties, string? loadFeederName)
		: base(left,
			   top,
			   cpdService,
			   loadStatus,
			   showProperties,
			   loadFeederName)
	{
		// With a null load, or one that is not an ICpdElectricalLoad, the added name entry is
		// null.
		ElectricalLoad = electricalLoad;
		PropertiesToDisplay.Add(
			(ElectricalLoad as ICpdElectricalLoad)?.DisplayName);
		// A missing power makes the comparison false, so no P line is added for null, zero or
		// negative power.
		var powerPValue = (ElectricalLoad as ICpdElectricalLoad)?.Power?.AsDouble();
		if (powerPValue > 0.0 && powerPValue.HasValue)
		{
			PropertiesToDisplay.Add(
									   "P = " +
									   (ElectricalLoad as ICpdElectricalLoad)?.Power?.AsString(
										   CurrentCulture, true));
		}
		// InitProperties dereferences ElectricalLoad with !, so the null check here is its
		// precondition.
		if (LoadStatus == LoadStatus.Ok && ElectricalLoad != null)
		{
			InitProperties();
		}
		else
		{
			WarningViewModel = new WarningViewModel(cpdService?.PopupService,
													cpdService != null
														? Utility.GetCurrentCultureText(cpdService.TextProvider, "LoadWarningMessage")
														: null,
													cpdService != null
														? Utility.GetCurrentCultureText(cpdService.TextProvider, "Warning")
														: null);
		}
	}

	/// <summary>
	/// Initialize the load properties
	/// </summary>
	private void InitProperties()
	{
		// When a current is null, the line reads only "FLA = " or "FLC = ".
		PropertiesToDisplay.Add("FLA = " + ElectricalLoad!.CurrentFla?.AsString(CurrentCulture, true));
		PropertiesToDisplay.Add("FLC = " + ElectricalLoad.CurrentFlc?.AsString(CurrentCulture, true));

		// The nominal voltage line appears only when the feeder name is null, empty or whitespace.
		// The voltage comes from CableDataUl.GetVoltage, cast to double and wrapped as volts.
		if (string.IsNullOrWhiteSpace(LoadFeederName))
		{
			var voltage = CableDataUl.GetVoltage(ElectricalLoad.ElectricalNet.NominalVoltage);
			var volts = ValueWithUnit.Create((double)voltage, Cyravex.Shared.Units.Unit.Volt);
			PropertiesToDisplay.Add("Un = " + volts?.AsString(CurrentCulture, true));
		}
	}
}
