/*
 * View model for the controller catalog. It rebuilds the controller list from the data provider
 * and tracks which article number is selected in the MotionControllerModel. When a controller is
 * chosen, it writes the choice back to the model and commits it through the update handler. It
 * also flags the selected controller when the axis configuration exceeds the credit or slot budget
 * in AxisLimits.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.ViewModels;

internal class CatalogViewModel : CatalogViewModelBase
{
    private readonly ISinumerikMcDataProvider _dataProvider;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly IViewModelFactory _viewModelFactory;

    /// <summary>
    /// Null until UpdatedExternally runs. GetSelectedController and SelectController dereference it
    /// with !, so they rely on that call having happened first.
    /// </summary>
    private MotionControllerModel? _model;

    public CatalogViewModel(ILocalizationService localizationService, ISinumerikPopupService popupService, IUpdateHandler updateHandler, ISinumerikMcDataProvider dataProvider, IViewModelFactory viewModelFactory, IMotionControlAccessorProvider motionControlAccessorProvider, IDialogService dialogService, IPopupService basePopupService, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService) : base(localizationService, popupService, updateHandler, dialogService, basePopupService, textProvider, commercialService, technicalCompareService)
    {
        _dataProvider = dataProvider;
        _viewModelFactory = viewModelFactory;
        _motionControlAccessorProvider = motionControlAccessorProvider;
    }
    
    /// <summary>
    /// The model is loaded before anything else because the selection and filtering steps that
    /// follow read from it.
    /// </summary>
    public override void UpdatedExternally(IUpdateHandler updateHandler)
    {
        _model = updateHandler.GetMotionControllerModel();

        if (SelectedController is not null)
        {
            // The error flag is set on the current selection before the list is rebuilt.
            SelectedController.ShowAxisExceededError = HasAxesExceeded(updateHandler);
        }
        
        AllControllers.Clear();
        // Rebuilds every controller view model from the data provider's article numbers, so any
        // flags on earlier instances are discarded.
        AllControllers.AddRange(_dataProvider.Controllers().Select(mlfb => _viewModelFactory.Product(mlfb)));

        UpdateFilteredControllers();
        // A null property name tells WPF bindings that every property has changed.
        OnPropertyChanged(null);
    }

    /// <summary>
    /// Always returns true, so this catalog never blocks on the disclaimer check.
    /// </summary>
    protected override bool CheckDisclaimer()
    {
        return true;
    }

    protected override IEnumerable<string> FilterControllers()
    {
        var filter = new ArticleFilter(_dataProvider);
        // Leaves the selected controller out of the list to be filtered, then filters the rest by
        // article number against the search text.
        var articles = AllControllers.Except(SelectedController.Yield()).Select(v => v.Mlfb);
        return filter.FilterItems(articles, SearchText);
    }

    protected override ProductViewModel? GetSelectedController()
    {
        // Matches by article number. Returns null when no loaded controller has the stored article
        // number.
        var controller = AllControllers.FirstOrDefault(c => c.Mlfb == _model!.SelectedController);
        if (controller is not null)
        {
            controller.ShowAxisExceededError = HasAxesExceeded(UpdateHandler);
        }
        
        return controller;
    }

    protected override void SelectController(ArticleListItemViewModel value)
    {
        _model!.SelectedController = value.Mlfb;
        // Picking a controller counts as accepting the disclaimer. Both changes are committed in
        // one transaction.
        _model.DisclaimerAccepted = true;

        UpdateHandler.TransactionCompleted(_model);
    }

    private bool HasAxesExceeded(IUpdateHandler updateHandler)
    {
        var device = updateHandler.GetDevice();
        var model = updateHandler.GetAxesModelMc();
        var axisLimits = new AxisLimits(_motionControlAccessorProvider);
        
        // A cost of 1 per axis turns the result into the raw remaining credits. For example, 2440
        // used credits gives -40, and 9 used slots gives 8 - 9 = -1. Either negative value sets
        // the flag.
        return axisLimits.SpaceLeftForMotionControlAxis(1, model, device) < 0 ||
               axisLimits.SpaceLeftForConfigurationLimit(model, device) < 0;
    }
}
