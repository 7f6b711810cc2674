/*
 * Gathers the status messages shown for an axis from its parts, and maps axis types to translated
 * labels. Messages come from the load device, motion profile, motor, converter, load container
 * group and the axis itself, appended in that order.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Helpers;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
namespace Desktop.Axis.Infrastructure.Printing;

public static class AxisDataSourceHelper
{
	/// <summary>
	/// The accessor is cast to an extensible group, so it must be one, and its id must name an axis
	/// in the project because that lookup result is used without a null check. Parts that are
	/// absent contribute a null id to the status lookup.
	/// </summary>
	public static IList<StatusMessage> CollectMessages(IReadOnlyAccessor accessor, IReadOnlyProject projectAdapter, ISizerStatusCalculationService statusCalculationService)
	{
		IReadOnlyExtensibleGroup axis = (IReadOnlyExtensibleGroup)accessor;
		List<StatusMessage> list = new List<StatusMessage>();
		// The first matching load or mechanics device in the load container, or null when the axis
		// has none.
		IReadOnlyDevice mechanicsAndLoad = GetMechanicsAndLoad(axis);
		list.AddRange(DataSourceHelper.GetStatusMessages(mechanicsAndLoad?.Id, statusCalculationService));
		IReadOnlyAxis axis2 = projectAdapter.GetAxis(((IReadOnlyAccessor)axis).Id);
		// A missing load group gives a null motion profile and so a null id.
		IReadOnlyMotionProfile readOnlyMotionProfile = axis2.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile();
		list.AddRange(DataSourceHelper.GetStatusMessages(readOnlyMotionProfile?.Id, statusCalculationService));
		string motorId = axis2.GetMotorId();
		list.AddRange(DataSourceHelper.GetStatusMessages(motorId, statusCalculationService));
		Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverter converter = axis2.GetConverter();
		list.AddRange(DataSourceHelper.GetStatusMessages(converter?.Id, statusCalculationService));
		IReadOnlyGroup readOnlyGroup = ((IReadOnlyGroup)axis).GetGroups().FirstOrDefault((IReadOnlyGroup g) => Equals(((IReadOnlyPropertyContainer)g).GetProperty("GroupTypeId"), Guids4Plugin.LoadContainerGroupTypeId.ToString()));
		// The load container and the axis give only their own (direct) messages, so load points
		// already covered by the devices are not collected again.
		list.AddRange(DataSourceHelper.GetStatusMessages(readOnlyGroup?.Id, statusCalculationService));
		list.AddRange(DataSourceHelper.GetStatusMessages(((IReadOnlyAccessor)axis)?.Id, statusCalculationService));
		return list;
	}

	/// <summary>
	/// Returns the first device in the load container whose type id matches one of six load or
	/// mechanics device types; null when there is no load container or no such device.
	/// </summary>
	private static IReadOnlyDevice GetMechanicsAndLoad(IReadOnlyExtensibleGroup axis)
	{
		// The container is found by comparing the GroupTypeId property with the container type
		// id's string form.
		IReadOnlyGroup readOnlyGroup = ((IReadOnlyGroup)axis).GetGroups().FirstOrDefault((IReadOnlyGroup g) => Equals(((IReadOnlyPropertyContainer)g).GetProperty("GroupTypeId"), Guids4Plugin.LoadContainerGroupTypeId.ToString()));
		if (readOnlyGroup == null)
		{
			return null;
		}
		return readOnlyGroup.GetDevices().FirstOrDefault((IReadOnlyDevice mech) => mech.DeviceType.DeviceTypeId == Guids4Plugin.LoadCycleDeviceTypeId.ToString() || mech.DeviceType.DeviceTypeId == Guids4Plugin.LoadCycleImportDeviceTypeId.ToString() || mech.DeviceType.DeviceTypeId == Guids4Plugin.MechanicalSystemDeviceTypeId.ToString() || mech.DeviceType.DeviceTypeId == Guids4Plugin.SpindleWithLoadPointsDeviceTypeId.ToString() || mech.DeviceType.DeviceTypeId == Guids4Plugin.ConstantLoadDeviceTypeId.ToString() || mech.DeviceType.DeviceTypeId == Guids4Plugin.LoadCharacteristicDeviceTypeId.ToString());
	}

	/// <summary>
	/// A missing axis type and any type not listed both map to the "value not available" text;
	/// the NC auxiliary spindle uses the NC auxiliary spindle text id.
	/// </summary>
	public static string GetAxisTypeText(IFormatHelper formatHelper, AxisType? axisType)
	{
		string text = ((!axisType.HasValue) ? "ID_DriveOverview_ValueNotAvailable" : (axisType.GetValueOrDefault() switch
		{
			AxisType.PlcS71500SpeedAxis => "ID_Speed_Axis", 
			AxisType.PlcS71500PositionAxis => "ID_Positioning_Axis", 
			AxisType.PlcS71500SynchronousAxis => "ID_Synchronous_Axis", 
			AxisType.NcInterpolationAxis => "ID_Feed_Axis", 
			AxisType.ExternalPlcAuxiliaryAxis => "ID_ExternalPlcAuxiliary_Axis", 
			AxisType.NcInterpolationSpindle => "ID_Main_Axis", 
			AxisType.NcPositionAxis => "ID_NcPosition_Axis", 
			AxisType.NcAuxiliarySpindle => "ID_NcAuxiliary_Spindle_Axis", 
			AxisType.DriveControlledAxis => "ID_DriveControlledAxis", 
			_ => "ID_DriveOverview_ValueNotAvailable", 
		}));
		// Every result, including the fallback, goes through translation; for example
		// PlcS71500PositionAxis becomes the translation of "ID_Positioning_Axis".
		return formatHelper.GetTranslatedText(text);
	}
}
