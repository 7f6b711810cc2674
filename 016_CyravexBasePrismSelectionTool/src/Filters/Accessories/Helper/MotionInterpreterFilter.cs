/*
 * Shows the SIMATIC Motion Interpreter Basic option and switches it on by default only when the
 * device has at least one configured motion interpreter. Only the first accessory group is
 * searched. If the boolean option is not found there, nothing is changed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.MotionControl;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper
{
    internal sealed class MotionInterpreterFilter : IMotionInterpreterFilter
    {
        private const string SimaticMotionInterpreterBasic = "SimaticMotionInterpreterBasic";
        private readonly IMotionControlService _motionControlService;

        public MotionInterpreterFilter(IMotionControlService motionControlService)
        {
            _motionControlService = motionControlService;
        }

        public void SetMotionInterpreterOption(IProductDefinitionGraph accessoryTypeGraph, Device device, IEnumerable<Group> accessoryGroups)
        {
            SetSimaticMotionInterpreterBasicSoftware(accessoryTypeGraph, accessoryGroups, device);
        }

        private void SetSimaticMotionInterpreterBasicSoftware(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroupArray, Device device)
        {
            var simaticMotionInterpreterBasic = GetBoolOptionByName(accessoryTypeGraph, accessoryGroupArray);

            if (simaticMotionInterpreterBasic is null)
                return;
            
            // The count decides the outcome: 0 configured interpreters leaves the option hidden
            // and false, while 2 makes it visible and true.
            var shouldBeVisibleAndActive = _motionControlService.ConfiguredMotionInterpreters(device) > 0;

            simaticMotionInterpreterBasic.DefaultVisible = shouldBeVisibleAndActive;
            simaticMotionInterpreterBasic.DefaultValue = shouldBeVisibleAndActive;
            // Active is set to false whatever the count, in the same way as the KinPlus option.
            simaticMotionInterpreterBasic.Active = false;
        }

        private static OptionBool GetBoolOptionByName(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            // Looks only at the first group. An empty sequence returns null, so the caller makes
            // no changes.
            var accessoryGroup = accessoryGroups.FirstOrDefault();

            if (null == accessoryGroup)
                return null;
            
            return accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).OfType<OptionBool>().FirstOrDefault(articleOption => articleOption.Name == SimaticMotionInterpreterBasic);
        }
    }
}
