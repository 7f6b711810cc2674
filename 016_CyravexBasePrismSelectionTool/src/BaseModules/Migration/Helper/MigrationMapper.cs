/*
 * Maps each distinct article number ordered under a device to its migration target for the chosen
 * source/target family. Article numbers for which the product service returns no mapping are left
 * out of the result.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper
{
    public static class MigrationMapper
    {
        public static Dictionary<string, MigrationTargetInfo> GetMappings(IProductService productService, Device device, Ids migrationTarget, ISolutionGraph solutionGraph)
        {
            // Distinct keeps one lookup per article number even when the same article occurs
            // several times.
            var mlfbs = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Select(a => a.Mlfb).Distinct();
            var result = new Dictionary<string, MigrationTargetInfo>();

            foreach (string mlfb in mlfbs)
            {
                var mapping = MigrationMappingHelper.GetMigrationTargetMlfbOrError(productService, migrationTarget, mlfb);
                if (mapping != null)
                {
                    result[mlfb] = mapping;
                }
            }

            return result;
        }
    }
}
