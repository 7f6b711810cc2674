/*
 * Turns configurator rows from a graph model into module rows, each with a module type, an order
 * code, a module count and target and actual signal counts, and sums the address space those rows
 * use. Central rows come from the central modules list, and decentral rows come from each
 * periphery unit, where a unit's rows repeat by its selected factor. Each source splits rows into
 * IO, failsafe and other groups. IO and failsafe rows add the system or unit reserve before they
 * are sized against the per-module signal counts read from the service; other rows get no reserve.
 * Failsafe rows are sized under their plain type and then renamed to the failsafe type.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper;

internal static class ModuleRowDataHelper
{
    /// <summary>
    /// Renames the type of every failsafe row after sizing. A failsafe row whose type is not one of
    /// these four keys makes the indexer throw KeyNotFoundException.
    /// </summary>
    private static readonly IDictionary<string, string> FailsafeModuleTypesMapping = new Dictionary<string, string>
    {
            { "PlantConfigurator.ModuleTypes.DigitalInput", "PlantConfigurator.ModuleTypes.FailsafeDigitalInput" },
            { "PlantConfigurator.ModuleTypes.DigitalOutput", "PlantConfigurator.ModuleTypes.FailsafeDigitalOutput" },
            { "PlantConfigurator.ModuleTypes.AnalogInput", "PlantConfigurator.ModuleTypes.FailsafeAnalogInput" },
            { "PlantConfigurator.ModuleTypes.DigitalInputOutput", "PlantConfigurator.ModuleTypes.FailsafeDigitalInputOutput" }
    };

    /// <summary>
    /// Sort rank for rows within one group. Every row type reaching GetModuleRowData must be a key
    /// here, or the OrderBy key selector throws.
    /// </summary>
    private static readonly IDictionary<string, int> ModuleTypeOrdering = new Dictionary<string, int>
    {
        // Digital modules
        { "PlantConfigurator.ModuleTypes.DigitalInput", 0 },
        { "PlantConfigurator.ModuleTypes.DigitalOutput", 1 },
        { "PlantConfigurator.ModuleTypes.DigitalInputOutput", 2 },
        // Analog modules
        { "PlantConfigurator.ModuleTypes.AnalogInput", 3 },
        { "PlantConfigurator.ModuleTypes.AnalogOutput", 4 },
        { "PlantConfigurator.ModuleTypes.AnalogInputOutput", 5 },
        // Failsafe modules
        { "PlantConfigurator.ModuleTypes.FailsafeDigitalInput", 6 },
        { "PlantConfigurator.ModuleTypes.FailsafeDigitalOutput", 7 },
        { "PlantConfigurator.ModuleTypes.FailsafeDigitalInputOutput", 8 },
        { "PlantConfigurator.ModuleTypes.FailsafeAnalogInput", 9 },
        // Technology and Communication modules
        { "PlantConfigurator.ModuleTypes.Technology", 10 },
        { "PlantConfigurator.ModuleTypes.Communication", 11 },
        { "PlantConfigurator.ModuleTypes.ValveTerminal", 12 },
        { "PlantConfigurator.ModuleTypes.FrequencyConverter", 13 },
        { "PlantConfigurator.ModuleTypes.MotorStarter", 14 },
        { "PlantConfigurator.ModuleTypes.Rfid", 15 }
    };

    /// <summary>
    /// Applies a percentage reserve and rounds up to a whole signal, so the result is the ceiling
    /// of count * (100 + reservePercent) / 100.
    /// </summary>
    private static int AddReserveToCount(int count, int reservePercent)
    {
        var productOfCounts = count * (reservePercent + 100);
        var integerDivisionToCount = productOfCounts / 100;
        var rest = productOfCounts % 100;
        // Any remainder adds one, for example count 10 and reserve 15 give 1150, then 11 with rest
        // 50, so 12.
        var countWithReserve = rest == 0 ? integerDivisionToCount : integerDivisionToCount + 1;
        return countWithReserve;
    }

    /// <summary>
    /// Sizes an input-only row: the reserved count is spread over modules that each offer signalCnt
    /// channels.
    /// </summary>
    private static void CalculateCountsInput(ServiceWrapper service, ModuleRowData result, int reserve, int count)
    {
        var countWithReserve = AddReserveToCount(count, reserve);

        var signalCnt = GetSignalCountOrZero(service, result.Mlfb,
                DatabaseMappings.ModuleTypeSignalCountPropertyMapping[result.ModuleType]);
        // A missing property also yields 0 through GetSignalCountOrZero, so an order code without
        // the count property fails here, not with a division by zero.
        if (signalCnt == 0)
            throw new PlantConfiguratorException("Sum of signal counts is 0 for mlfb: " + result.Mlfb);

        var moduleSignalCnt = signalCnt;
        // With 12 reserved signals and 8 channels per module this gives 2 modules, so the actual
        // count is 16.
        var moduleCnt = DivideAndRoundUp(countWithReserve, moduleSignalCnt);
        result.TargetSignalCountInput  = countWithReserve;
        result.ActualSignalCountInput  = moduleCnt * signalCnt;
        result.ActualMixedSignalCount = 0;
        result.ModuleCount             = moduleCnt;
    }

    /// <summary>
    /// Sizes a row that serves both directions: count1 is the input demand and count2 the output
    /// demand. Each module offers dedicated input channels, dedicated output channels and mixed
    /// channels that can serve either side.
    /// </summary>
    private static void CalculateCountsMixed(ServiceWrapper service, ModuleRowData result, int reserve, int count1, int count2)
    {
        var countWithReserve1 = AddReserveToCount(count1, reserve);
        var countWithReserve2 = AddReserveToCount(count2, reserve);

        // Load the signal count and the mixed signal count and adjust the signal count to the module free range
        var signalCntInput = GetSignalCountOrZero(service, result.Mlfb,
                DatabaseMappings.MixedModuleTypeInputCountPropertyMapping[result.ModuleType]);
        var signalCntOutput = GetSignalCountOrZero(
                service,
                result.Mlfb,
                DatabaseMappings.MixedModuleTypeOutputCountPropertyMapping[result.ModuleType]);
        var mixedSignalCnt = GetSignalCountOrZero(service, result.Mlfb,
                DatabaseMappings.ModuleTypeMixedSignalCountPropertyMapping[result.ModuleType]);
        // Dedicated channels per direction are the property count minus the mixed channels,
        // clamped at zero.
        var moduleSignalCnt1 = signalCntInput;
        moduleSignalCnt1 -= mixedSignalCnt;
        var moduleSignalCnt3 = signalCntOutput - mixedSignalCnt;
        moduleSignalCnt1 = System.Math.Max(moduleSignalCnt1, 0);
        moduleSignalCnt3 = System.Math.Max(moduleSignalCnt3, 0);
        // Calculate the required module count by increasing the count until no more than mixedSignalCnt for the 2 counts are missing
        var moduleCnt = 0;
        // With no channels able to serve a direction whose count is above zero the loop condition
        // would stay true, so that case leaves the module count at 0 instead of looping forever.
        if ((countWithReserve1 == 0 || moduleSignalCnt1 + mixedSignalCnt != 0) &&
            (countWithReserve2 == 0 || moduleSignalCnt3 + mixedSignalCnt != 0))
        {
            // Adds modules until the inputs and outputs the dedicated channels cannot cover fit
            // into the mixed channels. Example: input 10, output 6 and mixed 4 give dedicated 6
            // and 2. With demands 14 and 5, one module leaves 8 + 3 = 11 > 4 and two leave 2 + 1 =
            // 3 <= 8, so the count is 2.
            while (System.Math.Max(0, countWithReserve1 - moduleCnt * moduleSignalCnt1) +
                   System.Math.Max(0, countWithReserve2 - moduleCnt * moduleSignalCnt3) >
                   moduleCnt * mixedSignalCnt)
                moduleCnt++;
        }
        result.TargetSignalCountInput = countWithReserve1;
        // Actual counts cover only dedicated channels, and the mixed channels are reported apart,
        // so the actual input and output counts may each fall below their targets.
        result.ActualSignalCountInput  = moduleCnt * moduleSignalCnt1;
        result.TargetSignalCountOutput        = countWithReserve2;
        result.ActualSignalCountOutput        = moduleCnt * moduleSignalCnt3;
        result.ActualMixedSignalCount = moduleCnt * mixedSignalCnt;
        result.ModuleCount             = moduleCnt;
    }

    private static void CalculateCountsOutput(ServiceWrapper service, ModuleRowData result, int reserve, int count)
    {
        var countWithReserve = AddReserveToCount(count, reserve);

        var signalCnt = GetSignalCountOrZero(service, result.Mlfb,
                DatabaseMappings.ModuleTypeSignalCountPropertyMapping[result.ModuleType]);
        if (signalCnt == 0)
            throw new PlantConfiguratorException("Sum of signal counts is 0 for mlfb: " + result.Mlfb);

        var moduleSignalCnt = signalCnt;
        var moduleCnt = DivideAndRoundUp(countWithReserve, moduleSignalCnt);
        result.TargetSignalCountOutput  = countWithReserve;
        result.ActualSignalCountOutput  = moduleCnt * signalCnt;
        result.ActualMixedSignalCount = 0;
        result.ModuleCount             = moduleCnt;
    }

    /// <summary>
    /// Builds one row, or null when the order code or module type is unset or both counts are zero.
    /// GetModuleRowData drops these nulls.
    /// </summary>
    private static ModuleRowData CreateModuleRowData(ServiceWrapper service, IGraph model,
        UserSelectionConfiguratorListElement moduleRow, int reserve)
    {
        var mlfbOption = StructureHelper.GetMlfbOption(model, moduleRow);
        var moduleTypeOption = StructureHelper.GetModuleTypeOption(model, moduleRow);
        if (!mlfbOption.HasValue || !moduleTypeOption.HasValue)
            return null;

        var count1 = StructureHelper.GetCountOption(model, moduleRow).GetValueOrDefault();
        var count2 = StructureHelper.GetCount2Option(model, moduleRow).GetValueOrDefault();
        if (count1 == 0 && count2 == 0)
            return null;
        var temperature = StructureHelper.IsTemperatureSelected(model, moduleRow);
        var connectionType = StructureHelper.GetSelectedConnectionType(model, moduleRow);
        var result = new ModuleRowData
        {
                ModuleType = moduleTypeOption.Value,
                Mlfb = mlfbOption.Value,
                Temperature = temperature,
                ConnectionType = connectionType
        };
        // The row's direction flags pick the sizing, and only the mixed case reads count2.
        if (result.IsInput && result.IsOutput)
        {
            CalculateCountsMixed(service, result, reserve, count1, count2);
        }
        else if (result.IsInput)
        {
            CalculateCountsInput(service, result, reserve, count1);
        }
        else if (result.IsOutput)
        {
            CalculateCountsOutput(service, result, reserve, count1);
        }
        else
        {
            // A row that is neither input nor output takes count1 as its module count directly,
            // with no reserve and no service lookup.
            result.ModuleCount = count1;
        }

        return result;
    }

    /// <summary>
    /// Integer ceiling division, for example 17 and 8 give 3. The callers keep the divisor above
    /// zero.
    /// </summary>
    private static int DivideAndRoundUp(int dividend, int divisor)
    {
        return dividend % divisor == 0 ? dividend / divisor : dividend / divisor + 1;
    }

    /// <summary>
    /// Sums each row's input and output address space over all rows and returns both totals as a
    /// pair.
    /// </summary>
    public static AddressSpacePair GetAddressSpace(ServiceWrapper service, IEnumerable<ModuleRowData> moduleRows, string deviceType)
    {
        // The sequence is materialized once because it is enumerated twice, and the lazy sequences
        // from GetModuleRowData would rebuild their rows and query the service again on each pass.
        var moduleRowsList = moduleRows as IList<ModuleRowData> ?? moduleRows.ToList();
        var inputAddressSpaces = moduleRowsList.Select(row => GetAddressSpaceInputByte(service, row, deviceType)).ToList();
        var outputAddressSpaces = moduleRowsList.Select(row => GetAddressSpaceOutputByte(service, row, deviceType)).ToList();
        // An empty row set keeps these null bit values as the totals.
        ValueWithUnit inputSum = ValueWithUnit.CreateNull(Unit.Bit);
        ValueWithUnit outputSum = ValueWithUnit.CreateNull(Unit.Bit);
        if (inputAddressSpaces.Any())
        {
            inputSum = inputAddressSpaces.Sum();
        }
        if (outputAddressSpaces.Any())
        {
            outputSum = outputAddressSpaces.Sum();
        }
        return new AddressSpacePair(inputSum, outputSum);
    }

    /// <summary>
    /// Picks one per-module input address space, testing technology first, then digital, then
    /// analog, and multiplies it by the module count. A row matching none of these multiplies the
    /// null bit value.
    /// </summary>
    public static ValueWithUnit GetAddressSpaceInputByte(ServiceWrapper service, ModuleRowData row, string deviceType)
    {
        var orderCode = new Cyravex.Business.SelectionTool.Model.Module(row.Mlfb);
        var sum = ValueWithUnit.CreateNull(Unit.Bit);
        if (row.IsTechnology)
        {
            sum += service.CalculateAddressSpaceTechnologyInput(orderCode, deviceType);
        }
        else if (row.IsDigitalInput)
        {
            sum += service.CalculateAddressSpaceDigitalInput(orderCode, deviceType);
        }
        else if (row.IsAnalogInput)
        {
            sum += service.CalculateAddressSpaceAnalogInput(orderCode, deviceType);
        }

        return sum * ValueWithUnit.Create(row.ModuleCount, Unit.Number);
    }

    /// <summary>
    /// Mirrors GetAddressSpaceInputByte for the output side, with the same test order and the same
    /// scaling by module count.
    /// </summary>
    public static ValueWithUnit GetAddressSpaceOutputByte(ServiceWrapper service, ModuleRowData row, string deviceType)
    {
        var orderCode = new Cyravex.Business.SelectionTool.Model.Module(row.Mlfb);
        var sum = ValueWithUnit.CreateNull(Unit.Bit);
        if (row.IsTechnology)
        {
            sum += service.CalculateAddressSpaceTechnologyOutput(orderCode, deviceType);
        }
        else if (row.IsDigitalOutput)
        {
            sum += service.CalculateAddressSpaceDigitalOutput(orderCode, deviceType);
        }
        else if (row.IsAnalogOutput)
        {
            sum += service.CalculateAddressSpaceAnalogOutput(orderCode, deviceType);
        }

        return sum * ValueWithUnit.Create(row.ModuleCount, Unit.Number);
    }

    /// <summary>
    /// Collects central rows in the order IO, failsafe, other. Each group is sorted on its own, so
    /// the result is not sorted by type as a whole.
    /// </summary>
    public static IEnumerable<ModuleRowData> GetCentralModuleRowData(ServiceWrapper service, IGraph model)
    {
        var result = new List<ModuleRowData>();
        // Without a control device type there are no central rows, so an empty list is returned.
        if (!StructureHelper.HasControlDeviceType(model))
            return result;

        var ioModuleRowData = GetCentralModulesIoModuleRowData(service, model);
        var failsafeModuleRowData = GetCentralModulesFailsafeModuleRowData(service, model);
        var otherModuleRowData = GetCentralModulesOtherModuleRowData(service, model);
        result.AddRange(ioModuleRowData);
        result.AddRange(failsafeModuleRowData);
        result.AddRange(otherModuleRowData);
        return result;
    }

    public static IEnumerable<ModuleRowData> GetCentralModulesFailsafeModuleRowData(ServiceWrapper service,
            IGraph model)
    {
        // Without the failsafe option selected, failsafe rows are skipped entirely.
        var hasSecondSystem = StructureHelper.GetFailsafeOption(model).Value;
        if (!hasSecondSystem)
            return Enumerable.Empty<ModuleRowData>();

        var reserve = StructureHelper.GetSystemReserve(model);
        var unit = StructureHelper.GetCentralModulesList(model);
        var units = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, unit);
        // ToList makes the renaming below stick: a lazy sequence would build fresh rows with the
        // plain types on the next enumeration. Sorting ran before the renaming, so these rows keep
        // the rank of their plain type.
        var moduleRowData = GetModuleRowData(service, model,
            units.Where(row => StructureHelper.IsScopeTypeModule(model, row, "PlantConfigurator.TableNames.FailsafeModules")), reserve).ToList();
        foreach (var moduleRow in moduleRowData)
        {
            var moduleType = moduleRow.ModuleType;
            moduleRow.ModuleType = FailsafeModuleTypesMapping[moduleType];
        }
        return moduleRowData;
    }

    public static IEnumerable<ModuleRowData> GetCentralModulesIoModuleRowData(ServiceWrapper service,
            IGraph model)
    {
        // IO rows use the system-wide reserve, while unit IO rows use the unit's own reserve.
        var reserve = StructureHelper.GetSystemReserve(model);
        var unit = StructureHelper.GetCentralModulesList(model);
        var units = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, unit);
        return GetModuleRowData(service, model,
            units.Where(row => StructureHelper.IsScopeTypeModule(model, row, "PlantConfigurator.TableNames.IoModules")), reserve);
    }

    public static IEnumerable<ModuleRowData> GetCentralModulesOtherModuleRowData(ServiceWrapper service,
            IGraph model)
    {
        var unit = StructureHelper.GetCentralModulesList(model);
        var units = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, unit);
        // Other modules are sized with a zero reserve.
        return GetModuleRowData(service, model,
            units.Where(row => StructureHelper.IsScopeTypeModule(model, row, "PlantConfigurator.TableNames.OtherModules")), 0);
    }

    /// <summary>
    /// Returns a lazy query, so each enumeration calls CreateModuleRowData again for every row.
    /// OrderBy is stable, so rows of equal type keep their configured order.
    /// </summary>
    private static IEnumerable<ModuleRowData> GetModuleRowData(ServiceWrapper service, IGraph model,
            IEnumerable<UserSelectionConfiguratorListElement> moduleRows, int reserve)
    {
        var listRows = moduleRows.Select(row => CreateModuleRowData(service, model, row, reserve))
                .Where(data => data != null).OrderBy(row => ModuleTypeOrdering[row.ModuleType]);
        return listRows;
    }

    /// <summary>
    /// Gathers units inside the device and then outside it, each only when its device type is
    /// present. Each unit's rows are repeated by the unit's selected factor.
    /// </summary>
    public static IEnumerable<ModuleRowData> GetModuleRowDataForAllUnits(ServiceWrapper service, IGraph model)
    {
        var units = new List<UserSelectionConfiguratorListElement>();

        if (StructureHelper.HasPeripheryInsideDeviceType(model))
            units.AddRange(StructureHelper.GetAllUnits(model, "DecentralModules"));

        if (StructureHelper.HasPeripheryOutsideDeviceType(model))
            units.AddRange(StructureHelper.GetAllUnits(model, "DecentralModulesOutside"));

        // A factor of 0 drops the unit's rows, and a negative factor makes Enumerable.Repeat throw
        // when the result is enumerated.
        return units.SelectMany(unit =>
                        RepeatData(GetModuleRowDataForUnit(service, model, unit),
                                StructureHelper.GetSelectedUnitFactor(model, unit)));
    }

    /// <summary>
    /// Concatenates one unit's IO, failsafe and other rows, with each group sorted separately.
    /// </summary>
    public static IEnumerable<ModuleRowData> GetModuleRowDataForUnit(ServiceWrapper service, IGraph model,
            UserSelectionConfiguratorListElement unit)
    {
        var result = new List<ModuleRowData>();
        result.AddRange(GetUnitIoModuleRowData(service, model, unit));
        result.AddRange(GetUnitFailsafeModuleRowData(service, model, unit));
        result.AddRange(GetUnitOtherModuleRowData(service, model, unit));
        return result;
    }

    /// <summary>
    /// Reads an integer property of the order code, treating an absent property as 0.
    /// </summary>
    private static int GetSignalCountOrZero(ServiceWrapper service, string mlfb, string countProperty)
    {
        return service.HasProperty(mlfb, countProperty) ? service.GetIntPropertyValue(mlfb, countProperty) : 0;
    }

    public static IEnumerable<ModuleRowData> GetUnitFailsafeModuleRowData(ServiceWrapper service, IGraph model,
            UserSelectionConfiguratorListElement unit)
    {
        var hasSecondSystem = StructureHelper.GetFailsafeOption(model).Value;
        if (!hasSecondSystem)
            return Enumerable.Empty<ModuleRowData>();

        // Uses the same flow as the central failsafe rows, with the unit's reserve and module
        // list. ToList keeps the renamed types for the same reason.
        var reserve = GetUnitReserve(model, unit);
        var moduleUnit = StructureHelper.GetUnitModulesList(model, unit);
        var units = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, moduleUnit);
        var moduleRowData = GetModuleRowData(service, model,
            units.Where(row => StructureHelper.IsScopeTypeModule(model, row, "PlantConfigurator.TableNames.FailsafeModules")), reserve).ToList();
        foreach (var moduleRow in moduleRowData)
        {
            var moduleType = moduleRow.ModuleType;
            moduleRow.ModuleType = FailsafeModuleTypesMapping[moduleType];
        }
        return moduleRowData;
    }

    public static IEnumerable<ModuleRowData> GetUnitIoModuleRowData(ServiceWrapper service, IGraph model,
            UserSelectionConfiguratorListElement unit)
    {
        // Uses the unit's own reserve from its UnitReserve child instead of the system reserve.
        var reserve = GetUnitReserve(model, unit);
        var moduleUnit = StructureHelper.GetUnitModulesList(model, unit);
        var units = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, moduleUnit);
        return GetModuleRowData(service, model,
            units.Where(row => StructureHelper.IsScopeTypeModule(model, row, "PlantConfigurator.TableNames.IoModules")), reserve);
    }

    public static IEnumerable<ModuleRowData> GetUnitOtherModuleRowData(ServiceWrapper service, IGraph model,
            UserSelectionConfiguratorListElement unit)
    {
        // Other rows of a unit are also sized with a zero reserve.
        var moduleUnit = StructureHelper.GetUnitModulesList(model, unit);
        var units = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, moduleUnit);
        return GetModuleRowData(service, model,
            units.Where(row => StructureHelper.IsScopeTypeModule(model, row, "PlantConfigurator.TableNames.OtherModules")), 0);
    }

    /// <summary>
    /// Reads the unit's UnitReserve child, which must be an optional int for the cast to succeed.
    /// </summary>
    private static int GetUnitReserve(IGraph model, UserSelectionConfiguratorBusinessObject unit)
    {
        return ((UserSelectionConfiguratorOptionalInt)UserSelectionConfiguratorHelper
                        .GetChild(model, unit, "UnitReserve")).GetValueOrDefault();
    }

    private static IEnumerable<ModuleRowData> RepeatData(IEnumerable<ModuleRowData> data, int factor)
    {
        // ToList builds the rows once, and the repeats then return the same object instances, so a
        // change to one row shows in every repetition.
        return Enumerable.Repeat(data.ToList(), factor).SelectMany(x => x);
    }
}
