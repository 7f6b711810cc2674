/*
 * A selective-hedging page for the selectivity-modules variant. It exposes two state text options,
 * a show-more description whose image depends on the UI language, and a Units list. Whenever that
 * list changes, each ModuleConsumersUnitViewModel in it gets an OnObjectChanged handler on its
 * Consumers collection, and a ShowDescription change is pushed down to those units. Reset removes
 * these subscriptions before the base reset runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using static Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Constants;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.SelectiveHedging
{
    internal class SelectivityModulesPage : SelectiveHedgingBasePage
    {
        public SelectivityModulesPage(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel,
            ServiceWrapper serviceWrapper)
            : base(core, compositionModel, serviceWrapper)
        {

        }

        #region SelectiveHedgingType

        /// <summary>
        /// Tells the base page which hedging type this page stands for.
        /// </summary>
        public override SelectiveHedgingTypes SelectiveHedgingType => SelectiveHedgingTypes.SelectivityModules;

        #endregion

        #region NonSelectiveProtectionState

        [UserSelectionTextOption("SelectivityModules.State.NonSelectiveProtection",OptionStringDisplayTypes.Label)]
        public TextOptionViewModel NonSelectiveProtectionState { get; set; }

        #endregion

        #region NotSelectivelyHedgedState

        [UserSelectionTextOption("SelectivityModules.State.NotSelectivelyHedged", OptionStringDisplayTypes.Label)]
        public TextOptionViewModel NotSelectivelyHedgedState { get; set; }

        #endregion

        #region SelectivityImage

        /// <summary>
        /// The image is picked from the current culture on each read: "de" gives the German image
        /// and every other language gives the "_En" variant.
        /// </summary>
        public override string SelectivityImage => ServiceWrapper.LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName == "de" ? "SitopSelectivityModules" : "SitopSelectivityModules_En";

        #endregion

        #region Showmore

        private ShowMoreOptionViewModel _showMoreOption;


        [UserSelectionOptionData("PsuAssistant.SelectivityModules.Description")]
        public ShowMoreOptionViewModel ShowMoreOption
        {
            get
            {
                // Built on the first get and then cached, so SelectivityImage is read only once. A
                // later culture change does not update the image in this option.
                if (_showMoreOption == null)
                {
                    _showMoreOption = new ShowMoreOptionViewModel(Core, CompositionModel, nameof(ShowMoreOption))
                    {
                        AdditionalTexts = new List<string>
                        {
                            "PsuAssistant.SelectivityModules.ExtendedDescription"
                        },
                        ImagesWithDescription = new List<Tuple<string, string>>
                        {
                            new(SelectivityImage,string.Empty)
                        },
                        VisibleText = "PsuAssistant.SelectivityModules.Description"
                    };
                }

                return _showMoreOption;
            }
        }

        public override bool ShowDescription
        {
            get => base.ShowDescription;
            set
            {
                // The base value is stored first, so the units below receive the new
                // ShowDescription. Units of any other type are skipped.
                base.ShowDescription = value;
                Units.Where(unit => unit is ModuleConsumersUnitViewModel).Cast<ModuleConsumersUnitViewModel>().ForEach(unit => 
                {
                    unit.ShowDescription = ShowDescription;
                });
                OnPropertyChanged(nameof(ShowDescription));
            }
        }

        #endregion

        #region InputUnits

        [UserSelectionList("SelectivityModules.Units")]
        public ObservableUserSelectionList Units
        {
            get => _units;
            // Moves the CollectionChanged subscription from the old list to the new one, so only
            // the current list notifies the page. Null is allowed on either side.
            set
            {
                if (_units != null)
                {
                    _units.CollectionChanged -= OnCollectionChanged;
                }
                _units = value;
                if (_units != null)
                {
                    _units.CollectionChanged += OnCollectionChanged;
                }
            }
        }

        #endregion

        #region BindingEventHandling

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On any change, every ModuleConsumersUnitViewModel still in the list is visited, not
            // just the added items.
            if (sender is ObservableUserSelectionList observableList)
            {
                foreach (var item in observableList.Where(item => item is ModuleConsumersUnitViewModel))
                {
                    var unit = (ModuleConsumersUnitViewModel) item;
                    // Removing the handler before adding it means a unit that is seen on many
                    // changes holds only one subscription.
                    unit.Consumers.CollectionChanged -= OnObjectChanged;
                    unit.Consumers.CollectionChanged += OnObjectChanged;
                }
            }
        }

        void OnObjectChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

        }

        #endregion

        #region Methods

        public override UserSelectionConfiguratorListElement CreateNewUnit()
        {
            // Adds a fresh element to Units and returns its model. The addition raises
            // CollectionChanged, which reaches OnCollectionChanged.
            return Units.CreateNewElement();
        }

        #endregion
        #region EventHandling

        protected override bool OnCreateNewUnitCommandCanExecute()
        {
            // Creating a unit is always allowed on this page.
            return true;
        }

        protected override void OnCreateNewUnitCommandExecute()
        {
            // The returned element is discarded here; the new unit is reached through the Units
            // list.
            CreateNewUnit();
        }

        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();
            // Reloads the page's values after the base selection handling has run.
            Refresh();
        }

        #endregion

        public override void Reset()
        {
            // The foreach casts every element to ModuleConsumersUnitViewModel, so the list must
            // hold only that type and _units must not be null.
            foreach (ModuleConsumersUnitViewModel unit in _units)
            {
               unit.Consumers.CollectionChanged -= OnObjectChanged;
            }

            // All subscriptions made by OnCollectionChanged and the Units setter are removed
            // before base.Reset runs.
            _units.CollectionChanged -= OnCollectionChanged;
            base.Reset();
        }

        #region InputUnits

        /// <summary>
        /// Backing field for Units. It stays null until the property is set.
        /// </summary>
        private ObservableUserSelectionList _units;

        #endregion
    }
}
