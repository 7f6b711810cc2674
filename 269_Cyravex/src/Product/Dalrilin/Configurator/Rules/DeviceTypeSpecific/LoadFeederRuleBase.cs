/*
 * Base for rules that test the selected TypeOfSwitch. It adds no evaluation of its own, only two
 * static predicates on a FilterValuePreparationFact. Each returns true only for the TypeOfSwitch
 * filter with a value whose Id is one of two suffixes: Wendestarter or DirektStarter for
 * Is3Ra21Or3Ra22, and Wendekombination or Stern-Dreieck-Kombination for Is3Ra23Or3Ra24. An unset
 * filter yields false from both.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Business.SelectionTool.Constants;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    internal abstract class LoadFeederRuleBase : Rule<IProductData>
    {
        protected static bool Is3Ra21Or3Ra22(FilterValuePreparationFact value)
        {
            return value.FilterId == "MainArticleSelection.TypeOfSwitch"
                && value.HasValue && (value.Value.Id == MainArticleSelectionIds.GetSuffix("MainArticleSelection.TypeOfSwitch.Wendestarter")
                || value.Value.Id == MainArticleSelectionIds.GetSuffix("MainArticleSelection.TypeOfSwitch.DirektStarter"));
        }

        protected static bool Is3Ra23Or3Ra24(FilterValuePreparationFact value)
        {
            return value.FilterId == "MainArticleSelection.TypeOfSwitch"
                && value.HasValue && (value.Value.Id == MainArticleSelectionIds.GetSuffix("MainArticleSelection.TypeOfSwitch.Wendekombination")
                || value.Value.Id == MainArticleSelectionIds.GetSuffix("MainArticleSelection.TypeOfSwitch.Stern-Dreieck-Kombination"));
        }
    }
}
