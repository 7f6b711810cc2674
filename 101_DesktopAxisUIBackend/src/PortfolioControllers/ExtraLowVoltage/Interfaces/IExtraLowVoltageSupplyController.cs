/*
 * Declares a controller contract that exposes voltage data through a read-only property, takes
 * supply-system and divergent-voltage input through two setters, and offers a DataChanged event
 * beside them.
 */
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.UI.Backend.Controller;

using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;

public interface IExtraLowVoltageSupplyController : IController
{
	event EventHandler DataChanged;
	VoltageInformation VoltageInformation { get; }
	void SetNumericInputPermanentlyDivergentSupplyVoltage(NumericInputValue value);
	void SetSupplySystem(SupplySystemInformations info);
}
