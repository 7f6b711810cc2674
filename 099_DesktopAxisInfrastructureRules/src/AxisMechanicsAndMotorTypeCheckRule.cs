/*
 * Flags an axis group with an error when its motor solution does not fit the mechanics device
 * under it, and writes a None result otherwise, which clears an earlier error. When fires on
 * changes to the mechanics definition name or motor solution, and on creation or removal of axis
 * groups, load container groups, mechanical system devices or spindle devices. Then takes the axis
 * from a MotorSolution change or a removed child group, and the mechanics device from a
 * MechSysDefinitionName change, deriving each missing side from the other. If neither is found it
 * falls back to scanning created groups and devices.
 */
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.Load.DomainModel.MechanicalSystems;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Axis.Infrastructure.Rules
{
	public class AxisMechanicsAndMotorTypeCheckRule : IGraphTriggeredRule, IStatusRuleBase, IRuleBase
	{
		/// <summary>
		/// Resolves a mechanics definition from a device type id and definition name; consulted
		/// only when a mechanics device was found.
		/// </summary>
		private readonly IMechanicalSystemsLoader _loader;

		/// <summary>
		/// Every result is stored under this fixed id, so a later None for the same axis replaces
		/// an earlier Error.
		/// </summary>
		public Guid RuleId { get; } = Guid.Parse("BF93C843-C204-4AEE-810A-9A893AEEB318");

		public string Name { get; } = "ID_Portfolio_error_mechanics_motor_title";

		public AxisMechanicsAndMotorTypeCheckRule(IMechanicalSystemsLoader loader)
		{
			_loader = loader;
		}

		public bool When(GraphChangeSet changeSet)
		{
			// Unlike Then, a null change set is tolerated here and simply means the rule does not
			// fire.
			if (changeSet == null)
			{
				return false;
			}
			if (changeSet.DeviceChanges.Any((DeviceChange x) => x.PropertyName == "MechSysDefinitionName") || changeSet.AreGroupPropertiesChanged("MotorSolution") || changeSet.IsExtensibleGroupRemoved<AxisGroupType>() || changeSet.IsExtensibleGroupRemoved<LoadContainerGroupType>() || changeSet.IsDeviceRemoved(Guids4Plugin.MechanicalSystemDeviceTypeId) || changeSet.IsDeviceCreated(Guids4Plugin.MechanicalSystemDeviceTypeId) || changeSet.IsDeviceRemoved(Guids4Plugin.SpindleWithLoadPointsDeviceTypeId) || changeSet.IsDeviceCreated(Guids4Plugin.SpindleWithLoadPointsDeviceTypeId) || changeSet.IsExtensibleGroupCreated<LoadContainerGroupType>())
			{
				return true;
			}
			return changeSet.IsExtensibleGroupCreated<AxisGroupType>();
		}

		private static TstCalculationResult CreateResult(CalculationResultType calculationResultType)
		{
			return new TstCalculationResult("ID_Portfolio_error_mechanics_motor_title", "ID_Portfolio_error_mechanics_motor", calculationResultType);
		}

		public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
		{
			// Only the first group whose MotorSolution changed is taken; other changed groups in
			// the same change set are not checked through this path.
			IReadOnlyGroup readOnlyGroup = changeSet.GroupChanges.FirstOrDefault((GroupChange x) => x.PropertyName == "MotorSolution")?.Group;
			if (readOnlyGroup == null)
			{
				// Removing a child group re-checks its parent axis; the first removal whose parent
				// is an axis group wins.
				IReadOnlyExtensibleGroup readOnlyExtensibleGroup = changeSet.RemovedGroups.Select((GroupRemoval x) => x.ParentGroup).OfType<IReadOnlyExtensibleGroup>().FirstOrDefault((IReadOnlyExtensibleGroup x) => x.Type is AxisGroupType);
				if (readOnlyExtensibleGroup != null)
				{
					readOnlyGroup = readOnlyExtensibleGroup;
				}
			}
			IReadOnlyDevice readOnlyDevice = changeSet.DeviceChanges.FirstOrDefault((DeviceChange x) => x.PropertyName == "MechSysDefinitionName")?.Device;
			if (readOnlyGroup == null && readOnlyDevice == null)
			{
				// Reached when the change only created or removed groups or devices, for example
				// when an axis is pasted.
				HandleCopyPasteEdgeCases(statusCalculationService, graph, changeSet);
				return;
			}
			if (readOnlyGroup == null)
			{
				// The mechanics device sits in a child group of the axis, so the axis is its
				// group's parent; if either level is missing the axis stays null and the check
				// writes nothing.
				readOnlyGroup = readOnlyDevice?.GetGroup()?.GetParent();
			}
			if (readOnlyDevice == null)
			{
				readOnlyDevice = GetMechFromAxisGroup(readOnlyGroup);
			}
			CheckMechanicAndMotorSolutionCompatibility(statusCalculationService, readOnlyGroup, readOnlyDevice);
		}

		private void HandleCopyPasteEdgeCases(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
		{
			List<IReadOnlyExtensibleGroup> axisGroups = changeSet.CreatedGroups.OfType<IReadOnlyExtensibleGroup>().Where((IReadOnlyExtensibleGroup x) => x.Type is AxisGroupType).ToList();
			IEnumerable<IReadOnlyDevice> createdDevices = changeSet.CreatedDevices.OfType<IReadOnlyDevice>();
			// Only when no axis group was created do created devices lead back to their axis; an
			// axis holding several created devices is added, and checked, once per device.
			if (!axisGroups.Any() && createdDevices.Any())
			{
				foreach (IReadOnlyGroup parentGroup in from x in createdDevices.Where((IReadOnlyDevice x) => x.GetGroup()?.GetParent() != null)
					select x.GetGroup().GetParent())
				{
					if (parentGroup is IReadOnlyExtensibleGroup readOnlyExtensibleGroup && readOnlyExtensibleGroup.Type is AxisGroupType)
					{
						axisGroups.Add(readOnlyExtensibleGroup);
					}
				}
			}
			foreach (IReadOnlyExtensibleGroup axisGroup in axisGroups)
			{
				IReadOnlyDevice mechs = GetMechFromAxisGroup(axisGroup);
				CheckMechanicAndMotorSolutionCompatibility(statusCalculationService, axisGroup, mechs);
			}
		}

		/// <summary>
		/// Only the first child group of the axis is searched, and the first device of one of six
		/// mechanics or load types is returned.
		/// </summary>
		private static IReadOnlyDevice GetMechFromAxisGroup(IReadOnlyGroup axis)
		{
			if (axis == null)
			{
				return null;
			}
			IReadOnlyGroup readOnlyGroup = axis.GetGroups().FirstOrDefault();
			if (readOnlyGroup == null)
			{
				return null;
			}
			return readOnlyGroup.GetDevices().FirstOrDefault((IReadOnlyDevice x) => x.DeviceType.DeviceTypeId == Guids4Plugin.MechanicalSystemDeviceTypeId.ToString() || x.DeviceType.DeviceTypeId == Guids4Plugin.LoadCharacteristicDeviceTypeId.ToString() || x.DeviceType.DeviceTypeId == Guids4Plugin.SpindleWithLoadPointsDeviceTypeId.ToString() || x.DeviceType.DeviceTypeId == Guids4Plugin.LoadCycleDeviceTypeId.ToString() || x.DeviceType.DeviceTypeId == Guids4Plugin.LoadCycleImportDeviceTypeId.ToString() || x.DeviceType.DeviceTypeId == Guids4Plugin.ConstantLoadDeviceTypeId.ToString());
		}

		/// <summary>
		/// Writes exactly one result per axis: Error, or None, which clears an earlier error.
		/// It writes nothing if the axis is null or the mechanics definition cannot be loaded.
		/// </summary>
		private void CheckMechanicAndMotorSolutionCompatibility(IStatusCalculationService statusCalculationService, IReadOnlyGroup axisGroup, IReadOnlyDevice mechs)
		{
			if (axisGroup == null)
			{
				return;
			}
			// A missing value gives null, which equals neither Invalid nor Linear.
			MotorSolution? motorSolution = axisGroup.RestoreEnum<MotorSolution>("MotorSolution");
			// With an invalid motor solution, any child group under the axis is an error before the
			// mechanics are looked at at all.
			if (motorSolution == MotorSolution.MotorSolutionInvalid)
			{
				IEnumerable<IReadOnlyGroup> groups = axisGroup.GetGroups();
				// An invalid solution on an axis without child groups falls through and is judged
				// on the mechanics device alone.
				if (groups != null && groups.Any())
				{
					statusCalculationService.UpdateResult(axisGroup, RuleId, CreateResult(CalculationResultType.Error));
					return;
				}
			}
			if (mechs != null)
			{
				string mechDefinitionName = mechs.RestoreString("MechSysDefinitionName");
				Shared.Load.DomainModel.MechanicalSystems.DomainObjects.MechanicalSystemDefinition mechanicalSystemDefinition = _loader.GetMechanicalSystemDefinition(mechs.DeviceType.DeviceTypeId, mechDefinitionName);
				// Unknown definitions leave whatever result the axis already had.
				if (mechanicalSystemDefinition == null)
				{
					return;
				}
				// Linear motor mechanics and the linear motor solution must come together. A
				// linear motor with any other solution, or the linear solution with any other model, is
				// an error.
				if ((mechanicalSystemDefinition.ModelType == ModelType.LinearModel && motorSolution != MotorSolution.Linear) || (motorSolution == MotorSolution.Linear && mechanicalSystemDefinition.ModelType != ModelType.LinearModel))
				{
					statusCalculationService.UpdateResult(axisGroup, RuleId, CreateResult(CalculationResultType.Error));
				}
				else if (mechanicalSystemDefinition.Name == "SpindleWithLoadPoints" && !MotorSolutionExtensions.IsSpindleMotor(motorSolution))
				{
					statusCalculationService.UpdateResult(axisGroup, RuleId, CreateResult(CalculationResultType.Error));
				}
				else
				{
					statusCalculationService.UpdateResult(axisGroup, RuleId, CreateResult(CalculationResultType.None));
				}
			}
			else
			{
				// An axis with no mechanics device is never in error from this rule.
				statusCalculationService.UpdateResult(axisGroup, RuleId, CreateResult(CalculationResultType.None));
			}
		}
	}
}
