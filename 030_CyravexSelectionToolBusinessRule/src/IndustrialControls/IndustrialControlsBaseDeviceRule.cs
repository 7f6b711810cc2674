/*
 * Gives derived device rules one read-only analyzer, set by their constructor, which the rules
 * below use to find a device's base module and the modules plugged into it.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls
{
    public class IndustrialControlsBaseDeviceRule : BaseDeviceRule
    {
        protected IndustrialControlsBaseDeviceRule(IIndustrialControlAnalyzer deviceAnalyzer)
        {
            DeviceAnalyzer = deviceAnalyzer;
        }

        protected IIndustrialControlAnalyzer DeviceAnalyzer { get; }
    }
}
