/*
 * Answers limit queries for one device configuration by dispatching a string key, such as weight,
 * a dimension, power loss, current consumption or address space, to shared helper routines. Input
 * and output address space is extended beyond the helper's total by the IO-Link masters plugged in
 * the device's racks and by the RFID readers linked to those masters. Detail queries build a
 * DataTable with one row per plugged module, walking the racks in their given order. Each cell is
 * a CalculationResult placed in the same order as that table's column-name array. Article data
 * comes through the ProductService held by the base class, racks, slots and links come from the
 * solution graph, and no state is kept between calls.
 */
using System.Data;
using System.Globalization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems;

/// <summary>
/// Limit calculator whose public entry points are CalculateAsResult, CalculateDetails and
/// CalculateCurrentConsumption; everything else is a private step behind them.
/// </summary>
internal class CalculationServiceEt200EcoPn : CalculationServiceBase
{
    /// <summary>
    /// Passes the product service to the base class, which exposes it as ProductService for every
    /// lookup below, and gives null as the second base argument.
    /// </summary>
    public CalculationServiceEt200EcoPn(IProductService productService) : base(productService, null)
    {
    }

    /// <summary>
    /// The IO-Link extra is worked out first and added on top of the helper's general input total,
    /// so the result is helper input plus master and RFID input space.
    /// </summary>
    private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
    {
        var addressSpaceIoLinkMasters = CalculateAddressSpaceIoLinkMasters(device, solutionGraph, false);
        return new(CalculationHelper.CalculateAddressSpaceInput(device, solutionGraph, ProductService).ValueWithUnit + addressSpaceIoLinkMasters);
    }

    /// <summary>
    /// Address space of a single IO-Link master, chosen by its exact order number. The first listed
    /// order number sums four per-port byte values read from the article (ports 1 to 4, input or
    /// output side picked by outputSpace). The second listed number always gives a fixed 33 bytes.
    /// Any other master adds 0 bytes, so an unlisted master still gets its RFID readers counted by
    /// the caller.
    /// </summary>
    private static ValueWithUnit CalculateAddressSpaceIoLinkMaster(Article ioLinkMaster, bool outputSpace)
    {
        return ioLinkMaster.Mlfb switch
        {
            "6ES7148-6JD00-0AB0" => ValueWithUnit.CreateNull(Unit.Bit) +
                                    CalculationHelper.GetAddressSpaceByteIoLinkMaster(ioLinkMaster, outputSpace,
                                        "AddressSpaceIoLinkMasterPort1") +
                                    CalculationHelper.GetAddressSpaceByteIoLinkMaster(ioLinkMaster, outputSpace,
                                        "AddressSpaceIoLinkMasterPort2") +
                                    CalculationHelper.GetAddressSpaceByteIoLinkMaster(ioLinkMaster, outputSpace,
                                        "AddressSpaceIoLinkMasterPort3") +
                                    CalculationHelper.GetAddressSpaceByteIoLinkMaster(ioLinkMaster, outputSpace,
                                        "AddressSpaceIoLinkMasterPort4"),
            "6ES7148-6JA00-0AB0" => ValueWithUnit.Create(33, Unit.Byte),
            _ => ValueWithUnit.Create(0, Unit.Byte)
        };
    }

    /// <summary>
    /// Totals the IO-Link contribution of a device for one direction (outputSpace true means
    /// output). Two folds run over the same list of plugged masters: one sums each master's own
    /// space, the other sums the RFID readers linked to each master, and both sums are added at the
    /// end. With no masters, both folds return their 0-bit seeds.
    /// </summary>
    private ValueWithUnit CalculateAddressSpaceIoLinkMasters(Device device, ISolutionGraph solutionGraph, bool outputSpace)
    {
        var sum = ValueWithUnit.Create(0, Unit.Bit);
        // ToList is needed because the list is enumerated twice by the folds below.
        var ioLinkMasters =
            device.GetPluggedModulesInRacksByArticleGroup("IoLinkMaster", solutionGraph, ProductService).ToList();

        // RFID readers are assigned to a port of an IO-Link master. Therefore we have to loop over every io link module.
        var resultSum = ValueWithUnit.Create(0, Unit.Bit);
        // Starts from 0 bits and adds the RFID space found behind each master, e.g. two masters
        // with readers of 4 and 8 bytes give 12 bytes.
        resultSum = ioLinkMasters.Aggregate(resultSum, (current, ioLink) =>
            current +
            CalculationHelper.CalculateAddressSpaceForAllLinkedRfidReader(ioLink, solutionGraph, ProductService,
                outputSpace));

        // Seeds with the separate 0-bit sum, adds every master's own space, then the RFID total
        // from the previous fold.
        return ioLinkMasters.Aggregate(sum,
                   (current, ioLinkMaster) => current +
                                              CalculateAddressSpaceIoLinkMaster(ioLinkMaster, outputSpace)) +
               resultSum;
    }

