/*
 * Fills in missing equipment identifiers for every device, module and rack in the solution graph.
 * A device takes its unit and location from the combo-box defaults of its family's property
 * definitions, but only when a default is set and is not the "None" marker. A device also gets a
 * label from the identifier service. Modules and racks get only a label. Every write is guarded by
 * a null or HasEquipmentIdentifier check, so values that are already present are never replaced.
 * Then marks the rule done, which feeds the completion gate.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto
{
    public class EquipmentIdentifierDefaultValuesAutoRule : BaseRule
    {
        public EquipmentIdentifierDefaultValuesAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Resolves the device family, then that family's property definitions. If either lookup
        /// yields null, the device is skipped entirely.
        /// </summary>
        private void SetDefaultValues(Device device)
        {
            var deviceFamily = ProductService.GetDeviceFamily(device.DeviceTypeId);
            if (deviceFamily == null) return;

            var deviceProperties = ProductService.GetDeviceProperties(
                deviceFamily,
                new DeviceType(device.DeviceTypeId, deviceFamily));
            if (deviceProperties == null) return;

            // Only a setting defined as a combo box counts. A setting of another item type fails
            // the pattern match, and the unit stays unset.
            if (deviceProperties.FirstOrDefault(fsp => fsp.SettingName == "EquipmentUnit") is PropertyGridComboBoxItem unitItem
                && ShouldInheritFromProperty(unitItem, device, "EquipmentUnit", "EquipmentUnit.None"))
            {
                device.SetProperty("EquipmentUnit", unitItem.DefaultValue, true);
            }

            if (deviceProperties.FirstOrDefault(fsp => fsp.SettingName == "EquipmentLocation") is PropertyGridComboBoxItem locationItem
                && ShouldInheritFromProperty(locationItem, device, "EquipmentLocation", "EquipmentLocation.None"))
            {
                device.SetProperty("EquipmentLocation", locationItem.DefaultValue, true);
            }

            // A label needs the setting to exist but uses no default. The tag comes from the
            // identifier service and is written only while the device has no label yet.
            if (deviceProperties.FirstOrDefault(fsp => fsp.SettingName == "EquipmentLabel") is not null)
            {
                if (device.GetProperty("EquipmentLabel") == null)
                {
                    var tagService = FactLocator.ResolveGlobal<IEquipmentIdentifierService>();
                    var icNumber = tagService.GetTagFor(device);
                    device.SetProperty("EquipmentLabel", icNumber, true);
                }
            }
            
        }

        /// <summary>
        /// Returns true only when the item has a non-null default that differs from the none marker
        /// and the device has no value yet. For example, a default of "EquipmentUnit.None" returns
        /// false, so no placeholder is written.
        /// </summary>
        private bool ShouldInheritFromProperty(
            PropertyGridComboBoxItem item,
            Device device,
            string property,
            string noneValue)
        {
            if (item?.DefaultValue == null)
            {
                return false;
            }

            if (item.DefaultValue == noneValue)
            {
                return false;
            }
            
            return device.GetProperty(property) == null;
        }

        private void SetDefaultValues(Module module)
        {
            // HasEquipmentIdentifier treats an empty string as missing, so a module with an empty
            // label gets a fresh one.
            if (module.HasEquipmentIdentifier(EquipmentTypeEnum.Label))
            {
                return;
            }
            
            var icNumberGenerator = FactLocator.ResolveGlobal<IEquipmentIdentifierService>();

            var accessIcNumber = icNumberGenerator.GetTagFor(module);
            
            module.SetProperty("EquipmentLabel", accessIcNumber, true);
        }

        private void SetDefaultValues(Rack rack)
        {
            if (rack.HasEquipmentIdentifier(EquipmentTypeEnum.Label))
            {
                return;
            }
            
            var icNumberGenerator = FactLocator.ResolveGlobal<IEquipmentIdentifierService>();
         
            // Racks use a separate rack-specific tag lookup, and a null result leaves the rack
            // unlabelled.
            var icTagName = icNumberGenerator.GetTagForRack(rack);
            
            if (icTagName != null)
            {
                rack.SetProperty("EquipmentLabel", icTagName, true);
            }
        }
        
        /// <summary>
        /// Devices are processed first, then modules, then racks. Each kind is read from the
        /// solution graph separately.
        /// </summary>
        public override void Then()
        {
            base.Then();
            foreach (var device in SolutionGraph.GetIdentifiables<Device>())
            {
                SetDefaultValues(device);
            }

            foreach (var module in SolutionGraph.GetIdentifiables<Module>())
            {
                SetDefaultValues(module);
            }

            foreach (var rack in SolutionGraph.GetIdentifiables<Rack>())
            {
                SetDefaultValues(rack);
            }

            MarkAsDone<EquipmentIdentifierDefaultValuesAutoRule>();
        }
    }
}
