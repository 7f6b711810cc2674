/*
 * Main circuit program module with a localized title and the main circuit icon that is always
 * visible. It ignores change and hide events and lists exactly one sub-module, the basic view
 * given to the public constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules;

public class MainCircuitModuleBase : GeneralPluginModule
{
    public override object Icon { get; } = ImageHelper.GetGraphic($"Images/Maincircuit_Icon.png", typeof(MainCircuitModuleBase));
    
    private readonly MainCircuitBasicViewSubModuleBase m_BasicViewSubModule;

    public MainCircuitModuleBase(MainCircuitBasicViewSubModuleBase basicViewSubModule)
    {
        m_BasicViewSubModule = basicViewSubModule;
    }

    protected MainCircuitModuleBase()
    {
    }

    public override string GetTitle(CultureInfo culture)
    {
        return TextProvider.GetText("MainCircuitModuleTitle", culture);
    }
    
    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
    }

    public override bool IsVisible(IReadOnlyGraph graph)
    {
        return true;
    }
    
    /// <summary>
    /// Lazily yields the single stored sub-module; after the protected constructor that entry is
    /// the field's default null.
    /// </summary>
    public override IEnumerable<PluginSubModule> SubModules
    {
        get
        {
            yield return m_BasicViewSubModule;
        }
    }
}
