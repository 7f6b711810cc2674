/*
 * Describes when a selectivity module applies, through ranges for consumer count, consumer current
 * consumption and power supply output current. It also holds the selectivity output values and a
 * default module. Each check delegates to RangeBoundary.IsInRange, so each range's Boundary
 * decides whether its endpoints count. The constructor sets no range, so each must be assigned
 * before its check is called.
 */
using System.Diagnostics;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

[DebuggerDisplay("ProductLine={TargetProductLine}, PowerSupplyRange={PowerSupplyCurrent.Left.AsString(showSymbol:true)}|{PowerSupplyCurrent.Right.AsString(showSymbol:true)}, ConsumerRange={ConsumerCount.Left}|{ConsumerCount.Right}, ConsumerCurrentRange={ConsumerCurrentConsumption.Left.AsString(showSymbol:true)}|{ConsumerCurrentConsumption.Right.AsString(showSymbol:true)}, SelOutputCurrent={SelectivityOutputCurrent.AsString(showSymbol:true)}, SelOutputCount={SelectivityOutputsCount.AsString(showSymbol:true)}")]
internal class SelectivityModuleCondition
{
    public SelectivityModuleCondition(string targetProductLine = null)
    {
        TargetProductLine = targetProductLine;
    }

    public RangeBoundary<int> ConsumerCount { get; set; }

    public RangeBoundary<ValueWithUnit> ConsumerCurrentConsumption { get; set; }

    public string DefaultSelectivityModule { get; set; }

    public string TargetProductLine { get; }

    public RangeBoundary<ValueWithUnit> PowerSupplyCurrent { get; set; }

    public ValueWithUnit SelectivityOutputsCount { get; set; }

    public ValueWithUnit SelectivityOutputCurrent { get; set; }

    public bool IsInConsumerCountRange(int consumerCount)
    {
        return ConsumerCount.IsInRange(consumerCount);
    }

    /// <summary>
    /// Both the smallest and the largest consumer current must fall inside the range. For example,
    /// a closed 0.5 A to 3 A range accepts minimum 1 A with maximum 3 A but rejects minimum 0.4 A.
    /// </summary>
    public virtual bool IsInConsumerCurrentConsumptionRange(ValueWithUnit minCurrent, ValueWithUnit maxCurrent)
    {
        var range = ConsumerCurrentConsumption;
        return range.IsInRange(minCurrent) && range.IsInRange(maxCurrent);
    }

    public bool IsInPowerSupplyCurrentRange(ValueWithUnit outputCurrent)
    {
        return PowerSupplyCurrent.IsInRange(outputCurrent);
    }
}
