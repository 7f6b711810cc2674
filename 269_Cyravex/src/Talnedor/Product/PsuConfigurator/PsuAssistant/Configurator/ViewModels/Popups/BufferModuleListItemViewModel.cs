/*
 * A list element view model with two user-selection options, an integer count shown as a number
 * up-down and a text input, each tagged with a PowerFailureBridging key.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups
{
    public class BufferModuleListItemViewModel : ListElementViewModel
    {
        /// <summary>
        /// Adds no setup of its own; the core and list element model go straight to the base.
        /// </summary>
        public BufferModuleListItemViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel) : base(core, listElementModel)
        {
        }

        /// <summary>
        /// Neither option property is initialized here, so each stays null until something outside
        /// this class sets it.
        /// </summary>
        [UserSelectionIntegerOption("PowerFailureBridging.ArticleCount", NumberOptionDisplayTypes.NumberUpDown)]
        public NumberOptionViewModel CountOption { get; set; }

        [UserSelectionTextOption("PowerFailureBridging.ArticleNumber", OptionStringDisplayTypes.Input, false)]
        public TextOptionViewModel MlfbOption { get; set; }
    }
}
