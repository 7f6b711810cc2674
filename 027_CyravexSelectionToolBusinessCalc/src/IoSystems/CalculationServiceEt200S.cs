/*
 * Computes the ET 200S limit values that a configured device is checked against: input and output
 * address space, module count, dimensions, power loss, load-group currents at 24 V and 400 V, L1
 * current and current consumption. CalculateAsResult and CalculateDetails each map a value name to
 * one calculation. The first returns a single CalculationResult, sometimes wrapping a DataTable.
 * The second returns a per-module DataTable whose cells are CalculationResults. Every calculation
 * walks the modules plugged into the device's racks in the solution graph, reading article
 * properties by Mlfb through ProductService and per-instance settings through the module indexer.
 * Most results are marked Incomplete when a property they need is missing.
 */
using System.Data;
using System.Globalization;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Shared.Units;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems;

/// <summary>
/// The product service passed to the primary constructor goes to CalculationServiceBase and is
/// reached here through ProductService. Instance methods use it for every article lookup. The
/// public static load-group helpers take an IProductService parameter instead, so they can be
/// called without an instance of this class.
/// </summary>
public class CalculationServiceEt200S(IProductService productService) : CalculationServiceBase(productService)
{
    /// <summary>
    /// These article groups select the modules whose EncoderCurrent is summed for the L1 current
    /// total. They also select the rows of the L1 detail table, so the total and the table cover
    /// the same modules.
    /// </summary>
    private static readonly IEnumerable<string> CurrentL1ModuleTypes = new List<string>
    {
        "Interfacemodule",
        "FunctionModule",
        "DigitalInput",
        "DigitalInputOutput",
        "AnalogInput"
    };

    /// <summary>
    /// Modules in any of these groups get no row in the module-count detail table.
    /// CalculateModuleCount excludes the same three group names, which keeps the table's row count
    /// equal to the summary count.
    /// </summary>
    private static readonly IEnumerable<string> NotPeripheryModules = new List<string>
    {
        "Interfacemodule",
        "BrakeControl",
        "DistanceModule"
    };

    /// <summary>
    /// These groups select which plugged modules take part in address-space calculations, in both
    /// the summary totals and the detail table. A module outside all of them is not counted.
    /// </summary>
    private static readonly IEnumerable<string> ArticleGroups = new List<string>
    {
        "AdjustableAddressSpace",
        "CANOpen",
        "ElectronicModule",
        "FunctionModule",
        "MotorStarter",
        "Cpu",
        "SerialInterface",
        "IoLinkMaster",
        "InterfacemoduleCompact",
        "Powermodule24V48Vdc",
        "Powermodule24V48Vdc230Vac"
    };

    /// <summary>
    /// For modules in these groups, the address space is not read from a fixed AdressSpaceInput or
    /// AdressSpaceOutput value. It comes from a choice stored on the module instance, which
    /// GetAddressSpaceByGroup reads.
    /// </summary>
    private static readonly IEnumerable<string> ModulesWithAddressSpaceChoice = new List<string> { "AdjustableAddressSpace", "CANOpen", "SerialInterface", "IoLinkMaster" };

    /// <summary>
    /// Power modules whose status or options byte choice is read from the instance property
    /// AddressSpacePowermodule. Only the detail table uses this list; the summary methods build
    /// local lists with the same two names.
    /// </summary>
    private readonly List<string> _powerModulesWithAddressSpaceChoice = new() { "Powermodule24V48Vdc", "Powermodule24V48Vdc230Vac" };
    /// <summary>
    /// These constants are compared by value in GetAddressSpaceByte and
    /// GetAddressSpaceByteForPowerModule to decide whether the input or the output share of a
    /// setting is returned.
    /// </summary>
    private const string Input = "Input";
    private const string Output = "Output";
    /// <summary>
    /// This prefix marks the composite string that GetAddressSpaceByGroup builds for IO-Link
    /// masters. GetAddressSpaceByte checks for it before trying the plain byte settings.
    /// </summary>
    private const string AddressSpaceIoLinkMaster = "AddressSpaceIoLinkMaster";

    /// <summary>
    /// Packed analog input space is the per-channel resolution times the channel count. For
    /// example, if the resolution helper gives 16 bit and AnalogInputCount is 4, the result is 64
    /// bit. When the module has no AnalogInputCount, a null Bit value is returned, so the sum it
    /// feeds is left unchanged in value.
    /// </summary>
    private ValueWithUnit CalculateAddressSpaceAnalogInputPacked(IArticle countModule)
    {
        var analogInputCount = ProductService.GetArticlePropertyValue(countModule.Mlfb, "AnalogInputCount");

        if (analogInputCount.IsNull)
        {
            return ValueWithUnit.CreateNull(Unit.Bit);
        }

        return CalculationHelper.GetAnalogInputResolution(countModule.Mlfb, ProductService) * analogInputCount;
    }

    /// <summary>
    /// This is the output counterpart of the packed analog input calculation. It multiplies the
    /// output resolution by AnalogOutputCount and returns a null Bit value when the count is
    /// missing.
    /// </summary>
    private ValueWithUnit CalculateAddressSpaceAnalogOutputPacked(IArticle countModule)
    {
        var analogOutputCount = ProductService.GetArticlePropertyValue(countModule.Mlfb, "AnalogOutputCount");

        if (analogOutputCount.IsNull)
        {
            return ValueWithUnit.CreateNull(Unit.Bit);
        }

        return CalculationHelper.GetAnalogOutputResolution(countModule.Mlfb, ProductService) * analogOutputCount;
    }

    /// <summary>
    /// DigitalInputCount is multiplied by a Bit-unit value and the product is rounded up with
    /// Ceiling. The caller keeps adding the result to a running Bit total.
    /// </summary>
    private ValueWithUnit CalculateAddressSpaceDigitalInputPacked(IArticle countModule)
    {
        var digitalValue = ProductService.GetArticlePropertyValue(countModule.Mlfb, "DigitalInputCount") * ValueWithUnit.CreateNull(Unit.Bit);
        return digitalValue.Ceiling();
    }

    /// <summary>
    /// This is the output counterpart, using DigitalOutputCount. It takes a Module rather than an
    /// IArticle because its callers iterate modules.
    /// </summary>
    private ValueWithUnit CalculateAddressSpaceDigitalOutputPacked(Module countModule)
    {
        var digitalValue = ProductService.GetArticlePropertyValue(countModule.Mlfb, "DigitalOutputCount") * ValueWithUnit.CreateNull(Unit.Bit);
        return digitalValue.Ceiling();
    }

    /// <summary>
    /// This is the entry for "Limits.AdressSpaceIn.Current". It picks the packed or unpacked total
    /// from the device flag, then adds the space of linked RFID readers. The final argument false
    /// asks the RFID helper for the input side; the output method passes true.
    /// </summary>
    private CalculationResult CalculateAddressSpaceInput(Device currentDevice, ISolutionGraph? solutionGraph)
    {
        // The flag counts as set only when the device property, read as a string, equals
        // bool.TrueString ("True"). A missing value, a non-string value or any other text selects
        // the unpacked calculation.
        var addressSpacePack = currentDevice["AdressSpacePack"] as string == bool.TrueString;
        ValueWithUnit rfidReaderAddressSpace = CalculationHelper.CalculateAddressSpaceForAllLinkedRfidReader(currentDevice, solutionGraph, ProductService, false);

        CalculationResult calculationResult = addressSpacePack
            ? CalculateAddressSpaceInputPacked(currentDevice, solutionGraph)
            : CalculateAddressSpaceInputUnpacked(currentDevice, solutionGraph);

        // The RFID share is added after the branch, so it is included in both modes. The Complete
        // or Incomplete status chosen by the branch is kept as it is.
        calculationResult.ValueWithUnit = calculationResult.ValueWithUnit + rfidReaderAddressSpace;

        return calculationResult;
    }

