namespace Cyravex.Talnedor.Product.CpuAssistant.Core;

/// <summary>
/// Constants.
/// </summary>
internal class Constants
{
    /// <summary>
    /// The name of the topic that contains a motion control graph that may be printed to PDF.
    /// </summary>
    public const string MotionTopicName = "CpuAssistant.Loads.TableOfContents.MotionControl";
    
    /// <summary>
    /// The connected CUs property name.
    /// </summary>
    public const string ConnectedCuPropertyName = "Motion.ConnectedCUs";
    
    /// <summary>
    /// The text ID required for formatting the connected drives as a printable string.
    /// </summary>
    public const string MotionConnectedDrivesPrintingStringFormatTextId = "Motion.ConnectedDrivesPrintingStringFormat";
    
    /// <summary>
    /// These names identify groups of modules and controllers and must match the names used
    /// wherever those groups are looked up.
    /// </summary>
    public const string CentralModulesName = "CentralModules";
    public const string OpenControllersName = "OpenControllers";
    public const string CpuModulesName = "CpuModules";
    public const string CpuControllerName = "CpuController";
    
    /// <summary>
    /// Holds all properties contexts.
    /// </summary>
    public struct PropertiesContext
    {
        public const string MotionControl = "MotionControl";
        public const string Safety = "Safety";
    }
}
