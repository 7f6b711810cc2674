/*
 * Counts the motion control objects configured on a device. Each count per technology type
 * combines a number stored under that key on the device with the connected axes reported by every
 * accessor provider. Totals sum these counts over the technology type lists from
 * MotionControlTechnologyTypes. Capability checks are inherited from the analyzer base class.
 * Missing keys give null ValueWithUnit numbers for cam discs and lead axis proxies, but 0 for
 * motion interpreters.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using static Cyravex.Business.SelectionTool.Specific.MotionControl.MotionControlTechnologyTypes;

namespace Cyravex.Business.SelectionTool.Specific.MotionControl;

public class MotionControlService : MotionControlDeviceAnalyzer, IMotionControlService
{
    /// <summary>
    /// Supplies the axis accessors that ConfiguredAxis queries for connected axes on every call.
    /// </summary>
    private readonly IMotionControlAccessorProvider _accessorProvider;

    public MotionControlService(IMotionControlAccessorProvider accessorProvider)
    {
        _accessorProvider = accessorProvider;
    }

    /// <summary>
    /// This getter and the four after it follow one pattern: they return the integer under their
    /// key as a Number, or a null Number when the key is absent or not an integer.
    /// </summary>
    public ValueWithUnit GetCamDisc1KNumber(Device device)
    {
        int? result = device.GetKeyValueAsInt("CamDisc1000PointsNumber");
        if (!result.HasValue)
        {
            return ValueWithUnit.CreateNull(Unit.Number);
        }
        return ValueWithUnit.Create(result.Value, Unit.Number);
    }

    public ValueWithUnit GetCamDisc10KNumber(Device device)
    {
        int? result = device.GetKeyValueAsInt("CamDisc10000PointsNumber");
        if (!result.HasValue)
        {
            return ValueWithUnit.CreateNull(Unit.Number);
        }
        return ValueWithUnit.Create(result.Value, Unit.Number);
    }

    public ValueWithUnit GetCamDisc600Number(Device device)
    {
        int? result = device.GetKeyValueAsInt("CamDisc600SegmentsNumber");
        if (!result.HasValue)
        {
            return ValueWithUnit.CreateNull(Unit.Number);
        }
        return ValueWithUnit.Create(result.Value, Unit.Number);
    }

    public ValueWithUnit GetCamDisc6KNumber(Device device)
    {
        int? result = device.GetKeyValueAsInt("CamDisc6000SegmentsNumber");
        if (!result.HasValue)
        {
            return ValueWithUnit.CreateNull(Unit.Number);
        }
        return ValueWithUnit.Create(result.Value, Unit.Number);
    }

    public ValueWithUnit GetLeadAxisProxyNumber(Device device)
    {
        int? result = device.GetKeyValueAsInt("LeadAxisProxyNumber");
        if (!result.HasValue)
        {
            return ValueWithUnit.CreateNull(Unit.Number);
        }
        return ValueWithUnit.Create(result.Value, Unit.Number);
    }

    public ValueWithUnit TotalConfiguredTechnologiesWithAxisUse(Device device)
    {
        // Adds the kinematics total to the axis counts of the flexible conveyance types. For
        // example, 3 kinematics plus conveyance counts of 2 and 1 gives 6.
        return ValueWithUnit.Create(TotalConfiguredKinematics(device).AsInt()
            + FlexibleConveyanceTechnologyTypesWithAxisUse.Sum(axisUseType => ConfiguredAxis(device, axisUseType).AsInt()), Unit.Number);
    }

    public ValueWithUnit TotalConfiguredKinematics(Device device)
    {
        // Sums ConfiguredAxis over every kinematic type, so each provider is queried once per
        // type.
        return ValueWithUnit.Create(AllKinematicTypes.Sum(axisUseType => ConfiguredAxis(device, axisUseType).AsInt()), Unit.Number);
    }

    public int ConfiguredMotionInterpreters(Device device)
    {
        // Returns a plain int with 0 for a missing key, where the cam disc getters return a null
        // value instead.
        return device.GetKeyValueAsInt("MotionInterpreter") ?? 0;
    }

    public bool HasAnyUserDefinedKinematicsValue(Device device)
    {
        return HasAnyAxisOfTypes(device, UserDefinedKinematicTechnologyTypes);
    }

    public ValueWithUnit ConfiguredAxis(Device inDevice, string ofTechnologyType)
    {
        int? manuallyConfigured = inDevice.GetKeyValueAsInt(ofTechnologyType);
        // The number stored on the device is kept as a possibly null ValueWithUnit so that it can
        // be combined with the provider sum below.
        ValueWithUnit configurationInTelejet = manuallyConfigured.HasValue
            ? ValueWithUnit.Create(manuallyConfigured.Value, Unit.Number)
            : ValueWithUnit.CreateNull(Unit.Number);

        // ask all of the different axis accessors if they have something like a connection of certain axis types defined and return the sum of these axes.
        int axisCounterFromConnectionModel = _accessorProvider.Providers.Sum(provider => provider.GetConnectedAxesCount(inDevice, ofTechnologyType));

        // For example, a stored value of 2 and providers reporting 1 and 3 give 6.
        return configurationInTelejet + axisCounterFromConnectionModel.As(Unit.Number);
    }

    public bool HasKinematicsUpTo4D(Device device)
    {
        return HasAnyAxisOfTypes(device, KinematicsUpTo4D);
    }

    public bool HasKinematicsMoreThan4D(Device device)
    {
        return HasAnyAxisOfTypes(device, KinematicsMoreThan4D);
    }

    private bool HasAnyAxisOfTypes(Device device, IEnumerable<string> technologyTypes)
    {
        // Any stops at the first type with a nonzero count, so later types are not queried. An
        // empty type list gives false.
        return technologyTypes.Any(tt => ConfiguredAxis(device, tt).AsInt() != 0);
    }
}
