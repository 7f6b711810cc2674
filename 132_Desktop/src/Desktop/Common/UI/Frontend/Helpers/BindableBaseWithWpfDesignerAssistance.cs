using Desktop.Common.UI.WpfDesignerHelper;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
/// Bindable base class that registers an assembly resolver so that the WPF designer can load the derived type.
/// </summary>
public class BindableBaseWithWpfDesignerAssistance : BindableBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="BindableBaseWithWpfDesignerAssistance"/> class.
    /// </summary>
    public BindableBaseWithWpfDesignerAssistance()
    {
        // The resolver is registered under the concrete derived type name, so every subclass
        // instance registers its own name.
        BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolver(GetType().FullName);
    }
}
