/*
 * Holds one 24 V consumer's id, name and current draw, stored as an output value in amperes of the
 * 24 V current unit group. The list of sub-consumers starts empty and is filled by callers.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using System.Collections.Generic;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.CE.UI.Backend.Models;

public sealed class ConsumerGroupElement
{
    public string? Id { get; }

    public string Name { get; }

    public NumericOutputValue? Consumption { get; }

    public IList<ConsumerGroupElement> SubConsumers { get; } = [];

    public ConsumerGroupElement(string? id, string name, double value)
    {
        Id = id;
        Name = name;
        Consumption = new NumericOutputValue(value, UnitGroupId.Current24V, fallbackText: null, unitId: UnitId.A);
    }
}
