/*
 * Sub-module for the main circuit basic view with a localized title that is always visible. OnShow
 * returns no view model, and OnChange and OnHide do nothing, so it keeps no state.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules;

public class MainCircuitBasicViewSubModuleBase : PluginSubModule
{
    public override string GetTitle(CultureInfo culture)
    {
        return TextProvider.GetText("MainCircuitBasicViewTitle", culture);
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

    public override INotifyPropertyChanged OnShow(IReadOnlyGraph graph)
    {
        return null;
    }
}
