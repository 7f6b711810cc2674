/*
 * Computes ET 200M limit values for a device in a solution graph, such as module count, widths,
 * backplane bus current, load power current and address spaces, and builds the matching detail
 * tables. CalculateAsResult and CalculateDetails map a limit name to a computation. Many
 * computations hand off to shared helpers together with the ProductService, while the rest read
 * catalogue properties of modules plugged in the device's racks. Maximum values come from the
 * interface module returned by GetInterfaceModule, and current values are summed over plugged
 * modules. A missing property usually yields a result marked Incomplete rather than an error,
 * while an unknown result name throws CalculationServiceException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems
{
    internal class CalculationServiceEt200M : CalculationServiceBase
    {
        #region constructor

        public CalculationServiceEt200M(IProductService productService) : base(productService, null)
        {
        }

        #endregion

        #region properties

        /// <summary>
        /// Used in CalculateDeviceDimensionModulesWidth both as the full width counted per bus
        /// module and, halved to 40 mm, as the threshold and add-on for narrow modules.
        /// </summary>
        public static readonly ValueWithUnit ActivBusArticleWidth = ValueWithUnit.Create(80, Unit.MilliMeter);          // Breite des aktiven Busmodules für ET200M

        /// <summary>
        /// Article group names that exclude a module from CalculateModuleCount; the iterator yields
        /// the same four names each time it is enumerated, so it can be intersected once per
        /// module.
        /// </summary>
        private static IEnumerable<string> NotForModuleCount
        {
            get
            {
                yield return "PowerSupply";
                yield return "Interfacemodule";
                yield return "SeparatorModule";
                yield return "DummyModule";
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Thin wrapper so the input address space case in CalculateAsResult reads like the others;
        /// the summing logic lives in CalculationHelper.
        /// </summary>
        private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateAddressSpaceInput(device, solutionGraph, ProductService);
        }


        private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateAddressSpaceOutput(device, solutionGraph, ProductService);
        }

        /// <summary>
        /// Maps a limit key to its calculation; some keys share one method (Height and
        /// Sketch.Height, DeviceDimensionModules.Width and Sketch.Width), and any key not listed
        /// throws instead of returning an empty result.
        /// </summary>
        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.ModuleCount.Current":
                    return CalculateModuleCount(device, solutionGraph);
                case "Limits.ModuleCount.Max":
                    return CalculateMaxModuleCount(device, solutionGraph);

                case "Limits.DeviceDimension.Width":
                    return CalculateDeviceDimensionWidth(device, solutionGraph);
                case "Limits.DeviceDimension.Height":
                case "Limits.Sketch.Height":
                    return CalculateDeviceDimensionHeight(device, solutionGraph);
                case "Limits.DeviceDimension.Depth":
                    return CalculateDeviceDimensionDepth(device, solutionGraph);

                case "Limits.PowerLoss.Typic":
                    return CalculatePowerLoss(device, solutionGraph);

                case "Limits.AdressSpaceIn.Current":
                    return CalculateAddressSpaceInput(device, solutionGraph);
                case "Limits.AdressSpaceIn.Max":
                    return CalculateMaxAddressSpaceInput(device, solutionGraph);

                case "Limits.AdressSpaceOut.Current":
                    return CalculateAddressSpaceOutput(device, solutionGraph);
                case "Limits.AdressSpaceOut.Max":
                    return CalculateMaxAddressSpaceOutput(device, solutionGraph);

                case "Limits.InputOutputSignals":
                    return CalculateInputOutputSignals(device, solutionGraph, ProductService);

                case "Limits.BackplaneBusCurrent.Current":
                    return CalculateBackPlaneBusCurrentCurrent(device, solutionGraph);
                case "Limits.BackplaneBusCurrent.Max":
                    return CalculateBackplaneBusCurrentMax(device, solutionGraph);

                case "Limits.LoadPower.Current":
                    return CalculateLoadPowerCurrent(device, solutionGraph);
                case "Limits.DeviceDimensionModules.Width":
                case "Limits.Sketch.Width":
                    return CalculateDeviceDimensionModulesWidth(device, solutionGraph);
                case "Limits.Weight.Current":
                    return CalculateDeviceWeight(device, solutionGraph);

                // The 24 V consumption summary comes from the shared DC helper over all articles
                // in the rack, not from CalculateCurrentConsumption below.
                case "Limits.CurrentConsumption":
                    return CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(
                        ProductService, solutionGraph, device);

                // Unlike CalculateDetails, an unknown key is an error here, so a new limit name
                // must be added to this switch before it can be requested.
                default:
                    throw new CalculationServiceException("Calculation ET 200M for " + valueName + " not possible!");
            }
        }

        /// <summary>
        /// Sums the catalogue property CurrentConsumptionBackplaneBus of every module plugged in
        /// the device's racks, leaving out CPUs and interface modules, which feed rather than load
        /// the bus.
        /// </summary>
        private CalculationResult CalculateBackPlaneBusCurrentCurrent(Device device, ISolutionGraph solutionGraph)
        {
            var values = device.GetArticlesPluggedInRacks<Module>(solutionGraph)
                .Where(module =>
                    !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu") &&
                    !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
                .Select(rackModule => ProductService.GetArticlePropertyValue(
                    rackModule.Mlfb, "CurrentConsumptionBackplaneBus"));

            var status = CalculationStatus.Complete;
            var current = ValueWithUnit.CreateNull(Unit.Ampere);

            foreach (var value in values)
            {
                // A module without the property is skipped, not counted as zero, and the whole
                // result is flagged Incomplete; e.g. values 0.1 A, missing and 0.05 A give 0.15 A,
                // Incomplete.
                if (value.IsNull)
                {
                    status = CalculationStatus.Incomplete;
                    continue;
                }

                current += value;
            }

            return new CalculationResult(current, status);
        }

        /// <summary>
        /// The allowed bus current is the CurrentSupplyBackplaneBus of the interface module; with
        /// no interface module plugged the result is a null ampere value without an Incomplete
        /// flag.
        /// </summary>
        private CalculationResult CalculateBackplaneBusCurrentMax(Device device, ISolutionGraph solutionGraph)
        {
            var module = GetInterfaceModule(device, solutionGraph);
            if (null == module)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
            }

            var value = ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentSupplyBackplaneBus");

            if (value.IsNull)
            {
                return new CalculationResult(value, CalculationStatus.Incomplete);
            }

            return new CalculationResult(value);
        }

        /// <summary>
        /// Starts from the rack-based consumption of the article; for every article outside the Cpu
        /// group the helper's CalculateNormalFromMax result is returned, while CPUs keep the
        /// rack-based figures unchanged.
        /// </summary>
        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            CurrentConsumptionInfo currentConsumption = CalculationHelperDc24V.CalculateCurrentConsumptionInRack(
                ProductService,
                solutionGraph,
                article);

            if (!ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu"))
            {
                return CalculationHelperDc24V.CalculateNormalFromMax(currentConsumption);
            }
            return currentConsumption;
        }

        /// <summary>
        /// Builds the detail table for a limit group; keys are the group prefixes without .Current
        /// or .Max, and an unknown key returns an empty table rather than throwing.
        /// </summary>
        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.ModuleCount":
                    return DetailedCalculationHelper.CalculateDetailedModuleCount(device, solutionGraph, ProductService);

                case "Limits.DeviceDimension":
                    return DetailedCalculationHelper.CalculateDetailedModuleDimensions(device, solutionGraph, ProductService);

                case "Limits.InputOutputSignals":
                    return CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService);

                case "Limits.PowerLoss":
                    return DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device, solutionGraph, ProductService, false);

                case "Limits.AdressSpace":
                    return DetailedCalculationHelper.CalculateDetailedAddressSpaceForEt200(device, solutionGraph, ProductService);

                case "Limits.BackplaneBusCurrent":
                    return DetailedCalculationHelper.CalculateDetailedBackplaneBusCurrent(device, solutionGraph, ProductService);

                case "Limits.CurrentConsumption":
                    return CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService, solutionGraph, device, false);

                default:
                    return new DataTable();
            }
        }

        private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionDepth(device, solutionGraph, ProductService);
        }

        /// <summary>
        /// Delegates to the shared height calculation in CalculationHelper, the same path used for
        /// CPUs.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Rund die Profile haben grundsätzlich den selben Path für die Höhe weshalb hier die gleiche Methode wie für CPUs verwendet.
            return CalculationHelper.CalculateDimensionHeight(currentDevice, solutionGraph, ProductService);
        }

        /// <summary>
        /// Without the ActiveBackplaneBus device property, or when no bus module is found, the
        /// shared module-width calculation is used; otherwise the width is rebuilt from the active
        /// bus modules.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionModulesWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var isActiveBackPlaneBusSelected = currentDevice.GetProperty("ActiveBackplaneBus") != null;

            if (!isActiveBackPlaneBusSelected)
            {
                return CalculationHelper.CalculateDimensionModulesWidth(currentDevice, solutionGraph, ProductService);
            }

            var activBusModules = GetActiveBackPlaneBusArticles(solutionGraph, currentDevice).ToList();

            if (!activBusModules.Any())
            {
                return CalculationHelper.CalculateDimensionModulesWidth(currentDevice, solutionGraph, ProductService);
            }

            // Berechnung für den Fall, dass aktive Rückbusmodule gesteckt sind.
            var width = ValueWithUnit.CreateNull(Unit.Meter);

            // Each bus article is mapped to its parent Module in the graph; the parent, if any,
            // decides how much width that bus module contributes.
            foreach (var rackModule in activBusModules.Select(solutionGraph.GetParent<Module>))
            {
                if (null == rackModule)
                {
                    width += ActivBusArticleWidth; // das aktive Busmodul hat selbst keine Breite, wenn es gesteckt ist.
                }
                else
                {
                    var rackModuleWidth = ProductService.GetArticlePropertyValue(rackModule.Mlfb, "Width");
                    // A module no wider than half a bus module (40 mm) adds its own width plus 40
                    // mm, e.g. a 40 mm module gives 80 mm and a 30 mm module 70 mm; a wider module
                    // counts as one full 80 mm bus module.
                    if (rackModuleWidth <= ActivBusArticleWidth / ValueWithUnit.Create(2, Unit.Number))
                    {
                        width += rackModuleWidth + (ActivBusArticleWidth / ValueWithUnit.Create(2, Unit.Number));
                    }
                    else
                    {
                        width += ActivBusArticleWidth;
                    }
                }
            }

            // The redundancy flags come from device key values, not from plugged articles.
            var powerDeviceRedundancyEnabled = IsPowerDeviceRedundancyEnabled(currentDevice);
            var interfaceDeviceRedundancyEnabled = IsInterfaceDeviceRedundancyEnabled(currentDevice);

            // Without either redundancy the width is returned unrounded; only the redundancy path
            // below is rounded to five decimals.
            if (!powerDeviceRedundancyEnabled && !interfaceDeviceRedundancyEnabled)
            {
                return new CalculationResult(width);
            }

            // Only power supply redundancy adds width, the sum of all plugged power supply widths;
            // interface redundancy alone just leads to the rounding.
            if (powerDeviceRedundancyEnabled)
            {
                width += GetPluggedPowerSupplyModulesWidth(solutionGraph, currentDevice);
            }
            return new CalculationResult(width.Round(5, MidpointRounding.AwayFromZero));
        }

        private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
        }

        private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDimensionWeight(device, solutionGraph, ProductService);
        }

        /// <summary>
        /// Load power current is the sum of the SumCurrent entries of all plugged modules, scaled
        /// by the concurrency factor of the first module in the Powermodule group; with no plugged
        /// modules or no power module the result is a null ampere value.
        /// </summary>
        private CalculationResult CalculateLoadPowerCurrent(Device device, ISolutionGraph solutionGraph)
        {
            var pluggedModules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();

            if (!pluggedModules.Any())
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
            }

            var module = pluggedModules.FirstOrDefault(module =>
                ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule"));
            if (null == module)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
            }

            // The factor is a percentage string stored on the power module; if it is absent or not
            // a string, 100 is used, so the sum is left unscaled.
            var concurrencyFactor = module["ConcurrencyFactor"] as string ?? "100";

            var status = CalculationStatus.Complete;
            var sumCurrent = ValueWithUnit.CreateNull(Unit.Ampere);

            foreach (var rackModule in pluggedModules)
            {
                // SumCurrent is read from the module's own entries, not the product catalogue; a
                // module without a string value is skipped and the result marked Incomplete.
                if (!(rackModule["SumCurrent"] is string rackModulesSumCurrent))
                {
                    status = CalculationStatus.Incomplete;
                    continue;
                }
                sumCurrent += ValueWithUnit.Create(rackModulesSumCurrent, Unit.Ampere);
            }

            // Applies the percentage, e.g. modules with 2 A and 1.5 A and a factor of "80" give
            // 3.5 A × 80 / 100 = 2.8 A.
            sumCurrent = sumCurrent * ValueWithUnit.Create(concurrencyFactor, Unit.Number) /
                         ValueWithUnit.Create(100, Unit.Number);

            return new CalculationResult(sumCurrent, status);
        }

        /// <summary>
        /// Maximum input address space is the MaxAdressSpaceInput property of the interface module,
        /// in bits; no interface module gives a null value, a missing property gives Incomplete.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
            if (null == interfaceModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var addressSpaceInput = ProductService.GetArticlePropertyValue(
                interfaceModule.Mlfb,
                "MaxAdressSpaceInput");

            if (addressSpaceInput.IsNull)
            {
                return new CalculationResult(addressSpaceInput, CalculationStatus.Incomplete);
            }

            return new CalculationResult(addressSpaceInput);
        }

        /// <summary>
        /// Same pattern as the input side, reading MaxAdressSpaceOutput from the interface module.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
            if (null == interfaceModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var addressSpaceOutput = ProductService.GetArticlePropertyValue(
                interfaceModule.Mlfb,
                "MaxAdressSpaceOutput");

            if (addressSpaceOutput.IsNull)
            {
                return new CalculationResult(addressSpaceOutput, CalculationStatus.Incomplete);
            }

            return new CalculationResult(addressSpaceOutput);
        }

        /// <summary>
        /// The permitted module count is the interface module's MaxModuleCount; it is null when no
        /// interface module is plugged and Incomplete when the property is missing.
        /// </summary>
        private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var interfaceModul = GetInterfaceModule(currentDevice, solutionGraph);

            if (null == interfaceModul)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
            }

            var moduleCount = ProductService.GetArticlePropertyValue(interfaceModul.Mlfb, "MaxModuleCount");

            if (moduleCount.IsNull)
            {
                return new CalculationResult(moduleCount, CalculationStatus.Incomplete);
            }

            return new CalculationResult(moduleCount);
        }

        /// <summary>
        /// Counts plugged modules whose article groups share no name with NotForModuleCount, e.g. a
        /// module only in a digital input group counts, while one that is also in PowerSupply does
        /// not.
        /// </summary>
        private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return new CalculationResult(ValueWithUnit.Create(
                // alle ist blöd, aber darf von dieser Art kein Artikel sein (siehe DeviceExtensions.GetArticlesPluggedInRacks)
                currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).Count(mod => !ProductService.GetArticleGroupNames(mod.Mlfb).Intersect(NotForModuleCount).Any()),
                Unit.Number
                ));
        }

        private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService);
        }

        /// <summary>
        /// Collects the distinct BusModule accessories from all slots of the device's first rack
        /// and, if a RedundantBundle module is plugged, adds one more Article built from that
        /// module's article number so it also contributes bus width.
        /// </summary>
        private IEnumerable<Article> GetActiveBackPlaneBusArticles(ISolutionGraph solutionGraph, Device device)
        {
            var articles = (from slot in device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault().GetSlots(solutionGraph, false)
                            from article in slot.GetArticlesAll(solutionGraph, false)
                            where article is Accessory && ProductService.IsMemberOfArticleGroup(((Accessory)article).Mlfb, "BusModule")
                            select article).Distinct().ToList();

            var redunantBundleModule = GetRedundantBundleModule(ProductService, solutionGraph, device);
            if (null != redunantBundleModule)
            {
                articles.Add(new Article(redunantBundleModule.Mlfb));
            }

            return articles;
        }

        /// <summary>
        /// Returns the last interface module found by the helper, so with more than one plugged the
        /// later one supplies all maximum values; a null collection or an empty one gives null.
        /// </summary>
        private Module GetInterfaceModule(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(
                currentDevice,
                "Interfacemodule",
                solutionGraph,
                ProductService);

            return modules?.LastOrDefault();
        }

        /// <summary>
        /// Filters the plugged modules of the device's first rack to the PowerSupply group; a
        /// device without a rack throws CalculationServiceException, which then surfaces from the
        /// width calculation.
        /// </summary>
        private static IEnumerable<Module> GetPluggedPowerSupplyModules(IProductService productService, ISolutionGraph solutionGraph, Device currentDevice)
        {
            var rack = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault();
            if (null == rack)
            {
                throw new CalculationServiceException("No rack set for device " + currentDevice.Name);
            }

            return rack.GetPluggedModules(solutionGraph).Where(module => productService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply"));
        }

        /// <summary>
        /// Adds the catalogue Width of each plugged power supply, starting from zero metres so that
        /// no power supply gives a zero width rather than a null value.
        /// </summary>
        private ValueWithUnit GetPluggedPowerSupplyModulesWidth(ISolutionGraph solutionGraph, Device device)
        {
            var powerSupplyModules = GetPluggedPowerSupplyModules(ProductService, solutionGraph, device);
            var sum = ValueWithUnit.Create(0, Unit.Meter);

            foreach (var powerSupplyModule in powerSupplyModules)
            {
                sum += ProductService.GetArticlePropertyValue(powerSupplyModule.Mlfb, "Width");
            }

            return sum;
        }

        /// <summary>
        /// Finds the first plugged module in the RedundantBundle group on the device's first rack,
        /// or null; like the power supply lookup it throws when the device has no rack.
        /// </summary>
        private static Module GetRedundantBundleModule(IProductService productService, ISolutionGraph solutionGraph, Device currentDevice)
        {
            var rack = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault();
            if (null == rack)
            {
                throw new CalculationServiceException("No rack set for device " + currentDevice.Name);
            }

            return rack.GetPluggedModules(solutionGraph).FirstOrDefault(module => productService.IsMemberOfArticleGroup(module.Mlfb, "RedundantBundle"));
        }

        /// <summary>
        /// True when the device key RedundantPowerSupply reads as true; only this flag makes the
        /// active-bus width include power supply widths.
        /// </summary>
        private static bool IsPowerDeviceRedundancyEnabled(Device currentDevice)
        {
            return currentDevice.GetKeyValueAsBool("RedundantPowerSupply");
        }

        /// <summary>
        /// True when the device key RedundantInterfacemodule reads as true; in the width
        /// calculation it only causes the result to be rounded.
        /// </summary>
        private static bool IsInterfaceDeviceRedundancyEnabled(Device currentDevice)
        {
            return currentDevice.GetKeyValueAsBool("RedundantInterfacemodule");
        }

        #endregion
    }
}
