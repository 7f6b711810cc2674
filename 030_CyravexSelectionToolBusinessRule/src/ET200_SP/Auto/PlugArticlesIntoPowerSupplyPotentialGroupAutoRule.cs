/*
 * Decides, for each ET200_SP rack, how many infeed modules its first power supply can carry, and
 * flags the rest for a separate DC 24 V supply. Then() walks every ET200_SP device and its racks
 * and skips any rack where the user already set the separate-supply choice. For the other racks it
 * reads the power supply's OutputCurrent as the capacity. It collects the modules whose base unit
 * has infeed, in slot order, and lets IsPowerSupplySufficient flip each module's flag while it
 * re-reads the current consumption. One result per device is collected into a fact, which is
 * inserted before the rule marks itself done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;

[SlotDependency]
public class PlugArticlesIntoPowerSupplyPotentialGroupAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// Boolean property key. IsPowerSupplySufficient sets it true on a module it moves off the
    /// first power supply and false on a module it keeps there.
    /// </summary>
    private const string MoveInfeedToSeparatePowerSupply = "InfeedBySeparateDc24VoltPowerSupply";

    /// <summary>
    /// Looked up again through CalculationServiceLocator on each access, using whatever
    /// ProductService currently holds.
    /// </summary>
    private Cyravex.Business.SelectionTool.Services.IDc24VoltCalculationService CalculationService
    {
        get { return CalculationServiceLocator.GetDc24VoltCalculationService(ProductService); }
    }
    
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // Registers a constraint on the selected device graph so the rule takes part in evaluation
        // for it.
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    public override void Then()
    {
        // Base processing runs first, before any flags are changed or facts collected.
        base.Then();
        var clientFact = new PlugArticlesIntoPowerSupplyPotentialGroupResultFact();

        foreach (Device device in SolutionGraph.GetIdentifiables<Device>().Where(dev => dev.DeviceTypeId == "ET200_SP"))
        {
            foreach (Rack rack in SolutionGraph.GetRacks(device))
            {
                List<Module> rackModules = rack.GetPluggedModules(SolutionGraph).ToList();
                
                // A rack where any module carries the user-set flag is left alone, so none of its
                // modules' flags are touched.
                if (rackModules.Any(module => module.GetBooleanProperty("InfeedBySeparateDc24VoltPowerSupplySetByUser")))
                {
                    continue;
                }
                // Select first power supply on rack
                Module? powerSupply = rackModules.FirstOrDefault(IsPowerSupply);

                // A rack with no power-supply module adds no entry to the fact.
                if (null == powerSupply)
                {
                    continue;
                }

                // Capacity in the unit of the article's OutputCurrent property, compared against
                // GetCurrentConsumption for this power supply.
                var maxCurrent = ProductService.GetArticlePropertyValue(powerSupply.Mlfb, "OutputCurrent").AsDouble();

                // Select all modules with infeed that are plugged into this power supply
                List<Module> infeedModules = rack.GetSlots(SolutionGraph)
                    .OrderBy(slot => slot.SlotPositionInRack)
                    .Select(slot => slot.PluggedModule(SolutionGraph))
                    .Where(module => null != module && HasBaseUnitWithInfeed(SolutionGraph, module) && module != powerSupply).ToList();
                
                if (rackModules.Any(module => module.GetBooleanProperty("InfeedBySeparateDc24VoltPowerSupplySetByUser")))
                {
                    continue;
                }
                
                // Besides returning the verdict, this call rewrites the separate-supply flags on
                // the infeed modules.
                bool isPowerSupplySufficient = IsPowerSupplySufficient(infeedModules, powerSupply, maxCurrent);
                
                // Only the first qualifying rack of a device is recorded. Later racks still get
                // their flags rewritten above but leave the fact unchanged.
                if (!clientFact.ContainsKey(device))
                {
                    clientFact.Add(device, new PlugArticlesIntoPowerSupplyPotentialGroupResultStruct(powerSupply, isPowerSupplySufficient));
                }
            }
        }

        // The fact holds all devices at once, so it is inserted only after every rack has been
        // processed.
        FactLocator.Insert(clientFact, this);
        MarkAsDone<PlugArticlesIntoPowerSupplyPotentialGroupAutoRule>();
    }

    private bool HasBaseUnitWithInfeed(ISolutionGraph solutionGraph, Article article)
    {
        Accessory? baseUnit = GetBaseUnit(solutionGraph, article);
        // A module counts as infeed only if its base unit's "Einspeisung" property equals "Mit".
        // Modules without a base unit do not count.
        return null != baseUnit && HasInfeedType(baseUnit, "Mit");
    }

    private bool HasInfeedType(IArticle baseUnit, string infeedType) => ProductService.GetArticlePropertyValue(baseUnit.Mlfb, "Einspeisung").AsString() == infeedType;

    private Accessory? GetBaseUnit(ISolutionGraph solutionGraph, IArticle article)
    {
        if (article is not Module module)
        {
            return null;
        }

        // Takes the first accessory that belongs to the BaseUnit article group. Anything that is
        // not a Module has no base unit.
        return solutionGraph.GetAccessories(module).FirstOrDefault(IsBaseUnit);
    }

    private bool IsPowerSupply(IArticle module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply");

    /// <summary>
    /// Walks the modules in slot order. Before checking, it flags the next module as moved, then
    /// clears the current module's flag while consumption stays within capacity. Example with [A,
    /// B, C] where only B pushes the total over capacity: for A, B is flagged, A is cleared and the
    /// load is still fine. For B, C is flagged, B is cleared, the load exceeds capacity, so B is
    /// set back to true and C to false, giving A=false, B=true, C=false and a result of false.
    /// </summary>
    private bool IsPowerSupplySufficient(IList<Module> infeedModules, Module powerSupply, double powerSupplyCapacity)
    {
        var result = true;

        foreach (Module module in infeedModules)
        {
            // Finds the neighbour by list position, so the order built by the caller's OrderBy on
            // slot position matters.
            int nextModuleIndex = infeedModules.IndexOf(module) + 1;
            Module? nextModule = nextModuleIndex < infeedModules.Count ? infeedModules[nextModuleIndex] : null;

            if (null != nextModule)
            {
                nextModule.SetBooleanProperty(MoveInfeedToSeparatePowerSupply, true);
            }

            // Consumption is re-read after the next module was flagged. Exceeding capacity here
            // means the current module cannot stay either.
            if (CalculationService.GetCurrentConsumption(SolutionGraph, powerSupply) > powerSupplyCapacity)
            {
                module.SetBooleanProperty(MoveInfeedToSeparatePowerSupply, true);
                result = false;
                // Adding the next plugged module in next iteration would be too much current (we know it because otherwise we would have not executed this block) -> break out
                if (null != nextModule)
                {
                    nextModule.SetBooleanProperty(MoveInfeedToSeparatePowerSupply, false);
                }
                break;
            }

            module.SetBooleanProperty(MoveInfeedToSeparatePowerSupply, false);

            // Adding the next module in the next iteration would be too much current
            if (CalculationService.GetCurrentConsumption(SolutionGraph, powerSupply) <= powerSupplyCapacity)
            {
                continue;
            }

            module.SetBooleanProperty(MoveInfeedToSeparatePowerSupply, true);
            result = false;
            
            if (null != nextModule)
            {
                nextModule.SetBooleanProperty(MoveInfeedToSeparatePowerSupply, false);
            }

            break;
        }

        return result;
    }
    
    private bool IsBaseUnit(Accessory accessory) => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BaseUnit");

    protected bool IsInterfaceModule(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule");

    /// <summary>
    /// Applies only when base checks pass and an ET200_SP device is present.
    /// </summary>
    public override bool When()
    {
        bool result = base.When();
        result = result && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);

        return result;
    }
}
