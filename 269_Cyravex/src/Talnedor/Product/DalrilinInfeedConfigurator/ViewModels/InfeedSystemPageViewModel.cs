/*
 * Infeed system page of the configurator. Its attributed properties bind to the load feeder list
 * and to the reserve, contactor base and infeed side options. The visibility of the contactor base
 * option is derived from the can-have-contactor-bases option and is re-announced after every
 * option change.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Text;
using System.ComponentModel;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.ViewModels
{
    class InfeedSystemPageViewModel : PageViewModel
    {
        public InfeedSystemPageViewModel(IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorComposition compositionModel, ITextProvider<string> textProvider) : base(core,
            compositionModel, "DalrilinInfeedConfigurator", null, textProvider)
        {
        }

        [UserSelectionList("InfeedSystem.LoadFeeders")]
        public ObservableUserSelectionList CurrentConfigurations { get; set; }

        [UserSelectionIntegerOption("InfeedSystem.Reserve", NumberOptionDisplayTypes.StepNumberOption)]
        public NumberOptionViewModel Reserve { get; set; }

        [UserSelectionBoolOption("InfeedSystem.CanHaveContactorBases")]
        public YesNoOptionViewModel ContactorBasesUsable { get; set; }

        /// <summary>
        /// This is true only while the can-have-contactor-bases option has yes checked. It has no
        /// setter, so it depends on the notification in OnOptionChanged.
        /// </summary>
        public bool IsContactorBaseOptionVisible { get { return ContactorBasesUsable.YesChecked; } }
        
        [UserSelectionBoolOption("InfeedSystem.UseContactorBase")]
        public YesNoOptionViewModel UseContactorBase { get; set; }
        [UserSelectionTextOption("InfeedSystem.InfeedSide", OptionStringDisplayTypes.ImageRadioButtonList, false)]
        public TextOptionViewModel InfeedSide { get; set; }

        /// <summary>
        /// Any option change re-raises the visibility property, including changes unrelated to
        /// contactor bases, after the base class has handled the change.
        /// </summary>
        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            OnPropertyChanged(nameof(IsContactorBaseOptionVisible));
        }
    }
}
