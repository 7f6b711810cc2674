/*
 * Upgrades a project graph in four passes run from DoMigration. It resets two fluctuation settings
 * on every axis and rounds four simple-selection load factors on rotary motors and drive systems
 * to three significant digits. It then removes one control-unit article, matched by order number,
 * from control-unit containers. Finally it strips a fixed set of braking resistors from
 * braking-module containers that hold the booksize module ID. Each pass uses its own query over
 * the graph, and DoFinalizeMigration does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Siemens.Sizer.Significance;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
	public class MigratorFromVersion2021_10_ToVersion2021_11 : IMigrationStep
	{
		#region fields

		private const string SimpleSelection_BaseloadSpeedFactor = "SimpleSelection_BaseloadSpeedFactor";
		private const string SimpleSelection_BaseloadTorqueFactor = "SimpleSelection_BaseloadTorqueFactor";
		private const string SimpleSelection_OverloadSpeedFactor = "SimpleSelection_OverloadSpeedFactor";
		private const string SimpleSelection_OverloadTorqueFactor = "SimpleSelection_OverloadTorqueFactor";
		/// <summary>
		/// Serves both as the rounding precision and as the significant-digit count stored with
		/// each rounded factor.
		/// </summary>
		public const byte SimpleSelection_SigDigitsForFactors = 3;

		private const string ControlUnitContainerType = "ControlUnit";
		private const string OrderNumberCBE41 = "6SL3055-0AA00-2EC0";

		private const string BrakingModuleContainerType = "BrakingModule";
		private const string BrakingModuleId = "BrakingModuleId";
		private const string BrakingResistorId = "BrakingResistorId";
		private const string BrakingModuleIdBooksize = "6SL31001AE310AB1";
		/// <summary>
		/// Matching uses exact, case-sensitive lookup through the default HashSet comparer.
		/// </summary>
		private static ISet<string> OrderNumberBrakingResistorsNonBooksizeCompatible = new HashSet<string>
		{
			"6SE7018-0ES87-2DC0",
			"6SE7021-6ES87-2DC0",
			"6SE7023-2ES87-2DC0"
		};

		#endregion fields

		#region methods

		public void DoMigration(IGraph graph)
		{
			Precondition.IsNotNull(graph, nameof(graph));

			// ToList takes a snapshot of the axes before any of them is written.
			foreach (var axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
			{
				UpdatePortfolioSelection(axis);
			}

			MigrateSimpleSelectionLoadFactorsInMotorsAndDriveSystems(graph);

			// Migrate CBE41 and invalid Braking Resistors
			MigrateRemoveCBE41FromS120ControlUnit(graph);
			MigrateRemoveInvalidBrakingResistors(graph);
		}

		public void DoFinalizeMigration(IGraph graph) { }

		#endregion methods

		#region helper methods

		/// <summary>
		/// Both values are overwritten with false and 15 whatever the axis held before; the key
		/// names are used exactly as spelled.
		/// </summary>
		private void UpdatePortfolioSelection(IExtensibleGroup axis)
		{
			axis.StoreBool("Fluctoations", false);
			axis.StoreInt("FluctionsPercent", 15);
		}

		#region Simple selection load factors optimization

		private void MigrateSimpleSelectionLoadFactorsInMotorsAndDriveSystems(IGraph graph)
		{
			foreach (var motorOrDriveSystem in GetMotorsAndDriveSystems(graph))
			{
				var writeMotorOrDriveSystem = graph.GetWriter(motorOrDriveSystem);

				UpdateSimpleSelectionLoadFactor(writeMotorOrDriveSystem, SimpleSelection_BaseloadSpeedFactor);
				UpdateSimpleSelectionLoadFactor(writeMotorOrDriveSystem, SimpleSelection_BaseloadTorqueFactor);
				UpdateSimpleSelectionLoadFactor(writeMotorOrDriveSystem, SimpleSelection_OverloadSpeedFactor);
				UpdateSimpleSelectionLoadFactor(writeMotorOrDriveSystem, SimpleSelection_OverloadTorqueFactor);
			}
		}

		private IEnumerable<IReadOnlyDevice> GetMotorsAndDriveSystems(IReadOnlyGraph graph)
			=> graph.GetDevices().Where(d =>
				d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()) ||
				d.DeviceType.Equals(DriveSystemDeviceType.GetInstance()));

		/// <summary>
		/// Factors with no value are left alone; present ones are rounded and stored back with the
		/// digit count attached.
		/// </summary>
		private void UpdateSimpleSelectionLoadFactor(IPropertyContainer container, string graphPropertyName)
		{
			var factor = container.RestoreSZDouble(graphPropertyName);

			if (factor.HasValue)
			{
				// Item1 of the returned tuple is used as the rounded number.
				var roundedFactor = Significance
					.RoundToSigDigits(factor.Value.Value, SimpleSelection_SigDigitsForFactors)
					.Item1;

				factor = new SZDouble(roundedFactor, SimpleSelection_SigDigitsForFactors);

				container.StoreSZDouble(graphPropertyName, factor.Value);
			}
		}

		#endregion

		#region S120 Control Unit and Braking Resistors changes

		private void MigrateRemoveCBE41FromS120ControlUnit(IGraph graph)
		{
			// ToList and ToArray fix the sets of containers and articles before Remove changes
			// them.
			foreach (var controlUnitContainer in graph.GetArticleContainers().Where(x => x.ContainerType == ControlUnitContainerType).ToList())
			{
				// Mlfb is compared by exact string equality, so an order number written any other
				// way is not removed.
				var cbe41 = controlUnitContainer.GetArticles().Where(x => x.Mlfb == OrderNumberCBE41).Cast<IReadOnlyArticle>().ToArray();

				if (cbe41.Any())
					controlUnitContainer.Remove(cbe41);
			}		
		}

		private void MigrateRemoveInvalidBrakingResistors(IGraph graph)
		{
			foreach (var brakingModuleContainer in graph.GetArticleContainers().Where(x => x.ContainerType == BrakingModuleContainerType).ToList())
			{
				var brakingModuleId = brakingModuleContainer.RestoreString(BrakingModuleId);
				// Only the booksize module triggers removal; containers with any other or missing
				// module ID keep their resistors.
				if (brakingModuleId == BrakingModuleIdBooksize)
				{

					var brakingResistors = brakingModuleContainer.GetArticles().Where(x => OrderNumberBrakingResistorsNonBooksizeCompatible.Contains(x.Mlfb)).Cast<IReadOnlyArticle>().ToArray();

					// The resistor ID is cleared only when something was removed; if no listed
					// resistor was present, the stored ID is left as it is.
					if (brakingResistors.Any())
					{
						brakingModuleContainer.Remove(brakingResistors);
						//Make sure that there is no dangeling braking resistor id
						brakingModuleContainer.StoreString(BrakingResistorId, string.Empty);
					}
				}
			}
		}
		#endregion
		#endregion helper methods
	}
}