    /// <summary>
    /// Packed input total: each relevant module adds its fixed input space if it has one. Otherwise
    /// it adds a value derived from its channel counts or its configured address-space choice. The
    /// sum is rounded up once at the end.
    /// </summary>
    private CalculationResult CalculateAddressSpaceInputPacked(Device currentDevice, ISolutionGraph? solutionGraph)
    {
        // Without a device or a graph there is nothing to walk, so a null Bit result with the
        // default status is returned.
        if (null == currentDevice)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        // The two power-module groups. Their space comes from the AddressSpacePowermodule instance
        // setting rather than from a fixed property.
        var moduleGroups = new List<string>
        {
            "Powermodule24V48Vdc",
            "Powermodule24V48Vdc230Vac"
        };

        // Only modules belonging to at least one ArticleGroups entry are returned, across all
        // racks of the device.
        var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(currentDevice, ArticleGroups, solutionGraph, ProductService, false);
        var totalValidInputAddressSpace = ValueWithUnit.CreateNull(Unit.Bit);
        // This is one status flag for the whole loop. Any module with missing data sets it to
        // false, and the result then becomes Incomplete.
        var validInputAddressSpace = true;

        foreach (Module countModule in modules)
        {
            var moduleGroupNames = ProductService.GetArticleGroupNames(countModule.Mlfb).ToList();
            var countModuleAddressSpaceInput = ProductService.GetArticlePropertyValue(countModule.Mlfb, "AdressSpaceInput");

            // A fixed AdressSpaceInput value wins for ordinary modules, and the rest of the
            // branches are skipped. Choice modules and power modules are excluded from this
            // shortcut, because their space depends on a setting even when the article also
            // carries a fixed value.
            if (!countModuleAddressSpaceInput.IsNull && !moduleGroupNames.Intersect(ModulesWithAddressSpaceChoice).Any() &&
                !moduleGroupNames.Intersect(moduleGroups).Any())
            {
                totalValidInputAddressSpace += countModuleAddressSpaceInput;
                continue;
            }

            // Digital input and mixed digital modules contribute their packed digital input bits.
            if (moduleGroupNames.Contains("DigitalInput") || moduleGroupNames.Contains("DigitalInputOutput"))
            {
                var digitalInputCount = ProductService.GetArticlePropertyValue(countModule.Mlfb, "DigitalInputCount");
                if (null == digitalInputCount)
                {
                    validInputAddressSpace = false;
                }

                totalValidInputAddressSpace += CalculateAddressSpaceDigitalInputPacked(countModule);
            }
            else if (moduleGroupNames.Contains("AnalogInput"))
            {
                var analogInputCount = ProductService.GetArticlePropertyValue(countModule.Mlfb, "AnalogInputCount");
                if (null == analogInputCount)
                {
                    validInputAddressSpace = false;
                }

                totalValidInputAddressSpace += CalculateAddressSpaceAnalogInputPacked(countModule);
            }
            else if (moduleGroupNames.Contains("Cpu"))
            {
                // A CPU module contributes both digital and analog input space. It is flagged as
                // missing data only when both counts are absent.
                var digitalInputCount = ProductService.GetArticlePropertyValue(countModule.Mlfb, "DigitalInputCount");
                var analogInputCount = ProductService.GetArticlePropertyValue(countModule.Mlfb, "AnalogInputCount");

                if (null == analogInputCount && null == digitalInputCount)
                {
                    validInputAddressSpace = false;
                }

                // A module that is also in the Interfacemodule group puts the flag back to true.
                if (moduleGroupNames.Contains("Interfacemodule"))
                {
                    validInputAddressSpace = true; // Interfacemodule is always set
                }

                totalValidInputAddressSpace += CalculateAddressSpaceDigitalInputPacked(countModule);
                totalValidInputAddressSpace += CalculateAddressSpaceAnalogInputPacked(countModule);
            }
            else if (moduleGroupNames.Intersect(ModulesWithAddressSpaceChoice).Any())
            {
                // A null choice marks the status Incomplete. The call below still runs and adds 0
                // byte, because an unmatched or null string falls to the default case of the byte
                // switch.
                var addressSpaceByteString = GetAddressSpaceByGroup(moduleGroupNames, countModule);

                if (addressSpaceByteString == null)
                {
                    validInputAddressSpace = false;
                }

                // The fixed AdressSpaceInput is passed along so that a "Full" choice can return
                // the module's complete space instead of a byte count.
                totalValidInputAddressSpace += GetAddressSpaceByte(addressSpaceByteString, Input, countModuleAddressSpaceInput);
            }
            else if (moduleGroupNames.Intersect(moduleGroups).Any())
            {
                // The setting is read as a string, so a missing setting and a non-string value
                // both count as missing and both add 0 byte.
                var addressSpacePowermodule = countModule["AddressSpacePowermodule"] as string;

                if (addressSpacePowermodule == null)
                {
                    validInputAddressSpace = false;
                }

                totalValidInputAddressSpace += GetAddressSpaceByteForPowerModule(addressSpacePowermodule, Input);
            }
        }

        // Packed mode rounds the total up once, after all modules are summed. Rounding after each
        // module could give a different figure.
        ValueWithUnit roundedUpAddressSpace = totalValidInputAddressSpace.Ceiling();
        var calculationStatus = validInputAddressSpace ? CalculationStatus.Complete : CalculationStatus.Incomplete;

        return new CalculationResult(roundedUpAddressSpace, calculationStatus);
    }

    /// <summary>
    /// Unpacked input total: it uses the same branch rules as the packed variant. Channel-based
    /// space comes from the CalculationHelper unpacked helpers, and the total is not rounded at the
    /// end.
    /// </summary>
    private CalculationResult CalculateAddressSpaceInputUnpacked(Device currentDevice, ISolutionGraph solutionGraph)
    {
        if (null == currentDevice)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        // This local list has the same eleven names as ArticleGroups. If one list changes, the
        // other must change too, or packed and unpacked totals will cover different modules.
        var moduleGroups = new List<string>
        {
            "AdjustableAddressSpace",
            "CANOpen",
            "ElectronicModule",
            "FunctionModule",
            "MotorStarter",
            "Cpu",
            "SerialInterface",
            "IoLinkMaster",
            "InterfacemoduleCompact",
            "Powermodule24V48Vdc",
            "Powermodule24V48Vdc230Vac"
        };

        var modulesWithAddressSpaceChoice = new List<string> { "AdjustableAddressSpace", "CANOpen", "SerialInterface", "IoLinkMaster" };
        var powerModuleGroups = new List<string> { "Powermodule24V48Vdc", "Powermodule24V48Vdc230Vac" };

        var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(currentDevice, moduleGroups, solutionGraph, ProductService, false);

        var totalValidInputAddressSpace = ValueWithUnit.CreateNull(Unit.Bit);

        var validInputAddressSpace = true;

        foreach (Module module in modules)
        {
            var moduleGroupNames = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
            // This property is read before the branch test. The choice branch below passes it to
            // GetAddressSpaceByte for the "Full" case.
            var countModuleAddressSpaceInput = ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput");

            if (!countModuleAddressSpaceInput.IsNull && !moduleGroupNames.Intersect(modulesWithAddressSpaceChoice).Any() &&
                !moduleGroupNames.Intersect(powerModuleGroups).Any())
            {
                totalValidInputAddressSpace += countModuleAddressSpaceInput;
                continue;
            }

            if (moduleGroupNames.Contains("DigitalInput") || moduleGroupNames.Contains("DigitalInputOutput"))
            {
                if (null == ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount"))
                {
                    validInputAddressSpace = false;
                }

                // The unpacked digital space is computed by the shared helper from the module.
                totalValidInputAddressSpace += CalculationHelper.CalculateAddressSpaceDigitalInput(module, ProductService);
            }
            else if (moduleGroupNames.Contains("AnalogInput"))
            {
                if (null == ProductService.GetArticlePropertyValue(module.Mlfb, "AnalogInputCount"))
                {
                    validInputAddressSpace = false;
                }

                totalValidInputAddressSpace += CalculationHelper.CalculateAddressSpaceAnalogInput(module, ProductService);
            }
            else if (moduleGroupNames.Contains("Cpu"))
            {
                var digitalInputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount");
                var analogInputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "AnalogInputCount");

                if (null == analogInputCount && null == digitalInputCount)
                {
                    validInputAddressSpace = false;
                }

                if (moduleGroupNames.Contains("Interfacemodule"))
                {
                    validInputAddressSpace = true; // Interfacemodule is always set
                }

                totalValidInputAddressSpace += CalculationHelper.CalculateAddressSpaceDigitalInput(module, ProductService);
                totalValidInputAddressSpace += CalculationHelper.CalculateAddressSpaceAnalogInput(module, ProductService);
            }
            else if (moduleGroupNames.Intersect(modulesWithAddressSpaceChoice).Any())
            {
                var addressSpaceByteString = GetAddressSpaceByGroup(moduleGroupNames, module);
                if (addressSpaceByteString == null)
                {
                    validInputAddressSpace = false;
                }

                totalValidInputAddressSpace += GetAddressSpaceByte(addressSpaceByteString, Input, countModuleAddressSpaceInput);
            }
            else if (moduleGroupNames.Intersect(powerModuleGroups).Any())
            {
                // The raw indexer value is kept here and cast to string only when passed on, so a
                // non-string value sets no Incomplete flag but still adds 0 byte.
                var addressSpacePowermodule = module["AddressSpacePowermodule"];

                if (addressSpacePowermodule == null)
                {
                    validInputAddressSpace = false;
                }

                totalValidInputAddressSpace += GetAddressSpaceByteForPowerModule(addressSpacePowermodule as string, Input);
            }
        }

        // Unlike the packed variant, the summed value is returned without Ceiling.
        var calculationStatus = validInputAddressSpace ? CalculationStatus.Complete : CalculationStatus.Incomplete;
        return new CalculationResult(totalValidInputAddressSpace, calculationStatus);
    }

    /// <summary>
    /// This is the entry for "Limits.AdressSpaceOut.Current". It follows the same packed or
    /// unpacked choice as the input entry, and true asks the RFID helper for the output side.
    /// </summary>
    private CalculationResult CalculateAddressSpaceOutput(Device currentDevice, ISolutionGraph? solutionGraph)
    {
        var addressSpacePack = currentDevice["AdressSpacePack"] as string == bool.TrueString;
        ValueWithUnit rfidReaderAddressSpace = CalculationHelper.CalculateAddressSpaceForAllLinkedRfidReader(currentDevice, solutionGraph, ProductService, true);

        CalculationResult calculationResult = addressSpacePack
            ? CalculateAddressSpaceOutputPacked(currentDevice, solutionGraph)
            : CalculateAddressSpaceOutputUnpacked(currentDevice, solutionGraph);

        calculationResult.ValueWithUnit = calculationResult.ValueWithUnit + rfidReaderAddressSpace;

        return calculationResult;
    }

