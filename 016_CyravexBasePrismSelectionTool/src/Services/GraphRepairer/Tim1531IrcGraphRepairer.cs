/*
 * Finds articles with one fixed order number that sit under devices not of type "Tim", and moves
 * each of them onto a newly created Tim device. GraphNeedsRepairing answers whether any such
 * article exists without changing anything. Repair creates one new device per matching article in
 * the original device's project, then points all of the article's incoming edges at the new
 * device. The order number appears both in IsTim1531IrcArticle and in GetTimArticles, so the check
 * and the repair only agree while the two literals match.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer
{
    public class Tim1531IrcGraphRepairer
    {
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;

        public Tim1531IrcGraphRepairer(IDeviceFactoryService deviceFactoryService, IProductService productService, ISolutionGraph solutionGraph)
        {
            _deviceFactoryService = deviceFactoryService;
            _productService = productService;
            _solutionGraph = solutionGraph;
        }

        /// <summary>
        /// Devices that already have type "Tim" are skipped, so articles already moved are not
        /// counted again.
        /// </summary>
        public bool GraphNeedsRepairing()
        {
            return GetDevices()
                .Where(device => !IsTimDevice(device))
                .SelectMany(GetArticlesFromDevice)
                .Any(IsTim1531IrcArticle);
        }

        public void Repair()
        {
            // ToList takes the device list up front, so the loop runs over a fixed set while new
            // devices are being created.
            foreach (var device in GetDevices().Where(device => !IsTimDevice(device)).ToList())
            {
                var project = _solutionGraph.GetProject(device);
                foreach (var article in GetTimArticles(device))
                {
                    MoveTim1531IrcToOwnDevice(project, article);
                }
            }
        }

        private void MoveTim1531IrcToOwnDevice(Project project, Article article)
        {
            // Each article gets its own device, so two matching articles under one device end up
            // on two new Tim devices.
            var newDevice = GetDeviceFactory().CreateDevice(project, GetDeviceName());
            SwitchTimParentDevices(article, newDevice);
        }

        /// <summary>
        /// Every incoming edge of the article is repointed, which removes it from all its former
        /// parents, not only the device being processed.
        /// </summary>
        private void SwitchTimParentDevices(Graph.INode article, Graph.INode device)
        {
            foreach (var edge in _solutionGraph.GetIncomingEdges(article))
            {
                edge.Source = device;
            }
        }

        private static bool IsTimDevice(Device device)
        {
            return device.DeviceTypeId == "Tim";
        }

        private static bool IsTim1531IrcArticle(Article article)
        {
            return article.Mlfb == "6GK7543-1MX00-0XE0";
        }

        private string GetDeviceName()
        {
            // The new device is named from the product service's short text for "Tim" in the
            // current UI culture, so the name depends on the user's language.
            return _productService.GetTextShort("Tim", CultureInfo.CurrentCulture);
        }

        private IDeviceFactory GetDeviceFactory()
        {
            return _deviceFactoryService.GetFactory("Tim", _solutionGraph);
        }

        private IEnumerable<Article> GetArticlesFromDevice(Device device)
        {
            return device.GetArticlesAll<Article>(_solutionGraph);
        }

        private IEnumerable<Device> GetDevices()
        {
            return _solutionGraph.GetIdentifiables<Device>();
        }

        private IEnumerable<Article> GetTimArticles(Device device)
        {
            return GetArticlesFromDevice(device).Where(x => x.Mlfb == "6GK7543-1MX00-0XE0");
        }
    }
}
