/*
 * Adjusts the first accessory group only for catalog numbers that belong to both the
 * Interfacemodule and Siplus article groups; any other catalog number leaves the graph untouched.
 * It hides the option named ProfiNetArticles. It then shows the option that matches a 6AG1 or 6AG2
 * prefix of the catalog number and passes it, with the device, to
 * AccessoryTypeHelper.FilterSiplusAccessoryByTemperature. HasAccessoriesType accepts every slot,
 * and MapAccessoryMlfbs returns the accessory list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Option = Cyravex.Business.ProductDefinition.Model.Structure.Option;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    public class Et200SpImAccessoryGroupBusAdapterSt : IAccessoryTypeFilter
    {
        private const string SimaticProfiNetArticles = "ProfiNetArticles";
        private const string ProfiNetArticlesFor6AG1 = "ProfiNetArticlesFor6AG1";
        private const string ProfiNetArticlesFor6AG2 = "ProfiNetArticlesFor6AG2";
        private const string ArticleStartsWith6AG1 = "6AG1";
        private const string ArticleStartsWith6AG2 = "6AG2";

        private readonly IProductService _productService;

        public Et200SpImAccessoryGroupBusAdapterSt(IProductService productService)
        {
            _productService = productService;
        }

        /// <summary>
        /// Virtual, so a subclass can replace this filtering while keeping the other members.
        /// </summary>
        public virtual void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Business.ProductDefinition.Model.Structure.Group> accessoryGroups,
            Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            if (!_productService.IsMemberOfArticleGroup(catalogMlfb, "Interfacemodule"))
            {
                return;
            }

            // Takes the first group whatever its name, so the result depends on the order the
            // caller supplies.
            var accessoryGroup = accessoryGroups.FirstOrDefault();

            if (null == accessoryGroup)
            {
                return;
            }

            var options = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).ToList();

            // Interface modules outside the Siplus group keep all their options as they are.
            if (!_productService.IsMemberOfArticleGroup(catalogMlfb, "Siplus"))
                return;

            var siplusSimaticProfiNetArticlesIsSameLabel = options.FirstOrDefault(p => p.Name == SimaticProfiNetArticles);

            // A missing ProfiNetArticles option is tolerated, and the prefix checks still run.
            if (siplusSimaticProfiNetArticlesIsSameLabel != null)
            {
                siplusSimaticProfiNetArticlesIsSameLabel.DefaultVisible = false;
            }

            // The braceless ifs nest: the block runs only when the prefix matches and the named
            // option exists and is an ArticleOption. A 6AG1 number without that option falls
            // through to the 6AG2 test, which then fails, so no option is shown.
            if (catalogMlfb.StartsWith(ArticleStartsWith6AG1))
                if (options.FirstOrDefault(p => p.Name == ProfiNetArticlesFor6AG1) is ArticleOption profiNetArticlesFor6AG1)
                {
                    profiNetArticlesFor6AG1.DefaultVisible = true;

                    AccessoryTypeHelper.FilterSiplusAccessoryByTemperature(accessoryTypeGraph, _productService, device, profiNetArticlesFor6AG1);
                    // Returning here keeps a 6AG1 match out of the 6AG2 branch.
                    return;
                }

            if (catalogMlfb.StartsWith(ArticleStartsWith6AG2))
                if (options.FirstOrDefault(p => p.Name == ProfiNetArticlesFor6AG2) is ArticleOption profiNetArticlesFor6AG2)
                {
                    profiNetArticlesFor6AG2.DefaultVisible = true;

                    AccessoryTypeHelper.FilterSiplusAccessoryByTemperature(accessoryTypeGraph, _productService, device, profiNetArticlesFor6AG2);
                }
        }

        public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
        {
            return true;
        }
        
        public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device,
            Slot slot, ISolutionGraph solutionGraph) => accessoryMlfbs;
    }
}
