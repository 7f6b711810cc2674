/*
 * Declares a controller contract for the install motor/gearbox view. It exposes tile enablement,
 * the portfolio state result, possible installation values and a computed DC link voltage. Callers
 * drive it through two state machine entry points and an ALM regulation mode get/save pair, and
 * two events signal tile-state and voltage changes.
 */
using System;

using Desktop.Axis.UI.Backend.PortfolioControllers;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.UI.Backend.Controller;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Portfolio;
using Shared.Axis.DomainModel.PortfolioStateMachine;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;

public interface IInstallMotorGearboxController : IController
{
	event EventHandler TileStatesChanged;
	event EventHandler ControllerVoltageChange;

	bool                   IsCuaUnderMultiAxisInfoVisible { get; }
	ResultPortfolioState   ResultPortfolioState           { get; }
	EnabledTiles           EnabledTiles                   { get; }
	/// <summary>
	/// This is a plain double, not a nullable one, so the contract has no separate state for no
	/// value.
	/// </summary>
	double                 CalculatedDcLinkVoltage        { get; }

	/// <summary>
	/// The public modifier is allowed on interface members since C# 8 and changes nothing here,
	/// because interface members are public by default.
	/// </summary>
	public InstallationPossibleValues InstallationPossibleValues { get; }

	void            SaveAlmRegulationMode(AlmRegulationMode regulation);
	/// <summary>
	/// The contract declares both an initial state machine call and a repeat call, so it does not
	/// fix an order between them.
	/// </summary>
	void            CallStateMachine();
	void            CallInitialStateMachine();
	AlmRegulationMode GetAlmRegulationMode();
}
