/*
 * Builds the property grid items for a plugin group's equipment identifier settings. CreateItems
 * reads the group's display mode, deserializes the item definitions and runs each one through
 * FilteredItems, which keeps only the items that mode calls for. For unit and location combo boxes
 * it also appends tag choices from the equipment identifier service. The work is chained through
 * SelectMany over an iterator, so filtering, tag lookups and any error for an unknown mode happen
 * only when the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.PropertyGrid;
using Cyravex.ServiceLocation;
using EquipmentIdentifierDisplayMode = Cyravex.Plugin.EquipmentIdentifierDisplayMode;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.PropertyGrid
{
    class PluginGroupEquipmentIdentifierPropertyGrid : IPluginPropertyGrid
    {
        /// <summary>
        /// Item definitions for every mode come from this one file, and FilteredItems decides which
        /// of them survive.
        /// </summary>
        const string PluginEquipmentIdentifierFilePath = "Plugin\\EquipmentIdentifierGroup.xml";

        private readonly IEquipmentIdentifierService _equipmentIdentifierService;
        private readonly IGroupDetails _groupDetails;
        private readonly IPropertyGridItemSerializer _serializer;

        /// <summary>
        /// Each setting name matches at most one branch, so an item is yielded once or not at all,
        /// and items with any other name are dropped. Example: in LocationUnit mode an
        /// EquipmentLabel item yields nothing, while in ManualInsertion mode it is yielded with an
        /// empty default.
        /// </summary>
        private IEnumerable<Cyravex.PropertyGrid.PropertyGridItem> FilteredItems(EquipmentIdentifierDisplayMode option, PropertyGridItem item)
        {
            switch (option)
            {
                case EquipmentIdentifierDisplayMode.None:
                    yield break;

                case EquipmentIdentifierDisplayMode.LocationUnit:
                case EquipmentIdentifierDisplayMode.ManualInsertion:

                    if (item.SettingName == "EquipmentUnit")
                    {
                        SetTags(item, _equipmentIdentifierService.UnitTags());
                        yield return item;
                    }

                    if (item.SettingName == "EquipmentLocation")
                    {
                        SetTags(item, _equipmentIdentifierService.LocationTags());
                        yield return item;
                    }

                    if (option == EquipmentIdentifierDisplayMode.ManualInsertion && item.SettingName == "EquipmentLabel")
                    {
                        // Any default value from the definition file is replaced with an empty
                        // string.
                        item.DefaultValue = "";
                        yield return item;
                    }

                    yield break;

                default:
                    // Raised lazily, when the sequence is enumerated, not when CreateItems is
                    // called.
                    throw new ArgumentOutOfRangeException("option", option, null);
            }
        }

        private static void SetTags(PropertyGridItem item, IEnumerable<Business.SelectionTool.Model.ValueObjects.EquipmentTag> tags)
        {
            var comboBoxItem = item as PropertyGridComboBoxItem;

            if (comboBoxItem == null)
            {
                return;
            }

            // Items that are not combo boxes stay unchanged but are still yielded. Tags are
            // appended after the existing possible values, each built from its Identifier and
            // Guid.
            comboBoxItem.PossibleValues = comboBoxItem.PossibleValues.Concat(tags
                .Select(t => new PossibleValueItem(t.Identifier, t.Guid)))
                .ToList();
        }

        public PluginGroupEquipmentIdentifierPropertyGrid(IGroupDetails groupDetails, IPropertyGridItemSerializer serializer)
        {
            _groupDetails = groupDetails;
            _serializer = serializer;
            // Resolved from the global service locator at construction, so the locator must
            // already be configured.
            _equipmentIdentifierService = ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>();
        }

        public IEnumerable<PropertyGridItem> CreateItems()
        {
            var option = _groupDetails.EquipmentIdentifierDisplayMode;
            
            return _serializer
                .DeserializePropertyGridItems(PluginEquipmentIdentifierFilePath)
                .SelectMany(item => FilteredItems(option, item));
        }
    }
}
