/*
 * Holds the fixed identifier string that marks a user-defined braking resistor value.
 */
namespace Shared.Common.DomainModel.Commons
{
    public static class ConfigurationEngineConstants
    {
        public const string BrakingResistorCustomValueId = "custom";
    }
}
