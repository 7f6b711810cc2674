/*
 * Computes a configured device's limit figures: input and output address space, dimensions,
 * weight, power loss, backplane current, power segments, temperature fit and 500 V load groups.
 * Most calculations walk the device's racks and plugged modules through ISolutionGraph and read
 * each article's catalog properties by Mlfb from IProductService. The values are then folded by
 * shared helpers such as CalculateTotalSumFromPropertiesInDouble, CalculateDimensionInDouble or a
 * per-rack loop. Results come back as a CalculationResult whose status drops to Incomplete when a
 * property is missing, or as a DataTable of CalculationResult cells with one row per rack or power
 * segment. The class keeps no state apart from one read-only temperature threshold, so its methods
 * can be called in any order.
 */
using System.Collections;
using System.Data;
using System.Globalization;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.StraightLineHeuristic.Services;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;
using NetworkType = Cyravex.Business.SelectionTool.Model.Network.NetworkTypes;
using RackType = Cyravex.Business.SelectionTool.Model.GraphProperties.Rack.RackType;

namespace Cyravex.SelectionTool.Business.Calculation;

/// <summary>
/// What this class is doing is outputing the result of calculations regarding overall limits such as width height depht weight.
/// It is a different output depending on if we require a fast calculation only summing up the width of all modules or if the width
/// of bu bases is also calculated.
/// </summary>
public static class CalculationHelper
{
    /// <summary>
    /// Add special module width for the given device.
    /// </summary>
    /// <param name="basisCalculationResult">The basis calculation result.</param>
    /// <param name="device">The device.</param>
    /// <param name="productService">The product service.</param>
    /// <returns>
    /// The newly calculated width for the device.
    /// </returns>
    private static CalculationResult AddSpecialModuleWidth(CalculationResult basisCalculationResult,
        Device device,
        IProductService productService)
    {
        // The base result comes from the caller, usually CalculateDimensionModulesWidth; only the
        // device and service are checked here.
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(productService);

        // The base Value is cast to ValueWithUnit, so a result whose Value holds anything else,
        // such as a table, makes this cast throw.
        var width = (ValueWithUnit)basisCalculationResult.Value;

        // Only the ET200_SP device type gets the extra width; for every other type the base value
        // and status pass through unchanged.
        if (device.DeviceTypeId == "ET200_SP")
        {
            // width of MTL busbase with max far end type (needed for ET200SP and ET200SP HA), because busbase not set as module in rack, add separately
            const string mlfb = "6ES7193-6PA00-0AA0";
            var specialModuleWidth = productService.GetArticlePropertyValue(mlfb, "Width");
            if (specialModuleWidth == null)
            {
                // A missing catalog width keeps the summed module width but downgrades the status,
                // e.g. modules summing to 120 mm with no busbase width give 120 mm, Incomplete.
                return new CalculationResult(width, CalculationStatus.Incomplete);
            }

            // With a busbase width of 15 mm, the same 120 mm becomes 135 mm and keeps the base
            // status.
            width += specialModuleWidth;
        }

        return new CalculationResult(width, basisCalculationResult.Status);
    }

    public static ValueWithUnit CalculateAddressSpaceAnalogInput(Module countModule, IProductService productService)
    {
        // Analog input space is channel count times resolution, e.g. 8 channels at 16 bit give 128
        // bit.
        ValueWithUnit analogInputCount = productService.GetArticlePropertyValue(countModule.Mlfb, KeyStringConstants.AnalogInputCount);
        // Resolution comes from AnalogInputResolution, or from the generic AnalogResolution when
        // that is missing.
        ValueWithUnit analogInputResolution = CalculationHelper.GetAnalogInputResolution(countModule.Mlfb, productService);

        // If either the count or the resolution is missing, the module adds 0 bit instead of a
        // null value, so callers' sums stay numeric.
        if (!analogInputCount.IsNull && !analogInputResolution.IsNull)
        {
            return analogInputResolution * analogInputCount;
        }

        return 0.As(Unit.Bit);
    }

    public static ValueWithUnit CalculateAddressSpaceAnalogOutput(Module countModule, IProductService productService)
    {
        // Output space is channel count times resolution, e.g. 4 channels at 16 bit give 64 bit;
        // the resolution falls back to AnalogResolution the same way as for inputs.
        ValueWithUnit analogOutputCount = productService.GetArticlePropertyValue(countModule.Mlfb, KeyStringConstants.AnalogOutputCount);
        ValueWithUnit analogOutputResolution = CalculationHelper.GetAnalogOutputResolution(countModule.Mlfb, productService);
        return analogOutputResolution * analogOutputCount;
    }
    public static ValueWithUnit CalculateAddressSpaceDigitalInput(Module countModule, IProductService productService)
    {
        // Each digital input takes one bit, so 16 inputs give 16 bit; a missing count gives 0 bit.
        ValueWithUnit digitalInputCount = productService.GetArticlePropertyValue(countModule.Mlfb, KeyStringConstants.DigitalInputCount);
        if (!digitalInputCount.IsNull)
        {
            return digitalInputCount * ValueWithUnit.Create("1", Unit.Bit);
        }

        return 0.As(Unit.Bit);
    }

    public static ValueWithUnit CalculateAddressSpaceDigitalOutput(Module countModule, IProductService productService)
    {
        // The count is read as an integer and rebuilt from an invariant-culture string so the
        // value carries Unit.Bit, one bit per output; e.g. 8 outputs give 8 bit.
        decimal result = productService.GetArticlePropertyValue(countModule.Mlfb, KeyStringConstants.DigitalOutputCount).AsInt();
        return ValueWithUnit.Create(result.ToString(CultureInfo.InvariantCulture), Unit.Bit);
    }

    /// <summary>
    /// If there is an ioLink communication "behind" the module, the ioLink Master will be passed as parameter.
    /// With the SelectionGraph we will find all RFID reader which are connected to the master.
    /// out of these modules we will check the article property AddressSpace and cumulate this number.
    /// Return [Byte].
    /// </summary>
    /// <param name="device">Current device.</param>
    /// <param name="solutionGraph">Solution graph.</param>
    /// <param name="productService">Product service to read article properties.</param>
    /// <param name="outputSpace">Value which space should be returned (By default we will return the input space.</param>
    /// <returns></returns>
    public static ValueWithUnit CalculateAddressSpaceForAllLinkedRfidReader(Device device, ISolutionGraph solutionGraph, IProductService productService, bool outputSpace)
    {
        // Zero-bit seed, returned when the device has no ordered module to act as the link master.
        ValueWithUnit result = ValueWithUnit.Create(0d, Unit.Bit);
        // Only the first Module returned by GetArticlesAllWithOrderOnly is treated as the IO-Link
        // master; any further modules of the device are not looked at.
        var ioLink = device.GetArticlesAllWithOrderOnly<Module>(solutionGraph).FirstOrDefault();
        return ioLink is not null ?
            CalculateAddressSpaceForAllLinkedRfidReader(ioLink, solutionGraph, productService, outputSpace)
            : result;
    }

    internal static ValueWithUnit CalculateAddressSpaceForAllLinkedRfidReader(Article ioLinkArticle, ISolutionGraph solutionGraph, IProductService productService, bool outputSpace)
    {
        // Follows incoming IdentCommunication connections that end at the master, casts each
        // source to Device (a non-Device source makes the cast throw), and keeps that device's
        // articles in the Reader group. Each reader adds AdressSpaceOutput or AdressSpaceInput
        // depending on outputSpace, e.g. two readers with 32 byte each give 64 byte. With no
        // readers, DefaultIfEmpty supplies 0 bit so Sum always has an item.
        var result = solutionGraph.GetDirectIncomingConnections(ioLinkArticle, z => z.ConnectionType == KeyStringConstants.IdentCommunication)
                                 .Where(z => z.Target == ioLinkArticle)
                                 .Select(c => (Device)c.Source)
                                 .SelectMany(d => d.GetArticlesAllWithOrderOnly<Article>(solutionGraph))
                                 .Where(a => productService.IsMemberOfArticleGroup(a.Mlfb, ArticleGroupConstants.Reader))
                                 .Select(r => r.Mlfb)
                                 .Select(m => productService.GetArticlePropertyValue(m, outputSpace ? KeyStringConstants.AdressSpaceOutput : KeyStringConstants.AdressSpaceInput))
                                 .DefaultIfEmpty(0.As(Unit.Bit))
                                 .Sum();
        return result;
    }

