/*
 * Raises an error for an ET200_SP device that has an interface module and whose racks hold a B0
 * base unit outside a group opened by an A0 or A1 infeed base unit. Each rack's slots are walked
 * in order, and the BuType of the most recent infeed base unit decides whether the modules that
 * follow sit in such a group. All racks are scanned before a single violation, with no involved
 * objects, is added.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Rule;
    using Cyravex.Shared.Units;

    public class OnlyAllowedInfeedWithA0A1BaseUnitRule : BaseDeviceRuleEt200Sp
    {
        public OnlyAllowedInfeedWithA0A1BaseUnitRule()
            : base()
        {
            this.RuleType = "Error";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(Device device)
        {
            if (null == device)
            {
                return;
            }

            IEnumerable<Rack> racks = this.SolutionGraph.GetRacks(device);
            // Collects the result across all racks so the device gets one violation however many
            // bad modules exist.
            bool badRackFound = false;
            foreach (Rack rack in racks)
            {
                List<Slot> slots = this.SolutionGraph.GetSlots(rack).ToList();
                // Reset per rack, so a group opened in one rack never covers modules of the next
                // rack.
                bool inA0OrA1Group = false;
                // Depends only on the device and not on the rack, so it has the same value for
                // every rack.
                bool hasIMModule = this.SolutionGraph.GetArticles(device).Any(iM => this.ProductService.IsMemberOfArticleGroup(iM.Mlfb, "Interfacemodule"));
                foreach (Slot slot in slots)
                {
                    Module module = this.SolutionGraph.GetModule(slot);
                    if (module == null)
                    {
                        continue;
                    }

                    var baseUnits = this.GetModuleBaseUnits(this.SolutionGraph, module).ToList();
                    // Only the first base unit with infeed counts when a module carries several
                    // base units.
                    var infeed = baseUnits.FirstOrDefault(this.HasInfeed);

                    if (null != infeed)
                    {
                        ValueWithUnit buType = this.ProductService.GetArticlePropertyValue(infeed.Mlfb, "BuType");
                        // A later infeed replaces the previous group. For example, an A0 infeed
                        // sets the flag true, and a following infeed whose BuType is null or of
                        // another type sets it false again.
                        inA0OrA1Group = !buType.IsNull && (HasTypeA1(buType) || HasTypeA0(buType));
                    }
                    else if (HasIllegalLoadGroup(inA0OrA1Group, baseUnits, hasIMModule))
                    {
                        badRackFound = true;
                    }
                }
            }

            if (badRackFound)
            {
                this.ConstraintViolations.Add(new()
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = []
                });
            }
        }

        private bool HasIllegalLoadGroup(bool inA0OrA1Group, IEnumerable<Accessory> baseUnits, bool hasIMModule)
        {
            // Checked only for modules without an infeed base unit. For example, an A1 infeed
            // followed by a B0 unit passes, while a B0 unit before any infeed fails when the
            // device has an interface module.
            return !inA0OrA1Group && this.HasIllegalBaseUnits(baseUnits) && hasIMModule;
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }

        private IEnumerable<Accessory> GetModuleBaseUnits(ISolutionGraph deviceGraph, Module module)
        {
            return deviceGraph.GetAccessories(module)
                              .Where(article => this.ProductService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnit"))
                              .ToList();
        }

        private bool HasInfeed(Accessory article)
        {
            // A base unit has infeed only when its Einspeisung property, read as a string, equals
            // Mit.
            return this.ProductService.GetArticlePropertyValue(article.Mlfb, "Einspeisung")
                       .AsString(null, false) == "Mit";
        }

        private static bool HasTypeB0(ValueWithUnit buType)
        {
            return buType == ValueWithUnit.Create("B0", Unit.String);
        }

        private static bool HasTypeA0(ValueWithUnit buType)
        {
            return buType == ValueWithUnit.Create("A0", Unit.String);
        }

        private static bool HasTypeA1(ValueWithUnit buType)
        {
            return buType == ValueWithUnit.Create("A1", Unit.String);
        }

        private bool HasIllegalBaseUnits(IEnumerable<Accessory> baseUnits)
        {
            return baseUnits.Select(baseUnit => this.ProductService.GetArticlePropertyValue(baseUnit.Mlfb, "BuType"))
                            .Any(buType => !buType.IsNull && HasTypeB0(buType));
        }
    }
}
