/*
 * Adds a device from a VDMA use case. Select first narrows the candidates to one use case, showing
 * a variant catalog popup when there is more than one. It then shows a modal safety values dialog
 * and, if the user confirms, calculates the values from the VDMA database info. Finally a plugin
 * command creates the device under the target group, saves the values on its first safety article
 * and navigates to it. VdmaVariantsRoot and VdmaVariantItem form the catalog tree the variant
 * popup can show: one item per use case, disabled when that use case is already plugged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

internal class VdmaCatalogSelector(
    ILocalization localization,
    IVdma vdma,
    IResolver resolver,
    INameService nameService,
    INavigationService navigationService,
    IPluginPopupService popupService,
    ICultureProvider cultureProvider)
    : IVdmaCatalogSelector
{
    private readonly ILocalization _localization = localization;
    private readonly IVdma _vdma = vdma;
    private readonly IResolver _resolver = resolver;
    private readonly INameService _nameService = nameService;
    private readonly INavigationService _navigationService = navigationService;
    private readonly IPluginPopupService _popupService = popupService;
    private readonly ICultureProvider _cultureProvider = cultureProvider;

    /// <summary>
    /// Runs inside the plugin command so that all writes go through the graph it supplies. If the
    /// new device has no safety article, the method returns after creating it, without saving
    /// values or navigating.
    /// </summary>
    private void CreateOtherDevice(IGraph graph, IReadOnlyGroup readOnlyTarget, UseCase useCase, Business.Calculation.SafetyValues safetyValues)
    {
        var device = OtherDeviceAdapter.CreateDevice(graph.GetWriter(readOnlyTarget), useCase.PartNumber, _resolver, _nameService);
        var safety = OtherDeviceAdapter.GetSafetyArticles(graph.GetWriter(device)).FirstOrDefault();
        if (safety == null)
        {
            return;
        }

        // Two Save overloads write to the same article: one with the calculated values, one with
        // the use case alone.
        var persistence = new Persistence();
        persistence.Save(safety, useCase, safetyValues);
        persistence.Save(safety, useCase);

        _navigationService.Navigate(device);
    }

    /// <summary>
    /// With zero or one use case no popup opens and the first element, or null, is returned. With
    /// more, closing without a pick, or picking anything but a VdmaVariantItem, yields null.
    /// </summary>
    private UseCase GetSingleUseCase(IReadOnlyCollection<UseCase> useCases, Cyravex.Plugin.Catalog folder)
    {
        if (useCases.Count > 1)
        {
            var popupDefinition = new CatalogPopupDefinition
            {
                HeaderButtons = PopupHeaderButtons.Close,
                HeaderId = "SafetyEvaluation.Variants.Title",
                CloseCommand = new DelegateCommand((() => { }), null),
                Position = PopupPosition.TopLeft,
                Size = PopupSize.Small,
                Root = folder,
                Selection = null,
                ValueSetter = null
            };

            return _popupService.ShowCatalog(popupDefinition).Selections
                .Select(s => s.Item)
                .OfType<VdmaVariantItem>()
                .FirstOrDefault()
                ?.UseCase;
        }

        return useCases.FirstOrDefault();
    }

    /// <summary>
    /// A null use case, from an empty list or a cancelled pick, ends the flow before any dialog
    /// opens.
    /// </summary>
    public void Select(IReadOnlyCollection<UseCase> useCases, IReadOnlyGroup target, CatalogFolder folder)
    {
        var useCase = GetSingleUseCase(useCases, folder);
        if (useCase == null)
        {
            return;
        }

        var vm = new SafetyValuesDialogViewModel(_popupService, _cultureProvider, useCase, _localization.TranslatorFactory, _vdma.Info);
        var dialogDef = new PopupDefinition
        {
            Content = vm,
            HeaderButtons = PopupHeaderButtons.Close,
            Buttons = PopupFooterButtons.None,
            CloseCommand = vm.CloseCommand,
            CustomCommands = { vm.CreateCommandDefinition },
            TitleTextId = "SafetyEvaluation.SafetyValues.AddDialogTitle"
        };
        // vm.Success is read as soon as ShowModal returns, so the dialog outcome must already be
        // set by then.
        _popupService.ShowModal(dialogDef);

        if (!vm.Success)
        {
            return;
        }

        // The values are computed here, outside the command, and captured by the lambda together
        // with the target and the use case.
        var safetyValues = vm.CalculateSafetyValues(_vdma.Info.DbFileName, _vdma.Info.Version);
        // Executed at once with a null parameter. The lambda uses only the graph argument and
        // ignores the second.
        new PluginDelegateCommand((g, a) => CreateOtherDevice(g, target, useCase, safetyValues)).Execute(null);
    }
}

/// <summary>
/// Catalog entry for one use case, keyed by its part number; IsEnabled is false when the use case
/// is already plugged.
/// </summary>
internal class VdmaVariantItem : CatalogArticle
{
    private readonly VdmaCatalogModel _model;
    public VdmaVariantItem(VdmaCatalogModel model, UseCase useCase, bool isPlugged) : base(useCase.PartNumber)
    {
        _model = model;
        UseCase = useCase;
        IsEnabled = !isPlugged;
    }

    public UseCase UseCase { get; }

    /// <summary>
    /// Builds the name text followed by the other constraint texts in parentheses, joined by " | "
    /// and skipping "#NotApplicable" keys. For example, name "Door" with constraints "Lock" and
    /// "#NotApplicable" gives "Door (Lock)"; if every constraint is "#NotApplicable", no
    /// parentheses are added.
    /// </summary>
    public override string GetText(System.Globalization.CultureInfo culture)
    {
        var result = new System.Text.StringBuilder();
        result.Append(_model.VdmaText(UseCase.NameKey, culture));

        if (UseCase.Constraints.Any(c => c.Key != "#NotApplicable"))
        {
            result.Append(" (");
            result.Append(string.Join(" | ",
                UseCase.Constraints
                    .Where(c => c.Key != "#NotApplicable")
                    .Select(c => _model.VdmaText(c.Key, culture))));
            result.Append(")");
        }

        return result.ToString();
    }
}

/// <summary>
/// Folder holding one VdmaVariantItem per given use case. The items are built once in the
/// constructor via ToList, so later changes to the model or to plug state are not reflected.
/// </summary>
internal class VdmaVariantsRoot : CatalogFolder
{
    private readonly IEnumerable<VdmaVariantItem> _items;

    protected internal VdmaVariantsRoot(VdmaCatalogModel model, IEnumerable<UseCase> useCases, Function function = null, IReadOnlyArticle article = null) : base("SafetyEvaluation.Variants")
    {
        // The plug check is built from all the model's use cases, while the items come from the
        // useCases argument. function and article may be null and are passed as they are.
        var insert = new InsertSafetyArticleModel(model.UseCases);
        _items = useCases
            .Select(u => new VdmaVariantItem(model, u, insert.IsUseCasePlugged(u, function, article)))
            .ToList();
    }

    public override IEnumerable<Cyravex.Plugin.Catalog> GetItems() => _items;
}
