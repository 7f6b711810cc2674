/*
 * Auto rule for SinumerikMc devices that removes software articles not allowed for the device's
 * CNC variant. When a device is selected, the rule reads the device's CncSoftwareVersion to choose
 * the Export or Default variant. It groups the articles of the Software and CncSoftware containers
 * by Mlfb and checks each group against filter lists loaded by name from JSON. A group with no
 * filter entry, or whose filter lacks the variant, is removed from the global solution graph. The
 * device subgraph is then replaced and a passed fact is inserted, unless every group matched.
 */
using System.Linq;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Rules
{
    internal class RemoveMismatchedSoftwareAutoRule : BaseDeviceAutoRule
    {
        #region Constructors

        public RemoveMismatchedSoftwareAutoRule()
        {
            RuleType = "Auto";
        }

        #endregion

        #region Methods: Private

        /// <summary>
        /// Takes the first direct ArticleContainer child of the device with the given type and
        /// returns that container's direct Article children. A missing container yields an empty
        /// sequence, so callers need no null check.
        /// </summary>
        private IEnumerable<Article> GetArticlesInContainer(string containerType, ISolutionGraph solutionGraph, Device device)
        {
            var container = solutionGraph.GetDirectChildren<ArticleContainer>(device).FirstOrDefault(c => c.ContainerType == containerType);
            return container != null ? solutionGraph.GetDirectChildren<Article>(container) : Enumerable.Empty<Article>();
        }

        #endregion

        #region Methods: Overrides

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            // Any value other than the exact string Export, including a value that is not a
            // string, selects Variant.Default.
            var cncVariant = device.GetProperty("CncSoftwareVersion") as string == "Export" ? Variant.Export : Variant.Default;
            // Grouping by Mlfb means each filter is looked up once per Mlfb. A failing group
            // removes every article with that Mlfb.
            var embeddedSoftware = GetArticlesInContainer("Software", solutionGraph, device).GroupBy(a => a.Mlfb);
            var cncSoftware = GetArticlesInContainer("CncSoftware", solutionGraph, device).GroupBy(a => a.Mlfb);
            var softwareFilters = GenericJsonLoader.LoadItems<Core.Modules.Software.Structure.SoftwareFilter>("Cyravex.Tst.Product.Sinumerik.SinumerikMc.Software.Structure.SoftwareFilters.json");
            var cncSoftwareFilters = GenericJsonLoader.LoadItems<CncSoftwareFilter>("Cyravex.Tst.Product.Sinumerik.SinumerikMc.CncSoftware.Structure.CncSoftwareFilters.json");
            var articlesToBeDeleted = new List<Article>();
            foreach(var articleGroup in embeddedSoftware)
            {
                var currentSoftware = softwareFilters.FirstOrDefault(f => f.Mlfb == articleGroup.Key);
                // An Mlfb missing from the filter list counts as mismatched, so software the list
                // does not know is removed as well.
                if(currentSoftware is null || !currentSoftware.FilterVariants.Contains(cncVariant))
                {
                    articlesToBeDeleted.AddRange(articleGroup);
                }
            }

            foreach(var articleGroup in cncSoftware)
            {
                var currentSoftware = cncSoftwareFilters.FirstOrDefault(f => f.Mlfb == articleGroup.Key);
                if(currentSoftware is null || !currentSoftware.FilterVariants.Contains(cncVariant))
                {
                    articlesToBeDeleted.AddRange(articleGroup);
                }
            }

            // Returning early skips the subgraph replacement and the passed fact when nothing was
            // removed.
            if(articlesToBeDeleted.Count == 0)
            {
                return;
            }

            foreach(var article in articlesToBeDeleted)
            {
                solutionGraph.Remove(article);
            }

            // Runs only after all removals, so the replacement is built from the already pruned
            // global graph.
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            FactLocator.Insert(new Cyravex.Rule.Fact.RulePassedFact<RemoveMismatchedSoftwareAutoRule>(), this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "SinumerikMc");
        }

        #endregion
    }
}
