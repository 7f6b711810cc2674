/*
 * Base for the battery selector's triggered actions. It binds each action to one selector mode and
 * turns the page's raw options into typed values. Every option lookup goes through StructureHelper
 * with that mode. Value accessors wrap the option in a ValueWithUnit and return a null value with
 * the same unit when the option is unset. Buf mode keeps buffer times in seconds in dedicated
 * options, while other modes use integer options in minutes. SelectionIncomplete gives subclasses
 * the set of inputs each mode needs.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Shared.Units;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.TriggeredActions;

internal abstract class Ups8600BatteryTriggeredAction : TriggeredActionBase
{
    /// <summary>
    /// Set once in the constructor; every lookup below uses this same mode.
    /// </summary>
    protected Psu8600PowerFailureBridgingSelectorMode SelectorMode { get; }

    protected Ups8600BatteryTriggeredAction(Psu8600PowerFailureBridgingSelectorMode selectorMode)
    {
        SelectorMode = selectorMode;
    }

    /// <summary>
    /// The integer desired-time option, read as minutes outside Buf mode.
    /// </summary>
    protected UserSelectionConfiguratorOptionalInt BufferTimeOption(IGraph model)
    {
        return StructureHelper.GetDesiredBufferTimeOption(model, SelectorMode);
    }

    /// <summary>
    /// Buf mode reads the seconds option and returns seconds. Other modes read the integer option
    /// and return minutes, so a stored 5 becomes 5 minutes.
    /// </summary>
    protected ValueWithUnit BufferTime(IGraph model)
    {
        if (SelectorMode == Psu8600PowerFailureBridgingSelectorMode.Buf)
        {
            var bufferTime = StructureHelper.GetDesiredBufferTimeInSecondsOption(model, SelectorMode);
            if (!bufferTime.HasValue)
            {
                return ValueWithUnit.CreateNull(Unit.Second);
            }

            return ValueWithUnit.Create(bufferTime.Value, Unit.Second);
        }

        var bufferTimeOption = BufferTimeOption(model);
        if (!bufferTimeOption.HasValue)
        {
            return ValueWithUnit.CreateNull(Unit.Minute);
        }

        return ValueWithUnit.Create(bufferTimeOption.Value, Unit.Minute);
    }

    protected UserSelectionConfiguratorOptionalInt MaxBufferTimeOption(IGraph model)
    {
        return StructureHelper.MaxBufferTimeOption(model, SelectorMode);
    }

    /// <summary>
    /// Double-valued maximum used only by Buf mode, in seconds.
    /// </summary>
    protected UserSelectionConfiguratorOptionalDouble MaxBufferTimeInSecondsOption(IGraph model)
    {
        return StructureHelper.MaxBufferTimeInSecondsOption(model, SelectorMode);
    }

    /// <summary>
    /// Same mode split as BufferTime, applied to the maximum.
    /// </summary>
    protected ValueWithUnit MaxBufferTime(IGraph model)
    {
        if (SelectorMode == Psu8600PowerFailureBridgingSelectorMode.Buf)
        {
            var maxTime = MaxBufferTimeInSecondsOption(model);
            if (!maxTime.HasValue)
            {
                return ValueWithUnit.CreateNull(Unit.Second);
            }

            return ValueWithUnit.Create(maxTime.Value, Unit.Second);
        }

        var maxBufferTimeOption = MaxBufferTimeOption(model);
        if (!maxBufferTimeOption.HasValue)
        {
            return ValueWithUnit.CreateNull(Unit.Minute);
        }

        return ValueWithUnit.Create(maxBufferTimeOption.Value, Unit.Minute);
    }

    protected UserSelectionConfiguratorOptionalString LoadOption(IGraph model)
    {
        return StructureHelper.GetBufferingLoadOption(model, SelectorMode);
    }

    /// <summary>
    /// The load option holds text with a unit suffix. Only the number before the first space is
    /// passed on, with watts as the unit, so "120 W" gives "120".
    /// </summary>
    protected ValueWithUnit Load(IGraph model)
    {
        var loadOption = LoadOption(model);
        if (!loadOption.HasValue)
        {
            return ValueWithUnit.CreateNull(Unit.Watt);
        }

        return ValueWithUnit.Create(RemoveUnitFromString(loadOption.Value), Unit.Watt);
    }

    protected UserSelectionConfiguratorOptionalString LongServiceLifeOption(IGraph model)
    {
        return StructureHelper.GetLongLifeBatteryOption(model, SelectorMode);
    }

    protected bool? LongServiceLife(IGraph model)
    {
        var longLifeOption = LongServiceLifeOption(model);
        // An unset option is treated as AnyBatteries, which parses to null.
        var longServiceLifeValue = longLifeOption.HasValue ? longLifeOption.Value : "PsuAssistant.Ups8600Page.AnyBatteries";
        return ParseLongServiceLife(longServiceLifeValue);
    }

    protected UserSelectionConfiguratorOptionalString TemperatureOption(IGraph model)
    {
        return StructureHelper.GetAmbientTemperatureOption(model, SelectorMode);
    }

    /// <summary>
    /// Same suffix stripping as Load, with degrees Celsius as the unit.
    /// </summary>
    protected ValueWithUnit Temperature(IGraph model)
    {
        var temperatureOption = TemperatureOption(model);
        if (!temperatureOption.HasValue)
        {
            return ValueWithUnit.CreateNull(Unit.DegreeCentiGrade);
        }

        return ValueWithUnit.Create(RemoveUnitFromString(temperatureOption.Value), Unit.DegreeCentiGrade);
    }

    private static string RemoveUnitFromString(string valueWithUnitString)
    {
        // Keeps the text before the first space, so a non-empty value must contain a space after
        // the number. Null or empty strings are returned unchanged.
        if (!string.IsNullOrEmpty(valueWithUnitString))
        {
            return valueWithUnitString.Substring(0, valueWithUnitString.IndexOf(' '));
        }

        return valueWithUnitString;
    }

    /// <summary>
    /// Returns true when any input the mode needs is unset. Buf needs load and desired seconds.
    /// Other modes need load, temperature, desired minutes and a battery lifetime choice.
    /// </summary>
    protected bool SelectionIncomplete(IGraph model)
    {
        if (SelectorMode == Psu8600PowerFailureBridgingSelectorMode.Buf)
        {
            return !LoadOption(model).HasValue ||
                   !StructureHelper.GetDesiredBufferTimeInSecondsOption(model, SelectorMode).HasValue;
        }

        return !LoadOption(model).HasValue ||
               !TemperatureOption(model).HasValue ||
               !BufferTimeOption(model).HasValue ||
               !LongServiceLifeOption(model).HasValue;
    }

    private bool? ParseLongServiceLife(string longServiceLifeValue)
    {
        // LongLasting maps to true and NormalLasting to false. AnyBatteries and any unrecognized
        // string both map to null.
        switch (longServiceLifeValue)
        {
            case "PsuAssistant.Ups8600Page.LongLastingBatteries":
                return true;
            case "PsuAssistant.Ups8600Page.NormalLastingBatteries":
                return false;
            case "PsuAssistant.Ups8600Page.AnyBatteries":
            default:
                return null;
        }
    }
}
