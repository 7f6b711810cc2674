/*
 * Recomputes the maximum reachable buffer time whenever the page, ambient temperature, buffering
 * load or long-life battery choice changes, then caps the desired buffer time to it. When enough
 * inputs are set, the battery calculation service computes a maximum from load, temperature and
 * battery lifetime. Otherwise its parameterless overload supplies the maximum. Buf mode writes
 * seconds into a double option and a seconds-based desired option. Other modes write integer
 * options that the base class reads as minutes.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.TriggeredActions;

internal class SetMaxBufferTime : Ups8600BatteryTriggeredAction
{
    private readonly IBatteryCalculationService _batteryCalculationService;

    public SetMaxBufferTime(IBatteryCalculationService batteryCalculationService, Psu8600PowerFailureBridgingSelectorMode selectorMode) : base(selectorMode)
    {
        _batteryCalculationService = batteryCalculationService;
    }

    /// <summary>
    /// Returns false for every id.
    /// </summary>
    protected override bool IsPrefered(string id)
    {
        return false;
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            // The page name depends on the selector mode, so each mode listens to its own page.
            yield return SelectorMode.GetPageName();
            yield return "AmbientTemperature";
            yield return "BufferingLoad";
            yield return "LongServiceLifeBatteries";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        if (HasConstraints(model))
        {
            SetConstrained(model);
            return;
        }

        SetUnconstrained(model);
    }

    private bool HasConstraints(IGraph model)
    {
        // Buf mode needs only a load. If temperature is unset, Temperature returns a null value
        // with its unit and that is passed to the service.
        if (SelectorMode == Psu8600PowerFailureBridgingSelectorMode.Buf)
        {
            return LoadOption(model).HasValue;
        }

        // Other modes need both load and temperature. Battery lifetime may stay unset because
        // LongServiceLife falls back to null.
        return LoadOption(model).HasValue &&
               TemperatureOption(model).HasValue;
    }

    private void SetConstrained(IGraph model)
    {
        var maxTime = _batteryCalculationService.GetMaxBufferTime(Load(model), Temperature(model), LongServiceLife(model));
        SetOptionValue(model, maxTime);
    }

    private void SetUnconstrained(IGraph model)
    {
        var maxTime = _batteryCalculationService.GetMaxBufferTime();
        SetOptionValue(model, maxTime);
    }

    /// <summary>
    /// The maximum is written first and the desired value is then clamped against it, so the cap
    /// always reflects the newest maximum.
    /// </summary>
    private void SetOptionValue(IGraph model, ValueWithUnit maxTime)
    {
        if (SelectorMode == Psu8600PowerFailureBridgingSelectorMode.Buf)
        {
            // The displayed maximum keeps the double from AsDouble, but the desired-value cap
            // below uses AsInt.
            MaxBufferTimeInSecondsOption(model).Value = maxTime.AsDouble();

            var desiredBufferTimeInSeconds = StructureHelper.GetDesiredBufferTimeInSecondsOption(model, SelectorMode);
            desiredBufferTimeInSeconds.MaxValue = maxTime.AsInt();
            // Lowering the maximum pulls an existing desired value down to it. For example,
            // desired 600 with a new maximum of 450 becomes 450. Smaller values stay unchanged.
            if (desiredBufferTimeInSeconds.Value > desiredBufferTimeInSeconds.MaxValue)
            {
                desiredBufferTimeInSeconds.Value = desiredBufferTimeInSeconds.MaxValue;
            }
        }
        else
        {
            // Outside Buf mode both the maximum and the cap are integers, read back as minutes by
            // MaxBufferTime.
            MaxBufferTimeOption(model).Value = maxTime.AsInt();

            var desiredBufferTime = StructureHelper.GetDesiredBufferTimeOption(model, SelectorMode);
            desiredBufferTime.MaxValue = maxTime.AsInt();

            if (desiredBufferTime.Value > desiredBufferTime.MaxValue)
            {
                desiredBufferTime.Value = desiredBufferTime.MaxValue;
            }
        }
    }
}
