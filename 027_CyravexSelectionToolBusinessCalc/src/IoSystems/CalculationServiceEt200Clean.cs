/*
 * Answers calculation requests for an IO device configuration. Each request names a value by a
 * string key, and the answer is either a single CalculationResult or a DataTable with one row per
 * module. CalculateAsResult sends device totals to the shared CalculationHelper and
 * CalculationHelperDc24V routines, passing the injected ProductService along. CalculateDetails
 * builds tables for weight, dimensions, power loss, current consumption and address space. It
 * builds the dimension and address-space tables here by walking the device's racks in the order
 * DetailedCalculationHelper returns them, then each rack's plugged modules. Unknown keys throw in
 * CalculateAsResult but return an empty DataTable in CalculateDetails.
 */
using System.Data;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using ArticleGroup = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems;

/// <summary>
/// The ProductService given to the base class is the one source of article data for every
/// calculation here, whether local or delegated to a helper.
/// </summary>
internal sealed class CalculationServiceEt200Clean(IProductService productService) : CalculationServiceBase(productService)
{
    /// <summary>
    /// Only the ValueWithUnit of the helper's result is kept, and a new CalculationResult is built
    /// from that value alone.
    /// </summary>
    private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph) => new(CalculationHelper.CalculateAddressSpaceInput(device, solutionGraph, ProductService).ValueWithUnit);
    private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph) => new(CalculationHelper.CalculateAddressSpaceOutput(device, solutionGraph, ProductService).ValueWithUnit);


    /// <summary>
    /// Keys are matched as exact, case-sensitive strings, so callers must send them spelled exactly
    /// as listed. "Limits.Sketch.Width" and "Limits.Sketch.Height" are aliases that reuse the
    /// module-width and height calculations. Any other key throws CalculationServiceException.
    /// </summary>
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        => valueName switch
        {
            "Limits.Weight.Current" => CalculateDeviceWeight(device, solutionGraph),
            "Limits.DeviceDimensionModules.Width" or "Limits.Sketch.Width" => CalculateDeviceDimensionModuleWidth(device, solutionGraph),
            "Limits.DeviceDimension.Width" => CalculateDeviceDimensionWidth(device, solutionGraph),
            "Limits.DeviceDimension.Height" or "Limits.Sketch.Height" => CalculateDeviceDimensionHeight(device, solutionGraph),
            "Limits.DeviceDimension.Depth" => CalculateDeviceDimensionDepth(device, solutionGraph),
            "Limits.PowerLoss.Typic" => CalculatePowerLoss(device, solutionGraph),
            "Limits.CurrentConsumption" => CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService, solutionGraph, device),
            "Limits.AdressSpaceIn.Current" => CalculateAddressSpaceInput(device, solutionGraph),
            "Limits.AdressSpaceIn.Max" => CalculateMaxAddressSpaceInput(),
            "Limits.AdressSpaceOut.Current" => CalculateAddressSpaceOutput(device, solutionGraph),
            "Limits.AdressSpaceOut.Max" => CalculateMaxAddressSpaceOutput(),
            _ => throw new CalculationServiceException($"Calculation ET 200Clean for {valueName} not possible!")
        };

    /// <summary>
    /// Computes the article's current draw in its rack first, then passes that maximum to
    /// CalculateNormalFromMax to get the normal value that is returned.
    /// </summary>
    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        => CalculationHelperDc24V.CalculateNormalFromMax(CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article));


    /// <summary>
    /// Builds one row per plugged module with six cells. The cells are order number, slot, current
    /// input size, maximum input, current output size and maximum output, and every cell holds a
    /// CalculationResult.
    /// </summary>
    private DataTable CalculateDetailedAddressSpace(Device device, ISolutionGraph solutionGraph)
    {
        var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
        string[] columnHeaderNameList =
        [
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.AdressSpaceIn.Current",
            "Limits.AdressSpaceIn.Max",
            "Limits.AdressSpaceOut.Current",
            "Limits.AdressSpaceOut.Max"
        ];
        var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnHeaderNameList.Length, columnHeaderNameList);
        // The rack name is added to slot names only when the device has more than one rack, so
        // single-rack tables show bare slot names.
        var appendRackName = racks.Count > 1;

        foreach (var rack in racks)
        {
            var modules = rack.GetPluggedModules(solutionGraph);
            foreach (var module in modules)
            {
                var articleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                // Both sizes are computed for every module, even when a module turns out to be
                // neither an input nor an output module, and the module's article group names are
                // passed to both helpers.
                var inputSizeResult = DetailedCalculationHelper.CalculateDetailedAddressSpaceInputForEt200(device, module, articleGroups, ProductService);
                var outputSizeResult = DetailedCalculationHelper.CalculateDetailedAddressSpaceOutputForEt200(device, module, articleGroups, ProductService);
                var inputSize = inputSizeResult.ValueWithUnit;
                var outputSize = outputSizeResult.ValueWithUnit;
                // A single status covers both size cells, so one incomplete side marks both the
                // input and the output cell of that row as Incomplete.
                var isCompleteCalculation = inputSizeResult.IsCompleted && outputSizeResult.IsCompleted;
                var slotName = ((module.GetSlotIncoming(solutionGraph)).Name.ToString(CultureInfo.InvariantCulture));
                // For example, slot "3" in a rack named "R1" becomes "3(R1)" when there are two
                // racks, and stays "3" otherwise. A rack with a null or empty name adds nothing.
                if (appendRackName && !string.IsNullOrEmpty(rack.Name))
                {
                    slotName += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }

                // A module counts as an input module if any of its article group names appears in
                // SignalInputModules. The output test works the same way, so a module in both
                // groups fills both size cells.
                var isModuleInputModule = articleGroups.Intersect(ArticleGroup.SignalInputModules).Any();
                var isModuleOutputModule = articleGroups.Intersect(ArticleGroup.SignalOutputModules).Any();
                var status = isCompleteCalculation ? CalculationStatus.Complete : CalculationStatus.Incomplete;

                var orderNumberAsResult = new CalculationResult(ValueWithUnit.Create(module.Mlfb));
                var slotAsResult = new CalculationResult(ValueWithUnit.Create(slotName));

                // Modules outside the input groups get a null string value instead of zero, so the
                // cell stays empty rather than showing 0.
                var inputSizeAsResult = isModuleInputModule
                    ? new CalculationResult(inputSize, status)
                    : new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                // The per-module maximum is never computed, and every row carries a null value in
                // this column.
                var inputSizePossibleAsResult = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                var outputSizeAsResult = isModuleOutputModule
                    ? new CalculationResult(outputSize, status)
                    : new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var outputSizePossibleAsResult = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                // The cell values must be given in the same order as columnHeaderNameList, because
                // Rows.Add fills columns by position.
                dataTable.Rows.Add(orderNumberAsResult, slotAsResult, inputSizeAsResult, inputSizePossibleAsResult, outputSizeAsResult, outputSizePossibleAsResult);
            }
        }

        return dataTable;
    }

    /// <summary>
    /// Builds one row per plugged module with order number, slot, height, width and depth, each
    /// read straight from the article's properties.
    /// </summary>
    private DataTable CalculateDetailedModuleDimensions(Device device, ISolutionGraph solutionGraph)
    {
        var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
        string[] columnHeaderNameList =
        [
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.DeviceDimension.Height",
            "Limits.DeviceDimensionModules.Width",
            "Limits.DeviceDimension.Depth"
        ];
        var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnHeaderNameList.Length, columnHeaderNameList);

        foreach (var rack in racks)
        {
            var modules = rack.GetPluggedModules(solutionGraph);
            foreach (var module in modules)
            {
                var slotName = module.GetSlotIncoming(solutionGraph).Name;
                // The rack name is added whenever there are several racks and it is not null.
                if (racks.Count > 1)
                {
                    slotName += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }

                // Each dimension is looked up by the module's article number and a fixed property
                // name, and a missing value comes back with IsNull set.
                var height = ProductService.GetArticlePropertyValue(module.Mlfb, "Height");
                var width = ProductService.GetArticlePropertyValue(module.Mlfb, "Width");
                var depth = ProductService.GetArticlePropertyValue(module.Mlfb, "Depth");

                var orderNumberAsResult = new CalculationResult(ValueWithUnit.Create(module.Mlfb));
                var slotAsResult = new CalculationResult(ValueWithUnit.Create(slotName));
                // A missing dimension marks only that cell Incomplete, and the other cells in the
                // row keep their own status.
                var heightAsResult = new CalculationResult(height, height.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var widthAsResult = new CalculationResult(width, width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var depthAsResult = new CalculationResult(depth, depth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

                dataTable.Rows.Add(orderNumberAsResult, slotAsResult, heightAsResult, widthAsResult, depthAsResult);
            }
        }

        return dataTable;
    }


    /// <summary>
    /// Unlike CalculateAsResult, an unknown key here returns an empty DataTable instead of
    /// throwing. Weight, power loss and current consumption go straight to shared helpers, while
    /// dimensions and address space use the local builders above.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph) =>
        valueName switch
        {
            "Limits.Weight" => DetailedCalculationHelper.CalculateDetailedModuleWeight(device, solutionGraph,
                ProductService),
            "Limits.DeviceDimension" => CalculateDetailedModuleDimensions(device, solutionGraph),
            "Limits.PowerLoss" => DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device,
                solutionGraph, ProductService, false),
            "Limits.CurrentConsumption" =>
                CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService, solutionGraph,
                    device, false),
            "Limits.AdressSpace" => CalculateDetailedAddressSpace(device, solutionGraph),
            _ => new DataTable(),
        };

    private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph) =>
        CalculationHelper.CalculateDeviceDimensionDepth(device, solutionGraph, ProductService);

    /// <summary>
    /// Serves both "Limits.DeviceDimension.Height" and "Limits.Sketch.Height".
    /// </summary>
    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph) =>
        CalculationHelper.CalculateDimensionHeight(currentDevice, solutionGraph, ProductService);

    /// <summary>
    /// Serves both "Limits.DeviceDimensionModules.Width" and "Limits.Sketch.Width". It is kept
    /// apart from CalculateDeviceDimensionWidth, which calls a different helper.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionModuleWidth(Device device, ISolutionGraph solutionGraph) =>
        CalculationHelper.CalculateDimensionModulesWidth(device, solutionGraph, ProductService);

    private CalculationResult CalculateDeviceDimensionWidth(Device device, ISolutionGraph solutionGraph) =>
        CalculationHelper.CalculateDeviceDimensionWidth(device, solutionGraph, ProductService);

    private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph) =>
        CalculationHelper.CalculateDimensionWeight(device, solutionGraph, ProductService);

    /// <summary>
    /// No maximum input address space is calculated for this device, so the result is a null value
    /// with the bit unit. The output maximum below works the same way.
    /// </summary>
    private static CalculationResult CalculateMaxAddressSpaceInput() =>
        new(ValueWithUnit.CreateNull(Unit.Bit));

    private static CalculationResult CalculateMaxAddressSpaceOutput() =>
        new(ValueWithUnit.CreateNull(Unit.Bit));

    /// <summary>
    /// Returns the helper's result unchanged, and it is reached only through the
    /// "Limits.PowerLoss.Typic" key.
    /// </summary>
    private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph) =>
        CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService);
}
