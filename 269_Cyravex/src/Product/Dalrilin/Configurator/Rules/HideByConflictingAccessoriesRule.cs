/*
 * Pairs every available article with every selected accessory and hides the article on a clash. A
 * clash means one side matches FunctionModuleRegex and the other matches AuxiliarySwitchRegex, in
 * either order, unless the article fits the selected accessory's slot.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class HideByConflictingAccessoriesRule : Rule<IProductData>
    {
        /// <summary>
        /// Neither pattern is anchored, so IsMatch finds it anywhere in the Mlfb, and each bracket
        /// class accepts either listed character.
        /// </summary>
        private readonly static Regex FunctionModuleRegex = new Regex("3RA2[78]");
        private readonly static Regex AuxiliarySwitchRegex = new Regex("3RH29[12][16]");

        protected override Evaluator GetEval()
        {
            return For<AvailableArticleFact>()
                .AndFor<SelectedAccessoryFact>()
                .Where(HasConflicts)
                .Assert<HideWithoutAccessoryGroupFact>(CreateFact);
        }

        private bool HasConflicts(AvailableArticleFact accessory, SelectedAccessoryFact selectedAccessory)
        {
            // An article that can itself take the selected accessory's slot is never treated as
            // conflicting, so this runs before the pattern tests. A selected accessory with no
            // slot skips this exemption.
            if (selectedAccessory.Slot != null && Data.GetAccessorySlots(accessory.Mlfb).Contains(selectedAccessory.Slot))
            {
                return false;
            }

            if (FunctionModuleRegex.IsMatch(accessory.Mlfb) && AuxiliarySwitchRegex.IsMatch(selectedAccessory.Mlfb))
            {
                return true;
            }

            if (FunctionModuleRegex.IsMatch(selectedAccessory.Mlfb) && AuxiliarySwitchRegex.IsMatch(accessory.Mlfb))
            {
                return true;
            }

            return false;
        }

        private static void CreateFact(HideWithoutAccessoryGroupFact fact, AvailableArticleFact accessory, SelectedAccessoryFact selectedAccessory)
        {
            fact.Mlfb = accessory.Mlfb;
        }
    }
}
