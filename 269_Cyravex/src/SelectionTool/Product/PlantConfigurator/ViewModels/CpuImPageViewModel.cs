/*
 * Backs the CPU/IM page of the plant configurator. It holds option properties tagged with engine
 * attributes, two lists of IM elements (Ims and OutsideIms), and two runtime option view models:
 * one on this page's composition and one on its "SoftwareControllerRT" child. An option change
 * re-raises SelectedCpuDeviceType and HasErrors and re-checks the technical compare command, while
 * a list change re-raises HasErrors. ShowDescription, Refresh and Reset are passed down to both
 * runtime view models, and ShowDescription also goes to the ImViewModel elements of Ims. Refresh
 * runs the base first and the children after; Reset runs the children first and the base last.
 */
using System.Linq;
using Cyravex.Collections;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    /// <inheritdoc />
    public class CpuImPageViewModel : PageViewModel
    {
        /// <inheritdoc />
        public CpuImPageViewModel(IUserSelectionConfiguratorCore core,
                                  UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel, "PlantConfigurator", "/Tst.Product;component/PlantConfigurator/Views/Icons/")
        {
            // CanExecute depends on the CPU option having available values, and OnOptionChanged
            // calls RaiseCanExecuteChanged so the bound control follows changes to that list.
            ShowCpuTechnicalCompareCommand = new DelegateCommand(OnShowCpuTechnicalCompareCommandExecute, OnShowCpuTechnicalCompareCommandCanExecute);

            RuntimeOptionViewModel = new RuntimeOptionViewModel(Core, CompositionModel);

            // The child composition is looked up by name under this page's composition in the core
            // model.
            UserSelectionConfiguratorBusinessObject compositionSoftwareControllerRuntime = UserSelectionConfiguratorHelper.GetChild(Core.Model, CompositionModel, "SoftwareControllerRT");
            // The as cast yields null when the child found is not a
            // UserSelectionConfiguratorComposition, and that null is then what the second runtime
            // view model receives.
            SoftwareControllerRuntimeOptionViewModel = new RuntimeOptionViewModel(Core, compositionSoftwareControllerRuntime as UserSelectionConfiguratorComposition);
        }

        /// <summary>
        /// The attribute carries the model option name and display type; none of the option
        /// properties on this page is assigned in this class.
        /// </summary>
        [UserSelectionTextOption("ProductCategory", OptionStringDisplayTypes.ValuesAsRadioButtons)]
        public TextOptionViewModel ProductCategoryOption { get; set; }

        [UserSelectionTextOption("Cpu")]
        public TextOptionViewModel CpuMlfbOption { get; set; }

        /// <inheritdoc />
        public override bool DisableIfInvisible
        {
            get
            {
                // Returns false for this page in every state.
                return false;
            }
        }

        [UserSelectionBoolOption("EqualIms")]
        public YesNoOptionViewModel EqualImsOption { get; set; }

        [UserSelectionBoolOption("EqualOutsideIms")]
        public YesNoOptionViewModel EqualOutsideImsOption { get; set; }

        /// <inheritdoc />
        public override bool HasErrors
        {
            get
            {
                // A shown CPU option with zero available values counts as an error; a hidden one
                // with zero values does not.
                bool cpuError = CpuMlfbOption.ShowOption && !CpuMlfbOption.AvailableValues.Any();

                // Each list is checked only while it is shown, and Any stops at the first element
                // that reports errors.
                bool imError = Ims.ShowOption && Ims.Any(im => im.HasErrors);

                bool outsideImError = OutsideIms.ShowOption && OutsideIms.Any(im => im.HasErrors);

                // All three checks are ignored while the page is not Selectable, so such a page
                // never reports errors.
                return Selectable && (cpuError || imError || outsideImError);
            }
        }

        [UserSelectionList("Ims")]
        public ObservableUserSelectionList Ims { get; set; }

        [UserSelectionTextOption("IpcDesignType", OptionStringDisplayTypes.ValuesAsRadioButtons)]
        public TextOptionViewModel IpcDesignTypeOption { get; set; }

        [UserSelectionTextOption("Ipc", OptionStringDisplayTypes.ValuesAsList)]
        public TextOptionViewModel IpcMlfbOption { get; set; }

        [UserSelectionTextOption("MemoryCard", OptionStringDisplayTypes.OptionalValuesAsList)]
        public TextOptionViewModel MemoryCardMlfbOption { get; set; }

        [UserSelectionList("OutsideIms")]
        public ObservableUserSelectionList OutsideIms { get; set; }

        [UserSelectionTextOption("Panel", OptionStringDisplayTypes.ValuesAsList)]
        public TextOptionViewModel PanelOption { get; set; }

        [UserSelectionTextOption("CpuImPanelType", OptionStringDisplayTypes.ValuesAsRadioButtons)]
        public TextOptionViewModel PanelTypeOption { get; set; }

        [UserSelectionTextOption("Placement", OptionStringDisplayTypes.ValuesAsRadioButtons)]
        public TextOptionViewModel PlacementOption { get; set; }

        /// <summary>
        ///     The <see cref="RuntimeOptionViewModel" />
        /// </summary>
        public RuntimeOptionViewModel RuntimeOptionViewModel { get; }

        /// <summary>
        ///     The <see cref="RuntimeOptionViewModel" /> for the SoftwareController runtime
        /// </summary>
        public RuntimeOptionViewModel SoftwareControllerRuntimeOptionViewModel { get; }

        /// <summary>
        ///     Gets the selected CPU device type. This value is <see langword="null" /> if (and only if) no CPU is selected.
        /// </summary>
        public string SelectedCpuDeviceType
        {
            get
            {
                // The device type comes from the "DeviceType" entry of the selected option's data;
                // a missing entry and a non-string value both give null.
                if (CpuMlfbOption.Option.TryGetValue("DeviceType", out var value))
                {
                    return value as string;
                }
                return null;
            }
        }

        /// <summary>
        ///     The <see cref="DelegateCommand" /> to let the user compare the technical data of the available CPUs.
        /// </summary>
        public DelegateCommand ShowCpuTechnicalCompareCommand { get; }


        /// <inheritdoc />
        public override bool ShowDescription
        {
            get
            {
                return base.ShowDescription;
            }
            set
            {
                // The base value is set first, so the getter, which reads the base, already
                // returns the new value when it is pushed to the children below.
                base.ShowDescription = value;
                RuntimeOptionViewModel.ShowDescription = ShowDescription;
                SoftwareControllerRuntimeOptionViewModel.ShowDescription = ShowDescription;
                // Only elements of Ims that are ImViewModel get the flag; elements of OutsideIms
                // are not touched here.
                Ims.Where(im => im is ImViewModel).Cast<ImViewModel>().ForEach(im => im.ShowDescription = ShowDescription);
                // The change is announced only after every child has been updated.
                RaisePropertyChanged(nameof(ShowDescription));
            }
        }

        [UserSelectionTextOption("DeliveryType", OptionStringDisplayTypes.ValuesAsDropdown)]
        public TextOptionViewModel SoftwareControllerDeliveryTypeOption { get; set; }

        [UserSelectionTextOption("SoftwareController", OptionStringDisplayTypes.ValuesAsDropdown)]
        public TextOptionViewModel TypeOfSoftwareControllerOption { get; set; }

        private void ArticleSelectedAction(string selectedMlfb)
        {
            // Callback from the technical compare; a null or empty article number leaves the
            // current CPU selection as it is.
            if (!string.IsNullOrEmpty(selectedMlfb))
            {
                CpuMlfbOption.SelectedValue = selectedMlfb;
            }
        }

        /// <inheritdoc />
        protected override void OnListChanged(ObservableUserSelectionList sender)
        {
            base.OnListChanged(sender);
            // HasErrors reads element errors in Ims and OutsideIms, so any list change may alter
            // it.
            RaisePropertyChanged(nameof(HasErrors));
        }

        /// <inheritdoc />
        protected override void OnOptionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            // SelectedCpuDeviceType and HasErrors both derive from option state, so every option
            // change re-raises them.
            RaisePropertyChanged(nameof(SelectedCpuDeviceType));
            RaisePropertyChanged(nameof(HasErrors));
            ShowCpuTechnicalCompareCommand.RaiseCanExecuteChanged();
        }

        private bool OnShowCpuTechnicalCompareCommandCanExecute()
        {
            // Same condition as the second part of the CPU error check: comparing is offered only
            // when at least one CPU is available.
            return CpuMlfbOption.AvailableValues.Any();
        }

        private void OnShowCpuTechnicalCompareCommandExecute()
        {
            // The core receives every available CPU article number and calls ArticleSelectedAction
            // with the chosen one.
            Core.RequestTechnicalCompare(CpuMlfbOption.AvailableValues, ArticleSelectedAction);
        }

        /// <inheritdoc />
        public override void Refresh()
        {
            base.Refresh();
            // The child runtime view models refresh after the page's own options.
            RuntimeOptionViewModel.Refresh();
            SoftwareControllerRuntimeOptionViewModel.Refresh();
        }

        /// <inheritdoc />
        public override void Reset()
        {
            // Children are reset before the base page, the reverse of the Refresh order.
            RuntimeOptionViewModel.Reset();
            SoftwareControllerRuntimeOptionViewModel.Reset();
            base.Reset();
        }
    }
}
