/*
 * Builds the load data provider for rotary-motor dimensioning of one axis. It fills either a
 * mechanical-system sub-provider or a simple-selection sub-provider and leaves the other null,
 * with a leading flag naming the filled one. Unlike the linear factory, any load type other than
 * none counts as a mechanical system load here, and the simple-selection paths pass the axis id
 * on. The sub-providers come from the two injected factories.
 */
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel;
using Shared.Motor.DomainModel.LoadData;

namespace Desktop.Motor.Infrastructure.Factories;

public class LoadDataProviderForRotaryMotorsFactory : ILoadDataProviderForRotaryMotorsFactory
{
	private readonly IReadOnlyProject _project;
	public LoadDataProviderForRotaryMotorsFactory(IReadOnlyProject                 project, IMechanicalSystemLoadDataProviderForRotaryMotorsFactory mechanicalSystemLoadDataProviderForMotorsFactory,
		ISimpleSelectionLoadDataProviderForRotaryMotorsFactory simpleSelectionLoadDataProviderForRotaryMotorsFactory)
	{
		_project = project;
		MechanicalSystemLoadDataProviderForMotorsFactory = mechanicalSystemLoadDataProviderForMotorsFactory;
		SimpleSelectionLoadDataProviderForRotaryMotorsFactory = simpleSelectionLoadDataProviderForRotaryMotorsFactory;
	}

	private IMechanicalSystemLoadDataProviderForRotaryMotorsFactory MechanicalSystemLoadDataProviderForMotorsFactory { get; }
	private                  ISimpleSelectionLoadDataProviderForRotaryMotorsFactory SimpleSelectionLoadDataProviderForRotaryMotorsFactory { get; }

	public ILoadDataProviderForRotaryMotors Create(string axisId)
	{
		// The cast is needed because two Create overloads take a string plus a reference-type
		// argument, so a bare null would be ambiguous. It selects the load-distribution overload,
		// which then reads the stored distribution.
		return Create(axisId, (Shared.Load.DomainModel.LoadDistribution)null);
	}

	public ILoadDataProviderForRotaryMotors Create(string axisId, Shared.Load.DomainModel.LoadDistribution loadDistribution)
	{
		var axis = _project?.GetAxis(axisId);
		if (axis == null)
			return null;

		// For example, an axis whose load adapter reports the none load type gets false and the
		// simple-selection path, while every other load type gets the mechanical-system path.
		var isMechanicalSystemLoad = !axis.GetLoadAdapter()
									  .HasNoneLoadType();
		IMechanicalSystemLoadDataProviderForRotaryMotors mechanicalSystemLoadDataProviderFormotors = null;
		ISimpleSelectionLoadDataProviderForRotaryMotors  simpleSelectionLoadDataProviderForRotaryMotors  = null;

		// Null means the distribution stored at the axis is used; it is only consumed when
		// isMechanicalSystemLoad is true.
		if (loadDistribution == null)
		{
			loadDistribution = axis.GetLoadDistributionSettings().GetLoadDistribution();
		}

		if (isMechanicalSystemLoad)
		{
			mechanicalSystemLoadDataProviderFormotors = MechanicalSystemLoadDataProviderForMotorsFactory.Create(axisId, loadDistribution);
		}
		else
		{
			simpleSelectionLoadDataProviderForRotaryMotors = SimpleSelectionLoadDataProviderForRotaryMotorsFactory.Create(axisId);
		}

		return new LoadDataProviderForRotaryMotors(isMechanicalSystemLoad, mechanicalSystemLoadDataProviderFormotors, simpleSelectionLoadDataProviderForRotaryMotors);
	}


	/// <summary>
	/// Skips the axis lookup and the load-type check: the simple-selection provider is built from
	/// the axis id and the given factors, the flag is false and the mechanical slot is null.
	/// </summary>
	public ILoadDataProviderForRotaryMotors Create(string axisId, LoadFactorsForSimpleSelection loadFactorsForSimpleSelection)
	{
		var simpleSelectionLoadDataProviderForRotaryMotors = SimpleSelectionLoadDataProviderForRotaryMotorsFactory.Create(axisId, loadFactorsForSimpleSelection);
		return new LoadDataProviderForRotaryMotors(false, null, simpleSelectionLoadDataProviderForRotaryMotors);
	}

	/// <summary>
	/// Makes the same choice as Create, but always uses the stored distribution and gives the
	/// simple-selection provider null factors.
	/// </summary>
	public ILoadDataProviderForRotaryMotors CreateForFindSuitables(string axisId)
	{
		var axis = _project?.GetAxis(axisId);
		if (axis == null)
			return null;

		var isMechanicalSystemLoad = !axis.GetLoadAdapter()
										  .HasNoneLoadType();
		IMechanicalSystemLoadDataProviderForRotaryMotors mechanicalSystemLoadDataProviderFormotors = null;
		ISimpleSelectionLoadDataProviderForRotaryMotors  simpleSelectionLoadDataProviderForRotaryMotors  = null;

		if (isMechanicalSystemLoad)
		{
			mechanicalSystemLoadDataProviderFormotors = MechanicalSystemLoadDataProviderForMotorsFactory.Create(axisId, axis.GetLoadDistributionSettings().GetLoadDistribution());
		}
		else
		{
			simpleSelectionLoadDataProviderForRotaryMotors = SimpleSelectionLoadDataProviderForRotaryMotorsFactory.Create(axisId, (LoadFactorsForSimpleSelection)null);
		}

		return new LoadDataProviderForRotaryMotors(isMechanicalSystemLoad, mechanicalSystemLoadDataProviderFormotors, simpleSelectionLoadDataProviderForRotaryMotors);
	}
}
