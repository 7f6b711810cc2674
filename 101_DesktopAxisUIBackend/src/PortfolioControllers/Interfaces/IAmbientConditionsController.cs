/*
 * Declares a controller contract for ambient conditions. The current state is read as one
 * AmbientConditionsInformations value, while each condition is written through its own setter. The
 * contract also offers a DataChanged event and three yes/no queries about how the axis is
 * arranged.
 */
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.UI.Backend.Controller;

using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;

public interface IAmbientConditionsController : IController
{
	event EventHandler                     DataChanged;
	AmbientConditionsInformations          AmbientConditionsInformation { get; }
	/// <summary>
	/// The motor and the frequency converter each have their own altitude and temperature setters,
	/// and all four take whole-number ints.
	/// </summary>
	void                                   SetInstallationAltitude4Motor(int value);
	void                                   SetAmbientTemperature4Motor(int value);
	void                                   SetInstallationAltitude4FreqConv(int value);
	void                                   SetAmbientTemperature4FreqConv(int value);
	void                                   SetCoolantTemperatureSelection(CoolantTemperatureSelection coolantTemperatureSelection);
	/// <summary>
	/// The type is written with its full namespace because this file has no using for
	/// Shared.Common.Infrastructure.Commons.NumericValue.
	/// </summary>
	void                                   SetCoolantTemperature(Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue coolantTemperature);
	void                                   SetExplosionProtectionGas(ExplosionProtectionGasPortfolio protection);
	void                                   SetExplosionProtectionDust(ExplosionProtectionDustPortfolio protection);
	/// <summary>
	/// These two flags sit beside the separate motor and frequency converter setters above, one
	/// flag for altitudes and one for temperatures.
	/// </summary>
	void                                   SetCombineInstallationAltitudes(bool value);
	void                                   SetCombineAmbientTemperatures(bool value);
	/// <summary>
	/// These queries take no arguments, so they answer for the axis this controller is bound to.
	/// </summary>
	bool                                   IsUnderMultiAxis();
	bool                                   IsGantryAxis();
	bool                                   IsMainSubAxis();
}
