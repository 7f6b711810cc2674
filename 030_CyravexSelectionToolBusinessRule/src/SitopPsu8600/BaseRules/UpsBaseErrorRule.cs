/*
 * Shared base for error rules of this device type that need either the battery modules on a rack
 * or the extension racks of a device. Both helpers return lazy LINQ queries over the device graph,
 * so the graph and ProductService are read only when a caller enumerates the result.
 */
using RackTypes = Cyravex.Business.SelectionTool.Model.GraphProperties.Rack.RackType;
using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600.BaseRules
{
    /// <summary>
    /// Checks base rules for UpsExtensionRackExistsRule and UpsModulesErrorRule
    /// </summary>
    public abstract class UpsBaseErrorRule : BaseDeviceRule
    {
        public UpsBaseErrorRule()
        {
            RuleType = Cyravex.Rule.RuleTypes.Error;
        }

        protected IEnumerable<Module> GetBatteries(ISolutionGraph deviceGraph, Rack rack)
        {
            // Empty slots give a null module, which is dropped before IsBatteryModule is called,
            // so only plugged modules reach ProductService.
            return deviceGraph.GetSlots(rack)
               .Select(deviceGraph.GetModule)
               .Where(module => module != null && IsBatteryModule(module));
        }
        protected IEnumerable<Rack> GetExtensionRacks(ISolutionGraph deviceGraph, Device device)
        {
            // A rack counts as an extension rack when its RackType equals nameof of the Extension
            // member, that is the string "Extension".
            return deviceGraph.GetRacks(device)
                .Where(rack => rack.RackType == nameof(RackTypes.Extension));
        }

        private bool IsBatteryModule(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.SitopPsu8600BatteryModule);
        }
    }
}
