/*
 * Removes the LabelText property from each module plugged into the racks returned by
 * GetArticlesUnplugged<Rack> whose LabelType property renders as the string "LabelType.None". It
 * replaces the device subgraph only when at least one property was removed.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto
{
    /// <summary>
    /// BaseClearLabelTextPropertyAutoRule
    /// 
    /// Aktion: 
    /// Bei sämtlichen in Racks gesteckten Modulen, deren LabelType Property "LabelType.None" ist,
    /// wird eine vorhandene LabelText Property entfernt.
    /// 
    /// </summary>
    public class BaseClearLabelTextPropertyAutoRule : BaseDeviceRule
    {
        public BaseClearLabelTextPropertyAutoRule()
        {
            RuleType = "Auto";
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
                    // The null-conditional ToString makes a module with no LabelType property fail
                    // the check, so its LabelText stays. The compared string is the same default
                    // value that BaseSetDefaultPropertiesAutoRule writes for ControlElement
                    // modules.
                    if (module.GetProperty("LabelType")?.ToString() == "LabelType.None" && (module.GetProperty("LabelText") != null))
                    {
                        module.RemoveProperty("LabelText");
                        changed = true;
                    }
                }
            }

            // Skipping the replacement leaves the graph untouched for devices where no module
            // matched.
            if (changed)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }

        }
    }
}
