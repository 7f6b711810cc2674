/*
 * View model for the IEC load feeder group properties panel. The constructor checks its inputs and
 * reads the localized title and description for the current culture. It also keeps the group's
 * first electrical load and first child group. The two navigation commands pass those stored
 * targets to the platform navigation service.
 */
using System.Linq;
using System.Windows.Input;
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC.ViewModels;

public class LoadFeederGroupIecPropertiesViewModel : ViewModelBase
{
    public string Title { get; }

    public string Description { get; }

    public ICommand NavigateElectricalLoad
    {
        get
        {
            // Each read of the property creates a new DelegateCommand; it navigates to the load
            // captured at construction, which is null when the environment found no load.
            return new DelegateCommand(() =>
            {
                m_NavigationService.Navigate(m_Load);
            });
        }
    }

    public ICommand NavigateControlDevices
    {
        get
        {
            return new DelegateCommand(() =>
            {
                m_NavigationService.Navigate(m_ControlsGroup);
            });
        }
    }

    /// <summary>
    /// True only when the group had at least one child group when it was constructed.
    /// </summary>
    public bool NavigateControlDeviceVisibiltiy => m_ControlsGroup != null;

    public object Image { get; } = ImageHelper.GetGraphic("Images/P_IC01_XX_00684J.jpg", typeof(LoadFeederGroupIecPropertiesViewModel));

    private readonly IElectricalLoadIec m_Load;
    private readonly IReadOnlyGroup m_ControlsGroup;
    private readonly INavigationService m_NavigationService;

    public LoadFeederGroupIecPropertiesViewModel(IReadOnlyGroup group, ICpdServiceContainer services, ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec)
    {
        // Null group, services or environment are rejected before any of them is dereferenced.
        ArgumentValidator.AssertNotNull(() => group);
        ArgumentValidator.AssertNotNull(() => services);
        ArgumentValidator.AssertNotNull(() => mainCircuitEnvironmentIec);

        m_NavigationService = services.Platform.NavigationService;

        var culture = services.Backend.CultureProvider.GetCurrentCulture();
        Title = TextProvider.GetText("CPDCatalogEntryName", culture);
        Description = TextProvider.GetText("LoadFeederGroupDescription", culture);
        // Only the first load and the first child group are kept; any others are ignored by this
        // panel.
        m_Load = mainCircuitEnvironmentIec.GetElectricalLoads(@group).FirstOrDefault();
        m_ControlsGroup = group.GetGroups().FirstOrDefault();
    }
}
