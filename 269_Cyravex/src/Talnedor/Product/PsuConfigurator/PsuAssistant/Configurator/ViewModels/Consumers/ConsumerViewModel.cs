/*
 * Presents one consumer entry of a user-selection list as a view model, with each option property
 * tagged by an attribute that gives its engine key and display settings. The base
 * ListElementViewModel takes the configurator core and list element model. IsEnabled is derived
 * from ConsumerUsable, and Refresh raises its change notice so bindings pick it up.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Consumers
{
    public class ConsumerViewModel : ListElementViewModel
    {
        public ConsumerViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel) : base(core, listElementModel)
        {
        }

        [UserSelectionBoolOption("Consumer.AssignToPsu")]
        public YesNoOptionViewModel AssignToPsu { get; set; }

        [UserSelectionTextOption("Consumer.BusinessObject", OptionStringDisplayTypes.NamePlusValue)]
        public TextOptionViewModel BusinessObject { get; set; }

        [UserSelectionBoolOption("Consumer.CanAssignToPsu")]
        public YesNoOptionViewModel CanAssignToPsu { get; set; }

        /// <summary>
        /// Sub-consumers sit under the key "Consumer.SubConsumers", so consumers can be nested.
        /// </summary>
        [UserSelectionList("Consumer.SubConsumers")]
        public ObservableUserSelectionList Children { get; set; }

        [UserSelectionBoolOption("Consumer.ConsumerUsable")]
        public YesNoOptionViewModel ConsumerUsable { get; set; }

        /// <summary>
        /// Both current values are shown as plain values in amperes.
        /// </summary>
        [UserSelectionDoubleOption("Consumer.CurrentConsumption", DoubleOptionDisplayTypes.Value, DisplayUnit.Ampere)]
        public DoubleOptionViewModel CurrentConsumption { get; set; }

        [UserSelectionDoubleOption("Consumer.CurrentConsumptionMax", DoubleOptionDisplayTypes.Value, DisplayUnit.Ampere)]
        public DoubleOptionViewModel CurrentConsumptionMax { get; set; }

        /// <summary>
        /// This is false while ConsumerUsable is null or not set to yes; being computed, it raises
        /// no change notice itself.
        /// </summary>
        public bool IsEnabled => ConsumerUsable?.YesChecked ?? false;

        [UserSelectionTextOption("Consumer.SelectiveHedgingAssignment", OptionStringDisplayTypes.NamePlusValue)]
        public TextOptionViewModel SelectiveHedgingAssignment { get; set; }

        public override void Refresh()
        {
            base.Refresh();
            // IsEnabled has no setter, so this call is what makes views re-read it after a
            // refresh.
            OnPropertyChanged(nameof(IsEnabled));
        }
    }
}
