/*
 * List element view model that adds one text option to the base list element and hands its core
 * and model to the base constructor.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels
{
    class AccessoryItemViewModel :
        ListElementViewModel
    {
        public AccessoryItemViewModel(
            IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorListElement listElementModel)
            : base(
                 core,
                 listElementModel)
        {
        }

        /// <summary>
        /// Tagged with the text option key AccessoryMlfb; this class never assigns it, so it stays
        /// null until set elsewhere.
        /// </summary>
        [UserSelectionTextOption("AccessoryMlfb")]
        public TextOptionViewModel AccessoryMlfbOption
        {
            get;
            set;
        }
    }
}
