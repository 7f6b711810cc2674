using System.Windows;
using Cyravex.Windows.Behaviors.Helpers;

namespace Cyravex.Windows.Behaviors.VisualStates;

/// <summary>
/// Setting TargetStateName moves the element to that visual state without transitions. A null or
/// empty name is ignored.
/// </summary>
public class VisualStateChangeAction
{
    /// <summary>
    /// Setting the same name again raises no change, so the state is not re-applied.
    /// </summary>
    public static readonly DependencyProperty TargetStateNameProperty =
        DependencyProperty.RegisterAttached("TargetStateName", typeof(string), typeof(VisualStateChangeAction),
            new PropertyMetadata(null, OnTargetStateNameChanged));

    public static string GetTargetStateName(DependencyObject obj)
    {
        return (string)obj.GetValue(TargetStateNameProperty);
    }

    /// <summary>
    /// GoToElementState looks the state up in the element's own VisualStateGroups, not in a
    /// ControlTemplate. The false argument skips transitions.
    /// </summary>
    private static void OnTargetStateNameChanged(DependencyObject dependencyObject,
        DependencyPropertyChangedEventArgs args)
    {
        // prüfen ob ein gültiges Element vorliegt
        if (dependencyObject is not FrameworkElement control)
        {
            return;
        }

        // holen des neuen Wertes
        var tragetStateName = GetTargetStateName(dependencyObject);

        // prüfen ob dieser valide ist
        if (string.IsNullOrEmpty(tragetStateName))
        {
            return;
        }

        // Gehe zum gewünschten visuellen Status
        if (VisualStateManager.GoToElementState(control, tragetStateName, false))
        {
            // A missing state is only logged, so the element keeps its current state.
            return;
        }

        // Entweder der Status wurde nicht gefunden 
        // oder das Control existiert nicht.
        LogGuiHelper.Log($"Could not found visual state. ({tragetStateName})", control);
    }

    public static void SetTargetStateName(DependencyObject obj, string value)
    {
        obj.SetValue(TargetStateNameProperty, value);
    }
}
