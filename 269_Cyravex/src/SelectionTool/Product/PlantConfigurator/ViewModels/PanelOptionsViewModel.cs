/*
 * Forwards the configurator core and composition model to the base view model, and adds an
 * attribute-tagged text option plus a description flag that notifies listeners on each set.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    public class PanelOptionsViewModel : CompositionViewModel
    {
        bool _showDescription;

        public PanelOptionsViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel)
        {
        }

        /// <summary>
        /// The attribute links this property to the PanelMlfb text option with the menu item header
        /// display type.
        /// </summary>
        [UserSelectionTextOption("PanelMlfb", OptionStringDisplayTypes.MenuItemHeader, false)]
        public TextOptionViewModel PanelMlfbOption { get; set; }

        public bool ShowDescription
        {
            get { return this._showDescription; }
            set
            {
                this._showDescription = value;
                // Raised on every assignment, even when the value does not change.
                this.RaisePropertyChanged("ShowDescription");
            }
        }
    }
}
