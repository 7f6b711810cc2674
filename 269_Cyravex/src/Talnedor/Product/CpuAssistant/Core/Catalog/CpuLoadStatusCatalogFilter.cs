/*
 * Colours each catalog item by the CPU load status that a calculator reports, and writes the
 * results onto the items in place. Each calculator is built for that item's article number, device
 * and solution graph. The results are a status colour, a tooltip text id, a status text id and
 * reason text ids. The same list instance is returned, so callers see the changed items whether
 * they use the return value or their own reference. A small read-only pair of a status colour and
 * a tooltip text id is declared alongside.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.SelectionTool.Business.Filters.Helper;
using CpuLoadStatus = Cyravex.SelectionTool.Business.Calculation.MotionControl.CpuLoadStatus;
namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Catalog;

public class CpuLoadStatusCatalogFilter : ICpuLoadStatusCatalogFilter
{
    private const string ToolTipRed = "Motion.ToolTipRed";
    private const string ToolTipYellow = "Motion.ToolTipYellow";
    private const string ToolTipGreen = "Motion.ToolTipGreen";
    private const string StatusCritical = "MDC.Info.Status.CpuCritical";
    private const string StatusExceeded = "MDC.Info.Status.CpuExceeded";
    private const string CatalogDisabledTextIdS71500Standard = "CatalogDisabled.S7_1500.Standard";

    private readonly ICpuLoadCalculatorFactory _calculatorFactory;

    public CpuLoadStatusCatalogFilter(ICpuLoadCalculatorFactory calculatorFactory)
    {
        _calculatorFactory = calculatorFactory;
    }

    public List<CatalogItem> ApplyMotionFilter(
        List<CatalogItem> filteredCatalogItems,
        IProductService productService, ISolutionGraph solutionGraph, Device device)
    {
        foreach (var catalogItem in filteredCatalogItems)
        {
            // A new calculator is created for each item because the article number differs per
            // item, while the device and the solution graph are shared by all items.
            var loadCalculator = _calculatorFactory.CreateLoadCalculator(catalogItem.Mlfb, device, solutionGraph);
            var status = loadCalculator.LoadStatus();
            // The red statuses differ in the reason text id they attach. Only
            // S7_1500S_NotSupported also sets IsEnabled to false; the other red cases leave the
            // item's current enabled flag as it is.
            switch (status)
            {
                case CpuLoadStatus.Okay:
                    catalogItem.ColorStatus = "Green";
                    catalogItem.ColorStatusToolTip = ToolTipGreen;
                    break;
                // Warning sets a status text but assigns no reason text ids.
                case CpuLoadStatus.Warning:
                    catalogItem.ColorStatus = "Yellow";
                    catalogItem.ColorStatusToolTip = ToolTipYellow;
                    catalogItem.ColorStatusText = StatusCritical;
                    break;
                case CpuLoadStatus.CriticalLoadExceeded:
                    catalogItem.ColorStatus = "Red";
                    catalogItem.ColorStatusToolTip = ToolTipRed;
                    catalogItem.ColorStatusText = StatusExceeded;
                    catalogItem.IsEnabledTextIds = ["CpuAssistant.Catalog.LoadExceeded"];
                    break;
                case CpuLoadStatus.CriticalCreditSystemExceeded:
                    catalogItem.ColorStatus = "Red";
                    catalogItem.ColorStatusToolTip = ToolTipRed;
                    catalogItem.ColorStatusText = StatusExceeded;
                    catalogItem.IsEnabledTextIds = ["CpuAssistant.Catalog.CreditSystemNotSupported"];
                    break;
                case CpuLoadStatus.S7_1500S_NotSupported:
                {
                    catalogItem.ColorStatus = "Red";
                    catalogItem.ColorStatusToolTip = ToolTipRed;
                    catalogItem.IsEnabled = false;
                    catalogItem.IsEnabledTextIds = [CatalogDisabledTextIdS71500Standard];
                    break;
                }
                case CpuLoadStatus.CriticalMotionClockTooLow:
                    catalogItem.ColorStatus = "Red";
                    catalogItem.ColorStatusToolTip = ToolTipRed;
                    catalogItem.IsEnabledTextIds = ["CpuAssistant.Catalog.MinimumMotionCycleExceeded"];
                    break;
                // Inconclusive and any unlisted status clear the colour and tooltip to null, while
                // status text and text ids keep whatever values they already had.
                case CpuLoadStatus.Inconclusive:
                    catalogItem.ColorStatus = null!;
                    catalogItem.ColorStatusToolTip = null!;
                    break;
                default:
                    catalogItem.ColorStatus = null!;
                    catalogItem.ColorStatusToolTip = null!;
                    break;
            }
        }

        return filteredCatalogItems;
    }
}

/// <summary>
/// Immutable pairing of a status colour and a tooltip text id; the parameterless form leaves Color
/// at its default value and uses an empty text id, so that form never yields a null text id.
/// </summary>
internal class LoadStatus
{
    public LoadStatus()
    {
        ToolTipTextId = string.Empty;
    }

    public LoadStatus(StatusColor color, string toolTipTextId)
    {
        Color = color;
        ToolTipTextId = toolTipTextId;
    }

    public StatusColor Color { get; }
    public string ToolTipTextId { get; }
}
