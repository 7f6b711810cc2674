/*
 * Static factories that wrap portfolio settings values in numeric inputs with a unit group, two
 * further numbers and a flag. Each throws ArgumentNullException when the settings are null.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.UnitHandling.Ids;
namespace Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;

public static class NumericInputFactory
{
	/// <summary>
	/// The fourth argument comes from the motor ambient temperature, so it moves with that setting.
	/// The voltage inputs below use fixed literals in that position.
	/// </summary>
	public static NumericInputValue CreateCoolantTemperatureNumericInput(
		IReadOnlyPortfolioSettings portfolioSettings)
	{
		ArgumentNullException.ThrowIfNull(portfolioSettings);
		return new NumericInputValue
		(
			portfolioSettings.GetCoolantTemperature(),
			UnitGroupId.Temperature_perDifference,
			20,
			portfolioSettings.GetAmbientTemperature4Motor(),
			false
		);
	}

	/// <summary>
	/// Both voltage inputs share the same unit group, literals and flag, and differ only in which
	/// settings value they wrap.
	/// </summary>
	public static NumericInputValue CreateStandardVoltageOfSupplySystemNumericInput(
		IReadOnlyPortfolioSettings portfolioSettings)
	{
		ArgumentNullException.ThrowIfNull(portfolioSettings);
		return new NumericInputValue
		(
			portfolioSettings.GetStandardVoltageOfSupplySystem(),
			UnitGroupId.Electric_Voltage,
			10,
			900,
			false
		);
	}

	public static NumericInputValue CreatePermanentlyDivergentSupplyVoltageNumericInput(
		IReadOnlyPortfolioSettings portfolioSettings)
	{
		ArgumentNullException.ThrowIfNull(portfolioSettings);
		return new NumericInputValue
		(
			portfolioSettings.GetPermanentlyDivergentSupplyVoltage(),
			UnitGroupId.Electric_Voltage,
			10,
			900,
			false
		);
	}
}
