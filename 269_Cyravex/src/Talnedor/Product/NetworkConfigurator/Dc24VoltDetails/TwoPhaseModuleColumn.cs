/*
 * Builds the two-phase column for one module: separate load-current editors for phases 1L and 2L,
 * a modified-sum view model per phase, and one child column per plugged module. The constructor
 * creates these view models and the child columns, then calls Init. Init shows a phase editor only
 * when the article's property grid has the matching setting, and then sets that editor's maximum
 * from the calculation service. For each phase, the effective value is the user-modified sum when
 * one exists, otherwise the calculated one. These effective values feed the combined sum and both
 * limit checks. GetChangedProperties compares the current values with the original article and
 * adds only those that differ.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails;

internal class TwoPhaseModuleColumn : ModuleColumnBase
{
    private readonly ISolutionGraph _solutionGraph;
    /// <summary>
    /// This fixed ceiling applies to each phase on its own, and values are rounded to one decimal
    /// before they are compared with it.
    /// </summary>
    private const double MaxPhaseCurrent = 4; // [A]
    
    public TwoPhaseModuleColumn(IProductService productService, IDc24VoltCalculationService calculationService,
        ILocaleAppComponent localeAppComponent, ISolutionGraph solutionGraph, Device device, Module module) : base(
        productService, calculationService, localeAppComponent, solutionGraph, device, module)
    {
        _solutionGraph = solutionGraph;
        LoadCurrent1L = new LoadCurrent1LViewModel(calculationService, Graph, module);
        LoadCurrent2L = new LoadCurrent2LViewModel(calculationService, Graph, module);
        ModifiedLoadCurrent1LSumViewModel =
            new ModifiedLoadCurrentSum1LViewModel(calculationService, localeAppComponent, Graph, module);
        ModifiedLoadCurrent2LSumViewModel =
            new ModifiedLoadCurrentSum2LViewModel(calculationService, localeAppComponent, Graph, module);
        // Each returned module becomes a full TwoPhaseModuleColumn, so each child builds its own
        // sub-columns and runs its own Init; ToList materializes the list once.
        SubModules = GetPluggedModulesRecursively(module)
            .Select(m => new TwoPhaseModuleColumn(productService, calculationService, localeAppComponent,
                solutionGraph, device,
                m)).ToList();
        // Init must run last because it writes MaxValue on the load-current view models assigned
        // above.
        Init();
    }
    
    /// <summary>
    /// Any change in these five sources raises the same callback; UnregisterPropertyChangedHandler
    /// removes it from the same five, so the two lists must stay in step.
    /// </summary>
    public override void RegisterPropertyChangedHandler(PropertyChangedEventHandler onPropertyChangedCallBack)
    {
        InfeedSelection.PropertyChanged += onPropertyChangedCallBack;
        LoadCurrent1L.PropertyChanged += onPropertyChangedCallBack;
        LoadCurrent2L.PropertyChanged += onPropertyChangedCallBack;
        ModifiedLoadCurrent1LSumViewModel.PropertyChanged += onPropertyChangedCallBack;
        ModifiedLoadCurrent2LSumViewModel.PropertyChanged += onPropertyChangedCallBack;
    }

    public override void UnregisterPropertyChangedHandler(PropertyChangedEventHandler onPropertyChangedCallBack)
    {
        InfeedSelection.PropertyChanged -= onPropertyChangedCallBack;
        LoadCurrent1L.PropertyChanged -= onPropertyChangedCallBack;
        LoadCurrent2L.PropertyChanged -= onPropertyChangedCallBack;
        ModifiedLoadCurrent1LSumViewModel.PropertyChanged -= onPropertyChangedCallBack;
        ModifiedLoadCurrent2LSumViewModel.PropertyChanged -= onPropertyChangedCallBack;
    }

    /// <summary>
    /// Adds the effective per-phase values, for example 1.5 from 1L plus 2.0 from 2L gives 3.5.
    /// </summary>
    public override double ModifiedCurrentSum => ModifiedL1Value + ModifiedL2Value;

    /// <summary>
    /// A user-modified sum, signalled by HasModified, takes precedence over the calculated Value.
    /// </summary>
    private double ModifiedL1Value => ModifiedLoadCurrent1LSumViewModel.HasModified
        ? ModifiedLoadCurrent1LSumViewModel.ModifiedValue
        : ModifiedLoadCurrent1LSumViewModel.Value;

    private double ModifiedL2Value => ModifiedLoadCurrent2LSumViewModel.HasModified
        ? ModifiedLoadCurrent2LSumViewModel.ModifiedValue
        : ModifiedLoadCurrent2LSumViewModel.Value;

    public LoadCurrent1LViewModel LoadCurrent1L { get; }
    public LoadCurrent2LViewModel LoadCurrent2L { get; }
    public ModifiedLoadCurrentSum1LViewModel ModifiedLoadCurrent1LSumViewModel { get; }
    public ModifiedLoadCurrentSum2LViewModel ModifiedLoadCurrent2LSumViewModel { get; }
    public bool ShowCurrentLoad1L { get; private set; }
    public bool ShowCurrentLoad2L { get; private set; }

    /// <summary>
    /// Either phase alone trips this check, for example a 1L value of 3.96 rounds to 4.0 and meets
    /// the 4 A ceiling.
    /// </summary>
    public bool IsMaxPhaseCurrentExceeded => Math.Round(ModifiedL1Value, 1) >= MaxPhaseCurrent ||
                                             Math.Round(ModifiedL2Value, 1) >= MaxPhaseCurrent;

    /// <summary>
    /// Only phases whose editor is shown take part, and the calculated limit is fetched again from
    /// the calculation service on every read.
    /// </summary>
    public bool IsMaxCalculatedPhaseCurrentExceeded =>
        (ShowCurrentLoad1L && Math.Round(ModifiedL1Value, 1) >= CalculateMaxCurrentLoad1L(Module)) ||
        (ShowCurrentLoad2L && Math.Round(ModifiedL2Value, 1) >= CalculateMaxCurrentLoad2L(Module));

    public override IEnumerable<KeyValuePair<string, object>> GetChangedProperties(Article originalArticle)
    {
        var propertiesToSend = base.GetChangedProperties(originalArticle).ToList();
        var currentSumOriginal1L = GetDoubleFromModuleProperties(originalArticle, "SumCurrent1L");
        // Any difference above double.Epsilon counts as a change, so in practice every nonzero
        // difference is sent, in invariant-culture text.
        if (Math.Abs(LoadCurrent1L.Value - currentSumOriginal1L) > double.Epsilon)
        {
            propertiesToSend.Add(CreatePair("SumCurrent1L", LoadCurrent1L.Value.ToString(CultureInfo.InvariantCulture)));
        }

        var currentSumOriginal2L = GetDoubleFromModuleProperties(originalArticle, "SumCurrent2L");
        if (Math.Abs(LoadCurrent2L.Value - currentSumOriginal2L) > double.Epsilon)
        {
            propertiesToSend.Add(CreatePair("SumCurrent2L", LoadCurrent2L.Value.ToString(CultureInfo.InvariantCulture)));
        }

        // The total is checked on its own, for example 1.2 plus 0.8 gives 2.0, which is sent when
        // the original SumCurrent was 1.5, even if only one phase changed.
        var currentSumOriginalValue = GetDoubleFromModuleProperties(originalArticle, "SumCurrent");
        if (Math.Abs(LoadCurrent1L.Value + LoadCurrent2L.Value - currentSumOriginalValue) > double.Epsilon)
        {
            propertiesToSend.Add(CreatePair("SumCurrent",
                (LoadCurrent1L.Value + LoadCurrent2L.Value).ToString(CultureInfo.InvariantCulture)));
        }

        // Each modified-sum view model reports its own differences against the original article.
        propertiesToSend.AddRange(ModifiedLoadCurrent1LSumViewModel.GetChangedProperties(originalArticle));
        propertiesToSend.AddRange(ModifiedLoadCurrent2LSumViewModel.GetChangedProperties(originalArticle));

        return propertiesToSend;
    }

    private void Init()
    {
        // The 1L and 2L flags are set independently, so a module can show one phase editor, both
        // or neither.
        ShowCurrentLoad1L = ShouldShowCurrentLoad1L(Module);
        if (ShowCurrentLoad1L)
        {
            LoadCurrent1L.MaxValue = GetMaxCurrentLoad1L(Module);
        }

        ShowCurrentLoad2L = ShouldShowCurrentLoad2L(Module);
        if (ShowCurrentLoad2L)
        {
            LoadCurrent2L.MaxValue = GetMaxCurrentLoad2L(Module);
        }
    }

    private bool ShouldShowCurrentLoad1L(Article article)
    {
        var properties = GetArticleProperties(article);
        // A null property set gives null here, and comparing it with true turns that into false,
        // so the editor stays hidden.
        return properties?.PropertyGridItems.Any(i => i.SettingName == "SumCurrent1L") == true;
    }

    private bool ShouldShowCurrentLoad2L(Article article)
    {
        var properties = GetArticleProperties(article);
        return properties?.PropertyGridItems.Any(i => i.SettingName == "SumCurrent2L") == true;
    }

    /// <summary>
    /// Invariant culture keeps the decimal point fixed, so 2.5 becomes "2.5" and not "2,5".
    /// </summary>
    private string GetMaxCurrentLoad1L(Article article) =>
        CalculateMaxCurrentLoad1L(article).ToString(CultureInfo.InvariantCulture);

    private string GetMaxCurrentLoad2L(Article article) =>
        CalculateMaxCurrentLoad2L(article).ToString(CultureInfo.InvariantCulture);

    private double CalculateMaxCurrentLoad2L(Article article) =>
        CalculationService.GetCurrentConsumptionMax2L(_solutionGraph, article);

    private double CalculateMaxCurrentLoad1L(Article article) =>
        CalculationService.GetCurrentConsumptionMax1L(_solutionGraph, article);
}
