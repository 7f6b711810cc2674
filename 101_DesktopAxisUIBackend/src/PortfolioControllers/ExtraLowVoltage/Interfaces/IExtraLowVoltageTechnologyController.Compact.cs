/*
 * Declares a controller contract for fieldbus and regenerative-brake choices. The current values
 * and the possible values are read through properties, each choice is written back through its own
 * Save method, and a TechnologyChanged event sits beside them.
 */
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.UI.Backend.Controller;

using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;

public interface IExtraLowVoltageTechnologyController : IController
{
	event EventHandler TechnologyChanged;
	TechnologyFieldbus                           FieldBus          { get; }
	TechnologyRegenerativeBrake                  RegenerativeBrake { get; }
	TechnologyPossibleValues                     PossibleValues    { get; }
	/// <summary>
	/// Safety options are exposed only as a string, not as a typed value.
	/// </summary>
	string                                       SafetyOptionsString { get; }
	void                                         SaveFieldBus(TechnologyFieldbus value);
	void                                         SaveRegenerativeBrake(TechnologyRegenerativeBrake value);
}
