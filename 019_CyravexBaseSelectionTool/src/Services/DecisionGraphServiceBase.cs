/*
 * Builds decision graphs through the product service, then presets option values from stored
 * filter settings, keyed by an id that subclasses choose. Both public overloads take the same
 * path: pick the id, create the graph, apply the settings and return it. If any step throws, they
 * log the exception and return null.
 */
using System;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.SelectionTool.Services
{
    public abstract class DecisionGraphServiceBase : IDecisionGraphService
    {
        private const string NodePropertyValueKey = "Value";

        /// <summary>
        /// The initializer runs during construction, so IProductService must be registered before
        /// any subclass is created.
        /// </summary>
        private IProductService ProductService { get; } = ServiceLocator.Current.GetInstance<IProductService>();

        public abstract Func<ICatalogItem, string> CatalogItemIdSelector { get; }

        public abstract Func<DeviceFamily, string> DeviceFamilyIdSelector { get; }

        public IDecisionGraph CreateDecisionGraph(ICatalogItem catalogItem, FilterSettings filterSettings)
        {
            try
            {
                var id = this.CatalogItemIdSelector(catalogItem);
                var graph = this.ProductService.CreateDecisionGraph(catalogItem);

                // The cast expects the concrete DecisionGraph. Any other graph type throws
                // InvalidCastException, which the catch turns into a logged null.
                this.ApplyFilterSettingsOnDecisionGraph(id, (DecisionGraph)graph, filterSettings);

                return graph;
            }
            catch (Exception exception)
            {
                GLog.Error(this, exception);
                return null;
            }
        }

        public IDecisionGraph CreateDecisionGraph(DeviceFamily deviceFamily, FilterSettings filterSettings)
        {
            try
            {
                var id = this.DeviceFamilyIdSelector(deviceFamily);

                // Only this overload checks for a null id; the catalog-item overload hands its id
                // straight to GetSettings.
                if (id is null)
                {
                    return null;
                }

                var graph = this.ProductService.CreateDecisionGraph(deviceFamily);

                this.ApplyFilterSettingsOnDecisionGraph(id, (DecisionGraph)graph, filterSettings);
                return graph;
            }
            catch (Exception exception)
            {
                GLog.Error(this, exception);
                return null;
            }
        }

        private void ApplyFilterSettingsOnDecisionGraph(string id, DecisionGraph graph, FilterSettings settings)
        {
            var deviceFamilySettings = settings.GetSettings(id);

            foreach (var entry in deviceFamilySettings)
            {
                var node = graph.GetOptionBySelectionTypeId(entry.Key);
                // Keys with no matching option are skipped silently.
                node?.SetProperty(NodePropertyValueKey, entry.Value, true);
            }
        }
    }
}
