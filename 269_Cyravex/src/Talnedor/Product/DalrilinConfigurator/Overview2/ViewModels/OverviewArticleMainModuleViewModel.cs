/*
 * Overview row for the selected main module. Its automation ids use the main module group id. Its
 * remove command calls RemoveMainModule, which takes no article number, and then refreshes the
 * row.
 */
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Overview2.ViewModels;

internal class OverviewArticleMainModuleViewModel : OverviewArticleViewModel
{
    public OverviewArticleMainModuleViewModel(IManager manager, string mlfb, IDialogService dialogService, IPopupService popupService, int index)
        : base(manager, mlfb, dialogService, popupService, index)
    {
        GroupId = "Dalrilin_ArticleType_MainModule";
        SetAutomationIds();
    }

    protected override void OnRemoveModuleCommandExecute(object? unused)
    {
        Manager.RemoveMainModule();
        Refresh();
    }
}
