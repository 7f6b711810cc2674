/*
 * Declares a controller contract for supply settings. It exposes voltage data, the country
 * preselections with the selected id, and a read-only calculated minimum undervoltage. It also
 * declares setters for supply system, divergent voltage and country. A set/get pair each covers
 * the fluctuation flag and the fluctuation percent, and a DataChanged event sits alongside.
 */
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.UI.Backend.Controller;

using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;

public interface ISupplyController : IController
{
	event EventHandler                                DataChanged;
	VoltageInformation                                VoltageInformation          { get; }
	IEnumerable<CountryPreselectionInformations>      CountryPreselections        { get; }
	/// <summary>
	/// The current selection is exposed only as a string id, while SetCountryPreselection takes a
	/// full CountryPreselectionInformations object.
	/// </summary>
	string                                            CountryPreselectionId       { get; }
	/// <summary>
	/// This value has no setter in the contract, so callers can only read it.
	/// </summary>
	double                                            CalculatedMinUndervoltage   { get; }
	void                                              SetNumericInputPermanentlyDivergentSupplyVoltage(NumericInputValue value);
	void                                              SetSupplySystem(SupplySystemInformations info);
	void                                              SetCountryPreselection(CountryPreselectionInformations info);
	void                                              SetFlutoationEnabled(bool value);
	/// <summary>
	/// The percent is an int, so only whole percentages can pass through this contract.
	/// </summary>
	void                                              SetFluctioationPercent(int value);
	bool                                              GetFlutoationEnabled();
	int                                               GetFluctioationPercent();
}
