/*
 * Base class for one row of the overview list. Each row holds an article number, the shared
 * manager and the row's index, and exposes an info command and a remove command. The info command
 * opens the article popup for Mlfb. What the remove command does is left to each subclass. The
 * automation ids are built from GroupId and the index only when SetAutomationIds runs.
 */
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Overview2.ViewModels;

internal abstract class OverviewArticleViewModel : ViewModelBase
{
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    /// <summary>
    /// Index within the row's own group, not within the whole list: main modules and accessories
    /// each start at 0.
    /// </summary>
    private readonly int _index;
    protected IManager Manager { get; }
    /// <summary>
    /// This and the other three automation id properties stay null until SetAutomationIds is
    /// called.
    /// </summary>
    public string AutomationIdDescription { get; private set; }
    public string AutomationIdArticleNumber { get; private set; }
    public string AutomationIdInfoButton { get; private set; }
    public string AutomationIdDeleteButton { get; private set; }
    public string Mlfb { get; }
    /// <summary>
    /// Publicly settable, but changing it after SetAutomationIds leaves the ids unchanged until
    /// that method is called again.
    /// </summary>
    public string GroupId { get; set; }
    public SynchronousDelegateCommand<object> ShowInfoCommand { get; }
    public SynchronousDelegateCommand<object> RemoveModuleCommand { get; }

    protected OverviewArticleViewModel(IManager manager, string mlfb, IDialogService dialogService, IPopupService popupService, int index)
    {
        Mlfb = mlfb;
        _dialogService = dialogService;
        _popupService = popupService;
        Manager = manager;
        // Both commands are created once here; the remove command calls the subclass override.
        ShowInfoCommand = new SynchronousDelegateCommand<object>(OnShowInfoCommandExecute);
        RemoveModuleCommand = new SynchronousDelegateCommand<object>(OnRemoveModuleCommandExecute);
        _index = index;
    }

    /// <summary>
    /// Subclasses must set GroupId before calling this. The ids are built as GroupId_index_Part,
    /// e.g. "Dalrilin_ArticleType_Accessory_2_InfoButton".
    /// </summary>
    public void SetAutomationIds()
    {
        AutomationIdArticleNumber = $"{GroupId}_{_index}_ArticleNumber";
        AutomationIdDeleteButton = $"{GroupId}_{_index}_DeleteButton";
        AutomationIdDescription = $"{GroupId}_{_index}_Description";
        AutomationIdInfoButton = $"{GroupId}_{_index}_InfoButton";
    }
    
    private void OnShowInfoCommandExecute(object? unused)
    {
        InformationHelper.ShowArticlePopup(Mlfb, _dialogService, _popupService);
    }

    protected abstract void OnRemoveModuleCommandExecute(object? unused);
}
