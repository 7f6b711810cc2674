/*
 * Hands out a delegate that builds a PluginIdentifiableEquipmentIdentifierPropertyGrid for the
 * stored node and display mode on every call and returns its items as a new list. Because the grid
 * is rebuilt each time, every call goes back to the serializer and the equipment identifier
 * service.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.PropertyGrid;
using Cyravex.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.PropertyGrid
{
    internal class PluginIdentifiablePropertyGridItemDecorator
    {
        private readonly Identifiable _identifiable;
        private readonly EquipmentIdentifierDisplayMode _displayMode;
        private readonly IPropertyGridItemSerializer _propertyGridItemSerializer;

        public PluginIdentifiablePropertyGridItemDecorator(Identifiable identifiable,
            EquipmentIdentifierDisplayMode displayMode)
        {
            _identifiable                = identifiable;
            _displayMode                 = displayMode;
            _propertyGridItemSerializer  = ServiceLocator.Current.GetInstance<IPropertyGridItemSerializer>();
        }

        /// <summary>
        /// The returned Func defers all work; no grid is created until it is invoked.
        /// </summary>
        public Func<IList<PropertyGridItem>> GetFilteredItems()
        {
            return GetItems;
        }

        private IList<PropertyGridItem> GetItems()
        {
            var propertyGrid =
                new PluginIdentifiableEquipmentIdentifierPropertyGrid(_identifiable, _displayMode,
                    _propertyGridItemSerializer);
            // ToList forces the lazy filtering inside CreateItems to run now, so the items are
            // tagged and any ArgumentOutOfRangeException for an unknown mode surfaces in this
            // call.
            return propertyGrid.CreateItems().ToList();
        }
    }
}
