using System.Windows;
using Cyravex.Logging;

namespace Cyravex.Windows.Behaviors.Helpers;

/// <summary>
/// Logs a problem found in the user interface together with the element it concerns.
/// </summary>
public static class LogGuiHelper
{
    public static void Log(string message, FrameworkElement element)
    {
        var name = element == null ? "(none)" : $"{element.GetType().Name} '{element.Name}'";
        GLog.Warning(element, $"{message} Element: {name}");
    }
}
