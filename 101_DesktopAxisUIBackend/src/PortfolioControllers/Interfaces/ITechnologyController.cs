/*
 * Declares a controller contract for axis technology settings: fieldbus, motion control,
 * regenerative brake, speed control mode and numerical control type. Each setting has a read
 * property and its own Save method, alongside the possible values, a safety options string, a
 * multi-axis flag and a TechnologyChanged event.
 */
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.UI.Backend.Controller;

using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;

public interface ITechnologyController : IController
{
    event EventHandler TechnologyChanged;
	/// <summary>
	/// A read-only flag with no setter, so the multi-axis state cannot be changed through this
	/// contract.
	/// </summary>
	bool IsItUnderMultiAxis { get; }
	TechnologyFieldbus           FieldBus             { get; }
	TechnologyMotionControl      MotionControl        { get; }
	TechnologyRegenerativeBrake  RegenerativeBrake    { get; }
	TechnologySpeedControlMode   SpeedControl         { get; }
	TechnologyNumericalControlType NumericalControlType { get; }
	TechnologyPossibleValues     PossibleValues       { get; }
	string                       SafetyOptionsString { get; }
	/// <summary>
	/// Each Save method takes the same type that its matching property returns, so a value that was
	/// read can be written back unchanged.
	/// </summary>
	void                         SaveFieldbus(TechnologyFieldbus value);
	void                         SaveRegenerativeBrake(TechnologyRegenerativeBrake value);
	void                         SaveMotionControl(TechnologyMotionControl value);
	void                         SaveNumericalControlType(TechnologyNumericalControlType value);
	void                         SaveSpeedControlMode(TechnologySpeedControlMode value);
}
