/*
 * Declares a per-axis factory whose builders return two configuration-engine contexts together in
 * one tuple, both of the same type.
 */
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Shared.Motor.Infrastructure.Interfaces.Factories;

public interface IConfigContextBuilder
{
    (ConfigContext, ConfigContext) GetMotorAndGearBoxConfigContext();
}

public interface IConfigContextBuilderFactory
{
    IConfigContextBuilder Create(string axisId);
}
