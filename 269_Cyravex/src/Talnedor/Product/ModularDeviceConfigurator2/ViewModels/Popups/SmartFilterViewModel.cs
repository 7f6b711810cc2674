/*
 * Hosts a smart filter area inside a configurator popup. Each Refresh resets the popup, which
 * detaches the handler from any previous area, then creates a new area from the passed
 * SmartFilterParameter and listens for its close. When the inner area closes, the area is dropped
 * and this popup closes as well.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;
using Cyravex.Base.Windows.Prism;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups.Details;
using BasePopupViewModel = Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups.BasePopupViewModel;
using PopupCloseStates = Cyravex.Windows.Prism.Popup.PopupCloseStates;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Popups;

public class SmartFilterViewModel : BasePopupViewModel
{
    private ISmartFilterArea _smartFilterViewModel;

    public SmartFilterViewModel(ConfiguratorCore core) : base(core, PopupTypes.SmartFilter)
    {
    }

    public ISmartFilterArea SmartFilterArea
    {
        get { return _smartFilterViewModel; }
        set
        {
            _smartFilterViewModel = value;
            RaisePropertyChanged(nameof(SmartFilterArea));
        }
    }

    private void OnInnerPopupClosed(PopupCloseStates arg1, object arg2)
    {
        SmartFilterArea = null;

        ClosePopupCommand?.Execute(null).Wait();
    }

    public override void Refresh()
    {
        // The parameterless refresh builds the area with a null parameter.
        Refresh(null);
    }

    public override void Refresh(object additionalInfos)
    {
        base.Refresh();

        Reset();

        // Any argument that is not a SmartFilterParameter is passed on as null.
        SmartFilterArea = SmartFilterWrapperViewModel.Create(additionalInfos as SmartFilterParameter);
        SmartFilterArea.PopupClosed += OnInnerPopupClosed;
    }

    public override void Reset()
    {
        base.Reset();

        // Detaching before the area is replaced keeps an old area from closing this popup later.
        if (SmartFilterArea != null) SmartFilterArea.PopupClosed -= OnInnerPopupClosed;
        SmartFilterArea = null;
    }
}
