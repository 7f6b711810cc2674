/*
 * Turns a wrapped device's articles into at most two group items, one for busbar articles and one
 * for accessories, each holding one childless ArticleItem per article. The group service decides
 * busbar membership against the InfeedBusBar group.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator
{
    internal class DeviceWrapperConfigurationItemProvider
    {
        private readonly IGroupService _groupService;
        private readonly IDeviceWrapper _deviceWrapper;

        public DeviceWrapperConfigurationItemProvider(IGroupService groupService, IDeviceWrapper deviceWrapper)
        {

            _groupService = groupService;
            _deviceWrapper = deviceWrapper;
        }

        public IEnumerable<IConfigurationItem> GetConfigurationItems()
        {
            // Sorting on the negated key puts false before true, so the busbar group, whose key is
            // true, comes first. No group is produced without articles, so an empty device yields
            // no items. The query is deferred, so it runs anew on each enumeration.
            return _deviceWrapper.Articles
                .GroupBy(IsPartOfBusBar)
                // show busbars first in configurator
                .OrderBy(g => !g.Key)
                // create a group item for busbar and accessory
                .Select(g => GroupedConfigurationItem(g.Key, g.AsEnumerable()));
        }

        private static IConfigurationItem GroupedConfigurationItem(bool isPartOfBusBar,
          IEnumerable<Article> articles)
        {
            return new GroupItem(
                isPartOfBusBar ? Constants.TextIds.ConfigurationBusBar : Constants.TextIds.ConfigurationAccessory,
                articles.Select(a => new ArticleItem(a, Enumerable.Empty<IConfigurationItem>()))
            );
        }

        private bool IsPartOfBusBar(Article article)
        {
            return _groupService.IsMemberOfGroup(article.Mlfb, "InfeedBusBar");
        }
    }
}
