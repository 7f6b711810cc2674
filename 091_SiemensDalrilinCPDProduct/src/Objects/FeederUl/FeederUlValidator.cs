/*
 * Checks UL feeders again after graph changes that touch their infeed, and corrects settings that
 * conflict with the load type or electrical net. OnChange times the pass and logs its duration,
 * and change sets from undo or redo are left alone. For each load feeder group under a changed
 * infeed, the first feeder goes through three rules that share one modified flag. The feeder is
 * saved through a command only when at least one rule changed it.
 */
using System.Diagnostics;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Logger;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl;

public class FeederUlValidator
{
	private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironment;
	private readonly IGraphHelper m_GraphHelper;

	public FeederUlValidator(ICpdMainCircuitEnvironmentUl mainCircuitEnvironment, IGraphHelper graphHelper)
	{
		m_GraphHelper = graphHelper;
		m_MainCircuitEnvironment = mainCircuitEnvironment;
	}

	public void OnChange(IGraph graph, GraphChangeSet changes)
	{
		var timer = Stopwatch.StartNew();
		ValidateFeederChanges(graph, changes);
		timer.Stop();
		CPDLogger.Debug($"{nameof(FeederUlValidator)} took {timer.Elapsed}");
	}

	private void ValidateFeederChanges(IGraph graph, GraphChangeSet changes)
	{
		// Corrections run only on new edits, never on change sets produced by undo or redo.
		if (m_GraphHelper.IsUndoOrRedo(changes))
		{
			return;
		}

		var infeedChangedLoadFeederGroups = GetLoadFeedersGroupsWhoseInfeedChanged(changes);
		foreach (var loadFeederGroup in infeedChangedLoadFeederGroups)
		{
			// Only the first feeder of each group is checked; groups without a feeder are passed
			// over.
			var feeder = m_MainCircuitEnvironment.GetFeeders(loadFeederGroup).FirstOrDefault();
			if (feeder is not null)
			{
				var feederModified = false;
				// Each rule may set feederModified but none clears it, so one change is enough to
				// trigger the save.
				AdjustDefaultStartTypeBasedOnLoadType(feeder, ref feederModified);
				AdjustAmbientTemperatureInisdeBasedOnLoadType(feeder, ref feederModified);
				ChangeConstructionTypeToCIfFIsNotSupported(feeder, ref feederModified);

				if (feederModified)
				{
					m_MainCircuitEnvironment.GetSaveFeederCommand(feeder).Execute(graph);
				}
			}
		}
	}

	private static void AdjustAmbientTemperatureInisdeBasedOnLoadType(IFeederUl feeder, ref bool feederModified)
	{
		// A directly switched motor whose cabinet temperature, read as whole degrees Celsius,
		// exceeds the limit is set to the limit; other load types keep any temperature.
		if (feeder.AssociatedLoad.LoadType is CpdElectricalLoadType.MotorDirectlySwitched &&
		    feeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade) >
		    UlConstants.MaximumAmbientAirTemperatureInsideDirectOnline)
		{
			feeder.AirTemperatureInsideCabinet =
				UlConstants.MaximumAmbientAirTemperatureInsideDirectOnline.As(Unit.DegreeCentiGrade);
			feederModified = true;
		}
	}

	private void ChangeConstructionTypeToCIfFIsNotSupported(IFeederUl feeder, ref bool feederModified)
	{
		if (!IsConstructionTypeFSupported(feeder))
		{
			// Groups in the first-loaded set fall back to construction type C; others get type E
			// together with an electronic overload relay.
			if (m_GraphHelper.FirstLoadedUlLoadFeederGroups.Contains(feeder.LoadFeederGroup))
			{
				feeder.ConstructionType = UlConstructionType.C;
			}
			else
			{
				feeder.ConstructionType = UlConstructionType.E;
				feeder.OverloadProtection = CpdOverloadProtection.ElectronicalOverloadRelay;
			}

			feederModified = true;
		}
	}

	private bool IsConstructionTypeFSupported(IFeederUl feeder)
	{
		if (feeder.ConstructionType == UlConstructionType.F)
		{
			var infeed = m_MainCircuitEnvironment.GetInfeed(feeder);
			// && binds tighter than ||, so F is rejected when the net has no system configuration
			// but a voltage is set, or when the load is a directly switched motor; any type other
			// than F counts as supported.
			if (infeed.ElectricalNet.SystemConfiguration == UlSystemConfiguration.None &&
			    infeed.ElectricalNet.NominalVoltage != UlMainCircuitVoltage.None ||
			    feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorDirectlySwitched)
			{
				return false;
			}
		}

		return true;
	}

	private IReadOnlyGroup[] GetLoadFeedersGroupsWhoseInfeedChanged(GraphChangeSet changes)
	{
		// Every child group of each changed UL infeed group is treated as a load feeder group.
		var infeedChangedLoadFeederGroups = m_GraphHelper.GetInfeedChanges<UL>(changes).SelectMany(infeedGroup => infeedGroup.GetGroups());
		return infeedChangedLoadFeederGroups.ToArray();
	}

	private static void AdjustDefaultStartTypeBasedOnLoadType(IFeederUl feeder, ref bool feederModified)
	{
		// A directly switched motor is set to reversing and flagged even if it already reverses;
		// any other load that is reversing drops back to direct.
		if (feeder.AssociatedLoad.LoadType is CpdElectricalLoadType.MotorDirectlySwitched)
		{
			feeder.StartType = StartType.Reversing;
			feederModified = true;
		}

		if (feeder.AssociatedLoad.LoadType is not CpdElectricalLoadType.MotorDirectlySwitched && feeder.StartType is StartType.Reversing)
		{
			feeder.StartType = StartType.Direct;
			feederModified = true;
		}
	}
}
