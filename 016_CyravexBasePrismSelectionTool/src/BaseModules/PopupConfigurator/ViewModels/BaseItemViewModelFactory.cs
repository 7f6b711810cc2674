/*
 * Turns configuration items into view models and passes itself as the factory that each view model
 * receives. A subclass override of CreateSpecificFor takes precedence. Otherwise ArticleItem maps
 * to ArticleViewModel and GroupItem maps to GroupViewModel.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;

public class BaseItemViewModelFactory : IConfigurationItemViewModelFactory
{
    private readonly Base.Windows.Prism.Dialogs.IDialogService _dialogService;
    private readonly Cyravex.Windows.Prism.Popup.IPopupService _popupService;

    protected InformationHelper InfoHelper { get; }

    public BaseItemViewModelFactory(InformationHelper infoHelper, Base.Windows.Prism.Dialogs.IDialogService dialogService, Cyravex.Windows.Prism.Popup.IPopupService popupService)
    {
        InfoHelper = infoHelper;
        _dialogService = dialogService;
        _popupService = popupService;
    }

    public ConfigurationItemViewModel CreateFor(IConfigurationItem item)
    {
        var vm = CreateSpecificFor(item);
        if (vm != null)
        {
            return vm;
        }

        // Article view models also receive the dialog and popup services, which group view models
        // do not.
        if (item is ArticleItem articleItem)
        {
            return new ArticleViewModel(articleItem, this, InfoHelper, _dialogService, _popupService);
        }

        if (item is GroupItem groupItem)
        {
            return new GroupViewModel(groupItem, this, InfoHelper);
        }

        // Any other item type, including null, yields a GroupViewModel built with a null item.
        return new GroupViewModel(null, this, InfoHelper);
    }

    /// <summary>
    /// Returning null hands control back to the built-in mappings in CreateFor.
    /// </summary>
    protected virtual ConfigurationItemViewModel CreateSpecificFor(IConfigurationItem item)
    {
        return null;
    }
}
