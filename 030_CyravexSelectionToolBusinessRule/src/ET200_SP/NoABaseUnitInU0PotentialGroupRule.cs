/*
 * Walks each rack's slots in order and tracks whether the current stretch began at an infeed base
 * unit whose BuType is U0. A module carrying an infeed base unit sets that flag and is not itself
 * checked. Each following module gets its own error when any of its base units has BuType A0 or
 * A1. The walk runs only after OneBaseUnitPerModuleRule is done.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.Shared.Units;
using ArticleExtensions = Cyravex.Business.SelectionTool.Model.Extensions.ArticleExtensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    /// Check if the device does not contain any base unit of type A (i.e., also A0 or A1) in a potential group that has a U0 power supply module.
    /// </summary>
    [SlotDependency]
    public class NoABaseUnitInU0PotentialGroupRule : BaseDeviceRuleEt200Sp
    {
        public NoABaseUnitInU0PotentialGroupRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Returns the module's accessories that belong to the BaseUnit group as a list. A module
        /// without base units yields an empty list, which never counts as illegal.
        /// </summary>
        private IEnumerable<Accessory> GetModuleBaseUnits(ISolutionGraph deviceGraph, Module module)
        {
            return deviceGraph.GetAccessories(module)
                .Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnit"))
                .ToList();
        }

        private bool HasIllegalBaseUnits(IEnumerable<Accessory> baseUnits)
        {
            // A base unit without a BuType value is skipped, so it never counts as type A.
            return baseUnits.Select(baseUnit => ProductService.GetArticlePropertyValue(baseUnit.Mlfb, "BuType"))
                .Any(buType => !buType.IsNull && HasTypeA(buType));
        }

        private static bool HasTypeA(ValueWithUnit buType)
        {
            // Only the display values A0 and A1 count as type A; any other display value passes.
            return buType.AsDisplayValue() == "A0" || buType.AsDisplayValue() == "A1";
        }

        private bool HasInfeed(Accessory article)
        {
            // The property must read exactly "Mit"; any other value means the base unit is not
            // treated as an infeed.
            var infeedProperty = ProductService.GetArticlePropertyValue(article.Mlfb, "Einspeisung");
            return infeedProperty.AsString() == "Mit";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
                return;

            foreach (Rack rack in deviceGraph.GetRacks(device))
            {
                var slots = deviceGraph.GetSlots(rack).ToList();
                // The flag starts false for each rack, so a U0 infeed in one rack never affects
                // modules in the next rack.
                bool isInU0AreaPart = false;
                foreach (Slot slot in slots)
                {
                    Module module = deviceGraph.GetModule(slot);
                    // Empty slots are skipped without touching the flag, so a gap does not end a
                    // U0 stretch.
                    if ((module == null))
                        continue;

                    var baseUnits = GetModuleBaseUnits(deviceGraph, module).ToList();

                    Accessory infeed = baseUnits.FirstOrDefault(HasInfeed);

                    // An infeed base unit opens a new potential group. The flag becomes true only
                    // for a U0 BuType, and false for any other or missing type. Example: U0
                    // infeed, A0 module, non-U0 infeed, A1 module gives one violation, on the A0
                    // module.
                    if (null != infeed)
                    {
                        var infeedBaseUnitType =
                            ProductService.GetArticlePropertyValue(infeed.Mlfb, "BuType");
                        isInU0AreaPart = !infeedBaseUnitType.IsNull &&
                                         infeedBaseUnitType.AsDisplayValue() == "U0";
                        // The infeed module itself is never checked for A types, even inside a U0
                        // stretch.
                        continue;
                    }

                    // Each offending module gets its own violation with the device as parent.
                    if (isInU0AreaPart && HasIllegalBaseUnits(baseUnits))
                    {
                        ConstraintViolations.Add(
                            new RuleConstraintViolation
                            {
                                Parent = device,
                                Object = module,
                                Rule = this,
                                InvolvedObjects = new object[] { module }
                            });
                    }
                }
            }
        }

        public override bool When()
        {
            // This prerequisite is tested before base.When, so nothing else is evaluated until
            // OneBaseUnitPerModuleRule is done.
            if (!IsDone<OneBaseUnitPerModuleRule>())
                return false;
            if (!base.When())
                return false;
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
