/*
 * Defines one public string constant that holds an underscore used as a separator.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl;

public class AutomationMlDeviceRenamingConstants
{
    public const string RenamingSeparator = "_";
}
