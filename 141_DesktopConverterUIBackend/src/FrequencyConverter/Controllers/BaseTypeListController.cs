/*
 * Fills the frequency-converter base-type list from a suitability strategy, which must be the
 * SuitableFrequencyConvertersControllerStrategy given to the constructor, because each handler
 * casts ControllerStrategy to that type. Initialize attaches the handlers and Deinitialize
 * detaches them, each before delegating to the base. Each new strategy result is copied into
 * FindSuitableSolutionsResult and announced through CallServoSolutionChanged. Filter-count changes
 * are passed on through ActiveFilterCount.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class BaseTypeListController : ConverterBaseTypeListController
{
    /// <summary>
    /// Carries no count, only EventArgs.Empty, so listeners must read the current filter count
    /// themselves.
    /// </summary>
    public event EventHandler? ActiveFilterCount;

    public BaseTypeListController(IChangeObserver changeObserver, IAxis axis, SuitableFrequencyConvertersControllerStrategy suitableFreqConvsControllerStrategy)
        : base(changeObserver, axis, suitableFreqConvsControllerStrategy)
    {
    }

    public override void Initialize()
    {
        ((SuitableFrequencyConvertersControllerStrategy)ControllerStrategy).ResultChanged += OnSuitableSolutionsResultChanged;
        ((SuitableFrequencyConvertersControllerStrategy)ControllerStrategy).ActiveFilterCountChanged += OnActiveFilterCountChanged;
        // Handlers are attached before the base runs, so a result or count change raised during
        // base initialization still reaches this controller.
        base.Initialize();
    }

    public override void Deinitialize()
    {
        ((SuitableFrequencyConvertersControllerStrategy)ControllerStrategy).ResultChanged -= OnSuitableSolutionsResultChanged;
        ((SuitableFrequencyConvertersControllerStrategy)ControllerStrategy).ActiveFilterCountChanged -= OnActiveFilterCountChanged;
        // Handlers are removed first, so no strategy event reaches this controller while the base
        // tears down.
        base.Deinitialize();
    }

    private void OnActiveFilterCountChanged(object? sender, EventArgs e)
    {
        ActiveFilterCount?.Invoke(this, EventArgs.Empty);
    }

    protected override void OnSuitableSolutionsResultChanged(object? sender, EventArgs e)
    {
        // Without a strategy, FindSuitableSolutionsResult keeps its previous value and no change
        // is announced.
        if (ControllerStrategy == null)
        {
            return;
        }

        FindSuitableSolutionsResult = ((SuitableFrequencyConvertersControllerStrategy)ControllerStrategy).Result;

        CallServoSolutionChanged();
    }
}
