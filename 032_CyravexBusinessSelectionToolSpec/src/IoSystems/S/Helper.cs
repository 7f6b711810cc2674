/*
 * Provides static helpers for an IO system: building a rack with numbered slots, sorting plugged
 * modules into load groups, and comparing two articles on catalogue data. The three load group
 * builders share one pattern. They walk the modules in slot order and add a new LoadGroupModule
 * when a starting module appears. They collect the following modules in a running list and write
 * that list to the latest group when the next group opens or the walk ends. Article group names
 * and property values come from IProductService; racks, slots, modules and accessories come from
 * ISolutionGraph. ModuleIsAllowedForPowerModule relies on GetVoltagePm to turn a power module
 * setting into a voltage and a voltage type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.S;

public static class Helper
{
    /// <summary>
    /// Default count for CreateSlotNames, so CreateRackAndSlots gives a rack with slots named "0"
    /// to "63".
    /// </summary>
    public const int DefaultSlotQuantity = 64;

    /// <summary>
    /// Checks whether the current module would overflow the width of the additional terminal on the
    /// group's ModuleWithSupply. The widths of the modules already in moduleList are added to the
    /// current module's width. Example: terminal 60, list 40, current 20 gives 60, so the module
    /// fits and the group closes; current 30 gives 70, so the result is true and the group closes.
    /// An empty list returns false with the group still open, so the module that opens a group
    /// always becomes its first member.
    /// </summary>
    private static bool AdditionalTerminalIsFull(Module module, LoadGroupModule loadGroupList, List<Module> moduleList, ISolutionGraph solutionGraph, IProductService productService, out bool loadGroupIsOpen)
    {
        // Starts as open so that every early return below keeps the group accepting modules.
        loadGroupIsOpen = true;

        if(!moduleList.Any())
        {
            return false;
        }

        Module? moduleWithSupply = loadGroupList.ModuleWithSupply;

        if(null == moduleWithSupply)
        {
            return false;
        }

        Accessory? supplyModuleAdditionalTerminal = solutionGraph.GetAccessories(moduleWithSupply).FirstOrDefault(ac => productService.IsMemberOfArticleGroup(ac.Mlfb, "AdditionalTerminal"));

        if(null == supplyModuleAdditionalTerminal)
        {
            return false;
        }

        // Modules without a width are skipped, and DefaultIfEmpty supplies a null meter value so
        // the sum still has an input when no width is known.
        ValueWithUnit moduleWidths = moduleList.Select(moduleInList => productService.GetArticlePropertyValue(moduleInList.Mlfb, "Width")).Where(x => x != null).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter)).Sum()!;
        ValueWithUnit widthOfCurrentModule = productService.GetArticlePropertyValue(module.Mlfb, "Width");
        ValueWithUnit widthOfSupplyModuleTerminal = productService.GetArticlePropertyValue(supplyModuleAdditionalTerminal.Mlfb, "Width");

        // An exact fit only closes the group: the module is still accepted, because the result
        // stays false.
        if(moduleWidths + widthOfCurrentModule == widthOfSupplyModuleTerminal)
        {
            loadGroupIsOpen = false;
        }

        if(moduleWidths + widthOfCurrentModule > widthOfSupplyModuleTerminal)
        {
            loadGroupIsOpen = false;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Creates the rack with a fixed article number on the device, with proposed order quantity 0
    /// and the RackLength property set to "Auto".
    /// </summary>
    public static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
    {
        Rack rackMlfd = solutionGraph.CreateRack(device, "6ES5710-8MA11");
        rackMlfd.ProposedOrderQuantity = 0;
        rackMlfd.AddProperty("RackLength", "Auto");
        return rackMlfd;
    }

    /// <summary>
    /// Needs CreateRack first because CreateSlots attaches the slot names to that rack.
    /// </summary>
    public static Rack CreateRackAndSlots(Device device, ISolutionGraph solutionGraph)
    {
        Rack rackMlfd = CreateRack(solutionGraph, device);
        IEnumerable<string> slotNames = CreateSlotNames();
        solutionGraph.CreateSlots(rackMlfd, slotNames);

        return rackMlfd;
    }

    /// <summary>
    /// Yields the indexes 0 to quantity-1 as decimal strings, lazily. Zero or a negative quantity
    /// yields nothing.
    /// </summary>
    public static IEnumerable<string> CreateSlotNames(int quantity = DefaultSlotQuantity)
    {
        if(quantity == 0)
        {
            yield break;
        }

        for(int i = 0; i < quantity; i++)
        {
            yield return $"{i:d}";
        }
    }

    /// <summary>
    /// Forms load groups over every rack and slot of the device, in graph order. A group opens only
    /// while none is open, at a module in one of the owner groups that carries an
    /// AdditionalTerminal accessory. Each module seen while a group is open is width-checked by
    /// AdditionalTerminalIsFull. A module that fits is collected. A module that does not fit marks
    /// the group full and is dropped, and the search for the next opening module resumes.
    /// </summary>
    public static IEnumerable<LoadGroupModule> GetAdditionalTerminal(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        bool loadGroupOpen = false;

        List<LoadGroupModule> loadGroupList = [];
        int loadGroupIndex = 0;
        List<Module> modulesWithAdditionalTerminal = [];

        List<string> additionalTerminalOwners =
        [
            "ElectronicModule",
            "FunctionModule",
            "IoLinkMaster",
            "Reservemodule"
        ];

        foreach(Rack rack in solutionGraph.GetRacks(currentDevice))
        {
            foreach(Slot slot in solutionGraph.GetSlots(rack))
            {
                Module? moduleInSlot = solutionGraph.GetModule(slot);

                if(null == moduleInSlot)
                {
                    continue;
                }

                List<string> articleGroupsOfModule = productService.GetArticleGroupNames(moduleInSlot.Mlfb).ToList();

                // The !loadGroupOpen test stops a terminal-carrying module inside an open group
                // from starting a new group; such a module is collected like any other.
                if(articleGroupsOfModule.Intersect(additionalTerminalOwners).Any()
                   && ModuleHasAdditionalTerminal(moduleInSlot, solutionGraph, productService)
                   && !loadGroupOpen)
                {
                    if(modulesWithAdditionalTerminal.Count > 0
                       && loadGroupIndex > 0)
                    {
                        // Hands the modules collected so far to the previous group before the
                        // running list is replaced for the new group.
                        loadGroupList[loadGroupIndex - 1].Modules = modulesWithAdditionalTerminal;
                    }

                    modulesWithAdditionalTerminal = [];
                    loadGroupIndex++;
                    loadGroupList.Add(new LoadGroupModule(moduleInSlot, loadGroupIndex));

                    loadGroupOpen = true;
                }

                // Modules outside any open group are ignored.
                if(!loadGroupOpen)
                {
                    continue;
                }

                // The module that has just opened the group is checked here as well, against an
                // empty list, so it is collected as the first member.
                if(AdditionalTerminalIsFull(moduleInSlot, loadGroupList[loadGroupIndex - 1], modulesWithAdditionalTerminal, solutionGraph, productService, out loadGroupOpen))
                {
                    loadGroupList[loadGroupIndex - 1].IsFull = true;

                    continue;
                }

                modulesWithAdditionalTerminal.Add(moduleInSlot);

                // An exact fit leaves the module added but flags the group full, so the next
                // terminal-carrying module can open a new group.
                if(!loadGroupOpen)
                {
                    loadGroupList[loadGroupIndex - 1].IsFull = true;
                }
            }
        }

        // The last group only receives its modules here, after the walk.
        if(loadGroupIndex > 0
           && modulesWithAdditionalTerminal.Any())
        {
            loadGroupList[loadGroupIndex - 1].Modules = modulesWithAdditionalTerminal;
        }

        return loadGroupList;
    }

    /// <summary>
    /// Returns the module plugged in slot 0 of the device's first rack from GetArticlesUnplugged,
    /// or null when there is no rack or no such slot.
    /// </summary>
    public static Module? GetInterfacemodule(Device device, ISolutionGraph solutionGraph)
    {
        Rack? rackIm = device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault();

        Slot? slot = rackIm?.GetSlot(0, solutionGraph);
        if(null == slot)
        {
            return null;
        }

        return slot.PluggedModule(solutionGraph);
    }

    /// <summary>
    /// Groups motor starter modules behind each power module of the "PowermoduleMotorstarter"
    /// group. That power module opens a group and, being in the relevant list, is collected as its
    /// first member. A module in none of the relevant groups ends collection: the current list is
    /// written to the latest group and reset. Relevant modules after it are then written to the
    /// same group again, which replaces the earlier Modules. Modules seen before the first power
    /// module are collected, but the list is dropped when the first group opens.
    /// </summary>
    public static IEnumerable<LoadGroupModule> GetLoadGroupsMotorStarter(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        List<LoadGroupModule> loadGroupList = [];
        int loadGroupIndex = 0;
        List<Module> modulesInLoadGroup = [];

        List<string> relevantModuleGroups =
        [
            "MotorStarter",
            "ContactMultiplier",
            "PowermoduleMotorstarter",
            "DistanceModule",
            "BrakeControl"
        ];

        foreach(Module module in currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph))
        {
            List<string> moduleArticleGroups = productService.GetArticleGroupNames(module.Mlfb).ToList();

            if(moduleArticleGroups.Contains("PowermoduleMotorstarter"))
            {
                if(modulesInLoadGroup.Count > 0
                   && loadGroupIndex > 0)
                {
                    loadGroupList[loadGroupIndex - 1].Modules = modulesInLoadGroup;
                }

                modulesInLoadGroup = [];
                loadGroupIndex++;
                loadGroupList.Add(new LoadGroupModule(module, loadGroupIndex));
            }

            if(!moduleArticleGroups.Intersect(relevantModuleGroups).Any())
            {
                if(modulesInLoadGroup.Count > 0
                   && loadGroupIndex > 0)
                {
                    loadGroupList[loadGroupIndex - 1].Modules = modulesInLoadGroup;
                }

                modulesInLoadGroup = [];
                continue;
            }

            modulesInLoadGroup.Add(module);
        }

        if(loadGroupIndex > 0
           && modulesInLoadGroup.Any())
        {
            loadGroupList[loadGroupIndex - 1].Modules = modulesInLoadGroup;
        }

        return loadGroupList;
    }

    /// <summary>
    /// Builds load groups for locally supplied modules; a device whose FailsafeType is "ProfiSafe"
    /// gets an empty result. ModuleForOpenSolutionLocalLoadGroup decides which modules open a
    /// group. A "PowermoduleConnectionPmx" module closes the group when its predecessor slot holds
    /// a module other than the fixed article number. While a group is open, every module that is
    /// not an "ElectronicModule" is collected, including the opening module itself.
    /// </summary>
    public static IEnumerable<LoadGroupModule> GetLoadGroupsSolutionLocal(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        bool loadGroupOpen = false;

        List<LoadGroupModule> loadGroupList = [];
        int loadGroupIndex = 0;
        List<Module> modulesWithLoadGroup = [];

        if(currentDevice["FailsafeType"] as string == "ProfiSafe")
        {
            return loadGroupList;
        }

        foreach(Module module in currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph))
        {
            if(ModuleForOpenSolutionLocalLoadGroup(module, solutionGraph, productService, out int variant))
            {
                if(modulesWithLoadGroup.Count > 0
                   && loadGroupIndex > 0)
                {
                    loadGroupList[loadGroupIndex - 1].Modules = modulesWithLoadGroup;
                }

                modulesWithLoadGroup = [];
                loadGroupIndex++;
                loadGroupList.Add(new LoadGroupModule(module, loadGroupIndex));

                loadGroupOpen = true;
            }

            if(productService.IsMemberOfArticleGroup(module.Mlfb, "PowermoduleConnectionPmx"))
            {
                // Passes true to GetPredecessorSlot and then reads the module plugged in the slot
                // it returns.
                Slot? predecessorSlot = module.GetSlotIncoming(solutionGraph).GetPredecessorSlot(solutionGraph, true);

                if(predecessorSlot != null)
                {
                    Module? moduleIn = predecessorSlot.PluggedModule(solutionGraph);

                    if(moduleIn != null
                       && moduleIn.Mlfb != "3RK1903-0BA00")
                    {
                        // The closing module is added here, so it is not added again below once
                        // loadGroupOpen is false.
                        modulesWithLoadGroup.Add(module);

                        if(modulesWithLoadGroup.Count > 0
                           && loadGroupIndex > 0)
                        {
                            loadGroupList[loadGroupIndex - 1].Modules = modulesWithLoadGroup;
                        }

                        modulesWithLoadGroup = [];
                        loadGroupOpen = false;
                    }
                }
            }

            // Electronic modules are never collected. A connection module whose predecessor is the
            // fixed article leaves the group open and is collected here.
            if(!productService.IsMemberOfArticleGroup(module.Mlfb, "ElectronicModule")
               && loadGroupOpen)
            {
                modulesWithLoadGroup.Add(module);
            }
        }

        if(loadGroupIndex > 0
           && modulesWithLoadGroup.Any())
        {
            loadGroupList[loadGroupIndex - 1].Modules = modulesWithLoadGroup;
        }

        return loadGroupList;
    }

    /// <summary>
    /// Returns four counts in a fixed order: digital inputs, digital outputs, analog inputs and
    /// analog outputs, each read through AsInt.
    /// </summary>
    public static IEnumerable<int> GetSignalCounts(IProductService productService, string mlfb)
    {
        int signalCount1, signalCount2, signalCount3, signalCount4;

        int digitalInputMpi = productService.GetArticlePropertyValue(mlfb, "DigitalInputCount").AsInt();
        int digitalOutputMpi = productService.GetArticlePropertyValue(mlfb, "DigitalOutputCount").AsInt();
        int analogInputMpi = productService.GetArticlePropertyValue(mlfb, "AnalogInputCount").AsInt();
        int analogOutputMpi = productService.GetArticlePropertyValue(mlfb, "AnalogOutputCount").AsInt();

        signalCount1 = digitalInputMpi;
        signalCount2 = digitalOutputMpi;
        signalCount3 = analogInputMpi;
        signalCount4 = analogOutputMpi;

        return new List<int> { signalCount1, signalCount2, signalCount3, signalCount4 };
    }

    /// <summary>
    /// Maps the six known power module settings to the voltage digits and "DC" or "AC". Example:
    /// "Ac230" gives "230" and "AC". Any other value, including null, gives two empty strings,
    /// which callers treat as unknown.
    /// </summary>
    public static string GetVoltagePm(string? pmVoltageString, out string voltageType)
    {
        switch(pmVoltageString)
        {
            case "Dc24":
                voltageType = "DC";
                return "24";
            case "Dc48":
                voltageType = "DC";
                return "48";
            case "Ac24":
                voltageType = "AC";
                return "24";
            case "Ac48":
                voltageType = "AC";
                return "48";
            case "Ac120":
                voltageType = "AC";
                return "120";
            case "Ac230":
                voltageType = "AC";
                return "230";
        }

        voltageType = string.Empty;
        return string.Empty;
    }

    public static bool IsCpuModule(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "Cpu");
    }

    /// <summary>
    /// Tests three opening rules in order, and the first match wins. Membership in a PmdF1, PmdF2
    /// or PmdF4 group gives variant 1. The fixed article number with a "PowermoduleConnectionPmx"
    /// module in the next slot also gives variant 1. The "PowermodulePmdFX1" group gives variant 2.
    /// Otherwise the result is false with variant 0.
    /// </summary>
    private static bool ModuleForOpenSolutionLocalLoadGroup(Module module, ISolutionGraph solutionGraph, IProductService productService, out int variant)
    {
        variant = 0;

        List<string> moduleGroupsGeneratingLoadGroupV1 =
        [
            "PowermodulePmdF1",
            "PowermodulePmdF2",
            "PowermodulePmdF4"
        ];

        List<string> moduleArticleGroups = productService.GetArticleGroupNames(module.Mlfb).ToList();

        if(moduleGroupsGeneratingLoadGroupV1.Intersect(moduleArticleGroups).Any())
        {
            variant = 1;
            return true;
        }

        // A missing slot, successor slot or successor module makes the pattern fail, so this rule
        // does not apply.
        if(module.Mlfb == "3RK1903-0BA00"
           && module.GetSlotIncoming(solutionGraph)?.GetSuccessorSlot(solutionGraph)?.PluggedModule(solutionGraph) is { } successorModule
           && productService.IsMemberOfArticleGroup(successorModule.Mlfb, "PowermoduleConnectionPmx"))
        {
            variant = 1;
            return true;
        }

        if(moduleArticleGroups.Contains("PowermodulePmdFX1"))
        {
            variant = 2;
            return true;
        }

        return false;
    }

    /// <summary>
    /// A null accessory sequence counts as having no additional terminal.
    /// </summary>
    private static bool ModuleHasAdditionalTerminal(Module module, ISolutionGraph solutionGraph, IProductService productService)
    {
        IEnumerable<Accessory>? plusConnectors = solutionGraph.GetAccessories(module);

        return plusConnectors?.Any(ac => productService.IsMemberOfArticleGroup(ac.Mlfb, "AdditionalTerminal")) == true;
    }

    /// <summary>
    /// Decides whether a module's catalogue voltages suit a power module. A module with no Voltage
    /// or no VoltageType values is allowed. Types "UC" or "AC/DC" expand to both AC and DC.
    /// Example: a module with 24 V and DC, on a power module set to "Dc24", is allowed; the same
    /// module with the setting "Ac230" is not.
    /// </summary>
    public static bool ModuleIsAllowedForPowerModule(string moduleMlfb, Module powerModule, IProductService productService)
    {
        List<ValueWithUnit> voltages = productService.GetArticlePropertyValues(moduleMlfb, "Voltage").ToList();
        if(!voltages.Any())
        {
            return true;
        }

        List<ValueWithUnit> voltageTypes = productService.GetArticlePropertyValues(moduleMlfb, "VoltageType").ToList();
        if(!voltageTypes.Any())
        {
            return true;
        }

        if(voltageTypes.Contains(ValueWithUnit.Create("UC")) || voltageTypes.Contains(ValueWithUnit.Create("AC/DC")))
        {
            voltageTypes = [ValueWithUnit.Create("AC"), ValueWithUnit.Create("DC")];
        }

        // A power module setting takes precedence over the power module's catalogue values, and
        // the first key is checked before the second. An unknown setting rejects the module.
        if(powerModule.ContainsKey("SupplyVoltage24V48Vdc"))
        {
            string voltagePm = GetVoltagePm(powerModule["SupplyVoltage24V48Vdc"] as string, out string voltageTypePm);

            if(string.IsNullOrEmpty(voltagePm) || string.IsNullOrEmpty(voltageTypePm))
            {
                return false;
            }

            return voltages.Contains(ValueWithUnit.Create(voltagePm, Unit.Volt))
                   && voltageTypes.Contains(ValueWithUnit.Create(voltageTypePm));
        }

        if(powerModule.ContainsKey("SupplyVoltage24V48Vdc230Vac"))
        {
            string voltagePm = GetVoltagePm(powerModule["SupplyVoltage24V48Vdc230Vac"] as string, out string voltageTypePm);

            if(string.IsNullOrEmpty(voltagePm) || string.IsNullOrEmpty(voltageTypePm))
            {
                return false;
            }

            return voltages.Contains(ValueWithUnit.Create(voltagePm, Unit.Volt))
                   && voltageTypes.Contains(ValueWithUnit.Create(voltageTypePm));
        }

        // Without a setting, the power module's own catalogue Voltage and VoltageType are used; if
        // either is missing, the module is rejected.
        List<ValueWithUnit> voltagesOutput = productService.GetArticlePropertyValues(powerModule.Mlfb, "Voltage").ToList();
        List<ValueWithUnit> voltageTypesOutput = productService.GetArticlePropertyValues(powerModule.Mlfb, "VoltageType").ToList();

        if(!voltageTypesOutput.Any() || !voltagesOutput.Any())
        {
            return false;
        }

        // A universal power module only needs one shared voltage; otherwise both a voltage and a
        // type must overlap.
        if(voltageTypesOutput.Contains(ValueWithUnit.Create("UC")) || voltageTypesOutput.Contains(ValueWithUnit.Create("AC/DC")))
        {
            return voltagesOutput.Intersect(voltages).Any();
        }

        return voltagesOutput.Intersect(voltages).Any() && voltageTypesOutput.Intersect(voltageTypes).Any();
    }

    /// <summary>
    /// Needs group names for both articles, and returns false if either has none. Otherwise the
    /// result is true when both articles are in articleGroup or both are outside it. Example:
    /// neither in "HighFeature" gives true, and only one in it gives false.
    /// </summary>
    private static bool SameArticleGroupInternal(IProductService productService, Article basisCompareArticle, Article compareArticle, string articleGroup)
    {
        List<string> basisArticleGroupNames = productService.GetArticleGroupNames(basisCompareArticle.Mlfb).ToList();

        if(!basisArticleGroupNames.Any())
        {
            return false;
        }

        List<string> compareArticleGroupNames = productService.GetArticleGroupNames(compareArticle.Mlfb).ToList();

        if(!compareArticleGroupNames.Any())
        {
            return false;
        }

        if(basisArticleGroupNames.Contains(articleGroup))
        {
            return compareArticleGroupNames.Contains(articleGroup);
        }

        return !compareArticleGroupNames.Contains(articleGroup);
    }

    /// <summary>
    /// An empty string form on either side returns false; otherwise both values are compared with
    /// ==.
    /// </summary>
    public static bool SameDigitalOutputCurrent(IProductService productService, Article basisCompareArticle, Article compareArticle)
    {
        ValueWithUnit basisValueWithUnit = productService.GetArticlePropertyValue(basisCompareArticle.Mlfb, "DigitalOutputCurrent");
        if(string.IsNullOrEmpty(basisValueWithUnit.AsString()))
        {
            return false;
        }

        ValueWithUnit compareValueWithUnit = productService.GetArticlePropertyValue(compareArticle.Mlfb, "DigitalOutputCurrent");
        if(string.IsNullOrEmpty(compareValueWithUnit.AsString()))
        {
            return false;
        }

        return basisValueWithUnit == compareValueWithUnit;
    }

    /// <summary>
    /// Takes the first of the basis article's group names, in the order the service returns them,
    /// that matches one of the four signal types. It then checks whether the compare article has
    /// the same group. The found type is output even when the compare article lacks it; it stays
    /// empty when either article has no groups or no type matches.
    /// </summary>
    public static bool SameElectronicModuleType(IProductService productService, Article basisCompareArticle, Article compareArticle, out string electronicModuleType)
    {
        electronicModuleType = string.Empty;

        List<string> articleGroupNames01 = productService.GetArticleGroupNames(basisCompareArticle.Mlfb).ToList();
        if(!articleGroupNames01.Any())
        {
            return false;
        }

        List<string> articleGroupNames02 = productService.GetArticleGroupNames(compareArticle.Mlfb).ToList();
        if(!articleGroupNames02.Any())
        {
            return false;
        }

        List<string> electronicModuleTypes =
        [
            "DigitalInput",
            "AnalogInput",
            "DigitalOutput",
            "AnalogOutput"
        ];

        string? electronicModuleTypeLocal = articleGroupNames01.Select(articleGroup => electronicModuleTypes.FirstOrDefault(item => item == articleGroup))
                                                               .FirstOrDefault(find => !string.IsNullOrEmpty(find));

        if(string.IsNullOrEmpty(electronicModuleTypeLocal))
        {
            return false;
        }

        electronicModuleType = electronicModuleTypeLocal;

        return articleGroupNames02.Contains(electronicModuleTypeLocal);
    }

    /// <summary>
    /// Both articles must have at least one article group. After that, the result is true exactly
    /// when their IsFailsafe flags are equal.
    /// </summary>
    public static bool SameFailSafeType(IProductService productService, Article basisCompareArticle, Article compareArticle)
    {
        List<string> basisArticleGroupNames = productService.GetArticleGroupNames(basisCompareArticle.Mlfb).ToList();

        if(!basisArticleGroupNames.Any())
        {
            return false;
        }

        List<string> compareArticleGroupNames = productService.GetArticleGroupNames(compareArticle.Mlfb).ToList();

        if(!compareArticleGroupNames.Any())
        {
            return false;
        }

        ValueWithUnit firstValueWithUnit = productService.GetArticlePropertyValue(compareArticle.Mlfb, "IsFailsafe");
        bool isFailSafeArticle01 = firstValueWithUnit.AsBool();
        bool isFailSafeArticle02 = productService.GetArticlePropertyValue(basisCompareArticle.Mlfb, "IsFailsafe").AsBool();

        if(isFailSafeArticle02 == true)
        {
            return isFailSafeArticle01;
        }

        return !isFailSafeArticle01;
    }

    public static bool SameHiFeatureType(IProductService productService, Article basisCompareArticle, Article compareArticle)
    {
        return SameArticleGroupInternal(productService, basisCompareArticle, compareArticle, "HighFeature");
    }

    public static bool SameHiSpeed(IProductService productService, Article baseArticle, Article compareArticle)
    {
        return SameArticleGroupInternal(productService, baseArticle, compareArticle, "AvailableForIm1513PNHighSpeed");
    }

    /// <summary>
    /// Unlike SameArticleGroupInternal, two articles that are both outside "MotorStarter" give
    /// false.
    /// </summary>
    public static bool SameMotorStarterModule(IProductService productService, Article baseArticle, Article compareArticle)
    {
        bool isMotorStarterModuleBaseArticle = productService.IsMemberOfArticleGroup(baseArticle.Mlfb, "MotorStarter");
        bool isMotorStarterModuleCompareArticle = productService.IsMemberOfArticleGroup(compareArticle.Mlfb, "MotorStarter");

        return isMotorStarterModuleBaseArticle
               && isMotorStarterModuleCompareArticle;
    }

    /// <summary>
    /// Compares the first "Terminalmodule" among each article's direct sub-articles. Both having no
    /// sub-articles, or neither having a terminal module, gives true. One with a terminal module
    /// and one without gives false; otherwise their Mlfb values must match.
    /// </summary>
    public static bool SameTerminalModule(IProductService productService, ISolutionGraph sourceGraph, Article basisCompareArticle, Article compareArticle)
    {
        List<Article> subArticlesBasisArticle = basisCompareArticle.GetSubArticlesDirect<Article>(sourceGraph).ToList();
        List<Article> subArticlesCompareArtilce = compareArticle.GetSubArticlesDirect<Article>(sourceGraph).ToList();

        if(!subArticlesBasisArticle.Any()
           && !subArticlesCompareArtilce.Any())
        {
            return true;
        }

        Article? terminalMoudleBasisArticle = subArticlesBasisArticle.FirstOrDefault(article => productService.IsMemberOfArticleGroup(article.Mlfb, "Terminalmodule"));
        Article? terminalMoudleCompareArticle = subArticlesCompareArtilce.FirstOrDefault(article => productService.IsMemberOfArticleGroup(article.Mlfb, "Terminalmodule"));

        if(null == terminalMoudleBasisArticle
           && null == terminalMoudleCompareArticle)
        {
            return true;
        }

        return null != terminalMoudleBasisArticle
               && null != terminalMoudleCompareArticle
               && terminalMoudleBasisArticle.Mlfb == terminalMoudleCompareArticle.Mlfb;
    }

    /// <summary>
    /// Every Voltage and VoltageType value must have a non-empty string form; then both pairs must
    /// be equal under ==.
    /// </summary>
    public static bool SameVoltage(IProductService productService, Article basisCompareArticle, Article compareArticle)
    {
        ValueWithUnit basisProperty01 = productService.GetArticlePropertyValue(basisCompareArticle.Mlfb, "Voltage");
        if(string.IsNullOrEmpty(basisProperty01.AsString()))
        {
            return false;
        }

        ValueWithUnit basisProperty02 = productService.GetArticlePropertyValue(basisCompareArticle.Mlfb, "VoltageType");
        if(string.IsNullOrEmpty(basisProperty02.AsString()))
        {
            return false;
        }

        ValueWithUnit compareProperty01 = productService.GetArticlePropertyValue(compareArticle.Mlfb, "Voltage");
        if(string.IsNullOrEmpty(compareProperty01.AsString()))
        {
            return false;
        }

        ValueWithUnit compareProperty02 = productService.GetArticlePropertyValue(compareArticle.Mlfb, "VoltageType");
        if(string.IsNullOrEmpty(compareProperty02.AsString()))
        {
            return false;
        }

        return basisProperty01 == compareProperty01
               && basisProperty02 == compareProperty02;
    }
}
