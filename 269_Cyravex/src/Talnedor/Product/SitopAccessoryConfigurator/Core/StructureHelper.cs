/*
 * Looks up named options on the "Selectivity" page of the user-selection model and derives two
 * numbers from the selectivity module list. Both derived values take each list element's module
 * number and ask the product service for its "OutputsCount" property. The triggered actions use
 * these accessors to read and write the page.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core
{
    public static class StructureHelper
    {
        public static UserSelectionConfiguratorOptionalString GetAdviceOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Selectivity", "Advice");
        }

        public static UserSelectionConfiguratorOptionalInt GetCurrentDistributionCountOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "Selectivity", "CurrentDistributionCount");
        }

        public static UserSelectionConfiguratorOptionalBool GetCurrentDistributionOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "Selectivity", "CurrentDistribution");
        }

        public static UserSelectionConfiguratorOptionalInt GetModuleCountOption(IGraph model, UserSelectionConfiguratorListElement element)
        {
            return UserSelectionStructureHelper.GetChildInt(model, element, "ModuleCount");
        }

        public static UserSelectionConfiguratorOptionalString GetModuleMlfbOption(IGraph model, UserSelectionConfiguratorListElement element)
        {
            return UserSelectionStructureHelper.GetChildString(model, element, "ModuleMlfb");
        }

        public static UserSelectionConfiguratorOptionalString GetMonitoringOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Selectivity", "Monitoring");
        }

        /// <summary>
        /// Sums module count times outputs per module, using only elements whose count is above 0.
        /// For example, counts 2 and 1 with outputs 4 and 8 give 2*4 + 1*8 = 16. An empty list
        /// gives 0, because Sum of an empty sequence is 0.
        /// </summary>
        public static int GetConfiguredSelectivityModuleOutputCount(IGraph model)
        {
            UserSelectionConfiguratorList selectivityModulesListOption = GetSelectivityModulesListOption(model);

            IEnumerable<UserSelectionConfiguratorListElement> selectedElements = UserSelectionConfiguratorListHelper
                .GetOrderedChildren(model, selectivityModulesListOption)
                .Where(article => GetModuleCountOption(model, article).Value > 0);

            // The product service is resolved once and reused for every element in the projection
            // below.
            IProductService productService = ServiceLocator.Current.GetInstance<IProductService>();
            return selectedElements
                .Select(userSelectionConfiguratorListElement =>
                    new
                    {
                        userSelectionConfiguratorListElement,
                        mlfb = GetModuleMlfbOption(model, userSelectionConfiguratorListElement).Value
                    })
                .Select(a =>
                    new
                    {
                        a,
                        outputCount = productService.GetArticlePropertyValue(a.mlfb, "OutputsCount").AsInt()
                    })
                .Select(a =>
                    new
                    {
                        a,
                        moduleCount = GetModuleCountOption(model, a.a.userSelectionConfiguratorListElement).Value
                    })
                .Sum(a => a.moduleCount * a.a.outputCount);
        }

        /// <summary>
        /// Returns the largest "OutputsCount" among all list elements, whatever their module counts
        /// are. For example, outputs 4 and 8 give 8, and an empty list gives 0. If looking up the
        /// list throws, it returns 4 instead.
        /// </summary>
        public static int GetMinCurrentDistributionCount(IGraph model)
        {
            UserSelectionConfiguratorList selectivityModulesList;
            try
            {
                selectivityModulesList = GetSelectivityModulesListOption(model);
            }
            catch (System.Exception)
            {
                return 4;
            }

            // Appending this single 0 keeps Max from throwing on an empty list, since
            // Enumerable.Max over an empty int sequence raises InvalidOperationException.
            IEnumerable<int> sortedAmperes = new[] { 0 };

            return UserSelectionConfiguratorListHelper
                .GetOrderedChildren(model, selectivityModulesList)
                .Select(userSelectionConfiguratorListElement =>
                    new
                    {
                        userSelectionConfiguratorListElement,
                        productService = ServiceLocator.Current.GetInstance<IProductService>()
                    })
                .Select(a =>
                    new
                    {
                        a,
                        mlfb = GetModuleMlfbOption(model, a.userSelectionConfiguratorListElement).Value
                    })
                .Select(a =>
                    a.a.productService.GetArticlePropertyValue(a.mlfb, "OutputsCount")
                        .AsInt())
                .Concat(sortedAmperes)
                .Max();
        }
        public static UserSelectionConfiguratorList GetSelectivityModulesListOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "Selectivity", "SelectivityModules");
        }

        public static UserSelectionConfiguratorOptionalString GetSelectivityModulesDisableOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Selectivity", "SelectivityModulesDisable");
        }

        public static UserSelectionConfiguratorComposition GetSelectivityModulesPage(IGraph model)
        {
            return UserSelectionStructureHelper.GetPage(model, "Selectivity");
        }
    }
}
