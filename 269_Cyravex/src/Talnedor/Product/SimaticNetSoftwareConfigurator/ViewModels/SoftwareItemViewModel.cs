using System.ComponentModel;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Collections;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ViewModels
{
    /// <summary>
    /// View model for the SoftwareItemViewModel
    /// </summary>
    public class SoftwareItemViewModel : ListElementViewModel
    {
        private PriceViewModel _priceViewModel;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="core">SofwareCore</param>
        /// <param name="listElementModel">ListElement Model</param>
        public SoftwareItemViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel) : base(core, listElementModel)
        {
        }

        /// <summary>
        /// Gets and sets the value for <see cref="SoftwareChosenOption"/>
        /// </summary>
        [UserSelectionBoolOption("SoftwareChosen")]
        public YesNoOptionViewModel SoftwareChosenOption { get; set; }

        /// <summary>
        /// Gets and sets the value for <see cref="SoftwareMlfbOption"/>
        /// </summary>
        [UserSelectionTextOption("SoftwareMlfb")]
        public TextOptionViewModel SoftwareMlfbOption { get; set; }


        /// <summary>
        /// Gets and sets the value for <see cref="PriceViewModel"/>
        /// </summary>
        public PriceViewModel PriceViewModel
        {
            get => _priceViewModel;
            set
            {
                // Setting the same instance again, or null twice, raises no change notification.
                if (Equals(value, _priceViewModel))
                {
                    return;
                }
                _priceViewModel = value;
                this.RaisePropertyChanged(nameof(PriceViewModel));
            }
        }


        /// <summary>
        /// Refreshes the current UserSelectionConfiguratorViewModel (and all sub elements) with its current model state
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // Runs after the base refresh so the price follows the option values just loaded.
            UpdatePrice();
        }

        /// <summary>
        /// Executed when the values from the options has changed
        /// </summary>
        /// <param name="sender">UserSelectionConfiguratorViewModel</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            // Called after the base handler, so the price check sees the option's new value.
            UpdatePrice();
        }

        private void UpdatePrice()
        {
            if (SoftwareMlfbOption.HasValue)
            {
                // Only a changed order number triggers a new request, so repeated refreshes and
                // unrelated option changes do not re-request the same price. With no price view
                // model yet, the left side is null and one is created.
                if (PriceViewModel?.Mlfb != SoftwareMlfbOption.SelectedValue)
                {
                    Core.RequestPrices(SoftwareMlfbOption.SelectedValue.Yield());
                    PriceViewModel = new PriceViewModel(Core, SoftwareMlfbOption.SelectedValue, 1, null);
                }
            }
            else
            {
                // The old price view model is reset before the reference is dropped.
                PriceViewModel?.Reset();
                PriceViewModel = null;
            }
        }

        /// <summary>
        /// Resets this object
        /// </summary>
        public override void Reset()
        {
            // The price view model is reset here but kept; it is only dropped when the order
            // number is cleared.
            PriceViewModel?.Reset();
            base.Reset();
        }
    }
}
