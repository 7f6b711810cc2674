/*
 * Builds CompareTable objects from DcUpsConfigurationItem data and extends
 * ITechnicalCompareService.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service
{
    public interface IDcUpsTechnicalCompareService : ITechnicalCompareService
    {
        /// <summary>
        /// This method also takes a list of mlfbs; the other two take only items, either a list for
        /// PDF export or a single item.
        /// </summary>
        CompareTable GetTechnicalCompareTableForTechnicalValues(IList<string> mlfbs, IEnumerable<DcUpsConfigurationItem> configurationItems);

        CompareTable GetTechnicalCompareTableForPdfExport(IList<DcUpsConfigurationItem> configurationItems);

        CompareTable GetTechnicalCompareTableForConfigurationCompare(DcUpsConfigurationItem configurationItem);
    }
}