    /// <summary>
    /// Packed output total: each branch mirrors the packed input method but reads
    /// AdressSpaceOutput, DigitalOutputCount and AnalogOutputCount. The total is rounded up at the
    /// end.
    /// </summary>
    private CalculationResult CalculateAddressSpaceOutputPacked(Device currentDevice, ISolutionGraph? solutionGraph)
    {
        if (null == currentDevice)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        var moduleGroups = new List<string>
        {
            "Powermodule24V48Vdc",
            "Powermodule24V48Vdc230Vac"
        };

        var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(currentDevice, ArticleGroups, solutionGraph, ProductService, false);

        var totalValidOutputAddressSpace = ValueWithUnit.CreateNull(Unit.Bit);
        var validOutputAddressSpace = true;

        foreach (Module module in modules)
        {
            var moduleGroupNames = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
            var countModuleAddressSpaceOutput = ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput");

            // A fixed output value short-circuits ordinary modules. Choice and power modules
            // always take the setting-based branches below.
            if (!countModuleAddressSpaceOutput.IsNull && !moduleGroupNames.Intersect(ModulesWithAddressSpaceChoice).Any() &&
                !moduleGroupNames.Intersect(moduleGroups).Any())
            {
                totalValidOutputAddressSpace += countModuleAddressSpaceOutput;
                continue;
            }

            // The DigitalOutput and DigitalInputOutput groups both contribute output bits. A
            // purely input module falls through to the later branches and may add nothing.
            if (moduleGroupNames.Contains("DigitalOutput") || moduleGroupNames.Contains("DigitalInputOutput"))
            {
                var digitalOutputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
                if (null == digitalOutputCount)
                {
                    validOutputAddressSpace = false;
                }

                totalValidOutputAddressSpace += CalculateAddressSpaceDigitalOutputPacked(module);
            }
            else if (moduleGroupNames.Contains("AnalogOutput"))
            {
                var analogOutputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "AnalogOutputCount");
                if (null == analogOutputCount)
                {
                    validOutputAddressSpace = false;
                }

                totalValidOutputAddressSpace += CalculateAddressSpaceAnalogOutputPacked(module);
            }
            else if (moduleGroupNames.Contains("Cpu"))
            {
                // CPUs contribute digital and analog output space. The status flag drops only when
                // both counts are missing, and the Interfacemodule check below restores it.
                var digitalOutputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
                var analogOutputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "AnalogOutputCount");

                if (null == analogOutputCount && null == digitalOutputCount)
                {
                    validOutputAddressSpace = false;
                }

                if (moduleGroupNames.Contains("Interfacemodule"))
                {
                    validOutputAddressSpace = true; // Interfacemodule is always set
                }

                totalValidOutputAddressSpace += CalculateAddressSpaceDigitalOutputPacked(module);
                totalValidOutputAddressSpace += CalculateAddressSpaceAnalogOutputPacked(module);
            }
            else if (moduleGroupNames.Intersect(ModulesWithAddressSpaceChoice).Any())
            {
                var addressSpaceByteString = GetAddressSpaceByGroup(moduleGroupNames, module);

                if (addressSpaceByteString == null)
                {
                    validOutputAddressSpace = false;
                }

                totalValidOutputAddressSpace += GetAddressSpaceByte(addressSpaceByteString, Output, countModuleAddressSpaceOutput);
            }
            else if (moduleGroupNames.Intersect(moduleGroups).Any())
            {
                var addressSpacePowermodule = module["AddressSpacePowermodule"] as string;

                if (addressSpacePowermodule == null)
                {
                    validOutputAddressSpace = false;
                }

                totalValidOutputAddressSpace += GetAddressSpaceByteForPowerModule(addressSpacePowermodule, Output);
            }
        }

        ValueWithUnit roundedUpAddressSpace = totalValidOutputAddressSpace.Ceiling();
        var calculationStatus = validOutputAddressSpace ? CalculationStatus.Complete : CalculationStatus.Incomplete;
        return new CalculationResult(roundedUpAddressSpace, calculationStatus);
    }

    /// <summary>
    /// Unpacked output total: it walks ArticleGroups like the packed variant, uses the
    /// CalculationHelper output helpers, and does no final rounding.
    /// </summary>
    private CalculationResult CalculateAddressSpaceOutputUnpacked(Device currentDevice, ISolutionGraph? solutionGraph)
    {
        if (null == currentDevice)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        var moduleGroups = new List<string>
        {
            "Powermodule24V48Vdc",
            "Powermodule24V48Vdc230Vac"
        };

        var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(currentDevice, ArticleGroups, solutionGraph, ProductService, false);

        var totalValidOutputAddressSpace = ValueWithUnit.CreateNull(Unit.Bit);
        var validOutputAddressSpace = true;

        foreach (Module module in modules)
        {
            var moduleGroupNames = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
            var countModuleAddressSpaceOutput = ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput");

            if (!countModuleAddressSpaceOutput.IsNull && !moduleGroupNames.Intersect(ModulesWithAddressSpaceChoice).Any() &&
                !moduleGroupNames.Intersect(moduleGroups).Any())
            {
                totalValidOutputAddressSpace += countModuleAddressSpaceOutput;
                continue;
            }

            if (moduleGroupNames.Contains("DigitalOutput") || moduleGroupNames.Contains("DigitalInputOutput"))
            {
                if (null == ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount"))
                {
                    validOutputAddressSpace = false;
                }

                totalValidOutputAddressSpace += CalculationHelper.CalculateAddressSpaceDigitalOutput(module, ProductService);
            }
            else if (moduleGroupNames.Contains("AnalogOutput"))
            {
                if (null == ProductService.GetArticlePropertyValue(module.Mlfb, "AnalogOutputCount"))
                {
                    validOutputAddressSpace = false;
                }

                totalValidOutputAddressSpace += CalculationHelper.CalculateAddressSpaceAnalogOutput(module, ProductService);
            }
            else if (moduleGroupNames.Contains("Cpu"))
            {
                var digitalOutputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
                var analogOutputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "AnalogOutputCount");

                if (null == analogOutputCount && null == digitalOutputCount)
                {
                    validOutputAddressSpace = false;
                }

                if (moduleGroupNames.Contains("Interfacemodule"))
                {
                    validOutputAddressSpace = true; // Interfacemodule is always set
                }

                totalValidOutputAddressSpace += CalculationHelper.CalculateAddressSpaceDigitalOutput(module, ProductService);
                totalValidOutputAddressSpace += CalculationHelper.CalculateAddressSpaceAnalogOutput(module, ProductService);
            }
            else if (moduleGroupNames.Intersect(ModulesWithAddressSpaceChoice).Any())
            {
                var addressSpaceByteString = GetAddressSpaceByGroup(moduleGroupNames, module);

                if (addressSpaceByteString == null)
                {
                    validOutputAddressSpace = false;
                }

                totalValidOutputAddressSpace += GetAddressSpaceByte(addressSpaceByteString, Output, countModuleAddressSpaceOutput);
            }
            else if (moduleGroupNames.Intersect(moduleGroups).Any())
            {
                var addressSpacePowermodule = module["AddressSpacePowermodule"] as string;

                if (addressSpacePowermodule == null)
                {
                    validOutputAddressSpace = false;
                }

                totalValidOutputAddressSpace += GetAddressSpaceByteForPowerModule(addressSpacePowermodule, Output);
            }
        }

        var calculationStatus = validOutputAddressSpace ? CalculationStatus.Complete : CalculationStatus.Incomplete;
        return new CalculationResult(totalValidOutputAddressSpace, calculationStatus);
    }

    /// <summary>
    /// Builds the "Limits.AdressSpace" detail table with one row per plugged module that is in
    /// ArticleGroups, rack by rack in the order GetOrderedRacks returns. Each row holds the Mlfb,
    /// the slot label, and the input and output space. The Max columns are left null. The branches
    /// match the summary methods, but one status covers both directions of a row.
    /// </summary>
    private DataTable CalculateAddressSpacePackedAndUnpacked(Device device, ISolutionGraph solutionGraph, bool isAddressSpacePacked)
    {
        List<Rack> racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

        string[] columns =
        {
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.AdressSpaceIn.Current",
            "Limits.AdressSpaceIn.Max",
            "Limits.AdressSpaceOut.Current",
            "Limits.AdressSpaceOut.Max"
        };
        DataTable dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);

        // A rack suffix is added to slot labels only when the device has more than one rack, so
        // single-rack devices show the bare slot name.
        var withRackName = racks.Count > 1;

        foreach (Rack rack in racks)
        {
            // Modules are filtered here by ArticleGroups, in the same way
            // GetPluggedModulesInRacksByArticleGroups filters them for the summary totals.
            IEnumerable<Module> modules = rack.GetPluggedModules(solutionGraph).Where(module => ProductService.GetArticleGroupNames(module.Mlfb).Intersect(ArticleGroups).Any());

            foreach (Module module in modules)
            {
                IEnumerable<string> moduleGroupNames = ProductService.GetArticleGroupNames(module.Mlfb);
                ValueWithUnit countModuleAddressSpaceInput = ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput");
                ValueWithUnit countModuleAddressSpaceOutput = ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput");

                ValueWithUnit validInputAddressSpace = ValueWithUnit.CreateNull(Unit.Bit);
                ValueWithUnit validOutputAddressSpace = ValueWithUnit.CreateNull(Unit.Bit);

                // Signal modules and CPUs get their space from channel counts through
                // CalculateDetailedAddressSpaceInput and CalculateDetailedAddressSpaceOutput.
                IEnumerable<string> cpuCpuInterfaceModuleWithoutAddressSpaceChoice =
                    ArticleGroup.SignalModules.Concat(new List<string> { "Cpu" });

                var validAddressSpace = true;

                // A module with a fixed input value also takes its fixed output value, even if the
                // output value is null.
                if (!countModuleAddressSpaceInput.IsNull && !moduleGroupNames.Intersect(ModulesWithAddressSpaceChoice).Any() &&
                    !moduleGroupNames.Intersect(_powerModulesWithAddressSpaceChoice).Any())
                {
                    validInputAddressSpace += countModuleAddressSpaceInput;
                    validOutputAddressSpace += countModuleAddressSpaceOutput;
                }
                else if (moduleGroupNames.Intersect(cpuCpuInterfaceModuleWithoutAddressSpaceChoice).Any())
                {
                    ValueWithUnit detailedAddressSpaceInput = CalculateDetailedAddressSpaceInput(module, isAddressSpacePacked);
                    ValueWithUnit detailedAddressSpaceOutput = CalculateDetailedAddressSpaceOutput(module, isAddressSpacePacked);
                    // These helpers return a non-null Bit value in every path, so this test
                    // compares against null values.
                    if (detailedAddressSpaceInput == null && detailedAddressSpaceOutput == null)
                    {
                        validAddressSpace = false;
                    }

                    if (moduleGroupNames.Intersect(new List<string> { "Interfacemodule" }).Any())
                    {
                        // Interface modules that also match the signal or CPU groups are reported
                        // as Complete.
                        validAddressSpace = true; // Interfacemodule is always set
                    }

                    validInputAddressSpace += detailedAddressSpaceInput;
                    validOutputAddressSpace += detailedAddressSpaceOutput;
                }
                else if (moduleGroupNames.Intersect(ModulesWithAddressSpaceChoice).Any())
                {
                    var addressSpaceByteString = GetAddressSpaceByGroup(moduleGroupNames, module);

                    if (addressSpaceByteString == null)
                    {
                        validAddressSpace = false;
                    }

                    // One address-space choice gives both the input and the output share. For
                    // example, "4ByteInput" yields 4 byte in and 0 byte out.
                    validInputAddressSpace += GetAddressSpaceByte(addressSpaceByteString, Input, countModuleAddressSpaceInput);
                    validOutputAddressSpace += GetAddressSpaceByte(addressSpaceByteString, Output, countModuleAddressSpaceOutput);
                }
                else if (moduleGroupNames.Intersect(_powerModulesWithAddressSpaceChoice).Any())
                {
                    var addressSpacePowermodule = module["AddressSpacePowermodule"] as string;

                    if (addressSpacePowermodule == null)
                    {
                        validAddressSpace = false;
                    }

                    // With "Statusbyte" the row gets 1 byte input and 0 byte output. With
                    // "Optionshandling" it gets 8 byte in both columns.
                    validOutputAddressSpace += GetAddressSpaceByteForPowerModule(addressSpacePowermodule, Output);
                    validInputAddressSpace += GetAddressSpaceByteForPowerModule(addressSpacePowermodule, Input);
                }

                // The label is the incoming slot's name, with "(rack name)" appended in multi-rack
                // devices. For example, slot "3" in rack "R1" becomes "3(R1)". A rack without a
                // name adds nothing.
                var rackName = module.GetSlotIncoming(solutionGraph).Name;
                if (withRackName)
                {
                    rackName += null != rack.Name ? $"({rack.Name})" : string.Empty;
                }

                // The status applies to both the input and output cells, because the flag above is
                // shared by both directions.
                var calculationStatus = validAddressSpace ? CalculationStatus.Complete : CalculationStatus.Incomplete;

                var resultOrderNumber = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var resultRackName = new CalculationResult(ValueWithUnit.Create(rackName, Unit.String));
                var resultInputAddressSpace = new CalculationResult(validInputAddressSpace, calculationStatus);
                // Max values belong to the device rather than to a module, so the per-module rows
                // leave them null.
                var resultInputMax = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var resultOutputAddressSpace = new CalculationResult(validOutputAddressSpace, calculationStatus);
                var resultOutputMax = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                dataTable.Rows.Add(resultOrderNumber, resultRackName, resultInputAddressSpace, resultInputMax, resultOutputAddressSpace, resultOutputMax);
            }
        }

        return dataTable;
    }

    /// <summary>
    /// Dispatches a summary value name to its calculation. The sketch names reuse the width and
    /// height calculations. "Limits.InputOutputSignals" forgives a null device with the
    /// null-forgiving operator. An unknown name throws CalculationServiceException, unlike
    /// CalculateDetails, which returns an empty table.
    /// </summary>
    public override CalculationResult CalculateAsResult(string valueName, Device? device, ISolutionGraph? solutionGraph)
    {
        return valueName switch
        {
            "Limits.ModuleCount.Current" => CalculateModuleCount(device, solutionGraph),
            "Limits.ModuleCount.Max" => CalculateMaxModuleCount(device, solutionGraph),
            "Limits.DeviceDimension.Width" => CalculateDeviceDimensionWidth(device, solutionGraph),
            "Limits.DeviceDimensionModules.Width" or "Limits.Sketch.Width" => CalculateDeviceDimensionModuleWidth(device, solutionGraph),
            "Limits.DeviceDimension.Height" or "Limits.Sketch.Height" => CalculateDeviceDimensionHeight(device, solutionGraph),
            "Limits.DeviceDimension.Depth" => CalculateDeviceDimensionDepth(device, solutionGraph),
            "Limits.PowerLoss.Typic" => CalculatePowerLoss(device, solutionGraph),
            "Limits.AdressSpaceIn.Current" => CalculateAddressSpaceInput(device, solutionGraph),
            "Limits.AdressSpaceIn.Max" => CalculateMaxAddressSpaceInput(device, solutionGraph),
            "Limits.AdressSpaceOut.Current" => CalculateAddressSpaceOutput(device, solutionGraph),
            "Limits.AdressSpaceOut.Max" => CalculateMaxAddressSpaceOutput(device, solutionGraph),
            "Limits.LoadGroupCurrent" => CalculateLoadGroupCurrent(device, solutionGraph),
            "Limits.LoadGroupCurrent400V" => CalculateLoadGroup400V(device, solutionGraph),
            "Limits.InputOutputSignals" => CalculateInputOutputSignals(device!, solutionGraph, ProductService),
            "Limits.CurrentL1.Current" => CalculateLimitsCurrentL1Current(device, solutionGraph),
            "Limits.CurrentL1.Max" => CalculateMaxCurrentL1(device, solutionGraph),
            "Limits.CurrentConsumption" => CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService, solutionGraph, device),
            _ => throw new CalculationServiceException("Calculation ET 200S for " + valueName + " not possible!")
        };
    }

    /// <summary>
    /// The current consumption of one article is derived from the rack-wide calculation for that
    /// article and then converted from maximum to normal values by the DC 24 V helper.
    /// </summary>
    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        return CalculationHelperDc24V.CalculateNormalFromMax(CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article));
    }

    /// <summary>
    /// The detail table uses the same AdressSpacePack flag test as the summary methods, so detail
    /// rows and totals follow the same mode.
    /// </summary>
    private DataTable CalculateDetailedAddressSpace(Device device, ISolutionGraph solutionGraph)
    {
        var addressSpacePack = device["AdressSpacePack"] as string == bool.TrueString;
        return CalculateAddressSpacePackedAndUnpacked(device, solutionGraph, addressSpacePack);
    }

    /// <summary>
    /// Computes the input space of one signal or CPU module, packed or unpacked. When both counts
    /// are null, a null Bit value is returned. In unpacked mode, analog is added before digital;
    /// the order does not change the sum.
    /// </summary>
    private ValueWithUnit CalculateDetailedAddressSpaceInput(Module module, bool isAddressSpacePacked)
    {
        ValueWithUnit validAddressSpace = ValueWithUnit.CreateNull(Unit.Bit);

        ValueWithUnit digitalInputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount");
        ValueWithUnit analogInputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "AnalogInputCount");

        if (digitalInputCount == null && analogInputCount == null)
        {
            return validAddressSpace;
        }

        if (isAddressSpacePacked)
        {
            validAddressSpace += CalculateAddressSpaceDigitalInputPacked(module);
            validAddressSpace += CalculateAddressSpaceAnalogInputPacked(module);
        }
        else
        {
            validAddressSpace += CalculationHelper.CalculateAddressSpaceAnalogInput(module, ProductService);
            validAddressSpace += CalculationHelper.CalculateAddressSpaceDigitalInput(module, ProductService);
        }

        return validAddressSpace;
    }

    /// <summary>
    /// This is the output counterpart, using the output counts and the packed or unpacked output
    /// helpers.
    /// </summary>
    private ValueWithUnit CalculateDetailedAddressSpaceOutput(Module module, bool isAddressSpacePacked)
    {
        ValueWithUnit validAddressSpace = ValueWithUnit.CreateNull(Unit.Bit);

        ValueWithUnit digitalOutputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
        ValueWithUnit analogOutputCount = ProductService.GetArticlePropertyValue(module.Mlfb, "AnalogOutputCount");

        if (digitalOutputCount == null && analogOutputCount == null)
        {
            return validAddressSpace;
        }

        if (isAddressSpacePacked)
        {
            validAddressSpace += CalculateAddressSpaceDigitalOutputPacked(module);
            validAddressSpace += CalculateAddressSpaceAnalogOutputPacked(module);
        }
        else
        {
            validAddressSpace += CalculationHelper.CalculateAddressSpaceAnalogOutput(module, ProductService);
            validAddressSpace += CalculationHelper.CalculateAddressSpaceDigitalOutput(module, ProductService);
        }

        return validAddressSpace;
    }

    /// <summary>
    /// Builds the "Limits.CurrentL1" detail table. Each plugged module in a CurrentL1ModuleTypes
    /// group gets a row with its EncoderCurrent in milliampere; other modules are skipped. The Max
    /// column is left null, because the limit is a single device value from CalculateMaxCurrentL1.
    /// </summary>
    private DataTable CalculateDetailedCurrentL1(Device currentDevice, ISolutionGraph solutionGraph)
    {
        List<Rack> racks = DetailedCalculationHelper.GetOrderedRacks(currentDevice, solutionGraph);
        string[] columns = { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.CurrentL1.Current", "Limits.CurrentL1.Max" };
        DataTable dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);

        var withRackName = racks.Count > 1;

        foreach (Rack rack in racks)
        {
            IEnumerable<Module> modules = rack.GetPluggedModules(solutionGraph);

            foreach (Module module in modules)
            {
                if (!ProductService.GetArticleGroupNames(module.Mlfb).Intersect(CurrentL1ModuleTypes).Any())
                {
                    continue;
                }

                string rackName = module.GetSlotIncoming(solutionGraph).Name;
                if (withRackName)
                {
                    rackName += null != rack.Name ? $"({rack.Name})" : string.Empty;
                }

                // EncoderCurrent is read from the module instance as a string, not from article
                // data, so it reflects the configured setting of that module.
                ValueWithUnit encoderCurrent = ValueWithUnit.Create(module["EncoderCurrent"] as string, Unit.MilliAmpere);

                var resultModulMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var resultRackName = new CalculationResult(ValueWithUnit.Create(rackName, Unit.String));
                var resultCurrentL1Current = new CalculationResult(encoderCurrent);
                var resultCurrentL1Max = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                dataTable.Rows.Add(resultModulMlfb, resultRackName, resultCurrentL1Current, resultCurrentL1Max);
            }
        }

        return dataTable;
    }

    /// <summary>
    /// Builds the 24 V load-group detail table. It has one row per relevant module of each group
    /// from GetLoadGroups, with the group number and the module's own current. Power modules are
    /// excluded by IsRelevantForCurrentCalculation. A device without load groups returns the empty
    /// table with its columns.
    /// </summary>
    private DataTable CalculateDetailedGroupCurrent(Device device, ISolutionGraph solutionGraph)
    {
        string[] columns = { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.LoadGroupTable.Count", "Limits.LoadGroupTable.Current", "Limits.LoadGroupTable.Max" };
        DataTable dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);

        List<LoadGroupModule> loadGroups = GetLoadGroups(device, solutionGraph, ProductService)
            .ToList();
        if (loadGroups.Count <= 0)
        {
            return dataTable;
        }

        foreach (LoadGroupModule loadGroup in loadGroups)
        {
            List<Module> modules = loadGroup.Modules.Where(IsRelevantForCurrentCalculation).ToList();
            foreach (Module module in modules)
            {
                // In this table the slot column holds the slot position in the rack, formatted
                // with the invariant culture, rather than the slot name used elsewhere.
                var rackName = module.GetSlotIncoming(solutionGraph).SlotPositionInRack.ToString(CultureInfo.InvariantCulture);

                ValueWithUnit moduleCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
                var validResult = true;

                // sum properties "SumCurrent" in Ampere
                if (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "RelayOutputModule"))
                {
                    // Relay output modules skip this step and add no SumCurrent.
                    ValueWithUnit sumCurrent = ValueWithUnit.Create(module["SumCurrent"] as string, Unit.Ampere);
                    moduleCurrent += sumCurrent;
                }

                // sum property "CurrentConsumtion"
                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "MotorStarter"))
                {
                    // A motor starter without CurrentConsumtion makes only this row Incomplete;
                    // the null value is still added.
                    var currentConsumtion = ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumtion");

                    if (currentConsumtion.IsNull)
                    {
                        validResult = false;
                    }

                    moduleCurrent += currentConsumtion;
                }

                // The encoder current is added in milliampere. The cell below converts the module
                // total to Ampere with AsUnit.
                moduleCurrent += ValueWithUnit.Create(module["EncoderCurrent"] as string, Unit.MilliAmpere);

                var resultModulMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var resultRackName = new CalculationResult(ValueWithUnit.Create(rackName, Unit.String));
                // Each row repeats the group number, so rows can be grouped by load group.
                var resultLoadGroupTableCount = new CalculationResult(ValueWithUnit.Create(loadGroup.Count, Unit.Number));
                var resultLoadGroupCurrent = new CalculationResult(moduleCurrent.AsUnit(Unit.Ampere), validResult ? CalculationStatus.Complete : CalculationStatus.Incomplete);
                var resultLoadGroupTableMax = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                dataTable.Rows.Add(resultModulMlfb, resultRackName, resultLoadGroupTableCount, resultLoadGroupCurrent, resultLoadGroupTableMax);
            }
        }

        return dataTable;
    }

    /// <summary>
    /// Power modules start a load group but are left out of current sums, both here and in
    /// CalculateLoadGroupCurrent.
    /// </summary>
    private bool IsRelevantForCurrentCalculation(Module module)
    {
        return !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule");
    }

    /// <summary>
    /// Builds the 400 V load-group detail table with one row per module of each group from
    /// GetLoadGroups400V. A module's current is its SumCurrent400V instance setting in Ampere.
    /// </summary>
    private DataTable CalculateDetailedGroupCurrent400V(Device device, ISolutionGraph solutionGraph)
    {
        string[] columns = { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.LoadGroupTable.Count", "Limits.LoadGroupTable.Current", "Limits.LoadGroupTable.Max" };
        DataTable dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);

        List<LoadGroupModule> loadGroups = GetLoadGroups400V(device, solutionGraph, ProductService).ToList();
        if (loadGroups.Count <= 0)
        {
            return dataTable;
        }

        foreach (LoadGroupModule loadGroup in loadGroups)
        {
            List<Module> modules = loadGroup.Modules.ToList();
            foreach (Module module in modules)
            {
                string rackName = module.GetSlotIncoming(solutionGraph).SlotPositionInRack.ToString(CultureInfo.InvariantCulture);
                var sumCurrent400V = module["SumCurrent400V"] as string;
                ValueWithUnit sumCurrent = ValueWithUnit.Create(sumCurrent400V, Unit.Ampere);

                var resultModulMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var resultRackName = new CalculationResult(ValueWithUnit.Create(rackName, Unit.String));
                var resultLoadGroupTableCount = new CalculationResult(ValueWithUnit.Create(loadGroup.Count, Unit.Number));
                // A missing SumCurrent400V setting marks only that cell Incomplete.
                var resultLoadGroupCurrent =
                    new CalculationResult(sumCurrent.AsUnit(Unit.Ampere), sumCurrent400V == null ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var resultLoadGroupTableMax = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                dataTable.Rows.Add(resultModulMlfb, resultRackName, resultLoadGroupTableCount, resultLoadGroupCurrent, resultLoadGroupTableMax);
            }
        }

        return dataTable;
    }

    /// <summary>
    /// Builds the "Limits.DeviceDimension" detail table, with one row per plugged module. Height
    /// comes from CalculateModuleHeight, so terminal accessories are counted. Width and depth are
    /// the article values. The Width column for the whole device is left null.
    /// </summary>
    private DataTable CalculateDetailedModuleDimensions(Device device, ISolutionGraph solutionGraph)
    {
        List<Rack> racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

        string[] columns =
        {
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.DeviceDimension.Height",
            "Limits.DeviceDimensionModules.Width",
            "Limits.DeviceDimension.Depth",
            "Limits.DeviceDimension.Width"
        };
        DataTable dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);

        var withRackName = racks.Count > 1;

        foreach (Rack rack in racks)
        {
            IEnumerable<Module> modules = rack.GetPluggedModules(solutionGraph);
            foreach (Module module in modules)
            {
                string rackName = module.GetSlotIncoming(solutionGraph).Name;
                if (withRackName)
                {
                    rackName += null != rack.Name ? $"({rack.Name})" : string.Empty;
                }

                // Each dimension cell gets its own status: it is Incomplete exactly when that
                // value is null.
                ValueWithUnit height = CalculateModuleHeight(solutionGraph, module);
                ValueWithUnit width = ProductService.GetArticlePropertyValue(module.Mlfb, "Width");
                // The per-module width column shows the article width itself. The device width is
                // only given in the summary.
                ValueWithUnit deviceDimension = width;
                ValueWithUnit depth = ProductService.GetArticlePropertyValue(module.Mlfb, "Depth");

                var resultOrderNumber = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var resultModuleMlfb = new CalculationResult(ValueWithUnit.Create(rackName, Unit.String));
                var resultDeviceDimensionHeight = new CalculationResult(height, height.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var resultDeviceDimensionWidthSum = new CalculationResult(deviceDimension, width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var resultDeviceDimensionDepth = new CalculationResult(depth, depth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var resultDeviceDimensionWidth = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                dataTable.Rows.Add(resultOrderNumber, resultModuleMlfb, resultDeviceDimensionHeight, resultDeviceDimensionWidthSum, resultDeviceDimensionDepth,
                    resultDeviceDimensionWidth);
            }
        }

        return dataTable;
    }

    /// <summary>
    /// Dispatches a detail name to its table builder. Unknown names give an empty DataTable instead
    /// of an exception.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return valueName switch
        {
            "Limits.ModuleCount" => CalculateDetailsModuleCount(device, solutionGraph),
            "Limits.DeviceDimension" => CalculateDetailedModuleDimensions(device, solutionGraph),
            "Limits.InputOutputSignals" => CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService),
            "Limits.PowerLoss" => DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device, solutionGraph, ProductService, false),
            "Limits.AdressSpace" => CalculateDetailedAddressSpace(device, solutionGraph),
            "Limits.LoadGroupCurrent" => CalculateDetailedGroupCurrent(device, solutionGraph),
            "Limits.LoadGroupCurrent400V" => CalculateDetailedGroupCurrent400V(device, solutionGraph),
            "Limits.CurrentL1" => CalculateDetailedCurrentL1(device, solutionGraph),
            "Limits.CurrentConsumption" => CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService,
                solutionGraph, device, false),
            _ => new DataTable()
        };
    }

    /// <summary>
    /// Builds the module-count detail table. Each periphery module gets a row with count 1, so the
    /// rows add up to the value CalculateModuleCount returns.
    /// </summary>
    private DataTable CalculateDetailsModuleCount(Device device, ISolutionGraph solutionGraph)
    {
        List<Rack> racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
        string[] columns = { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.ModuleCount.Current", "Limits.ModuleCount.Max" };
        DataTable dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);

        var withRackName = racks.Count > 1;

        foreach (Rack rack in racks)
        {
            IEnumerable<Module> modules = rack.GetPluggedModules(solutionGraph);
            foreach (Module module in modules)
            {
                // Interface, brake-control and distance modules are skipped here, in the same way
                // CalculateModuleCount skips them.
                if (ProductService.GetArticleGroupNames(module.Mlfb).Intersect(NotPeripheryModules).Any())
                {
                    continue;
                }

                string rackName = module.GetSlotIncoming(solutionGraph).Name;
                if (withRackName)
                {
                    rackName += null != rack.Name ? $"({rack.Name})" : string.Empty;
                }

                var resultOrderNumber = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var resultRackName = new CalculationResult(ValueWithUnit.Create(rackName, Unit.String));
                var resultModuleCount = new CalculationResult(ValueWithUnit.Create(1, Unit.Number));
                var resultModuleCountMax = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                dataTable.Rows.Add(resultOrderNumber, resultRackName, resultModuleCount, resultModuleCountMax);
            }
        }

        return dataTable;
    }

    private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionDepth(currentDevice, solutionGraph, ProductService);
    }

    /// <summary>
    /// The device height is the largest module height, including terminal accessories. With no
    /// plugged modules, DefaultIfEmpty supplies a null Meter value, so Max works on an empty
    /// sequence.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionHeight(Device? currentDevice, ISolutionGraph? solutionGraph)
    {
        return new CalculationResult(currentDevice!.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList().Select(countModule =>
                    CalculateModuleHeight(solutionGraph, countModule))
                .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter))
                .Max());
    }

    private CalculationResult CalculateDeviceDimensionModuleWidth(Device? device, ISolutionGraph? solutionGraph)
    {
        return CalculationHelper.CalculateDimensionModulesWidth(device, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionWidth(Device? currentDevice, ISolutionGraph? solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
    }

    /// <summary>
    /// The L1 current is the sum of EncoderCurrent over CurrentL1ModuleTypes modules plus the
    /// interface module's CurrentConsumtion. Without an interface module, the result is a null
    /// Ampere value.
    /// </summary>
    private CalculationResult CalculateLimitsCurrentL1Current(Device device, ISolutionGraph? solutionGraph)
    {
        IEnumerable<Module> modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, CurrentL1ModuleTypes, solutionGraph, ProductService, false);
        Article? interfaceModule = GetInterfaceModule(device, solutionGraph);

        if (null == interfaceModule)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
        }

        ValueWithUnit currentConsumption = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "CurrentConsumtion");
        // The EncoderCurrent strings are converted to milliampere values and summed. Only the
        // summed value is kept; the completeness of the sum is not used.
        ValueWithUnit usedCurrent = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(modules.Select(module => module["EncoderCurrent"] as string)
            .ToValueWithUnits(Unit.MilliAmpere), Unit.MilliAmpere).ValueWithUnit;

        // A zero encoder sum is reported as a null Incomplete result rather than as the interface
        // module's consumption alone.
        if (usedCurrent == 0.As(Unit.Ampere))
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere), CalculationStatus.Incomplete);
        }

        return new CalculationResult(usedCurrent + currentConsumption);
    }

    /// <summary>
    /// The 400 V load-group summary is a table inside a CalculationResult. It has one row per group
    /// from GetLoadGroups400V, with the group number, the slot name of the supplying module, the
    /// summed SumCurrent400V and that module's MaxSumCurrent400V. Without any group, a single
    /// advice column with one null row is returned.
    /// </summary>
    private CalculationResult CalculateLoadGroup400V(Device device, ISolutionGraph? solutionGraph)
    {
        var dataTable = new DataTable();
        List<LoadGroupModule> loadGroups = GetLoadGroups400V(device, solutionGraph, ProductService).ToList();

        if (loadGroups.Count > 0)
        {
            dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Count", typeof(CalculationResult)));
            dataTable.Columns.Add(new DataColumn("MDC.CO.Slot", typeof(CalculationResult)));
            dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Current", typeof(CalculationResult)));
            dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Max", typeof(CalculationResult)));

            foreach (LoadGroupModule loadGroup in loadGroups)
            {
                List<Module> modules = loadGroup.Modules.ToList();

                // The limit is read from the module that starts the group, through
                // loadGroup.ModuleWithSupply, not from the modules in it.
                ValueWithUnit maxSumCurrent400V = ProductService.GetArticlePropertyValue(loadGroup.ModuleWithSupply.Mlfb, "MaxSumCurrent400V");

                var resultLoadGroupMaxSumCurrent = new CalculationResult(maxSumCurrent400V.AsUnit(Unit.Ampere), maxSumCurrent400V.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var slot = loadGroup.ModuleWithSupply.GetSlotIncoming(solutionGraph);

                IEnumerable<ValueWithUnit> sumCurrents = modules.Select(module => module["SumCurrent400V"] as string)
                    .ToValueWithUnits(Unit.Ampere);
                // The sequence is materialised once, so the sum and the completeness test below
                // read the same values.
                IList<ValueWithUnit> sumCurrentList = sumCurrents as IList<ValueWithUnit> ?? sumCurrents.ToList();

                ValueWithUnit sum = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(sumCurrentList, Unit.Ampere).ValueWithUnit.AsUnit(Unit.Ampere);
                // The current cell counts as Complete when at least one module in the group has a
                // SumCurrent400V value.
                var allComplete = sumCurrentList.Any(x => !x.IsNull);

                dataTable.Rows.Add(new CalculationResult(ValueWithUnit.Create(loadGroup.Count, Unit.Number)),
                    new CalculationResult(ValueWithUnit.Create(slot.Name, Unit.String)),
                    new CalculationResult(sum, allComplete ? CalculationStatus.Complete : CalculationStatus.Incomplete), resultLoadGroupMaxSumCurrent);
            }
        }
        else
        {
            // This single advice column takes the place of the four group columns, so a consumer
            // can tell from the columns whether any 400 V group exists.
            dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.AdviceNoLoadGroup", typeof(CalculationResult)));
            dataTable.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
        }

        return new CalculationResult(dataTable);
    }

    /// <summary>
    /// Decides whether adding the module nextModuleMlfb at the given slot would exceed the 400 V
    /// group's limit. It walks the slots before the given slot toward lower indices until it
    /// reaches a Module400V module with an Infeed accessory. That module's MaxSumCurrent400V
    /// becomes the limit. It returns true when the collected SumCurrent400V values plus half of the
    /// new module's SumCurrent400V exceed the limit.
    /// </summary>
    public static bool CalculateLoadGroup400VIsFull(Device currentDevice, ISolutionGraph solutionGraph, Slot slot, string nextModuleMlfb,
        IProductService productService)
    {
        // The walk starts one index below the slot's position. For a slot at position 5, indices
        // 4, 3, 2 and 1 are visited, unless the supplying module is found first.
        var slotIndex = slot.SlotPositionInRack - 1;

        var previousLoadGroupModules = new List<Module>();
        // This flag is true until a supplying module is found. Once it turns false, the while loop
        // ends, and it stays ended for the later racks.
        var loadGroupPowerModuleIsFull = true;
        // If no supplying module is found, the limit stays 0.0, so any positive calculated sum
        // reports the group as full.
        var loadGroupPowerModuleMaxSum = 0.0;

        foreach (Rack rack in solutionGraph.GetRacks(currentDevice))
        {
            while (loadGroupPowerModuleIsFull && slotIndex > 0)
            {
                Slot? previousSlot = solutionGraph.GetSlot(rack, slotIndex);
                Module? previousModule = solutionGraph.GetModule(previousSlot);
                if (null != previousModule)
                {
                    // The supplying module found here is also added to the collected list below,
                    // so its own SumCurrent400V counts toward the sum.
                    if (productService.IsMemberOfArticleGroup(previousModule.Mlfb, "Module400V") && ModuleHasSupplyPlug(previousModule, solutionGraph, productService))
                    {
                        loadGroupPowerModuleMaxSum = productService.GetArticlePropertyValue(previousModule.Mlfb, "MaxSumCurrent400V").AsDouble();
                        loadGroupPowerModuleIsFull = false;
                    }

                    // A module already collected is skipped, and the walk still moves on to the
                    // next slot.
                    if (previousLoadGroupModules.Contains(previousModule))
                    {
                        slotIndex--;
                        continue;
                    }

                    previousLoadGroupModules.Add(previousModule);
                }

                slotIndex--;
            }
        }

        // A module without the SumCurrent400V setting counts as "0". The strings are parsed with
        // the invariant culture, so "1.5" means one and a half.
        var currentSum = previousLoadGroupModules.Sum(module => double.Parse(module["SumCurrent400V"] as string ?? "0", CultureInfo.InvariantCulture));
        ValueWithUnit valueWithUnitNextModuleMlfb = productService.GetArticlePropertyValue(nextModuleMlfb, "SumCurrent400V");
        // Worked example: if the collected modules sum to 3.0, the new module's SumCurrent400V is
        // 2.0 and the limit is 3.5, then 3.0 + 1.0 = 4.0. Because 3.5 < 4.0, the method returns
        // true.
        var nextModuleCurrent = valueWithUnitNextModuleMlfb.AsDouble() / 2.0;
        var calculatedSum = currentSum + nextModuleCurrent;

        return loadGroupPowerModuleMaxSum < calculatedSum;
    }

    /// <summary>
    /// The 24 V load-group summary has one row per group from GetLoadGroups. Each row holds the
    /// group number, the slot name of the supplying module, the summed current of its relevant
    /// modules and the supplying module's MaxSumCurrent. Without any group, the same single advice
    /// column as in the 400 V summary is returned.
    /// </summary>
    private CalculationResult CalculateLoadGroupCurrent(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var dataTable = new DataTable();
        List<LoadGroupModule> loadGroups = GetLoadGroups(currentDevice, solutionGraph, ProductService).ToList();

        if (loadGroups.Count > 0)
        {
            dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Count", typeof(CalculationResult)));
            dataTable.Columns.Add(new DataColumn("MDC.CO.Slot", typeof(CalculationResult)));
            dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Current", typeof(CalculationResult)));
            dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Max", typeof(CalculationResult)));

            foreach (LoadGroupModule loadGroup in loadGroups)
            {
                List<Module> modules = loadGroup.Modules.Where(IsRelevantForCurrentCalculation).ToList();

                // The group limit comes from the supplying module's MaxSumCurrent. A missing value
                // makes only the Max cell Incomplete.
                ValueWithUnit maxSumCurrent = ProductService.GetArticlePropertyValue(loadGroup.ModuleWithSupply.Mlfb, "MaxSumCurrent");
                ValueWithUnit maxCurrent = maxSumCurrent;
                ValueWithUnit moduleCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
                var allComplete = true;
                // This list holds the modules that are not in RelayOutputModule. Their SumCurrent
                // settings are summed.
                List<Module> relayModules = modules.Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, "RelayOutputModule")).ToList();
                if (relayModules.Any())
                {
                    CalculationResult sumCurrent = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(relayModules.Select(module => module["SumCurrent"] as string)
                        .ToValueWithUnits(Unit.Ampere), Unit.Ampere);

                    moduleCurrent += sumCurrent.ValueWithUnit;
                    // The status follows the last sum that ran. When the group has motor starters,
                    // their sum's completeness replaces the value set here.
                    allComplete = sumCurrent.IsCompleted;
                }

                var motorStarterModules = modules.Where(item => ProductService.IsMemberOfArticleGroup(item.Mlfb, "MotorStarter")).ToList();
                if (motorStarterModules.Any())
                {
                    // Motor starters add their CurrentConsumtion article property, as in the
                    // per-module detail table.
                    CalculationResult motorStarterModuleCurrent = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                        motorStarterModules.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumtion")), Unit.Ampere);
                    ValueWithUnit sum = motorStarterModuleCurrent.ValueWithUnit;
                    allComplete = motorStarterModuleCurrent.IsCompleted;

                    moduleCurrent += sum;
                }

                // Modules with an EncoderCurrent setting add it in milliampere. The row total is
                // converted to Ampere with AsUnit when it is written.
                foreach (Module module in modules.Where(item => item["EncoderCurrent"] != null))
                {
                    moduleCurrent += ValueWithUnit.Create(module["EncoderCurrent"] as string, Unit.MilliAmpere);
                }

                Slot slot = loadGroup.ModuleWithSupply.GetSlotIncoming(solutionGraph);
                dataTable.Rows.Add(new CalculationResult(ValueWithUnit.Create(loadGroup.Count, Unit.Number)),
                    new CalculationResult(ValueWithUnit.Create(slot.Name, Unit.String)),
                    new CalculationResult(moduleCurrent.AsUnit(Unit.Ampere), allComplete ? CalculationStatus.Complete : CalculationStatus.Incomplete),
                    new CalculationResult(maxCurrent.AsUnit(Unit.Ampere), maxSumCurrent.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete));
            }
        }
        else
        {
            dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.AdviceNoLoadGroup", typeof(CalculationResult)));
            dataTable.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
        }

        return new CalculationResult(dataTable);
    }

    /// <summary>
    /// The maximum input space is the MaxAdressSpaceInput of the first interface module found.
    /// Without an interface module, a null Bit result with the default status is returned. A
    /// missing property gives an Incomplete result.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceInput(Device? currentDevice, ISolutionGraph? solutionGraph)
    {
        Article? interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);

        if (null == interfaceModule)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        ValueWithUnit maxAdressSpaceInput = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxAdressSpaceInput");

        if (maxAdressSpaceInput.IsNull)
        {
            return new CalculationResult(maxAdressSpaceInput, CalculationStatus.Incomplete);
        }

        return new CalculationResult(maxAdressSpaceInput);
    }

    /// <summary>
    /// This is the output counterpart, reading MaxAdressSpaceOutput from the same interface module.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        Article? interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);

        if (null == interfaceModule)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        ValueWithUnit maxAdressSpaceOutput = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxAdressSpaceOutput");

        if (maxAdressSpaceOutput.IsNull)
        {
            return new CalculationResult(maxAdressSpaceOutput, CalculationStatus.Incomplete);
        }

        return new CalculationResult(maxAdressSpaceOutput);
    }

    /// <summary>
    /// The L1 limit is the interface module's CurrentSupplyL1. A null value is returned without
    /// being marked Incomplete.
    /// </summary>
    private CalculationResult CalculateMaxCurrentL1(Device? device, ISolutionGraph solutionGraph)
    {
        Article? interfaceModule = GetInterfaceModule(device, solutionGraph);

        if (null == interfaceModule)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
        }

        ValueWithUnit currentMax = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "CurrentSupplyL1");

        return new CalculationResult(currentMax);
    }

    /// <summary>
    /// The maximum module count is the interface module's MaxModuleCount, marked Incomplete when
    /// that property is missing.
    /// </summary>
    private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph? solutionGraph)
    {
        Article? interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);

        if (null == interfaceModule)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
        }

        ValueWithUnit maxModuleCount = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxModuleCount");

        if (maxModuleCount.IsNull)
        {
            return new CalculationResult(maxModuleCount, CalculationStatus.Incomplete);
        }

        return new CalculationResult(maxModuleCount);
    }

    /// <summary>
    /// Counts plugged modules that are not in the interface, brake-control or distance groups,
    /// matching the rows of CalculateDetailsModuleCount. A null device or graph gives a null Number
    /// result.
    /// </summary>
    private CalculationResult CalculateModuleCount(Device? device, ISolutionGraph? solutionGraph)
    {
        if (null == device)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
        }

        if (solutionGraph == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
        }

        return new CalculationResult(ValueWithUnit.Create(device.GetArticlesPluggedInRacks<Module>(solutionGraph)
            .Where(m =>
                !ProductService.IsMemberOfArticleGroup(m.Mlfb, "Interfacemodule") && !ProductService.IsMemberOfArticleGroup(m.Mlfb, "BrakeControl") &&
                !ProductService.IsMemberOfArticleGroup(m.Mlfb, "DistanceModule")).Count(), Unit.Number));
    }

    /// <summary>
    /// When a Terminalmodule accessory is attached, a module's height is that terminal's height
    /// plus the first AdditionalTerminal and the first pen block, if present. Otherwise it is the
    /// module's own Height. For example, a terminal of 100 and an additional terminal of 20 give
    /// 120 in the property's unit.
    /// </summary>
    private ValueWithUnit CalculateModuleHeight(ISolutionGraph? solutionGraph, Module countModule)
    {
        ValueWithUnit totalModuleHeight;
        var accessories = solutionGraph.GetAccessories(countModule).ToList();
        if (accessories.Any(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "Terminalmodule")))
        {
            // Only the first matching terminal is used, even when more than one is attached.
            Accessory terminalModule = accessories.First(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "Terminalmodule"));
            totalModuleHeight = ProductService.GetArticlePropertyValue(terminalModule.Mlfb, "Height");

            if (accessories.Any(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "AdditionalTerminal")))
            {
                Accessory additionalTerminal = accessories.First(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "AdditionalTerminal"));
                totalModuleHeight += ProductService.GetArticlePropertyValue(additionalTerminal.Mlfb, "Height");
            }

            // Pen blocks are recognised by their Mlfb in a fixed list, not by an article group.
            if (accessories.Any(accessory => Mlfbs.Et200S.GetAllPenBlocks.Contains(accessory.Mlfb)))
            {
                Accessory penBlock = accessories.First(accessory => Mlfbs.Et200S.GetAllPenBlocks.Contains(accessory.Mlfb));
                totalModuleHeight += ProductService.GetArticlePropertyValue(penBlock.Mlfb, "Height");
            }
        }
        else
        {
            totalModuleHeight = ProductService.GetArticlePropertyValue(countModule.Mlfb, "Height");
        }

        return totalModuleHeight;
    }

    private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService);
    }

    /// <summary>
    /// Turns a choice module's configured address space into a string. The first matching group
    /// wins, in this order: SerialInterface, IoLinkMaster, AdjustableAddressSpace, CANOpen. A
    /// module in none of them gives null. The string is later resolved by GetAddressSpaceByte.
    /// </summary>
    private static string? GetAddressSpaceByGroup(IEnumerable<string> moduleGroups, Module module)
    {
        object? addressSpace;
        IList<string> moduleGroupList = moduleGroups as IList<string> ?? moduleGroups.ToList();
        if (moduleGroupList.Contains("SerialInterface"))
        {
            addressSpace = module.GetProperty("AddressSpaceSerialInterface");
        }
        else if (moduleGroupList.Contains("IoLinkMaster"))
        {
            // IO-Link masters store input and output separately, so both are packed into one
            // "prefix:input:output" string. This branch never returns null, even when both
            // settings are missing.
            var addressSpaceInput = module.GetProperty("AddressSpaceIoLinkMasterInput");
            var addressSpaceOutput = module.GetProperty("AddressSpaceIoLinkMasterOutput");
            addressSpace = $"{AddressSpaceIoLinkMaster}:{addressSpaceInput}:{addressSpaceOutput}";
        }
        else if (moduleGroupList.Contains("AdjustableAddressSpace"))
        {
            addressSpace = module.GetProperty("AdjustedAddressSpace");
        }
        else if (moduleGroupList.Contains("CANOpen"))
        {
            addressSpace = module.GetProperty("AddressSpaceCanOpen");
        }
        else
        {
            addressSpace = null;
        }

        // A null property gives null, and other values go through ToString, so a non-string
        // setting is compared by its text.
        return addressSpace?.ToString();
    }

    /// <summary>
    /// Resolves a choice string into bytes for one direction. "Full" returns the module's fixed
    /// space for that direction. An IO-Link string is split into its parts. Anything else,
    /// including null, goes to the public byte-setting switch.
    /// </summary>
    private static ValueWithUnit GetAddressSpaceByte(string? addressSpaceByteString, string inputOrOutput, ValueWithUnit moduleAddressSpace)
    {
        // "Full" only applies when the fixed value exists. Otherwise the string falls through and
        // the switch below maps it to 0 byte.
        if (addressSpaceByteString == "Full" && !moduleAddressSpace.IsNull)
        {
            return moduleAddressSpace;
        }

        // Worked example: the string "AddressSpaceIoLinkMaster:2:4" splits into three parts, which
        // gives 2 byte for Input and 4 byte for Output.
        if (addressSpaceByteString?.StartsWith(AddressSpaceIoLinkMaster) == true)
        {
            string[] addressSpaceIoLink = addressSpaceByteString.Split(':');
            // Any other number of parts gives 0 byte. Convert.ToInt32 treats an empty part as 0.
            if (3 != addressSpaceIoLink.Length)
            {
                return ValueWithUnit.Create(0, Unit.Byte);
            }

            switch (inputOrOutput)
            {
                case Input:
                    return ValueWithUnit.Create(Convert.ToInt32(addressSpaceIoLink[1]), Unit.Byte);
                case Output:
                    return ValueWithUnit.Create(Convert.ToInt32(addressSpaceIoLink[2]), Unit.Byte);
                default:
                    throw new ArgumentOutOfRangeException(nameof(inputOrOutput), inputOrOutput, "Invalid value(VALUE: " + inputOrOutput + ")");
            }
        }

        return GetAddressSpaceByte(addressSpaceByteString, inputOrOutput);
    }

    /// <summary>
    /// Maps a named byte setting to the bytes it takes in one direction. Symmetric settings such as
    /// "8Byte" or "8ByteInput8ByteOutput" give the same count for both. One-sided settings give
    /// their count only for the matching direction. Unknown strings give 0.
    /// </summary>
    public static ValueWithUnit GetAddressSpaceByte(string addressSpaceByteString, string inputOrOutput)
    {
        // Worked example: "1ByteOutput" returns 1 for Output and 0 for Input. "4ByteInput" returns
        // 4 for Input and 0 for Output. Any inputOrOutput other than Input is treated as the
        // output side.
        var addressSpace = addressSpaceByteString switch
        {
            "4Byte" => 4,
            "8Byte" => 8,
            "16Byte" => 16,
            "32Byte" => 32,
            "1ByteInput" => inputOrOutput == Input ? 1 : 0,
            "1ByteOutput" => inputOrOutput == Input ? 0 : 1,
            "1ByteInput1ByteOutput" => 1,
            "4ByteInput" => inputOrOutput == Input ? 4 : 0,
            "4ByteOutput" => inputOrOutput == Input ? 0 : 4,
            "4ByteInput4ByteOutput" => 4,
            "8ByteInput8ByteOutput" => 8,
            "16ByteInput16ByteOutput" => 16,
            "32ByteInput32ByteOutput" => 32,
            _ => 0
        };

        return ValueWithUnit.Create(addressSpace, Unit.Byte);
    }

    /// <summary>
    /// Maps a power module's setting to its bytes. "Statusbyte" gives 1 byte on the input side
    /// only. "Optionshandling" gives 8 in both directions, and the combined setting gives 9 in
    /// both. A null or unknown setting gives 0.
    /// </summary>
    private static ValueWithUnit GetAddressSpaceByteForPowerModule(string addressSpaceByteString, string inputOrOutput)
    {
        var addressSpace = addressSpaceByteString switch
        {
            "Statusbyte" => inputOrOutput == Input ? 1 : 0,
            "Optionshandling" => 8,
            "StatusbyteAndOptionshandling" => 9,
            _ => 0
        };

        return ValueWithUnit.Create(addressSpace, Unit.Byte);
    }

    /// <summary>
    /// Returns the first plugged module in the Interfacemodule group, or null. Every Max...
    /// calculation and the L1 current read their limits from this one module.
    /// </summary>
    private Article? GetInterfaceModule(Device? currentDevice, ISolutionGraph? solutionGraph)
    {
        var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(currentDevice, new List<string> { "Interfacemodule" }, solutionGraph, ProductService, false);
        return modules?.FirstOrDefault();
    }

    /// <summary>
    /// Splits the racks into 24 V load groups. A power module or compact interface module that is
    /// not a contact multiplier starts a new group numbered from 1. Modules in the listed groups
    /// are collected into the current group's Modules until the next group starts. The starting
    /// module is collected as well when it is itself in the listed groups.
    /// </summary>
    public static IEnumerable<LoadGroupModule> GetLoadGroups(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        var loadGroupModules = new List<LoadGroupModule>();
        var loadGroupIndex = 0;

        var modules = new List<Module>();
        var moduleGroups = new List<string>
        {
            "ElectronicModule",
            "FunctionModule",
            "IoLinkMaster",
            "PowermoduleElectronic",
            "Reservemodule",
            "InterfacemoduleCompact",
            "MotorStarter",
            "PowermoduleMotorstarter"
        };

        IEnumerable<Rack> racks = solutionGraph!.GetRacks(currentDevice!);

        foreach (Rack rack in racks)
        {
            // Only slots that report a plugged module are visited. PluggedModule may still return
            // null, and such slots are skipped below.
            foreach (Slot pluggedSlot in solutionGraph.GetSlots(rack).Where(slotItem => slotItem.HasModule(solutionGraph)))
            {
                Module? module = pluggedSlot.PluggedModule(solutionGraph);

                if (null == module)
                {
                    continue;
                }

                List<string> moduleGroupNames = productService.GetArticleGroupNames(module.Mlfb).ToList();
                // A starting module closes the previous group by handing it the collected list. A
                // group that collected nothing keeps the Modules value it was constructed with.
                if ((moduleGroupNames.Contains("Powermodule") || moduleGroupNames.Contains("InterfacemoduleCompact")) &&
                    !moduleGroupNames.Contains("ContactMultiplier"))
                {
                    if (modules.Count > 0 && loadGroupIndex > 0)
                    {
                        loadGroupModules[loadGroupIndex - 1].Modules = modules;
                    }

                    modules = new List<Module>();

                    loadGroupIndex++;
                    loadGroupModules.Add(new LoadGroupModule(module, loadGroupIndex));
                }

                // Modules outside the listed groups neither start nor join a group. Modules seen
                // before the first starting module are dropped, because the list is replaced when
                // the first group starts.
                if (!moduleGroupNames.Intersect(moduleGroups).Any())
                {
                    continue;
                }

                modules.Add(module);
            }
        }

        // The last group only receives its modules here, after the walk ends.
        if (modules.Count != 0 && loadGroupIndex > 0)
        {
            loadGroupModules[loadGroupIndex - 1].Modules = modules;
        }

        return loadGroupModules;
    }

    /// <summary>
    /// Splits the racks into 400 V load groups. A motor starter, distance module or brake-control
    /// module with an Infeed accessory starts a group. Following modules of those groups join it,
    /// including the starting module itself. A module outside those groups closes the current run
    /// of modules.
    /// </summary>
    public static IEnumerable<LoadGroupModule> GetLoadGroups400V(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        var loadGroupModules = new List<LoadGroupModule>();
        var loadGroupIndex = 0;

        var modules = new List<Module>();

        var moduleGroups = new List<string>
        {
            "MotorStarter",
            "DistanceModule",
            "BrakeControl"
        };

        IEnumerable<Rack> racks = solutionGraph!.GetRacks(currentDevice!);

        foreach (Rack rack in racks)
        {
            // Unlike the 24 V grouping, every slot is visited, and empty ones are skipped by the
            // null check.
            foreach (Slot slot in solutionGraph.GetSlots(rack))
            {
                Module? module = solutionGraph.GetModule(slot);

                if (null == module)
                {
                    continue;
                }

                List<string> moduleGroupNames = productService.GetArticleGroupNames(module.Mlfb).ToList();
                // Example sequence: starter with infeed, starter, brake control, digital module.
                // Group 1 receives the first three modules. The digital module hands over the list
                // and resets it.
                if (moduleGroupNames.Intersect(moduleGroups).Any() && ModuleHasSupplyPlug(module, solutionGraph, productService))
                {
                    if (modules.Count > 0 && loadGroupIndex > 0)
                    {
                        loadGroupModules[loadGroupIndex - 1].Modules = modules;
                    }

                    modules = new List<Module>();
                    loadGroupIndex++;
                    loadGroupModules.Add(new LoadGroupModule(module, loadGroupIndex));
                }

                // A non-400 V module hands the collected list to the current group and starts an
                // empty list, so it interrupts the run.
                if (!moduleGroupNames.Intersect(moduleGroups).Any())
                {
                    if (modules.Count > 0 && loadGroupIndex > 0)
                    {
                        loadGroupModules[loadGroupIndex - 1].Modules = modules;
                    }

                    modules = new List<Module>();
                    continue;
                }

                modules.Add(module);
            }
        }

        // Modules still collected after the last slot go to the last group. This requires at least
        // one group and a non-empty list.
        if (loadGroupModules.Count >= loadGroupIndex && loadGroupIndex > 0 && modules.Any())
        {
            loadGroupModules[loadGroupIndex - 1].Modules = modules;
        }

        return loadGroupModules;
    }

    /// <summary>
    /// Rebuilds all 400 V load groups on each call and tests whether the module is in any group's
    /// Modules. Supplying modules count as members, because each group collects its own starting
    /// module.
    /// </summary>
    public static bool IsMemberOf400VLoadGroup(Module module, Device? device, ISolutionGraph solutionGraph, IProductService productService)
    {
        IEnumerable<LoadGroupModule> loadGroups = GetLoadGroups400V(device, solutionGraph, productService);
        return loadGroups.Any(lg => lg.Modules.Contains(module));
    }

    /// <summary>
    /// A module has a supply plug when any accessory attached to it in the graph is in the Infeed
    /// article group. A null accessory sequence counts as no plug.
    /// </summary>
    private static bool ModuleHasSupplyPlug(Module? module, ISolutionGraph solutionGraph, IProductService productService)
    {
        IEnumerable<Accessory>? accessories = solutionGraph.GetAccessories(module);
        return null != accessories && accessories.Any(ac => productService.IsMemberOfArticleGroup(ac.Mlfb, "Infeed"));
    }
}
