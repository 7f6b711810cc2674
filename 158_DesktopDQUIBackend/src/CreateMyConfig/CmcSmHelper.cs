/*
 * Computes the sensor module number used in export names, both for an encoder-related endpoint and
 * for the integrated sensor of a combi line module. Each method returns 0 when the device or the
 * endpoint list is null, or when the device is not of the kind it handles.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DQ.UI.Backend.CreateMyConfig;

public static class CmcSmHelper
{
	public static int GetSmNo4Device(DriveCliqEndpoint device, bool isIntegratedSmc30Used, List<DriveCliqEndpoint> endpoints)
	{
		if (device == null)
		{
			return 0;
		}
		if (endpoints == null)
		{
			return 0;
		}
		if (!device.EndpointDevice.IsSensorModule() && !device.EndpointDevice.IsExternalEncoder())
		{
			return 0;
		}
		DriveCliqEndpoint motorEncoder = endpoints.FirstOrDefault((DriveCliqEndpoint ep) => ep.AreInSameGroup(device) && ep.IsMotorEncoder());
		// Only endpoints in the device's group count: its motor encoder and, in list order, the
		// endpoints for which IsDms holds.
		List<DriveCliqEndpoint> dmsEndpoints = endpoints.Where((DriveCliqEndpoint ep) => ep.AreInSameGroup(device) && ep.IsDms()).ToList();
		if (device == motorEncoder)
		{
			return 1;
		}
		int dmsIndex = dmsEndpoints.FindIndex((DriveCliqEndpoint dms) => dms == device);
		if (dmsIndex == -1)
		{
			return 0;
		}
		int precedingCount = 0;
		if (motorEncoder != null)
		{
			precedingCount++;
		}
		if (isIntegratedSmc30Used)
		{
			precedingCount++;
		}
		// The motor encoder takes number 1 and an integrated SMC30 the next slot. For example,
		// with both present, the second DMS endpoint gets 2 + 1 + 1 = 4.
		return precedingCount + dmsIndex + 1;
	}

	public static int GetSmNo4CombiDevice(DriveCliqEndpoint device, bool isIntegratedSmc30Used, List<DriveCliqEndpoint> endpoints)
	{
		if (device == null)
		{
			return 0;
		}
		if (endpoints == null)
		{
			return 0;
		}
		if (!device.EndpointDevice.IsLineModule())
		{
			return 0;
		}
		if (device.TypeOfConstruction != TypeOfConstruction.Combi)
		{
			return 0;
		}
		if (!isIntegratedSmc30Used)
		{
			return 0;
		}
		IReadOnlyDictionary<CombiSlotType, AxisForDriveCliq> internalAxes = device.AdditionalProps.GetOrDefault<IReadOnlyDictionary<CombiSlotType, AxisForDriveCliq>>(EndpointProperties.InternalAxes);
		AxisForDriveCliq spindleAxis = null;
		internalAxes?.TryGetValue(CombiSlotType.Spindle, out spindleAxis);
		// The integrated sensor is number 1 unless the spindle slot has an axis with a motor whose
		// motor encoder is among the endpoints; in that case the encoder holds 1 and the
		// integrated sensor becomes 2.
		if (spindleAxis == null)
		{
			return 1;
		}
		if (!spindleAxis.HasMotor)
		{
			return 1;
		}
		if (endpoints.FirstOrDefault((DriveCliqEndpoint ep) => ep.GroupingInfo?.GroupType == EndpointGroupType.Axis && ep.GroupingInfo.GroupId == spindleAxis.Id && ep.IsMotorEncoder()) == null)
		{
			return 1;
		}
		return 2;
	}
}
