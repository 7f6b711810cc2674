/*
 * View model for the consumers page of the PSU assistant. Its option properties are bound through
 * attributes to named options of the user selection model. The page composes error texts from
 * program text templates and the selected power supply's localized name and MLFB. SelectAll flips
 * the PSU assignment of every eligible consumer inside one transaction. ApplyPsuUpgradeCommand
 * writes the proposed upgrade into the selected power supply option after the user confirms a
 * warning. OnOptionChanged and Refresh raise change notifications for the computed properties,
 * which have no backing fields of their own.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using Cyravex.Business.Services;

using Microsoft.Practices.Prism.Commands;
using Cyravex.Shared;
using Cyravex.Collections;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Consumers
{
    internal class ConsumersPageViewModel : PsuPageViewModel
    {
        /// <summary>
        /// Asks the user for confirmation before the selected power supply is replaced.
        /// </summary>
        private readonly PsuSwitchWarning _psuSwitchWarning;
        /// <summary>
        /// Supplies the program texts, the product service used for name lookups and the current
        /// culture.
        /// </summary>
        private readonly ServiceWrapper _serviceWrapper;

        #region Construction

        public ConsumersPageViewModel(
            IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorComposition compositionModel,
            ServiceWrapper serviceWrapper,
            PsuSwitchWarning psuSwitchWarning)
            : base(core, compositionModel, "PsuAssistant", null)
        {
            _serviceWrapper = serviceWrapper;
            _psuSwitchWarning = psuSwitchWarning;

            // Whether the command can run depends on ShowPsuUpgrade and ProposedPsuUpgrade, so
            // OnOptionChanged raises CanExecuteChanged whenever either of them changes.
            ApplyPsuUpgradeCommand = new DelegateCommand(OnApplyPsuUpgradeExecute, OnApplyPsuUpgradeCanExecute);
        }

        #endregion

        #region Properties

        public DelegateCommand ApplyPsuUpgradeCommand { get; set; }

        [UserSelectionOptionData("PsuAssistant.Consumers.ConcurrencyFactor", "PsuAssistant.Consumers.ConcurrencyFactor", SortOrder = 400)]
        [UserSelectionTextOption("Dc24VoltConcurrencyFactor", OptionStringDisplayTypes.Generic, false)]
        public TextOptionViewModel ConcurrencyFactorOption { get; set; }

        [UserSelectionList("ConsumerList")]
        [UserSelectionOptionData("PsuAssistant.Consumers.Chooser", "PsuAssistant.Consumers.Chooser.Description")]
        public ObservableUserSelectionList ConsumerList { get; set; }

        /// <summary>
        /// Computed on every read, so Refresh has to raise its change notification.
        /// </summary>
        public bool ConsumersEmpty => !ConsumerList.Any();

        public string CurrentConsumptionError
        {
            get
            {
                // The template's placeholder is filled by SimpleFormat with the identifier built
                // below. If no power supply is selected, MlfbToNameAndMlfb returns an empty
                // string, so the placeholder is filled with an empty string.
                string textTemplate = _serviceWrapper.GetProgramText("PsuAssistant.Consumers.ConsumptionErrorMessage");

                string selectedMlfb = StructureHelper.GetSelectedPowerSupply(Core.Model);

                string mlfbIdentifier = MlfbToNameAndMlfb(selectedMlfb);

                return textTemplate.SimpleFormat(mlfbIdentifier);
            }
        }

        [UserSelectionDoubleOption("CurrentConsumptionMaxSum", DoubleOptionDisplayTypes.Generic)]
        public DoubleOptionViewModel CurrentConsumptionMaxSum { get; set; }

        [UserSelectionDoubleOption("CurrentConsumptionSum", DoubleOptionDisplayTypes.Generic)]
        public DoubleOptionViewModel CurrentConsumptionSum { get; set; }

        [UserSelectionTextOption("InformationDisclaimer", OptionStringDisplayTypes.TransparentColumn, false)]
        [UserSelectionOptionData(SortOrder = 130)]
        public TextOptionViewModel NecClass2DisclaimerOption { get; set; }

        /// <summary>
        /// Keeps the page enabled even while it is hidden.
        /// </summary>
        public override bool DisableIfInvisible => false;

        public string MaxConsumptionReachedError => _serviceWrapper.GetProgramText("PsuAssistant.Consumers.MaxConsumptionReachedError");

        [UserSelectionTextOption("ProposedPsuUpgrade", OptionStringDisplayTypes.TextPrint, false)]
        [UserSelectionOptionData(SortOrder = 700)]
        public TextOptionViewModel ProposedPsuUpgrade { get; set; }

        public string PsuUpgradeError
        {
            get
            {
                string textTemplate = _serviceWrapper.GetProgramText("PsuAssistant.Consumers.PsuUpgradeErrorMessage");
                
                string selectedMlfb = StructureHelper.GetSelectedPowerSupply(Core.Model);

                string mlfbIdentifier = MlfbToNameAndMlfb(selectedMlfb);

                return textTemplate.SimpleFormat(mlfbIdentifier);
            }
        }

        [UserSelectionDoubleOption("Reserve", DoubleOptionDisplayTypes.SlimRange, DisplayUnit.Percentage)]
        [UserSelectionOptionData("PsuAssistant.PowerSupplies.DesiredReserveOfPower", "PsuAssistant.PowerSupplies.DesiredReserveOfPower.Description", SortOrder = 500)]
        public DoubleOptionViewModel ReserveOption { get; set; }

        /// <summary>
        /// The getter looks only at eligible consumers and is true when all of them are assigned;
        /// with no eligible consumers, All returns true.
        /// </summary>
        public bool SelectAll
        {
            get
            {
                return GetAllConsumers().All(item => item.AssignToPsu.YesChecked);
            }

            set
            {
                // Opens a transaction so the assignment changes made to each consumer are grouped
                // together until CloseTransaction.
                Core.OpenTransaction();

                GetAllConsumers().ForEach(item => item.AssignToPsu.YesChecked = value);

                Core.CloseTransaction();
            }
        }

        [UserSelectionTextOption("ConsumptionError", OptionStringDisplayTypes.Warning, false)]
        [UserSelectionOptionData(SortOrder = 600)]
        public TextOptionViewModel ConsumptionErrorText { get; set; }

        [UserSelectionTextOption("MaxConsumptionReachedError", OptionStringDisplayTypes.Warning, false)]
        [UserSelectionOptionData(SortOrder = 700)]
        public TextOptionViewModel MaxConsumptionReachedErrorText { get; set; }

        [UserSelectionBoolOption("ShowPsuUpgrade")]
        public YesNoOptionViewModel ShowPsuUpgrade { get; set; }

        [UserSelectionTextOption("TotalConsumptionPlusReserveString", OptionStringDisplayTypes.Headline, false)]
        [UserSelectionOptionData(SortOrder = 600)]
        public TextOptionViewModel TotalConsumptionPlusReserveString { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Flattens the consumer tree breadth-first, then keeps only consumers that can be assigned
        /// to a PSU and are enabled. The filter runs after flattening, so children of a
        /// filtered-out parent are still considered on their own.
        /// </summary>
        public IEnumerable<ConsumerViewModel> GetAllConsumers()
        {
            List<ConsumerViewModel> subConsumers = ConsumerList.OfType<ConsumerViewModel>().ToList();

            if (!subConsumers.Any())
            {
                return Enumerable.Empty<ConsumerViewModel>();
            }

            return
                subConsumers.BreadthFlatten(consumer => consumer.Children.OfType<ConsumerViewModel>())
                    .Where(consumer => consumer.CanAssignToPsu.YesChecked && consumer.IsEnabled);
        }

        /// <summary>
        /// Builds "name (mlfb)" from the localized id text. For example, an MLFB "X" whose text is
        /// "Power unit" gives "Power unit (X)".
        /// </summary>
        private string MlfbToNameAndMlfb(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return string.Empty;
            }

            CultureInfo cultureInfo = _serviceWrapper.LocaleAppComponent.CurrentCulture;

            return _serviceWrapper.ProductService.GetIdText(mlfb, cultureInfo) + " (" + mlfb + ")";
        }

        private void OnApplyPsuUpgradeExecute()
        {
            // If the user declines the warning, the selected power supply stays unchanged.
            if (!_psuSwitchWarning.ShouldProceed())
            {
                return;
            }

            // Writes the proposed value straight into the model's selected power supply option.
            StructureHelper.GetSelectedPowerSupplyOption(Core.Model).Value = ProposedPsuUpgrade.SelectedValue;
        }

        private bool OnApplyPsuUpgradeCanExecute()
        {
            // Needs a visible upgrade proposal with a non-null selected value.
            return ShowPsuUpgrade.YesChecked && ProposedPsuUpgrade.HasValue && ProposedPsuUpgrade.SelectedValue != null;
        }

        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);

            // HasErrors is re-notified on every option change, whichever option raised it.
            OnPropertyChanged(nameof(HasErrors));

            if (sender == ShowPsuUpgrade || sender == ProposedPsuUpgrade)
            {
                // These three members depend on the upgrade options, so they are refreshed
                // together with the command state.
                OnPropertyChanged(nameof(ProposedPsuUpgrade));
                ApplyPsuUpgradeCommand.RaiseCanExecuteChanged();
                OnPropertyChanged(nameof(PsuUpgradeError));
            }

            if (sender == ConsumptionErrorText || sender == MaxConsumptionReachedErrorText)
            {
                // The consumption error string is refreshed only when one of the two warning
                // options changes.
                OnPropertyChanged(nameof(CurrentConsumptionError));
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            // Raises notifications for the computed properties, which base.Refresh may not cover;
            // for example, ConsumersEmpty and SelectAll depend on the consumer list.
            OnPropertyChanged(nameof(ConsumersEmpty));
            OnPropertyChanged(nameof(HasErrors));
            OnPropertyChanged(nameof(CurrentConsumptionError));
            OnPropertyChanged(nameof(PsuUpgradeError));
            OnPropertyChanged(nameof(SelectAll));
        }

        #endregion
    }
}
