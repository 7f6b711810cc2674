/*
 * Turns a configuration graph into article numbers with their counts. GetArticles reads a
 * serialized graph path and an mlfb from the model, preferring the CPU mlfb over the panel one,
 * and looks up an accessory type for that mlfb. It then builds an AccessoryTypeItem from the
 * injected services, switches on two named options in its accessory graph, restores the saved
 * selection from the deserialized path and groups the resulting articles. A missing path, an empty
 * mlfb or an invalid accessory type yields an empty sequence rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core.ArticleActions
{
    internal class CreateArticles : IArticleAction
    {
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IConfigurationWizardService _configurationWizardService;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ILocaleAppComponent _localeAppComponent;

        public CreateArticles(IAccessoryTypeService accessoryTypeService,
            IConfigurationWizardService configurationWizardService, IProductService productService,
            ISolutionGraph solutionGraph, ILocaleAppComponent localeAppComponent)
        {
            _accessoryTypeService = accessoryTypeService;
            _configurationWizardService = configurationWizardService;
            _productService = productService;
            _solutionGraph = solutionGraph;
            _localeAppComponent = localeAppComponent;
        }

        /// <summary>
        /// Returns one tuple per distinct article with the number of times it occurs; for example,
        /// articles A, B, A give (A, 2) and (B, 1).
        /// </summary>
        public IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
        {
            var graphPath = StructureHelper.GetGraphPathValues(model);
            if (!graphPath.HasValue)
            {
                return Enumerable.Empty<Tuple<string, int>>();
            }
            var graphPathValue = graphPath.Value;
            var mlfb = ExtractMlfb(model);
            if (String.IsNullOrEmpty(mlfb))
            {
                return Enumerable.Empty<Tuple<string, int>>();
            }
            var accessoryType = _accessoryTypeService.GetAccessoryTypeReader(mlfb);
            if (!accessoryType.IsValid)
            {
                return Enumerable.Empty<Tuple<string, int>>();
            }

            var accessoryTypeItem = new AccessoryTypeItem(_accessoryTypeService, _configurationWizardService,
                _productService, _solutionGraph, _localeAppComponent, accessoryType);
            var keyValuePairs = new GraphPathSerializer().Deserialize(graphPathValue);
            // Both options are set and the processor is rerun before RestoreSelection, so the
            // restored selection is applied on top of these defaults.
            SetOptionValue(accessoryTypeItem, "Show_Only_RuntimeOptions");
            SetOptionValue(accessoryTypeItem, "Show_SafeKinematics");
            accessoryTypeItem.RestoreSelection(keyValuePairs);
            return accessoryTypeItem.GetArticles().GroupBy(article => article).Select(g => Tuple.Create(g.Key, g.Count()));
        }

        /// <summary>
        /// A CPU mlfb wins when both options hold a value. Null or valueless options fall through
        /// to the empty string, which GetArticles treats as no result.
        /// </summary>
        private static string ExtractMlfb(IGraph model)
        {
            var cpuMlfbOption = StructureHelper.GetCpuMlfbOption(model);
            var panelMlfb = StructureHelper.GetPanelMlfbOption(model);
            if (cpuMlfbOption != null && cpuMlfbOption.HasValue)
            {
                return cpuMlfbOption.Value;
            }
            if (panelMlfb != null && panelMlfb.HasValue)
            {
                return panelMlfb.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the first node with the given name is used. If no node has that name, or the node
        /// is not an IBusinessObject, nothing is set and the processor is not run.
        /// </summary>
        private static void SetOptionValue(AccessoryTypeItem item, string optionName)
        {
            if (item.AccessoryTypeReader.AccessoriesTypeGraph.Nodes.FirstOrDefault(
                n => n.Name == optionName) is IBusinessObject node)
            {
                var selectionToolService = ServiceLocator.Current.GetInstance<IConfigurationWizardService>();
                selectionToolService.SetDefaultValue(node, true);
                item.AccessoryTypeReader.SimplyRunProcessor();
            }
        }
    }
}