    /// <summary>
    /// Same order as the input side: the IO-Link extra for outputs comes first, then it is added to
    /// the helper's general output total.
    /// </summary>
    private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
    {
        var addressSpaceIoLinkMasters = CalculateAddressSpaceIoLinkMasters(device, solutionGraph, true);
        return new(CalculationHelper.CalculateAddressSpaceOutput(device, solutionGraph, ProductService).ValueWithUnit +
                   addressSpaceIoLinkMasters);
    }

    /// <summary>
    /// Maps a limit key to its calculation; several keys share one routine (module width and sketch
    /// width, device height and sketch height). An unknown key throws CalculationServiceException
    /// rather than returning an empty result, unlike CalculateDetails.
    /// </summary>
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return valueName switch
        {
            "Limits.Weight.Current" => CalculateDeviceWeight(device, solutionGraph),
            "Limits.DeviceDimensionModules.Width" or
                "Limits.Sketch.Width" => CalculateDeviceDimensionModuleWidth(device, solutionGraph),
            "Limits.DeviceDimension.Width" => CalculateDeviceDimensionWidth(device, solutionGraph),
            "Limits.DeviceDimension.Height" or
                "Limits.Sketch.Height" => CalculateDeviceDimensionHeight(device, solutionGraph),
            "Limits.DeviceDimension.Depth" => CalculateDeviceDimensionDepth(device, solutionGraph),
            "Limits.PowerLoss.Typic" => CalculatePowerLoss(device, solutionGraph),
            "Limits.CurrentConsumption" => CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService, solutionGraph, device),
            "Limits.AdressSpaceIn.Current" => CalculateAddressSpaceInput(device, solutionGraph),
            "Limits.AdressSpaceIn.Max" => CalculateMaxAddressSpaceInput(),
            "Limits.AdressSpaceOut.Current" => CalculateAddressSpaceOutput(device, solutionGraph),
            "Limits.AdressSpaceOut.Max" => CalculateMaxAddressSpaceOutput(),
            _ => throw new CalculationServiceException($"Calculation ET 200EcoPn for {valueName} not possible!")
        };
    }

    /// <summary>
    /// Gets the maximum current this article draws in its rack from the 24 V helper, then derives
    /// the normal value from that maximum and returns the derived value.
    /// </summary>
    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        var maxCurrentConsumption =
            CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article);
        var normalCurrentConsumption = CalculationHelperDc24V.CalculateNormalFromMax(maxCurrentConsumption);
        return normalCurrentConsumption;
    }

    /// <summary>
    /// Builds the address-space detail table, one row per plugged module in rack order. The six
    /// columns are order number, slot, input current, input max, output current and output max. The
    /// max columns always get a null string value.
    /// </summary>
    private DataTable CalculateDetailedAddressSpaceWithIoLink(Device device, ISolutionGraph solutionGraph)
    {
        var racks = device.GetOrderedRacks(solutionGraph);
        var dataTableColumns = new[]
        {
            "Limits.OrderNumber", "MDC.CO.Slot", "Limits.AdressSpaceIn.Current",
            "Limits.AdressSpaceIn.Max", "Limits.AdressSpaceOut.Current", "Limits.AdressSpaceOut.Max"
        };
        var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(dataTableColumns.Length, dataTableColumns);
        // Rack names are only added to slot labels when the device has more than one rack.
        var isMultiRack = racks.Count > 1;
        foreach (var rack in racks)
        {
            var modules = rack.GetPluggedModules(solutionGraph);
            foreach (var module in modules)
            {
                var articleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();

                var addrInput = DetailedCalculationHelper.CalculateDetailedAddressSpaceInputForEt200(device, module, articleGroups, ProductService);
                var addrOutput = DetailedCalculationHelper.CalculateDetailedAddressSpaceOutputForEt200(device, module, articleGroups, ProductService);

                var addrInputSum = addrInput.ValueWithUnit;
                var addrOutputSum = addrOutput.ValueWithUnit;
                // A row is Complete only if both the input and the output detail calculations
                // report completion; the IO-Link additions below do not change this.
                var completedOrders = addrInput.IsCompleted && addrOutput.IsCompleted;
                var isIoLinkMaster = articleGroups.Contains("IoLinkMaster");
                // For IO-Link masters the helper's module value is extended with the master's own
                // space and the linked RFID readers, the same parts
                // CalculateAddressSpaceIoLinkMasters adds at device level.
                if (isIoLinkMaster)
                {
                    addrInputSum += CalculateAddressSpaceIoLinkMaster(module, false);
                    addrOutputSum += CalculateAddressSpaceIoLinkMaster(module, true);
                    addrInputSum += CalculationHelper.CalculateAddressSpaceForAllLinkedRfidReader(module,
                        solutionGraph, ProductService, false);
                    addrOutputSum += CalculationHelper.CalculateAddressSpaceForAllLinkedRfidReader(module,
                        solutionGraph, ProductService, true);
                }
                var slotNumber = module.GetSlotIncoming(solutionGraph).Name.ToString(CultureInfo.InvariantCulture);
                // Appends the rack name in parentheses, e.g. slot 3 in rack "A" becomes "3(A)".
                if (isMultiRack && !string.IsNullOrEmpty(rack.Name))
                {
                    slotNumber += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }

                // An input value is shown only for signal input modules or IO-Link masters; other
                // modules get a null string cell. The output side follows the same rule with
                // signal output groups.
                var addrInputApplicable = ArticleGroup.SignalInputModules.Any(group => articleGroups.Contains(group)) || isIoLinkMaster;
                var addrOutputApplicable = ArticleGroup.SignalOutputModules.Any(group => articleGroups.Contains(group)) || isIoLinkMaster;

                var calculationStatus = completedOrders ? CalculationStatus.Complete : CalculationStatus.Incomplete;

                // Cell order must follow dataTableColumns exactly, since rows are added by
                // position.
                dataTable.Rows.Add(
                        new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String)), // OrderNumber

                        new CalculationResult(ValueWithUnit.Create(slotNumber, Unit.String)),
                        addrInputApplicable ? new CalculationResult(addrInputSum, calculationStatus) : new CalculationResult(ValueWithUnit.CreateNull(Unit.String)), // AddressSpaceInput
                        new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),

                        addrOutputApplicable ? new CalculationResult(addrOutputSum, calculationStatus) : new CalculationResult(ValueWithUnit.CreateNull(Unit.String)), // AddressSpaceOutput
                        new CalculationResult(ValueWithUnit.CreateNull(Unit.String))
                    );
            }
        }

        return dataTable;
    }

    /// <summary>
    /// Builds the dimension table with order number, slot, height, width and depth for each plugged
    /// module, read straight from the article properties.
    /// </summary>
    private DataTable CalculateDetailedModuleDimensions(Device device, ISolutionGraph solutionGraph)
    {
        var racks = device.GetOrderedRacks(solutionGraph);
        var dataTableColumns = new[]
        {
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.DeviceDimension.Height",
            "Limits.DeviceDimensionModules.Width",
            "Limits.DeviceDimension.Depth"
        };
        var dataTable =
            DetailedCalculationHelper.GetEmptyDataTableWithColumns(dataTableColumns.Length, dataTableColumns);
        foreach (var rack in racks)
        {
            var modules = rack.GetPluggedModules(solutionGraph);
            foreach (var module in modules)
            {
                var slotIncoming = module.GetSlotIncoming(solutionGraph);
                var slotName = slotIncoming.Name;
                // Same rack-name suffix as in the address-space table, but applied whenever there
                // is more than one rack, without the empty-name check used there.
                if (racks.Count > 1)
                {
                    slotName += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }

                var height = ProductService.GetArticlePropertyValue(module.Mlfb, "Height");
                var width = ProductService.GetArticlePropertyValue(module.Mlfb, "Width");
                var depth = ProductService.GetArticlePropertyValue(module.Mlfb, "Depth");

                // Each dimension cell is marked Incomplete when its property value is null, so a
                // missing width alone flags that cell and no others.
                dataTable.Rows.Add(
                        new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String)),
                        new CalculationResult(ValueWithUnit.Create(slotName, Unit.String)),
                        new CalculationResult(height,
                            height.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete),
                        new CalculationResult(width,
                            width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete),
                        new CalculationResult(depth,
                            depth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete)
                    );
            }
        }

        return dataTable;
    }

    /// <summary>
    /// Maps a detail key to a table builder, or returns an empty DataTable for unknown keys instead
    /// of throwing.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return valueName switch
        {
            "Limits.Weight" => DetailedCalculationHelper.CalculateDetailedModuleWeight(device, solutionGraph,
                ProductService),
            "Limits.DeviceDimension" => CalculateDetailedModuleDimensions(device, solutionGraph),
            "Limits.PowerLoss" => DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device,
                solutionGraph, ProductService, false),
            "Limits.CurrentConsumption" =>
                CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService,
                    solutionGraph, device, false),
            "Limits.AdressSpace" => CalculateDetailedAddressSpaceWithIoLink(device, solutionGraph),
            _ => new DataTable()
        };
    }

    /// <summary>
    /// Depth comes unchanged from the shared helper; no IO-Link adjustment is made for dimensions.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionDepth(device, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionHeight(currentDevice, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionModuleWidth(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionModulesWidth(device, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionWidth(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionWidth(device, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionWeight(device, solutionGraph, ProductService);
    }

    /// <summary>
    /// Always a null value in bits, so the input maximum carries no number for this device.
    /// </summary>
    private static CalculationResult CalculateMaxAddressSpaceInput()
    {
        return new(ValueWithUnit.CreateNull(Unit.Bit));
    }

    /// <summary>
    /// Always a null value in bits, mirroring the input maximum.
    /// </summary>
    private static CalculationResult CalculateMaxAddressSpaceOutput()
    {
        return new(ValueWithUnit.CreateNull(Unit.Bit));
    }

    /// <summary>
    /// Power loss for the whole device comes unchanged from the shared helper.
    /// </summary>
    private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService);
    }
}
