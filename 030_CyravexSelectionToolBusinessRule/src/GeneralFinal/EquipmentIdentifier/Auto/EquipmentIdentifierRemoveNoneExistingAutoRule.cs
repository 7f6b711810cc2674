/*
 * Removes equipment location and unit values that do not match any tag known to the identifier
 * service. Then gathers the GUIDs of all location tags and unit tags into two hash sets. It then
 * checks each device together with its articles, and each extensible group, and removes any value
 * missing from the matching set. Null values are left alone. The rule is marked done once both
 * loops have finished.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto
{
    public class EquipmentIdentifierRemoveNoneExistingAutoRule : BaseRule
    {
        public EquipmentIdentifierRemoveNoneExistingAutoRule()
        {
            RuleType = "Auto";
        }
        
        /// <summary>
        /// A device whose family or property definitions cannot be resolved keeps its values, and
        /// its articles are not checked either.
        /// </summary>
        private void RemoveNoneExistingEquipmentIdentifier(
            Device device,
            ISet<string> locationTags,
            ISet<string> unitTags)
        {
            var deviceFamily = ProductService.GetDeviceFamily(device.DeviceTypeId);
            if (deviceFamily == null) return;
            
            var deviceProperties = ProductService.GetDeviceProperties(
                deviceFamily,
                new DeviceType(device.DeviceTypeId, deviceFamily));
            if (deviceProperties == null) return;

            var value = device.GetProperty("EquipmentLocation");
                
            // Contains<object> compares with object equality. A value is kept only if it equals
            // one of the tag GUID strings. For example, a location "x" that is absent from the set
            // is removed.
            if (value != null && !locationTags.Contains<object>(value))
            {
                device.RemoveProperty("EquipmentLocation");
            }
            
            value = device.GetProperty("EquipmentUnit");
                
            if (value != null && !unitTags.Contains<object>(value))
            {
                device.RemoveProperty("EquipmentUnit");
            }
            
            // Articles are checked against the same two sets, whatever values the device itself
            // kept.
            foreach (var article in SolutionGraph.GetArticles(device))
            {
                value = article.GetProperty("EquipmentLocation");
                
                if (value != null && !locationTags.Contains<object>(value))
                {
                    article.RemoveProperty("EquipmentLocation");
                }
                
                value = article.GetProperty("EquipmentUnit");
                
                if (value != null && !unitTags.Contains<object>(value))
                {
                    article.RemoveProperty("EquipmentUnit");
                }
            }
        }
        
        /// <summary>
        /// Applies the same check to a group's own properties only. No nested articles are visited
        /// here.
        /// </summary>
        private void RemoveNoneExistingEquipmentIdentifier(
            ExtensibleGroup extensibleGroup,
            IEnumerable<string> locationTags,
            IEnumerable<string> unitTags)
        {
            var value = extensibleGroup.GetProperty("EquipmentLocation");
                
            if (value != null && !locationTags.Contains<object>(value))
            {
                extensibleGroup.RemoveProperty("EquipmentLocation");
            }
            
            value = extensibleGroup.GetProperty("EquipmentUnit");
                
            if (value != null && !unitTags.Contains<object>(value))
            {
                extensibleGroup.RemoveProperty("EquipmentUnit");
            }
        }

        public override void Then()
        {
            base.Then();
            
            // The tag sets are built once per run and shared by every device and group check
            // below.
            var equipmentIdentifierService = FactLocator.ResolveGlobal<IEquipmentIdentifierService>();

            var locationTags = equipmentIdentifierService.LocationTags()
                .Select(l => l.Guid)
                .ToHashSet();
            
            var unitTags = equipmentIdentifierService.UnitTags()
                .Select(u => u.Guid)
                .ToHashSet();

            var devices = SolutionGraph.GetIdentifiables<Device>();
            var extensibleGroups = SolutionGraph.GetIdentifiables<ExtensibleGroup>();

            foreach (var device in devices)
            {
                RemoveNoneExistingEquipmentIdentifier(device, locationTags, unitTags);
            }

            foreach (var extensibleGroup in extensibleGroups)
            {
                RemoveNoneExistingEquipmentIdentifier(extensibleGroup, locationTags, unitTags);
            }
            
            MarkAsDone<EquipmentIdentifierRemoveNoneExistingAutoRule>();
        }
    }
}
