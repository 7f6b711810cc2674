/*
 * Backs the extension-module part of the selective hedging page: attributed properties expose a
 * text-box option and two selection lists under keys beginning "CnxExtensionModules.", and the
 * overrides fix the hedging type and give no image. Setting ShowDescription stores the value in
 * the base page, then copies it to every module consumer unit in Units before raising the change.
 * New units are always created in Units, and selecting the page refreshes it.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using System.Linq;

using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.SelectiveHedging
{
    /// <summary>
    /// Part of the SelectiveHedgingPage ViewModel to handle the extension modules
    /// </summary>
    internal class CnxExtensionModulesPage : SelectiveHedgingBasePage
    {
        public CnxExtensionModulesPage(Cyravex.Talnedor.Base.UserSelection.Engine.Core.IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, ServiceWrapper serviceWrapper)
            : base(core, compositionModel, serviceWrapper)
        { }


        #region UserSelection Units and others

        [UserSelectionTextOptionAttribute("CnxExtensionModules.MaxExtensionModules", OptionStringDisplayTypes.TextBox, false)]
        public TextOptionViewModel MaxExtensionModules { get; set; }

        [UserSelectionListAttribute("CnxExtensionModules.PsuConsumersUnits")]
        public ObservableUserSelectionList PsuConsumersUnits { get; set; }


        /// <summary>
        /// Returns the type of the SelectiveHedging
        /// </summary>
        public override Constants.SelectiveHedgingTypes SelectiveHedgingType { get { return Constants.SelectiveHedgingTypes.CnxExtensionModules; } }

        /// <summary>
        /// Returns the image for the more info section
        /// </summary>
        public override string SelectivityImage
        {
            // No selectivity image is supplied for this hedging type, so callers receive null.
            get { return null; }
        }

        public override bool ShowDescription
        {
            get { return base.ShowDescription; }
            set
            {
                // The base is set first so that the units receive the value the base getter
                // reports after storing it.
                base.ShowDescription = value;
                // Units of any other type keep their own setting; Units must be non-null here, or
                // Where throws.
                Units.Where(unit => unit is ModuleConsumersUnitViewModel).Cast<ModuleConsumersUnitViewModel>().ForEach(unit => unit.ShowDescription = base.ShowDescription);
                // Raised only after all module consumer units are updated, so listeners see a
                // consistent state.
                OnPropertyChanged("ShowDescription");
            }
        }

        /// <summary>
        /// Returns the UserSelectionList with all the Units. The units are dynamically loaded and created based on the Library Data
        /// </summary>
        [UserSelectionListAttribute("CnxExtensionModules.Units")]
        public ObservableUserSelectionList Units { get; set; }

        public override UserSelectionConfiguratorListElement CreateNewUnit()
        {
            // New units always go into Units, never PsuConsumersUnits; the created element is
            // returned to the caller.
            return this.Units.CreateNewElement();
        }

        protected override void OnCreateNewUnitCommandExecute()
        {
            // The command ignores the returned element.
            CreateNewUnit();
        }

        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();
            // Runs after the base handler so the refresh sees the updated selection state.
            this.Refresh();
        }
        #endregion
    }
}
