/*
 * Handles the bus adapter strain-relief accessory type. It acts only when the catalog article is
 * both an interface module and a Siplus article. In that case it hides the "ProfiNetArticles"
 * option of the first accessory group. It shows the "SiplusProfinetArticles" option and filters
 * that option by the device's temperature through the shared helper. Every other article leaves
 * the graph untouched. The remaining members accept every slot and pass MLFBs through unchanged.
 */
namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
   using System.Collections.Generic;
   using System.Linq;
   using Cyravex.Business.ProductDefinition.Model;
   using Cyravex.Business.ProductDefinition.Model.BaseObjects;
   using Cyravex.Business.ProductDefinition.Model.Structure;
   using Cyravex.Business.SelectionTool.Model;
   using Cyravex.Business.SelectionTool.Services;

   public class Et200SpAccessoryGroupBusAdapterStrainRelief : IAccessoryTypeFilter
   {
      private const string SimaticProfiNetArticles = "ProfiNetArticles";
      private const string SiplusProfinetArticles = "SiplusProfinetArticles";

      private readonly IProductService _productService;

      public Et200SpAccessoryGroupBusAdapterStrainRelief(IProductService productService)
      {
         _productService = productService;
      }

      public virtual void FilterItems(
         IProductDefinitionGraph accessoryTypeGraph,
         string catalogMlfb,
         IEnumerable<Group> accessoryGroups,
         Device device,
         Slot slot,
         ISolutionGraph solutionGraph)
      {
         // Articles outside the interface-module group return without changes.
         if (_productService.IsMemberOfArticleGroup(catalogMlfb, "Interfacemodule"))
         {
            var accessoryGroup = accessoryGroups.FirstOrDefault();

            if (null == accessoryGroup)
            {
               return;
            }

            List<Option> options = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).ToList();


            // Non-Siplus interface modules keep both options as they were.
            if (_productService.IsMemberOfArticleGroup(catalogMlfb, "Siplus"))
            {
               Option? simaticProfiNetArticles = options.FirstOrDefault(p => p.Name == SimaticProfiNetArticles);
               if (simaticProfiNetArticles != null)
               {
                  simaticProfiNetArticles.DefaultVisible = false;
               }

               // If the Siplus option is missing or is not an ArticleOption, the method returns
               // with the Simatic option already hidden.
               if (options.FirstOrDefault(p => p.Name == SiplusProfinetArticles) is not ArticleOption siplusProfinetArticles)
               {
                  return;
               }

               siplusProfinetArticles.DefaultVisible = true;

               // Temperature filtering applies only to the Siplus option shown here.
               AccessoryTypeHelper.FilterSiplusAccessoryByTemperature(
                  accessoryTypeGraph,
                  _productService,
                  device,
                  siplusProfinetArticles
               );
            }
         }
      }

      /// <summary>
      /// Reports that this accessory type applies for every article and slot.
      /// </summary>
      public bool HasAccessoriesType(
         string catalogMlfb,
         Slot slot,
         ISolutionGraph solutionGraph)
      {
         return true;
      }

      /// <summary>
      /// Returns the accessory MLFBs unchanged.
      /// </summary>
      public IEnumerable<string> MapAccessoryMlfbs(
         string catalogMlfb,
         IEnumerable<string> accessoryMlfbs,
         Device device,
         Slot slot,
         ISolutionGraph solutionGraph)
      {
         return accessoryMlfbs;
      }
   }
}
