/*
 * Wraps one Device from the solution graph so the invalid-accessory rule can read it. The
 * constructor gathers the graph and services into a meta-info object and builds a model bound to
 * the device. Both public members then read through that model: Accessories lists the device's
 * accessory articles as Accessory wrappers, and GetAvailableMlfbs lists the MLFBs its catalog
 * offers.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules
{
    #region using

    using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

    #endregion

    internal class ArticleSelectorDevice : DeviceBusinessObject, IArticleSelectorDevice
    {
        private readonly ArticleSelectorModel _model;
        private readonly ArticleSelectorMetaInfos _metaInfos;

        public ArticleSelectorDevice(Device device, ISolutionGraph graph, IProductService productService, IGroupService groupService)
            : base(device)
        {
            // Only the product service, graph and group service are set here; every other
            // meta-info member keeps its default.
            _metaInfos = new ArticleSelectorMetaInfos
            {
                ProductService = productService, SolutionGraph = graph, GroupService = groupService
            };
            // CurrentDevice is set on the model because the Accessories property reads the device
            // from the model.
            _model = new ArticleSelectorModel(_metaInfos) { CurrentDevice = device };
        }

        /// <summary>
        /// Each read builds a new query, and Select creates fresh Accessory wrappers every time the
        /// result is enumerated.
        /// </summary>
        public IEnumerable<Accessory> Accessories => _model.CurrentDevice.GetArticlesAll<Business.SelectionTool.Model.Accessory>(_metaInfos.SolutionGraph)
            .Select(a => new Accessory(a, _metaInfos.ProductService, _metaInfos.SolutionGraph));

        /// <summary>
        /// The catalog factory comes from the model, so the available MLFBs depend on the device
        /// set in the constructor.
        /// </summary>
        public IEnumerable<string> GetAvailableMlfbs()
        {
            return _model.GetCatalogFactory().AllMlfbs();
        }
    }
}
