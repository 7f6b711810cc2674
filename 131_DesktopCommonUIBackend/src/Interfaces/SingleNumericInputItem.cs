using System;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Common.UI.Backend.Interfaces;

/// <summary>
/// A numeric input (value with unit and limits) of an attribute of kind <typeparamref name="TAttributeId"/>.
/// </summary>
public class SingleNumericInputItem<TAttributeId> : SingleInputItem<NumericInputValue>
{
    public SingleNumericInputItem(NumericInputValue value, Action<NumericInputValue> store, bool isAvailable = true,
                                  bool isEditable = true, bool isEnabled = true, bool isValid = true)
        : base(value, store, isAvailable, isEditable, isEnabled, isValid)
    {
    }
}
