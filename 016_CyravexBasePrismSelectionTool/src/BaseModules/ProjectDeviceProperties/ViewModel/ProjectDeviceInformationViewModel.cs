// ProjectDeviceInformationViewModel: the heading information of the shown project or device (its name and kind),
// written from the properties master view models that create and refresh it.
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;

internal class ProjectDeviceInformationViewModel : ViewModelBase
{
    private readonly ProjectDevicePropertiesModel _projectDevicePropertiesModel;
    private readonly IKeyboardService _keyboardService;

    public ProjectDeviceInformationViewModel(ProjectDevicePropertiesModel projectDevicePropertiesModel, IKeyboardService keyboardService)
    {
        _projectDevicePropertiesModel = projectDevicePropertiesModel;
        _keyboardService = keyboardService;
    }

    /// <summary>The name of the shown project or device.</summary>
    public string Name => _projectDevicePropertiesModel.SummaryItem?.Name;

    /// <summary>The device type's text for a device; for a project none.</summary>
    public string TypeText => _projectDevicePropertiesModel.SummaryItem is Device device
        ? _projectDevicePropertiesModel.ProductService?.GetDeviceTypeText(device.DeviceTypeId, _projectDevicePropertiesModel.LocaleAppComponent.CurrentCulture)
        : null;

    public bool IsDevice => _projectDevicePropertiesModel.SummaryItem is Device;

    public override void Refresh()
    {
        base.Refresh();
        OnPropertyChanged(nameof(Name));
        OnPropertyChanged(nameof(TypeText));
        OnPropertyChanged(nameof(IsDevice));
    }

    public override void Reset()
    {
        _keyboardService?.ResetFocus();
        base.Reset();
    }
}
