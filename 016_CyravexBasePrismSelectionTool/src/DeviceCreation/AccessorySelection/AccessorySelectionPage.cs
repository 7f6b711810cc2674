/*
 * Page type for accessory selections that adds no behavior. It passes its arguments to InfoPage,
 * which takes the info toggle before the description text id, unlike this constructor's order.
 */
using Cyravex.SelectionEngine.Core.Pages;
using Cyravex.Base.SelectionEngine.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection
{
    internal class AccessorySelectionPage : InfoPage
    {
        public AccessorySelectionPage(string pageNameTextId, string pageDescriptionTextId, BoolOption showInfoOption,
                                      params IConfigurationPart[] options) : base(pageNameTextId, showInfoOption,pageDescriptionTextId, options)
        {

        }
    }
}