    public static CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Null arguments do not throw; each yields 0 bit with whatever status the one-argument
        // CalculationResult constructor sets.
        if (device == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Bit));
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Bit));
        }

        if (productService == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Bit));
        }

        // Only modules in these groups are summed. CalculateAddressSpaceOutput uses the same list,
        // so a group added here usually belongs there too.
        var validArticleGroups = new List<string>
        {
            ArticleGroupConstants.ElectronicModule,
            ArticleGroupConstants.TechnologyModule,
            ArticleGroupConstants.Module400V,
            ArticleGroupConstants.Cpu,
            "PointToPointModule"
        };

        var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, validArticleGroups, solutionGraph, productService);

        // Starts true and is cleared when a counted module lacks its channel-count property; it
        // decides whether the result is Complete or Incomplete.
        var isValid = true;
        ValueWithUnit result = ValueWithUnit.Create("0", Unit.Bit);
        foreach (var module in modules)
        {
            ValueWithUnit addressSpaceInput;
            // Technology and point-to-point modules are sized by operation mode and device type
            // instead of by channel counts.
            if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.TechnologyModule)
                || productService.IsMemberOfArticleGroup(module.Mlfb, "PointToPointModule"))
            {
                var cmOperationMode = module.GetProperty(KeyStringConstants.CmOperationMode);
                // In performance operation mode a fixed 32 byte is added whatever the article; any
                // other or missing mode goes to the device-type-specific helper.
                if (cmOperationMode != null && cmOperationMode.Equals(KeyStringConstants.CmModePerformance))
                {
                    result += ValueWithUnit.Create("32", Unit.Byte);
                }
                else
                {
                    result += CalculateAddressSpaceTechnologyModuleInput(device.ProductType, module, productService);
                }
            }
            else
            {
                // A catalog AdressSpaceInput entry takes precedence over counting channels, and
                // the continue keeps the same module from also being counted by group below.
                addressSpaceInput = productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.AdressSpaceInput);
                if (!addressSpaceInput.IsNull)
                {
                    result += addressSpaceInput;
                    continue;
                }

                // Digital-input and mixed digital modules count one bit per input.
                if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.DigitalInput)
                    || productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.DigitalInputOutput))
                {
                    if (null == productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.DigitalInputCount))
                    {
                        isValid = false;
                    }

                    result += CalculateAddressSpaceDigitalInput(module, productService);
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.AnalogInput))
                {
                    if (null == productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.AnalogInputCount))
                    {
                        isValid = false;
                    }

                    result += CalculateAddressSpaceAnalogInput(module, productService);
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.Cpu))
                {
                    // A CPU needs both its digital and analog input counts for a complete result.
                    if (null == productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.DigitalInputCount)
                        || null == productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.AnalogInputCount))
                    {
                        isValid = false;
                    }

                    // Membership in the interface-module group sets the flag back to true. This
                    // also clears a false left by any module processed earlier in the loop.
                    if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.Interfacemodule))
                    {
                        isValid = true;
                    }

                    // A CPU contributes both its onboard digital and analog input space.
                    result += CalculateAddressSpaceDigitalInput(module, productService);
                    result += CalculateAddressSpaceAnalogInput(module, productService);
                }
            }
        }

        return new CalculationResult(result, isValid ? CalculationStatus.Complete : CalculationStatus.Incomplete);
    }

    internal static ValueWithUnit CalculateAddressSpaceIoLinkMaster(Device device, ISolutionGraph solutionGraph, IProductService productService, bool outputSpace = false)
    {
        // Unlike the public address-space methods, this one throws on null arguments instead of
        // returning zero.
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(solutionGraph);
        ArgumentNullException.ThrowIfNull(productService);

        // Materialised because the module list is enumerated twice below.
        var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, ArticleGroupConstants.IoLinkMaster, solutionGraph, productService).ToList();

        //RFID readers "behind" the IO link modules
        var result = ValueWithUnit.Create(0d, Unit.Bit);
        // First sums the RFID readers linked to each master, e.g. one master with a reader using
        // 32 byte of input gives 32 byte.
        result = modules.Aggregate(result, (current, linkMaster) => current + CalculateAddressSpaceForAllLinkedRfidReader(linkMaster, solutionGraph, productService, outputSpace));

        //The ioLink articles themselves, calc. by address space entry
        ValueWithUnit rfidIoLinkSum = ValueWithUnit.CreateNull(Unit.Bit);
        // Then adds each master's own bytes from its configured AddressSpaceIoLinkMaster value,
        // starting from a null value in bits. A master set to "4ByteInput4ByteOutput" in the
        // example above adds 4 byte, giving 36 byte in total.
        var ioLinkRfidSum = modules.Aggregate(rfidIoLinkSum, (current, ioLink) => current + GetAddressSpaceByteIoLinkMaster(ioLink, outputSpace));
        return ioLinkRfidSum + result;
    }

    public static CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (device == null)
        {
            // Mirrors CalculateAddressSpaceInput: null arguments give 0 bit rather than an
            // exception.
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Bit));
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Bit));
        }

        if (productService == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Bit));
        }

        var validArticleGroups = new List<string>
        {
            ArticleGroupConstants.ElectronicModule,
            ArticleGroupConstants.TechnologyModule,
            ArticleGroupConstants.Module400V,
            ArticleGroupConstants.Cpu,
            "PointToPointModule"
        };

        var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, validArticleGroups, solutionGraph, productService);

        ValueWithUnit result = ValueWithUnit.Create("0", Unit.Bit);
        var isValid = true;
        foreach (var module in modules)
        {
            ValueWithUnit addressSpaceOutput;
            if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.TechnologyModule)
                || productService.IsMemberOfArticleGroup(module.Mlfb, "PointToPointModule"))
            {
                var cmOperationMode = module.GetProperty(KeyStringConstants.CmOperationMode);
                if (cmOperationMode != null && cmOperationMode.Equals(KeyStringConstants.CmModePerformance))
                {
                    // Same fixed 32 byte for performance mode as on the input side.
                    result += ValueWithUnit.Create("32", Unit.Byte);
                }
                else
                {
                    result += CalculateAddressSpaceTechnologyModuleOutput(device.ProductType, module, productService);
                }
            }
            else
            {
                // A catalog AdressSpaceOutput entry wins; the else-if chain below then skips the
                // module, so nothing is counted twice.
                addressSpaceOutput = productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.AdressSpaceOutput);
                if (!addressSpaceOutput.IsNull)
                {
                    result += addressSpaceOutput;
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.DigitalOutput)
                         || productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.DigitalInputOutput))
                {
                    // A missing digital output count marks the result Incomplete, but the module
                    // is still passed to CalculateAddressSpaceDigitalOutput.
                    if (null == productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.DigitalOutputCount))
                    {
                        isValid = false;
                    }

                    result += CalculateAddressSpaceDigitalOutput(module, productService);
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.AnalogOutput))
                {
                    if (null == productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.AnalogOutputCount))
                    {
                        isValid = false;
                    }

                    result += CalculateAddressSpaceAnalogOutput(module, productService);
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.Cpu))
                {
                    if (null == productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.DigitalOutputCount)
                        || null == productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.AnalogOutputCount))
                    {
                        isValid = false;
                    }

                    // As on the input side, interface-module membership resets the flag to true
                    // for the whole result so far.
                    if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.Interfacemodule))
                    {
                        isValid = true;
                    }

                    result += CalculateAddressSpaceDigitalOutput(module, productService);
                    result += CalculateAddressSpaceAnalogOutput(module, productService);
                }
            }
        }

        var calculationStatus = isValid ? CalculationStatus.Complete : CalculationStatus.Incomplete;
        return new CalculationResult(result, calculationStatus);
    }

    public static ValueWithUnit CalculateAddressSpaceTechnologyModuleInput(string deviceType, Article article, IProductService productService)
    {
        // An empty device type throws ArgumentNullException just as null does.
        if (string.IsNullOrEmpty(deviceType))
        {
            throw new ArgumentNullException(nameof(deviceType));
        }

        ArgumentNullException.ThrowIfNull(article);
        ArgumentNullException.ThrowIfNull(productService);

        // The three listed device types use their own helper; any other type uses the article's
        // AdressSpaceInput catalog entry directly, which may be a null value.
        var result = deviceType switch
        {
            "ET200_SP" => IoSystems.AddressSpaceHelperEt200Sp.TechnologyModuleInput(productService, article),
            "S7_1500" => Controller.AddressSpaceHelperS71500.TechnologyModuleInput(productService, article),
            "ET200_MP" => IoSystems.AddressSpaceHelperEt200Mp.TechnologyModuleInput(productService, article),
            _ => productService.GetArticlePropertyValue(article.Mlfb, KeyStringConstants.AdressSpaceInput),
        };

        return result;
    }

    public static ValueWithUnit CalculateAddressSpaceTechnologyModuleOutput(string deviceType, Article article, IProductService productService)
    {
        if (string.IsNullOrEmpty(deviceType))
        {
            throw new ArgumentNullException(nameof(deviceType));
        }

        ArgumentNullException.ThrowIfNull(article);
        ArgumentNullException.ThrowIfNull(productService);

        // Same dispatch as the input variant, with AdressSpaceOutput as the fallback entry.
        var result = deviceType switch
        {
            "ET200_SP" => IoSystems.AddressSpaceHelperEt200Sp.TechnologyModuleOutput(productService, article),
            "S7_1500" => Controller.AddressSpaceHelperS71500.TechnologyModuleOutput(productService, article),
            "ET200_MP" => IoSystems.AddressSpaceHelperEt200Mp.TechnologyModuleOutput(productService, article),
            _ => productService.GetArticlePropertyValue(article.Mlfb, KeyStringConstants.AdressSpaceOutput),
        };

        return result;
    }

    /// <summary>
    /// Calculates the Backplane Bus Current for each rack in the given device.
    /// It only works for devices with type S7-MEC or S7-300.
    /// </summary>
    /// <param name="device">The deivce.</param>
    /// <param name="solutionGraph">The solutions graph.</param>
    /// <param name="productService">The product service.</param>
    /// <returns>A calculation result containing all racks and their calculated consumption.</returns>
    public static CalculationResult CalculateBackplaneBusCurrentForS7300OrS7MEc(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Racks come in the order from DetailedCalculationHelper, and the table gets one row per
        // rack in that order.
        var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

        // Every cell holds a CalculationResult. Rows.Add fills the columns by position, so the
        // argument order further down must match the order the columns are added.
        var table = new DataTable();
        table.Columns.Add(new DataColumn(LimitsConstants.LimitsBackplaneBusCurrentSource, typeof(CalculationResult)));
        table.Columns.Add(new DataColumn(LimitsConstants.LimitsBackplaneBusCurrentCurrent, typeof(CalculationResult)));
        table.Columns.Add(new DataColumn(LimitsConstants.LimitsBackplaneBusCurrentMax, typeof(CalculationResult)));

        foreach (var rack in racks)
        {
            var modules = rack.GetPluggedModules(solutionGraph).ToList();
            // CPUs are left out of the consumption sum; the rest are summed in Ampere and rounded
            // to the most decimal places among the inputs.
            var calcResult = CalculateTotalSumFromPropertiesInDouble(from module in modules
                                                                     where !productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.Cpu)
                                                                     select productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.CurrentConsumptionBackplaneBus), Unit.Ampere);
            var value = calcResult.ValueWithUnit;

            // The first cell is a string value of the form rack name, colon, source name; a null
            // source name leaves the part after the colon empty.
            string? sourceName = DetailedCalculationHelper.GetSourceName(modules, productService);
            ValueWithUnit racknameHeader = ValueWithUnit.Create($"{rack.Name}: {sourceName}", Unit.String);

            // The permitted maximum comes from the device and this rack's modules, so each rack
            // row can have its own limit.
            var maxCurrent = DetailedCalculationHelper.GetMaxCurrentForS7300OrS7mEC(device, productService, modules);

            var calculationResultCurrent = new CalculationResult(value, calcResult.Status);
            table.Rows.Add(new CalculationResult(racknameHeader), calculationResultCurrent, new CalculationResult(maxCurrent));
        }

        return new CalculationResult(table);
    }

    public static CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (device == null)
        {
            // Null arguments and devices without plugged modules give 0 m marked Incomplete rather
            // than throwing.
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        if (productService == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        var modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        // Depth is the largest module depth, not a sum; a module with no depth counts as 0 m and
        // makes the result Incomplete.
        return CalculateDimensionInDouble(from module in modules
                                          select productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.Depth));
    }

    public static CalculationResult CalculateDeviceDimensionWidth(IProductService productService, Device currentDevice, ISolutionGraph solutionGraph)
    {
        if (currentDevice == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        if (productService == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        // This overload takes racks from the graph, skipping extension racks and pseudo articles;
        // the device width is the widest such rack, not their sum.
        var racks = GetNonExtensionRacks(currentDevice, solutionGraph).Where(rack => !productService.IsMemberOfArticleGroup(rack.Mlfb, ArticleGroupConstants.PseudoArticle)).ToList();
        if (!racks.Any())
        {
            // No real rack gives 0 m with the constructor's default status, unlike the Incomplete
            // returned for null arguments.
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter));
        }

        return CalculateDimensionInDouble(from rack in racks
                                          select productService.GetArticlePropertyValue(rack.Mlfb, KeyStringConstants.Width));
    }

    public static CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (currentDevice == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        if (productService == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        // This overload, with the same name but a different parameter order, takes the device's
        // unplugged Rack articles instead of the graph's non-extension racks.
        var racks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).Where(rack => !productService.IsMemberOfArticleGroup(rack.Mlfb, ArticleGroupConstants.PseudoArticle)).ToList();
        if (!racks.Any())
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter));
        }

        return CalculateDimensionInDouble(from rack in racks
                                          select productService.GetArticlePropertyValue(rack.Mlfb, KeyStringConstants.Width));
    }

    /// <summary>
    /// Calculates the device dimension width with active Backplane width.
    /// two tables will be created in this case. One for test cases in which the device
    /// has an backplane extension rack attached and one for a device with
    /// no backplane rack attached. This two cases must be splitted is very important.
    ///
    /// The calculation for backplane aktive off is the same as the normal device dimension width.
    /// </summary>
    /// <param name="currentDevice">Current device.</param>
    /// <param name="solutionGraph">Current solution graph.</param>
    /// <param name="productService">Product service to retrieve article properties from database.</param>
    /// <returns>Calculation result with width depending on the state of the backplane active.</returns>
    public static CalculationResult CalculateDeviceDimensionWithActiveBackplaneWidth(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (currentDevice == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        if (productService == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        var table = new DataTable();
        table.Columns.Add(new DataColumn(LimitsConstants.LimitsDeviceDimensionHeight, typeof(CalculationResult)));
        table.Columns.Add(new DataColumn(LimitsConstants.LimitsDeviceDimensionModulesWidth, typeof(CalculationResult)));
        table.Columns.Add(new DataColumn(LimitsConstants.LimitsDeviceDimensionDepth, typeof(CalculationResult)));
        table.Columns.Add(new DataColumn(LimitsConstants.LimitsDeviceDimensionActiveBackplaneWidth, typeof(CalculationResult)));
        table.Columns.Add(new DataColumn(LimitsConstants.LimitsDeviceDimensionWidth, typeof(CalculationResult)));

        //ActiveBackplaneWidth, only need if RackType is ExtensionBackplaneRack Rack type Rack and has Article Group
        List<Accessory> backplaneRack = currentDevice.GetArticlesUnplugged<Accessory>(solutionGraph).Where(rack => productService.IsMemberOfArticleGroup(rack.Mlfb, ArticleGroupConstants.Rack)).ToList();

        var racks = DetailedCalculationHelper.GetOrderedRacks(currentDevice, solutionGraph);

        if (backplaneRack.Any())
        {
            return FillRowsWithDataWidth(solutionGraph, productService, table, racks, backplaneRack, true);
        }

        // The backplane column has to be removed before filling, because the four-value rows are
        // mapped by position onto the remaining columns.
        table.Columns.Remove(LimitsConstants.LimitsDeviceDimensionActiveBackplaneWidth);
        return FillRowsWithDataWidth(solutionGraph, productService, table, racks);
    }

    public static CalculationResult CalculateDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (currentDevice == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        if (productService == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        // Height is the tallest module plugged in any rack; no modules gives 0 m, Incomplete.
        var modules = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        return CalculateDimensionInDouble(from module in modules
                                          select productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.Height));
    }

    public static CalculationResult CalculateDimensionInDouble(IEnumerable<ValueWithUnit> modulesProperties)
    {
        var list = new List<CalculationResult>();
        var isComplete = true;

        foreach (ValueWithUnit item in modulesProperties)
        {
            // A missing value becomes a 0 m placeholder and marks the whole result Incomplete. The
            // placeholder only wins the maximum when no other value is above zero.
            if (item.IsNull)
            {
                list.Add(new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete));
                isComplete = false;
            }
            else
            {
                list.Add(new CalculationResult(item));
            }
        }

        // Reached only for an empty input sequence.
        if (!list.Any())
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        // Returns the largest value, e.g. inputs 100 mm, null and 125 mm give 125 mm, Incomplete.
        return new CalculationResult(list.Select(item => item.ValueWithUnit).Max(), isComplete ? CalculationStatus.Complete : CalculationStatus.Incomplete);
    }

    public static CalculationResult CalculateDimensionInInt(IEnumerable<ValueWithUnit> modulesProperties)
    {
        var list = new List<CalculationResult>();
        var isComplete = true;

        foreach (ValueWithUnit? item in modulesProperties)
        {
            // Here a missing value is detected as a null reference, not through IsNull.
            if (item == null)
            {
                list.Add(new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete));
                isComplete = false;
            }
            else
            {
                list.Add(new CalculationResult(item));
            }
        }

        if (!list.Any())
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        // The maximum is taken over each Value boxed as object, and the next line returns the
        // first entry whose Value is that same object.
        var maxProperty = list.Max(item => (object)item.Value);
        return new CalculationResult(list.First(item => (object)item.Value == maxProperty).ValueWithUnit, isComplete ? CalculationStatus.Complete : CalculationStatus.Incomplete);
    }

    public static CalculationResult CalculateDimensionModulesWidth(this Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Modules are grouped by rack below, and the widest rack decides the result.
        var modules = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Incomplete);
        }

        // Running width per rack, keyed by the Rack instance.
        var dimensionDict = new Dictionary<Rack, CalculationResult>();

        foreach (Module countModule in modules)
        {
            // A module's rack is found through the first incoming slot whose source is not the
            // module itself; First throws if there is none.
            Rack rackOfModule = countModule.GetSlotsIncoming(solutionGraph).First(s => s.Source as Module != countModule).GetRack(solutionGraph);
            ValueWithUnit width = ValueWithUnit.Create("0", Unit.Meter);
            // Continues from the width already summed for this rack.
            if (dimensionDict.ContainsKey(rackOfModule))
            {
                width += (ValueWithUnit)dimensionDict[rackOfModule].Value;
            }

            ValueWithUnit moduleWidth = productService.GetArticlePropertyValue(countModule.Mlfb, KeyStringConstants.Width);
            // A missing width keeps the running sum and marks the entry Incomplete. Each module
            // replaces its rack's entry, so the stored status is that of the last module processed
            // for that rack.
            if (moduleWidth == null)
            {
                dimensionDict.SetKeyValue(rackOfModule, new CalculationResult(width, CalculationStatus.Incomplete));
            }
            else
            {
                width += moduleWidth;
                dimensionDict.SetKeyValue(rackOfModule, new CalculationResult(width));
            }
        }

        // The overall result is Complete only when every rack entry is.
        var isComplete = dimensionDict.Values.All(rack => rack.IsCompleted);
        // Widest rack rounded to five decimals away from zero, e.g. rack A with 15 mm + 20 mm = 35
        // mm and rack B with 10 mm give 35 mm.
        CalculationResult result = new(dimensionDict.Values.Select(v => v.ValueWithUnit).Max().Round(5, MidpointRounding.AwayFromZero), isComplete ? CalculationStatus.Complete : CalculationStatus.Incomplete);
        // Adds the separately stored busbase width for ET200_SP devices.
        return AddSpecialModuleWidth(result, currentDevice, productService);
    }

    public static CalculationResult CalculateDimensionWeight(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Takes the weight of every article plugged in racks, not only of Module instances.
        var modules = device.GetArticlesAllPluggedInRacks<Article>(solutionGraph).Select(module => productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.Weight)).ToList();
        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Gram), CalculationStatus.Incomplete);
        }

        // The unit argument only matters for an empty list, which the check above already handles.
        // A missing weight makes the sum Incomplete.
        var result = CalculateTotalSumFromPropertiesInDouble(modules, Unit.Meter);

        return new CalculationResult(result.ValueWithUnit, result.Status);
    }

    public static ValueWithUnit CalculateLimitsExtensionRackCountCurrent(Device device, ISolutionGraph solutionGraph)
    {
        // Counts the device's unplugged racks of type Extension, as a plain number.
        return ValueWithUnit.Create(device.GetArticlesUnplugged<Rack>(solutionGraph).Count(ra => ra.RackType == RackType.Extension), Unit.Number);
    }

    public static CalculationResult CalculateMaxFromPropertiesInDouble(IEnumerable<ValueWithUnit> modulesProperties, Unit unit)
    {
        // Materialised so the list can be checked, maximised and scanned for nulls without
        // enumerating the source again.
        var valueWithUnits = modulesProperties.ToList();
        if (!valueWithUnits.Any())
        {
            // Empty input gives a null value in the requested unit marked Incomplete; with no unit
            // at all a UnitException is thrown.
            if (unit != null)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(unit), CalculationStatus.Incomplete);
            }

            throw new UnitException("Could not create ValueWithUnit without an Unit");
        }

        var result = valueWithUnits.DefaultIfEmpty(ValueWithUnit.CreateNull(unit)).Max();
        // Any missing value marks the maximum Incomplete even when the largest value is present.
        var status = valueWithUnits.Any(x => x.IsNull) ? CalculationStatus.Incomplete : CalculationStatus.Complete;
        return new CalculationResult(result, status);
    }

    public static CalculationResult CalculateModulesCountWithoutInterfaceModulePowerSupply(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        if (device == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Number));
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Number));
        }

        if (productService == null)
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Number));
        }

        // Counts plugged modules that are neither interface modules nor power supplies, e.g. one
        // interface module, one power supply and six I/O modules give 6.
        var result = device.GetArticlesPluggedInRacks<Module>(solutionGraph)
                           .Where(m => !productService.IsMemberOfArticleGroup(m.Mlfb, ArticleGroupConstants.Interfacemodule) && !productService.IsMemberOfArticleGroup(m.Mlfb, ArticleGroupConstants.PowerSupply))
                           .Count()
                           .ToString();
        return new CalculationResult(ValueWithUnit.Create(result, Unit.Number));
    }

    public static ValueWithUnit CalculateModulesHeightWithoutAccessories(Rack rack, ISolutionGraph solutionGraph, IProductService productService)
    {
        // A rack not attached to a device, or with no modules, gives a null meter value rather
        // than zero.
        if (solutionGraph.GetDevice(rack) == null)
        {
            return ValueWithUnit.CreateNull(Unit.Meter);
        }

        var modules = rack.GetPluggedModules(solutionGraph).ToList();

        if (!modules.Any())
        {
            return ValueWithUnit.CreateNull(Unit.Meter);
        }

        // Modules without a height are ignored, and the tallest of the rest is returned.
        return modules.Select(module => productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.Height))
                      .Where(width => !width.IsNull)
                      .Select(height => height)
                      .Max();
    }

    public static ValueWithUnit CalculateModulesWidth(Rack rack, ISolutionGraph solutionGraph, IProductService productService)
    {
        Device currentDevice = solutionGraph.GetDevice(rack);
        if (currentDevice == null)
        {
            return ValueWithUnit.CreateNull(Unit.Meter);
        }

        var modules = rack.GetPluggedModules(solutionGraph).ToList();
        if (!modules.Any())
        {
            return ValueWithUnit.CreateNull(Unit.Meter);
        }

        // Sums the known module widths and adds the busbase width from GetSpecialModuleWidth,
        // which is a null meter value for any device type other than ET200_SP.
        var result = modules.Select(module => productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.Width)).Where(width => !width.IsNull).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter)).Sum() +
                     GetSpecialModuleWidth(currentDevice, productService);
        return result;
    }

    public static CalculationResult CalculateParameterCount(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        // No modules gives 0 with the default status; otherwise the Parameters entries are summed
        // and any missing entry makes the result Incomplete.
        var modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Number));
        }

        return CalculateTotalSumFromPropertiesInDouble(from module in modules
                                                       select productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.Parameters), Unit.Number);
    }

    public static CalculationResult CalculatePowerLoss(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Power supplies are left out, so the loss covers only the consuming modules; with none
        // left the result is 0 W, Incomplete.
        var modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).Where(module => !productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.PowerSupply)).ToList();
        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Watt), CalculationStatus.Incomplete);
        }

        return CalculateTotalSumFromPropertiesInDouble(from module in modules
                                                       select productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.PowerLoss), Unit.Watt);
    }

    public static CalculationResult CalculatePowerSegments(Device device, ISolutionGraph solutionGraph, IProductService productService, bool hasCpu)
    {
        var table = new DataTable();
        // The segment list is materialised once because it decides the table layout and is then
        // iterated.
        var powerSegments = GetPowerSegments(device, solutionGraph, productService, hasCpu).ToList();

        if (powerSegments.Any())
        {
            table.Columns.Add(new DataColumn(LimitsConstants.LimitsPowerSegmentTableCount, typeof(CalculationResult)));
            table.Columns.Add(new DataColumn(LimitsConstants.LimitsPowerSegmentsTableCurrent, typeof(CalculationResult)));
            table.Columns.Add(new DataColumn(LimitsConstants.LimitsPowerSegmentsTableMax, typeof(CalculationResult)));

            foreach (PowerSegment powerSegment in powerSegments)
            {
                var consumers = powerSegment.Consumers.ToList();
                // A supply counts unless its SupplyVoltageConnected property is the string
                // "False"; a missing or non-string value counts as connected. The sum of their
                // PowerSupplyBackplaneBus values is the segment's maximum.
                var maxCurrent = CalculateTotalSumFromPropertiesInDouble(from module in powerSegment.Supplies.Where(m => m[KeyStringConstants.SupplyVoltageConnected] as string != bool.FalseString)
                                                                         select productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.PowerSupplyBackplaneBus), Unit.Watt);
                // Because && binds tighter than ||, a module counts as a consumer if it is not a
                // CPU, interface module or power supply, or if its SupplyVoltageConnected is
                // "False", even when it belongs to one of those groups.
                var powerSum = (from module in consumers.Where(m => !productService.IsMemberOfArticleGroup(m.Mlfb, ArticleGroupConstants.Cpu)
                                                                   && !productService.IsMemberOfArticleGroup(m.Mlfb, ArticleGroupConstants.Interfacemodule)
                                                                   && !productService.IsMemberOfArticleGroup(m.Mlfb, ArticleGroupConstants.PowerSupply)
                                                                   || m[KeyStringConstants.SupplyVoltageConnected] as string == bool.FalseString)
                               select productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.PowerConsumptionBackplaneBus)).ToList();
                // A segment with no consumers gets a null Watt value marked Incomplete instead of
                // a sum.
                var powerConsumptionValueWithUnit = powerSum.Any() ? CalculateTotalSumFromPropertiesInDouble(powerSum, Unit.Watt) : new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt), CalculationStatus.Incomplete);
                // Each row holds the segment index, the consumption sum and the maximum, in the
                // column order added above.
                table.Rows.Add(new CalculationResult(ValueWithUnit.Create(powerSegment.Index.ToString(), Unit.Number)), powerConsumptionValueWithUnit, maxCurrent);
            }
        }
        else
        {
            // Without segments the table has a single advice column holding one null string row,
            // so callers always get a table.
            table.Columns.Add(new DataColumn(LimitsConstants.LimitsPowerSegmentTableAdviceNoLoadGroup, typeof(CalculationResult)));
            table.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
        }

        return new CalculationResult(table);
    }

    internal static void PowerSegmentsForInterface(string interfaceModuleGroupName, ICollection<Article> powerSegmentModulesToCheck, ICollection<Article> powerSegmentConsumerModulesToCheck, IProductService productService)
    {
        // Only the first module of the given interface group is looked at; if none is present,
        // both collections stay as they are.
        var module = powerSegmentModulesToCheck.FirstOrDefault(module => productService.IsMemberOfArticleGroup(module.Mlfb, interfaceModuleGroupName));

        if (module == null)
        {
            return;
        }

        // Both collections are changed in place. A module with connected supply voltage leaves the
        // consumer list, because it supplies the segment; otherwise it leaves the supply list.
        if (module.GetProperty(KeyStringConstants.SupplyVoltageConnected).IsTruthy())
        {
            powerSegmentConsumerModulesToCheck.Remove(module);
        }
        else
        {
            powerSegmentModulesToCheck.Remove(module);
        }
    }

    public static ValueWithUnit CalculateRackWidth(Rack rack, Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        ValueWithUnit rackWidth = ValueWithUnit.Create("0", Unit.Meter);
        var modules = rack.GetPluggedModules(solutionGraph).ToList();

        if (!modules.Any())
        {
            return rackWidth;
        }

        // Redundant-bundle modules are sized separately from the rest of the rack.
        var redundantBundleModules = modules.Where(module => productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.RedundantBundle)).ToList();
        var nonRedundantBundleModules = modules.Except(redundantBundleModules);

        ValueWithUnit redundantBundleWidth = ValueWithUnit.Create("0", Unit.Meter);
        if (redundantBundleModules.Any())
        {
            // The 2 added per bundle module takes the unit of the first bundle module's width, so
            // the extra amount is 2 in whatever unit the catalog uses for that width.
            var unit = productService.GetArticlePropertyValue(redundantBundleModules.First().Mlfb, KeyStringConstants.Width).Unit;
            // Each bundle module adds its width plus 2, e.g. two bundle modules of 25 mm give (25
            // + 2) + (25 + 2) = 54 mm.
            redundantBundleWidth = redundantBundleModules.Select(module => productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.Width) + ValueWithUnit.Create("2", unit))
                                                         .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter)).Sum();
        }

        // The other modules' widths are summed and the bundle width added; an empty rack already
        // returned 0 m above.
        rackWidth = nonRedundantBundleModules.Select(module => productService.GetArticlePropertyValue(module.Mlfb, KeyStringConstants.Width))
                                             .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter))
                                             .Sum() + redundantBundleWidth;
        return rackWidth;
    }

    public static ValueWithUnit CalculateSumCurrent(Article article)
    {
        // Reads the SumCurrent property as Ampere and falls back to 0 A when it is not a string.
        var value = GetDoubleFromPropertiesContainer(article, KeyStringConstants.SumCurrent, 0);
        return value;
    }

    public static CalculationResult CalculateTotalSumFromPropertiesInDouble(IEnumerable<ValueWithUnit> modulesProperties, Unit unit)
    {
        // Materialised because the list is summed, scanned for decimal places and checked for
        // nulls.
        var valueWithUnits = modulesProperties.ToList();
        if (!valueWithUnits.Any())
        {
            // Empty input gives a null value in the given unit marked Incomplete; a null unit
            // throws UnitException instead.
            if (unit != null)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(unit), CalculationStatus.Incomplete);
            }

            throw new UnitException("Could not create ValueWithUnit without an Unit");
        }

        var result = valueWithUnits.DefaultIfEmpty(ValueWithUnit.CreateNull(unit)).Sum();
        // Finds the most decimal places in the inputs' invariant string forms. A value with no
        // separator, or more than one, counts as -1.
        var maxDecimalPlaces = valueWithUnits.Max(x =>
        {
            string[] numParts = x.ToString().Split(NumberFormatInfo.InvariantInfo.NumberDecimalSeparator, StringSplitOptions.None);
            return (numParts.Length == 2) ? numParts.Last().Length : -1;
        });

        if (maxDecimalPlaces > 0)
        {
            // Rounds away floating-point noise, e.g. if the values print as 0.15 and 0.2 the sum
            // is rounded to two places and shows as 0.35.
            result = result.Round(maxDecimalPlaces, MidpointRounding.AwayFromZero);
        }

        var status = valueWithUnits.Any(x => x.IsNull) ? CalculationStatus.Incomplete : CalculationStatus.Complete;
        return new CalculationResult(result, status);
    }

    public static CalculationResult CalculateTotalSumFromPropertiesInInt(IEnumerable<ValueWithUnit> modulesProperties, Unit unit)
    {
        var valueWithUnits = modulesProperties.ToList();
        // No rounding here. An empty input gives a null value in the unit marked Complete, since
        // there are no null items to flag.
        var result = valueWithUnits.DefaultIfEmpty(ValueWithUnit.CreateNull(unit)).Sum();
        var status = valueWithUnits.Any(x => x.IsNull) ? CalculationStatus.Incomplete : CalculationStatus.Complete;
        return new CalculationResult(result, status);
    }

    public static bool CheckArticleTemperature(this string mlfb, Device device, IProductService productService)
    {
        // The device's minimum temperature is an invariant-culture string; if it is missing or
        // empty the lower check is skipped.
        string? minTemperatureString = device[KeyStringConstants.TemperatureMin] as string;
        if (!string.IsNullOrEmpty(minTemperatureString))
        {
            ValueWithUnit articleMinTemperature = CalculationHelper.GetAllowedMinTemperature(mlfb, device, productService);
            var minTemperature = double.Parse(minTemperatureString, CultureInfo.InvariantCulture);

            // The article fails when its allowed minimum is above the device's, e.g. an allowed
            // -25 against a required -30 returns false.
            if (articleMinTemperature.AsDouble() > minTemperature)
            {
                return false;
            }
        }

        string? maxTemperatureString = device[KeyStringConstants.TemperatureMax] as string;
        // Without a device maximum, passing the minimum check is enough.
        if (string.IsNullOrEmpty(maxTemperatureString))
        {
            return true;
        }

        ValueWithUnit articleMaxTemperature = CalculationHelper.GetAllowedMaxTemperature(mlfb, device, productService);
        var maxTemperature = double.Parse(maxTemperatureString, CultureInfo.InvariantCulture);

        // The article fails when its allowed maximum is below the device's, e.g. an allowed 55
        // against a required 60 returns false.
        if (articleMaxTemperature.AsDouble() < maxTemperature)
        {
            return false;
        }

        return true;
    }

    public static ValueWithUnit ConvertPowerToCurrentFor24VModule(ValueWithUnit powerConsumptionInWatt)
    {
        // Current follows I = P / U at a fixed 24 V, e.g. 12 W gives 0.5 A.
        return powerConsumptionInWatt / ValueWithUnit.Create(24d, Unit.Volt);
    }

    internal static ValueWithUnit GetAddressSpaceByteIoLinkMaster(Article article, bool isOutputSpace = false, string propertyKey = KeyStringConstants.AddressSpaceIoLinkMaster)
    {
        // Maps the master's configured mode to its byte size for the requested direction.
        // Symmetric modes give the same size both ways; asymmetric ones split, e.g.
        // "144ByteInput128ByteOutput" gives 144 for input and 128 for output. Any other or missing
        // mode gives 8 byte.
        return GraphPropertiesHelper.GetStringProperty(article, propertyKey) switch
        {
            "1ByteInput1ByteOutput" => ValueWithUnit.Create(1d, Unit.Byte),
            "2ByteInput2ByteOutput" => ValueWithUnit.Create(2d, Unit.Byte),
            "4ByteInput4ByteOutput" => ValueWithUnit.Create(4d, Unit.Byte),
            "8ByteInput8ByteOutput" => ValueWithUnit.Create(8d, Unit.Byte),
            "8ByteInput0ByteOutput" => ValueWithUnit.Create(isOutputSpace ? 0 : 8, Unit.Byte),
            "16ByteInput16ByteOutput" => ValueWithUnit.Create(16d, Unit.Byte),
            "32ByteInput32ByteOutput" => ValueWithUnit.Create(32d, Unit.Byte),
            "64ByteInput64ByteOutput" => ValueWithUnit.Create(64d, Unit.Byte),
            "144ByteInput128ByteOutput" => ValueWithUnit.Create(isOutputSpace ? 128 : 144, Unit.Byte),
            "DigitalInput" => ValueWithUnit.Create(isOutputSpace ? 0 : 1, Unit.Byte),
            "DigitalOutput" => ValueWithUnit.Create(isOutputSpace ? 1 : 0, Unit.Byte),
            "IOLink1I1OPQI" => ValueWithUnit.Create(isOutputSpace ? 1 : 2, Unit.Byte),
            "IOLink16I16OPQI" => ValueWithUnit.Create(isOutputSpace ? 16 : 17, Unit.Byte),
            "IOLink2IPQI" => ValueWithUnit.Create(isOutputSpace ? 0 : 3, Unit.Byte),
            "IOLink2I2OPQI" => ValueWithUnit.Create(isOutputSpace ? 2 : 3, Unit.Byte),
            "IOLink32I32OPQI" => ValueWithUnit.Create(isOutputSpace ? 32 : 33, Unit.Byte),
            "IOLink4I4OPQI" => ValueWithUnit.Create(isOutputSpace ? 4 : 5, Unit.Byte),
            "IOLink8I8OPQI" => ValueWithUnit.Create(isOutputSpace ? 8 : 9, Unit.Byte),
            _ => ValueWithUnit.Create(8d, Unit.Byte)
        };
    }

    public static ValueWithUnit GetAllowedMaxTemperature(string mlfb, Device device, IProductService productService)
    {
        // The installation-specific maximum key is tried first, with the generic TemperatureMax as
        // the fallback.
        return GetAllowedTemperature(mlfb, device, productService, GetMaxTemperaturePropertyKey(device), KeyStringConstants.TemperatureMax);
    }

    public static ValueWithUnit GetAllowedMinTemperature(string mlfb, Device device, IProductService productService)
    {
        // Same lookup for the minimum, with TemperatureMin as the generic fallback.
        return GetAllowedTemperature(mlfb, device, productService, GetMinTemperaturePropertyKey(device), KeyStringConstants.TemperatureMin);
    }

    private static ValueWithUnit GetAllowedTemperature(string mlfb, Device device, IProductService productService, string propertyKey, string? fallbackPropertyKey = null)
    {
        // Lookup order: article with the installation-specific key, article with the fallback key,
        // then the device type id with the installation-specific key only.
        ValueWithUnit result = productService.GetArticlePropertyValue(mlfb, propertyKey);
        if (result.IsNull && !string.IsNullOrEmpty(fallbackPropertyKey))
        {
            result = productService.GetArticlePropertyValue(mlfb, fallbackPropertyKey);
        }

        if (result.IsNull)
        {
            result = productService.GetArticlePropertyValue(device.DeviceTypeId, propertyKey);
        }

        if (result.IsNull)
        {
            // If no source has the value, a CalculationServiceException naming the key and Mlfb is
            // thrown, so callers never get a null temperature.
            throw new CalculationServiceException("Data in Database not found " + propertyKey + " MLFB: " + mlfb);
        }

        return result;
    }

    public static ValueWithUnit GetAnalogInputResolution(string mlfb, IProductService productService)
    {
        return GetPropertyOrFallbackProperty(mlfb, productService, KeyStringConstants.AnalogInputResolution, KeyStringConstants.AnalogResolution);
    }

    public static ValueWithUnit GetAnalogOutputResolution(string mlfb, IProductService productService)
    {
        return GetPropertyOrFallbackProperty(mlfb, productService, KeyStringConstants.AnalogOutputResolution, KeyStringConstants.AnalogResolution);
    }

    public static bool GetArticleTemperature(string mlfb, Device device, IProductService productService, out double maxTemp, out double minTemp)
    {
        // No position, or "horizontal", selects the horizontal keys; any other value selects the
        // vertical ones.
        var installationPosition = device[KeyStringConstants.InstallationPosition] as string;
        string propertyTemperatureMin;
        string propertyTemperatureMax;
        if (string.IsNullOrEmpty(installationPosition) || installationPosition == "horizontal")
        {
            propertyTemperatureMin = KeyStringConstants.TemperatureMinHorizontalInstallation;
            propertyTemperatureMax = KeyStringConstants.TemperatureMaxHorizontalInstallation;
        }
        else
        {
            propertyTemperatureMin = KeyStringConstants.TemperatureMinVerticalInstallation;
            propertyTemperatureMax = KeyStringConstants.TemperatureMaxVerticalInstallation;
        }

        // Unlike GetAllowedTemperature there is no generic-key fallback, only article then device
        // type id.
        ValueWithUnit value = productService.GetArticlePropertyValue(mlfb, propertyTemperatureMin);
        if (value.IsNull)
        {
            value = productService.GetArticlePropertyValue(device.DeviceTypeId, propertyTemperatureMin);
        }

        if (value.IsNull)
        {
            throw new CalculationServiceException("Data in Database not found " + propertyTemperatureMin + " MLFB: " + mlfb);
        }

        minTemp = value.AsDouble();

        ValueWithUnit value2 = productService.GetArticlePropertyValue(mlfb, propertyTemperatureMax);
        if (value2.IsNull)
        {
            value2 = productService.GetArticlePropertyValue(device.DeviceTypeId, propertyTemperatureMax);
        }

        if (value2.IsNull)
        {
            throw new CalculationServiceException("Data in Database not found " + propertyTemperatureMax + " MLFB: " + mlfb);
        }

        maxTemp = value2.AsDouble();
        // Always returns true once both values are found; a missing value throws before this
        // point.
        return true;
    }

    public static string? GetCpuMlfb(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        return GetCpuModule(device, solutionGraph, productService)?.Mlfb;
    }

    public static Article? GetCpuModule(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Only modules in the CPU group are searched, and the first one found is returned.
        var cpuModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(currentDevice,
            new List<string> { ArticleGroupConstants.Cpu }, solutionGraph, productService);

        // Handles a null list from the helper as well as an empty one, both giving null.
        if (cpuModules == null)
        {
            return null;
        }

        return cpuModules.FirstOrDefault();
    }

    public static IEnumerable<Module> GetDc24VoltGroup(ISolutionGraph solutionGraph, Rack rack, Module firstModule)
    {
        // Walks the occupied slots by position from firstModule and stops before the next module
        // with a DC 24 V interface. Example: modules in slots 1 to 5, firstModule in slot 2,
        // interface on the module in slot 4, gives slots 2 and 3. firstModule is kept even if it
        // has such an interface, and a module not in the rack gives an empty sequence.
        return rack.GetSlots(solutionGraph)
                   .Where(slot => slot.HasModule(solutionGraph))
                   .OrderBy(slot => slot.SlotPositionInRack)
                   .Select(slot => slot.PluggedModule(solutionGraph))
                   .SkipWhile(module => module != firstModule)
                   .TakeWhile(module => module == firstModule || !HasDc24VoltInterface(solutionGraph, module));
    }

    public static ValueWithUnit GetDoubleFromPropertiesContainer(Article article, string propertyName, double defaultValue)
    {
        // Any non-string value, including a missing one, falls back to the default. The result is
        // always in Ampere.
        if (article[propertyName] is not string value)
        {
            return ValueWithUnit.Create(defaultValue, Unit.Ampere);
        }

        return ValueWithUnit.Create(value, Unit.Ampere);
    }

    /// <summary>
    /// The width column of device dimension dependable on connected rack type.
    /// </summary>
    /// <param name="device">current device not yet validated.</param>
    /// <returns>DeviceDimensionModules.Width if device is S7-1500, ET200-MP.
    /// DeviceDimension.Width if device is ET200-SP; throw exception otherwise.</returns>
    public static string GetLimitsWidthConstant(Device device)
    {
        ArgumentNullException.ThrowIfNull(device);

        // Any other device type id throws, so callers must handle only these three types.
        return device.DeviceTypeId switch
        {
            "S7_1500" => LimitsConstants.LimitsDeviceDimensionModulesWidth,
            "ET200_MP" => LimitsConstants.LimitsDeviceDimensionModulesWidth,
            "ET200_SP" => LimitsConstants.LimitsDeviceDimensionWidth,
            _ => throw new Exception("Unknown type of device '" + device.DeviceTypeId + "'"),
        };
    }

    private static string GetMaxTemperaturePropertyKey(Device device)
    {
        // An empty position counts as horizontal, matching GetArticleTemperature.
        var installationPosition = device[KeyStringConstants.InstallationPosition] as string;
        if (string.IsNullOrEmpty(installationPosition) || installationPosition == "horizontal")
        {
            return KeyStringConstants.TemperatureMaxHorizontalInstallation;
        }

        return KeyStringConstants.TemperatureMaxVerticalInstallation;
    }

    private static string GetMinTemperaturePropertyKey(Device device)
    {
        var installationPosition = device[KeyStringConstants.InstallationPosition] as string;
        if (string.IsNullOrEmpty(installationPosition) || installationPosition == "horizontal")
        {
            return KeyStringConstants.TemperatureMinHorizontalInstallation;
        }

        return KeyStringConstants.TemperatureMinVerticalInstallation;
    }

    public static IEnumerable<Rack> GetNonExtensionRacks(Device currentDevice, ISolutionGraph solutionGraph)
    {
        // Keeps every rack except those whose RackType is Extension.
        return solutionGraph.GetRacks(currentDevice).Where(ra => ra.RackType != RackType.Extension);
    }

    public static IEnumerable<PowerSegment> GetPowerSegments(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService, bool hasCpu, bool isActiveBackplaneBusEnabled = false)
    {
        // The segment analysis starts from the CPU when the device has one, otherwise from the
        // interface module.
        var firstSupplyModule = hasCpu ? ArticleGroupConstants.Cpu : ArticleGroupConstants.Interfacemodule;
        var powerSegmentAnalyzer = new PowerSegmentAnalyzer(solutionGraph, productService);
        var returnValue = powerSegmentAnalyzer.PowerSegments(currentDevice, firstSupplyModule, isActiveBackplaneBusEnabled);
        return returnValue;
    }

    private static ValueWithUnit GetPropertyOrFallbackProperty(string mlfb, IProductService productService, string property, string fallbackProperty)
    {
        // The fallback is only read when the first property is a null value; the fallback itself
        // may also be null.
        ValueWithUnit value = productService.GetArticlePropertyValue(mlfb, property);
        if (value.IsNull)
        {
            value = productService.GetArticlePropertyValue(mlfb, fallbackProperty);
        }

        return value;
    }

    private static ValueWithUnit GetSpecialModuleWidth(Device device, IProductService productService)
    {
        // Device types other than ET200_SP add a null meter value to the module sum.
        if (device.DeviceTypeId != "ET200_SP")
        {
            return ValueWithUnit.CreateNull(Unit.Meter);
        }

        // width of MTL busbase with max far end type (needed for ET200SP and ET200SP HA), because busbase not set as module in rack, add separately
        const string mlfb = "6ES7193-6PA00-0AA0";
        // The width may be a null value if the catalog lacks it; CalculateModulesWidth adds it
        // unchecked.
        var specialModuleWidth = productService.GetArticlePropertyValue(mlfb, KeyStringConstants.Width);
        return specialModuleWidth;
    }

    private static CalculationResult FillRowsWithDataWidth(ISolutionGraph solutionGraph, IProductService productService, DataTable table, IEnumerable<Rack> racks, List<Accessory>? backplaneRack = null, bool isActiveBackplaneOn = false)
    {
        foreach (Rack rack in racks)
        {
            // The plugged modules of the rack; heights, widths and depths are all read from this
            // list.
            var valueWithUnits = rack.GetPluggedModules(solutionGraph).ToList();
            var maxHeight = valueWithUnits.Select(m => productService.GetArticlePropertyValue(m.Mlfb, KeyStringConstants.Height)).Max();
            var widths = valueWithUnits.Select(m => productService.GetArticlePropertyValue(m.Mlfb, KeyStringConstants.Width)).ToList();

            if (!widths.Any())
            {
                // An empty rack still gets a 0 m entry so the width sum has an item to add.
                widths.Add(ValueWithUnit.Create(0d, Unit.Meter));
            }

            // Despite its name this holds the largest module depth, and it fills the depth column.
            var maxModuleWidth = valueWithUnits.Select(m => productService.GetArticlePropertyValue(m.Mlfb, KeyStringConstants.Depth)).Max();
            ValueWithUnit rackWidth = productService.GetArticlePropertyValue(rack.Mlfb, KeyStringConstants.Width);

            if (isActiveBackplaneOn)
            {
                // The widest backplane accessory is repeated on every rack row.
                var backplaneRackWidth = (backplaneRack ?? new List<Accessory>()).Select(rackModule => productService.GetArticlePropertyValue(rackModule.Mlfb, KeyStringConstants.Width)).Max();
                // Five cells matching the five columns, with the backplane width before the rack
                // width.
                table.Rows.Add(new CalculationResult(maxHeight), new CalculationResult(widths.Sum()), new CalculationResult(maxModuleWidth), new CalculationResult(backplaneRackWidth), new CalculationResult(rackWidth));
            }
            else
            {
                // Four cells, matching the table after the backplane column has been removed.
                table.Rows.Add(new CalculationResult(maxHeight), new CalculationResult(widths.Sum()), new CalculationResult(maxModuleWidth), new CalculationResult(rackWidth));
            }
        }

        return new CalculationResult(table);
    }

    private static bool HasDc24VoltInterface(ISolutionGraph solutionGraph, Module module)
    {
        // A module ends a DC 24 V group when any of its network interfaces is of type Dc24Volt.
        return module.GetNetworkInterfaces(solutionGraph).Any(ni => ni.NetworkType == NetworkType.Dc24Volt);
    }

    public static bool IsBuWithInfeed(IProductService productService, Article article)
    {
        var isBaseUnit = productService.IsMemberOfArticleGroup(article.Mlfb, ArticleGroupConstants.BaseUnit);
        // Both lookups always run because & does not short-circuit; the unit needs the BaseUnit
        // group and an Einspeisung value of "Mit".
        var buInfeed = productService.GetArticlePropertyValue(article.Mlfb, KeyStringConstants.Einspeisung).AsString() == "Mit";
        return isBaseUnit & buInfeed;
    }

    public static bool IsBuWithInfeed500V(IProductService productService, Article article)
    {
        return productService.IsMemberOfArticleGroup(article.Mlfb, ArticleGroupConstants.WithInfeed500V);
    }

    public static bool IsMemberOf500VLoadGroup(Module module, Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Rebuilds every load group of the device on each call, then checks whether any group
        // contains the module.
        return GetLoadGroups500V(device, solutionGraph, productService).Any(lg => lg.Modules.Contains(module));
    }

    public static IEnumerable<LoadGroupModule> GetLoadGroups500V(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Modules are walked rack by rack in plug order; groupOpen carries across racks, so a
        // group can continue into the next rack.
        var lg = new List<LoadGroupModule>();
        var groupCount = 0;
        var loadGroupModules = new List<Module>();
        var groupOpen = false;

        foreach (Rack rack in solutionGraph.GetRacks(currentDevice))
        {
            foreach (Module? module in rack.GetArticlesPlugged<Module>(solutionGraph))
            {
                if (module == null)
                {
                    continue;
                }

                // An infeed module opens a new group and is itself added as a member below,
                // because it is also a 500 V module. A 500 V module without infeed that comes
                // before any infeed module is not collected.
                if (productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.Module500V) && ModuleHasBaseUnitWithInfeed500V(module, solutionGraph, productService))
                {
                    if (loadGroupModules.Any() && groupCount > 0)
                    {
                        // The finished list is stored on the group opened last, as groupCount - 1
                        // indexes it.
                        lg[groupCount - 1].Modules = loadGroupModules;
                    }

                    loadGroupModules = new List<Module>();
                    groupCount++;
                    groupOpen = true;
                    // Example: A (500 V with infeed), B (500 V), C (not 500 V), D (500 V), E (500
                    // V with infeed) gives group 1 = A and B, D in no group, and group 2 = E.
                    lg.Add(new LoadGroupModule(module, groupCount));
                }

                // Any module that is not 500 V ends the running group. Later 500 V modules without
                // their own infeed are then not collected until the next infeed opens a new
                // group.
                if (!productService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupConstants.Module500V))
                {
                    // A group's Modules is only assigned when its list is non-empty.
                    if (loadGroupModules.Any() && groupCount > 0)
                    {
                        lg[groupCount - 1].Modules = loadGroupModules;
                    }

                    loadGroupModules = new List<Module>();
                    groupOpen = false;
                }
                else if (groupOpen)
                {
                    loadGroupModules.Add(module);
                }
            }
        }

        // Stores the last running group, since no non-500 V module closed it.
        if (loadGroupModules.Any() && groupCount > 0)
        {
            lg[groupCount - 1].Modules = loadGroupModules;
        }

        return lg;
    }

    public static ValueWithUnit GetMaxSumCurrent500V(string mlfb, bool canUseExtendedMaxSumCurrent, IProductService productService)
    {
        // The extended rating is used only when the device allows it, otherwise the minimum
        // rating; both come from the article's catalog entry.
        var propertyName = canUseExtendedMaxSumCurrent ? KeyStringConstants.MaxSumCurrent500V : KeyStringConstants.MinimumMaxSumCurrent500V;
        return productService.GetArticlePropertyValue(mlfb, propertyName);
    }

    public static bool CanUseExtendedMaxSumCurrent500V(Device device)
    {
        var installationPosition = device[KeyStringConstants.InstallationPosition] as string;
        // Without an installation position or a maximum temperature the extended rating is not
        // allowed.
        if (string.IsNullOrEmpty(installationPosition))
        {
            return false;
        }

        var temperatureMax = device.GetKeyValueAsInt(KeyStringConstants.TemperatureMax);
        if (!temperatureMax.HasValue)
        {
            return false;
        }

        var temperatureValue = ValueWithUnit.Create(temperatureMax.Value, Unit.Degree);
        // Requires horizontal installation and a maximum of at most 50 degrees, e.g. horizontal at
        // 45 gives true, at 55 false, and vertical always false.
        return installationPosition == "horizontal" && temperatureValue <= MaxTemperatureForExtendedMaxSumCurrent500V;
    }

    private static bool ModuleHasBaseUnitWithInfeed500V(Module module, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Only the first accessory in the BaseUnit group is checked for 500 V infeed.
        var baseUnit = solutionGraph.GetAccessories(module)
                                    .FirstOrDefault(ac => productService.IsMemberOfArticleGroup(ac.Mlfb, ArticleGroupConstants.BaseUnit));
        return baseUnit != null && IsBuWithInfeed500V(productService, baseUnit);
    }

    /// <summary>
    /// Upper limit for the device maximum temperature, inclusive, below which
    /// CanUseExtendedMaxSumCurrent500V allows the extended sum current.
    /// </summary>
    public static readonly ValueWithUnit MaxTemperatureForExtendedMaxSumCurrent500V = ValueWithUnit.Create(50d, Unit.Degree);
}
