/*
 * Property names for a control unit: the grouped line-module, axis and terminal-module properties,
 * and its performance, type, ID and generation.
 */
namespace Shared.Common.Infrastructure.PropertyNames.ControlUnit;

public static class ControlUnitGraphPropertyNames
{
    public const string LineModuleProperties = "LineModuleProperties";
    public const string AxisProperties = "AxisProperties";
    public const string TerminalModuleProperties = "TerminalModuleProperties";
    public const string Performance = "Performance";
    public const string ControlUnitType = "ControlUnitType";
    public const string ControlUnitId = "ControlUnitId";
    public const string ControlUnitGeneration = "ControlUnitGeneration";
}
