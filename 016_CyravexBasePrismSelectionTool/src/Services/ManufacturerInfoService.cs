/*
 * Picks the manufacturer for an article. A maker registered by a plugin for the article number
 * wins. Otherwise a non-foreign article gets the fixed default manufacturer, and everything else
 * gets Other. Plugin makers are cached by name, so repeated lookups of one name return the same
 * instance.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    public class ManufacturerInfoService : IManufacturerInfoService
    {
        private readonly IPluginRepository _pluginRepository;
        private readonly IProductService _productService;

        /// <summary>
        /// Per-instance cache keyed by maker name; entries are added but never removed.
        /// </summary>
        private readonly Dictionary<string, ManufacturerInfo> _manufacturerCache = new Dictionary<string, ManufacturerInfo>();

        public ManufacturerInfoService(IProductService productService, IPluginRepository pluginRepository)
        {
            _productService = productService;
            _pluginRepository = pluginRepository;
        }

        public ManufacturerInfo GetManufacturerInfo(Article article)
        {
            // Checked first, so a plugin maker applies even to an article the product service does
            // not treat as foreign.
            var info = _pluginRepository.GetMakerInfo(article.Mlfb);
            if (info != null)
            {
                return GetManufacturerInfoInstance(info.Name);
            }
            else if (!article.IsForeignProduct(_productService))
            {
                return ManufacturerInfo.SiemensAg;
            }

            return ManufacturerInfo.Other;
        }

        private ManufacturerInfo GetManufacturerInfoInstance(string name)
        {
            if (!_manufacturerCache.ContainsKey(name))
            {
                _manufacturerCache[name] = new ManufacturerInfo() { Name = name };
            }

            return _manufacturerCache[name];
        }
    }
}
