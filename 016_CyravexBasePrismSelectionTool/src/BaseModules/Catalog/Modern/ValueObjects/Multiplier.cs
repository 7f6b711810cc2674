/*
 * Carries a value with its unit together with Min, Max and StepSize settings, defaulting to 1 of
 * Unit.Number with a range of 1 to 9999 and a step of 1.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Cyravex.Annotations;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;

public class Multiplier : INotifyPropertyChanged
{
    #region Write: Properties
    public double Max { get; set; } = 9999;
    public double Min { get; set; } = 1;

    public double StepSize { get; set; } = 1;

    /// <summary>
    /// Only code in the same assembly can replace this; the parameterless constructor keeps the
    /// default.
    /// </summary>
    public ValueWithUnit Value { get; internal set; } = ValueWithUnit.Create(1, Unit.Number);
    #endregion

    public Multiplier(ValueWithUnit value)
    {
        Value = value;
    }

    public Multiplier()
    {
    }

    #region Read: Properties
    /// <summary>
    /// Read from Value on each access, so it always matches the current value's unit.
    /// </summary>
    public Unit Unit => Value.Unit;
    #endregion
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}
