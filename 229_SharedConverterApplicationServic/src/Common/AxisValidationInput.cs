/*
 * Bundles an order number, line module data and per-slot motor module calculation inputs keyed by
 * CombiSlotId into one value object. It supports deep copying and member-wise equality, so two
 * inputs can be copied or compared as a whole.
 */
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.Common;

public sealed class AxisValidationInput(
    string orderNumber,
    ILineModuleData lineModuleData,
    IDictionary<CombiSlotId, MotorModuleCalculationsInput> axes) : EqualityComparerBase<AxisValidationInput>, ICloneable<AxisValidationInput>
{
    public string OrderNumber { get; } = orderNumber;

    public ILineModuleData LineModuleData { get; } = lineModuleData;
    public IDictionary<CombiSlotId, MotorModuleCalculationsInput> Axes { get; } = axes;

    /// <summary>
    /// Copies the order number as is. The line module data is cloned, and null stays null. Every
    /// key and value of the axes dictionary is cloned.
    /// </summary>
    public AxisValidationInput Clone() => new(
        this.OrderNumber,
        this.LineModuleData?.Clone(),
        this.Axes.CloneDictionary(x => x.Clone(), y => y.Clone())
    );

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not AxisValidationInput other) return false;

        // Members are compared in this order: order number, line module data, axes. The first
        // difference ends the check.
        if (this.OrderNumber != other.OrderNumber) return false;
        if (!this.LineModuleData.ObjectsEqual(other.LineModuleData)) return false;
        if (!this.Axes.SequenceEqualSafe(other.Axes)) return false;

        return true;
    }

    public override int GetHashCode() => HashCode.Combine(
        this.OrderNumber,
        this.LineModuleData,
        this.Axes.GetEnumerableHashCode()
    );
}
