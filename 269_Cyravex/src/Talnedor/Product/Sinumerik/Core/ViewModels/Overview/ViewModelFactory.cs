/*
 * Creates the overview's view models. The master view model is given this factory so it can build
 * its own rows, and result rows are created for articles, folders and custom entries, each filled
 * through an object initializer. Counts are stored as strings in the invariant culture so that the
 * master can parse them back as integers. Article names come from the article texts, while folder
 * and custom names come from program text ids.
 */
using System.Globalization;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Ui.Controls;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Overview;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Overview;

internal class ViewModelFactory : IViewModelFactory
{
    private readonly IStateMachineClientBusiness _businessStateMachineClient;
    private readonly ILocalizationService           _localization;
    private readonly IPriceService                  _priceService;
    private readonly ISolutionGraph                 _solutionGraph;
    private readonly ICommercialService             _commercialService;
    private readonly IAppSettings                   _appSettings;

    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;

    public ViewModelFactory(ISolutionGraph solutionGraph, IPriceService priceService, ILocalizationService localization, IStateMachineClientBusiness businessStateMachineClient, IAppSettings appSettings, ICommercialService commercialService, IDialogService dialogService, IPopupService popupService)
    {
        _solutionGraph              = solutionGraph;
        _priceService               = priceService;
        _localization               = localization;
        _businessStateMachineClient = businessStateMachineClient;
        _appSettings                = appSettings;
        _commercialService          = commercialService;
        _dialogService              = dialogService;
        _popupService               = popupService;
    }

    public ResultItemViewModel Article(string articleMlfb, int count)
    {
        // Mlfb's setter starts this row's price request inside the initializer, before Name and
        // Type are assigned. The result only sets Price, which the getter shows because Type is
        // Article.
        return new ResultItemViewModel(_priceService, _dialogService, _popupService)
               {
                   Count = count.ToString(CultureInfo.InvariantCulture),
                   Mlfb  = articleMlfb,
                   Name  = _localization.GetArticleText(articleMlfb).Name,
                   Type  = ResultItemType.Article
               };
    }

    public MasterViewModelBase Master()
    {
        return new MasterViewModel(_solutionGraph, _priceService, _localization, _businessStateMachineClient, this,
                                   _appSettings, _commercialService);
    }

    /// <summary>
    /// The folder gets no Mlfb, so it starts no price request and shows no price.
    /// </summary>
    public ResultItemViewModel Folder(string textId)
    {
        var name = _localization.GetProgramText(textId).Text;

        return new ResultItemViewModel(_priceService, _dialogService, _popupService)
               {
                   Type = ResultItemType.Folder,
                   Name = name
               };
    }

    /// <summary>
    /// The icon passed in here is what the Icon getter returns, because Custom rows do not derive
    /// their icon from the type.
    /// </summary>
    public ResultItemViewModel Custom(string textId, IconResource icon, int count)
    {
        var name = _localization.GetProgramText(textId).Text;

        return new ResultItemViewModel(_priceService, _dialogService, _popupService)
               {
                   Type  = ResultItemType.Custom,
                   Name  = name,
                   Icon  = icon,
                   Count = count.ToString(CultureInfo.InvariantCulture)
               };
    }
}
