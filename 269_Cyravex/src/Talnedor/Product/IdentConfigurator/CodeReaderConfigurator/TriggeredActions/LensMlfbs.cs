/*
 * Keeps the lens option and the special lens accessory list in step with the chosen stationary
 * reader each time the reader option changes. Execute reads the reader and fetches its related
 * articles once through ServiceWrapper. It splits those articles by article group. It then fills
 * the lens choice either from the Lens group or from the reader's integrated objective property.
 * Last, it hands the accessory candidates to UpdateArticleList.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class LensMlfbs : IdentTriggeredActionBase
    {
        public LensMlfbs(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CodeReaderMlfb";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString stationaryReaderMlfbOption =
                CodeReaderStructureHelper.GetStationaryReaderMlfbOption(model);
            UserSelectionConfiguratorOptionalString lensMlfbOption = CodeReaderStructureHelper.GetLensMlfbOption(model);

            UserSelectionConfiguratorList specialLensAccessoryList =
                CodeReaderStructureHelper.GetSpecialLensAccessoryList(model);

            // Both elements are hidden before the early return when the reader is not shown or has
            // no value, so clearing the reader hides them too.
            bool optionsVisible = stationaryReaderMlfbOption.Visible && stationaryReaderMlfbOption.HasValue;
            lensMlfbOption.Visible = optionsVisible;
            specialLensAccessoryList.Visible = optionsVisible;

            if (!optionsVisible)
            {
                return;
            }

            List<string> allArticles = ServiceWrapper.GetArticlesForSingleArticle(stationaryReaderMlfbOption.Value).ToList();
            List<string> lensMlfbs = allArticles.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "Lens")).ToList();
            // This is left lazy, so the group filter runs only when UpdateArticleList enumerates
            // it, and it never runs on either early return.
            IEnumerable<string> specialLensAccessoryMlfbs = allArticles.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "SpecialLensAccessory"));
            // Lens visibility is recomputed from the filtered list. For related articles [A, B]
            // where only A is in the Lens group, the option stays visible and offers [A] in
            // catalog order.
            lensMlfbOption.Visible = lensMlfbs.Any();
            if (lensMlfbOption.Visible)
            {
                SetAvailableValuesAndSelectValue(lensMlfbOption, ServiceWrapper.OrderByCatalog(lensMlfbs, "CodeReadingSystems"));
            }
            else
            {
                // With no catalog lens, the reader's IntegratedObjectiveMlfb property becomes the
                // single choice. If that property is null or empty, the lens option stays hidden
                // and the method returns before the accessory list is updated.
                string integratedObjectiveMlfb = ServiceWrapper.GetStringPropertyValue(stationaryReaderMlfbOption.Value, "IntegratedObjectiveMlfb");
                if (string.IsNullOrEmpty(integratedObjectiveMlfb))
                {
                    lensMlfbOption.Visible = false;

                    return;
                }

                SetAvailableValuesAndSelectValue(lensMlfbOption, Enumerable.Repeat(integratedObjectiveMlfb, 1));
            }

            UpdateArticleList(model, specialLensAccessoryList, specialLensAccessoryMlfbs);
        }
    }
}
