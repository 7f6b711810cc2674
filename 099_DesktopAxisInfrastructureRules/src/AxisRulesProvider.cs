/*
 * Supplies the axis rules to the rules engine in three sets: storage triggered, graph triggered
 * and graph manipulation rules. Some rules receive the motion control, graph, globalization or
 * loader services handed to the constructor. Each property is an iterator, so every enumeration
 * creates fresh rule instances instead of reusing earlier ones.
 */
using Desktop.Axis.Infrastructure.Rules.GroupDrive;
using Desktop.Axis.Infrastructure.Rules.LoadDistribution;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems;
using System.Collections.Generic;
using Desktop.Axis.Infrastructure.Rules.MotorFreqConvConfigCombinationRules;

namespace Desktop.Axis.Infrastructure.Rules
{
	public class AxisRulesProvider : IAdapterRuleProvider
	{
		/// <summary>
		/// The four services are stored without null checks; a null service only surfaces inside
		/// the rules that use it.
		/// </summary>
		private readonly IMotionControl _motionControl;

		private readonly IReadOnlyGraph _graph;

		private readonly ISizerGlobalization _globalization;

		private readonly IMechanicalSystemsLoader _loader;

		/// <inheritdoc />
		public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
		{
			get
			{
				// Rules are built lazily, one per MoveNext, in the order listed.
				yield return new MotorConverterConfigCombinationErrorRule(_globalization);
				yield return new MotorConverterConfigCombinationInfoRule(_globalization);
				yield return new MotorConverterConfigCombinationWarningRule(_globalization);
				yield return new MotorAndFreqConvCombinationRule(_graph);
				yield return new GroupDriveValidationAgainstPortfolioSettingsErrorRule();
				yield return new MaxParallelMotorsIsWarningOnlyErrorRule();
				yield return new MaxParallelMotorsServoHigherWarningRule(_globalization);
				yield return new MaxParallelMotorsServoEqualsWarningRule();
				yield return new MaxParallelMotorsVectorWarningRule(_globalization);
				yield return new MaxParallelMotorsUfWarningRule(_globalization);
				yield return new MainSubMotorEqualGearboxesErrorRule();
			}
		}

		public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
		{
			get
			{
				yield return new DeselectAllPossibleSolutionsRule();
				yield return new NoPossibleSolutionsRule();
				yield return new WarnEmptyAxisRule();
				// The only rule here that needs the mechanical systems loader, used to resolve an
				// axis's mechanics definition.
				yield return new AxisMechanicsAndMotorTypeCheckRule(_loader);
				yield return new GantryLoadTypeUnsupportedRule();
				yield return new GantryOtherMotorUnsupportedRule();
				yield return new MainSubLoadTypeUnsupportedRule();
				yield return new MainSubOtherMotorUnsupportedRule();
				yield return new MainSubLinearMotorUnsupportedRule();
				yield return new MainSubMotorEqualOrderNumbersRule();
				yield return new GantryMotorEqualOrderNumbersRule();
				yield return new MainSubConverterEqualOrderNumbersRule();
				yield return new GantryConverterEqualOrderNumbersRule();
			}
		}

		/// <inheritdoc />
		public IEnumerable<IGraphManipulationRule> GraphManipulationRules
		{
			get
			{
				// Strips watched devices that were created outside an axis or load container
				// group.
				yield return new AvoidDevicesOutsideAxisRule();
				yield return new RemoveEmptyLoadContainerRule();
				yield return new RemoveInvalidMotionControlAssignment(_motionControl);
				yield return new RestoreDriveTrainNetworkForCopiedAxesRule();
				yield return new DriveSystemFcMountingSetterRule();
			}
		}

		/// <summary>
		/// The graph passed here is the one handed to MotorAndFreqConvCombinationRule; the
		/// graph-triggered rules receive theirs through Then.
		/// </summary>
		public AxisRulesProvider(IMotionControl motionControl, IReadOnlyGraph graph, ISizerGlobalization globalization, IMechanicalSystemsLoader loader)
		{
			_motionControl = motionControl;
			_graph = graph;
			_globalization = globalization;
			_loader = loader;
		}
	}
}
