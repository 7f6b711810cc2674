/*
 * String constants naming graph container types shared across the plug-in.
 */
namespace Shared.Common.PlugIn;

public static class CommonGraphContainerTypes
{
    /// <summary>
    /// Each value matches its constant's name, so code comparing container type strings uses this
    /// same text.
    /// </summary>
    public const string AdditionalPrimaryContainer = "AdditionalPrimaryContainer";
    public const string IntegratedConfiguration = "IntegratedConfiguration";
    public const string AdditionalConfiguration = "AdditionalConfiguration";
    public const string ControlUnit = "ControlUnit";
    public const string TerminalModule = "TerminalModule";
}
