// ComparePresenterFactory: creates the compare popup's presenter (written from its callers in 016 and 269).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern;

public static class ComparePresenterFactory
{
    /// <summary>The presenter comparing the catalogue articles of the meta infos by their technical values and prices.</summary>
    public static IComparePresenter GetComparePresenter(CompareMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService,
        ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
    {
        var compareGrid = new ArticlesViewModel(metaInfos, textProvider, commercialService, dialogService, popupService, technicalCompareService);
        return GetComparePresenter(compareGrid, dialogService);
    }

    /// <summary>The presenter around a compare grid that the caller built.</summary>
    public static IComparePresenter GetComparePresenter(CompareGridBaseViewModel compareGrid, IDialogService dialogService)
    {
        return new CompareViewModel(compareGrid, dialogService);
    }
}
