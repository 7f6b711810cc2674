/*
 * Declares the options shown on the system page of the plant configurator, each as a property
 * tagged with an attribute. The attribute names a model option and, for text and number options, a
 * display type. The option properties are never assigned in this class, and their public setters
 * leave that to code outside it. The page reports no errors of its own and returns a fixed
 * description string.
 */
using System.ComponentModel;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    public class SystemPageViewModel : PageViewModel
    {
        #region constructors and destructors

        public SystemPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition pageModel)
            : base(core, pageModel, "PlantConfigurator", "/Talnedor.Product;component/PlantConfigurator/Views/Icons/", null)
        {
        }

        #endregion

        #region properties & indexers

        [UserSelectionBoolOption("AsInterface")]
        public YesNoOptionViewModel AsiInterfaceOption { get; set; }

        [UserSelectionTextOption("Communication", OptionStringDisplayTypes.MultiSelection)]
        public TextOptionViewModel CommunicationOption { get; set; }

        [UserSelectionTextOption("Control", OptionStringDisplayTypes.TextBox)]
        public TextOptionViewModel ControlOption { get; set; }

        public override string Description
        {
            get { return "PlantConfigurator.System.Decription"; }
        }

        /// <summary>
        /// This text option uses the Label display type, while the other text options use TextBox
        /// or MultiSelection.
        /// </summary>
        [UserSelectionTextOption("InformationDisclaimer", OptionStringDisplayTypes.Label)]
        public TextOptionViewModel NecClass2DisclaimerOption { get; set; }

        [UserSelectionBoolOption("Failsafe")]
        public YesNoOptionViewModel FailsafeOption { get; set; }

        public override bool HasErrors
        {
            // Always false, so this page reports no validation errors whatever its option values
            // are.
            get { return false; }
        }

        [UserSelectionIntegerOption("MaxWidth", NumberOptionDisplayTypes.Infinite)]
        public NumberOptionViewModel MaxWidthOption { get; set; }

        /// <summary>
        /// Periphery inside and outside are two separate options, "Periphery" and
        /// "PeripheryOutside", and each is entered as text.
        /// </summary>
        [UserSelectionTextOption("Periphery", OptionStringDisplayTypes.TextBox)]
        public TextOptionViewModel PeripheryInsideOption { get; set; }

        [UserSelectionTextOption("PeripheryOutside", OptionStringDisplayTypes.TextBox)]
        public TextOptionViewModel PeripheryOutsideOption { get; set; }

        [UserSelectionIntegerOption("Reserve", NumberOptionDisplayTypes.Infinite)]
        public NumberOptionViewModel ReserveOption { get; set; }

        [UserSelectionBoolOption("ChooseSoftware")]
        public YesNoOptionViewModel SoftwareOption { get; set; }

        #endregion
    }
}
