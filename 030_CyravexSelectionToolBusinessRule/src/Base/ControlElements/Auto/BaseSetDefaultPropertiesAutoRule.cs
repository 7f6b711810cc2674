/*
 * Fills in missing default properties on every module plugged into the racks returned by
 * GetArticlesUnplugged<Rack>. Modules in the ColorSelectable article group get a ColorLens value,
 * and modules in the ControlElement group get LabelType set to "LabelType.None". The default list
 * is built once per rule instance in the constructor. Each module is tested against every entry,
 * and the device subgraph is replaced only if some property was set.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto
{
    public class BaseSetDefaultPropertiesAutoRule : BaseDeviceRule
    {
        /// <summary>
        /// Each entry pairs an article group with a property name and the value written when a
        /// module of that group lacks the property.
        /// </summary>
        private List<PropertyRequirement> _defaultProperties;

        public BaseSetDefaultPropertiesAutoRule()
        {
            RuleType = "Auto";
            CreateDefaultValues();
        }

        private void CreateDefaultValues()
        {
            _defaultProperties = new List<PropertyRequirement>();
            _defaultProperties.Add(new PropertyRequirement("ColorSelectable", "ColorLens", "#00000000"));
            _defaultProperties.Add(new PropertyRequirement("ControlElement", "LabelType", "LabelType.None"));
        }

        private struct PropertyRequirement
        {
            public string ArticleGroup { get; }
            public string PropertyName { get; }
            public string DefaultValue { get; }

            public PropertyRequirement(string articleGroup, string propertyName, string defaultValue)
            {
                ArticleGroup = articleGroup;
                PropertyName = propertyName;
                DefaultValue = defaultValue;
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var pluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph);
            bool changed = false;

            foreach (var rack in pluggedRacks)
            {
                var modules = rack.GetPluggedModules(deviceGraph);
                foreach (var module in modules)
                {
                    // Only absent properties (GetProperty returns null) are filled, so existing
                    // values are kept, and a module in both groups gets both entries. The query
                    // runs lazily inside the loop below. This works here because the two entries
                    // name different properties, so setting one does not change the filter for the
                    // other.
                    var requestedProperties = _defaultProperties
                        .Where(defaultProperty => ProductService.IsMemberOfArticleGroup(module.Mlfb, defaultProperty.ArticleGroup) 
                                                  && module.GetProperty(defaultProperty.PropertyName) == null);

                    foreach (var requestedProperty in requestedProperties)
                    {
                        module.SetProperty(requestedProperty.PropertyName, requestedProperty.DefaultValue);
                        changed = true;
                    }
                }
            }

            if (changed)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }

        }

    }
}
