/*
 * Builds configuration-engine contexts for an axis's motor and, for adapter geared motors, its
 * gearbox. The builder holds one axis, fixed at construction. GetMotorAndGearBoxConfigContext
 * reads from that axis the parameter dictionary that fits its kind and wraps it in ConfigContext
 * objects.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.Motor.Infrastructure.Factories;

using System;
using System.Collections.Generic;

public class ConfigContextBuilder : IConfigContextBuilder
{
    private readonly IReadOnlyAxis _axis;
    public ConfigContextBuilder(IReadOnlyAxis? axis)
    {
        // A null axis is refused here, so later calls never need to test _axis for null.
        _axis = axis ?? throw new ArgumentNullException(nameof(_axis));
    }
    public (ConfigContext, ConfigContext) GetMotorAndGearBoxConfigContext()
    {
        Dictionary<string, object>? motorConfigContextParameters = new(), gearBoxConfigContextParameters = null;
        // An axis with an alien motor, with no motor, or with no selected base type gets two
        // contexts over the same empty dictionary.
        if (_axis.IsAxisWithAlienMotor())
        {
            return (new ConfigContext(motorConfigContextParameters), new ConfigContext(motorConfigContextParameters));
        }
        var motor = _axis.GetMotor();
        if (motor is null)
        {
            return (new ConfigContext(motorConfigContextParameters), new ConfigContext(motorConfigContextParameters));
        }
        if (motor.GetSelectedBaseTypeDataId() is null)
        {
            return (new ConfigContext(motorConfigContextParameters), new ConfigContext(motorConfigContextParameters));
        }
        // The branches are tried in order: linear motor, drive system, adapter geared motor by
        // portfolio setting, then a plain motor. The first match picks the parameters.
        if (_axis.IsAxis4LinearMotor())
        {
            motorConfigContextParameters = _axis.GetLinearMotorConfigContextParameters();
        }
        else if (_axis.IsAxis4DriveSystem())
        {
            motorConfigContextParameters = _axis.GetDriveSystemMotorConfigContextParameters();
        }
        else if (_axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsAdapterGearBoxMotor)
        {
            motorConfigContextParameters = _axis.GetMotorConfigContextParameters4AdapterGearedMotor();
            gearBoxConfigContextParameters = _axis.GetGearboxConfigContextParameters4AdapterGearedMotor();
        }
        else
        {
            motorConfigContextParameters = _axis.GetMotorConfigContextParameters();
        }

        ConfigContext motorConfigContext = new(motorConfigContextParameters);
        // Only the adapter-geared branch sets gearbox parameters, so after any other branch the
        // second tuple item is null.
        ConfigContext? gearBoxContext = gearBoxConfigContextParameters is not null ? new ConfigContext(gearBoxConfigContextParameters) : null;
        return (motorConfigContext, gearBoxContext);
    }
}
