/*
 * Edits one existing or newly created device for a plugin through a device modifier. Plugin-side
 * article accessors are mapped back to model articles by id through the solution graph before the
 * modifier acts on them. New articles get their default accessories before being returned as
 * writable accessors.
 */
using System.Collections.Generic;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public class DeviceBuilder : IDeviceBuilder
    {
        private readonly IDeviceModifier _deviceModifier;
        private readonly IDevice _device;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IPluginGraphAccessorFactory _accessorFactory;

        public DeviceBuilder(IDeviceModifier deviceModifier, IPluginGraphAccessorFactory accessorFactory, ISolutionGraph solutionGraph, IDevice device)
        {
            _deviceModifier = deviceModifier;
            _device = device;
            _solutionGraph = solutionGraph;
            _accessorFactory = accessorFactory;
        }

        public void ChangeName(string name)
        {
            _device.SetName(name);
        }

        public IArticle AddArticle(string mlfb)
        {
            var article = _deviceModifier.AddArticle(mlfb);

            // Default accessories are added right after the article, so the returned accessor
            // already includes them.
            _deviceModifier.AddDefaultAccessories(article);

            return _accessorFactory.CreateWritableAccessor(article) as IArticle;
        }

        public void AddAccessories(IArticle article, IEnumerable<string> accessoryMlfbs)
        {
            // Looks the plugin article up by id so the modifier works on the graph's own Article
            // instance.
            var localArticle = _solutionGraph.GetIdentifiable<Article>(article.Id);

            _deviceModifier.AddAccessories(localArticle, accessoryMlfbs);
        }

        public void RemoveArticle(IArticle article)
        {
            var localArticle = _solutionGraph.GetIdentifiable<Article>(article.Id);

            _deviceModifier.Remove(localArticle);
        }
    }
}
