using System.Windows;
using Cyravex.Base.Ui;

namespace Cyravex.Plugin.Wpf;

/// <summary>
/// <para>
/// This class enables us to determine whether a control is in design mode.
/// </para>
/// </summary>
[PublicAPI]
public class DesignerProperties
{
    /// <summary>
    /// <para>
    /// This is the property that a control can set to put itself in Design-Mode
    /// </para>
    /// </summary>
    [PublicAPI]
    public static bool IsDesignMode
    {
        // Reads and writes the shared flag in Base.Ui.DesignerProperties, so a value set here is
        // seen by every caller of either class.
        get => Base.Ui.DesignerProperties.IsDesignMode;
        set => Base.Ui.DesignerProperties.IsDesignMode = value;
    }

    /// <summary>
    /// <para>
    /// Use this method to find out if the control is in Design-Mode
    /// </para>
    /// </summary>
    /// <param name="element">Element to check</param>
    [PublicAPI]
    public static bool GetIsInDesignMode(DependencyObject? element = null) => Base.Ui.DesignerProperties.GetIsInDesignMode(element);
}
