using System.Collections.Generic;
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainServices.Interfaces.LineModule;

namespace Shared.Converter.ApplicationServices.Common;

/// <summary>
///     Represents the input data for a request to start a motor module assignment.
/// </summary>
public sealed class AxisAssignmentOrderInput : EqualityComparerBase<AxisAssignmentOrderInput>, ICloneable<AxisAssignmentOrderInput>
{
    #region "Construction"
    /// <summary>
    ///     Initializes the <see cref="AxisAssignmentOrderInput" /> instance with the specified parameters.
    /// </summary>
    /// <param name="orderNumber">
    ///     The order number of ordered motor modules and line modules combination.
    /// </param>
    /// <param name="lineModuleData">Line module data of ordered power section.</param>
    /// <param name="axes">
    ///     Collection of key-value pairs representing axes. Keys are axis IDs, and values are <see cref="AxisAssignmentOrderInfo" />
    ///     instances.
    /// </param>
    public AxisAssignmentOrderInput(string orderNumber, ILineModuleData lineModuleData, IDictionary<string, AxisAssignmentOrderInfo> axes)
    {
        // The axes dictionary is stored by reference, so changes the caller makes to it later are
        // visible through this instance.
        OrderNumber = orderNumber;
        LineModuleData = lineModuleData;
        Axes = axes;
    }
    #endregion

    #region "Properties"
    /// <summary>
    ///     The order number of ordered motor modules and line modules combination.
    /// </summary>
    public string OrderNumber { get; }
    /// <summary>
    ///     Line module data of ordered power section.
    /// </summary>
    public ILineModuleData LineModuleData { get; }
    /// <summary>
    ///     Axes to assign. Key is the unique same but unique axis ID.
    /// </summary>
    public IDictionary<string, AxisAssignmentOrderInfo> Axes { get; }
    #endregion

    #region "Methods"
    /// <summary>
    ///     Returns a deep copy of this instance.
    /// </summary>
    public AxisAssignmentOrderInput Clone()
    {
        // The order number string is shared rather than copied. Each axis info is deep-cloned
        // under its existing ID key, and a null line module stays null.
        return new AxisAssignmentOrderInput(OrderNumber,
                                            LineModuleData?.Clone(),
                                            Axes.CloneDictionary(x => x,
                                                                 y => y.Clone()));
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not AxisAssignmentOrderInput other)
        {
            return false;
        }

        if (OrderNumber != other.OrderNumber)
        {
            return false;
        }

        if (!LineModuleData.ObjectsEqual(other.LineModuleData))
        {
            return false;
        }

        // Axes are compared as a sequence of pairs, so two dictionaries with the same entries can
        // compare unequal if they enumerate them in a different order.
        if (!Axes.SequenceEqualSafe(other.Axes))
        {
            return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        // The axes are hashed through their enumeration, so the hash depends on enumeration order
        // in the same way as Equals.
        return HashCode.Combine(OrderNumber, LineModuleData, Axes.GetEnumerableHashCode());
    }

    #endregion
}
