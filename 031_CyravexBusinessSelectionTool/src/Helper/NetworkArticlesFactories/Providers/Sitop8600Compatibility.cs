/*
 * Network compatibility rules for power-supply device variants. A shared base holds the device and
 * tests an article's direct interfaces against the requested types. Sitop8600Compatibility looks
 * at the modules plugged into the device's first unplugged rack, and without a rack falls back to
 * the non-rack articles when a product property allows it. SitopCompatibility first requires an
 * unplugged power supply whose output range includes 24 V, then filters the unplugged articles.
 * SitopUnspecifiedCompatibility checks only the one article with a fixed part number. In the first
 * two, includeModulesWithoutInterfaces bypasses the interface test.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class Sitop8600Compatibility : SitopBaseCompatibility
    {
        private readonly IProductService _productService;

        public Sitop8600Compatibility(Device device, IProductService productService)
            : base(device)
        {
            _productService = productService;
        }

        /// <summary>
        /// An iterator: nothing runs until the caller enumerates, so the rack lookup and the
        /// property read happen then.
        /// </summary>
        public override IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
        {
            var rack = Device.GetArticlesUnplugged<Rack>(graph).FirstOrDefault();

            // Without a rack, the result depends only on UnpluggedArticles, and networkTypes is
            // never read.
            if (null == rack)
            {
                foreach (var article in UnpluggedArticles(graph))
                {
                    yield return article;
                }
                yield break;
            }

            var types = networkTypes.ToList();

            var modules = rack.GetPluggedModules(graph);
            foreach (var module in modules)
            {
                // With includeModulesWithoutInterfaces set, every plugged module is returned,
                // whether or not it has interfaces.
                if (includeModulesWithoutInterfaces || IsNetworkCompatible(module, graph, types.ToList()))
                {
                    yield return module;
                }
            }
        }

        private IEnumerable<Article> UnpluggedArticles(ISolutionGraph graph)
        {
            // The device's product type must have "UseUnpluggedArticlesForNetworking" set to true;
            // otherwise a device without a rack offers no networking articles. When it is set, the
            // articles come from all ordered articles minus racks, not from unplugged ones only.
            if (!_productService.GetArticlePropertyValue(Device.ProductType, "UseUnpluggedArticlesForNetworking").AsBool())
            {
                return Enumerable.Empty<Article>();
            }

            return Device.GetArticlesAllWithOrderOnly<Article>(graph).ToList().Where(article => !(article is Rack));
        }
    }

    internal abstract class SitopBaseCompatibility : INetworkArticleCompatibility
    {
        protected SitopBaseCompatibility(Device device)
        {
            Device = device;
        }

        public abstract IEnumerable<Article> GetNetworkCompatibleArticles(
            ISolutionGraph graph,
            IEnumerable<string> networkTypes,
            bool includeModulesWithoutInterfaces = false);

        protected Device Device { get; }

        protected bool IsNetworkCompatible(Article article, ISolutionGraph solutionGraph, IEnumerable<string> supportedNetworkTypes)
        {
            // supportedNetworkTypes is not null-checked and is only read once the article has a
            // direct interface.
            if (null == article || solutionGraph == null)
            {
                return false;
            }

            return article.GetNetworkInterfacesDirect(solutionGraph).ToList().Any(networkInterface => supportedNetworkTypes.Contains(networkInterface.NetworkType));
        }
    }

    internal class SitopCompatibility : SitopBaseCompatibility
    {
        private readonly IProductService _productService;
        /// <summary>
        /// 24 V is the only output voltage accepted. A power supply qualifies when 24 V lies within
        /// its min–max range, inclusive at both ends; for example, 22–28 V passes and 48–56 V
        /// fails.
        /// </summary>
        private readonly ValueWithUnit _allowedOutputVoltage = ValueWithUnit.Create(24, Unit.Volt);

        public SitopCompatibility(Device device, IProductService productService) : base(device)
        {
            _productService = productService;
        }

        public override IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
        {
            // Copied once so that the power-supply check and the filtering loop see the same set
            // of articles.
            var unpluggedArticles = Device.GetArticlesUnplugged<Article>(graph).ToList();

            var powerSupplies = GetPowerSupplies(unpluggedArticles);

            // Without an unplugged power supply that reaches 24 V, including when there is none at
            // all, nothing is yielded, even when includeModulesWithoutInterfaces is set.
            if (!HasAllowedOutputVoltage(powerSupplies))
            {
                yield break;
            }

            var types = networkTypes.ToList();

            foreach (var article in unpluggedArticles)
            {
                if (includeModulesWithoutInterfaces || IsNetworkCompatible(article, graph, types.ToList()))
                {
                    yield return article;
                }
            }
        }

        private IEnumerable<Article> GetPowerSupplies(IEnumerable<Article> articles)
        {
            return articles.Where(article => _productService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply"));
        }

        private bool HasAllowedOutputVoltage(IEnumerable<IArticle> powerSupplies)
        {
            // DistinctBy on the part number means each range is looked up once per part number,
            // and Any stops at the first supply that qualifies.
            return powerSupplies.DistinctBy(article => article.Mlfb).Any(HasAllowedOutputVoltage);
        }

        private bool HasAllowedOutputVoltage(IArticle powerSupply)
        {
            var minVoltage = _productService.GetArticlePropertyValue(powerSupply.Mlfb, "OutputVoltageMin");
            var maxVoltage = _productService.GetArticlePropertyValue(powerSupply.Mlfb, "OutputVoltageMax");
            return _allowedOutputVoltage >= minVoltage && _allowedOutputVoltage <= maxVoltage;
        }
    }

    internal class SitopUnspecifiedCompatibility : SitopBaseCompatibility
    {
        public SitopUnspecifiedCompatibility(Device device) : base(device)
        {
        }

        public override IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
        {
            // When no ordered article has exactly this part number, device is null;
            // IsNetworkCompatible then returns false and the result is empty rather than an
            // exception.
            var device = Device.GetArticlesAllWithOrderOnly<Article>(graph).FirstOrDefault(item => item.Mlfb == "6EP1XXX-XXXXX");
            if (!IsNetworkCompatible(device, graph, networkTypes))
            {
                return Enumerable.Empty<Article>();
            }

            return device.Yield();
        }
    }
}
