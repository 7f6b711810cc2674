/*
 * Column view model for one module that adds the module's load current, its own consumption and an
 * adjustable load current sum to the base data, plus one sub-column per plugged module in the tree
 * below. The base constructor runs first; then the sub-columns and view models are built, and Init
 * decides whether the load current is shown and sets its upper limit. Change handlers are wired to
 * three of the view models, and GetChangedProperties turns the current values into property pairs
 * for the article.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails;

/// <summary>
/// This class represents a column of a module and all its plugged submodules (for specific modules and PowerSupplies).
/// It is the ViewModel for a rotated ModuleRow.
/// </summary>
internal class ModuleColumn : ModuleColumnBase
{
    public ModuleColumn(IProductService productService, IDc24VoltCalculationService calculationService,
        ILocaleAppComponent localeAppComponent,
        ISolutionGraph solutionGraph, Device device, Module module)
        : base(productService, calculationService, localeAppComponent, solutionGraph, device, module)
    {
        // The recursive walk returns every nested level, because the layouts read only a top
        // column's list and it has to hold the whole subtree. Each sub-column builds its own list
        // too, which they don't read. The base constructor has already run, so Graph is set.
        SubModules = GetPluggedModulesRecursively(module)
            .Select(m => new ModuleColumn(productService, calculationService, localeAppComponent, solutionGraph, device, m))
            .ToList();

        // Init must run after LoadCurrent exists, because it writes LoadCurrent.MaxValue.
        LoadCurrent = new LoadCurrent2LViewModel(calculationService, Graph, module);
        OwnConsumption = new OwnConsumptionViewModel(productService, solutionGraph);
        ModifiedLoadCurrentSum = new ModifiedLoadCurrentSumViewModel(CalculationService, localeAppComponent, Graph, module);

        Init();
    }

    public LoadCurrent2LViewModel LoadCurrent { get; }
    public OwnConsumptionViewModel OwnConsumption { get; }
    public ModifiedLoadCurrentSumViewModel ModifiedLoadCurrentSum { get; }
    public bool ShowCurrentLoad { get; private set; }

    /// <summary>
    /// A value the user has modified takes precedence over the calculated sum.
    /// </summary>
    public override double ModifiedCurrentSum =>
        ModifiedLoadCurrentSum.HasModified
            ? ModifiedLoadCurrentSum.ModifiedValue
            : ModifiedLoadCurrentSum.Value;

    /// <summary>
    /// Hooks the callback to InfeedSelection, LoadCurrent and ModifiedLoadCurrentSum;
    /// OwnConsumption is not hooked. Unregister must be given the same delegate to detach it.
    /// </summary>
    public override void RegisterPropertyChangedHandler(PropertyChangedEventHandler onPropertyChangedCallBack)
    {
        InfeedSelection.PropertyChanged += onPropertyChangedCallBack;
        LoadCurrent.PropertyChanged += onPropertyChangedCallBack;
        ModifiedLoadCurrentSum.PropertyChanged += onPropertyChangedCallBack;
    }

    public override void UnregisterPropertyChangedHandler(PropertyChangedEventHandler onPropertyChangedCallBack)
    {
        InfeedSelection.PropertyChanged -= onPropertyChangedCallBack;
        LoadCurrent.PropertyChanged -= onPropertyChangedCallBack;
        ModifiedLoadCurrentSum.PropertyChanged -= onPropertyChangedCallBack;
    }

    public override IEnumerable<KeyValuePair<string, object>> GetChangedProperties(Article originalArticle)
    {
        // The base method is a lazy iterator, so its pairs are materialized into a list before
        // more are added.
        var changedProperties = base.GetChangedProperties(originalArticle).ToList();

        var originalLoadCurrent = GetDoubleFromModuleProperties(originalArticle, "SumCurrent");
        // double.Epsilon is the smallest positive double, so any difference counts: with an
        // original SumCurrent of 2 and a current value of 2.5 the pair (SumCurrent, "2.5") is
        // added; a missing original counts as 0.
        if (Math.Abs(LoadCurrent.Value - originalLoadCurrent) > double.Epsilon)
        {
            changedProperties.Add(CreatePair("SumCurrent", LoadCurrent.Value.ToString(CultureInfo.InvariantCulture)));
        }

        changedProperties.AddRange(ModifiedLoadCurrentSum.GetChangedProperties(originalArticle));

        return changedProperties;
    }

    private string GetMaxCurrentLoad(Article article)
    {
        var currentProperty = GetArticleProperties(article)
            ?.PropertyGridItems?.FirstOrDefault(i => i.SettingName == "SumCurrent");
        var numericUpDown = currentProperty as PropertyGridNumericUpDownItem;

        // Returns null when the property filter, the item list or a SumCurrent item is missing, or
        // when that item is not a numeric up-down.
        return numericUpDown?.Max;
    }

    private void Init()
    {
        ShowCurrentLoad = ShouldShowCurrentLoad(Module);
        if (ShowCurrentLoad)
        {
            LoadCurrent.MaxValue = GetMaxCurrentLoad(Module);
        }
    }

    private bool ShouldShowCurrentLoad(Article article)
    {
        var props = GetArticleProperties(article);
        if (props == null)
        {
            return false;
        }

        // The load current is shown only if the filtered properties contain a SumCurrent item and
        // the calculation service reports no other supply voltage for the article.
        return props.PropertyGridItems.Any(i => i.SettingName == "SumCurrent") &&
               !CalculationService.HasOtherSupplyVoltage(Graph, article);
    }
}
