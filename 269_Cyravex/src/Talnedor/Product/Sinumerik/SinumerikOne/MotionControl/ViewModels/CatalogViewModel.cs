/*
 * Lists motion controllers for selection and handles the effects of choosing one.
 * UpdatedExternally rebuilds the list from the data provider and stores the current
 * motion-controller model, which every later step reads. Choosing a controller recomputes which
 * software articles that controller allows. If configured software would become invalid, the user
 * is asked to confirm, and declining restores the previous controller. The offered controllers are
 * narrowed by search text and by the number of interpolation axes they support against the axes
 * already configured.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.ViewModels;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.ViewModels;

internal sealed class CatalogViewModel : CatalogViewModelBase
{
    private readonly ISinumerikOneDataProvider _dataProvider;
    private readonly IViewModelFactory _viewModelFactory;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    /// <summary>
    /// Stays null until UpdatedExternally runs, and until then selection does nothing and no
    /// controller is reported as selected.
    /// </summary>
    private MotionControllerModel? _model;
    /// <summary>
    /// Created once per view model and reused on every selection to pick default software articles.
    /// </summary>
    private readonly SelectionLogic _softwareSelectionLogic;

    public CatalogViewModel(
        ILocalizationService localizationService,
        ISinumerikPopupService popupService,
        IUpdateHandler updateHandler,
        ISinumerikOneDataProvider dataProvider,
        IViewModelFactory viewModelFactory,
        IDialogService dialogService,
        IPopupService basePopupService,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        Cyravex.Text.ITextProvider<string> textProvider,
        ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService) : base(
        localizationService,
        popupService,
        updateHandler,
        dialogService,
        basePopupService,
        textProvider,
        commercialService,
        technicalCompareService)
    {
        _dataProvider = dataProvider;
        _viewModelFactory = viewModelFactory;
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _softwareSelectionLogic = new SelectionLogic(updateHandler);
    }

    public override void UpdatedExternally(IUpdateHandler updateHandler)
    {
        // Reloads the model first, because GetSelectedController and SelectController both read
        // it.
        _model = updateHandler.GetMotionControllerModel();
        AllControllers.Clear();

        // Rebuilds the list from scratch, with one product view model per article number from the
        // data provider.
        AllControllers.AddRange(_dataProvider.Controllers().Select(mlfb => _viewModelFactory.Product(mlfb)));
        UpdateFilteredControllers();

        // Passing null is the usual way to tell bindings that every property may have changed.
        OnPropertyChanged(null!);
    }

    protected override bool CheckDisclaimer()
    {
        // no Disclaimer for Motioncontrollers
        return true;
    }

    protected override ProductViewModel? GetSelectedController()
    {
        // Matches by article number, and returns null when there is no model or no listed
        // controller has the selected number.
        return _model is null ? null : AllControllers.FirstOrDefault(c => c.Mlfb == _model.SelectedController);
    }

    protected override void SelectController(ArticleListItemViewModel value)
    {
        if (_model is null)
        {
            return;
        }

        // Kept so the selection can be rolled back if the user declines to delete incompatible
        // software.
        var oldController = _model.SelectedController;
        _model.SelectedController = value.Mlfb;

        var filterSoftwareModel = UpdateHandler.GetFilterModelOne();
        // The software filter has to point at the new controller before its available filters and
        // software list are computed.
        filterSoftwareModel.SelectedPpu = value.Mlfb;
        var possibleFilters = _dataProvider.GetAvailableSoftwareFilters(filterSoftwareModel.SelectedPpu);
        var softwareList = new Core.Structure.Software.SoftwareList(filterSoftwareModel, _dataProvider, possibleFilters);

        // Merges both software lists; Union removes items that appear in both.
        var allSoftwareItems = softwareList.ValuesWithCount.Union(softwareList.Values).ToList();

        var incompatibleMlfbs = GetIncompatibleMlfbs(filterSoftwareModel, allSoftwareItems);

        const string key = "Popup.SinumerikOne.Software.ControllerNotCompatibleToConfiguredArticle";
        // The popup appears only when something would be lost, and a refusal puts the previous
        // controller back without changing the software selection.
        if (incompatibleMlfbs.Any() && !PopupService.RequestDeleteAcknowledgement(key, incompatibleMlfbs))
        {
            _model.SelectedController = oldController;
            return;
        }

        //selected controller may allow different software articles
        //delete configured articles which are no longer accepted
        foreach (var (mlfb, _) in filterSoftwareModel.SelectedSoftwareWithCount)
        {
            if (incompatibleMlfbs.Contains(mlfb))
            {
                filterSoftwareModel.SelectedSoftwareWithCount.Remove(mlfb);
            }
        }

        // Runs after the incompatible articles are removed, so defaults are chosen against the
        // cleaned selection.
        _softwareSelectionLogic.SelectDefaultSoftwareArticles(filterSoftwareModel, allSoftwareItems);

        // Commits the controller model and the software filter model together in one transaction.
        UpdateHandler.TransactionCompleted(_model, filterSoftwareModel);
    }

    private static string[] GetIncompatibleMlfbs(
        Model.FilterSoftwareModelOne filterSoftwareModel,
        List<Core.Modules.Software.Structure.SoftwareItem> allSoftwareItems)
    {
        // Keeps each selected software article number that matches no item of the new controller.
        // For example, with A and B selected and items A and C available, the result is B.
        return filterSoftwareModel.SelectedSoftwareWithCount.Select(s => s.Key).Where(mlfb =>
                allSoftwareItems.All(s => s.Mlfb != mlfb))
            .ToArray();
    }

    protected override IEnumerable<string> FilterControllers()
    {
        // The current controller is left out of the result.
        var otherControllerMlfbs = AllControllers.Except(SelectedController.Yield()).Select(v => v.Mlfb);
        var filter = new ArticleFilter(_dataProvider);
        var filteredMlfbs = filter.FilterItems(otherControllerMlfbs, SearchText);

        var configuredAxes = UsedMotionControlAxes(UpdateHandler.GetAxesModelOne());
        // A controller stays in the list only if it can interpolate at least as many axes as are
        // in use. With 6 axes configured, a controller with a maximum of 4 is dropped and one with
        // 8 is kept.
        return filteredMlfbs.Where(mlfb => BasicDevice.BasicDeviceTypeHelper.GetMaximumInterpolationAxesOfMcu(mlfb) >= configuredAxes);
    }

    private int UsedMotionControlAxes(AxesModelOne model)
    {
        // A new AxisLimits is built on every call, from the current accessor provider.
        var axisLimits = new AxisLimits(_motionControlAccessorProvider);

        return axisLimits.UsedConfigurationLimits(model, UpdateHandler.GetDevice());
    }
}
