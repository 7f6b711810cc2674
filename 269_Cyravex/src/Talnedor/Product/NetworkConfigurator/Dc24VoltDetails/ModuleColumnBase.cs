/*
 * Shared data for a module column. The constructor stores the services, graph, device and module,
 * gets the module's picture from its incoming slot and creates the infeed selection. It then runs
 * Init, which asks the calculation service how the module is supplied, what it consumes itself,
 * and whether its separate infeed is shown and may be changed. Derived classes add their own view
 * models and change handling, and they use the protected helpers to walk plugged modules, read
 * filtered article properties and build property pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails;

/// <summary>
/// This class represents the base-data for a module or power supply.
/// It is the ViewModel for a rotated ModuleRow.
/// </summary>
internal abstract class ModuleColumnBase : IModuleColumn
{
    protected readonly IDc24VoltCalculationService CalculationService;
    protected readonly IProductService ProductService;
    private readonly Device _device;
    private readonly ILocaleAppComponent _localeAppComponent;
    protected ISolutionGraph Graph;

    protected ModuleColumnBase(
        IProductService productService,
        IDc24VoltCalculationService calculationService,
        ILocaleAppComponent localeAppComponent,
        ISolutionGraph solutionGraph, Device device, Module module)
    {
        ProductService = productService;
        _localeAppComponent = localeAppComponent;
        Graph = solutionGraph;
        _device = device;
        CalculationService = calculationService;
        Module = module;
        // The picture is built from the slot that leads into the module, using device view
        // graphics.
        var incomingSlot = module.GetSlotIncoming(Graph);
        var graphicMetaInfos = new GraphicMetaInfos(Graph, ProductService, ImageTypes.DeviceView);
        Image = GraphicPresenterFactory.GetGraphicPresenter(incomingSlot, graphicMetaInfos);
        InfeedSelection = new InfeedSelectionViewModel(module);

        // Init runs here, before any derived constructor body, so it can only rely on the fields
        // set above.
        Init();
    }

    public double CurrentOwn { get; private set; }

    /// <summary>
    /// The format 0.## keeps at most two decimals in the current culture, e.g. 1.234 becomes "1.23"
    /// and 2 becomes "2".
    /// </summary>
    public string CurrentOwnText => CurrentOwn.ToString(DoubleFormat, _localeAppComponent.CurrentCulture);

    public IGraphicPresenterArea Image { get; }

    public InfeedSelectionViewModel InfeedSelection { get; }

    public bool IsSuppliedBy1L { get; private set; }

    public bool IsSuppliedBy2L { get; private set; }

    public Module Module { get; }

    public bool ShowInfeedLoad { get; private set; }

    public bool ShowSumOwn { get; set; }

    public IEnumerable<IModuleColumn> SubModules { get; protected set; }

    public virtual IEnumerable<KeyValuePair<string, object>> GetChangedProperties(Article originalArticle)
    {
        var originalInfeedSelected =
            GetBoolFromArticleProperties(originalArticle, "InfeedBySeparateDc24VoltPowerSupply");

        // Pairs come out only when the selection differs from the stored value, and a missing
        // stored value counts as false. The value is written as "True" or "False", and the
        // set-by-user flag is added only when the user made the change.
        if (InfeedSelection.Value != originalInfeedSelected)
        {
            yield return
                CreatePair("InfeedBySeparateDc24VoltPowerSupply",
                    InfeedSelection.Value.ToString(CultureInfo.InvariantCulture));

            if (InfeedSelection.ChangedByUser)
            {
                yield return
                    CreatePair("InfeedBySeparateDc24VoltPowerSupplySetByUser", true.ToString());
            }
        }
    }

    public double SumOwn { get; set; }

    public string SumOwnText => SumOwn.ToString(DoubleFormat, _localeAppComponent.CurrentCulture);

    public abstract void RegisterPropertyChangedHandler(PropertyChangedEventHandler onPropertyChangedCallBack);

    public abstract void UnregisterPropertyChangedHandler(PropertyChangedEventHandler onPropertyChangedCallBack);

    public abstract double ModifiedCurrentSum { get; }

    private void Init()
    {
        IsSuppliedBy1L = CalculationService.IsSuppliedBy1L(Graph, Module);
        IsSuppliedBy2L = CalculationService.IsSuppliedBy2L(Graph, Module);
        // CurrentOwn is calculated only for modules supplied by 1L or 2L and otherwise stays 0.
        if (IsSuppliedBy1L || IsSuppliedBy2L)
        {
            CurrentOwn = CalculationService.GetCurrentConsumptionOwn(Graph, Module);
        }
        ShowInfeedLoad = ShouldShowInfeedLoad();
        // Only articles with an optional separate infeed may change it; a mandatory one is shown
        // by ShouldShowInfeedLoad but stays fixed.
        InfeedSelection.CanChangeInfeed2L = CanChangeInfeedLoad(Module);
    }

    private bool CanChangeInfeedLoad(Article article)
    {
        return CalculationService.GetArticlesWithOptionalSeparateInfeed(Graph, _device).Contains(article);
    }

    protected IEnumerable<Module> GetPluggedModulesRecursively(Module module)
    {
        // Because the method uses yield, these checks run when the result is first enumerated, not
        // when the method is called.
        ArgumentNullException.ThrowIfNull(Graph, nameof(Graph));

        if (!Graph.Exists(module))
        {
            throw new SolutionGraphException("module does not exist");
        }

        // Slots that point back to the module itself are skipped, siblings are sorted by rack
        // position, and targets that are not modules are dropped.
        var plugged =
            Graph.GetOutgoingAssociations(module).OfType<Slot>().Where(s => s.Source != s.Target)
                .OrderBy(s => s.SlotPositionInRack).Select(s => s.Target)
                .OfType<Module>();

        // The walk is depth-first with each parent before its children: if A holds B at position 1
        // and C at position 2, and B holds D, the result is B, D, C.
        foreach (var subModule in plugged)
        {
            yield return subModule;
            foreach (var pluggedSubModule in GetPluggedModulesRecursively(subModule))
            {
                yield return pluggedSubModule;
            }
        }
    }

    private bool ShouldShowInfeedLoad()
    {
        var optionalInfeed = CalculationService.GetArticlesWithOptionalSeparateInfeed(Graph, _device).Contains(Module);
        var mandatoryInfeed = CalculationService.GetArticlesWithMandatorySeparateInfeed(Graph, _device).Contains(Module);

        return optionalInfeed || mandatoryInfeed;
    }

    protected PropertyGridKeyValueContainer GetArticleProperties(Article article)
    {
        // The filter depends on the device type; when none exists, null is returned and callers
        // must handle it.
        var filter = ArticlePropertyFilterFactory.GetArticlePropertyFilter(_device.DeviceTypeId);
        return filter?.GetFilteredPropertyItems(article, Graph, ProductService,
            ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>());
    }

    protected static KeyValuePair<string, object> CreatePair(string key, string value)
    {
        return new KeyValuePair<string, object>(key, value);
    }

    protected static bool GetBoolFromArticleProperties(Article article, string propertyKey)
    {
        return Convert.ToBoolean(article.GetProperty(propertyKey) ?? bool.FalseString, CultureInfo.InvariantCulture);
    }

    protected static double GetDoubleFromModuleProperties(Article article, string propertyKey)
    {
        // A missing property reads as 0; a value is parsed with the invariant culture, so a dot is
        // the decimal separator.
        return Convert.ToDouble(article.GetProperty(propertyKey) ?? "0.0", CultureInfo.InvariantCulture);
    }

    private const string DoubleFormat = "0.##";
}
