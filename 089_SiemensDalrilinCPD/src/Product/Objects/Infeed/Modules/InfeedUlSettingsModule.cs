/*
 * Hooks the UL infeed settings page into the plugin host. The host asks it for the localized title
 * and for visibility, which is true for every group. Each time the page is shown, it builds a
 * fresh InfeedUlSettingsViewModel from that group, the services and the UL helper it was
 * constructed with. When the host reports graph changes, it tells the current view model to
 * reload.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules;

public class InfeedUlSettingsModule : InfeedUlSettingsModuleBase
{
    private readonly ICpdServiceContainer m_Services;
    private readonly IInfeedUlHelper m_InfeedUlHelper;

    public static InfeedUlSettingsModule ReferenceInstance { get; } = new(null, null);

    public InfeedUlSettingsModule(ICpdServiceContainer services, IInfeedUlHelper infeedUlHelper)
    {
        m_Services = services;
        m_InfeedUlHelper = infeedUlHelper;
    }

    public override string GetTitle(CultureInfo culture)
    {
        return TextProvider.GetText("InfeedSettings", culture);
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
        // Only view models that implement IStatusUpdateListener are refreshed. InfeedViewModelBase
        // does this by calling Initialize again, which rereads the infeed from its group.
        if (viewModel is IStatusUpdateListener statusUpdateListener)
        {
            statusUpdateListener.OnStatusChanged();
        }
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        return new InfeedUlSettingsViewModel(group, m_Services, m_InfeedUlHelper);
    }
}
