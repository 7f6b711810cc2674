/*
 * Builds the load data provider that linear-motor dimensioning uses for one axis. The result wraps
 * one of two sub-providers: a mechanical-system provider when the axis' load group has a
 * mechanical system load type, or a simple-selection provider otherwise. The other slot stays
 * null, and the leading boolean flag tells which one is filled. Both sub-providers come from the
 * injected factories, so this class only chooses between them and resolves the load distribution.
 */
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel;
using Shared.Motor.DomainModel.LoadData;

namespace Desktop.Motor.Infrastructure.Factories;

public class LoadDataProviderForLinearMotorsFactory : ILoadDataProviderForLinearMotorsFactory
{
	private readonly IReadOnlyProject _project;
	private IMechanicalSystemLoadDataProviderForMotorsFactory MechanicalSystemLoadDataProviderForMotorsFactory { get; }
	private ISimpleSelectionLoadDataProviderForLinearMotorsFactory SimpleSelectionLoadDataProviderForLinearMotorsFactory { get; }
	public LoadDataProviderForLinearMotorsFactory(IReadOnlyProject                                 project, IMechanicalSystemLoadDataProviderForMotorsFactory mechanicalSystemLoadDataProviderForMotorsFactory,
		ISimpleSelectionLoadDataProviderForLinearMotorsFactory simpleSelectionLoadDataProviderForLinearMotorsFactory)
	{
		_project = project;
		MechanicalSystemLoadDataProviderForMotorsFactory = mechanicalSystemLoadDataProviderForMotorsFactory;
		SimpleSelectionLoadDataProviderForLinearMotorsFactory = simpleSelectionLoadDataProviderForLinearMotorsFactory;
	}

	public ILoadDataProviderForLinearMotors Create(string axisId)
	{
		// Passing null makes the overload below use the load distribution stored in the axis'
		// settings.
		return Create(axisId, null);
	}

	public ILoadDataProviderForLinearMotors Create(string axisId, Shared.Load.DomainModel.LoadDistribution loadDistribution)
	{
		var axis = _project?.GetAxis(axisId);
		if (axis == null)
			return null;

		// An axis without a load group counts as not mechanical and takes the simple-selection
		// path.
		var isMechanicalSystemLoad = axis.GetLoadAdapter().GetLoadGroup()?.HasMechanicalSystemLoadType() ?? false;

		IMechanicalSystemLoadDataProviderForLinearMotors? mechanicalSystemLoadDataProviderFormotors = null;
		ISimpleSelectionLoadDataProviderForLinearMotors? simpleSelectionLoadDataProviderForLinearMotors = null;
		
		// A distribution given by the caller wins over the stored one. It is resolved before the
		// branch, although only the mechanical-system path uses it.
		if (loadDistribution == null)
		{
			loadDistribution = axis.GetLoadDistributionSettings().GetLoadDistribution();
		}

		if (isMechanicalSystemLoad)
		{
			mechanicalSystemLoadDataProviderFormotors = MechanicalSystemLoadDataProviderForMotorsFactory.CreateForLinearMotors(axisId,loadDistribution);
		}
		else
		{
			simpleSelectionLoadDataProviderForLinearMotors = SimpleSelectionLoadDataProviderForLinearMotorsFactory.Create(axisId);
		}

		return new LoadDataProviderForLinearMotors(isMechanicalSystemLoad, mechanicalSystemLoadDataProviderFormotors, simpleSelectionLoadDataProviderForLinearMotors);
	}


	/// <summary>
	/// There is no axis lookup here: the flag is false, the mechanical slot is null, and the
	/// simple-selection provider is built from the given factors alone.
	/// </summary>
	public ILoadDataProviderForLinearMotors Create(LoadFactorsForSimpleSelection loadFactorsForSimpleSelection)
	{
		var simpleSelectionLoadDataProviderForLinearMotors = SimpleSelectionLoadDataProviderForLinearMotorsFactory.Create(loadFactorsForSimpleSelection);
		return new LoadDataProviderForLinearMotors(false, null, simpleSelectionLoadDataProviderForLinearMotors);
	}

	/// <summary>
	/// Differs from Create only in always taking the stored load distribution and in building the
	/// simple-selection provider from null factors instead of from the axis id.
	/// </summary>
	public ILoadDataProviderForLinearMotors CreateForFindSuitables(string axisId)
	{
		var axis = _project?.GetAxis(axisId);
		if (axis == null)
			return null;

		var isMechanicalSystemLoad = axis.GetLoadAdapter().GetLoadGroup()?.HasMechanicalSystemLoadType() ?? false;

		IMechanicalSystemLoadDataProviderForLinearMotors? mechanicalSystemLoadDataProviderFormotors = null;
		ISimpleSelectionLoadDataProviderForLinearMotors? simpleSelectionLoadDataProviderForLinearMotors = null;

		if (isMechanicalSystemLoad)
		{
			mechanicalSystemLoadDataProviderFormotors = MechanicalSystemLoadDataProviderForMotorsFactory.CreateForLinearMotors(axisId, axis.GetLoadDistributionSettings().GetLoadDistribution());
		}
		else
		{
			// The cast picks the factory's LoadFactorsForSimpleSelection overload, since a bare
			// null would fit both the string and the factors overload.
			simpleSelectionLoadDataProviderForLinearMotors = SimpleSelectionLoadDataProviderForLinearMotorsFactory.Create((LoadFactorsForSimpleSelection)null);
		}

		return new LoadDataProviderForLinearMotors(isMechanicalSystemLoad, mechanicalSystemLoadDataProviderFormotors, simpleSelectionLoadDataProviderForLinearMotors);
	}
}
