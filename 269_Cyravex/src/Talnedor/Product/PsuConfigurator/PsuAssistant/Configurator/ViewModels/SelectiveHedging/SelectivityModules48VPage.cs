/*
 * Serves as the selective-hedging configurator page for 48 V selectivity modules. It exposes two
 * text-option states, a lazily built "show more" description panel and a list of units. The
 * description flag is pushed down to the consumer units in that list. A new unit can be added from
 * the command at any time, and the page refreshes each time its selection state changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using static Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Constants;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.SelectiveHedging
{
    // ReSharper disable once UnusedMember.Global
    internal class SelectivityModules48VPage : SelectiveHedgingBasePage
    {
        public SelectivityModules48VPage(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel,
            ServiceWrapper serviceWrapper)
            : base(core, compositionModel, serviceWrapper)
        {
        }

        [UserSelectionTextOption("SelectivityModules48V.State.NonSelectiveProtection")]
        public TextOptionViewModel NonSelectiveProtectionState { get; set; }

        [UserSelectionTextOption("SelectivityModules48V.State.NotSelectivelyHedged")]
        public TextOptionViewModel NotSelectivelyHedgedState { get; set; }

        [UserSelectionOptionData("PsuAssistant.SelectivityModules.48V.Description.Description")]
        public ShowMoreOptionViewModel ShowMoreOption
        {
            get
            {
                // Built on first read and reused afterwards, so the image name comes from
                // SelectivityImage at that moment and does not follow a later culture change.
                return _showMoreOption ?? (_showMoreOption = new ShowMoreOptionViewModel(Core, CompositionModel, "ShowMoreOption")
                {
                    AdditionalTexts = new List<string>()
                    {
                        "PsuAssistant.SelectivityModules.48V.ExtendedDescription"
                    },
                    ImagesWithDescription = new List<Tuple<string, string>>()
                    {
                        new(SelectivityImage, String.Empty)
                    },
                    VisibleText = "PsuAssistant.SelectivityModules.48V.Description.Description"
                });
            }
        }

        public override SelectiveHedgingTypes SelectiveHedgingType => SelectiveHedgingTypes.SelectivityModules48V;

        /// <summary>
        /// Only a German UI culture ("de") gets the unsuffixed image; any other two-letter code,
        /// such as "en" or "fr", gets the "_En" variant.
        /// </summary>
        public override string SelectivityImage => ServiceWrapper.LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName == "de"
            ? "SitopSelectivityModules48V"
            : "SitopSelectivityModules48V_En";

        public override bool ShowDescription
        {
            get { return base.ShowDescription; }
            set
            {
                // The base value is set first so the getter below already returns the new value
                // that is handed to the units.
                base.ShowDescription = value;
                // Only ModuleConsumersUnitViewModel elements receive the flag; other element types
                // in the list are left unchanged.
                Units
                    .Where(unit => unit is ModuleConsumersUnitViewModel).Cast<ModuleConsumersUnitViewModel>()
                    .ForEach(unit => { unit.ShowDescription = ShowDescription; });

                // Raised after the units are updated, so listeners see the page and its units in
                // agreement.
                OnPropertyChanged(nameof(ShowDescription));
            }
        }

        public override string Description => "PsuAssistant.SelectivityModules.48V.ExtendedDescription";

        [UserSelectionList("SelectivityModules48V.Units")]
        public ObservableUserSelectionList Units
        {
            get { return _units; }
            set { _units = value; }
        }

        public override UserSelectionConfiguratorListElement CreateNewUnit()
        {
            return Units.CreateNewElement();
        }

        /// <summary>
        /// Always enabled, with no cap on how many units can be added.
        /// </summary>
        protected override bool OnCreateNewUnitCommandCanExecute() => true;

        /// <summary>
        /// The created element is discarded here; it ends up in the Units list through
        /// CreateNewElement.
        /// </summary>
        protected override void OnCreateNewUnitCommandExecute() => CreateNewUnit();

        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();
            // Runs after the base selection handling has finished.
            Refresh();
        }

        #region Members
        private ObservableUserSelectionList _units;
        private ShowMoreOptionViewModel _showMoreOption;
        #endregion
    }
}
