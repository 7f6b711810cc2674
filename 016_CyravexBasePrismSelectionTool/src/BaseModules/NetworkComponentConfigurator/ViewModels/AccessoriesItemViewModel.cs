/*
 * List-element view models wrap a configurator list element and expose its options as
 * attribute-tagged properties, each constructor handing the core and element model to the base
 * class. The public type adds Enabled and Ordered yes/no options beside the text option.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.ViewModels
{
    public class AccessoriesItemViewModel : ListElementViewModel
    {
        public AccessoriesItemViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
            : base(core, listElementModel) { }

        /// <summary>
        /// Shown with the Name and Code display flags combined, and declared not editable.
        /// </summary>
        [UserSelectionTextOption("AccessoryMlfb", OptionStringDisplayTypes.Name | OptionStringDisplayTypes.Code, isEditable: false)]
        public TextOptionViewModel AccessoryMlfbOption { get; set; }

        [UserSelectionBoolOption("Enabled")]
        public YesNoOptionViewModel EnabledOption { get; set; }

        [UserSelectionBoolOption("Ordered")]
        public YesNoOptionViewModel OrderedOption { get; set; }
    }

    /// <summary>
    /// Internal variant with the same read-only text option but no yes/no options.
    /// </summary>
    internal class AccessoryItemViewModel : ListElementViewModel
    {
        public AccessoryItemViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
            : base(core, listElementModel) { }

        [UserSelectionTextOption("AccessoryMlfb", OptionStringDisplayTypes.Name | OptionStringDisplayTypes.Code, isEditable: false)]
        public TextOptionViewModel AccessoryMlfbOption { get; set; }
    }
}
