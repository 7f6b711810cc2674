/*
 * Supplies the article-selector rule set. It offers no investigators, catalog-filter investigators
 * or rectifiers, one enforcer that removes invalid accessories, and one rule that finds them. The
 * rule gets a lambda rather than a list, so devices are gathered from the graph each time the rule
 * executes. Only IPC devices and industrial Ethernet switches are checked.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules.Enforcers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules
{
    public class RuleFactory : IRuleFactory
    {
        private readonly IProductService _productService;
        private readonly IGroupService _groupService;

        public RuleFactory(IProductService productService, IGroupService groupService)
        {
            _productService = productService;
            _groupService = groupService;
        }

        public IEnumerable<IInvestigator> Investigators()
        {
            // yield break gives an empty sequence, not null.
            yield break;
        }

        public IEnumerable<IInvestigatorCatalogFilter> CatalogFilterInvestigators()
        {
            yield break;
        }

        public IEnumerable<IRectifier> Rectifiers()
        {
            yield break;
        }

        public IEnumerable<IEnforcer> Enforcers()
        {
            // Acts on the InvalidAccessoryResult entries produced by the rule below.
            yield return new RemoveInvalidAccessoriesEnforcer();
        }

        public IEnumerable<IRule> Rules(ISolutionGraph graph)
        {
            // The lambda captures graph, so Devices runs again on every Execute and sees the
            // current nodes.
            yield return new ArticleSelectorRuleAdapter( () => Devices(graph),  new InvalidAccessoriesRule());
        }

        private IEnumerable<IArticleSelectorDevice> Devices(ISolutionGraph graph)
        {
            // Keeps Device nodes whose type id is in either set. Each is wrapped with this
            // factory's product and group services.
            return graph.Nodes
                .OfType<Device>()
                .Where(d => IsIpcDeviceType(d) || IsIndustrialEthernetSwitchesDeviceType(d))
                .Select(d => new ArticleSelectorDevice(d, graph, _productService, _groupService));
        }

        private static bool IsIpcDeviceType(Device d)
        {
          // Checks membership in the full IPC device-type list.
          return DeviceTypes.Ipc.All.Contains(d.DeviceTypeId);
        }

        private static bool IsIndustrialEthernetSwitchesDeviceType(Device d)
        {
            // Checks membership in the list of industrial communication switch device types.
            return DeviceTypes.IndustrialCommunication.GetSwitches().Contains(d.DeviceTypeId);
          }
    }
}
