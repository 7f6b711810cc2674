/*
 * Settings panel module for IEC infeed groups. It is visible for every group. OnShow builds a
 * fresh InfeedIecSettingsViewModel from the group, the service container and the IEC helper, and
 * OnChange asks a view model that listens for status updates to refresh.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules;

public class InfeedIecSettingsModule : InfeedIecSettingsModuleBase
{
    /// <summary>
    /// Created with a null container and helper, so view models shown through this instance receive
    /// those nulls.
    /// </summary>
    public static InfeedIecSettingsModule ReferenceInstance { get; } = new InfeedIecSettingsModule(null, null);

    internal readonly ICpdServiceContainer Service;
    internal readonly IInfeedIecHelper InfeedHelper;

    public InfeedIecSettingsModule(ICpdServiceContainer services, IInfeedIecHelper infeedHelper)
    {
        Service = services;
        InfeedHelper = infeedHelper;
    }

    public override string GetTitle(System.Globalization.CultureInfo culture)
    {
        return TextProvider.GetText("InfeedSettings", culture);
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
        (viewModel as IStatusUpdateListener)?.OnStatusChanged();
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        // Each call builds a new view model; nothing here keeps or registers it.
        return new InfeedIecSettingsViewModel(group, Service, InfeedHelper);
    }
}
