/*
 * Accessories page of the configurator. The attributes link each option property to a
 * user-selection option id, and the page base class presumably fills in the option view models.
 * Two read-only properties derive from those options, and OnOptionChanged raises change
 * notifications for them after any option changes.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Shared;
using Cyravex.Text;
using System.ComponentModel;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.ViewModels
{
    class AccessoriesPageViewModel : PageViewModel
    {
        public AccessoriesPageViewModel(IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorComposition compositionModel, ITextProvider<string> textProvider) : base(core,
            compositionModel, "DalrilinInfeedConfigurator", null, textProvider)
        {
        }

        [UserSelectionBoolOption("Accessories.SeparateConsumersSelected")]
        public YesNoOptionViewModel SeparateConsumersSelected { get; set; }

        /// <summary>
        /// This property has no setter of its own and follows the yes state of the
        /// separate-consumers option. Bindings only notice a change through the notification in
        /// OnOptionChanged.
        /// </summary>
        public bool ShowCurrentLimitationInfo
        {
            get
            {
                return SeparateConsumersSelected.YesChecked;
            }
        }

        [UserSelectionIntegerOption("Accessories.ExtensionConnectorBroadCount", NumberOptionDisplayTypes.StepNumberOption)]
        public NumberOptionViewModel BroadExtensionConnectorCount { get; set; }

        [UserSelectionIntegerOption("Accessories.ExtensionModuleCount", NumberOptionDisplayTypes.StepNumberOption)]
        public NumberOptionViewModel ExtensionModuleCount { get; set; }

        /// <summary>
        /// The localized text is formatted with the currently selected extension module count,
        /// falling back to 0 when nothing is selected. For example, with 3 modules selected the
        /// text receives 3.
        /// </summary>
        public string BroadExtensionConnectorDescription
        {
            get
            {
                return TextProvider.GetText("DalrilinInfeedConfigurator.Accessories.BroadExtensionConnector.Description").SimpleFormat(ExtensionModuleCount.SelectedValue ?? 0);
            }
        }

        /// <summary>
        /// The base handling runs first, and then both derived properties are re-announced on every
        /// option change, whichever option actually changed.
        /// </summary>
        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            OnPropertyChanged(nameof(ShowCurrentLimitationInfo));
            OnPropertyChanged(nameof(BroadExtensionConnectorDescription));
        }
    }
}
