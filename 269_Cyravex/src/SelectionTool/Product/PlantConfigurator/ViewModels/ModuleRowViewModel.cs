/*
 * Represents one row of I/O modules in a list: scope, type, article number (MlfbOption), counts,
 * connection type and temperature, plus flags derived from the selected scope and type. It also
 * shows the row's price. After an option change or a Refresh it looks up the selected article with
 * Core.GetPrice, requests prices when none is known, and formats the result into SinglePrice.
 * OnPricesUpdated is attached to Core.PricesUpdated in Refresh and detached in Reset, so a
 * requested price reaches the row only while the handler is attached. GetBackup and SetBackup copy
 * the selected values to and from a ModuleRowBackup.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Text;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    public class ModuleRowViewModel : ListElementViewModel
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ModuleRowViewModel" /> class.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="rowModel">The row.</param>
        public ModuleRowViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement rowModel) : base(core, rowModel)
        {
            // The lambdas read MlfbOption when they are invoked, so the option can be set after
            // construction.
            ShowTechnicalCompareCommand = new DelegateCommand(() =>
            {
                Core.RequestTechnicalCompare(MlfbOption.AvailableValues, ArticleSelectedAction);
            },
                                                              () => MlfbOption.AvailableValues.Any());
        }

        [UserSelectionTextOption("ConnectionType", OptionStringDisplayTypes.ValuesAsDropdown)]
        public TextOptionViewModel ConnectionTypeOption { get; set; }

        [UserSelectionTextOption("ModuleMlfb")]
        public TextOptionViewModel MlfbOption { get; set; }

        [UserSelectionTextOption("IoType", OptionStringDisplayTypes.ValuesAsDropdown)]
        public TextOptionViewModel ModuleTypeOption { get; set; }

        [UserSelectionTextOption("ModuleScope", OptionStringDisplayTypes.ValuesAsDropdown)]
        public TextOptionViewModel ModuleScopeOption { get; set; }

        [UserSelectionBoolOption("Temperature")]
        public YesNoOptionViewModel TemperatureOption { get; set; }

        /// <summary>
        /// Count2 and SignalCount are separate options, and the backup keeps them apart as
        /// Count2Option and CountOption.
        /// </summary>
        [UserSelectionIntegerOption("Count2", NumberOptionDisplayTypes.UpDown)]
        public NumberOptionViewModel Count2Option { get; set; }

        [UserSelectionIntegerOption("SignalCount", NumberOptionDisplayTypes.UpDown)]
        public NumberOptionViewModel CountOption { get; set; }

        /// <summary>
        ///     Whether this module is a failsafe module or not.
        /// </summary>
        public bool IsFailsafe
        {
            get
            {
                // Compares against the exact stored string of the selected scope; any other value,
                // or null, gives false.
                return ModuleScopeOption.SelectedValue == "PlantConfigurator.TableNames.FailsafeModules";
            }
        }

        public bool SelectedMixedAnalogModules
        {
            get
            {
                // Both mixed-type flags test the selected module type against one exact string
                // each, in the same way.
                return ModuleTypeOption.SelectedValue == "PlantConfigurator.ModuleTypes.AnalogInputOutput";
            }
        }

        public bool SelectedMixedDigitalModules
        {
            get
            {
                return ModuleTypeOption.SelectedValue == "PlantConfigurator.ModuleTypes.DigitalInputOutput";
            }
        }

        /// <inheritdoc />
        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            // Re-raised on every option change because these flags read selected values.
            RaisePropertyChanged(nameof(IsFailsafe));
            RaisePropertyChanged(nameof(SelectedMixedDigitalModules));
            RaisePropertyChanged(nameof(SelectedMixedAnalogModules));

            // With no article selected, the price is left as it was.
            if (!string.IsNullOrEmpty(MlfbOption.SelectedValue))
            {
                CommercialData commercialData = Core.GetPrice(MlfbOption.SelectedValue);
                if (commercialData == null)
                {
                    // When the price is unknown, the display is cleared and announced now and the
                    // price is requested; it fills in later through OnPricesUpdated if that
                    // handler is attached.
                    SinglePrice = null;
                    RaisePropertyChanged(nameof(SinglePrice));
                    Core.RequestPrices(new List<string>() { MlfbOption.SelectedValue });
                }
                else
                {
                    OnPricesUpdated();
                }
            }

            // The compare command is re-checked after any option change, since the available
            // articles may have changed.
            ShowTechnicalCompareCommand.RaiseCanExecuteChanged();
        }

        public DelegateCommand ShowTechnicalCompareCommand { get; }

        /// <summary>
        ///     The price for this module.
        /// </summary>
        public string SinglePrice { get; set; }

        private void ArticleSelectedAction(string selectedMlfb)
        {
            // Callback from the technical compare; a null or empty article keeps the current one.
            if (!string.IsNullOrEmpty(selectedMlfb))
            {
                MlfbOption.SelectedValue = selectedMlfb;
            }
        }

        public ModuleRowBackup GetBackup()
        {
            // Only selected values are captured, and the temperature option is stored as its
            // YesChecked flag.
            return new ModuleRowBackup()
            {
                Count2Option = Count2Option.SelectedValue,
                CountOption = CountOption.SelectedValue,
                ConnectionType = ConnectionTypeOption.SelectedValue,
                Mlfb = MlfbOption.SelectedValue,
                ModuleType = ModuleTypeOption.SelectedValue,
                ModuleScope = ModuleScopeOption.SelectedValue,
                Temperature = TemperatureOption.YesChecked
            };
        }

        private void OnPricesUpdated()
        {
            // Runs on every PricesUpdated event, so rows without an article return at once.
            if (string.IsNullOrEmpty(MlfbOption.SelectedValue))
            {
                return;
            }

            // Cleared first, so a row whose price is no longer known does not keep the old text.
            SinglePrice = null;

            CommercialData commercialData = Core.GetPrice(MlfbOption.SelectedValue);

            if (commercialData == null)
            {
                return;
            }

            // SinglePrice holds display text that CurrencyHelper builds from the currency and
            // GetPrice(1), not a number.
            SinglePrice = CurrencyHelper.GetDisplayedPrize(commercialData.Currency, commercialData.GetPrice(1), false, true, false);

            RaisePropertyChanged(nameof(SinglePrice));
        }

        /// <inheritdoc />
        public override void Refresh()
        {
            base.Refresh();
            // Each Refresh adds one handler and each Reset removes one, so the two calls must stay
            // paired or the row receives PricesUpdated more than once.
            Core.PricesUpdated += OnPricesUpdated;

            if (string.IsNullOrEmpty(MlfbOption.SelectedValue))
            {
                return;
            }

            var commercialData = Core.GetPrice(MlfbOption.SelectedValue);
            if (commercialData == null)
            {
                // Unlike the option-change path, SinglePrice is not cleared here before the
                // request.
                Core.RequestPrices(new List<string> { MlfbOption.SelectedValue });
            }
            else
            {
                OnPricesUpdated();
            }
        }

        /// <inheritdoc />
        public override void Reset()
        {
            // Detached before the base reset, so price events no longer reach this row.
            Core.PricesUpdated -= OnPricesUpdated;
            base.Reset();
        }

        public void SetBackup(ModuleRowBackup backup)
        {
            // A null backup throws ArgumentNullException before any option is changed.
            ArgumentNullException.ThrowIfNull(backup, nameof(backup));

            // Scope and type are written before the article, then the counts, connection type and
            // temperature.
            ModuleScopeOption.SelectedValue = backup.ModuleScope;
            ModuleTypeOption.SelectedValue = backup.ModuleType;
            MlfbOption.SelectedValue = backup.Mlfb;
            CountOption.SelectedValue = backup.CountOption;
            Count2Option.SelectedValue = backup.Count2Option;
            ConnectionTypeOption.SelectedValue = backup.ConnectionType;
            TemperatureOption.YesChecked = backup.Temperature;
        }
    }
}
