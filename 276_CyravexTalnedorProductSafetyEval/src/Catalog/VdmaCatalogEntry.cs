/*
 * Catalog folder under other devices that presents one VDMA library model. Its children are three
 * fixed groupings at positions 0, 1 and 2, for detection, evaluation and reaction. Each filters
 * the same model by a different flag, so a use case with several flags appears in every matching
 * grouping. A group filter built from the model is the only filter offered. Built-in libraries get
 * a fixed localized name and no remove command. Other libraries show their database file name and
 * offer a confirmed removal that refreshes the catalog.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;

internal class VdmaCatalogEntry : PluginCatalogFolder
{
    private readonly VdmaCatalogModel _model;
    private readonly IPluginPopupService _popupService;
    private readonly IVdmaCatalogSelector _selector;
    private readonly GroupFilter _filter;

    public VdmaCatalogEntry(
        VdmaCatalogModel model,
        IPluginPopupService popupService,
        int position,
        IVdmaCatalogSelector selector)
        : base(CatalogEntry.OtherDevices, position)
    {
        _model = model;
        _popupService = popupService;
        _selector = selector;
        _filter = new GroupFilter(_model);

        // HasFilter is computed once here. Later changes to the filter's values do not update it.
        HasFilter = _filter.Values.Any();
    }

    public override string AdditionalInfoUrl => _model.AdditionalInfoUrl;

    public override bool HasFilter { get; }

    public override IEnumerable<CustomCommandDefinition> GetAdditionalActions(ICatalogController catalogController)
    {
        // Built-in libraries offer no remove command.
        if (_model.IsBuiltIn)
        {
            yield return null;
            yield break;
        }

        // The command captures the controller passed in, so Remove refreshes that same catalog.
        yield return new CustomCommandDefinition(
            new DelegateCommand(() => Remove(catalogController)),
            "SafetyEvaluation.RemoveVdma");
    }

    public override IEnumerable<PluginCatalogEntry> GetChildren()
    {
        var catalogGrouping1 = new SubsystemGrouping(
            this,
            0,
            _model,
            "SafetyEvaluation.CatalogGrouping.Detection",
            u => u.IsDetection,
            _selector);
        yield return catalogGrouping1;

        var catalogGrouping2 = new SubsystemGrouping(
            this,
            1,
            _model,
            "SafetyEvaluation.CatalogGrouping.Evaluation",
            u => u.IsEvaluation,
            _selector);
        yield return catalogGrouping2;

        var catalogGrouping3 = new SubsystemGrouping(
            this,
            2,
            _model,
            "SafetyEvaluation.CatalogGrouping.Reaction",
            u => u.IsReaction,
            _selector);
        yield return catalogGrouping3;
    }

    public override string GetDescription(CultureInfo culture)
    {
        return _model.Description();
    }

    public override IEnumerable<ICatalogFilter> GetFilters()
    {
        yield return _filter;
    }

    public override string GetText(CultureInfo culture)
    {
        if (_model.IsBuiltIn)
        {
            return _model.ProgramText("SafetyEvaluation.NewDeviceCatalog.VdmaLibrarySiemens");
        }

        // DbFileName is the only format argument, so a placeholder above {0} in the localized text
        // would throw FormatException.
        return string.Format(
            _model.ProgramText("SafetyEvaluation.NewDeviceCatalog.ThirdPartyVdmaLibrary"),
            _model.DbFileName);
    }

    private void Remove(ICatalogController catalogController)
    {
        var message = _model.ProgramText("SafetyEvaluation.NewDeviceCatalog.ConfirmRemove.Message");
        var title = _model.ProgramText("SafetyEvaluation.NewDeviceCatalog.ConfirmRemove.Title");
        var definition = new MessageBoxDefinition
        {
            Icon = MessageBoxIcons.Question,
            FooterButtons = MessageBoxFooterButtons.YesNo,
            Message = message,
            Title = title
        };
        var selection = _popupService.ShowMessageBox(definition);
        // Any selection other than Yes leaves the model and the catalog unchanged.
        if (selection == MessageBoxSelection.Yes)
        {
            _model.RemoveVdma();
            // Refresh runs after removal so the catalog reflects the removed library.
            catalogController.Refresh();
        }
    }
}
