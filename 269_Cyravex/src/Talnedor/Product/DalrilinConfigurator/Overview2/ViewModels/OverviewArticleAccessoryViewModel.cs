/*
 * Overview row for one selected accessory. Its automation ids carry the accessory group id. Its
 * remove command takes the accessory out of whichever slot holds it and then refreshes the row.
 */
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Overview2.ViewModels;

internal class OverviewArticleAccessoryViewModel : OverviewArticleViewModel
{
    public OverviewArticleAccessoryViewModel(IManager manager, string mlfb, IDialogService dialogService, IPopupService popupService, int index)
        : base(manager, mlfb, dialogService, popupService, index)
    {
        GroupId = "Dalrilin_ArticleType_Accessory";
        SetAutomationIds();
    }

    protected override void OnRemoveModuleCommandExecute(object? unused)
    {
        Manager.RemoveAccessoryFromArbitrarySlot(Mlfb);
        Refresh();
    }
}
