/*
 * Marks a property as a double-valued option and builds a DoubleOptionViewModel for it. The view
 * model gets the chosen display type and a Unit that CreateOption resolves from the stored
 * DisplayUnit enum each time it runs.
 */
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using System;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;

public class UserSelectionDoubleOptionAttribute : UserSelectionOptionAttribute
{
    /// <summary>
    /// The value is stored as the enum and only turned into a Unit in CreateOption, because
    /// attribute arguments must be constants and cannot be Unit objects.
    /// </summary>
    private readonly DisplayUnit _displayUnit;

    public UserSelectionDoubleOptionAttribute(string optionName, DoubleOptionDisplayTypes displayType = DoubleOptionDisplayTypes.Short, DisplayUnit displayUnit = DisplayUnit.None)
        : base(optionName)
    {
        _displayUnit = displayUnit;
        DisplayType = displayType;
    }

    public DoubleOptionDisplayTypes DisplayType { get; }

    public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent)
    {
        // A DisplayUnit outside the five handled members makes GetUnit throw
        // ArgumentOutOfRangeException here, so a bad unit shows up when the option is created, not
        // when the attribute is applied.
        var currentUnit = GetUnit(_displayUnit);
        return new DoubleOptionViewModel(core, parent, OptionName, DisplayType, currentUnit);
    }

    /// <summary>
    /// None gives a null unit, meaning no unit is shown; the other members map to their unit.
    /// </summary>
    private Unit GetUnit(DisplayUnit displayUnit)
    {
        switch (displayUnit)
        {
            case DisplayUnit.None:
                return null;
            case DisplayUnit.Ampere:
                return Unit.Ampere;
            case DisplayUnit.Millimeters:
                return Unit.MilliMeter;
            case DisplayUnit.Dot:
                return Unit.Dot;
            case DisplayUnit.Percentage:
                return Unit.Percent;
            default:
                throw new ArgumentOutOfRangeException(nameof(displayUnit), displayUnit, null);
        }
    }
}
