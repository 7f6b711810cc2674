/*
 * Backs a popup that switches smart sorting on or off. The toggle starts from the stored setting,
 * and applying it writes the setting back, logs a statistics event when the value changed, and
 * closes the popup.
 */
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using static Cyravex.Business.GlobalConstants;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;

using Microsoft.Practices.Prism.Commands;

using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartAssistant.ViewModels
{
internal class SmartAssistantViewModel: BasePopupViewModel
{
private readonly IAppSettings _settings;
private readonly IStatisticsService _statisticsService;

private bool _isSmartAssistantActive;

public bool IsSmartAssistantActive
{
    get { return _isSmartAssistantActive; }
    set
    {
        _isSmartAssistantActive = value;
        // Raising the notification lets bound controls follow the value, including when the
        // constructor sets it.
        RaisePropertyChanged();
    }
}

public SmartAssistantViewModel()
{
    // Services come from the global service locator, so this view model needs no constructor
    // arguments.
    _settings = ServiceLocator.Current.GetInstance<IAppSettings>();
    _statisticsService = ServiceLocator.Current.GetInstance<IStatisticsService>();
    IsSmartAssistantActive = _settings.UseSmartSorting;
    ApplyCommand = new DelegateCommand(OnApplyCommandExecute);
}

private void OnApplyCommandExecute()
{
    // Comparing against the stored value means an apply without a change records no event and
    // writes nothing. The Mode parameter is the bool as text, such as True. The popup closes
    // either way.
    if (_settings.UseSmartSorting != IsSmartAssistantActive)
    {
        var param = new KeyValuePair<string, string>("Mode", IsSmartAssistantActive.ToString());
        _statisticsService.RecordAsync(StatisticsEventIds.ChangeSmartAssistantMode, param);
        _settings.UseSmartSorting = IsSmartAssistantActive;
    }
    OnCloseCommandExecute();
}

public DelegateCommand ApplyCommand { get; }
}
}
