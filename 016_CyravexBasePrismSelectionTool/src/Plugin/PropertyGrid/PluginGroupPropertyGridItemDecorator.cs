/*
 * Supplies property grid items for a plugin group on demand. GetFilteredItems returns a delegate.
 * Each call of that delegate builds a new PluginGroupEquipmentIdentifierPropertyGrid from the
 * stored group details and serializer, then copies its items into a fresh list. The serializer is
 * fetched once from the service locator at construction, so it must be registered by then.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.PropertyGrid;
using Cyravex.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.PropertyGrid
{
    internal class PluginGroupPropertyGridItemDecorator
    {
        private readonly IGroupDetails _groupDetails;
        private readonly IPropertyGridItemSerializer _propertyGridItemSerializer;

        public PluginGroupPropertyGridItemDecorator(IGroupDetails groupDetails)
        {
            _groupDetails                = groupDetails;
            _propertyGridItemSerializer  = ServiceLocator.Current.GetInstance<IPropertyGridItemSerializer>();
        }

        public Func<IList<PropertyGridItem>> GetFilteredItems()
        {
            return GetItems;
        }

        private IList<PropertyGridItem> GetItems()
        {
            var propertyGrid = new PluginGroupEquipmentIdentifierPropertyGrid(_groupDetails, _propertyGridItemSerializer);
            return propertyGrid.CreateItems().ToList();
        }   
    }
}
