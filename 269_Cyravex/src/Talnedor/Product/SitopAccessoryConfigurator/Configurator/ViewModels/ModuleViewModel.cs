/*
 * A list element view model that adds two attribute-tagged option properties, an integer count and
 * a read-only text, to its base class.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.ViewModels
{
    public class ModuleViewModel : ListElementViewModel 
    { 
        /// <summary>
        /// All setup of the core and list element model is left to the base constructor.
        /// </summary>
        public ModuleViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel) : base(core, listElementModel) 
        { 
        } 

        /// <summary>
        /// Tagged as an integer option under the key ModuleCount with the default number display.
        /// </summary>
        [UserSelectionIntegerOption("ModuleCount", NumberOptionDisplayTypes.Default)]
        public NumberOptionViewModel ModuleCountOption { get; set; }

        /// <summary>
        /// Tagged as a text option with the read-only text display type.
        /// </summary>
        [UserSelectionTextOption("ModuleMlfb", OptionStringDisplayTypes.ReadOnlyText, false)]
        public TextOptionViewModel ModuleMlfbOption { get; set; }
    }
} 
