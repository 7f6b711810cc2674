/*
 * View model for the UL load feeder group properties panel. It validates its inputs and reads a
 * localized UL title and description. It keeps the first UL electrical load and the first child
 * group. The navigation commands hand those targets to the platform navigation service.
 */
using System.Linq;
using System.Windows.Input;
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl.ViewModels;

public class LoadFeederGroupUlPropertiesViewModel : ViewModelBase
{
    public string Title { get; }

    public string Description { get; }

    public ICommand NavigateElectricalLoad
    {
        get
        {
            // A fresh DelegateCommand is created on every read; it navigates to the load found at
            // construction, null if there was none.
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
    /// False when the group had no child group at construction, so there is nothing for the
    /// control-devices command to open.
    /// </summary>
    public bool NavigateControlDeviceVisibiltiy => m_ControlsGroup != null;

    public object Image { get; } = ImageHelper.GetGraphic("Images/P_IC01_XX_00684J.jpg", typeof(LoadFeederGroupUlPropertiesViewModel));

    private readonly IElectricalLoadUl m_Load;
    private readonly IReadOnlyGroup m_ControlsGroup;
    private readonly INavigationService m_NavigationService;

    public LoadFeederGroupUlPropertiesViewModel(IReadOnlyGroup group, ICpdServiceContainer services, ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl)
    {
        // All three arguments must be non-null before the navigation service, culture and
        // environment are read.
        ArgumentValidator.AssertNotNull(() => group);
        ArgumentValidator.AssertNotNull(() => services);
        ArgumentValidator.AssertNotNull(() => mainCircuitEnvironmentUl);

        m_NavigationService = services.Platform.NavigationService;

        var culture = services.Backend.CultureProvider.GetCurrentCulture();
        Title = TextProvider.GetText("CPDCatalogEntryNameUL", culture);
        Description = TextProvider.GetText("LoadFeederGroupDescription", culture);
        // Keeps only the first load and first child group returned.
        m_Load = mainCircuitEnvironmentUl.GetElectricalLoads(@group).FirstOrDefault();
        m_ControlsGroup = group.GetGroups().FirstOrDefault();
    }
}
