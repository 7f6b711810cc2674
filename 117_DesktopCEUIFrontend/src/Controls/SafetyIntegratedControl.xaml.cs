/*
 * A control with no members of its own. Its static constructor only points the default style key
 * at this type, so its appearance comes from the matching theme style.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Controls;

public class SafetyIntegratedControl : Control
{
    static SafetyIntegratedControl()
    {
        DefaultStyleKeyProperty.OverrideMetadata(
            typeof(SafetyIntegratedControl),
            new FrameworkPropertyMetadata(typeof(SafetyIntegratedControl)));
    }
}
