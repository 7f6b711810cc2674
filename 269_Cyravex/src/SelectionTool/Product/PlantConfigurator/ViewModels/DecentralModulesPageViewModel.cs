/*
 * Backs the decentral modules page with a few option properties, the Units list and a command that
 * adds a new unit. The same class also serves the composition named "DecentralModulesOutside", for
 * which Description returns null. ShowDescription is passed on to every UnitViewModel in Units,
 * and each option change re-raises ShowScrewContactsInfo.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Microsoft.Practices.Prism.Commands;
using System.Linq;
using Cyravex.Collections;
using System.ComponentModel;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    /// <inheritdoc />
    public class DecentralModulesPageViewModel : PageViewModel
    {
        /// <inheritdoc />
        public DecentralModulesPageViewModel(IUserSelectionConfiguratorCore core,
                                             UserSelectionConfiguratorComposition pageModel) : base(core, pageModel, "PlantConfigurator", "/Tst.Product;component/PlantConfigurator/Views/Icons/")
        {
            // The command has no CanExecute delegate, so it is always enabled.
            CreateNewUnitCommand = new DelegateCommand(OnCreateNewUnitCommandExecute);
        }

        public DelegateCommand CreateNewUnitCommand { get; }

        /// <inheritdoc />
        public override string Description
        {
            get
            {
                // Do no show the description in the outside scope, because the description is already shown in the inside scope page
                if (CompositionModel.Name == "DecentralModulesOutside")
                {
                    return null;
                }

                return base.Description;
            }
        }

        /// <inheritdoc />
        public override bool DisableIfInvisible
        {
            get
            {
                // Returns false for this page in every state.
                return false;
            }
        }

        [UserSelectionTextOption("FrontPlug", OptionStringDisplayTypes.ValuesAsDropdown)]
        public TextOptionViewModel FrontPlugOption { get; set; }

        [UserSelectionIntegerOption("MinLoadGroups", NumberOptionDisplayTypes.UpDown)]
        public NumberOptionViewModel MinLoadGroupsOption { get; set; }

        [UserSelectionTextOption("NoProfinetIrtSupport", OptionStringDisplayTypes.ValuesAsCheckBox)]
        public TextOptionViewModel NoProfinetIrtSupportOption { get; set; }

        [UserSelectionTextOption("OptimizeBaseUnits", OptionStringDisplayTypes.ValuesAsDropdown)]
        public TextOptionViewModel OptimizeBaseUnitsOption { get; set; }

        /// <inheritdoc />
        public override bool ShowDescription
        {
            get
            {
                return base.ShowDescription;
            }
            set
            {
                // The base is set first, so the getter used when pushing to the units already
                // returns the new value.
                base.ShowDescription = value;
                // Elements that are not UnitViewModel are skipped.
                Units.Where(unit => unit is UnitViewModel).Cast<UnitViewModel>().ForEach(unit => unit.ShowDescription = ShowDescription);
                RaisePropertyChanged(nameof(ShowDescription));
            }
        }

        public bool ShowScrewContactsInfo
        {
            get
            {
                // True only for the exact, case-sensitive value "ScrewContacts"; a null selection
                // gives false.
                return FrontPlugOption.SelectedValue == "ScrewContacts";
            }
        }

        [UserSelectionList("Units")]
        public ObservableUserSelectionList Units { get; set; }

        private void OnCreateNewUnitCommandExecute()
        {
            // Creating the element is left to the list; the page does nothing around it.
            Units.CreateNewElement();
        }
        
        /// <inheritdoc />
        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ShowScrewContactsInfo is raised here, and the base handler is not called, so
            // base option-change handling does not run for this page.
            RaisePropertyChanged(nameof(ShowScrewContactsInfo));
        }
    }
}
