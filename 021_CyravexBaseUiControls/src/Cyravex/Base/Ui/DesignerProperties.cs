// Written from its callers (050 Cyravex.Plugin.Wpf.DesignerProperties): one design-mode flag for the program's controls,
// settable (e.g. by a designer host or a preview) beside the designer's own attached property.
using System.Windows;

namespace Cyravex.Base.Ui;

public static class DesignerProperties
{
    /// <summary>Set to show the controls as in a designer.</summary>
    public static bool IsDesignMode { get; set; }

    /// <summary>True when the flag is set or the element is shown in the designer.</summary>
    public static bool GetIsInDesignMode(DependencyObject element = null)
        => IsDesignMode || (element != null && System.ComponentModel.DesignerProperties.GetIsInDesignMode(element));
}
