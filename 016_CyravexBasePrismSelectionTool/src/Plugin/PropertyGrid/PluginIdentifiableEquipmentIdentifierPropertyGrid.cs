/*
 * Builds equipment-identifier property grid items for one graph node. CreateItems deserialises
 * item definitions from a fixed XML path and passes each through FilteredItems, which keeps only
 * the unit, location and label settings that the display mode allows and fills them in. Unit and
 * location combo boxes get the service's tags appended to their choices, and the label's default
 * becomes the device's tag. The result is lazy, so deserialisation and the service calls happen on
 * each enumeration.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.PropertyGrid;
using Cyravex.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Cyravex.Base.Prism.SelectionTool.Plugin.PropertyGrid
{
    internal class PluginIdentifiableEquipmentIdentifierPropertyGrid : IPluginPropertyGrid
    {
        private const string PluginEquipmentIdentifierFilePath = "Plugin\\EquipmentIdentifier.xml";
        private readonly Identifiable _identifiable;
        private readonly EquipmentIdentifierDisplayMode _displayMode;
        private readonly IEquipmentIdentifierService _equipmentIdentifierService;
        private readonly IPropertyGridItemSerializer _serializer;

        public PluginIdentifiableEquipmentIdentifierPropertyGrid(Identifiable identifiable,
            EquipmentIdentifierDisplayMode displayMode, IPropertyGridItemSerializer serializer)
        {
            _identifiable                = identifiable;
            _displayMode                 = displayMode;
            _serializer                  = serializer;
            _equipmentIdentifierService  = ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>();
        }

        /// <summary>
        /// Yields at most one item per input, because each setting name matches only one branch.
        /// Items with any other setting name yield nothing. The item is changed in place before it
        /// is yielded.
        /// </summary>
        private IEnumerable<PropertyGridItem> FilteredItems(EquipmentIdentifierDisplayMode option,
            PropertyGridItem item)
        {
            switch (option)
            {
                // None drops every item, so CreateItems returns an empty sequence.
                case EquipmentIdentifierDisplayMode.None:
                    yield break;
                case EquipmentIdentifierDisplayMode.OnlyReadable:
                case EquipmentIdentifierDisplayMode.All:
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

                    // The label appears only in All mode, while OnlyReadable keeps just unit and
                    // location. A node that is not a Device gets an empty default.
                    if (option == EquipmentIdentifierDisplayMode.All && item.SettingName == "EquipmentLabel")
                    {
                        item.DefaultValue = _identifiable is Device device
                            ? _equipmentIdentifierService.GetTagFor(device)
                            : "";
                        yield return item;
                    }

                    break;
                default:
                    // As this is an iterator method, an unknown mode throws only when the sequence
                    // is first advanced, not when FilteredItems is called.
                    throw new ArgumentOutOfRangeException(nameof(option), option, null);
            }
        }

        private static void SetTags(PropertyGridItem item, IEnumerable<EquipmentTag> tags)
        {
            // Items that are not combo boxes are returned unchanged, and the tags are ignored for
            // them.
            if (!(item is PropertyGridComboBoxItem combobox))
            {
                return;
            }

            // Appends rather than replaces: the choices from the XML stay first, and each tag adds
            // one entry built from its Identifier and Guid.
            combobox.PossibleValues =
                combobox.PossibleValues.Concat(tags.Select(t => new PossibleValueItem(t.Identifier, t.Guid)))
                    .ToList();
        }

        public IEnumerable<PropertyGridItem> CreateItems()
        {
            var option = _displayMode;
            return _serializer.DeserializePropertyGridItems(PluginEquipmentIdentifierFilePath)
                .SelectMany(item => FilteredItems(option, item));
        }
    }
}
