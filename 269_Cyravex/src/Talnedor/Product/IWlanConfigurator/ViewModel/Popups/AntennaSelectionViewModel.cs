/*
 * Popup view model for choosing an antenna and entering the cable lengths between antenna, client,
 * bushing and the other parts; each option property carries an attribute naming its model option
 * and display type. ShowTechnicalCompareCommand opens a technical compare over the antenna's
 * available values and writes the chosen Mlfb back into AntennaOption. The command's availability
 * is re-queried on every option change and every Refresh.
 */
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Microsoft.Practices.Prism.Commands;
using OptionStringDisplayTypes = Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.OptionStringDisplayTypes;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel.Popups
{
    public sealed class AntennaSelectionViewModel : IwlanCompositionViewModel
    {
        public AntennaSelectionViewModel(IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorComposition compositionModel)
            : base(core, compositionModel)
        {
            // The command can run only while AntennaOption has at least one available value. Both
            // lambdas read AntennaOption when invoked, not here, so the property only needs to be
            // set before the command is queried.
            ShowTechnicalCompareCommand = new DelegateCommand(() => Core.RequestTechnicalCompare(AntennaOption.AvailableValues, ArticleSelectedAction), () => AntennaOption.AvailableValues.Any());
        }

        [UserSelectionTextOption("Antenna", OptionStringDisplayTypes.Label)]
        public TextOptionViewModel AntennaOption { get; set; }        

        [UserSelectionTextOption("CableLengthBushingAntenna", OptionStringDisplayTypes.Textbox)]
        public TextOptionViewModel BushingAntennaCableLengthOption { get; set; }
        
        [UserSelectionTextOption("CableLengthClientAntenna", OptionStringDisplayTypes.Textbox)]
        public TextOptionViewModel ClientAntennaCableLengthOption { get; set; }
        
        [UserSelectionTextOption("CableLengthClientBushing", OptionStringDisplayTypes.Textbox)]
        public TextOptionViewModel ClientBushingCableLengthOption { get; set; }

        [UserSelectionBoolOption("CabinetBushing")]
        public YesNoOptionViewModel ClientCabinetBushingOption { get; set; }

        [UserSelectionBoolOption("IsPlacedOutside")]
        public YesNoOptionViewModel ClientIsPlacedOutsideOption { get; set; }

        [UserSelectionTextOption("CableLengthClientLp", OptionStringDisplayTypes.Textbox)]
        public TextOptionViewModel ClientLpCableLengthOption { get; set; }
        
        [UserSelectionTextOption("InfoText", OptionStringDisplayTypes.InfobarLabel)]
        public TextOptionViewModel InfoTextOption { get; set; }

        [UserSelectionTextOption("CableLengthLpAntenna", OptionStringDisplayTypes.Textbox)]
        public TextOptionViewModel LpAntennaCableLengthOption { get; set; }

        public DelegateCommand ShowTechnicalCompareCommand { get; }

        [UserSelectionTextOption("CableLengthSsdLp", OptionStringDisplayTypes.Textbox)]
        public TextOptionViewModel SsdLpCableLengthOption { get; set; }

        /// <summary>
        /// Callback from the technical compare: a null or empty Mlfb leaves the antenna unchanged,
        /// otherwise it becomes the selected value.
        /// </summary>
        private void ArticleSelectedAction(string selectedMlfb)
        {
            if (!string.IsNullOrEmpty(selectedMlfb))
            {
                AntennaOption.SelectedValue = selectedMlfb;
            }
        }

        /// <summary>
        /// After the base handling, the compare command's availability is re-queried so bound
        /// controls reflect the current AvailableValues.
        /// </summary>
        protected override void OnOptionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            RefreshView();
        }

        public override void Refresh()
        {
            base.Refresh();
            RefreshView();
        }

        /// <summary>
        /// Only the compare command is refreshed here; ClearCommand is kept current by the base
        /// class on model changes.
        /// </summary>
        private void RefreshView()
        {
            ShowTechnicalCompareCommand.RaiseCanExecuteChanged();
        }
    }
}
