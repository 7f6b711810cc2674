/*
 * Computes the redundancy module for the selected power supply and writes its article number,
 * visibility and count into the redundancy options. This happens only when redundancy is requested
 * and a power supply is selected. In that case it builds a throwaway solution graph holding one
 * device of the article's power-supply device type, adds the article to that device, and asks
 * Dc24VoltNetworkHelper for the module info. Otherwise it yields no article and a count of zero.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Redundancy
{
    internal class RefreshRedundancyOnYesNoChanged(ServiceWrapper serviceWrapper) : TriggeredAction(serviceWrapper)
    {
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "PsuAssistant";
                yield return "Redundancy.RedundancyRequested";
            }
        }

        private Article CreateDummyArticle(string psuMlfb)
        {
            return new Article(psuMlfb);
        }

        private Device CreateDummyDevice(string psuMlfb)
        {
            var deviceTypeIds = ServiceWrapper.ProductService.GetDeviceTypeIdsForArticle(psuMlfb);
            deviceTypeIds = deviceTypeIds.Where(d => DeviceTypes.PowerSupplies.All.Any(ps => ps.Equals(d)));
            // First throws when none of the article's device type ids is a power-supply type, so
            // the selected article must belong to DeviceTypes.PowerSupplies.All.
            return new Device("dummy", deviceTypeIds.First());
        }

        private static SolutionGraph DummySolutionGraph()
        {
            var solutionGraph = new SolutionGraph();
            solutionGraph.CreateSolution("DummySolution");

            return solutionGraph;
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var redundancyRequestedOption = StructureHelper.GetRedundancyRequestedOption(model);
            var redundancyArticleMlfbOption = StructureHelper.GetRedundancyArticleMlfbOption(model);
            var redundancyArticleMlfbCountOption = StructureHelper.GetRedundancyArticleMlfbCountOption(model);
            var psuMlfb = StructureHelper.GetSelectedPowerSupply(model);
            var (affectedArticle, affectedArticleMlfbCount) = RedundancyOptionOnPropertyChanged(redundancyRequestedOption.Value, psuMlfb);
            redundancyArticleMlfbOption.Value = affectedArticle?.Mlfb;
            // Hidden when redundancy is off or no power supply is selected, since both cases
            // return a null article.
            redundancyArticleMlfbOption.Visible = affectedArticle?.Mlfb != null;
            redundancyArticleMlfbCountOption.Value = affectedArticleMlfbCount;
        }

        private (Article, int) RedundancyOptionOnPropertyChanged(bool redundancyRequested, string psuMlfb)
        {
            if (redundancyRequested == false)
            {
                return (null, 0);
            }

            var solutionGraph = DummySolutionGraph();

            if (psuMlfb is null)
            {
                return (null, 0);
            }

            var psu = CreateDummyDevice(psuMlfb);
            ProjectHelper.AddDevice(solutionGraph, solutionGraph.GetSolution(), psu);
            // For this calculation only the running article is necessary. The redundancy article is not used and therefore, can only be a dummy value.
            var editionArticle = CreateDummyArticle(psuMlfb);

            if (editionArticle != null)
            {
                psu.Add(editionArticle, solutionGraph);
            }

            var redundancyModule = Dc24VoltNetworkHelper.GetRedundancyModuleInfo(psu, solutionGraph);
            // An empty module article number is replaced by "dummy-mlfb", so every computed module
            // yields a non-null article and a visible option.
            return (new Article(string.IsNullOrEmpty(redundancyModule.Mlfb) ? "dummy-mlfb" : redundancyModule.Mlfb), redundancyModule.Count);
        }
    }
}
